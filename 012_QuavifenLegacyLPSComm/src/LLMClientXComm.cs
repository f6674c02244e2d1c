using System;
using System.Text;
using Quavifen.Interfaces;
using Quavifen.Utilities;
using Quavifen.LLMConversion;
using Quavifen.Exceptions;
using System.Reflection;
using Quavifen.Reflection;

namespace Quavifen.LegacyLPSComm
{
	/// <summary>
	/// This class implements ILLMClientXCommMethods and provides a 
	/// way to talk to an implement LPS server and comm back and forth.
	/// </summary>
	public class LLMClientXComm : LPSComm,
		                          ILLMClientXCommMethods				
	{
		/// <summary>
		/// The maximum number of printers an LPS can know about
		/// </summary>
		protected const int MAX_PRINTER_NUM = 499;

		/// <summary>
		/// The fields returned in the printers ini from the LPS
		/// </summary>
		protected const int PRINTER_FIELD_COLUMNS = 4;

		/// <summary>
		/// For sending different formats
		/// </summary>		
		protected const string REQUEST_SEND_PAS = "\0";
		/// <summary>
		/// Each of these strings encodes to one ASCII byte (0, 1 or 2), which becomes the first
		/// byte of a send-job payload.
		/// </summary>
		protected const string REQUEST_SEND_CSV = "\x01";
		protected const string REQUEST_SEND_XML = "\x02";
	
		// these are commands as in xdefine.h in LPS
		//      
		protected const int LPS_REQ_LPSLOGIN = 517;
		/// <summary>
		/// Most response codes here are the request code plus 32768, e.g. 517 + 32768 = 33285; the
		/// send-job response codes do not follow this pattern.
		/// </summary>
		protected const int LPS_RSP_LPSLOGIN = 33285;

		protected const int LPS_REQ_LOGOUT   = 11;
		protected const int LPS_RSP_LOGOUT   = 32779;

		protected const int LPS_REQ_GETPRINTERINIEX = 520;
		protected const int LPS_RSP_GETPRINTERINIEX = 33288;
		/// <summary>
		/// An error response can arrive in place of any expected response, so ProcessCommand
		/// handles it for every request.
		/// </summary>
		protected const int LPS_RSP_SNDERRORMSG     = 32769;

		protected const int LPS_REQ_GETPRINTERCOUNT = 17;
		protected const int LPS_RSP_SNDPRINTERCOUNT = 32785;

		protected const int LPS_REQ_GETPRINTERINFO  = 18;
		protected const int LPS_RSP_RSPPRINTERINFO  = 32786;

		protected const int LPS_REQ_GETTAB = 19;
		protected const int LPS_RSP_SNDTAB = 32787;

		protected const int LPS_REQ_SNDJOB = 336;
		protected const int LPS_RSP_SNDJOB = 62000;
		
		// XML Req/Rsp
		protected const int LPS_REQ_SNDJOB_XMLRSP = 534;
		protected const int LPS_RSP_SNDJOB_XMLRSP = 62006;

		protected const int LPS_REQ_GETFORMATS = 519;
		protected const int LPS_RSP_GETFORMATS = 33287;


		/// <summary>
		/// read the last lps error message
		/// </summary>
		protected string m_strLastErr;

        /// <summary>
        /// Resrved member which is used by LLMClientXComm base classes to store the printserver info data
        /// </summary>
        protected byte[] m_byServerInfo;

		/// <summary>
		/// This event will received a error message from the LPS that there is an error
		/// from the previous command. So the event handler can get the information and do something
		/// meaningful for the calling class
		/// </summary>
		public event LPSErrorMsg LPSError;

		/// <summary>
		/// The interface object to the network comm layer. This object 
		/// will instance a network socket class for comm with the LPS
		/// </summary>
		protected ISyncClientCommMethods m_socketComm = null;
		
		/// <summary>
		/// Is the communication with the server loggged in?
		/// </summary>
		protected bool m_bLoggedIn = false;

		/// <summary>
		/// This is returned object for making commands synchronous for calling clients
		/// This comm object is used to match request with responses
		/// </summary>
		private object m_objBuffer = null;

		/// <summary>
		/// This is the default constructor
		/// </summary>
		public LLMClientXComm()
		{
			// instance up the global comm object
			// use the config file to read from it which comm object to use legacy or new
			if (m_socketComm == null)
			{
				try
				{
					// instance it up
                    object objInterface = null;
                    string strException = null;
                    string strAssemblyName = null;

                    // Any failure in this block, including reading the configuration, ends
                    // construction with an LLMLPSCommException, so no instance exists without a
                    // socket object.
                    ConfigurationHandler config = new ConfigurationHandler("LLMControlConfiguration.xml");

                    Assembly thisAssembly = Assembly.GetExecutingAssembly();
                    string strInterfaceName = "ISyncClientCommMethods";

                    // Without a configured assembly name the default socket assembly is loaded.
                    if (config.LPSSocketAssembly == null)
                    {
                        strAssemblyName = "Quavifen.LLMSocket";
                    }
                    else
                    {
                        strAssemblyName = config.LPSSocketAssembly;
                    }

                    // The loaded type must implement ISyncClientCommMethods; on failure
                    // strException carries the reason.
                    if (ReflectionHelper.LoadAssemblyByName(thisAssembly, strAssemblyName, strInterfaceName, ref objInterface, ref strException))
                    {
                        m_socketComm = (ISyncClientCommMethods)objInterface;
                    }
                    else
                    {
                        // This exception is caught just below and wrapped again, so the caller
                        // finds it as the inner exception.
                        throw new LLMLPSCommException(strException);
                    }
				}
				catch (Exception e)
				{
					LLMLPSCommException comErr = new LLMLPSCommException(e.Message, e);
					throw comErr;
				}
			}
		}

	
		#region Socket Utility methods

		/// <summary>
		/// This function logs in into the LPS via the socket object. You need to do this before you
		/// can send in any log more request like GetPrinterList or SendJob
		/// </summary>
		/// <param name="strAddr">the LPS server address</param>
		/// <param name="iPort">the port to connect to the LPS server</param>
		/// <param name="strMachineName">the machine name of this machine</param>
		/// <param name="strUserName">the username this user will log in with</param>
		/// <param name="strVersion">just a string that the LPS ignoreds</param>
		/// <returns>true if successful false otherwise</returns>
		public bool ClientLogin(string strAddr, int iPort, 
			                    string strMachineName, string strUserName, string strVersion)
		{
			bool bRetVal = false;

			try
			{
				if (m_socketComm.ConnectSocket(strAddr,iPort))
				{
					// make up the login part of the login request
					// this is terminated by \0

					string strLoginReq = strMachineName+"\0"+
						                 strUserName+"\0"+
						                 strVersion+"\0";
					// Payload is machine name, user name and version, each ASCII with a '\0'
					// terminator; non-ASCII characters become '?'. E.g. "PC", "bob", "v1" gives 3
					// + 4 + 3 = 10 bytes.
					byte[] byLoginReq = Encoding.ASCII.GetBytes(strLoginReq);

					// All three must hold: the request was written, the response was handled
					// successfully, and the login response set the logged-in flag while the socket
					// is still connected. A failed login returns false and leaves the socket open.
					if (ConstructLPSMsg(m_socketComm,MAGIC_NUMBER,LPS_REQ_LPSLOGIN,byLoginReq,byLoginReq.Length) > 0 &&
						HandleLPSResponse(m_socketComm) == ERROR_PROC_SUCCESS &&
						IsLoggedIn())
					{
						bRetVal = true;
					}
				}
			}
			catch (Exception e)
			{
				LLMLPSCommException comErr = new LLMLPSCommException(e.Message, e);
				throw comErr;
			}

			return bRetVal;
		}


		/// <summary>
		/// This function logs an user out of the LPS if already logged in and closes the socket
		/// connection and does cleanup
		/// </summary>
		public void ClientLogout()
		{
			try
			{
				// Only a connected socket gets a logout request; the socket is closed even when
				// writing the request returns 0.
				if (m_socketComm.IsConnected())
				{		
					if (ConstructLPSMsg(m_socketComm,MAGIC_NUMBER,LPS_REQ_LOGOUT,null,0) > 0)
					{
						// note result ignored - server should close socket right away no matter what
						HandleLPSResponse(m_socketComm);
					}
				
					m_socketComm.DisconnectSocket();
				}
			}
			catch (LLMSocketException lpse)
			{
				// Only socket errors are wrapped here; other exceptions reach the caller
				// unchanged.
				LLMLPSCommException comErr = new LLMLPSCommException(lpse.Message, lpse);
				throw comErr;
			}
		}


		/// <summary>
		/// This function queries the server to get a list of vailable printers the LPS is connected to
		/// </summary>
		/// <param name="strPrinters">the returned list as a 2 dint array of string[,]</param>
		/// <returns>true on success false otherwise</returns>
		public bool GetPrinterList(out string[,] strPrinters)
		{
			bool bRetVal = false;
			strPrinters = null;

			// set to null so a new value can be read
			m_objBuffer = null;

			// m_objBuffer is set only when the matching response handler succeeds; clearing it
			// first keeps an earlier request's result from being returned. This method has no
			// catch of its own, so exceptions from the helpers reach the caller as thrown.
			if (m_socketComm.IsConnected())
			{
				if (ConstructLPSMsg(m_socketComm, MAGIC_NUMBER, LPS_REQ_GETPRINTERINIEX, null, 0) > 0)
				{
					if (HandleLPSResponse(m_socketComm) == ERROR_PROC_SUCCESS &&
						m_objBuffer != null &&
						m_objBuffer.GetType().IsArray)
					{
						// The table always has MAX_PRINTER_NUM rows and PRINTER_FIELD_COLUMNS
						// columns, whatever number of printers the server reports.
						strPrinters = (string[,])m_objBuffer;
						bRetVal = true;
					}
				}
			}
			return bRetVal; 
		}



		/// <summary>
		/// This function returns a list of label formats on the LPS system that the client knows about
		/// </summary>
		/// <param name="strSubDir">the folder currently connected to. "" or null for root folder</param>
		/// <param name="strLabelList">the folders and label names in the given folder returned as a a 1d array</param>
		/// <returns></returns>
		public bool GetLabelList(string strSubDir, out string[] strLabelList)
		{
			bool bRetVal = false;
			strLabelList = null;

			// set to null so a new value can be read
			m_objBuffer = null;

			try
			{
				if (m_socketComm.IsConnected())
				{
					byte[] byFiller = null;
					int iLength = 0;
					// A null or empty folder sends no payload (length 0), which requests the root
					// folder.
					if (strSubDir != null && strSubDir.Length > 0)
					{
						strSubDir += "\0";
						byFiller = Encoding.ASCII.GetBytes(strSubDir);
						iLength = byFiller.Length;
					}
					if (ConstructLPSMsg(m_socketComm,MAGIC_NUMBER,LPS_REQ_GETFORMATS,byFiller,iLength) > 0)
					{
						if (HandleLPSResponse(m_socketComm) == ERROR_PROC_SUCCESS &&
							m_objBuffer != null &&
							m_objBuffer.GetType().IsArray)
						{
							strLabelList = (string[])m_objBuffer;
							bRetVal = true;
						}
					}	
				}
			}
			catch (Exception e)
			{
				LLMLPSCommException comErr = new LLMLPSCommException(e.Message, e);
				throw comErr;
			}

			return bRetVal; 
		}


		/// <summary>
		/// This function query the LPS server to get info on the
		/// required named label.
		/// The info is returned as a 2d string array with the following rows
		/// 0 - Name
		/// 1 - Printer
		/// 2 - Printer Port
		/// Other printer specific data may be supplied afterwards
		/// </summary>
		/// <param name="strLabelName">the full path and label name to get info from</param>
		/// <param name="strLblInfo">the returned info organized as above into a 2d string array</param>
		/// <returns></returns>
		public bool GetLabelInfo(string strLabelName, out string[,] strLblInfo)
		{
			bool bRetVal = false;
			strLblInfo = null;
			
			// set to null so a new value can be read
			m_objBuffer = null;
			
			try
			{
				if (m_socketComm.IsConnected())
				{
					// A null name becomes just the terminator, since concatenating null yields an
					// empty string.
					strLabelName += "\0";
					byte[] byFiller = Encoding.ASCII.GetBytes(strLabelName);
					if (ConstructLPSMsg(m_socketComm,MAGIC_NUMBER,LPS_REQ_GETTAB,byFiller,byFiller.Length) > 0)
					{
						if (HandleLPSResponse(m_socketComm) == ERROR_PROC_SUCCESS &&
							m_objBuffer != null &&
							m_objBuffer.GetType().IsArray)
						{
							strLblInfo = (string[,])m_objBuffer;
							bRetVal = true;
						}
					}	
				}
			}
			catch (Exception e)
			{
				LLMLPSCommException comErr = new LLMLPSCommException(e.Message, e);
				throw comErr;
			}

			return bRetVal; 
		}


		/// <summary>
		/// This function takes the job/csv data to print, the output printer, a sguggested alias
		/// and job name for the job and sends it to the LPS server
		/// </summary>
		/// <param name="strJob">the actual job to be printed - the file format spec is defined in LPS docs</param>
		/// <param name="iJobType">an integer that defines if it is job or csv or xml - 0 - 2</param>
		/// <param name="iPrinter">the index to print on</param>
		/// <param name="strAlias">the suggested alias to use typically - the LA job name</param>
		/// <param name="strJobName">another name to use</param>
		/// <param name="byJobInfo">returned parameter - not used by LLMLPSCL</param>
		/// <returns></returns>
		public bool SendJobToLPS(string strJob, int iJobType, int iPrinter, 
			string strAlias, string strJobName, out byte[] byJobInfo)
		{
			// set to null so a new value can be read
			m_objBuffer = null;

			bool bRetVal = false;
			byJobInfo = null;

			try
			{
				if (m_socketComm.IsConnected())
				{
					// keep this as a big string
					byte[] byJobType = null;

					// Type 0, 1 and 2 select the PAS, CSV and XML send formats.
					switch (iJobType)
					{
						case 0:
							byJobType = Encoding.ASCII.GetBytes(REQUEST_SEND_PAS);
							break;
						case 1:
							byJobType = Encoding.ASCII.GetBytes(REQUEST_SEND_CSV);
							break;
						case 2:
							byJobType = Encoding.ASCII.GetBytes(REQUEST_SEND_XML);
							break;
					}
					// output printer
					ushort ushtPrinter = System.Convert.ToUInt16(iPrinter);
					// Convert.ToUInt16 throws OverflowException for an index below 0 or above
					// 65535, which is wrapped below. The two bytes are in host byte order.
					byte[] byOutputPrinter = BitConverter.GetBytes(ushtPrinter);

					// build the rest
					string strConstStr = "";
					strConstStr = strAlias+"\0";
					strConstStr += strJobName+"\0";
					strConstStr += strJob+"\0";
					// Payload layout: 1 type byte, 2 printer bytes, then alias, job name and job
					// text, each '\0'-terminated. E.g. type 1, printer 3, alias "A", name "B", job
					// "x,y" gives 1 + 2 + 2 + 2 + 4 = 11 bytes.
					byte[] byVarParts = Encoding.ASCII.GetBytes(strConstStr);

					// final job data
					byte[] byFinalJobData = new byte[byOutputPrinter.Length+byJobType.Length+byVarParts.Length];
			
					// copy out the job
					byJobType.CopyTo(byFinalJobData,0);
					// The copy offsets must match the layout: type at 0, printer at 1, text from
					// 3.
					byOutputPrinter.CopyTo(byFinalJobData,byJobType.Length);
					byVarParts.CopyTo(byFinalJobData,byOutputPrinter.Length+byJobType.Length);

					// send the job
					if (ConstructLPSMsg(m_socketComm,MAGIC_NUMBER,LPS_REQ_SNDJOB,byFinalJobData,byFinalJobData.Length) > 0)
					{
						// On success byJobInfo holds the raw response payload, not parsed.
						if (HandleLPSResponse(m_socketComm) == ERROR_PROC_SUCCESS &&
							m_objBuffer != null &&
							m_objBuffer.GetType().IsArray)
						{
							byJobInfo = (byte[])m_objBuffer;
							bRetVal = true;
						}
					}
				}
			}
			catch (Exception e)
			{
				LLMLPSCommException comErr = new LLMLPSCommException(e.Message, e);
				throw comErr;
			}

			return bRetVal; 
		}


		/// <summary>
		/// This function takes the job/csv data to print, the output printer, a sguggested alias
		/// and job name for the job and sends it to the LPS server
		/// </summary>
		/// <param name="strJob">the actual job to be printed - the file format spec is defined in LPS docs</param>
		/// <param name="iJobType">an integer that defines if it is job or csv or xml - 0 - 2</param>
		/// <param name="iPrinter">the index to print on</param>
		/// <param name="strAlias">the suggested alias to use typically - the LA job name</param>
		/// <param name="strJobName">another name to use</param>
		/// <param name="byJobInfo">returned parameter - not used by LLMLPSCL</param>
		/// <returns></returns>
		public bool SendJobToLPSXML(string strJob, int iJobType, int iPrinter, 
			string strAlias, string strJobName, out byte[] byJobInfo)
		{
			// set to null so a new value can be read
			m_objBuffer = null;

			bool bRetVal = false;
			byJobInfo = null;

			try
			{
				if (m_socketComm.IsConnected())
				{
					// keep this as a big string
					byte[] byJobType = null;

					// The payload is built exactly as in SendJobToLPS; only the request code
					// differs, and ProcessCommand handles both job responses alike.
					switch (iJobType)
					{
						case 0:
							byJobType = Encoding.ASCII.GetBytes(REQUEST_SEND_PAS);
							break;
						case 1:
							byJobType = Encoding.ASCII.GetBytes(REQUEST_SEND_CSV);
							break;
						case 2:
							byJobType = Encoding.ASCII.GetBytes(REQUEST_SEND_XML);
							break;
					}
					// output printer
					ushort ushtPrinter = System.Convert.ToUInt16(iPrinter);
					byte[] byOutputPrinter = BitConverter.GetBytes(ushtPrinter);

					// build the rest
					string strConstStr = "";
					strConstStr = strAlias+"\0";
					strConstStr += strJobName+"\0";
					strConstStr += strJob+"\0";
					byte[] byVarParts = Encoding.ASCII.GetBytes(strConstStr);

					// final job data
					byte[] byFinalJobData = new byte[byOutputPrinter.Length+byJobType.Length+byVarParts.Length];
			
					// copy out the job
					byJobType.CopyTo(byFinalJobData,0);
					byOutputPrinter.CopyTo(byFinalJobData,byJobType.Length);
					byVarParts.CopyTo(byFinalJobData,byOutputPrinter.Length+byJobType.Length);

					// send the job
					if (ConstructLPSMsg(m_socketComm,MAGIC_NUMBER,LPS_REQ_SNDJOB_XMLRSP,byFinalJobData,byFinalJobData.Length) > 0)
					{
						if (HandleLPSResponse(m_socketComm) == ERROR_PROC_SUCCESS &&
							m_objBuffer != null &&
							m_objBuffer.GetType().IsArray)
						{
							byJobInfo = (byte[])m_objBuffer;
							bRetVal = true;
						}
					}
				}
			}
			catch (Exception e)
			{
				LLMLPSCommException comErr = new LLMLPSCommException(e.Message, e);
				throw comErr;
			}

			return bRetVal; 
		}

		#endregion /*Socket Utility methods*/


		#region Connection status management methods

		/// <summary>
		/// Checks if this object is logged in to the LPS
		/// </summary>
		/// <returns></returns>
		public bool IsLoggedIn()
		{
			bool bRetVal = false;

			// A dropped socket clears the flag, so after reconnecting ClientLogin must run again.
			if (m_socketComm.IsConnected() && m_bLoggedIn)
			{
				bRetVal = true;
			}
			else
			{
				m_bLoggedIn = false;
			}


			return bRetVal;
		}


		/// <summary>
		/// This function returns the last error message from the LPS based on the previous command
		/// sent - it does not reset this.
		/// </summary>
		/// <returns></returns>
		public string GetLastLPSError()
		{
			// Cleared at the start of every processed response, so this reflects only the latest
			// one.
			return m_strLastErr;
		}

		#endregion /*Connection status management methods*/

		#region Protected LPS command methods

		/// <summary>
		/// This method is implemented from base functionality - 
		/// this is called by the TranslateLPSMsg method to deal with a LPS header
		/// </summary>
		/// <param name="byHeader">the 16 byte header already read from the socket</param>
		/// <returns>an error code</returns>
		protected override int ProcessCommand(byte[] byHeader)
		{
			int iRetCode = ERROR_PROC_SUCCESS;
			bool bRetVal = false;
			// Reset for each response so an error from an earlier command is not reported for this
			// one.
			m_strLastErr = "";
			// set to null so a new value can be read
			m_objBuffer = null;
			
			// this function determines the command field of the header and calls the appropriate 
			// functions to do things
			byte[] byCmd = new byte[4];
			try
			{
				// Header bytes 4-7 hold the command and bytes 12-15 the payload length, in host
				// byte order, matching ConstructLPSMsg.
				Array.Copy(byHeader,4,byCmd,0,4);
				int iCmd = BitConverter.ToInt32(byCmd,0);

				// get the data size too from 12-16 
				// we need the data - the method we call with worry about the data
				byte[] byMsgLen = new byte[4];
				Array.Copy(byHeader,12,byMsgLen,0,4);
				int iMsgLen = BitConverter.ToInt32(byMsgLen,0);
				// A command not listed here leaves bRetVal false and yields ERROR_FAIL_PROCFAIL.
				switch (iCmd)
				{
					case LPS_RSP_LPSLOGIN:				/* server response LPS login*/
						// the m_bLoggedin flag is updated with the outcome of the login response
						bRetVal = m_bLoggedIn = DoLoginResponse(out m_byServerInfo, iMsgLen);
						break;

					case LPS_RSP_LOGOUT:
						m_bLoggedIn = false;
						bRetVal = true;
						break;

					case LPS_RSP_GETPRINTERINIEX:
						bRetVal = DoPrtIniResponse(ref m_objBuffer, iMsgLen);
						break;

					case LPS_RSP_SNDTAB:
						bRetVal = DoTabResponse(ref m_objBuffer, iMsgLen);
						break;

					case LPS_RSP_SNDJOB:					/* server rsp send job*/
					case LPS_RSP_SNDJOB_XMLRSP:				/* server rsp send		*/
						bRetVal = DoJobResponse(ref m_objBuffer, iMsgLen);
						break;

					case LPS_RSP_GETFORMATS:
						bRetVal = DoFormatResponse(ref m_objBuffer, iMsgLen);
						break;

					case LPS_RSP_SNDERRORMSG:
						// An error response always counts as a failure; the message is stored for
						// GetLastLPSError and raised through LPSError first.
						HandleLPSErrorResponse(out m_strLastErr, iMsgLen);
						bRetVal = false;
						break;
				}
				if (!bRetVal)
				{
					iRetCode = ERROR_FAIL_PROCFAIL;
				}
			}
			catch (Exception e)
			{
				// Every exception from the handlers, including ones already wrapped, is wrapped
				// again here.
				LLMLPSCommException comErr = new LLMLPSCommException(e.Message, e);
				throw comErr;
			}

			return iRetCode;
		}


		/// <summary>
		/// This method should raise the LPSError raised by an LPS command
		/// so that the calling client can read the message and react accordingly
		/// </summary>
		/// <param name="strErrMsg">the LPS error message already extracted from the data channel</param>
		protected virtual void OnLPSError(string strErrMsg)
		{
			// Handlers run synchronously while the response is being read, before the request
			// method returns.
			if (LPSError != null)
			{
				LPSError(strErrMsg, this);
			}
		}


		#endregion /*Protected LPS command methods*/

		#region Private helper methods

		/// <summary>
		/// This method extracts the buffer associated with the login response and stores it in a byte array
		/// </summary>
		/// <param name="bySvrInfo">the byte array returned</param>
		/// <param name="iMsgLen">the length of the buffer associated with the response</param>
		/// <returns></returns>
		private bool DoLoginResponse(out byte[] bySvrInfo, int iMsgLen)
		{
			bool bRetVal = false;
			bySvrInfo = null;

			try
			{
				// A zero-length login response counts as a failed login, which clears the
				// logged-in flag.
				if (m_socketComm.IsConnected() && iMsgLen > 0)
				{
					bySvrInfo = new byte[iMsgLen];
					m_socketComm.Read(ref bySvrInfo, iMsgLen);
					bRetVal = true;
				}
			}
			catch (LLMSocketException lpse)
			{
				LLMLPSCommException comErr = new LLMLPSCommException(lpse.Message, lpse);
				throw comErr;
			}

			return bRetVal;
		}


		/// <summary>
		/// Given the message length this is the printer ini response -- figure out what it contains
		/// </summary>
		/// <param name="objBuf">  the object will contain the char buffer</param>
		/// <param name="iMsgLen">the length of the message</param>
		/// <returns></returns>
		private bool DoPrtIniResponse(ref object objBuf, int iMsgLen)
		{
			bool bRetVal = false;
			
			try
			{
				if (m_socketComm.IsConnected() && iMsgLen > 0)
				{
					//  convert to string
					string strRcvPrtIni = new string(GetStreamAsCharArray(m_socketComm, iMsgLen));
					// pass it onto the parser
					if (strRcvPrtIni.Length > 0)
					{
						// The table is allocated at full size, 499 rows by 4 columns, before
						// parsing.
						string[,] strPrinters = new string[MAX_PRINTER_NUM,PRINTER_FIELD_COLUMNS];
						
						// the parse object
						LLMParse parserExtr = new LLMParse();

						parserExtr.ParsePrinterIni(strRcvPrtIni,ref strPrinters);
						objBuf = strPrinters;
						bRetVal = true;
					}
				}				
			}
			catch (LLMParseException lpse)
			{
				// Only parser errors are wrapped here; socket errors from the read pass up to
				// ProcessCommand, which wraps every exception.
				LLMLPSCommException comErr = new LLMLPSCommException(lpse.Message, lpse);
				throw comErr;
			}

			return bRetVal;
		}


		/// <summary>
		/// Given the message length this is the table info response -- figure out what it contains
		/// </summary>
		/// <param name="objBuf"></param>
		/// <param name="iMsgLen"></param>
		/// <returns></returns>
		private bool DoTabResponse(ref object objBuf, int iMsgLen)
		{
			bool bRetVal = false;

			try
			{
				if (m_socketComm.IsConnected() && iMsgLen > 0)
				{
					//  convert to string
					string strRcvTabInfo = new string(GetStreamAsCharArray(m_socketComm, iMsgLen));
					// pass it onto the parser
					if (strRcvTabInfo.Length > 0)
					{
						string[,] strTabInfo = null;

						// the parse object
						LLMParse parserExtr = new LLMParse();

						parserExtr.ParseTabInfo(strRcvTabInfo,out strTabInfo);
						objBuf = strTabInfo;
						bRetVal = true;
					}
				}				
			}
			catch (LLMParseException lpse)
			{
				LLMLPSCommException comErr = new LLMLPSCommException(lpse.Message, lpse);
				throw comErr;
			}
			return bRetVal;
		}


		/// <summary>
		/// Given the message length this is the job command response -- return the result
		/// </summary>
		/// <param name="objBuf"></param>
		/// <param name="iMsgLen"></param>
		/// <returns></returns>
		private bool DoJobResponse(ref object objBuf, int iMsgLen)
		{
			bool bRetVal = false;

			try
			{
				if (m_socketComm.IsConnected() && iMsgLen > 0)
				{
					byte[] byJobInfo = new byte[iMsgLen];
					// The payload is returned raw; its content is not interpreted here.
					m_socketComm.Read(ref byJobInfo, iMsgLen);
					objBuf = byJobInfo;
					bRetVal = true;
				}				
			}
			catch (LLMSocketException lpse)
			{
				LLMLPSCommException comErr = new LLMLPSCommException(lpse.Message, lpse);
				throw comErr;
			}

			return bRetVal;
		}


		/// <summary>
		/// Given the message length this is the printer job response -- return the result
		/// </summary>
		/// <param name="objBuf"></param>
		/// <param name="iMsgLen"></param>
		/// <returns></returns>
		private bool DoFormatResponse(ref object objBuf, int iMsgLen)
		{
			bool bRetVal = false;

			// Unlike the other handlers this does not check the connection or length first; a zero
			// length yields an empty string and a false result.
			try
			{
                //  convert to string
                string strRcvLabels = new string(GetStreamAsCharArray(m_socketComm, iMsgLen));
				// pass it onto the parser
				if (strRcvLabels.Length > 0)
				{
					string[] strLabels = null;
						
					// the parse object
					LLMParse parserExtr = new LLMParse();

					parserExtr.ParseLabelList(strRcvLabels,out strLabels);
					objBuf = strLabels;
					bRetVal = true;				
				}
			}
			catch (LLMParseException lpse)
			{
				LLMLPSCommException comErr = new LLMLPSCommException(lpse.Message, lpse);
				throw comErr;
			}
			return bRetVal;
		}


		/// <summary>
		/// Given the message length and the comm object extract the actual message from 
		/// the comm chanel and fire an event with the content
		/// </summary>
		/// <param name="strLastErrMsg">the last error returned by the LPS</param>
		/// <param name="iMsgLen">the length of the response message</param>
		private void HandleLPSErrorResponse(out string strLastErrMsg, int iMsgLen)
		{
			strLastErrMsg = null;

			// With nothing to read, strLastErrMsg stays null and no event is raised.
			if (m_socketComm.IsConnected() && iMsgLen > 0)
			{
                //  convert to string
                strLastErrMsg = new string(GetStreamAsCharArray(m_socketComm, iMsgLen));
				if (strLastErrMsg != null && strLastErrMsg.Length > 0)
				{
					// fire an event with it
					OnLPSError(strLastErrMsg);
				}
			}
		}


		#endregion /*Private helper methods*/

	}
}
