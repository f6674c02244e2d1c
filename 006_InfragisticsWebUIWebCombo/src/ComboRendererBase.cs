using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.WebUI.Shared;
using Infragistics.WebUI.Shared.Util;
using Style = System.Web.UI.WebControls.Style;

namespace Infragistics.WebUI.WebCombo
{
	/// <summary>
	/// Description of ComboRendererBase
	/// </summary>
	internal abstract class ComboRendererBase : RendererBase
	{
		#region Members

		internal RenderProps rp = null;
		#endregion

		#region Ctors

		internal ComboRendererBase(RenderProps rp) : base()
		{
			this.rp = rp;
		}

		#endregion


		#region Abstract methods

		/// <summary>
		/// Renders the general JavaScript used in the plug-in architecture of the WebGrid
		/// </summary>
		/// <returns>JavaScript in string format</returns>
		public abstract string RenderGeneralJavaScript();

		/// <summary>
		/// Renders the specific JavaScript used in the DHTML Management Wrapper of the WebGrid
		/// </summary>
		/// <returns>JavaScript in string format</returns>
		public abstract string RenderSpecificJavaScript();
		
		#endregion

		#region Methods

		/// <summary>
		/// Converts the properties in a style into both inline and deferred style.
		/// </summary>
		/// <param name="style">The style that needs to be serialized</param>
		/// <returns>A rendering of the style in string format.</returns>
		protected string writeStyles(Style style)
		{
			// Uses the renderer's default line break between attributes.
			return writeStyles(style, newLine);
		}

		/// <summary>
		/// Same as above, but takes a newline argument useful for rendering CSS styles on a single line.
		/// The raw CSS is rendered to a single line because it is pre-formatted for output.
		/// Rendering the raw CSS to a single line has a side benefit of being much smaller txt for saved
		/// viewState.
		/// </summary>
		/// <param name="style">The style that needs to be serialized</param>
		/// <param name="newLine">The text written after each attribute.</param>
		/// <returns>A rendering of the style in string format.</returns>
		protected string writeStyles(Style style, string newLine)
		{
			StringBuilder sw = new StringBuilder();
			// A null style yields an empty string rather than an exception.
			if (null==style) return sw.ToString();

			sw.Append(writeFont(style.Font, newLine));

			string colorval;
			if (!style.BackColor.IsEmpty) 
			{
				// tohex returns six digits, so the "#" prefix makes a CSS color such as "#102030".
				colorval = tohex(style.BackColor.ToArgb());
				sw.Append(" background:#");
				sw.Append(colorval);
				sw.Append(";");
				sw.Append(newLine);
			}

			if (!style.BorderColor.IsEmpty) 
			{
				colorval = tohex(style.BorderColor.ToArgb());
				sw.Append(" border-color:#");
				sw.Append(colorval);
				sw.Append(";");
				sw.Append(newLine);
			}

			if (!style.ForeColor.IsEmpty) 
			{
				colorval = tohex(style.ForeColor.ToArgb());
				sw.Append(" color:#");
				sw.Append(colorval);
				sw.Append(";");
				sw.Append(newLine);
			}


			// NotSet writes nothing, leaving the border style to inherited CSS.
			if (!(style.BorderStyle==BorderStyle.NotSet))
			{
				string bstyle = borderStyleToString(style.BorderStyle);
				sw.Append(" border-style:");
				sw.Append(bstyle);
				sw.Append(";");
				sw.Append(newLine);
			}

			if (!style.BorderWidth.IsEmpty) 
			{
				sw.Append(" border-width:");
				sw.Append(style.BorderWidth.ToString());
				sw.Append(";");
				sw.Append(newLine);
			}

			if (!style.Width.IsEmpty) 
			{
				sw.Append(" width:");
				sw.Append(style.Width.ToString());
				sw.Append(";");
				sw.Append(newLine);
			}
			if (!style.Height.IsEmpty) 
			{
				sw.Append(" height:");
				sw.Append(style.Height.ToString());
				sw.Append(";");
				sw.Append(newLine);
			}

			return sw.ToString();
		}

		/// <summary>
		/// Converts a font value into CSS attributes and both inline and deferred styles.
		/// </summary>
		/// <param name="font">The font to convert.</param>
		/// <param name="newLine">The new line character to use when terminating a rendered row.</param>
		/// <returns>A string containing the converted style.</returns>
		protected string writeFont(FontInfo font, string newLine)
		{
			//Sync this function with the DHTML serverside code!

			string res = "";
			// font-weight:normal is written only when a font family is set, so a named font does
			// not inherit bold.
			if(font.Name != null && font.Name.Length > 0) res += " font-family:" + font.Name + "; " + newLine;
			if(!font.Size.IsEmpty) res += " font-size:" + font.Size + "; " + newLine;
			if(font.Bold) res += " font-weight:bold; " + newLine;
			else if(font.Name != null && font.Name.Length > 0 ) res += " font-weight:normal;" + newLine;
			if(font.Italic) res += " font-style:italic;" + newLine;
			// All set decorations go in one text-decoration rule, for example " text-decoration:
			// underline line-through;".
			if(font.Underline || font.Overline || font.Strikeout)
			{
				res += " text-decoration:";
				if(font.Underline) res += " underline";
				if(font.Overline) res += " overline";
				if(font.Strikeout) res +=" line-through";
				res += ";" + newLine;
			}
			return res;
		}

		/// <summary>
		/// Converts border style enum into string for CSS settings.
		/// </summary>
		/// <param name="bs">Enum value for border style.</param>
		/// <returns>String equivalent of border style.</returns>
		protected string borderStyleToString(BorderStyle bs)
		{
			//Sync this function with the DHTML serverside code!
			switch(bs)
			{
				// NotSet and unknown values give an empty string; writeStyles already skips
				// NotSet.
				case (BorderStyle.NotSet) : {return "";}
				case (BorderStyle.None) : {return "none";}
				case(BorderStyle.Dashed) : {return "dashed";}
				case(BorderStyle.Dotted) : {return "dotted";}
				case(BorderStyle.Groove) : {return "groove";}
				case(BorderStyle.Double) : {return "double";}
				case(BorderStyle.Inset) : {return "inset";}
				case(BorderStyle.Outset) : {return "outset";}
				case(BorderStyle.Ridge) : {return "ridge";}
				case(BorderStyle.Solid): {return "solid" ;}
				default : {return "";}
			}
		}

		/// <summary>
		///	Writes the indented hidden input field named after the control, with an empty value.
		/// </summary>
		internal void writeHiddenDataField()
		{
			// The field's id and name both equal rp.Name so the posted value can be read back
			// under the control's name.
			iw("<input type=\"hidden\" id=\"");
			w(this.rp.Name);
			w("\" name=\"");
			w(this.rp.Name);
			w("\" value=\"\">");
		}

		/// <summary>
		/// Resolves Image direcotry to full path stirng and checks for null
		/// </summary>
		/// <param name="image">Image file name to resolve</param>
		/// <returns>Image file path to return</returns>
		internal string resolveImage(string image)
		{

			// A null image gives an empty path instead of failing.
			if(image == null) return "";

			int slash = image.LastIndexOf("/");


			// Root-relative paths and paths starting with "./" or "../" are used as given.
			if(slash == 0 || image.StartsWith("./") || image.StartsWith("../") )
			{
				return image;
			}
			if(rp.ImageDirectory != null && rp.ImageDirectory.Length > 0)
			{
				// With an image directory set, only the file name is kept, so "a/b.gif" becomes
				// the directory plus "b.gif".
				if(slash != -1) image = image.Substring(slash+1, image.Length-slash-1);
				return ClientScript.ResolveImageDirectory(rp.ImageDirectory, rp.combo) + image;
			}
			if(slash == -1)
			{
				// A bare file name with no image directory falls back to the shared
				// "/ig_common/images/" folder.
				return ClientScript.ResolveImageDirectory("/ig_common/images/",rp.combo) + image;
			}

			// Any other relative path with a slash is returned unchanged.
			return image;

		}
		#endregion

	}
}
