/*
 * Block and item types, grouped by comments into terrain, trees, building, objects, items, food,
 * and tools and weapons.
 */
namespace CraftingDead
{
    /// <summary>
    /// Every block and item of the game. None is 0; the table of each type's data is CConfigBlocks.
    /// </summary>
    public enum EBlockType
    {
        /// <summary>
        /// Members after None take implicit values counting up, so Placeholder is 1, Grass 3, Wood
        /// 13 and PlankWood 22.
        /// </summary>
        None = 0,
        /// <summary>
        /// Inserting or moving a member changes the number of every member after it, so anything
        /// that holds these values as integers would point at other types.
        /// </summary>
        Placeholder,
        DarkMaterial,

        // Terrain
        Grass,
        Dirt,
        Ground,
        Stones,
        Water01,
        Coal,
        Iron,
        Gold,
        Diamond,
        Ruby,

        // Trees
        Wood,
        Oak,
        BigOak,
        Birch,
        TreeJungle,
        Spruce,
        Leafs1,
        Leafs2,
        Leafs3,

        // Building
        PlankWood,
        PlankBigOak,
        GreyBrick,
        RedBrick,
        Fence01,
        Spikes,
        Torch,
        Glowstone,
        BlockSilicon,
        BlockUranium,
        Machine,
        AdvancedMachine,

        // Objects
        Chest,
        Furnace,
        CraftingTable,
        Bed,
        Airdrop,
        DoorWood,
        DoorIron,
        DoorGold,
        DoorDia,

        // Items
        IronIngot,
        GoldIngot,
        Coin,
        Glowdust,
        GlowstoneContainer,

        // Food
        Apple,
        RottenFlesh,

        // Tools and weapons
        Craft,
        Forge,
        GoldForge,
        DiaForge,
        StoneHammer,
        IronHammer,
        GoldHammer,
        DiaHammer,
        WoodPickAxe,
        StonePickAxe,
        IronPickAxe,
        GoldPickAxe,
        DiaPickAxe,
        Shovel,
        StoneShovel,
        IronShovel,
        GoldShovel,
        DiaShovel,
        StoneAxe,
        IronAxe,
        GoldAxe,
        DiaAxe,
        StoneKnife,
        IronKnife,
        GoldKnife,
        DiaKnife,
        /// <summary>
        /// Spear, StoneSpear, SpearIron and IronSpear, and likewise the Gold and Dia pairs, are
        /// separate members with their own values, not aliases.
        /// </summary>
        Spear,
        StoneSpear,
        SpearIron,
        IronSpear,
        SpearGold,
        GoldSpear,
        SpearDia,
        DiaSpear,
        StoneBow,
        IronBow,
        GoldBow,
        DiaBow,
        StoneArrow,
        IronArrow,
        GoldArrow,
        DiaArrow,
    }
}
