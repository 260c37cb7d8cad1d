/*
 * Loads the menu scene and lowers RateMenuTime to 2 so the rate menu can appear within seconds.
 * Tests check how the played time stored under CRateControllerRateTime, pausing, and the shown
 * counter decide when the menu opens and whether StartTimer agrees to start.
 */
using Host;
using SolvoTix;
using UnityEngine;
using Xunit;

namespace Tests {
	/// <summary>
	/// The menu scene's rate timer on CEventController.
	/// </summary>
	public class RateTests : CTestScene {
		private readonly CRateController rate;
		private readonly CMenuManager menus;

		public RateTests() {
			CSceneBuilder.Load("menu");
			Wait(0.1f);
			rate = Find<CRateController>("MainGameController");
			menus = Find<CMenuManager>("MainGameController");
			rate.RateMenuTime = 2;
		}

		[Fact]
		public void RateMenuShowsAfterItsTimeOfPlay() {
			// With 1.5 s already stored, the menu is still closed after 1.5 s of waiting and open
			// after 2.5 s. The shown counter then reads 1.
			PlayerPrefs.SetFloat("CRateControllerRateTime", 1.5f);
			rate.StartTimer2(true);
			Wait(1.5f);
			Assert.NotEqual("RateMenu", menus.GetActualMenu());
			Wait(1f);
			Assert.Equal("RateMenu", menus.GetActualMenu());
			Assert.Equal(1, PlayerPrefs.GetInt("CRateControllerRateMenuShown"));
		}

		[Fact]
		public void PausedTimeDoesNotCountAndIsKeptAcrossRuns() {
			// Only the second before the pause is counted and saved, and StartTimer(true) then
			// returns false. A reloaded scene's controller picks up the saved second, so about 1.2
			// more seconds reach the limit of 2.
			rate.StartTimer2(true);
			Wait(1f);
			rate.IsPaused = true;
			Wait(5f);
			Assert.NotEqual("RateMenu", menus.GetActualMenu());
			Assert.True(PlayerPrefs.GetFloat("CRateControllerRateTime") >= 1f);
			Assert.False(rate.StartTimer(true));

			CSceneBuilder.Load("menu");
			Wait(0.1f);
			CRateController again = Find<CRateController>("MainGameController");
			again.RateMenuTime = 2;
			Assert.True(again.StartTimer(false));
			Wait(1.2f);
			Assert.Equal("RateMenu", Find<CMenuManager>("MainGameController").GetActualMenu());
		}

		[Fact]
		public void RateMenuIsShownAtMostMaxMenuShowTimes() {
			// With the counter one below MaxMenuShow, the menu shows one last time, and StartTimer
			// then refuses to start.
			PlayerPrefs.SetInt("CRateControllerRateMenuShown", rate.MaxMenuShow - 1);
			Assert.True(rate.StartTimer(false));
			Wait(2.5f);
			Assert.Equal("RateMenu", menus.GetActualMenu());
			Assert.False(rate.StartTimer(false));
		}
	}
}
