using System;
using UnityEngine;

namespace SolvoTix {
	/// <summary>
	/// Settings asset reached as a singleton: loaded from Resources by its CAssetPath, or made fresh
	/// where none ships.
	/// </summary>
	public abstract class CScriptableSingleton<T> : ScriptableObject where T : ScriptableObject {
		private static T instance;

		public static T Instance {
			get {
				if (instance == null) {
					var attribute = (CAssetPathAttribute) Attribute.GetCustomAttribute(typeof(T), typeof(CAssetPathAttribute));
					if (attribute != null)
						instance = Resources.Load<T>(attribute.path);
					if (instance == null)
						instance = CreateInstance<T>();
				}
				return instance;
			}
		}
	}
}
