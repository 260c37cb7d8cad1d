using System;
using System.IO;

namespace Host {
	/// <summary>
	/// dotnet run --project host [-- SCRIPT]: runs the commands of SCRIPT, or of standard input.
	/// </summary>
	public static class Program {
		public static int Main(string[] pArgs) {
			TextReader input = pArgs.Length > 0 ? new StreamReader(pArgs[0]) : Console.In;
			var runner = new CCommandRunner();
			string line;
			while ((line = input.ReadLine()) != null)
				runner.Run(line);
			return 0;
		}
	}
}
