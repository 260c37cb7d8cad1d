// Stand-in for the Anti-Cheat Toolkit's ObscuredString: holds the string as it is.
namespace CodeStage.AntiCheat.ObscuredTypes {
	public sealed class ObscuredString {
		private readonly string value;

		private ObscuredString(string value) { this.value = value; }

		public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString(value); }
		public static implicit operator string(ObscuredString value) { return value == null ? null : value.value; }

		public override string ToString() { return value; }
	}
}
