/*
 * Holds the grid's image file names and image directory in its own StateBag, and falls back to
 * fixed default file names for any property never set. Each public setter changes backslashes to
 * forward slashes and stores the value. When the owning grid is sited in design mode, the setter
 * also tells the grid of the change. Each internal ...Resolved property hands the stored name and
 * its default to LocalImgPath, which either resolves a rooted or relative URL as given or puts the
 * resolved image directory in front of a bare file name. The grid field must be set before
 * design-time notices or URL resolution can use it. The state bag is created on first use and
 * starts tracking at once if tracking was already switched on.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Security.Permissions;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.UltraWebGrid
{
	public class ImageUrls : IStateManager
	{
		/// <summary>
		/// Owning grid, used for design-time change notices and passed as the context for URL
		/// resolution; while it is null the setters raise no notice.
		/// </summary>
		internal UltraWebGrid grid = null;

        internal const string imageDirectoryDefault = "/ig_common/Images/";

		/// <summary>
		/// Each IMG_ constant holds the same file name as its matching ...Default constant below;
		/// the members of this class refer only to the ...Default ones.
		/// </summary>
		internal const string IMG_blankImage = "ig_tblBlank.gif"; internal const string IMG_fixedHeaderOffImage = "ig_tblFixedOff.gif"; internal const string IMG_fixedHeaderOnImage = "ig_tblFixedOn.gif"; internal const string IMG_groupByImage = "ig_tblGroupBy.gif"; internal const string IMG_collapseImage = "ig_tblMinus.gif"; internal const string IMG_newRowImage = "ig_tblNewrow.gif"; internal const string IMG_groupDownArrow = "ig_tblPimgDn.gif"; internal const string IMG_groupUpArrow = "ig_tblPimgUp.gif"; internal const string IMG_expandImage = "ig_tblPlus.gif"; internal const string IMG_sortAscending = "ig_tblSortAsc.gif"; internal const string IMG_sortDescending = "ig_tblSortDesc.gif"; internal const string IMG_currentRowImage = "ig_tblTri.gif"; internal const string IMG_currentEditRowImage = "ig_tblTriEdit.gif"; internal const string IMG_unGroupByImage = "ig_tblUnGroupBy.gif";

        /// <summary>
        /// Defaults used by the getters, by the DefaultValue attributes and by LocalImgPath when a
        /// stored name is empty.
        /// </summary>
        internal const string blankImageDefault = "ig_tblBlank.gif";
        internal const string fixedHeaderOffImageDefault = "ig_tblFixedOff.gif";
        internal const string fixedHeaderOnImageDefault = "ig_tblFixedOn.gif";
        internal const string groupByImageDefault = "ig_tblGroupBy.gif";
        internal const string collapseImageDefault = "ig_tblMinus.gif";
        internal const string newRowImageDefault = "ig_tblNewrow.gif";
        internal const string groupDownArrowDefault = "ig_tblPimgDn.gif";
        internal const string groupUpArrowDefault = "ig_tblPimgUp.gif";
        internal const string expandImageDefault = "ig_tblPlus.gif";
        internal const string sortAscendingDefault = "ig_tblSortAsc.gif";
        internal const string sortDescendingDefault = "ig_tblSortDesc.gif";
        internal const string currentRowImageDefault = "ig_tblTri.gif";
        internal const string currentEditRowImageDefault = "ig_tblTriEdit.gif";
        internal const string unGroupByImageDefault = "ig_tblUnGroupBy.gif";

		#region Constructor

		public ImageUrls(){ }

		#endregion

		/// <summary>
		/// Always returns an empty string rather than the type name that object.ToString would
		/// give.
		/// </summary>
		public override string ToString()
		{
			return "" ; 
		}

		#region Properties

		/// <summary>
		/// Directory that bare image file names are appended to; stored values are normalized to
		/// forward slashes with a trailing slash.
		/// </summary>
		[DefaultValue(imageDirectoryDefault)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_ImageUrls_P_ImageDirectory")]
        [Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]		
        public string ImageDirectory
		{
			get
			{
				Object obj = ViewState["ImageDirectory"];
				if (obj != null)
					return (string)obj;

				return imageDirectoryDefault;
			}
			set
			{		
				string val = value;

				// A null value is ignored, leaving the previous value or the default in place.
				if ( val == null ) 
					return;

				val = val.Replace('\\', '/');
				// Example: images\grid becomes images/grid and then images/grid/, so a file name
				// can be appended directly; an empty string is stored unchanged.
				if (val != null && val.Length > 0 && !val.EndsWith("/") ) //  it must always end with '/' 
					val = GridRendererBase.concat( new System.Text.StringBuilder(), val, "/");

				// Stored even when empty; the getter then returns the empty string, not the
				// default, because only a missing entry falls back.
				ViewState["ImageDirectory"] = val;

				// The grid is told only when it is sited and in design mode; at run time no change
				// notice is raised.
				if( grid != null && grid.Site != null && grid.Site.DesignMode )
					RaiseComponentChanged();
			}
		}


		/// <summary>
		/// Every image property from here on follows one pattern: an unset entry reads as its
		/// default file name, and the setter swaps backslashes for forward slashes but, unlike
		/// ImageDirectory, adds no trailing slash and calls Replace on the value without a null
		/// check, so assigning null throws.
		/// </summary>
		[DefaultValue(collapseImageDefault)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_ImageUrls_P_CollapseImage")]
		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]		
		public string CollapseImage
		{
			get
			{
				Object obj = ViewState["CollapseImage"];
				if (obj != null)
					return (string)obj;

				return collapseImageDefault;
			}
			set
			{		
				string val = value;
				// Example: ..\img\minus.gif is stored as ../img/minus.gif, which LocalImgPath
				// later treats as a relative URL and does not join to ImageDirectory.
				val = val.Replace('\\', '/');
				ViewState["CollapseImage"] = val;

				if( grid != null && grid.Site != null && grid.Site.DesignMode )
					RaiseComponentChanged();
			}
		}
		/// <summary>
		/// Turns a stored image name into a URL. Names that start with "/", "./", "../" or "~" are
		/// resolved on their own through the grid and ImageDirectory is ignored; any other name is
		/// taken as a bare file name and appended to the resolved image directory, with a null or
		/// empty name replaced by defImg.
		/// </summary>
		private string LocalImgPath( string img, string defImg )
		{
			// Example: ~/pics/a.gif is resolved by ResolveUrl alone, while a.gif with no directory
			// set becomes the resolved /ig_common/Images/ followed by a.gif.
			if( img != null && (img.StartsWith("/") || img.StartsWith("./") || img.StartsWith("../") || img.StartsWith("~") ))
			{
			  return Infragistics.WebUI.Shared.Util.ClientScript.ResolveUrl(img, grid );

			}
			// Setting a property to an empty string therefore still yields its standard image
			// file.
			if( img == null || img == "" )
				img = defImg;

			if( ImageDirectory == null )
				ImageDirectory = "";

            // The file name is appended to the resolved directory with no separator added here;
            // the ImageDirectory setter is what keeps a trailing '/' on stored directories.
            return Infragistics.WebUI.Shared.Util.ClientScript.ResolveImageDirectory(ImageDirectory, grid) + img;
		}
		/// <summary>
		/// Each ...Resolved property passes its public property and that property's own default to
		/// LocalImgPath and returns the finished URL.
		/// </summary>
		internal string CollapseImageResolved{ get{ return LocalImgPath( CollapseImage, collapseImageDefault ); } }

		[DefaultValue(expandImageDefault)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_ImageUrls_P_ExpandImage")]
		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]		
		public string ExpandImage
		{
			get
			{
				Object obj = ViewState["ExpandImage"];
				if (obj != null)
					return (string)obj;

				return expandImageDefault;
			}
			set
			{		
				string val = value;
				val = val.Replace('\\', '/');
				ViewState["ExpandImage"] = val;

				if( grid != null && grid.Site != null && grid.Site.DesignMode )
					RaiseComponentChanged();
			}
		}
		internal string ExpandImageResolved{ get{ return LocalImgPath( ExpandImage, expandImageDefault ); } }

		[DefaultValue(currentRowImageDefault)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_ImageUrls_P_CurrentRowImage")]
		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]		
		public string CurrentRowImage
		{
			get
			{
				Object obj = ViewState["CurrentRowImage"];
				if (obj != null)
					return (string)obj;

				return currentRowImageDefault;
			}
			set
			{		
				string val = value;
				val = val.Replace('\\', '/');
				ViewState["CurrentRowImage"] = val;

				if( grid != null && grid.Site != null && grid.Site.DesignMode )
					RaiseComponentChanged();
			}
		}
		internal string CurrentRowImageResolved{ get{ return LocalImgPath( CurrentRowImage, currentRowImageDefault ); } }

		[DefaultValue(currentEditRowImageDefault)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_ImageUrls_P_CurrentEditRowImage")]
		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]		
		public string CurrentEditRowImage
		{
			get
			{
				Object obj = ViewState["CurrentEditRowImage"];
				if (obj != null)
					return (string)obj;

				return currentEditRowImageDefault;
			}
			set
			{		
				string val = value;
				val = val.Replace('\\', '/');
				ViewState["CurrentEditRowImage"] = val;

				if( grid != null && grid.Site != null && grid.Site.DesignMode )
					RaiseComponentChanged();
			}
		}
		internal string CurrentEditRowImageResolved{ get{ return LocalImgPath( CurrentEditRowImage, currentEditRowImageDefault ); } }

		[DefaultValue(newRowImageDefault)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_ImageUrls_P_NewRowImage")]
		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]		
		public string NewRowImage
		{
			get
			{
				Object obj = ViewState["NewRowImage"];
				if (obj != null)
					return (string)obj;

				return newRowImageDefault;
			}
			set
			{		
				string val = value;
				val = val.Replace('\\', '/');
				ViewState["NewRowImage"] = val;

				if( grid != null && grid.Site != null && grid.Site.DesignMode )
					RaiseComponentChanged();
			}
		}
		internal string NewRowImageResolved{ get{ return LocalImgPath( NewRowImage, newRowImageDefault ); } }

		[DefaultValue(groupByImageDefault)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_ImageUrls_P_GroupByImage")]
		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]		
		public string GroupByImage
		{
			get
			{
				Object obj = ViewState["GroupByImage"];
				if (obj != null)
					return (string)obj;

				return groupByImageDefault;
			}
			set
			{		
				string val = value;
				val = val.Replace('\\', '/');
				ViewState["GroupByImage"] = val;

				if( grid != null && grid.Site != null && grid.Site.DesignMode )
					RaiseComponentChanged();
			}
		}
		internal string GroupByImageResolved{ get{ return LocalImgPath( GroupByImage, groupByImageDefault ); } }

		[DefaultValue(unGroupByImageDefault)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_ImageUrls_P_UnGroupByImage")]
		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]		
		public string UnGroupByImage
		{
			get
			{
				Object obj = ViewState["UnGroupByImage"];
				if (obj != null)
					return (string)obj;

				return unGroupByImageDefault;
			}
			set
			{		
				string val = value;
				val = val.Replace('\\', '/');
				ViewState["UnGroupByImage"] = val;

				if( grid != null && grid.Site != null && grid.Site.DesignMode )
					RaiseComponentChanged();
			}
		}
		internal string UnGroupByImageResolved{ get{ return LocalImgPath( UnGroupByImage, unGroupByImageDefault ); } }

		[DefaultValue(groupDownArrowDefault)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_ImageUrls_P_GroupDownArrow")]
		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]		
		public string GroupDownArrow
		{
			get
			{
				Object obj = ViewState["GroupDownArrow"];
				if (obj != null)
					return (string)obj;

				return groupDownArrowDefault;
			}
			set
			{		
				string val = value;
				val = val.Replace('\\', '/');
				ViewState["GroupDownArrow"] = val;

				if( grid != null && grid.Site != null && grid.Site.DesignMode )
					RaiseComponentChanged();
			}
		}
		internal string GroupDownArrowResolved{ get{ return LocalImgPath( GroupDownArrow, groupDownArrowDefault ); } }

		[DefaultValue(groupUpArrowDefault)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_ImageUrls_P_GroupUpArrow")]
		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]		
		public string GroupUpArrow
		{
			get
			{
				Object obj = ViewState["GroupUpArrow"];
				if (obj != null)
					return (string)obj;

				return groupUpArrowDefault;
			}
			set
			{		
				string val = value;
				val = val.Replace('\\', '/');
				ViewState["GroupUpArrow"] = val;

				if( grid != null && grid.Site != null && grid.Site.DesignMode )
					RaiseComponentChanged();
			}
		}
		internal string GroupUpArrowResolved{ get{ return LocalImgPath( GroupUpArrow, groupUpArrowDefault ); } }


		[DefaultValue(sortAscendingDefault)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_ImageUrls_P_SortAscending")]
		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]		
		public string SortAscending
		{
			get
			{
				Object obj = ViewState["SortAscending"];
				if (obj != null)
					return (string)obj;

				return sortAscendingDefault;
			}
			set
			{		
				string val = value;
				val = val.Replace('\\', '/');
				ViewState["SortAscending"] = val;

				if( grid != null && grid.Site != null && grid.Site.DesignMode )
					RaiseComponentChanged();
			}
		}
		internal string SortAscendingResolved{ get{ return LocalImgPath( SortAscending, sortAscendingDefault ); } }

		[DefaultValue(sortDescendingDefault)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_ImageUrls_P_SortDescending")]
		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]		
		public string SortDescending
		{
			get
			{
				Object obj = ViewState["SortDescending"];
				if (obj != null)
					return (string)obj;

				return sortDescendingDefault;
			}
			set
			{		
				string val = value;
				val = val.Replace('\\', '/');
				ViewState["SortDescending"] = val;

				if( grid != null && grid.Site != null && grid.Site.DesignMode )
					RaiseComponentChanged();
			}
		}
		internal string SortDescendingResolved{ get{ return LocalImgPath( SortDescending, sortDescendingDefault ); } }

		[DefaultValue(blankImageDefault)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_ImageUrls_P_BlankImage")]
		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]		
		public string BlankImage
		{
			get
			{
				Object obj = ViewState["BlankImage"];
				if (obj != null)
					return (string)obj;

				return blankImageDefault;
			}
			set
			{		
				string val = value;
				val = val.Replace('\\', '/');
				ViewState["BlankImage"] = val;

				if( grid != null && grid.Site != null && grid.Site.DesignMode )
					RaiseComponentChanged();
			}
		}
		internal string BlankImageResolved{ get{ return LocalImgPath( BlankImage, blankImageDefault ); } }

		/// <summary>
		/// RowLabelBlankImage and GridCornerImage have no default file of their own; both fall back
		/// to the blank image file name.
		/// </summary>
		[DefaultValue(blankImageDefault)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_ImageUrls_P_RowLabelBlankImage")]
		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]		
		public string RowLabelBlankImage
		{
			get
			{
				Object obj = ViewState["RowLabelBlankImage"];
				if (obj != null)
					return (string)obj;

				return blankImageDefault;
			}
			set
			{		
				string val = value;
				val = val.Replace('\\', '/');
				ViewState["RowLabelBlankImage"] = val;

				if( grid != null && grid.Site != null && grid.Site.DesignMode )
					RaiseComponentChanged();
			}
		}
		/// <summary>
		/// Falls back to blankImageDefault, the fixed file name, not to BlankImage's current value,
		/// so a custom BlankImage does not carry over here.
		/// </summary>
		internal string RowLabelBlankImageResolved{ get{ return LocalImgPath( RowLabelBlankImage, blankImageDefault ); } }

		[DefaultValue(blankImageDefault)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_ImageUrls_P_GridCornerImage")]
		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]		
		public string GridCornerImage
		{
			get
			{
				Object obj = ViewState["GridCornerImage"];
				if (obj != null)
					return (string)obj;

				return blankImageDefault;
			}
			set
			{		
				string val = value;
				val = val.Replace('\\', '/');
				ViewState["GridCornerImage"] = val;

				if( grid != null && grid.Site != null && grid.Site.DesignMode )
					RaiseComponentChanged();
			}
		}
		internal string GridCornerImageResolved{ get{ return LocalImgPath( GridCornerImage, blankImageDefault ); } }

		[DefaultValue(fixedHeaderOffImageDefault)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_ImageUrls_P_FixedHeaderOffImage")]
		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]		
		public string FixedHeaderOffImage
		{
			get
			{
				Object obj = ViewState["FixedHeaderOffImage"];
				if (obj != null)
					return (string)obj;

				return fixedHeaderOffImageDefault;
			}
			set
			{		
				string val = value;
				val = val.Replace('\\', '/');
				ViewState["FixedHeaderOffImage"] = val;

				if( grid != null && grid.Site != null && grid.Site.DesignMode )
					RaiseComponentChanged();
			}
		}
		internal string FixedHeaderOffImageResolved{ get{ return LocalImgPath( FixedHeaderOffImage, fixedHeaderOffImageDefault ); } }

		[DefaultValue(fixedHeaderOnImageDefault)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_ImageUrls_P_FixedHeaderOnImage")]
		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]		
		public string FixedHeaderOnImage
		{
			get
			{
				Object obj = ViewState["FixedHeaderOnImage"];
				if (obj != null)
					return (string)obj;

				return fixedHeaderOnImageDefault;
			}
			set
			{		
				string val = value;
				val = val.Replace('\\', '/');
				ViewState["FixedHeaderOnImage"] = val;

				if( grid != null && grid.Site != null && grid.Site.DesignMode )
					RaiseComponentChanged();
			}
		}
		internal string FixedHeaderOnImageResolved{ get{ return LocalImgPath( FixedHeaderOnImage, fixedHeaderOnImageDefault );}}
		#endregion

		/// <summary>
		/// Every caller in this class first checks grid, its Site and DesignMode; grid is used here
		/// with no null check of its own.
		/// </summary>
		private void RaiseComponentChanged()
		{
			grid.RaiseComponentChanged();
		}
		/// <summary>
		/// Drops the whole state bag, so every property reads as its default again; the ViewState
		/// property makes a new bag on the next access and starts it tracking if tracking is on, so
		/// later sets are saved again.
		/// </summary>
		public void Reset()
		{
			viewState = null;
		}

		/// <summary>
		/// The copy has no grid reference, so its setters raise no design-time notices and
		/// LocalImgPath resolves without a grid until the field is set.
		/// </summary>
		public ImageUrls Clone()
		{
			ImageUrls newObj = new ImageUrls();
			newObj.CopyFrom( this );
			return newObj;
		}

		/// <summary>
		/// Copies all seventeen properties through the public setters, so values are normalized
		/// again and a design-mode notice may fire for each one. Because the getters return
		/// defaults for unset entries, every property ends up stored explicitly here, even ones the
		/// source never set. Copying onto itself returns at once; the return value is this object.
		/// </summary>
		public ImageUrls CopyFrom( ImageUrls passin )
		{
			if( passin == this )
				return this;

			CollapseImage = passin.CollapseImage;
			ExpandImage = passin.ExpandImage;
			CurrentEditRowImage = passin.CurrentEditRowImage;
			ImageDirectory = passin.ImageDirectory;
			NewRowImage = passin.NewRowImage;
			CurrentRowImage = passin.CurrentRowImage;
			GroupByImage = passin.GroupByImage;
			UnGroupByImage = passin.UnGroupByImage;
			GroupDownArrow = passin.GroupDownArrow;
			GroupUpArrow = passin.GroupUpArrow;
			SortAscending = passin.SortAscending;
			SortDescending = passin.SortDescending;
			BlankImage = passin.BlankImage;
			RowLabelBlankImage = passin.RowLabelBlankImage;
			GridCornerImage = passin.GridCornerImage;
			FixedHeaderOffImage = passin.FixedHeaderOffImage;
			FixedHeaderOnImage = passin.FixedHeaderOnImage;


			return this;
		}

		#region State Management

		/// <summary>
		/// Created on first access through ViewState, so an object that is never touched keeps this
		/// null and saves nothing.
		/// </summary>
		private System.Web.UI.StateBag viewState;
		/// <summary>
		/// Set by TrackViewState and read when the bag is created later, so a bag made after
		/// tracking began also tracks.
		/// </summary>
		private bool _isTrackingViewState;

		/// <summary>
		/// StateBag(false) makes key lookup case-sensitive, so the property names used as keys must
		/// match exactly.
		/// </summary>
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected StateBag ViewState
		{
			get
			{
				if (viewState == null)
				{
					viewState = new StateBag(false);
					if (_isTrackingViewState)
					{
						((IStateManager) viewState).TrackViewState();
					}
				}
				return viewState;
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
		/// Goes through the ViewState property, which creates the bag if needed, so saved state can
		/// be loaded into a fresh object.
		/// </summary>
		void IStateManager.LoadViewState(object savedState)
		{
			((IStateManager)this.ViewState).LoadViewState(savedState);
		}

		/// <summary>
		/// Returns null when no property was ever touched; otherwise the bag saves the entries
		/// marked dirty while tracking.
		/// </summary>
		object IStateManager.SaveViewState()
		{
			if (viewState != null)
			{
				return ((IStateManager)viewState).SaveViewState();
			}
			return null;
		}

		/// <summary>
		/// Values set before this call are not marked dirty, so SaveViewState does not write them.
		/// </summary>
		void IStateManager.TrackViewState()
		{
			_isTrackingViewState = true;
			if (viewState != null)
			{
				((IStateManager)viewState).TrackViewState();
			}
		}


		#endregion


	}
}
