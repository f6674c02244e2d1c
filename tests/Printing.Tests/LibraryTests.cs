/*
 * Checks that LLMParse throws LLMParseException on malformed printer lists, table info and job
 * replies. It also checks that ReflectionHelper.LoadAssemblyByName reports a failed load by
 * returning false, clearing the instance and naming the assembly in its message.
 */
using System;
using System.Text;
using Quavifen.Exceptions;
using Quavifen.LLMConversion;
using Quavifen.Reflection;
using Xunit;

namespace Printing.Tests
{
	public class LibraryTests
	{
		[Fact]
		public void LLMParseRejectsBadReplies()
		{
			LLMParse parse = new LLMParse();
			// The printer buffer is passed by ref with 499 rows of 4 columns.
			string[,] strPrinters = new string[499, 4];
			string[,] strTable;
			uint uiJob = 0;
			int iStatus = 0, iPrinter = 0;
			string strStatus = null, strError = null;
			// Each of these lines is rejected: a key with a leading zero, an empty value, and a
			// line with no key.
			Assert.Throws<LLMParseException>(() => parse.ParsePrinterIni("07=Zebra,Z,LPT1\n", ref strPrinters));
			Assert.Throws<LLMParseException>(() => parse.ParsePrinterIni("1=\n", ref strPrinters));
			Assert.Throws<LLMParseException>(() => parse.ParsePrinterIni("Zebra,Z,LPT1\n", ref strPrinters));
			// These are rejected in turn: two fields sharing order 1, order 2 with only one field,
			// a length with a leading space, and a row of three columns instead of five.
			Assert.Throws<LLMParseException>(() => parse.ParseTabInfo("a\t5\t1\tString\t\nb\t5\t1\tString\t\n", out strTable));
			Assert.Throws<LLMParseException>(() => parse.ParseTabInfo("a\t5\t2\tString\t\n", out strTable));
			Assert.Throws<LLMParseException>(() => parse.ParseTabInfo("a\t 5\t1\tString\t\n", out strTable));
			Assert.Throws<LLMParseException>(() => parse.ParseTabInfo("a\t5\t1\n", out strTable));
			// Plain text is rejected, and so is a job element that parses as XML.
			Assert.Throws<LLMParseException>(() => parse.ParsePrintJobResponse(Encoding.ASCII.GetBytes("job 5 done"),
				ref iStatus, ref strStatus, ref strError, ref iPrinter, ref uiJob));
			Assert.Throws<LLMParseException>(() => parse.ParsePrintJobResponse(Encoding.ASCII.GetBytes("<job name=\"j\" printer=\"1\" status=\"1\"/>"),
				ref iStatus, ref strStatus, ref strError, ref iPrinter, ref uiJob));
		}

		[Fact]
		public void FailedAssemblyLoadReturnsFalseWithoutInstance()
		{
			// The instance starts non-null so that Assert.Null proves the helper cleared it.
			object objInstance = new object();
			string strMessage = null;
			Assert.False(ReflectionHelper.LoadAssemblyByName(typeof(LibraryTests).Assembly, "Quavifen.LLMLegacy", "ILPSJobListMethods", ref objInstance, ref strMessage));
			Assert.Null(objInstance);
			Assert.Contains("Quavifen.LLMLegacy", strMessage);

			objInstance = new object();
			// A second name pair that also fails to load has to clear the reset instance in the
			// same way.
			Assert.False(ReflectionHelper.LoadAssemblyByName(typeof(LibraryTests).Assembly, "Quavifen.LPSJob", "ISyncClientCommMethods", ref objInstance, ref strMessage));
			Assert.Null(objInstance);
		}
	}
}
