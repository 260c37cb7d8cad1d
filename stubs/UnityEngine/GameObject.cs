using System;
using System.Collections.Generic;

// Stand-in for the engine's GameObject: components, active state and the life cycle messages.
namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfRaw = true;
		internal bool persistent;
		private Transform transformComponent;

		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";
		public Transform transform { get { return transformComponent; } }
		public bool activeSelf { get { return activeSelfRaw; } }
		public bool activeInHierarchy {
			get { return !destroyed && activeSelfRaw && (transformComponent.parent == null || transformComponent.parent.gameObject.activeInHierarchy); }
		}
		public GameObject(string name) {
			this.name = name;
			transformComponent = new Transform();
			transformComponent.Attach(this);
			Engine.Register(this);
		}

		internal void ReplaceTransform(Transform pNew) {
			components[components.IndexOf(transformComponent)] = pNew;
			transformComponent = pNew;
		}

		public void SetActive(bool value) {
			if (value == activeSelfRaw) return;
			Activate(value);
		}

		/// <summary>Sets the flag and sends Awake/OnEnable or OnDisable to every object whose state changes.</summary>
		internal void Activate(bool pValue) {
			HashSet<GameObject> before = ActiveInSubtree();
			activeSelfRaw = pValue;
			SendActivation(before);
		}

		internal HashSet<GameObject> ActiveInSubtree() {
			var active = new HashSet<GameObject>();
			foreach (GameObject go in Subtree())
				if (go.activeInHierarchy) active.Add(go);
			return active;
		}

		/// <summary>Sends the messages to the objects of the subtree whose state differs from before.</summary>
		internal void SendActivation(HashSet<GameObject> pBefore) {
			foreach (GameObject go in Subtree()) {
				bool now = go.activeInHierarchy;
				if (now && !pBefore.Contains(go)) go.OnBecameActive();
				else if (!now && pBefore.Contains(go)) go.OnBecameInactive();
			}
		}

		internal List<GameObject> Subtree() {
			var list = new List<GameObject> { this };
			for (int i = 0; i < list.Count; i++)
				for (int c = 0; c < list[i].transform.childCount; c++) list.Add(list[i].transform.GetChild(c).gameObject);
			return list;
		}

		internal void OnBecameActive() {
			foreach (Component c in components.ToArray()) {
				Behaviour b = c as Behaviour;
				if (b == null || c.destroyed || !activeInHierarchy) continue;
				b.AwakeOnce();
				if (b.enabled && activeInHierarchy) b.SendEnable(true);
			}
		}

		internal void OnBecameInactive() {
			foreach (Component c in components.ToArray()) {
				Behaviour b = c as Behaviour;
				if (b != null && b.awoken && b.enabled) b.SendEnable(false);
			}
			Engine.StopCoroutinesOf(this);
		}

		public T AddComponent<T>() where T : Component { return (T) AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType) {
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			if (typeof(Transform).IsAssignableFrom(componentType)) {
				if (!componentType.IsInstanceOfType(transformComponent)) transformComponent.ConvertTo(componentType);
				return transformComponent;
			}
			Component c = (Component) Activator.CreateInstance(componentType, true);
			c.Attach(this);
			Behaviour b = c as Behaviour;
			if (b != null && activeInHierarchy) {
				b.AwakeOnce();
				if (b.enabled && activeInHierarchy) b.SendEnable(true);
			}
			return c;
		}

		public T GetComponent<T>() {
			foreach (Component c in components)
				if (c is T && !c.destroyed) return (T) (object) c;
			return default(T);
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T[] GetComponents<T>() {
			var list = new List<T>();
			foreach (Component c in components)
				if (c is T && !c.destroyed) list.Add((T) (object) c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() {
			// Searches breadth first and includes inactive objects; Unity searches depth first and
			// by default skips objects that are not active.
			foreach (GameObject go in Subtree()) {
				T c = go.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		/// <summary>Calls the named method on every behaviour of this object that has it.</summary>
		public void SendMessage(string methodName, object value = null) {
			// A method that no behaviour has is skipped silently, where Unity's default logs an
			// error; and a value is passed only to a one-parameter method, while Unity also calls
			// a parameterless one.
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed)
					Engine.Invoke(c, methodName, value == null ? null : new[] { value });
		}

		internal void DestroyNow() {
			if (destroyed) return;
			foreach (GameObject child in Subtree().ToArray()) {
				Engine.StopCoroutinesOf(child);
				foreach (Component c in child.components.ToArray()) c.DestroyNow();
			}
			if (transformComponent.parent != null) transformComponent.SetParent(null, true);
			foreach (GameObject child in Subtree()) child.destroyed = true;
		}
	}
}
