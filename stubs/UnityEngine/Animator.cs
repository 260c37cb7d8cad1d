using System.Collections.Generic;

// Stand-in for the engine's Animator: the current state is the last trigger set (setting it
// again starts it again), and events attached to a state (as a clip's animation events) are sent
// to the object while it is current.
namespace UnityEngine {
	public class Animator : Behaviour {
		private class StateEvent {
			public string method;
			public float time;
			public float repeat;
			public float next;
			public object arg;
		}

		private readonly Dictionary<int, List<StateEvent>> events = new Dictionary<int, List<StateEvent>>();

		public float speed { get; set; } = 1f;
		private int currentState;
		private float stateTime;

		public static int StringToHash(string name) {
			unchecked {
				int hash = (int) 2166136261;
				foreach (char c in name) hash = (hash ^ c) * 16777619;
				return hash;
			}
		}

		public void SetTrigger(int id) {
			currentState = id;
			stateTime = 0f;
			if (events.ContainsKey(id))
				foreach (StateEvent e in events[id]) e.next = e.time;
		}

		/// <summary>A trigger takes effect when set, so none is left pending to clear.</summary>
		public void ResetTrigger(int id) { }

		/// <summary>Attaches an event to a state: sent (with pArg, if any) at pTime seconds into it, then every pRepeat seconds (0: once).</summary>
		public void AddStateEvent(string pState, string pMethod, float pTime, float pRepeat, object pArg = null) {
			int id = StringToHash(pState);
			if (!events.ContainsKey(id)) events[id] = new List<StateEvent>();
			events[id].Add(new StateEvent { method = pMethod, time = pTime, repeat = pRepeat, next = pTime, arg = pArg });
		}

		internal void CopyEvents(Animator pFrom) {
			speed = pFrom.speed;
			foreach (KeyValuePair<int, List<StateEvent>> pair in pFrom.events) {
				events[pair.Key] = new List<StateEvent>();
				foreach (StateEvent e in pair.Value)
					events[pair.Key].Add(new StateEvent { method = e.method, time = e.time, repeat = e.repeat, arg = e.arg, next = e.time });
			}
		}

		internal void Tick(float pDelta) {
			int state = currentState;
			stateTime += pDelta * speed;
			List<StateEvent> list;
			if (!events.TryGetValue(state, out list)) return;
			foreach (StateEvent e in list.ToArray()) {
				if (e.next < 0 || stateTime < e.next) continue;
				e.next = e.repeat > 0 ? e.next + e.repeat : -1f;
				gameObject.SendMessage(e.method, e.arg);
				if (currentState != state || destroyed) return;
			}
		}
	}
}
