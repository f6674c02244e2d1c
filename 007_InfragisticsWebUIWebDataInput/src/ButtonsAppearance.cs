/*
 * Holds the appearance settings of WebTextEdit buttons. Image URLs, tooltip, display side,
 * triangle images and stretching live in a private StateBag that is created on first use. Four
 * Style objects for the normal, hover, pressed and disabled states are each created the first time
 * their getter runs. SaveViewState stores the bag and the four styles as a positional array in
 * that order, trimmed of trailing nulls, and LoadViewState reads the same positions back.
 * TrackViewState forwards to the parts that already exist, and the lazy creators pass the tracking
 * flag on to parts made later.
 */
#region Using directives

using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI;
using Infragistics.WebUI.Shared;
using Infragistics.WebUI.Design;
using SR = Infragistics.WebUI.WebDataInput.Resources;

#endregion Using directives

namespace Infragistics.WebUI.WebDataInput
{
	#region ButtonsAppearance class

	/// <summary>
	/// Use this class to customize appearance of WebTextEdit buttons.
	/// </summary>
	public class ButtonsAppearance : IStateManager 
	{
		/// <summary>
		/// Set only by TrackViewState. The lazy ViewState getter and CreateStyle read it, so a bag
		/// or style created after tracking began is told to track as well.
		/// </summary>
		bool										isTrackingViewState = false;
		#region Class members
		#region ButtonDisabled
		/// <summary>
		/// Keys into the private bag, one per setting. Reset clears the whole bag instead of
		/// removing keys one by one, and SaveViewState saves the bag as a single unit.
		/// </summary>
		private const string CustomButtonImageUrlID				= "A";
		private const string CustomButtonHoverImageUrlID		= "B";
		private const string CustomButtonPressedImageUrlID		= "C";
		private const string CustomButtonDisabledImageUrlID		= "D";
		#endregion ButtonDisabled
		private const string CustomButtonDefaultTriangleImagesID= "E";
		private const string DisplayID							= "F";
		private const string StretchedImagesID					= "G";
		private const string CustomButtonTooltipID				= "H";

		/// <summary>
		/// Each stays null until its property getter runs. SaveViewState writes a null slot for a
		/// null field, and the ShouldSerialize, Reset and HasData members read the fields directly,
		/// so they never create a style.
		/// </summary>
		private Infragistics.WebUI.Shared.Style buttonStyle;
		private Infragistics.WebUI.Shared.Style buttonHoverStyle;
		private Infragistics.WebUI.Shared.Style buttonPressedStyle;
		private Infragistics.WebUI.Shared.Style buttonDisabledStyle;

		/// <summary>
		/// Passed to UpdateDesigner and SetDesignerOwner together with the name
		/// "ButtonsAppearance".
		/// </summary>
		private WebTextEdit owner;
		private StateBag viewState;
		#endregion
		#region Constructor
		/// <summary>
		/// With trackViewState true, tracking starts before any bag or style exists, so only the
		/// flag is set here and the lazy creators apply it later.
		/// </summary>
		internal ButtonsAppearance(WebTextEdit owner, bool trackViewState) {
			this.owner = owner;
			if (trackViewState) {
				((IStateManager)this).TrackViewState ();
			}
		}
		#endregion Constructor
		#region Element Properties

		#region ButtonDisabled
		

		[LocalizedDescription("LD_ButtonsAppearance_CustomButtonImageUrl")] 
		[DefaultValue("")]
		[EditorAttribute( typeof(FilePathUIEditor), 
						  typeof(UITypeEditor)
#pragma warning disable 1574
#pragma warning restore 1574
						  ) ]
		[NotifyParentProperty(true)]
		public string CustomButtonImageUrl {
			get {
				object val = this.ViewState[CustomButtonImageUrlID];
				// Missing, non-string and empty values all read back as "". Storing null through
				// the setter also reads back as "", which lets HasData test Length without a null
				// check.
				return (val is string && ((string)val).Length > 0 ) ? (string) val : "";
			}
			set {
				this.ViewState[CustomButtonImageUrlID] = value;
			}
		}
		[LocalizedDescription("LD_ButtonsAppearance_CustomButtonHoverImageUrl")] 
		[DefaultValue("")]
		[EditorAttribute( typeof(FilePathUIEditor), 
						  typeof(UITypeEditor)
#pragma warning disable 1574
#pragma warning restore 1574
						  ) ]
		[NotifyParentProperty(true)]
		public string CustomButtonHoverImageUrl {
			get {
				object val = this.ViewState[CustomButtonHoverImageUrlID];
				// Same empty-string fallback as CustomButtonImageUrl.
				return (val is string && ((string)val).Length > 0 ) ? (string) val : "";
			}
			set {
				this.ViewState[CustomButtonHoverImageUrlID] = value;
			}
		}

		[ EditorAttribute( typeof(FilePathUIEditor), 
						  typeof(UITypeEditor)
#pragma warning disable 1574
#pragma warning restore 1574
						  ) ]
		[LocalizedDescription("LD_ButtonsAppearance_CustomButtonPressedImageUrl")] 
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string CustomButtonPressedImageUrl {
			get {
				object val = this.ViewState[CustomButtonPressedImageUrlID];
				// Same empty-string fallback as CustomButtonImageUrl.
				return (val is string && ((string)val).Length > 0 ) ? (string) val : "";
			}
			set {
				this.ViewState[CustomButtonPressedImageUrlID] = value;
			}
		}
		[LocalizedDescription("LD_ButtonsAppearance_CustomButtonDisabledImageUrl")] 
		[DefaultValue("")]
		[EditorAttribute( typeof(FilePathUIEditor), 
						  typeof(UITypeEditor)
#pragma warning disable 1574
#pragma warning restore 1574
						  ) ]
		[NotifyParentProperty(true)]
		public string CustomButtonDisabledImageUrl {
			get {
				object val = this.ViewState[CustomButtonDisabledImageUrlID];
				// Same empty-string fallback as CustomButtonImageUrl.
				return (val is string && ((string)val).Length > 0 ) ? (string) val : "";
			}
			set {
				this.ViewState[CustomButtonDisabledImageUrlID] = value;
			}
		}

		[LocalizedDescription("LD_ButtonsAppearance_CustomButtonTooltip")] 
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string CustomButtonTooltip {
			get {
				object val = ViewState[CustomButtonTooltipID];
				// A null or empty tooltip reads as "" and counts as unset in HasData.
				return (val is string && ((string)val).Length > 0 ) ? (string) val : "";
			}
			set {
				this.ViewState[CustomButtonTooltipID] = value;
			}
		}

		#region ButtonStyle 
		/// <summary>
		/// Returns a reference to the Style that controls the buttons.
		/// </summary>
		[LocalizedDescription("LD_ButtonsAppearance_ButtonStyle"), 
		Editor(AssemblyRef.StyleEditor, 
#pragma warning disable 1574
			typeof(UITypeEditor)), 
#pragma warning restore 1574
		TypeConverter(typeof(ExpandableObjectConverter)), 
		NotifyParentProperty(true),
		PersistenceMode(PersistenceMode.InnerProperty)]
		public Infragistics.WebUI.Shared.Style ButtonStyle {
			get {
				// Reading this property, even without changing anything, creates the style. From
				// then on SaveViewState gives it a slot and TrackViewState forwards to it.
				if(this.buttonStyle == null) {
					buttonStyle = this.CreateStyle();
				}
				return buttonStyle;
			}
		}

		/// <summary>
		/// Do serialize cell style only if it has any property that differs from default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeButtonStyle() {
			// Passes the field rather than the property, so asking whether to serialize does not
			// create a style.
			return Infragistics.WebUI.Shared.Style.HasData( this.buttonStyle );
		}

		/// <summary>
		/// Resets Style property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetButtonStyle() {
			// A style that was never created has nothing to reset, so the designer is not notified
			// either.
			if(this.buttonStyle != null) { 
				this.buttonStyle.Reset();
				this.UpdateDesigner();
			}
		}
		#endregion ButtonStyle

		#region ButtonHoverStyle 
		/// <summary>
		/// Returns a reference to the Style that controls the buttons in hover state.
		/// </summary>
		[LocalizedDescription("LD_ButtonsAppearance_ButtonHoverStyle"), 
		Editor(AssemblyRef.StyleEditor, 
#pragma warning disable 1574
			typeof(UITypeEditor)), 
#pragma warning restore 1574
		TypeConverter(typeof(ExpandableObjectConverter)), 
		NotifyParentProperty(true),
		PersistenceMode(PersistenceMode.InnerProperty)]
		public Infragistics.WebUI.Shared.Style ButtonHoverStyle {
			get {
				if(this.buttonHoverStyle == null) {
					// Created lazily, the same way as ButtonStyle.
					buttonHoverStyle = this.CreateStyle();
				}
				return buttonHoverStyle;
			}
		}

		/// <summary>
		/// Do serialize cell style only if it has any property that differs from default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeButtonHoverStyle() {
			return Infragistics.WebUI.Shared.Style.HasData( this.buttonHoverStyle );
		}

		/// <summary>
		/// Resets Style property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetButtonHoverStyle() {
			// Skipped when the style was never created, as in ResetButtonStyle.
			if(this.buttonHoverStyle != null) { 
				this.buttonHoverStyle.Reset();
				this.UpdateDesigner();
			}
		}
		#endregion ButtonHoverStyle

		#region ButtonPressedStyle 
		/// <summary>
		/// Returns a reference to the Style that controls the buttons in pressed state.
		/// </summary>
		[LocalizedDescription("LD_ButtonsAppearance_ButtonPressedStyle"), 
		Editor(AssemblyRef.StyleEditor, 
#pragma warning disable 1574
			typeof(UITypeEditor)), 
#pragma warning restore 1574
		TypeConverter(typeof(ExpandableObjectConverter)), 
		NotifyParentProperty(true),
		PersistenceMode(PersistenceMode.InnerProperty)]
		public Infragistics.WebUI.Shared.Style ButtonPressedStyle {
			get {
				if(this.buttonPressedStyle == null) {
					// Created lazily, the same way as ButtonStyle.
					buttonPressedStyle = this.CreateStyle();
				}
				return buttonPressedStyle;
			}
		}

		/// <summary>
		/// Do serialize cell style only if it has any property that differs from default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeButtonPressedStyle() {
			return Infragistics.WebUI.Shared.Style.HasData( this.buttonPressedStyle );
		}

		/// <summary>
		/// Resets Style property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetButtonPressedStyle() {
			// Skipped when the style was never created, as in ResetButtonStyle.
			if(this.buttonPressedStyle != null) { 
				this.buttonPressedStyle.Reset();
				this.UpdateDesigner();
			}
		}
		#endregion ButtonPressedStyle
		#region ButtonDisabledStyle 
		/// <summary>
		/// Returns a reference to the Style that controls the buttons in disabled state.
		/// </summary>
		[LocalizedDescription("LD_ButtonsAppearance_ButtonDisabledStyle"), 
		Editor(AssemblyRef.StyleEditor, 
#pragma warning disable 1574
			typeof(UITypeEditor)), 
#pragma warning restore 1574
		TypeConverter(typeof(ExpandableObjectConverter)), 
		NotifyParentProperty(true),
		PersistenceMode(PersistenceMode.InnerProperty)]
		public Infragistics.WebUI.Shared.Style ButtonDisabledStyle {
			get {
				if(this.buttonDisabledStyle == null) {
					// Created lazily, the same way as ButtonStyle.
					buttonDisabledStyle = this.CreateStyle();
				}
				return buttonDisabledStyle;
			}
		}

		/// <summary>
		/// Do serialize cell style only if it has any property that differs from default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeButtonDisabledStyle() {
			return Infragistics.WebUI.Shared.Style.HasData( this.buttonDisabledStyle );
		}

		/// <summary>
		/// Resets Style property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetButtonDisabledStyle() {
			// Skipped when the style was never created, as in ResetButtonStyle.
			if(this.buttonDisabledStyle != null) { 
				this.buttonDisabledStyle.Reset();
				this.UpdateDesigner();
			}
		}
		#endregion ButtonDisabledStyle
		#endregion ButtonDisabled

		/// <summary>
		/// Stretched Images.
		/// </summary>
		[DefaultValue(false)]
		[LocalizedDescription("LD_ButtonsAppearance_StretchedImages")] 
		[NotifyParentProperty(true)]
		public bool StretchedImages {
			get {
				object val = this.ViewState[StretchedImagesID];
				// Anything other than a stored bool, including a missing key, reads as false.
				return (val is bool) ? (bool) val : false;
			}
			set {
				this.ViewState[StretchedImagesID] = value;
			}
		}

		/// <summary>
		/// Used for customization of default triangle images
		/// </summary>
		[LocalizedDescription("LD_ButtonsAppearance_CustomButtonDefaultTriangleImages")] 
		[DefaultValue(DefaultTriangleImages.Normal1), NotifyParentProperty(true)]
		public DefaultTriangleImages CustomButtonDefaultTriangleImages {
			get {
				object val = this.ViewState[CustomButtonDefaultTriangleImagesID];	
				// Falls back to Normal1, the same value the DefaultValue attribute names and the
				// value HasData treats as unset.
				return (val is DefaultTriangleImages) ? (DefaultTriangleImages) val : DefaultTriangleImages.Normal1;
			}
			set {
				this.ViewState[CustomButtonDefaultTriangleImagesID] = value;
			}
		}

		/// <summary>
		/// Display of button (left side, right side or both).
		/// </summary>
		[LocalizedDescription("LD_ButtonsAppearance_CustomButtonDisplay")] 
		[DefaultValue(ButtonDisplay.None), NotifyParentProperty(true)]
		public ButtonDisplay CustomButtonDisplay {
			get {
				object val = this.ViewState[DisplayID];
				// Falls back to None, which HasData treats as unset.
				return (val is ButtonDisplay) ? (ButtonDisplay) val : ButtonDisplay.None;
			}
			set {
				this.ViewState[DisplayID] = value;
			}
		}
		#endregion Element Properties

		#region Infrastructure
		[Browsable(false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		internal StateBag ViewState {
			get {
				// The bag is created on first access from a getter, a setter, LoadViewState or
				// Reset's null check path.
				if ( viewState == null ) 
				{
					// The argument is StateBag's ignoreCase flag, so false makes the keys
					// case-sensitive.
					viewState = new StateBag ( false );

					// A StateBag saves only entries marked dirty while it is tracking, so a bag
					// created after tracking began must start tracking here, or later changes
					// would not be saved.
					if ( isTrackingViewState ) 
					{
						((IStateManager)viewState).TrackViewState();
					}
				}
				return this.viewState;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		private WebTextEdit Owner 
		{
			get 
			{
				return owner;
			}
		}

		
		#endregion Infrastructure
		#region Helpers
		internal void UpdateDesigner() {
			// Uses the same owner and property name that CreateStyle registers on each style.
			Style.UpdateDesigner( this.owner, "ButtonsAppearance" );
		}

		private Infragistics.WebUI.Shared.Style CreateStyle() {
			// Hands the current tracking flag to the new style, so a style created after
			// TrackViewState matches the rest of the object.
			Infragistics.WebUI.Shared.Style retVal = new Infragistics.WebUI.Shared.Style(isTrackingViewState);
			// Links the style to the owning control under this object's property name.
			retVal.SetDesignerOwner(this.owner, "ButtonsAppearance");
			return retVal;
		}
		#endregion Helpers
		#region Overrides

		/// <summary>
		/// Overrides the base class method and returns a string representation of the object. 
		/// Used in expandable properties to display the name in the property grid.		
		/// </summary>
		public override string ToString() {
			// Returns an empty string when nothing is set. A missing resource is caught and also
			// leaves the result empty.
			string retVal = string.Empty;
			if (this.HasData()) {
				try { retVal = SR.GetString( "ToString_HasData" ); }
				catch (System.Resources.MissingManifestResourceException) { }
			}
			return retVal;
		}

		/// <summary>
		/// True when any string is non-empty, either enum differs from its default, StretchedImages
		/// is on, or a created style reports data. The style checks go through the fields, so
		/// styles that were never accessed stay uncreated.
		/// </summary>
		internal bool HasData() {
			return
				this.CustomButtonImageUrl.Length > 0 ||
				this.CustomButtonHoverImageUrl.Length > 0 ||
				this.CustomButtonPressedImageUrl.Length > 0 ||
				this.CustomButtonDisabledImageUrl.Length > 0 ||
				this.CustomButtonDefaultTriangleImages != DefaultTriangleImages.Normal1 ||
				this.CustomButtonDisplay != ButtonDisplay.None ||
				CustomButtonTooltip.Length > 0 ||
				StretchedImages ||
				Infragistics.WebUI.Shared.Style.HasData( this.buttonStyle, true) ||
				Infragistics.WebUI.Shared.Style.HasData( this.buttonHoverStyle, true) ||
				Infragistics.WebUI.Shared.Style.HasData( this.buttonPressedStyle, true) ||
				Infragistics.WebUI.Shared.Style.HasData( this.buttonDisabledStyle);
		}

		/// <summary>
		/// Resets the object properties to their default values (sets them to null).
		/// </summary>
		public void Reset() {
			// With no bag created, nothing was ever set through the plain properties, so only
			// the styles need resetting.
			if(this.viewState != null)
				viewState.Clear();
			// Existing styles are reset in place rather than dropped, so references already handed
			// out and the designer owner stay valid.
			if ( this.buttonStyle != null ) {
				this.buttonStyle.Reset( true );
			}
			if ( this.buttonHoverStyle != null ) {
				this.buttonHoverStyle.Reset( true );
			}
			if ( this.buttonPressedStyle != null ) {
				this.buttonPressedStyle.Reset( true );
			}
			if ( this.buttonDisabledStyle != null ) {
				this.buttonDisabledStyle.Reset( true );
			}
		}

		#region IStateManager interface methods implementation
		bool IStateManager.IsTrackingViewState { 
			get { return isTrackingViewState; } 
		}


		/// <summary>
		/// Slot 0 is the bag, 1 ButtonStyle, 2 hover, 3 pressed and 4 disabled, matching the order
		/// SaveViewState writes. A slot is read only when the array is long enough and the slot is
		/// non-null. Loading goes through the properties, so the bag or style is created if needed.
		/// </summary>
		void IStateManager.LoadViewState (object savedState) {
			if (savedState is object[]) {
				object [] aState = (object []) savedState;
				object stateitem;
				int i = 0;
				if (aState.Length > i)
					if ((stateitem = aState [i]) != null)
						((IStateManager) this.ViewState).LoadViewState (stateitem);
				// The index advances even when a slot was skipped, keeping the positions aligned
				// with the save order.
				i ++;
				if (aState.Length > i)
					if ((stateitem = aState [i]) != null)
						((IStateManager) this.ButtonStyle).LoadViewState (stateitem);
				i ++;
				if (aState.Length > i)
					if ((stateitem = aState [i]) != null)
						((IStateManager) this.ButtonHoverStyle).LoadViewState (stateitem);
				i ++;
				if (aState.Length > i)
					if ((stateitem = aState [i]) != null)
						((IStateManager) this.ButtonPressedStyle).LoadViewState (stateitem);
				i ++;
				if (aState.Length > i)
					if ((stateitem = aState [i]) != null)
						((IStateManager) this.ButtonDisabledStyle).LoadViewState (stateitem);

			} 
			else if (savedState != null) 
			{
				((IStateManager)this.ViewState).LoadViewState (savedState);
			}
		}

		object IStateManager.SaveViewState () {
			// Only the first five slots are filled below, and the trimming step ignores the rest.
			object [] aState = new object [12];
			int index = 0;

			// This write order defines the slot positions LoadViewState expects.
			aState [index ++] = viewState == null ? null : 
				((IStateManager)viewState).SaveViewState ();
			aState [index ++] = buttonStyle == null ? null : 
				((IStateManager)buttonStyle).SaveViewState ();
			aState [index ++] = buttonHoverStyle == null ? null : 
				((IStateManager)buttonHoverStyle).SaveViewState ();
			aState [index ++] = buttonPressedStyle == null ? null : 
				((IStateManager)buttonPressedStyle).SaveViewState ();
			aState [index ++] = buttonDisabledStyle == null ? null : 
				((IStateManager)buttonDisabledStyle).SaveViewState ();
			// Walks back from the slot after the last written one to the last non-null slot. For
			// example, if only the bag and ButtonStyle have state, index ends at 1. If every slot
			// is null, index ends at -1.
			while (--index >= 0)
				if (aState [index] != null)
					break;

			// When index is 0 or -1, returns slot 0 by itself, which is either the bag's state or
			// null. This avoids wrapping a single value in an array.
			if (index <= 0)
				return aState [0];

			// The pre-increment turns the last index into a length: index 1 gives a two-element
			// array. The loop then copies the slots from the end down to 0.
			object [] result = new object [++index];
			for (;--index >= 0;) result [index] = aState [index];
			return result;
		}

		void IStateManager.TrackViewState () {
			// The flag is set first so that any bag or style created afterwards also starts
			// tracking. Only the parts that already exist are told directly.
			isTrackingViewState = true;
			if (viewState != null) 
				((IStateManager)viewState).TrackViewState ();
			if (buttonStyle != null) 
				((IStateManager)buttonStyle).TrackViewState ();
			if (buttonHoverStyle != null) 
				((IStateManager)buttonHoverStyle).TrackViewState ();
			if (buttonPressedStyle != null)
				((IStateManager)buttonPressedStyle).TrackViewState ();
			if (buttonDisabledStyle != null)
				((IStateManager)buttonDisabledStyle).TrackViewState ();
		}

		#endregion IStateManager interface methods implementation
		#endregion Overrides
	}

	#endregion ButtonsAppearance class
}
