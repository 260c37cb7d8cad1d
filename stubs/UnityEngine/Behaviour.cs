// Stand-in for the engine's Behaviour: the enabled flag and its messages.
namespace UnityEngine {
	public class Behaviour : Component {
		private bool isEnabled = true;
		internal bool awoken;
		internal bool started;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (value == isEnabled) return;
				isEnabled = value;
				if (awoken && gameObject.activeInHierarchy) SendEnable(value);
			}
		}

		public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }

		internal void AwakeOnce() {
			if (awoken) return;
			awoken = true;
			Engine.Invoke(this, "Awake", null);
		}

		internal void SendEnable(bool pEnabled) {
			Engine.Invoke(this, pEnabled ? "OnEnable" : "OnDisable", null);
		}
	}
}
