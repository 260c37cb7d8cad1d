using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

// The stand-in engine's own part, for the host and tests: the object registry, the messages
// Unity sends by name, and RunFrame, which runs one frame of a given length.
namespace UnityEngine {
	public static class Engine {
		private static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Animator> animators = new List<Animator>();
		private static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		/// <summary>Called after each frame with the frame's unscaled length (LeanTween ticks here).</summary>
		public static event Action<float> onFrameEnd;

		internal static void Register(GameObject pObject) { objects.Add(pObject); }

		internal static IEnumerable<GameObject> Objects() {
			objects.RemoveAll(o => o.destroyed);
			return objects.ToArray();
		}

		internal static void OnComponentAdded(Component pComponent) {
			if (pComponent is Collider) colliders.Add((Collider) pComponent);
			if (pComponent is Animator) animators.Add((Animator) pComponent);
			if (pComponent is Camera) Camera.all.Add((Camera) pComponent);
		}

		internal static void OnComponentRemoved(Component pComponent) {
			if (pComponent is Collider) colliders.Remove((Collider) pComponent);
			if (pComponent is Animator) animators.Remove((Animator) pComponent);
			if (pComponent is Camera) Camera.all.Remove((Camera) pComponent);
		}

		/// <summary>The live object with the name, an active one before an inactive one.</summary>
		public static GameObject FindObject(string pName) {
			GameObject inactive = null;
			foreach (GameObject go in Objects())
				if (go.name == pName) {
					if (go.activeInHierarchy) return go;
					if (inactive == null) inactive = go;
				}
			return inactive;
		}

		/// <summary>Destroys every root object not kept by DontDestroyOnLoad, as a scene change does.</summary>
		public static void UnloadScene() {
			foreach (GameObject go in Objects())
				if (!go.destroyed && go.transform.parent == null && !go.persistent) Object.Destroy(go);
		}

		/// <summary>Destroys everything, persistent objects too, and resets time (for tests).</summary>
		public static void Reset() {
			foreach (GameObject go in Objects())
				if (!go.destroyed && go.transform.parent == null) Object.Destroy(go);
			coroutines.Clear();
			touching.Clear();
			Time.timeScale = 1f;
			Time.time = Time.unscaledTime = 0f;
		}

		/// <summary>Finds the method as Unity does: on the most derived type that declares it, private ones included.</summary>
		internal static MethodInfo FindMethod(Type pType, string pName, int pArgs) {
			var key = (pType, pName, pArgs);
			MethodInfo method;
			if (methods.TryGetValue(key, out method)) return method;
			for (Type t = pType; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == pName && m.GetParameters().Length == pArgs) {
						method = m;
						break;
					}
				if (method != null) break;
			}
			methods[key] = method;
			return method;
		}

		/// <summary>Calls a message; an exception is logged and the frame goes on, as in Unity.</summary>
		internal static void Invoke(Component pTarget, string pName, object[] pArgs) {
			MethodInfo method = FindMethod(pTarget.GetType(), pName, pArgs == null ? 0 : pArgs.Length);
			if (method == null) return;
			try {
				object result = method.Invoke(pTarget, pArgs);
				if (result is IEnumerator && pTarget is MonoBehaviour) StartCoroutine((MonoBehaviour) pTarget, (IEnumerator) result);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour pOwner, IEnumerator pRoutine) {
			var c = new Coroutine(pOwner, pRoutine);
			if (!pOwner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + pOwner.name + "' is inactive!");
				c.done = true;
				return c;
			}
			coroutines.Add(c);
			try {
				c.Advance();
			} catch (Exception e) {
				c.done = true;
				Debug.LogException(e);
			}
			return c;
		}

		internal static void StopCoroutine(MonoBehaviour pOwner, IEnumerator pRoutine) {
			foreach (Coroutine c in coroutines)
				if (c.owner == pOwner && c.root == pRoutine) c.done = true;
		}

		internal static void StopCoroutinesOf(object pOwner) {
			foreach (Coroutine c in coroutines)
				if (ReferenceEquals(c.owner, pOwner) || ReferenceEquals(c.owner.gameObject, pOwner)) c.done = true;
		}

		/// <summary>Runs one frame: time, Start, Update, coroutines, triggers, animation events, tweens.</summary>
		public static void RunFrame(float pSeconds) {
			Time.unscaledDeltaTime = pSeconds;
			Time.deltaTime = pSeconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.unscaledTime += pSeconds;

			var behaviours = new List<MonoBehaviour>();
			foreach (GameObject go in Objects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour) behaviours.Add((MonoBehaviour) c);
			foreach (MonoBehaviour b in behaviours)
				if (!b.started && b.isActiveAndEnabled && !b.destroyed) {
					b.started = true;
					Invoke(b, "Start", null);
				}
			foreach (MonoBehaviour b in behaviours)
				if (b.isActiveAndEnabled && !b.destroyed) Invoke(b, "Update", null);

			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) {
					c.done = true;
					continue;
				}
				if (c.Waiting()) continue;
				try {
					c.Advance();
				} catch (Exception e) {
					c.done = true;
					Debug.LogException(e);
				}
			}
			coroutines.RemoveAll(c => c.done);

			CheckTriggers();
			foreach (Animator a in animators.ToArray())
				if (!a.destroyed && a.isActiveAndEnabled) a.Tick(Time.deltaTime);
			if (onFrameEnd != null) onFrameEnd(pSeconds);
		}

		/// <summary>Sends OnTriggerEnter to both objects when a trigger box starts to overlap another collider.</summary>
		private static void CheckTriggers() {
			var now = new HashSet<(Collider, Collider)>();
			Collider[] all = colliders.ToArray();
			foreach (Collider trigger in all) {
				if (!trigger.isTrigger || !trigger.IsLive()) continue;
				foreach (Collider other in all) {
					if (other == trigger || other.gameObject == trigger.gameObject || !other.IsLive()) continue;
					if (!trigger.Overlaps(other.worldCenter, other.halfSize)) continue;
					now.Add((trigger, other));
					if (touching.Contains((trigger, other))) continue;
					trigger.gameObject.SendMessage("OnTriggerEnter", other);
					other.gameObject.SendMessage("OnTriggerEnter", trigger);
				}
			}
			touching.Clear();
			touching.UnionWith(now);
		}
	}
}
