using System;
using System.Text;
using System.Xml;
using Quavifen.Exceptions;

namespace Quavifen.LLMConversion
{
	/// <summary>
	/// Turns the text that the label print server sends into the tables the print client uses.
	/// Every reply is ASCII text; trailing NULs and CR characters are ignored. Bad input throws
	/// LLMParseException.
	/// </summary>
	public class LLMParse
	{
		/// <summary>
		/// Printer list: one line "number=name,alias,port" per printer, stored in the caller's
		/// rows as NUMBER, NAME, ALIAS, PORT; rows past the list stay null.
		/// </summary>
		public void ParsePrinterIni(string strPrtIni, ref string[,] strPrinters)
		{
			string[] strLines = GetLines(strPrtIni);
			if (strLines.Length > strPrinters.GetLength(0))
			{
				throw new LLMParseException("The printer list has more than " + strPrinters.GetLength(0) + " printers.");
			}
			for (int i = 0; i < strLines.Length; i++)
			{
				int iEquals = strLines[i].IndexOf('=');
				string[] strParts = strLines[i].Substring(iEquals + 1).Split(new char[] { ',' }, 3);
				if (iEquals < 0 || strParts[0].Length == 0)
				{
					throw new LLMParseException("Bad printer line: " + strLines[i]);
				}
				strPrinters[i, 0] = GetNumber(strLines[i].Substring(0, iEquals), strLines[i]).ToString();
				for (int j = 0; j < strParts.Length; j++)
				{
					strPrinters[i, j + 1] = strParts[j];
				}
			}
		}

		/// <summary>
		/// Field table of a label: one line "name TAB len TAB order TAB type TAB default" per
		/// field, stored one row per field. The orders must run 1..N without a gap; an empty
		/// length is stored as null.
		/// </summary>
		public void ParseTabInfo(string strTabInfo, out string[,] strFieldTable)
		{
			string[] strLines = GetLines(strTabInfo);
			strFieldTable = new string[strLines.Length, 5];
			bool[] bOrderSeen = new bool[strLines.Length];
			for (int i = 0; i < strLines.Length; i++)
			{
				string[] strParts = strLines[i].Split('\t');
				if (strParts.Length != 5 || strParts[0].Length == 0)
				{
					throw new LLMParseException("Bad label field line: " + strLines[i]);
				}
				int iOrder = GetNumber(strParts[2], strLines[i]);
				if (iOrder < 1 || iOrder > strLines.Length || bOrderSeen[iOrder - 1])
				{
					throw new LLMParseException("Field order out of range or repeated: " + strLines[i]);
				}
				bOrderSeen[iOrder - 1] = true;
				if (strParts[1].Length == 0)
				{
					strParts[1] = null;
				}
				else
				{
					GetNumber(strParts[1], strLines[i]);
				}
				for (int j = 0; j < 5; j++)
				{
					strFieldTable[i, j] = strParts[j];
				}
			}
		}

		/// <summary>
		/// Label list: one label or sub-folder name per line (sub-folders end with a backslash).
		/// </summary>
		public void ParseLabelList(string strLabels, out string[] strLabelList)
		{
			strLabelList = GetLines(strLabels);
		}

		/// <summary>
		/// Print job response: the XML document of ParsePrintJobResponseXML.
		/// </summary>
		public void ParsePrintJobResponse(byte[] byResponse, ref int iStatus, ref string strStatusMsg,
			ref string strErrMsg, ref int iPrinterNum, ref uint uiJobNum)
		{
			string strXml = null;
			ParsePrintJobResponseXML(byResponse, ref iStatus, ref strStatusMsg, ref strErrMsg, ref iPrinterNum, ref uiJobNum, ref strXml);
		}

		/// <summary>
		/// Print job response: one element
		/// &lt;job name=".." number="n" printer="n" status="n" statusmsg=".." errormsg=".." /&gt;,
		/// handed back whole in strXml.
		/// </summary>
		public void ParsePrintJobResponseXML(byte[] byResponse, ref int iStatus, ref string strStatusMsg,
			ref string strErrMsg, ref int iPrinterNum, ref uint uiJobNum, ref string strXml)
		{
			string strText = Encoding.ASCII.GetString(byResponse).TrimEnd('\0');
			XmlDocument xmlResponse = new XmlDocument();
			try
			{
				xmlResponse.LoadXml(strText);
			}
			catch (XmlException e)
			{
				throw new LLMParseException("The print job response is not XML: " + e.Message, e);
			}
			XmlElement elemJob = xmlResponse.DocumentElement;
			uiJobNum = (uint)GetNumber(elemJob.GetAttribute("number"), strText);
			iPrinterNum = GetNumber(elemJob.GetAttribute("printer"), strText);
			iStatus = GetNumber(elemJob.GetAttribute("status"), strText);
			strStatusMsg = elemJob.GetAttribute("statusmsg");
			strErrMsg = elemJob.GetAttribute("errormsg");
			strXml = strText;
		}

		/// <summary>
		/// The non-empty lines of a reply.
		/// </summary>
		private string[] GetLines(string strText)
		{
			return strText.Replace("\0", "").Replace("\r", "").Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
		}

		/// <summary>
		/// A plain decimal number without sign, spaces or leading zeros.
		/// </summary>
		private int GetNumber(string strNumber, string strLine)
		{
			int iNumber;
			if (!int.TryParse(strNumber, System.Globalization.NumberStyles.None, null, out iNumber) || iNumber.ToString() != strNumber)
			{
				throw new LLMParseException("Bad number \"" + strNumber + "\" in: " + strLine);
			}
			return iNumber;
		}
	}
}
