using UnityEngine;

// Stand-in for the engine's UI Text: the preferred size is estimated from the text.
namespace UnityEngine.UI {
	public class Text : Graphic {
		public string text { get; set; } = string.Empty;
		public int fontSize { get; set; } = 14;

		public float preferredWidth {
			get {
				int longest = 0;
				foreach (string line in (text ?? string.Empty).Split('\n')) longest = System.Math.Max(longest, line.Length);
				return longest * fontSize * 0.5f;
			}
		}

		public float preferredHeight { get { return (text ?? string.Empty).Split('\n').Length * fontSize * 1.2f; } }
	}
}
