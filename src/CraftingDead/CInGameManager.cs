namespace CraftingDead
{
    using SolvoTix;

    /// <summary>
    /// The in-game menus.
    /// </summary>
    public class CInGameManager : CMenuManager
    {
        /// <summary>
        /// A menu is open over the game that lets it run on: not modal and not the root (the game
        /// screen itself), such as the chest or cross menu.
        /// </summary>
        public bool IsInNotPausedMenu
        {
            get
            {
                if (!IsAnyMenuActive() || string.IsNullOrEmpty(actualShowingMenu))
                {
                    return false;
                }
                CMenuBase menu = GetMenu(actualShowingMenu);
                return menu.parentMenu != null && !menu.modalWindow;
            }
        }

        public bool IsInPromoMenu
        {
            get { return IsAnyMenuActive() && actualShowingMenu == "PromoMenu"; }
        }
    }
}
