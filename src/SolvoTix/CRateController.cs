using System;
using UnityEngine;

namespace SolvoTix
{
	/// <summary>
	/// Counts how many times the rate menu has been shown and stops scheduling it once the stored
	/// count reaches MaxMenuShow.
	/// </summary>
	public class CRateController : CEventController {
		[SerializeField, Tooltip ( "Reference na manazer, ktery umi otevirat menu" ), ] CMenuManager menuManager;
		public bool HideParent = false;


		private bool _isPaused = false;

		private String menuShownStringX = "CRateControllerRateMenuShown";
		private String rateTimeDataX = "CRateControllerRateTime";

		[HideInInspector]
		public int MaxMenuShow = 7; // kolikrat se prosehodi.

		public String RateMenuName = "RateMenu";

		public bool IsPaused { 
			get { return _isPaused; }
			set { 
				// Setting the same value again returns early, so ChangeState runs only on a real
				// change.
				if (value == _isPaused) return;
				_isPaused = value;
				ChangeState (value);
			} 
		}

		public long RateMenuTime
		{
			get { return timeBetweenEvent; }
			set { timeBetweenEvent = value; }
		}

		private void Awake () {
			eventTimeData = rateTimeDataX;
		}

		/// <summary>
		/// zacne pocitat cas do vyskoceni menu
		/// </summary>
		/// <param name="pPause"> pokud je pauza tak menu nevyskoci </param>
		/// <returns> metoda vraci jestli se timer startne</returns> 
		public Boolean StartTimer ( bool pPause , Action pUserCallback = null )
		{
			IsPaused = pPause;

			if (!IsPaused) {
				// With the default of 7 the timer is refused once 7 shows are stored, so the menu
				// appears at most 7 times.
				if (CPlayerPrefsX.GetInt (menuShownStringX, 0) >= MaxMenuShow)
					return false;

				StartEventTimer ( () => {
					if ( pUserCallback != null )
						pUserCallback ();
					
					// The count is raised only when the timer fires, so a timer that never fires
					// does not use up a show.
					CPlayerPrefsX.SetInt (menuShownStringX, CPlayerPrefsX.GetInt (menuShownStringX, 0) + 1);

					//vyskoc menik
					menuManager.ShowMenu (RateMenuName, HideParent);
				} );
				return true;
			}

			return false;
		}
		
		/// <summary>
		/// startne timer bez konfigurace 
		/// </summary>
		/// <param name="pResetAnyway">Resetuje cas i kdyz se timer begine conti</param>
		public void StartTimer2 ( bool pResetAnyway ) {
			ResetEventTime ( pResetAnyway );
			// Reuses the current pause state, so a paused controller resets its time but does not
			// schedule the menu.
			StartTimer ( IsPaused , null );
		}
	}
}
