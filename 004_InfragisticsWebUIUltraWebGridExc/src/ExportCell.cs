/*
 * Writes one grid value (a data cell, or header, footer or group-by text) into the active
 * worksheet of an Infragistics Excel workbook, at the row and column held by an ExportCursor.
 * Setting CellStyle turns a GridItemStyle into a new worksheet cell format. It does this through
 * ResolvedXFCell, ApplyBorderStyles and GetCellFormatFromAppearanceData, which translate colors,
 * border widths, font sizes and alignment. Export fires the exporting callback and picks the value
 * by column type. It then widens the worksheet column, writes the value, applies the format and
 * Excel format string, feeds merge-enabled columns into a VerticalRegion, and fires the exported
 * callback. The Cursor must be set before Export, and mustWrap carries the multi-line finding from
 * width measurement to the wrap and row-height step.
 */
namespace Infragistics.WebUI.UltraWebGrid.ExcelExport
{
	using System;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Collections;
	using System.Drawing;
	using System.ComponentModel;
	using Infragistics.WebUI.Shared;

	internal class ExportCell
	{
		/// <summary>
		/// Every format, font and cell write goes through this workbook, and always targets its
		/// ActiveWorksheet.
		/// </summary>
		private Infragistics.Excel.Workbook workbook;


		/// <summary>
		/// The CellFormat of this cell
		/// </summary>
		private Infragistics.Excel.IWorksheetCellFormat cellFormat;



		/// <summary>
		/// The style of the cell in the UI.
		/// </summary>
		private GridItemStyle cellStyle;
		/// <summary>
		/// The text displayed in the UI for this row.
		/// </summary>
		private string cellText;
		/// <summary>
		/// Target position in the worksheet; it is null after construction, so it must be assigned
		/// before Export or SetColumnWidth dereference it.
		/// </summary>
		private ExportCursor mCursor;
		/// <summary>
		/// Callbacks picked by position: Export uses index 9 (its bool result decides whether
		/// anything is written) and index 10 after writing, and GetExcelFormatString uses index 2.
		/// </summary>
		private FireExportEvent[] fireEvent;
		/// <summary>
		/// When this is null, Export sets the helper position and returns without firing events or
		/// writing.
		/// </summary>
		private ColumnDesc mDesc;
		/// <summary>
		/// Header and Footer change how widths are measured, and a Footer's text is tried as a
		/// number before writing.
		/// </summary>
		private CellContext mContext;

		/// <summary>
		/// Both characters count as line breaks, so "\r\n" is seen as two breaks with an empty line
		/// between them.
		/// </summary>
		public static char[] LF_CR = new char[] { '\n', '\r' };

		#region CellContext

		public enum CellContext
		{
			None,
			Header,
			Footer,
		}

		#endregion //CellContext

		/// <summary>
		/// Set while measuring widths and read when formatting to turn on wrap text and raise the
		/// row height; it is cleared when newlines are flattened for single-line columns.
		/// </summary>
		private bool mustWrap;

		public ExportCell(Infragistics.Excel.Workbook wb, FireExportEvent[] pfnOnEventMethods, ColumnDesc desc)
		{
			fireEvent = pfnOnEventMethods;
			mCursor = null;

			mDesc = desc;
			cellText = string.Empty;
			cellFormat = null;
			workbook = wb;
			mustWrap = false;

		}

		#region Cursor

		/// <summary>
		/// Sets the Cursor property.
		/// </summary>
		public ExportCursor Cursor
		{
			get
			{
				return mCursor;
			}
			set
			{
				mCursor = value;
			}
		}

		#endregion //Cursor

		#region CellText

		/// <summary>
		/// Gets or Sets the cell text.
		/// </summary>
		public string CellText
		{
			get
			{
				return cellText;
			}
			set
			{
				cellText = value;
			}
		}

		#endregion //CellText

		#region CellFormat

		/// <summary>
		/// Gets the cellFormat.
		/// </summary>
		public Infragistics.Excel.IWorksheetCellFormat CellFormat
		{
			get
			{
				return cellFormat;
			}
		}

		#endregion //CellFormat

		#region SetCellFormat Method
		/// <summary>
		/// Sets the formatting based on a GridItemStyle.
		/// </summary>
		public GridItemStyle CellStyle
		{
			set
			{
				// Assigning the same style again keeps the current format; any other style
				// discards it and builds a fresh one, so earlier changes to the old format are
				// lost.
				if (value != cellStyle)
				{
					cellStyle = value;
					cellFormat = workbook.CreateNewWorksheetCellFormat();
					// The return value is ignored because GetCellFormatFromAppearanceData fills
					// this.cellFormat in place when the field is non-null, which it is after the
					// previous line.
					ResolvedXFCell();
				}
			}
		}
		#endregion

		#region Description

		/// <summary>
		/// Gets or sets the ColumnDesc for this cell.
		/// </summary>
		public ColumnDesc Description
		{
			get
			{
				return mDesc;
			}
			set
			{
				mDesc = value;
			}
		}

		#endregion //Description

		#region Context
		internal CellContext Context
		{
			get
			{
				return mContext;
			}
			set
			{
				mContext = value;
			}
		}
		#endregion //Context

		#region Helper Methods

		#region ConvertWebToExcelBorderStyle

		/// <summary>
		/// Thickness picks the line weight. For example, Solid with thickness 1 gives Thin, 3 gives
		/// Medium and 5 gives Thick, while Dashed below 3 gives Dashed and otherwise MediumDashed.
		/// NotSet and any unlisted style give Thin.
		/// </summary>
		private Infragistics.Excel.CellBorderLineStyle ConvertWebToExcelBorderStyle(BorderStyle web, int thickness)
		{
			switch (web)
			{
				case BorderStyle.Dashed:
					return (thickness < 3) ? Infragistics.Excel.CellBorderLineStyle.Dashed : Infragistics.Excel.CellBorderLineStyle.MediumDashed;
				case BorderStyle.Dotted:
					return Infragistics.Excel.CellBorderLineStyle.Dotted;
				case BorderStyle.Double:
				case BorderStyle.Groove:
					return Infragistics.Excel.CellBorderLineStyle.Double;
				case BorderStyle.Inset:
					return Infragistics.Excel.CellBorderLineStyle.Hair;
				case BorderStyle.None:
					return Infragistics.Excel.CellBorderLineStyle.None;
				case BorderStyle.Solid:
				case BorderStyle.Ridge:
				case BorderStyle.Outset:
					return (thickness < 2) ? Infragistics.Excel.CellBorderLineStyle.Thin : ((thickness < 5) ? Infragistics.Excel.CellBorderLineStyle.Medium : Infragistics.Excel.CellBorderLineStyle.Thick);
				case BorderStyle.NotSet:
				default:
					return Infragistics.Excel.CellBorderLineStyle.Thin;
			}
		}

		#endregion //ConvertWebToExcelBorderStyle

		#region GetCellFormatFromAppearanceData

		private Infragistics.Excel.IWorksheetCellFormat GetCellFormatFromAppearanceData(AppearanceWarehouse apData)
		{
			Infragistics.Excel.IWorksheetCellFormat cellFormat;
			// The local shadows the field; a format created here is returned but is not stored
			// back into this.cellFormat.
			if (this.cellFormat == null)
				cellFormat = workbook.CreateNewWorksheetCellFormat();
			else
				cellFormat = this.cellFormat;

			// BACKGROUND
			if (Color.Empty != apData.BackColor)
			{
				// Comparing ARGB values makes a named White and an unnamed FFFFFFFF match alike,
				// so white backgrounds get no fill pattern at all.
				if (Color.White.ToArgb() != apData.BackColor.ToArgb())
				{
					cellFormat.FillPatternForegroundColor = apData.BackColor;
					cellFormat.FillPattern = Infragistics.Excel.FillPatternStyle.Solid;
				}
			}

			#region Borders
			// BORDERS
			if (Color.Empty != apData.BorderColor)
			{

				// A single border color applies to all four sides; otherwise each side takes its
				// own color, which may be Color.Empty.
				cellFormat.LeftBorderColor = cellFormat.RightBorderColor = cellFormat.TopBorderColor = cellFormat.BottomBorderColor = apData.BorderColor;
			}
			else
			{
				cellFormat.LeftBorderColor = apData.LeftBorderColor;
				cellFormat.RightBorderColor = apData.RightBorderColor;
				cellFormat.TopBorderColor = apData.TopBorderColor;
				cellFormat.BottomBorderColor = apData.BottomBorderColor;
			}

			// A BorderWidth of -1 means the per-side widths are used. For example, BorderWidth 2
			// gives every side thickness 2, while -1 with LeftBorderWidth 4 makes the left side
			// Medium. All sides share apData.BorderStyle.
			int thickness = (-1 == apData.BorderWidth) ? apData.LeftBorderWidth : apData.BorderWidth; 
			cellFormat.LeftBorderStyle = ConvertWebToExcelBorderStyle(apData.BorderStyle, thickness);
			thickness = (-1 == apData.BorderWidth) ? apData.TopBorderWidth : apData.BorderWidth; 
			cellFormat.TopBorderStyle = ConvertWebToExcelBorderStyle(apData.BorderStyle, thickness);
			thickness = (-1 == apData.BorderWidth) ? apData.RightBorderWidth : apData.BorderWidth; 
			cellFormat.RightBorderStyle = ConvertWebToExcelBorderStyle(apData.BorderStyle, thickness);
			thickness = (-1 == apData.BorderWidth) ? apData.BottomBorderWidth : apData.BorderWidth; 
			cellFormat.BottomBorderStyle = ConvertWebToExcelBorderStyle(apData.BorderStyle, thickness);
			#endregion //Borders

			#region Font
			// FONT
			Infragistics.Excel.IWorkbookFont font = workbook.CreateNewWorkbookFont();

			font.Color = apData.ForeColor;
			// The font, including the ForeColor set just above, only reaches the cell format
			// inside this branch; without FontData the text color is not applied.
			if (null != apData.FontData)
			{
				font.Name = apData.FontData.Name;

				// Heights are in twips, 20 per point: 160 is 8pt, 200 is 10pt, 240 is 12pt, 280 is
				// 14pt, 360 is 18pt and 480 is 24pt.
				switch (apData.FontData.Size.Type)
				{
					default:	// default to 12
						font.Height = 240;
						break;
					case FontSize.XXSmall:
						font.Height = 160;
						break;
					case FontSize.XSmall:
						font.Height = 180;
						break;
					case FontSize.Smaller:
					case FontSize.Small:
						font.Height = 200;
						break;
					case FontSize.Larger:
					case FontSize.Large:
						font.Height = 280;
						break;
					case FontSize.XLarge:
						font.Height = 360;
						break;
					case FontSize.XXLarge:
						font.Height = 480;
						break;

					case FontSize.AsUnit:
						// Pixel and Point units both multiply the value by 20, so 10 gives 200
						// either way; fractional results are truncated by the int cast, and any
						// other unit type falls back to 240.
						if (apData.FontData.Size.Unit.Type == UnitType.Pixel)
							// twips are 20*points
							font.Height = (int)(20 * apData.FontData.Size.Unit.Value) ;
						else if (apData.FontData.Size.Unit.Type == UnitType.Point)
							font.Height = (int)(20 * apData.FontData.Size.Unit.Value) ;
						else
							font.Height = 240;
						break;
				}

				// Only true flags are written, so a false flag leaves the font's own default for
				// that attribute.
				if (apData.FontData.Bold)
					font.Bold = Infragistics.Excel.ExcelDefaultableBoolean.True;

				if (apData.FontData.Italic)
					font.Italic = Infragistics.Excel.ExcelDefaultableBoolean.True;

				if (apData.FontData.Strikeout)
					font.Strikeout = Infragistics.Excel.ExcelDefaultableBoolean.True;

				if (apData.FontData.Underline)
					font.UnderlineStyle = Infragistics.Excel.FontUnderlineStyle.Single;
				
				// actually set the font into the CellStyle
				cellFormat.Font.SetFontFormatting(font);
			}
			#endregion //Font

			// ALIGNMENT
			switch (apData.TextHAlign)
			{
				case HorizontalAlign.Center:
					cellFormat.Alignment = Infragistics.Excel.HorizontalCellAlignment.Center;
					break;
				case HorizontalAlign.Right:
					cellFormat.Alignment = Infragistics.Excel.HorizontalCellAlignment.Right;
					break;
				case HorizontalAlign.Justify:
					cellFormat.Alignment = Infragistics.Excel.HorizontalCellAlignment.Justify;
					break;
				case HorizontalAlign.Left:
					cellFormat.Alignment = Infragistics.Excel.HorizontalCellAlignment.Left;
					break;
				default: // NotSet or other
					// default behavior will look at column type
					cellFormat.Alignment = Infragistics.Excel.HorizontalCellAlignment.General;
					break;
			}

			switch (apData.TextVAlign)
			{
				// Web Middle maps to Excel Center; NotSet and any other value fall back to Excel's
				// default vertical alignment.
				case VerticalAlign.Middle:
					cellFormat.VerticalAlignment = Infragistics.Excel.VerticalCellAlignment.Center;
					break;
				case VerticalAlign.Top:
					cellFormat.VerticalAlignment = Infragistics.Excel.VerticalCellAlignment.Top;
					break;
				case VerticalAlign.Bottom:
					cellFormat.VerticalAlignment = Infragistics.Excel.VerticalCellAlignment.Bottom;
					break;
				default: // NotSet or other
					cellFormat.VerticalAlignment = Infragistics.Excel.VerticalCellAlignment.Default;
					break;
			}
			return cellFormat;
		}

		#endregion //GetCellFormatFromAppearanceData

		#region ResolvedXFCell

		/// <summary>
		/// Copies the current cellStyle into a fresh AppearanceWarehouse and converts it. cellStyle
		/// must be non-null, because its members are read without a check.
		/// </summary>
		private Infragistics.Excel.IWorksheetCellFormat ResolvedXFCell()
		{
			AppearanceWarehouse apData;
			apData = new AppearanceWarehouse();

			GridItemStyle styleToUse = cellStyle;

			apData.BackColor = styleToUse.BackColor;
			apData.ForeColor = styleToUse.ForeColor;
			apData.BorderColor = styleToUse.BorderColor;
			this.ApplyBorderStyles(ref apData, styleToUse);

			apData.TextHAlign = styleToUse.HorizontalAlign;// default NotSet-values are not evaluated here
			apData.TextVAlign = styleToUse.VerticalAlign;

			// FontData stays unset when the style has no font, which skips the whole font block in
			// the conversion.
			if (null != styleToUse.Font)
				apData.FontData = styleToUse.Font;

			return GetCellFormatFromAppearanceData(apData);
		}
		#endregion

		/// <summary>
		/// Chooses between one border color for all sides and four side colors. It records any
		/// explicit side widths, and decides whether the single style-wide width or the side widths
		/// drive the border thickness.
		/// </summary>
		private void ApplyBorderStyles(ref AppearanceWarehouse apData, GridItemStyle styleToUse)
		{
			if (styleToUse.BorderColor != Color.Empty) 
			{
				apData.BorderColor = styleToUse.BorderColor;
			}
			else
			{
				apData.BorderColor = Color.Empty;

				apData.TopBorderColor = styleToUse.BorderDetails.ColorTop;
				apData.LeftBorderColor = styleToUse.BorderDetails.ColorLeft;
				apData.BottomBorderColor = styleToUse.BorderDetails.ColorBottom;
				apData.RightBorderColor = styleToUse.BorderDetails.ColorRight;
			}

			// Counts the sides whose width is explicitly set; each width is cast to int, so a 1.5
			// width becomes 1.
			int iBordersWithDefinedWidth = 0;
			if (styleToUse.BorderDetails.WidthTop != Unit.Empty)
			{
				apData.TopBorderWidth = (int)(styleToUse.BorderDetails.WidthTop.Value);
				++iBordersWithDefinedWidth;
			}
			if (styleToUse.BorderDetails.WidthLeft != Unit.Empty)
			{
				apData.LeftBorderWidth = (int)(styleToUse.BorderDetails.WidthLeft.Value);
				++iBordersWithDefinedWidth;
			}
			if (styleToUse.BorderDetails.WidthBottom != Unit.Empty)
			{
				apData.BottomBorderWidth = (int)(styleToUse.BorderDetails.WidthBottom.Value);
				++iBordersWithDefinedWidth;
			}
			if (styleToUse.BorderDetails.WidthRight != Unit.Empty)
			{
				apData.RightBorderWidth = (int)(styleToUse.BorderDetails.WidthRight.Value);
				++iBordersWithDefinedWidth;
			}

			// If no side width is set, or the border color is Transparent, the style-wide width is
			// used for every side. Otherwise -1 tells GetCellFormatFromAppearanceData to read the
			// per-side widths.
			if (iBordersWithDefinedWidth == 0 || Color.Transparent == styleToUse.BorderColor)
			{
				apData.BorderWidth = (int)(styleToUse.BorderWidth.Value);
			}
			else
			{
				apData.BorderWidth = -1;
			}

			apData.BorderStyle = styleToUse.BorderStyle;
		}

		/// <summary>
		/// Returns the longest line length, counting the break that ends each line. For "ab\ncdef",
		/// the break at index 2 gives 2-(-1)=3, and the tail gives 8-2=6, so the result is 6.
		/// mustWrap becomes true when at least one break exists.
		/// </summary>
		protected int GetWidestLine(string cellText)
		{
			int maxLineLength = 0;
			int prevLength = -1;
			int currLength = -1;
				
			while (-1 != (currLength = cellText.IndexOfAny(ExportCell.LF_CR, currLength + 1)))
			{
				maxLineLength = System.Math.Max(currLength - prevLength, maxLineLength);
				prevLength = currLength;
			} 
			mustWrap = ( prevLength != -1 );
			maxLineLength = System.Math.Max(cellText.Length - prevLength, maxLineLength);
			return maxLineLength;
		}

		/// <summary>
		/// Caches the Excel format string per column key. The first lookup fires callback 2 with
		/// the column's Format and stores the result, with an empty string normalized to null. The
		/// key must be an UltraGridColumn because it is cast without a check.
		/// </summary>
		protected string GetExcelFormatString(Hashtable knownExcelFormats, object key)
		{
			object excelFormatString = null;
			if (!knownExcelFormats.ContainsKey(key))
			{
				InitializeColumnEventArgs initEArgs = new InitializeColumnEventArgs(((UltraGridColumn)key).Format, null, (UltraGridColumn)key);
				fireEvent[2]( initEArgs );
				if (string.Empty == initEArgs.ExcelFormatString)
					initEArgs.ExcelFormatString = null;
				// Null results are cached too, so the callback fires at most once per column for a
				// given table.
				knownExcelFormats.Add(key, initEArgs.ExcelFormatString);
				excelFormatString = initEArgs.ExcelFormatString;
			}
			else
			{
				excelFormatString = knownExcelFormats[key];
			}
			return excelFormatString as string;
		}
		
		/// <summary>
		/// Width is 320 units per character (256+64). For example, 10 characters gives 3200.
		/// Description.Width takes the larger of MaxWidth and this measure, and the worksheet
		/// column only ever grows.
		/// </summary>
		protected void SetColumnWidth(string cellContent)
		{
			Infragistics.Excel.WorksheetColumn column = workbook.ActiveWorksheet.Columns[mCursor.Column];

			int width;
			if (this.Description.MultiLine == CellMultiline.Yes)
			{
				// Multi-line columns are sized by their widest line, not by the whole text length.
				int maxlen = GetWidestLine(cellContent);

				width = maxlen * 256 + maxlen * 64;
			}
			else if (this.mContext != ExportCell.CellContext.None)
			{
				// When we are in the header or footer, each cell will be in their own row
				if (cellContent.IndexOfAny(ExportCell.LF_CR) != -1)
				{
					// Multi Row
					int maxlen = GetWidestLine(cellContent);

					width = maxlen * 256 + maxlen * 64;
				}
				else
				{
					// Single-line header or footer text is sized by its full length; mustWrap is
					// left unchanged on this path.
					width = cellContent.Length * 256 + cellContent.Length * 64;
				}
		}
			else
			{
				// When we are in the rows, the single line cells will be made whole, and the multi-line
				// cells will have their data squashed to one line.
				mustWrap = ( cellContent.IndexOfAny(ExportCell.LF_CR) != -1 );
				// The length still includes the newline characters that are later replaced, so the
				// measure can exceed the written text by a few characters.
				width = cellContent.Length * 256 + cellContent.Length * 64;
			}

			int maxWidth = System.Math.Max(Description.MaxWidth, width);
			Description.Width = maxWidth;
			column.Width = System.Math.Max(column.Width, maxWidth);
		}

		/// <summary>
		/// Uses the same 320-units-per-character rule but touches neither Description nor mustWrap,
		/// so it works without a column description's width data.
		/// </summary>
		private void SetColumnWidthGroupBy(string cellContent)
		{
			Infragistics.Excel.WorksheetColumn column = workbook.ActiveWorksheet.Columns[mCursor.Column];
			int width = cellContent.Length;
			column.Width = Math.Max(column.Width, width * 256 + width * 64);
		}

		#endregion //Helper Methods

		#region Method -- Export

		/// <summary>
		/// This Method does the actual work of outputting the cell to Excel.
		/// </summary>
		public void Export(UltraGridExporterHelper exportHelper, UltraGridRow row)
		{
			bool isHyperLink = false;
			// The helper position is updated even when the cell is skipped for having no
			// description.
			exportHelper.currentPos.X = this.mCursor.Column;
			exportHelper.currentPos.Y = this.mCursor.Row;

			// No description, we skip this column.
			if (null == Description)
				return;


			CellExportingEventArgs cellExportingE = new CellExportingEventArgs(
				exportHelper, row, Description.Key, mContext);
			// The event args also carry Value and IsValueOverriden, which the data-row path reads
			// below.
			bool bContinue = fireEvent[9](cellExportingE);

            // Enum data types, a non-empty value list, or an explicit column type send data rows
            // through the column-type switch. Otherwise, only values of a type the worksheet
            // supports are written, and anything else leaves the cell null.
            bool has_value_restrictions = false;

            if (typeof(System.Enum).IsAssignableFrom(Description.DataType))
                has_value_restrictions = true;
            else if ((Description.ValueList != null) && ((Description.ValueList.ValueListItems.Count>0)))
                has_value_restrictions = true;
            else if (Description.Key.Type != ColumnType.NotSet) 
                has_value_restrictions=  true;
            
			if (bContinue)
			{
				object exportedValue = null;
				// A null row or a group-by row means the text comes from cellText rather than from
				// a grid cell.
				if (null == row || row is GroupByRow)
				{
					if (null != cellText)
					{
						try
						{
							// If measuring throws NullReferenceException, width falls back to the
							// plain group-by rule.
							SetColumnWidth(cellText);
						}
						catch (NullReferenceException)
						{
							// For group by rows, we won't have support for setting the column width
							SetColumnWidthGroupBy(cellText);
						}
					}

					double tempDouble = double.NaN;
					if (ExportCell.CellContext.Footer == this.mContext && null != cellText)
					{
						try
						{
							// A footer text such as "1,234.50" becomes the number 1234.5 because
							// NumberStyles.Any allows thousands separators and currency; parsing
							// uses the current culture, and text that fails stays as text.
							tempDouble = double.Parse(cellText, System.Globalization.NumberStyles.Any);
						}
						catch (FormatException)
						{
							tempDouble = double.NaN;
						}
					}
					// Columns with an editor always export footer text as a string, even when it
					// parses as a number.
					if (double.IsNaN(tempDouble) || this.Description.HasEditor)
					{
						exportedValue = cellText;
					}
					else
					{
						exportedValue = tempDouble;
					}
				}
				else
				{
					object value = cellExportingE.Value;

                    if( has_value_restrictions )
					{
						// Column types without a case here leave exportedValue null, so an empty
						// cell is written.
						switch(Description.Key.Type)
						{
							case ColumnType.NotSet:
								// NotSet is reached here when the restriction comes from an enum
								// type or a value list; the display text is used unless the event
								// overrode the value.
								if (cellExportingE.IsValueOverriden)
									exportedValue = value;
								else
									exportedValue = row.GetCellText(this.Description.Key);
								break;
							case ColumnType.CheckBox:
								// Check boxes always take the event's value, overridden or not.
								exportedValue = value;
								break;
							case ColumnType.HyperLink:
								isHyperLink = true;
								if (cellExportingE.IsValueOverriden)
									exportedValue = value;
								else
									exportedValue = row.GetCellText(this.Description.Key);
								break;
							case ColumnType.Button:
								if (!cellExportingE.IsValueOverriden)
								{
									// Text-typed button columns export the display text, and other
									// data types export the raw cell value.
									if (Description.IsTextType)
										exportedValue = row.GetCellText(this.Description.Key);
									else // It is some primitive type like int, double, float, decimal.
										exportedValue = row.Cells[Description.Index].Value;
								}
								else
									exportedValue = value;
								break;
							case ColumnType.DropDownList:
								if (cellExportingE.IsValueOverriden)
									exportedValue = value;
								else
									exportedValue = row.GetCellText(this.Description.Key);
								break;
							case ColumnType.Custom:
								// With an editor control, the cell's text is used unless
								// overridden. Without one, only supported value types are kept,
								// and anything else becomes an empty string rather than null.
								if (null != Description.Key.EditorControlID)
								{
									exportedValue = cellExportingE.IsValueOverriden ? value : row.Cells[Description.Key.Index].GetText();
								}
								else
								{
									// We only write out value types.
									if (null != value && Infragistics.Excel.WorksheetCell.IsCellTypeSupported(value.GetType()))
										exportedValue = value;
									else
										exportedValue = string.Empty;
								}
								break;
						}
					}
					else
					{
						// We only write out value types.
						if (null != value && Infragistics.Excel.WorksheetCell.IsCellTypeSupported(value.GetType()))
							exportedValue = value;
					}


					// Add it to the column widths.
					if (exportedValue is string)
					{
						string strValue = exportedValue as string;
						// Casing is applied before measuring, so the column width reflects the
						// text as written.
						switch (Description.Case)
						{
							case Case.Lower:
								strValue = strValue.ToLower();
								break;
							case Case.Upper:
								strValue = strValue.ToUpper();
								break;
							case Case.Default:
								break;
						}

						// Measurement happens before line breaks are removed, so multi-line values
						// still set mustWrap through GetWidestLine.
						SetColumnWidth(strValue);

						// We need to strip out \r\n's when we display all on one line.
						strValue = strValue.Replace("\r","");

						// If we aren't displaying multi-line cells, remove new lines
						if (Description.MultiLine != CellMultiline.Yes)
						{
							// For example, "a\r\nb" becomes "a\nb" after the previous step and
							// then "a b"; mustWrap is reset so no wrap or extra height is applied.
							strValue = strValue.Replace("\n", " ");
							mustWrap = false;
						}
						exportedValue = strValue;
					}
					else if (null != exportedValue)
					{
						// Non-string values such as numbers and dates are measured by their
						// ToString text.
						SetColumnWidth(exportedValue.ToString());
					}
				}

				Infragistics.Excel.WorksheetRow wsRow = workbook.ActiveWorksheet.Rows[mCursor.Row];
				Infragistics.Excel.WorksheetCell wsCell = wsRow.Cells[mCursor.Column];
				wsCell.Value = exportedValue;

				// The first merge-enabled cell in a column opens a region starting at this row.
				// The cursor's IndentChanged event flushes the region once the indent moves off
				// this column.
				if (Description.AllowMerge && null == Description.Region)
				{
					Description.Region = new VerticalRegion(workbook.ActiveWorksheet, mCursor.Row, mCursor.Column);
					mCursor.IndentChanged += new IndentChangedEventHandler(Description.Region.HandleIndentChanged);
				}

				#region Format Cell
				// Apply the CellFormat to the Cell Object's CellFormat
				Infragistics.Excel.IWorksheetCellFormat wsCellFormat = this.cellFormat;
				// An existing format comes from a CellStyle assigned before Export, as with
				// header, footer or group-by cells, and is applied as is apart from the format
				// string.
				if (null != this.cellFormat)
				{
					this.cellFormat.FormatString = GetExcelFormatString(exportHelper.columnExcelFormats, Description.Key);
					object format = GetExcelFormatString(exportHelper.columnExcelFormats, Description.Key);
					if (null != format)
					{
						this.CellFormat.FormatString = format as string;
					}

					wsCell.CellFormat.SetFormatting(this.cellFormat);
				}
				else if( row != null )
				{
					// Data cells without a preset format resolve their style in Row context;
					// assigning CellStyle builds this.cellFormat.
					UltraGridCell cell = row.Cells[ Description.Key.Index ];

					this.Description.Resolver.Context = StyleContext.Row;
					GridItemStyle resolvedStyle = this.Description.Resolver.Resolve(cell);
					this.CellStyle = resolvedStyle;
					
					if( null != this.cellFormat )
					{
						if (isHyperLink)
						{
							// Hyperlinks are blue unless ChangeLinksColor is set, in which case
							// they use the resolved fore color; they are always underlined.
							cellFormat.Font.Color = (Description.Key.ChangeLinksColor) ? resolvedStyle.ForeColor : Color.Blue;
							cellFormat.Font.UnderlineStyle = Infragistics.Excel.FontUnderlineStyle.Single;
						}
						cellFormat.FormatString = GetExcelFormatString(exportHelper.columnExcelFormats, Description.Key);
						
						object format = GetExcelFormatString(exportHelper.columnExcelFormats, Description.Key);
						if (null != format)
						{
							this.CellFormat.FormatString = format as string;
						}

						// If the row unCollapses, MSExcel only takes the saved height (1 line) and
						// ignores all other lines. This causes cells with wrapped text to be clipped.
						if (mustWrap)
						{
							cellFormat.WrapText = Infragistics.Excel.ExcelDefaultableBoolean.True;

							// We have to manually set the height to be large enough to be able to
							// see all of the text
							int numAppendCells = 1;
							string cvt = string.Empty;
							if (null != exportedValue)
							{
								cvt = exportedValue.ToString();
								numAppendCells+=(cvt.Length);
							}

							// Count the number of NewLines. We shouldn't use more than one 
							// row-height for each line.
							
							numAppendCells -= cvt.Replace("\n", "").Length;

							wsRow.Height = System.Math.Max(numAppendCells * (cellFormat.Font.Height+80), wsRow.Height);
						}
						wsCell.CellFormat.SetFormatting(this.cellFormat);
						// The merge region receives this format, so a committed merged block looks
						// like its cells.
						wsCellFormat = this.cellFormat;
					}
				}
				#endregion //Format Cell

				if (Description.AllowMerge)
				{
					// The Region exists here because the block above creates it whenever
					// AllowMerge is set. Checkpoint compares this value with the previous one to
					// grow or commit the merged block.
					Description.Region.Checkpoint(mCursor.Row, exportedValue, wsCellFormat);
				}

				CellExportedEventArgs cellExportedE = new CellExportedEventArgs(
					exportHelper, row, Description.Key, exportedValue);
				// The exported callback fires only when the exporting callback allowed the cell,
				// and it receives the final written value.
				fireEvent[10](cellExportedE);
			}
		}

		#endregion //Method -- Export
	}
}
