/*
 * Alternates day and night phases from the frame time it is given. Debug settings can shorten the
 * cycle, set the starting day or freeze either phase. Each switch flips isNight, counts the day,
 * shows or hides the enemy wave and tells every NPC of the controller's NPC manager.
 */
namespace CraftingDead
{
    using SolvoTix;

    /// <summary>
    /// Day and night: a day of CConfigGame.DayNight.C_DAY_DURATION seconds, a night of three
    /// quarters of that (30 seconds for both with the quickDay switch). Night brings the enemy wave
    /// and day takes it away; every NPC hears of both.
    /// </summary>
    public class CDayController
    {
        private const float C_NIGHT_PART = 0.75f;
        private const float C_QUICK_DAY = 30f;

        private readonly CInGameController gameController;
        private float phaseTime;

        public bool isNight { get; private set; }
        public bool isDay { get { return !isNight; } }
        public int dayCount { get; private set; }

        private CConfigDebug.DayNight settings { get { return CScriptableSingleton<CConfigDebug>.Instance.dayNight; } }

        private float dayDuration
        {
            get
            {
                // With quickDay on, the day lasts 30 / 1.75 ≈ 17.1 s and the night 0.75 × 17.1 ≈
                // 12.9 s, together 30 s whatever C_DAY_DURATION is.
                float full = CConfigGame.DayNight.C_DAY_DURATION * (1f + C_NIGHT_PART);
                return (settings.enabled && settings.quickDay ? C_QUICK_DAY / full : 1f) * CConfigGame.DayNight.C_DAY_DURATION;
            }
        }

        public CDayController(CInGameController pGameController)
        {
            gameController = pGameController;
            // A debug day count is used only when above 0; otherwise play starts on day 1.
            dayCount = settings.enabled && settings.dayCount > 0 ? settings.dayCount : 1;
            isNight = settings.enabled && settings.nonstopNight;
        }

        public void Update(float pDeltaTime)
        {
            // Either nonstop switch freezes the clock, so no phase ever ends.
            if (settings.enabled && (settings.nonstopDay || settings.nonstopNight))
            {
                return;
            }
            phaseTime += pDeltaTime;
            // Once the summed time reaches the current phase's length, the other phase starts, and
            // StartDay/StartNight set phaseTime back to 0.
            float phaseLength = isNight ? dayDuration * C_NIGHT_PART : dayDuration;
            if (phaseTime < phaseLength)
            {
                return;
            }
            phaseTime -= phaseLength;
            if (isNight)
            {
                StartDay();
            }
            else
            {
                StartNight();
            }
        }

        public void StartNight()
        {
            isNight = true;
            phaseTime = 0f;
            CDebug.Log("Night " + dayCount + " starts");
            CConfigNPC.enemyWaveManager.SpawnEnemies();
            foreach (CNpcBase npc in gameController.npcManager.GetNpcsByType<CNpcBase>(true))
            {
                npc.OnNightStart();
            }
        }

        public void StartDay()
        {
            isNight = false;
            phaseTime = 0f;
            // The count rises at each dawn, so from day 1 the first night logs as Night 1 and the
            // following day as Day 2.
            dayCount++;
            CDebug.Log("Day " + dayCount + " starts");
            CConfigNPC.enemyWaveManager.HideEnemies();
            foreach (CNpcBase npc in gameController.npcManager.GetNpcsByType<CNpcBase>(true))
            {
                npc.OnDayStart();
            }
        }
    }
}
