// Stand-in for the spreadsheet library's BIFF8 (.xls) writer (Infragistics.Excel.BIFF8Writer).
// The file itself is written by NPOI's HSSF workbook: this class only carries the workbook model
// (values, formats, fonts, widths, heights, merged regions) over into it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace Infragistics.Excel
{
	public static class BIFF8Writer
	{
		public static void WriteWorkbookToFile(Workbook workbook, string fileName)
		{
			using (FileStream stream = File.Create(fileName))
				WriteWorkbookToStream(workbook, stream);
		}

		public static void WriteWorkbookToStream(Workbook workbook, Stream stream)
		{
			new Writer(workbook).Write(stream);
		}

		private class Writer
		{
			private readonly Workbook workbook;
			private readonly HSSFWorkbook xls = new HSSFWorkbook();
			private readonly Dictionary<string, ICellStyle> styles = new Dictionary<string, ICellStyle>();
			private readonly Dictionary<string, IFont> fonts = new Dictionary<string, IFont>();

			public Writer(Workbook workbook)
			{
				this.workbook = workbook;
			}

			public void Write(Stream stream)
			{
				for (int i = 0; i < workbook.Worksheets.Count; i++)
					WriteSheet(workbook.Worksheets[i]);
				// NPOI closes the stream it writes to unless told to leave it open.
				xls.Write(stream, true);
			}

			private void WriteSheet(Worksheet sheet)
			{
				ISheet target = xls.CreateSheet(sheet.Name);

				foreach (KeyValuePair<int, WorksheetColumn> column in sheet.columns)
				{
					if (column.Value.Width > 0)
						target.SetColumnWidth(column.Key, Math.Min(column.Value.Width, 255 * 256));
				}

				foreach (KeyValuePair<int, WorksheetRow> row in sheet.rows)
				{
					IRow targetRow = target.CreateRow(row.Key);
					if (row.Value.Height > 0)
						targetRow.Height = (short)Math.Min(row.Value.Height, short.MaxValue);
					foreach (KeyValuePair<int, WorksheetCell> cell in row.Value.cells)
					{
						ICell targetCell = targetRow.CreateCell(cell.Key);
						SetValue(targetCell, cell.Value.Value);
						IWorksheetCellFormat format = cell.Value.HasFormat ? cell.Value.CellFormat : null;
						if (format != null || cell.Value.Value is DateTime)
							targetCell.CellStyle = StyleFor((WorksheetCellFormat)format, cell.Value.Value is DateTime);
					}
				}

				// A region shows the value of its top-left cell, and every cell in it takes the region's format.
				foreach (WorksheetMergedCellsRegion region in sheet.mergedRegions)
				{
					ICellStyle style = StyleFor((WorksheetCellFormat)region.CellFormat, region.Value is DateTime);
					for (int r = region.FirstRow; r <= region.LastRow; r++)
					{
						IRow targetRow = target.GetRow(r) ?? target.CreateRow(r);
						for (int c = region.FirstColumn; c <= region.LastColumn; c++)
						{
							ICell targetCell = targetRow.GetCell(c) ?? targetRow.CreateCell(c);
							SetValue(targetCell, (r == region.FirstRow && c == region.FirstColumn) ? region.Value : null);
							targetCell.CellStyle = style;
						}
					}
					target.AddMergedRegion(new CellRangeAddress(region.FirstRow, region.LastRow, region.FirstColumn, region.LastColumn));
				}
			}

			private static void SetValue(ICell cell, object value)
			{
				if (value == null || value is DBNull)
					cell.SetBlank();
				else if (value is string || value is char)
					cell.SetCellValue(value.ToString());
				else if (value is bool)
					cell.SetCellValue((bool)value);
				else if (value is DateTime)
					cell.SetCellValue((DateTime)value);
				else if (WorksheetCell.IsCellTypeSupported(value.GetType()))
					cell.SetCellValue(Convert.ToDouble(value));
				else
					cell.SetCellValue(value.ToString());
			}

			private ICellStyle StyleFor(WorksheetCellFormat format, bool isDate)
			{
				string key = (format == null ? "" : format.Key) + "|" + isDate;
				ICellStyle style;
				if (styles.TryGetValue(key, out style))
					return style;

				style = xls.CreateCellStyle();
				styles[key] = style;
				if (format == null)
					format = new WorksheetCellFormat();

				if (!string.IsNullOrEmpty(format.FormatString))
					style.DataFormat = xls.CreateDataFormat().GetFormat(format.FormatString);
				else if (isDate)
					style.DataFormat = HSSFDataFormat.GetBuiltinFormat("m/d/yy h:mm");

				style.Alignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), format.Alignment.ToString());
				if (format.VerticalAlignment != VerticalCellAlignment.Default)
					style.VerticalAlignment = (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), format.VerticalAlignment.ToString());
				style.WrapText = format.WrapText == ExcelDefaultableBoolean.True;

				if (format.FillPattern == FillPatternStyle.Solid)
				{
					style.FillPattern = FillPattern.SolidForeground;
					style.FillForegroundColor = ColorIndex(format.FillPatternForegroundColor);
				}

				style.BorderLeft = Border(format.LeftBorderStyle);
				style.BorderRight = Border(format.RightBorderStyle);
				style.BorderTop = Border(format.TopBorderStyle);
				style.BorderBottom = Border(format.BottomBorderStyle);
				style.LeftBorderColor = ColorIndex(format.LeftBorderColor);
				style.RightBorderColor = ColorIndex(format.RightBorderColor);
				style.TopBorderColor = ColorIndex(format.TopBorderColor);
				style.BottomBorderColor = ColorIndex(format.BottomBorderColor);

				style.SetFont(FontFor((WorkbookFont)format.Font));
				return style;
			}

			private IFont FontFor(WorkbookFont font)
			{
				IFont target;
				if (fonts.TryGetValue(font.Key, out target))
					return target;

				target = xls.CreateFont();
				fonts[font.Key] = target;
				if (!string.IsNullOrEmpty(font.Name))
					target.FontName = font.Name;
				if (font.Height > 0)
					target.FontHeight = font.Height;
				target.Color = ColorIndex(font.Color);
				target.IsBold = font.Bold == ExcelDefaultableBoolean.True;
				target.IsItalic = font.Italic == ExcelDefaultableBoolean.True;
				target.IsStrikeout = font.Strikeout == ExcelDefaultableBoolean.True;
				if (font.UnderlineStyle == FontUnderlineStyle.Single)
					target.Underline = FontUnderlineType.Single;
				return target;
			}

			private static BorderStyle Border(CellBorderLineStyle line)
			{
				if (line == CellBorderLineStyle.Default)
					return BorderStyle.None;
				return (BorderStyle)Enum.Parse(typeof(BorderStyle), line.ToString());
			}

			/// <summary>.xls files name colours by palette index: the nearest palette colour is taken, and an empty colour is the automatic one.</summary>
			private short ColorIndex(Color color)
			{
				if (color.IsEmpty)
					return NPOI.HSSF.Util.HSSFColor.Automatic.Index;
				NPOI.HSSF.Util.HSSFColor similar = xls.GetCustomPalette().FindSimilarColor(color.R, color.G, color.B);
				return similar == null ? NPOI.HSSF.Util.HSSFColor.Automatic.Index : similar.Indexed;
			}
		}
	}
}
