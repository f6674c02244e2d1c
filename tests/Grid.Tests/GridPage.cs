using System.Web.UI;
using Infragistics.WebUI.UltraWebGrid;
using Tests.Shared;

namespace Grid.Tests
{
	// A page holding one grid (id "grd"), run in-process (see ControlPage).
	public class GridPage : ControlPage<GridPage>
	{
		public UltraWebGrid Grid;

		protected override Control CreateControl()
		{
			Grid = new UltraWebGrid();
			Grid.ID = "grd";
			return Grid;
		}
	}
}
