/*
 * Holds the rendering and selection settings of a combo whose drop-down is an UltraWebGrid,
 * keeping most of them in a lazily created StateBag so they round-trip through ASP.NET view state.
 * Selection is stored only as the row index under "SelectedRowIndex"; SelectedRow and DataValue
 * resolve it against grid.Rows, and the DropdownWidth and DropdownHeight setters also resize the
 * grid, so grid must be assigned before any of these are used. Each drop image has a stored path
 * plus a *Resolved getter that maps it through ImageDirectory. View state is saved as a four-slot
 * array (expand effects, client-side events, own bag, style), and LoadViewState expects exactly
 * that layout.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.WebUI.UltraWebGrid;
using Infragistics.WebUI.Shared.Util;


namespace Infragistics.WebUI.WebCombo
{
	internal class RenderProps : IStateManager
	{
		/// <summary>
		/// Path returned by JavaScriptFileName whenever nothing is stored under "JSFileName".
		/// </summary>
		internal const string javaScriptFileNameDefault = "/ig_common/20051/scripts/ig_webcombo3_1.js";
		private const string javaScriptFileNameCommon = "/ig_common/20051/Scripts/ig_shared.js";
		private const string dropImage1Default = "ig_cmboDown1.bmp";
		private const string dropImage2Default = "ig_cmboDown2.bmp";
		private const string dropImageXP1Default = "ig_cmboDownXP1.bmp";
		private const string dropImageXP2Default = "ig_cmboDownXP2.bmp";
		internal const string imageDirectoryDefault = "/ig_common/images/";

		/// <summary>
		/// Must be set before SelectedRow, DataValue or the DropdownWidth/DropdownHeight setters
		/// run, since each of them reads or writes this grid directly.
		/// </summary>
		internal UltraWebGrid.UltraWebGrid grid;
		internal WebCombo combo;
		internal Style style;
		internal bool demo = false;

		internal bool _showDesignTimeDropDown = false;
		/// <summary>
		/// Holds the row last resolved or assigned; the SelectedRow getter re-reads it from the
		/// stored index on every call, so the index stays the source of truth.
		/// </summary>
		private UltraGridRow selectedRow = null;
		private string name, uniqueID;
		internal ExpandEffects expandEffects = null;
		internal bool bCompactRendering = true;
		internal bool bEditable = false;
		/// <summary>
		/// Created eagerly; its view state goes into slot 1 of the saved array.
		/// </summary>
		private ClientSideEvents clientSideEvents = new ClientSideEvents();
		private bool bSelectedRowChangedEvent = false;
		
		// View State
		private bool _isTrackingViewState = false;
		private StateBag _viewState = null;

		/// <summary>
		/// Style and ExpandEffects exist from the start, so HasStyle is true unless Style is later
		/// set to null, and slots 0 and 3 always have an object to save from.
		/// </summary>
		public RenderProps()
		{
			style = new Style();
			expandEffects = new ExpandEffects();
		}

		#region Public Props



		#region DataTextField

		public string DataTextField
		{
			get
			{
				return (string)ViewState["DataTextField"];
			}
			set
			{
				ViewState["DataTextField"] = value;
			}
		}

		#endregion DataTextField
		
		#region DataValueField

		public string DataValueField
		{
			get 
			{
				return (string)ViewState["DataValueField"];
			}
			set
			{
				ViewState["DataValueField"] = value;
			}
		}

		#endregion DataValueField

		#region SelectedIndex

		/// <summary>
		/// Shares the "SelectedRowIndex" key with SelectedRow, so setting either one changes the
		/// other; reads -1 when nothing is stored.
		/// </summary>
		public int SelectedIndex
		{
			get
			{
				int index = -1;

				Object oIndex = ViewState["SelectedRowIndex"];
				if (oIndex != null)
				{
					index = (int)oIndex;
				}

				return index;
			}

			set
			{
				ViewState["SelectedRowIndex"] = value;
			}
		}
		#endregion SelectedIndex

		#region SelectedRow

		/// <summary>
		/// Converts the stored index to a row, e.g. a stored 2 yields grid.Rows[2]; an absent value
		/// or -1 yields null.
		/// </summary>
		public Infragistics.WebUI.UltraWebGrid.UltraGridRow SelectedRow
		{
			get
			{
				int index = -1;

				Object oIndex = ViewState["SelectedRowIndex"];
				if (oIndex != null)
				{
					index = (int)oIndex;
				}

				if (index != -1)
					selectedRow = grid.Rows[index];
				else
					return null;

				return selectedRow;
			}

			set
			{
				selectedRow = value;
				// A null row stores null, which the getters here read back as no selection (-1 /
				// null).
				if(value != null)
					ViewState["SelectedRowIndex"] = value.Index;
				else
					ViewState["SelectedRowIndex"] = null;
			}
		}
		#endregion SelectedRow
		
		#region DisplayValue

		public string DisplayValue
		{
			get 
			{
				return (string)ViewState["DisplayValue"];
			}
			set
			{
				ViewState["DisplayValue"] = value;
			}
		}
		#endregion DisplayValue

		#region DataValue

		/// <summary>
		/// Returns the selected row's cell under DataValueField, or null when there is no selection
		/// or DataValueField is null or empty.
		/// </summary>
		public object DataValue
		{
			get
			{
				UltraGridRow row = this.SelectedRow;
				if (row != null && DataValueField != null && DataValueField.Length > 0)
					return row.Cells.FromKey(DataValueField).Value;

				return null;
			}
			// Scans rows in order and selects the first whose DataValueField cell equals value by
			// value.Equals, so the types must match: a boxed int 5 does not equal the string "5".
			// A match leaves DisplayValue untouched. With no match the selection is cleared; an
			// editable combo then shows the value as text (e.g. "abc" gives DisplayValue "abc"),
			// while a non-editable one shows an empty string.
			set
			{
				// Search through all rows in grid and pick the one that has DataValueField == value
				bool rowFound = false;
				if (value != null && DataValueField != null && DataValueField.Length > 0)
				{
					foreach (UltraGridRow row in grid.Rows)
					{
						if (value.Equals((row.Cells.FromKey(DataValueField).Value)))
						{
							SelectedRow = row;
							rowFound = true;
							break;
						}
					}
				}

				if (!rowFound)
				{
					SelectedRow = null;
					if (Editable)
						DisplayValue = (value != null) ? value.ToString() : String.Empty;
					else
						DisplayValue = String.Empty;
				}
			}
		}
		#endregion DataValue

		#region ExpandEffects

		public ExpandEffects ExpandEffects
		{
			get
			{
				return expandEffects;
			}
			set
			{
				expandEffects = value;
			}
		}
		#endregion ExpandEffects

		#region CompactRendering

		public bool CompactRendering
		{
			get
			{
				return bCompactRendering;
			}
			set
			{
				bCompactRendering = value;
			}
		}
		#endregion CompactRendering

		#region DropdownWidth

		/// <summary>
		/// Defaults to 325px when nothing is stored.
		/// </summary>
		public Unit DropdownWidth
		{
			get
			{
				object o = ViewState["DropDownWidth"];
				if ( o == null )
					return new Unit( "325px" );
				else
					return (Unit)o;
			}

			// A percentage always sizes the grid at 100% while view state keeps the value given,
			// so setting 50% makes the grid 100% wide but this getter still returns 50%.
			set
			{
				// Treat percent as 100%
				if (value.Type == UnitType.Percentage )
					grid.Width = Unit.Percentage( 100 );
				else
					grid.Width = value;

				ViewState["DropDownWidth"] = value;
			}
		}
		#endregion DropdownWidth

		#region DropdownHeight

		/// <summary>
		/// Same scheme as DropdownWidth, with a 130px default.
		/// </summary>
		public Unit DropdownHeight
		{
			get
			{
				object o = ViewState["DropDownHeight"];
				if ( o == null )
					return new Unit( "130px" );
				else
					return (Unit)o;
			}

			set
			{
				// Treat percent as 100%
				if (value.Type == UnitType.Percentage )
					grid.Height = Unit.Percentage( 100 );
				else
					grid.Height = value;
				
				ViewState["DropDownHeight"] = value;
			}
		}
		#endregion DropdownHeight

		#region Editable

		public bool Editable
		{
			get
			{
				object o = ViewState["Editable"];
				if ( o == null )
					return false;
				else
					return (bool)o;
			}

			set
			{
				ViewState["Editable"] = value;
			}
		}
		#endregion Editable

		#region ClientSideEvents

		public ClientSideEvents ClientSideEvents
		{
			get
			{
				return clientSideEvents;
			}
			set
			{
				clientSideEvents = value;
			}
		}
		#endregion ClientSideEvents

		#region Style

		/// <summary>
		/// Can be set to null; HasStyle is then false, and SaveViewState and TrackViewState skip
		/// the style.
		/// </summary>
		public Style Style
		{
			get
			{
				return style;
			}
			set
			{
				style = value;
			}
		}

		internal bool HasStyle
		{
			get
			{
				return ( this.style != null );
			}
		}

		#endregion Style

		#region SelForeColor

		public Color SelForeColor
		{
			get
			{
				object o = ViewState["SelForeColor"];
				if ( o == null )
					return Color.White;
				else
					return (Color)o;
			}

			set
			{
				ViewState["SelForeColor"] = value;
			}
		}
		#endregion SelForeColor
		
		#region SelBackColor

		public Color SelBackColor
		{
			get
			{
				object o = ViewState["SelBackColor"];
				if ( o == null )
					return Color.DarkBlue;
				else
					return (Color)o;
			}

			set
			{
				ViewState["SelBackColor"] = value;
			}
		}
		#endregion SelBackColor

		#region JavaScriptFileName

		public string JavaScriptFileName
		{
			get
			{
				object o = ViewState["JSFileName"];
				if ( o == null )
					return javaScriptFileNameDefault;
				else
					return (string)o;
			}

			set
			{
				ViewState["JSFileName"] = value;
			}
		}
		#endregion JavaScriptFileName

		#region JavaScriptFileNameCommon

		public string JavaScriptFileNameCommon
		{
			get
			{
				object o = ViewState["JSFileNameCommon"];
				if ( o == null )
					return javaScriptFileNameCommon;
				else
					return (string)o;
			}

			set
			{
				ViewState["JSFileNameCommon"] = value;
			}
		}
		#endregion JavaScriptFileNameCommon

		#region Images
		/// <summary>
		/// Returns "" for null. A path whose only slash is the leading one, or one starting with
		/// "./" or "../", is returned unchanged. Otherwise, when ImageDirectory is non-empty, only
		/// the file name is kept and appended to the resolved ImageDirectory: with ImageDirectory
		/// "/x/", "images/a.gif" becomes resolved "/x/" plus "a.gif". Only an empty ImageDirectory
		/// reaches the last two branches, where a bare name uses the resolved default directory and
		/// any other path comes back as given.
		/// </summary>
		private string GetResolvedImage(string image)
		{
			if(image == null)
				return  "";

			// if they gave us a relative path, we don't need to do anything
			int lastSlash = image.LastIndexOf("/");
			if(lastSlash == 0 || image.StartsWith("./") || image.StartsWith("../"))	// on the server
				return image;

			if (this.ImageDirectory != null && this.ImageDirectory.Length > 0)
			{
				if (lastSlash != -1)
					image = image.Substring(lastSlash+1, image.Length - lastSlash  -1 );
			
				return ClientScript.ResolveImageDirectory( this.ImageDirectory, this.combo ) + image;
			}
			// if they just gave us the image name and nothing else, use the default image directory
			if(lastSlash == -1) 
			{		
				return ClientScript.ResolveImageDirectory(imageDirectoryDefault,this.combo)  + image;
			}
			else
			{		
				return image;
			}
		}

		/// <summary>
		/// Each *Resolved property runs its stored image path through GetResolvedImage.
		/// </summary>
		public string DropImage1Resolved {get{ return GetResolvedImage( this.DropImage1 ); }}
		#region DropImage1

		/// <summary>
		/// The default is the full path "/ig_common/images/ig_cmboDown1.bmp"; GetResolvedImage
		/// strips it back to the file name and puts it under ImageDirectory.
		/// </summary>
		public string DropImage1
		{
			get
			{
				object o = ViewState["DropImage1"];
				if ( o == null )
					return imageDirectoryDefault + dropImage1Default;
				else
					return (string)o;
			}

			set
			{
				ViewState["DropImage1"] = value;
			}
		}
		#endregion DropImage1

		public string DropImage2Resolved {get{ return GetResolvedImage( this.DropImage2 ); }}
		#region DropImage2

		public string DropImage2
		{
			get
			{
				object o = ViewState["DropImage2"];
				if ( o == null )
					return imageDirectoryDefault + dropImage2Default;
				else
					return (string)o;
			}

			set
			{
				ViewState["DropImage2"] = value;
			}
		}
		#endregion DropImage2

		public string DropImageXP1Resolved {get{ return GetResolvedImage( this.DropImageXP1 ); }}
		#region DropImageXP1

		public string DropImageXP1
		{
			get
			{
				object o = ViewState["DropImageXP1"];
				if ( o == null )
					return imageDirectoryDefault + dropImageXP1Default;
				else
					return (string)o;
			}

			set
			{
				ViewState["DropImageXP1"] = value;
			}
		}
		#endregion DropImageXP1

		public string DropImageXP2Resolved {get{ return GetResolvedImage( this.DropImageXP2 ); }}
		#region DropImageXP2

		public string DropImageXP2
		{
			get
			{
				object o = ViewState["DropImageXP2"];
				if ( o == null )
					return imageDirectoryDefault + dropImageXP2Default;
				else
					return (string)o;
			}

			set
			{
				ViewState["DropImageXP2"] = value;
			}
		}
		#endregion DropImageXP2
		#endregion

		#region HideDropDowns

		/// <summary>
		/// Defaults to true when nothing is stored.
		/// </summary>
		public bool HideDropDowns
		{
			get
			{
				object o = ViewState["HideDropDowns"];
				if ( o == null )
					return true;
				else
					return (bool)o;
			}

			set
			{
				ViewState["HideDropDowns"] = value;
			}
		}
		#endregion HideDropDowns

		#region ImageDirectory

		public string ImageDirectory
		{
			get
			{
				object o = ViewState["ImageDir"];
				if ( o == null )
					return imageDirectoryDefault;
				else
					return ( string ) o;
			}

			// Normalises a non-empty value to forward slashes with a trailing slash, e.g.
			// "images\combo" becomes "images/combo/". A null stored here reads back as the default
			// directory, while an empty string stays empty.
			set 
			{
				string s = value;

				if (s != null && s.Length > 0)
				{
					s = s.Replace( @"\", "/" );
					if (s.EndsWith("/") == false)
						s += "/";
				}

				ViewState["ImageDir"] = s; 
			}
		}

		#endregion ImageDirectory

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string UniqueID
		{
			get { return uniqueID; }
			set { uniqueID = value; }
		}

		internal bool SelectedRowChangedEvent
		{
			get { return bSelectedRowChangedEvent; }
			set { bSelectedRowChangedEvent = value; }
		}

		/// <summary>
		/// Type-ahead code sent to the client for an editable combo in Simple mode, after the
		/// TypeAhead values.
		/// </summary>
		internal int SimpleAutocomplete
		{
			get { return 3; }
		}

		#region ComboTypeAhead
		/// <summary>
		/// Stored as an int and cast back to the enum; defaults to Extended.
		/// </summary>
		public TypeAhead ComboTypeAhead
		{
			get
			{
				object o = ViewState["ComboTypeAhead"];
				if ( o == null )
					return TypeAhead.Extended;
				else
					return (TypeAhead) ((int)o);
			}

			set
			{
				ViewState["ComboTypeAhead"] = (int)value;
			}
		}
		#endregion ComboTypeAhead

		#region ViewState
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		protected StateBag ViewState
		{
			get
			{
				// If tracking was switched on before the bag first existed, the new bag starts
				// tracking at once, so values set afterwards are included when state is saved.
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
		#endregion //Viewstate

		#region IStateManager members
		/// <summary>
		/// Marks every key in the own bag as dirty so SaveViewState emits all of them, not only
		/// those changed since tracking began; expand effects, events and style are not touched.
		/// </summary>
		internal void SetDirty()
		{
			if (_viewState != null)
			{
				System.Collections.ICollection keys = _viewState.Keys;
				foreach (string key in keys)
				{
					_viewState.SetItemDirty(key, true);
				}
			}
		}
		bool IStateManager.IsTrackingViewState
		{
			get
			{
				return _isTrackingViewState;
			}
		}

		/// <summary>
		/// A null savedState still forwards null to ExpandEffects and ClientSideEvents. A non-null
		/// state must be an array of exactly four slots, otherwise a localized ArgumentException is
		/// thrown.
		/// </summary>
		void IStateManager.LoadViewState(object savedState)
		{
			object expEffectState = null;
			object clientEventsState = null;
			object[] state = null;

			if (savedState != null)
			{
				state = (object[]) savedState;
	
				if (state.Length != 4)
				{
					throw new System.ArgumentException(SR.GetString("LE_V2_Exception_0"));
				}

				expEffectState = state[0];
				clientEventsState = state[1];
			}


			((IStateManager)expandEffects).LoadViewState(expEffectState);
			((IStateManager)clientSideEvents).LoadViewState(clientEventsState);
			if (state != null && state[2] != null)
				((IStateManager)ViewState).LoadViewState(state[2]);
			if (state != null && state[3] != null)
			{
				// Style tracking is switched on before its state is loaded, when not already
				// active.
				if (!((IStateManager)Style).IsTrackingViewState)
					((IStateManager)Style).TrackViewState();
				((IStateManager)Style).LoadViewState(state[3]);
			}
		}
	
		/// <summary>
		/// Returns null only when all four parts are null; otherwise the slot order written here is
		/// the one LoadViewState reads.
		/// </summary>
		object IStateManager.SaveViewState()
		{
			object expEffectViewState = ((IStateManager)expandEffects).SaveViewState();

			object clientEventsviewState = ((IStateManager)clientSideEvents).SaveViewState();
			
			object styleState = null;

			if (HasStyle)
			{
				styleState = ((IStateManager)Style).SaveViewState();
			}


			object baseViewState = (_viewState != null) ? ((IStateManager)_viewState).SaveViewState() : null;
			// If none of the objects within the array are set, then null will be returned.
			if (expEffectViewState != null || baseViewState != null || clientEventsviewState != null || styleState != null)
			{
				object[] state = new Object[4];
				state[0] = expEffectViewState;
				state[1] = clientEventsviewState;
				state[2] = baseViewState;
				state[3] = styleState;
				return state;
			}
			return null;
		}
		
		void IStateManager.TrackViewState()
		{
			// Setting the flag first lets a bag created later by the ViewState getter start
			// tracking as well.
			_isTrackingViewState = true;

			if (expandEffects != null)
				((IStateManager)expandEffects).TrackViewState();
			if (clientSideEvents != null)
				((IStateManager)clientSideEvents).TrackViewState();
			if (_viewState != null)
				((IStateManager)_viewState).TrackViewState();
			if (HasStyle)
				((IStateManager)Style).TrackViewState();
		}
		#endregion ** IStateManager members

		#endregion Public Props
	}
}
