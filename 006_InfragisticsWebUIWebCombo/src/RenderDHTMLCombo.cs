using System;
using System.Drawing;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Infragistics.WebUI.Shared;

using Infragistics.WebUI.UltraWebGrid;

namespace Infragistics.WebUI.WebCombo
{
	/// <summary>
	/// Rendering class for DHTML rendering of the Combo control.
	/// </summary>
	internal class RenderDHTMLCombo : ComboRendererBase
	{
		
		internal RenderDHTMLCombo (RenderProps props) : base(props) 
		{
	          if (rp.CompactRendering)
                {
                    newLine = "";
                    inchar = "";
                }
		}
		/// <summary>
		/// Renders the necessary Script tags
		/// </summary>
		public override String RenderGeneralJavaScript()
		{
			StringBuilder s = new StringBuilder();
			s.Append(" ");
			s.Append(newLine);
			s.Append("<script language=\"javascript\" src=\"");
			s.Append(rp.JavaScriptFileName + "\"></script>" + newLine);
			return s.ToString();
		}

		/// <summary>
		/// Renders the specific JS for DHTML including the JS tag.
		/// </summary>
		/// <returns></returns>
		public override String RenderSpecificJavaScript()
		{
		    string s = "";
			s +="<script language=\"javascript\"><!--\r\n";
            s += RenderComboProps();
		    s += RenderClientSideEvents();
		    s += " --></script>";

			return s;
		}

		protected string RenderComboProps()
		{
			StringBuilder s = new StringBuilder(300);
	
			// The client script reads this array by position, so the order of every entry below
			// must be kept; add new entries only at the end.
			s.Append("igcmbo_" + rp.Name + 
				"_Props=[" + newLine);		
			s.Append("'" + ((Control)rp.combo).UniqueID + "',");
			s.Append("'" + rp.Name + "',");
			s.Append("'" + (IsXP() ? rp.DropImageXP1Resolved : rp.DropImage1Resolved) + "',");
			s.Append("'" + (IsXP() ? rp.DropImageXP2Resolved : rp.DropImage2Resolved) + "',");
			s.Append("\"" + rp.ExpandEffects.Duration.ToString() + "\",");
			s.Append("\"" + rp.ExpandEffects.Opacity.ToString() + "\",");
			s.Append("\"" + rp.ExpandEffects.Type.ToString() + "\",");
			s.Append("\"#" + tohex(rp.ExpandEffects.ShadowColor.ToArgb()) + "\",");
			s.Append("\"" + rp.ExpandEffects.ShadowWidth + "\",");

            // An unset color is written as an empty string so the slot still exists and later
            // positions do not shift.
            if (rp.Style.ForeColor != Color.Empty)
			{
				string forecolor  = tohex(rp.Style.ForeColor.ToArgb());
				s.Append(String.Format("\"{0}\",", forecolor));
			}
			else
			{
				s.Append("\"\",");
			}	

            if (rp.Style.BackColor != Color.Empty)
			{
				string backcolor  = tohex(rp.Style.BackColor.ToArgb());
				s.Append(String.Format("\"{0}\",", backcolor));
			}
			else
			{
				s.Append("\"\",");
			}	

            if (rp.SelForeColor != Color.Empty)
			{
				string forecolorsel  = tohex(rp.SelForeColor.ToArgb());
				s.Append(String.Format("\"{0}\",", forecolorsel));
			}
			else
			{
				s.Append("\"\",");
			}	

            if (rp.SelBackColor != Color.Empty)
			{
				string backcolorsel  = tohex(rp.SelBackColor.ToArgb());
				s.Append(String.Format("\"{0}\",", backcolorsel));
			}
			else
			{
				s.Append("\"\",");
			}	
			s.Append("\"" + rp.DataTextField + "\",");
            // Fixed placeholder entry that keeps the following fields at their expected positions.
            s.Append("\"PH\",");
			s.Append("\"" + rp.DataValueField + "\",");
			s.Append("\"\",");	//spacer that's currently not used
			s.Append((rp.HideDropDowns ? "true" : "false") + ",");                    
			s.Append((rp.Editable ? "true" : "false") + ",");
            s.Append("\"" + rp.combo.CssClass + "\",");
			s.Append("\"" + rp.combo.prompt + "\",");
			// SelectedIndex is written bare as a number; -1 when nothing is selected.
			s.Append(rp.combo.SelectedIndex);
			//SimpleAutocomplete is Editable + Simple. so before being added to javascript they should be converted to Simple=2
            if (rp.ComboTypeAhead == TypeAhead.Simple && rp.Editable)
                s.Append("," + (int)rp.SimpleAutocomplete);
            else
                s.Append("," + (int)rp.ComboTypeAhead);
			// The type-ahead mode is always the final entry; Simple with Editable is sent as the
			// SimpleAutocomplete value instead.
			s.Append("];" + newLine);

			return s.ToString();
		}

		protected string RenderClientSideEvents()
		{
			StringBuilder  s = new StringBuilder(128);

			s.Append("igcmbo_" + rp.Name + "_Events = [" + newLine);
			s.Append("[\"" + rp.ClientSideEvents.InitializeCombo + "\",0],");
			s.Append("[\"" + rp.ClientSideEvents.EditKeyDown + "\",0],");
			s.Append("[\"" + rp.ClientSideEvents.EditKeyUp + "\",0],");
			s.Append("[\"" + rp.ClientSideEvents.BeforeDropDown + "\",0],");
			s.Append("[\"" + rp.ClientSideEvents.AfterDropDown + "\",0],");
			s.Append("[\"" + rp.ClientSideEvents.BeforeCloseUp + "\",0],");
			s.Append("[\"" + rp.ClientSideEvents.AfterCloseUp + "\",0],");
			s.Append("[\"" + rp.ClientSideEvents.BeforeSelectChange + "\",0],");
			// The second element is 1 only for AfterSelectChange when SelectedRowChangedEvent is
			// set, so the client knows that event has a server handler.
			if (rp.SelectedRowChangedEvent) s.Append("[\"" + rp.ClientSideEvents.AfterSelectChange + "\",1]");
			else s.Append("[\"" + rp.ClientSideEvents.AfterSelectChange + "\",0]");
			s.Append("];\r\n");

			return s.ToString();
		}
		/// <summary>
		/// This method actually renders the control in DHTML
		/// </summary>
		public override void Render(HtmlTextWriter output)
		{
			base.Render(output);

			UltraGridRow row = rp.combo.SelectedRow;
			if (row != null)
			{
				// The grid's active and selected row mirror the combo selection before the grid
				// renders, so the dropdown opens on the chosen row or with none selected.
				rp.grid.DisplayLayout.ActiveRow = row;
				rp.grid.DisplayLayout.ActiveRow.Selected = true;
			}
			else
			{
				rp.grid.DisplayLayout.ActiveRow = null;
				rp.grid.DisplayLayout.SelectedRows.Clear();
			}
			//set width and height of the dropdown
			rp.grid.Width = rp.DropdownWidth;
			rp.grid.Height = rp.DropdownHeight;			
			writeHiddenDataField();			
			w ("<div id='" + rp.Name + "_Main'");
            if (!rp.combo.Enabled) w(" disabled='true' ");
			w(" onmousedown=\"javascript:igcmbo_onmousedown(event,'" + rp.Name + "');\"");
			w(" onmouseup=\"javascript:igcmbo_onmouseup(event,'" + rp.Name + "');\"");
			w(" ondblclick=\"javascript:igcmbo_ondblclick(event,'" + rp.Name + "');\"");
			w(" onmouseout=\"javascript:igcmbo_onmouseout(event,'" + rp.Name + "');\"");
			w(" onfocus=\"javascript:igcmbo_onfocus(event,'" + rp.Name + "');\"");

			w(" style='" + writeStyles(rp.Style, ""));
			//hide the display box when we are showing the valuelist
			string valList = null;
			// When the attribute is "1" the display box is hidden outside the designer.
			valList = rp.combo.Attributes["ValueList"];
			if (valList == "1")
			{
				// The WebCombo's site should be checked for DesignMode,
				// rather than combo.DesignMode since combo.DesignMode is
				// always false at design time
				if (rp.combo.Site == null || !rp.combo.Site.DesignMode)
					w("display:none;visibility:hidden;");
			}				

			if (rp.combo.Attributes.CssStyle != null)
			{
				foreach (string key in rp.combo.Attributes.CssStyle.Keys)
				{
					w(key + ":" + rp.combo.Attributes.CssStyle[key] + ";");
				}
			}
			w("'");
			
			// CssClass is read without a null check, so it is assumed never to be null.
			if (rp.combo.CssClass.Length != 0) w(" class=\"" + rp.combo.CssClass + "\"");

			w(">\r\n");
											

			// DisplayValue takes precedence; otherwise the selected cell's text is shown;
			// otherwise the box is empty.
			string displayVal = "";

			if (rp.DisplayValue != null)
				displayVal = rp.DisplayValue;
			else if (rp.SelectedIndex != -1)
			{
				UltraGridCell cell = rp.combo.SelectedCell;
				if (cell != null)
					 displayVal = cell.GetText();					
			}
			// A pixel width leaves 22 pixels for the drop image, e.g. a 150px combo gets a 128px
			// input. Other unit types fall back to 100.
			double width = 100;
			if (rp.combo.Width.Type == UnitType.Pixel)
				width = rp.combo.Width.Value - 22;

			String borderColor = "";
			if (rp.Style.BackColor != Color.Empty)
			{
				borderColor = tohex(rp.Style.BackColor.ToArgb());
			}	
			
			string inputstyle = String.Format("width:{0};", width);

			// The input id is the control name plus "_input", and the image id is the name plus
			// "_img"; the client script relies on these suffixes.
			w("<input type=text id='" + rp.Name + "_input'");

			// 4.2 - event capturing to improve accessibility
			if (rp.Editable)
			{
				w(" onkeyup=\"igcmbo_editkeyup(event, '" + rp.Name + "');\"");
                w(" onkeydown=\"igcmbo_editkeydown(event, '" + rp.Name + "');\"");
			}
            else
	        {
		        // Bug 72, readonly was disabling all events in Firefox.
		        // Only  disable the text value via the readonly attribute.
		        w(" readonly ");

		        // Can not write the key buffer when not editable because 
		        // readonly prevents us from changing the text of the control.
		        w(" onkeydown=\"igcmbo_editkeydown(event, '" + rp.Name + "');\"");

		        // Non-editable Extended type-ahead still needs keyup to drive its key buffer.
		        if(rp.ComboTypeAhead == TypeAhead.Extended)
		            w(" onkeyup=\"igcmbo_editkeyup(event, '" + rp.Name + "');\"");
	        }


			w(" onblur=\"javascript:igcmbo_onblur(event, '" + rp.Name + "');\"");
            
            // The value is HTML-encoded because it may hold user or data text.
            w(" value=\"" + System.Web.HttpUtility.HtmlEncode(displayVal) + "\"");
			if (rp.combo.TabIndex != -1)
				w(" tabindex='" + rp.combo.TabIndex.ToString() + "'");
			if(rp.combo.ToolTip != null && rp.combo.ToolTip.Length > 0)
	           w(" title=\"" + System.Web.HttpUtility.HtmlEncode(rp.combo.ToolTip) + "\"");
            if (rp.combo.CssClass.Length != 0) w(" class=\"" + rp.combo.CssClass + "\"");
			
			w(" style='");

			// set the "border" of the input box to be the background color
			w(writeStyles(rp.Style, ""));
			
			w("float:left;height:100%;");
			w(inputstyle);
			w("padding-left:3px;border-style:none;'");							   
			w(">\r\n");			
			//drop down image, with the 21 width
			w("<img id='" + rp.Name + "_img' vspace='0' hspace='0' ");
			w("src='" + (IsXP() ? rp.DropImageXP1Resolved : rp.DropImage1Resolved) + 
				"' style='float:right;width:16px;height:100%;margin:0;padding:0;'>");
			w("</div>\r\n");
						
			// Render the grid thorugh the asp route so all the events in it get 
			// triggered and the grid gets moved from control to another.
			// So we add dummy controls on which we do FindControl and move the
			// grid from one control to the other.
			w(String.Format("<div id='" + rp.Name + "_container' style='z-index:10000;position:absolute;", new object[]{}));
			// Pixel sizes are applied to the grid itself; only percentage sizes are copied to the
			// container.
			if (rp.DropdownWidth.Type == UnitType.Percentage)
				w(String.Format("width:{0};", rp.DropdownWidth));	

			if (rp.DropdownHeight.Type == UnitType.Percentage)
				w(String.Format("height:{0};", rp.DropdownHeight));	

			if (! rp._showDesignTimeDropDown)
				w("display:none;visibility:hidden;");
					
			// D891 - this allows the dropdown to extend past the 
            //        boundaries of the combo object
            w("overflow:auto;");
			
			w( "'>\r\n");

			// Render the grid through the ASP.NET route for full tweaking and turning
			try
			{
				// The grid is rendered as a child control so its own render events and scripts
				// run.
				rp.grid.RenderControl(o);
			}
			finally
			{
			}
			w("</div>\r\n");		
			// Initialization runs after the markup so the elements it looks up already exist.
			renderInitialization();			
		}
		/// <summary>
		/// This method renders the javascript that add listeners for events like WindowResize to the Combo
		/// </summary>
		protected void renderInitialization()
		{
			StringBuilder sb = new StringBuilder("<script language='javascript'> <!--\r\n");
	
			sb.Append("\tvar o" + rp.Name + " = igcmbo_initCombo('" + rp.Name + "');");
	
			sb.Append("\r\n--> </script>\r\n");
			//Put it at the beginning of the grid java script
            if (rp.grid.RenderedPostJavaScript != null)
				sb.Insert(0,rp.grid.RenderedPostJavaScript);
	
			// The key combines the control name so each combo on a page registers its own startup
			// script once.
			if (rp.combo.Page != null)
				// The WebCombo's site should be checked for DesignMode,
				// rather than combo.DesignMode since combo.DesignMode is
				// always false at design time
				if (rp.combo.Site == null || !rp.combo.Site.DesignMode)
					rp.combo.Page.RegisterStartupScript(rp.Name + "igCmbo", sb.ToString());
		}

		#region Private Methods

		/// <summary> 
		/// Returns true if this user agent is Windows XP
		/// </summary>
		/// <returns></returns>
		private bool IsXP()
		{
			try
			{
				string ua = rp.combo.Page.Request.UserAgent;
				// A missing user agent throws NullReferenceException, which is caught below and
				// gives false.
				int i = ua.IndexOf("Windows NT");

				if (i >= 0)
				{
					// Whitespace is skipped and the whole dotted version read, e.g. "Windows NT
					// 6.1" gives "6.1".
					i += 10; // length of "Windows NT"
					// Should not rely on the presence of space between OS
					// name and the OS version, nor on the minor version
					// being a single digit.
					// Parse through the whitespaces
					while ( i < ua.Length && ua[i] == ' ' )
						i++;

					// Parse till whole version is read
					StringBuilder sb = new StringBuilder();
					while( i < ua.Length && (ua[i] == '.' || (ua[i] >= '0' && ua[i] <= '9' )) )
						sb.Append(ua[i++]);

					if ( sb.Length > 0 )	
					{
						// Split the version string
						string [] v = sb.ToString().Split('.');
						// Versions 5.1 and above count as XP, e.g. "5.1" and "10.0" are true and
						// "5.0" or a bare "5" is false.
						if( (Int32.Parse(v[0]) == 5 && v.Length > 1 && Int32.Parse(v[1]) >= 1) || 
							Int32.Parse(v[0]) > 5)
							return true;						
					}
				}
			}

			catch(NullReferenceException) 
			{
				// Eat up for page object returning null or request returning null
			}

			catch(HttpException)
			{
				// Eat up for page not being available
			}

			// Any failure to read the request falls through to the non-XP images.
			return false;
		}
		#endregion Private Methods

}
}
