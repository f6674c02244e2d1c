using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Drawing;
using Infragistics.WebUI.Shared;


namespace Infragistics.WebUI.WebCombo
{
	#region ExpandEffects class

	/// <summary>
	/// Determines the visual effects applied when expanding a grid’s structure.
	/// </summary>
	public class ExpandEffects : IStateManager
	{
		#region Private Variables

		private bool _isTrackingViewState = false;
		private StateBag _viewState = null;

		#endregion

		#region Constructor
		/// <summary>
		///  Default constructor
		/// </summary>
		public ExpandEffects()
		{
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Determines animation type for ExpandEffects.
		/// </summary>
		[
		NotifyParentProperty(true),
		LocalizedDescription("LD_ExpandEffects_P_Type"),
		DefaultValue(ExpandEffectType.NotSet)
		]
		public ExpandEffectType Type
		{
			get
			{
				// An absent key reads as NotSet, which matches DefaultValue, so the designer does
				// not serialize an unset value.
				object o = ViewState["Type"];
				if (o == null)
					return ExpandEffectType.NotSet;
				return (ExpandEffectType)o;
			}
			set
			{
				ViewState["Type"] = value;
			}
		}

		/// <summary>
		/// Get/Set Duration ( ms ) for ExpandEffects.Type animations
		/// </summary>
		[
		DefaultValue(300),
		LocalizedDescription("LD_ExpandEffects_P_Duration"),
		NotifyParentProperty(true)
		]
		public int Duration
		{
			get
			{
				object o = ViewState["Duration"];
				if (o == null)
					return 300;
				return (int)o;
			}
			set
			{
				ViewState["Duration"] = value;
			}
		}

		/// <summary>
		/// Get/Set Opacity property for Expand Effects
		/// </summary>
		[
		NotifyParentProperty(true),
		LocalizedDescription("LD_ExpandEffects_P_Opacity"),
		DefaultValue(100)
		]
		public int Opacity
		{
			get 
			{
				object o = ViewState["Opacity"];
				if (o == null)
					return 100;
				return (int)o;
			}

			set { ViewState["Opacity"] = value; }
		}

		/// <summary>
		/// Get/Set ShadowColor property for Expand Effects
		/// </summary>
		[
		NotifyParentProperty(true),
		LocalizedDescription("LD_ExpandEffects_P_ShadowColor"),
		DefaultValue("")
		]
		public Color ShadowColor
		{
			get 
			{
				object o = ViewState["ShadowColor"];
				if (o == null)
					return Color.LightGray;
				return (Color)o;
			}

			set { ViewState["ShadowColor"] = value; }
		}

		/// <summary>
		/// Get/Set ShadowWidth property for Expand Effects
		/// </summary>
		[
		NotifyParentProperty(true),
		LocalizedDescription("LD_ExpandEffects_P_ShadowWidth"),
		DefaultValue(0)
		]
		public int ShadowWidth
		{
			get 
			{
				object o = ViewState["ShadowWidth"];
				if (o == null)
					return 0;
				return (int)o;
			}

			set { ViewState["ShadowWidth"] = value; }
		}
		#endregion

		#region Overriden Methods
		/// <summary>
		/// Returns an empty string as there are no public properties to deserialize.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return "";
		}
		#endregion

		#region Protected Properties
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		protected StateBag ViewState
		{
			get
			{
				// The bag is created on first use. If tracking has already started, the new bag
				// must track too, or later changes would not be marked dirty and would be missing
				// from the saved state.
				if (_viewState == null)
				{
					// Create State bag with case sensitive key and automatically track view
					// state changes on it by default.
					_viewState = new StateBag(false);
					if (_isTrackingViewState)
					{
						((IStateManager)_viewState).TrackViewState();
					}
				}
				return _viewState;
			}
		}
		#endregion
			
		#region IStateManager members

		bool IStateManager.IsTrackingViewState
		{
			get
			{
				return _isTrackingViewState;
			}
		}
		
		void IStateManager.LoadViewState(object savedState)
		{
			// Null means nothing was saved, so no bag is created just to load nothing.
			if (savedState != null)
				((IStateManager)ViewState).LoadViewState(savedState);
		}

		object IStateManager.SaveViewState()
		{
			// Returns null while no property has been touched, so an untouched instance adds
			// nothing to the page state.
			return (_viewState != null) ? ((IStateManager)_viewState).SaveViewState() : null;
		}

		void IStateManager.TrackViewState()
		{
			// The flag is kept even before the bag exists so the ViewState getter can start
			// tracking when it creates it.
			_isTrackingViewState = true;
			if (_viewState != null)
				((IStateManager)_viewState).TrackViewState();
		}
		#endregion ** IStateManager members
	}

	#endregion ** ExpandEffects class
}
