namespace CraftingDead
{
    /// <summary>
    /// Keeps the chunks around the player; chunksVisibility is how many chunks far they reach.
    /// </summary>
    public class CChunkRecycler
    {
        public int chunksVisibility { get; private set; }

        public CChunkRecycler()
        {
            chunksVisibility = (int) (CConfigGame.Settings.C_DEFAULT_RENDER_DISTANCE / CConfigGame.World.C_CHUNK_SIZE);
        }
    }
}
