using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.WebDataInput
{
	/// <summary>
	/// An editor of numbers: the value is a double kept as invariant text; values are rendered
	/// (e.g. as embedded grid cells) by GetTxt with the current culture's number format, which
	/// WebCurrencyEdit and WebPercentEdit override with their own patterns.
	/// </summary>
	[LicenseProvider(typeof(UltraLicenseProvider)), UltraLicense("WebDataInput.WebNumericEdit")]
	public class WebNumericEdit : WebTextEdit
	{
		internal const string MinimumDecimalsID = "MinDecimals";

		/// <summary>Where the integer digits of the last NumberToString result end (a leading minus included).</summary>
		internal int endOfInteger;

		public WebNumericEdit() : base()
		{
			editType = (int)Infragistics.WebUI.Shared.NumericType.Decimal;
		}

		[LocalizedCategory("LC_Data"), DefaultValue(MinDecimalPlaces.SameAsDecimalPlaces), LocalizedDescription("LD_NumericEdit_MinimumDecimals")]
		public virtual MinDecimalPlaces MinDecimalPlaces
		{
			get { object o = ViewState[MinimumDecimalsID]; return o is MinDecimalPlaces ? (MinDecimalPlaces)o : MinDecimalPlaces.SameAsDecimalPlaces; }
			set { ViewState[MinimumDecimalsID] = value; }
		}

		[LocalizedCategory("LC_Appearance"), DefaultValue(""), LocalizedDescription("LD_NumericEdit_NullText")]
		public string NullText
		{
			get { object o = ViewState["NullText"]; return o != null ? (string)o : string.Empty; }
			set { ViewState["NullText"] = value; }
		}

		[LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_NumericEdit_NegativeForeColor")]
		public Color NegativeForeColor
		{
			get { object o = ViewState["NegativeForeColor"]; return o != null ? (Color)o : Color.Empty; }
			set { ViewState["NegativeForeColor"] = value; }
		}

		/// <summary>The number format values are rendered with (the current culture's).</summary>
		[Browsable(false)]
		public NumberFormatInfo NumberFormat { get { return CultureInfo.CurrentCulture.NumberFormat; } }

		/// <summary>The value as a double, or null when the editor is empty.</summary>
		public override object Value
		{
			get
			{
				double d = ValueDouble;
				return double.IsNaN(d) ? null : (object)d;
			}
			set
			{
				double d = ToDouble(value);
				Text = double.IsNaN(d) ? string.Empty : d.ToString("R", CultureInfo.InvariantCulture);
			}
		}

		/// <summary>The value, or NaN when empty.</summary>
		[Browsable(false)]
		public double ValueDouble { get { return ToDouble(Text); } }

		private static double ToDouble(object value)
		{
			if (value == null || value is DBNull)
				return double.NaN;
			string s = value as string;
			if (s == null)
				return Convert.ToDouble(value, CultureInfo.InvariantCulture);
			double d;
			return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : double.NaN;
		}

		public override bool CanEditType(Type type)
		{
			return Type.GetTypeCode(type) >= TypeCode.SByte && Type.GetTypeCode(type) <= TypeCode.Decimal;
		}

		public override string RenderValue(object value)
		{
			return GetTxt(value);
		}

		/// <summary>The minus character NumberToString writes.</summary>
		internal char GetMinus() { return '-'; }

		/// <summary>
		/// val rounded to decimals places ("-" and digits, decimalSeparator between), trailing zeros
		/// dropped down to MinDecimalPlaces; null when val is not a number. Sets endOfInteger.
		/// </summary>
		internal StringBuilder NumberToString(object val, int decimals, string decimalSeparator)
		{
			double d;
			try { d = ToDouble(val); }
			catch (FormatException) { return null; }
			catch (InvalidCastException) { return null; }
			if (double.IsNaN(d) || double.IsInfinity(d))
				return null;
			string s = Math.Round(d, decimals, MidpointRounding.AwayFromZero).ToString("F" + decimals, CultureInfo.InvariantCulture);
			if (s.StartsWith("-") && s.Trim('-', '0', '.').Length == 0)
				s = s.Substring(1);
			StringBuilder sb = new StringBuilder(s);
			int dot = s.IndexOf('.');
			endOfInteger = dot < 0 ? sb.Length : dot;
			if (dot >= 0)
			{
				int min = (int)MinDecimalPlaces;
				if (min < 0) min = decimals;
				int keep = sb.Length;
				while (keep - dot - 1 > min && sb[keep - 1] == '0')
					keep--;
				sb.Length = keep - dot - 1 == 0 ? dot : keep;
				if (sb.Length > dot)
					sb.Remove(dot, 1).Insert(dot, decimalSeparator);
			}
			return sb;
		}

		/// <summary>The text of val in the number format (grouped digits, the culture's minus sign), or NullText.</summary>
		protected virtual string GetTxt(object val)
		{
			NumberFormatInfo nfi = NumberFormat;
			StringBuilder sb = NumberToString(val, nfi.NumberDecimalDigits, nfi.NumberDecimalSeparator);
			if (sb == null)
				return NullText;
			int i = endOfInteger;
			bool neg = sb.Length > 0 && sb[0] == GetMinus();
			if (neg)
			{
				sb.Remove(0, 1);
				i--;
			}
			int size = nfi.NumberGroupSizes.Length > 0 ? nfi.NumberGroupSizes[0] : 3;
			for (int n = i - size; size > 0 && n > 0; n -= size)
				sb.Insert(n, nfi.NumberGroupSeparator);
			return neg ? nfi.NegativeSign + sb : sb.ToString();
		}
	}
}
