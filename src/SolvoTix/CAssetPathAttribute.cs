using System;

namespace SolvoTix {
	/// <summary>
	/// Path of a scriptable singleton's asset under Resources.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class CAssetPathAttribute : Attribute {
		public string path { get; private set; }

		public CAssetPathAttribute(string pPath) {
			path = pPath;
		}
	}
}
