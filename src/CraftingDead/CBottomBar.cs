namespace CraftingDead
{
    using SolvoTix;

    /// <summary>
    /// The bottom bar: the item slots, then the sixth slot that opens the crafting page.
    /// </summary>
    public class CBottomBar : CMonoBehaviour
    {
        /// <summary>
        /// Index of the selected slot, from 0.
        /// </summary>
        public int selectedSlot { get; private set; }

        public void Item6Click()
        {
            selectedSlot = CConfigPlayer.C_BOTTOM_BAR_ITEM_COUNT;
            CDebug.Log("Bottom bar: slot " + (selectedSlot + 1) + " selected");
        }
    }
}
