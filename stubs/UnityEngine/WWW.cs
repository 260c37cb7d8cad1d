using System;
using System.Net.Http;
using System.Threading.Tasks;

// Stand-in for the engine's WWW: a real HTTP GET. The setting UNITY_URL_MAP="FROM=TO[;FROM=TO]"
// replaces a URL prefix; a FROM of the form "https://*/" stands for any host.
namespace UnityEngine {
	public class WWW : IDisposable {
		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
		private readonly Task<byte[]> request;
		private Texture2D loadedTexture;

		public string url { get; private set; }

		public WWW(string url) {
			this.url = MapUrl(url);
			request = client.GetByteArrayAsync(this.url);
		}

		public static string MapUrl(string pUrl) {
			string map = Environment.GetEnvironmentVariable("UNITY_URL_MAP");
			if (string.IsNullOrEmpty(map)) return pUrl;
			foreach (string rule in map.Split(';')) {
				int eq = rule.IndexOf('=');
				if (eq <= 0) continue;
				string from = rule.Substring(0, eq), to = rule.Substring(eq + 1);
				if (from.EndsWith("*/", StringComparison.Ordinal) && pUrl.StartsWith(from.Substring(0, from.Length - 2), StringComparison.Ordinal)) {
					int hostEnd = pUrl.IndexOf('/', from.Length - 2);
					if (hostEnd > 0) return to + pUrl.Substring(hostEnd + 1);
				} else if (pUrl.StartsWith(from, StringComparison.Ordinal)) {
					return to + pUrl.Substring(from.Length);
				}
			}
			return pUrl;
		}

		public bool isDone { get { return request.IsCompleted; } }

		internal bool Finish() {
			try {
				request.Wait();
			} catch (AggregateException) {
			}
			return true;
		}

		public string error {
			get {
				if (!request.IsCompleted) return null;
				return request.IsFaulted ? request.Exception.InnerException.Message : request.IsCanceled ? "Request timed out" : null;
			}
		}

		public byte[] bytes { get { return isDone && error == null ? request.Result : new byte[0]; } }

		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

		/// <summary>
		/// Builds the texture once and returns it again, where Unity's WWW makes a new one on each
		/// read.
		/// </summary>
		public Texture2D texture {
			get {
				if (loadedTexture == null) {
					loadedTexture = new Texture2D(2, 2);
					loadedTexture.LoadImage(bytes);
				}
				return loadedTexture;
			}
		}

		/// <summary>
		/// Empty, so the request keeps running, where Unity's Dispose stops it.
		/// </summary>
		public void Dispose() { }
	}
}
