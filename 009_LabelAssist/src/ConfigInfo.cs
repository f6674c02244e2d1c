namespace LabelAssist
{
	///<summary>
	/// Holds various configuration data from config files.
	/// Config files contain location of db connection string, labels directories among other info
	///</summary>
	public class ConfigInfo
	{
		// Location of db connection string
		private string _connectString =string.Empty;

		//(((((----- AddDataMan AppSetting Variables begin -----))))))
		//set this app config	<add key="LabelName" value="c:\TEMP\04MaterialMgmt\SamLabels3QA.xml"/>
		//where labels are stored relative to web site
		private string _labelName = string.Empty;

		//set this app config	<add key="LabelsPath" value="c:\TEMP\04MaterialMgmt\"/>
		private string _labelsPath = string.Empty;

		//set this app config	<add key="layoutPath" value="c:\TEMP\04MaterialMgmt\lblTest5.ldf"/>
		private string _layoutPath = string.Empty;

		//set this app config	<add key="dropDirectory" value="c:\TEMP\04MaterialMgmt\"/>
		private string _dropDirectory = string.Empty;

		//set this app config	<add key="printerPath" value="c:\TEMP\04MaterialMgmt\bwprint.exe"/>
		private string _printerPath = string.Empty;

		//set this app config	<add key="LabelDTD" value="c:\TEMP\04MaterialMgmt\SAMBarcodeLabel.dtd"/>
		private string _labelDtd = string.Empty;

		//set this app config <add key="PrintNo" value="3F3"/>
		private string _printerNumber = string.Empty;
		//(((((----- AddDataMan AppSetting Variables end -----))))))

		private string _lpsSvrIP = "127.0.0.1";

		private string _lpsSrvPort = "2347";
	
		//Wait time to simulate step for a simple Printer print page
		private int _samplePrintWaitTime = 5;

		//Wait time to simulate step for a "per" simple Printer print page
		private int _perPageWaitTime = 3;

		/// <summary>
		/// Defaults to 23. The setter accepts any int, including zero or negative values.
		/// </summary>
		private int _defaultExpireDeltaMonths = 23;

		/// <summary>
		/// Every path and the connection string start empty. Nothing is read from config here, so
		/// callers must assign them.
		/// </summary>
		public ConfigInfo()
		{
		}

		public string LPSServerIP {
			get {return _lpsSvrIP; }
			set {this._lpsSvrIP = value; }
		}

		public string LPSServerPort {
			get {return _lpsSrvPort;}
			set {this._lpsSrvPort = value; }
		}

		/// <summary>
		/// The DB classes build their connections from Global.DBConnectionString with the site ID,
		/// not from this property.
		/// </summary>
		public string ConnectString 
		{
			get {return _connectString; }
			set {this._connectString = value; }
		}

		public string LabelName {
			get {return _labelName;}
			set {this._labelName = value;}
		}

		public string LabelsPath {
			get	{return _labelsPath;}
			set	{this._labelsPath = value;}
		}

		public string LayoutPath {
			get {return _layoutPath;}
			set {this._layoutPath = value;}
		}

		public string DropDirectory {
			get {return _dropDirectory;}
			set {this._dropDirectory = value;}
		}

		public string PrinterPath {
			get {return _printerPath;}
			set {this._printerPath = value;}
		}

		public string LabelDtd {
			get {return _labelDtd;}
			set {this._labelDtd = value;}
		}

		public string PrinterNumber {
			get {return _printerNumber;}
			set {this._printerNumber = value;}
		}

		/// <summary>
		/// Defaults are 5 and 3. These are plain ints with no unit or range enforced.
		/// </summary>
		public int SamplePrintWaitTime { 
			get {return _samplePrintWaitTime;}
			set {this._samplePrintWaitTime = value;}
		}
		
		public int PerPageWaitTime { 
			get {return _perPageWaitTime;}
			set {this._perPageWaitTime = value;}
		}

		public int DefaultExpireDeltaMonths {
			get {return _defaultExpireDeltaMonths;}
			set {_defaultExpireDeltaMonths = value;}
		}
	}
}
