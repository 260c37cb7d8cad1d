/*
 * Player sounds: building, destroying a block, eating and killing an NPC.
 */
namespace CraftingDead
{
    public enum EPlayerSound
    {
        BuildBlock,
        DestroyBlock,
        EatFood,
        NpcKilled,
    }
}
