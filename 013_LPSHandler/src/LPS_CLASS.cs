/*
 * Wraps a LoftClient so that its info, warning and error callbacks reach the caller as
 * LPSEventArgs through a single delegate, and adds a handler class that guards each label-printing
 * call with a login check. LlmClientHandler builds an LPSClient from the caller's delegate and
 * then works through the LoftClient that LPSClient created. A typical call order is LoginToLPS,
 * SetLabel, SetFieldData for each field, PrintJob, then GetJobName with the returned job number.
 * PrintJob records the last job number and, in XML mode, the response that GetJobName and XMLData
 * later read.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Text;
using Quavifen.LLMControl;
using System.Xml;


namespace LPSHandler
{
	/// <summary>
	/// Owns the LoftClient instance and relays each of its messages to the delegate held in
	/// lpsEventHandler.
	/// </summary>
	public class LPSClient
	{
		private LoftClient		llmClient = null;

        /// <summary>
        /// The handler is stored before Initilize runs, so a failure while the client is being set
        /// up is already reported to the caller. The field is still null at this point, so the null
        /// test always passes here.
        /// </summary>
        public LPSClient(LPSEventHandler handler)
        {
            if (lpsEventHandler == null)
                lpsEventHandler = handler;

            Initilize();
        }

        public delegate void LPSEventHandler(object sender, LPSEventArgs e);

        private LPSEventHandler lpsEventHandler = null;
        /// <summary>
        /// Both accessors are marked Synchronized, so adding and removing handlers on the same
        /// instance are serialized rather than racing on the shared delegate field.
        /// </summary>
        public event LPSEventHandler OnLPSEventHandler
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                lpsEventHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                lpsEventHandler -= value;
            }
        }

        /// <summary>
        /// Other classes must read this after construction; it stays null if Initilize failed
        /// before the client was assigned.
        /// </summary>
        public LoftClient Client
        {
            get { return llmClient; }
        }

        // Registering LPSEventHandler to receive events from LPS
        public void RegisterLPSEventHandler(LPSEventHandler handler)
        {            
            // Assigning outright drops every handler added earlier through the constructor or
            // OnLPSEventHandler, leaving only the one passed in.
            lpsEventHandler = null;
            lpsEventHandler = handler;
        }

        /// <summary>
        /// Gives the client its starting job settings: one label, one page, no duplicates and no
        /// printer chosen. It then hooks the three message callbacks. Any exception is turned into
        /// an Error event that carries the exception in obj.
        /// </summary>
        private void Initilize()
        {
            try
            {
                llmClient = new LoftClient();
                llmClient.Duplicates = 0;
                llmClient.JobName = null;
                llmClient.LabelDtd = @"d:\Quavifen Labeling\Batch\label.dtd";
                llmClient.Pages = 1;
                llmClient.PrinterName = null;
                llmClient.PrinterNumber = 0;
                llmClient.Quantity = 1;
                llmClient.Tray = null;

                // Register for LPS call backs                
                llmClient.InfoMessage += new Quavifen.LLMControl.ControlInfoMsg(llmClient_InfoMessage);
                llmClient.WarningMessage += new Quavifen.LLMControl.ControlWarningMsg(llmClient_WarningMessage);
                llmClient.ErrorMessage += new Quavifen.LLMControl.ControlErrorMsg(llmClient_ErrorMessage);
            }
            catch (Exception exp)
            {
                if (lpsEventHandler != null)
                {
                    LPSEventArgs args = new LPSEventArgs();
                    args.StrMessage = exp.Message;
                    args.Type = MessageType.Error;
                    args.obj = exp;

                    // Send the event
                    lpsEventHandler(this, args);

                    WriteEventLog(exp);
                }
            }
        }

        /// <summary>
        /// Info and warning callbacks are forwarded without logging, and each is dropped silently
        /// if no handler is registered.
        /// </summary>
        private void llmClient_InfoMessage(string strInfoMsg, object objSender)
        {
            // Send the event to LPSHandler
            if (lpsEventHandler != null)
            {
                LPSEventArgs args = new LPSEventArgs();
                args.StrMessage = strInfoMsg;
                args.Type = MessageType.Info;

                // Send the event
                lpsEventHandler(this, args);
            }
        }

        private void llmClient_WarningMessage(string strWarnMsg, object objSender)
        {
            // Send the event to LPSHandler
            if (lpsEventHandler != null)
            {
                LPSEventArgs args = new LPSEventArgs();
                args.StrMessage = strWarnMsg;
                args.Type = MessageType.Warning;

                // Send the event
                lpsEventHandler(this, args);
            }
        }

        /// <summary>
        /// Error callbacks are sent to the handler and also passed to WriteEventLog, wrapped in a
        /// new Exception built from the message text.
        /// </summary>
        private void llmClient_ErrorMessage(string strErrMsg, object objSender)
        {
            // Send the event to LPSHandler
            if (lpsEventHandler != null)
            {
                LPSEventArgs args = new LPSEventArgs();
                args.StrMessage = strErrMsg;
                args.Type = MessageType.Error;

                // Send the event
                lpsEventHandler(this, args);

                WriteEventLog(new Exception(strErrMsg));
            }
        }

        public void WriteEventLog(Exception ex)
        {
        }
    }

	/// <summary>
	/// The payload for every relayed message; obj is set only for exceptions caught in Initilize
	/// and stays null for callback messages.
	/// </summary>
	public class LPSEventArgs : EventArgs
	{
        public object obj;
		protected string	_strMessage;
		/// <summary>
		/// If Type is never assigned, it reads as MessageType.Info, because Info is the enum's zero
		/// value.
		/// </summary>
		protected MessageType	_msgType;

		public LPSEventArgs(): base()
		{
			this._strMessage	= string.Empty;
		}
		public string StrMessage
		{
			get { return _strMessage; }
			set { _strMessage = value; }
		}

		public MessageType Type
		{
			get{return this._msgType;}
			set{this._msgType = value;}
		}
	}

    public enum MessageType { Info, Warning, Error };

	/// <summary>
	/// A facade over the shared LoftClient. Every query returns a neutral value (null, false or -1)
	/// when no client exists or the session is not logged in.
	/// </summary>
	public class LlmClientHandler
	{
		private LoftClient m_llmClient = null;
		private PrintJobResponse m_prtJobRsp = null;
		/// <summary>
		/// Selects which PrintJob overload is used. The standard mode is checked first, so
		/// XMLResponsePrintJob has an effect only when StandardPrintJob is false.
		/// </summary>
		private bool m_bStandardPrintJob = true;
		private bool m_bXMLResponsePrintJob = false;
		/// <summary>
		/// Holds the number from the most recent PrintJob call, so GetJobName answers only for that
		/// job.
		/// </summary>
		private int m_nJobNumber = 0;
		private LPSClient lpsClient = null;

        #region Public Properties

        public bool StandardPrintJob
        {
            get { return m_bStandardPrintJob; }
            set { m_bStandardPrintJob = value; }
        }

        public bool XMLResponsePrintJob
        {
            get { return m_bXMLResponsePrintJob; }
            set { m_bXMLResponsePrintJob = value; }
        }

        /// <summary>
        /// Reads the response stored by the last XML-mode PrintJob call.
        /// </summary>
        public string XMLData
        {
            get { return m_prtJobRsp.XmlData; }
        }

        public bool LoggedIn
        {
            get { return m_llmClient.LoggedIn; }
        }

        public string CurrentServer
        {
            get { return m_llmClient.CurrentServer; }
        }

        public int PrinterNumber
        {
            set { m_llmClient.PrinterNumber = value; }
            get {return m_llmClient.PrinterNumber; }
        }

        public string PrinterAlias
        {
            set { m_llmClient.PrinterName = value; }
            get {return m_llmClient.PrinterName; }
        }

        public string LabelDtd
        {
            set { m_llmClient.LabelDtd = value; }
            get {return m_llmClient.LabelDtd; }
        }

        public int Quantity
        {
            get { return m_llmClient.Quantity; }
            set { m_llmClient.Quantity = value; }
        }

        public int Duplicates
        {
            get { return m_llmClient.Duplicates; }
            set { m_llmClient.Duplicates = value; }
        }

        public int Pages
        {
            get { return m_llmClient.Pages; }
            set { m_llmClient.Pages = value; }
        }


        #endregion

        /// <summary>
        /// With a null handler no LPSClient is made and m_llmClient stays null, so the guarded
        /// methods below return their defaults.
        /// </summary>
        public LlmClientHandler(LPSClient.LPSEventHandler handler)
        {
            if (handler != null)
            {
                lpsClient = new LPSClient(handler);
                if (lpsClient != null)
                    m_llmClient = lpsClient.Client;
            }
        }

        /// <summary>
        /// Replaces, rather than adds to, the handlers on the underlying LPSClient.
        /// </summary>
        public void RegisterLPSEventHandler(LPSClient.LPSEventHandler handler)
        {
            if (lpsClient != null)
                lpsClient.RegisterLPSEventHandler(handler);
        }

        private void OnLPSEvent(object sender, LPSEventArgs e)
        {
            Debug.WriteLine(e.StrMessage);
        }

		#region Public Methods

        //Connects to your LPS server and make a login call to it.
        //Returns true or false
        public bool LoginToLPS(string strServer, int iPort)
        {
            bool bRet = false;

            try
            {
                //Logs a logged-in client session out of LPS session
                LogoutOfLPS();

                //Login to LPS server
                if (m_llmClient != null)
                    bRet = m_llmClient.Login(strServer, iPort);

            }
            catch (System.Exception exp)
            {
                Debug.WriteLine(exp.Message);
            }

            return bRet;
            
        }

        //Logout from your current LPS server
        public void LogoutOfLPS()
        {
            // Because of && short-circuiting, LoggedIn is read only when a client exists.
            if (m_llmClient != null && LoggedIn)
                m_llmClient.Logout();
        }

        //Gets a list of label from your LPS and returns it in a string array
        public string[] GetLabelList(string strSubDir)
        {
            string[] strLabels = null;
            if (m_llmClient != null && LoggedIn)
            {
                // When the client reports failure, the array is reset to null, so callers never
                // see a partly filled list.
                if (!m_llmClient.GetLabelList(strSubDir,out strLabels))
                    strLabels = null;
            }
            return strLabels;
            
        }



        //Sets the name of the label to print with
        public bool SetLabel(string strLabelName)
        {
            bool bRet=false;
            if (m_llmClient != null && LoggedIn)
            {
                // The label is loaded on the server, which sets the fields that GetFieldNames and
                // SetFieldData then work on.
                bRet = m_llmClient.GetLabel(strLabelName);
            }
            return bRet;
        }

        //Checks the maximum length a data field value may be
        public int GetFieldMaxLen(string strFieldName)
        {
            // A result of -1 means no call was made because there is no client or no login.
            int nMaxLen = -1;
            if (m_llmClient != null && LoggedIn)
            {
                nMaxLen = m_llmClient.GetFieldMaxLength(strFieldName);
            }
            return nMaxLen;
            
        }

        //Gets the variable field names on the current layout
        public string[] GetFieldNames()
        {
            string[] strFieldNames = null;
            if (m_llmClient != null && LoggedIn)
            {
                // Null is returned both when logged out and when the layout has no fields. For
                // example, with FieldCount 3 the array holds the names at indices 0, 1 and 2.
                if(m_llmClient.FieldCount>0)
                {
                    //save field names
                    strFieldNames = new string[m_llmClient.FieldCount];
                    for (int i = 0; i < m_llmClient.FieldCount; i++)
                    {
                        strFieldNames[i] = m_llmClient.GetFieldName(i);
                    }
                }
            }
            return strFieldNames;
        }

        //Gets information about a specific printer
        public bool GetPrinterByNumber(int i, ref string strName, ref string strAlias, ref string strPort)
        {
             return m_llmClient.GetPrinterByNumber(i, ref strName, ref strAlias, ref strPort);
           
        }

        //Gets a list of available printers and creates an arraylist of the PrinterInfo objects
        public bool GetPrinterList(out ArrayList alPrinterInfo)
        {
            bool bRet=false;

            alPrinterInfo = new ArrayList(); 
            if (m_llmClient != null && LoggedIn)
            {
                int[] arrNumbers = null;
                if (m_llmClient.GetPrinters(out arrNumbers))
                {
                    for (int i = 0; i < arrNumbers.Length; i++)
                    {
                        // The strings are reset for each printer so that values from the previous
                        // printer do not carry over into a failed lookup.
                        string strName = "", strAlias = "", strPort = "";
                        if (m_llmClient.GetPrinterByNumber(arrNumbers[i],
                                                        ref strName,
                                                        ref strAlias,
                                                        ref strPort))
                        {
                            PrinterInfo objPrinter = new PrinterInfo();
                            objPrinter.Number = arrNumbers[i];
                            objPrinter.Name = strName;
                            objPrinter.Alias = strAlias;
                            objPrinter.Port = strPort;

                            alPrinterInfo.Add(objPrinter);
                            bRet = true;
                        }                        
                    }
                }
            }
            return bRet;            
        }

        //Sets data into a field name that we want to print
        public void SetFieldData(string strFieldName, string strData)
        {
            if (m_llmClient != null && LoggedIn)
            {
                int nMaxLenField = m_llmClient.GetFieldMaxLength(strFieldName);
                m_llmClient.SetData(strFieldName, strData);
            }
        }

        //Prints the label, LPS will print the NUMBER of label in variable Quantity
        public int PrintJob()
        {
            int nJobNum = -1;

            if (m_llmClient != null && LoggedIn)
            {
                if (m_bStandardPrintJob)
                {
                    nJobNum = m_llmClient.PrintJob();
                }
                else if (m_bXMLResponsePrintJob)
                {
                    // Only this overload fills m_prtJobRsp, which is what XMLData and GetJobName
                    // depend on.
                    nJobNum = m_llmClient.PrintJob(out m_prtJobRsp);
                }
            }
            m_nJobNumber = nJobNum;
            return nJobNum;
        }


        //Gets the job name returned from LPS
        public string GetJobName(int nJobNumber)
        {
            string strJobName = "";

            if (m_nJobNumber == nJobNumber)
            {
                if (m_bXMLResponsePrintJob == true && m_prtJobRsp != null)
                {
                    // capture XML contents
                    byte[] bXmlBytes = Encoding.Default.GetBytes(m_prtJobRsp.XmlData);
                    MemoryStream memXMLStream = new MemoryStream(bXmlBytes);

                    System.Xml.XmlTextReader xmlReader = new System.Xml.XmlTextReader(memXMLStream);
                    // With no resolver set, the reader does not fetch external resources that the
                    // response XML might reference.
                    xmlReader.XmlResolver = null;
                    xmlReader.WhitespaceHandling = System.Xml.WhitespaceHandling.Significant;
                    // MoveToContent skips the declaration, comments and whitespace, so
                    // GetAttribute reads from the first element.
                    xmlReader.MoveToContent();
                    strJobName = xmlReader.GetAttribute("name");
                    xmlReader.Close();
                }
            }
            return strJobName;
        }

		#endregion
	}

    #region PrinterInfo Class
    /// <summary>
    /// Holds one printer's details, filled by GetPrinterList. The strings start empty rather than
    /// null.
    /// </summary>
    public class PrinterInfo : EventArgs
    {
        private string m_strName = "";
        private string m_strAlias = "";
        private string m_strPort = "";
        private int m_iNumber = 0;

        public PrinterInfo()
        {
        }

        public string Name
        {
            set { m_strName = value; }
            get { return m_strName; }
        }

        public string Alias
        {
            set { m_strAlias = value; }
            get { return m_strAlias; }
        }

        public string Port
        {
            set { m_strPort = value; }
            get { return m_strPort; }
        }

        public int Number
        {
            set { m_iNumber = value; }
            get { return m_iNumber; }
        }

    }
	#endregion
}
