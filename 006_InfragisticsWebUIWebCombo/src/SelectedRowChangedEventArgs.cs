using System;
using Infragistics.WebUI.UltraWebGrid;

namespace Infragistics.WebUI.WebCombo
{
	/// <summary>
	/// WebCombo.SelectedRowChangedEventArgs - combo selected row changed event arguments class.
	/// </summary>
    public class SelectedRowChangedEventArgs : System.EventArgs
	{
		#region Private fields

		private Infragistics.WebUI.UltraWebGrid.UltraGridRow _row = null;
		private Infragistics.WebUI.UltraWebGrid.UltraGridCell _cell = null;

		#endregion


		#region Constructor

		/// <summary>
		/// Internal, so only this assembly builds these arguments. Nothing here checks either
		/// argument for null.
		/// </summary>
		internal SelectedRowChangedEventArgs(UltraGridRow row, UltraGridCell cell)
		{
			_row = row;
			_cell = cell;
		}

		#endregion

		/// <summary>
		/// The row now selected.
		/// </summary>
		public UltraGridRow Row
		{
			get { return _row; }
		}
	}
}
