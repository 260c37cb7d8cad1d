using UnityEngine;

// Stand-in for the engine's UI Image.
namespace UnityEngine.UI {
	public class Image : Graphic {
		public Sprite sprite { get; set; }
	}
}
