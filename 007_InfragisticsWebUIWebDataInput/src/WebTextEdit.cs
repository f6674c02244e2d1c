using System;
using System.Text;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections.Specialized;

using Infragistics.WebUI.Shared;
using Infragistics.WebUI.Design;

namespace Infragistics.WebUI.WebDataInput
{
	/// <summary>
	/// The WebTextEdit provides the ability to edit a value of a simple oor built-in type.
	/// </summary>
	[ DefaultProperty( "Text" ) ]
	[ DefaultEvent( "ValueChange" ) ]
	[ DesignerAttribute( "Infragistics.WebUI.WebDataInput.Design.WebTextEditDesigner, Infragistics.WebUI.WebDataInput.v5.1.Design, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb" ) ]
	[ ToolboxData("<{0}:WebTextEdit runat=server></{0}:WebTextEdit>") ]
	[ System.Web.UI.ValidationProperty("Value") ]
	[ LicenseProvider( typeof( UltraLicenseProvider ) ) ]
	[ IntellisenseTargetNamespace("http://schemas.vendor.example/ASPNET/WebControls/WebDataInput") ]
	[ UltraLicenseAttribute( "WebDataInput.WebTextEdit" ) ]
	public class WebTextEdit : WebControl, IPostBackDataHandler, IPostBackEventHandler, IProvidesEmbeddableEditor, IGetClientSideEvents, IUltraLicensedComponent, Infragistics.WebUI.Util.Serialization.ISupportPresetSerialization
	{
		#region Constants
		
		internal const string BrowserTargetID		= "A";
		internal const string JavaScriptID			= "B";
		internal const string JavaScriptCommonID	= "C";
		internal const string ImageDirectoryID		= "D";
		internal const string TextID				= "E";
		internal const string DataModeID			= "F";
		internal const string ReadOnlyID			= "G";
		internal const string UseBrowserDefaultsID	= "I";
		internal const string NullableID			= "J";
		internal const string NullTextID			= "K";
		internal const string PadCharID				= "L";
		internal const string PromptCharID			= "M";
		internal const string HorizontalAlignID		= "N";
		internal const string EmptyPositionCharID	= "O";
		internal const string InputMaskID			= "P";
		internal const string MinValueID			= "R";
		internal const string MaxValueID			= "S";
		internal const string FormatID				= "T";
		internal const string HideEnterKeyID		= "Q";
		internal const string DisplayFormatID		= "U";
		internal const string MaxLengthID			= "X";
		internal const string AutoPostBackID		= "Y";
		internal const string SelectionOnFocusID	= "Z";
		internal const string AllowAltPlusDigitsID	= "W";
		internal const string CellSpacingID			= "V";
		internal const string Section508CompliantID	= "AA";
		internal const string PasswordModeID		= "BB";
		internal const string SpinWrapID            = "CC";

	
		internal const string DefImageDirectory		= "/ig_common/images/";
		internal const string DefJavaScript			= "/ig_common/20051/scripts/ig_edit.js";
		internal const string DefJavaScriptCommon	= "/ig_common/20051/scripts/ig_shared.js";
		internal const string DefJavaScriptFile		= "ig_edit.js";
		#endregion
		#region Members
		// Event Handling Variables
		private ValueChangeHandler				valueChangeHandler;
		private CustomButtonPressHandler 		customButtonPressHandler;
		private EnterKeyPressHandler			enterKeyPressHandler;

		private System.Xml.XmlDocument filterDoc = null;
		

		UltraLicense license;

				// Variables
		internal StylePreset stylePreset = StylePreset.NoChange;
		private ClientSideEvents clientSideEvents;
		private Padding padding;
		private BorderDetails borderDetails;
		private ButtonsAppearance buttonsAppearance;
		private SpinButtons spinButtons;
		private bool designMode = false;
		internal int editType = 0; 
		internal bool isBad = false;
      
		
		// Private Variables
		private RendererBase renderer;
		internal string  htmlID;
		private object postValue;
		private object oldValue;
		internal EventArgs invalidValue;
		internal ClientMachine client;
		#endregion
		#region Construction / Destructors
		public WebTextEdit() 
		{
			license = LicenseManager.Validate( GetType(), this ) as UltraLicense;
			this.client = new ClientMachine();
		}

		System.Xml.XmlDocument Infragistics.WebUI.Util.Serialization.ISupportPresetSerialization.FilterDocument
		{
			get
			{
				if(filterDoc != null)
					return filterDoc;

				System.Xml.XmlDocument doc = null;
				System.IO.Stream stream = null;
				System.Xml.XmlTextReader textReader = null;
				try
				{
						stream=typeof(WebTextEdit).Assembly.GetManifestResourceStream("Infragistics.WebUI.WebDataInput.WebTextEditPresetMask.xml");
						if(stream == null)
							return null;
						textReader=new System.Xml.XmlTextReader(stream);
						if( textReader !=null )
						{
							doc = new System.Xml.XmlDocument();
							doc.Load(textReader);
						}
                        filterDoc = doc;
				}
				catch(System.Exception)
				{
					
				}
				finally
				{
					if(textReader!=null) textReader.Close();
					textReader=null;
					if(stream!=null) stream.Close();
					stream=null;
				}
				return filterDoc;
			}
		
		}


		public void SavePreset(string filePath, string name, string desc, PresetType presetType)
		{
            Infragistics.WebUI.Util.Serialization.Serializer.SavePreset(this, filePath, name, desc, presetType);
		}

		public void SavePreset(System.IO.TextWriter xtw, string name, string desc, PresetType presetType)
		{
			Infragistics.WebUI.Util.Serialization.Serializer.SavePreset(this, xtw, name, desc, presetType);
		}

		public void SavePreset(System.IO.Stream stream, string name, string desc, PresetType presetType)
		{
			Infragistics.WebUI.Util.Serialization.Serializer.SavePreset(this, stream, name, desc, presetType);
		}

		public void LoadPreset(string filePath, bool reset)
		{
			Infragistics.WebUI.Util.Serialization.Serializer.LoadPreset(this, filePath, reset);
		}

		public void LoadPreset(System.IO.Stream xtw, bool reset)
		{
			Infragistics.WebUI.Util.Serialization.Serializer.LoadPreset(this, xtw, reset);
		}

		public void LoadPreset(System.IO.TextReader xtw, bool reset)
		{
			Infragistics.WebUI.Util.Serialization.Serializer.LoadPreset(this, xtw, reset);
		}
		#endregion

		#region Events
		#region ValueChange

		/// <summary>
		/// Occurs when a value is changed when a data display element class on the client or server.
		/// </summary>
		[  
			LocalizedCategory("LC_Action"),
			LocalizedDescription("LD_TextEdit_ValueChange")
		]
		public event ValueChangeHandler ValueChange {
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			add {  valueChangeHandler = (ValueChangeHandler)System.Delegate.Combine(valueChangeHandler, value);  }
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			remove {  valueChangeHandler = (ValueChangeHandler)System.Delegate.Remove(valueChangeHandler, value);  }
		}
		#endregion
		#region CustomButtonPress

		/// <summary>
		/// Occurs when carat button for a custom edit window is clicked.
		/// </summary>
		[
		LocalizedCategory("LC_Action"),
		LocalizedDescription("LD_TextEdit_CustomButtonPress")
		]
		public event CustomButtonPressHandler CustomButtonPress {
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			add {  customButtonPressHandler = (CustomButtonPressHandler)System.Delegate.Combine(customButtonPressHandler, value);  }
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			remove {  customButtonPressHandler = (CustomButtonPressHandler)System.Delegate.Remove(customButtonPressHandler, value);  }
		}
		#endregion
		#region EnterKeyPress

		/// <summary>
		/// Occurs when client-side user presses enter key.
		/// </summary>
		[
		LocalizedCategory("LC_Action"),
		LocalizedDescription("LD_TextEdit_EnterKeyPress")
		]
		public event EnterKeyPressHandler EnterKeyPress {
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			add {  enterKeyPressHandler = (EnterKeyPressHandler)System.Delegate.Combine(enterKeyPressHandler, value);  }
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			remove {  enterKeyPressHandler = (EnterKeyPressHandler)System.Delegate.Remove(enterKeyPressHandler, value);  }
		}
		#endregion

		#endregion
		#region Properties
		#region Appearance
		
		#region Padding
		/// <summary>
		/// The Padding will determine the padding within the control (where valid).
		/// </summary>
		[ 
			LocalizedCategory("LC_Appearance"),
			LocalizedDescription("LD_TextEdit_Padding")
		]
		[ PersistenceMode(PersistenceMode.InnerProperty) ] 
		public Padding Padding
		{
			get
			{
				if ( this.padding == null )
				{
					this.padding = new Padding();
					// A child created after tracking has started must track right away, or changes
					// made to it in this request would not be saved.
					if ( this.IsTrackingViewState )
						( (IStateManager)this.padding ).TrackViewState();
				}

				return padding;
			}
		}

		/// <summary>
		/// Indicates if the Padding property needs to be persisted.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ] 
		protected bool ShouldSerializePadding() 
		{ 
			return ((this.padding != null) && (!this.padding.IsEmpty())); 
		}

		/// <summary>
		/// Resets the Padding.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ] 
		public void ResetPadding() 
		{
			if ( this.padding != null )
			{
				this.padding.Reset();
				this.UpdateDesigner( "Padding" );
			}
		}
		#endregion
		#region BorderDetails
		/// <summary>
		/// BorderDetails returns the BorderDetails object; use this object to set border settings such as line style, color and width.
		/// </summary>
		[
			LocalizedCategory("LC_Appearance"),
			LocalizedDescription("LD_TextEdit_BorderDetails"),
			PersistenceMode(PersistenceMode.InnerProperty)
		]
		public BorderDetails BorderDetails 
		{
			get 
			{
				if (this.borderDetails == null) 
				{
					this.borderDetails = new BorderDetails();
					if (IsTrackingViewState) ((IStateManager)this.borderDetails).TrackViewState();
				}
				return this.borderDetails; 
			}
		}
		/// <summary>
		/// Determine whether the BorderDetails property needs to be persisted.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ] 
		protected bool ShouldSerializeBorderDetails() 
		{ 
			return ((this.borderDetails != null) && (!this.borderDetails.IsEmpty())); 
		}
		/// <summary>
		/// Reset the BorderDetails property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ] 
		public void ResetBorderDetails() 
		{
			if (this.borderDetails != null) 
			{
				borderDetails.Reset();
				UpdateDesigner("BorderDetails"); 
			}
		}
		#endregion
		#region CopyToStyle
		internal void CopyToStyle(Infragistics.WebUI.Shared.Style style)
		{
			// Everything is reset first, so settings left over from an earlier copy do not
			// survive. Border and padding are copied only when those objects exist.
			style.Reset();
			// Call CopyFrom to copy the entire style
			style.CopyFrom((System.Web.UI.WebControls.Style)this.ControlStyle);
				
			if (this.borderDetails != null) 
				style.BorderDetails.CopyFrom(borderDetails);

			// Copy padding
			if (this.padding != null) 
				style.Padding.Copy(padding);
		}
		#endregion
		#region AutoPostBack

		/// <summary>
		/// Gets/Sets a value indicating whether a postback operation should occur when a value is changed.
		/// </summary>
		[
		LocalizedCategory("LC_Behavior"),
		LocalizedDescription("LD_TextEdit_AutoPostBack"),
		DefaultValue( false )
		]
		public bool AutoPostBack 
		{ 
			get 
			{ 
				object  objs = ViewState[AutoPostBackID];
				if(!(objs is bool))
					return false;
				return (bool)objs;
			}			
			set 
			{ 
				ViewState[AutoPostBackID]=value; 
			}
		}
		
		#endregion
		#region ReadOnly

		/// <summary>
		/// Gets or sets a value indicating whether the content of the TextEdit is read-only.
		/// </summary>
		[
		LocalizedCategory("LC_Behavior"),
		LocalizedDescription("LD_TextEdit_ReadOnly"),
		DefaultValue( false )
		]
		public bool ReadOnly 
		{ 
			get 
			{ 
				object  objects = ViewState[ReadOnlyID];
				if(!(objects is bool))
					return false;
				return (bool)objects;
			}
			
			set 
			{ 
				ViewState[ReadOnlyID]=value; 
			}
		}
		#endregion
		#region UseBrowserDefaults

		/// <summary>
		/// Gets/Sets a value indicating whether to make use colors of the browser.
		/// </summary>
		[
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_TextEdit_UseBrowserDefaults"),
		DefaultValue( true )
		]
		public bool UseBrowserDefaults 
		{ 
			get 
			{ 
				object  objs = ViewState[UseBrowserDefaultsID];
				if(!(objs is bool))
					return true;
				return (bool)objs;
			}			
			set 
			{ 
				ViewState[UseBrowserDefaultsID]=value; 
			}
		}
		#endregion
		/// <summary>
		/// Determines whether the WebTextEdit control will allow input of characters via ALT + digit sequence.
		/// </summary>
		[
		LocalizedCategory("LC_Behavior"),
		LocalizedDescription("LD_TextEdit_AllowAltPlusDigits"),
		DefaultValue( true )
		]	
		public virtual bool AllowAltPlusDigits
		{
			get 
			{ 
				object  objs = ViewState[AllowAltPlusDigitsID];
				if(!(objs is bool))
					return true;
				return (bool)objs;
			}			
			set 
			{ 
				ViewState[AllowAltPlusDigitsID]=value; 
			}
		}
		#region HideEnterKey

		/// <summary>
		/// Gets/Sets a value indicating whether the client-side Enter key will submit the form.
		/// </summary>
		[
		LocalizedCategory("LC_Behavior"),
		LocalizedDescription("LD_TextEdit_HideEnterKey"),
		DefaultValue( false )
		]	
		public bool HideEnterKey
		{
			get 
			{  
				object  objs = ViewState[HideEnterKeyID];				
				if(!(objs is bool))
					return false;
				return (bool)objs;
			}
			set 
			{ 
				ViewState[HideEnterKeyID]=value; 
			}
		}
		#endregion

		#region MaxLength
				
		/// <summary>
		/// Gets or sets the maximum number of characters the user can type into the text box.
		/// </summary>
		[
		LocalizedCategory("LC_Behavior"),
		LocalizedDescription("LD_TextEdit_MaxLength"),
		DefaultValue( 0 )
		]
		public virtual int MaxLength 
		{ 
			get 
			{
				object objs = ViewState[MaxLengthID];
				if(!(objs is int))
					return 0;
				return (int)objs;
			}
			set 
			{
				ViewState[MaxLengthID]=value; 
			}
		}
		#endregion

		#region PasswordMode

		/// <summary>
		/// Gets or sets a value indicating whether the content of the TextEdit is meant to be a password.
		/// </summary>
		[
		LocalizedCategory("LC_Behavior"),
		LocalizedDescription("LD_TextEdit_PasswordMode"),
		DefaultValue( false )
		]
		public virtual bool PasswordMode 
		{ 
			get 
			{ 
				object  objects = ViewState[PasswordModeID];
				if(!(objects is bool))
					return false;
				return (bool)objects;
			}
			
			set 
			{ 
				ViewState[PasswordModeID]=value; 
			}
		}
		#endregion
		#region Text

		#region Value
		/// <summary>
		/// Gets or sets the contents of the editor.
		/// </summary>
		[ 
			Bindable( true ),
			LocalizedCategory("LC_Data"),
			LocalizedDescription("LD_TextEdit_Value"),
			DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
			TypeConverter( typeof( System.ComponentModel.StringConverter ) ) 
		]
		public virtual object Value {
			get { return this.Text; }
			set 
			{ 
				// Null is stored as an empty string, and any other object as its ToString result.
				this.Text = value == null ? "" : value.ToString();
				this.UpdateDesigner( "Text" );
			}
		}
		#endregion
		/// <summary>
		/// Gets or sets the contents of the TextEdit as a string.
		/// </summary>
		[ 
		LocalizedCategory("LC_Data"),
		LocalizedDescription("LD_TextEdit_Text")
		]
		public virtual string Text 
		{ 
			get 
			{ 
				return this.PersistantText; 
			}			
			set 
			{ 
				this.PersistantText = value; 
			}
		}

		/// <summary>
		/// ShouldSerializeText
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected virtual bool ShouldSerializeText() 
		{
			return ( this.Text.Length > 0 );
		} 
		/// <summary>
		/// ResetText()
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public virtual void ResetText() 
		{
			this.Text = System.String.Empty;
			this.UpdateDesigner( "Text" );
		} 

		/// <summary>
		/// PersistantText
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ), Browsable( false ) ]
		protected virtual string PersistantText 
		{ 
			get 
			{ 
				string text = this.ViewState[TextID] as string;
				return ( text == null ? System.String.Empty : text );
			}			
			set 
			{ 
				if ( value == null )
					value = System.String.Empty;
				else if ( this.editType >= 4 && this.editType <= 6 )
                    value = value.ToUpper( System.Globalization.CultureInfo.InvariantCulture );

				if ( value != null )
					this.ViewState[TextID] = value;
				this.UpdateDesigner0();
			}
		}
		#endregion
		#region Nullable

		/// <summary>
		/// Gets/Sets a value indicating whether the WebTextEdit supports null (DBNull.Value) values.
		/// </summary>
		[
		Browsable( false ),
		EditorBrowsable( EditorBrowsableState.Never ),
		LocalizedCategory("LC_Behavior"),
		LocalizedDescription("LD_TextEdit_Nullable"),
		DefaultValue( true )
		]	
		public virtual bool Nullable
		{
			get 
			{  
				object  objs = ViewState[NullableID];
				if(!(objs is bool))
					return true;
				return (bool)objs;
			}
			set 
			{ 
				ViewState[NullableID]=value; 
			}
		}
		#endregion
		#region SpinWrap

		/// <summary>
		/// Gets/Sets a value indicating whether the wrap around spin focus.
		/// </summary>
		[
		Browsable( false ),
		EditorBrowsable( EditorBrowsableState.Never ),
		LocalizedCategory("LC_Behavior"),
		LocalizedDescription("LD_TextEdit_SpinWrap"),
		DefaultValue( false )
		]	
		public virtual bool SpinWrap
		{
			get 
			{  
				object objs = ViewState[SpinWrapID];
				if(!(objs is bool))
					return false;
				return (bool)objs;
			}
			set 
			{ 
				ViewState[SpinWrapID]=value; 
			}
		}
		#endregion
		#region HorizontalAlign

		/// <summary>
		/// Gets/Sets the setting from ContentAlign
		/// </summary>
		[
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_TextEdit_HorizontalAlign"),
		DefaultValue( HorizontalAlign.NotSet ),
		]
		public virtual HorizontalAlign HorizontalAlign 
		{ 
			get 
			{ 
				object nob = ViewState[HorizontalAlignID];
				if (!(nob is HorizontalAlign)) 
					return HorizontalAlign.NotSet;
				return (HorizontalAlign)nob;
			}			
			set 
			{
				ViewState[HorizontalAlignID] = value;
			}
		}
		#endregion
		#region SelectionOnFocus

		/// <summary>
		/// Gets/Sets a setting for selection on focus.
		/// </summary>
		[
		LocalizedCategory("LC_Behavior"),
		LocalizedDescription("LD_TextEdit_SelectionOnFocus"),
		DefaultValue( SelectionOnFocus.CaretToEnd )
		]
		public virtual SelectionOnFocus SelectionOnFocus {
			get {
				object nob = ViewState[SelectionOnFocusID];
				if ( !(nob is SelectionOnFocus) ) 
					return SelectionOnFocus.CaretToEnd;
				return (SelectionOnFocus)nob;
			}
			set {
				ViewState[SelectionOnFocusID] = value;
			}
		}
		#endregion
		#region CellSpacing

		/// <summary>
		/// Gets/Sets a value representing cell spacing.
		/// </summary>
		[
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_TextEdit_CellSpacing"),
		DefaultValue( 0 )
		]
		public int CellSpacing
		{
			get 
			{ 
				object nob = ViewState[CellSpacingID];
				if (!(nob is int)) 
					return 0;
				return (int)nob;
			}			
			set 
			{ 
				ViewState[CellSpacingID]=value; 
			}
		}
		#endregion
		#region ClientSideEvents

		/// <summary>
		/// ClientSideEvents
		/// </summary>
		[
		LocalizedCategory("LC_Behavior"),
		LocalizedDescription("LD_TextEdit_ClientSideEvents"),
		PersistenceMode(PersistenceMode.InnerProperty),
		TypeConverter( typeof( System.ComponentModel.ExpandableObjectConverter ) )
		]
		public ClientSideEvents ClientSideEvents 
		{
			get 
			{
				if (this.clientSideEvents == null) 
					this.clientSideEvents = new ClientSideEvents(IsTrackingViewState);
				return this.clientSideEvents;
			}
		}
		/// <summary>
		/// ShouldSerializeClientSideEvents
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ] 
		protected bool ShouldSerializeClientSideEvents() 
		{
			return this.clientSideEvents != null && this.clientSideEvents.HasData();
		}
		/// <summary>
		/// ResetClientSideEvents
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ] 
		public void ResetClientSideEvents() 
		{
			if ( this.clientSideEvents != null ) 
			{
				this.clientSideEvents.Reset();
				Infragistics.WebUI.Shared.Style.UpdateDesigner( this, "ClientSideEvents" );
			}
		}
		#endregion
		#region ButtonsAppearance

		/// <summary>
		/// ButtonsAppearance
		/// </summary>
		[
			LocalizedCategory("LC_Appearance"),
			LocalizedDescription("LD_TextEdit_ButtonsAppearance"),
			PersistenceMode(PersistenceMode.InnerProperty),
			TypeConverter( typeof( System.ComponentModel.ExpandableObjectConverter ) ) 
		]
		public ButtonsAppearance ButtonsAppearance 
		{
			get 
			{
				if (this.buttonsAppearance == null) 
					this.buttonsAppearance = new ButtonsAppearance(this, IsTrackingViewState);
				return this.buttonsAppearance;
			}
		}
		/// <summary>
		/// ShouldSerializeButtonsAppearance
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ] 
		protected bool ShouldSerializeButtonsAppearance() 
		{
			return this.buttonsAppearance != null && this.buttonsAppearance.HasData();
		}
		/// <summary>
		/// ResetButtonsAppearance
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ] 
		public void ResetButtonsAppearance() 
		{
			if ( this.buttonsAppearance != null ) 
			{
				this.buttonsAppearance.Reset();
				Infragistics.WebUI.Shared.Style.UpdateDesigner( this, "ButtonsAppearance" );
			}
		}
		#endregion
		#region SpinButtons

		/// <summary>
		/// SpinButtons
		/// </summary>
		[
			Browsable( false ),
			EditorBrowsable( EditorBrowsableState.Never ),
			LocalizedCategory("LC_Appearance"),
			LocalizedDescription("LD_TextEdit_SpinButtons"),
			PersistenceMode(PersistenceMode.InnerProperty),
			TypeConverter( typeof( System.ComponentModel.ExpandableObjectConverter ) )
		]
		public virtual SpinButtons SpinButtons 
		{
			get 
			{
				if (this.spinButtons == null) 
					this.spinButtons = new SpinButtons(this, IsTrackingViewState);
				return this.spinButtons;
			}
		}
		/// <summary>
		/// ShouldSerializeSpinButtons
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ] 
		protected bool ShouldSerializeSpinButtons() 
		{
			return this.spinButtons != null && this.spinButtons.HasData();
		}
		/// <summary>
		/// ResetSpinButtons
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ] 
		public void ResetSpinButtons() 
		{
			if ( this.spinButtons != null ) 
			{
				this.spinButtons.Reset();
				Infragistics.WebUI.Shared.Style.UpdateDesigner( this, "SpinButtons" );
			}
		}

		#endregion
		#region StylePreset

		/// <summary>
		/// Gets or sets the style preset that determines the appearance of the WebTextEdit.
		/// </summary>
		[ 
			LocalizedCategory("LC_Appearance"),
			LocalizedDescription("LD_TextEdit_StylePreset"),
			DefaultValue( StylePreset.NoChange ),
			DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) 
		]
		public StylePreset StylePreset 
		{
			get 
			{
				return this.stylePreset;
			}
			set 
			{
				// The field is assigned before the preset is applied, so the preset code sees the
				// new value through the getter.
				StylePresetFromCode.Preset( this, this.stylePreset = value, true );
			}
		}

		/// <summary>
		/// Gets About Info
		/// </summary>
		[ 
			LocalizedCategory("LC_Design"),
			LocalizedDescription("LD_TextEdit_About"),
			Editor("Infragistics.WebUI.Shared.AboutDialogEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor)),
			ParenthesizePropertyName(true),
			DesignOnly( true ),
			DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
			EditorBrowsable( EditorBrowsableState.Never )
		]
		public object About { get {return null;} }

		#endregion
		#endregion

		/// <summary>
		/// Returns the license
		/// </summary>
		UltraLicense IUltraLicensedComponent.License
		{
			get
			{
				return this.license;
			}
		}



		#region New Properties
		#region BrowserTarget

		/// <summary>
		/// Gets/Sets the browser target.
		/// </summary>
		[ 
		LocalizedCategory("LC_Behavior"),
		LocalizedDescription("LD_TextEdit_BrowserTarget"),
		DefaultValue( BrowserTarget.Auto ) 
		]
		public BrowserTarget BrowserTarget 
		{
			get {
				object target = this.ViewState[BrowserTargetID];
				return target == null ? BrowserTarget.Auto : (BrowserTarget)target;
			}
			set 
			{
				this.ViewState[BrowserTargetID] = value;
				this.renderer = null;
			}
		}
		#endregion
		#region JavaScriptFile

		/// <summary>
		/// Gets/Sets a value respresenting the filename for the main script file.
		/// </summary>
		[
		LocalizedCategory("LC_JavaScriptFiles"),
		LocalizedDescription("LD_TextEdit_JavaScriptFileName"),
		DefaultValue( DefJavaScript )
		]
		public string JavaScriptFileName 
		{ 
			get 
			{ 
				object  objs = ViewState[JavaScriptID];
				// A stored path is trimmed before use. If nothing is stored, the default path is
				// returned.
				return objs is string ? ((string)objs).Trim() : DefJavaScript;
			}			
			set 
			{ 
				ViewState[JavaScriptID]=value; 
			}
		}
		#endregion
		#region JavaScriptFileCommon

		/// <summary>
		/// Gets/Sets a value respresenting the filename for the common script file.
		/// </summary>
		[
		LocalizedCategory("LC_JavaScriptFiles"),
		LocalizedDescription("LD_TextEdit_JavaScriptFileNameCommon"),
		DefaultValue( DefJavaScriptCommon )
		]
		public string JavaScriptFileNameCommon
		{ 
			get 
			{ 
				object  objs = ViewState[JavaScriptCommonID];
				return objs is string ? ((string)objs).Trim() : DefJavaScriptCommon;
			}			
			set 
			{ 
				ViewState[JavaScriptCommonID]=value; 
			}
		}
		#endregion

		#region ImageDirectory

		/// <summary>
		/// Gets/Sets a value representing the virtual path of the image directory
		/// </summary>
		[
		LocalizedCategory("LC_Images"),
		LocalizedDescription("LD_TextEdit_ImageDirectory"),
		DefaultValue( DefImageDirectory )
		]
		public string ImageDirectory 
		{ 
			get 
			{ 
				object  objs =ViewState[ImageDirectoryID];
				return objs is string ? ((string)objs).Trim() : DefImageDirectory;
			}
			set 
			{ 
				ViewState[ImageDirectoryID]=value; 
			}
		}
		#endregion
		#region Section508Compliant

		/// <summary>
		/// Gets/Sets a value representing Section 508 Compliant Support on the client.
		/// </summary>
		[
		LocalizedCategory("LC_Behavior"),
		LocalizedDescription("LD_TextEdit_Section508Compliant"),
		DefaultValue( false )
		]
		public bool Section508Compliant 
		{
			get 
			{ 
				object  objs = ViewState[Section508CompliantID];
				if(!(objs is bool))
					return false;
				return (bool)objs;
			}			
			set 
			{ 
				ViewState[Section508CompliantID]=value; 
			}
		}
		#endregion


		#endregion
		/// <summary>
		/// UpdateDesigner
		/// </summary>
		internal void UpdateDesigner(string propName) 
		{ 
			Infragistics.WebUI.Shared.Style.UpdateDesigner( this, propName );
		}
		private Infragistics.WebUI.Shared.Style CreateStyle( string propName ) 
		{
			Infragistics.WebUI.Shared.Style style = new Infragistics.WebUI.Shared.Style(IsTrackingViewState);
			style.SetDesignerOwner(this, propName);

			return style;
		}
		/// <summary>
		/// UpdateDesigner0
		/// </summary>
		protected virtual void UpdateDesigner0()
		{
			UpdateDesigner("Text");
			UpdateDesigner("Value");
		}
		#region IProvidesEmbeddableEditor Members

		string IProvidesEmbeddableEditor.EditorID
		{
			get
			{
				return this.ID;
			}
		}

		string IProvidesEmbeddableEditor.EditorClientID
		{
			get
			{
				this.InitID();
				// Up-level clients address the "igtxt"-prefixed editor object. Down-level clients
				// use the plain html id.
				return this.IsRenderUp() ? this.editorID : this.htmlID;
			}
		}

		/// <summary>
		/// Determines whether the editor can edit the specified value type. Returns true if it can, otherwise false.
		/// </summary>
		/// <param name="type">Type of the value for which to check editability.</param>
		/// <returns>True if the referenced class can edit data of the type specified by the type parameter, otherwise false.</returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public virtual bool CanEditType( System.Type type )
		{
			// Only exact System.String is editable. Null and derived types are rejected.
			return type != null && type.Equals( typeof( System.String ) );
		}

		/// <summary>
		/// Determines whether the renderer can render the specified value type. Returns true if it can, otherwise false.
		/// </summary>
		/// <param name="type">Type of the value for which to check renderability.</param>
		/// <returns>True if the renderer can render the specified value type, otherwise false.</returns>
		/// <remarks>
		/// <para class="body">The default implementation returns the result of calling CanEditType since WebTextEdit only supports strings.</para>
		/// </remarks>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public virtual bool CanRenderType( System.Type type )
		{
			return this.CanEditType( type );
		}

		/// <summary>
		/// Returns a literal that can be printed out to represent the current value
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <returns>A String value that is a representation of the value.</returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public virtual string RenderValue( object value )
		{
			return value != null ? value.ToString() : System.String.Empty;
		}

		#endregion
		object IGetClientSideEvents.GetClientSideEvents()
		{
			return this.ClientSideEvents;
		}

		string IGetClientSideEvents.GetClientSideControlName()
		{
			return this.ID;
		}

		/// <summary>
		/// Helper function to render extra information on up-level client.
		/// </summary>
		/// <param name="str">StringBuilder to build information.</param>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public virtual void RenderProps( StringBuilder str )
		{
			// The text is written as a quoted script string literal, with backslashes, double
			// quotes, line breaks and '<' escaped.
			str.Append( '"' ).Append( WebTextEdit.ToClientString( this.Text ).Replace( "\r", "\\r" ).Replace( "\n", "\\n" ).Replace( "\u2028", "\\u2028" ).Replace( "\u2029", "\\u2029" ).Replace( "<", "\\x3C" ) ).Append( '"' );
		}

		#region Internal methods - view states
		/// <summary>
		/// Load view state.
		/// </summary>
		/// <param name="savedState">Saved state bag.</param>
		protected override void LoadViewState(Object savedState) 
		{
			if (savedState == null) return;

			object[] states = null;
			if (savedState is Pair) 
			{
				object second = ((Pair)savedState).Second;
				if (second != null && second is object[]) 
				{
					states = (object[])second;
					// Child states travel in the Pair's second slot as a six-element array whose
					// last element holds the base control's own second-slot state. That element is
					// moved back into the Pair and cleared before the base class sees it. Any
					// other array length means the base had no second-slot state.
					if (states.Length == 6) {
						second = states[5];
						states[5] = null;
					} else 
						second = null;

					((Pair)savedState).Second = second;
				}
				// The base loader is only called when either half of the Pair still carries data.
				// This avoids handing it a Pair that is empty after the child array was removed.
				if (((Pair)savedState).First != null || second != null) 
					base.LoadViewState(savedState);
			} 
			else if (savedState is Object[]) 
			{
				// This two-element array is the shape written by SaveViewState when the base state
				// is neither null nor a Pair. Slot 0 is the base state and slot 1 is the
				// child-state array, which may be null.
				Object[] savedStates = (Object[])savedState;
				if (savedStates.Length == 2) 
				{
					if (savedStates[1] is Object[]) states = (object[])savedStates[1];
					base.LoadViewState(savedStates[0]);
				}
			}

			if (states == null) return;

			// The slot order must match SaveViewState: border, buttons, spin, client events,
			// padding. The array may be shorter than five when trailing child states were empty,
			// and null slots are skipped. Touching a property getter here creates that child
			// object.
			object savedState0;
			int n = 0;
			// A non-null child state forces creation of that child, even if nothing on the page
			// has used it yet.
			if (states.Length > n && (savedState0 = states[n]) != null) ((IStateManager)this.BorderDetails).LoadViewState(savedState0);
			n++;
			if (states.Length > n && (savedState0 = states[n]) != null) ((IStateManager)this.ButtonsAppearance).LoadViewState(savedState0);
			n++;
			if (states.Length > n && (savedState0 = states[n]) != null) ((IStateManager)this.SpinButtons).LoadViewState(savedState0);
			n++;
			if (states.Length > n && (savedState0 = states[n]) != null) ((IStateManager)this.ClientSideEvents).LoadViewState(savedState0);
			n++;
			if (states.Length > n && (savedState0 = states[n]) != null) ((IStateManager)this.Padding).LoadViewState(savedState0);
		}
		/// <summary>
		/// Convert state to a string.
		/// </summary>
		/// <returns></returns>
		protected override Object SaveViewState() 
		{
			object[] states = null;

			// The array has six slots: five child states plus one spare. The spare carries the
			// base Pair's Second when that must be nested alongside the child states.
			object[] tempStates = new object[6];
			int n = 0;
			tempStates[n++] = this.borderDetails == null ? null : ((IStateManager)this.borderDetails).SaveViewState();
			tempStates[n++] = this.buttonsAppearance == null ? null : ((IStateManager)this.buttonsAppearance).SaveViewState();
			tempStates[n++] = this.spinButtons == null ? null : ((IStateManager)this.spinButtons).SaveViewState();
			tempStates[n++] = this.clientSideEvents == null ? null : ((IStateManager)this.clientSideEvents).SaveViewState();
			tempStates[n++] = this.padding == null ? null : ((IStateManager)this.padding).SaveViewState();

			while ( n-- > 0 && tempStates[n] == null ) ;
			if ( n >= 0 ) 
			{
				states = new object[(uint)( n = checked( n + 1 ) )];
				while ( n-- > 0 ) states[n] = tempStates[n];
			}

			object obj = base.SaveViewState();

			if (obj == null) 
			{
				if (states == null) return null;
				return new Pair( null, states );
			}
			else if ( obj is Pair ) 
			{
				// When the base Pair already uses Second, the full six-slot array replaces it,
				// with the base value stored in slot 5. LoadViewState recognises this case by the
				// length of 6.
				if (((Pair)obj).Second != null) 
				{
					tempStates[5] = ((Pair)obj).Second;
					((Pair)obj).Second = tempStates;
				}
				else 
				{
					((Pair)obj).Second = states;
				}

				return obj;
			}
			else
			{
				// Here a non-Pair base state is wrapped as [base, children]. LoadViewState handles
				// this shape in its object[] branch.
				object[] savedStates = new object[2];
				savedStates[0] = obj;
				savedStates[1] = states;
				return savedStates;
			}
		}
		/// <summary>
		/// Monitor whether ViewState changed/
		/// </summary>
		protected override void TrackViewState() 
		{
			// Children created before tracking began start tracking here. Children created later
			// are set to track inside their own getters.
			base.TrackViewState();
			if (this.borderDetails != null) ((IStateManager)this.borderDetails).TrackViewState();
			if (this.buttonsAppearance != null) ((IStateManager)this.buttonsAppearance).TrackViewState();
			if (this.spinButtons != null) ((IStateManager)this.spinButtons).TrackViewState();
			if (this.clientSideEvents != null) ((IStateManager)this.clientSideEvents).TrackViewState();
			if (this.padding != null) ((IStateManager)padding).TrackViewState();
		}
		/// <summary>
		/// Bug #EMB002062, #UWC947, #UWC807
		/// Need to expose ViewState bag for sub-classes to serialize/restore their state
		/// </summary>
		/// <returns></returns>
		internal StateBag GetBag()
		{
			return this.ViewState;
		}
		#endregion
		#region Render
		/// <summary>
		/// Render control on Html Level.
		/// </summary>
		/// <param name="output">Output writer.</param>
		protected override void Render(HtmlTextWriter output) 
		{
			this.InitID();

			if (!this.IsDesign)
				this.BeforeRenderToClient();

			this.GetRenderer().Render(output);
		}

		/// <summary>
		/// Called prior to rendering.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Never) ] 
		protected virtual void BeforeRenderToClient()
		{
		}
		internal bool IsAutoPostCustomButton() 
		{
			return !( this.customButtonPressHandler == null );
		}

		internal bool IsAutoPostEnterKey() 
		{
			return !( this.enterKeyPressHandler == null );
		}
		#endregion
		#region OnPreRender
		/// <summary>
		/// Override OnPreRender to register postback invokation.
		/// </summary>
		/// <param name="e">Event argument.</param>
		protected override void OnPreRender(EventArgs e) 
		{
			base.OnPreRender(e);
			this.InitID();
            
			// fill in values for the client detection
			this.designMode = this.client.FillValues( this, this.IsDesign );

			if (!this.IsDesign) 
				this.isBad = this.client.IsMac || ( !this.client.IsIE && !this.client.IsNetscape );

			System.Web.UI.Page page = this.Page;
			if (page != null) 
			{
				// Postback and raise-event registration happen only at run time, never under a
				// design-time site.
				if (base.Site == null || !base.Site.DesignMode) 
				{
					// We really want to allow events between client-sides
					page.RegisterRequiresRaiseEvent(this);
					page.RegisterRequiresPostBack(this);

					// We really want to allow events between client-sides
					string cs = page.GetPostBackEventReference(this);
					// The event reference is fetched only for its side effect, and the variable is
					// reused right away for the script path.
					cs = this.JSFile;
					if ( cs == null )
						return;

					Infragistics.WebUI.Shared.Util.ClientScript.ResolveAndRegisterClientScriptInclude( WebTextEdit.DefJavaScript, string.Empty, cs, WebTextEdit.DefJavaScriptFile, this, "IGTxt" );

					cs = this.JavaScriptFileNameCommon;
					// Short common-script names fall back to the default path, following the same
					// length rule as JSFile.
					if ( cs.Length < 4 )
						cs = WebTextEdit.DefJavaScriptCommon;
					Infragistics.WebUI.Shared.Util.ClientScript.RegisterCommonScriptResource( page, cs );
				}
			}
		}
		#endregion
		private RendererBase GetRenderer() 
		{
			// The renderer is cached for the rest of the control's life. Setting BrowserTarget
			// clears it so that the next render chooses again.
			if (this.renderer != null) 
				return this.renderer;

			if (this.IsRenderUp()) 
				this.renderer = new RenderUpLevel(this);
			else 
				this.renderer = new RenderDownLevel(this);

			return this.renderer;
		}
		internal bool IsRenderUp() 
		{
			// An explicit UpLevel always wins. Otherwise up-level rendering needs both an up-level
			// client and a target other than DownLevel.
			return (int)this.BrowserTarget == (int)BrowserTarget.UpLevel ||
				(this.client.IsUpLevel && this.BrowserTarget != BrowserTarget.DownLevel);
		}
		internal string JSFile 
		{
			get
			{ 
				if ( ! this.IsRenderUp() )
					return null;
				string cs = this.JavaScriptFileName;
				if (cs.Length == 0) cs = DefJavaScript;

				// A name shorter than four characters is treated as unusable. With no script file,
				// OnPreRender stops before registering the scripts.
				return cs.Length < 4 ? null : cs;
			}
		}
		private void InitID() 
		{
			if (this.htmlID == null) 
			{
				this.htmlID = this.ClientID;
				// An empty ClientID becomes "x". In up-level mode an id that does not start with a
				// letter or digit gets an "x" prefix. The id is cached on first use, so a later
				// change of BrowserTarget does not rebuild it.
				if (this.htmlID.Length == 0) 
					this.htmlID = "x";
				else if (this.IsRenderUp() && !char.IsLetterOrDigit(this.htmlID[0]))
					this.htmlID = "x" + this.htmlID;
			}
		}
		internal string htmlPostID 
		{
			get 
			{
				this.InitID();
				// The up-level layout posts its value from a separate field with the "_p" suffix.
				// The down-level layout posts under the control's own id.
				return this.IsRenderUp() ? this.htmlID + "_p" : this.htmlID;
			}
		}
		internal string editorID 
		{
			get 
			{
				this.InitID();
				return "igtxt" + this.htmlID;
			}
		}
		void IPostBackEventHandler.RaisePostBackEvent(string eventArgument) 
		{
			// Adding trapping for the button press
			// from the client.
			if ("1".Equals(eventArgument)) OnCustomButtonPress();
			if ("2".Equals(eventArgument)) OnEnterKeyPress();
			// Argument "3" raises ValueChange only if the posted and old values still differ.
			// OnValueChange resets oldValue after it runs, so the same change does not fire twice
			// in one request.
			if ("3".Equals(eventArgument) && !Equal(this.postValue, this.oldValue)) this.OnValueChange();
		}
		bool IPostBackDataHandler.LoadPostData(string key, NameValueCollection names) 
		{
			// oldValue holds the value from before this postback. postValue is reset to it so that
			// events compare against a known baseline, even when no field was posted.
			this.oldValue = postValue = this.Value;
			string value = names[this.htmlPostID];
			if (value == null) return false;
			// In the up-level layout, a single character with code 30 marks the field as unchanged
			// on the client. SetPostValue receives old=true in that case and, by default, keeps
			// the current value.
			if (this.IsRenderUp()) this.SetPostValue(value, value.Length == 1 && (int)value[0] == 30);
			else this.Text = value;
			postValue = this.Value;
			// The return value says whether RaisePostDataChangedEvent should be queued. A pending
			// invalid value forces it, even if the text is unchanged.
			return this.invalidValue != null || !this.Equal(postValue, this.oldValue);
		}
		void IPostBackDataHandler.RaisePostDataChangedEvent() 
		{
			// invalidValue is cleared after each use, so an invalid-value notice never carries
			// over to a later postback.
			if (this.invalidValue != null) this.OnInvalidValue();
			this.invalidValue = null;
			if (!this.Equal(postValue, this.oldValue)) this.OnValueChange();
		}

		/// <summary>
		/// Set data on client.
		/// </summary>
		/// <param name="value">New value.</param>
		/// <param name="old">Whether old value supplied by client.</param>
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		protected virtual void SetPostValue(string value, bool old) 
		{
			if (!old) this.Value = value;
		}
		/// <summary>
		/// Compare object values.
		/// </summary>
		/// <param name="o1">First object to compare.</param>
		/// <param name="o2">Second object to compare.</param>
		/// <returns>Whether objects are equal.</returns>
		protected virtual bool Equal(object o1, object o2) 
		{
			if (o1 == null) return o2 == null;
			if (o2 == null) return o1 == null;
			// Values of the same IComparable type are compared by value. Otherwise the fallback is
			// reference equality, so two equal values of different types count as different.
			if (o1.GetType() == o2.GetType() && o1 is IComparable && ((IComparable)o1).CompareTo(o2) == 0) return true;
			return o1 == o2;
		}
		/// <summary>
		/// Raise <CODE>ValueChange</CODE> event.
		/// </summary>
		protected virtual void OnValueChange() 
		{
			if (this.valueChangeHandler == null) return;
			ValueChangeEventArgs e = new ValueChangeEventArgs(postValue, oldValue);
			this.valueChangeHandler(this, e);
			// A handler can cancel the change, which restores the previous value. oldValue is then
			// advanced so that later comparisons in this request see no change.
			if (e.Cancel) this.Value = oldValue;
			this.oldValue = postValue;
		}
		/// <summary>
		/// Raise <CODE>CustomButtonPress</CODE> event.
		/// </summary>
		protected virtual void OnCustomButtonPress() 
		{
			if (this.customButtonPressHandler != null) this.customButtonPressHandler(this, new EventArgs());
		}
		/// <summary>
		/// Raise <CODE>EnterKeyPress</CODE> event.
		/// </summary>
		protected virtual void OnEnterKeyPress() 
		{
			if (this.enterKeyPressHandler != null) this.enterKeyPressHandler(this, new EventArgs());
		}

		/// <summary>
		/// Raise <CODE>InvalidValue</CODE> event.
		/// </summary>
		protected virtual void OnInvalidValue() 
		{
		}
		internal string ImagePath(string img) 
		{
			return this.ImagePath(img, 0, 2, false);
		}
		internal string ImagePath(string img, int def, int but, bool enabled) 
		{
			StringBuilder sb = new StringBuilder(img);
			sb.Replace('\\', '/');
			int imgLen = sb.Length;
			if (imgLen > 0) 
			{
				// A path that starts with '.' or '/', or that has a ':' after its first character,
				// is returned as is, with only backslashes turned into forward slashes. The image
				// directory is not prefixed.
				if (sb[0] == '.' || sb[0] == '/' || img.IndexOf(':') > 0) return sb.ToString();
			}
			string imageDirectory = this.ImageDirectory;

			// With no image given, a default button image name is built. For example, but=2, def=2
			// and enabled=false give "ig_edit_01b.gif". A def of zero or less is treated as 1.
			if (imgLen == 0) 
			{
				if (def <= 0) def = 1;
				sb.Append("ig_edit_").Append(but - 2);
				if (!enabled) sb.Append('1');
				if (def == 2) sb.Append('b');
				sb.Append(".gif");
			}
			// Only the built-in default directory is resolved through the shared helper. A
			// user-supplied directory is prefixed exactly as given.
			if ( DefImageDirectory.Equals( imageDirectory ) )
				imageDirectory = Infragistics.WebUI.Shared.Util.ClientScript.ResolveImageDirectory( imageDirectory, this );
			return sb.Insert(0, imageDirectory).ToString();
		}
		/// <summary>
		/// Returns text value to be send back to client.
		/// </summary>
		/// <returns>String value to be send back to client.</returns>
		[ EditorBrowsable(EditorBrowsableState.Never) ] 
		public virtual string GetClientText()
		{
			return this.Text;
		}
		
		/// <summary>
		/// Returns value to be used by client validator. Should be overridden, when needed.
		/// </summary>
		/// <returns>String value of validator.</returns>
		[ EditorBrowsable(EditorBrowsableState.Never) ] 
		public virtual string GetValidatorValue()
		{
			return this.Text;
		}
		/// <summary>
		/// ToClientString
		/// </summary>
		/// <param name="ch"></param>
		/// <returns></returns>
		internal static string ToClientString(char ch) 
		{
			// Backslash and double quote are escaped so the text can sit inside a double-quoted
			// script string.
			if ( ch == '\\' || ch == '"' )
				return "\\" + ch;
            
			return ch.ToString( System.Globalization.CultureInfo.InvariantCulture );
		}
		internal static string ToClientString(string s) 
		{
			// The loop runs backwards so that inserting a backslash does not shift indices that
			// are still to be scanned. For example, a"b becomes a\"b.
			for ( int i = s.Length - 1; i >= 0; i-- )
				if ( s[i] == '\\' || s[i] == '"' )
					s = s.Substring( 0, i ) + "\\" + s.Substring( i );
			return s;
		}
		internal static string ToElementValue(string s) 
		{
			// Only double quotes are encoded, so that the text fits inside a double-quoted HTML
			// attribute.
			return s.Replace( "\"", "&quot;" );
		}

		#endregion
		#region Dispose
		/// <summary>
		/// Dispose object
		/// </summary>
		public override void Dispose() 
		{
			if ( this.license != null ) 
				this.license.Dispose();
			// The license is cleared after disposal, so a second Dispose call skips it.
			this.license = null;
			base.Dispose();
		}
		#endregion
		internal bool IsDesign 
		{
			get 
			{
				if (this.designMode) return true;
				// A design-time site is remembered in designMode, so later checks do not need to
				// consult the site again.
				if (base.Site != null && base.Site.DesignMode) return this.designMode = true;
				return false;
			}
		}
	}
}
