using System;
using UnityEngine;

namespace SolvoTix {
	/// <summary>
	/// One live component of type T: Instance finds it in the scene or creates its object; Init runs
	/// once for it.
	/// </summary>
	public abstract class CSingleton<T> : MonoBehaviour where T : CSingleton<T> {
		private static T instance;
		private bool initDone;

		public static T Instance {
			get {
				if (instance == null) {
					T found = FindObjectOfType<T>();
					if (found == null)
						found = new GameObject(typeof(T).Name).AddComponent<T>();
					Register(found);
				}
				return instance;
			}
		}

		/// <summary>
		/// True while no instance lives; does not create one.
		/// </summary>
		public static bool IsNull {
			get { return instance == null; }
		}

		private static void Register(T pInstance) {
			instance = pInstance;
			var attribute = (CSingletonAttribute) Attribute.GetCustomAttribute(typeof(T), typeof(CSingletonAttribute));
			if (attribute != null && attribute.persistent)
				DontDestroyOnLoad(pInstance.gameObject);
			if (!pInstance.initDone) {
				pInstance.initDone = true;
				pInstance.Init();
			}
		}

		protected virtual void Awake() {
			if (instance == null)
				Register((T) this);
		}

		protected virtual void Init() {
		}

		protected virtual void OnDestroy() {
			if (instance == this)
				instance = null;
		}
	}
}
