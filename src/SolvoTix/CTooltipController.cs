using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
 
namespace SolvoTix {
	[Serializable]			
	public struct STooltipData{
		/// Text tooltipu
		public string text;
		/// Doba trvania
		public float time;

		/// <summary>
		/// Inicializuje novou instanci <see cref="STooltipData"/> struktaru.
		/// </summary>
		public STooltipData(string pText, float pTime){
			text = pText;
			time = pTime;
		}
	}

	/// <summary>
	/// Zodpoveda za zobrazeni napovedy tij. Tooltipu na obrazovku.
	/// </summary>
	public class CTooltipController : MonoBehaviour {
		#region Promenne
		[Tooltip("Povinne. Objekt zobrazujici tooltipText napovedy.")]
		[SerializeField]
		private Text tooltipText;
		[Tooltip("Velikost okraje ramecku napovedy")]
		[SerializeField]
		private Vector2 borderSize = new Vector2(30, 5);
		[Tooltip("Povinne. Pozadi napovedy.")]
		[SerializeField]
		private Image tooltipBg;
		[Tooltip("Pruhlednost zobrazeneho textu")]
		[SerializeField]
		private float alphaText = 1;
		[Tooltip("Pruhlednost zobrazeneho pozadi")]
		[SerializeField]
		private float alphaBg = 0.5f;
		[Tooltip("Doba prechodu zobrazeni/skryti napovedy")]
		[SerializeField]
		private float fadeTime = 0.25f;
		/// Fronta cekajicich tooltipu
		private Queue<STooltipData> waitingList;
		/// Aktualni velikost tooltipu
		private Vector2 tooltipSize;
		#endregion

		/// <summary>
		/// Akce vyvolana po ukazu napovedy.
		/// </summary>
		public Action OnTooltipShowAction {get;set;}
		/// <summary>
		/// Velikost fronty tooltipu, ktere cekaji na zobrazeni.
		/// </summary>
		// Return - velikost fronty
		public int QueueSize{
			// Counts the tooltip now on screen as well, so two queued plus one showing gives 3.
			get{
				if(isShowing)
					return waitingList.Count+1;
				return waitingList.Count;
			}	
		}
		/// Priznak, ze se aktualne zobrazuje tooltip.
		private bool isShowing;

		/// <summary>
		/// Unity funkce, volana pri startu skriptu.
		/// @brief Nastavi startovni hodnoty.
		/// </summary>
		void Awake(){
			// Only logs; a missing reference still fails on the colour access below.
			if(this.IsAssigned(tooltipText) == false){
				CDebug.LogError("Prirad Text komponentu, na ktere se bude zobrazovat text napovedy");
			}
			if(this.IsAssigned(tooltipBg) == false){
				CDebug.LogError("Prirad Image komponentu, na ktere se bude zobrazovat pozadi napovedy");
			}

			// Skryti objektu
			Color alpha = tooltipText.color;
			// Both start fully transparent so the first fade-in has something to rise from.
			alpha.a = 0;
			tooltipText.color = alpha;

			alpha = tooltipBg.color;
			alpha.a = 0;
			tooltipBg.color = alpha;

			// Inicializace promennych
			isShowing = false;
			waitingList = new Queue<STooltipData>();
		}

		/// <summary>
		/// Unity metoda update - volana minimalne 1x za snimek
		/// </summary>
		void Update(){
			// Pokud jsou nejake tooltipy, ktere cekaji na zobrazeni
			if(waitingList.Count>0 && isShowing == false){
				// Set before the coroutine starts so the next frame does not dequeue a second
				// tooltip over this one.
				isShowing = true;
				STooltipData td = waitingList.Dequeue();
				StartCoroutine( ShowTooltip(td));
			}
		}

		/// <summary>
		/// Nasrastavi parametry controlleru
		/// </summary>
		/// <param name="pAlphaText">Prulednost (alpha) textu napovedy 0..1.</param>
		/// <param name="pAlphaBg">Prulednost (alpha) pozadi napovedy 0..1.</param>
		/// <param name="pTweenTime">doba prenosu textu/pozadi na pozici.</param>
		public void SetParams(float pAlphaText, float pAlphaBg, float pTweenTime){
			// A zero or negative fade time rejects the whole call, so neither alpha is changed
			// either.
			if(pTweenTime<=0){
				CDebug.Log("Tooltip ma nulovy cas");
				return;
			}
			alphaText = pAlphaText;
			alphaBg = pAlphaBg;
			fadeTime = pTweenTime;

			// Values outside 0..1 are clamped, e.g. 1.4 becomes 1 and -0.2 becomes 0.
			if(pAlphaText>1)
				alphaText = 1;
			else if(pAlphaText<0)
				alphaText = 0;

			if(pAlphaBg>1)
				alphaBg = 1;
			else if(pAlphaBg<0)
				alphaBg = 0;
		}

		/// <summary>
		/// Prida napovedu do fronty pro zobrazeni
		/// </summary>
		/// <param name="pText">Napoveda ve forme textu pro zobrazeni</param>
		/// <param name="pTime">Doba pro ktery se maji napoveda zobrazovat</param>
		public void AddTooltip(string pText, float pTime = 4){
			waitingList.Enqueue(new STooltipData(pText, pTime));
		}

		/// <summary>
		/// Prida napovedu do fronty pro zobrazeni
		/// </summary>
		/// <param name="pTooltipData">Napovedu</param>
		public void AddTooltip(STooltipData pTooltipData){
			waitingList.Enqueue(pTooltipData);
		}

		/// <summary>
		/// Zobrazi na obrazovku pocet sekund text napovedy
		/// </summary>
		IEnumerator ShowTooltip(STooltipData pTooltipData){
			// Vlozi text do GUI textu, aby se vypocitala velikost objektu
			tooltipText.text = pTooltipData.text;
			// Pockat jeden Frame, vypocita se velikost objektu
			yield return null;

			// Vyvolani akce, ze se ukazala napoveda
			if(OnTooltipShowAction != null)
				OnTooltipShowAction();

			// Read only after the one-frame wait, because preferred size reflects the new text
			// once layout has run.
			tooltipSize.x = tooltipText.preferredWidth;
			tooltipSize.y = tooltipText.preferredHeight;

			// Nastaveni velikosti Canvasu (hlavni), na velikost tooltipu
			transform.GetComponent<RectTransform>().sizeDelta = tooltipSize + borderSize;
				
			// Animace alpha pruhlednosti, text aj pozadi
			LeanTween.textAlpha(tooltipText.rectTransform, alphaText, fadeTime);
			// The queue moves on only when this background fade finishes in HideTooltip, so total
			// time per tooltip is display time plus both fades.
			LeanTween.alpha(tooltipBg.rectTransform, alphaBg, fadeTime);

			// Skryti textu po sekundach ShowTime
			this.Timer(HideTooltip, pTooltipData.time, true);
		}
			
		/// <summary>
		/// Skryje text napovedy
		/// </summary>
		void HideTooltip(){
			// Snizeni alpha pruhlednosti
			LeanTween.textAlpha(tooltipText.rectTransform, 0, fadeTime);
			// Snizeni alpha pruhlednosti, text aj pozadi
			LeanTween.alpha(tooltipBg.rectTransform, 0, fadeTime).setOnComplete(()=>{
				// Zobrazovani skonci
				isShowing = false;
			});
		}
	}
}
