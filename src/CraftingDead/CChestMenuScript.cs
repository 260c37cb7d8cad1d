/*
 * Shows a chest's contents as UI item objects, keeping one instance of itemPrefab under container
 * for each block type. LoadItemPrefab creates or reuses that object and sets its label, and
 * UnloadAllItemPrefabs destroys them all and empties the map.
 */
namespace CraftingDead
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// The item list of the chest menu: one item object for each kind of item in the chest (loading
    /// a kind again updates its object).
    /// </summary>
    public class CChestMenuScript : CMonoBehaviour
    {
        [Tooltip("Povinne. Prefab polozky")]
        [SerializeField]
        private GameObject itemPrefab;

        [Tooltip("Povinne. Kam se polozky vkladaji")]
        [SerializeField]
        private Transform container;

        private readonly Dictionary<EBlockType, GameObject> items = new Dictionary<EBlockType, GameObject>(new EBlockTypeComparer());

        public int itemCount { get { return items.Count; } }

        public void LoadItemPrefab(EBlockType pType, int pCount)
        {
            GameObject item;
            // A type loaded before reuses its object, so loading Wood with 3 and then with 5
            // leaves one object labelled "Wood x5".
            if (!items.TryGetValue(pType, out item))
            {
                item = Instantiate(itemPrefab);
                item.name = "ChestItem_" + pType;
                // Passing false keeps the prefab's local layout instead of its world position.
                item.transform.SetParent(container, false);
                items.Add(pType, item);
            }
            Text label = item.GetComponentInChildren<Text>();
            if (label != null)
            {
                label.text = pType + " x" + pCount;
            }
        }

        public void UnloadAllItemPrefabs()
        {
            foreach (GameObject item in items.Values)
            {
                Destroy(item);
            }
            // Clearing the map makes the next load create fresh objects.
            items.Clear();
        }
    }
}
