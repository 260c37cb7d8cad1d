using System;
using System.Collections.Generic;
using System.Reflection;

// Stand-in for the engine's UnityEngine.Object: a destroyed object compares equal to null.
namespace UnityEngine {
	public class Object {
		private string objectName;
		internal bool destroyed;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		public static implicit operator bool(Object exists) { return !IsNull(exists); }

		public static bool operator ==(Object a, Object b) {
			bool aNull = IsNull(a), bNull = IsNull(b);
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object && this == (Object) other; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		/// <summary>
		/// The type is shown by its short name, unlike Unity, which shows the full name such as
		/// UnityEngine.GameObject.
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		private static bool IsNull(Object pObject) { return ReferenceEquals(pObject, null) || pObject.destroyed; }

		/// <summary>
		/// Destroys the object at once, unlike Unity, which waits until the end of the current
		/// frame.
		/// </summary>
		public static void Destroy(Object obj) {
			if (IsNull(obj)) return;
			GameObject go = obj as GameObject;
			if (go != null) go.DestroyNow();
			else if (obj is Component) ((Component) obj).DestroyNow();
			else obj.destroyed = true;
		}

		/// <summary>Keeps a root object alive across Engine.UnloadScene.</summary>
		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// Marks the root even when given a child object, unlike Unity, which only accepts root
			// objects and warns otherwise.
			if (go != null) go.transform.root.gameObject.persistent = true;
		}

		public static T FindObjectOfType<T>() where T : Object {
			foreach (GameObject go in Engine.Objects())
				if (go.activeInHierarchy) {
					T c = go.GetComponent<T>();
					if (c != null) return c;
				}
			return null;
		}

		/// <summary>
		/// Deep copy of a hierarchy: every object and component is copied with its fields, and
		/// references into the copied hierarchy point at the copies.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object {
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			// Throws for any other object, such as a ScriptableObject, which Unity can copy.
			if (source == null) throw new ArgumentException("Instantiate needs a GameObject or a component");
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyHierarchy(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map);
			copy.name = source.name + "(Clone)";
			copy.Activate(source.activeSelf);
			return (T) map[original];
		}

		private static GameObject CopyHierarchy(GameObject pSource, Transform pParent, Dictionary<Object, Object> pMap) {
			var copy = new GameObject(pSource.name);
			copy.activeSelfRaw = false;
			copy.layer = pSource.layer;
			copy.tag = pSource.tag;
			pMap[pSource] = copy;
			if (pSource.transform is RectTransform)
				copy.AddComponent<RectTransform>();
			copy.transform.CopyLocal(pSource.transform);
			if (pParent != null) copy.transform.SetParent(pParent, false);
			pMap[pSource.transform] = copy.transform;
			foreach (Component c in pSource.components)
				if (!(c is Transform)) {
					Component cc = (Component) Activator.CreateInstance(c.GetType(), true);
					cc.Attach(copy);
					pMap[c] = cc;
				}
			for (int i = 0; i < pSource.transform.childCount; i++) {
				GameObject child = CopyHierarchy(pSource.transform.GetChild(i).gameObject, copy.transform, pMap);
				child.activeSelfRaw = pSource.transform.GetChild(i).gameObject.activeSelf;
			}
			return copy;
		}

		/// <summary>
		/// Copies what Unity serializes: every field of an engine component, and the public or
		/// [SerializeField] fields of a script; the rest keeps the values the script starts with.
		/// </summary>
		private static void CopyFields(Object pFrom, Object pTo, Dictionary<Object, Object> pMap) {
			if (pFrom is Behaviour) ((Behaviour) pTo).enabled = ((Behaviour) pFrom).enabled;
			if (pFrom is Animator) {
				((Animator) pTo).CopyEvents((Animator) pFrom);
				return;
			}
			for (Type t = pFrom.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					bool serialized = (f.IsPublic && (f.Attributes & FieldAttributes.NotSerialized) == 0) || f.IsDefined(typeof(SerializeField), false);
					if (engine || (serialized && !f.IsInitOnly))
						f.SetValue(pTo, MapValue(f.GetValue(pFrom), pMap));
				}
			}
		}

		private static object MapValue(object pValue, Dictionary<Object, Object> pMap) {
			Object o = pValue as Object;
			if (!ReferenceEquals(o, null)) {
				Object mapped;
				return pMap.TryGetValue(o, out mapped) ? mapped : o;
			}
			Array array = pValue as Array;
			if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType())) {
				Array copy = (Array) array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(MapValue(copy.GetValue(i), pMap), i);
				return copy;
			}
			return pValue;
		}
	}
}
