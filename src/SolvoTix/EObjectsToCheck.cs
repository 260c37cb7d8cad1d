using System;

namespace SolvoTix {
	/// <summary>
	/// Which fields CAssert.AutoCheck looks at.
	/// </summary>
	[Flags]
	public enum EObjectsToCheck {
		None = 0,
		PublicFields = 1 << 0,
		SerializedFields = 1 << 1,
		All = PublicFields | SerializedFields
	}
}
