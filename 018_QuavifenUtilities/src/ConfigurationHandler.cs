using System;
using System.IO;
using System.Xml;

namespace Quavifen.Utilities
{
	/// <summary>
	/// Reads which assemblies hold the print client's parts, from a file such as:
	/// <code><![CDATA[
	/// <LLMControlConfiguration>
	///   <LPSJobsAssembly>Quavifen.LPSJob</LPSJobsAssembly>
	///   <LPSCommAssembly>Quavifen.LegacyLPSComm</LPSCommAssembly>
	///   <LPSSocketAssembly>Quavifen.LLMSocket</LPSSocketAssembly>
	/// </LLMControlConfiguration>
	/// ]]></code>
	/// A relative file name is looked up in the program's base folder, then in its private bin
	/// folders (in ASP.NET the site root, then bin). A missing file or entry gives null.
	/// </summary>
	public class ConfigurationHandler
	{
		private XmlDocument m_xmlConfig = null;

		public ConfigurationHandler(string strConfigFileName)
		{
			AppDomainSetup setup = AppDomain.CurrentDomain.SetupInformation;
			string strFolders = setup.ApplicationBase + ";" + setup.PrivateBinPath;
			foreach (string strFolder in strFolders.Split(';'))
			{
				string strPath = Path.Combine(Path.Combine(setup.ApplicationBase, strFolder), strConfigFileName);
				if (File.Exists(strPath))
				{
					m_xmlConfig = new XmlDocument();
					m_xmlConfig.Load(strPath);
					break;
				}
			}
		}

		public string LPSJobsAssembly
		{
			get { return GetEntry("LPSJobsAssembly"); }
		}

		public string LPSCommAssembly
		{
			get { return GetEntry("LPSCommAssembly"); }
		}

		public string LPSSocketAssembly
		{
			get { return GetEntry("LPSSocketAssembly"); }
		}

		private string GetEntry(string strName)
		{
			XmlNode node = m_xmlConfig == null ? null : m_xmlConfig.DocumentElement[strName];
			return node == null ? null : node.InnerText.Trim();
		}
	}
}
