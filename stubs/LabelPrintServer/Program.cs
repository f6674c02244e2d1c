// Starts the label print server stand-in (see LabelPrintServer.cs).
//   mono LabelPrintServer.exe [--port N] [--labels DIR] [--printers FILE] [--output DIR]
// or the environment variables LPS_PORT, LPS_LABELS, LPS_PRINTERS, LPS_OUTPUT. Defaults:
// port 2723, and labels, printers.ini and jobs in the program's folder.
using System;
using System.IO;
using System.Threading;

namespace LabelPrintServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			string strBase = AppDomain.CurrentDomain.BaseDirectory;
			int iPort = int.Parse(GetSetting(args, "port", "2723"));
			string strLabels = GetSetting(args, "labels", Path.Combine(strBase, "labels"));
			string strPrinters = GetSetting(args, "printers", Path.Combine(strBase, "printers.ini"));
			string strOutput = GetSetting(args, "output", Path.Combine(strBase, "jobs"));
			new LabelPrintServer(iPort, strLabels, strPrinters, strOutput).Start();
			Console.WriteLine("Label print server stand-in on 127.0.0.1:" + iPort + ", labels " + strLabels +
				", printers " + strPrinters + ", jobs written to " + strOutput);
			Thread.Sleep(Timeout.Infinite);
		}

		private static string GetSetting(string[] args, string strName, string strDefault)
		{
			int i = Array.IndexOf(args, "--" + strName);
			if (i >= 0 && i + 1 < args.Length)
				return args[i + 1];
			return Environment.GetEnvironmentVariable("LPS_" + strName.ToUpper()) ?? strDefault;
		}
	}
}
