/*
 * Holds developer debug switches as public fields that the Unity inspector shows with the given
 * Header and Tooltip attributes, grouped into global, player, world, log and day-night settings.
 * The class derives from CScriptableSingleton of itself and carries a CAssetPath attribute naming
 * "CConfigDebug". The nested DayNight struct keeps its own enabled flag, so its overrides are
 * grouped apart from the other switches. ResetDefaults turns a chosen subset of switches back off,
 * and any field it does not assign keeps the value it had.
 */
namespace CraftingDead
{
    using System;
    using UnityEngine;
    using SolvoTix;

    [CAssetPath("CConfigDebug")]
    public class CConfigDebug : CScriptableSingleton<CConfigDebug>
    {
        #region Global
        /// <summary>
        /// Flags enum where each entry is one bit, so entries can be combined with bitwise OR. None
        /// is 0, and AllLogs is 0xF, the four single bits 1, 2, 4 and 8 set together.
        /// </summary>
        [Flags]
        public enum EDeveloper
        {
            None = 0,
            Ales = 1 << 0,
            Heno = 1 << 1,
            Karel = 1 << 2,
            Adam = 1 << 3,
            AllLogs = 0xF,
        };

        [Tooltip("Jake logy se mi budou zobrazovat")]
        public EDeveloper developer;

        [Tooltip("Urcuje zda chceme pouzit mobilni ovladani nebo automaticky vybrat dle cilove platformy")]
        public bool mobileMode;

        [Tooltip("Povolit logovanie kategorii")]
        public string[] loggingCategories;
        #endregion

        #region Player
        [Header("Player")]
        [Tooltip("Nastaveni nesmrtelnosti")]
        public bool immortality;

        [Tooltip("Letaci mod")]
        public bool flyMode;
        #endregion

        #region World
        [Header("World")]
        [Tooltip("Herni mod")]
        public CCraftingDead.EGameMode gameMode;

        [Tooltip("Vzdy pouzit nahodny nazov sveta")]
        public bool randomWorldName;

        [Tooltip("Nezobrazovat napovedu")]
        public bool noShowHelp;

        [Tooltip("Nezobrazovat reklamu")]
        public bool noShowInterstitialAds;

        [Tooltip("Nezobrazovat banner")]
        public bool noShowBanner;

        [Tooltip("Nezobrazovat rate menu")]
        public bool noShowRateMenu;

        [Tooltip("Nezobrazovat promo")]
        public bool noShowPromo;

        [Tooltip("Zakaz generovani stromov")]
        public bool noGenerateTrees;

        [Tooltip("Zakaz generovani POI")]
        public bool noGeneratePOI;

        [Tooltip("Zakaz generovani nepratel")]
        public bool noGenerateEnemies;

        [Tooltip("Zakaz zobrazeni pomocniku v editor modu")]
        public bool noEditorModeHelpers;

        [Tooltip("Item na vygenerovanie")]
        public EBlockType itemType;

        [Tooltip("Item na vygenerovanie")]
        public string itemName;

        [Tooltip("Typ NPC na spawnovanie")]
        public ENpcType npcType;

        [Tooltip("Stav NPC")]
        public EMovingState npcState;
        #endregion

        [Header("Logs")]
        public bool soundLogging = true;

        /// <summary>
        /// Built with the constructor rather than left at its default, so dayCount starts at 1;
        /// default(DayNight) would give dayCount 0.
        /// </summary>
        public DayNight dayNight = new DayNight(false);

        [Serializable]
        public struct DayNight
        {
            [Tooltip("Ci pouzivat nastavenie z CConfigDebugu")]
            public bool enabled;

            [Tooltip("Jeden den bude mit 30 sekund")]
            public bool quickDay;

            [Tooltip("Nonstop svetlo")]
            public bool nonstopDay;

            [Tooltip("Nonstop tma")]
            public bool nonstopNight;

            [Tooltip("Od ktereho dne zacne hra")]
            public int dayCount;

            /// <summary>
            /// Sets every field explicitly: the three mode flags start false and dayCount starts at
            /// 1, whatever pEnabled is.
            /// </summary>
            public DayNight(bool pEnabled)
            {
                enabled = pEnabled;
                quickDay = false;
                nonstopDay = false;
                nonstopNight = false;
                dayCount = 1;
            }
        }

        #region POI
        [Tooltip("Nazev nacitane mapy v Counter Craft")]
        public string MapNameCS = string.Empty;
        #endregion

        /// <summary>
        /// Turns the listed player and world switches off, replaces dayNight with a fresh disabled
        /// copy and sets gameMode to None. soundLogging becomes false here, although its field
        /// initializer makes it true. Fields not assigned here keep their current values, for
        /// example developer, mobileMode, loggingCategories, noGeneratePOI, noEditorModeHelpers,
        /// itemType, npcType, npcState and MapNameCS.
        /// </summary>
        public void ResetDefaults()
        {
            // Player
            immortality = false;
            dayNight = new DayNight(false);

            // World
            noShowHelp = false;
            noShowInterstitialAds = false;
            noShowRateMenu = false;
            noShowPromo = false;
            noShowBanner = false;
            noGenerateTrees = false;
            noGenerateEnemies = false;
            itemName = string.Empty;
            flyMode = false;
            randomWorldName = false;
            soundLogging = false;
            gameMode = CCraftingDead.EGameMode.None;
        }
    }
}
