/*
 * Builds an AppearanceWarehouse for a grid row, filling in only the row style's back color and
 * leaving every other appearance value at its default.
 */
namespace Infragistics.WebUI.UltraWebGrid.ExcelExport
{
	/// <summary>
	/// Summary description for AppearanceResolver.
	/// </summary>
	internal class AppearanceResolver
	{
		public AppearanceResolver()
		{

		}

		#region Method Resolve

		public AppearanceWarehouse Resolve(UltraGridRow row)
		{
			return new AppearanceWarehouse() { BackColor = row.Style.BackColor };
		}

		#endregion //Method Resolve
	}
}
