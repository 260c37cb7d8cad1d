/*
 * Layer masks: Player is 1<<8 = 256, Living adds NPC's 512 for 768, and All (~0) sets every bit.
 */
namespace CraftingDead
{
    public static class LayerMasks
    {
        public const int All = ~0;
        public const int Player = 1 << Layer.Player;
        public const int Living = (1 << Layer.Player) | (1 << Layer.NPC);
    }
}
