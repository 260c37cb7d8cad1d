/*
 * Static lookup tables for fusion. fusionEnergy gives an int for each energy block type. Each
 * fusion product has three entries keyed by its block type: its SProduct, the single SResource
 * paired with it, and an int in fusionCombosEnergy. All three product tables share the same five
 * keys, so a product found in one is found in the others. GetAllItems and GetAllEnergies return
 * copies of the key sets, and CheckFusionItemTab tests which tab a block type belongs to.
 */
namespace CraftingDead
{
    using UnityEngine.Assertions;
    using System.Collections.Generic;
    using SolvoTix;

    public static class CConfigFusion
    {
        #region Global
        /// <summary>
        /// Holds GlowstoneContainer with 1 and Glowdust with 5. This dictionary uses the default
        /// comparer, unlike the tables below.
        /// </summary>
        public static readonly Dictionary<EBlockType, int> fusionEnergy = new Dictionary<EBlockType, int>()
        {
            { EBlockType.GlowstoneContainer, 1 },
            { EBlockType.Glowdust, 5 },
        };
        #endregion

        #region Resource
        #region Combo

        public static readonly Dictionary<EBlockType, SProduct> fusionCombosProduct = new Dictionary<EBlockType, SProduct>(new EBlockComparer()){
            {
                EBlockType.AdvancedMachine, 
                new SProduct(
                    new SResource(EBlockType.AdvancedMachine), 
                    15f
                )
            },
            { 
                EBlockType.Glowdust,
                new SProduct(
                    new SResource(EBlockType.Glowdust),
                    5f
                )
            },
            {
                EBlockType.BlockSilicon, 
                new SProduct(
                    new SResource(EBlockType.BlockSilicon),
                    10f
                )
            },
            {
                EBlockType.BlockUranium, 
                new SProduct(
                    new SResource(EBlockType.BlockUranium),
                    5f
                )
            },
            { 
                EBlockType.Glowstone, 
                new SProduct(
                    new SResource(EBlockType.Glowstone), 
                    15f
                ) 
            },
        };

        /// <summary>
        /// Pairs each product with one SResource, for example Glowdust with Coal and Glowstone with
        /// Coin. The keys are the same as in fusionCombosProduct.
        /// </summary>
        public static readonly Dictionary<EBlockType, SResource> fusionCombosResource = new Dictionary<EBlockType, SResource>(new EBlockComparer()){
            { 
                EBlockType.AdvancedMachine,
                new SResource(EBlockType.Machine)
            },
            {
                EBlockType.Glowdust, 
                new SResource(EBlockType.Coal)
            },
            { 
                EBlockType.BlockSilicon,
                new SResource(EBlockType.Stones)
            },
            {
                EBlockType.BlockUranium,
                new SResource(EBlockType.Diamond)
            },
            {
                EBlockType.Glowstone,
                new SResource(EBlockType.Coin)
            },
        };
        #endregion
        #region Energy
        /// <summary>
        /// Uses the same five keys again, each with the value 1.
        /// </summary>
        public static readonly Dictionary<EBlockType, int> fusionCombosEnergy = new Dictionary<EBlockType, int>(new EBlockComparer())
        {
            {
                EBlockType.AdvancedMachine, 1
            },
            {
                EBlockType.Glowdust, 1
            },
            {
                EBlockType.BlockSilicon, 1
            },
            {
                EBlockType.BlockUranium, 1
            },
            {
                EBlockType.Glowstone, 1
            },
        };
        #endregion


        /// <summary>
        /// Returns a new list of the product keys, so a caller can change the list without changing
        /// the table.
        /// </summary>
        public static List<EBlockType> GetAllItems()
        {
            return new List<EBlockType>(fusionCombosProduct.Keys);
        }

        public static List<EBlockType> GetAllEnergies()
        {
            return new List<EBlockType>(fusionEnergy.Keys);
        }

        /// <summary>
        /// The Resource tab looks in fusionCombosProduct and the Energy tab looks in fusionEnergy;
        /// any other tab value returns false. Glowdust is in both tables, so it passes either tab.
        /// </summary>
        public static bool CheckFusionItemTab(EBlockType pFusionItem, EFusionTab pTab)
        {
            switch (pTab)
            {
                case EFusionTab.Resource:
                    return fusionCombosProduct.ContainsKey(pFusionItem);
                case EFusionTab.Energy:
                    return fusionEnergy.ContainsKey(pFusionItem);
            }

            return false;
        }
        #endregion
    }
}
