/*
 * Biome kinds; Field, value 0, is the only one.
 */
namespace CraftingDead
{
    public enum EBiomeType
    {
        Field,
    }
}
