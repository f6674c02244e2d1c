/*
 * Minimum decimal counts from zero to eight, with -1 for SameAsDecimalPlaces.
 */
namespace Infragistics.WebUI.WebDataInput
{
	public enum MinDecimalPlaces
	{
		SameAsDecimalPlaces = -1,
		None = 0,
		One = 1,
		Two = 2,
		Three = 3,
		Four = 4,
		Five = 5,
		Six = 6,
		Seven = 7,
		Eight = 8,
	}
}
