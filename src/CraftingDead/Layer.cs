namespace CraftingDead
{
    /// <summary>
    /// Layers of the game's objects; blocks stay on the default layer 0.
    /// </summary>
    public static class Layer
    {
        public const int Default = 0;
        public const int Player = 8;
        public const int NPC = 9;
    }
}
