using System;

namespace LabelAssist
{
	///<summary>
	/// Hold message-logging related information
	///</summary>
	/// <remarks>
	/// 1. Parameter members should be public, otherwise the data mapping 
	/// in DBMessageLog will not case-sensitive.
	/// 2. Message log type should be enum in this class.
	/// 3. App log or Audit log determined in the method of LogManager.Log(*), 
	/// doesn't determined by the RequestedService time.
	/// </remarks>
	public class MessageLog
	{
		/// <summary>
		/// Holds the enum's zero value until LogType is set.
		/// </summary>
		private MessageLogType _msgLogType;

		/// <summary>
		/// Text fields start empty, not null, so any field left unset reads back as an empty
		/// string.
		/// </summary>
		private string _userName = string.Empty;

		private string _serverName = string.Empty;

		private string _userAgent = string.Empty;

		private string _userMachineDNS = string.Empty;

		private string _userIP = string.Empty;

		private string _authentication = string.Empty;

		private string _message = string.Empty;
		
		/// <summary>
		/// LogManager.Log sets this from its sModule argument.
		/// </summary>
		public string Module = string.Empty;

		public MessageLog() {
		}

		public MessageLogType LogType {
			get { return _msgLogType; }
			set { _msgLogType = value; }
		}

		public string UserName {
			get { return _userName; }
			set	{ _userName = value; }
		}

		public string ServerName {
			get { return _serverName; }
			set {_serverName = value; }
		}

		public string UserAgent {
			get { return _userAgent; }
			set { _userAgent = value; } 
		}

		/// <summary>
		/// LogManager first fills this with the client IP. It becomes the host name only if the
		/// reverse lookup succeeds.
		/// </summary>
		public string UserMachineDNS {
			get { return _userMachineDNS; }
			set { _userMachineDNS = value; }
		}
		
		public string UserIP {
			get { return _userIP; }
			set {_userIP = value; }
		}

		public string Authentication {
			get { return _authentication; }
			set {_authentication = value; }
		}

		public string Message {
			get { return _message; }
			set { _message = value; }
		}
	}
}
