// Stand-in for the engine's ScriptableObject.
namespace UnityEngine {
	public class ScriptableObject : Object {
		public static T CreateInstance<T>() where T : ScriptableObject {
			T instance = (T) System.Activator.CreateInstance(typeof(T), true);
			instance.name = typeof(T).Name;
			return instance;
		}
	}
}
