namespace SolvoTix {
	/// <summary>
	/// Whether CAssert.AutoCheck checks every field or only those whose tooltip starts "Povinne"
	/// (mandatory).
	/// </summary>
	public enum EPublicFieldsSettings {
		Mandatory,
		All
	}
}
