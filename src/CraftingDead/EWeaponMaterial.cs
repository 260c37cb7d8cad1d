/*
 * Weapon materials: None (0), then Wood to Diamond (1 to 5).
 */
namespace CraftingDead
{
    public enum EWeaponMaterial
    {
        None,
        Wood,
        Stone,
        Iron,
        Gold,
        Diamond,
    }
}
