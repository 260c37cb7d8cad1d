namespace CraftingDead
{
    using UnityEngine;

    /// <summary>
    /// Who dealt damage: its transform, the weapon's, and the attacker as a damageable. Counts as
    /// true when it has a source.
    /// </summary>
    public struct DamageSource
    {
        public Transform source;
        public Transform weapon;
        public IDamageable damageable;

        public DamageSource(Transform pSource, Transform pWeapon, IDamageable pDamageable)
        {
            source = pSource;
            weapon = pWeapon;
            damageable = pDamageable;
        }

        public DamageSource(Transform pSource, IDamageable pDamageable) : this(pSource, null, pDamageable)
        {
        }

        public static implicit operator bool(DamageSource pSource)
        {
            return pSource.source != null;
        }
    }
}
