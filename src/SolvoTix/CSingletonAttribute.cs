using System;

namespace SolvoTix {
	/// <summary>
	/// Marks a singleton that outlives a scene change (true) or belongs to its scene (false).
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class CSingletonAttribute : Attribute {
		public bool persistent { get; private set; }

		public CSingletonAttribute(bool pValue) {
			persistent = pValue;
		}
	}
}
