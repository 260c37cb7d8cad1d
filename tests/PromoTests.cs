/*
 * Starts python3's http.server on a free loopback port, serving the stubs/promo folder found by
 * walking up from the test binary directory. UNITY_URL_MAP points https requests at that server,
 * so CPromoManager's fetches land there. Tests call RefreshInfo, run frames until the manager's
 * state changes, and then check the chosen app, the more-games link, the saved image and the
 * next-fetch time stored in PlayerPrefs. Dispose kills the server before base cleanup.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using SolvoTix;
using UnityEngine;
using Xunit;

namespace Tests {
	/// <summary>
	/// CPromoManager with LinqPromoResponseParser against the promo server stand-in
	/// (stubs/promo served on a free loopback port).
	/// </summary>
	public class PromoTests : CTestScene {
		private readonly Process server;
		private readonly CPromoManager promo;

		public PromoTests() {
			int port = FreePort();
			string root = AppContext.BaseDirectory;
			// Walks up parent directories until one holds stubs/promo. If none does,
			// GetDirectoryName eventually returns null and Path.Combine throws.
			while (!Directory.Exists(Path.Combine(root, "stubs", "promo")))
				root = Path.GetDirectoryName(root);
			server = Process.Start(new ProcessStartInfo("python3", "-m http.server --bind 127.0.0.1 --directory stubs/promo " + port) {
				WorkingDirectory = root, RedirectStandardError = true, RedirectStandardOutput = true
			});
			// Polls up to 100 times at 50 ms, about 5 seconds, and continues even if the server
			// never answers.
			for (int i = 0; i < 100 && !Listening(port); i++)
				Thread.Sleep(50);
			Environment.SetEnvironmentVariable("UNITY_URL_MAP", "https://*/=http://127.0.0.1:" + port + "/");
			promo = CSingleton<CPromoManager>.Instance;
			promo.SetResponseParser(new LinqPromoResponseParser());
		}

		public override void Dispose() {
			server.Kill();
			base.Dispose();
		}

		/// <summary>
		/// Binding to port 0 lets the OS choose an unused port. Stopping the listener right away
		/// frees that port for the server.
		/// </summary>
		private static int FreePort() {
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint) listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		/// <summary>
		/// A successful connect means something is listening. A refused connection throws
		/// SocketException, which is read as false.
		/// </summary>
		private static bool Listening(int pPort) {
			try {
				using (var client = new TcpClient("127.0.0.1", pPort))
					return true;
			} catch (SocketException) {
				return false;
			}
		}

		/// <summary>
		/// Runs frames until the condition holds.
		/// </summary>
		private static void WaitFor(Func<bool> pCondition) {
			// Gives up silently after 200 frames of 1/30 s, about 6.7 s of game time, so callers
			// still assert the outcome.
			for (int i = 0; i < 200 && !pCondition(); i++)
				Engine.RunFrame(1f / 30f);
		}

		private static DateTime NextHit() {
			// The stored string holds a DateTime.ToBinary value, which FromBinary turns back into
			// a time that can be subtracted from DateTime.Now.
			return DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("promoNextHitTime")));
		}

		[Fact]
		public void KeepsTheFirstAppNotInstalledWithItsImage() {
			// Expects the first listed app that is not installed, its 740-pixel-wide image saved
			// under persistent data, and the next fetch about 24 hours out.
			promo.RefreshInfo();
			WaitFor(() => promo.PromoAppInfo != null);
			CPromoManager.AppInfo app = promo.PromoAppInfo;
			Assert.Equal("com.example.racer", app.BundleId);
			Assert.Equal(740, app.Image.width);
			Assert.Equal("https://games.example/racer", promo.MoreGamesAppInfo);
			Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "promoAppImage.png")));
			Assert.InRange((NextHit() - DateTime.Now).TotalHours, 23, 25);

			// Setting the installed flag hides the app at once. After the install and reward
			// steps, a refetch switches the more-games link to the next app and leaves no promo
			// app.
			PlayerPrefs.SetInt("promoInstalledAppcom.example.racer", 1);
			Assert.Null(promo.PromoAppInfo);
			promo.SetAppInstalling();
			Assert.True(promo.AppInstallFinished());
			promo.SetPlayerRewarded();
			WaitFor(() => promo.MoreGamesAppInfo != string.Empty);
			Assert.Equal("https://play.google.com/store/apps/details?id=com.example.farm", promo.MoreGamesAppInfo);
			Assert.Null(promo.PromoAppInfo);
		}

		[Fact]
		public void RewardOnlyAfterTheAppIsInstalled() {
			// Rewarding before installing changes nothing. SetAppInstalling alone does not finish
			// either, because the installed flag was never set.
			promo.RefreshInfo();
			WaitFor(() => promo.PromoAppInfo != null);
			promo.SetPlayerRewarded();
			Assert.NotNull(promo.PromoAppInfo);
			Assert.False(promo.AppInstallFinished());
			promo.SetAppInstalling();
			Assert.False(promo.AppInstallFinished());
		}

		[Fact]
		public void AFailedFetchRetriesInAnHour() {
			// Mapping to a fresh port that nothing listens on makes the fetch fail. Waiting for
			// the stored string to differ from default(DateTime)'s binary form detects the newly
			// written time, which should be about an hour ahead.
			Environment.SetEnvironmentVariable("UNITY_URL_MAP", "https://*/=http://127.0.0.1:" + FreePort() + "/");
			promo.RefreshInfo();
			WaitFor(() => PlayerPrefs.GetString("promoNextHitTime") != new DateTime().ToBinary().ToString());
			Assert.InRange((NextHit() - DateTime.Now).TotalMinutes, 55, 61);
			Assert.Null(promo.PromoAppInfo);
		}
	}
}
