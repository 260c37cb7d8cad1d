// Stand-in for the engine's Sprite.
namespace UnityEngine {
	public sealed class Sprite : Object {
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			if (rect.x < 0 || rect.y < 0 || rect.x + rect.width > texture.width || rect.y + rect.height > texture.height)
				throw new System.ArgumentException("Could not create sprite: the rectangle is outside the texture");
			// The pivot keeps the 0 to 1 value given; Unity's Sprite.pivot reports it in pixels.
			return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture.name };
		}
	}
}
