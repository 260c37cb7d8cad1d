using System;
using System.Globalization;
using System.Reflection;
using CraftingDead;
using SolvoTix;
using UnityEngine;

namespace Host {
	/// <summary>
	/// Runs the host's commands, one a line (see README); an unknown command or object is reported
	/// and the run goes on.
	/// </summary>
	public class CCommandRunner {
		private static readonly CultureInfo INVARIANT = CultureInfo.InvariantCulture;

		public void Run(string pLine) {
			string line = pLine.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				return;
			Console.WriteLine("> " + line);
			string[] words = line.Split((char[]) null, StringSplitOptions.RemoveEmptyEntries);
			try {
				Execute(words);
			} catch (Exception e) {
				Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				Console.WriteLine("Error: " + inner.Message);
			}
		}

		private void Execute(string[] pWords) {
			switch (pWords[0]) {
				case "scene":
					CSceneBuilder.Load(pWords[1]);
					break;
				case "wait":
					CSceneBuilder.Wait(Float(pWords[1]));
					break;
				case "tap":
					Touch(Float(pWords[1]), Float(pWords[2]), CSceneBuilder.FRAME);
					break;
				case "hold":
					Touch(Float(pWords[1]), Float(pWords[2]), Float(pWords[3]));
					break;
				case "look":
					Look(Float(pWords[1]), Float(pWords[2]));
					break;
				case "block":
					PlaceBlock(pWords);
					break;
				case "call":
					Call(pWords);
					break;
				case "get":
					Get(pWords);
					break;
				default:
					Console.WriteLine("Unknown command: " + pWords[0]);
					break;
			}
		}

		private static float Float(string pText) {
			return float.Parse(pText, NumberStyles.Float, INVARIANT);
		}

		/// <summary>
		/// A touch at the screen point held for the time, then released for a frame.
		/// </summary>
		private static void Touch(float pX, float pY, float pSeconds) {
			var point = new Vector2(pX, pY);
			Input.SetPointer(true, point);
			CSceneBuilder.Wait(Mathf.Max(pSeconds, CSceneBuilder.FRAME));
			Input.SetPointer(false, point);
			Engine.RunFrame(CSceneBuilder.FRAME);
		}

		private static void Look(float pYaw, float pPitch) {
			Transform player = CSingleton<CInGameController>.Instance.playerTransform;
			player.rotation = Quaternion.Euler(0, pYaw, 0);
			Camera.main.transform.localRotation = Quaternion.Euler(pPitch, 0, 0);
		}

		private static void PlaceBlock(string[] pWords) {
			var type = (EBlockType) Enum.Parse(typeof(EBlockType), pWords[1]);
			CBlock block = CSingleton<CInGameController>.Instance.world.CreateBlock(type, int.Parse(pWords[2]), int.Parse(pWords[3]), int.Parse(pWords[4]),
				SDirectionInfo.defaultDirection, ESource.DiskLoader, null, 0);
			Console.WriteLine(block != null ? "Block " + type + " at " + block.globalPosition : "Block refused");
		}

		private static Component FindComponent(string pObject, string pComponent) {
			GameObject go = Engine.FindObject(pObject);
			if (go == null)
				throw new ArgumentException("No object " + pObject);
			foreach (Component c in go.GetComponents<Component>())
				for (Type t = c.GetType(); t != null; t = t.BaseType)
					if (t.Name == pComponent)
						return c;
			throw new ArgumentException("No component " + pComponent + " on " + pObject);
		}

		private static void Call(string[] pWords) {
			Component target = FindComponent(pWords[1], pWords[2]);
			int count = pWords.Length - 4;
			foreach (MethodInfo method in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)) {
				ParameterInfo[] parameters = method.GetParameters();
				if (method.Name != pWords[3] || parameters.Length < count)
					continue;
				var args = new object[parameters.Length];
				bool fits = true;
				for (int i = 0; i < parameters.Length && fits; i++) {
					if (i < count)
						fits = TryConvert(pWords[4 + i], parameters[i].ParameterType, out args[i]);
					else if (parameters[i].HasDefaultValue)
						args[i] = parameters[i].DefaultValue;
					else
						fits = false;
				}
				if (!fits)
					continue;
				object result = method.Invoke(target, args);
				if (method.ReturnType != typeof(void))
					Console.WriteLine(Show(result));
				return;
			}
			throw new ArgumentException("No method " + pWords[3] + " taking " + count + " arguments on " + pWords[2]);
		}

		private static bool TryConvert(string pText, Type pType, out object pValue) {
			pValue = null;
			try {
				if (pType == typeof(string))
					pValue = pText;
				else if (pType == typeof(bool))
					pValue = bool.Parse(pText);
				else if (pType.IsEnum)
					pValue = Enum.Parse(pType, pText);
				else if (pType == typeof(int) || pType == typeof(long) || pType == typeof(float) || pType == typeof(double))
					pValue = Convert.ChangeType(double.Parse(pText, NumberStyles.Float, INVARIANT), pType, INVARIANT);
				else if (pType == typeof(Vector3) || pType == typeof(Vector2) || pType == typeof(CPosition3)) {
					string[] parts = pText.Split(',');
					var v = new Vector3(Float(parts[0]), Float(parts[1]), parts.Length > 2 ? Float(parts[2]) : 0);
					pValue = pType == typeof(Vector3) ? v : pType == typeof(Vector2) ? (object) (Vector2) v : (CPosition3) v;
				} else
					return false;
				return true;
			} catch (FormatException) {
				return false;
			} catch (ArgumentException) {
				return false;
			}
		}

		/// <summary>
		/// Prints a public field or property; a dotted path reads on through its value.
		/// </summary>
		private static void Get(string[] pWords) {
			object value = FindComponent(pWords[1], pWords[2]);
			foreach (string member in pWords[3].Split('.')) {
				Type type = value.GetType();
				PropertyInfo property = type.GetProperty(member, BindingFlags.Instance | BindingFlags.Public);
				FieldInfo field = type.GetField(member, BindingFlags.Instance | BindingFlags.Public);
				if (property != null)
					value = property.GetValue(value);
				else if (field != null)
					value = field.GetValue(value);
				else
					throw new ArgumentException("No member " + member + " on " + type.Name);
				if (value == null)
					break;
			}
			Console.WriteLine(pWords[3] + " = " + Show(value));
		}

		private static string Show(object pValue) {
			if (pValue == null)
				return "null";
			if (pValue is float)
				return ((float) pValue).ToString("0.###", INVARIANT);
			var objectValue = pValue as UnityEngine.Object;
			if (!ReferenceEquals(objectValue, null))
				return objectValue == null ? "null (destroyed)" : objectValue.name;
			return Convert.ToString(pValue, INVARIANT);
		}
	}
}
