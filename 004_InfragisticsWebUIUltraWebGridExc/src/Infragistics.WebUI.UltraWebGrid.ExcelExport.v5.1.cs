namespace Infragistics.WebUI.UltraWebGrid.ExcelExport
{
	using System;
	using System.ComponentModel;
	using System.IO;
	using System.Runtime.CompilerServices;
	using System.Security.Permissions;
	using System.Text;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using Infragistics.WebUI.UltraWebGrid;
	using Infragistics.WebUI.Shared;
	using Infragistics.Excel;

	/// <summary>
	/// <para class="body">A server control used to export the layout and data of an associated UltraWebGrid control to Excel.  The UltraWebGridExcelExporter uses the basic functionality of an Excel spreadsheet and as such, only allows export of text and not the ability to format the cell contents. 
	/// The resulting Excel file can be streamed directly to the requesting browser or it can be used as a data entry source by the user. This value is access as a read/write property of a UltraWebGridExcelExporter control.</para>
	/// </summary>
	[DefaultEvent("BeginExport"), ToolboxData("<{0}:UltraWebGridExcelExporter runat='server'></{0}:UltraWebGridExcelExporter>"), 
		LicenseProvider(typeof(UltraLicenseProvider)), 
		DefaultProperty("ExportMode"), 
		UltraGridExcelExporterLicense("UltraWebGridExcelExporter"),
	Infragistics.WebUI.Design.IntellisenseTargetNamespaceAttribute("http://schemas.infragistics.com/ASPNET/WebControls/ExcelExporter") 
		]
	
	public class UltraWebGridExcelExporter : Control, IUltraLicensedComponent, IDisposable, IGenerateGridExportEvents
	{
		const string DefaultFileExtension = ".XLS";

		static String DefaultWorksheetName = SR.GetString("Worksheet_Default");

		private static StringBuilder DownloadDisposition = new StringBuilder("attachment; filename=");
		private static StringBuilder InBrowserDisposition = new StringBuilder("inline; filename=");

		private static StringBuilder DefaultExcelStartColumn = new StringBuilder("A");

		UltraLicense license = null;

		private byte[] rawBiff;
		private ExcelExporterImpl impl = null;
		private bool isInitd = false;
		private ExportMode exportMode = ExportMode.Download;
		private String worksheetName;
		private String downloadFileName;
		private int  exportStartCol;
		private int  exportStartRow;
		private String exportedGridID;
		private FireExportEvent[] onEventMethods;
		/// <summary>
		/// Creates an instance of <see cref="UltraWebGridExcelExporter"/> class.
		/// </summary>
		public UltraWebGridExcelExporter() : base()
		{
			// The order of this array is how the export implementation finds each handler, so
			// entries must not be reordered, added or removed without matching changes there.
			onEventMethods = new FireExportEvent[]{
													  new FireExportEvent(_onBeginExport),
													  new FireExportEvent(_onInitializeRow),
													  new FireExportEvent(_onInitializeColumn),
													  new FireExportEvent(_onRowExporting),
													  new FireExportEvent(_onRowExported),
													  new FireExportEvent(_onSummaryRowExporting),
													  new FireExportEvent(_onSummaryRowExported),
													  new FireExportEvent(_onHeaderRowExporting),
													  new FireExportEvent(_onHeaderRowExported),
													  new FireExportEvent(_onCellExporting),
													  new FireExportEvent(_onCellExported),
													  new FireExportEvent(_onHeaderCellExporting),
													  new FireExportEvent(_onHeaderCellExported),
													  new FireExportEvent(_onSummaryCellExporting),
													  new FireExportEvent(_onSummaryCellExported),
													  new FireExportEvent(_onEndExport)};
			// Throws a LicenseException if the component is not licensed, so construction itself
			// fails.
			license = (UltraLicense)LicenseManager.Validate(typeof(UltraWebGridExcelExporter), this);
			exportedGridID = null;
			worksheetName = UltraWebGridExcelExporter.DefaultWorksheetName;
			downloadFileName = String.Empty;
			exportStartCol = 0;
			exportStartRow = 0;
			exportMode = ExportMode.Download;
			// Init turns on NameValidating for later name changes; Load reloads the properties
			// from view state.
			Init += new EventHandler(Control_Init);
			Load += new EventHandler(FreshenProperties);
		}
		
		/// <summary>
		/// Creates an instance of <see cref="UltraWebGridExcelExporter"/> class.
		/// </summary>
		/// <param name="id">ID of the control</param>
		public UltraWebGridExcelExporter(string id) : this()
		{
			this.ID = id;
		}

		/// <summary>
		///	Indicates whether this UltraWebGridExcelExporter has already made a call to Export.  
		/// </summary>
		protected bool ExportCalled
		{
			get
			{
				// exportedGridID is non-null only from Export until Render has streamed the file.
				return exportedGridID != null;
			}
		}

		void IDisposable.Dispose()
		{
			// The license is released once and the field set to null, so a second Dispose skips
			// it.
			if (license != null)
			{
				license.Dispose();
				license = null;
			}

			base.Dispose();
		}

		UltraLicense IUltraLicensedComponent.License
		{
			get
			{
				return license;
			}
		}
		#region UltraWebNotSupported (work around sited copmonent design-time support)

		/// <summary>
		/// <para class="body">Useless "pseudo-property" that is an artifact of Sited Componet support and is only around to display information about the UltraGrid.</para>
		/// <para class="body">You should ignore this property, it is annoying, but unavoidable.</para>
		/// </summary>
		[Editor("Infragistics.WebUI.Shared.AboutDialogEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor)), DesignOnly(true), LocalizedCategory("LC_Design"), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ParenthesizePropertyName(true), LocalizedDescription("LD_UltraWebGridExcelExporter_P_AboutGetReturn")]
		public object About
		{
			get
			{
				return null;
			}
		}
		#endregion

		/// <summary>
		/// An enumerated value that get/sets when an Excel export takes place. This property
		/// controls whether a resulting Excel file should be streamed directly to the requesting
		/// browser or opened for editing via user interaction.
		/// </summary>
		[LocalizedCategory("LC_Behavior"), Bindable(true), DefaultValue(ExportMode.Download), LocalizedDescription("LD_Behavior_P_ExportMode")]
		public ExportMode ExportMode
		{
			get 
			{ 
				// View state, once set, overrides the field on every read, so a value set on an
				// earlier request survives postback.
				if( this.ViewState[ "xM" ] != null )
					this.exportMode = (ExportMode) this.ViewState[ "xM" ];
					
				return this.exportMode; 
			}
			set
			{
				// If storing the value in view state throws InvalidCastException, the mode falls
				// back to Download.
				try
				{
					this.exportMode = value;
					
					this.ViewState[ "xM" ] = this.exportMode;
				}
				catch ( InvalidCastException )
				{
					this.exportMode = ExportMode.Download;
				}
			}
		}
		
		/// <summary>
		/// Configures the name given to a resulting Excel spreadsheet.  Its 
		/// default value is "Sheet1"
		/// </summary>
		[LocalizedDescription("LD_Behavior_P_WorksheetName"), LocalizedCategory("LC_Behavior"), 
			DefaultValue("Sheet1"), Bindable(true)]
		public string WorksheetName
		{
			get 
			{
				if( this.ViewState[ "wN" ] != null )
					this.worksheetName = (string) this.ViewState[ "wN" ];

				return this.worksheetName; 
			}
			set
			{
				// Null, empty or whitespace-only names restore the default worksheet name and
				// clear the view state entry.
				if ( null != value && value.Trim().Length > 0 )
				{
					String candidateName = RemoveBadNameChars(value);
                    
					bool ok = true;
					if ( isInitd )
					{
						NameValidatingEventArgs argsValidator = new NameValidatingEventArgs("WorksheetName", this.worksheetName, value, candidateName);
						ok = OnNameValidating(argsValidator);
						// The name the handler approves is taken even when it differs from the
						// cleaned candidate, and it is stored only if the handler did not cancel.
						candidateName = argsValidator.ApprovedName;
					}
					if ( ok )
					{
						this.worksheetName = candidateName;
						this.ViewState[ "wN" ] = this.worksheetName;
					}
				}
				else
				{
					this.worksheetName = UltraWebGridExcelExporter.DefaultWorksheetName;
					this.ViewState["wN"] = null;
				}
			}
		}
		/// <summary>
		/// Configures the recommended file name given to a resulting Excel 
		/// spreadsheet.  This value may be ignored by the user and instead 
		/// substitute the value of the exported grid's UltraWebGrid.ID 
		/// property, if the user the DownloadFileName value was not 
		/// specified.
		/// This property is only used if the <see cref="ExportMode"/> is 
		/// ExportMode.Download.
		/// </summary>
		[Bindable(true), DefaultValue(""), LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_Behavior_P_DownloadName")]
		public string DownloadName
		{
			get 
			{
				if( this.ViewState[ "dN" ] != null )
					this.downloadFileName = (string) this.ViewState[ "dN" ];

				return this.downloadFileName; 
			}
			set
			{
				if ( null != value && value.Length > 0 )
				{
					String candidateName = RemoveBadFileChars(value);
                      
					bool ok = true;

					// The extension check is case-insensitive through ToUpper, so "data.xls" is
					// kept as is, while "data.csv" becomes "data.XLS" and "data" becomes
					// "data.XLS".
					if (!candidateName.ToUpper().EndsWith(UltraWebGridExcelExporter.DefaultFileExtension))
					{
						int extPos = candidateName.LastIndexOf('.');
						if(-1 != extPos)
						{
							// Only the last extension is stripped, so "a.b.txt" becomes "a.b.XLS".
							candidateName = candidateName.Remove(extPos, candidateName.Length - extPos);
						}
						candidateName += UltraWebGridExcelExporter.DefaultFileExtension;
					}

					// NameValidating is raised only after Init, so names set earlier, such as
					// values from declarative markup, are stored without the event.
					if ( isInitd )
					{
						NameValidatingEventArgs argsValidator = new NameValidatingEventArgs("DownloadName", this.downloadFileName, value, candidateName);
						ok = OnNameValidating(argsValidator);
						// The handler can replace the cleaned name through ApprovedName; that
						// replacement is stored without being passed through RemoveBadFileChars
						// again.
						candidateName = argsValidator.ApprovedName;
					}
					if ( ok )
					{
						this.downloadFileName = candidateName;
						this.ViewState[ "dN" ] = this.downloadFileName;
					}
				}
				else
				{
					this.downloadFileName = String.Empty;
					this.ViewState[ "dN" ] = null;
				}
			}
		}
		/// <summary>
		/// Configures the row that data should be exported starting at.
		/// A value of 1 (one) specifies the first row in the Microsoft Excel 
		/// file.  The number of rows in an Excel spreadsheet is fixed at 65536.
		/// The properties ExcelStartRow and <see cref="ExcelStartColumn"/> are 
		/// used together to configure the location from which exported data 
		/// is inserted.
		/// </summary>
		[LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_Behavior_P_ExcelStartRow"), Bindable(true), DefaultValue(1)]
		public int ExcelStartRow
		{
			get 
			{
				object vsExportStartRow = this.ViewState[ "sR" ];
				if ( null != vsExportStartRow )
				{
					this.exportStartRow = (int)vsExportStartRow;
				}
				// The backing field is 0-based and the property is 1-based, so a stored 0 reads
				// back as 1; the result is clamped to 1..65536 even if the stored value came from
				// view state out of range.
				return Math.Min(Math.Max(this.exportStartRow + 1, 1), 65536);
			}
			set
			{
				// Values below 1 become row 1 and values above 65536 become row 65536, so 0 and -5
				// both store 0, and 70000 stores 65535.
				this.exportStartRow = Math.Min(Math.Max(1, value), 65536) - 1; // Convert to zero based
				this.ViewState[ "sR" ] = this.exportStartRow;
			}
		}
		/// <summary>
		/// Configures the column that data should be exported starting at.
		/// A value of "A" specifies the first column in the Microsoft Excel 
		/// file.  The number of columns in an Excel spreadsheet is fixed at 
		/// 255, which is less than the column names sometimes thought of as 
		/// available AA to IV.  The properties ExcelStartColumn and 
		/// <see cref="ExcelStartRow"/> are used together to configure the 
		/// location from which exported data is inserted.
		/// </summary>
		[LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_Behavior_P_ExcelStartColumn"), Bindable(true), DefaultValue("A")] 
		public string ExcelStartColumn
		{
			get 
			{
				object vsExportStartCol = this.ViewState[ "sC" ];
				if ( null != vsExportStartCol )
				{
					this.exportStartCol = (int)vsExportStartCol;
				}
				// The stored value is a 0-based column index, converted back to letters on every
				// read.
				return ConvertZeroBasedToExcelColumn(this.exportStartCol);
			}
			set
			{
				if ( null != value )
				{
					// Letters are parsed to a 0-based index; an empty or unparsable string gives
					// 0, which reads back as "A".
					this.exportStartCol = ConvertExcelColumnToZeroBased(value); 
					this.ViewState[ "sC" ] = this.exportStartCol;
				}
				else
				{
					// A null value resets the field to 0 but leaves any earlier view state entry
					// in place, so the next get reloads that stored column.
					this.exportStartCol = 0;
				}
			}
		}

		/// <summary>
		/// <para class="deprecated">This feature of UltraWebGridExcelExporter is Deprecated.</para> 
		/// Normally hides the UltraWebGridExcelExporter. 
		/// For this release of the UltraWebGridExcelExporter, this 
		/// method always returns true.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public override bool Visible
		{
			get
			{
				return true;
			}
			set
			{

			}
		}

		private void Control_Init(object sender, EventArgs args)
		{
			this.isInitd = true;
		}

		private void FreshenProperties(Object sender, EventArgs args)
		{
			// Reading each property pulls any value saved in view state into its backing field;
			// Render and Export read the fields directly, so this must run on Load before either.
			string candidateName = this.DownloadName;
			ExportMode em = this.ExportMode;
			string sc = this.ExcelStartColumn;
			int  sr = this.ExcelStartRow;
			string worksheetName = this.WorksheetName;
		}
		/// <summary>
		/// <para class="body">Used to remove characters that Excel can not handle from the value specified for DownloadName or WorksheetName. below:
		///		<ul>
		///			<li>Worksheet names in Excel are case-insensitive.</li>
		///			<li>Worksheet names cannot contain any of the characters: \ / * ? : [ ].</li>
		///			<li>Worksheet names cannot be blank.</li>
		///			<li>Worksheet names cannot be “History” - reserved word.</li>
		///			<li>Worksheet names must be less than 32 characters in length.</li>
		///			<li>Worksheet names cannot start or end with an apostrophe.</li>
		///			<li>Worksheet names must be unique within a workbook, this means that ‘Sheet1’ and ‘sheet1’ are the same name.</li>
		///		</ul></para>
		/// </summary>
		/// <param name="candidate">The name that can not be used until after it is explicitly permitted.</param>
		/// <returns>
		/// The approved name derived from the candidate name.
		/// </returns>
		protected virtual string RemoveBadNameChars(string candidate)
		{
			return RemoveBadFileChars(candidate);
		}

		private string RemoveBadFileChars(string candidate)
		{
			StringBuilder approved = new StringBuilder();
			// Only the first 32 input characters are examined, so the result is at most 32
			// characters long and may be shorter once characters are dropped.
			for ( int candidateIndex = 0, lim = Math.Min(candidate.Length, 32); candidateIndex < lim; candidateIndex++ )
			{
				// Only letters, digits and '.' survive; spaces, underscores and other punctuation
				// are dropped, so "my file.xls" becomes "myfile.xls".
				if ( Char.IsLetterOrDigit(candidate, candidateIndex) || candidate[candidateIndex] == '.' )
					approved.Append(candidate[candidateIndex]);
				// But discard leading path information.
				if ( candidate[candidateIndex] == '\\' || candidate[candidateIndex] == '/' )
					approved.Remove(0, approved.Length); 
			}

			return approved.ToString();
		}

		private string ConvertZeroBasedToExcelColumn(int zeroBasedCol)
		{
			StringBuilder excelCol = UltraWebGridExcelExporter.DefaultExcelStartColumn;
			// Single letters cover indexes 0..25; Math.Max keeps a negative index at "A".
			if (zeroBasedCol < 26)
			{
				excelCol = new StringBuilder();
				excelCol.Append((char)('A' + Math.Max(0, zeroBasedCol)));
			}
			else if (zeroBasedCol < 256)
			{
				excelCol = new StringBuilder();
				excelCol.Append((char)('A' + zeroBasedCol / 26 - 1));
				excelCol.Append((char)('A' + Math.Max(0, zeroBasedCol % 26)));
			}
			// Indexes of 256 and above fall through and return "A", the shared default builder,
			// which is only read here and never appended to.
			return excelCol.ToString();
		}
		
		private int ConvertExcelColumnToZeroBased(string excelCol)
		{
			int zeroBasedCol = 0;
			excelCol = excelCol.ToUpper();
			if (excelCol.Length == 1)
			{
				// A single character outside 'A'..'Z' maps to 0, so "a" (after upper-casing), "A",
				// "1" and "[" all give column 0.
				zeroBasedCol = Math.Max(0, excelCol[0] - 'A');
				zeroBasedCol = zeroBasedCol > 25 ? 0 : zeroBasedCol;
			}
			else if(excelCol.Length == 2)
			{
				// The first letter of a two-letter name counts 1-based, so "AB" gives col1 = 1 and
				// 1*26 + 1 = 27; letters past 'I' make col1 -1, and the whole name then maps to 0.
				int col1 = Math.Max(0, excelCol[0] - 'A' + 1);
				col1 = col1 > 9 ? -1 : col1;
				zeroBasedCol = Math.Max(0, excelCol[1] - 'A');
				zeroBasedCol = zeroBasedCol > 25 ? 0 : zeroBasedCol;
				// "IV" gives 9*26 + 21 = 255, the largest index the converter accepts; a first
				// letter after 'I' yields column 0 instead of an out-of-range index.
				zeroBasedCol = -1 == col1 ? 0 : col1 * 26 + zeroBasedCol;
			}
			return zeroBasedCol;
		}

		/// <summary>
		/// Overrides the base Control.Render method to either stream a resulting Excel file directly to the 
		/// requesting browser and end the current HttpResponse or output 0 bytes of output text.
		/// </summary>
		protected override void Render(HtmlTextWriter output)
		{
			// Only export if Export has been called, and we aren't in design-mode.
			if ( this.ExportCalled && (null == Site || !Site.DesignMode) )
			{
				// Render reads the backing field, not the ExportMode property, so it relies on the
				// Load step to have refreshed the field from view state.
				if ( ExportMode.None != this.exportMode )
				{
					// Reset the response
					try
					{
						// Clearing any page output already buffered keeps the spreadsheet bytes
						// from being mixed with HTML in the response.
						Page.Response.ClearContent();
						Page.Response.ClearHeaders();
					}
					catch ( HttpException )
					{
						/* Couldn't clean content or headers because the
						 * page is closing.  This exception must be
						 * "swallowed" and "ignored".
						 */
					}

					// Ensure valid fileName
					string fileName = this.downloadFileName;
					// A name shorter than five characters cannot hold anything before ".XLS", so
					// the grid ID is used instead, e.g. grid "Grid1" gives "GRID1.XLS"; an empty
					// DownloadName takes this path.
					if ( fileName.Length < 5 )
					{
						// Construct file name
						fileName = this.exportedGridID.ToUpper() + UltraWebGridExcelExporter.DefaultFileExtension;
					}

					// Figure disposition and content-type
					StringBuilder contentDisposition = null;
					// Only Download and InBrowser set a disposition; for any other mode that is
					// not None, contentDisposition stays null when the header is added.
					if ( ExportMode.Download == this.exportMode )
					{
						contentDisposition = new StringBuilder(UltraWebGridExcelExporter.DownloadDisposition.ToString());
						Page.Response.ContentType = "application/ms-excel";
					}
					else if ( ExportMode.InBrowser == this.exportMode )
					{
						contentDisposition = new StringBuilder(UltraWebGridExcelExporter.InBrowserDisposition.ToString());
						Page.Response.ContentType = "application/vnd.ms-excel";
					}

					// Send response
					Page.Response.AddHeader("content-disposition", contentDisposition.Append(fileName).ToString());
					Page.Response.Buffer = true;
					Page.Response.BinaryWrite(this.rawBiff);
					Page.Response.Flush();

					// Clear export status
					this.exportedGridID = null;

					// Response.End aborts the rest of the page lifecycle, so no page markup is
					// written after the file.
					Page.Response.End();

					// Clear page in case of a Transfer and prevent further processing.
					Page.Controls.Clear();
				}
			}
			else if ( null != Site && Site.DesignMode )
			{
				output.WriteLine("<table cellspacing=\"5\" border=\"1\"><tr><td bgcolor=\"cyan\">");
				output.WriteLine("<b>Infragistics UltraGrid<sup>TM</sup> Exporter</b>&nbsp;(application/ms-excel)</b>");
				output.WriteLine("</td></tr></table>");
			}
		}
		/// <summary>
		/// This method is called by exporter and is not intended for public use.
		/// </summary>
		/// <remarks>
		/// <para class="body"> This gets called at the beginning of the export.  It performs initial setup for the export. </para>
		/// <para class="body"> The rows parameter collection contains rows that WILL be exported. Generally, you should
		/// consider the rows parameter as read only. The helper object obtained from the exporter will keep track
		/// of what is in the rows parameter. Modifications to the actual row data may be contained in the underlying 
		/// data sources. Hence, it may be simpler to obtain the original data reader and iterate over that rather 
		/// than the rows collection passed into this method.</para>
		/// </remarks>
		/// <param name="exportHelper">not used</param>
		/// <param name="exportLayout">The layout of the grid we're exporting</param>
		/// <param name="rows">The rows we will export (read only)</param>
		internal void BeginExportInternal(UltraGridExporterHelper exportHelper, UltraGridLayout exportLayout, RowsCollection rows)
		{
			// impl is created by Export before the grid calls back, so these internal methods
			// throw NullReferenceException if reached without an Export.
			this.impl.BeginExport(exportLayout, rows);
		}

		/// <summary>
		/// This method is called by exporter and is not intended for public use.
		/// </summary>
		/// <remarks>
		/// 		This is called to export single row. This method is recursive.
		/// </remarks>
		/// <param name="exportHelper">not used</param>
		/// <param name="row">The row to export</param>
		/// <param name="processRowParams">ancillary parameters</param>
		internal void ProcessGridRowInternal(UltraGridExporterHelper exportHelper, UltraGridRow row, ProcessRowParams processRowParams)
		{
			this.impl.ProcessGridRow(row, processRowParams);
		}

		/// <summary>
		/// This method is called by exporter and is not intended for public use.
		/// </summary>
		/// <remarks>
		/// <para class="body">This handles any final wrap-up required and releases any resource obtained
		/// during the entire process of export. </para>
		/// </remarks>
		/// <param name="exportHelper">not used</param>
		/// <param name="cancelled">True if export has been cancelled.</param>
		internal void EndExportInternal(UltraGridExporterHelper exportHelper, bool cancelled)
		{
			this.impl.EndExport(cancelled);
		}

		/// <summary>
		/// Saves the excel layout to the specified physical file on the server.  There is no request/response
		/// involved when this method is called.
		/// </summary>
		/// <param name="grid">The ultrawebgrid that should be exported</param>
		/// <param name="fileSpec">The physical path on the web server that the exported file should be saved to</param>
		///	See <see cref="Workbook.Save"/> and <see cref="BIFF8Writer.WriteWorkbookToFile"/>
		public Workbook Export(UltraWebGrid grid, string fileSpec)
		{
			Workbook workbook = Export(grid);
			// The workbook is written to the path, but null is returned, not the workbook.
			BIFF8Writer.WriteWorkbookToFile(workbook, fileSpec);

			return null;
		}

		/// <summary>
		/// Saves the excel layout to the specified <see cref="Stream"/>.  There is no request/response
		/// involved when this method is called.
		/// </summary>
		/// <param name="grid">The UltraWebGrid that should be exported</param>
		/// <param name="sink">The stream to receive the Excel output of the exported grid</param>
		///	See <see cref="Workbook.Save"/> and <see cref="BIFF8Writer.WriteWorkbookToStream"/>
		public Workbook Export(UltraWebGrid grid, Stream sink)
		{
			// The sink is checked before any export work, so a null stream leaves no export state
			// set.
			if ( null == sink )
			{
				throw new ArgumentNullException("sink");
			}
			Workbook workbook = Export(grid);
			// As with the file overload, the workbook is written and null is returned.
			BIFF8Writer.WriteWorkbookToStream(workbook, sink);

			return null;
		}

		/// <summary>
		/// Export a UltraWebGrid to a newly created Saves the excel layout to the specified <see cref="Stream"/>.  There is no request/response.
		/// and has no worksheets. The <see cref="ExcelStartRow"/>, <see cref="ExcelStartColumn"/> and 
		/// <see cref="WorksheetName"/> properties of this UltraWebGridExceExporter object are referenced during this operation.
		/// </summary>
		/// <param name="grid">The UltraWebGrid that should be exported</param>
		/// <returns>The newly created workbook with the worksheet added</returns>
		public Workbook Export(UltraWebGrid grid)
		{
			Workbook workbook = new Workbook();
			// A new workbook has no sheets, so one named WorksheetName is added and it becomes the
			// active worksheet the export writes to.
			workbook.Worksheets.Add(this.worksheetName);

			// Uses the 0-based backing fields, so ExcelStartRow 1 and ExcelStartColumn "A" place
			// the grid at cell (0, 0).
			return Export(grid, workbook.ActiveWorksheet, this.exportStartRow, this.exportStartCol);
		}

		/// <summary>
		/// Export a UltraWebGrid to a newly created Saves the excel layout to the specified <see cref="Stream"/>.  There is no request/response.
		/// but has no worksheets. The <see cref="ExcelStartRow"/>, <see cref="ExcelStartColumn"/> and 
		/// <see cref="WorksheetName"/> or the empty workbook and / or worksheet will have properties of this UltraWebGridExceExporter 
		/// object are referenced during this operation.
		/// </summary>
		/// <param name="grid">The UltraWebGrid that should be exported</param>
		/// <param name="workbook">The Excel workbook to receive the UltraWebGrid that should be exported</param>
		/// <returns>The newly created workbook with the worksheet added</returns>
		public Workbook Export(UltraWebGrid grid, Workbook workbook)
		{
			// A sheet is added only when the workbook has no active one; otherwise the grid goes
			// into the current active sheet.
			if ( null == workbook.ActiveWorksheet )
				workbook.Worksheets.Add(this.worksheetName);

			return Export(grid, workbook.ActiveWorksheet, this.exportStartRow, this.exportStartCol);
		}

		/// <summary>
		/// Exports the UltraWebGrid to the specified <see cref="Worksheet"/>
		/// </summary>
		/// <param name="grid">The UltraWebGrid to export to the specified <see cref="Worksheet"/></param>
		/// <param name="worksheet">The <see cref="Worksheet"/> to receive the specified UltraWebGrid</param>
		/// <returns>The <see cref="Workbook"/> containing the exported worksheet</returns>
		public Workbook Export(UltraWebGrid grid, Worksheet worksheet)
		{
			return Export(grid, worksheet, this.exportStartRow, this.exportStartCol);
		}

		/// <summary>
		/// Export a UltraWebGrid to the active <see cref="Worksheet"/> of the specified Workbook.
		/// </summary>
		/// <param name="grid">The UltraWebGrid to export to the specified <see cref="Worksheet"/></param>
		/// <param name="workbook">The <see cref="Workbook"/> containing the <see cref="Worksheet"/> to be exported</param>
		/// <param name="startRow">The 0-based index of the <see cref="Worksheet"/> to receive the contents of the exported UltraWebGrid</param>
		/// <param name="startColumn">The 0-based index indicating the column of the <see cref="Worksheet"/> where the upper-left corner of the grid should be placed</param>
		/// <returns>The Workbook containing the exported worksheet</returns>
		///	See <see cref="Workbook"/> and <see cref="Worksheet"/>
		public Workbook Export(UltraWebGrid grid, Workbook workbook, int startRow, int startColumn)
		{
			// The workbook is checked for null before its ActiveWorksheet is read.
			if ( null == workbook )
				throw new ArgumentNullException("workbook");
			if( null == workbook.ActiveWorksheet )
				workbook.Worksheets.Add(this.worksheetName);
				
			return Export(grid, workbook.ActiveWorksheet, startRow, startColumn);
		}

		/// <summary>
		/// Export a UltraWebGrid to a specified <see cref="Worksheet"/> of the specified 
		/// <see cref="Workbook"/>.
		/// </summary>
		/// <param name="grid">The UltraWebGrid to export to the specified Worksheet</param>
		/// <param name="worksheet">The <see cref="Worksheet"/> to receive the specified UltraWebGrid</param>
		/// <param name="startRow">The 0-based index of the <see cref="Worksheet"/> to receive the contents of the exported UltraWebGrid</param>
		/// <param name="startColumn">The 0-based index indicating the column of the <see cref="Worksheet"/> to receive the contents of the exported UltraWebGrid</param>
		/// <returns>The Workbook containing the exported worksheet</returns>
		///	See <see cref="Workbook"/> and <see cref="Worksheet"/>
		public Workbook Export(UltraWebGrid grid, Worksheet worksheet, int startRow, int startColumn)
		{
			// Ensure valid rowm columnm and worksheet
			if ( null == grid )
				throw new ArgumentNullException("grid");
			if ( null == worksheet )
				throw new ArgumentNullException("worksheet");
			// Rows are 0-based here and must fall in 0..65535, matching the 65536-row cap that
			// ExcelStartRow applies to its 1-based value.
			if ( 0 > startRow || 65536 <= startRow )
				throw new ArgumentOutOfRangeException("row", startRow, SR.GetString("LER_ArgumentOutOfRangeException_1"));
			// Columns are 0-based and must fall in 0..255.
			if ( 0 > startColumn || 256 <= startColumn )
				throw new ArgumentOutOfRangeException("column", startColumn, SR.GetString("LER_ArgumentOutOfRangeException_2"));

			// Ceate instance of our IUltraGridExporter -  UltraGridExporterHelper and assign our methods
			UltraGridExporterHelper ultraGridExporterHelper = new UltraGridExporterHelper(this, worksheet, startRow, startColumn);

			// Create private implementation object of ExporterImpl.
			this.impl = new ExcelExporterImpl(ultraGridExporterHelper, grid, this.onEventMethods, startRow, startColumn);

			// The following line of code retains our identity so that we can (possibly) pickup the exception
			// that may be thrown by grid's export method.
			exportedGridID = grid.ID;

			// Use the UltraWebGrid to export its data to Excel via ultraGridExporterHelper
			grid.Export(ultraGridExporterHelper);

			// Obtain a reference to the Excel workbook
			Infragistics.Excel.Workbook workbook = worksheet.Workbook;

			// Convert the Biff format to a byte array
			MemoryStream strm = new MemoryStream(0x20000);
			BIFF8Writer.WriteWorkbookToStream(workbook, strm);
			// The checked cast to uint throws OverflowException if the stream length ever exceeds
			// the int range; within range it sizes rawBiff to exactly the bytes written.
			rawBiff = new byte[(int)checked((uint)strm.Length)];
			// GetBuffer returns the whole internal buffer, which starts at 0x20000 bytes and may
			// be larger than the data, so only strm.Length bytes are copied; copying the full
			// buffer would append trailing zero bytes to the file.
			Array.Copy(strm.GetBuffer(), 0, rawBiff, 0, (int)strm.Length);
			strm.Close();

			// Stream the file to the browser.
			Visible = true;
			return workbook;
		}

		#region Event Declarations

	/// <summary>
	/// Occurs prior to the export of a grid.
	/// </summary>
	[LocalizedDescription("LDR_UltraGridExcelExporter_E_BeginExport")]
	public event BeginExportEventHandler BeginExport;
	/// <summary>
	/// Occurs when a new row has been initialized for exporting.
	/// </summary>
	[LocalizedDescription("LDR_UltraGridExcelExporter_E_InitializeRow")]
	public event InitializeRowEventHandler InitializeRow;
	/// <summary>
	/// Occurs just prior to exporting a row.
	/// </summary>
	[LocalizedDescription("LDR_UltraGridExcelExporter_E_RowExporting")]
	public event RowExportingEventHandler RowExporting;
	/// <summary>
	/// Occurs after a row has been exported.
	/// </summary>
	[LocalizedDescription("LDR_UltraGridExcelExporter_E_RowExported")]
	public event RowExportedEventHandler RowExported;
	/// <summary>
	/// Occurs just prior to exporting a summary row.
	/// </summary>
	[LocalizedDescription("LDR_UltraGridExcelExporter_E_SummaryRowExporting")]
	public event SummaryRowExportingEventHandler SummaryRowExporting;
	/// <summary>
	/// Occurs after a summary row has been exported.
	/// </summary>
	[LocalizedDescription("LDR_UltraGridExcelExporter_E_SummaryRowExported")]
	public event SummaryRowExportedEventHandler SummaryRowExported;
	/// <summary>
	/// Occurs just prior to exporting a header row.
	/// </summary>
	[LocalizedDescription("LDR_UltraGridExcelExporter_E_HeaderRowExporting")]
	public event HeaderRowExportingEventHandler HeaderRowExporting;
	/// <summary>
	/// Occurs after a header row has been exported.
	/// </summary>
	[LocalizedDescription("LDR_UltraGridExcelExporter_E_HeaderRowExported")]
	public event HeaderRowExportedEventHandler HeaderRowExported;
	/// <summary>
	/// Occurs just prior to exporting a cell.
	/// </summary>
	[LocalizedDescription("LDR_UltraGridExcelExporter_E_CellExporting")]
	public event CellExportingEventHandler CellExporting;
	/// <summary>
	/// Occurs after a cell has been exported.
	/// </summary>
	[LocalizedDescription("LDR_UltraGridExcelExporter_E_CellExported")]
	public event CellExportedEventHandler CellExported;
	/// <summary>
	/// Occurs just prior to exporting a header cell.
	/// </summary>
	[LocalizedDescription("LDR_UltraGridExcelExporter_E_HeaderCellExporting")]
	public event HeaderCellExportingEventHandler HeaderCellExporting;
	/// <summary>
	/// Occurs after a header cell has been exported.
	/// </summary>
	[LocalizedDescription("LDR_UltraGridExcelExporter_E_HeaderCellExported")]
	public event HeaderCellExportedEventHandler HeaderCellExported;
	/// <summary>
	/// Occurs just prior to exporting a summary cell.
	/// </summary>
	[LocalizedDescription("LDR_UltraGridExcelExporter_E_SummaryCellExporting")]
	public event SummaryCellExportingEventHandler SummaryCellExporting;
	/// <summary>
	/// Occurs after a summary cell has been exported.
	/// </summary>
	[LocalizedDescription("LDR_UltraGridExcelExporter_E_SummaryCellExported")]
	public event SummaryCellExportedEventHandler SummaryCellExported;
	/// <summary>
	/// Occurs after a grid has been exported.
	/// </summary>
	[LocalizedDescription("LDR_UltraGridExcelExporter_E_EndExport")]
	public event EndExportEventHandler EndExport;
	/// <summary>
	/// Occurs when columns in a row are ready to be initialized for exporting.
	/// </summary>
	[LocalizedDescription("LDR_UltraGridExcelExporter_E_InitializeColumn")]
	public event InitializeColumnEventHandler InitializeColumn;
	/// <summary>
	/// Occurs as a worksheet is being named, but is not in use before the value is committed.
	/// This event gives to consumer a mechanism to "walk in" an alternate, approved value.  
	/// The EventArgs.NameValidating.Cancel indicates whether the value should be retained or not. 
	/// If by default, the provided candidate has bad characters in Excel, by assigning a new good value
	/// to the NameValidating.ApprovedName, the a NameValidating.Cancel property should return the 
	/// value false which will preclude a third call to handle even more bad names.
	/// </summary>
	[LocalizedDescription("LDR_UltraGridExcelExporter_E_NameValidating")]
	public event NameValidatingEventHandler NameValidating;
	
	/// <summary>
	/// Occurs when the UltraWebGridExcelExporter is binding to a data store.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
	public event EventHandler DataBinding;

		#endregion
		#region Private fire event methods
		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool _onBeginExport(EventArgs e)
		{
			// The as-cast yields null for an argument of any other type, and the handler then
			// receives null.
			OnBeginExport(e as BeginExportEventArgs);
			return true;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool _onInitializeRow(EventArgs e)
		{
			OnInitializeRow(e as ExcelExportInitializeRowEventArgs);
			return true;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool _onInitializeColumn(EventArgs e)
		{
			OnInitializeColumn(e as InitializeColumnEventArgs);
			return true;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool _onRowExporting(EventArgs e)
		{
			OnRowExporting(e as RowExportingEventArgs);
			// Exporting handlers return false when the page set Cancel, which tells the export to
			// skip that item; Exported handlers always return true.
			return !((CancelEventArgs)e).Cancel;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool _onRowExported(EventArgs e)
		{
			OnRowExported(e as RowExportedEventArgs);
			return true;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool _onSummaryRowExporting(EventArgs e)
		{
			OnSummaryRowExporting(e as SummaryRowExportingEventArgs);
			return !((CancelEventArgs)e).Cancel;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool _onSummaryRowExported(EventArgs e)
		{
			OnSummaryRowExported(e as SummaryRowExportedEventArgs);
			return true;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool _onHeaderRowExporting(EventArgs e)
		{
			OnHeaderRowExporting(e as HeaderRowExportingEventArgs);
			return !((CancelEventArgs)e).Cancel;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool _onHeaderRowExported(EventArgs e)
		{
			OnHeaderRowExported(e as HeaderRowExportedEventArgs);
			return true;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool _onCellExporting(EventArgs e)
		{
			OnCellExporting(e as CellExportingEventArgs);
			return !((CancelEventArgs)e).Cancel;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool _onCellExported(EventArgs e)
		{
			OnCellExported(e as CellExportedEventArgs);
			return true;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool _onHeaderCellExporting(EventArgs e)
		{
			OnHeaderCellExporting(e as HeaderCellExportingEventArgs);
			return !((CancelEventArgs)e).Cancel;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool _onHeaderCellExported(EventArgs e)
		{
			OnHeaderCellExported(e as HeaderCellExportedEventArgs);
			return true;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool _onSummaryCellExporting(EventArgs e)
		{
			OnSummaryCellExporting(e as SummaryCellExportingEventArgs);
			return !((CancelEventArgs)e).Cancel;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool _onSummaryCellExported(EventArgs e)
		{
			OnSummaryCellExported(e as SummaryCellExportedEventArgs);
			return true;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool _onEndExport(EventArgs e)
		{
			OnEndExport(e as EndExportEventArgs);
			return true;
		}

		#endregion
		#region Raise-Event Methods
		/// <summary>
		/// Raises the <see cref="BeginExport"/> event
		/// </summary>
		/// <param name="e">A <see cref="BeginExportEventArgs"/> that contains the event data</param>
		protected virtual void OnBeginExport(BeginExportEventArgs e)
		{
			if ( null != this.BeginExport )
				this.BeginExport( this, e );
		}
		/// <summary>
		/// Raises the <see cref="InitializeRow"/> event
		/// </summary>
		/// <param name="e">A <see cref="ExcelExportInitializeRowEventArgs"/> that contains the event data</param>
		protected virtual void OnInitializeRow(ExcelExportInitializeRowEventArgs e)
		{
			if ( null != this.InitializeRow )
				this.InitializeRow( this, e );
		}
		/// <summary>
		/// Raises the <see cref="RowExporting"/> event
		/// </summary>
		/// <param name="e">A <see cref="RowExportingEventArgs"/> that contains the event data</param>
		protected virtual void OnRowExporting(RowExportingEventArgs e)
		{
			if ( null != this.RowExporting )
			{
				this.RowExporting( this, e );
			}
		}
		/// <summary>
		/// Raises the <see cref="RowExported"/> event
		/// </summary>
		/// <param name="e">A <see cref="RowExportedEventArgs"/> that contains the event data</param>
		protected virtual void OnRowExported(RowExportedEventArgs e)
		{
			if ( null != this.RowExported )
				this.RowExported( this, e );
		}
		/// <summary>
		/// Raises the <see cref="SummaryRowExporting"/> event
		/// </summary>
		/// <param name="e">A <see cref="SummaryRowExportingEventArgs"/> that contains the event data</param>
		protected virtual void OnSummaryRowExporting(SummaryRowExportingEventArgs e)
		{
			if ( null != this.SummaryRowExporting )
			{
				this.SummaryRowExporting( this, e );
			}
		}
		/// <summary>
		/// Raises the <see cref="SummaryRowExported"/> event.
		/// </summary>
		/// <param name="e">A <see cref="SummaryRowExportedEventArgs"/> that contains the event data</param>
		protected virtual void OnSummaryRowExported(SummaryRowExportedEventArgs e)
		{
			if ( null != this.SummaryRowExported )
				this.SummaryRowExported( this, e );
		}
		/// <summary>
		/// Raises the <see cref="HeaderRowExporting"/> event.
		/// </summary>
		/// <param name="e">A <see cref="HeaderRowExportingEventArgs"/> that contains the event data</param>
		protected virtual void OnHeaderRowExporting(HeaderRowExportingEventArgs e)
		{
			if ( null != this.HeaderRowExporting )
			{
				this.HeaderRowExporting( this, e );
			}
		}
		/// <summary>
		/// Raises the <see cref="HeaderRowExported"/> event.
		/// </summary>
		/// <param name="e">A <see cref="HeaderRowExportedEventArgs"/> that contains the event data</param>
		protected virtual void OnHeaderRowExported(HeaderRowExportedEventArgs e)
		{
			if ( null != this.HeaderRowExported )
				this.HeaderRowExported( this, e );
		}
		/// <summary>
		/// Raises the <see cref="CellExporting"/> event.
		/// </summary>
		/// <param name="e">A <see cref="CellExportingEventArgs"/> that contains the event data</param>
		protected virtual void OnCellExporting(CellExportingEventArgs e)
		{
			if ( null != this.CellExporting )
			{
				this.CellExporting( this, e );
			}
		}
		/// <summary>
		/// Raises the <see cref="CellExported"/> event.
		/// </summary>
		/// <param name="e">A <see cref="CellExportedEventArgs"/> that contains the event data</param>
		protected virtual void OnCellExported(CellExportedEventArgs e)
		{
			if ( null != this.CellExported )
				this.CellExported( this, e );
		}
		/// <summary>
		/// Raises the <see cref="HeaderCellExporting"/> event.
		/// </summary>
		/// <param name="e">A <see cref="HeaderCellExportingEventArgs"/> that contains the event data</param>
		protected virtual void OnHeaderCellExporting(HeaderCellExportingEventArgs e)
		{
			if ( null != this.HeaderCellExporting )
			{
				this.HeaderCellExporting( this, e );
			}
		}
		/// <summary>
		/// Raises the <see cref="HeaderCellExported"/> event.
		/// </summary>
		/// <param name="e">A <see cref="HeaderCellExportedEventArgs"/> that contains the event data</param>
		protected virtual void OnHeaderCellExported(HeaderCellExportedEventArgs e)
		{
			if ( null != this.HeaderCellExported )
				this.HeaderCellExported( this, e );
		}
		/// <summary>
		/// Raises the <see cref="SummaryCellExporting"/> event.
		/// </summary>
		/// <param name="e">A <see cref="SummaryCellExportingEventArgs"/> that contains the event data</param>
		protected virtual void OnSummaryCellExporting(SummaryCellExportingEventArgs e)
		{
			if ( null != this.SummaryCellExporting )
			{
				this.SummaryCellExporting( this, e );
			}
		}
		/// <summary>
		/// Raises the <see cref="SummaryCellExported"/> event.
		/// </summary>
		/// <param name="e">A <see cref="SummaryCellExportedEventArgs"/> that contains the event data</param>
		protected virtual void OnSummaryCellExported(SummaryCellExportedEventArgs e)
		{
			if ( null != this.SummaryCellExported )
				this.SummaryCellExported( this, e );
		}
		/// <summary>
		/// Raises the <see cref="EndExport"/> event.
		/// </summary>
		/// <param name="e">A <see cref="EndExportEventArgs"/> that contains the event data</param>
		protected virtual void OnEndExport(EndExportEventArgs e)
		{
			if ( null != this.EndExport )
				this.EndExport( this, e );
		}
		/// <summary>
		/// Raises the <see cref="InitializeColumn"/> event.
		/// </summary>
		/// <param name="e">A <see cref="InitializeColumnEventArgs"/> that contains the event data</param>
		protected virtual void OnInitializeColumn(InitializeColumnEventArgs e)
		{
			if ( null != this.InitializeColumn )
				this.InitializeColumn( this, e );
		}
		/// <summary>
		/// Raises the <see cref="NameValidating"/> event.
		/// </summary>
		/// <param name="e">A <see cref="NameValidatingEventArgs"/> that contains the event data</param>
		protected virtual bool OnNameValidating(NameValidatingEventArgs e)
		{
			const bool KEEP = true;
			// With no subscriber, e keeps whatever Cancel value it was created with.
			if ( null != this.NameValidating )
				this.NameValidating( this, e);
			// Returns true unless a handler set Cancel to true, so with no handler attached every
			// cleaned name is accepted.
			return e.Cancel != KEEP;
		}
		#endregion
	} //UltraWebGridExcelExporter
}
