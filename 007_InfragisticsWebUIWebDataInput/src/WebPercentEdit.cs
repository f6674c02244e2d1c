/*
 * Percent editor built on WebNumericEdit that marks itself as a percent edit type, keeps
 * MinDecimalPlaces in view state and lazily loads an embedded XML document for preset
 * serialization. Its GetTxt override takes digits and the integer end position from the base
 * NumberToString, inserts group separators, then wraps the result in the culture's sign and
 * percent pattern.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Globalization;
using System.ComponentModel;
using System.Web.UI;
using System.Web.SessionState;
using Infragistics.WebUI.Shared;
using System.Security.Permissions;
using Infragistics.WebUI.Util.Design;
using Infragistics.WebUI.Util.Serialization;

namespace Infragistics.WebUI.WebDataInput
{
	[ ToolboxData("<{0}:WebPercentEdit runat=server></{0}:WebPercentEdit>"), UltraLicense("WebDataInput.WebPercentEdit"), 
	  LicenseProvider(typeof(UltraLicenseProvider))]
	public class WebPercentEdit : WebNumericEdit, ISupportPresetSerialization
	{		
		#region "ISupportPresetSerialization Implementation"
		#region Properties


		/// <summary>
		/// Cached preset document; it stays null until a load succeeds, so a missing resource or
		/// failed parse is tried again on the next access.
		/// </summary>
		private XmlDocument filterDoc = null;
		XmlDocument ISupportPresetSerialization.FilterDocument
		{
			get
			{				
				
				if(this.filterDoc != null)
				{
					return this.filterDoc;
				}
				else
				{
					XmlDocument fDoc = null;
					Stream fStream = null;
					XmlTextReader reader = null;
					try
					{
						fStream = typeof(WebPercentEdit).Assembly.GetManifestResourceStream("Infragistics.WebUI.WebDataInput.WebCurrencyEditPresetMask.xml");
						
						if(fStream == null)
						{
							return null;

						}
						
						reader = new XmlTextReader(fStream);					
					
						if(reader != null)
						{					
							fDoc = new XmlDocument();
							fDoc.Load(reader);					
						}

						this.filterDoc = fDoc;
					}
					catch
					{}
					finally
					{
						if(reader != null)
						{
							reader.Close();
						}

						reader = null;

						if(fStream != null)
						{
							fStream.Close();
						}

						fStream = null;
						
					}

					return this.filterDoc;
				}
			}
		}

		#endregion Properties


		#endregion "ISupportPresetSerialization Implementation"

		/// <summary>
		/// Initializes a new instance of the <see cref="WebPercentEdit"/> class.
		/// </summary>
		public WebPercentEdit()
		{
			editType = EditType.Percent;
		}

		/// <summary>
		/// Gets or sets the minimum number of decimals to display.
		/// </summary>
		[
		DefaultValue(MinDecimalPlaces.SameAsDecimalPlaces),
		LocalizedCategory("LC_Data"),
		LocalizedDescription("LD_NumericEdit_MinimumDecimals"),
		]
		public override MinDecimalPlaces MinDecimalPlaces
		{
			get
			{
				object minimumDecimals = ViewState[MinimumDecimalsID];
				// Any view-state entry that is not a MinDecimalPlaces reads as
				// SameAsDecimalPlaces.
				return (minimumDecimals is MinDecimalPlaces) ? (MinDecimalPlaces)minimumDecimals
				  : MinDecimalPlaces.SameAsDecimalPlaces;
			}
			set
			{
				ViewState[MinimumDecimalsID] = value;
			}
		}

		protected override String GetTxt(Object val)
		{
			NumberFormatInfo nfInfo = NumberFormat;
			int places = nfInfo.PercentDecimalDigits;
			String percentSign = nfInfo.PercentSymbol;

			// Without a percent symbol the code uses "%" and two decimals, replacing
			// PercentDecimalDigits.
			if(percentSign == null)
			{
				percentSign = "%";
				places = 2;	// For now
			}

			String decChar = nfInfo.PercentDecimalSeparator;
			if(decChar == null)
			{
				decChar = ".";
			}
		
			String grpChar = nfInfo.PercentGroupSeparator;
			String negSign = nfInfo.NegativeSign;

			if(grpChar == null)
			{
				grpChar = ",";
			}

			int[] sizes = nfInfo.PercentGroupSizes;
			if(sizes == null || sizes.Length == 0)
				sizes = new int[] { 3 };

			// NumberToString also sets endOfInteger, which is used below as the index just past
			// the last integer digit; a null result returns NullText.
			StringBuilder sbTmp = NumberToString(val, places, decChar);
			if(sbTmp == null)
				return NullText;
			int n = endOfInteger;
			// The leading minus is removed so grouping counts only digits, and n moves back one
			// with it.
			bool isNeg = sbTmp.Length > 0 && sbTmp[0] == GetMinus();
			if(isNeg)
			{
				sbTmp.Remove(0, 1);
				n--;
			}
			int s = sizes[0];
			int l = 0;
			int i = s;
			// Walks left from the integer end and inserts grpChar every s digits; stopping before
			// n reaches 0 avoids a leading separator. With sizes {3} and "1234567", inserts land
			// at 4 then 1, giving "1,234,567". A later zero size stops the advance through sizes,
			// so the current size repeats; sizes[0] of 0 skips grouping.
			if(s > 0)
			{
				while(--n > 0)
				{
					if(--i == 0)
					{
						sbTmp.Insert(n, grpChar);
						if(++l < sizes.Length)
						{
							if(sizes[l] > 0)
								s = sizes[l];
							else
								l = 1000;	// L must be greater than size of sizes
						}
						i = s;
						if(i < 1)
							break;
					}
				}
			}
			// REM Culture based pattern
			String sPattern = String.Empty;
			// In these patterns "n" marks the number and "$" the percent sign, both replaced at
			// the end; "-" becomes the culture's NegativeSign when one is set.
			if(isNeg)
			{
				switch(nfInfo.PercentNegativePattern)
				{
					case 1:
						sPattern = "-n$";
						break;
					case 2:
						sPattern = "-$n";
						break;
					default:
						sPattern = "-n $";
						break;
				}
				if(negSign != null && negSign.Length > 0)
					sPattern = sPattern.Replace("-", negSign);
			}
			else
			{
				switch(nfInfo.PercentPositivePattern)
				{
					case 1:
						sPattern = "n$";
						break;
					case 2:
						sPattern = "$n";
						break;
					default:
						sPattern = "n $";
						break;
				}
			}
			// For example, digits "1,234.50" with positive pattern 0 give "1,234.50 %".
			return sPattern.Replace("n", sbTmp.ToString()).Replace("$", percentSign);
		}
	}
}
