/*
 * Drives the label print client LlmClientHandler against a local LabelPrintServer that
 * PrintServerFixture starts once per test class. The server reads label files and printers.ini
 * from the test output folder and writes each job as a jobNNNNN.xml file into a temporary folder.
 * Each test logs in, does one job the pages do (listing labels or printers, opening a label,
 * printing) and logs out. Errors the server reports come back through the LPSEventHandler into
 * m_events; xUnit builds a new test instance for each test, so that list starts empty every time
 * while the server stays shared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using LPSHandler;
using Xunit;

namespace Printing.Tests
{
	/// <summary>
	/// The label print server stand-in on 127.0.0.1:27230 for the tests of one class; jobs go to
	/// a temporary folder.
	/// </summary>
	public class PrintServerFixture : IDisposable
	{
		/// <summary>
		/// Fixed port; the not-running test relies on Port + 1 having no listener.
		/// </summary>
		public const int Port = 27230;
		/// <summary>
		/// A fresh folder per fixture, so job files from other runs are never read; Dispose deletes
		/// it.
		/// </summary>
		public readonly string Output = Path.Combine(Path.GetTempPath(), "Printing.Tests-" + Guid.NewGuid().ToString("N"));
		private readonly LabelPrintServer.LabelPrintServer m_server;

		public PrintServerFixture()
		{
			string strBase = AppDomain.CurrentDomain.BaseDirectory;
			// The label names, field lengths and printer numbers asserted below come from these
			// files next to the test binaries.
			m_server = new LabelPrintServer.LabelPrintServer(Port, Path.Combine(strBase, "labels"), Path.Combine(strBase, "printers.ini"), Output);
			m_server.Start();
		}

		public void Dispose()
		{
			// The server is stopped before its output folder is deleted.
			m_server.Stop();
			Directory.Delete(Output, true);
		}
	}

	/// <summary>
	/// Each job of the label printing path, through LlmClientHandler as the pages call it.
	/// </summary>
	public class PrintingTests : IClassFixture<PrintServerFixture>
	{
		/// <summary>
		/// The path the client sends for a label; the job file records it unchanged in _FORMAT.
		/// </summary>
		private const string LabelsPath = @"d:\Quavifen Labeling\LABELS\";
		private readonly PrintServerFixture m_fixture;
		private readonly List<LPSEventArgs> m_events = new List<LPSEventArgs>();

		public PrintingTests(PrintServerFixture fixture)
		{
			m_fixture = fixture;
		}

		private void OnLPSEvent(object sender, LPSEventArgs e)
		{
			m_events.Add(e);
		}

		private LlmClientHandler LoggedInHandler()
		{
			// The handler given here already receives events during login, which the not-running
			// test depends on.
			LlmClientHandler lc = new LlmClientHandler(new LPSClient.LPSEventHandler(OnLPSEvent));
			Assert.True(lc.LoginToLPS("127.0.0.1", PrintServerFixture.Port));
			return lc;
		}

		[Fact]
		public void LogsInAndOut()
		{
			LlmClientHandler lc = LoggedInHandler();
			Assert.True(lc.LoggedIn);
			Assert.Equal("127.0.0.1", lc.CurrentServer);
			lc.LogoutOfLPS();
			Assert.False(lc.LoggedIn);
			// A clean login and logout raise no events.
			Assert.Empty(m_events);
		}

		[Fact]
		public void ListsLabelsOfRootAndSubFolder()
		{
			LlmClientHandler lc = LoggedInHandler();
			// Sub-folders are listed after the labels with a trailing backslash; the folder name
			// without it lists that folder's content.
			Assert.Equal(new[] { "Carton", "Vial", @"Pharma\" }, lc.GetLabelList(""));
			Assert.Equal(new[] { "Shipper" }, lc.GetLabelList("Pharma"));
			lc.LogoutOfLPS();
		}

		[Fact]
		public void ListsPrintersAndGetsOneByNumber()
		{
			LlmClientHandler lc = LoggedInHandler();
			ArrayList printers;
			Assert.True(lc.GetPrinterList(out printers));
			// Printer numbers have gaps (no 3 or 4), so printers are looked up by number, not by
			// list position.
			Assert.Equal(new[] { 1, 2, 5 }, printers.Cast<PrinterInfo>().Select(p => p.Number));
			string strName = "", strAlias = "", strPort = "";
			// The ref strings must be initialised first; they come back filled in the order name,
			// alias, port.
			Assert.True(lc.GetPrinterByNumber(5, ref strName, ref strAlias, ref strPort));
			Assert.Equal(new[] { "Intermec PM4i Lab", "INTERMEC", "USB001" }, new[] { strName, strAlias, strPort });
			lc.LogoutOfLPS();
		}

		[Fact]
		public void OpensLabelAndReadsFieldNamesAndLengths()
		{
			LlmClientHandler lc = LoggedInHandler();
			Assert.True(lc.SetLabel(LabelsPath + "Vial.lwl"));
			Assert.Equal(new[] { "Description", "ndc", "lot", "xMonth", "xYear" }, lc.GetFieldNames());
			Assert.Equal(30, lc.GetFieldMaxLen("Description"));
			Assert.Equal(13, lc.GetFieldMaxLen("ndc"));
			// An unknown field gives length 0 instead of an error.
			Assert.Equal(0, lc.GetFieldMaxLen("NoSuchField"));
			lc.LogoutOfLPS();
		}

		/// <summary>
		/// As PrintLabel.aspx does: open the label, fill the fields it knows, print.
		/// </summary>
		private int PrintShipperLabel(LlmClientHandler lc, int iPrinter)
		{
			Assert.True(lc.SetLabel(LabelsPath + "Shipper.lwl"));
			// The 1s set here are overwritten just before printing, as the page does, so the job
			// must carry the later printer and quantity.
			lc.PrinterNumber = 1;
			lc.Quantity = 1;
			lc.Pages = 1;
			lc.LabelDtd = @"d:\Quavifen Labeling\Batch\label.dtd";
			foreach (string strField in lc.GetFieldNames())
				lc.SetFieldData(strField, strField == "lot" ? "L-2231" : strField + " data");
			lc.PrinterNumber = iPrinter;
			lc.Quantity = 3;
			// Returns the job number, or 0 when printing fails (see the unknown-printer test).
			return lc.PrintJob();
		}

		[Fact]
		public void PrintsJobWithFieldData()
		{
			LlmClientHandler lc = LoggedInHandler();
			int iJob = PrintShipperLabel(lc, 2);
			Assert.True(iJob > 0);
			Assert.Empty(m_events);

			XmlDocument xmlJob = new XmlDocument { XmlResolver = null };
			// The job number is padded to five digits, so job 7 is read from job00007.xml. The
			// reader ignores DTDs and has no resolver, so the LabelDtd path is never opened.
			xmlJob.Load(XmlReader.Create(Path.Combine(m_fixture.Output, "job" + iJob.ToString("00000") + ".xml"),
				new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }));
			// The root's first child is the label element, which holds the job attributes and its
			// variable children.
			XmlElement elemLabel = (XmlElement)xmlJob.DocumentElement.FirstChild;
			Assert.Equal(LabelsPath + "Shipper.lwl", elemLabel.GetAttribute("_FORMAT"));
			Assert.Equal("2", elemLabel.GetAttribute("_PRINTERNUMBER"));
			// Printer 2 and quantity 3 are the values set last, not the earlier 1s.
			Assert.Equal("3", elemLabel.GetAttribute("_QUANTITY"));
			Assert.Equal("L-2231", elemLabel.SelectSingleNode("variable[@name='lot']").InnerText);
			Assert.Equal("xYear data", elemLabel.SelectSingleNode("variable[@name='xYear']").InnerText);
			lc.LogoutOfLPS();
		}

		[Fact]
		public void PrintsWithXmlResponseAndReadsJobName()
		{
			LlmClientHandler lc = LoggedInHandler();
			// In the XML-response mode the server's job name can then be asked for by number.
			lc.StandardPrintJob = false;
			lc.XMLResponsePrintJob = true;
			int iJob = PrintShipperLabel(lc, 1);
			Assert.True(iJob > 0);
			Assert.Equal("job" + iJob.ToString("00000"), lc.GetJobName(iJob));
			lc.LogoutOfLPS();
		}

		[Fact]
		public void UnknownLabelAndPrinterReachTheEventHandler()
		{
			LlmClientHandler lc = LoggedInHandler();
			// OnLPSEvent is now given both to the constructor and here, yet the expected list
			// holds each error only once.
			lc.RegisterLPSEventHandler(new LPSClient.LPSEventHandler(OnLPSEvent));
			Assert.False(lc.SetLabel(LabelsPath + "NoSuchLabel.lwl"));
			// Printer 9 is not among the configured printers, so PrintJob returns 0 and raises the
			// second error.
			Assert.Equal(0, PrintShipperLabel(lc, 9));
			Assert.Equal(new[] { "Error:Unknown label " + LabelsPath + "NoSuchLabel.lwl.", "Error:Unknown printer 9." },
				m_events.ConvertAll(e => e.Type + ":" + e.StrMessage));
			lc.LogoutOfLPS();
		}

		[Fact]
		public void ServerNotRunningReachesTheEventHandler()
		{
			LlmClientHandler lc = new LlmClientHandler(new LPSClient.LPSEventHandler(OnLPSEvent));
			// Nothing listens on Port + 1, so login fails with exactly one Error event, and later
			// calls return null instead of throwing.
			Assert.False(lc.LoginToLPS("127.0.0.1", PrintServerFixture.Port + 1));
			Assert.False(lc.LoggedIn);
			Assert.Null(lc.GetLabelList(""));
			Assert.Equal(MessageType.Error, Assert.Single(m_events).Type);
		}
	}
}
