using System.Collections;

using SolvoTix;
using GoogleMobileAds.Api;
using UnityEngine;

namespace CraftingDead
{
    public class CAdController : MonoBehaviour
    {
        private AdMob adMob;
        private AdColonyAds adColony;
        private AdSize adMobBannerSize;
        private SupersonicAds supersonic;

        private enum EState
        {
            Disabled,
            InitialWaiting,
            WaitingBetweenAds
        }

        private EState state;
        private float lastAdTime;
        private float time;
        private float dpi;
        private int adShownCnt;

        /// <summary>
        /// velikost banneru v dp
        /// </summary>
        public AdSize BannerSizeDp
        {
            get { return adMobBannerSize; }
        }

        /// <summary>
        /// velikost banneru v pixelich (px)
        /// </summary>
        public Vector2 BannerSizePx
        {
            get { return new Vector2(adMobBannerSize.Width * dpi / 160f, adMobBannerSize.Height * dpi / 160f); }
        }

        public void Awake()
        {
            lastAdTime = CPlayerPrefsX.GetFloat("lastAdTime");
            dpi = Mathf.Clamp(Screen.dpi, 25f, 1000f);

            adColony = new AdColonyAds();
            adMob = new AdMob();
            adMob.onAdOpened += OnAdShown;

            adMobBannerSize = CalculateAdSize();

            supersonic = new SupersonicAds();

            #if !WELSARIO_IGEN
            adMob.CreateInterstitialAd();
            #endif

            CSingleton<CPromoManager>.Instance.SetResponseParser(new LinqPromoResponseParser());
            CSingleton<CPromoManager>.Instance.RefreshInfo();
        }

        private AdSize CalculateAdSize()
        {
            int width = (int) (Screen.width * 160 / dpi);

            int height = (int) (18000f / dpi);
            if (height < 32) {
                // Small
                height = 24;
            } else if (height < 50) {
                // Standard
                height = 32;
            } else {
                // Large
                height = 50;
            }

            return new AdSize(width, height);
        }

        /// <summary>
        /// Zacne zobrazovat reklamy
        /// </summary>
        public void StartDisplayingAds()
        {
            if (lastAdTime == -1) {
                state = EState.WaitingBetweenAds;
            } else {
                if (state == EState.Disabled) {
                    state = EState.InitialWaiting;
                }
            }

            ShowBanner();
        }

        /// <summary>
        /// Zastavi zobrazovani reklam
        /// </summary>
        public void StopDisplayingAds()
        {
            state = EState.Disabled;
            lastAdTime = 0;

            HideBanner();
        }

        private void Update()
        {
            #if !WELSARIO_IGEN
            if (CScriptableSingleton<CConfigDebug>.Instance.noShowInterstitialAds) {
                return;
            }

            switch (state) {
                case EState.Disabled:
                    break;

                case EState.InitialWaiting:

                    float initialWaitTime = lastAdTime >= 0 ? CConfigGame.Ads.C_TIME_BETWEEN_ADS - lastAdTime : CConfigGame.Ads.C_TIME_BETWEEN_ADS;

                    time += Time.unscaledDeltaTime;
                    if (time >= initialWaitTime) {
                        time = 0;
                        state = EState.WaitingBetweenAds;

                        if (lastAdTime >= 0) {
                            lastAdTime = -1;
                            CPlayerPrefsX.SetFloat("lastAdTime", lastAdTime);
                        }
                    } else {
                        if (lastAdTime >= 0 && !CSingleton<CInGameController>.IsNull) {
                            CPlayerPrefsX.SetFloat("lastAdTime", lastAdTime + CSingleton<CInGameController>.Instance.gameTime);
                        }
                    }
                    break;

                case EState.WaitingBetweenAds:
                    time += Time.unscaledDeltaTime;
                    if (time >= CConfigGame.Ads.C_TIME_BETWEEN_ADS) {
                        CDebug.Log(adShownCnt > CConfigGame.Ads.C_PROMO_SHOW_AFTER_ADD);
                        CDebug.Log(CSingleton<CPromoManager>.Instance.PromoAppInfo != null);
                        CDebug.Log(adShownCnt);
                        if (adShownCnt >= CConfigGame.Ads.C_PROMO_SHOW_AFTER_ADD && CSingleton<CPromoManager>.Instance.PromoAppInfo != null && !CScriptableSingleton<CConfigDebug>.Instance.noShowPromo) {
                            ShowPromo();
                            adShownCnt = 0;
                        } else {
                            ShowAd();
                            adShownCnt++;
                        }
                        time = 0;
                    }
                    break;
            }
            #endif
        }

        #if !WELSARIO_IGEN
        public bool adForHealthReady {
            get { return adColony.isV4vcAvailable; }
        }

        /// <summary>
        /// Zobrazi V4VC (AdForHealth)
        /// </summary>
        /// <param name="onSuccessAction">Akce, ktera se provede v pripade, ze reklama byla uspesne zhlednuta</param>
        public void ShowAdForHealth(System.Action onSuccessAction)
        {
            adColony.onCloseAction = onSuccessAction;
            adColony.ShowV4VC(false, false);
            StartCoroutine(ShowAdForHealthCoroutine());
        }

        private IEnumerator ShowAdForHealthCoroutine()
        {
            IEnumerator enumerator = adColony.WaitFor4VCClose();
            while (enumerator.MoveNext()) yield return null;
        }

        /// <summary>
        /// Zobrazi banner
        /// </summary>
        public void ShowBanner()
        {
            if (!CScriptableSingleton<CConfigDebug>.Instance.noShowBanner) {
                adMob.ShowBanner(AdPosition.Top, adMobBannerSize);
            }
        }

        /// <summary>
        /// Skryje banner
        /// </summary>
        public void HideBanner()
        {
            if (adMob == null) {
                return; //Kvuli Testu
            }

            adMob.HideBanner();
        }

        /// <summary>
        /// Zobrazi reklamu
        /// </summary>
        public void ShowAd()
        {
            StartCoroutine(ShowAdCoroutine());
        }

        /// <summary>
        /// Zobrazi promo
        /// </summary>
        public void ShowPromo()
        {
            StartCoroutine(ShowPromoCoroutine());
        }

        private IEnumerator ShowAdCoroutine()
        {
            CInGameController gameController = CSingleton<CInGameController>.Instance;
            if (gameController.paused || gameController.inGameManager.IsInNotPausedMenu) {
                yield break;
            }

            while (!adMob.isLoaded) {
                yield return null;
            }

            CUICommercialBreak screen = gameController.commercialBreakScreen;
            screen.Show();
            
            // Wait for commercial break timer
            for (float timer = 3; timer-- > 1; ) {
                screen.SetText((int) timer);
                yield return new WaitForSeconds(1);
            }
            adMob.ShowAd();
        }

        private IEnumerator ShowPromoCoroutine()
        {
            CInGameManager inGameManager = CSingleton<CInGameController>.Instance.inGameManager;
            if (CSingleton<CInGameController>.Instance.paused || inGameManager.IsInNotPausedMenu) {
                yield break;
            }

            HideBanner();
            inGameManager.ShowMenu("PromoMenu", false);
            while (inGameManager.IsInPromoMenu) {
                yield return null;
            }

            ShowBanner();
            time = 0;
        }
        #endif

        private void OnApplicationPause(bool isPaused)
        {
            supersonic.OnApplicationPause(isPaused);
        }

        public void OnAdShown()
        {
            StartCoroutine(OnAdShownCoroutine());
        }

        private IEnumerator OnAdShownCoroutine()
        {
            IEnumerator enumerator = adMob.WaitForClose();
            AnalyticsSendAdEvent("AdMob");
            while (enumerator.MoveNext()) yield return null;

            CSingleton<CInGameController>.Instance.commercialBreakScreen.Hide();
        }

        private void AnalyticsSendAdEvent(string pAdName)
        {
            CDebug.Log("Show ad: " + pAdName);
        #if !WELSARIO_IGEN
            //Send event to google analytics
            CSingleton<CCraftingDead>.Instance.ga.SendLogEvent(new EventHitBuilder()
                .SetEventCategory("AdImpression")
                .SetEventAction(pAdName)
                .SetEventValue(0));
        #endif
        }
    }
}
