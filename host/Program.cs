using System;
using System.IO;

namespace Host {
	/// <summary>
	/// dotnet run --project host [-- SCRIPT]: runs the commands of SCRIPT, or of standard input.
	/// </summary>
	public static class Program {
		/// <summary>
		/// Where web requests go unless UNITY_URL_MAP says otherwise: the promo server stand-in.
		/// </summary>
		private const string DEFAULT_URL_MAP = "https://*/=http://127.0.0.1:8000/";

		public static int Main(string[] pArgs) {
			if (Environment.GetEnvironmentVariable("UNITY_URL_MAP") == null)
				Environment.SetEnvironmentVariable("UNITY_URL_MAP", DEFAULT_URL_MAP);
			TextReader input = pArgs.Length > 0 ? new StreamReader(pArgs[0]) : Console.In;
			var runner = new CCommandRunner();
			string line;
			while ((line = input.ReadLine()) != null)
				runner.Run(line);
			return 0;
		}
	}
}
