using System;

namespace Quavifen.Interfaces
{
	/// <summary>
	/// Raised with the text of an error message that the label print server sent.
	/// </summary>
	public delegate void LPSErrorMsg(string strErrMsg, object objSender);

	/// <summary>
	/// Label print server communication that LoftClient loads by reflection (implemented by
	/// Quavifen.LegacyLPSComm.LLMClientXComm).
	/// </summary>
	public interface ILLMClientXCommMethods
	{
		event LPSErrorMsg LPSError;
		bool ClientLogin(string strAddr, int iPort, string strMachine, string strUser, string strVersion);
		void ClientLogout();
		bool GetPrinterList(out string[,] strPrinters);
		bool GetLabelList(string strSubDir, out string[] strLabelList);
		bool GetLabelInfo(string strLabelName, out string[,] strLblInfo);
		bool SendJobToLPS(string strJob, int iJobType, int iPrinter, string strAlias, string strJobName, out byte[] byInfo);
		bool SendJobToLPSXML(string strJob, int iJobType, int iPrinter, string strAlias, string strJobName, out byte[] byInfo);
		bool IsLoggedIn();
		string GetLastLPSError();
	}
}
