/*
 * Represents a row that heads a group of rows sharing one value of a grouping column, keeping that
 * value, an optional fixed caption and the grouping column's key in view state. The column object
 * itself lives only in a field, so after view state is loaded RestoreGroupColumn looks the saved
 * key up again in the owning band's columns; with no band or no saved key the field is left as it
 * was.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// Property class of UltraWebGrid
	/// </summary>
	public class GroupByRow : UltraGridRow, IStateManager
	{
		internal UltraGridColumn column = null;

		public GroupByRow() { }
		public GroupByRow(bool bTrack) : base(bTrack) { }

		public UltraGridColumn Column
		{
			get{ return column; }
			set
			{
				column = value;
				// Only the key goes to view state; RestoreGroupColumn maps it back to a column
				// object after a postback.
				if( column != null )
					ViewState["GroupColumn"] = column.Key;
			}
		}

		public object Value
		{
			get{ return ViewState["Value"]; }
			set{ ViewState["Value"] = value; }
		}

		public string Text
		{
			get
			{	
				// With no caption set, one is built by the band's GroupByFormat from the column
				// header, the formatted value (or the band's null text for a null value) and the
				// number of child rows.
				if( ViewState["Text"] == null && Column != null )
				{
					object val = Value;

					string col = string.Empty;

					if ( val == null ) 
					{
						col = Band.NullTextResolved;
					} 
					else 
					{
						col = Column.GetFormattedText( val );
					}
	
					return Band.GroupByFormat(Column.HeaderText, col, Rows.Count, Rows);
				}

				if( ViewState["Text"] == null )
					return string.Empty;

				return (string)ViewState["Text"];
			}
			set{ ViewState["Text"] = value; }
		}

		#region State Management

        void IStateManager.TrackViewState()
        {
            base.TrackViewState();
        }
        void IStateManager.LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            RestoreGroupColumn();
        }

        internal void RestoreGroupColumn()
        {
            UltraGridBand band = Band;
            string key = (string)ViewState["GroupColumn"];
            if (key != null && band != null )
            {
                column = band.Columns.FromKey(key);
            }
        }

        object IStateManager.SaveViewState()
        {
            object o = null;

            // start with the object's properties...
            o = base.SaveViewState();
            return o;
        }
		#endregion

	}
}
