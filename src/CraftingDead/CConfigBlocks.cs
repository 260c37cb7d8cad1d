/*
 * Builds a table once, in the static constructor, from block type to its data row: health,
 * category, reach, food value and weapon material. Helper methods add rows by kind, then each
 * paired tool name is made to share its partner's row. The public lookups only read the table. A
 * missing type gives null or a neutral value, and GetAnimatedTool maps a paired name to the one
 * the hand animates.
 */
namespace CraftingDead
{
    using System.Collections.Generic;

    /// <summary>
    /// The block table: one row for each block type.
    /// </summary>
    public static class CConfigBlocks
    {
        /// <summary>
        /// HAND is the reach of every non-weapon row. The next three constants are the reaches of
        /// melee tools, spears and bows.
        /// </summary>
        private const float HAND = CConfigPlayer.C_DEFAULT_HAND_RANGE;
        private const float MELEE = 4f;
        private const float SPEAR = 6f;
        private const float BOW = 40f;

        /// <summary>
        /// Keyed with EBlockTypeComparer and filled only inside the static constructor, so it is
        /// complete before any lookup reads it.
        /// </summary>
        private static readonly Dictionary<EBlockType, CBlockDataBase> blocks = new Dictionary<EBlockType, CBlockDataBase>(new EBlockTypeComparer());

        /// <summary>
        /// Tools named twice, paired by kind and tier: the name that CConfigWeapons gives stats to,
        /// and the name that the hand animates. Both names hold the first one's row.
        /// </summary>
        private static readonly Dictionary<EBlockType, EBlockType> toolPairs = new Dictionary<EBlockType, EBlockType>(new EBlockTypeComparer())
        {
            { EBlockType.Craft, EBlockType.StoneHammer },
            { EBlockType.WoodPickAxe, EBlockType.StonePickAxe },
            { EBlockType.Shovel, EBlockType.StoneShovel },
            { EBlockType.Spear, EBlockType.StoneSpear },
            { EBlockType.Forge, EBlockType.IronHammer },
            { EBlockType.SpearIron, EBlockType.IronSpear },
            { EBlockType.GoldForge, EBlockType.GoldHammer },
            { EBlockType.SpearGold, EBlockType.GoldSpear },
            { EBlockType.DiaForge, EBlockType.DiaHammer },
            { EBlockType.SpearDia, EBlockType.DiaSpear },
        };

        /// <summary>
        /// Each type may be added once. Dictionary.Add throws on a duplicate, which fails the
        /// type's initialization and so every later use of CConfigBlocks.
        /// </summary>
        static CConfigBlocks()
        {
            // Terrain and building blocks: health in hits of a bare hand
            Block(EBlockType.Placeholder, 1);
            Block(EBlockType.DarkMaterial, 1000);
            Block(EBlockType.Grass, 3);
            Block(EBlockType.Dirt, 3);
            Block(EBlockType.Ground, 4);
            Block(EBlockType.Stones, 8);
            Block(EBlockType.Water01, 1);
            Block(EBlockType.Coal, 10);
            Block(EBlockType.Iron, 12);
            Block(EBlockType.Gold, 14);
            Block(EBlockType.Diamond, 20);
            Block(EBlockType.Ruby, 20);
            Block(EBlockType.Wood, 5);
            Block(EBlockType.Oak, 5);
            Block(EBlockType.BigOak, 5);
            Block(EBlockType.Birch, 5);
            Block(EBlockType.TreeJungle, 5);
            Block(EBlockType.Spruce, 5);
            Block(EBlockType.Leafs1, 1);
            Block(EBlockType.Leafs2, 1);
            Block(EBlockType.Leafs3, 1);
            Block(EBlockType.PlankWood, 5);
            Block(EBlockType.PlankBigOak, 5);
            Block(EBlockType.GreyBrick, 10);
            Block(EBlockType.RedBrick, 10);
            Block(EBlockType.Fence01, 5);
            Block(EBlockType.Spikes, 4);
            Block(EBlockType.Glowstone, 6);
            Block(EBlockType.BlockSilicon, 8);
            Block(EBlockType.BlockUranium, 8);
            Block(EBlockType.Machine, 10);
            Block(EBlockType.AdvancedMachine, 10);
            // Torch is the only billboard row. It is added directly because Block always gives the
            // Block category.
            Add(new CBlockDataBase(EBlockType.Torch, EBlockCategory.Billboard, 1, HAND, 0, EWeaponMaterial.None));

            // Objects
            Object(EBlockType.Chest, 6, 1);
            Object(EBlockType.Furnace, 10, 1);
            Object(EBlockType.CraftingTable, 6, 1);
            Object(EBlockType.Bed, 4, 1);
            Object(EBlockType.Airdrop, 6, 1);
            // Doors take height 2; every other object here takes 1.
            Object(EBlockType.DoorWood, 6, 2);
            Object(EBlockType.DoorIron, 12, 2);
            Object(EBlockType.DoorGold, 14, 2);
            Object(EBlockType.DoorDia, 20, 2);

            // Items
            Item(EBlockType.IronIngot, EBlockCategory.Item, 0);
            Item(EBlockType.GoldIngot, EBlockCategory.Item, 0);
            Item(EBlockType.Coin, EBlockCategory.Item, 0);
            Item(EBlockType.Glowdust, EBlockCategory.Item, 0);
            Item(EBlockType.GlowstoneContainer, EBlockCategory.Item, 0);
            // Food values are health gained on eating: the apple heals 10 and rotten flesh takes
            // 5.
            Item(EBlockType.Apple, EBlockCategory.Food, 10);
            Item(EBlockType.RottenFlesh, EBlockCategory.Food, -5);

            // Tools and weapons
            Weapon(MELEE, EWeaponMaterial.Wood, EBlockType.Craft, EBlockType.WoodPickAxe, EBlockType.Shovel);
            Weapon(MELEE, EWeaponMaterial.Stone, EBlockType.StoneAxe, EBlockType.StoneKnife);
            Weapon(MELEE, EWeaponMaterial.Iron, EBlockType.Forge, EBlockType.IronPickAxe, EBlockType.IronShovel, EBlockType.IronAxe, EBlockType.IronKnife);
            Weapon(MELEE, EWeaponMaterial.Gold, EBlockType.GoldForge, EBlockType.GoldPickAxe, EBlockType.GoldShovel, EBlockType.GoldAxe, EBlockType.GoldKnife);
            Weapon(MELEE, EWeaponMaterial.Diamond, EBlockType.DiaForge, EBlockType.DiaPickAxe, EBlockType.DiaShovel, EBlockType.DiaAxe, EBlockType.DiaKnife);
            // Each weapon row gets health 1 and food 0, with range and material set per call, so
            // Spear is a stone weapon with reach 6.
            Weapon(SPEAR, EWeaponMaterial.Stone, EBlockType.Spear);
            Weapon(SPEAR, EWeaponMaterial.Iron, EBlockType.SpearIron);
            Weapon(SPEAR, EWeaponMaterial.Gold, EBlockType.SpearGold);
            Weapon(SPEAR, EWeaponMaterial.Diamond, EBlockType.SpearDia);
            Weapon(BOW, EWeaponMaterial.Stone, EBlockType.StoneBow);
            Weapon(BOW, EWeaponMaterial.Iron, EBlockType.IronBow);
            Weapon(BOW, EWeaponMaterial.Gold, EBlockType.GoldBow);
            Weapon(BOW, EWeaponMaterial.Diamond, EBlockType.DiaBow);
            // Arrows are plain items here; their damage is looked up in CConfigWeapons.
            Item(EBlockType.StoneArrow, EBlockCategory.Item, 0);
            Item(EBlockType.IronArrow, EBlockCategory.Item, 0);
            Item(EBlockType.GoldArrow, EBlockCategory.Item, 0);
            Item(EBlockType.DiaArrow, EBlockCategory.Item, 0);

            // This must run last because each key needs its row already: blocks[pair.Key] throws
            // otherwise, and a value already in the table would make Add throw.
            foreach (KeyValuePair<EBlockType, EBlockType> pair in toolPairs)
            {
                // Both names point at one row object, so StoneHammer reads Craft's row: Wood
                // material, reach 4.
                blocks.Add(pair.Value, blocks[pair.Key]);
            }
        }

        /// <summary>
        /// Keys the row by its own type, so key and row type match for every row except the paired
        /// names added at the end.
        /// </summary>
        private static void Add(CBlockDataBase pData)
        {
            blocks.Add(pData.type, pData);
        }

        /// <summary>
        /// Building blocks get reach HAND, no food and no weapon material.
        /// </summary>
        private static void Block(EBlockType pType, int pHealth)
        {
            Add(new CBlockDataBase(pType, EBlockCategory.Block, pHealth, HAND, 0, EWeaponMaterial.None));
        }

        /// <summary>
        /// Multi-cell objects; CGameObjectBlockData adds the height and fixes the Block category.
        /// </summary>
        private static void Object(EBlockType pType, int pHealth, int pHeight)
        {
            Add(new CGameObjectBlockData(pType, pHealth, pHeight));
        }

        /// <summary>
        /// Items and food get health 1 and reach HAND; only the food value differs between them.
        /// </summary>
        private static void Item(EBlockType pType, EBlockCategory pCategory, int pFood)
        {
            Add(new CBlockDataBase(pType, pCategory, 1, HAND, pFood, EWeaponMaterial.None));
        }

        /// <summary>
        /// Adds one row per listed type with the same reach and material; the iron melee call, for
        /// example, adds five rows.
        /// </summary>
        private static void Weapon(float pRange, EWeaponMaterial pMaterial, params EBlockType[] pTypes)
        {
            foreach (EBlockType type in pTypes)
            {
                Add(new CBlockDataBase(type, EBlockCategory.Weapon, 1, pRange, 0, pMaterial));
            }
        }

        /// <summary>
        /// The row of a type; null for None and any type without one.
        /// </summary>
        public static CBlockDataBase GetBlockData(EBlockType pType)
        {
            CBlockDataBase data;
            // On a miss TryGetValue leaves data null, and that null is returned.
            blocks.TryGetValue(pType, out data);
            return data;
        }

        /// <summary>
        /// The name under which the hand animates the tool.
        /// </summary>
        public static EBlockType GetAnimatedTool(EBlockType pType)
        {
            EBlockType animated;
            // Only pair keys map elsewhere: Craft gives StoneHammer, while StoneHammer and
            // StoneAxe come back unchanged.
            return toolPairs.TryGetValue(pType, out animated) ? animated : pType;
        }

        public static bool IsBlockBillboard(EBlockCategory pCategory)
        {
            return pCategory == EBlockCategory.Billboard;
        }

        public static bool IsBlockSpikes(EBlockType pType)
        {
            return pType == EBlockType.Spikes;
        }

        /// <summary>
        /// Health that eating the item gives (negative: takes); 0 for what is not food.
        /// </summary>
        public static int GetFoodData(EBlockType pType)
        {
            CBlockDataBase data = GetBlockData(pType);
            // The category check keeps non-food rows at 0: IronIngot gives 0, while RottenFlesh
            // gives -5.
            return data != null && data.category == EBlockCategory.Food ? data.food : 0;
        }

        /// <summary>
        /// The material a weapon is made of.
        /// </summary>
        public static EWeaponMaterial GetWeaponMaterial(EBlockType pType)
        {
            CBlockDataBase data = GetBlockData(pType);
            // Non-weapon rows already hold None, so only Weapon rows and their paired names return
            // a real material.
            return data != null ? data.material : EWeaponMaterial.None;
        }
    }
}
