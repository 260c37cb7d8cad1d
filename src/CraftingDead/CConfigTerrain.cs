/*
 * Static terrain settings and weapon data. CConfigTerrain holds per-block generation chances,
 * height limits, the rare-ore table, and a POI list that GetRandomPoi draws from by biome.
 * WeaponInfo bundles damage, weapon type, attack speed and force, and turns them into a
 * DamageInfo. CConfigWeapons maps block types to WeaponInfo, answers weapon-type checks and picks
 * the arrow type for a weapon material.
 */
namespace CraftingDead
{
    using System;
    using System.Linq;
    using UnityEngine;
    using SolvoTix;
    using System.Collections.Generic;

    public static class CConfigTerrain
    {
        #region Resources
        /// <summary>
        /// Pocet groupu ruznych rud
        /// </summary>
        public const int C_RARE_BLOCKS_GROUP_COUNT = 4;

        /// <summary>
        /// Sance na generovani trav pro jeden block
        /// </summary>
        public const float C_GRASS_PROBABILITY = 0.01f;

        /// <summary>
        /// Sance na generovani houby pro jeden block
        /// </summary>
        public const float C_MUSHROOM_PROBABILITY = 0.0055f;

        /// <summary>
        /// Sance na generovani stromu pro jeden block
        /// </summary>
        public const float C_TREES_PROBABILITY_MIN = 0f;

        /// <summary>
        /// Sance na generovani stromu pro jeden block
        /// </summary>
        public const float C_TREES_PROBABILITY_MAX = 0.00016f;

        /// <summary>
        /// Sance na generovani maleho stromu
        /// Na kazdy blok v chunk se generuje strom 
        /// </summary>
        public const float C_TREE_SMALL_PROBABILITY = 0.60f;

        /// <summary>
        /// Sance na generovani stredniho stromu
        /// Na kazdy blok v chunk se generuje strom 
        /// </summary>
        public const float C_TREE_MEDIUM_PROBABILITY = 0.25f;

        /// <summary>
        /// Minimum a maximum range for generating the elevated surface for ores
        /// </summary>
        public const int C_GEN_MIN_HEIGHT = 5;
        /// <summary>
        /// These heights run from 5 to 30, above the 4 to 10 range of the C_RARES constants below.
        /// </summary>
        public const int C_GEN_MAX_HEIGHT = 30;

        /// <summary>
        /// Minimum a maximum range for generating the terrain surface
        /// </summary>
        public const int C_RARES_MIN_HEIGHT = 4;
        /// <summary>
        /// C_RARES_HEIGHT_DIFF below is derived from this value and C_RARES_MIN_HEIGHT: 10 - 4 = 6.
        /// Changing either bound changes it at compile time.
        /// </summary>
        public const int C_RARES_MAX_HEIGHT = 10;

        /// <summary>
        /// Rozdiel v surface height generovania slabych a tazkych rud
        /// </summary>
        public const int C_RARES_HEIGHT_DIFF = C_RARES_MAX_HEIGHT - C_RARES_MIN_HEIGHT;

        /// <summary>
        /// Velikost roviny
        /// </summary>
        public const int C_PLAIN_WORLD_SIZE = 30;


        /// <summary>
        /// Puts the name of every biotopPoi entry into a new array, for all biomes and in list
        /// order.
        /// </summary>
        public static string[] GetAllPoiNames()
        {
            return biotopPoi.Select(x => x.name).ToArray();
        }

        /// <summary>
        /// Picks one POI for the biome with a cumulative draw. Unity's Random.value lies between 0
        /// and 1 inclusive. Each entry of the matching biome either claims the draw, when the
        /// remaining value is below its probability, or has its probability subtracted before the
        /// next entry is tried. Entries of other biomes are skipped and use up nothing. If the draw
        /// outlasts every match, or the biome has no entries, the result is null.
        /// </summary>
        public static string GetRandomPoi(EBiomeType pBiomeType)
        {
            int count = biotopPoi.Count;

            float randomProb = UnityEngine.Random.value;
            for (int i = 0; i < count; i++)
            {
                SPoiInfo item = biotopPoi[i];

                if (item.biome == pBiomeType)
                {
                    // Worked example for Field with a draw of 0.003: Small zombie fort (0.0005)
                    // fails and leaves 0.0025, which is below MiniStone's 0.005, so MiniStone is
                    // returned. The Field chances sum to 0.0185, so any draw of 0.0185 or more
                    // returns null, which happens on most calls.
                    if (randomProb < item.probability)
                    {
                        return item.name;
                    }
                    else
                    {
                        randomProb -= item.probability;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns true only for the PoiGenerator and DiskLoader sources; every other ESource value
        /// returns false.
        /// </summary>
        public static bool CanRemoveActualBlock(ESource pSource)
        {
            switch (pSource)
            {
                case ESource.PoiGenerator:
                case ESource.DiskLoader:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Every entry here is for the Field biome, so GetRandomPoi returns null for any other
        /// biome. Order matters, because GetRandomPoi tests the entries in list order.
        /// </summary>
        private static readonly List<SPoiInfo> biotopPoi = new List<SPoiInfo>()
        {
            new SPoiInfo(
                EBiomeType.Field,
                "Small zombie fort",
                0.0005f
            ),
            new SPoiInfo(
                EBiomeType.Field,
                "MiniStone",
                0.005f
            ),
            new SPoiInfo(
                EBiomeType.Field,
                "MiniWood",
                0.005f
            ),
            new SPoiInfo(
                EBiomeType.Field,
                "Lake",
                0.008f
            ),
        };

        /// <summary>
        /// Datova struktura obsahujici generovane rudy tj. se specifickou
        /// height rangei + samy block type
        /// </summary>
        public readonly static List<Tuple<EBlockType, float>> blocksRareGeneratorData = new List<Tuple<EBlockType, float>>()
        {
            new Tuple<EBlockType, float>(EBlockType.Coal, 0.05f),
            new Tuple<EBlockType, float>(EBlockType.Diamond, 0.005f),
            new Tuple<EBlockType, float>(EBlockType.Ruby, 0.005f),
            new Tuple<EBlockType, float>(EBlockType.Gold, 0.01f),
            new Tuple<EBlockType, float>(EBlockType.Iron, 0.05f),
        };
        #endregion
    }

    #region SWeaponInfo
    /// <summary>
    /// Marked Serializable so Unity can store it in serialized fields; the Tooltip attributes label
    /// each field in the inspector.
    /// </summary>
    [Serializable]
    public struct WeaponInfo
    {
        #region Public Fields
        [Tooltip("Hodnota damage")]
        public int damage;

        [Tooltip("Typ zbrane")]
        public EWeaponType type;

        [Tooltip("Rychlost utoceni")]
        public float speed;

        [Tooltip("Sila odhodenia")]
        public float force;
        #endregion

        #region Constructors
        /// <summary>
        /// The parameter order puts force before speed, the reverse of the field order. For
        /// example, new WeaponInfo(2, EWeaponType.Bow, 0.15f, 2.0f) gives force 0.15 and speed 2.0,
        /// while new WeaponInfo(5, EWeaponType.Arrow) takes the defaults, force 0 and speed 0.15.
        /// </summary>
        public WeaponInfo(int pDamage, EWeaponType pType, float pForce = 0.0f, float pSpeed = 0.15f)
        {
            damage = pDamage;
            type = pType;
            speed = pSpeed;
            force = pForce;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Copies damage, type and force into a new DamageInfo, passing the source through as
        /// given, which may be null.
        /// </summary>
        public DamageInfo CreateDamageInfo(DamageSource? pSource = null)
        {
            return new DamageInfo(damage, type, force, pSource);
        }

        /// <summary>
        /// Wraps the two transforms and the damageable in a new DamageSource before building the
        /// DamageInfo.
        /// </summary>
        public DamageInfo CreateDamageInfo(Transform pSource, Transform pWeapon, IDamageable pDamageable)
        {
            return new DamageInfo(damage, type, force, new DamageSource(pSource, pWeapon, pDamageable));
        }

        /// <summary>
        /// Same as the overload above, but with a single transform and the two-argument
        /// DamageSource constructor.
        /// </summary>
        public DamageInfo CreateDamageInfo(Transform pTransform, IDamageable pDamageable)
        {
            return new DamageInfo(damage, type, force, new DamageSource(pTransform, pDamageable));
        }
        #endregion
    }
    #endregion

    #region CConfigWeapons
    /// <summary>
    /// Konfigurace damage a speed jednotlivych zbrani.
    /// </summary>
    public static class CConfigWeapons
    {
        /// <summary>
        /// Hash table pro urceni hodnoty damage jednotlivych zbrani
        /// </summary>
        private static readonly Dictionary<EBlockType, WeaponInfo> weaponDamages = new Dictionary<EBlockType, WeaponInfo>(new EBlockTypeComparer())
        {
            #region Weapon Damages
            // Wood
            {
                EBlockType.Craft,
                new WeaponInfo(2, EWeaponType.Hammer, 0.15f)
            },
            {
                EBlockType.WoodPickAxe,
                new WeaponInfo(2, EWeaponType.Pickaxe, 0.15f)
            },
            {
                EBlockType.Shovel,
                new WeaponInfo(2, EWeaponType.Shovel, 0.15f)
            },
            {
                EBlockType.StoneAxe,
                new WeaponInfo(2, EWeaponType.Axe, 0.15f)
            },

            // Archery - knifes and spears
            {
                EBlockType.StoneBow,
                new WeaponInfo(2, EWeaponType.Bow, 0.15f, 2.0f)
            },
            {
                EBlockType.StoneKnife,
                new WeaponInfo(3, EWeaponType.Knife, 0.15f)
            },
            {
                EBlockType.Spear,
                new WeaponInfo(3, EWeaponType.Spear, 0.15f)
            },

            // Iron
            {
                EBlockType.Forge,
                new WeaponInfo(4, EWeaponType.Hammer, 0.2f)
            },
            {
                EBlockType.IronPickAxe,
                new WeaponInfo(4, EWeaponType.Pickaxe, 0.2f)
            },
            {
                EBlockType.IronShovel,
                new WeaponInfo(4, EWeaponType.Shovel, 0.2f)
            },
            {
                EBlockType.IronAxe,
                new WeaponInfo(4, EWeaponType.Axe, 0.2f)
            },

            // Archery - knifes and spears
            {
                EBlockType.IronBow,
                new WeaponInfo(4, EWeaponType.Bow, 0.2f, 2.0f)
            },
            {
                EBlockType.IronKnife,
                new WeaponInfo(6, EWeaponType.Knife, 0.2f)
            },
            {
                EBlockType.SpearIron,
                new WeaponInfo(6, EWeaponType.Spear, 0.2f)
            },

            // Gold
            {
                EBlockType.GoldForge,
                new WeaponInfo(6, EWeaponType.Hammer, 0.25f)
            },
            {
                EBlockType.GoldPickAxe,
                new WeaponInfo(6, EWeaponType.Pickaxe, 0.25f)
            },
            {
                EBlockType.GoldShovel,
                new WeaponInfo(6, EWeaponType.Shovel, 0.25f)
            },
            {
                EBlockType.GoldAxe,
                new WeaponInfo(6, EWeaponType.Axe, 0.25f)
            },

            // Archery - knifes and spears
            {
                EBlockType.GoldBow,
                new WeaponInfo(6, EWeaponType.Bow, 0.25f, 2.0f)
            },
            {
                EBlockType.GoldKnife,
                new WeaponInfo(12, EWeaponType.Knife, 0.25f)
            },
            {
                EBlockType.SpearGold,
                new WeaponInfo(12, EWeaponType.Spear, 0.25f)
            },

            // Dia
            {
                EBlockType.DiaForge,
                new WeaponInfo(10, EWeaponType.Hammer, 0.3f)
            },
            {
                EBlockType.DiaPickAxe,
                new WeaponInfo(10, EWeaponType.Pickaxe, 0.3f)
            },
            {
                EBlockType.DiaShovel,
                new WeaponInfo(10, EWeaponType.Shovel, 0.3f)
            },
            {
                EBlockType.DiaAxe,
                new WeaponInfo(10, EWeaponType.Axe, 0.3f)
            },

            // Archery - knifes and spears
            {
                EBlockType.DiaBow,
                new WeaponInfo(10, EWeaponType.Bow, 0.3f, 2)
            },
            {
                EBlockType.DiaKnife,
                new WeaponInfo(16, EWeaponType.Knife, 0.3f)
            },
            {
                EBlockType.SpearDia,
                new WeaponInfo(16, EWeaponType.Spear, 0.3f)
            },

            // arrows
            {
                EBlockType.StoneArrow,
                new WeaponInfo(5, EWeaponType.Arrow)
            },
            {
                EBlockType.IronArrow,
                new WeaponInfo(10, EWeaponType.Arrow)
            },
            {
                EBlockType.GoldArrow,
                new WeaponInfo(20, EWeaponType.Arrow)
            },
            {
                EBlockType.DiaArrow,
                new WeaponInfo(40, EWeaponType.Arrow)
            },

            // Hand
            {
                EBlockType.Wood,
                new WeaponInfo(2, EWeaponType.Hand, 0.15f)
            },
            {
                EBlockType.IronIngot,
                new WeaponInfo(4, EWeaponType.Hand, 0.2f)
            },
            {
                EBlockType.GoldIngot,
                new WeaponInfo(6, EWeaponType.Hand, 0.25f)
            },
            {
                EBlockType.Diamond,
                new WeaponInfo(10, EWeaponType.Hand, 0.3f)
            },
            #endregion
        };

		/// <summary>
		/// Damage 1 with the constructor defaults, force 0 and speed 0.15. It is separate from the
		/// Wood entry in weaponDamages, which is also Hand type but does 2 damage with force 0.15.
		/// </summary>
		public static readonly WeaponInfo C_HAND_WEAPON_INFO = new WeaponInfo(1, EWeaponType.Hand);

        #region Interface
        /// <summary>
        /// Looks the type up in weaponDamages, the private table above, which also uses
        /// EBlockTypeComparer. On a miss it logs an error and still returns: TryGetValue leaves
        /// weaponInfo as default(WeaponInfo), so damage, speed and force are 0 and type is
        /// EWeaponType's zero value. C_HAND_WEAPON_INFO is not used in its place.
        /// </summary>
        public static WeaponInfo GetWeaponInfo(EBlockType pWeapon)
        {
            WeaponInfo weaponInfo;
            if (!weaponDamages.TryGetValue(pWeapon, out weaponInfo))
            {
                CDebug.LogError(pWeapon + " neni v CConfigBlocks.weaponDamages");
            }
            return weaponInfo;
        }

        /// <summary>
        /// Unlike GetWeaponInfo, a type missing from weaponDamages returns false without logging,
        /// so this is the quiet way to test a block that may not be a weapon.
        /// </summary>
        public static bool IsWeaponType(EBlockType pWeapon, EWeaponType pWeaponType)
        {
            WeaponInfo weaponInfo;
            if (weaponDamages.TryGetValue(pWeapon, out weaponInfo))
            {
                return weaponInfo.type == pWeaponType;
            }
            return false;
        }

        /// <summary>
        /// Maps each of the four weapon materials to its arrow block type; these are also the four
        /// Arrow entries in weaponDamages. Any other material falls through to None.
        /// </summary>
        public static EBlockType GetArrowType(EWeaponMaterial pWeaponMaterial)
        {
            switch (pWeaponMaterial)
            {
                case EWeaponMaterial.Stone:
                    return EBlockType.StoneArrow;
                
                case EWeaponMaterial.Iron:
                    return EBlockType.IronArrow;
                
                case EWeaponMaterial.Gold:
                    return EBlockType.GoldArrow;
                
                case EWeaponMaterial.Diamond:
                    return EBlockType.DiaArrow;
            }

            return EBlockType.None;
        }
        #endregion
    }
    #endregion
}
