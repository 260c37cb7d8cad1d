/*
 * Static player settings: starting health and armor, the hand, build and craft-source ranges, and
 * for each game mode a starting inventory and a backpack item list. SurvivalMode gives a fixed set
 * of items with chosen counts. CreativeMode, EditorPoi and EditorMap each build their inventory
 * lazily from every EBlockType value, 99 of each, leaving out a few excluded types. Each of these
 * lazy dictionaries is built on the first read of inventoryItems and cached, so all later reads
 * share that one instance.
 */
namespace CraftingDead
{
    using System;
    using UnityEngine;
    using System.Collections.Generic;

    public static class CConfigPlayer
    {
        #region Global
        public const int C_START_HEALTH = 100;
        public const int C_START_ARMOR = 0;

        // Collecting items
        public const float C_DEFAULT_HAND_RANGE = 9;
        public const float BUILD_RANGE = 9;
        #endregion

        public const int C_BOTTOM_BAR_ITEM_COUNT = 5;

        public const int C_CRAFT_SOURCE_RANGE = 8;

        #region Inventory
        public struct SurvivalMode
        {
            /// <summary>
            /// Starting items with their counts, for example 100 Wood and 30 StoneArrow. Lookups
            /// use EBlockTypeComparer.
            /// </summary>
            public readonly static Dictionary<EBlockType, SInventoryItem> inventoryItems = new Dictionary<EBlockType, SInventoryItem>(new EBlockTypeComparer()){                { EBlockType.Wood, new SInventoryItem(100) },
                { EBlockType.StoneAxe, new SInventoryItem(1) },
                { EBlockType.StoneBow, new SInventoryItem(1) },
                { EBlockType.StoneArrow, new SInventoryItem(30) },
                { EBlockType.Craft, new SInventoryItem(1) },
                { EBlockType.Furnace, new SInventoryItem(8) },
                { EBlockType.Airdrop, new SInventoryItem(20) },
            };

            public readonly static EBlockType[] backpackItems = new EBlockType[]
            {
                EBlockType.PlankWood,
                EBlockType.StoneKnife,
                EBlockType.StoneAxe,
                EBlockType.StoneBow,
                EBlockType.Torch,             
            };
        }
        public struct CreativeMode
        {
            public const int C_ITEM_COUNT = 99;
            private static Dictionary<EBlockType, SInventoryItem> _inventoryItems;
            /// <summary>
            /// Built on the first read and cached in _inventoryItems, so any change a caller makes
            /// to the returned dictionary persists for every later read. Enum.GetValues returns
            /// each named enum member, so Add throws ArgumentException if two EBlockType names
            /// share one value.
            /// </summary>
            public static Dictionary<EBlockType, SInventoryItem> inventoryItems
            {
                get
                {
                    if (_inventoryItems == null)
                    {
                        Dictionary<EBlockType, SInventoryItem> inventoryItemsBuild = new Dictionary<EBlockType, SInventoryItem>(new EBlockTypeComparer());
                        Array values = Enum.GetValues(typeof(EBlockType));
                        foreach (EBlockType item in values)
                        {
                            // Array.IndexOf returns -1 when the type is not in forbiddenBlocks, so
                            // only None, Placeholder and DarkMaterial are skipped.
                            if (Array.IndexOf(forbiddenBlocks, item) == -1)
                            {
                                inventoryItemsBuild.Add(item, new SInventoryItem(C_ITEM_COUNT));
                            }
                        }
                        // Assigned only after the loop finishes, so if the build throws, the cache
                        // stays null and the next read builds it again.
                        _inventoryItems = inventoryItemsBuild;
                    }
                    return _inventoryItems;
                }
            }

            /// <summary>
            /// Read by the inventoryItems getter. As a static readonly field it is already set when
            /// the getter first runs.
            /// </summary>
            private readonly static EBlockType[] forbiddenBlocks = new EBlockType[]
            {
                EBlockType.None, // 0 po nacteni case nebere vubec
                EBlockType.Placeholder,
                EBlockType.DarkMaterial
            };

            /// <summary>
            /// The same five types as in EditorPoi and EditorMap.
            /// </summary>
            public readonly static EBlockType[] backpackItems = new EBlockType[]
            {
                EBlockType.StonePickAxe,
                EBlockType.GreyBrick,
                EBlockType.PlankBigOak,
                EBlockType.RedBrick,
                EBlockType.Stones,
            };
        }
        public struct EditorPoi
        {
            public const int C_ITEM_COUNT = 99;
            private static Dictionary<EBlockType, SInventoryItem> _inventoryItems;
            /// <summary>
            /// Uses the same lazy cache as CreativeMode, but skips only None and Placeholder, so
            /// DarkMaterial is included with 99 items.
            /// </summary>
            public static Dictionary<EBlockType, SInventoryItem> inventoryItems
            {
                get
                {
                    if (_inventoryItems == null)
                    {
                        Dictionary<EBlockType, SInventoryItem> inventoryItemsBuild = new Dictionary<EBlockType, SInventoryItem>(new EBlockTypeComparer());
                        Array values = Enum.GetValues(typeof(EBlockType));
                        foreach (EBlockType item in values)
                        {
                            if (item != EBlockType.None && item != EBlockType.Placeholder)
                            {
                                inventoryItemsBuild.Add(item, new SInventoryItem(C_ITEM_COUNT));
                            }
                        }
                        _inventoryItems = inventoryItemsBuild;
                    }
                    return _inventoryItems;
                }
            }

            public readonly static EBlockType[] backpackItems = new EBlockType[]
            {
                EBlockType.StonePickAxe,
                EBlockType.GreyBrick,
                EBlockType.PlankBigOak,
                EBlockType.RedBrick,
                EBlockType.Stones,
            };
        }
        public struct EditorMap
        {
            public const int C_ITEM_COUNT = 99;
            private static Dictionary<EBlockType, SInventoryItem> _inventoryItems;
            /// <summary>
            /// Built the same way as EditorPoi, with its own separate cache.
            /// </summary>
            public static Dictionary<EBlockType, SInventoryItem> inventoryItems
            {
                get
                {
                    if (_inventoryItems == null)
                    {
                        Dictionary<EBlockType, SInventoryItem> inventoryItemsBuild = new Dictionary<EBlockType, SInventoryItem>(new EBlockTypeComparer());
                        Array values = Enum.GetValues(typeof(EBlockType));
                        foreach (EBlockType item in values)
                        {
                            if (item != EBlockType.None && item != EBlockType.Placeholder)
                            {
                                inventoryItemsBuild.Add(item, new SInventoryItem(C_ITEM_COUNT));
                            }
                        }
                        _inventoryItems = inventoryItemsBuild;
                    }
                    return _inventoryItems;
                }
            }

            public readonly static EBlockType[] backpackItems = new EBlockType[]
            {
                EBlockType.StonePickAxe,
                EBlockType.GreyBrick,
                EBlockType.PlankBigOak,
                EBlockType.RedBrick,
                EBlockType.Stones,
            };
        }
        #endregion
    }
}
