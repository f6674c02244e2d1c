/*
 * Holds the export-time description of one visible grid column: its header and footer text and
 * resolved styles, width, grid position, data type and format, and the grid column it came from.
 * Each instance is placed in a ColumnSet, and through that set's chain of parent sets NextHigher
 * and MaxWidth find the column at the same position in the band above. Cell text becomes a typed
 * value through a converter delegate. That delegate picks its concrete method on first use and
 * then replaces itself, so the data type test runs only once per column.
 */
using System;
using System.ComponentModel; 
using System.Drawing;
using System.Web.UI;
using System.Globalization;

using Infragistics.Shared;
using Infragistics.WebUI.UltraWebGrid;

using Infragistics.Excel;

namespace Infragistics.WebUI.UltraWebGrid.ExcelExport
{
	internal class ColumnDesc
	{
		/// <summary>
		/// Set by ColumnSet.Add. NextHigher and MaxWidth dereference it, so a description that was
		/// never added to a set throws NullReferenceException there.
		/// </summary>
		public ColumnSet  Container;
		public const  int DEFAULT_WIDTH = 16;

		public bool IsGroupBy;
		public int Width;
		public string HeaderText;
		public string FooterText;
		public bool Hidden;
		public Type DataType;
		public int Index;
		public Case Case;
		public CellMultiline MultiLine;
		public GridItemStyle CellStyle;
		public GridItemStyle HeaderStyle;
		public GridItemStyle FooterStyle;
		public string Format;
		public bool HasValueList;
		public ValueList	ValueList;
		public IResolveStyles Resolver;
		public bool AllowMerge;
		internal VerticalRegion Region;
		internal bool HasEditor;
		public UltraGridColumn Key;

		/// <summary>
		/// Tri-state cache for IsTextType, where Default means the answer has not been computed
		/// yet.
		/// </summary>
		private ExcelDefaultableBoolean	isTextType = ExcelDefaultableBoolean.Default;

		public ColumnDesc()
		{
			MultiLine = CellMultiline.NotSet;
			Case = Case.NotSet;
			Format = string.Empty;

			HeaderText = string.Empty;
			FooterText = string.Empty;

			DataType = null;

			Width = DEFAULT_WIDTH;
			// An Index of -1 makes every ColumnIndex lookup return null, because the set's indexer
			// clamps the position to -1 and rejects it.
			Index = -1;

			Hidden = false;
			IsGroupBy = false;
			AllowMerge = false;

			funcDataTypeConverter = this.mustInitDataTypeConversion;
		}

		public ColumnDesc(IResolveStyles resolver, UltraGridColumn src)
		{
			Resolver = resolver;

			MultiLine = src.CellMultiline;
			Case = src.Case;

			CellStyle	= null;

			// The same resolver object is switched to the Header context and then to the Footer
			// context before each Resolve call, so the order of these pairs decides which style
			// each field receives. The resolver is left in the Footer context afterwards.
			resolver.Context = StyleContext.Header;
			HeaderStyle = Resolver.Resolve(src);
			HeaderText	= src.HeaderText;

			resolver.Context = StyleContext.Footer;
			FooterStyle = Resolver.Resolve(src);
			FooterText	= src.FooterText;

			DataType = ColumnDataType.FromString(src.DataType);
			Format = src.Format;

			HasValueList = src.HasValueList;
			ValueList = src.ValueList;
			// The unit width is truncated to an int, so a width of 80.7 becomes 80.
			Width = (int)src.Width.Value;
			Index = (int)src.Index;

			Hidden = src.Hidden;
			IsGroupBy = src.IsGroupByColumn;
			AllowMerge = src.MergeCells;

			string templateID = src.EditorControlID;
			// An editor counts only for a template column whose editor control ID is not empty.
			HasEditor = ( (src.Type == ColumnType.Template) && ((null != templateID) && (0 < templateID.Length) ) );

			this.Key = src;

			funcDataTypeConverter = this.mustInitDataTypeConversion;
		}

		/// <summary>
		/// Looks up the column at the same grid Index in the parent set. The set's indexer
		/// subtracts that set's Depth, so Index 3 in a set of Depth 1 is list entry 2. Returns null
		/// at the top set, or when the parent has no column at that position.
		/// </summary>
		public ColumnDesc NextHigher
		{
			get
			{
				ColumnDesc	result = null;
				ColumnSet	pColSet = Container.Higher;
				
				if (null != pColSet)
				{
					result = pColSet[new ColumnSet.ColumnIndex(Index)];
				}

				return result;
			}
		}

		/// <summary>
		/// Recurses up through NextHigher and keeps the largest width. With 80 here, 120 one set up
		/// and 60 above that, the result is 120.
		/// </summary>
		public int MaxWidth
		{
			get
			{
				ColumnDesc	next = this.NextHigher;
				int			result = Width;

				if (null != next)
				{
					result = Math.Max(result, next.MaxWidth);
				}

				return result;
			}
		}

		/// <summary>
		/// Every converter shares this signature so that funcDataTypeConverter can be swapped
		/// between them.
		/// </summary>
		private delegate object DataTypeConversionMethod(CellsCollection cc, int index, string textValue);
		private DataTypeConversionMethod funcDataTypeConverter;

		/// <summary>
		/// Numeric and DateTime columns are not text, and any other type, including a null
		/// DataType, counts as text. The answer is cached in isTextType after the first call.
		/// </summary>
		internal bool IsTextType
		{
			get
			{
				if (ExcelDefaultableBoolean.Default == isTextType)
				{
					if (	(typeof(double) == DataType) || 
							(typeof(DateTime) == DataType) ||
							(typeof(int) == DataType) ||
							(typeof(decimal) == DataType) ||
							(typeof(float) == DataType) ||
							(typeof(long) == DataType)		)
					{
						isTextType = ExcelDefaultableBoolean.False;
						return false;
					}
					else
					{
						isTextType = ExcelDefaultableBoolean.True;
						return true;
					}
				}
				else
				{
					return (ExcelDefaultableBoolean.True == isTextType);
				}
			}
		}

		/// <summary>
		/// First-call converter. It chooses the method for DataType and stores it in
		/// funcDataTypeConverter, so later calls skip these tests, then converts the current value
		/// with it.
		/// </summary>
		private object mustInitDataTypeConversion(CellsCollection cc, int index, string textValue)
		{
			if (typeof(double) == DataType) 
			{
				funcDataTypeConverter = convertDouble;
			}
			else if (typeof(DateTime) == DataType) 
			{
				funcDataTypeConverter = convertDateTime;
			}
			else if (typeof(int) == DataType) 
			{
				funcDataTypeConverter = convertInt;
			}
			else if (typeof(decimal) == DataType) 
			{
				funcDataTypeConverter = convertDecimal;
			}
			else if (typeof(float) == DataType) 
			{
				funcDataTypeConverter = convertSingle;
			}
			else if (typeof(long) == DataType) 
			{
				funcDataTypeConverter = convertLong;
			}
			else
			{
				funcDataTypeConverter = noOpDataTypeConversion;
			}

			return funcDataTypeConverter(cc, index, textValue);
		}

		/// <summary>
		/// Returns the text itself rather than the cell's stored value.
		/// </summary>
		private object noOpDataTypeConversion(CellsCollection cc, int index, string textValue)
		{
			return textValue;
		}
		/// <summary>
		/// Each typed converter parses only when the cell's stored value is a string, and it parses
		/// textValue rather than that stored value. It returns the stored value unchanged when that
		/// value is not a string or when parsing fails. Here the current culture's float rules
		/// apply, so "1.5e3" gives 1500 under a culture with a dot decimal separator.
		/// </summary>
		private object convertDouble(CellsCollection cc, int index, string textValue)
		{
			object		result = cc[index].Value;

			if (result is string)
			{
				double	num = double.NaN;

				if (double.TryParse(textValue, NumberStyles.Float, CultureInfo.CurrentCulture, out num))
				{
					result = num;
				}
			}

			return result;
		}

		/// <summary>
		/// DateTime.Parse uses the current culture, and text it cannot read leaves the stored
		/// string in place.
		/// </summary>
		private object convertDateTime(CellsCollection cc, int index, string textValue)
		{
			object	result = cc[index].Value;

			if (result is string)
			{
				try
				{
					result = DateTime.Parse(textValue);
				}
				catch (System.FormatException)
				{
				}
			}

			return result;
		}

		private object convertInt(CellsCollection cc, int index, string textValue)
		{
			object	result = cc[index].Value;

			if (result is string)
			{
				try
				{
					// A text value that does not parse as an int, or lies beyond int range, is
					// left as the string.
					result = int.Parse(textValue, NumberStyles.Number);
				}
				catch (System.FormatException)
				{
				}
				catch (System.OverflowException)
				{
				}
			}

			return result;
		}

		/// <summary>
		/// Currency style also accepts a currency symbol, group separators and parentheses for
		/// negatives, so "(1,234.50)" under a dollar culture gives -1234.50.
		/// </summary>
		private object convertDecimal(CellsCollection cc, int index, string textValue)
		{
			object	result = cc[index].Value;

			if (result is string)
			{
				try
				{
					result = decimal.Parse(textValue, NumberStyles.Currency);
				}
				catch (System.FormatException)
				{
				}
			}

			return result;
		}

		/// <summary>
		/// Float style allows a sign, a decimal point and an exponent but no group separators, so
		/// "1,000" stays a string under a culture whose group separator is a comma.
		/// </summary>
		private object convertSingle(CellsCollection cc, int index, string textValue)
		{
			object	result = cc[index].Value;

			if (result is string)
			{
				try
				{
					result = float.Parse(textValue, NumberStyles.Float);
				}
				catch (System.FormatException)
				{
				}
			}

			return result;
		}

		/// <summary>
		/// Number style accepts group separators and a decimal point with only zero fraction
		/// digits. "1,000.00" gives 1000, while "1.5" throws, is caught, and stays a string.
		/// </summary>
		private object convertLong(CellsCollection cc, int index, string textValue)
		{
			object	result = cc[index].Value;

			if (result is string)
			{
				try
				{
					result = long.Parse(textValue, NumberStyles.Number);
				}
				catch (System.FormatException)
				{
				}
				catch (System.OverflowException)
				{
				}
			}
					
			return result;
		}

		/// <summary>
		/// Null text short-circuits to null before any converter runs, so a null never reaches the
		/// lazy type selection.
		/// </summary>
		internal object ConvertToType(CellsCollection cc, int index, string textValue)
		{
			if (null == textValue)
			{
				return null;
			}

			return funcDataTypeConverter(cc, index, textValue);
		}

	}
}
