// The grid's client script, served through WebResource.axd.
[assembly: System.Web.UI.WebResource("ig_WebGrid.js", "text/javascript")]

namespace Infragistics.WebUI.UltraWebGrid
{
	using System;
	using System.Text;
	using System.Web;
	using System.Web.UI;

	/// <summary>Helpers shared by the grid's renderers.</summary>
	public class GridRendererBase
	{
		/// <summary>Joins the parts in the given builder and returns the text.</summary>
		public static string concat(StringBuilder sb, params string[] parts)
		{
			foreach (string part in parts)
				sb.Append(part);
			return sb.ToString();
		}
	}

	/// <summary>
	/// Writes the grid for up-level browsers: the hidden field its script posts the changes in
	/// (named as LoadPostData reads it), a table with a header row of the columns and a row per
	/// top-level row (hidden columns are written but not shown, so the script can still read and
	/// set them), page links when paging, and the script call that sets the grid up with its
	/// column keys and the layout's client-side event handler names.
	/// </summary>
	public class RenderDHTMLGrid : GridRendererBase
	{
		/// <summary>Name of the grid's client script, an embedded resource of this assembly.</summary>
		internal const string ScriptResource = "ig_WebGrid.js";

		private UltraWebGrid grid;
		private UltraGridLayout layout;

		public RenderDHTMLGrid(UltraWebGrid grid)
		{
			this.grid = grid;
			this.layout = grid.DisplayLayout;
		}

		/// <summary>Decodes text the client script escaped; null stays null.</summary>
		public static string UrlDecode(string text)
		{
			return text == null ? null : HttpUtility.UrlDecode(text);
		}

		/// <summary>
		/// The control with the given id in the grid's naming container, or in the containers
		/// around it, nearest first; null when none has it.
		/// </summary>
		public static Control FindControlNearGrid(UltraWebGrid grid, string id)
		{
			for (Control container = grid.NamingContainer; container != null; container = container.NamingContainer)
			{
				Control found = container.FindControl(id);
				if (found != null)
					return found;
				if (container == container.NamingContainer)
					break;
			}
			return null;
		}

		/// <summary>
		/// The URL of the client script: the layout's JavaScriptFileName when the page set one,
		/// else the script embedded in this assembly.
		/// </summary>
		internal static string ScriptUrl(UltraWebGrid grid)
		{
			string file = grid.DisplayLayout.JavaScriptFileName;
			if (file != UltraGridLayout.javaScriptFileNameDefault)
				return grid.ResolveUrl(file);
			return grid.Page.ClientScript.GetWebResourceUrl(typeof(UltraWebGrid), ScriptResource);
		}

		public void Render(HtmlTextWriter w)
		{
			string name = layout.Name;
			w.Write("<input type=\"hidden\" name=\"" + name + "\" value=\"\" />");
			w.Write("<table id=\"" + grid.ClientID + "_main\" cellspacing=\"0\" cellpadding=\"" + layout.CellPaddingDefault +
				"\" border=\"1\" style=\"border-collapse:collapse;" + Css(layout.FrameStyle) + Size() + "\">");
			UltraGridBand band = layout.Bands.Count > 0 ? layout.Bands[0] : null;
			if (band != null)
			{
				w.Write("<thead><tr style=\"" + Css(layout.HeaderStyleDefault) + "\">");
				foreach (UltraGridColumn column in band.Columns)
				{
					string caption = column.HeaderText.Length > 0 ? column.HeaderText : column.Key;
					w.Write("<th id=\"" + column.Id + "\"" + Hidden(column) + ">" + HttpUtility.HtmlEncode(caption) + "</th>");
				}
				w.Write("</tr></thead>");
			}
			w.Write("<tbody>");
			if (band != null)
				foreach (UltraGridRow row in layout.Rows)
					RenderRow(w, band, row);
			w.Write("</tbody></table>");
			if (layout.Rows.Count == 0)
				w.Write("<div>" + HttpUtility.HtmlEncode(layout.NoDataMessage) + "</div>");
			if (layout.Pager.AllowPaging && grid.PageCount > 1)
			{
				w.Write("<div>");
				for (int page = 1; page <= grid.PageCount; page++)
				{
					if (page == layout.Pager.CurrentPageIndex)
						w.Write(" <b>" + page + "</b>");
					else
						w.Write(" <a href=\"javascript:igGrid_page('" + grid.ClientID + "'," + page + ")\">" + page + "</a>");
				}
				w.Write("</div>");
			}
			w.Write("<script type=\"text/javascript\">igGrid_init(" + Js(grid.ClientID) + "," + Js(name) + "," + Js(grid.UniqueID) + ",[");
			if (band != null)
				for (int i = 0; i < band.Columns.Count; i++)
					w.Write((i > 0 ? "," : "") + Js(band.Columns[i].Key));
			w.Write("]," + Js(CssText(layout.SelectedRowStyleDefault)) + ",{");
			bool first = true;
			foreach (System.Reflection.PropertyInfo property in typeof(ClientSideEvents).GetProperties())
			{
				string handler = property.Name.EndsWith("Handler") && property.PropertyType == typeof(string) && layout.HasClientSideEvents
					? (string)property.GetValue(layout.ClientSideEvents, null) : null;
				if (handler == null || handler.Length == 0)
					continue;
				w.Write((first ? "" : ",") + Js(property.Name) + ":" + Js(handler));
				first = false;
			}
			w.Write("});</script>");
		}

		private void RenderRow(HtmlTextWriter w, UltraGridBand band, UltraGridRow row)
		{
			string level = row.GetRowLevel(false);
			w.Write("<tr id=\"" + layout.Name + "r_" + level + "\" style=\"" + Css(layout.RowStyleDefault) + "\">");
			for (int i = 0; i < band.Columns.Count; i++)
			{
				UltraGridColumn column = band.Columns[i];
				UltraGridCell cell = row.Cells[i];
				object value = cell == null ? null : cell.Value;
				w.Write("<td id=\"" + layout.Name + "rc_" + level + "_" + i + "\"" + Hidden(column) + ">");
				if (column.Type == ColumnType.CheckBox)
				{
					bool on = value != null && !(value is DBNull) && Convert.ToBoolean(value);
					w.Write("<input type=\"checkbox\"" + (on ? " checked=\"checked\"" : "") + (column.IsEditable() ? "" : " disabled=\"disabled\"") + " />");
				}
				else if (value != null && !(value is DBNull))
					w.Write(HttpUtility.HtmlEncode(cell.Text));
				w.Write("</td>");
			}
			w.Write("</tr>");
		}

		private static string Hidden(UltraGridColumn column)
		{
			return column.Hidden ? " style=\"display:none\"" : "";
		}

		private string Size()
		{
			return (grid.Width.IsEmpty ? "" : "width:" + grid.Width + ";") + (grid.Height.IsEmpty ? "" : "height:" + grid.Height + ";");
		}

		/// <summary>The style as CSS text, encoded for an attribute.</summary>
		private string Css(System.Web.UI.WebControls.Style style)
		{
			return HttpUtility.HtmlAttributeEncode(CssText(style));
		}

		private string CssText(System.Web.UI.WebControls.Style style)
		{
			return style == null ? "" : style.GetStyleAttributes(grid).Value ?? "";
		}

		private static string Js(string text)
		{
			return "\"" + HttpUtility.JavaScriptStringEncode(text ?? "") + "\"";
		}
	}
}
