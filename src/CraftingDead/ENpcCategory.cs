/*
 * Two NPC categories; Friendly is 0, so an unset value reads as Friendly.
 */
namespace CraftingDead
{
    public enum ENpcCategory
    {
        Friendly,
        Enemy,
    }
}
