/*
 * Drives the game scene's ad controller through simulated time. Each test checks captured console
 * output and scene objects to see when the banner, the countdown screen, the interstitial, the
 * promo menu and the rewarded video appear. StartGame loads the scene and caches the controller,
 * so each test calls it before touching ads. Debug switches and a promo app set beforehand change
 * what the controller does after the load.
 */
using CraftingDead;
using Host;
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests {
	/// <summary>
	/// CAdController in the game scene with the ad stand-ins.
	/// </summary>
	public class AdTests : CTestScene {
		private CAdController ads;

		/// <summary>
		/// Captures output only while the scene loads, because the banner report is printed during
		/// startup; output after this must be captured separately.
		/// </summary>
		private string StartGame() {
			string output = Output(() => CSceneBuilder.Load("game"));
			ads = Find<CAdController>("GameController");
			return output;
		}

		[Fact]
		public void InterstitialEveryMinuteAfterACountdownScreen() {
			Assert.Contains("AdMob: banner shown at Top", StartGame());
			GameObject screen = Engine.FindObject("CommercialBreak");
			// At half a second past two minutes the countdown screen is up at 2 with no
			// interstitial yet. 2.2 more seconds let it reach zero and show the ad, and another
			// 2.2 close the screen.
			string output = Output(() => Wait(120.5f));
			Assert.True(screen.activeSelf);
			Assert.Equal("Advertisement in 2", Find<Text>("Countdown").text);
			Assert.DoesNotContain("interstitial shown", output);
			output = Output(() => Wait(2.2f));
			Assert.Contains("AdMob: interstitial shown", output);
			Assert.Contains("Analytics: AdImpression / AdMob / 0", output);
			Assert.Equal(1, CSingleton<CCraftingDead>.Instance.ga.eventsSent);
			Wait(2.2f);
			Assert.False(screen.activeSelf);
			Assert.Equal(-1f, PlayerPrefs.GetFloat("lastAdTime"));
		}

		[Fact]
		public void EverySixthTurnShowsThePromoMenuWhenThereIsAPromoApp() {
			MakePromoApp();
			StartGame();
			// Forces the private counter to 6, so the next break takes the promo-menu branch
			// instead of the countdown screen.
			CSceneBuilder.Set(ads, "adShownCnt", 6);
			CInGameManager menus = CSingleton<CInGameController>.Instance.inGameManager;
			string output = Output(() => Wait(120.5f));
			Assert.True(menus.IsInPromoMenu);
			Assert.Contains("AdMob: banner hidden", output);
			Assert.False(Engine.FindObject("CommercialBreak").activeSelf);
			output = Output(() => {
				menus.CloseActualMenu(true);
				Wait(0.5f);
			});
			Assert.Contains("AdMob: banner shown", output);
		}

		[Fact]
		public void DebugSwitchesStopAdsBannerAndPromo() {
			MakePromoApp();
			CConfigDebug debug = CScriptableSingleton<CConfigDebug>.Instance;
			debug.noShowBanner = true;
			debug.noShowPromo = true;
			Assert.DoesNotContain("banner shown", StartGame());
			CSceneBuilder.Set(ads, "adShownCnt", 6);
			Wait(122.5f);
			Assert.False(CSingleton<CInGameController>.Instance.inGameManager.IsInPromoMenu);
			Assert.True(Engine.FindObject("CommercialBreak").activeSelf);

			// The banner and promo switches set earlier stay on across this reload, so all three
			// switches are on for the second start.
			debug.noShowInterstitialAds = true;
			StartGame();
			Wait(123f);
			Assert.False(Engine.FindObject("CommercialBreak").activeSelf);
		}

		[Fact]
		public void NoAdWhileAMenuIsOpenOverTheGame() {
			StartGame();
			CSingleton<CInGameController>.Instance.inGameManager.ShowMenu("CrossMenu", false);
			Wait(122.5f);
			Assert.False(Engine.FindObject("CommercialBreak").activeSelf);
		}

		[Fact]
		public void RewardedVideoRunsTheSuccessActionWhenItEnds() {
			StartGame();
			bool rewarded = false;
			Assert.True(ads.adForHealthReady);
			// The success action runs only when the video ends: it has not run after one second,
			// but it has after 2.2.
			ads.ShowAdForHealth(() => rewarded = true);
			Wait(1f);
			Assert.False(rewarded);
			Wait(1.2f);
			Assert.True(rewarded);
		}
	}
}
