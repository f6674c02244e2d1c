using System;

namespace Infragistics.WebUI.WebDataInput
{
	/// <summary>
	/// Chooses the .NET type the numeric value is returned as; Text gives a string, the rest give a
	/// number of that width and sign.
	/// </summary>
	public enum NumericDataMode
	{
		/// <summary>
		/// Value is a string suitable for control/database entry
		/// </summary>
		Text,
		/// <summary>
		/// Value is a double precision number
		/// </summary>
		Double,
		/// <summary>
		/// Value uses floating        point for non integers
		/// </summary>
		Float,
		/// <summary>
		/// Value uses fixed decimal storage and should be an integer with no trailing text
		/// </summary>
		Decimal,
		/// <summary>
		/// Value is a signed 64 bit integer
		/// </summary>
		Long,
		/// <summary>
		/// Value is unsigned 64 bit integer 
		/// </summary>
		Ulong,
		/// <summary>
		/// Value is signed 32 bit integer
		/// </summary>
		Int,
		/// <summary>
		/// Value is unsigned 32 bit integer
		/// </summary>
		Uint,
		/// <summary>
		/// Value is signed   16 bit integer
		/// </summary>
		Short,
		/// <summary>
		/// Value is unsigned 16 bit integer
		/// </summary>
		Ushort,
		/// <summary>
		/// Value is signed    8 bit integer
		/// </summary>
		Sbyte,
		/// <summary>
		/// Value is unsigned  8 bit integer
		/// </summary>
		Byte,
	}
}
