namespace CraftingDead
{
    using SolvoTix;
    using UnityEngine;

    public class CChestMenu : CMonoBehaviour
    {
        [Tooltip("Nazev menu truhly")]
        [SerializeField]
        private string menuName = "ChestMenu";

        [Tooltip("Povinne. Seznam polozek truhly")]
        [SerializeField]
        private CChestMenuScript chestMenuScript;

        public CChestMenuScript chestChestMenuScript { get { return chestMenuScript; } }

        /// <summary>
        /// Opens the chest menu, or closes it when it is open.
        /// </summary>
        public void ToogleMenu()
        {
            CInGameManager menus = CSingleton<CInGameController>.Instance.inGameManager;
            if (menus.GetActualMenu() == menuName)
            {
                menus.CloseActualMenu(true);
            }
            else
            {
                menus.ShowMenu(menuName, false);
            }
        }
    }
}
