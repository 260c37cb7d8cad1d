using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace SolvoTix {
	[CSingleton (true)]
	public class CPromoManager : CSingleton<CPromoManager> {
		public interface ResponseParser {
			List<ResponseAppInfo> ParseResponse (string response);
		}

		public class ResponseAppInfo {
			public string Name { get; private set; }
			public string BundleId { get; private set; }
			public string ShopUrl { get; private set; }
			public string MoreGamesUrl { get; private set; }
			public string ImageUrl { get; private set; }
			public ResponseAppInfo (string name, string bundleId, string shopUrl, string moreGamesUrl, string imageUrl) {
				Name = name;
				BundleId = bundleId;
				ShopUrl = shopUrl;
				MoreGamesUrl = moreGamesUrl;
				ImageUrl = imageUrl;
			}
		}

		const string prefsAppName = "promoAppName";
		const string prefsAppBundleId = "promoAppBundleId";
		const string prefsAppUrl = "promoAppUrl";
		const string prefsAppMoreGamesUrl = "promoAppMoreGamesUrl";
		const string prefsAppImageUrl = "promoAppImageUrl";
		const string prefsNextHitTime = "promoNextHitTime";
		const string prefsInstallTime = "promoInstallTime";
		const string prefsInstalledAppPrefix = "promoInstalledApp";

		public class AppInfo {
			public string Name { get; private set; }
			public string BundleId { get; private set; }
			private string url;
			private string moreGamesUrl;
			public string Url { 
				get { 
					return !string.IsNullOrEmpty(url) ? url : moreGamesUrl;
				}
				private set { }
			}
			public string MoreGamesUrl { 
				get { 
					return !string.IsNullOrEmpty(moreGamesUrl) ? moreGamesUrl : url;
				}
				private set { }
			}
			public Texture2D Image { get; private set; }

			public AppInfo (string name, string bundleId, string url, string moreGamesUrl, Texture2D image) {
				Name = name;
				BundleId = bundleId;
				this.url = url;
				this.moreGamesUrl = moreGamesUrl;
				Image = image;
			}
		}

		static string imageFilePath {
			get { return Path.Combine(Application.persistentDataPath, "promoAppImage.png"); }
		}

		AppInfo appInfo;
		DateTime nextHitTime = new DateTime ();
		DateTime installTime = new DateTime ();
		bool inited;
		ResponseParser responseParser;

		public AppInfo PromoAppInfo {
			get {
				return InfoValid (true, true) && !IsAppInstalled () ? appInfo : null;
			}
		}

		public string MoreGamesAppInfo {
			get {
				return InfoValid (false, false) && !IsAppInstalled () ? appInfo.MoreGamesUrl : string.Empty;
			}
		}

		protected override void Init () {
			if (inited) {
				return;
			}
			inited = true;

			LoadInfo ();
			nextHitTime = GetDateTimePref (prefsNextHitTime);
			installTime = GetDateTimePref (prefsInstallTime);
		}

		public void SetResponseParser (ResponseParser responseParser) {
			this.responseParser = responseParser;
		}

		public void RefreshInfo () {
			StartCoroutine (Hit ());
		}

		public void SetAppInstalling () {
			if (InfoValid (false, false)) {
				installTime = DateTime.Now.AddDays (1);
				SetDateTimePref (prefsInstallTime, installTime);
			}
		}

		public bool AppInstallFinished () {
			return InfoValid (false, false) && CheckInstallTime () >= DateTime.Now && IsAppInstalled ();
		}

		public void SetPlayerRewarded () {
			if (AppInstallFinished ()) {
				PlayerPrefs.SetInt (prefsInstalledAppPrefix + appInfo.BundleId, 1);
				DeleteInfo ();
				installTime = new DateTime ();
				SetDateTimePref (prefsInstallTime, installTime);
				StartCoroutine (Hit (true));
			}
		}

		ObscuredString HitUrl {
			get {
				string url = "https://data.aldagames.com/req/apps/list/";
#if UNITY_IOS
        url += "ios/";
#else
				url += "android/";
#endif
				url += Application.bundleIdentifier;

				return url;
			}
		}
		IEnumerator Hit (bool force = false) {
			if (!force && nextHitTime > DateTime.Now) {
				yield break;
			}
			if (responseParser == null) {
				yield break;
			}

			DateTime installTime = CheckInstallTime ();
			if (installTime != new DateTime ()) {
				yield break;
			}

#if UNITY_EDITOR
			yield break;
#endif
			ObscuredString url = HitUrl;
			var www = new WWW (url);
			yield return www;

			if (!string.IsNullOrEmpty (www.error)) {
				nextHitTime = DateTime.Now.AddHours (1);
				SetDateTimePref (prefsNextHitTime, nextHitTime);
				www.Dispose ();
				yield break;
			}

			nextHitTime = DateTime.Now.AddDays (1);
			SetDateTimePref (prefsNextHitTime, nextHitTime);

			List<ResponseAppInfo> appInfos = responseParser.ParseResponse (www.text);
			www.Dispose ();
			if (appInfos == null) {
				yield break;
			}

			bool promote = false;
			foreach (var app in appInfos) {
				if (!IsAppInstalled (app.BundleId)) {
					promote = true;
					SaveInfo (app);
					break;
				}
			}

			if (appInfos.Count == 0 || !promote) {
				DeleteInfo ();
			}
		}

		private bool IsAppInstalled () {
			if (appInfo == null) {
				return false;
			}
			return IsAppInstalled (appInfo.BundleId);
		}


		bool IsAppInstalled (string bundleId) {
			if (string.IsNullOrEmpty (bundleId)) {
				return false;
			}

			#if UNITY_EDITOR
			return false;
			#endif
			bool flag = false;

			flag = PlayerPrefs.GetInt (prefsInstalledAppPrefix + bundleId, 0) == 1;
			if (flag) {
				return flag;
			}
			#if UNITY_ANDROID
			AndroidJavaObject launchIntent = null;
			try {
				AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject> ("currentActivity");

				AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject> ("getPackageManager");
				Debug.Log (" ********LaunchOtherApp ");
				launchIntent = packageManager.Call<AndroidJavaObject> ("getLaunchIntentForPackage", bundleId);
				packageManager.Dispose ();
				currentActivity.Dispose ();
				jc.Dispose ();
			} catch (Exception e) {
				Debug.Log ("exception" + e.Message);
			}
			if (launchIntent == null) {
				return false;
			} else {
				launchIntent.Dispose ();
				return true;
			}
			#else
			return false;
			#endif
		}

		DateTime GetDateTimePref (string name) {
			string strTime = PlayerPrefs.GetString (name);
			if (string.IsNullOrEmpty (strTime)) {
				// prazdny datum
				DateTime dt = new DateTime ();
				SetDateTimePref (name, dt);
				return dt;
			}

			Int64 timems = Convert.ToInt64 (strTime);
			return DateTime.FromBinary (timems);
		}

		void SetDateTimePref (string name, DateTime dateTime) {
			PlayerPrefs.SetString (name, dateTime.ToBinary ().ToString ());
		}

		DateTime CheckInstallTime () {
			if (installTime < DateTime.Now) {
				installTime = new DateTime ();
				SetDateTimePref (prefsInstallTime, installTime);
			}

			return installTime;
		}

		void SaveInfo (ResponseAppInfo app) {
			if (string.IsNullOrEmpty (app.BundleId)) {
				return;
			}

			if (string.IsNullOrEmpty (app.ShopUrl) && string.IsNullOrEmpty (app.MoreGamesUrl)) {
				return;
			}

			if (PlayerPrefs.GetString (prefsAppName, string.Empty).Equals (app.Name) &&
			    PlayerPrefs.GetString (prefsAppBundleId, string.Empty).Equals (app.BundleId) &&
			    PlayerPrefs.GetString (prefsAppUrl, string.Empty).Equals (app.ShopUrl) &&
			    PlayerPrefs.GetString (prefsAppMoreGamesUrl, string.Empty).Equals (app.MoreGamesUrl) &&
			    PlayerPrefs.GetString (prefsAppImageUrl, string.Empty).Equals (app.ImageUrl)) {
				return;
			}

			// zapsat novou promo app
			if (!string.IsNullOrEmpty (app.ImageUrl)) {
				StartCoroutine (FetchImageAtUrl (app.ImageUrl, texture => {
					if (!texture) {
						return;
					}

					if (SaveImage (texture)) {
						PlayerPrefs.SetString (prefsAppName, app.Name);
						PlayerPrefs.SetString (prefsAppBundleId, app.BundleId);
						PlayerPrefs.SetString (prefsAppUrl, app.ShopUrl);
						PlayerPrefs.SetString (prefsAppMoreGamesUrl, app.MoreGamesUrl);
						PlayerPrefs.SetString (prefsAppImageUrl, app.ImageUrl);
						appInfo = new AppInfo (app.Name, app.BundleId, app.ShopUrl, app.MoreGamesUrl, texture);
					}
				}));
			} else {
				PlayerPrefs.SetString (prefsAppName, app.Name);
				PlayerPrefs.SetString (prefsAppBundleId, app.BundleId);
				PlayerPrefs.SetString (prefsAppUrl, app.ShopUrl);
				PlayerPrefs.SetString (prefsAppMoreGamesUrl, app.MoreGamesUrl);
				PlayerPrefs.SetString (prefsAppImageUrl, app.ImageUrl);
				appInfo = new AppInfo (app.Name, app.BundleId, app.ShopUrl, app.MoreGamesUrl, null);
			}
		}

		void LoadInfo () {
			string name = PlayerPrefs.GetString (prefsAppName, string.Empty);
			string bundleId = PlayerPrefs.GetString (prefsAppBundleId, string.Empty);
			string url = PlayerPrefs.GetString (prefsAppUrl, string.Empty);
			string moreGamesUrl = PlayerPrefs.GetString (prefsAppMoreGamesUrl, string.Empty);
			var image = LoadImage ();

			appInfo = new AppInfo (name, bundleId, url, moreGamesUrl, image);
			if (!InfoValid ()) {
				DeleteInfo ();
			}
		}

		void DeleteInfo () {
			PlayerPrefs.DeleteKey (prefsAppName);
			PlayerPrefs.DeleteKey (prefsAppBundleId);
			PlayerPrefs.DeleteKey (prefsAppUrl);
			PlayerPrefs.DeleteKey (prefsAppMoreGamesUrl);
			PlayerPrefs.DeleteKey (prefsAppImageUrl);
			File.Delete (imageFilePath);
			appInfo = null;
		}

		private bool InfoValid (bool imageNeeded = false, bool nameNeeded = false) {
			if (appInfo == null) {
				return false;
			}

			if (string.IsNullOrEmpty (appInfo.BundleId)) {
				return false;
			}

			if (string.IsNullOrEmpty (appInfo.Url) && string.IsNullOrEmpty (appInfo.MoreGamesUrl)) {
				return false;
			}

			if (nameNeeded && string.IsNullOrEmpty (appInfo.Name)) {
				return false;
			}

			if (imageNeeded && appInfo.Image == null) {
				return false;
			}
			return true;
		}

		IEnumerator FetchImageAtUrl (string url, System.Action<Texture2D> OnGetTexture) {
			var www = new WWW (url);
			yield return www;
			if (string.IsNullOrEmpty (www.error) && OnGetTexture != null) {
				OnGetTexture (www.texture);
			}

			www.Dispose ();
			www = null;
		}

		bool SaveImage (Texture2D texture) {
			try {
				byte[] bytes = texture.EncodeToPNG ();
				File.WriteAllBytes (imageFilePath, bytes);
				return true;
			} catch {

			}
			return false;
		}

		Texture2D LoadImage () {
			if (File.Exists (imageFilePath)) {
				try {
					Texture2D texture = new Texture2D (740, 330, TextureFormat.RGB24, false);
					byte[] imageBytes = File.ReadAllBytes (imageFilePath);
					texture.LoadImage (imageBytes);
					return texture;
				} catch {
					File.Delete (imageFilePath);
				}
			}
			return null;
		}
	}
}
