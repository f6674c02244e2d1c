// Stand-in for RendererBase of the never-shipped Infragistics.WebUI.Shared assembly: the writing
// helpers (indenting writes to an HtmlTextWriter) and the CSS writers that control renderers use.
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.Shared
{
	public abstract class RendererBase
	{
		private HtmlTextWriter o;
		private int level;

		/// <summary>Renders through VisitObjects into output.</summary>
		public virtual void Render(HtmlTextWriter output)
		{
			o = output;
			VisitObjects(output);
		}

		/// <summary>Writes the control's HTML and script.</summary>
		public virtual void VisitObjects(HtmlTextWriter o) { }

		/// <summary>Appends the owner's own CSS attributes.</summary>
		protected virtual void RenderAttributes(StringBuilder str, WebControl owner)
		{
			if (owner == null)
				return;
			CssStyleCollection css = owner.Attributes.CssStyle;
			foreach (string key in css.Keys)
				str.Append(key).Append(':').Append(css[key]).Append(';');
		}

		protected void w(string t) { o.Write(t); }
		protected void w(object t) { o.Write(t); }
		protected void wl() { o.WriteLine(); }
		protected void wl(string t) { o.WriteLine(t); }
		protected void iw(string t) { wi(); o.Write(t); }
		protected void iwl(string t) { wi(); o.WriteLine(t); }
		protected void indent() { level++; }
		protected void outdent() { if (level > 0) level--; }
		private void wi() { for (int i = 0; i < level; i++) o.Write('\t'); }

		/// <summary>
		/// Appends the border CSS of style; each side set in details (or, when details is null, in
		/// the style's own BorderDetails) overrides the style's border. skipWidths leaves the widths out.
		/// </summary>
		protected void WriteBorder(StringBuilder str, Style style, BorderDetails details, bool skipWidths)
		{
			if (details == null)
				details = style.BorderDetails;
			Side(str, "top", style, details.ColorTop, details.StyleTop, details.WidthTop, skipWidths);
			Side(str, "right", style, details.ColorRight, details.StyleRight, details.WidthRight, skipWidths);
			Side(str, "bottom", style, details.ColorBottom, details.StyleBottom, details.WidthBottom, skipWidths);
			Side(str, "left", style, details.ColorLeft, details.StyleLeft, details.WidthLeft, skipWidths);
		}

		private static void Side(StringBuilder str, string side, Style style, Color c, BorderStyle s, Unit w, bool skipWidths)
		{
			if (c.IsEmpty) c = style.BorderColor;
			if (s == BorderStyle.NotSet) s = style.BorderStyle;
			if (w.IsEmpty) w = style.BorderWidth;
			if (!c.IsEmpty)
				str.Append("border-").Append(side).Append("-color:").Append(ColorTranslator.ToHtml(c)).Append(';');
			if (s != BorderStyle.NotSet)
				str.Append("border-").Append(side).Append("-style:").Append(s.ToString().ToLower(CultureInfo.InvariantCulture)).Append(';');
			if (!w.IsEmpty && !skipWidths)
				str.Append("border-").Append(side).Append("-width:").Append(w.ToString(CultureInfo.InvariantCulture)).Append(';');
		}

		/// <summary>Appends the CSS of font.</summary>
		protected void WriteFont(StringBuilder str, FontInfo font)
		{
			if (font == null)
				return;
			if (font.Names.Length > 0)
				str.Append("font-family:").Append(string.Join(",", font.Names)).Append(';');
			if (!font.Size.IsEmpty)
				str.Append("font-size:").Append(font.Size.ToString(CultureInfo.InvariantCulture)).Append(';');
			if (font.Bold)
				str.Append("font-weight:bold;");
			if (font.Italic)
				str.Append("font-style:italic;");
			string deco = (font.Underline ? " underline" : "") + (font.Overline ? " overline" : "") + (font.Strikeout ? " line-through" : "");
			if (deco.Length > 0)
				str.Append("text-decoration:").Append(deco.Substring(1)).Append(';');
		}
	}
}
