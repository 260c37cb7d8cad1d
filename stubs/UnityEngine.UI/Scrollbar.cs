// Stand-in for the engine's UI Scrollbar.
namespace UnityEngine.UI {
	public class Scrollbar : Selectable {
		public float value { get; set; }
	}
}
