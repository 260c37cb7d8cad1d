namespace CraftingDead
{
    /// <summary>
    /// The cross menu's view of the player's inventory.
    /// </summary>
    public class CBlockManager
    {
        private readonly CPlayerManager playerManager;

        public CBlockManager(CPlayerManager pPlayerManager)
        {
            playerManager = pPlayerManager;
        }

        public void RemoveItem(EBlockType pType, int pCount)
        {
            playerManager.RemoveItem(pType, pCount);
        }
    }
}
