namespace CraftingDead
{
    using SolvoTix;
    using UnityEngine;

    /// <summary>
    /// The cross (crafting) menu over the player's inventory.
    /// </summary>
    public class CCrossMenu : CMonoBehaviour
    {
        [Tooltip("Nazev menu")]
        [SerializeField]
        private string menuName = "CrossMenu";

        private CBlockManager blockManager;

        /// <summary>
        /// Opens the menu at its crafting page, over the game.
        /// </summary>
        public void CraftClick()
        {
            CSingleton<CInGameController>.Instance.inGameManager.ShowMenu(menuName, false);
        }

        public CBlockManager GetBlockManager()
        {
            if (blockManager == null)
            {
                blockManager = new CBlockManager(CSingleton<CInGameController>.Instance.playerManager);
            }
            return blockManager;
        }
    }
}
