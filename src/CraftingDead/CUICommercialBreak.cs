/*
 * A countdown screen for an ad break. Show and Hide switch its object on and off, and SetText
 * writes the translated countdown.
 */
namespace CraftingDead
{
    using SolvoTix;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// The screen that counts down before an interstitial ad.
    /// </summary>
    public class CUICommercialBreak : CMonoBehaviour
    {
        [Tooltip("Povinne. Text odpoctu")]
        [SerializeField]
        private Text countdownText;

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void SetText(int pSeconds)
        {
            // The seconds go to the translation lookup as an argument of the countdown text.
            countdownText.text = CSingleton<CTranslation>.Instance.GetText("CommercialBreak.Countdown", pSeconds);
        }
    }
}
