/*
 * Weapon kinds; Hand is 0, so an unset value reads as Hand.
 */
namespace CraftingDead
{
    public enum EWeaponType
    {
        Hand,
        Hammer,
        Pickaxe,
        Shovel,
        Axe,
        Bow,
        Knife,
        Spear,
        Arrow,
    }
}
