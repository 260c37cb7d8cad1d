using System;
using System.IO;
using CraftingDead;
using Host;
using SolvoTix;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests {
	/// <summary>
	/// A fresh engine for each test: nothing alive, new persistent data, default debug switches,
	/// a fixed random seed, and web requests sent to a closed loopback port; scenes are built by
	/// the host's builder.
	/// </summary>
	public abstract class CTestScene : IDisposable {
		protected readonly string dataPath;

		protected CTestScene() {
			Engine.Reset();
			dataPath = Path.Combine(Path.GetTempPath(), "cd-tests-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataPath);
			Environment.SetEnvironmentVariable("UNITY_URL_MAP", "https://*/=http://127.0.0.1:9/");
			CScriptableSingleton<CConfigDebug>.Instance.ResetDefaults();
			UnityEngine.Random.InitState(7);
		}

		public virtual void Dispose() {
			Engine.Reset();
			Input.SetPointer(false, Vector2.zero);
			if (Directory.Exists(dataPath))
				Directory.Delete(dataPath, true);
		}

		protected static void Wait(float pSeconds) {
			CSceneBuilder.Wait(pSeconds);
		}

		/// <summary>
		/// Leaves a promo app with its image where CPromoManager keeps what it fetched.
		/// </summary>
		protected static void MakePromoApp() {
			File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "promoAppImage.png"), new Texture2D(4, 4).EncodeToPNG());
			PlayerPrefs.SetString("promoAppName", "Racer");
			PlayerPrefs.SetString("promoAppBundleId", "com.example.racer");
			PlayerPrefs.SetString("promoAppMoreGamesUrl", "https://games.example/racer");
		}

		/// <summary>
		/// What the action prints.
		/// </summary>
		protected static string Output(Action pAction) {
			TextWriter console = Console.Out;
			var output = new StringWriter();
			Console.SetOut(output);
			try {
				pAction();
			} finally {
				Console.SetOut(console);
			}
			return output.ToString();
		}

		protected static T Find<T>(string pObject) where T : Component {
			return Engine.FindObject(pObject).GetComponent<T>();
		}
	}
}
