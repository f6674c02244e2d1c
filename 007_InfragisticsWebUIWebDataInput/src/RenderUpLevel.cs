/*
 * Builds the client-side markup for a text editor control. The output is two hidden inputs, an
 * outer table whose cells hold a text or password input and optional custom and spin buttons, an
 * optional style block of per-state button classes, and a script call that hands the client its
 * settings. VisitObjects drives the pass and must call InitStyles first, because InitStyles fills
 * every shared field read later: spacing, hasButtons, defImages, buttonStyles, the per-state style
 * and width strings, and bufStyle. bufStyle is one scratch style reused for each button state and
 * then loaded with the owner's own style, so afterwards it describes the input that DrawInput and
 * DrawSpinButtons read. Buttons show image files, default images chosen through owner.ImagePath,
 * or arrows built from tiny colored table cells.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Text;
using System.Globalization;

namespace Infragistics.WebUI.WebDataInput
{

    /// <summary>
    /// Writes everything through the base class helpers w, wl, iw, iwl, indent and outdent for one
    /// WebTextEdit; InitStyles resets most of its fields at the start of each VisitObjects call.
    /// </summary>
    internal class RenderUpLevel : Infragistics.WebUI.Shared.RendererBase
    {
        /// <summary>
        /// Part indices shared by WriteStyle's flag argument, owner.ImagePath's button argument and
        /// DrawImage. Control is the outer table and Editor the input element. Button, SpinUp and
        /// SpinDown are the three button cells and also pick which image url and tooltip properties
        /// are read.
        /// </summary>
        internal const int Control = 0;
        internal const int Editor  = 1;
        internal const int Button  = 2;
        internal const int SpinUp  = 3;
        internal const int SpinDown= 4;

        internal const string PostID   = "_p";
        /// <summary>
        /// TextID, ButtonID, SpinUpID and SpinDownID are appended to owner.htmlID to form element
        /// ids: TextID on the input in DrawInput, ButtonID on the custom button cell, and SpinUpID
        /// or SpinDownID on the spin cells; for htmlID "ed1" the input id is "ed1_t".
        /// </summary>
        internal const string TextID   = "_t";
        internal const string EditorID = "igtxt";
        internal const string ButtonID = "_b0";
        internal const string SpinUpID = "_b1";
        internal const string SpinDownID = "_b2";

        /// <summary>
        /// The control being rendered; every setting, style and client browser flag is read from
        /// it.
        /// </summary>
        private WebTextEdit owner;
        /// <summary>
        /// Created once on first use in InitStyles and kept across renders. InitStyles merges into
        /// it for each button state in turn and finally copies the owner style into it, so what it
        /// holds depends on how far InitStyles has run.
        /// </summary>
        private Infragistics.WebUI.Shared.Style bufStyle;
        /// <summary>
        /// Inline CSS text produced by WriteStyle for the normal, hover, pressed and disabled
        /// button looks. RenderStyleClasses turns them into classes, and the draw methods inline
        /// the normal or disabled one when no class block is written.
        /// </summary>
        private string buttonStyleString;
        private string buttonHoverStyleString;
        private string buttonPressedStyleString;
        private string buttonDisabledStyleString;

        /// <summary>
        /// CssClass of bufStyle as it stood after each state's merge in InitStyles.
        /// </summary>
        private string buttonCssString;
        private string buttonHoverCssString;
        private string buttonPressedCssString;
        private string buttonDisabledCssString;

        /// <summary>
        /// Complete width attribute text such as ' width="12px"', appended to the button cells;
        /// InitStyles leaves it empty when that button is not shown.
        /// </summary>
        private string buttonWidthString;
        private string spinButtonWidthString;

        /// <summary>
        /// Bit mask filled by InitStyles: 0x01 when the hover string differs from normal, 0x02 when
        /// pressed differs from hover, 0x04 when disabled differs from normal. Any set bit makes
        /// VisitObjects write the class block and the draw methods use generated class names;
        /// RenderScriptMain also sends the value to the client.
        /// </summary>
        private int buttonStyles;
        private bool hasButtons = false;

        /// <summary>
        /// Cell spacing in pixels, clamped by InitStyles to 0 through 5. It feeds the table's
        /// cellspacing, the width and height arithmetic, and WriteStyle's default background
        /// colors.
        /// </summary>
        private int spacing = 0;
        /// <summary>
        /// HTML color of the button background, set in InitStyles only when owner.isBad is true and
        /// used by DrawImage under the same condition.
        /// </summary>
        private string buttonColorString = String.Empty;
        /// <summary>
        /// Set to 0, 1 or 2 and passed to owner.ImagePath; any nonzero value lets an empty image
        /// url fall back to a default image instead of the drawn arrows.
        /// </summary>
        private int defImages = 0;


        internal RenderUpLevel(WebTextEdit owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Writes one hidden input named UniqueID with id ClientID, whose value is the validator
        /// value encoded by ToElementValue. It then writes an empty hidden input whose name and id
        /// are both htmlPostID. Nothing is written at design time.
        /// </summary>
        private void RenderField()
        {
            if (owner.IsDesign)
                return;
            wl();
            w("<input type=\"hidden\" name=\"");
            w   (owner.UniqueID);
            w("\" id=\"");
            w   (owner.ClientID);
            w("\" value=\"");
            w   (WebTextEdit.ToElementValue(owner.GetValidatorValue()));
            wl ("\"/>");
            wl();
            w("<input type=\"hidden\" name=\"");
            string postId = owner.htmlPostID;
            w(postId);
            w("\" id=\"");
            w(postId);
            wl ("\"/>");
        }

        // Renders script that initializes editor
        private void RenderSpecificJavaScript()
        {
            // No initialization script is written at all when owner.JSFile is null.
            if (owner.JSFile == null)
                return;
            // The emitted call has the shape igedit_init("htmlID",editType,"main",[props]). The
            // text from RenderScriptMain lands inside a double-quoted script string and the props
            // inside an array literal; any exception thrown by the call is caught and shown in
            // window.status.
            StringBuilder str = new StringBuilder("<script language=\"javascript\">try{igedit_init(\"");
            str.Append(owner.htmlID).Append("\",").Append(owner.editType).Append(",\"");
            RenderScriptMain(str);
            str.Append("\",[");
            owner.RenderProps(str);
            str.Append("]);}catch(e){window.status=\"Can't init editor\";}</script>");
            iwl(str.ToString());
        }


        // Renders main part of the edit script
        private void RenderScriptMain(StringBuilder str)
        {
            // The main string is a comma-separated list whose fields are known only by position,
            // so appending, removing or reordering a field shifts every later one. It starts with
            // UniqueID, followed by one field listing handlers as number and name pairs separated
            // by spaces.
            str.Append(owner.UniqueID).Append(',');
            // events
            String events = owner.ClientSideEvents.Initialize; //'Initialize';
            // A handler is listed only when its name is non-empty. For Initialize "a" and Blur "b"
            // the field reads "10 a 9 b " followed by the comma; the codes 2 and 6 are never
            // produced here.
            if (events.Length > 0) {
                str.Append("10 ").Append(events).Append(' ');
            }
            events = owner.ClientSideEvents.ValueChange; //"ValueChange';
            if (events.Length > 0) {
                str.Append("11 ").Append(events).Append(' ');
            }
            events = owner.ClientSideEvents.TextChanged; //"TextChanged';
            if (events.Length > 0) {
                str.Append("12 ").Append(events).Append(' ');
            }
            events = owner.ClientSideEvents.InvalidValue; //"InvalidValue';
            if (events.Length > 0) {
                str.Append("13 ").Append(events).Append(' ');
            }
            events = owner.ClientSideEvents.CustomButtonPress; //'CustomButtonPress';
            if (events.Length > 0) {
                str.Append("14 ").Append(events).Append(' ');
            }
            events = owner.ClientSideEvents.Spin; //'SpinButtonPress';
            if (events.Length > 0) {
                str.Append("15 ").Append(events).Append(' ');
            }
            events = owner.ClientSideEvents.KeyDown; //'OnKeyDown';
            if (events.Length > 0) {
                str.Append("0 ").Append(events).Append(' ');
            }
            events = owner.ClientSideEvents.KeyPress; //'OnKeyPress';
            if (events.Length > 0) {
                str.Append("1 ").Append(events).Append(' ');
            }
            events = owner.ClientSideEvents.MouseDown; //'OnMouseDown';
            if (events.Length > 0) {
                str.Append("3 ").Append(events).Append(' ');
            }
            events = owner.ClientSideEvents.MouseUp; //'OnMouseUp';
            if (events.Length > 0) {
                str.Append("4 ").Append(events).Append(' ');
            }
            events = owner.ClientSideEvents.MouseMove; //'MouseMove';
            if (events.Length > 0) {
                str.Append("5 ").Append(events).Append(' ');
            }
            events = owner.ClientSideEvents.MouseOut; //'OnMouseOut';
            if (events.Length > 0) {
                str.Append("7 ").Append(events).Append(' ');
            }
            events = owner.ClientSideEvents.Focus; //'OnFocus';
            if (events.Length > 0) {
                str.Append("8 ").Append(events).Append(' ');
            }
            events = owner.ClientSideEvents.Blur; //'OnBlur';
            if (events.Length > 0) {
                str.Append("9 ").Append(events).Append(' ');
            }
            // From here each boolean is written as '1' when true and as nothing when false, while
            // the comma is always written, so the field count stays fixed; Nullable true and
            // AutoPostBack false produce "1,,".
            str.Append(',');
            //allow null
            if (owner.Nullable)
                str.Append('1');
            str.Append(',');
            //auto post
            if (owner.AutoPostBack)
                str.Append('1');
            str.Append(',');
            //auto post 'CustomButtonPress'
            if (owner.IsAutoPostCustomButton())
                str.Append('1');
            str.Append(',');
            //auto post 'EnterKeyPress'
            if (owner.IsAutoPostEnterKey())
                str.Append('1');
            // MaxLength follows as a plain integer, then Delta formatted with the invariant
            // culture. A fractional delta such as 0.5 is therefore written with a dot even under a
            // culture that uses a decimal comma, which would otherwise split the field.
            str.Append(',');
            // max length
            str.Append(owner.MaxLength).Append(',');
            // spin delta
            str.Append( owner.SpinButtons.Delta.ToString(CultureInfo.InvariantCulture) ).Append(',');
            // spin on arrow keys
            if (owner.SpinButtons.SpinOnArrowKeys)
                str.Append('1');
            str.Append(',');
            // spin on only one field
            if (owner.SpinButtons.SpinOnlyOneField)
                str.Append('1');
            str.Append(',');
            // hide enter key
            if (owner.HideEnterKey)
                str.Append('1');
            // SelectionOnFocus is written as its underlying integer value; the next boolean fields
            // follow the same '1' or empty rule.
            str.Append(',');
            // selection on focus
            str.Append((int)owner.SelectionOnFocus).Append(',');
            // all digits on alt-keys
            if (owner.AllowAltPlusDigits)
                str.Append('1');
            str.Append(',');
            // relative spin wrap
            if (owner.SpinWrap)
                str.Append('1');
            str.Append(',');
            // buttons present, states, images
            str.Append(hasButtons ? buttonStyles : -1).Append(',');
            // The preceding field is buttonStyles, or -1 when there are no buttons. All button
            // data below is appended only when hasButtons is true; without buttons the string ends
            // right after that field's comma.
            if (hasButtons) {
                bool images = false;
                string pathHover=null, pathPressed=null, pathDisabled=null;
// Custom button
                String imgUrl = owner.ButtonsAppearance.CustomButtonImageUrl;
                // append default images
                bool appImages = imgUrl.Length == 0 && defImages > 0;
                // An image set is used only for a url longer than 3 characters, or for an empty
                // url when defImages allows default images; urls of 1 to 3 characters count as no
                // image. Each state url is kept only if it is longer than 3 characters and differs
                // from the normal url, and a copy of the normal url becomes empty. images turns
                // true only when some state gets its own path, or when a default disabled image is
                // chosen for an empty disabled url.
                if (imgUrl.Length > 3 || appImages)
                {
                    pathHover = owner.ButtonsAppearance.CustomButtonHoverImageUrl;
                    if (pathHover.Length > 3)
                    {
                        if (imgUrl.Equals(pathHover))
                            pathHover = string.Empty;
                        else
                        {
                            images = true;
                            pathHover = owner.ImagePath(pathHover);
                        }
                    }

                    pathPressed = owner.ButtonsAppearance.CustomButtonPressedImageUrl;
                    if (pathPressed.Length > 3)
                    {
                        if (imgUrl.Equals(pathPressed))
                            pathPressed = string.Empty;
                        else
                        {
                            images = true;
                            pathPressed = owner.ImagePath(pathPressed);
                        }
                    }

                    pathDisabled = owner.ButtonsAppearance.CustomButtonDisabledImageUrl;
                    if (pathDisabled.Length > 3)
                    {
                        if (imgUrl.Equals(pathDisabled))
                            pathDisabled = string.Empty;
                        else
                        {
                            images = true;
                            pathDisabled = owner.ImagePath(pathDisabled);
                        }
                    }
                    else
                        if (pathDisabled.Length == 0)
                    {
                        if (appImages)
                        {
                            images = true;
                            pathDisabled = owner.ImagePath(pathDisabled, defImages, Button, false);
                        }
                    }
                }
                // With images, four fields follow: the normal path resolved through ImagePath with
                // defImages, then the hover, pressed and disabled paths. Otherwise
                // RenderTriangleColors writes four fields instead. For example, a custom url
                // "b.gif" with no state urls and defImages 0 leaves images false, and because the
                // url is longer than 3 the colors are suppressed and four empty fields are
                // written.
                if (images)
                {
                    str.Append(owner.ImagePath(imgUrl, defImages, Button, true)).Append(',').Append(pathHover).Append(',').Append(pathPressed).Append(',').Append(pathDisabled).Append(',');
                }
                else 
                {
                    // write colors of triangles:'1'
                    // 'false' if no triangles and no images
                    RenderTriangleColors (str,
                        imgUrl.Length > 3 || appImages || owner.ButtonsAppearance.CustomButtonDisplay == ButtonDisplay.None || 
                            owner.ButtonsAppearance.CustomButtonDefaultTriangleImages == DefaultTriangleImages.None);
                }
// SpinUp
                images = false;
                // The upper spin button follows the same rules as the custom button, reading the
                // upper SpinButtons urls and passing SpinUp to ImagePath. images is reset first so
                // the custom button's result does not carry over. The reused path variables are
                // written only when images is true, which happens only after this block has
                // assigned them.
                string temp = owner.SpinButtons.UpperButtonImageUrl;
                // append default images
                appImages = temp.Length == 0 && defImages > 0;
                if (temp.Length > 3 || appImages)
                {
                    pathHover = owner.SpinButtons.UpperButtonHoverImageUrl;
                    if (pathHover.Length > 3)
                    {
                        if (temp.Equals(pathHover))
                            pathHover = string.Empty;
                        else
                        {
                            images = true;
                            pathHover = owner.ImagePath(pathHover);
                        }
                    }

                    pathPressed = owner.SpinButtons.UpperButtonPressedImageUrl;
                    if (pathPressed.Length > 3)
                    {
                        if (temp.Equals(pathPressed))
                            pathPressed = string.Empty;
                        else
                        {
                            images = true;
                            pathPressed = owner.ImagePath(pathPressed);
                        }
                    }

                    pathDisabled = owner.SpinButtons.UpperButtonDisabledImageUrl;
                    if (pathDisabled.Length > 3)
                    {
                        if (temp.Equals(pathDisabled))
                            pathDisabled = string.Empty;
                        else
                        {
                            images = true;
                        pathDisabled = owner.ImagePath(pathDisabled);
                        }
                    }
                    else
                        if (pathDisabled.Length == 0)
                    {
                        if (appImages)
                        {
                            images = true;
                            pathDisabled = owner.ImagePath(pathDisabled, defImages, SpinUp, false);
                        }
                    }
                }
                if (images)
                {
                    str.Append(owner.ImagePath(temp, defImages, SpinUp, true)).Append(',').Append(pathHover).Append(',').Append(pathPressed).Append(',').Append(pathDisabled).Append(',');
                }
                else
                {
                    // Colors are suppressed when there is an image, when default images apply,
                    // when SpinButtons.Display is None, or when the spin DefaultTriangleImages is
                    // None; the same test is used for both spin buttons.
                    RenderTriangleColors(str, temp.Length > 3 || appImages || owner.SpinButtons.Display == ButtonDisplay.None || owner.SpinButtons.DefaultTriangleImages == DefaultTriangleImages.None);
                }
// SpinDown
                images = false;
                // The lower spin button repeats the pattern with the lower urls and SpinDown; its
                // four fields come after the upper button's four.
                temp = owner.SpinButtons.LowerButtonImageUrl;
                // append default images
                appImages = temp.Length == 0 && defImages > 0;
                if (temp.Length > 3 || appImages)
                {
                    pathHover = owner.SpinButtons.LowerButtonHoverImageUrl;
                    if (pathHover.Length > 3)
                    {
                        if (temp.Equals(pathHover))
                            pathHover = string.Empty;
                        else
                        {
                            images = true;
                            pathHover = owner.ImagePath(pathHover);
                        }
                    }

                    pathPressed = owner.SpinButtons.LowerButtonPressedImageUrl;
                    if (pathPressed.Length > 3)
                    {
                        if (temp.Equals(pathPressed))
                            pathPressed = string.Empty;
                        else
                        {
                            images = true;
                            pathPressed = owner.ImagePath(pathPressed);
                        }
                    }

                    pathDisabled = owner.SpinButtons.LowerButtonDisabledImageUrl;
                    if (pathDisabled.Length > 3)
                    {
                        if (temp.Equals(pathDisabled))
                            pathDisabled = string.Empty;
                        else
                        {
                            images = true;
                        pathDisabled = owner.ImagePath(pathDisabled);
                        }
                    }
                    else
                        if (pathDisabled.Length == 0)
                    {
                        if (appImages)
                        {
                            images = true;
                            pathDisabled = owner.ImagePath(pathDisabled, defImages, SpinDown, false);
                        }
                    }
                }
                if (images)
                {
                    str.Append(owner.ImagePath(temp, defImages, SpinDown, true)).Append(',').Append(pathHover).Append(',').Append(pathPressed).Append(',').Append(pathDisabled).Append(',');
                }
                else
                {
                    RenderTriangleColors(str, temp.Length > 3 || appImages || owner.SpinButtons.Display == ButtonDisplay.None ||owner.SpinButtons.DefaultTriangleImages == DefaultTriangleImages.None);
                }

                // SpeedUpRate is sent with 3 added, so a rate of 2 is written as 5; the
                // SpinOnReadOnly flag follows.
                str.Append(owner.SpinButtons.SpeedUpRate + 3).Append(',');
                if (owner.SpinButtons.SpinOnReadOnly)
                    str.Append('1');
                str.Append(',');
                // Delay is written as a raw integer, followed by the EnsureFocus flag.
                str.Append(owner.SpinButtons.Delay).Append(',');
                if (owner.SpinButtons.EnsureFocus)
                    str.Append('1');
                str.Append(',');
                // The last four fields are CSS class names: the normal class, then the hover,
                // pressed and disabled classes, each replaced by the normal class when empty. With
                // normal "btn", hover "", pressed "bp" and disabled "" this writes
                // "btn,btn,bp,btn". The last field has no trailing comma and ends the string.
                temp = owner.ButtonsAppearance.ButtonStyle.CssClass;
                str.Append(temp).Append(',');
                pathHover = owner.ButtonsAppearance.ButtonHoverStyle.CssClass;
                str.Append(pathHover.Length > 0 ? pathHover : temp).Append(',');
                pathHover = owner.ButtonsAppearance.ButtonPressedStyle.CssClass;
                str.Append(pathHover.Length > 0 ? pathHover : temp).Append(',');
                pathHover = owner.ButtonsAppearance.ButtonDisabledStyle.CssClass;
                str.Append(pathHover.Length > 0 ? pathHover : temp);
            }
        }

        /// <summary>
        /// Always writes exactly four comma-terminated fields, so the field count matches the image
        /// branch in RenderScriptMain. With none true all four are empty; otherwise they are the
        /// normal, hover, pressed and disabled fore colors as HTML colors.
        /// </summary>
        private void RenderTriangleColors(StringBuilder str, bool none)
        {
            if (none)
            {
                str.Append(",,,,");
                return;
            }
            // An unset normal fore color becomes black when client.IsNetscape is true and
            // SystemColors.ControlText otherwise, the same fallback DrawImage uses for enabled
            // arrows.
            Color color = owner.ButtonsAppearance.ButtonStyle.ForeColor;
            if (color.IsEmpty)
                color = owner.client.IsNetscape ? Color.Black : SystemColors.ControlText;
            str.Append(ColorTranslator.ToHtml(color)).Append(',');
            // Hover and pressed colors get no fallback; ColorTranslator.ToHtml returns an empty
            // string for Color.Empty, so those fields stay empty when unset.
            str.Append(ColorTranslator.ToHtml(owner.ButtonsAppearance.ButtonHoverStyle.ForeColor)).Append(',');
            str.Append(ColorTranslator.ToHtml(owner.ButtonsAppearance.ButtonPressedStyle.ForeColor)).Append(',');
            // An unset disabled color becomes gray, the same fallback DrawImage uses for disabled
            // arrows.
            color = owner.ButtonsAppearance.ButtonDisabledStyle.ForeColor;
            if (color.IsEmpty)
                color = Color.Gray;
            str.Append(ColorTranslator.ToHtml(color)).Append(',');
        }


        /// <summary>
        /// Appends one CSS rule on a new tab-indented line whose selector is htmlID followed by the
        /// state number, matching the class names the draw methods put on button cells; htmlID
        /// "ed1" with state 3 gives ".ed13{...}".
        /// </summary>
        private void RenderClass(StringBuilder str, string css, int state)
        {
            str.Append("\r\n\t.").Append(owner.htmlID).Append(state);
            str.Append('{').Append(css).Append('}');
        }

        private string RenderStyleClasses()
        {
            StringBuilder str = new StringBuilder("\r<style type=text/css>");

            // The normal rule, state 0, is always written; rules 1, 2 and 3 are written only when
            // bits 0x01, 0x02 and 0x04 of buttonStyles are set, so a state that looks like its
            // reference gets no rule.
            RenderClass(str, buttonStyleString, 0);
            if ((buttonStyles & 0x01) != 0)
                RenderClass(str, buttonHoverStyleString, 1);
            if ((buttonStyles & 0x02) != 0)
                RenderClass(str, buttonPressedStyleString, 2);
            if ((buttonStyles & 0x04) != 0)
                RenderClass(str, buttonDisabledStyleString, 3);

            return str.Append("\r\n</style>\r").ToString();
        }

        // Visit objects
        public override void VisitObjects(HtmlTextWriter o)
        {
            // InitStyles must come first, because everything written below depends on the fields
            // it sets and on bufStyle holding the input's style. The class block is skipped at
            // design time, which is why the draw methods inline styles when owner.IsDesign is
            // true.
            InitStyles();
            if (buttonStyles > 0 && !owner.IsDesign)
                w(RenderStyleClasses());

            wl();
            RenderField();

            // The outer table uses the clamped spacing as cellspacing and editorID as its id. Its
            // inline style is WriteStyle with Control, which takes width only as a percentage and
            // height from owner.Height, so the pixel width reduced in InitStyles affects only the
            // input.
            iw("<table cellspacing=\""); 
            w(spacing.ToString(CultureInfo.InvariantCulture));
            w("\" cellpadding=\"0\" id=\""); w(owner.editorID); w("\"");
            w(" style=\"");
            w( WriteStyle(bufStyle, Control) );
            w("\"");

            String css = owner.CssClass;
            if (css.Length > 0)
            {
                w(" class=\"");
                w(css);
                w("\""); 
            }
            wl("");
            indent();
            DrawCells();
            outdent();
            wl("</tr></table>");
            
            // The init script comes after the table markup and is never written at design time.
            if (!owner.IsDesign)
                RenderSpecificJavaScript();
        }

        /// <summary>
        /// Prepares all per-render state in one pass: defaults, the four button state styles and
        /// their change bits, button widths, and finally the input style, with its width and height
        /// reduced to leave room for buttons, borders and spacing. The order matters: total is
        /// accumulated while sizing the buttons and consumed by the input width step, and bufStyle
        /// is overwritten at each stage.
        /// </summary>
        private void InitStyles()
        {
            bool isNetscape = owner.client.IsNetscape;
            bool useBrowser = owner.UseBrowserDefaults;
            //? note: one Style is used to compose others
            defImages = owner.ButtonsAppearance.ButtonStyle.ForeColor.IsEmpty ? 1 : 0;
            // CR-23558 Write a default XP preset for Style if site is default XP
            if (useBrowser && !owner.IsDesign && owner.client.IsXP)
            {
                // The preset is applied to the owner itself when browser defaults are on, the page
                // is live and client.IsXP is true. defImages is computed before this, so colors
                // set by the preset do not change it, and doubling turns 1 into 2 while 0 stays 0.
                StylePresetFromCode.Preset(owner, StylePreset.WindowsXPBlue, false);
                defImages *= 2;
            }

            // Buttons exist when the custom button or the spin buttons have a display other than
            // None.
            hasButtons = owner.ButtonsAppearance.CustomButtonDisplay != ButtonDisplay.None || owner.SpinButtons.Display != ButtonDisplay.None;
            if ( bufStyle == null )
                bufStyle = new Infragistics.WebUI.Shared.Style(false);
            // The mask and the style and width strings are cleared on every render so values from
            // a previous render do not carry into this one; the CSS class fields are only assigned
            // inside the button branch.
            buttonStyles = 0;
            buttonStyleString = buttonHoverStyleString = buttonPressedStyleString = buttonDisabledStyleString = buttonWidthString = spinButtonWidthString = string.Empty;
            // total collects the pixel width taken by the buttons plus their spacing; w holds a
            // width in pixels, with -1 meaning the width is not known in pixels.
            int total = 0;
            int w     = -1;
            // pixels
            int val = owner.CellSpacing;
            // CellSpacing is clamped to 0 through 5, so -1 becomes 0 and 8 becomes 5.
            if (val < 0)
                val = 0;
            if (val > 5)
                val = 5;
            spacing = val;

            val = 0;
            Unit widthUnit;
            if (hasButtons)
            {
                // Each button state starts by merging ButtonStyle with true and, for the later
                // states, its own state style with false, and then forces the font size to 1
                // point.
                bufStyle.Merge(owner.ButtonsAppearance.ButtonStyle, true);
                bufStyle.Font.Size = FontUnit.Point(1);
                // When browser defaults are on and no class is set, empty properties are filled
                // in: control background, a 2 pixel border, and an outset style (solid when
                // client.IsNetscape is true) with ridge bottom and right edges. The border color
                // is light, with darker bottom and right edges. Hover and disabled repeat this
                // filling, while pressed uses an inset style.
                if (useBrowser && bufStyle.CssClass.Length == 0)
                {
                    Color c = bufStyle.BackColor;
                    if (c.IsEmpty)
                        bufStyle.BackColor = SystemColors.Control;
                    if (bufStyle.BorderWidth.IsEmpty)
                        bufStyle.BorderWidth = Unit.Pixel(2);
                    if (bufStyle.BorderStyle == BorderStyle.NotSet)
                    {
                        bufStyle.BorderStyle = isNetscape ? BorderStyle.Solid : BorderStyle.Outset;
                        if (!isNetscape)
                        {
                            if (bufStyle.BorderDetails.StyleBottom == BorderStyle.NotSet)
                                bufStyle.BorderDetails.StyleBottom = BorderStyle.Ridge;
                            if (bufStyle.BorderDetails.StyleRight == BorderStyle.NotSet)
                                bufStyle.BorderDetails.StyleRight = BorderStyle.Ridge;
                        }
                    }
                    c = bufStyle.BorderColor;
                    if (c.IsEmpty)
                    {
                        bufStyle.BorderColor = isNetscape ? Color.FromArgb(0xF0F0F0) : Color.White;
                        c = bufStyle.BorderDetails.ColorBottom;
                        if (c.IsEmpty)
                            bufStyle.BorderDetails.ColorBottom = isNetscape ? Color.FromArgb(0x787878) : Color.FromArgb(0xA0A0A0);
                        c = bufStyle.BorderDetails.ColorRight;
                        if (c.IsEmpty)
                            bufStyle.BorderDetails.ColorRight = isNetscape ? Color.FromArgb(0x787878) : Color.FromArgb(0xA0A0A0);
                    }
                }
                // When owner.isBad is true, an unset button background is given the control color
                // and remembered as buttonColorString, which DrawImage applies to the arrow table
                // and its text.
                if (owner.isBad)
                {
                    Color c = bufStyle.BackColor;
                    if (c.IsEmpty)
                        bufStyle.BackColor = SystemColors.Control;
                    buttonColorString = ColorTranslator.ToHtml(bufStyle.BackColor);
                }

                widthUnit = bufStyle.Width;
                // Custom button width: an empty width gives 12, a pixel width gives its value, and
                // any other unit leaves w at -1. For a known width, the horizontal border is
                // counted in total but added to the width attribute only when client.IsNetscape is
                // true. An unknown width keeps its own unit in the attribute and counts as 14 with
                // no border. Example: an empty width, 2 pixel borders and spacing 2 give the
                // attribute "12px" and add 4 + 12 + 2 = 18 to total.
                if (owner.ButtonsAppearance.CustomButtonDisplay != ButtonDisplay.None)
                {
                    val = 0;
                    if (widthUnit.IsEmpty)
                        w = 12;
                    else 
                        if (widthUnit.Type == UnitType.Pixel)
                        w = (int)widthUnit.Value;
                    if (w >= 0)
                    {
                        val = GetWidthOfBorder(bufStyle, true);
                        widthUnit = Unit.Pixel(w + (isNetscape ? val : 0));
                    }
                    else
                        w = 14;
                    total += val + w + spacing;
                    buttonWidthString = " width=\"" + widthUnit.ToString(CultureInfo.InvariantCulture) + "\"";
                }
                // The spin width comes from SpinButtons.Width, then the button style width, then
                // 15; a non-pixel unit keeps its unit in the attribute and counts as 15. Spin
                // borders are not counted, so total grows by w plus spacing only.
                if (owner.SpinButtons.Display != ButtonDisplay.None)
                {
                    widthUnit = owner.SpinButtons.Width;
                    w = -1;
                    if (widthUnit.IsEmpty)
                        widthUnit = bufStyle.Width;
                    if (widthUnit.IsEmpty)
                        w = 15;
                    else
                        if (widthUnit.Type == UnitType.Pixel)
                        w = (int)widthUnit.Value;
                    if (w >= 0)
                        widthUnit = Unit.Pixel(w);
                    else
                        w = 15;
                    total += w + spacing;
                    spinButtonWidthString = " width=\"" + widthUnit.ToString(CultureInfo.InvariantCulture) + "\"";
                }

                // The normal string is the reference that the hover and disabled strings are
                // compared with.
                buttonStyleString = WriteStyle(bufStyle, Button);
                buttonCssString = bufStyle.CssClass;

                bufStyle.Merge(owner.ButtonsAppearance.ButtonStyle, true);
                bufStyle.Merge(owner.ButtonsAppearance.ButtonHoverStyle, false);
                bufStyle.Font.Size = FontUnit.Point(1);
                if (useBrowser && bufStyle.CssClass.Length == 0)
                {
                    Color c = bufStyle.BackColor;
                    if (c.IsEmpty)
                        bufStyle.BackColor = SystemColors.Control;
                    if (bufStyle.BorderWidth.IsEmpty)
                        bufStyle.BorderWidth = Unit.Pixel(2);
                    if (bufStyle.BorderStyle == BorderStyle.NotSet)
                    {
                        bufStyle.BorderStyle = isNetscape ? BorderStyle.Solid : BorderStyle.Outset;
                        if (!isNetscape)
                        {
                            if (bufStyle.BorderDetails.StyleBottom == BorderStyle.NotSet)
                                bufStyle.BorderDetails.StyleBottom = BorderStyle.Ridge;
                            if (bufStyle.BorderDetails.StyleRight == BorderStyle.NotSet)
                                bufStyle.BorderDetails.StyleRight = BorderStyle.Ridge;
                        }
                    }
                    c = bufStyle.BorderColor;
                    if (c.IsEmpty)
                    {
                        bufStyle.BorderColor = isNetscape ? Color.FromArgb(0xF0F0F0) : Color.White;
                        c = bufStyle.BorderDetails.ColorBottom;
                        if (c.IsEmpty)
                            bufStyle.BorderDetails.ColorBottom = isNetscape ? Color.FromArgb(0x787878) : Color.FromArgb(0xA0A0A0);
                        c = bufStyle.BorderDetails.ColorRight;
                        if (c.IsEmpty)
                            bufStyle.BorderDetails.ColorRight = isNetscape ? Color.FromArgb(0x787878) : Color.FromArgb(0xA0A0A0);
                    }
                }
                buttonHoverStyleString = WriteStyle(bufStyle, Button);
                // Hover sets bit 0x01 only when its CSS text differs from the normal text.
                if (!buttonStyleString.Equals(buttonHoverStyleString))
                    buttonStyles |= 0x01;
                buttonHoverCssString = bufStyle.CssClass;

                bufStyle.Merge(owner.ButtonsAppearance.ButtonStyle, true);
                bufStyle.Merge(owner.ButtonsAppearance.ButtonPressedStyle, false);
                bufStyle.Font.Size = FontUnit.Point(1);
                if (useBrowser && bufStyle.CssClass.Length == 0)
                {
                    Color c = bufStyle.BackColor;
                    if (c.IsEmpty)
                        bufStyle.BackColor = SystemColors.Control;
                    if (bufStyle.BorderWidth.IsEmpty)
                        bufStyle.BorderWidth = Unit.Pixel(2);
                    if (bufStyle.BorderStyle == BorderStyle.NotSet)
                    {
                        // The pressed state defaults to an inset border. When client.IsNetscape is
                        // true its top and left edges get the darker color; otherwise only the
                        // main border color is filled.
                        bufStyle.BorderStyle = isNetscape ? BorderStyle.Solid : BorderStyle.Inset;
                        if (!isNetscape)
                        {
                            if (bufStyle.BorderDetails.StyleBottom == BorderStyle.NotSet)
                                bufStyle.BorderDetails.StyleBottom = BorderStyle.Ridge;
                            if (bufStyle.BorderDetails.StyleRight == BorderStyle.NotSet)
                                bufStyle.BorderDetails.StyleRight = BorderStyle.Ridge;
                        }
                    }
                    c = bufStyle.BorderColor;
                    if (c.IsEmpty)
                    {
                        bufStyle.BorderColor = isNetscape ? Color.FromArgb(0xF0F0F0) : Color.White;
                        if (isNetscape)
                        {
                            c = bufStyle.BorderDetails.ColorTop;
                            if (c.IsEmpty)
                                bufStyle.BorderDetails.ColorTop = Color.FromArgb(0x787878);
                            c = bufStyle.BorderDetails.ColorLeft;
                            if (c.IsEmpty)
                                bufStyle.BorderDetails.ColorLeft = Color.FromArgb(0x787878);
                        }
                    }
                }
                buttonPressedStyleString = WriteStyle(bufStyle, Button);
                // Pressed is compared with the hover string, not the normal one, so a pressed look
                // equal to hover leaves 0x02 clear even if it differs from normal.
                if (!buttonPressedStyleString.Equals(buttonHoverStyleString))
                    buttonStyles |= 0x02;
                buttonPressedCssString = bufStyle.CssClass;
                    
                bufStyle.Merge(owner.ButtonsAppearance.ButtonStyle, true);
                bufStyle.Merge(owner.ButtonsAppearance.ButtonDisabledStyle, false);
                bufStyle.Font.Size = FontUnit.Point(1);
                if (useBrowser && bufStyle.CssClass.Length == 0)
                {
                    Color c = bufStyle.BackColor;
                    if (c.IsEmpty)
                        bufStyle.BackColor = SystemColors.Control;
                    if (bufStyle.BorderWidth.IsEmpty)
                        bufStyle.BorderWidth = Unit.Pixel(2);
                    if (bufStyle.BorderStyle == BorderStyle.NotSet)
                    {
                        bufStyle.BorderStyle = isNetscape ? BorderStyle.Solid : BorderStyle.Outset;
                        if (!isNetscape)
                        {
                            if (bufStyle.BorderDetails.StyleBottom == BorderStyle.NotSet)
                                bufStyle.BorderDetails.StyleBottom = BorderStyle.Ridge;
                            if (bufStyle.BorderDetails.StyleRight == BorderStyle.NotSet)
                                bufStyle.BorderDetails.StyleRight = BorderStyle.Ridge;
                        }
                    }
                    c = bufStyle.BorderColor;
                    if (c.IsEmpty)
                    {
                        bufStyle.BorderColor = isNetscape ? Color.FromArgb(0xF0F0F0) : Color.White;
                        c = bufStyle.BorderDetails.ColorBottom;
                        if (c.IsEmpty)
                            bufStyle.BorderDetails.ColorBottom = isNetscape ? Color.FromArgb(0x787878) : Color.FromArgb(0xA0A0A0);
                        c = bufStyle.BorderDetails.ColorRight;
                        if (c.IsEmpty)
                            bufStyle.BorderDetails.ColorRight = isNetscape ? Color.FromArgb(0x787878) : Color.FromArgb(0xA0A0A0);
                    }
                }
                // Disabled sets bit 0x04 only when its CSS text differs from the normal text.
                buttonDisabledStyleString = WriteStyle(bufStyle, Button);
                if (!buttonStyleString.Equals(buttonDisabledStyleString))
                    buttonStyles |= 0x04;
                buttonDisabledCssString = bufStyle.CssClass;
            }

            // From here on bufStyle holds the owner's own style and describes the input. Browser
            // defaults mirror the buttons, with an inset border, ridge top and left edges, and
            // darker top and left colors.
            owner.CopyToStyle(bufStyle);
            if (useBrowser && bufStyle.CssClass.Length == 0)
            {
                if (bufStyle.BorderWidth.IsEmpty)
                    bufStyle.BorderWidth = Unit.Pixel(2);
                if (bufStyle.BorderStyle == BorderStyle.NotSet)
                {
                    bufStyle.BorderStyle = isNetscape ? BorderStyle.Solid : BorderStyle.Inset;
                    if (!isNetscape)
                    {
                        if (bufStyle.BorderDetails.StyleTop == BorderStyle.NotSet)
                            bufStyle.BorderDetails.StyleTop = BorderStyle.Ridge;
                        if (bufStyle.BorderDetails.StyleLeft == BorderStyle.NotSet)
                            bufStyle.BorderDetails.StyleLeft = BorderStyle.Ridge;
                    }
                }
                Color c = bufStyle.BorderColor;
                if (c.IsEmpty)
                {
                    bufStyle.BorderColor = isNetscape ? Color.FromArgb(0xF0F0F0) : Color.White;
                    c = bufStyle.BorderDetails.ColorTop;
                    if (c.IsEmpty)
                        bufStyle.BorderDetails.ColorTop = isNetscape ? Color.FromArgb(0x787878) : Color.FromArgb(0xA0A0A0);
                    c = bufStyle.BorderDetails.ColorLeft;
                    if (c.IsEmpty)
                        bufStyle.BorderDetails.ColorLeft = isNetscape ? Color.FromArgb(0x787878) : Color.FromArgb(0xA0A0A0);
                }
             }

            widthUnit = bufStyle.Width;
            // check Width
            if (widthUnit.IsEmpty && bufStyle.CssClass.Length == 0)
            {
                // With no width and no class, the whole control defaults to 100 pixels, buttons
                // included.
                bufStyle.Width = widthUnit = Unit.Pixel(100);
            }
            // analize
            if (!widthUnit.IsEmpty && widthUnit.Type == UnitType.Pixel)
            {
                // A pixel width is shared out: the button total and the spacing on both sides are
                // subtracted, then the input's own horizontal border if anything is left, and the
                // result is clamped at 0. Example: 100px with total 18 and spacing 2 gives 100 -
                // 22 = 78, and 2 pixel borders on each side leave 74px. Percentage widths pass
                // through unchanged.
                if ((w = (int)widthUnit.Value - (total + spacing * 2)) > 0)
                    w -= GetWidthOfBorder(bufStyle, true);
                bufStyle.Width = Unit.Pixel(w < 0 ? 0 : w);
            }
            
            // check height
            widthUnit = bufStyle.Height;
            bool pix = widthUnit.Type == UnitType.Pixel;
            w = (int)widthUnit.Value;
            // Height is adjusted only for pixel or point units whose truncated value is at least
            // 2.
            if (widthUnit.IsEmpty || w < 2 || (!pix && widthUnit.Type != UnitType.Point))
                return;
            // change it, because of a bug of Netscape
            total = GetWidthOfBorder(bufStyle, false) + spacing * 2;
            // The vertical border plus twice the spacing is subtracted, scaled by 2/3 in integer
            // math for points. A result below 1 becomes 1, and a deduction of 0 or 1 leaves the
            // height alone. Example: 22px with 2 pixel borders and spacing 1 gives 22 - 6 = 16px;
            // 15pt with the same deduction gives 6 * 2 / 3 = 4, so 11pt.
            if (!pix)
                total  = total * 2 / 3;
            if (total > 1)
            {
                if ((w = w - total) < 1)
                    w = 1;
                bufStyle.Height = pix ? Unit.Pixel(w) : Unit.Point(w);
            }
        }

        /// <summary>
        /// Sums the left and right border widths, or the top and bottom widths when horiz is false.
        /// Each side uses its own BorderDetails width if set and BorderWidth otherwise; an empty
        /// side counts as 0, and Value is truncated whatever the unit. BorderWidth 2px with
        /// WidthLeft 3px gives 3 + 2 = 5.
        /// </summary>
        private int GetWidthOfBorder(Infragistics.WebUI.Shared.Style s, bool horiz)
        {
            int t = 0;
            Unit z = s.BorderWidth;
            Unit un = horiz ? s.BorderDetails.WidthLeft : s.BorderDetails.WidthTop;
            if (un.IsEmpty)
                un = z;
            if (!un.IsEmpty)
                t = (int)un.Value;
            un = horiz ? s.BorderDetails.WidthRight : s.BorderDetails.WidthBottom;
            if (un.IsEmpty)
                un = z;
            if (!un.IsEmpty)
                t += (int)un.Value;
            return t;
        }

        /// <summary>
        /// Writes the input cell. Its style comes from bufStyle as InitStyles left it, so a pixel
        /// width is the reduced one and a percentage width becomes 100% of the cell.
        /// </summary>
        private void DrawInput()
        {
            iw("<td");
            w(">"); 
            w("<input ");
            w(owner.PasswordMode ? "type=\"password\"" : "type=\"text\"");
            w(" style=\"");
            w(WriteStyle(bufStyle, Editor) );
            w("\"");
            // css class
            if (bufStyle.CssClass.Length > 0)
            {
                w(" class=\"");
                w(bufStyle.CssClass);
                w("\"");
            }
            // value
            string temp = WebTextEdit.ToElementValue(owner.GetClientText());
            // The value attribute is omitted when the encoded client text is empty.
            if (temp.Length > 0)
            {
                w(" value=\""); 
                w(temp); 
                w("\"");
            }
            // tooltip title
            string ttip = owner.ToolTip;
            // A title is written when there is a tooltip or Section508Compliant is on. The
            // fallback text comes from the resource, or from a fixed English string if the
            // resource is missing. alt repeats the title only in Section 508 mode.
            if (ttip.Length > 0 || owner.Section508Compliant)
            {
                if (ttip.Length == 0)
                {
                    try {
                        ttip = SR.GetString("Section508Compliant_Text");
                    } catch (System.Resources.MissingManifestResourceException) {
                        ttip = "Text field";
                    }
                }
                ttip = WebTextEdit.ToElementValue(ttip);
                w(" title=\"");
                w(ttip);
                w("\"");
                if (owner.Section508Compliant)
                {
                    // VS.Net compiler considers &quot to be an error
                    w(" "+"alt=\"");
                    w(ttip);
                    w("\"");
                }
            }
            // id
            w(" id=\"");w(owner.htmlID);w(TextID);w("\"");
            // maxlength
            int max = owner.MaxLength;
            // maxlength is written only for positive values and tabindex only when nonzero;
            // readonly and disabled are written as bare attributes.
            if (max > 0)
            {
                w(" maxlength=\"");
                w(max.ToString());
                w("\"");
            }
            if (owner.ReadOnly)
                w(" readonly");
            if (!owner.Enabled)
                w(" disabled");
            if (owner.TabIndex != 0) 
            {
                w(" tabindex=\""); 
                w(owner.TabIndex.ToString());
                w("\"");
            }
            // access key
            temp = owner.AccessKey;
            // accesskey is written only when it is not empty.
            if (temp.Length > 0)
            {
                w(" accesskey=\"");
                w(temp);
                w("\"");
            }
            wl("");
        }

        /// <summary>
        /// Writes the custom button cell with its id, width attribute, tooltip and image content.
        /// </summary>
        private void DrawCustomButton()
        {
            // The user class follows the enabled state, taking the disabled style's class when the
            // owner is disabled.
            string temp = owner.Enabled ? owner.ButtonsAppearance.ButtonStyle.CssClass : owner.ButtonsAppearance.ButtonDisabledStyle.CssClass;
            iw("<td align=\"center\" valign=\"middle\"");
            // Without any state classes, or at design time when VisitObjects writes no class
            // block, the look is inlined: the disabled string when the owner is disabled and that
            // string is non-empty, otherwise the normal string.
            if (buttonStyles == 0 || owner.IsDesign)
            {
                w(" style=\"");
                w(owner.Enabled || buttonDisabledStyleString.Length == 0 ? buttonStyleString : buttonDisabledStyleString);
                w("\"");
                if (temp.Length > 0)
                {
                    w(" class=\"");
                    w(temp);
                    w("\"");
                }
            }
            else
            {
                // Otherwise the cell gets the generated class htmlID plus "0", or "3" when the
                // owner is disabled and bit 0x04 is set, followed by the user class; htmlID "ed1",
                // disabled, buttonStyles 5 and class "b" give class="ed13 b".
                w(" class=\"");
                w(owner.htmlID);
                w(owner.Enabled || (buttonStyles & 0x04) == 0 ? "0" : "3");
                if (temp.Length > 0)
                {
                    w(" ");
                    w(temp);
                }
                w("\"");
            }
            w(" id=\"");
            w(owner.htmlID);w(ButtonID);w("\"");
            w(buttonWidthString);
            // tooltip title
            string ttip = owner.ButtonsAppearance.CustomButtonTooltip;
            // Tooltip handling matches DrawInput, with its own resource key and fallback text.
            if (ttip.Length > 0 || owner.Section508Compliant)
            {
                if (ttip.Length == 0)
                {
                    try {
                        ttip = SR.GetString("Section508Compliant_CustomButton");
                    } catch (System.Resources.MissingManifestResourceException) {
                        ttip = "Action Button";
                    }
                }
                ttip = WebTextEdit.ToElementValue(ttip);
                w(" title=\"");
                w(ttip);
                w("\"");
                if (owner.Section508Compliant)
                {
                    // VS.Net compiler considers &quot to be an error
                    w(" "+"alt=\"");
                    w(ttip);
                    w("\"");
                }
            }
            w(">");
            DrawImage(Button);
            iwl("");
        }

        /// <summary>
        /// Writes the spin column: a cell holding a nested table with the upper button above the
        /// lower one. Its height is the input height left by InitStyles, or 100% when unset, and
        /// the spin width attribute goes on both the cell and the nested table.
        /// </summary>
        private void DrawSpinButtons()
        {
            string heigh = bufStyle.Height.IsEmpty ? "100%" : bufStyle.Height.ToString(CultureInfo.InvariantCulture);
            iw("<td height=\"");w(heigh);w("\"");
            w(spinButtonWidthString);
            w("><table height=\"");w(heigh);w("\"");
            w(" cellspacing=\"0\" cellpadding=\"0\" border=\"0\"");w(spinButtonWidthString);
            w("");
            indent();
            // DrawSpinButtons passes only SpinUp and SpinDown here.
            DrawSpinButton(SpinUp);
            outdent();
            iw("");
            indent();
            DrawSpinButton(SpinDown);
            outdent();
            iw("</tr></table></td>");
            wl();
        }

        /// <summary>
        /// Writes one spin cell. upDown picks the id suffix, the tooltip properties, the resource
        /// keys and the image. The choice of class or inline style follows the same rules as
        /// DrawCustomButton.
        /// </summary>
        private void DrawSpinButton(int upDown)
        {
            string temp = owner.Enabled ? owner.ButtonsAppearance.ButtonStyle.CssClass : owner.ButtonsAppearance.ButtonDisabledStyle.CssClass;
            wl();
            iw("<td align=\"center\" valign=\"middle\"");
            if (buttonStyles == 0 || owner.IsDesign)
            {
                w(" style=\"");
                w(owner.Enabled || buttonDisabledStyleString.Length == 0 ? buttonStyleString : buttonDisabledStyleString);
                w("\"");
                if (temp.Length > 0)
                {
                    w(" class=\"");
                    w(temp);
                    w("\"");
                }
            }
            else
            {
                w(" class=\"");
                w(owner.htmlID);
                w(owner.Enabled || (buttonStyles & 0x04) == 0 ? "0" : "3");
                if (temp.Length > 0)
                {
                    w(" ");
                    w(temp);
                }
                w("\"");
            }
            w(" id=\"");w(owner.htmlID);
            w(upDown == SpinUp ? SpinUpID : SpinDownID);
            w("\"");
            // tooltip title
            String ttip = upDown == SpinDown ? owner.SpinButtons.LowerButtonTooltip : owner.SpinButtons.UpperButtonTooltip;
            if (ttip.Length > 0 || owner.Section508Compliant)
            {
                if (ttip.Length == 0)
                {
                    try {
                        ttip = SR.GetString( upDown == SpinDown ? "Section508Compliant_SpinDown" : "Section508Compliant_SpinUp");
                    } catch (System.Resources.MissingManifestResourceException) {
                        ttip = upDown == SpinDown ? "Spin Down" : "Spin Up";
                    }
                }
                ttip = WebTextEdit.ToElementValue(ttip);
                w(" title=\"");
                w(ttip);
                w("\"");
                if (owner.Section508Compliant)
                {
                    // VS.Net compiler considers &quot to be an error
                    w(" "+"alt=\"");
                    w(ttip);
                    w("\"");
                }
            }
            w(">");
            DrawImage(upDown);
            iw("");
            wl();
        }

        /// <summary>
        /// Writes a button's content: an image when one applies, nothing when client.IsSafari is
        /// true, and otherwise an arrow drawn from table cells according to the
        /// DefaultTriangleImages setting.
        /// </summary>
        private void DrawImage(int but)
        {
            // Image urls
            string imgUrl = string.Empty;
            // A disabled owner prefers the disabled url and falls back to the normal url only if
            // the disabled url is empty; a disabled url of 1 to 3 characters is kept and so draws
            // no image.
            if (!owner.Enabled)
                switch (but)
                {
                    case Button  : imgUrl = owner.ButtonsAppearance.CustomButtonDisabledImageUrl; break;
                    case SpinUp  : imgUrl = owner.SpinButtons.UpperButtonDisabledImageUrl; break;
                    case SpinDown: imgUrl = owner.SpinButtons.LowerButtonDisabledImageUrl; break;
                }
            if (imgUrl.Length == 0)
                switch (but)
                {
                    case Button  : imgUrl = owner.ButtonsAppearance.CustomButtonImageUrl; break;
                    case SpinUp  : imgUrl = owner.SpinButtons.UpperButtonImageUrl; break;
                    case SpinDown: imgUrl = owner.SpinButtons.LowerButtonImageUrl; break;
                }
            // This is the same image test as in RenderScriptMain: a url longer than 3 characters,
            // or an empty url with default images. ImagePath receives Enabled as its last
            // argument.
            if (imgUrl.Length > 3 || (imgUrl.Length == 0 && defImages > 0))
            {
                w("<IMG src=\"");
                w(owner.ImagePath(imgUrl, defImages, but, owner.Enabled));
                w("\" border=\"0\" align=\"middle\"");
                if ( owner.ButtonsAppearance.StretchedImages)
                    w(" style=\"width:100%;height:100%;\"");
                if (owner.Section508Compliant)
                    w(" "+"alt=\"\"");
                wl(">");
                return;
            }
            // With no image, a client for which client.IsSafari is true gets an empty cell instead
            // of drawn arrows.
            if (owner.client.IsSafari)
                return;
            // no images, draw 'triangle' images
            int defValue = (int)(but == Button ? owner.ButtonsAppearance.CustomButtonDefaultTriangleImages : owner.SpinButtons.DefaultTriangleImages);
            // The enum value is used as a number: 0 means no arrow, 8 and above select fixed
            // shapes, and 1 through 7 a computed triangle of that many rows.
            if (defValue == 0) // no triangles
            {
                wl("");
                return;
            }
            // The arrow color is the current state's fore color. It falls back to gray when
            // disabled, and otherwise to black or SystemColors.ControlText as in
            // RenderTriangleColors.
            Color color = owner.Enabled ? owner.ButtonsAppearance.ButtonStyle.ForeColor : owner.ButtonsAppearance.ButtonDisabledStyle.ForeColor;
            if (color.IsEmpty)
            {
                if (!owner.Enabled)
                    color = Color.Gray;
                else
                    color = owner.client.IsNetscape ? Color.Black : SystemColors.ControlText;
            }
            imgUrl = ColorTranslator.ToHtml(color);
            wl();
            indent();
            // The arrow table sets a 1 pixel font and zero line height for its cells. The cursor
            // falls back to default_, and hand is written as pointer when client.IsIE is false.
            iw("<table cellSpacing=\"0\" cellPadding=\"0\" style=\"font-family:arial;font-size:1px;line-height:0;cursor:");
            Infragistics.WebUI.Shared.Cursors cur = owner.ButtonsAppearance.ButtonStyle.Cursor;
            if (cur == Infragistics.WebUI.Shared.Cursors.NotSet)
                cur = Infragistics.WebUI.Shared.Cursors.default_;
            w(!owner.client.IsIE && cur == Infragistics.WebUI.Shared.Cursors.hand ? "pointer" : cur.ToString());
            w(";");
            // When owner.isBad is true, the table's text and background use buttonColorString.
            // Each filled cell also sets its text color equal to its background and writes "A"
            // instead of a non-breaking space.
            if (owner.isBad)
            {
                w("color:"); w(buttonColorString); w(";");
            }
            w("\"");
            if (owner.isBad)
            {
                w(" bgcolor=\"");w(buttonColorString);w("\"");
            }
            wl(">");

            StringBuilder tdImage = new StringBuilder("<td bgcolor=\""); 
            tdImage.Append(imgUrl).Append("\"");
            if (owner.isBad)
                tdImage.Append(" style=\"color:").Append(imgUrl).Append("\"");
            // 8 draws DrawArrow, 9 DrawArrowSmall, and any larger value DrawArrowSmallest. Each
            // receives the filled-cell tag still open, without its closing ">", so it can add
            // colspan first.
            if (defValue > 7)
            {
                // big triangle
                if (defValue == 8)
                    DrawArrow(tdImage.ToString(), but == SpinUp, owner.isBad);
                else
                    if (defValue == 9)
                    DrawArrowSmall(tdImage.ToString(), but == SpinUp, owner.isBad);
                else
                    DrawArrowSmallest(tdImage.ToString(), but == SpinUp, owner.isBad);
                    
            }
            else 
            {
                // For computed triangles the filled cell and the empty cell are completed here,
                // then written repeatedly by the loop below.
                tdImage.Append(">").Append(owner.isBad ? "A" : "&nbsp;").Append("</td>");
                imgUrl = tdImage.ToString();
                string temp = owner.isBad ? "<td>A</td>" : "<td>&nbsp;</td>";

                // With n = defValue - 1 the grid has n + 1 rows and 2n + 1 columns. SpinUp fills a
                // cell when x + y >= n on the left half and x <= y + n on the right, giving a
                // point at the top; the other buttons get the vertical mirror. For defValue 3, up
                // rows read ..#.., .###., ##### and down rows read #####, .###., ..#..
                defValue--;
                for (int y = 0; y <= defValue; y++)
                {
                    iw("<tr>");
                    for (int x = 0; x <= defValue * 2; x++)
                        if (x <= defValue)
                            if (but == SpinUp)
                                w(x + y < defValue ? temp : imgUrl);
                            else
                                w(x < y ? temp : imgUrl);
                        else
                            if (but == SpinUp)
                            w(x > y + defValue ? temp : imgUrl);
                        else
                            w(x + y > defValue + defValue ? temp : imgUrl);
                    wl();
                }
            }
            iwl("</table>");
            outdent();
        }

        /// <summary>
        /// Draws the largest fixed arrow in six rows, where img is the open filled-cell tag. The
        /// patterns are listed top-down for a downward arrow, so up reads them in reverse order to
        /// flip the shape.
        /// </summary>
        private void DrawArrow(string img, bool up, bool bad)
        {
            for (int y = 0; y < 6; y++)
            {
                switch (up ? 5 - y : y)
                {
                    case 0:
                        iw      (bad ? "<tr><td>A</td>" : "<tr><td>&nbsp;</td>");
                        w       (img);
                        w       (bad ? ">A</td><td>A</td><td>A</td><td>A</td><td>A</td><td>A</td>" : 
                                                 ">&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td>");
                        w       (img);
                        wl      (bad ? ">A</td><td>A</td></tr>" : ">&nbsp;</td><td>&nbsp;</td></tr>");
                        break;

                    case 1:
                        iw      ("<tr>");
                        w       (img);
                        w       (bad ? " colspan=\"3\">Aaa</td><td colspan=\"3\">A</td>" : 
                                                 " colspan=\"3\">&nbsp;</td><td colspan=\"3\">&nbsp;</td>");
                        w       (img);
                        wl      (bad ? " colspan=\"3\">Aaa</td></tr>" : " colspan=\"3\">&nbsp;</td></tr>");
                        break;

                    case 2:
                        iw      (bad ? "<tr><td>A</td>" : "<tr><td>&nbsp;</td>");
                        w       (img);
                        w       (bad ? " colspan=\"3\">Aaa</td><td>A</td>" : 
                                                 " colspan=\"3\">&nbsp;</td><td>&nbsp;</td>");
                        w       (img);
                        wl      (bad ? " colspan=\"3\">Aaa</td><td>A</td></tr>" : " colspan=\"3\">&nbsp;</td><td>&nbsp;</td></tr>");
                        break;

                    case 3:
                        iw      (bad ? "<tr><td colspan=\"2\">Aa</td>": "<tr><td colspan=\"2\">&nbsp;</td>");
                        w       (img);
                        wl      (bad ? " colspan=\"5\">Aaaaa</td><td colspan=\"2\">Aa</td></tr>" : 
                                                 " colspan=\"5\">&nbsp;</td><td colspan=\"2\">&nbsp;</td></tr>");
                        break;

                    case 4:
                        iw      (bad ? "<tr><td colspan=\"3\">Aaa</td>" : "<tr><td colspan=\"3\">&nbsp;</td>");
                        w       (img);
                        wl      (bad ? " colspan=\"3\">Aaa</td><td colspan=\"3\">Aaa</td></tr>" : 
                                                 " colspan=\"3\">&nbsp;</td><td colspan=\"3\">&nbsp;</td></tr>");
                        break;

                    case 5:
                        iw      (bad ? "<tr><td>A</td><td>A</td><td>A</td><td>A</td>" : 
                                                 "<tr><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td>");
                        w       (img);
                        wl      (bad ? ">A</td><td>A</td><td>A</td><td>A</td><td>A</td></tr>" : ">&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td></tr>");
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Draws a four-row fixed arrow with the same conventions as DrawArrow.
        /// </summary>
        private void DrawArrowSmall(string img, bool up, bool bad)
        {
            for (int y = 0; y < 4; y++)
            {
                switch (up ? 3 - y : y)
                {
                    case 0:
                        iw      ("<tr>");
                        w       (img);
                        w       (bad ? ">A</td>" : ">&nbsp;</td>");
                        w       (img);
                        w       (bad ? ">A</td>" : ">&nbsp;</td>");
                        w       (img);
                        w       (bad ? ">A</td>" : ">&nbsp;</td>");
                        w       (bad ? "<td>A</td>" : "<td>&nbsp;</td>");
                        iw      (img);
                        w       (bad ? ">A</td>" : ">&nbsp;</td>");
                        w       (img);
                        w       (bad ? ">A</td>" : ">&nbsp;</td>");
                        w       (img);
                        wl      (bad ? ">A</td>" : ">&nbsp;</td></tr>");
                        break;

                    case 1:
                        iw      ("<tr>");
                        w       (bad ? "<td>A</td>" : "<td>&nbsp;</td>");
                        w       (img);
                        w       (bad ? " colspan=\"5\">Aaaaa</td>" : " colspan=\"5\">&nbsp;</td>");
                        wl      (bad ? "<td>A</td></tr>" : "<td>&nbsp;</td></tr>");
                        break;

                    case 2:
                        iw      (bad ? "<tr><td colspan=\"2\">Aa</td>" : "<tr><td colspan=\"2\">&nbsp;</td>");
                        w       (img);
                        w       (bad ? " colspan=\"3\">Aaa</td>" : " colspan=\"3\">&nbsp;</td>");
                        wl      (bad ? "<td colspan=\"2\">Aa</td></tr>" : "<td colspan=\"2\">&nbsp;</td></tr>");
                        break;

                    case 3:
                        iw      (bad ? "<tr><td>A</td><td>A</td><td>A</td>" : "<tr><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td>");
                        w       (img);
                        wl      (bad ? ">A</td><td>A</td><td>A</td><td>A</td></tr>" : ">&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td></tr>");
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Draws a three-row fixed arrow with the same conventions as DrawArrow.
        /// </summary>
        private void DrawArrowSmallest(string img, bool up, bool bad)
        {
            for (int y = 0; y < 3; y++)
            {
                switch (up ? 2 - y : y)
                {
                    case 0:
                        iw      ("<tr>");
                        w       (img);
                        w       (bad ? ">A</td>" : ">&nbsp;</td>");
                        w       (img);
                        w       (bad ? ">A</td>" : ">&nbsp;</td>");
                        w       (bad ? "<td>A</td>" : "<td>&nbsp;</td>");
                        w       (img);
                        w       (bad ? ">A</td>" : ">&nbsp;</td>");
                        w       (img);
                        wl      (bad ? ">A</td>" : ">&nbsp;</td></tr>");
                        break;

                    case 1:
                        iw      ("<tr>");
                        w       (bad ? "<td>A</td>" : "<td>&nbsp;</td>");
                        w       (img);
                        w       (bad ? " colspan=\"3\">Aaa</td>" : " colspan=\"3\">&nbsp;</td>");
                        wl      (bad ? "<td>A</td></tr>" : "<td>&nbsp;</td></tr>");
                        break;

                    case 2:
                        iw      (bad ? "<tr><td>A</td><td>A</td>" : "<tr><td>&nbsp;</td><td>&nbsp;</td>");
                        w       (img);
                        wl      (bad ? ">A</td><td>A</td><td>A</td></tr>" : ">&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td></tr>");
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Cells go left to right: the custom button if on the left, the spin column if on the
        /// left, the input, the spin column if on the right, then the custom button if on the
        /// right. Any other display value adds no cell.
        /// </summary>
        private void DrawCells()
        {
            ButtonDisplay pos = owner.SpinButtons.Display;
            if (owner.ButtonsAppearance.CustomButtonDisplay == ButtonDisplay.OnLeft)
                DrawCustomButton();
            if (pos == ButtonDisplay.OnLeft)
                DrawSpinButtons();
            DrawInput();
            if (pos == ButtonDisplay.OnRight)
                DrawSpinButtons();
            if (owner.ButtonsAppearance.CustomButtonDisplay == ButtonDisplay.OnRight)
                DrawCustomButton();
        }

        // Writes style attributes: 0 - editor; 1 - <input>; 2 - <button>
        private string WriteStyle(Infragistics.WebUI.Shared.Style style, int flag)
        {
            // Returns CSS declarations for one part of the control, and an empty string for a null
            // style. The flag values match the constants: 0 is the outer table, 1 the input and 2
            // a button.
            if (style == null) return string.Empty;
            StringBuilder str = new StringBuilder();
            // background color
            Color backColor = style.BackColor;
            // Transparent is treated as no color. When spacing is above 0 and no color is set, the
            // table gets white and buttons get light gray, while the input gets none.
            if (backColor.Equals(Color.Transparent))
                backColor = Color.Empty;
            if (spacing > 0 && backColor.IsEmpty)
            { 
                if (flag == 0)
                    backColor = Color.White;
                if (flag == 2 || flag == 3 || flag == 4)
                    backColor = Color.LightGray;
            }
            if (!backColor.IsEmpty)
                str.Append("background-color:").Append(ColorTranslator.ToHtml(backColor)).Append(';');

            if (flag == 0)
            {
                // Only the table carries the owner's inline CSS attributes, through
                // RenderAttributes.
                RenderAttributes(str, this.owner);
            }
            string temp;
            Unit unit;
            // Width and height are written only for the table and the input. The table takes width
            // only as a percentage, and whenever the style has a height it writes the owner's
            // Height instead. The input turns percentages into 100% and keeps other units.
            if (flag == 1 || flag == 0)
            {
                unit = style.Width;
                // scrollbar fix
                if (!unit.IsEmpty)
                {
                    if (flag == 0)
                        temp = unit.Type == UnitType.Percentage ? unit.ToString(CultureInfo.InvariantCulture) : null;
                    else
                        temp = unit.Type == UnitType.Percentage ? "100%" : unit.ToString(CultureInfo.InvariantCulture);
                    if (temp != null)
                        str.Append("width:").Append(temp).Append(';');
                }
                // scrollbar fix
                unit = style.Height;
                if (!unit.IsEmpty)
                {  
                    if (flag == 0)
                        temp = owner.Height.ToString(CultureInfo.InvariantCulture);
                    else
                        temp = unit.Type == UnitType.Percentage ? "100%" : unit.ToString(CultureInfo.InvariantCulture);
                    if (temp != null)
                        str.Append("height:").Append(temp).Append(';');
                }
            }
            Color c;
            // The input gets border-width:0px, while the table and the buttons get their borders
            // through WriteBorder.
            if (flag == 1)
            {
                // align
                if (owner.HorizontalAlign != HorizontalAlign.NotSet)
                    str.Append("text-align:").Append(owner.HorizontalAlign.ToString()).Append(';');
                str.Append("border-width:0px;");
                // float:left is added only when client.IsIE is true and its major version is 6 or
                // more.
                if (owner.client.IsIE && owner.client.major >= 6)
                    str.Append("float:left;");
                c = style.ForeColor;
                // For a numeric editor holding a negative value, a non-empty, non-transparent
                // NegativeForeColor replaces the fore color; NaN counts as not negative.
                if (owner is WebNumericEdit)
                {
                    double d = ((WebNumericEdit)owner).ValueDouble;
                    if (!Double.IsNaN(d) && d < 0)
                    {
                        Color neg = ((WebNumericEdit)owner).NegativeForeColor;
                        if (!neg.IsEmpty && !neg.Equals(Color.Transparent))
                            c = neg;
                    }
                }
                if (!c.IsEmpty && !c.Equals(Color.Transparent))
                    str.Append("color:").Append(ColorTranslator.ToHtml(c)).Append(';');
            }
            else
                WriteBorder(str, style, (Infragistics.WebUI.Shared.BorderDetails)null, false);

            WriteFont(str, style.Font);

            // The table stops after the font, so padding, margin, cursor, background image and
            // custom rules apply only to the input and the buttons.
            if (flag == 0)
                return str.ToString();

            // writes Rectangles
            WriteRect0(str, style.Padding, "padding:");
            // Padding and margin are written as four-side shorthand through WriteRect0.
            WriteRect0(str, style.Margin, "margin:");
            // writes Cursor
            Infragistics.WebUI.Shared.Cursors curs = style.Cursor;
            // hand is written as pointer when client.IsIE is false; other cursor values use their
            // enum names.
            if (curs != Infragistics.WebUI.Shared.Cursors.NotSet)
            {
                temp = !this.owner.client.IsIE && curs == Infragistics.WebUI.Shared.Cursors.hand ? "pointer" : curs.ToString();
                str.Append("cursor:").Append(temp).Append(';');
            }
            // writes Background Image
            temp = style.BackgroundImage;
            // A background image url must be longer than 3 characters and is resolved through
            // ImagePath.
            if (temp.Length > 3)
            {
                str.Append("background-image:url(").Append(owner.ImagePath(temp)).Append(");");
            }
            // writes Custom Rules
            temp = style.CustomRules;
            if (temp != null && temp.Length > 0)
            {
                // CustomRules is lowercased as a whole, values included, then split on ';', and
                // pieces of 2 characters or fewer are dropped; "Color:Red;;x" gives "color:red;".
                string[] rules = temp.ToLower(CultureInfo.InvariantCulture).Split(';');
                foreach (string s in rules)
                {
                    temp = s;
                    if (temp.Length > 2)
                        str.Append(temp).Append(';');
                }
            }
            return str.ToString();       	
        }

        /// <summary>
        /// Writes the name, then the top, right, bottom and left values with "0" for unset sides,
        /// and nothing at all for an empty rectangle; a Top of 2px alone gives "padding:2px 0 0
        /// 0;".
        /// </summary>
        private void WriteRect0(StringBuilder str, Infragistics.WebUI.Shared.Rectangle r, string name)
        {
            if (r.IsEmpty())    return;
            str.Append(name);
            Unit un = r.Top;
            str.Append(un.IsEmpty ? "0" : un.ToString(CultureInfo.InvariantCulture)).Append(" ");
            un = r.Right;
            str.Append(un.IsEmpty ? "0" : un.ToString(CultureInfo.InvariantCulture)).Append(" ");
            un = r.Bottom;
            str.Append(un.IsEmpty ? "0" : un.ToString(CultureInfo.InvariantCulture)).Append(" ");
            un = r.Left;
            str.Append(un.IsEmpty ? "0" : un.ToString(CultureInfo.InvariantCulture)).Append(";");
        }

        /// <summary>
        /// Copies every key and value of the control's inline CSS collection. The parameter owner
        /// shadows the field, which is still used to read the browser flags.
        /// </summary>
        protected override void RenderAttributes(StringBuilder str, System.Web.UI.WebControls.WebControl owner)
        {
            // flag starts true when client.IsIE is false, so display:inline is appended only when
            // client.IsIE is true and no display key, in any letter case, is present.
            bool flag = !this.owner.client.IsIE;
            if (owner != null && owner.Attributes != null)
            {
                CssStyleCollection cssCollection = owner.Attributes.CssStyle;
                if (cssCollection != null && cssCollection.Count > 0)
                {
                    foreach (string key in cssCollection.Keys)
                    {
                        if (!flag && "DISPLAY".Equals(key.ToUpper(CultureInfo.InvariantCulture))) 
                            { flag = true; }
                        str.Append(key).Append(':').Append(cssCollection[key]).Append(';');
                    }
                }
            }
            if (!flag)
                str.Append("display:inline;");
        }

    }
}
