namespace CraftingDead
{
    using SolvoTix;
    using UnityEngine;

    /// <summary>
    /// The bottom bar: picks what the hand holds, and its sixth slot opens the crafting page.
    /// </summary>
    public class CBottomBar : CMonoBehaviour
    {
        [Tooltip("Povinne. Ruka, ktera drzi vybranou vec")]
        [SerializeField]
        private CHandPicker handPicker;

        /// <summary>
        /// Index of the selected slot, from 0.
        /// </summary>
        public int selectedSlot { get; private set; }

        /// <summary>
        /// Puts an item of the player's inventory into the hand; None, or an item the player does
        /// not have, empties the hand.
        /// </summary>
        public void SelectItem(EBlockType pType)
        {
            bool owned = CSingleton<CInGameController>.Instance.playerManager.GetAmountItem(pType) > 0;
            handPicker.SetHand(owned ? CConfigBlocks.GetBlockData(pType) : null);
        }

        /// <summary>
        /// Empties the hand when the item in it has run out.
        /// </summary>
        public void OnItemUsedUp(EBlockType pType)
        {
            if (handPicker.getHandedBlock == pType)
            {
                handPicker.SetHand(null);
            }
        }

        public void Item6Click()
        {
            selectedSlot = CConfigPlayer.C_BOTTOM_BAR_ITEM_COUNT;
            CDebug.Log("Bottom bar: slot " + (selectedSlot + 1) + " selected");
        }
    }
}
