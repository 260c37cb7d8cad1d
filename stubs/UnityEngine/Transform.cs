using System.Collections.Generic;

// Stand-in for the engine's Transform: hierarchy and local/world position and rotation (scale does not move children here).
namespace UnityEngine {
	public class Transform : Component {
		private Transform parentTransform;
		private readonly List<Transform> children = new List<Transform>();
		private Vector3 localPos;
		private Quaternion localRot = Quaternion.identity;

		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get { return parentTransform; } }

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }

		public Vector3 localPosition {
			get { return localPos; }
			set { localPos = value; }
		}

		public Quaternion localRotation {
			get { return localRot; }
			set { localRot = value; }
		}

		public Vector3 position {
			get { return parentTransform == null ? localPos : parentTransform.position + parentTransform.rotation * localPos; }
			set { localPos = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Transform GetChild(int index) { return children[index]; }

		/// <summary>
		/// Matches direct children only, while Unity's Find also follows a path such as a/b.
		/// </summary>
		public Transform Find(string n) {
			foreach (Transform child in children)
				if (child.name == n) return child;
			return null;
		}

		public void SetParent(Transform parent, bool worldPositionStays) {
			Vector3 worldPos = position;
			Quaternion worldRot = rotation;
			HashSet<GameObject> before = gameObject.ActiveInSubtree();
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = parent;
			if (parent != null) parent.children.Add(this);
			// World scale is not kept, unlike Unity, which adjusts localScale as well.
			if (worldPositionStays) {
				position = worldPos;
				rotation = worldRot;
			}
			gameObject.SendActivation(before);
		}

		internal void CopyLocal(Transform pOther) {
			localPos = pOther.localPos;
			localRot = pOther.localRot;
			localScale = pOther.localScale;
			RectTransform rt = this as RectTransform, ort = pOther as RectTransform;
			if (rt != null && ort != null) rt.sizeDelta = ort.sizeDelta;
		}

		/// <summary>Swaps this transform for one of the given type, keeping place and hierarchy.</summary>
		internal void ConvertTo(System.Type pType) {
			Transform t = (Transform) System.Activator.CreateInstance(pType, true);
			t.SetOwner(gameObject);
			t.CopyLocal(this);
			t.parentTransform = parentTransform;
			if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(this)] = t;
			foreach (Transform child in children) {
				child.parentTransform = t;
				t.children.Add(child);
			}
			children.Clear();
			gameObject.ReplaceTransform(t);
			destroyed = true;
		}

		/// <summary>
		/// Only marks the transform destroyed, where Unity refuses to destroy a Transform and logs
		/// an error.
		/// </summary>
		internal override void DestroyNow() {
			destroyed = true;
		}
	}
}
