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

	/// <summary>Writes the grid for up-level browsers and reads what their script posts back.</summary>
	public class RenderDHTMLGrid : GridRendererBase
	{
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
	}
}
