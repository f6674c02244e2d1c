/*
 * Triangle image choices: None is 0 and the rest run from 2 to 10, with 1 skipped.
 */
namespace Infragistics.WebUI.WebDataInput
{
	public enum DefaultTriangleImages
	{
		None			= 0,
		Small           = 2,
		Normal          = 3,
		Normal1         = 4,
		Normal2			= 5,
		Large           = 6,
		Largest         = 7,
		Arrow	        = 8,
		ArrowSmall		= 9,
		ArrowSmallest		= 10
	}
}
