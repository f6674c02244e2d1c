// Stand-in for the style types of the never-shipped Infragistics.WebUI.Shared assembly: Style (a
// WebControls.Style with per-side borders, padding, margin, cursor, background image and custom
// CSS rules, all rendered as CSS), BorderDetails, Rectangle and Padding.
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.Shared
{
	/// <summary>Four lengths (top, right, bottom, left), kept in view state.</summary>
	public class Rectangle : WebComponentBase
	{
		private Unit Get(string key) { object o = ViewState[key]; return o != null ? (Unit)o : Unit.Empty; }

		public Unit Top { get { return Get("Top"); } set { ViewState["Top"] = value; } }
		public Unit Right { get { return Get("Right"); } set { ViewState["Right"] = value; } }
		public Unit Bottom { get { return Get("Bottom"); } set { ViewState["Bottom"] = value; } }
		public Unit Left { get { return Get("Left"); } set { ViewState["Left"] = value; } }

		public bool IsEmpty() { return Top.IsEmpty && Right.IsEmpty && Bottom.IsEmpty && Left.IsEmpty; }

		public void Reset() { ViewState.Clear(); }

		public void Copy(Rectangle source)
		{
			if (source == null || source == this)
				return;
			if (!source.Top.IsEmpty) Top = source.Top;
			if (!source.Right.IsEmpty) Right = source.Right;
			if (!source.Bottom.IsEmpty) Bottom = source.Bottom;
			if (!source.Left.IsEmpty) Left = source.Left;
		}

		/// <summary>"name:top right bottom left;" with 0 for unset sides, or nothing when empty.</summary>
		internal void WriteCss(CssStyleCollection css, string name)
		{
			if (IsEmpty())
				return;
			css[name] = Css(Top) + " " + Css(Right) + " " + Css(Bottom) + " " + Css(Left);
		}

		internal static string Css(Unit u) { return u.IsEmpty ? "0" : u.ToString(CultureInfo.InvariantCulture); }
	}

	/// <summary>Padding of a control.</summary>
	public class Padding : Rectangle { }

	/// <summary>Per-side border colours, styles and widths; an unset side follows the style's border.</summary>
	public class BorderDetails : WebComponentBase
	{
		private Color C(string k) { object o = ViewState[k]; return o != null ? (Color)o : Color.Empty; }
		private BorderStyle S(string k) { object o = ViewState[k]; return o != null ? (BorderStyle)o : BorderStyle.NotSet; }
		private Unit W(string k) { object o = ViewState[k]; return o != null ? (Unit)o : Unit.Empty; }

		public Color ColorTop { get { return C("ColorTop"); } set { ViewState["ColorTop"] = value; } }
		public Color ColorRight { get { return C("ColorRight"); } set { ViewState["ColorRight"] = value; } }
		public Color ColorBottom { get { return C("ColorBottom"); } set { ViewState["ColorBottom"] = value; } }
		public Color ColorLeft { get { return C("ColorLeft"); } set { ViewState["ColorLeft"] = value; } }
		public BorderStyle StyleTop { get { return S("StyleTop"); } set { ViewState["StyleTop"] = value; } }
		public BorderStyle StyleRight { get { return S("StyleRight"); } set { ViewState["StyleRight"] = value; } }
		public BorderStyle StyleBottom { get { return S("StyleBottom"); } set { ViewState["StyleBottom"] = value; } }
		public BorderStyle StyleLeft { get { return S("StyleLeft"); } set { ViewState["StyleLeft"] = value; } }
		public Unit WidthTop { get { return W("WidthTop"); } set { ViewState["WidthTop"] = value; } }
		public Unit WidthRight { get { return W("WidthRight"); } set { ViewState["WidthRight"] = value; } }
		public Unit WidthBottom { get { return W("WidthBottom"); } set { ViewState["WidthBottom"] = value; } }
		public Unit WidthLeft { get { return W("WidthLeft"); } set { ViewState["WidthLeft"] = value; } }

		public bool IsEmpty() { return !HasValues; }

		public void Reset() { ViewState.Clear(); }

		/// <summary>Takes every side the source sets.</summary>
		public void CopyFrom(BorderDetails source)
		{
			if (source == null || source == this)
				return;
			foreach (System.Collections.DictionaryEntry e in source.SnapshotValues())
				ViewState[(string)e.Key] = e.Value;
		}

		internal void WriteCss(CssStyleCollection css)
		{
			Side(css, "top", ColorTop, StyleTop, WidthTop);
			Side(css, "right", ColorRight, StyleRight, WidthRight);
			Side(css, "bottom", ColorBottom, StyleBottom, WidthBottom);
			Side(css, "left", ColorLeft, StyleLeft, WidthLeft);
		}

		private static void Side(CssStyleCollection css, string side, Color c, BorderStyle s, Unit w)
		{
			if (!c.IsEmpty) css["border-" + side + "-color"] = ColorTranslator.ToHtml(c);
			if (s != BorderStyle.NotSet) css["border-" + side + "-style"] = s.ToString().ToLower(CultureInfo.InvariantCulture);
			if (!w.IsEmpty) css["border-" + side + "-width"] = w.ToString(CultureInfo.InvariantCulture);
		}
	}

	/// <summary>A WebControls style with the extra settings the controls render.</summary>
	public class Style : System.Web.UI.WebControls.Style, IStateManager
	{
		private BorderDetails borderDetails;
		private Rectangle padding, margin;
		private object designerOwner;
		private string designerProperty;

		public Style() { }

		public Style(bool trackViewState)
		{
			if (trackViewState)
				((IStateManager)this).TrackViewState();
		}

		public BorderDetails BorderDetails { get { return Part(ref borderDetails); } }
		public Rectangle Padding { get { return Part(ref padding); } }
		public Rectangle Margin { get { return Part(ref margin); } }

		private T Part<T>(ref T part) where T : WebComponentBase, new()
		{
			if (part == null)
			{
				part = new T();
				if (IsTrackingViewState)
					part.TrackViewState();
			}
			return part;
		}

		public Cursors Cursor
		{
			get { object o = ViewState["Cursor"]; return o != null ? (Cursors)o : Cursors.NotSet; }
			set { ViewState["Cursor"] = value; }
		}

		public string BackgroundImage
		{
			get { object o = ViewState["BackgroundImage"]; return o != null ? (string)o : string.Empty; }
			set { ViewState["BackgroundImage"] = value; }
		}

		/// <summary>Extra CSS written as is, e.g. "text-align:right;white-space:nowrap".</summary>
		public string CustomRules
		{
			get { object o = ViewState["CustomRules"]; return o != null ? (string)o : string.Empty; }
			set { ViewState["CustomRules"] = value; }
		}

		private bool ExtrasEmpty(bool details)
		{
			return Cursor == Cursors.NotSet && BackgroundImage.Length == 0 && CustomRules.Length == 0
				&& (!details || ((borderDetails == null || borderDetails.IsEmpty())
					&& (padding == null || padding.IsEmpty()) && (margin == null || margin.IsEmpty())));
		}

		public override bool IsEmpty { get { return base.IsEmpty && ExtrasEmpty(true); } }

		/// <summary>True when the style is set; details: also count borders, padding and margin.</summary>
		public static bool HasData(Style style, bool details)
		{
			return style != null && !(style.BaseEmpty && style.ExtrasEmpty(details));
		}

		public static bool HasData(Style style) { return HasData(style, true); }

		private bool BaseEmpty { get { return base.IsEmpty; } }

		public override void Reset() { Reset(true); }

		/// <summary>Clears the style; details: also the borders, padding and margin.</summary>
		public void Reset(bool details)
		{
			base.Reset();
			ViewState.Remove("Cursor");
			ViewState.Remove("BackgroundImage");
			ViewState.Remove("CustomRules");
			if (details)
			{
				if (borderDetails != null) borderDetails.Reset();
				if (padding != null) padding.Reset();
				if (margin != null) margin.Reset();
			}
			UpdateDesigner(designerOwner, designerProperty);
		}

		public override void CopyFrom(System.Web.UI.WebControls.Style s)
		{
			base.CopyFrom(s);
			Style src = s as Style;
			if (src == null || src == this)
				return;
			if (src.Cursor != Cursors.NotSet) Cursor = src.Cursor;
			if (src.BackgroundImage.Length > 0) BackgroundImage = src.BackgroundImage;
			if (src.CustomRules.Length > 0) CustomRules = src.CustomRules;
			if (src.borderDetails != null) BorderDetails.CopyFrom(src.borderDetails);
			if (src.padding != null) Padding.Copy(src.padding);
			if (src.margin != null) Margin.Copy(src.margin);
		}

		/// <summary>Takes the settings of style; reset: start from an empty style.</summary>
		public void Merge(Style style, bool reset)
		{
			if (reset)
				Reset();
			if (style != null)
				CopyFrom(style);
		}

		protected override void FillStyleAttributes(CssStyleCollection attributes, IUrlResolutionService urlResolver)
		{
			base.FillStyleAttributes(attributes, urlResolver);
			if (borderDetails != null) borderDetails.WriteCss(attributes);
			if (padding != null) padding.WriteCss(attributes, "padding");
			if (margin != null) margin.WriteCss(attributes, "margin");
			if (Cursor != Cursors.NotSet)
				attributes["cursor"] = Cursor == Cursors.default_ ? "default" : Cursor.ToString();
			string img = BackgroundImage;
			if (img.Length > 0)
				attributes["background-image"] = "url(" + (urlResolver != null ? urlResolver.ResolveClientUrl(img) : img) + ")";
			foreach (string rule in CustomRules.Split(';'))
			{
				int colon = rule.IndexOf(':');
				if (colon > 0)
					attributes[rule.Substring(0, colon).Trim()] = rule.Substring(colon + 1).Trim();
			}
		}

		void IStateManager.TrackViewState()
		{
			TrackViewState();
			if (borderDetails != null) borderDetails.TrackViewState();
			if (padding != null) padding.TrackViewState();
			if (margin != null) margin.TrackViewState();
		}

		object IStateManager.SaveViewState()
		{
			object b = SaveViewState();
			object d = borderDetails != null ? borderDetails.SaveViewState() : null;
			object p = padding != null ? padding.SaveViewState() : null;
			object m = margin != null ? margin.SaveViewState() : null;
			if (d == null && p == null && m == null)
				return b;
			return new Triplet(b, d, new Pair(p, m));
		}

		void IStateManager.LoadViewState(object state)
		{
			Triplet t = state as Triplet;
			if (t == null)
			{
				LoadViewState(state);
				return;
			}
			LoadViewState(t.First);
			if (t.Second != null) BorderDetails.LoadViewState(t.Second);
			Pair pm = (Pair)t.Third;
			if (pm.First != null) Padding.LoadViewState(pm.First);
			if (pm.Second != null) Margin.LoadViewState(pm.Second);
		}

		/// <summary>Names the control and property whose designer is told when this style changes.</summary>
		public void SetDesignerOwner(object owner, string propertyName)
		{
			designerOwner = owner;
			designerProperty = propertyName;
		}

		/// <summary>Tells a design host (when the owner is sited in one) that a property changed.</summary>
		public static void UpdateDesigner(object owner, string propertyName)
		{
			IComponent component = owner as IComponent;
			if (component == null || component.Site == null || !component.Site.DesignMode)
				return;
			IComponentChangeService changes = (IComponentChangeService)component.Site.GetService(typeof(IComponentChangeService));
			if (changes == null)
				return;
			PropertyDescriptor property = propertyName == null ? null : TypeDescriptor.GetProperties(owner)[propertyName];
			changes.OnComponentChanged(owner, property, null, null);
		}
	}
}
