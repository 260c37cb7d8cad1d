/*
 * Crafting combos; None, value 0, is the only member.
 */
namespace CraftingDead
{
    public enum ECraftingCombo
    {
        None,
    }
}
