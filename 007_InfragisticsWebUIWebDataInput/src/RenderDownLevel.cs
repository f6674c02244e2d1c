namespace Infragistics.WebUI.WebDataInput
{
    using Infragistics.WebUI.Shared;
	using System.Web.UI;

	/// <summary>
	/// Defines the downlevel rendering behavior of WebTextEdit.  This class is used internally by WebTextEdit.
	/// </summary>
	internal class RenderDownLevel : RendererBase
	{

		internal WebTextEdit owner;

		internal RenderDownLevel ( WebTextEdit owner )
		{
			this.owner = owner;
		}

		/// <summary>
		/// Writes the HTML and client script to the html output stream
		/// </summary>
		/// <param name="o">Output Stream</param>
		public override void VisitObjects(HtmlTextWriter o)
		{
			wl();
			iw( owner.PasswordMode ? "<input type=\"password\"" : "<input type=\"text\"" ); 

            // The client text is passed through ToElementValue before being written inside the
            // quoted attribute. An empty result omits the value attribute altogether.
            string val = WebTextEdit.ToElementValue(owner.GetClientText());
            if (val.Length > 0)
            {
			    w(" value=\"");
                w(val);
			    w("\"");
            }

            val = owner.ToolTip;
			// In Section 508 mode a title is always written, using Text when there is no ToolTip.
			if ( val.Length > 0 || owner.Section508Compliant )
			{
                if (val.Length == 0) 
                    val = owner.Text;

				w(" title=\"");
				w(WebTextEdit.ToElementValue(val));
				w("\"");
			}

			// The same id is used for both id and name, so the posted field is keyed by the
			// element id.
			w(" id=\"");
			w(owner.htmlID);
			w("\" name=\"");
			w(owner.htmlID);
			w("\"");

            if (owner.ReadOnly)
                w(" readonly");
			
			if (!owner.Enabled)
				w(" disabled");

            // Zero is the default and leaves the browser's natural tab order, so no attribute is
            // written.
            if (owner.TabIndex != 0 )
            {
                w(" tabindex=\"" );
                w( owner.TabIndex.ToString() );
                w("\"");
            }

            wl(">");
        }
	}
}
