using Infragistics.WebUI.Design;
using System;
using System.ComponentModel;
using System.Web.UI;

namespace Infragistics.WebUI.WebCombo
{
	/// <summary>
	/// Used to specify property accessor for <see cref="WebCombo"/> client side events.
	/// Used by Design assembly and UI Type editor for client side events.
	/// </summary>
	public class ClientSideEvents : IStateManager
	{
		#region Constants
		/// <summary>
		/// The editor is named by string so this runtime assembly does not reference the design
		/// assembly; the version must stay in step with the Design constant.
		/// </summary>
		private const string ClientSideEventEditor = "Infragistics.WebUI.Design.ClientSideEventEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
		#endregion Constants

		#region Ctors

		/// <summary>
		/// Constructor.
		/// </summary>
		public ClientSideEvents(){}

		#endregion

		#region Properties

		/// <summary>
		/// Description: This event fires after the WebCombo has initialized itself on the Client.
		/// Syntax: var returnValue = window.grid_InitializeCombo(webComboId);
		/// </summary>
		[DefaultValue("")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("webComboId")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_ClientSideEvents_P_InitializeCombo")]
		public string InitializeCombo 
		{
			get 
			{
				// Each handler is stored in the view state under its own property name; renaming a
				// key drops handlers saved by earlier postbacks.
				object o = ViewState["InitializeCombo"];
				if(null == o) 
				{
					// An unset handler reads as an empty string, which matches DefaultValue so the
					// designer does not persist it.
					return "";
				}
				return (string)o;
			}
			set 
			{
				ViewState["InitializeCombo"] = value;
			}
		}

		/// <summary>
		/// Description: This event fires before the WebCombo control is dropped down during interaction on the Client.
		/// Syntax: var returnValue = window.grid_BeforeDropDown(webComboId);
		/// </summary>
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("webComboId")]
		[NotifyParentProperty(true)]
		[DefaultValue("")]
        [LocalizedDescription("LD_ClientSideEvents_P_BeforeDropDown")]
		public string BeforeDropDown 
		{
			get 
			{
				object o = ViewState["BeforeDropDown"];
				if(null == o) 
				{
					return "";
				}
				return (string)o;
			}
			set 
			{
				ViewState["BeforeDropDown"] = value;
			}
		}
		
		/// <summary>
		/// Description: This event fires after the WebCombo control is dropped down during interaction on the Client.
		/// Syntax: var returnValue = window.grid_AfterDropDown(webComboId);
		/// </summary>
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("webComboId")]
		[NotifyParentProperty(true)]
		[DefaultValue("")]
        [LocalizedDescription("LD_ClientSideEvents_P_AfterDropDown")]
		public string AfterDropDown 
		{
			get 
			{
				object o = ViewState["AfterDropDown"];
				if(null == o) 
				{
					return "";
				}
				return (string)o;
			}
			set 
			{
				ViewState["AfterDropDown"] = value;
			}
		}

		/// <summary>
		/// Description: This event fires before the WebCombo control is closed up during interaction on the Client.
		/// Syntax: var returnValue = window.grid_BeforeCloseUp(webComboId);
		/// </summary>
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("webComboId")]
		[NotifyParentProperty(true)]
		[DefaultValue("")]
        [LocalizedDescription("LD_ClientSideEvents_P_BeforeCloseUp")]
		public string BeforeCloseUp 
		{
			get 
			{
				object o = ViewState["BeforeCloseUp"];
				if(null == o) 
				{
					return "";
				}
				return (string)o;
			}
			set 
			{
				ViewState["BeforeCloseUp"] = value;
			}
		}

		/// <summary>
		/// Description: This event fires after the WebCombo control is closed up during interaction on the Client.
		/// Syntax: var returnValue = window.grid_AfterCloseUp(webComboId);
		/// </summary>
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("webComboId")]
		[NotifyParentProperty(true)]
		[DefaultValue("")]
        [LocalizedDescription("LD_ClientSideEvents_P_AfterCloseUp")]
		public string AfterCloseUp 
		{
			get 
			{
				object o = ViewState["AfterCloseUp"];
				if(null == o) 
				{
					return "";
				}
				return (string)o;
			}
			set 
			{
				ViewState["AfterCloseUp"] = value;
			}
		}

		/// <summary>
		/// Description: This event fires after a selection changes on the Client.
		/// Syntax: var returnValue = window.grid_AfterSelectChange(webComboId);
		/// </summary>
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("webComboId")]
		[NotifyParentProperty(true)]
		[DefaultValue("")]
        [LocalizedDescription("LD_ClientSideEvents_P_AfterSelectChange")]
		public string AfterSelectChange 
		{
			get 
			{
				object o = ViewState["AfterSelectChange"];
				if(null == o) 
				{
					return "";
				}
				return (string)o;
			}
			set 
			{
				ViewState["AfterSelectChange"] = value;
			}
		}

		/// <summary>
		/// Description: Triggered when a key is pressed and the WebCombo is in edit mode.<br/>Supports Canceling
		/// Syntax: var returnValue = window.grid_EditKeyDown(webComboId, newValue, keyCode);
		/// </summary>
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("webComboId,newValue,keyCode")]
		[NotifyParentProperty(true)]
		[DefaultValue("")]
        [LocalizedDescription("LD_ClientSideEvents_P_EditKeyDown")]
		public string EditKeyDown 
		{
			get 
			{
				object o = ViewState["EditKeyDown"];
				if(null == o) 
				{
					return "";
				}
				return (string)o;
			}
			set 
			{
				ViewState["EditKeyDown"] = value;
			}
		}

		/// <summary>
		/// Description: Triggered when a key is done being pressed and the WebCombo is in edit mode.<br/>Supports Canceling
		/// Syntax: var returnValue = window.grid_EditKeyUp(webComboId, newValue, keyCode);
		/// </summary>
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("webComboId,newValue,keyCode")]
		[NotifyParentProperty(true)]
		[DefaultValue("")]
        [LocalizedDescription("LD_ClientSideEvents_P_EditKeyUp")]
		public string EditKeyUp 
		{
			get 
			{
				object o = ViewState["EditKeyUp"];
				if(null == o) 
				{
					return "";
				}
				return (string)o;
			}
			set 
			{
				ViewState["EditKeyUp"] = value;
			}
		}

		/// <summary>
		/// Description: This event fires before a selection changes on the Client.
		/// Syntax: var returnValue = window.grid_BeforeSelectedChange(webComboId);
		/// </summary>
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("webComboId")]
		[NotifyParentProperty(true)]
		[DefaultValue("")]
        [LocalizedDescription("LD_ClientSideEvents_P_BeforeSelectChange")]
		public string BeforeSelectChange 
		{
			get 
			{
				object o = ViewState["BeforeSelectChange"];
				if(null == o) 
				{
					return "";
				}
				return (string)o;
			}
			set 
			{
				ViewState["BeforeSelectChange"] = value;
			}
		}
		#endregion Properties

		#region Methods

		/// <summary>
		/// Generates an informational string. Used for displaying the control in the task UI Type editor.
		/// </summary>
		/// <returns>A string containing information about the control</returns>
		public override string ToString()
		{
			// An empty string keeps the property grid from showing the type name beside the
			// expandable events entry.
			return "";
		}

		#endregion Methods

		#region View State

		/// <summary>
		/// Hidden from the property grid and designer serialization because the handlers are
		/// persisted through their own properties.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected StateBag ViewState
		{
			get
			{
				// The bag is created lazily; if tracking already started, it must track at once or
				// values set now would not be marked dirty and saved.
				if(null == _viewState)
				{
					// The false argument makes keys case sensitive, so the handler names must be
					// spelled exactly.
					_viewState = new StateBag(false);
					if(this._isTrackingViewState)
					{
						((IStateManager)_viewState).TrackViewState();
					}
				}
				return _viewState;
			}
		}

		#endregion View State

		#region IStateManager Members
		
		private bool _isTrackingViewState = false;
		private	StateBag _viewState = null;

		bool IStateManager.IsTrackingViewState
		{
			get
			{
				return this._isTrackingViewState;
			}
		}

		void IStateManager.LoadViewState(object savedState)
		{
			// A null saved state means nothing was stored, so the bag is left uncreated.
			if(null != savedState)
			{
				((IStateManager)ViewState).LoadViewState(savedState);
			}
		}

		object IStateManager.SaveViewState()
		{
			// With no bag ever created there is nothing to save, and null tells the page to skip
			// this object.
			if(null != _viewState)
			{
				return ((IStateManager)_viewState).SaveViewState();
			}
			return null;
		}

		void IStateManager.TrackViewState()
		{
			// The flag is kept so a bag created later still starts tracking.
			this._isTrackingViewState = true;
			if(null != _viewState)
			{
				((IStateManager)_viewState).TrackViewState();
			}
		}
		#endregion IStateManager Members
	}
}
