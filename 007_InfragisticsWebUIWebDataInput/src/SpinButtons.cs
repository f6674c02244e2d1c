namespace Infragistics.WebUI.WebDataInput
{
    #region Infragistics Source Cleanup

    using System.ComponentModel;
    using System.Web.UI;

    #endregion // Infragistics Source Cleanup

#region Infragistics Source Cleanup

	/// <summary>Provides formatting and positioning option for the buttons that appear when a WebTextEdit has focus.</summary>
	public class SpinButtons : IStateManager
	{
		#region Private Members

		// IStateManager Implementation
		private WebTextEdit					owner					= null;
		/// <summary>
		/// Created lazily by the ViewState property, so a SpinButtons whose properties are never
		/// set or loaded keeps this null and saves nothing.
		/// </summary>
		private StateBag        			viewState				= null;
		/// <summary>
		/// Remembered separately because the bag may not exist yet when tracking starts; the
		/// ViewState getter applies it to a bag created later.
		/// </summary>
		private bool						isTrackingViewState		= false;

		/// <summary>
		/// Each constant is a StateBag key. Their letters are what gets written into saved state,
		/// so renaming or reusing one breaks loading of state saved under the old key.
		/// </summary>
		private const string				LowerButtonImageUrlID	= "A";
		private const string				LowerButtonHoverImageUrlID = "B";
		private const string				LowerButtonPressedImageUrlID = "C";
		private const string				LowerButtonDisabledImageUrlID = "D";
		private const string				UpperButtonImageUrlID	= "E";
		private const string				UpperButtonHoverImageUrlID = "F";
		private const string				UpperButtonPressedImageUrlID = "G";
		private const string				UpperButtonDisabledImageUrlID = "H";
		private const string				DefaultTriangleImagesID	= "K";
		private const string				DisplayID				= "L";
		private const string				WidthID					= "M";
		private const string				DeltaID					= "N";
		private const string				SpinOnArrowKeysID		= "O";
		private const string				DelayID					= "P";
		private const string				SpeedUpRateID			= "R";
		private const string				SpinOnReadOnlyID		= "S";
		private const string				LowerButtonTooltipID	= "T";
		private const string				UpperButtonTooltipID	= "U";
		private const string				SpinOnlyOneFieldID		= "W";
		private const string				EnsureFocusID			= "X";

		/// <summary>
		/// Shared by the Delay getter, its DefaultValue attribute and HasData, so changing it keeps
		/// all three in step.
		/// </summary>
		private const int					DefDelay				= 200;

		#endregion // Private Members
			
		#region Constructor
		/// <summary>
		/// Creates a new <see cref="SpinButtons"></see> object.
		/// </summary>
		/// <param name="owner">The parent of the SpinButtons object.</param>
		/// <param name="trackViewState">If true, the SpinButtons object starts tracking changes to its IStateManager members.</param>
		internal SpinButtons( WebTextEdit owner, bool trackViewState )
		{
			// Stored for reference only; no method shown here reads it.
			this.owner = owner;

			// When true, values set right after construction are marked dirty and end up in saved
			// state instead of being treated as initial values.
			if ( trackViewState )
				( (IStateManager) this ).TrackViewState();
		}

		#endregion  // Constructor

		#region Base class overrides

		/// <summary>Returns a text representation of the object.</summary>
		public override string ToString()
		{
			// Stays empty when every property is at its default, so a designer shows nothing for
			// an unchanged object.
			string str = string.Empty;

			if ( HasData() )
			{
				// A missing resource is swallowed so ToString never throws; the result then stays
				// empty.
				try { str = SR.GetString( "ToString_HasData" ); } catch ( System.Resources.MissingManifestResourceException ) { }
			}

			return str;
		}

		#endregion // Base class overrides

		#region Properties

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		private WebTextEdit Owner
		{
			get { return this.owner; }
		}

		/// <summary>
		///  The path to the image that represents the lower spin arrow for the WebTextEdit. This property defines the value of the src attribute for the lower spin button of the control. Values can refer to any image type that a browser supports, such as .gif, .jpeg, and .png.
		/// <p align="left"> You can select spin button images by clicking on any of the sample images that Infragistics provides with the WebDataInput control. You can also add other sets of images. For more information about adding image sets, see <a href="overviewOfASP.NETV5.htm" target="_blank">Creating an Image Set for Use with the Data Input Controls</a>.</p>
		/// </summary>
		[LocalizedDescription("LD_SpinButtons_LowerButtonImageUrl")]
		[DefaultValue("")]
		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty( true )]
		public string LowerButtonImageUrl
		{
			// Anything that is not a non-empty string, including null or an absent key, reads back
			// as "". Assigning null therefore looks the same as never setting it, and HasData can
			// call Length without a null check.
			get { return (string) ( ViewState[ LowerButtonImageUrlID ] is string && ( (string) ViewState[ LowerButtonImageUrlID ] ).Length > 0 ? (string) ViewState[ LowerButtonImageUrlID ] : "" ); }
			set { ViewState[ LowerButtonImageUrlID ] = value; }
		}

		/// <summary>
		///  The path to the image that represents the lower spin arrow in its mouseover state (hover state). This property defines the value of the src attribute for the lower spin button of the control when the mouse pointer passes over it. Values can refer to any image type that a browser supports, such as .gif, .jpeg, and .png.
		/// <p align="left"> You can select spin button images by clicking on any of the sample images that Infragistics provides with the WebDataInput control. You can also add other sets of images. For more information about adding image sets, see <a href="overviewOfASP.NETV5.htm" target="_blank">Creating an Image Set for Use with the Data Input Controls</a>.</p>
		/// </summary>
		[LocalizedDescription("LD_SpinButtons_LowerButtonHoverImageUrl")]
		[DefaultValue("")]
		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty( true )]
		public string LowerButtonHoverImageUrl
		{
			get { return (string) ( ViewState[ LowerButtonHoverImageUrlID ] is string && ( (string) ViewState[ LowerButtonHoverImageUrlID ] ).Length > 0 ? (string) ViewState[ LowerButtonHoverImageUrlID ] : "" ); }
			set { ViewState[ LowerButtonHoverImageUrlID ] = value; }
		}

		/// <summary>
		///  The path to the image that represents the lower spin arrow when the user clicks on it. This property defines the value of the src attribute for the lower spin arrow when the user clicks on it. Values can refer to any image type that a browser supports, such as .gif, .jpeg, and .png.
		/// <p align="left"> You can select spin button images by clicking on any of the sample images that Infragistics provides with the WebDataInput control. You can also add other sets of images. For more information about adding image sets, see <a href="overviewOfASP.NETV5.htm" target="_blank">Creating an Image Set for Use with the Data Input Controls</a>.</p>
		/// </summary>
		[LocalizedDescription("LD_SpinButtons_LowerButtonPressedImageUrl")]
		[DefaultValue("")]
		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty( true )]
		public string LowerButtonPressedImageUrl
		{
			// This getter has the same shape as the other image URL getters; the extra semicolon
			// changes nothing.
			get { return (string) ( ViewState[ LowerButtonPressedImageUrlID ] is string && ( (string) ViewState[ LowerButtonPressedImageUrlID ] ).Length > 0 ? (string) ViewState[ LowerButtonPressedImageUrlID ] : "" ); ; }
			set { ViewState[ LowerButtonPressedImageUrlID ] = value; }
		}

		/// <summary>
		///  The path to the image that represents the lower spin arrow when the control is disabled. This property defines the value of the src attribute for the lower spin arrow when the control is disabled. Values can refer to any image type that a browser supports, such as .gif, .jpeg, and .png.
		/// <p align="left"> You can select spin button images by clicking on any of the sample images that Infragistics provides with the WebDataInput control. You can also add other sets of images. For more information about adding image sets, see <a href="overviewOfASP.NETV5.htm" target="_blank">Creating an Image Set for Use with the Data Input Controls</a>.</p>
		/// </summary>
		[LocalizedDescription("LD_SpinButtons_LowerButtonDisabledImageUrl")]
		[DefaultValue("")]
		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty( true )]
		public string LowerButtonDisabledImageUrl
		{
			get { return (string) ( ViewState[ LowerButtonDisabledImageUrlID ] is string && ( (string) ViewState[ LowerButtonDisabledImageUrlID ] ).Length > 0 ? (string) ViewState[ LowerButtonDisabledImageUrlID ] : "" ); }
			set { ViewState[ LowerButtonDisabledImageUrlID ] = value; }
		}

		/// <summary>
		///  The path to the image that represents the upper spin arrow for the WebTextEdit. This property defines the value of the src attribute for the upper spin button of the control. Values can refer to any image type that a browser supports, such as .gif, .jpeg, and .png.
		/// <p align="left"> You can select spin button images by clicking on any of the sample images that Infragistics provides with the WebDataInput control. You can also add other sets of images. For more information about adding image sets, see <a href="overviewOfASP.NETV5.htm" target="_blank">Creating an Image Set for Use with the Data Input Controls</a>.</p>
		/// </summary>
		[LocalizedDescription("LD_SpinButtons_UpperButtonImageUrl")]
		[DefaultValue("")]
		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty( true )]
		public string UpperButtonImageUrl
		{
			get { return (string) ( ViewState[ UpperButtonImageUrlID ] is string && ( (string) ViewState[ UpperButtonImageUrlID ] ).Length > 0 ? (string) ViewState[ UpperButtonImageUrlID ] : "" ); }
			set { ViewState[ UpperButtonImageUrlID ] = value; }
		}

		/// <summary>
		///  The path to the image that represents the upper spin arrow in its mouseover state (hover state). This property defines the value of the src attribute for the upper spin button of the control when the mouse pointer passes over it. Values can refer to any image type that a browser supports, such as .gif, .jpeg, and .png.
		/// <p align="left"> You can select spin button images by clicking on any of the sample images that Infragistics provides with the WebDataInput control. You can also add other sets of images. For more information about adding image sets, see <a href="overviewOfASP.NETV5.htm" target="_blank">Creating an Image Set for Use with the Data Input Controls</a>.</p>
		/// </summary>
		[LocalizedDescription("LD_SpinButtons_UpperButtonHoverImageUrl")]
		[DefaultValue("")]
		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty( true )]
		public string UpperButtonHoverImageUrl
		{
			get { return (string) ( ViewState[ UpperButtonHoverImageUrlID ] is string && ( (string) ViewState[ UpperButtonHoverImageUrlID ] ).Length > 0 ? (string) ViewState[ UpperButtonHoverImageUrlID ] : "" ); }
			set { ViewState[ UpperButtonHoverImageUrlID ] = value; }
		}

		/// <summary>
		///  The path to the image that represents the upper spin arrow when the user clicks on it. This property defines the value of the src attribute for the upper spin button of the control when the user clicks on it. Values can refer to any image type that a browser supports, such as .gif, .jpeg, and .png.
		/// <p align="left"> You can select spin button images by clicking on any of the sample images that Infragistics provides with the WebDataInput control. You can also add other sets of images. For more information about adding image sets, see <a href="overviewOfASP.NETV5.htm" target="_blank">Creating an Image Set for Use with the Data Input Controls</a>.</p>
		/// </summary>
		[LocalizedDescription("LD_SpinButtons_UpperButtonPressedImageUrl")]
		[DefaultValue("")]
		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty( true )]
		public string UpperButtonPressedImageUrl
		{
			get { return (string) ( ViewState[ UpperButtonPressedImageUrlID ] is string && ( (string) ViewState[ UpperButtonPressedImageUrlID ] ).Length > 0 ? (string) ViewState[ UpperButtonPressedImageUrlID ] : "" ); }
			set { ViewState[ UpperButtonPressedImageUrlID ] = value; }
		}

		/// <summary>
		///  The path to the image that represents the upper spin arrow when the control is disabled. This property defines the value of the src attribute for the upper spin arrow when the control is disabled. Values can refer to any image type that a browser supports, such as .gif, .jpeg, and .png.
		/// <p align="left"> You can select spin button images by clicking on any of the sample images that Infragistics provides with the WebDataInput control. You can also add other sets of images. For more information about adding image sets, see <a href="overviewOfASP.NETV5.htm" target="_blank">Creating an Image Set for Use with the Data Input Controls</a>.</p>
		/// </summary>
		[LocalizedDescription("LD_SpinButtons_UpperButtonDisabledImageUrl")]
		[DefaultValue("")]
		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty( true )]
		public string UpperButtonDisabledImageUrl
		{
			get { return (string) ( ViewState[ UpperButtonDisabledImageUrlID ] is string && ( (string) ViewState[ UpperButtonDisabledImageUrlID ] ).Length > 0 ? (string) ViewState[ UpperButtonDisabledImageUrlID ] : "" ); }
			set { ViewState[ UpperButtonDisabledImageUrlID ] = value; }
		}

		/// <summary>
		///  Tooltip for the LowerButton
		/// </summary>
		[LocalizedDescription("LD_SpinButtons_LowerButtonTooltip")]
		[DefaultValue("")]
		[NotifyParentProperty( true )]
		public string LowerButtonTooltip
		{
			// Like the URL getters, an absent or empty tooltip reads as "" rather than null.
			get { return (string) ( ViewState[ LowerButtonTooltipID ] is string && ( (string) ViewState[ LowerButtonTooltipID ] ).Length > 0 ? (string) ViewState[ LowerButtonTooltipID ] : "" ); }
			set { ViewState[ LowerButtonTooltipID ] = value; }
		}

		/// <summary>
		///  Tooltip for the UpperButton
		/// </summary>
		[LocalizedDescription("LD_SpinButtons_UpperButtonTooltip")]
		[DefaultValue("")]
		[NotifyParentProperty( true )]
		public string UpperButtonTooltip
		{
			get { return (string) ( ViewState[ UpperButtonTooltipID ] is string && ( (string) ViewState[ UpperButtonTooltipID ] ).Length > 0 ? (string) ViewState[ UpperButtonTooltipID ] : "" ); }
			set { ViewState[ UpperButtonTooltipID ] = value; }
		}

		/// <summary>
		/// Specifies which set of default triangle images the spin buttons use.
		/// The default value is Normal.
		/// </summary>
		[LocalizedDescription("LD_SpinButtons_DefaultTriangleImages")]
		[DefaultValue( DefaultTriangleImages.Normal )]
		[NotifyParentProperty( true )]
		public DefaultTriangleImages DefaultTriangleImages
		{
			// The type check makes a missing key or a value of another type fall back to Normal,
			// matching the DefaultValue attribute.
			get { return (DefaultTriangleImages) ( ViewState[ DefaultTriangleImagesID ] is DefaultTriangleImages ? (DefaultTriangleImages) ViewState[ DefaultTriangleImagesID ] : Infragistics.WebUI.WebDataInput.DefaultTriangleImages.Normal ); }
			set { ViewState[ DefaultTriangleImagesID ] = value; }
		}

		/// <summary>
		///  Determines when the spin buttons for the WebTextEdit appear, in relation to getting focus and mouseover.
		/// </summary>
		[LocalizedDescription("LD_SpinButtons_Display")]
		[DefaultValue(ButtonDisplay.None)]
		[NotifyParentProperty( true )]
		public ButtonDisplay Display
		{
			// Falls back to None when nothing of type ButtonDisplay is stored.
			get { return (ButtonDisplay) ( ViewState[ DisplayID ] is ButtonDisplay ? (ButtonDisplay) ViewState[ DisplayID ] : ButtonDisplay.None ); }
			set { ViewState[ DisplayID ] = value; }
		}

		/// <summary>
		///  Specifies the delay before the continuous spinning action begins when the user holds down the mouse button (or one of its arrow keys) on a spin button.
		/// <p align="left">Delay is measured in milliseconds. For example, a delay of 700 specifies a 700 millisecond delay before spinning starts.</p>
		/// <p class="body"></p>
		///		<p class="note"><b>Note: </b>If you specify a delay of 0, the first spin occurs immediately and then the speedup action begins immediately.</p>
		/// </summary>
		[LocalizedDescription("LD_SpinButtons_Delay")]
		[DefaultValue(DefDelay)]
		[NotifyParentProperty( true )]
		public  int Delay
		{
			// Any stored value that is not a boxed int, or no value at all, yields DefDelay (200
			// ms). Negative values are not rejected here.
			get { return (int) ( ViewState[ DelayID ] is int ? (int) ViewState[ DelayID ] : (int) DefDelay ); }
			set { ViewState[ DelayID ] = value; }
		}

		/// <summary>
		///  Indicates the amount spinned by the spin buttons.
		/// </summary>
		[LocalizedDescription("LD_SpinButtons_Delta")]
		[DefaultValue(1d)]
		[NotifyParentProperty( true )]
		public  double Delta
		{
			// The fallback is 1.0. Only a boxed double is accepted, so a boxed int placed in the
			// bag some other way reads as 1.
			get { return (double) ( ViewState[ DeltaID ] is double ? (double) ViewState[ DeltaID ] : (double) 1 ); }
			set { ViewState[ DeltaID ] = value; }
		}

		/// <summary>
		///  Sets the value for speeding up the spinning determines the amount of continuous instantaneous spin action as the user holds down the mouse button (or one of its arrow keys) on a spin button. <p align="left">It is measured in intervals of 20 milliseconds. For example, a <b>SpeedUpRate</b> of 10 causes the control to spin forward immediately as soon as the mouse button (or arrow key) is held down by the user (an instantaneous, 0-delay spin) and then spins at regularly increasing increments of 200 milliseconds. If at the next 200 millisecond mark the user still held down the mouse button (or arrow key) another spin will take place immediately and then continue at a regular 200 millisecond delay. The <b>SpeedUpRate</b> can be set to range from -3 to 6.</p>
		/// </summary>
		[LocalizedDescription("LD_SpinButtons_SpeedUpRate")]
		[DefaultValue(3)]
		[NotifyParentProperty( true )]
		public int SpeedUpRate
		{
			// Falls back to 3, the same value HasData treats as unchanged.
			get { return (int) ( ViewState[ SpeedUpRateID ] is int ? (int) ViewState[ SpeedUpRateID ] : (int) 3 ); }
			set 
			{ 
				// Out-of-range values are clamped rather than rejected, so the stored value always
				// lies in -3..6. For example, setting 10 stores 6 and setting -8 stores -3.
				if ( value < -3 ) 
					value = -3;
				if ( value > 6 ) 
					value = 6;
			
				ViewState[ SpeedUpRateID ] = value; 
			}
		}
		
		/// <summary>
		///  Specifies whether the user can use the up and down arrow keys to spin the value of a WebNumericEdit, WebDateTimeEdit, or WebCalendar control (as if the user clicked on the spin buttons).
		/// </summary>
		[LocalizedDescription("LD_SpinButtons_SpinOnArrowKeys")]
		[DefaultValue(true)]
		[NotifyParentProperty( true )]
		public bool SpinOnArrowKeys
		{
			// Defaults to true, so an absent key means arrow keys do spin; HasData compares
			// against true to match.
			get { return (bool) ( ViewState[ SpinOnArrowKeysID ] is bool ? (bool) ViewState[ SpinOnArrowKeysID ] : true ); }
			set { ViewState[ SpinOnArrowKeysID ] = value; }
		}

		/// <summary>Indicates if this instance of the SpinButtons object contains any [different from default] data.</summary>
		/// <remarks>This method takes into consideration the change in the data that came as a result of setting any of the UpDown properties, but _not_ Enabled and Visible</remarks>
		internal bool HasData()
		{
			// True when any property differs from its getter default. Every default compared here
			// must equal the one used in the matching getter, or an unchanged object would report
			// data. Tooltips are included; the remarks about Enabled and Visible refer to
			// properties not present in this class.
			return !(	LowerButtonImageUrl.Length <= 0 && 
						LowerButtonHoverImageUrl.Length <= 0 &&
						LowerButtonPressedImageUrl.Length <= 0 &&
						LowerButtonDisabledImageUrl.Length <= 0 &&
						UpperButtonImageUrl.Length <= 0 &&
						UpperButtonHoverImageUrl.Length <= 0 &&
						UpperButtonPressedImageUrl.Length <= 0 && 
						UpperButtonDisabledImageUrl.Length <= 0 &&
						UpperButtonTooltip.Length <= 0 &&
						LowerButtonTooltip.Length <= 0 &&
						Delay == DefDelay &&
						Delta == 1 &&
						SpeedUpRate == 3 &&
						SpinOnArrowKeys == true &&
						SpinOnReadOnly == false &&
						SpinOnlyOneField == false &&
						EnsureFocus == false &&
						Width.IsEmpty &&
						this.DefaultTriangleImages == DefaultTriangleImages.Normal &&
						Display == ButtonDisplay.None );
		}

		/// <summary>
		///  Specifies whether the user is allowed to spin the value of a WebNumericEdit or WebDateTimeEdit control when the control is read-only.
		/// </summary>
		[LocalizedDescription("LD_SpinButtons_SpinOnReadOnly")]
		[DefaultValue(false)]
		[NotifyParentProperty( true )]
		public bool SpinOnReadOnly
		{
			// Absent or non-bool values read as false.
			get { return (bool) ( ViewState[ SpinOnReadOnlyID ] is bool ? (bool) ViewState[ SpinOnReadOnlyID ] : false ); }
			set { ViewState[ SpinOnReadOnlyID ] = value; }
		}

		/// <summary>
		///  Specifies whether the user is allowed to manually edit the value of any of the fields that comprise a WebDateTimeEdit control (such as hours, minutes, seconds, and milliseconds) or specifies whether the user is allowed to edit any field other than the one in which the insertion point is located in a WebNumericEdit control.
		/// <p align="left">If false (the default value), then the user can manually change the value of any editable field in the control.</p>
		/// <p class="body"></p>
		///		<p class="body">If true, then the user is only allowed to spin any one field at a time. For instance, in a WebNumericEdit control, whatever field in which the user places the insertion point is the one that is allowed to be spun. No other field displayed by the control is allowed to be manually altered or spun until the user changes the location of the insertion point to one of the other displayed fields. (In WebDateTimeEdit controls, there is only one field displayed by the control and it is always editable. In WebNumericEdit controls, however, more than one field can be displayed at the same time and all of them may be editable, depending on the value of this property.)</p>
		///		<p class="body">If true, then spinning a control where some fields are not editable moves the insertion point automatically so that the user can spin the non-editable fields without having to explicitly move the insertion point first. For example, with a numeric edit which has a mask of "##-AA-##-AA" and for which SpinOnlyOneField is true, spinning the control when the user is in the second field moves the insertion point to the field that has the value of 112233 in the illustration below since valid values for the first field are the digits "0" through "9" only.</p>
		///		<!-- Illustration -->
		///		&nbsp;
		///		<TABLE cellSpacing="0" border="1" width="222">
		///			<TR>
		///				<TD width="110" height="4" align="center" colSpan="2"><b>#</b><b>#</b>-<b>AA</b>-<b>#</b><b>#</b>-<b>AA</b></TD>
		///			</TR>
		///			<TR>
		///				<TD width=55 height=9><b>11</b></TD>
		///				<TD width=55 height=9><b>22</b></TD>
		///				<TD width=55 height=9><b>-</b></TD>
		///				<TD width=55 height=9><b>AA</b></TD>
		///				<TD width=55 height=9><b>-</b></TD>
		///				<TD width=55 height=9><b>33</b></TD>
		///				<TD width=55 height=9><b>44</b></TD>
		///				<TD width=55 height=9><b>-</b></TD>
		///				<TD width=55 height=9><b>AA</b></TD>
		///			</TR>
		///			<TR>
		///				<TD width=55 height=9 align=center colSpan=9><b>112233&nbsp;</b></TD>
		///			</TR>
		///		</TABLE>
		///		<!-- Illustration -->
		/// </summary>
		[LocalizedDescription("LD_SpinButtons_SpinOnlyOneField")]
		[DefaultValue(false)]
		[NotifyParentProperty( true )]
		public bool SpinOnlyOneField
		{
			// Absent or non-bool values read as false.
			get { return (bool) ( ViewState[ SpinOnlyOneFieldID ] is bool ? (bool) ViewState[ SpinOnlyOneFieldID ] : false ); }
			set { ViewState[ SpinOnlyOneFieldID ] = value; }
		}

		/// <summary>
		///  Specifies whether the spin buttons for this control are always displayed or only upon focus. Set this property to true to always show the buttons, allowing the user to visually locate the buttons and determine when a WebTextEdit control has focus. The default value is false. <p align="left">When you set the Display property to Never, the Enabled property of the object returns false. To enable editing a WebTextEdit object when its Display property is set to Never, set this <b>EnsureFocus</b> property of the object to true.</p>
		/// </summary>
		[LocalizedDescription("LD_SpinButtons_EnsureFocus")]
		[DefaultValue(false)]
		[NotifyParentProperty( true )]
		public bool EnsureFocus
		{
			// Absent or non-bool values read as false.
			get { return (bool) ( ViewState[ EnsureFocusID ] is bool ? (bool) ViewState[ EnsureFocusID ] : false ); }
			set { ViewState[ EnsureFocusID ] = value; }
		}
	
		/// <summary>Gets or sets the width of the SpinButton</summary>
		[DefaultValue(typeof(System.Web.UI.WebControls.Unit), "")]
		[LocalizedDescription("LD_SpinButtons_Width")]
		[NotifyParentProperty(true)]
		public System.Web.UI.WebControls.Unit Width
		{
			get
			{
				// Unit is a struct, so the type test also treats a missing key as Unit.Empty,
				// which HasData checks with IsEmpty.
				return ViewState[ WidthID ] is System.Web.UI.WebControls.Unit ? (System.Web.UI.WebControls.Unit) ViewState[ WidthID ] : System.Web.UI.WebControls.Unit.Empty;
			}
			set
			{
				ViewState[ WidthID ] = value;
			}
		}
		#endregion  // Properties

		#region Methods

		/// <summary>
		/// Clears all stored property values, so that every property returns its default value.
		/// </summary>
		public void Reset()
		{
			// Returns without creating a bag, since reading ViewState here would allocate one only
			// to clear it.
			if ( viewState == null )
				return;

			// Every key is removed, so each getter falls back to its default and HasData becomes
			// false.
			viewState.Clear();
		}
		#endregion // Methods

		#region IStateManager Implementation

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal StateBag ViewState
		{
			get
			{
				// Creating the bag on first access keeps unused instances light; SaveViewState
				// returns null until this runs.
				if ( null == this.viewState )
				{
					// The false argument makes keys case-sensitive, so "a" and "A" would be
					// different entries.
					this.viewState = new StateBag(false);
					
					// Tracking may have started before the bag existed, so the new bag is brought
					// into the same state here.
					if ( this.isTrackingViewState )
						((IStateManager)viewState).TrackViewState();
				}

				return this.viewState;
			}
		}

		bool IStateManager.IsTrackingViewState
		{
			get
			{
				return this.isTrackingViewState;
			}
		}

		void IStateManager.LoadViewState(object savedState)
		{
			// Null saved state means nothing was saved, and skipping it avoids creating an empty
			// bag.
			if ( null != savedState )
				((IStateManager)ViewState).LoadViewState(savedState);
		}

		object IStateManager.SaveViewState()
		{
			// Reads the field and not the property, so saving never allocates a bag.
			if ( null != this.viewState )
				return ((IStateManager)viewState).SaveViewState( );
			
			return null;
		}

		void IStateManager.TrackViewState()
		{
			// The flag is set first so that a bag created later by the ViewState getter also
			// starts tracking.
			this.isTrackingViewState = true;

			if ( null != this.viewState )
				((IStateManager)viewState).TrackViewState( );
		}

		#endregion
	}

#endregion // Infragistics Source Cleanup
}
