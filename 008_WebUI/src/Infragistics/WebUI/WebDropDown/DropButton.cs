using System;
using System.Text;
using System.Collections;
using System.ComponentModel;
using System.Web.UI;
using System.Drawing.Design;

using Infragistics.WebUI.Shared;
using Infragistics.WebUI.Design;

namespace Infragistics.WebUI.WebDropDown
{
	/// <summary>
	/// DropButton class, used to set properties for the drop down items button image
	/// </summary>
	public class DropButton : IStateManager
	{
		#region Private Members
		internal const string	DefImageUp = "/ig_common/images/igsch_xpblueup.gif";
		internal const string	DefImageDown = "/ig_common/images/igsch_xpbluedn.gif";
		private Style style;
        private Style hoverStyle;
        internal object owner;
        private bool isTrackingViewState;
        private StateBag viewState;

		#endregion Private Members	

		#region Constructor
		/// <summary>
		/// Default constructor
		/// </summary>
		public DropButton()
		{}
		#endregion Constructor

		#region Public Properties

		#region ImageUrl1

		/// <summary>
		/// Url to the image shown when the button is up (not in toggle state).
		/// </summary>
		[LocalizedDescription("LD_DropButton_P_ImageUrl1"), DefaultValue(DefImageUp),LocalizedCategory("LC_Images"), NotifyParentProperty(true), Editor(typeof(FilePathUIEditor), typeof(UITypeEditor))]
		public string ImageUrl1
		{
			get
			{
				if ( ViewState["ImageUrl1"] == null )
				{
					return DefImageUp;
				}
				else
				{
					return (string)ViewState["ImageUrl1"];
				}
			}
			set
			{
				ViewState["ImageUrl1"] = value;
			}
		}

		#endregion ImageUrl1

		#region ImageUrl2

		/// <summary>
		/// Url to the image shown when the button is down (in toggle state).
		/// </summary>
		[LocalizedDescription("LD_DropButton_P_ImageUrl2"), DefaultValue(DefImageDown),LocalizedCategory("LC_Images"), NotifyParentProperty(true), Editor(typeof(FilePathUIEditor), typeof(UITypeEditor))]
		public string ImageUrl2
		{
			get
			{
				if ( ViewState["ImageUrl2"] == null )
				{
					return DefImageDown;
				}
				else
				{
					return (string)ViewState["ImageUrl2"];
				}
			}
			set
			{
				ViewState["ImageUrl2"] = value;
			}
		}

		#endregion ImageUrl2

        #region Style
        /// <summary>
        /// Gets or sets the style object that defines the button appearance.
        /// </summary>
		[ LocalizedDescription( "LD_DropButton_P_Style" ),
		NotifyParentProperty(true), PersistenceModeAttribute(PersistenceMode.InnerProperty), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter)),
        Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		public 	Style Style 
		{
			get
			{
				if (this.style == null)
				{
					style = new Style();
					if (IsTrackingViewState)
						((IStateManager)style).TrackViewState();
				}
				return style;
			}
			set
			{
				style = value;
				if (IsTrackingViewState && style != null)
					((IStateManager)style).TrackViewState();
			}
		}

		#region Style Infrastructure
		/// <summary>
		/// Used internally to determine when to persist the property.
		/// Supports designers.
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeStyle()
		{
			return Style.HasData(style);
		}

		/// <summary>
		/// Resets the Style by calling its Reset method.
		/// Supports serialization and persistence.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetStyle()
		{
			if (style != null)
			{
				style.Reset();
				UpdateDesigner();
			}
		}

		#endregion

		#endregion

        #region HoverStyle
        /// <summary>
        /// Gets or sets the style object that defines the button appearance while hovered.
        /// </summary>
		 [ LocalizedDescription( "LD_DropButton_P_HoverStyle" ),
		 NotifyParentProperty(true), PersistenceModeAttribute(PersistenceMode.InnerProperty), 
		 DefaultValue( null ), DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		 TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter)),
         Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		 public 	Style HoverStyle 
		{
			get
			{
				if ( this.hoverStyle == null )
				{
					this.hoverStyle = new Style();
					if (this.IsTrackingViewState)
						((IStateManager)this.hoverStyle).TrackViewState();
				}
				return this.hoverStyle;
			}
			set
			{
				this.hoverStyle = value;
				if (this.IsTrackingViewState && this.hoverStyle != null)
					((IStateManager)this.hoverStyle).TrackViewState();
			}
		}

		#region HoverStyle Infrastructure
		/// <summary>
		/// Used internally to determine when to persist the property.
		/// Supports designers.
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeHoverStyle()
		{
			return Style.HasData( this.hoverStyle );
		}

		/// <summary>
		/// Resets the Style by calling its Reset method.
		/// Supports serialization and persistence.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public  void ResetHoverStyle()
		{
			if ( this.hoverStyle != null )
			{
				this.hoverStyle.Reset();
				UpdateDesigner();
			}
		}

		#endregion

		#endregion

		#endregion // Public Properties

		#region Public Methods

		/// <summary>
		/// Display friendly string.
		/// </summary>
		/// <returns>Display friendly string.</returns>
		public override string ToString()
		{
			string str = String.Empty;
			if ( this.HasData() )
			{
				try
				{
					str = SR.GetString("ToString_HasData");
				}
				catch(System.Resources.MissingManifestResourceException){}
			}
			return str;
		}

		/// <summary>
		/// Determines if the object has any properties set.
		/// </summary>
		/// <returns>True or False value.</returns>
		internal bool HasData()
		{
			return !this.ImageUrl1.ToLower().Equals(DefImageUp.ToLower())
				|| !this.ImageUrl2.ToLower( ).Equals( DefImageDown.ToLower( ) ) 
				|| Style.HasData( this.style ) 
				|| Style.HasData( this.hoverStyle );
		}

		/// <summary>
		/// Resets the state of the properties back to their default values.
		/// </summary>
		public void Reset()
		{
			if ( this.viewState != null )
				this.viewState.Clear();

			if ( this.style != null )
				this.style.Reset();

			if ( this.hoverStyle != null )
				this.hoverStyle.Reset();
		}

        internal void UpdateDesigner()
        {
            Style.UpdateDesigner(owner, "DropButton");
        }

		#endregion Public Methods

		#region Internal/Private Methods

		/// <summary>
		/// Gets/sets the flag representing whether the object is currently tracking view state.
		/// </summary>
		protected bool IsTrackingViewState
		{
			get
			{
				return this.isTrackingViewState;
			}
			set
			{
				this.isTrackingViewState = value;
			}
		}

		/// <summary>
		/// Gets the view state state bag for the object.
		/// </summary>
		[ Browsable(false), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		protected StateBag ViewState
		{
			get
			{
				if ( this.viewState == null )
				{
					this.viewState = new StateBag( false );
					if (this.IsTrackingViewState)
						((IStateManager)this.viewState ).TrackViewState();
				}
				return this.viewState;
			}
		}

		internal void SetDirty()
		{
			if ( this.viewState != null )
			{
				ICollection keys = this.viewState.Keys;

				foreach( string key in keys )
					viewState.SetItemDirty( key, true );
			}
		}

		#region IStateManager Members
		bool System.Web.UI.IStateManager.IsTrackingViewState
		{
			get
			{
				return this.IsTrackingViewState;
			}
		}
		void System.Web.UI.IStateManager.LoadViewState(object savedState)
		{
			object[] state = null;

			if ( savedState == null )
			{
				return;
			}

			state = (object[])savedState;

			if ( state[ 0 ] != null )
				((IStateManager)this.ViewState).LoadViewState(state[ 0 ]);

			if ( state[ 1 ] != null )
				((IStateManager)this.Style).LoadViewState( state[ 1 ] );

			if ( state[ 2 ] != null )
				((IStateManager)this.HoverStyle).LoadViewState(state[ 2 ] );
		}
		object System.Web.UI.IStateManager.SaveViewState()
		{
			object[] state = new object[ 3 ];
			
			if ( this.viewState != null )
				state[ 0 ] = ( (IStateManager)this.viewState ).SaveViewState();

			if ( this.style != null )
				state[ 1 ] = ((IStateManager)this.Style ).SaveViewState();

			if ( this.hoverStyle != null )
				state[ 2 ] = ((IStateManager)this.HoverStyle).SaveViewState();


			return (object)state;
		}
		void System.Web.UI.IStateManager.TrackViewState()
		{
			this.IsTrackingViewState = true;

			if ( this.viewState != null )
			{
				((IStateManager)this.viewState).TrackViewState();
			}

			if (this.style != null)
				((IStateManager)this.Style).TrackViewState();
			if (this.hoverStyle != null)
				((IStateManager)this.HoverStyle).TrackViewState();
		}
		#endregion // IStateManager Members

		#endregion Internal/Private Methods
	}
}
