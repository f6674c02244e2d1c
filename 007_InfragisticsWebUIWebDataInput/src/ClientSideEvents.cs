namespace Infragistics.WebUI.WebDataInput {
	using System;
	using System.ComponentModel;
	using System.Web.UI;
	using System.Drawing.Design;

	/// <summary>
	/// Summary description for ClientSideEvents.
	/// </summary>
	public class ClientSideEvents : IStateManager {
		#region Private Members

		/// <summary>
		/// These one-letter strings are the view-state keys for each handler. Changing one orphans
		/// any value already saved under the old key.
		/// </summary>
		private const string InitializeID = "A";
		private const string CustomButtonPressID = "B";
		private const string CustomButtonClickID = "C";
		private const string BeforeValueChangeID = "D";
		private const string ValueChangeID = "E";
		private const string TextChangedID = "F";
		private const string KeyDownID = "G";
		private const string KeyPressID = "H";
		private const string BlurID = "K";
		private const string FocusID = "L";
		private const string SpinID = "M";
		private const string InvalidValueID = "O";
		private const string MouseDownID = "P";
		private const string MouseUpID = "R";
		private const string MouseMoveID = "S";
		private const string MouseOutID = "T";
		/// <summary>
		/// The designer editor is named by an assembly-qualified string, so this assembly does not
		/// reference the design assembly at runtime.
		/// </summary>
		private const string ClientSideEventEditor = "Infragistics.WebUI.Design.ClientSideEventEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";

		#endregion Private Members

		/// <summary>
		/// Initializes a new instance of the <see cref="ClientSideEvents"/> Class.
		/// </summary>
		public ClientSideEvents() {}
		/// <summary>
		/// Passing true starts tracking at once, so handler values set afterwards are marked dirty
		/// and saved with view state.
		/// </summary>
		internal ClientSideEvents( bool isTrack) {
			if ( isTrack )
				((IStateManager)this).TrackViewState();
		}	

		#region Events

			#region InitializeEvent	

		/// <summary>
		///<p class="body">The <b>Initialize</b> event is fired after the editor is created on the client.</p> 
		///<br>Event args:</br>
		///<ul>
		///<li class="innermostmost"><b>oEdit</b> - the editor control object</li>
		///<li class="innermostmost"><b>text</b> - a String representing the current text in the WebTextEdit client control.</li>
		///</ul> 
		///<p class="note">Note that the args of this function indicate the arguments corresponding to the function's
		///parameters.</p>
		/// </summary>
		[
		DefaultValue ( "" ),
		NotifyParentProperty( true ),
		LocalizedDescription("LD_ClientSideEvents_Initialize"),
		Editor(ClientSideEventEditor, typeof(UITypeEditor)),
		Infragistics.WebUI.Design.ClientSideEventArguments("oEdit, text")
		]
		public string Initialize { 
			get {
				// A key that was never set reads as empty rather than null. HasData therefore
				// relies on every getter returning a non-null string.
				object obj = ViewState[InitializeID];
				return obj is string ? ( string )obj : string.Empty;
			}
			set { SetVal( InitializeID, value ); }
		}

			#endregion InitializeEvent

			#region ValueChangeEvent
		
		/// <summary>
		///<p class="body">The <b>ValueChange</b> event is fired after the control's value has changed.</p> 
		///<br>Event args:</br>
		///<ul>
		///<li class="innermostmost"><b>oEdit</b> - the editor control object</li>
		///<li class="innermostmost"><b>oldValue</b> - the previous value of the editor control</li>
		///<li class="innermostmost"><b>oEvent</b>: the browser event object</li>
		///</ul>
		///<p class="note">Note that the args of this function indicate the arguments corresponding to the function's
		///parameters.</p>
		/// </summary>
		[
		DefaultValue ( "" ),
		NotifyParentProperty( true ),
		LocalizedDescription("LD_ClientSideEvents_ValueChange"),
		Editor(ClientSideEventEditor, typeof(UITypeEditor)),
		Infragistics.WebUI.Design.ClientSideEventArguments("oEdit, oldValue, oEvent")
		]
		public string ValueChange { 
			get {
				object obj = ViewState[ValueChangeID];
				return obj is string ? ( string )obj : string.Empty;
			}
			set { SetVal( ValueChangeID, value ); }
		}

			#endregion ValueChangeEvent

			#region TextChangedEvent

		/// <summary>
		///<p class="body">The <b>TextChanged</b> event is fired when the text inside the editor 
		///control has changed.</p>
		///Event Hook Args: 
		/// <ul>
		/// <li><b>oEdit</b>: the editor control object</li>
		/// 
		/// <li><b>newText</b>: new text in the editor field</li>
		/// 
		/// <li><b>oEvent</b>: the browser event object</li>
		/// 
		/// </ul>
		/// </summary>
		[
		DefaultValue ( "" ),
		NotifyParentProperty( true ),
		LocalizedDescription("LD_ClientSideEvents_TextChanged"),
		Editor(ClientSideEventEditor, typeof(UITypeEditor)),
		Infragistics.WebUI.Design.ClientSideEventArguments("oEdit, newText, oEvent")
		]
		public string TextChanged { 
			get {
				object obj = ViewState[TextChangedID];
				return obj is string ? ( string )obj : string.Empty;
			}
			set { SetVal( TextChangedID, value ); }
		}

			#endregion TextChangedEvent

			#region InvalidValueEvent

		/// <summary>
		///<p class="body">Occurs when the control receives a 
		///value that is invalid.</p>
		///Event Hook Args: 
		/// 
		/// <ul>
		/// <li><b>oEdit</b>: the editor control object</li>
		/// 
		/// <li><b>fields</b>: the invalid fields</li>
		/// 
		/// <li><b>oEvent</b>: the browser event object</li>
		/// 
		/// </ul>
		/// </summary>
		[
		DefaultValue ( "" ),
		NotifyParentProperty( true ),
		LocalizedDescription("LD_ClientSideEvents_InvalidValue"),
		Editor(ClientSideEventEditor, typeof(UITypeEditor)),
		Infragistics.WebUI.Design.ClientSideEventArguments("oEdit, fields, oEvent")
		]
		public string InvalidValue { 
			get {
				object obj = ViewState[InvalidValueID];
				return obj is string ? ( string )obj : string.Empty;
			}
			set { SetVal( InvalidValueID, value ); }
		}

			#endregion InvalidValueEvent

			#region CustomButtonPressEvent

		/// <summary>
		///<p class="body">Occurs when a custom button of the editor is pressed.</p>
		///Event Hook Args:
		/// 
		/// <ul>
		/// <li><b>oEdit</b>: the editor control object</li>
		/// 
		/// <li><b>text</b>: the current text of the editor</li>
		/// 
		/// <li><b>oEvent</b>: the browser event object</li>
		/// 
		/// </ul>
		/// </summary>
		[
		DefaultValue ( "" ),
		NotifyParentProperty( true ),
		LocalizedDescription("LD_ClientSideEvents_CustomButtonPress"),
		Editor(ClientSideEventEditor, typeof(UITypeEditor)),
		Infragistics.WebUI.Design.ClientSideEventArguments("oEdit, text, oEvent")
		]
		public string CustomButtonPress
		{
			get{
				object obj = ViewState[CustomButtonPressID];
				return obj is string ? ( string )obj : string.Empty;
			}
			set { SetVal( CustomButtonPressID, value ); }
		}

		#endregion CustomButtonPressEvent
	
			#region KeyDownEvent

		/// <summary>
		///<p class="body">Occurs when a key is pressed down in the editor.</p>
		///Event Hook Args:
		/// 
		/// <ul>
		/// <li><b>oEdit</b>: the editor control object</li>
		/// 
		/// <li><b>keyCode</b>: the numeric keycode pressed</li>
		/// 
		/// <li><b>oEvent</b>: event object representing <i>keydown</i> event</li>
		/// 
		/// </ul>
		/// </summary>
		[
		DefaultValue ( "" ),
		NotifyParentProperty( true ),
		LocalizedDescription("LD_ClientSideEvents_KeyDown"),
		Editor(ClientSideEventEditor, typeof(UITypeEditor)),
		Infragistics.WebUI.Design.ClientSideEventArguments("oEdit, keyCode, oEvent")
		]
		public string KeyDown
		{
			get{
				object obj = ViewState[KeyDownID];
				return obj is string ? ( string )obj : string.Empty;
			}
			set { SetVal( KeyDownID, value ); }
		}

			#endregion KeyDownEvent

			#region KeyPressEvent

		/// <summary>
		///<p class="body">Occurs when a key is pressed in the editor.</p> 
		///Event Hook Args:
		/// 
		/// <ul>
		/// <li><b>oEdit</b>: the editor control object</li>
		/// 
		/// <li><b>keyCode</b>: the key pressed</li>
		/// 
		/// <li><b>oEvent</b>: event object representing <i>keypress</i> event</li>
		/// 
		/// </ul>
		/// </summary>
		[
		DefaultValue ( "" ),
		NotifyParentProperty( true ),
		LocalizedDescription("LD_ClientSideEvents_KeyPress"),
		Editor(ClientSideEventEditor, typeof(UITypeEditor)),
		Infragistics.WebUI.Design.ClientSideEventArguments("oEdit, keyCode, oEvent")
		]
		public string KeyPress
		{
			get{
				object obj = ViewState[KeyPressID];
				return obj is string ? ( string )obj : string.Empty;
			}
			set { SetVal( KeyPressID, value ); }
		}

			#endregion KeyPressEvent

			#region FocusEvent

		/// <summary>
		///<p class="body">Occurs when the editor receives focus.</p>
		///Event Hook Args:
		/// 
		/// <ul>
		/// <li><b>oEdit</b>: the editor control object</li>
		/// 
		/// <li><b>text</b>: current contents in the editor field</li>
		/// 
		/// <li><b>oEvent</b>: event object representing <i>focus</i> event</li>
		/// 
		/// </ul>
		/// </summary>
		[
		DefaultValue ( "" ),
		NotifyParentProperty( true ),
		LocalizedDescription("LD_ClientSideEvents_Focus"),
		Editor(ClientSideEventEditor, typeof(UITypeEditor)),
		Infragistics.WebUI.Design.ClientSideEventArguments("oEdit, text, oEvent")
		]
		public string Focus
		{
			get{
				object obj = ViewState[FocusID];
				return obj is string ? ( string )obj : string.Empty;
			}
			set { SetVal( FocusID, value ); }
		}

			#endregion FocusEvent

			#region BlurEvent

		/// <summary>
		///<p class="body">Occurs when the editor loses focus.</p>
		///Event Hook Args:
		/// 
		/// <ul>
		/// <li><b>oEdit</b>: the editor control object</li>
		/// 
		/// <li><b>text</b>: current contents in the editor field</li>
		/// 
		/// <li><b>oEvent</b>: event object representing <i>blur</i> event</li>
		/// 
		/// </ul>
		/// </summary>
		[
		DefaultValue ( "" ),
		NotifyParentProperty( true ),
		LocalizedDescription("LD_ClientSideEvents_Blur"),
		Editor(ClientSideEventEditor, typeof(UITypeEditor)),
		Infragistics.WebUI.Design.ClientSideEventArguments("oEdit, text, oEvent")
		]
		public string Blur
		{
			get{
				object obj = ViewState[BlurID];
				return obj is string ? ( string )obj : string.Empty;
			}
			set { SetVal( BlurID, value ); }
		}
	
			#endregion BlurEvent
		
			#region SpinEvent

		/// <summary>
		///<p class="body">Occurs when the value of the editor is spun.</p>
		///Event Hook Args:
		/// 
		/// <ul>
		/// 
		/// <li><b>oEdit</b>: the editor control object</li>
		/// 
		/// <li><b>delta</b>: the numeric delta for the spin value</li>
		/// 
		/// <li><b>oEvent</b>: the browser event object</li>
		/// 
		/// </ul>
		/// </summary>
		[LocalizedDescription("LD_ClientSideEvents_Spin"),
		DefaultValue ( "" ),
		NotifyParentProperty( true ),
		Editor(ClientSideEventEditor, typeof(UITypeEditor)),
		Infragistics.WebUI.Design.ClientSideEventArguments("oEdit, delta, oEvent")
		]
		public string Spin
		{
			get{
				object obj = ViewState[SpinID];
				return obj is string ? ( string )obj : string.Empty;
			}
			set { SetVal( SpinID, value ); }
		}

			#endregion SpinEvent

			#region MouseDown
		/// <summary>
		///<p class="body">Occurs when a mouse button is pressed over the control.</p>
		///Event Hook Args:
		/// 
		/// <ul>
		/// <li><b>oEdit</b>: the editor control object</li>
		/// 
		/// <li><b>text</b>: the current text of the editor</li>
		/// 
		/// <li><b>oEvent</b>: event object representing <i>mousedown</i> event</li>
		/// 
		/// </ul>
		/// </summary>
		[
		DefaultValue ( "" ),
		NotifyParentProperty( true ),
		LocalizedDescription("LD_ClientSideEvents_MouseDown"),
		Editor(ClientSideEventEditor, typeof(UITypeEditor)),
		Infragistics.WebUI.Design.ClientSideEventArguments("oEdit, text, oEvent")
		]
		public string MouseDown
		{
			get{
				object obj = ViewState[MouseDownID];
				return obj is string ? ( string )obj : string.Empty;
			}
			set { SetVal( MouseDownID, value ); }
		}
			#endregion MouseDown

			#region MouseUp
		/// <summary>
		///<p class="body">Occurs when a mouse button is released over the control.</p>
		///Event Hook Args:
		/// 
		/// <ul>
		/// <li><b>oEdit</b>: the editor control object</li>
		/// 
		/// <li><b>text</b>: the current text of the editor</li>
		/// 
		/// <li><b>oEvent</b>: event object representing <i>mouseup</i> event</li>
		/// 
		/// </ul>
		/// </summary>
		[
		DefaultValue ( "" ),
		NotifyParentProperty( true ),
		LocalizedDescription("LD_ClientSideEvents_MouseUp"),
		Editor(ClientSideEventEditor, typeof(UITypeEditor)),
		Infragistics.WebUI.Design.ClientSideEventArguments("oEdit, text, oEvent")
		]
		public string MouseUp
		{
			get{
				object obj = ViewState[MouseUpID];
				return obj is string ? ( string )obj : string.Empty;
			}
			set { SetVal( MouseUpID, value ); }
		}
			#endregion MouseUp

			#region MouseMove
		/// <summary>
		///<p class="body">Occurs when the mouse moves over the control.</p>
		///Event Hook Args:
		/// 
		/// <ul>
		/// <li><b>oEdit</b>: the editor control object</li>
		/// 
		/// <li><b>text</b>: the current text of the editor</li>
		/// 
		/// <li><b>oEvent</b>: event object representing <i>mousemove</i> event</li>
		/// 
		/// </ul>
		/// </summary>
		[
		DefaultValue ( "" ),
		NotifyParentProperty( true ),
		LocalizedDescription("LD_ClientSideEvents_MouseMove"),
		Editor(ClientSideEventEditor, typeof(UITypeEditor)),
		Infragistics.WebUI.Design.ClientSideEventArguments("oEdit, text, oEvent")
		]
		public string MouseMove
		{
			get{
				object obj = ViewState[MouseMoveID];
				return obj is string ? ( string )obj : string.Empty;
			}
			set { SetVal( MouseMoveID, value ); }
		}
			#endregion MouseMove

			#region MouseOut
		/// <summary>
		///<p class="body">Occurs when the mouse leaves the control.</p>
		///Event Hook Args:
		/// 
		/// <ul>
		/// <li><b>oEdit</b>: the editor control object</li>
		/// 
		/// <li><b>text</b>: the current text of the editor</li>
		/// 
		/// <li><b>oEvent</b>: event object representing <i>mouseout</i> event</li>
		/// 
		/// </ul>
		/// </summary>
		[
		DefaultValue ( "" ),
		NotifyParentProperty( true ),
		LocalizedDescription("LD_ClientSideEvents_MouseOut"),
		Editor(ClientSideEventEditor, typeof(UITypeEditor)),
		Infragistics.WebUI.Design.ClientSideEventArguments("oEdit, text, oEvent")
		]
		public string MouseOut
		{
			get{
				object obj = ViewState[MouseOutID];
				return obj is string ? ( string )obj : string.Empty;
			}
			set { SetVal( MouseOutID, value ); }
		}
			#endregion MouseOut

		#endregion Events

		private void SetVal( string id, string val ) {
			if ( val != null) {
				// Remove comma off the end of the editor in the designer
				val = val.Trim();
				int i = val.Length - 1;
				while ( i >= 0 && ( val[i] == ',' || val[i] == ' ' )) {
					i = i - 1;
				}
				val = val.Substring(0, i + 1);
			}
			ViewState.Add( id, val );
		}

		/// <summary>
		/// Returns a description if there's custom data
		/// </summary>
		/// <returns></returns>
		public override string ToString() {
			// Does a resource string exist if not don't bother with the UI
			string strReadOnly = string.Empty;
			if (this.HasData()) {
				try {
					strReadOnly = SR.GetString("ToString_HasData");
				} catch (System.Resources.MissingManifestResourceException) { }
			}
			return strReadOnly;
		}	  
	
		/// <summary>
		/// Resets the current state
		/// </summary>
		public void Reset() {
			if ( viewState != null ) {
				this.viewState.Clear();
			}
		}

		internal bool HasData() {
			if ( !IsDataPossible( this ) ) {
				return false;
			}

			// Only reached when the bag holds at least one entry. An event counts as set when its
			// script text is non-empty.
			return ( Initialize.Length > 0 || InvalidValue.Length > 0
					|| TextChanged.Length > 0 || ValueChange.Length > 0   
					|| CustomButtonPress.Length > 0 || KeyDown.Length > 0
					|| Blur.Length > 0 || Focus.Length > 0 || KeyPress.Length > 0
					||Spin.Length > 0 || MouseDown.Length > 0 
					|| MouseMove.Length > 0 || MouseOut.Length > 0 || MouseUp.Length > 0);
		}

		internal static bool IsDataPossible( ClientSideEvents evts )
		{
			// A null object, a bag never created, or an empty bag all mean there is nothing to
			// read. Callers can skip the getters, which would otherwise create the bag.
			return evts != null && evts.viewState != null && evts.viewState.Count > 0;
		}

		/// <summary>
		/// Copies Info from another ClientSideEvents Object
		/// </summary>
		/// <param name="evts"></param>
		public void Copy(ClientSideEvents evts) {
			// An empty or null source copies nothing and leaves this object's handlers as they
			// are. Otherwise all fourteen handlers are overwritten, including with empty strings.
			if (!ClientSideEvents.IsDataPossible(evts))
				return;

			this.Initialize	=	evts.Initialize;	
			this.InvalidValue		=	evts.InvalidValue;
			this.TextChanged		=	evts.TextChanged;
			this.ValueChange		=	evts.ValueChange;
			this.CustomButtonPress	=	evts.CustomButtonPress;
			this.KeyPress			=	evts.KeyPress;
			this.KeyDown			=	evts.KeyDown;
			this.Blur				=	evts.Blur;
			this.Focus				=	evts.Focus;
			this.Spin				=	evts.Spin;
			this.MouseDown			=	evts.MouseDown;
			this.MouseMove			=	evts.MouseMove;
			this.MouseOut			=	evts.MouseOut;
			this.MouseUp			=	evts.MouseUp;
		}	

		#region IStateManager members

		private StateBag viewState;
		private bool isTrackingViewState = false;

		internal StateBag ViewState {
			get {
				if ( viewState == null ) {
					// The bag is created on first access. StateBag(false) makes its keys
					// case-sensitive, so keys like "K" and "L" stay distinct from any lower-case
					// keys.
					viewState = new StateBag( false );
					// If tracking began before the bag existed, the new bag must track too.
					// Without this, values set now would not be saved.
					if ( isTrackingViewState )
						((IStateManager)viewState).TrackViewState();
				}
				return viewState;
			}
		}

		bool IStateManager.IsTrackingViewState {
			get { return isTrackingViewState; }
		}

		/// <summary>
		/// Loading goes through the ViewState property, so the bag is created and picks up the
		/// current tracking state first.
		/// </summary>
		void IStateManager.LoadViewState( object savedState ) {
			((IStateManager)this.ViewState).LoadViewState( savedState );
		}

		/// <summary>
		/// Returns null when no handler was ever touched, so nothing is added to the page's view
		/// state.
		/// </summary>
		object IStateManager.SaveViewState() {
			if ( viewState != null ) {
				return ((IStateManager)this.ViewState).SaveViewState();
			}
			return null;
		}

		void IStateManager.TrackViewState() {
			// Repeated calls are ignored. When the bag does not exist yet, the ViewState getter
			// starts its tracking on creation.
			if ( this.isTrackingViewState )
				return;

			this.isTrackingViewState = true;
			if ( viewState != null ) {
				((IStateManager)this.viewState).TrackViewState();
			}
		}
		#endregion IStateManager members
	}
}
