using System;
using System.IO;

// Stand-in for the engine's Resources: a TextAsset is read from Resources/<path>.* beside the program; other types are not shipped (null).
namespace UnityEngine {
	public static class Resources {
		public static T Load<T>(string path) where T : Object {
			if (typeof(T) != typeof(TextAsset)) return null;
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			foreach (string file in Directory.GetFiles(dir, Path.GetFileName(full) + ".*")) {
				var asset = new TextAsset(File.ReadAllText(file));
				asset.name = Path.GetFileName(path);
				return (T) (Object) asset;
			}
			return null;
		}
	}
}
