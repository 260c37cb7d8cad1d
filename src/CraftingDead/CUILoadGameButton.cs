namespace CraftingDead
{
    using SolvoTix;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// A saved world's button in the load menu, with its remove button.
    /// </summary>
    public class CUILoadGameButton : CMonoBehaviour
    {
        [Tooltip("Povinne. Nazev sveta")]
        [SerializeField]
        private Text label;

        [Tooltip("Dialog, ktery potvrdi smazani")]
        [SerializeField]
        private string removeDialogName = "RemoveSaveDialog";

        private string worldName;
        private bool isSave;
        private CUILoadingBlockMenu menu;

        public int ButtonIndex { get; set; }

        public void Set(string pWorldName, CUILoadingBlockMenu pMenu, int pIndex, bool pIsSave)
        {
            worldName = pWorldName;
            menu = pMenu;
            ButtonIndex = pIndex;
            isSave = pIsSave;
            label.text = pWorldName;
        }

        /// <summary>
        /// Deletes this world's files.
        /// </summary>
        public void RemoveSaveMap()
        {
            CSingleton<CCraftingDead>.Instance.storage.DeleteWorld(worldName, isSave);
        }

        /// <summary>
        /// The remove button: remembers this button in the menu and asks to confirm.
        /// </summary>
        public void RemoveClick()
        {
            menu.SetClickedButton(this);
            CSingleton<CMainGameController>.Instance.menuManager.ShowMenu(removeDialogName, false);
        }
    }
}
