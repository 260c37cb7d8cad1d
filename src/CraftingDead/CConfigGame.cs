namespace CraftingDead
{
    public static class CConfigGame
    {
        #region Global
        public const int C_MAX_ARMOR = 100;
        /// <summary>
        /// Bump these when the saved prefs or chunk layout changes.
        /// </summary>
        public const int C_PREFS_VERSION = 7;
        public const int C_CHUNK_VERSION = 1;
        #endregion

        #region World
        public struct World
        {
            public const int C_CHUNK_SIZE = 10;
            /// <summary>
            /// Integer division, so 10 gives 5; an odd chunk size would round down.
            /// </summary>
            public const int C_CHUNK_SIZE_HALF = C_CHUNK_SIZE / 2;

            private const int MAX_WORLD_SIZE_XZ = 1000;
            private const int MAX_WORLD_SIZE_Y = 64;

            /// <summary>
            /// The bounds are inclusive: -1000..999 gives 2000 blocks on X and Z, and 0..63 gives
            /// 64 layers, which matches MAX_WORLD_SIZE_Y.
            /// </summary>
            public readonly static CPosition3 MIN_SIZE_BLOCKS = new CPosition3(-1000, 0, -1000);
            public readonly static CPosition3 MAX_SIZE_BLOCKS = new CPosition3(999, 63, 999);
            public const float C_GRASS_REGROW_TIME = 10;
            public const CCraftingDead.EGameMode C_DEFAULT_GAME_MODE = CCraftingDead.EGameMode.SurvivalMode;
        }
        #endregion

        #region Ads
        public struct Ads
        {
            #region Interstitial ads
            /// <summary>
            /// Cas, po kterem se spusti interstitial ad manager
            /// </summary>
            public const float C_START_AFTER_TIME = 1.0f;

            /// <summary>
            /// Cas v sekundach mezi jednotlivymi reklamami na Playtime
            /// </summary>
            public const float C_TIME_BETWEEN_ADS = 60f;

            /// <summary>
            /// Doba zobrazeni mezidobiho obrazu
            /// </summary>
            public const float C_COMMERCIAL_BREAK_SCREEN_TIME = 2.0f;

            /// <summary>
            /// Doba, za kterou se deaktivovane tlacitko opet aktivuje
            /// </summary>
            public const float C_TIME_BETWEEN_BUTTON_REACTIVATE = 20.0f;
            #endregion

            /// <summary>
            /// Pocet nutnych zhlednuti pred tym, nez se zobrazi promo
            /// </summary>
            public const int C_PROMO_SHOW_AFTER_ADD = 6;

            /// <summary>
            /// Kolik doplni HP hledani reklamy
            /// </summary>
            public const int C_AD_HEALTH_GAIN = 50;

            /// <summary>
            /// Jak dlouho musi byt hrac ve hre, aby se poprve zobrazilo okno na hodnoceni hry (sekundy)
            /// </summary>
            public const int C_TIME_BETWEEN_RATE = 8 * 60 * 60; // 8H

            /// <summary>
            /// Kolikrat se može ukàzat menu na RATE
            /// </summary>
            public const int C_MAX_RATEMENU_SHOW = 7;
        }
        #endregion

        #region DayNight
        public struct DayNight
        {
            /// <summary>
            /// den ma 240 sekund stale a noc 180 sekund
            /// </summary>
            public const int C_DAY_DURATION = 240;

            /// <summary>
            /// Den zacina v 7 hodin rano
            /// </summary>
            public const int C_DAY_START_HOUR = 7;

            /// <summary>
            /// Noc zacina v 21 hodin vecer
            /// </summary>
            public const int C_NIGHT_START_HOUR = 21;

            /// <summary>
            /// animacia noci/dna prebieha od
            /// </summary>
            public const int C_DAY_ANIM_START_HOUR = 5;
            /// <summary>
            /// Lighting animations begin two hours before day (5 before 7) and night (19 before 21)
            /// start.
            /// </summary>
            public const int C_NIGHT_ANIM_START_HOUR = 19;
        }
        #endregion

        #region Settings
        public struct Settings
        {
            public const float C_DEFAULT_SENSITIVITY = 40.0f;
            public const float C_DEFAULT_RENDER_DISTANCE = 50;
            public const float C_DEFAULT_MASTER_VOLUME = 0.5f;
            public const int C_DEFAULT_ARROW_COUNT = 10;
            public const float C_POINT_LIGHTS_INTENSITY = 2.0f;
            public const float C_POINT_LIGHTS_INTENSITY_MAX = 3.0f;
            public const float C_POINT_LIGHTS_RANGE = 15.0f;
            public const float C_POINT_LIGHTS_RANGE_MAX = 20.0f;

            public const int PREINSTANTIATED_CHUNKS_COUNT = 20;
            public const int MIN_POOLED_CHUNKS_COUNT = 3;
        }
        #endregion
    }
}
