namespace CraftingDead
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// The item list of the chest menu: one item object for each kind of item in the chest.
    /// </summary>
    public class CChestMenuScript : CMonoBehaviour
    {
        [Tooltip("Povinne. Prefab polozky")]
        [SerializeField]
        private GameObject itemPrefab;

        [Tooltip("Povinne. Kam se polozky vkladaji")]
        [SerializeField]
        private Transform container;

        private readonly List<GameObject> items = new List<GameObject>();

        public int itemCount { get { return items.Count; } }

        public void LoadItemPrefab(EBlockType pType, int pCount)
        {
            GameObject item = Instantiate(itemPrefab);
            item.name = "ChestItem_" + pType;
            item.transform.SetParent(container, false);
            Text label = item.GetComponentInChildren<Text>();
            if (label != null)
            {
                label.text = pType + " x" + pCount;
            }
            items.Add(item);
        }

        public void UnloadAllItemPrefabs()
        {
            foreach (GameObject item in items)
            {
                Destroy(item);
            }
            items.Clear();
        }
    }
}
