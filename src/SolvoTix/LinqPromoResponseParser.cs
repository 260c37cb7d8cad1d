using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace SolvoTix {
	/// <summary>
	/// Reads the promo server's list: {"apps":[{"name","bundleId","shopUrl","moreGamesUrl","imageUrl"}, ...]}.
	/// A text that is not such a list gives null.
	/// </summary>
	public class LinqPromoResponseParser : CPromoManager.ResponseParser {
		public List<CPromoManager.ResponseAppInfo> ParseResponse(string response) {
			JObject root;
			try {
				root = JObject.Parse(response);
			} catch (Newtonsoft.Json.JsonReaderException) {
				return null;
			}
			var apps = root["apps"] as JArray;
			if (apps == null)
				return null;
			var result = new List<CPromoManager.ResponseAppInfo>();
			foreach (JToken app in apps) {
				result.Add(new CPromoManager.ResponseAppInfo((string) app["name"], (string) app["bundleId"], (string) app["shopUrl"],
					(string) app["moreGamesUrl"], (string) app["imageUrl"]));
			}
			return result;
		}
	}
}
