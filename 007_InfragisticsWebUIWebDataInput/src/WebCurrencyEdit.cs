/*
 * A currency edit control built on the numeric edit base: the constructor switches the shared edit
 * type to currency, MinDecimalPlaces is kept in ViewState, and a preset mask XML resource is
 * loaded from the assembly once and cached. GetTxt turns a value into display text in three steps:
 * the base NumberToString produces digits, group separators are inserted into the integer part,
 * and the result is wrapped in the positive or negative currency pattern taken from NumberFormat.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using System.Reflection;
using System.Security.Permissions;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Windows.Forms;
using System.Xml;

using Infragistics.WebUI.Shared;
using Infragistics.WebUI.Util.Serialization;


namespace Infragistics.WebUI.WebDataInput
{
	[LicenseProvider(typeof(Infragistics.WebUI.Shared.UltraLicenseProvider))]    
	[ToolboxData("<{0}:WebCurrencyEdit runat=server></{0}:WebCurrencyEdit>")]
	[UltraLicense("WebDataInput.WebCurrencyEdit")]
	public class WebCurrencyEdit : WebNumericEdit, Infragistics.WebUI.Util.Serialization.ISupportPresetSerialization
	{

		public WebCurrencyEdit() : base()
		{
			// The base class reads editType, so it must be set here to make the shared numeric
			// logic treat this control as currency.
			editType = (int)NumericType.Currency;
		}
 
		/// <summary>
		/// Specifies the number of digits that will always be displayed as decimals. [If 
		/// SameAsDecimalPlaces, MinDecimalPlaces value will be the same as 
		/// DecimalPlaces.]
		/// </summary>	
		#region MinDecimalPlaces
		/// <summary>
		///  Specifies the number of digits that will always be displayed as decimals.
		/// </summary>
		[
		LocalizedCategory("LC_Data"),
		DefaultValue(MinDecimalPlaces.SameAsDecimalPlaces),
		LocalizedDescription("LD_NumericEdit_MinimumDecimals")
		]    
		public override MinDecimalPlaces MinDecimalPlaces
		{
			get
			{
				// A missing or wrongly typed ViewState entry falls back to SameAsDecimalPlaces,
				// matching the DefaultValue attribute.
				object o = this.ViewState[MinimumDecimalsID];
				if (o is MinDecimalPlaces) return (MinDecimalPlaces)o;
				return MinDecimalPlaces.SameAsDecimalPlaces;
			}
			set
			{
				ViewState[MinimumDecimalsID] = value;
			}
		}
		#endregion // MinDecimalPlaces

		/// <summary>
		/// Returns Filter xml document.
		/// </summary>
		/// <remarks>
		/// <p class="body">Reads the specified resource file and returns an XmlDocument of predefined mask filters for this control.</p>
		/// </remarks>
		/// <returns>An xml document describing the predefined masks</returns>
		#region FilterDocument Property
		System.Xml.XmlDocument ISupportPresetSerialization.FilterDocument
		{
			get	
			{
				// A loaded document is cached. A failed load leaves filterDoc null, so the next
				// access tries again.
				if (this.filterDoc != null) return filterDoc; 

				XmlDocument xdoc = null;
				System.IO.Stream oStream = null;
				XmlTextReader oReader = null;

				try
				{
					oStream = typeof(WebCurrencyEdit).Assembly.GetManifestResourceStream("Infragistics.WebUI.WebDataInput.WebCurrencyEditPresetMask.xml");               
					if (null == oStream)
						return null;
				
					oReader = new XmlTextReader(oStream);
					if (null != oReader)
					{						
						// With both resolvers null, no external DTDs or entities are fetched while
						// the embedded resource is parsed.
						oReader.XmlResolver = null;
						xdoc = new XmlDocument();
						xdoc.XmlResolver = null;
						xdoc.Load(oReader);
					}
					
					filterDoc = xdoc;
				}
				catch (Exception)
				{
				}
				finally
				{
					if (null != oReader) oReader.Close();
					oReader = null;

					if (oStream != null) oStream.Close();
					oStream = null;
				}   

				return filterDoc;
			}
		}		
		private XmlDocument filterDoc = null;
		#endregion //FilterDocument Property

		protected override string GetTxt(object val)
		{
			NumberFormatInfo nfi = this.NumberFormat;
			int decimals = nfi.CurrencyDecimalDigits;
			string curSymbol = nfi.CurrencySymbol;
			// A missing symbol also forces two decimals, so the fallback behaves like a plain
			// dollar format.
			if (curSymbol == null)
			{
				curSymbol = "$";
				decimals = 2;
			}
			string currencyDecimalSeparator = nfi.CurrencyDecimalSeparator;
			if (currencyDecimalSeparator == null)
			{
				currencyDecimalSeparator = ".";
			}
			String currencyGroupSeparator = nfi.CurrencyGroupSeparator;
			String negSign = nfi.NegativeSign;
			if (currencyGroupSeparator == null) 
			{
				currencyGroupSeparator = ",";
			}
			int[] currencyGroupSizes = nfi.CurrencyGroupSizes;
			if (currencyGroupSizes == null || currencyGroupSizes.Length == 0) 
			{
				currencyGroupSizes = new int[]{3};
			}
			StringBuilder original = NumberToString(val, decimals, currencyDecimalSeparator);
			
			// When NumberToString returns null, the control shows NullText instead of any currency
			// pattern.
			if (original == null)
				return this.NullText;
			
			// The loop starts at endOfInteger. If a leading minus is stripped, every position
			// moves one place to the left. The sign is added back later through the pattern.
			int index = this.endOfInteger;
			bool neg = (original.Length > 0 && original[0] == GetMinus());
			if (neg) // Negative currency sign (MV_CURRENCY_NPATTERNS)
			{
				original.Remove(0, 1);
				index--;
			}
			int size = currencyGroupSizes[0];
			int groupSizeIndex = 0;
			int cnt = size;
			if (size > 0) 
			{
				// The loop walks left and inserts a separator each time a group fills. Example:
				// "1234567.89" with sizes {3} and index 7 inserts at index 4 and then at index 1,
				// giving "1,234,567.89".
				for (; (index = index - 1) > 0; )
				{
					if (--cnt == 0)
					{
						original.Insert(index, currencyGroupSeparator);
						// Once the sizes array runs out, the last size keeps repeating for the
						// rest of the digits.
						if (++groupSizeIndex < currencyGroupSizes.Length)
						{
							if (currencyGroupSizes[groupSizeIndex] > 0)
							{
								size = currencyGroupSizes[groupSizeIndex];
							}
							else // leftover digits are unwanted groups
							{
								groupSizeIndex = 1000;
							}
						}
						cnt = size;
						if (cnt < 1) 
						{
							break;
						}
					}
				}
			}
			
			String pattern = String.Empty;
			if (neg)
			{
				// Each case maps a NumberFormatInfo negative pattern code, with n for the digits,
				// $ for the symbol and - for the sign. Code 0 and any unknown code fall to the
				// default "($n)".
				switch (nfi.CurrencyNegativePattern)
				{
					case 1:
						pattern = "-$n"; 
						break;
					case 2:
						pattern = "$-n"; 
						break;
					case 3:
						pattern = "$n-"; 
						break;
					case 4:
						pattern = "(n$)"; 
						break;
					case 5:
						pattern = "-n$"; 
						break;
					case 6:
						pattern = "n-$"; 
						break;
					case 7:
						pattern = "n$-"; 
						break;
					case 8:
						pattern = "-n $"; 
						break;
					case 9:
						pattern = "-$ n"; 
						break;
					case 10:
						pattern = "n $-"; 
						break;
					case 11:
						pattern = "$ n-"; 
						break;
					case 12:
						pattern = "$ -n"; 
						break;
					case 13:
						pattern = "n- $"; 
						break;
					case 14:
						pattern = "($ n)"; 
						break;
					case 15:
						pattern = "(n $)"; 
						break;
					default:   
						pattern = "($n)"; 
						break;
				}
				if (negSign != null && negSign.Length > 0)
				{
					// The culture's NegativeSign replaces the placeholder minus before the digits
					// and symbol are substituted.
					pattern = pattern.Replace("-",negSign);
				}
			}
			else
			{
				switch (nfi.CurrencyPositivePattern) 
				{
					case 1:     
						pattern = "n$"; 
						break;
					case 2: 
						pattern = "$ n"; 
						break;
					case 3: 
						pattern = "n $"; 
						break;
					default: 
						pattern = "$n"; 
						break;
				}
			}
			// The digits go in before the symbol. If this were reversed, a symbol containing the
			// letter n would be corrupted by the second replacement.
			return pattern.Replace("n", original.ToString()).Replace("$", curSymbol);
		}
 
	}


}
