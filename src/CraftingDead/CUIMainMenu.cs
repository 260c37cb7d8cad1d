using UnityEngine;
using UnityEngine.UI;
using SolvoTix;

namespace CraftingDead
{
    // SCRIPTY KTERE MAJI JEN UTVARET CESTU VE ZNAMEM MENU
    public class CUIMainMenu : CMonoBehaviour
    {
        private CPromoManager.AppInfo appInfo;

        private void Start()
        {
            // The parser is installed before RefreshInfo, and later clicks read the promo info
            // that call requests.
            CSingleton<CPromoManager>.Instance.SetResponseParser(new LinqPromoResponseParser());
            CSingleton<CPromoManager>.Instance.RefreshInfo();
        }

        /// <summary>
        /// Vytvoreni noveho sveta
        /// </summary>
        public void ButtonCreateNewWorldAction()
        {
            CSingleton<CMainGameController>.Instance.menuManager.ShowMenu("CreateNewWorld");
        }

        /// <summary>
        /// Zobrazeni nabidky
        /// </summary>
        public void ButtonOptionsAction()
        {
            // zobrazeni menu optionsMenu
            CSingleton<CMainGameController>.Instance.menuManager.ShowMenu("OptionsMenu");
        }

        /// <summary>
        /// Postara se o odchod na hlavni agenturni stranku
        /// </summary>
        public void ButtonMoreGamesAction()
        {
            // Read again on every click, because the promo info may arrive after Start.
            appInfo = CSingleton<CPromoManager>.Instance.PromoAppInfo;
            // Without promo info the fixed fallback address is opened instead.
            if (appInfo != null)
            {
                Application.OpenURL(appInfo.MoreGamesUrl);
            } else
            {
                Application.OpenURL("https://games.example/cf-moregames");
            }
        }

        public void ButtonRate()
        {
            Application.OpenURL(CSolvoTix.GetGooglePlayURL());
        }
    }
}
