// Stand-in for the engine's Material: nothing is drawn, so a texture set on it is not kept.
namespace UnityEngine {
	public class Material : Object {
		public void SetTexture(string name, Texture value) { }
	}
}
