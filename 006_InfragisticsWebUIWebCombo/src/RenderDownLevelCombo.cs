using System;
using System.Text;
using System.Web.UI;

using Infragistics.WebUI.UltraWebGrid;

namespace Infragistics.WebUI.WebCombo
{
	/// <summary>
	/// Renders the downlevel version of the Combo
	/// </summary>
	internal class RenderDownLevelCombo : ComboRendererBase
	{
		public RenderDownLevelCombo(RenderProps rp) : base(rp) {}

		/// <summary>
		/// Renders the necessary Script tags
		/// </summary>
		public override String RenderGeneralJavaScript()
		{
			StringBuilder s = new StringBuilder();
			return s.ToString();
		}
		/// <summary>
		/// Renders the specific JS for DHTML including the JS tag.
		/// </summary>
		/// <returns></returns>
		public override String RenderSpecificJavaScript()
		{
			string s = "";			
			return s;
		}
		/// <summary>
		/// This method actually renders the control in DownLevel
		/// </summary>
		public override void Render(HtmlTextWriter output)
		{
			base.Render(output);

			// The select uses the control name as both name and id so the posted value comes back
			// under that key.
			w("<select name='" + rp.Name + "' id='" + rp.Name + "'");
            if (!rp.combo.Enabled) 
            	w("disabled='true' ");
			if (rp.combo.Attributes != null)
			{
				foreach (string key in rp.combo.Attributes.Keys)
				{
					// Each attribute is written with no leading space, so its value and the next
					// name run together unless the value supplies one.
					w(key + "=\"" + rp.combo.Attributes[key] + "\""); 
				}
			}
			w(">" + newLine);
			int index = 0;
			foreach (UltraGridRow row in rp.grid.Rows)
			{							
				w("<option ");				
				UltraGridCell cell = null;
				
				// index counts grid rows in order, matching SelectedIndex positions.
				if (rp.combo.SelectedIndex == index)
					w(" selected=\"selected\" ");

				if (rp.combo.DataValueField != null)
					cell = row.Cells.FromKey(rp.combo.DataValueField);

				if (cell != null)
					w(" value=\"" + System.Web.HttpUtility.HtmlAttributeEncode(cell.Text) + "\"");

				w(">");
				//end load value

				//load text
                if (rp.combo.DataTextField != null)
		    		cell = row.Cells.FromKey(rp.combo.DataTextField);

				// If DataTextField is null or missing, cell still holds the value cell, so the
				// value text is shown instead.
				if (cell != null)
					w(System.Web.HttpUtility.HtmlEncode(cell.Text));
				//end load text
				w("</option>" + newLine);
				index ++;
			}		    
		    w("</select>" + newLine);
		}
	}
}
