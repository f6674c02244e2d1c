// Stand-in for the label print server (a Windows service that drives label printers), which
// can't be had here. It speaks the wire protocol as Quavifen.LegacyLPSComm implements it, on
// 127.0.0.1 only: logins, the label list from a folder of label files, the field table of a
// label, the printer list from a small file, and print jobs, which are written to an output
// folder under a running job number instead of being printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

namespace LabelPrintServer
{
	public class LabelPrintServer
	{
		private const uint MAGIC_NUMBER = 0x1AFBECFD;
		private const int REQ_LOGIN = 517, RSP_LOGIN = 33285;
		private const int REQ_LOGOUT = 11, RSP_LOGOUT = 32779;
		private const int REQ_PRINTERS = 520, RSP_PRINTERS = 33288;
		private const int REQ_FORMATS = 519, RSP_FORMATS = 33287;
		private const int REQ_GETTAB = 19, RSP_GETTAB = 32787;
		private const int REQ_JOB = 336, RSP_JOB = 62000;
		private const int REQ_JOB_XMLRSP = 534, RSP_JOB_XMLRSP = 62006;
		private const int RSP_ERRORMSG = 32769;
		// Status of a job that was written out completely; the client raises no event for it.
		private const int STATUS_COMPLETED = 1;

		private readonly TcpListener m_listener;
		private readonly string m_strLabels, m_strPrinters, m_strOutput;
		private int m_iLastJob;

		public LabelPrintServer(int iPort, string strLabels, string strPrinters, string strOutput)
		{
			m_listener = new TcpListener(IPAddress.Loopback, iPort);
			m_strLabels = Path.GetFullPath(strLabels);
			m_strPrinters = strPrinters;
			m_strOutput = strOutput;
		}

		public void Start()
		{
			Directory.CreateDirectory(m_strOutput);
			foreach (string strFile in Directory.GetFiles(m_strOutput, "job*.xml"))
			{
				int iJob;
				if (int.TryParse(Path.GetFileNameWithoutExtension(strFile).Substring(3), out iJob))
					m_iLastJob = Math.Max(m_iLastJob, iJob);
			}
			m_listener.Start();
			new Thread(Accept) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			m_listener.Stop();
		}

		private void Accept()
		{
			try
			{
				while (true)
				{
					TcpClient client = m_listener.AcceptTcpClient();
					new Thread(() => Serve(client)) { IsBackground = true }.Start();
				}
			}
			catch (SocketException) { }    // the listener was stopped
			catch (ObjectDisposedException) { }
			catch (InvalidOperationException) { }    // Mono: the listener stopped while waiting
		}

		private void Serve(TcpClient client)
		{
			bool bLoggedIn = false;
			using (client)
			using (NetworkStream stream = client.GetStream())
			{
				try
				{
					byte[] byHeader;
					while ((byHeader = ReadFully(stream, 16)) != null)
					{
						int iCmd = BitConverter.ToInt32(byHeader, 4);
						byte[] byData = ReadFully(stream, BitConverter.ToInt32(byHeader, 12));
						if (BitConverter.ToUInt32(byHeader, 0) != MAGIC_NUMBER || byData == null)
							break;
						int iRspCmd;
						string strReply;
						try
						{
							strReply = Handle(iCmd, byData, ref bLoggedIn, out iRspCmd);
						}
						catch (Exception e)
						{
							iRspCmd = RSP_ERRORMSG;
							strReply = e.Message;
						}
						byte[] byReply = Encoding.ASCII.GetBytes(strReply);
						byte[] byMsg = new byte[16 + byReply.Length];
						BitConverter.GetBytes(MAGIC_NUMBER).CopyTo(byMsg, 0);
						BitConverter.GetBytes(iRspCmd).CopyTo(byMsg, 4);
						BitConverter.GetBytes(byReply.Length).CopyTo(byMsg, 12);
						byReply.CopyTo(byMsg, 16);
						stream.Write(byMsg, 0, byMsg.Length);
					}
				}
				catch (IOException) { }    // the client went away
			}
		}

		private static byte[] ReadFully(Stream stream, int iLength)
		{
			byte[] byBuf = new byte[iLength];
			for (int iRead = 0, iGot; iRead < iLength; iRead += iGot)
			{
				if ((iGot = stream.Read(byBuf, iRead, iLength - iRead)) == 0)
					return null;
			}
			return byBuf;
		}

		/// <summary>
		/// Answers one request; a failure is thrown and sent back as an error message.
		/// </summary>
		private string Handle(int iCmd, byte[] byData, ref bool bLoggedIn, out int iRspCmd)
		{
			iRspCmd = iCmd | 0x8000;
			if (iCmd == REQ_LOGIN)
			{
				bLoggedIn = true;
				Console.WriteLine("login: " + Encoding.ASCII.GetString(byData).Replace('\0', ' '));
				return "LabelPrintServer stand-in";
			}
			if (iCmd == REQ_LOGOUT)
			{
				bLoggedIn = false;
				return "";
			}
			if (!bLoggedIn)
				throw new InvalidOperationException("Not logged in.");
			switch (iCmd)
			{
				case REQ_PRINTERS:
					StringBuilder sbPrinters = new StringBuilder();
					foreach (KeyValuePair<int, string> printer in ReadPrinters())
						sbPrinters.Append(printer.Key + "=" + printer.Value + "\n");
					return sbPrinters.ToString();
				case REQ_FORMATS:
					return ListLabels(GetText(byData, 0).Trim('\\', '/'));
				case REQ_GETTAB:
					return GetFieldTable(GetText(byData, 0));
				case REQ_JOB:
				case REQ_JOB_XMLRSP:
					iRspCmd = iCmd == REQ_JOB ? RSP_JOB : RSP_JOB_XMLRSP;
					string[] strParts = GetText(byData, 3).Split('\0');
					return WriteJob(BitConverter.ToUInt16(byData, 1), strParts[1], strParts[2]);
			}
			throw new InvalidOperationException("Unknown command " + iCmd + ".");
		}

		private static string GetText(byte[] byData, int iStart)
		{
			return Encoding.ASCII.GetString(byData, iStart, byData.Length - iStart).TrimEnd('\0');
		}

		/// <summary>
		/// The printers file: lines "number=name,alias,port"; lines starting with ';' are comments.
		/// </summary>
		private SortedDictionary<int, string> ReadPrinters()
		{
			SortedDictionary<int, string> printers = new SortedDictionary<int, string>();
			foreach (string strLine in File.ReadAllLines(m_strPrinters))
			{
				int iEquals = strLine.IndexOf('=');
				if (!strLine.StartsWith(";") && iEquals > 0)
					printers[int.Parse(strLine.Substring(0, iEquals))] = strLine.Substring(iEquals + 1).Trim();
			}
			return printers;
		}

		/// <summary>
		/// Label names (without extension), then sub-folders (ending with a backslash).
		/// </summary>
		private string ListLabels(string strSubDir)
		{
			string strFolder = Path.Combine(m_strLabels, strSubDir.Replace('\\', '/'));
			if (!Directory.Exists(strFolder))
				throw new DirectoryNotFoundException("Unknown label folder " + strSubDir + ".");
			StringBuilder sbList = new StringBuilder();
			string[] strFiles = Directory.GetFiles(strFolder);
			string[] strDirs = Directory.GetDirectories(strFolder);
			Array.Sort(strFiles);
			Array.Sort(strDirs);
			foreach (string strFile in strFiles)
				sbList.Append(Path.GetFileNameWithoutExtension(strFile) + "\n");
			foreach (string strDir in strDirs)
				sbList.Append(Path.GetFileName(strDir) + "\\\n");
			return sbList.ToString();
		}

		/// <summary>
		/// Finds a label by its file name, with or without extension, anywhere under the labels
		/// folder: paths arrive as the client's machine builds them (d:\...\LABELS\X.lwl).
		/// </summary>
		private string FindLabel(string strLabelPath)
		{
			string strName = strLabelPath.Substring(strLabelPath.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
			foreach (string strFile in Directory.GetFiles(m_strLabels, "*", SearchOption.AllDirectories))
			{
				if (string.Equals(Path.GetFileName(strFile), strName, StringComparison.OrdinalIgnoreCase) ||
					string.Equals(Path.GetFileNameWithoutExtension(strFile), strName, StringComparison.OrdinalIgnoreCase))
					return strFile;
			}
			throw new FileNotFoundException("Unknown label " + strLabelPath + ".");
		}

		/// <summary>
		/// One line "name TAB len TAB order TAB type TAB default" per label-field of the label.
		/// </summary>
		private string GetFieldTable(string strLabelPath)
		{
			XmlDocument xmlLabel = new XmlDocument();
			xmlLabel.Load(FindLabel(strLabelPath));
			StringBuilder sbTable = new StringBuilder();
			foreach (XmlElement elemField in xmlLabel.DocumentElement.GetElementsByTagName("label-field"))
			{
				sbTable.Append(elemField.GetAttribute("name") + "\t" + elemField.GetAttribute("len") + "\t" +
					elemField.GetAttribute("order") + "\t" + elemField.GetAttribute("type") + "\t" + elemField.InnerText + "\n");
			}
			return sbTable.ToString();
		}

		/// <summary>
		/// Checks the printer and every label of the job, writes the job to the output folder as
		/// jobNNNNN.xml and returns the response element.
		/// </summary>
		private string WriteJob(int iPrinter, string strJobName, string strJob)
		{
			string strPrinter;
			if (!ReadPrinters().TryGetValue(iPrinter, out strPrinter))
				throw new ArgumentException("Unknown printer " + iPrinter + ".");
			XmlDocument xmlJob = new XmlDocument();
			xmlJob.XmlResolver = null;
			xmlJob.Load(XmlReader.Create(new StringReader(strJob), new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }));
			foreach (XmlElement elemLabel in xmlJob.DocumentElement.GetElementsByTagName("label"))
				FindLabel(elemLabel.GetAttribute("_FORMAT"));

			int iJob = Interlocked.Increment(ref m_iLastJob);
			string strFile = Path.Combine(m_strOutput, "job" + iJob.ToString("00000") + ".xml");
			File.WriteAllText(strFile, strJob);
			Console.WriteLine("job " + iJob + " for printer " + iPrinter + " (" + strPrinter + "): " + strFile);

			XmlElement elemRsp = new XmlDocument().CreateElement("job");
			elemRsp.SetAttribute("name", strJobName.Length > 0 ? strJobName : Path.GetFileNameWithoutExtension(strFile));
			elemRsp.SetAttribute("number", iJob.ToString());
			elemRsp.SetAttribute("printer", iPrinter.ToString());
			elemRsp.SetAttribute("status", STATUS_COMPLETED.ToString());
			elemRsp.SetAttribute("statusmsg", "Completed");
			elemRsp.SetAttribute("errormsg", "");
			return elemRsp.OuterXml;
		}
	}
}
