/*
 * Static NPC tuning: spawn probabilities and distances, shooting offset ranges, per-day enemy
 * tables, per-type generator data and the friendly and enemy category lists. The static
 * constructor runs once, before the class's static fields are first used. It builds the single
 * enemyWaveManager and fills it with an enemy count for each index from 1 to 98.
 */
namespace CraftingDead
{
    using UnityEngine;
    using System.Collections.Generic;

    public static class CConfigNPC
    {
        #region Weapon

        public const float C_NPC_HEADSHOT_MULTIPLIER = 3.0f;
        #endregion

        #region NPC

        /// <summary>
        /// pravdepodobnost generovania novych NPC pri generovani noveho chunku
        /// </summary>
        public const float C_NPC_PROBABILITY_PER_CHUNK = 0.15f;

        /// <summary>
        /// pravdepodobnost generovania novych NPC pri generovani noveho bloku 0.0015
        /// </summary>
        public const float C_NPC_PROBABILITY_PER_BLOCK = 0.0015f;

        /// <summary>
        /// Maximalny pocet NPC zivych bytosti v jednom chunku
        /// </summary>
        public const float C_MAX_NPC_COUNT_PER_CHUNK = 0.35f;

        /// <summary>
        /// Minimalny zakazany polomer pre NPC spawn od posteli
        /// </summary>
        public const float C_MIN_SPAWNING_DISTANCE_FROM_BED = 8.0f;

        /// <summary>
        /// Minimalny zakazany polomer pre NPC spawn od hraca
        /// </summary>
        public const float C_MIN_SPAWNING_DISTANCE_FROM_PLAYER = 8.0f;

        public const int C_LIMIT_NPC_COUNT = int.MaxValue;

        /// <summary>
        /// Horizontal offsets span -1.9 to +1.9 and are symmetric. Vertical offsets span -2 to +18,
        /// so that range reaches much further up than down.
        /// </summary>
        public const float MIN_HORIZONTAL_SHOOTING_OFFSET = -1.9f;
        public const float MAX_HORIZONTAL_SHOOTING_OFFSET = +1.9f;
        public const float MIN_VERTICAL_SHOOTING_OFFSET = -2f;
        public const float MAX_VERTICAL_SHOOTING_OFFSET = +18f;

        #endregion

        #region Day level

        /// <summary>
        /// Pravdepodobnost nepratel each day
        /// </summary>
        public static readonly float[] additionalEnemyProbabilityPerDay =
        {
            0f,
            0.05f,
            0.1f,
            0.15f,
            0.5f,
        };

        /// <summary>
        /// A single value, kept separate from the five-entry additionalEnemyProbabilityPerDay table
        /// above.
        /// </summary>
        public const float additionalEnemyProbabilityEachDay = 0.01f;

        /// <summary>
        /// O kolik prida v noci vice pravdepodobnosti na zobrazeni nepratel
        /// </summary>
        public static readonly float[] increaseEnemyVisibilityRangeAtNightPerDay =
        {
            0.5f,
            1f,
            1.1f,
            1.2f,
            2f,
        };

        /// <summary>
        /// It is readonly, so only the static constructor below can assign it.
        /// </summary>
        public readonly static CEnemyWaveManager enemyWaveManager;
        #endregion

        #region Spawnable NPC
        /// <summary>
        /// Friendly types use the three-argument SNpcGeneratorData constructor and enemy types use
        /// the four-argument one. Among the enemies the first argument rises from 1 up to 10. The
        /// dictionary is built with ENpcTypeComparer.
        /// </summary>
        public static readonly Dictionary<ENpcType, SNpcGeneratorData> npcGeneratorData = new Dictionary<ENpcType, SNpcGeneratorData>(new ENpcTypeComparer())
        {
            // Friendly
            {
                ENpcType.Sheep,
                new SNpcGeneratorData(1, 0.50f, false)
            },
            {
                ENpcType.Horse,
                new SNpcGeneratorData(1, 0.50f, false)
            },
            {
                ENpcType.Cow,
                new SNpcGeneratorData(1, 0.50f, false)
            },
            {
                ENpcType.Chicken,
                new SNpcGeneratorData(1, 0.50f, false)
            },

            // Enemy
            {
                ENpcType.Zombie,
                new SNpcGeneratorData(1, 0.30f, 1.00f, true)
            },
            {
                ENpcType.Bear,
                new SNpcGeneratorData(1, 0.60f, 1.00f, true)
            },
            {
                ENpcType.FingerDog,
                new SNpcGeneratorData(1, 0.30f, 1.00f, true)
            },
            {
                ENpcType.ZombieBasicPro,
                new SNpcGeneratorData(2, 0.30f, 1.00f, true)
            },
            {
                ENpcType.ZombieFatBoy,
                new SNpcGeneratorData(3, 0.30f, 1.00f, true)
            },
            {
                ENpcType.ZombieBee,
                new SNpcGeneratorData(6, 0.30f, 1.00f, true)
            },
            {
                ENpcType.Skeleton,
                new SNpcGeneratorData(8, 0.30f, 1.00f, true)
            },
            {
                ENpcType.ZombieSpider,
                new SNpcGeneratorData(10, 0.30f, 1.00f, true)
            },
        };

        public static readonly EBlockType[] prioritizedBlocksForEnemy = new EBlockType[]
        {
            EBlockType.Fence01,
            EBlockType.DoorWood,
            EBlockType.DoorIron,
            EBlockType.DoorGold,
            EBlockType.DoorDia,

            EBlockType.Chest,
            EBlockType.Furnace,
            EBlockType.Bed,
        };

        /// <summary>
        /// Covers the same twelve types as npcGeneratorData, four friendly and eight enemy, with
        /// each type in exactly one category.
        /// </summary>
        public static readonly Dictionary<ENpcCategory, ENpcType[]> npcCategoriesData = new Dictionary<ENpcCategory, ENpcType[]>(new ENpcCategoryComparer()){ 
            // Friendly
            {
                ENpcCategory.Friendly, 
                new ENpcType[]
                {
                    ENpcType.Sheep,
                    ENpcType.Horse,
                    ENpcType.Cow,
                    ENpcType.Chicken
                }
            },

            // Enemy
            { 
                ENpcCategory.Enemy, 
                new ENpcType[]
                {
                    ENpcType.Zombie,
                    ENpcType.ZombieFatBoy,
                    ENpcType.ZombieBasicPro,
                    ENpcType.ZombieBee,
                    ENpcType.ZombieSpider,
                    ENpcType.FingerDog,
                    ENpcType.Skeleton,
                    ENpcType.Bear
                }
            },
        };
        #endregion

        #region Constructors
        static CConfigNPC()
        {
            enemyWaveManager = new CEnemyWaveManager();
            enemyWaveManager.distanceFromPlayer = 20f;

            // Worked through: for i from 1 to 6 the row is 0 and the count is i - 1, giving 0 to
            // 5. At i = 7 the row becomes 1 and the count is 6 - 5 = 1; because 7 divides i, it
            // gains 7 * 1 and becomes 8. i = 8 gives 7 - 5 = 2, and i = 14 gives 13 - 10 + 14 =
            // 17. So the count climbs by one per index, drops by 5 each time the row grows, and
            // spikes by 7 times the row at every seventh index.
            for (int i = 1; i < 99; i++)
            {
                int numberOfEnemiesInRow = (i / 7);
                int numberOfEnemies = (i - 1) - (numberOfEnemiesInRow*5);
                if (i % 7 == 0)
                {
                    numberOfEnemies += 7 * numberOfEnemiesInRow ;
                }

                enemyWaveManager.Add(i, numberOfEnemies);
            }
        }
        #endregion
    }
}
