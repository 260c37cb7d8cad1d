/*
 * Init adds each serialized menu component to the scene's menu manager, which menuManager then
 * exposes to other scripts. Start hands the serialized rate controller to StartRateTimer. That
 * method can be called with any controller; it sets the delay and the show limit from the ad
 * config, then starts counting.
 */
namespace CraftingDead
{
    using SolvoTix;
    using UnityEngine;

    /// <summary>
    /// The main menu scene's controller.
    /// </summary>
    public class CMainGameController : CSingleton<CMainGameController>
    {
        [Tooltip("Povinne. Manazer menu hlavni sceny")]
        [SerializeField]
        private CMenuManager menus;

        [Tooltip("Povinne. Menu, ktera se registruji do manazera menu")]
        [SerializeField]
        private CAddMenuComponent[] menuComponents;

        [Tooltip("Casovac menu hodnoceni")]
        [SerializeField]
        private CRateController rateController;

        public CMenuManager menuManager { get { return menus; } }

        protected override void Init()
        {
            foreach (CAddMenuComponent menu in menuComponents)
            {
                menus.AddMenu(menu);
            }
        }

        private void Start()
        {
            StartRateTimer(rateController);
        }

        /// <summary>
        /// Starts counting play time to the rate menu, unless switched off in CConfigDebug.
        /// </summary>
        public static void StartRateTimer(CRateController pRateController)
        {
            // A null controller is allowed. Then, as when the debug switch is on, the method
            // returns and no timer runs.
            if (pRateController == null || CScriptableSingleton<CConfigDebug>.Instance.noShowRateMenu)
            {
                return;
            }
            // Both limits are assigned before StartTimer, so the timer starts with the values from
            // the config.
            pRateController.RateMenuTime = CConfigGame.Ads.C_TIME_BETWEEN_RATE;
            pRateController.MaxMenuShow = CConfigGame.Ads.C_MAX_RATEMENU_SHOW;
            pRateController.StartTimer(false);
        }
    }
}
