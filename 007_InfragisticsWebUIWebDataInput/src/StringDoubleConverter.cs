/*
 * Extends DoubleConverter so that a string containing no digit is converted as "NaN"; every other
 * value goes unchanged to the base conversion.
 */
using System;
using System.ComponentModel;

namespace Infragistics.WebUI.WebDataInput
{
	// WebNumericEdit
	internal class StringDoubleConverter : DoubleConverter
	{
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, Object value) 
		{
			if(value is string)
			{
				int i;
				// Scans backward for any digit; for "abc" no digit is found and i ends at -1.
				for(i = ((string) value).Length; i-- > 0; )
				{
					if(Char.IsDigit((string) value, i))
						break;
				}
				if(i < 0)
					value = "NaN";
			}
			return base.ConvertFrom(context, culture, value);
		}
	}
}
