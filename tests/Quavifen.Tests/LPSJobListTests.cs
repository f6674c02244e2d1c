/*
 * Builds jobs from Template, a field table whose rows are given out of print order. The queue is
 * filled by calling Add and then GetCurrentJobFile to reach the new job. GenerateXMLForPrint
 * writes every queued job as a /labels/label element whose variable children follow the order
 * column.
 */
using System.Xml;
using Quavifen.Exceptions;
using Quavifen.Interfaces;
using Quavifen.LPSJob;
using Xunit;

namespace Quavifen.Tests
{
	// The job queue as LoftClient drives it: Add, GetCurrentJobFile, SetLabelData, data by field, XML.
	public class LPSJobListTests
	{
		// [field, column]: name, len, order, type, data; rows given out of order.
		static string[,] Template(string firstOrder)
		{
			// With firstOrder "1" the orders are 2, 1 and 3, a full set from 1 to 3. With "0" no
			// field has order 1.
			return new string[,] {
				{ "lot", "10", "2", "TEXT", null },
				{ "Description", "40", firstOrder, "TEXT", null },
				{ "ndc", "12", "3", "BARCODE", "0000" } };
		}

		[Fact]
		public void TwoQueuedJobsAreWrittenWithFieldsInOrder()
		{
			ILPSJobListMethods list = new LPSJobList();
			list.LabelDtd = "label.dtd";
			foreach (string lot in new[] { "L1", "L2" })
			{
				list.Add();
				ILPSJob job = list.GetCurrentJobFile();
				job.SetLabelData(Template("1"));
				job.Format = @"d:\LABELS\Box.lwl";
				job.PrinterNumber = 3;
				// "LOT" finds the field named "lot", so the name lookup ignores case.
				job.SetUserDataToLabelData(job.FindFieldIndexByName("LOT"), lot);
			}
			Assert.Equal(2, list.GetJobCount());
			// SetLabelData sorts fields by order, so index 0 is Description (order 1) and index 2
			// is ndc, with length 12.
			Assert.Equal("Description", list.GetJobFileByIndex(0).GetFieldName(0));
			Assert.Equal(12, list.GetJobFileByIndex(0).GetFieldMaxLength(2));

			string xml;
			Assert.True(list.GenerateXMLForPrint(out xml));
			XmlDocument doc = new XmlDocument();
			// With no resolver, label.dtd is not fetched, yet SystemId is still read from the
			// DOCTYPE.
			doc.XmlResolver = null;
			doc.LoadXml(xml);
			Assert.Equal("label.dtd", doc.DocumentType.SystemId);
			XmlNodeList labels = doc.SelectNodes("/labels/label");
			Assert.Equal(2, labels.Count);
			Assert.Equal(@"d:\LABELS\Box.lwl", labels[0].Attributes["_FORMAT"].Value);
			Assert.Equal("3", labels[1].Attributes["_PRINTERNUMBER"].Value);
			// When not set, quantity defaults to "1" and no _PAGES attribute is written.
			Assert.Equal("1", labels[1].Attributes["_QUANTITY"].Value);
			Assert.Null(labels[1].Attributes["_PAGES"]);
			XmlNodeList vars = labels[1].SelectNodes("variable");
			Assert.Equal(new[] { "Description", "lot", "ndc" }, new[] { vars[0].Attributes["name"].Value, vars[1].Attributes["name"].Value, vars[2].Attributes["name"].Value });
			Assert.Equal("L2", vars[1].InnerText);
			// ndc keeps its template data, because only lot was set.
			Assert.Equal("0000", vars[2].InnerText);

			list.RemoveRange(0, list.GetJobCount());
			Assert.Equal(0, list.GetJobCount());
		}

		[Fact]
		public void AnOrderOutside1ToNIsAPrintJobException()
		{
			ILPSJob job = new JobFile();
			Assert.Throws<PrintJobException>(() => job.SetLabelData(Template("0")));
		}

		[Fact]
		public void ClearUserDataEmptiesEveryField()
		{
			ILPSJob job = new JobFile();
			job.SetLabelData(Template("1"));
			job.ClearUserData();
			string[,] copy;
			Assert.Equal(3, job.CopyLabelData(out copy));
			// Row 2 (ndc) had "0000", and after clearing it is empty. CopyLabelData returns the
			// field count, 3.
			Assert.Equal("", copy[2, JobFile.DATA_STORE]);
		}
	}
}
