using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Drawing.Design;
using System.ComponentModel;
using System.Web.UI;
using System.Web.SessionState;
using System.Runtime.CompilerServices;
using Infragistics.WebUI.Shared;
using System.Security.Permissions;
using Infragistics.WebUI.Util.Design;
using Infragistics.WebUI.Util.Collections;
using Infragistics.WebUI.Util.Serialization;

namespace Infragistics.WebUI.WebDataInput
{
	/// <summary>
	/// Masked text entry web control with drop-down list.
	/// </summary>
	[DefaultProperty("InputMask"),
	ToolboxData("<{0}:WebMaskEdit runat=server></{0}:WebMaskEdit>"), 
	UltraLicense("WebDataInput.WebMaskEdit"), LicenseProvider(typeof(UltraLicenseProvider))]
	public class WebMaskEdit : WebTextEdit, ISupportPresetSerialization
	{
		/// <summary>
		/// Raised by OnInvalidValue only when a postback has also set invalidValue.
		/// </summary>
		private InvalidValueHandler invalidValueHandler;
		/// <summary>
		/// Per-position flag codes from Flag for mask elements (all below 21), or the literal
		/// character itself; same length as txt once DoMask has built it.
		/// </summary>
		private StringBuilder mask;
		/// <summary>
		/// Working text aligned with mask: a code below 21 means the position is still empty, any
		/// other char is the entered or literal character.
		/// </summary>
		private StringBuilder txt;
		/// <summary>
		/// True once txt was rebuilt from a non-empty RealText; DoMask(null) returns early only
		/// while this is set and txt and mask lengths match.
		/// </summary>
		private bool realText = false;

		#region "ISupportPresetSerialization Implementation"
		#region Properties




		private XmlDocument filterDoc = null;
		/// <summary>
		/// Loads the preset-mask resource once per instance and caches it; returns null when the
		/// resource is missing, and the empty catch leaves a failed load as null.
		/// </summary>
		XmlDocument ISupportPresetSerialization.FilterDocument
		{
			get
			{				
				
				if(this.filterDoc != null)
				{
					return this.filterDoc;
				}
				else
				{
					XmlDocument fDoc = null;
					Stream fStream = null;
					XmlTextReader reader = null;
					try
					{
						fStream = typeof(WebMaskEdit).Assembly.GetManifestResourceStream("Infragistics.WebUI.WebDataInput.WebMaskEditPresetMask.xml");
						
						if(fStream == null)
						{
							return null;

						}
						
						reader = new XmlTextReader(fStream);					
					
						if(reader != null)
						{					
							fDoc = new XmlDocument();
							fDoc.Load(reader);					
						}

						this.filterDoc = fDoc;
					}
					catch
					{}
					finally
					{
						if(reader != null)
						{
							reader.Close();
						}

						reader = null;

						if(fStream != null)
						{
							fStream.Close();
						}

						fStream = null;
						
					}

					// Still null here if Load threw, so the next call tries again.
					return this.filterDoc;
				}
			}
		}

		#endregion Properties


		#endregion "ISupportPresetSerialization Implementation"

		/// <summary>
		/// Initializes a new instance of the <see cref="WebMaskEdit"/> class.
		/// </summary>
		public WebMaskEdit()
		{
			editType = EditType.Mask;
		}

		// WebMaskEdit
		/// <summary>
		/// Gets or sets the input mask.
		/// </summary>
		/// <remarks>The <see cref="InputMask"/> property defines a collection of mask elements that control or restricts the entry of acceptable character data.  For more information, refer to <b>Help | Control User Guide | UltraWebGrid/UltraWebTree | Technical Articles | Input Masks: A Quick Start.</b></remarks>
		[	
		LocalizedCategory("LC_Behavior"),
		LocalizedDescription("LD_MaskEdit_InputMask"),
		DefaultValue(DefInputMask),
		Editor(typeof(MaskUITypeEditor), typeof(UITypeEditor))
		]
		public string InputMask
		{
			get
			{
				object m = ViewState["P"];
				return m is string ? (string) m : DefInputMask;
			}
			set
			{
				// Rebuilds mask and txt at once, carrying already entered raw characters into the
				// new mask positions.
				ViewState["P"] = value;
				DoMask(value);
			}
		}
		private const string DefInputMask = "CCCCCCCCCCCC";

		// WebMaskEdit
		/// <summary>
		/// Gets or sets the character used to fill in spaces.
		/// </summary>
		[
		LocalizedCategory("LC_Behavior"),
		LocalizedDescription("LD_MaskEdit_PadChar"),
		DefaultValue(' '),
		]
		public char PadChar
		{
			get
			{
				object padChar = ViewState["L"];
				return padChar is char ? ((char) padChar) : ' ';
			}

			set
			{
				// Control characters below space are stored as a space; PromptChar and
				// EmptyPositionChar below apply the same rule.
				ViewState["L"] = (value >= ' ') ? value : (char) ' ';
			}
		}

		// WebMaskEdit
		/// <summary>
		/// Gets or sets the character used for required text entry.
		/// </summary>
		[
		LocalizedCategory("LC_Behavior"),
		LocalizedDescription("LD_MaskEdit_PromptChar"),
		DefaultValue('_'),
		]
		public char PromptChar
		{
			get
			{
				object promptChar = ViewState["M"];
				return promptChar is char ? ((char) promptChar) : '_';
			}

			set
			{
				ViewState["M"] = (value >= ' ') ? value : (char) ' ';
			}
		}

		// WebMaskEdit
		/// <summary>
		/// Gets or sets the character used where no raw text has been entered.
		/// </summary>
		/// <remarks>The <see cref="EmptyPositionChar"/> specifies the character to use for empty mask positions that haven't been filled in with user input.</remarks>
		[
		LocalizedCategory("LC_Data"),
		LocalizedDescription("LD_MaskEdit_EmptyPositionChar"),
		DefaultValue(' '),
		]
		public char EmptyPositionChar
		{
			get
			{
				object emptyPositionChar = ViewState["O"];
				return emptyPositionChar is char ? ((char) emptyPositionChar) : ' ';
			}

			set
			{
				ViewState["O"] = (value >= ' ') ? value : (char) ' ';
			}
		}

		// WebMaskEdit
		/// <summary>
		/// Gets or sets how text is returned by the Value property.
		/// </summary>
		/// <remarks>The <see cref="DataMode"/> property specifies the control's data format such as: Raw text, which only contains only the characters the user entered and any literal characters included in the mask, formatted text which also contains optional mask elements and data binding information.  Also refer to the <B>Using the UltraWebGrid Control</B> users guide for more information about data binding the mask control.  These options are explained further below.<BR/>
		///<ul>
		///<li><B>RawText</B> - The property returns only the characters that the user has typed into the control. Literal characters, such as parenthesis in a telephone number entry, are not returned.</li>
		///<li><B>RawTextWithRequiredPrompts</B> - The property returns all of the characters that the user has typed into the control.  It also returns the prompt characters (the default is an underscore) for any required mask elements (as defined with <CODE>A</CODE>, <CODE>C</CODE>, and <CODE>L</CODE> mask characters) that the user has not yet entered. However, the property excludes empty optional mask elements and literal characters not typed by the user.</li>
		///<li><B>RawTextWithAllPrompts</B> - The property returns all of the characters that the user has typed into the control.  It also adds prompt characters (the default is an underscore) for all mask elements and literals that the user has not yet entered value for.  However, the property excludes optional empty mask elements and literal characters not typed by the user.</li>
		///<li><B>RawTextWithLiterals</B> - The property returns all of the characters that the user has typed into the control as well as entered literals characters. However, the property excludes mask elements that the user hasn't entered data for.</li>
		///<li><B>RawTextWithRequiredPromptsAndLiterals</B> - This is similar to <CODE>RawTextWithRequiredPrompts</CODE>, except that it includes literals characters.  The property returns all of the characters that the user has typed into the control. It also returns the prompt characters (the default is an underscore) for any required mask elements that the user has not yet entered. The only items excluded from the value are the empty optional mask elements.</li>
		///<li><B>AllText</B> - The property returns all of the characters that the user has typed into the control and all of the literal characters included in the mask.  For any optional mask characters not entered by the user, the property returns the emptyPositionChar (which by default is a space). For any required mask characters not entered by the user and that don't have default values specified in the mask, the property returns the promptChar (the default is an underscore).
		///</ul>
		///</remarks>
		[
		LocalizedCategory("LC_Data"),
		LocalizedDescription("LD_MaskEdit_DataMode"),
		DefaultValue(MaskDataMode.RawTextWithRequiredPrompts),
		]
		public MaskDataMode DataMode
		{
			get
			{
				object m = ViewState["F"];
				return m is MaskDataMode ? (MaskDataMode) m : MaskDataMode.RawTextWithRequiredPrompts;
			}

			set
			{
				ViewState["F"] = value;
			}
		}

		// WebMaskEdit
		/// <summary>
		/// Specify how text is rendered for display.
		/// </summary>
		[
		LocalizedCategory("LC_Data"),
		LocalizedDescription("LD_MaskEdit_DisplayMode"),
		DefaultValue(MaskDisplayMode.BlankWhenEmpty),
		]
		public MaskDisplayMode DisplayMode
		{
			get
			{
				object m = ViewState[DisplayModeID];
				return m is MaskDisplayMode ? (MaskDisplayMode) m : MaskDisplayMode.BlankWhenEmpty;
			}

			set
			{
				ViewState[DisplayModeID] = value;
			}
		}
		private const string DisplayModeID = "A1";

		// WebMaskEdit
		/// <summary>
		/// Gets or sets the maximum number of characters that can be entered.
		/// </summary>
		[ 
		Browsable(false), 
		EditorBrowsable(EditorBrowsableState.Never),
		]
		public override int MaxLength
		{
			get
			{
				// Always 0 and the setter ignores values, because the mask fixes the length.
				return 0;
			}

			set
			{}
		}

		/// <summary>
		/// Gets or sets the method used to specify text to be selected when the <see cref="WebTextEdit"/> gets focus.
		/// </summary>
		[
		 DefaultValue(SelectionOnFocus.SelectAll),
		]
		public override SelectionOnFocus SelectionOnFocus
		{
			get
			{
				object selOnFocusObject = ViewState["Z"];
						
				return (selOnFocusObject is SelectionOnFocus ) ? ( SelectionOnFocus) selOnFocusObject : SelectionOnFocus.SelectAll;
			}
			set
			{
				ViewState["Z"] = value;
			}
		}


		// WebMaskEdit
		/// <summary>
		/// Gets or sets the raw text entered by the user.
		/// </summary>
		[
		LocalizedCategory("LC_Data"),
		LocalizedDescription("LD_MaskEdit_RawText"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public string RawText
		{
			get
			{
				return GetRawTxt(MaskDataMode.RawText, false);
			}

			set
			{
				SetRawTxt(value);
			}
		}

		// WebMaskEdit
		/// <summary>
		/// Gets or sets the control's value.
		/// </summary>
		/// <remarks>The value that is returned from the <see cref="Value"/> property will vary based on the value of the <see cref="DataMode"/> property.  When setting the Value, the string that is passed in is parsed against the editor's mask to determine which mask characters should receive the raw text and what the rest of the Text string should contain as defined by the <see cref="DataMode"/> property.</remarks>
		public override object Value
		{
			get
			{
				// Modes from RawTextWithLiterals on keep literals, so they go through the
				// positional GetTxt; earlier modes drop literals and use GetRawTxt.
				return (DataMode >= MaskDataMode.RawTextWithLiterals) ? GetTxt(DataMode, EmptyPositionChar) : GetRawTxt(DataMode, false);
			}

			set
			{
				if(value == null)
					value = "";

				// Literal-bearing modes match input position by position against the mask; the
				// others fill only element positions in order.
				if(DataMode >= MaskDataMode.RawTextWithLiterals)
					Text = value.ToString();
				else
					SetRawTxt(value.ToString());
			}
		}

		// WebMaskEdit
		/// <summary>
		/// Gets or sets the formatted text.
		/// </summary>
		/// <remarks>
		///<para>The <see cref="Text"/> property is a string containing the text value of the mask output.  This includes all mask character defaults (such as "(999) 999-9999").  When setting the <see cref="Text"/> property, the RealText property can also be set if required between server round trips.</para>
		///</remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text
		{
			get
			{
				// Unfilled positions show PadChar, literals included.
				return GetTxt(MaskDataMode.AllText, PadChar);
			}

			set
			{
				SetTxt(value);
			}
		}

		protected override bool ShouldSerializeText()
		{
			// Text derives from RealText, so only user-entered content decides serialization.
			return ShouldSerializeRealText();
		}

		public override void ResetText()
		{
			ResetRealText();
		}


		// WebMaskEdit
		/// <summary>
		/// Gets or sets the control's text value.
		/// </summary>
		/// <remarks>
		///<para>This <see cref="RealText"/> property is a string containing the literal text value of the mask editor. This excludes all mask character defaults (such as "(999) 999-9999").  When setting the <see cref="RealText"/> property, the Text property can also be set if required to perform an immediate client side update of the rendered portion of the control without requiring a round trip.</para>
		///</remarks>
		/// <returns>The literal text value of the mask editor</returns>
		[ 
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		]
		public string RealText
		{
			get
			{
				return PersistantText;
			}

			set
			{
				PersistantText = value;
			}
		}



		// WebMaskEdit
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeRealText()
		{
			DoMask(null);
			// Scans mask element positions (codes below 21) for any real character in txt; literal
			// positions are skipped.
			for(int n = mask.Length; n-- > 0; )
			{
				int f = mask[n];
				if((f < 21) && (n < txt.Length))
				{
					int c = txt[n];
					if(c >= 21)
					return true;
				}
			}
			return false;
		}


		// WebMaskEdit
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetRealText()
		{
			if(txt == null)
				return;

			DoMask(null);
			for(int n = txt.Length; n-- > 0; )
			{
				// Putting the flag code back marks the position empty; literals stay as they are.
				if(mask[n] < 21)
					txt[n] = (char) mask[n];
			}
			UpdateDesigner0();
		}


		public override string GetClientText()
		{
			DoMask(null);
			// Client text keeps literals and prompts only for required empty positions, filled
			// with PadChar.
			return GetTxt(
					MaskDataMode.RawTextWithRequiredPromptsAndLiterals,
					PadChar,
					txt);
		}

		protected override void LoadViewState(Object savedState)
		{
			// Captured before loading because LoadViewState may bring a different InputMask, which
			// then needs txt refilled from RealText.
			string m0 = InputMask;
			base.LoadViewState(savedState);

			if(!m0.Equals(InputMask))
				UpdateFromRealText();

		}


		/*
		* Fills in the portions of the real 'mask' (all text) that
		* come from the persistent 'realText' and are not literals.
		*/
		private void UpdateFromRealText()
		{
			DoMask(null);

			string s = RealText;
			for(int i = 0; i < mask.Length; ++i)
			{
				int f = mask[i];
				if(f < 21)
					txt[i] = (i < s.Length && s[i] >= ' ') ? s[i] : ((char) f);
			}
		}

		// WebMaskEdit
		public override string GetValidatorValue()
		{
			// An emptyChar of 0 drops unfilled positions, so the validator sees only entered text
			// (plus literals in the later modes).
			return (DataMode >= MaskDataMode.RawTextWithLiterals) ?
				GetTxt(DataMode, 0, null) :
				GetRawTxt(DataMode, 0, null);
		}

		public override void RenderProps(StringBuilder str)
		{
			// Passing true makes empty positions the char 3, so the client can tell them from real
			// input.
			str.Append('"').Append(ToClientString(GetRawTxt(MaskDataMode.RawTextWithAllPrompts, true))).Append("\",\"");
			str.Append(ToClientString(InputMask)).Append("\",\"");
			str.Append(ToClientString(PromptChar)).Append(ToClientString(PadChar));
			str.Append(ToClientString(EmptyPositionChar)).Append((int) DataMode).Append((int) DisplayMode).Append('"');
        }


		// WebMaskEdit
		public bool IsRequiredMaskFilled()
		{
			DoMask(null);
			for(int i = 0; i < txt.Length; ++i)
			{
				int f = txt[i];
				// Odd flag codes are required elements ('&', 'A', 'L', '0'/'#' with no case shift
				// and their shifted forms), so one unfilled odd code means the mask is incomplete.
				if(f < 21 && (f & 1) == 1)
					return false;
			}
			return true;
		}


		// WebMaskEdit
		protected override void UpdateDesigner0()
		{
			base.UpdateDesigner0();
			UpdateDesigner("RealText");
			UpdateDesigner("RawText");
			UpdateDesigner("RawTextWithPrompts");
		}

		private string GetTxt(
				MaskDataMode prompts,
				char emptyChar)
		{
			return GetTxt(prompts, (int) emptyChar, null);
		}

		/// <summary>
		/// With text null the stored txt is rendered and never blanked; with a supplied buffer,
		/// BlankWhenEmpty yields "" when no element position holds user input.
		/// </summary>
		private string GetTxt(
				MaskDataMode prompts,
				int emptyChar,
				StringBuilder text)
		{
			DoMask(null);

			bool blankWhenEmpty;
			if(text == null)
			{
				text = txt;
				blankWhenEmpty = false;
			}
			else
				blankWhenEmpty = DisplayMode == MaskDisplayMode.BlankWhenEmpty;

			StringBuilder sb = new StringBuilder(text.Length);
			for(int i = 0; i < text.Length; ++i)
			{
				int c = text[i];
				if(c < 21)
				{
	                // These modes skip empty positions: RawTextWithLiterals all of them,
	                // RawTextWithRequiredPromptsAndLiterals only the optional (even) ones.
	                if( prompts == MaskDataMode.RawTextWithLiterals ||
					    prompts == MaskDataMode.RawTextWithRequiredPromptsAndLiterals && (c & 1) == 0 ) continue;
					// An emptyChar below 1 drops the position instead of printing it.
					if(emptyChar < 1)
						continue;
					c = emptyChar;
				}
				else
				{
					if(blankWhenEmpty && mask[i] < 21)
						blankWhenEmpty = false;
				}
				sb.Append((char) c);
			}
			return blankWhenEmpty ? "" : sb.ToString();
		}


		private StringBuilder SetTxt(string v)
		{
			return SetTxt(v, false);
		}


		private StringBuilder SetTxt(string v, bool renderValue)
		{
			DoMask(null);
			int n = mask.Length;
			// renderValue works on a fresh buffer so rendering a value never changes the control's
			// own state.
			StringBuilder str = renderValue ? new StringBuilder(n) : txt;
			str.Length = 0;
			str.Append(mask.ToString());
			if(v == null) v = "";
			for(int i = 0; i < n; ++i)
			{
				// Input is matched by position: v[i] lands on mask position i, and literal
				// positions in v are ignored.
				if((mask[i] < 21) && (i < v.Length))
					str[i] = (char) FilterChar(mask[i], v, i);
			}
			if(!renderValue)
			{
				txt = str;
				RealText = str.ToString();
				UpdateDesigner0();
			}
			return str;
		}

		/// <summary>
		/// script=true uses 3 as the empty marker; otherwise EmptyPositionChar is used.
		/// </summary>
		private string GetRawTxt(
					MaskDataMode prompts,
					bool script)
		{
			return GetRawTxt(prompts, script ? 3 : EmptyPositionChar, null);
		}


		private string GetRawTxt(
					MaskDataMode prompts,
					int emptyChar,
					StringBuilder text)
		{
			StringBuilder sb = new StringBuilder();
			DoMask(null);
			if(text == null) text = txt;
			bool hasuser = false;

			for(int i = 0; i < mask.Length; ++i)
			{
				if(mask[i] < 21)
				{
					int c = text[i];
					if(c >= 21)
					{
						sb.Append((char) c);
						hasuser = true;
					}
					else if(prompts != MaskDataMode.RawTextWithRequiredPrompts || (c & 1) != 0)
					{
						if(prompts != MaskDataMode.RawText && emptyChar > 0)
							sb.Append((char) emptyChar);
					}
				}
			}
			// Marker values below 32 (0 or 3) mean no user input gives "" rather than a string of
			// markers.
			if(emptyChar < 32 && !hasuser)
				return "";

			return sb.ToString();
		}

		private StringBuilder SetRawTxt(string v)
		{
			return SetRawTxt(v, false);
		}


		private StringBuilder SetRawTxt(string v, bool renderValue)
		{
			DoMask(null);
			int n = mask.Length;
			StringBuilder str = renderValue ? new StringBuilder(n) : txt;
			str.Length = 0;
			str.Append(mask.ToString());
			if(v == null) v = "";
			for(int i = 0, j = 0; i < n; ++i)
			{
				// Input is consumed in order, one character per element position, skipping
				// literals: mask "(000)" with "12" fills the first two digits.
				if((mask[i] < 21) && j < v.Length)
					str[i] = (char) FilterChar(mask[i], v, j++);
			}
			if(!renderValue)
			{
				txt = str;
				RealText = str.ToString();
				UpdateDesigner0();
			}
			return str;
		}


		/// <summary>
		/// m null means refresh from InputMask and RealText (skipped when already current); a new m
		/// means a changed mask, and the raw text already entered is captured first so it can be
		/// replayed at the end.
		/// </summary>
		private void DoMask(string m)
		{
			bool newMask = (m == null);

			string uncos = null;
			bool current = realText && mask != null && txt != null && txt.Length == mask.Length;
			if(newMask)
			{
				if(current)
					return;
				m = InputMask;
			}
			else if(current)
				uncos = GetRawTxt(MaskDataMode.RawText, 0, null);

			int i, j;

			int upLow = 0;

			string oldRaw = "";
			string init = "";
			if(newMask)
			{
				init = RealText;
			}
			txt = new StringBuilder(init);
			realText = (init.Length > 0);

			StringBuilder oldStr;
			if(mask != null)
			{
				// Collects what sits at element positions of the old mask so the new mask can be
				// filled in order from it.
				oldStr = new StringBuilder();
				for(i = 0; i < mask.Length; ++i)
				{
					if(mask[i] < 21 && i < txt.Length)
						oldStr.Append(txt[i]);
				}
				oldRaw = oldStr.ToString();
			}

			txt = new StringBuilder();
			mask = new StringBuilder();
			for(i = 0, j = 0; i < m.Length; ++i)
			{
				int f;
				char c = m[i];
				if((f = Flag((int) c, upLow)) != 0)
				{
					if(f < 0)
					{
						// '>' and '<' toggle upper and lower case shifting; the same symbol again
						// turns it off.
						upLow = (upLow == -f) ? 0 : -f;
						continue;
					}
					mask.Append((char) f);
					if(j < oldRaw.Length)
						f = FilterChar(f, oldRaw, j);
					else if(mask.Length - 1 < init.Length)
						f = FilterChar(f, init, mask.Length - 1);
					++j;
				}
				else
				{
					// A backslash makes the next mask character a literal; otherwise the backslash
					// itself is a literal.
					if(c == '\\' && (i + 1) < m.Length && Flag(m[i+1], 0) != 0)
						mask.Append((char) (f = m[++i]));
					else
						mask.Append((char) (f = c));
				}
				txt.Append((char) f);
			}

			if(uncos != null)
				SetRawTxt(uncos);
		}


		//	Flag --
		//	Return flags for whether a char is
		//	literal, numeric, alpha, or in between
		internal static int Flag(int c, int upLow)
		{
			switch(c)
			{
				case '>': return -1;
				case '<': return -2;
				case '&': c = 1;		break;
				case 'C': c = 2;		break;
				case 'A': c = 7;		break;
				case 'a': c = 8;		break;
				case 'L': c = 13;		break;
				case '?': c = 14;		break;
				case '#':
				case '0': c = 19;			return c;
				case '9': c = 20;		return c;
				default	: return 0;
			}
			return c + (upLow << 1);
		}


		/// <summary>
		/// Returns the accepted, case-adjusted character, or f to leave the position empty. Class 1
		/// takes letters or digits, class 2 letters only, class 3 digits only.
		/// </summary>
		private int FilterChar(int f, string s, int i)
		{
			int c = s[i];
			if(c < 21)
				return f;

			switch((f - 1) / 6)
			{
				case 1:
					if(!Char.IsLetter((char) c))
						return Char.IsDigit((char) c) ? c : f;
					break;
				case 2:
					if(!Char.IsLetter((char) c))
						return f;
					break;
				// Digits skip case shifting.
				case 3: return Char.IsDigit((char) c) ? c : f;
			}
			switch((f - 1) / 2 % 3)
			{
				case 0 : return c;
				case 2 : return Char.ToLower((char) c);
				default: return Char.ToUpper((char) c);
			}
		}

		/*
		* Overriden
		*/
		protected override void SetPostValue(string value, bool old)
		{
			if(old)
			{
				if(!IsRequiredMaskFilled())
				{
					invalidValue = new EventArgs();
				}
				return;
			}

			int last = value.Length;
			// A trailing 0x1E char marks the posted value as invalid; it is stripped before the
			// text is stored.
			if(last > 0 && value[last - 1] == '\x1E')
			{
				invalidValue = new EventArgs();
				value = value.Substring(0, last - 1);
			}
			SetTxt(value);
		}


		public override string RenderValue(object value)
		{
			if(value == null)
				value = "";
			else if(!(value is string))
				value = value.ToString();

			StringBuilder str = (DataMode >= MaskDataMode.RawTextWithLiterals) ?
						SetTxt((string) value, true) :
						SetRawTxt((string) value, true);

			return GetTxt(
					MaskDataMode.RawTextWithRequiredPromptsAndLiterals,
					PadChar,
					str);
		}

		/// <summary>
		/// Occurs when Invalid Value.
		/// </summary>
		[
		LocalizedCategory("LC_Action"),
		LocalizedDescription("LD_MaskEdit_InvalidValue"),
		]
		public event InvalidValueHandler InvalidValue
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				invalidValueHandler += value;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				invalidValueHandler -= value;
			}
		}

		protected override void OnInvalidValue()
		{
			if(this.invalidValueHandler != null && invalidValue != null)
				this.invalidValueHandler(this, this.invalidValue);
		}
	}

	public enum MaskDataMode
	{
		RawText,
		RawTextWithRequiredPrompts,
		RawTextWithAllPrompts, 
		RawTextWithLiterals,
		RawTextWithRequiredPromptsAndLiterals,
		AllText,
	}

	public enum MaskDisplayMode
	{
		Mask,
		BlankWhenEmpty,
	}


}
