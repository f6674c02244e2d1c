/*
 * Holds the script snippets a drop-down runs for its client-side events, one string property per
 * event. All of them live in a single StateBag that is built on first use, each under a key equal
 * to the property name, and an unset event reads as an empty string. The class takes part in
 * ASP.NET view state through IStateManager. The owner calls TrackViewState; values set after that
 * are marked dirty and returned by SaveViewState, and LoadViewState restores them on postback.
 */
using System;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using Infragistics.WebUI.Design;

namespace Infragistics.WebUI.WebDropDown
{
    public class ClientSideEvents : IStateManager
    {
        /// <summary>
        /// Assembly-qualified type name of the design-time editor, given as a string so the
        /// designer resolves it only when editing; every event property's Editor attribute uses it.
        /// </summary>
        private const string ClientSideEventEditor = "Infragistics.WebUI.Design.ClientSideEventEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
        
        /// <summary>
        /// Set only by TrackViewState and never cleared; the ViewState getter reads it so that a
        /// bag created later still starts out tracking.
        /// </summary>
        private bool _isTrackingViewState = false;
        /// <summary>
        /// Stays null until a property is first read or written, which lets SaveViewState return
        /// null for an instance nobody touched.
        /// </summary>
        private StateBag _viewState = null;

        /// <summary>
        /// Always returns an empty string rather than the type name.
        /// </summary>
        public override string ToString()
        {
            return "";
        }
        
	    #region Public events and attributes

		/// <summary>
		/// Every event property follows this pattern: the getter returns the stored string, or an
		/// empty string when the key is absent, and the setter writes the key.
		/// ClientSideEventArgumentsAttribute lists the argument names declared for the handler
		/// script.
		/// </summary>
		[LocalizedDescription("LD_ClientSideEvents_P_InitializeCombo"),
		DefaultValue(""), 
        ClientSideEventArgumentsAttribute("oDropDown, oEvent"), 
		NotifyParentProperty(true), 
		Editor(ClientSideEventEditor, typeof(UITypeEditor))]
		public string InitializeCombo
		{
			get
			{
				object objValue = ViewState["InitializeCombo"];

				if (objValue == null)
				{
					return "";
				}
				else
				{
					return (string)objValue;
				}
			}
			set
			{
				ViewState["InitializeCombo"] = value;
			}
		}

		[LocalizedDescription("LD_ClientSideEvents_P_ValueChanged"),
			DefaultValue(""), 
            ClientSideEventArgumentsAttribute("oDropDown, newValue, oEvent"), 
			NotifyParentProperty(true), 
			Editor(ClientSideEventEditor, typeof(UITypeEditor))]
			public string ValueChanged
		{
			get
			{
				object objValue = ViewState["ValueChanged"];

				if (objValue == null)
				{
					return "";
				}
				else
				{
					return (string)objValue;
				}
			}
			set
			{
				ViewState["ValueChanged"] = value;
			}
		}

        [LocalizedDescription("LD_ClientSideEvents_P_TextChanged"),
            DefaultValue(""),
            ClientSideEventArgumentsAttribute("oDropDown, newText, oEvent"),
            NotifyParentProperty(true),
            Editor(ClientSideEventEditor, typeof(UITypeEditor))]
        public string TextChanged
        {
            get
            {
                object objValue = ViewState["TextChanged"];

                if (objValue == null)
                {
                    return "";
                }
                else
                {
                    return (string)objValue;
                }
            }
            set
            {
                ViewState["TextChanged"] = value;
            }
        }

        /// <summary>
        /// BeforeDropDown and AfterDropDown declare the same argument list, as do the two close-up
        /// events below; only the storage key differs.
        /// </summary>
        [LocalizedDescription("LD_ClientSideEvents_P_BeforeDropDown"),
            DefaultValue(""), 
            ClientSideEventArgumentsAttribute("oDropDown, dropDownPanel, oEvent"),            
            NotifyParentProperty(true), 
            Editor(ClientSideEventEditor, typeof(UITypeEditor))]
        public string BeforeDropDown
        {
            get
            {
                object objValue = ViewState["BeforeDropDown"];

                if (objValue == null)
                {
                    return "";
                }
                else
                {
                    return (string)objValue;
                }
            }
            set
            {
                ViewState["BeforeDropDown"] = value;
            }
        }

        [LocalizedDescription("LD_ClientSideEvents_P_AfterDropDown"), DefaultValue(""), ClientSideEventArgumentsAttribute("oDropDown, dropDownPanel, oEvent"), NotifyParentProperty(true), Editor(ClientSideEventEditor, typeof(UITypeEditor))]
        public string AfterDropDown
        {
            get
            {
                object objValue = ViewState["AfterDropDown"];

                if (objValue == null)
                {
                    return "";
                }
                else
                {
                    return (string)objValue;
                }
            }
            set
            {
                ViewState["AfterDropDown"] = value;
            }
        }
        /// <summary>
        /// EditKeyDown and EditKeyUp both declare keyCode as their middle argument.
        /// </summary>
        [LocalizedDescription("LD_ClientSideEvents_P_EditKeyDown"), DefaultValue(""), ClientSideEventArgumentsAttribute("oDropDown, keyCode, oEvent"), NotifyParentProperty(true), Editor(ClientSideEventEditor, typeof(UITypeEditor))]
        public string EditKeyDown
        {
            get
            {
                object objValue = ViewState["EditKeyDown"];

                if (objValue == null)
                {
                    return "";
                }
                else
                {
                    return (string)objValue;
                }
            }
            set
            {
                ViewState["EditKeyDown"] = value;
            }
        }

        [LocalizedDescription("LD_ClientSideEvents_P_EditKeyUp"), DefaultValue(""), ClientSideEventArgumentsAttribute("oDropDown, keyCode, oEvent"), NotifyParentProperty(true), Editor(ClientSideEventEditor, typeof(UITypeEditor))]
        public string EditKeyUp
        {
            get
            {
                object objValue = ViewState["EditKeyUp"];

                if (objValue == null)
                {
                    return "";
                }
                else
                {
                    return (string)objValue;
                }
            }
            set
            {
                ViewState["EditKeyUp"] = value;
            }
        }

        [LocalizedDescription("LD_ClientSideEvents_P_BeforeCloseUp"), DefaultValue(""), ClientSideEventArgumentsAttribute("oDropDown, dropDownPanel, oEvent"), NotifyParentProperty(true), Editor(ClientSideEventEditor, typeof(UITypeEditor))]
        public string BeforeCloseUp
        {
            get
            {
                object objValue = ViewState["BeforeCloseUp"];

                if (objValue == null)
                {
                    return "";
                }
                else
                {
                    return (string)objValue;
                }
            }
            set
            {
                ViewState["BeforeCloseUp"] = value;
            }
        }

        [LocalizedDescription("LD_ClientSideEvents_P_AfterCloseUp"), DefaultValue(""), ClientSideEventArgumentsAttribute("oDropDown, dropDownPanel, oEvent"), NotifyParentProperty(true), Editor(ClientSideEventEditor, typeof(UITypeEditor))]
        public string AfterCloseUp
        {
            get
            {
                object objValue = ViewState["AfterCloseUp"];

                if (objValue == null)
                {
                    return "";
                }
                else

                {
                    return (string)objValue;

                }
            }
            set
            {
                ViewState["AfterCloseUp"] = value;
            }
        }
        #endregion

	    #region Protected properties

		/// <summary>
		/// Reading any event property through this getter creates the bag, so even a read makes
		/// SaveViewState return a state object instead of null.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		protected StateBag ViewState
		{
			get
			{
				if (this._viewState == null)
				{
                    // The false argument makes keys case-sensitive, so every property must read
                    // and write exactly the same key spelling.
                    this._viewState = new StateBag(false);
                    // If tracking began before the bag existed, the bag starts tracking at once so
                    // its first writes are marked dirty and saved.
                    if (_isTrackingViewState)
                    {
                        ((IStateManager)this._viewState).TrackViewState();
                    }
				}
				return this._viewState;
			}
		}
	    #endregion
        #region IStateManager Interface
        /// <summary>
        /// Exposed only through the interface; the flag is set solely by TrackViewState.
        /// </summary>
        bool IStateManager.IsTrackingViewState
        {
            get
            {
                return _isTrackingViewState;
            }
                    
        }
        /// <summary>
        /// A null saved state leaves the bag untouched; otherwise the saved entries are loaded into
        /// the bag, which is created first if needed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void LoadViewState(object savedState)
        {
            if (savedState != null)
            {
                ((IStateManager)ViewState).LoadViewState(savedState);
            }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual object SaveViewState()
        {
            // Returning null when no bag exists avoids building one just to save nothing, and
            // LoadViewState treats that null as nothing to restore.
            return _viewState == null ?
                null : ((IStateManager)_viewState).SaveViewState();
        }
        /// <summary>
        /// Must run before values that should survive postback are set, because the StateBag only
        /// marks entries dirty, and so saves them, once tracking is on.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void TrackViewState()
        {
            _isTrackingViewState = true;
            // When no bag exists yet the flag alone is enough, since the ViewState getter applies
            // tracking on creation.
            if (_viewState != null)
            {
                ((IStateManager)_viewState).TrackViewState();
            }
        }
        #endregion
    }
}
