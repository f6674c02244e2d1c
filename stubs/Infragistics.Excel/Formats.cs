// Stand-in for the spreadsheet library's cell formats and fonts (Infragistics.Excel), as far as
// the grid's Excel exporter (004) calls them. The values are kept here and turned into real .xls
// styles by BIFF8Writer through NPOI.
using System.Drawing;

namespace Infragistics.Excel
{
	/// <summary>A yes/no setting that may also be left to the default.</summary>
	public enum ExcelDefaultableBoolean
	{
		Default,
		False,
		True
	}

	public enum CellBorderLineStyle
	{
		Default,
		None,
		Thin,
		Medium,
		Dashed,
		Dotted,
		Thick,
		Double,
		Hair,
		MediumDashed
	}

	public enum FillPatternStyle
	{
		Default,
		Solid
	}

	public enum FontUnderlineStyle
	{
		Default,
		Single
	}

	public enum HorizontalCellAlignment
	{
		General,
		Left,
		Center,
		Right,
		Justify
	}

	public enum VerticalCellAlignment
	{
		Default,
		Top,
		Center,
		Bottom
	}

	/// <summary>Font of a cell format; Height is in twips (20 per point).</summary>
	public interface IWorkbookFont
	{
		string Name { get; set; }
		int Height { get; set; }
		Color Color { get; set; }
		ExcelDefaultableBoolean Bold { get; set; }
		ExcelDefaultableBoolean Italic { get; set; }
		ExcelDefaultableBoolean Strikeout { get; set; }
		FontUnderlineStyle UnderlineStyle { get; set; }

		/// <summary>Copies every setting of the given font into this one.</summary>
		void SetFontFormatting(IWorkbookFont source);
	}

	public interface IWorksheetCellFormat
	{
		HorizontalCellAlignment Alignment { get; set; }
		VerticalCellAlignment VerticalAlignment { get; set; }
		ExcelDefaultableBoolean WrapText { get; set; }
		string FormatString { get; set; }
		IWorkbookFont Font { get; }
		FillPatternStyle FillPattern { get; set; }
		Color FillPatternForegroundColor { get; set; }
		CellBorderLineStyle LeftBorderStyle { get; set; }
		CellBorderLineStyle RightBorderStyle { get; set; }
		CellBorderLineStyle TopBorderStyle { get; set; }
		CellBorderLineStyle BottomBorderStyle { get; set; }
		Color LeftBorderColor { get; set; }
		Color RightBorderColor { get; set; }
		Color TopBorderColor { get; set; }
		Color BottomBorderColor { get; set; }

		/// <summary>Copies every setting of the given format, its font included, into this one.</summary>
		void SetFormatting(IWorksheetCellFormat source);
	}

	internal class WorkbookFont : IWorkbookFont
	{
		public string Name { get; set; }
		public int Height { get; set; }
		public Color Color { get; set; }
		public ExcelDefaultableBoolean Bold { get; set; }
		public ExcelDefaultableBoolean Italic { get; set; }
		public ExcelDefaultableBoolean Strikeout { get; set; }
		public FontUnderlineStyle UnderlineStyle { get; set; }

		public void SetFontFormatting(IWorkbookFont source)
		{
			Name = source.Name;
			Height = source.Height;
			Color = source.Color;
			Bold = source.Bold;
			Italic = source.Italic;
			Strikeout = source.Strikeout;
			UnderlineStyle = source.UnderlineStyle;
		}

		internal string Key
		{
			get { return string.Join("|", Name, Height, Color.ToArgb(), Bold, Italic, Strikeout, UnderlineStyle); }
		}
	}

	internal class WorksheetCellFormat : IWorksheetCellFormat
	{
		private readonly WorkbookFont font = new WorkbookFont();

		public HorizontalCellAlignment Alignment { get; set; }
		public VerticalCellAlignment VerticalAlignment { get; set; }
		public ExcelDefaultableBoolean WrapText { get; set; }
		public string FormatString { get; set; }
		public IWorkbookFont Font { get { return font; } }
		public FillPatternStyle FillPattern { get; set; }
		public Color FillPatternForegroundColor { get; set; }
		public CellBorderLineStyle LeftBorderStyle { get; set; }
		public CellBorderLineStyle RightBorderStyle { get; set; }
		public CellBorderLineStyle TopBorderStyle { get; set; }
		public CellBorderLineStyle BottomBorderStyle { get; set; }
		public Color LeftBorderColor { get; set; }
		public Color RightBorderColor { get; set; }
		public Color TopBorderColor { get; set; }
		public Color BottomBorderColor { get; set; }

		public void SetFormatting(IWorksheetCellFormat source)
		{
			Alignment = source.Alignment;
			VerticalAlignment = source.VerticalAlignment;
			WrapText = source.WrapText;
			FormatString = source.FormatString;
			font.SetFontFormatting(source.Font);
			FillPattern = source.FillPattern;
			FillPatternForegroundColor = source.FillPatternForegroundColor;
			LeftBorderStyle = source.LeftBorderStyle;
			RightBorderStyle = source.RightBorderStyle;
			TopBorderStyle = source.TopBorderStyle;
			BottomBorderStyle = source.BottomBorderStyle;
			LeftBorderColor = source.LeftBorderColor;
			RightBorderColor = source.RightBorderColor;
			TopBorderColor = source.TopBorderColor;
			BottomBorderColor = source.BottomBorderColor;
		}

		/// <summary>Equal formats give equal keys, so the writer makes one .xls style for them.</summary>
		internal string Key
		{
			get
			{
				return string.Join("|", Alignment, VerticalAlignment, WrapText, FormatString, font.Key, FillPattern,
					FillPatternForegroundColor.ToArgb(), LeftBorderStyle, RightBorderStyle, TopBorderStyle, BottomBorderStyle,
					LeftBorderColor.ToArgb(), RightBorderColor.ToArgb(), TopBorderColor.ToArgb(), BottomBorderColor.ToArgb());
			}
		}
	}
}
