using System.Collections.Generic;

// Stand-in for the engine's Material: holds its textures by property name.
namespace UnityEngine {
	public class Material : Object {
		private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public void SetTexture(string name, Texture value) { textures[name] = value; }
	}
}
