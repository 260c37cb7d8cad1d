/*
 * Damage dealt in one hit: its amount, weapon type, force and who dealt it.
 */
namespace CraftingDead
{
    [System.Serializable]
    public struct DamageInfo
    {
        public int damage;
        public EWeaponType type;
        public float force;
        public DamageSource source;

        public DamageInfo(int pDamage, EWeaponType pType, float pForce, DamageSource? pSource)
        {
            damage = pDamage;
            type = pType;
            force = pForce;
            // A null source becomes a default DamageSource, whose null transform converts to
            // false.
            source = pSource ?? new DamageSource();
        }
    }
}
