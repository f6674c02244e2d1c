using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Reflection;
using System.Drawing;
using Quavifen.Interfaces;
using Quavifen.Exceptions;
using Quavifen.LLMConversion;
using Quavifen.Reflection;
using Quavifen.Utilities;

namespace Quavifen.LLMControl
{
	/// <summary>
	/// This delegate is used to define the Error Message event handler.
	/// </summary>
	public delegate void ControlErrorMsg(string strErrMsg, object objSender);
	
	/// <summary>
	/// This delegate is used to define the Informational Message event handler.
	/// </summary>
	public delegate void ControlInfoMsg(string strInfoMsg, object objSender);
	
	/// <summary>
	/// This delegate is used to define the Warning Message event handler.
	/// </summary>
	public delegate void ControlWarningMsg(string strWarnMsg, object objSender);

	/// <summary>
	/// Encapsulates all the information associated with the response to a print job including the status code
	/// and error and status text if any, along with the print job number.
	/// </summary>
	public class PrintJobResponse
	{
		private int nStatusCode		= 0;
		private string strStatusMsg = null;
		private string strErrMsg	= null;
		private int nPrtNum			= 0;
		private int nPrtJob			= 0;
		private string strXmlData   = null;
		private object oReserved    = null;

		/// <summary>
		/// Returns the print job status code.
		/// </summary>
		public int StatusCode
		{
			get { return nStatusCode; }
		}

		/// <summary>
		/// Returns the print job status text, if any.
		/// </summary>
		public string StatusMessage
		{
			get { return strStatusMsg; }
		}

		/// <summary>
		/// Returns the print job responding error message, if any.
		/// </summary>
		public string ErrorMessage
		{
			get { return strErrMsg; }
		}

		/// <summary>
		/// Returns the number of the printer (registered in LPS) chosen for this print job.
		/// </summary>
		public int PrinterNumber
		{
			get { return nPrtNum; }
		}

		/// <summary>
		/// Returns the print job number assigned to the print job.
		/// </summary>
		public int JobNumber
		{
			get { return nPrtJob; }
		}
		
		public string XmlData
		{
			get { return strXmlData; }
		}
		
		public object Reserved
		{
			get { return oReserved; }
		}

		/// <summary>
		/// iRet is the job number returned by the server response, not a status code.
		/// </summary>
		public PrintJobResponse(int iRet, int iPrtNum, int iStatusCode, 
			string strErrorMessage, string strStatusMessage, string strXMLfile)
		{
			nPrtJob		= iRet;
			nPrtNum		= iPrtNum;
			nStatusCode	= iStatusCode;
			strErrMsg	= strErrorMessage;
			strStatusMsg= strStatusMessage;
			strXmlData	= strXMLfile;
		}
	}
	
	/// <summary>
	/// <para>
	/// Loft Client for the labeling SDK for .NET.  
	/// You can set variables associated with a label and print the label via the public method 
	///<see cref="PrintJob"/> provided with the <see langword="Loft Client"/>.
	/// </para>
	/// <para>
	/// This component is based on the <code>Component</code> object and works with the 
	/// Visual Studio .NET visual designer.
	/// </para>
	/// </summary>
	[ToolboxBitmap(typeof(Quavifen.LLMControl.LoftClient), "LLMControl.bmp")]
	public class LoftClient : System.ComponentModel.Component
	{
		/// <summary>
		/// <para>
		/// Please only use the exception classes defined for LLM .Net,  for error handling.
		/// </para>
		/// <para>
		/// OnErrorMessage:
		/// Occurs when an error message is generated during normal operation or exection time.
		/// </para>
		/// <para>
		/// OnWarningMessage:
		///	Occurs when a warning message is generated during normal operation or execution time.
		/// </para>
		/// <para>
		/// OnInfoMessage:
		/// Occurs when an informational message is generated during normal operation or execution time.
		/// </para>
		/// <para>
		/// Example usage:		
		/// 	<code>
		///		LoftClient objLoftClient = new LoftClient();
		///			.
		///			.
		///			.
		///		try
		///		{
		///			objLoftClient.Login("servername", 2420);
		///		}
		///		catch(Quavifen.Exceptions.LLMLPSCommException ex)
		///		{
		///			int nStatus = ex.StatusCode;
		///			string strErrMsg = ex.ErrorMessage;
		///			string strStatusMsg = ex.StatusMessage;
		///			Console.WriteLine(nStatus);
		///			Console.WriteLine(strErrMsg);
		///			Console.WriteLine(strStatusMsg);					
		///		}
		/// 	</code>
		/// </para>
		/// </summary>
		public event ControlErrorMsg ErrorMessage
		{
			// Synchronized locks on this instance, so adding or removing a handler is serialized
			// with other synchronized members.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { m_errMsg += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { m_errMsg -= value; }
		}
		public event ControlWarningMsg WarningMessage
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { m_warnMsg += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { m_warnMsg -= value; }
		}
		public event ControlInfoMsg InfoMessage
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { m_infoMsg += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { m_infoMsg -= value; }
		}
		
		[BrowsableAttribute(false)]
		public int FieldCount
		{
			get
			{
				// In design mode constants are returned so the designer never loads the server
				// assemblies.
				if(!DesignMode)
				{
					isInitialized();
					return m_listJobs.GetCurrentJobFile().FieldCount;
				}
				else
					return 0;
			}
		}
		
		[BrowsableAttribute(false)]
		public string CurrentLabel
		{
			get
			{
				if(!DesignMode)
				{
					isInitialized();
					return m_listJobs.GetCurrentJobFile().Format;
				}
				else
					return null;
			}
		}

		[BrowsableAttribute(false)]
		public string CurrentServer
		{
			get
			{
				if(!DesignMode)
				{
					isInitialized();
					return m_strCurrentAddress;
				}
				else
					return null;
			}
		}

		/// <summary>
		/// <para>
		/// Checks if the client is logged into the server.
		/// </para>
		/// <para>
		/// <see langword="true"/> is returned if the client is logged in o
		/// <see langword="false"/> is returned if the client is not.
		/// </para>
		/// </summary>
		[BrowsableAttribute(false)]
		public bool LoggedIn
		{
			get
			{
				if(!DesignMode)
				{
					isInitialized();
					return IsLoggedIn();
				}
				else
					return false;
			}
		}

		/// <summary>
		/// Returns the file name of the LLM.Net DTD file.
		/// </summary>
		[BrowsableAttribute(false)]
		public string LabelDtd
		{
			get
			{
				if(!DesignMode)
				{
					isInitialized();
					return m_strLabelDtd;
				}
				else
					return "label.dtd";
			}

			set
			{
				if(!DesignMode)
				{
					isInitialized();
					m_strLabelDtd = value;
					m_listJobs.LabelDtd = m_strLabelDtd;
				}
			}
		}
		
		/// <summary>
		/// Returns the most recent recorded error message.
		/// </summary>
		[BrowsableAttribute(false)]
		public string LastErrorMessage
		{
			get
			{
				if(!DesignMode)
				{
					isInitialized();
					return m_strErrorMsg;
				}
				else
					return null;
			}
		}

		/// <summary>
		/// <para>
		/// Set or Gets the number of duplicate copies to be added to the print job.
		/// </para>
		/// <para>
		/// In order for a value to be returned the <see cref="GetLabel"/> method call must be called first.
		/// </para>
		/// </summary>
		[BrowsableAttribute(false)]
		public int Duplicates
		{
			get
			{
				if(!DesignMode)
				{
					isInitialized();
					return m_listJobs.GetCurrentJobFile().Duplicates;
				}
				else
					return 0;
			}
			set
			{
				if(!DesignMode)
				{
					isInitialized();
					// Setters do nothing until GetLabel has created a job, while the getters read
					// the current job without that check.
					if(m_listJobs.GetJobCount() > 0)
					{
						m_listJobs.GetCurrentJobFile().Duplicates = value;
					}
				}
			}
		}

		/// <summary>
		/// <para>
		/// Set or Gets the number of copies for each label in the print job.
		/// </para>
		/// <para>
		/// In order for a value to be returned, the <see cref="GetLabel"/> method call must be called first.
		/// </para>
		/// <para>
		/// To change the quantity of labels, first call <see cref="AppendJob"/>, then set this property with the desired value.
		/// To decrease the quantity of labels, set this property with the desired value, then call <see cref="AppendJob"/>.
		/// </para>
		/// </summary>
		[BrowsableAttribute(false)]
		public int Quantity
		{
			get
			{
				if(!DesignMode)
				{
					isInitialized();
					return m_listJobs.GetCurrentJobFile().Quantity;
				}
				else
					return 1;
			}
			set
			{
				if(!DesignMode)
				{
					isInitialized();
					if(m_listJobs.GetJobCount() > 0)
					{
						m_listJobs.GetCurrentJobFile().Quantity = value;
					}
				}
			}
		}
		
		/// <summary>
		/// <para>
		/// Set or Gets the number of pages in the print job.
		/// </para>
		/// <para>
		/// In order for a value to be returned, the <see cref="GetLabel"/> method call must be called first.
		/// </para>		
		/// </summary>
		[BrowsableAttribute(false)]
		public int Pages
		{
			get
			{
				if(!DesignMode)
				{
					isInitialized();
					return m_listJobs.GetCurrentJobFile().Pages;
				}
				else
					return 0;
			}
			set
			{
				if(!DesignMode)
				{
					isInitialized();
					if(m_listJobs.GetJobCount() > 0)
					{
						m_listJobs.GetCurrentJobFile().Pages = value;
					}
				}
			}
		}

		/// <summary>
		/// <para>
		/// Set or Gets the tray to be used for the print job.
		/// </para>
		/// <para>
		/// In order for a value to be returned, the <see cref="GetLabel"/> method call must be called first.
		/// </para>
		/// </summary>
		[BrowsableAttribute(false)]
		public string Tray
		{
			get
			{
				if(!DesignMode)
				{
					isInitialized();
					return m_listJobs.GetCurrentJobFile().Tray;
				}
				else
					return null;
			}
			set
			{
				if(!DesignMode)
				{
					isInitialized();
					if(m_listJobs.GetJobCount() > 0)
					{
						m_listJobs.GetCurrentJobFile().Tray = value;
					}
				}
			}
		}

		/// <summary>
		/// <para>
		/// Set or Gets the printer to be used for the print job.
		/// </para>
		/// <para>
		/// In order for a value to be returned, the <see cref="GetLabel"/> method call must be called first.
		/// </para>		
		/// </summary>
		[BrowsableAttribute(false)]
		public int PrinterNumber
		{
			get
			{
				if(!DesignMode)
				{
					isInitialized();
					return m_listJobs.GetCurrentJobFile().PrinterNumber;
				}
				else
					return 0;
			}
			set
			{
				if(!DesignMode)
				{
					isInitialized();
					if(m_listJobs.GetJobCount() > 0)
					{
						m_listJobs.GetCurrentJobFile().PrinterNumber = value;
					}
				}
			}
		}

		/// <summary>
		/// <para>
		/// Set or Gets the print job name of the print job.
		/// </para>
		/// <para>
		/// In order for a value to be returned, the <see cref="GetLabel"/> method call must be called first.
		/// </para>		
		/// </summary>
		[BrowsableAttribute(false)]
		public string JobName
		{
			get
			{
				if(!DesignMode)
				{
					isInitialized();
					return m_listJobs.GetCurrentJobFile().JobName;
				}
				else
					return null;
			}
			set
			{
				if(!DesignMode)
				{
					isInitialized();
					if(m_listJobs.GetJobCount() > 0)
					{
						m_listJobs.GetCurrentJobFile().JobName = value;
					}
				}
			}
		}

		/// <summary>
		/// <para>
		/// Set or Gets the printer name to be used for the print job.
		/// </para>
		/// <para>
		/// In order for a value to be returned, the <see cref="GetLabel"/> method call must be called first.
		/// </para>		
		/// </summary>
		[BrowsableAttribute(false)]
		public string PrinterName
		{
			get
			{
				if(!DesignMode)
				{
					isInitialized();
					return m_listJobs.GetCurrentJobFile().PrinterName;
				}
				else
					return null;
			}
			set
			{
				if(!DesignMode)
				{
					isInitialized();
					if(m_listJobs.GetJobCount() > 0)
					{
						m_listJobs.GetCurrentJobFile().PrinterName = value;
					}
				}
			}
		}

		// used to allow user to specify the container
		public LoftClient(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
		}
		
		public LoftClient()
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Only the designer container is disposed; the communication and job objects are
				// not released here.
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Class variable declarations
		protected const int FIELD_NAME = 0;
		protected const int FIELD_LEN = 1;
		protected const int FIELD_ORDER = 2;
		protected const int FIELD_TYPE = 3;
		protected const int DATA_STORE = 4;
		/// <summary>
		/// Maximum printer count; GetPrinters scans every row of the server's printer list
		/// instead.
		/// </summary>
		protected const int MAX_PRINTER_COUNT = 499;
		protected const int PRINT_NUMBER = 0;
		protected const int PRINT_NAME = 1;
		protected const int PRINT_ALIAS = 2;
		protected const int PRINT_PORT = 3;
		protected const int MAX_JOB_STORE = 50;
		
		#endregion

		#region Class data member declarations
		/// <summary>
		/// <para>
		/// Required designer variable.
		/// </para>
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// <para>
		/// LLM.NET LPS Communication class storage member variable.
		/// </para>
		/// </summary>		
		protected ILLMClientXCommMethods m_lpsComm = null;
		
		/// <summary>
		/// <para>
		/// Location of LLM.NET DTD file.
		/// </para>
		/// </summary>
		protected string m_strLabelDtd = "label.dtd";
		
		/// <summary>
		/// <para>
		/// Current LPS Server address storage.
		/// </para>
		/// </summary>
		protected string m_strCurrentAddress = "";
		
		/// <summary>
		/// <para>
		/// Stores all the printers that are registered by LPS service.
		/// </para>
		/// </summary>
		protected string[,] m_strPrinterList = null;
		
		/// <summary>
		/// <para>
		/// Stores the most recent error messagage.
		/// </para>
		/// </summary>		
		protected string m_strErrorMsg = "";

		/// <summary>
		/// <para>
		/// Stores the job files.
		/// </para>
		/// </summary>
		protected ILPSJobListMethods m_listJobs = null;
		
		/// <summary>
		/// <para>
		/// Stores the current index to the job file that will be printed.
		/// </para>
		/// </summary>
		protected int m_iCurrentJob = -1;
		
		/// <summary>
		/// <para>
		/// Delegate used for Error Message Event.
		/// </para>
		/// </summary>
		private ControlErrorMsg m_errMsg = null;
		
		/// <summary>
		/// <para>
		/// Delegate used for Warning Message Event.
		/// </para>
		/// </summary>
		private ControlWarningMsg m_warnMsg = null;
		
		/// <summary>
		/// <para>
		/// Delegate used for Information Message Event.
		/// </para>
		/// </summary>
		private ControlInfoMsg m_infoMsg = null;
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// <para>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </para>
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// <para>
		/// This method is used to connect to the LPS Server.  There is no user and 
		/// password verification for this method.
		/// </para>
		/// <para>
		/// strAddr - Contains the LPS server name or ip address.
		/// iPort - Contains the LPS port specified during LPS installation.
		/// </para>
		/// <para>
		/// Return value is <see langword="true"/> if the method was successfull in logging into the server or 
		/// <see langword="false"/> if the method failed.
		/// </para>
		/// </summary>
		public bool Login(string strAddr, int iPort)
		{
			isInitialized();

			bool bLogin = false;
			try
			{
				// A null address throws NullReferenceException, which this catch does not handle;
				// an empty address or a port of 0 or less returns false without contacting the
				// server.
				if(strAddr.Length > 0 && iPort > 0 && m_lpsComm !=null)
				{
					// The client version sent to the server is fixed in code.
					if(m_lpsComm.ClientLogin(strAddr, iPort, GetSystemMachineName(), GetSystemUserName(), "5.5.2.0"))
					{
						m_strCurrentAddress = strAddr;
						bLogin = true;
					}
				}
			}
			catch (Quavifen.Exceptions.LLMLPSCommException ex)
			{
				OnErrorMessage(ex.Message);
			}
			return bLogin;
		}
		
		/// <summary>
		/// The Logout method is used to disconnect from the LPS Server and free resources used.
		/// </summary>
		public void Logout()
		{
			isInitialized();

			// The address is cleared before logging out, so CurrentServer is empty even if the
			// logout call fails.
			m_strCurrentAddress = "";
			try
			{
				if(m_lpsComm != null)
				{
					m_lpsComm.ClientLogout();
				}
			}
			catch (Quavifen.Exceptions.LLMLPSCommException ex)
			{
				OnErrorMessage(ex.Message);
			}
			// Passing true drops the loaded label entirely, so GetLabel must be called again after
			// the next Login.
			KillJobs(true);
		}
		
		/// <summary>
		/// The GetPrinters method is used to retrieve information regarding printers that are 
		/// installed and managed by the LPS Windows service.  This method is useful to let the 
		/// user choose a printer when more than one printer is installed to send print job information.
		/// </summary>
		public bool GetPrinters(out int[] iPrinterList)
		{
			isInitialized();

			bool bRet = false;
			int iIndexPointer = 0;
			int iStorePointer = 0;
			int iValidPrinters = 0;
			iPrinterList = null;

			try
			{
				if((m_lpsComm!=null) && (m_lpsComm.GetPrinterList(out m_strPrinterList)))
				{
					iValidPrinters = GetPrinterCount(ref m_strPrinterList);
				}
			}
			catch (Quavifen.Exceptions.LLMLPSCommException ex)
			{
				OnErrorMessage(ex.Message);
			}
			try
			{
				if(iValidPrinters > 0)
				{
					iPrinterList = new int[iValidPrinters];
					// Walks every row of the server's printer list.
					for(; iIndexPointer < (m_strPrinterList.GetUpperBound(0) + 1); iIndexPointer++)
					{
						if((m_strPrinterList[iIndexPointer, PRINT_NUMBER] != null) && 
							(m_strPrinterList[iIndexPointer, PRINT_NUMBER] != "") &&
							(iPrinterList != null))
						{
							// Guards against more non-empty numbers than counted names, for
							// example a blank name with a number, which would overrun the array.
							if(iStorePointer < iValidPrinters)
							{
								// The printer number must be a base-10 integer string; a
								// FormatException is reported as an error and ends the scan.
								iPrinterList[iStorePointer] = System.Convert.ToInt32(m_strPrinterList[iIndexPointer, PRINT_NUMBER], 10);
								bRet = true;
							}
							iStorePointer++;
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				OnErrorMessage(ex.Message);
			}
			return bRet;
		}
		
		/// <summary>
		/// The GetPrinterByNumber method is used to retrieve the properties of a specific printer 
		/// based on the printer number assigned to the printer.
		/// </summary>
		public bool GetPrinterByNumber(int iPrinterNumber, ref string strPrintName, ref string strPrintAlias, ref string strPrintPort)
		{
			isInitialized();

			bool bRet = false;
			int iIndex = 0;
			try
			{
				string strNum = System.Convert.ToString(iPrinterNumber, 10);

				// Reads the list cached by the last GetPrinters call; before that call
				// m_strPrinterList is null, and the resulting exception is reported as an error.
				for(; iIndex < (m_strPrinterList.GetUpperBound(0) + 1); iIndex ++)
				{
					// The match is an exact string compare with the decimal form of the number, so
					// "07" never matches 7.
					if((m_strPrinterList[iIndex, PRINT_NAME] != null) && (m_strPrinterList[iIndex, PRINT_NUMBER] == strNum))
					{
						strPrintName = m_strPrinterList[iIndex, PRINT_NAME];
						strPrintAlias = m_strPrinterList[iIndex, PRINT_ALIAS];
						strPrintPort = m_strPrinterList[iIndex, PRINT_PORT];
						bRet = true;
						break;
					}
				}
			}
			catch (System.Exception ex)
			{
				OnErrorMessage(ex.Message);
			}
			return bRet;
		}
		
		/// <summary>
		/// The GetLabel method is used to retrieve the contents of a specific label (file) 
		/// based on the label name.
		/// </summary>
		public bool GetLabel(string strLabelName)
		{
			isInitialized();

			bool bRet = false;
			string[,] strLabelField = null;
			try
			{
				if((m_lpsComm!=null) && (m_lpsComm.GetLabelInfo(strLabelName, out strLabelField)))
				{
					bool bNew = false;
					// The first label creates a job; later calls overwrite the current job's
					// format and fields instead of adding a new one.
					if(m_iCurrentJob <= -1)
					{
						bNew = true;
					}
					NewJob(strLabelName, strLabelField,	bNew);
					bRet = true;
				}
			}
			catch (Quavifen.Exceptions.LLMLPSCommException ex)
			{
				OnErrorMessage(ex.Message);
			}
			return bRet;
		}
		
		/// <summary>
		/// The GetLabelList method is used to retrieve the name of all the labels located at the top directory of the label
		/// directory or a specified subdirectory which starts at the root of the label directory.
		/// </summary>
		public bool GetLabelList(string strSubDir, out string[] strLabelList)
		{
			isInitialized();

			bool bRet = false;
			strLabelList = null;
			try
			{
				if((m_lpsComm!=null) && (m_lpsComm.GetLabelList(strSubDir, out strLabelList)))
				{
					if(strLabelList != null && strLabelList.Length > 0)
					{
						bRet = true;
					}
				}
			}
			catch (Quavifen.Exceptions.LLMLPSCommException ex)
			{
				OnErrorMessage(ex.Message);
			}
			return bRet;
		}
		
		/// <summary>
		/// <para>
		/// The SetData (field name) method is used to set the data associated to a specific label field as defined by the
		/// LLM structure (using DTD).  The field name parameter is based on the field name defined in the LLM structure.
		/// </para>
		/// <para>
		/// Here is a sample label structure:
		/// <code><![CDATA[
		/// <label version="1.0">
		/// <dtd-location>file:///sample_data\label.dtd</dtd-location>
		/// <display-library>LoftDirect.dll</display-library>
		/// <label-name>title_cd_NEW</label-name>
		/// <label-location>sample_data/label/title_cd_NEW.lbx</label-location>
		/// <label-field name="Field1" len="30" order="1" type="String"></label-field>
		/// <label-field name="Field2" len="30" order="2" type="String"></label-field>
		/// <label-field name="Big Logo" len="255" order="3" type="String">sample_data/graphic/alpha.png</label-field>
		/// </label>
		/// ]]></code>
		/// </para>
		/// <para>
		/// The <code>SetData(string strField, string strData)</code> method would be called like 
		/// <code>void SetData("Field1", "Data for Field1")</code>.
		/// </para>
		/// </summary>		
		public void SetData(string strField, string strData)
		{
			isInitialized();

			// Looked up against the job at m_iCurrentJob; before GetLabel the index is -1, and the
			// result depends on GetJobFileByIndex.
			int iIndex = m_listJobs.GetJobFileByIndex(m_iCurrentJob).FindFieldIndexByName(strField);
			// Unknown names are ignored silently, while the index overload below passes any index
			// through unchecked.
			if((iIndex > -1) && (iIndex < m_listJobs.GetJobFileByIndex(m_iCurrentJob).FieldCount))
			{
				m_listJobs.GetJobFileByIndex(m_iCurrentJob).SetUserDataToLabelData(iIndex, strData);
			}
		}
		
		/// <summary>
		/// <para>
		/// The SetData (field num) method is used to set the data associated to a specific label field as defined by the
		/// label structure (using DTD).  The field num parameter is based on the zero (0) based index of the field as returned 
		/// by GetLabel(...).
		/// </para>
		/// <para>
		/// Here is a sample label structure:
		/// <code><![CDATA[
		/// <label version="1.0">
		/// <dtd-location>file:///sample_data\label.dtd</dtd-location>
		/// <display-library>LoftDirect.dll</display-library>
		/// <label-name>title_cd_NEW</label-name>
		/// <label-location>sample_data/label/title_cd_NEW.lbx</label-location>
		/// <label-field name="Field1" len="30" order="1" type="String"></label-field>
		/// <label-field name="Field2" len="30" order="2" type="String"></label-field>
		/// <label-field name="Big Logo" len="255" order="3" type="String">sample_data/graphic/alpha.png</label-field>
		/// </label>
		/// ]]></code>
		/// </para>
		/// <para>
		///	The <code>SetData(int iFieldToSet, string strData)</code> method would
		///	be called like <code>void SetData(0, "Data for Field1")</code>.
		/// </para>
		/// </summary>
		///<returns><see langword="void"/></returns>
		public void SetData(int iFieldToSet, string strData)
		{
			isInitialized();

			m_listJobs.GetJobFileByIndex(m_iCurrentJob).SetUserDataToLabelData(iFieldToSet, strData);
		}

		/// <summary>
		/// <para>
		/// The ClearData method will clear the user data details associated with this label, 
		/// resetting each field to an empty value.
		/// </para>
		/// </summary>
		public void ClearData()
		{
			isInitialized();

			m_listJobs.GetJobFileByIndex(m_iCurrentJob).ClearUserData();

		}
		
		/// <summary>
		/// <para>
		/// The KillJobs method waits for all open LPS threads to close completely. The print job could end up idling if all the LPS 
		/// threads are busy. If there are no printers registered with LPS, (by using the LPS administrator), then the KillJobs method can 
		/// take a considerable amount of time to complete execution.
		/// </para>
		/// </summary>
		public void KillJobs(bool bUnloadLabel)
		{
			isInitialized();
		
			string strFormat = "";
			string[,] strLabelData = null;

			try
			{
				// The current format and label data are captured before the list is emptied so
				// that they can be reloaded below.
				if(m_listJobs.GetJobCount() > 0)
				{
					// User data is cleared first, so the copied label data holds field definitions
					// without the values the user entered.
					ClearData();
					strFormat = m_listJobs.GetJobFileByIndex(m_iCurrentJob).Format;
					m_listJobs.GetJobFileByIndex(m_iCurrentJob).CopyLabelData(out strLabelData);
					m_listJobs.RemoveRange(0, m_listJobs.GetJobCount());
				}
				// Reset even when no jobs existed, so the next GetLabel always adds a fresh job.
				m_iCurrentJob = -1;
				if(!bUnloadLabel)
				{
					// With no prior job, this reloads an empty format with null data.
					NewJob(strFormat, strLabelData, true);
				}
			}
			catch (Quavifen.Exceptions.PrintJobException ex)
			{
				OnErrorMessage(ex.Message);
			}	
		}
		
		/// <summary>
		/// <para>
		/// The AppendJob method will re-open the label file and set the print data to the new label, allowing multiple labels to be printed.
		/// </para>
		/// <para>
		/// The reasons the label needs to be reopened are as listed below.
		/// </para>
		/// <para>
		/// In order for the copies parameter to be modified, the label must be closed and reopened. Because of a conflict when reading CAB 
		/// files, the only method of changing fields in a CAB file is to re-open the label, thus cutting down on the need to open and close 
		/// duplicate label files. It also gives a certain amount of carbon copy behavior.
		/// </para>
		/// </summary>
		/// <returns><see langword="void"/></returns>
		public void AppendJob()
		{
			isInitialized();

			// Adds a new job built from the current job's format and data, so values set before
			// the call carry over into the copy.
			NewJob(	m_listJobs.GetJobFileByIndex(m_iCurrentJob).Format, 
					m_listJobs.GetJobFileByIndex(m_iCurrentJob).LabelData, 
					true);
		}
		
		/// <summary>
		/// The PrintJob method is used to send the print job information to LPS to print.
		/// </summary>
		public int PrintJob()
		{
			isInitialized();

			int nRet = 0;
			string strLLMXml = null;
			try
			{
				if(m_listJobs.GenerateXMLForPrint(out strLLMXml))
				{
					#region LLMCLient
					// Printer number, printer name and job name are always taken from the first
					// job, whichever job is current.
					ILPSJob objJob = m_listJobs.GetJobFileByIndex(0);
					byte[] byteRsp = null;
					m_lpsComm.SendJobToLPS(strLLMXml, 
						2, 
						objJob.PrinterNumber, 
						objJob.PrinterName, 
						objJob.JobName, 
						out byteRsp);
					// With a null response the job list is kept and 0 is returned, so the same
					// jobs are sent again on the next call.
					if(byteRsp != null)
					{
						#region Response Parsing
						uint dwRet = (uint)(0);
						int nPrtNum = 0;
						int nStatusCode = 0;
						string strErrMsg = "";
						string strStatusMsg = "";

						LLMParse llmParser = new LLMParse();
						llmParser.ParsePrintJobResponse(byteRsp, 
							ref nStatusCode, 
							ref strStatusMsg, 
							ref strErrMsg, 
							ref nPrtNum, 
							ref dwRet);
						// Convert.ToInt32 throws OverflowException for a uint above int.MaxValue;
						// the catch turns it into an error message and 0 is returned.
						nRet = System.Convert.ToInt32(dwRet);
						switch(nStatusCode)
						{
							case 2:
							case 8:
								// Codes 2 and 8 are errors, 6 a warning and 4 info; any other code
								// raises no event.
								OnErrorMessage(strStatusMsg + ": " + strErrMsg);
								break;
							case 6:
								OnWarningMessage(strStatusMsg + ": " + strErrMsg);
								break;
							case 4:
								OnInfoMessage(strStatusMsg);
								break;
						}
						#endregion
						// After any parsed response, queued jobs are discarded and the last label
						// is reloaded without user data, ready for the next print.
						KillJobs(false);
					}
					#endregion  
				}
			}
			catch (System.Exception ex)
			{
				OnErrorMessage(ex.Message);
			}
			return nRet;
		}
		
		/// <summary>
		/// <para>
		/// This method is used to send the print job information to LPS(through a proxy) to print and return the 
		/// print job response information encapsulated in a <see cref="PrintJobResponse"/> object.
		/// </para>
		/// <para>
		/// The out parameter <see cref="PrintJobResponse"/> prtJobRsp - Encapsulates the response information to the print job request.
		/// </para>
		/// <para>
		/// Potential status codes returned:
		/// </para>
		/// <para>
		/// <see langword="Quavifen.LLMMessages.LoftSts.LS_COMPLETION"/>
		/// </para>
		/// <para>
		/// <see langword="Quavifen.LLMMessages.LoftSts.LS_ACCEPTED_LOCALLY"/>
		/// </para>
		/// <para>
		/// <see langword="Quavifen.LLMMessages.LoftSts.LS_ERROR"/>
		/// </para>
		/// <para>
		/// <see langword="Quavifen.LLMMessages.LoftSts.LS_PORT_ERROR"/>
		/// </para>
		/// <para>
		/// <see langword="Quavifen.LLMMessages.LoftSts.LS_FATAL"/>
		/// </para>
		/// </summary>
		public int PrintJob(out PrintJobResponse prtJobRsp)
		{
			isInitialized();

			int nRet = 0;
			string strLLMXml = null;
			prtJobRsp = null;
			
			try
			{
				if(m_listJobs.GenerateXMLForPrint(out strLLMXml))
				{
					#region LLMCLient
					ILPSJob objJob = m_listJobs.GetJobFileByIndex(0);
					byte[] byteRsp = null;
					m_lpsComm.SendJobToLPSXML(strLLMXml, 
						2, 
						objJob.PrinterNumber, 
						objJob.PrinterName, 
						objJob.JobName, 
						out byteRsp);
					if(byteRsp != null)
					{
						#region Response Parsing
						uint dwRet = (uint)(0);
						int nPrtNum = 0;
						int nStatusCode = 0;
						string strErrMsg = "";
						string strStatusMsg = "";
						string strXmlData = "";

						LLMParse llmParser = new LLMParse();
						llmParser.ParsePrintJobResponseXML(byteRsp, 
							ref nStatusCode, 
							ref strStatusMsg, 
							ref strErrMsg, 
							ref nPrtNum, 
							ref dwRet, 
							ref strXmlData);
						// Status codes raise no events here; callers read them from prtJobRsp
						// instead.
						nRet = System.Convert.ToInt32(dwRet);
						// The response object exists only when the server replied; otherwise
						// prtJobRsp stays null and 0 is returned.
						prtJobRsp = new PrintJobResponse(nRet, nPrtNum, nStatusCode, strErrMsg, strStatusMsg, strXmlData);
						KillJobs(false);
						#endregion
					}
					#endregion  
				}
			}
			catch (System.Exception ex)
			{
				OnErrorMessage(ex.Message);
			}
			return nRet;
		}
		
		/// <summary>
		/// <para>
		/// The GetFieldName method is used to retrieve the name of the field based on the index number of the field
		/// as it appears on the form or in the DTD file.  The number used is 0 (zero) based and must be between 
		/// 0 and FieldCount - 1, inclusive.
		/// </para>
		/// <para>
		/// Here is a sample label structure:
		/// <code><![CDATA[
		/// <label version="1.0">
		/// <dtd-location>file:///sample_data\label.dtd</dtd-location>
		/// <display-library>LoftDirect.dll</display-library>
		/// <label-name>title_cd_NEW</label-name>
		/// <label-location>sample_data/label/title_cd_NEW.lbx</label-location>
		/// <label-field name="Field1" len="30" order="1" type="String"></label-field>
		/// <label-field name="Field2" len="30" order="2" type="String"></label-field>
		/// <label-field name="Big Logo" len="255" order="3" type="String">sample_data/graphic/alpha.png</label-field>
		/// </label>
		/// ]]></code>
		/// </para>
		/// <para>
		/// The iFieldNum parameter must be passed with a value of 0 (zero) which will return in the example above "Field1" or a value
		/// of 1 for "Field2" .
		/// </para>
		/// </summary>
		public string GetFieldName(int iFieldNum)
		{
			isInitialized();
			string strRet = "";
			
			strRet = m_listJobs.GetJobFileByIndex(m_iCurrentJob).GetFieldName(iFieldNum);
			return strRet;
		}
		
		/// <summary>
		/// <para>
		/// The GetFieldMaxLength(int iFieldNum) method is used to return the length of the given field in the label.  
		/// If the length is not defined in the label structure, it will return a -1 .
		/// </para>
		/// <para>
		/// Here is a sample label structure:
		/// <code><![CDATA[
		/// <label version="1.0">
		/// <dtd-location>file:///sample_data\label.dtd</dtd-location>
		/// <display-library>LoftDirect.dll</display-library>
		/// <label-name>title_cd_NEW</label-name>
		/// <label-location>sample_data/label/title_cd_NEW.lbx</label-location>
		/// <label-field name="Field1" len="30" order="1" type="String"></label-field>
		/// <label-field name="Field2" len="30" order="2" type="String"></label-field>
		/// <label-field name="Big Logo" len="255" order="3" type="String">sample_data/graphic/alpha.png</label-field>
		/// </label>
		/// ]]></code>
		/// </para>
		/// <para>
		/// The iFieldNum parameter must be passed with a value of 0 (zero) or a value
		/// of 1. A value of 30 will be returned for <code>GetFieldMaxLength(0)</code> in this example.
		/// </para>
		/// <para>
		/// <code>GetFieldMaxLength(int iFieldNum)</code> can throw a System.Exception which is usually thrown 
		/// by property accessors in failure conditions. <code>GetFieldMaxLength(int iFieldNum)</code> can throw 
		/// an <code>ArgumentOutOfRangeException</code> when the fieldNum passed as a parameter is out of range.
		/// </para>
		/// </summary>
		public int GetFieldMaxLength(int iFieldNum)
		{
			isInitialized();
			int iRet = 0;

			iRet = m_listJobs.GetJobFileByIndex(m_iCurrentJob).GetFieldMaxLength(iFieldNum);
			
			return iRet;
		}
		
		/// <summary>
		/// <para>
		/// The GetFieldMaxLength(string strFieldName) method is used to return the maximum length of the given field in the label structure.  
		/// If the length is not defined in the label structure, it will return -1.
		/// </para>
		/// <para>
		/// Here is a sample label structure:
		/// <code><![CDATA[
		/// <label version="1.0">
		/// <dtd-location>file:///sample_data\label.dtd</dtd-location>
		/// <display-library>LoftDirect.dll</display-library>
		/// <label-name>title_cd_NEW</label-name>
		/// <label-location>sample_data/label/title_cd_NEW.lbx</label-location>
		/// <label-field name="Field1" len="30" order="1" type="String"></label-field>
		/// <label-field name="Field2" len="30" order="2" type="String"></label-field>
		/// <label-field name="Big Logo" len="255" order="3" type="String">sample_data/graphic/alpha.png</label-field>
		/// </label>
		/// ]]></code>
		/// </para>
		/// <para>
		/// The strFieldName parameter must be passed the name of the field to be set as defined in the label structure, 
		/// for example <code>GetFieldMaxLength(strFieldName)</code>.  A value of 30 will be returned for 
		/// <code>GetFieldMaxLength("Field1")</code> in this example.
		/// </para> 
		/// </summary>
		public int GetFieldMaxLength(string strFieldName)
		{
			isInitialized();
			int iRet = 0, iIndex = 0;

			iIndex = m_listJobs.GetJobFileByIndex(m_iCurrentJob).FindFieldIndexByName(strFieldName);
			// An unknown name returns 0, so a missing field cannot be told apart from a field of
			// length 0.
			if(iIndex >= 0)
			{
				iRet = m_listJobs.GetJobFileByIndex(m_iCurrentJob).GetFieldMaxLength(iIndex);
			}
			return iRet;
		}
		
		/// <summary>
		/// <para>
		/// The GetFieldIndex(string strFieldName) method is used to return the index of the given fieldname as defined in the label structure.  
		/// If the field name is not found in the label structure, it will return -1.
		/// </para>
		/// <para>
		/// Here is a sample label structure:
		/// <code><![CDATA[
		/// <label version="1.0">
		/// <dtd-location>file:///sample_data\label.dtd</dtd-location>
		/// <display-library>LoftDirect.dll</display-library>
		/// <label-name>title_cd_NEW</label-name>
		/// <label-location>sample_data/label/title_cd_NEW.lbx</label-location>
		/// <label-field name="Field1" len="30" order="1" type="String"></label-field>
		/// <label-field name="Field2" len="30" order="2" type="String"></label-field>
		/// <label-field name="Big Logo" len="255" order="3" type="String">sample_data/graphic/alpha.png</label-field>
		/// </label>
		/// ]]></code>
		/// </para>
		/// <para>
		/// The strFieldName parameter must be passed the name of the field to be set as defined in the label structure, 
		/// for example <code>GetFieldIndex(strFieldName)</code>.  A value of 0 (zero) will be returned for 
		/// <code>GetFieldIndex("Field1")</code> in this example.
		/// </para>
		/// </summary>
		public int GetFieldIndex(string strFieldName)
		{
			isInitialized();
			int iRet = -1;
			
			int iTemp = m_listJobs.GetJobFileByIndex(m_iCurrentJob).FindFieldIndexByName(strFieldName);
			if(iTemp >= 0)
			{
				iRet = iTemp;
			}			
			return iRet;
		}
		#endregion
		
		#region Protected Methods
		/// <summary>
		/// <para>
		/// Internal .Net exception triggering method, calls the .Net exception handler implemented by the user, or
		/// the exception handler is invoked.
		/// </para>
		/// </summary>
		protected virtual void OnErrorMessage(string strErrMsg)
		{
			if(m_errMsg != null)
			{
				m_errMsg(strErrMsg, this);
			}
			else
			{
				Quavifen.Exceptions.LLMControlException ex = new Quavifen.Exceptions.LLMControlException(strErrMsg);
				// With no ErrorMessage subscriber every reported error becomes an
				// LLMControlException, so methods that normally return false or 0 can throw
				// instead.
				throw ex;
			}
			// Reached only when a handler is attached; with no handler the throw above leaves
			// LastErrorMessage unchanged.
			m_strErrorMsg = strErrMsg;
		}
		
		/// <summary>
		/// <para>
		/// Internal .Net warning message triggering method.
		/// </para>
		/// </summary>
		protected virtual void OnWarningMessage(string strWarnMsg)
		{
			if(m_warnMsg != null)
			{
				m_warnMsg(strWarnMsg, this);
			}
			else
			{
				Quavifen.Exceptions.LLMControlException ex = new Quavifen.Exceptions.LLMControlException(strWarnMsg);
				// Warnings also throw when no WarningMessage handler is attached, so status code 6
				// from PrintJob raises an exception for callers without a handler.
				throw ex;
			}
		}
		
		/// <summary>
		/// <para>
		/// Internal .Net informational message triggering method.
		/// </para>
		/// </summary>
		protected virtual void OnInfoMessage(string strInfoMsg)
		{
			// Unlike errors and warnings, info messages are dropped silently when no handler is
			// attached.
			if(m_infoMsg != null)
			{
				m_infoMsg(strInfoMsg, this);
			}			
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// <para>
		/// Internal LLM.Net label data store method.  The private
		/// internal handling methods used the string array to streamline
		/// the passing and storing of label data.
		/// </para>
		/// </summary>
		private void NewJob(string strFormat, string[,] strLblInfo, bool bAddJob)
		{
			try
			{
				if(bAddJob)
				{
					// Add returns the new job's index, which becomes current before its format and
					// data are set.
					m_iCurrentJob = m_listJobs.Add();
				}
				m_listJobs.GetCurrentJobFile().Format = strFormat;
				m_listJobs.GetCurrentJobFile().SetLabelData(strLblInfo);
			}
			catch (PrintJobException ex)
			{
				OnErrorMessage(ex.Message);
			}
		}
		
		/// <summary>
		/// <para>
		/// Local LPS communication module error trapping method, used as a
		/// callback to handle all the LPS communication module messages returned.
		/// </para>
		/// </summary>
		private void OnLPSError(string strErrMsg, object objSender)
		{
			OnErrorMessage(strErrMsg);
		}
		
		/// <summary>
		/// <para>
		/// Internal LPS communication method, used as a helper function to translate 
		/// LPS registered printers into a key value pair list.
		/// </para>
		/// </summary>
		private int GetPrinterCount(ref string[,] strPrinterList)
		{
			int iCountOfPrinters = 0;
			int iIndex = 0;
			try
			{
				// Scans m_strPrinterList directly, not the ref parameter; both refer to the same
				// array when called from GetPrinters.
				for(; iIndex < (m_strPrinterList.GetUpperBound(0) + 1); iIndex ++)
				{
					if((m_strPrinterList[iIndex, PRINT_NAME] != null) &&
						(m_strPrinterList[iIndex, PRINT_NAME].Length > 0))
					{
						// Entries whose name contains "CLIENT DEFINED" are blanked in place so
						// GetPrinters skips them and they are not counted.
						if(m_strPrinterList[iIndex, PRINT_NAME].IndexOf("CLIENT DEFINED", 0, m_strPrinterList[iIndex, PRINT_NAME].Length) > -1)
						{
							// Blanking to "" rather than null lets GetPrinters drop the row with a
							// single empty-number test.
							m_strPrinterList[iIndex, PRINT_NUMBER] = "";
							m_strPrinterList[iIndex, PRINT_NAME] = "";
							m_strPrinterList[iIndex, PRINT_ALIAS] = "";
							m_strPrinterList[iIndex, PRINT_PORT] = "";
						}
						else
						{
							iCountOfPrinters ++;
						}
					}
					else if(m_strPrinterList[iIndex, PRINT_NAME] == null)
					{
						m_strPrinterList[iIndex, PRINT_NUMBER]	= "";
						m_strPrinterList[iIndex, PRINT_NAME]	= "";
						m_strPrinterList[iIndex, PRINT_ALIAS]	= "";
						m_strPrinterList[iIndex, PRINT_PORT]	= "";
					}
				}
			}
			catch (System.Exception ex)
			{
				OnErrorMessage(ex.Message);
			}
			return iCountOfPrinters;
		}
		#endregion

		#region Helper Methods
		/// <summary>
		/// <para>
		/// This method is used to check if the client is still logged into the LPS server
		/// </para>
		/// <para>
		/// <see langword="true"/> is returned if the client is logged in o
		/// <see langword="false"/> is returned if the client is not.
		/// </para>
		/// </summary>
		private bool IsLoggedIn()
		{
			bool	bRet = false;
			if(m_lpsComm != null)
			{
				bRet = m_lpsComm.IsLoggedIn();
			}
			return bRet;
		}

		/// <summary>
		/// <para>
		/// Internal .Net exception triggering method.  This method
		/// is used to check if the component has been initialized,
		/// and initialize it if not.
		/// </para>
		/// </summary>
		private void isInitialized()
		{
			// Lazy set-up runs on the first member access outside design mode and is retried on
			// every later call while either object is still null.
			if(m_listJobs == null || m_lpsComm == null)
			{
				try
				{
					object InstObj = null;
					string strFriendlyName = null;
					string strAssembly = null;

					// Load configuration file
					ConfigurationHandler configHandler = new ConfigurationHandler("LLMControlConfiguration.xml");
					
					// Get Executing Assembly
					Assembly assemblyInst = Assembly.GetExecutingAssembly();

					// List Jobs Assembly
					Type listJobsType = typeof(ILPSJobListMethods);
					// A null entry in the configuration falls back to the built-in assembly name;
					// an empty string is passed through as given.
					if(configHandler.LPSJobsAssembly == null)
					{
						strAssembly = "Quavifen.LLMLegacy";
					}
					else
					{
						strAssembly = configHandler.LPSJobsAssembly;
					}
					if(ReflectionHelper.LoadAssemblyByName(assemblyInst, strAssembly, listJobsType.Name, ref InstObj, ref strFriendlyName))
					{
						m_listJobs = (ILPSJobListMethods)InstObj;
					}
					else
					{
						// If no handler is attached this throws, and the communication assembly
						// below is never loaded on this attempt.
						OnErrorMessage(strFriendlyName);
					}
					// LPS Communication Assembly
					Type lpsCommType = typeof(ILLMClientXCommMethods);
					if(configHandler.LPSCommAssembly == null)
					{
						strAssembly = "Quavifen.LLMLPSComm";
					}
					else
					{
						strAssembly = configHandler.LPSCommAssembly;
					}
					if(ReflectionHelper.LoadAssemblyByName(assemblyInst, strAssembly, lpsCommType.Name, ref InstObj, ref strFriendlyName))
					{
						m_lpsComm = (ILLMClientXCommMethods)InstObj;
						// LPS communication errors are routed through OnErrorMessage, so they
						// follow the same handler-or-throw rule.
						m_lpsComm.LPSError += new LPSErrorMsg(this.OnLPSError);
					}
					else
					{
						OnErrorMessage(strFriendlyName);
					}
				}
				catch (System.Exception ex)
				{
					OnErrorMessage(ex.Message);
				}
			}
		}

		/// <summary>
		/// <para>
		/// Internal helper function, returns the current .Net user name.
		/// </para>
		/// </summary>
		private string GetSystemUserName()
		{
			string strUser = "";
			// Falls back to a fixed name when the user name is empty, so the server always
			// receives a non-empty value.
			if(System.Environment.UserName.Length > 0)
			{
				strUser = System.Environment.UserName;
			}
			else
			{
				strUser = "dotNETClient";
			}
			return strUser;
		}

		/// <summary>
		/// <para>
		/// Internal helper function, returns the .Net machine name.
		/// </para>
		/// </summary>
		private string GetSystemMachineName()
		{
			string strMachine = "";
			if(System.Environment.MachineName.Length > 0)
			{
				strMachine = System.Environment.MachineName;
			}
			else
			{
				strMachine = "dotNETMachine";
			}
			return strMachine;
		}
		#endregion
	}
}
