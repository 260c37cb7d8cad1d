// Stand-in for the engine's Component.
namespace UnityEngine {
	public class Component : Object {
		private GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner != null ? owner.transform : null; } }

		public override string name {
			get { return owner != null ? owner.name : base.name; }
			set { if (owner != null) owner.name = value; }
		}

		internal void Attach(GameObject pOwner) {
			owner = pOwner;
			pOwner.components.Add(this);
			Engine.OnComponentAdded(this);
		}

		internal void SetOwner(GameObject pOwner) { owner = pOwner; }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }

		internal virtual void DestroyNow() {
			if (destroyed) return;
			Behaviour b = this as Behaviour;
			if (b != null && b.awoken) {
				if (b.enabled && owner.activeInHierarchy) b.SendEnable(false);
				Engine.Invoke(this, "OnDestroy", null);
			}
			destroyed = true;
			Engine.OnComponentRemoved(this);
			if (!(this is Transform)) owner.components.Remove(this);
		}
	}
}
