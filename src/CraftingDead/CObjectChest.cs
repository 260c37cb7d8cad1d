namespace CraftingDead
{
    using System.Collections.Generic;
    using SolvoTix;
    using UnityEngine;

    /// <summary>
    /// A chest's content, kept by the world at the chest's position.
    /// </summary>
    public class CObjectChest
    {
        public Vector3 position { get; private set; }
        public readonly Dictionary<EBlockType, int> items = new Dictionary<EBlockType, int>(new EBlockTypeComparer());

        public CObjectChest(Vector3 pPosition)
        {
            position = pPosition;
        }

        /// <summary>
        /// Shows the content in the chest menu.
        /// </summary>
        public void LoadItemsToMenu()
        {
            CChestMenuScript menu = CSingleton<CInGameController>.Instance.chestMenu.chestChestMenuScript;
            foreach (KeyValuePair<EBlockType, int> item in items)
            {
                menu.LoadItemPrefab(item.Key, item.Value);
            }
        }
    }
}
