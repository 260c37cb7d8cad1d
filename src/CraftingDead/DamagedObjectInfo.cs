/*
 * Names the damageable that a hit reached, as its one field.
 */
namespace CraftingDead
{
    public struct DamagedObjectInfo
    {
        public IDamageable damageable;
    }
}
