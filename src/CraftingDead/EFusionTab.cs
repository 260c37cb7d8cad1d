/*
 * Two fusion tabs: Resource, value 0, and Energy, value 1.
 */
namespace CraftingDead
{
    public enum EFusionTab
    {
        Resource,
        Energy,
    }
}
