using System;

namespace Quavifen.Interfaces
{
	/// <summary>
	/// One label job: print settings plus its field table (implemented by Quavifen.LPSJob.JobFile).
	/// </summary>
	public interface ILPSJob
	{
		int FieldCount { get; }
		string[,] LabelData { get; }
		string Format { get; set; }
		string JobName { get; set; }
		string PrinterName { get; set; }
		int PrinterNumber { get; set; }
		int Quantity { get; set; }
		int Duplicates { get; set; }
		int Pages { get; set; }
		string Tray { get; set; }
		int CopyLabelData(out string[,] strLblData);
		void SetLabelData(string[,] strLblTemplate);
		void SetUserDataToLabelData(int iField, string strUserData);
		void ClearUserData();
		string GetFieldName(int iFieldNum);
		int GetFieldMaxLength(int iFieldNum);
		int FindFieldIndexByName(string strFieldName);
	}

	/// <summary>
	/// The queue of label jobs that LoftClient loads by reflection (implemented by
	/// Quavifen.LPSJob.LPSJobList).
	/// </summary>
	public interface ILPSJobListMethods
	{
		ILPSJob GetJobFileByIndex(int iIndex);
		ILPSJob GetCurrentJobFile();
		string LabelDtd { get; set; }
		int GetJobCount();
		void RemoveRange(int index, int count);
		int Add();
		bool GenerateXMLForPrint(out string strXmlOut);
	}
}
