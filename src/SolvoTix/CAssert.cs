using System;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace SolvoTix
{
	/// <summary>
	/// Rozsahla trida pro uveznuti s chybou a zjednoduseni debugovani
	/// </summary>
	public class CAssert
	{
		#region Methods

		/// <summary>
		/// Metoda pro kontrolu spravneho nastaveni Unity inspectoru (public parametre)
		/// </summary>
		public static void IsAssigned (Object _obj)
		{
			IsAssigned (_obj, null);
		}
		public static void IsAssigned (Object _obj, Transform _transform)
		{
			// Logs the stack trace with the transform as context so the editor can highlight the
			// object that holds the empty field.
			if (_obj == null) {
				Debug.LogError (StackTrace (), _transform);
			}
		}

		public static void IsAssigned (Object[] _obj)
		{
			// Only a null array is reported; null elements inside it are not checked.
			if (_obj == null) {
				Debug.LogError (StackTrace ());
			}
		}

		/// <summary>
		/// Logs every empty inspector reference of the component: its public and [SerializeField]
		/// fields of Unity object types (with Mandatory, only those whose tooltip says "Povinne").
		/// </summary>
		public static void AutoCheck<T> (T pClass, EObjectsToCheck pControlSettings = EObjectsToCheck.All, EPublicFieldsSettings pPublicFieldsSettings = EPublicFieldsSettings.All) where T : Component
		{
			for (Type type = pClass.GetType (); type != null && type != typeof (MonoBehaviour); type = type.BaseType) {
				foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					bool serialized = field.IsDefined (typeof (SerializeField), false);
					if (!(field.IsPublic && (pControlSettings & EObjectsToCheck.PublicFields) != 0) && !(serialized && (pControlSettings & EObjectsToCheck.SerializedFields) != 0))
						continue;
					if (!typeof (Object).IsAssignableFrom (field.FieldType) && !typeof (Object[]).IsAssignableFrom (field.FieldType))
						continue;
					var tooltip = (TooltipAttribute) Attribute.GetCustomAttribute (field, typeof (TooltipAttribute));
					if (pPublicFieldsSettings == EPublicFieldsSettings.Mandatory && (tooltip == null || !tooltip.tooltip.StartsWith ("Povinne")))
						continue;
					object value = field.GetValue (pClass);
					if (value is Object[])
						IsAssigned ((Object[]) value);
					else if (IsObjectNull (value))
						IsAssigned (null, pClass.transform);
				}
			}
		}

		private static bool IsObjectNull (object _obj)
		{
			if (_obj == null)
				return true;
			// The cast to UnityEngine.Object makes destroyed Unity objects compare equal to null
			// as well.
			if (_obj is Object && _obj as Object == null)
				return true;
			return false;
		}

		private static string StackTrace ()
		{
			return "Null reference in " + StackTraceUtility.ExtractStackTrace ();
		}

		#endregion
	}
}
