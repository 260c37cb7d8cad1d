/*
 * An inventory entry that holds only an item count.
 */
namespace CraftingDead
{
    public struct SInventoryItem
    {
        public int count;

        public SInventoryItem(int pCount)
        {
            count = pCount;
        }
    }
}
