namespace Infragistics.WebUI.UltraWebGrid 
{
    using System;
    using System.Data;
    using System.Xml;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Security.Permissions;
    using System.IO;
    using System.Text;
    using System.Xml.Serialization;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Infragistics.WebUI.Shared;
    using Infragistics.Shared;
	using Infragistics.WebUI.Util.Serialization;
    using Infragistics.WebUI.CalcEngine;

	/// <summary>
	/// Defines grid appearance, behavior and data settings
	/// </summary>
	public class UltraGridLayout : System.Web.UI.IStateManager, Infragistics.WebUI.Util.Serialization.ISupportPresetSerialization
	{
        /// <summary>javascript file name</summary>
		internal const	string JS_FileNameDef		 = "ig_WebGrid.js";
        /// <summary>javascript file name</summary>
		internal const	string JS_FileNameDef_dl	 = "ig_WebGrid_dl.js";
        /// <summary>javascript file name</summary>
		internal const	string JS_FileNameDef_dom	 = "ig_WebGrid_dom.js";
        /// <summary>javascript file name</summary>
		internal const	string JS_FileNameDef_srt	 = "ig_WebGrid_srt.js";
        /// <summary>javascript file name</summary>
		internal const	string JS_FileNameDef_nn	 = "ig_WebGrid_nn.js";
        /// <summary>javascript file name</summary>
		internal const	string JS_FileNameDef_ie	 = "ig_WebGrid_ie.js";
        /// <summary>javascript file name</summary>
		internal const	string JS_FileNameDef_an	 = "ig_WebGrid_an.js";
        /// <summary>javascript file name</summary>
		internal const	string JS_FileNameDef_kb	 = "ig_WebGrid_kb.js";
        /// <summary>javascript file name</summary>
		internal const	string JS_FileNameDef_ml	 = "ig_WebGrid_ml.js";
        /// <summary>javascript file name</summary>
		internal const	string JS_FileNameDef_ie6	 = "ig_WebGrid_ie6.js";
        /// <summary>javascript file name</summary>
		internal const	string JS_FileNameDef_gb	 = "ig_WebGrid_gb.js";
        /// <summary>javascript file name</summary>
		internal const	string JS_FileNameDef_ft	 = "ig_WebGrid_ft.js";
        /// <summary>javascript file name</summary>
		internal const	string JS_FileNameDef_ro	 = "ig_WebGrid_ro.js";
        /// <summary>javascript file name</summary>
		internal const	string JS_FileNameDef_ro2	 = "ig_WebGrid_ro2.js";
        /// <summary>javascript file name</summary>
		internal const	string JS_FileNameDef_xml	 = "ig_WebGrid_xml.js";
        /// <summary>javascript file name</summary>
        internal const	string JS_FileNameDef_cb     = "ig_WebGrid_cb.js";
	
        /// <summary>GroupByRowsFooterCaption property default value</summary>
        internal const	string groupByRowDescriptionMaskDefault		  = "[caption] : [value] ([count])";
        /// <summary>javascript file name default value</summary>
		internal const	string javaScriptFileNameDefault          = "/ig_common/20051/scripts/ig_WebGrid.js";
        /// <summary>javascript file name default value</summary>
		internal const	string javaScriptFileNameCommonDefault    = "/ig_common/20051/Scripts/ig_shared.js";
        /// <summary>NullText property default value</summary>
        internal const	string nullTextDefault                    = "";
        /// <summary>NO DATA string value</summary>
        internal const string  noDataMessage  = "No Data To Display";
	
		private string name;
		
		private bool isTrackingViewState;
		private System.Web.UI.StateBag _viewState;
		
        // Orders grouped columns by band and by their position among the sorted columns
        private class GroupByColumnComparer : IComparer 
        {
            /// <summary>
            /// Columns in the same band are ordered by their position in that band's SortedColumns.
            /// Columns in different bands are ordered by band index, with the lower band first.
            /// </summary>
            public int Compare(object x, object y) 
            {
                UltraGridColumn left  = x as UltraGridColumn;
                UltraGridColumn right = y as UltraGridColumn;

                // Identical references compare equal so SortedList can find an existing key. Two
                // null arguments also end here, and a single null would fail on .Band below.
                if (left == right)
                    return 0;
                
                UltraGridBand leftBand  = left.Band;
                UltraGridBand rightBand = right.Band;

                if (rightBand == leftBand) 
                {                   
                    SortedColsCollection sortedCols = rightBand.SortedColumns;
                    // A column not in SortedColumns gets -1 and sorts before every sorted column
                    // of the same band.
                    return sortedCols.IndexOf(left).CompareTo(sortedCols.IndexOf(right));
                } 
                else
                    return (rightBand.Index >= leftBand.Index) ? -1 : 1;          
            }
        }

        SortedList groupByColumns;

        /// <summary>
        /// Gets the table representing group by columns
        /// </summary>
        internal IDictionary GroupByColumnRegistry
        {
            get 
            {
                if (null == groupByColumns)
                {                                        
                    // The registry is built lazily on first access and seeded by walking the
                    // existing rows. This is so group-by columns that already appear in the rows
                    // are counted before any new registration.
                    groupByColumns = new SortedList(new GroupByColumnComparer());
                    PrePopulateGroupByColumns(Rows, 0);
                }
                return groupByColumns;
            }
        }

        /// <summary>
        /// This recurses once per sibling as well as once per level of children. A RowsCollection
        /// with n rows nests n calls deep, so very long row lists make the stack deep.
        /// </summary>
        void PrePopulateGroupByColumns(RowsCollection rows, int i) 
        {
            if (i >= rows.Count)
                return;

            if (rows[i] is GroupByRow) 
            {
                GroupByRow gr = rows[i] as GroupByRow;

                UltraGridColumn gc = gr.Column;
                if (null != gc)
                    if (!groupByColumns.Contains(gc))
                        RegisterGroupByColumn(gc);
            }

            if (rows[i].HasChildRows)
                PrePopulateGroupByColumns(rows[i].Rows, 0);
            
            // The pre-increment moves to the next sibling. Recursion ends when i reaches
            // rows.Count, which makes an empty collection a no-op.
            PrePopulateGroupByColumns(rows, ++i);
        }

        /// <summary>
        /// Gets the next GroupByColumn in the grouped columns list
        /// </summary>
        internal UltraGridColumn NextGroupByColumn(UltraGridColumn currentGroupByColumn) 
        {
            // IndexOfKey returns -1 for an unknown column, which makes i equal 0. The i >= 1 test
            // turns that case into a null result rather than the first column.
            int i = 1 + groupByColumns.IndexOfKey(currentGroupByColumn);
            if (i >= 1 && i < groupByColumns.Count)
                return (UltraGridColumn) groupByColumns.GetKeyList()[i];                             

            return null; 
        }

        /// <summary>
        /// Gets the first grouped column within the band
        /// </summary>
        internal UltraGridColumn FirstGroupByColumn(UltraGridBand currentBand) 
        {
            // Picks the band column with the lowest position in the registry. The result is null
            // when none of the band's columns are grouped.
            UltraGridColumn res = null;
            int minIndex = int.MaxValue, i;

            SortedList tbl = GroupByColumnRegistry as SortedList;

            foreach(UltraGridColumn c in currentBand.Columns) 
            {
                i = tbl.IndexOfKey(c);
                if (-1 != i && i < minIndex) 
                {
                    minIndex = i;
                    res = c;
                }               
            }

            return res;
        }

        /// <summary>
        /// Gets the last grouped column within the band
        /// </summary>
        internal UltraGridColumn LastGroupByColumn(UltraGridBand currentBand) 
        {
            // Mirror of FirstGroupByColumn: picks the band column with the highest position in the
            // registry, or null if none is grouped.
            UltraGridColumn res = null;
            int maxIndex = int.MinValue, i;

            SortedList tbl = GroupByColumnRegistry as SortedList;

            foreach(UltraGridColumn c in currentBand.Columns) 
            {
                i = tbl.IndexOfKey(c);
                if (-1 != i && i > maxIndex) 
                {
                    maxIndex = i;
                    res = c;
                }               
            }

            return res;            
        }
        
        /// <summary>
        /// Gets the prev GroupByColumn in the grouped columns list
        /// </summary>
        internal UltraGridColumn PrevGroupByColumn(UltraGridColumn currentGroupByColumn) 
        {
            // An unknown column gives -2 here, and the first column gives -1. Both return null.
            int i = groupByColumns.IndexOfKey(currentGroupByColumn) - 1;
            if (i >= 0)
                return (UltraGridColumn) groupByColumns.GetKeyList()[i];                            

            return null;   
        }

        /// <summary>
        /// Returns whether this group is in the collection and doesn't just have nullRef
        /// </summary>
        internal bool IsGroupKnown(UltraGridColumn groupedColumn) 
        {
            return GroupByColumnRegistry.Contains(groupedColumn);
        }

        /// <summary>
        /// Register column in the Group By set
        /// </summary>
        internal void RegisterGroupByColumn(UltraGridColumn groupedColumn) 
        {
            // The registry value is a reference count. Grouping the same column twice stores 2,
            // and it stays registered until it has been unregistered twice.
            IDictionary registry = GroupByColumnRegistry;
            object exists = registry[groupedColumn];
            registry[groupedColumn] = (exists == null)? (Int32)1: (Int32)exists + 1;
        }      
        
        /// <summary>
        /// UnRegister column from the Group By set
        /// </summary>
        internal void UnRegisterGroupByColumn(UltraGridColumn ungroupedColumn) 
        {
            IDictionary registry = GroupByColumnRegistry;
            object exists = registry[ungroupedColumn];
            if (exists != null) 
            {
                // When the count would fall to 0 or below, the key is removed entirely. Contains
                // then reports false and the column leaves the ordering.
                int i = (int)exists - 1;
                if (i > 0) 
                {
                    registry[ungroupedColumn] = i;
                } 
                else 
                    registry.Remove(ungroupedColumn);
            }
        }

		internal BandsCollection bands = new BandsCollection();
		internal Pager pager = new Pager();
		internal bool allowStyleCreation = true;
		internal bool trial = false;
		// internal persistence of ScrollLeft on postback
		internal int scrollLeft = 0;
		// internal persistence of ScrollTop on postback
		internal int scrollTop = 0;
        internal int browserLevel = 0;
		private BrowserTarget browser = BrowserTarget.IE5;

		internal RowsCollection rows = new RowsCollection();
		internal bool bDesignTime = false;
		internal GridItemStyle frameStyle = new GridItemStyle();
		private ImageUrls imageUrls = null;
		internal GridItemStyle rowAlternateStyleDefault = null;
		private GridItemStyle rowAlternateStyleMerged = null;
		private ClientSideEvents clientSideEvents = null;
		internal GridItemStyle	editCellStyleDefault  = null;
		internal GridItemStyle footerStyleDefault = null;
		private GridItemStyle footerStyleMerged = null;
		internal GridItemStyle headerStyleDefault = null;
		private GridItemStyle headerStyleMerged = null;
		internal GridItemStyle rowSelectorStyleDefault = null;
		private GridItemStyle rowSelectorStyleMerged = null;
		internal GridItemStyle selectedHeaderStyleDefault = null;
		private GridItemStyle selectedHeaderStyleMerged = null;
		internal GridItemStyle rowStyleDefault = null;
		private GridItemStyle rowStyleMerged = null;
		internal GridItemStyle groupByRowStyleDefault = null;
		private GridItemStyle groupByRowStyleMerged = null;
		internal GridItemStyle selectedGroupByRowStyleDefault = null;
		private GridItemStyle selectedGroupByRowStyleMerged = null;
		internal GridItemStyle selectedRowStyleDefault = null;
		private GridItemStyle selectedRowStyleMerged = null;
		private string serActiveRowString = "";
		internal UltraGridRow activeRow = null;
		private string serActiveCellString = "";
		private UltraGridCell activeCell = null;
		internal AllowDelete allowDeleteDefault = AllowDelete.No;
		private long currentRowNumber = 0;
		internal Infragistics.WebUI.UltraWebGrid.ViewType viewType = Infragistics.WebUI.UltraWebGrid.ViewType.Flat;
		private UltraWebGrid grid = null;
		private string position = null;
		private string left = null;
		private string top = null;
		internal SelectedRowsCollection selectedRows = new SelectedRowsCollection();
		internal SelectedCellsCollection selectedCells = new SelectedCellsCollection();
		internal SelectedColsCollection selectedColumns = new SelectedColsCollection();
		private GroupByBox groupByBox = new GroupByBox();
		private AddNewBox addNewBox = null;
		private ActivationObject activationObject = null;
		internal GridItemStyle	rowExpAreaStyleDefault = null;
		private GridItemStyle	rowExpAreaStyleMerged = null;
		private Strings strings = null;
		private StateChanges stateChanges = null;
		internal GridItemStyle fixedCellStyleDefault = null;
		private GridItemStyle	fixedCellStyleMerged = null;
		internal GridItemStyle fixedHeaderStyleDefault = null;
		private GridItemStyle	fixedHeaderStyleMerged = null;
		internal GridItemStyle fixedFooterStyleDefault = null;
		private GridItemStyle	fixedFooterStyleMerged = null;
        private System.Xml.XmlDocument filterDoc = null;
	
        // CalculationManager: the grid's reference for calcs
        private Infragistics.WebUI.UltraWebGrid.UltraCalc.GridReference calcReference = null;

        // to count how many times we temporarily suspended CalcManager notifications
        private int calcManagerNotificationsSuspended_Counter = 0;

        /// <summary>
        /// Flags to indicate that all band, column, and footer level calc references are invalid and that they need to be reset on the next pass thru a grid.DataBind.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal bool    allBandRefsInvalid = false;

        private GridItemStyle formulaErrorStyle        = null;
        private GridItemStyle formulaErrorStyleMerged  = null;

		/// <summary>
		/// Creates an instance of the UltraGridLayout class.
		/// </summary>
		public  UltraGridLayout()
		{
			// Child collections get a back-reference to this layout before any property is used.
			// The add-new box is created lazily, so the check here is null at construction time,
			// and the AddNewBox getter sets its back-reference instead.
			selectedCells.lo = this;
			selectedRows.lo  = this;
			selectedColumns.lo = this;
			pager.lo = this;
            groupByBox.lo = this;
            if (null != addNewBox)
                addNewBox.lo = this;
            // The localized resource text replaces the built-in message only when it differs, so
            // an unchanged default is not written into view state.
            string noDataLS  = SR.GetString("IV_UltraGridLayout_P_NoDataMessage");
            if (noDataLS != noDataMessage)
                NoDataMessage = noDataLS; // reset to localized value
		}

		/// <summary>
		/// Obsolete. Please, use Grid.Browser.
		/// </summary>
		internal BrowserTarget Browser
		{
			get
			{
				return browser;
			}
			set
			{
				browser = value;
			}
		}

		/// <summary>
		/// Returns a RowsCollection which contains all of the rows available in the grid. If setting a new collection, the collection must not contain any row objects that are already in other grids layout rows.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public RowsCollection Rows
		{
			get
			{
				// The root row collection is bound to band 0 lazily on first read, once bands
				// exist. With no bands, Band stays null.
				if (rows.Band == null && Bands.Count > 0) 
				{ 
					rows.Band = this.Bands[0]; 
				}
				return rows;
			}

			set
			{
				rows = value;
			}
		}

		internal void setRows(RowsCollection rows)
        {
            this.rows = rows;
        }
  
		/// <summary>
		/// Gets or sets the version of Browser-side code (JavaScript)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public string Version
		{
			get 
			{
				object o = ViewState["Version"];
				if (null != o) return (string) o;
				return null;
			}
			set
			{
				ViewState["Version"] = value;
			}
		}

		/// <summary>
		/// Specifies the default cell selection type
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraGridLayout_P_SelectTypeCellDefault")]
		[DefaultValue(typeof(Infragistics.WebUI.UltraWebGrid.SelectType), "None")]
		[NotifyParentProperty(true)]
		public SelectType SelectTypeCellDefault
		{
			get
			{
				object o = ViewState["SelectTypeCellDefault"];
				if (null != o) return (SelectType) o;
				return SelectType.None;
			}
			set
			{
				ViewState["SelectTypeCellDefault"] = value;
            }
        }

		/// <summary>
		/// Specifies the default row selection type
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraGridLayout_P_SelectTypeRowDefault")]
		[DefaultValue(typeof(Infragistics.WebUI.UltraWebGrid.SelectType), "None")]
		[NotifyParentProperty(true)]
		public SelectType SelectTypeRowDefault
		{
			get
			{
				object o = ViewState["SelectTypeRowDefault"];
				if (null != o) return (SelectType) o;
				return SelectType.None;
			}
			set
			{
				ViewState["SelectTypeRowDefault"] = value;
			}
		}
		/// <summary>
		/// Specifies the default column selection type
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraGridLayout_P_SelectTypeColDefault")]
		[DefaultValue(typeof(Infragistics.WebUI.UltraWebGrid.SelectType), "None")]
		[NotifyParentProperty(true)]
		public SelectType SelectTypeColDefault
		{
			get
			{
				object o = ViewState["SelectTypeColDefault"];
				if (null != o) return (SelectType) o;
				return SelectType.None;
			}
			set
			{
				ViewState["SelectTypeColDefault"] = value;
			}
		}

		/// <summary>
		/// Specifies the default frame attributes, including border style, color, backgroundcolor, indentation, font, width and height.
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[LocalizedCategory("LC_Styles")]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizedDescription("LD_UltraGridLayout_P_FrameStyle")]
		[NotifyParentProperty(true)]
		public GridItemStyle FrameStyle
		{
			get
			{
				return frameStyle;
			}
			set
			{
				frameStyle = value;                
			}
		}

		/// <summary>
		/// Resets the frame style to its initial empty values.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetFrameStyle()
		{
			if (null != frameStyle)
                frameStyle.Reset();
            else
				frameStyle = new GridItemStyle(this.IsTrackingViewState);
        }

		/// <summary>
		/// This method determines whether the frame style property has changed from its initial empty value.
		/// </summary>
		/// <returns>Returns true if frame style has been changed; otherwise returns false.</returns>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeFrameStyle()
		{
			if ((null != frameStyle) && (!frameStyle.IsEmpty()))
				return true;
			else
				return false;
		}

		/// <summary>
		/// Specifies the default indentation value for the child band collapse/expand indentation
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraGridLayout_P_IndentationDefault")]
		[DefaultValue(22)]
		[NotifyParentProperty(true)]
		public int IndentationDefault
		{
			get
			{
				object o = ViewState["IndentationDefault"];
				if (null != o) return (int) o;
                return 22;
			}
			set
			{
                ViewState["IndentationDefault"] = value;
            }
        }

		/// <summary>
        /// Gets or sets the mask for group by rows description. Render-time formatting can be in the form of [col name] : [value]. Any other values you put in will be rendered out as is
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue("[caption] : [value] ([count])")]
		[LocalizedDescription("LD_UltraGridLayout_P_GroupByRowDescriptionMaskDefault")]
		[NotifyParentProperty(true)]
		public string GroupByRowDescriptionMaskDefault
		{
			get 
			{
				object o = ViewState["GroupByRowDescriptionMask"];
				if (null != o) return (string) o;
				return UltraGridLayout.groupByRowDescriptionMaskDefault;
			}
			set
			{
				ViewState["GroupByRowDescriptionMask"] = value;
			}
		}

		/// <summary>
		/// Determines whether ImageUrls object has been configured.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool  HasImageUrls
		{
			get
			{
				return null != imageUrls;
			}
		}
		/// <summary>
		/// Specifies the default image URLs
		/// </summary>
		[LocalizedCategory("LC_Images")]
		[LocalizedDescription("LD_UltraGridLayout_P_ImageUrls")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[NotifyParentProperty(true)]
		public ImageUrls ImageUrls
		{
			get 
			{
				if (null == imageUrls)
				{
					imageUrls = new ImageUrls();
					// Sub-objects created after tracking has begun start tracking at once, so
					// their later changes are saved. The same pattern is used for the other lazily
					// created objects.
					if (IsTrackingViewState)
						((IStateManager) imageUrls).TrackViewState();
					imageUrls.grid = grid;
				}
				return imageUrls;
			}
			set
			{
				imageUrls = value;
			}
		}
		
		/// <summary>
		/// Resets the Image Urls style to its initial empty values and properties.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public void ResetImageUrls()
		{
			ImageUrls.Reset();
		}
			
		/// <summary>
		/// Checks if the Image Urls style values can be serialized to design time.
		/// </summary>
		/// <returns>True if Image Urls has been changed and should be serialized into InitializeComponent method; otherwise returns false.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public bool ShouldSerializeImageUrls()
		{
			return null != imageUrls;
		}

		/// <summary>
		/// Specifies the file path of the UltraWebGrid client script file.
		/// </summary>
		[LocalizedCategory("LC_JavaScript")]
		[LocalizedDescription("LD_UltraGridLayout_P_JavaScriptFileName")]
		[DefaultValue("/ig_common/20051/scripts/ig_WebGrid.js")]
		[NotifyParentProperty(true)]
		public string JavaScriptFileName
		{
			get 
			{
				object o = ViewState["JavaScriptFileName"];
				if (null != o) return (string) o;
				return UltraGridLayout.javaScriptFileNameDefault;
			}
			set
			{
				ViewState["JavaScriptFileName"] = value;
			}
		}

		/// <summary>
		/// Specifies the  file path of the custom script file for the various controls.
		/// </summary>
		[LocalizedCategory("LC_JavaScript")]
		[LocalizedDescription("LD_UltraGridLayout_P_JavaScriptFileNameCommon")]
		[DefaultValue("/ig_common/20051/Scripts/ig_shared.js")]
		[NotifyParentProperty(true)]
		public string JavaScriptFileNameCommon
		{
			get 
			{
				object o = ViewState["JavaScriptFileNameCommon"];
				if (null != o) return (string) o;
				return UltraGridLayout.javaScriptFileNameCommonDefault;
			}
			set
			{
                ViewState["JavaScriptFileNameCommon"] = value;
            }
        }

		/// <summary>
		/// Specifies whether the rows are expandable
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraGridLayout_P_ExpandableDefault")]
		[DefaultValue(typeof(Infragistics.WebUI.UltraWebGrid.Expandable), "Yes")]
		[NotifyParentProperty(true)]
		public Expandable ExpandableDefault 
		{
			get
			{
				object o = ViewState["ExpandableDefault"];
				if (null != o) return (Expandable) o;
				return Expandable.Yes;
			}
			set
			{
				ViewState["ExpandableDefault"] = value;
			}
		}
        
		/// <summary>
		/// Indicates to merge layout styles
		/// </summary>
		[LocalizedCategory("LC_Styles")]
		[LocalizedDescription("LD_UltraGridLayout_P_MergeStyles")]
		[DefaultValue(true)]
		[NotifyParentProperty(true)]
		public bool MergeStyles
		{
			get
			{
				object o = ViewState["MergeStyles"];
				// Missing means true, so MergeStyles, CompactRendering and AutoGenerateColumns
				// default to on.
				return null == o || (bool) o;
			}
			set
			{
				ViewState["MergeStyles"] = value;
			}
		}
        
		/// <summary>
		/// Specifies the grid's name
		/// </summary>
		[Browsable(false)]
		[LocalizedDescription("LD_UltraGridLayout_P_Name")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		/// <summary>
		/// Specifies the rows default sorting mode
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraGridLayout_P_AllowSortingDefault")]
		[DefaultValue(Infragistics.WebUI.UltraWebGrid.AllowSorting.No)]
		[NotifyParentProperty(true)]
		public AllowSorting AllowSortingDefault
		{
			get 
			{
				object o = ViewState["AllowSortingDefault"];
				if (null != o) return (AllowSorting) o;
				return AllowSorting.No;
			}
			set
			{
				ViewState["AllowSortingDefault"] = value;
			}
		}
		/// <summary>
		/// Specifies the row alternate default style settings, including foreground and background colors, font, width and height
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedCategory("LC_Styles")]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizedDescription("LD_UltraGridLayout_P_RowAlternateStyleDefault")]
		[DefaultValue((string) null)]
        [NotifyParentProperty(true)]
		public GridItemStyle RowAlternateStyleDefault
		{
			get
			{
				if (null == rowAlternateStyleDefault)
					rowAlternateStyleDefault = new GridItemStyle(this.IsTrackingViewState);
				return rowAlternateStyleDefault;
			}
			set
			{
				rowAlternateStyleDefault = value;				
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal GridItemStyle RowAlternateStyleMerged
		{
			get
			{
				if (null == rowAlternateStyleMerged)
				{
					// Merged styles are built once and cached. Changing a Default style or
					// MergeStyles afterwards does not update the cache unless the merged field is
					// set back to null.
					rowAlternateStyleMerged = new GridItemStyle();
					if (HasRowAlternateStyleDefault)
						rowAlternateStyleMerged.CopyFrom(RowAlternateStyleDefault);
					if (MergeStyles)
					{
						// The alternate row style inherits from the merged row style. The second
						// call merges height separately, which the first call may not carry over.
						rowAlternateStyleMerged.MergeWith(RowStyleMerged);
						rowAlternateStyleMerged.MergeWith(RowStyleMerged, "height");
					}
				}
				return rowAlternateStyleMerged;
			}
			set
			{
				rowAlternateStyleMerged = value;
			}
		}

		/// <summary>
		/// Specifies the default number of pixels between the cell content and its border
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraGridLayout_P_CellPaddingDefault")]
		[DefaultValue(0)]
		[NotifyParentProperty(true)]
		public int CellPaddingDefault
		{
			get 
			{
				object o = ViewState["CellPaddingDefault"];
				if (null != o) return (int) o;
                return 0;
			}
			set
			{
				ViewState["CellPaddingDefault"] = value;
			}
		}
		/// <summary>
		/// Specifies the default number of pixels between the table cells
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraGridLayout_P_CellSpacingDefault")]
		[DefaultValue(0)]
		[NotifyParentProperty(true)]
		public int CellSpacingDefault
		{
			get 
			{
				object o = ViewState["CellSpacingDefault"];
				if (null != o) return (int) o;
                return 0;
			}
			set
			{
				ViewState["CellSpacingDefault"] = value;
			}
		}

		/// <summary>
		/// Determines whether ClientSideEvents object has been configured.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool  HasClientSideEvents
		{
			get
			{
				return null != clientSideEvents;
			}
		}

		/// <summary>
		/// Specifies the client-side event handlers
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraGridLayout_P_ClientSideEvents")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[DefaultValue((string) null)]
		[NotifyParentProperty(true)]
		public ClientSideEvents ClientSideEvents
		{
			get 
			{
				if (null == clientSideEvents)
				{ 
					clientSideEvents = new ClientSideEvents(); 
					if (IsTrackingViewState)
						((IStateManager) clientSideEvents).TrackViewState();
				}
				return clientSideEvents;
			}
			set
			{
				clientSideEvents = value;
			}
		}

		/// <summary>
		/// Returns a BandsCollection which contains all of the bands in the UltraGridLayout.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[Browsable(false)]
		public BandsCollection Bands
		{
			get
			{
				return bands;
			}
		}

		internal void   setBands(BandsCollection passInBands)
		{
			bands = passInBands;
		}

		/// <summary>
		/// Specifies paging settings
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraGridLayout_P_Pager")]
		[NotifyParentProperty(true)]
		public Pager Pager
		{
			get
			{
				return pager;
			}
		}
		
		internal void setPager(Pager passInPager)
		{
			pager = passInPager;
		}

		/// <summary>
		/// Specifies the default cell edit area attributes, including foreground and background colors, font, width and height
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedCategory("LC_Styles")]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizedDescription("LD_UltraGridLayout_P_EditCellStyleDefault")]
		[DefaultValue((string) null)]
        [NotifyParentProperty(true)]
		public GridItemStyle EditCellStyleDefault
		{
			get 
			{
				if (null == editCellStyleDefault)
					editCellStyleDefault =  new GridItemStyle(this.IsTrackingViewState);
				return editCellStyleDefault;
			}
			set 
			{
				editCellStyleDefault = value;
			}
		}

		/// <summary>
		/// Specifies the default footer caption area attributes, including foreground and background colors, font, width and height
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedCategory("LC_Styles")]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizedDescription("LD_UltraGridLayout_P_FooterStyleDefault")]
		[DefaultValue((string) null)]
        [NotifyParentProperty(true)]
		public GridItemStyle FooterStyleDefault
		{
			get
			{
				if (null == footerStyleDefault)
					footerStyleDefault = new GridItemStyle(this.IsTrackingViewState);
				return footerStyleDefault;
			}
			set
			{
				footerStyleDefault = value;				
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal GridItemStyle FooterStyleMerged
		{
			get 
			{
				if (null == footerStyleMerged)
				{
					footerStyleMerged = new GridItemStyle();
					if (HasFooterStyleDefault)
						footerStyleMerged.CopyFrom(FooterStyleDefault);
					if (MergeStyles)
						footerStyleMerged.MergeWith(HeaderStyleMerged);
				}
				return footerStyleMerged;
			}
			set 
			{
				footerStyleMerged = value;
			}
		}

		/// <summary>
		/// Specifies the default display of separation lines. Disabled if UseFixedHeaders property set to true.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraGridLayout_P_GridLinesDefault")]
		[DefaultValue(Infragistics.WebUI.UltraWebGrid.UltraGridLines.Both)]
		[NotifyParentProperty(true)]
		public UltraGridLines GridLinesDefault
		{
			get
			{
				object o = ViewState["GridLinesDefault"];
				if (null != o) return (UltraGridLines) o;
				return UltraGridLines.Both;
			}
			set
			{
				ViewState["GridLinesDefault"] = value;
			}
			
		}

		/// <summary>
		/// Specifies the default column header area attributes, including foreground and background colors, font, width and height
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedCategory("LC_Styles")]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizedDescription("LD_UltraGridLayout_P_HeaderStyleDefault")]
		[DefaultValue((string) null)]
        [NotifyParentProperty(true)]
		public GridItemStyle HeaderStyleDefault
		{
			get
			{
				if (null == headerStyleDefault)
					headerStyleDefault = new GridItemStyle(this.IsTrackingViewState);
				return headerStyleDefault;
			}
			set
			{
				headerStyleDefault = value;				
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal GridItemStyle HeaderStyleMerged
		{
			get
			{
				if (null == headerStyleMerged)
				{
					headerStyleMerged = new GridItemStyle();
					if (HasHeaderStyleDefault)
						headerStyleMerged.CopyFrom(HeaderStyleDefault);
					if (MergeStyles)
						headerStyleMerged.MergeWith(RowStyleMerged);
				}
				return headerStyleMerged;
			}
			set 
			{
				headerStyleMerged = value;
			}
		}

		/// <summary>
		/// Gets or sets the range of rows to be displayed on the page.
		/// -1 means no limit is specified and all rows are to be displayed on one page.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraGridLayout_P_RowRange")]
		[DefaultValue(50)]
		[NotifyParentProperty(true)]
        public int RowsRange
		{
			get
			{
				object o = ViewState["RowsRange"];
				if (null != o) return (int) o;
                return 50;
			}
			set
			{
				ViewState["RowsRange"] = value;
			}
		}
        
        internal int getRowsRange()
        {
			// groupbys need to have all the rows to function
			if ( Bands != null && Bands.Count > 0 && Bands[0].SortedColumns.Count > 0  && Bands[0].SortedColumns[0].IsGroupByColumn)
				return -1;
			else
				return RowsRange;
        }

		/// <summary>
		/// Specifies the default row selector area attributes, including foreground and background colors, font, width and height
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedCategory("LC_Styles")]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizedDescription("LD_UltraGridLayout_P_RowSelectorStyleDefault")]
		[DefaultValue((string) null)]
		[NotifyParentProperty(true)]
		public GridItemStyle RowSelectorStyleDefault
		{
			get
			{
				if (null == rowSelectorStyleDefault)
					rowSelectorStyleDefault = new GridItemStyle(this.IsTrackingViewState);
				return rowSelectorStyleDefault;
			}
			set
			{
				rowSelectorStyleDefault = value;				
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal GridItemStyle RowSelectorStyleMerged
		{
			get
			{
				if (null == rowSelectorStyleMerged)
				{
					rowSelectorStyleMerged = new GridItemStyle();
					if (HasRowSelectorStyleDefault)
						rowSelectorStyleMerged.CopyFrom(RowSelectorStyleDefault);
					if (MergeStyles)
					{
						// Only the listed attributes are taken from the header, so fonts and sizes
						// in the header do not reach the row selector.
						rowSelectorStyleMerged.MergeWith(HeaderStyleMerged, "background;border-color;border-left-color;border-top-color;border-right-color;border-bottom-color;border-style;border-width;border-left-width;border-top-width;border-right-width;border-bottom-width;color;cursor;background-image;text-align;vertical-align;white-space;text-overflow;");
						// When cells have default padding and the selector has none, its padding
						// is pinned to 0px on all sides so it does not take on the cell padding.
						if (CellPaddingDefault != 0 && rowSelectorStyleMerged.Padding.IsEmpty())
						{
							rowSelectorStyleMerged.Padding.Left = new Unit("0px");
							rowSelectorStyleMerged.Padding.Top = new Unit("0px");
							rowSelectorStyleMerged.Padding.Right = new Unit("0px");
							rowSelectorStyleMerged.Padding.Bottom = new Unit("0px");
						}
					}
				}
				return rowSelectorStyleMerged;
			}
			set 
			{
				rowSelectorStyleMerged = value;
			}
		}

		/// <summary>
		/// Specifies the default column header appearance when column is selected, including foreground and background colors, font, width and height
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedCategory("LC_Styles")]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizedDescription("LD_UltraGridLayout_P_SelectedHeaderStyleDefault")]
		[DefaultValue((string) null)]
		[NotifyParentProperty(true)]
		public GridItemStyle SelectedHeaderStyleDefault
		{
			get
			{
				if (null == selectedHeaderStyleDefault)
					selectedHeaderStyleDefault = new GridItemStyle(this.IsTrackingViewState);
				return selectedHeaderStyleDefault;
			}
			set
			{
				selectedHeaderStyleDefault = value;				
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal GridItemStyle SelectedHeaderStyleMerged
		{
			get
			{
				if (null == selectedHeaderStyleMerged)
				{
					selectedHeaderStyleMerged = new GridItemStyle();
					if (HasSelectedHeaderStyleDefault)
						selectedHeaderStyleMerged.CopyFrom(SelectedHeaderStyleDefault);
					if (MergeStyles)
					{
						// The selected row style is merged before the header style, so its
						// attributes win wherever both set the same one.
						selectedHeaderStyleMerged.MergeWith(SelectedRowStyleMerged);
						selectedHeaderStyleMerged.MergeWith(HeaderStyleMerged);
					}
				}
				return selectedHeaderStyleMerged;
			}
			set 
			{
				selectedHeaderStyleMerged = value;
			}
		}

		/// <summary>
		/// Specifies the default row area attributes, including foreground and background colors, font, width and height
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedCategory("LC_Styles")]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizedDescription("LD_UltraGridLayout_P_RowStyleDefault")]
		[DefaultValue((string) null)]
		[NotifyParentProperty(true)]
		public GridItemStyle RowStyleDefault
		{
			get
			{
				if (null == rowStyleDefault)
					rowStyleDefault = new GridItemStyle(this.IsTrackingViewState);
				return rowStyleDefault;
			}
			set
			{
				rowStyleDefault = value;				
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal GridItemStyle RowStyleMerged
		{
			get
			{
				if (null == rowStyleMerged)
				{
					rowStyleMerged = new GridItemStyle();
					if (HasRowStyleDefault)
						rowStyleMerged.CopyFrom(RowStyleDefault);
					if (MergeStyles)
						rowStyleMerged.MergeWith(FrameStyle, "background;font;color;cursor;text-align;vertical-align;white-space;text-overflow");
				}
				return rowStyleMerged;
			}
			set 
			{
				rowStyleMerged = value;
			}
		}

		/// <summary>
		/// Specifies the default expandable row group by description area attributes, including foreground and background colors, font, width and height
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedCategory("LC_Styles")]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizedDescription("LD_UltraGridLayout_P_GroupByRowStyleDefault")]
		[DefaultValue((string) null)]
		[NotifyParentProperty(true)]
		public GridItemStyle GroupByRowStyleDefault
		{
			get
			{
				if (null == groupByRowStyleDefault)
					groupByRowStyleDefault = new GridItemStyle(this.IsTrackingViewState);
				return groupByRowStyleDefault;
			}
			set
			{
				groupByRowStyleDefault = value;				
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal GridItemStyle GroupByRowStyleMerged
		{
			get
			{
				if (null == groupByRowStyleMerged)
				{
					groupByRowStyleMerged = new GridItemStyle();
					if (HasGroupByRowStyleDefault)
						groupByRowStyleMerged.CopyFrom(GroupByRowStyleDefault);
					if (MergeStyles)
					{
						groupByRowStyleMerged.MergeWith(HeaderStyleMerged);
						if (groupByRowStyleMerged.HorizontalAlign == HorizontalAlign.NotSet && groupByRowStyleMerged.HorizontalAlign != HorizontalAlign.NotSet)
							groupByRowStyleMerged.HorizontalAlign = HorizontalAlign.Left;
					}
				}
				return groupByRowStyleMerged;
			}
			set 
			{
				groupByRowStyleMerged = value;
			}
		}

		/// <summary>
		/// Specifies the default expandable row group by description area attributes when its selected, including foreground and background colors, font, width and height
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedCategory("LC_Styles")]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizedDescription("LD_UltraGridLayout_P_SelectedGroupByRowStyleDefault")]
		[DefaultValue((string) null)]
		[NotifyParentProperty(true)]
		public GridItemStyle SelectedGroupByRowStyleDefault
		{
			get
			{
				if (null == selectedGroupByRowStyleDefault)
					selectedGroupByRowStyleDefault = new GridItemStyle(this.IsTrackingViewState);
				return selectedGroupByRowStyleDefault;
			}
			set
			{
				selectedGroupByRowStyleDefault = value;				
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal GridItemStyle SelectedGroupByRowStyleMerged
		{
			get
			{
				if (null == selectedGroupByRowStyleMerged)
				{
					selectedGroupByRowStyleMerged = new GridItemStyle();
					if (HasSelectedGroupByRowStyleDefault)
						selectedGroupByRowStyleMerged.CopyFrom(SelectedGroupByRowStyleDefault);
					if (MergeStyles)
					{
						// Selected row attributes are applied before the group-by row's, so the
						// selection colours win over the group-by colours.
						selectedGroupByRowStyleMerged.MergeWith(SelectedRowStyleMerged);
						selectedGroupByRowStyleMerged.MergeWith(GroupByRowStyleMerged);
					}
				}
				return selectedGroupByRowStyleMerged;
			}
			set 
			{
				selectedGroupByRowStyleMerged = value;
			}
		}

		/// <summary>
		/// Specifies the default selected row attributes, including foreground and background colors, font, width and height
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedCategory("LC_Styles")]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizedDescription("LD_UltraGridLayout_P_SelectedRowStyleDefault")]
		[DefaultValue((string) null)]
		[NotifyParentProperty(true)]
		public GridItemStyle SelectedRowStyleDefault
		{
			get
			{
				if (null == selectedRowStyleDefault)
					selectedRowStyleDefault = new GridItemStyle(this.IsTrackingViewState);
				return selectedRowStyleDefault;
			}
			set
			{
				selectedRowStyleDefault = value;				
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal GridItemStyle SelectedRowStyleMerged
		{
			get
			{
				if (null == selectedRowStyleMerged)
				{
					selectedRowStyleMerged = new GridItemStyle();
					if (HasSelectedRowStyleDefault)
						selectedRowStyleMerged.CopyFrom(SelectedRowStyleDefault);
					if (MergeStyles)
						selectedRowStyleMerged.MergeWith(RowStyleMerged);
				}
				return selectedRowStyleMerged;
            }
            set 
            {
                selectedRowStyleMerged = value;
            }
        }

		/// <summary>
		/// Returns or sets active row
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public UltraGridRow ActiveRow
		{
			get
			{
				// An active cell takes priority: its row is reported as the active row even when
				// activeRow holds something else.
				if (activeCell != null)
					return activeCell.Row;
				else
				return activeRow;
			}
			set
			{
				activeRow = value;
				// Setting a non-null row clears the active cell, and the ActiveCell setter does
				// the reverse, so at most one of the two is set. Setting null leaves the other
				// unchanged.
				if (null != activeRow)
					activeCell = null;
			}
		}

		/// <summary>
		/// Returns or sets active cell
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public UltraGridCell ActiveCell
		{
			get
			{
				return activeCell;
			}
			set
			{
				activeCell = value;
				if (null != activeCell)
					activeRow = null;
			}
		}

		/// <summary>
		/// Specifies the default ability to add new rows through UltraGrids interface
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraGridLayout_P_AllowAddNewDefault")]
		[DefaultValue(Infragistics.WebUI.UltraWebGrid.AllowAddNew.No)]
		[NotifyParentProperty(true)]
		public AllowAddNew AllowAddNewDefault
		{
			get
			{
				object o = ViewState["AllowAddNewDefault"];
				if (null != o) return (AllowAddNew) o;
				return AllowAddNew.No;
			}
			set 
			{
				ViewState["AllowAddNewDefault"] = value;
			}
		}

		/// <summary>
		/// Specifies the default ability to delete rows with the UltraGrid
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraGridLayout_P_AllowDeleteDefault")]
		[DefaultValue(Infragistics.WebUI.UltraWebGrid.AllowDelete.No)]
		[NotifyParentProperty(true)]
		public AllowDelete AllowDeleteDefault
		{
			get
			{
				object o = ViewState["AllowDeleteDefault"];
				if (null != o) return (AllowDelete) o;
				return AllowDelete.No;
			}
			set 
			{
				ViewState["AllowDeleteDefault"] = value;
			}
		}

		/// <summary>
		/// Gets whether and in which areas row numbering is shown
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraGridLayout_P_AllowRowNumbering")]
		[DefaultValue(Infragistics.WebUI.UltraWebGrid.RowNumbering.None)]
		[NotifyParentProperty(true)]
		public RowNumbering AllowRowNumberingDefault
		{
			get
			{
				object o = ViewState["AllowRowNumbering"];
				if (null != o) return (RowNumbering) o;
				return RowNumbering.None;
			}
			set
			{
				ViewState["AllowRowNumbering"] = value;
                // Changing the numbering mode resets the counters on the layout, every band and
                // every nested row collection, so numbering restarts from 0.
                ResetCurrentRowNumber();
			}
		}

		/// <summary>
		/// Gets or sets whether client-side renumbering of rows is enabled
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraGridLayout_P_EnableClientSideRenumbering")]
		[DefaultValue(false)]
		[NotifyParentProperty(true)]
		public bool EnableClientSideRenumbering
		{
			get
			{
				object o = ViewState["EnableClientSideRenumbering"];
				return (null != o) && (bool)o;
			}
			set
			{
				ViewState["EnableClientSideRenumbering"] = value;
			}
		}

        /// <summary>
        /// Resets current row number.
        /// </summary>
        private void ResetCurrentRowNumber()
		{
			currentRowNumber = 0;
            foreach(UltraGridBand band in bands) 
            {
                band.CurrentRowNumber = 0;
            }
            
            ClearRowNumberOffRows(rows);
		}
        
		/// <summary>
		/// Recurses through every nested row collection. A null collection at any level ends that
		/// branch.
		/// </summary>
		private void ClearRowNumberOffRows(RowsCollection rc)
        {
            if (rc == null)
                return;
            rc.CurrentRowNumber = 0;
            foreach(UltraGridRow row in rc) 
            {
                ClearRowNumberOffRows(row.rows);
            }
        }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal long CurrentRowNumber
		{
			get
			{
				return currentRowNumber;
			}
			set 
			{
				currentRowNumber = value;	
			}
		}

		/// <summary>
		/// Specifies the default ability to modify existing rows with the UltraGrid
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraGridLayout_P_AllowUpdateDefault")]
		[DefaultValue(Infragistics.WebUI.UltraWebGrid.AllowUpdate.No)]
		[NotifyParentProperty(true)]
		public AllowUpdate AllowUpdateDefault
		{
			get
			{
				object o = ViewState["AllowUpdateDefault"];
				if (null != o) return (AllowUpdate) o;
				return AllowUpdate.No;
			}
			set 
			{
				// When ReadOnly is set, values that would allow editing (Yes, RowTemplateOnly) are
				// silently dropped. Other values are still stored.
				if (this.ReadOnly == ReadOnly.NotSet ||
					(value != AllowUpdate.Yes && value != AllowUpdate.RowTemplateOnly))
					ViewState["AllowUpdateDefault"] = value;
			}
		}

		/// <summary>
		/// Specifies the default ability to resize grid columns
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraGridLayout_P_AllowColSizingDefault")]
		[DefaultValue(Infragistics.WebUI.UltraWebGrid.AllowSizing.Fixed)]
		[NotifyParentProperty(true)]
		public AllowSizing AllowColSizingDefault
		{
			get
			{
				object o = ViewState["AllowColSizingDefault"];
				if (null != o) return (AllowSizing) o;
				return AllowSizing.Fixed;
			}
			set 
			{
				ViewState["AllowColSizingDefault"] = value;
			}
		}

		/// <summary>
		/// Specifies the default ability to resize grid rows
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraGridLayout_P_RowSizingDefault")]
		[DefaultValue(Infragistics.WebUI.UltraWebGrid.AllowSizing.Fixed)]
		[NotifyParentProperty(true)]
		public AllowSizing RowSizingDefault
		{
			get
			{
				object o = ViewState["RowSizingDefault"];
				if (null != o) return (AllowSizing) o;
				return AllowSizing.Fixed;
			}
			set 
			{
				ViewState["RowSizingDefault"] = value;
			}
		}

		/// <summary>
		/// Specifies the default width of the columns
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraGridLayout_P_ColWidthDefault")]
		[DefaultValue(typeof(System.Web.UI.WebControls.Unit), "100px")]
		[NotifyParentProperty(true)]
		public Unit ColWidthDefault
		{
			get
			{
				object o = ViewState["ColWidthDefault"];
				if (null != o) return (Unit) o;
                // A new Unit is built on each read when nothing is stored.
                return new Unit("100px");
			}
			set
			{
				ViewState["ColWidthDefault"] = value;
			}
		}

		/// <summary>
		/// Determines whether RowAlternateStyleDefault object has been configured.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool  HasRowAlternateStyleDefault
		{
			get
			{
				return null != rowAlternateStyleDefault;
			}
		}
		/// <summary>
		/// Determines whether SelectedHeaderStyleDefault object has been configured.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool  HasSelectedHeaderStyleDefault
		{
			get
			{
				return null != selectedHeaderStyleDefault;
			}
		}
		/// <summary>
		/// Determines whether RowSelectorStyleDefault object has been configured.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool  HasRowSelectorStyleDefault
		{
			get
			{
				return null != rowSelectorStyleDefault;
			}
		}
		/// <summary>
		/// Determines whether EditCellStyleDefault object has been configured.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool  HasEditCellStyleDefault
		{
			get
			{
				return null != editCellStyleDefault;
			}
		}
		/// <summary>
		/// Determines whether FrameStyle object has been configured.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool  HasFrameStyle
		{
			get
			{
				return null != frameStyle;
			}
		}
		/// <summary>
		/// Determines whether HeaderStyleDefault object has been configured.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool  HasHeaderStyleDefault
		{
			get
			{
				return null != headerStyleDefault;
			}
		}
		/// <summary>
		/// Determines whether FooterStyleDefault object has been configured.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool  HasFooterStyleDefault
		{
			get
			{
				return null != footerStyleDefault;
			}
		}
		/// <summary>
		/// Determines whether RowStyleDefault object has been configured.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool  HasRowStyleDefault
		{
			get
			{
				return null != rowStyleDefault;
			}
		}
		/// <summary>
		/// Determines whether RowExpAreaStyleDefault object has been configured.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool  HasRowExpAreaStyleDefault
		{
			get
			{
				return null != rowExpAreaStyleDefault;
			}
		}
		/// <summary>
		/// Determines whether SelectedRowStyleDefault object has been configured.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool  HasSelectedRowStyleDefault
		{
			get
			{
				return null != selectedRowStyleDefault;
			}
		}
		/// <summary>
		/// Determines whether GroupByRowStyleDefault object has been configured.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool  HasGroupByRowStyleDefault
		{
			get
			{
				return null != groupByRowStyleDefault;
			}
		}
		/// <summary>
		/// Determines whether SelectedGroupByRowStyleDefault object has been configured.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool  HasSelectedGroupByRowStyleDefault
		{
			get
			{
				return null != selectedGroupByRowStyleDefault;
			}
		}
		
		/// <summary>
		/// Specifies the default content to be displayed in a cell whose value is NULL
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraGridLayout_P_NullTextDefault")]
		[DefaultValue(UltraGridLayout.nullTextDefault)]
		[NotifyParentProperty(true)]
		public string NullTextDefault
		{
			get
			{
				object o = ViewState["NullTextDefault"];
				if (null != o) return (string) o;
                return UltraGridLayout.nullTextDefault;
			}
			set
			{
				ViewState["NullTextDefault"] = value;
			}
		}

		/// <summary>
		/// Specifies the default rows height
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraGridLayout_P_RowHeightDefault")]
		[DefaultValue(typeof(System.Web.UI.WebControls.Unit), "")]
		[NotifyParentProperty(true)]
		public Unit RowHeightDefault
		{
			get
			{
				object o = ViewState["RowHeightDefault"];
				if (null != o) return (Unit) o;
				return Unit.Empty;
			}
			set
			{
				ViewState["RowHeightDefault"] = value;
			}
		}

		/// <summary>
		/// Specifies the table layout method, automatic or fixed
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraGridLayout_P_TableLayout")]
		[DefaultValue(Infragistics.WebUI.UltraWebGrid.TableLayout.Auto)]
		[NotifyParentProperty(true)]
		public TableLayout TableLayout
		{
			get
			{
				object o = ViewState["TableLayout"];
				if (null != o) return (TableLayout) o;
				return TableLayout.Auto;
			}
			set
			{
                // The value is stored if no stationary margins or fixed headers are in use, or if
                // the value is Fixed. Auto is refused while either feature is on, because those
                // features need a fixed layout.
                if ((this.StationaryMargins == StationaryMargins.No && this.UseFixedHeaders == false) || value == TableLayout.Fixed)
                    ViewState["TableLayout"] = value;
                else if (this.StationaryMargins != StationaryMargins.No || this.UseFixedHeaders == true)
                {
                    // The message box is a Windows Forms call shown only in the designer. At run
                    // time the refused value is dropped without notice.
                    if (this.Grid.Page != null && this.Grid.Page.Site != null && this.Grid.Page.Site.DesignMode == true)
                        System.Windows.Forms.MessageBox.Show(SR.GetString("TableLayoutFixedHeadersNoAuto"), SR.GetString("MBUltraWebGrid"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
			}
		}

		/// <summary>
		/// Object that's associated with the Ultragrid
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object Tag
		{
			get 
			{
				object o = ViewState["Tag"];
				if (null != o) return o;
				return null;
			}
			set
			{
				ViewState["Tag"] = value;
			}
		}

		/// <summary>
		/// Specifies the ultragrid's view type
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(Infragistics.WebUI.UltraWebGrid.ViewType.Flat)]
		[LocalizedDescription("LD_UltraGridLayout_P_ViewType")]
		[NotifyParentProperty(true)]
		public Infragistics.WebUI.UltraWebGrid.ViewType ViewType
		{
			get
			{
				object o = ViewState["ViewType"];
				if (null != o) return (Infragistics.WebUI.UltraWebGrid.ViewType) o;
				return Infragistics.WebUI.UltraWebGrid.ViewType.Flat;
			}
			set
			{
				// With ReadOnly set, switching to OutlookGroupBy is silently ignored.
				if (this.ReadOnly == ReadOnly.NotSet || value != Infragistics.WebUI.UltraWebGrid.ViewType.OutlookGroupBy)
                {
                    // Reset column sortdetail flags, if any
                    if (ViewType == Infragistics.WebUI.UltraWebGrid.ViewType.OutlookGroupBy && value != Infragistics.WebUI.UltraWebGrid.ViewType.OutlookGroupBy)
                        for (int i = 0; i < Bands.Count; i++) 
                            while (Bands[i].SortedColumns.Count > 0 && Bands[i].SortedColumns[0].IsGroupByColumn)
                                Bands[i].SortedColumns[0].IsGroupByColumn = false;

				    ViewState["ViewType"] = value;
                }
			}
		}

		/// <summary>
		/// Specifies whether the row selectors are shown (yes/no/default)
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraGridLayout_P_RowSelectorsDefault")]
		[DefaultValue(Infragistics.WebUI.UltraWebGrid.RowSelectors.Yes)]
		[NotifyParentProperty(true)]
		public RowSelectors RowSelectorsDefault
		{
			get
			{
				object o = ViewState["RowSelectorsDefault"];
				if (null != o) return (RowSelectors) o;
				return RowSelectors.Yes;
			}
			set
			{
				ViewState["RowSelectorsDefault"] = value;
			}
		}

		/// <summary>
		/// Specifies the default cell click action
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraGridLayout_P_CellClickActionDefault")]
		[DefaultValue(typeof(Infragistics.WebUI.UltraWebGrid.CellClickAction), "CellSelect")]
		[NotifyParentProperty(true)]
		public CellClickAction CellClickActionDefault
		{
			get
			{
				object o = ViewState["CellClickActionDefault"];
				if (null != o) return (CellClickAction) o;
				return CellClickAction.CellSelect;
			}
			set
			{
				ViewState["CellClickActionDefault"] = value;
			}
		}

		/// <summary>
		/// Returns or sets a reference to UltraWebGrid for which this layout is intended
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public UltraWebGrid Grid
		{
			get
			{
				return grid;
			}
			set
			{
				grid = value;
			}
		}

		/// <summary>
		/// Specifies whether the column footers are visible
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraGridLayout_P_ColFootersVisibleDefault")]
		[DefaultValue(typeof(Infragistics.WebUI.UltraWebGrid.ShowMarginInfo), "No")]
		[NotifyParentProperty(true)]
		public ShowMarginInfo ColFootersVisibleDefault
		{
			get
			{
				object o = ViewState["ColFootersVisibleDefault"];
				if (null != o) return (ShowMarginInfo) o;
				return ShowMarginInfo.No;
			}
			set
			{
				ViewState["ColFootersVisibleDefault"] = value;
			}
		}

		/// <summary>
		/// Specifies whether the column headers are visible
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraGridLayout_P_ColHeadersVisibleDefault")]
		[DefaultValue(typeof(Infragistics.WebUI.UltraWebGrid.ShowMarginInfo), "Yes")]
		[NotifyParentProperty(true)]
		public ShowMarginInfo ColHeadersVisibleDefault
		{
			get
			{
				object o = ViewState["ColHeadersVisibleDefault"];
				if (null != o) return (ShowMarginInfo) o;
				return ShowMarginInfo.Yes;
			}
			set
			{
				ViewState["ColHeadersVisibleDefault"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the grid position on the window									
		/// </summary>
		[Browsable(false)]
		internal string Position
		{
			get
			{
				return position;
			}
			set
			{
				position = value;
			}
		}
		/// <summary>
		/// Gets or sets the grid horizontal coordinate on the window									
		/// </summary>
		[Browsable(false)]
		internal string Left
		{
			get
			{
				return left;
			}
			set
			{
				left = value;
			}
		}
		/// <summary>
		/// Gets or sets the grid vertical coordinate on the window								
		/// </summary>
		[Browsable(false)]
		internal string Top
		{
			get
			{
				return top;
			}
			set
			{
				top = value;
			}
		}

		/// <summary>
		/// Returns SelectedRowsCollection which contains all of the rows that are currently selected.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public SelectedRowsCollection SelectedRows
		{
			get
			{
				return selectedRows;
			}
		}

		/// <summary>
		/// Returns SelectedCellsCollection which contains all of the cells that are currently selected.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public SelectedCellsCollection SelectedCells
		{
			get
			{
				return selectedCells;
			}
		}

		/// <summary>
		/// Returns SelectedColumnsCollection which contains all of the columns that are currently selected.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public SelectedColsCollection SelectedColumns
		{
			get
			{
				return selectedColumns;
			}
		}

		/// <summary>
		/// Specifies Group by box (band) settings
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedCategory("LC_Appearance")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedDescription("LD_UltraGridLayout_P_GroupByBox")]
		[NotifyParentProperty(true)]
		public GroupByBox GroupByBox
		{
			get
			{
				return groupByBox;
			}
		}
		
		internal void setGroupByBox(GroupByBox gbb)
		{
			groupByBox = gbb;
		}

		/// <summary>
		/// Specifies whether Internal Rows Management should be used or not
		/// </summary>
		[LocalizedCategory("LC_Data")]
		[DefaultValue(false)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_UltraGridLayout_P_EnableInternalRowsManagement")]
		public bool EnableInternalRowsManagement
		{
			get
			{
				object o = ViewState["EnableInternalRowsManagement"];
				return null != o && (bool) o;
			}
			set
			{
				ViewState["EnableInternalRowsManagement"] = value;
			}
		}
        
		/// <summary>
		/// Specifies whether end user can move columns on client and which columns are allowed to be moved
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(Infragistics.WebUI.UltraWebGrid.AllowColumnMoving.None)]
		[LocalizedDescription("LD_UltraGridLayout_P_AllowColumnMoveDefault1")]
		[NotifyParentProperty(true)]
		public AllowColumnMoving AllowColumnMovingDefault
		{
			get
			{
				object o = ViewState["AllowColumnMovingDefault"];
				if (null != o) return (AllowColumnMoving) o;
				return AllowColumnMoving.None;
			}
			set
			{
				// if we ask for OnClient while the grid browser is not set to XML, ignore request
				if (value == AllowColumnMoving.OnClient && this.Grid != null && this.Grid.Browser != BrowserLevel.Xml) 
					return;

				ViewState["AllowColumnMovingDefault"] = value;
			}
		}

		/// <summary>
		/// Specifies the default header click action
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraGridLayout_P_HeaderClickActionDefault")]
		[DefaultValue(typeof(Infragistics.WebUI.UltraWebGrid.HeaderClickAction), "Select")]
		[NotifyParentProperty(true)]
		public HeaderClickAction HeaderClickActionDefault
		{
			get
			{
				object o = ViewState["HeaderClickActionDefault"];
				if (null != o) return (HeaderClickAction) o;
				return HeaderClickAction.Select;
			}
			set
			{
				ViewState["HeaderClickActionDefault"] = value;
			}
		}

		/// <summary>
		/// Specifies Add Records box settings
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraGridLayout_P_AddNewBox")]
		[NotifyParentProperty(true)]
		public AddNewBox AddNewBox
		{
			get
			{
				if (null == addNewBox)
				{
					addNewBox = new AddNewBox();
					if (IsTrackingViewState)
						((IStateManager) addNewBox).TrackViewState();
					addNewBox.lo = this;
				}
				return addNewBox;
			}
		}
		internal void setAddNewBox(AddNewBox anb)
		{
			addNewBox = anb;
		}

		/// <summary>
		/// Specifies ActivationObject settings 
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraGridLayout_P_ActivationObject")]
		[NotifyParentProperty(true)]
		public ActivationObject ActivationObject
		{
			get
			{
				if (null == activationObject)
				{
					activationObject = new ActivationObject();
					if (IsTrackingViewState)
						((IStateManager) activationObject).TrackViewState();
				}
				return activationObject;
			}
		}
		
		internal void setActivationObject(ActivationObject ao)
		{
			activationObject = ao;
		}

		/// <summary>
		/// Determines whether AddNewBox object has been configured.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool  HasAddNewBox
		{
			get
			{
				return null != addNewBox;
			}
		}
		
		/// <summary>
		/// Determines whether ActivationObject object has been configured.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool  HasActivationObject
		{
			get
			{
				return null != activationObject;
			}
		}

		/// <summary>
		/// Specifies whether the UltraGrid will automatically adjust its drawing for downlevel clients.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(true)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_UltraGridLayout_P_CompactRendering")]
		public bool CompactRendering
		{
			get
			{
				object o = ViewState["CompactRendering"];
				return (null == o || (bool)o);
			}
			set
			{
				ViewState["CompactRendering"] = value;   
			}
		}

		/// <summary>
		/// Specifies the year value that a 2 digit year format will default to.
		/// </summary>
		[Category("Behavior"), LocalizedDescription("LD_UltraGridLayout_P_DefaultCentury"), NotifyParentProperty(true),
		DefaultValue(1900)] 
		public int DefaultCentury
		{
			get
			{
				object o = ViewState["DefaultCentury"];
				// A missing value means 1900.
				return (o == null) ? 1900 : (int)o;
			}
			set
			{
				// Only non-negative multiples of 100 are kept. For example 1900 and 2000 are
				// stored, while 1950 and -100 are ignored without error.
				if (value < 0 || (value / 100) * 100 != value) // has to be multiple of 100
					return;
				ViewState["DefaultCentury"] = value;
			}
        }

		/// <summary>
		/// Specifies whether the grid components (header, footer, group by box) are always visible.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraGridLayout_P_StationaryView")]
		[DefaultValue(StationaryMargins.No)]
		[NotifyParentProperty(true)]
		public StationaryMargins StationaryMargins
		{
			get
			{
				object o = this.ViewState["StationaryMargins"];
				if (null != o) return (StationaryMargins) o;
				return StationaryMargins.No;
			}
			set
			{
				this.ViewState["StationaryMargins"] = value;

                // Stationary margins force a fixed table layout. The value is stored first, so
                // TableLayout's own check already sees the new StationaryMargins.
                if (value != StationaryMargins.No)
                    this.TableLayout = TableLayout.Fixed;
			}
		}
        
		/// <summary>
		/// Specifies whether the grid, rows and columns are readonly overriding the default allow update settings.
		/// </summary>
        [DefaultValue(ReadOnly.NotSet)]
		[LocalizedCategory("LC_Data")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_UltraGridLayout_P_ReadOnly")]
		public ReadOnly ReadOnly
		{
			get
			{
				object o = ViewState["ReadOnly"];
				if (null != o) return (ReadOnly) o;
				return ReadOnly.NotSet;
			}
			set
			{
				// The value is stored first so the setters called below see ReadOnly already set.
				// This applies to ViewType, AllowUpdateDefault and LoadOnDemand, which all check
				// it.
				ViewState["ReadOnly"] = value;

				// If we are setting the read-only to something other than 
				// not set then let's make sure that all of the client side
				// features that would allow end users to modify the rows 
				// are set to off.
				//
				if (value != ReadOnly.NotSet)
				{
					// Load on demand, group-by view, updates and the add-new box are turned off,
					// as are editable band and column update settings, so nothing on the client
					// can change rows.
					if (this.LoadOnDemand != LoadOnDemand.NotSet)
						this.LoadOnDemand = LoadOnDemand.NotSet;

					if (this.ViewType == ViewType.OutlookGroupBy)
						this.ViewType = ViewType.Hierarchical;

					if (this.AllowUpdateDefault == AllowUpdate.Yes || 
						this.AllowUpdateDefault == AllowUpdate.RowTemplateOnly)
						this.AllowUpdateDefault = AllowUpdate.No;

					// Reading AddNewBox here creates it if it did not exist yet, so HasAddNewBox
					// becomes true after ReadOnly is set.
					if (!this.AddNewBox.Hidden)
						this.AddNewBox.Hidden = true;

					// also reset the bands
					for (int i = 0; i < this.Bands.Count; i++)
					{
						// Band and column update settings are reset to NotSet rather than No, so
						// they inherit the layout default that was just set to No.
						if (Bands[i].AllowUpdate == AllowUpdate.Yes ||
							Bands[i].AllowUpdate == AllowUpdate.RowTemplateOnly)
							Bands[i].AllowUpdate = AllowUpdate.NotSet;

						for (int j = 0; j < Bands[i].Columns.Count; j++)
						{
							if (Bands[i].Columns[j].AllowUpdate == AllowUpdate.Yes ||
								Bands[i].Columns[j].AllowUpdate == AllowUpdate.RowTemplateOnly)
								Bands[i].Columns[j].AllowUpdate = AllowUpdate.NotSet;
						}
					}
				}
			}
        }

		/// <summary>
		/// Specifies the default border collapse style. Disabled if UseFixedHeaders property is set to true.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraGridLayout_P_BorderCollapseDefault")]
		[DefaultValue(typeof(Infragistics.WebUI.UltraWebGrid.BorderCollapse), "Collapse")]
		[NotifyParentProperty(true)]
		public BorderCollapse BorderCollapseDefault
		{
			get
			{
				object o = ViewState["BorderCollapseDefault"];
				if (null != o) return (BorderCollapse) o;
				return BorderCollapse.Collapse;
			}
			set
			{
                 // Force grid to use Separate borders if headers are fixed since
                 // when there are separate headers that themselves scroll, double border
                 // lines would force misalignment of header cells and row cells
                if (this.UseFixedHeaders == true)
                    ViewState["BorderCollapseDefault"] = BorderCollapse.Separate;
                else
					ViewState["BorderCollapseDefault"] = value;
			}
		}

		/// <summary>
		/// Specifies the default expandable row group by description area attributes, including foreground and background colors, font, width and height
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedCategory("LC_Styles")]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizedDescription("LD_UltraGridLayout_P_RowExpAreaStyleDefault")]
		[DefaultValue((string) null)]
		[NotifyParentProperty(true)]
		public GridItemStyle RowExpAreaStyleDefault
		{
			get
			{
				if (null == rowExpAreaStyleDefault)
					rowExpAreaStyleDefault = new GridItemStyle(this.IsTrackingViewState);
				return rowExpAreaStyleDefault;
			}
			set
			{
				rowExpAreaStyleDefault = value;				
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal GridItemStyle RowExpAreaStyleMerged
		{
			get
			{
				if (null == rowExpAreaStyleMerged)
				{
					rowExpAreaStyleMerged = new GridItemStyle();
					if (HasRowExpAreaStyleDefault)
						rowExpAreaStyleMerged.CopyFrom(RowExpAreaStyleDefault);
					if (MergeStyles)
						rowExpAreaStyleMerged.MergeWith(HeaderStyleMerged, "background");
				}
				return rowExpAreaStyleMerged;
			}
			set 
			{
				rowExpAreaStyleMerged = value;
			}
		}

		/// <summary>
		/// Gets or sets whether to use data binding
		/// </summary>
		[LocalizedCategory("LC_Data")]
		[NotifyParentProperty(true), DefaultValue(true)]
		[LocalizedDescription("LD_UltraGridLayout_P_AutoGenerateColumns")]
		public bool AutoGenerateColumns
		{
			get 
			{
				object o = ViewState["AutoGenerateColumns"];
				return (null == o || (bool)o);	
			}
		
			set
			{
				ViewState["AutoGenerateColumns"] = value;
			}
		}

		/// <summary>
		/// LoadOnDemand as whole grid property
		/// <remarks>Used only for defaults. Changing this property will not reflect on already preset remote sources, if any</remarks>
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[NotifyParentProperty(true), DefaultValue(LoadOnDemand.NotSet)]
		[LocalizedDescription("LD_UltraGridLayout_P_LoadOnDemand")]
		public LoadOnDemand LoadOnDemand
		{
			get 
			{
				object o = ViewState["LoadOnDemand"];
				if (null != o) return (LoadOnDemand) o;
				return LoadOnDemand.NotSet;
			}
			set
			{
                // With ReadOnly set, only NotSet is accepted.
                if (this.ReadOnly == ReadOnly.NotSet || value == LoadOnDemand.NotSet)
                {

                    // Client callback can only be supported for up level browsers
                    if (value == LoadOnDemand.Xml && this.Grid != null && this.Grid.Browser != BrowserLevel.Xml) 
                        return;

					// If client callbacks are turned on we have to turn paging off.
					if(value == LoadOnDemand.Xml && this.Pager != null && this.Pager.AllowPaging == true ) 
						this.Pager.AllowPaging = false;
				
					ViewState["LoadOnDemand"] = value;
				}
			}
		}

		/// <summary>
		/// Determines when to show scroll bars.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraGridLayout_P_ScrollBar")]
		[DefaultValue(Infragistics.WebUI.UltraWebGrid.ScrollBar.Auto)]
		[NotifyParentProperty(true)]
		public ScrollBar ScrollBar
		{
			get 
			{
				object o = ViewState["ScrollBar"];
				if (null != o) return (ScrollBar) o;
				return ScrollBar.Auto;
			}
			set
			{
				ViewState["ScrollBar"] = value;
			}
		}

		/// <summary>
		/// Determines the view of the scrollbars' notches
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraGridLayout_P_ScrollBarView")]
		[DefaultValue(Infragistics.WebUI.UltraWebGrid.ScrollBarView.Both)]
		[NotifyParentProperty(true)]
		public ScrollBarView ScrollBarView
		{
			get
			{
				object o = ViewState["ScrollBarView"];
				if (null != o) return (ScrollBarView) o;
				return ScrollBarView.Both;
			}
			set
			{
				ViewState["ScrollBarView"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the text displayed by the grid when it has empty data source
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraGridLayout_P_NoDataMessage")]
		[DefaultValue("No Data To Display")]
		[NotifyParentProperty(true)]
		public string NoDataMessage
		{
			get 
			{
				object o = ViewState["NoDataMessage"];
				if (null != o) return (string) o;
				return UltraGridLayout.noDataMessage;
			}
			set
			{
				ViewState["NoDataMessage"] = value;
            }
        }

		/// <summary>
		/// Determines whether Strings object has been configured.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool  HasStrings
		{
			get
			{
				return null != strings;
			}
		}

		/// <summary>
		/// Specifies the localizable strings
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraGridLayout_P_Strings")]
		[NotifyParentProperty(true)]
		public Strings Strings
		{
			get
			{
				if (null == strings)
				{
					strings = new Strings();
					strings.lo = this;
					if (IsTrackingViewState)
						((IStateManager) strings).TrackViewState();
				}
				return strings;
			}
			set
			{
                strings = value;
            }
        }


        /// <summary>
        /// obsolete.  use section508 compliance instead.
        /// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DefaultValue(false)]
        public bool Section508Complaint
        {
            get
            {
                return Section508Compliant;
            }
            set
            {
                Section508Compliant = value;
            }
        }

        /// <summary>
		/// Determine whether the grid generates its html with 508 compliance
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraGridLayout_P_Section508Compliant")]
		[DefaultValue(false)]
		[NotifyParentProperty(true)]
        public bool Section508Compliant
		{
			get
			{
				object o = ViewState["Section508Compliant"];
				return (null != o) && (bool) o;
			}
			set
			{
				ViewState["Section508Compliant"] = value;
			}
		}

		/// <summary>
		/// Specifies tab (TAB key) direction for client-side cell-to-cell navigation
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraGridLayout_P_TabDirection")]
		[DefaultValue(Infragistics.WebUI.UltraWebGrid.TabDirection.LeftToRight)]
		[NotifyParentProperty(true)]
		public TabDirection TabDirection
		{
			get
			{
				object o = ViewState["TabDirection"];
				if (null != o) return (TabDirection) o;
				return TabDirection.LeftToRight;
			}
			set
			{
				ViewState["TabDirection"] = value;
			}
		}

		/// <summary>
		/// Gets the StateChanges object. Used only at design time
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public StateChanges StateChanges
		{
			get
			{
				if (null == stateChanges)
					stateChanges = new StateChanges();
				return stateChanges;
			}
		}

		/// <summary>
		/// Specifies vertical scrolling position for the grid window
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int ScrollTop
		{
			get
			{
				return scrollTop;
			}
			set
			{
				scrollTop = value;
			}
		}

		/// <summary>
		/// Specifies horizontal scrolling position for the grid window
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int ScrollLeft
		{
			get
			{
				return scrollLeft;
			}
			set
			{
				scrollLeft = value;
			}
		}
		
		/// <summary>
		/// Specifies whether the grid will use html tag TABLE to generate its header, footer and scrollable view, or combination of these tags: TABLE, DIV (for scrolling), THEAD and TFOOT
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(false)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_UltraGridLayout_P_UseFixedHeaders")]
		public bool UseFixedHeaders
		{
			get
			{
				object o = ViewState["UseFixedHeaders"];
				return (null != o) && (bool) o;
			}
			set
			{
				// The flag is stored before TableLayout and BorderCollapseDefault are changed.
				// Both setters read UseFixedHeaders, so this order lets them accept Fixed and
				// Separate.
				ViewState["UseFixedHeaders"] = value;

                // User is setting the UseFixedHeaders flag to true
                // make sure the table layout is fixed and the border collapse is separate
				if ( value == true )
				{
					if ( this.TableLayout != TableLayout.Fixed )
						this.TableLayout = TableLayout.Fixed;

					if ( this.BorderCollapseDefault != BorderCollapse.Separate )
						this.BorderCollapseDefault = BorderCollapse.Separate;

					for (int i=0;i<this.Bands.Count;i++)
					{
						// Bands that explicitly ask for Collapse fall back to NotSet and so
						// inherit the layout's Separate.
						if ( this.Bands[i].BorderCollapse == BorderCollapse.Collapse )
							this.Bands[i].BorderCollapse = BorderCollapse.NotSet;
					}
				}
			}
		}
		
		/// <summary>
		/// Specifies whether the grid display a fixed header indicator that allows drag and drop resizing of the column width.
		/// When UseFixedHeaders is true, the indicator is always visible.  When UseFixedHeaders is false, the indicator 
		/// toggles visibility based on whether the column header has focus or not.
		/// </summary>
		[LocalizedDescription("LD_UltraGridLayout_P_FixedHeaderIndicatorDefault")]
		[DefaultValue(typeof(Infragistics.WebUI.UltraWebGrid.FixedHeaderIndicator), "None")]
		[NotifyParentProperty(true)]
		public FixedHeaderIndicator FixedHeaderIndicatorDefault
		{
			get
			{
				object o = ViewState["FixedHeaderIndicatorDefault"];
				if (null != o) return (FixedHeaderIndicator) o;
				return FixedHeaderIndicator.None;
			}
			set
			{
				ViewState["FixedHeaderIndicatorDefault"] = value;
			}
		}
		
		/// <summary>
		/// Specifies the default fixed cell area attributes, including foreground and background colors, font, width and height
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedCategory("LC_Styles")]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizedDescription("LD_UltraGridLayout_P_FixedCellStyleDefault")]
		[DefaultValue((string) null)]
        [NotifyParentProperty(true)]
		public GridItemStyle FixedCellStyleDefault
		{
			get
			{				
				// When allowStyleCreation is false, these getters can return null instead of
				// creating a style.
				if (null == fixedCellStyleDefault && this.allowStyleCreation)
					fixedCellStyleDefault = new GridItemStyle(this.IsTrackingViewState);
				return fixedCellStyleDefault;
			}
			set
			{
                fixedCellStyleDefault = value;
            }
        }
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal GridItemStyle FixedCellStyleMerged
		{
			get
			{
				if (null == fixedCellStyleMerged)
				{
					fixedCellStyleMerged = new GridItemStyle();
					if (HasFixedCellStyleDefault)
						fixedCellStyleMerged.CopyFrom(FixedCellStyleDefault);
					if (MergeStyles)
						fixedCellStyleMerged.MergeWith(RowStyleMerged);
				}
				return fixedCellStyleMerged;
			}
			set 
			{
				fixedCellStyleMerged = value;
			}
		}
		
		/// <summary>
		/// Specifies the default fixed header area attributes, including foreground and background colors, font, width and height
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedCategory("LC_Styles")]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizedDescription("LD_UltraGridLayout_P_FixedHeaderStyleDefault")]
		[DefaultValue((string) null)]
        [NotifyParentProperty(true)]
		public GridItemStyle FixedHeaderStyleDefault
		{
			get
			{				
				if (null == fixedHeaderStyleDefault && this.allowStyleCreation)
					fixedHeaderStyleDefault = new GridItemStyle(this.IsTrackingViewState);
				return fixedHeaderStyleDefault;
			}
			set
			{
                fixedHeaderStyleDefault = value;
            }
        }
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal GridItemStyle FixedHeaderStyleMerged
		{
			get
			{
				if (null == fixedHeaderStyleMerged)
				{
					fixedHeaderStyleMerged = new GridItemStyle();
					if (HasFixedHeaderStyleDefault)
						fixedHeaderStyleMerged.CopyFrom(FixedHeaderStyleDefault);
					if (MergeStyles)
						fixedHeaderStyleMerged.MergeWith(HeaderStyleMerged);
				}
				return fixedHeaderStyleMerged;
			}
			set 
			{
				fixedHeaderStyleMerged = value;
			}
		}
		
		/// <summary>
		/// Specifies the default fixed footer caption area attributes, including foreground and background colors, font, width and height
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedCategory("LC_Styles")]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizedDescription("LD_UltraGridLayout_P_FixedFooterStyleDefault")]
		[DefaultValue((string) null)]
        [NotifyParentProperty(true)]
		public GridItemStyle FixedFooterStyleDefault
		{
			get
			{				
				if (null == fixedFooterStyleDefault && this.allowStyleCreation)
					fixedFooterStyleDefault = new GridItemStyle(this.IsTrackingViewState);
				return fixedFooterStyleDefault;
			}
			set
			{
                fixedFooterStyleDefault = value;
            }
        }
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal GridItemStyle FixedFooterStyleMerged
		{
			get 
			{
				if (null == fixedFooterStyleMerged)
				{
					fixedFooterStyleMerged = new GridItemStyle();
					if (HasFixedFooterStyleDefault)
						fixedFooterStyleMerged.CopyFrom(FixedFooterStyleDefault);
					// The fixed footer inherits from the merged fixed header, and through it from
					// the merged header.
					if (MergeStyles)
						fixedFooterStyleMerged.MergeWith(FixedHeaderStyleMerged);
				}
				return fixedFooterStyleMerged;
			}
			set 
			{
				fixedFooterStyleMerged = value;
			}
		}

		/// <summary>
		/// Determines whether FixedCellStyleDefault object has been configured.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool  HasFixedCellStyleDefault
		{
			get
			{
				return null != fixedCellStyleDefault;
			}
		}
		
		/// <summary>
		/// Determines whether FixedHeaderStyleDefault object has been configured.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool  HasFixedHeaderStyleDefault
		{
			get
			{
				return null != fixedHeaderStyleDefault;
			}
		}
		
		/// <summary>
		/// Determines whether FixedFooterStyleDefault object has been configured.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool  HasFixedFooterStyleDefault
		{
			get
			{
				return null != fixedFooterStyleDefault;
			}
		}
        
        /// <summary>
		/// Specifies the when using fixed footer and headers from scrolling how the fixed headers will be scrolled
		/// </summary>
		[LocalizedDescription("LD_UltraGridLayout_P_FixedColumnScrollType")]
		[DefaultValue(Infragistics.WebUI.UltraWebGrid.FixedColumnScrollType.Pixel)]
		[NotifyParentProperty(true)]
		public FixedColumnScrollType FixedColumnScrollType
		{
			get
			{
				object o = ViewState["FixedColumnScrollType"];
				if (null != o) return (FixedColumnScrollType) o;
				return FixedColumnScrollType.Pixel;
			}
			set
			{
                ViewState["FixedColumnScrollType"] = value;
			}
		}
        
		/// <summary>
		/// Loads a grid layout from an XML string
		/// </summary>
		/// <param name="xmlString">XML string</param>
		public void LoadLayout(String xmlString)
		{
			this.LoadLayout(xmlString, true, true, true, true);
		}

		/// <summary>
		/// Loads a grid layout from an XML string
		/// </summary>
		/// <param name="xmlString">XML string</param>
		/// <param name="bReadStyles">Read styles</param>
		/// <param name="bReadBehaviors">Read behaviors</param>
		/// <param name="bReadColumns">Read columns</param>
		/// <param name="bReadData">Read data</param>
		public void LoadLayout(String xmlString, bool bReadStyles, bool bReadBehaviors, bool bReadColumns, bool bReadData)
		{
			// A null XmlResolver stops external entities and DTD references in the input from
			// being resolved.
			XmlTextReader xmlReader = new XmlTextReader(xmlString, XmlNodeType.Document, null);
			xmlReader.XmlResolver = null;
			this.LoadLayout(xmlReader, bReadStyles, bReadBehaviors, bReadColumns, bReadData);
			xmlReader.Close();
		}

		/// <summary>
		/// Loads a grid layout from an XML reader
		/// </summary>
		/// <param name="xmlReader">XmlTextReader</param> 
		public void LoadLayout(XmlTextReader xmlReader)
		{
			this.LoadLayout(xmlReader, true, true, true, true);
		}

		/// <summary>
		/// Loads a grid layout from an XML reader
		/// </summary>
		/// <param name="xmlReader">XmlTextReader</param> 
		/// <param name="bReadStyles">Read styles</param>
		/// <param name="bReadBehaviors">Read behaviors</param>
		/// <param name="bReadColumns">Read columns</param>
		/// <param name="bReadData">Read data</param>
		public void LoadLayout(XmlTextReader xmlReader, bool bReadStyles, bool bReadBehaviors, bool bReadColumns, bool bReadData)
		{
			XmlRead XR = new XmlRead();
			XR.LoadLayout(this, xmlReader, bReadStyles, bReadBehaviors, bReadColumns, bReadData);
		}

		/// <summary>
		/// Saves a grid layout to a file
		/// </summary>
		/// <param name="filename"></param>
		public void SaveLayout(String filename)
		{
			SaveLayout(filename, true, true, true, true);
		}

		/// <summary>
		/// Saves a grid layout to a file
		/// </summary>
		/// <param name="filename">string</param>
		/// <param name="bWriteStyles">Write styles</param>
		/// <param name="bWriteBehaviors">Write behaviors</param>
		/// <param name="bWriteColumns">Write columns</param>
		/// <param name="bWriteData">Write data</param>
		public void SaveLayout(String filename, bool bWriteStyles, bool bWriteBehaviors, bool bWriteColumns, bool bWriteData)
		{
			// A null encoding makes XmlTextWriter write UTF-8. The file is created or overwritten
			// at the given path.
			XmlTextWriter xmlWriter = new XmlTextWriter(filename, null);
			SaveLayout(xmlWriter, bWriteStyles, bWriteBehaviors, bWriteColumns, bWriteData);
			xmlWriter.Close();
		}

		/// <summary>
		/// Saves a grid layout to an XML string
		/// </summary>
        public String  SaveLayout()
        {

            return SaveLayout( true, true, true, true );
		}

		/// <summary>
		/// Saves a grid layout to an XML string
		/// </summary>
		/// <param name="bWriteStyles">Write styles</param>
		/// <param name="bWriteBehaviors">Write behaviors</param>
		/// <param name="bWriteColumns">Write columns</param>
		/// <param name="bWriteData">Write data</param>
		public String SaveLayout(bool bWriteStyles, bool bWriteBehaviors, bool bWriteColumns, bool bWriteData)
		{			
            Stream        outputStream = null;
            StreamWriter  outputWriter = null;
            StreamReader  sr           = null;
            XmlTextWriter xmlWriter    = null;

            outputStream = new MemoryStream();
            outputWriter = new StreamWriter( outputStream );
            xmlWriter    = new XmlTextWriter( outputWriter );
            
            this.SaveLayout(xmlWriter, bWriteStyles, bWriteBehaviors, bWriteColumns, bWriteData);

            // Flushing before Seek is required. Without it, buffered XML may not have reached the
            // MemoryStream and the string would come back cut short.
            xmlWriter.Flush();
            // The stream is rewound to the start so ReadToEnd returns everything written.
            outputStream.Seek( 0, 0 );

            sr = new StreamReader( outputStream );

            String str = sr.ReadToEnd();
            
            // Closing the XmlTextWriter also closes the StreamWriter under it.
            xmlWriter.Close();
            outputStream.Close();

            return str;
		}

        /// <summary>
        /// Used to save a grid to xml using all xml options
        /// </summary>
        /// <param name="xmlWriter">XmlTextWriter</param>
        public void SaveLayout( System.Xml.XmlTextWriter xmlWriter ) 
        {
            this.SaveLayout(xmlWriter, true, true, true, true);
        }


        /// <summary>
        /// Used to save a grid to xml
        /// </summary>
        public void SaveLayout( System.Xml.XmlTextWriter xmlWriter, bool bWriteStyles, bool bWriteBehaviors, bool bWriteColumns, bool bWriteData ) 
        {        
            XmlWrite XW = new XmlWrite();
            XW.SaveLayout(this, xmlWriter, bWriteStyles, bWriteBehaviors, bWriteColumns, bWriteData);
        }

		/// <summary>
		/// Returns a string that represents the static layout.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return "";
		}

		/// <summary>
		/// Restores the grid settings to the default values.
		/// </summary>
		public void Reset()
		{
			// Dropping the StateBag resets every simple property to its getter's built-in default.
			// The sub-objects are then reset one by one.
			_viewState = null;

            if (HasActivationObject)
                this.ActivationObject.Reset();
            if (HasAddNewBox)
                this.AddNewBox.Reset();
            if (HasEditCellStyleDefault)
				EditCellStyleDefault.Reset();
			if (HasFooterStyleDefault)
				FooterStyleDefault.Reset();
			if (HasFrameStyle)
				FrameStyle.Reset();
				// The group-by box and pager always exist, so they are reset without a Has check.
				this.GroupByBox.Reset();
			if (HasGroupByRowStyleDefault)
				GroupByRowStyleDefault.Reset();
			if (HasHeaderStyleDefault)
				HeaderStyleDefault.Reset();
			if (HasImageUrls)
				ImageUrls.Reset();
					this.Pager.Reset();
			if (HasRowAlternateStyleDefault)
				RowAlternateStyleDefault.Reset();
			if (HasRowSelectorStyleDefault)
				RowSelectorStyleDefault.Reset();
			if (HasRowStyleDefault)
				RowStyleDefault.Reset();
			if (HasRowExpAreaStyleDefault)
				RowExpAreaStyleDefault.Reset();
			if (HasSelectedGroupByRowStyleDefault)
				SelectedGroupByRowStyleDefault.Reset();
			if (HasSelectedHeaderStyleDefault)
				SelectedHeaderStyleDefault.Reset();
			if (HasSelectedRowStyleDefault)
				SelectedRowStyleDefault.Reset();
			if (HasStrings)
					this.Strings.Reset();
			if (HasFixedCellStyleDefault)
				FixedCellStyleDefault.Reset();
			if (HasFixedHeaderStyleDefault)
				FixedHeaderStyleDefault.Reset();
			if (HasFixedFooterStyleDefault)
				FixedFooterStyleDefault.Reset();
        }

		/// <summary>
		/// Makes a deep copy of the UltraGridLayout class.
		/// </summary>
		/// <returns>Returns a cloned UltraGridLayout object.</returns>
		public UltraGridLayout Clone()
		{
			UltraGridLayout l = new UltraGridLayout();
			l.CopyFrom(this);
			return l;
		}

		/// <summary>
		/// Copies the source UltraGridLayout object to the current.
		/// </summary>
		/// <param name="passin">Source UltraGridLayout</param>
		public UltraGridLayout CopyFrom(UltraGridLayout passin)
		{
			// Copying from itself would reset styles before reading them, so that case returns at
			// once.
			if (passin == this)
				return this;
			
			// The grid is copied first because later setters, such as AllowColumnMovingDefault and
			// LoadOnDemand, check Grid.Browser.
			this.Grid = passin.Grid;

			this.ActivationObject.CopyFrom(passin.ActivationObject);

			// Each style is reset first and then copied only if the source has one. A style the
			// source never configured does not keep old values here.
			if (HasAddNewBox)
				this.AddNewBox.Reset();
			if (passin.HasAddNewBox)
				this.AddNewBox.CopyFrom(passin.AddNewBox);
			
			this.AllowAddNewDefault = passin.AllowAddNewDefault;                                
			this.AllowColSizingDefault = passin.AllowColSizingDefault;
			this.AllowDeleteDefault = passin.AllowDeleteDefault;
			this.AllowSortingDefault = passin.AllowSortingDefault;                         
			this.AllowUpdateDefault = passin.AllowUpdateDefault;                
			this.CellClickActionDefault = passin.CellClickActionDefault;
			this.CellPaddingDefault = passin.CellPaddingDefault;
			this.CellSpacingDefault = passin.CellSpacingDefault;
			this.ClientSideEvents.CopyFrom(passin.ClientSideEvents);
			this.ColFootersVisibleDefault = passin.ColFootersVisibleDefault;
			this.ColHeadersVisibleDefault = passin.ColHeadersVisibleDefault;
			this.ColWidthDefault = passin.ColWidthDefault;

			if (HasEditCellStyleDefault)
				this.EditCellStyleDefault.Reset();
			if(passin.HasEditCellStyleDefault)
				this.EditCellStyleDefault.CopyFrom(passin.EditCellStyleDefault);
			
            this.EnableInternalRowsManagement = passin.EnableInternalRowsManagement;
			this.AllowColumnMovingDefault = passin.AllowColumnMovingDefault;
			this.ExpandableDefault = passin.ExpandableDefault;                
			
			if (HasFooterStyleDefault)
				this.FooterStyleDefault.Reset();
			if(passin.HasFooterStyleDefault)
				this.FooterStyleDefault.CopyFrom(passin.FooterStyleDefault);

			if (HasFrameStyle)
				this.FrameStyle.Reset();
			if(passin.HasFrameStyle)
				this.FrameStyle.CopyFrom(passin.FrameStyle);

			this.GridLinesDefault = passin.GridLinesDefault;            
			this.GroupByBox.CopyFrom(passin.GroupByBox);
			this.GroupByRowDescriptionMaskDefault = passin.GroupByRowDescriptionMaskDefault;
			
			if (HasGroupByRowStyleDefault)
				this.GroupByRowStyleDefault.Reset();
			if(passin.HasGroupByRowStyleDefault)
				this.GroupByRowStyleDefault.CopyFrom(passin.GroupByRowStyleDefault);

			this.HeaderClickActionDefault = passin.HeaderClickActionDefault;

			if (HasHeaderStyleDefault)
				this.HeaderStyleDefault.Reset();
			if(passin.HasHeaderStyleDefault)
				this.HeaderStyleDefault.CopyFrom(passin.HeaderStyleDefault);

			this.ImageUrls.CopyFrom(passin.ImageUrls);
			this.IndentationDefault = passin.IndentationDefault;
			this.JavaScriptFileName = passin.JavaScriptFileName;
			this.JavaScriptFileNameCommon = passin.JavaScriptFileNameCommon;
			this.MergeStyles = passin.MergeStyles;
			this.NullTextDefault = passin.NullTextDefault;
			this.Pager.CopyFrom(passin.Pager);

			if (HasRowAlternateStyleDefault)
				this.RowAlternateStyleDefault.Reset();
			if(passin.HasRowAlternateStyleDefault)
				this.RowAlternateStyleDefault.CopyFrom(passin.RowAlternateStyleDefault);
			
			this.RowHeightDefault = passin.RowHeightDefault;
			this.RowSelectorsDefault = passin.RowSelectorsDefault;

			if (HasRowSelectorStyleDefault)
				this.RowSelectorStyleDefault.Reset();
			if(passin.HasRowSelectorStyleDefault)
				this.RowSelectorStyleDefault.CopyFrom(passin.RowSelectorStyleDefault);
			
			this.RowSizingDefault = passin.RowSizingDefault;

			if (HasRowStyleDefault)
				this.RowStyleDefault.Reset();

			if (HasRowExpAreaStyleDefault)
				this.RowExpAreaStyleDefault.Reset();

			if(passin.HasRowStyleDefault)
				this.RowStyleDefault.CopyFrom(passin.RowStyleDefault);

			if (HasSelectedGroupByRowStyleDefault)
				this.SelectedGroupByRowStyleDefault.Reset();
			if(passin.HasSelectedGroupByRowStyleDefault)
				this.SelectedGroupByRowStyleDefault.CopyFrom(passin.SelectedGroupByRowStyleDefault);

			if (HasSelectedHeaderStyleDefault)
				this.SelectedHeaderStyleDefault.Reset();
			if(passin.HasSelectedHeaderStyleDefault)
				this.SelectedHeaderStyleDefault.CopyFrom(passin.SelectedHeaderStyleDefault);

			if (HasSelectedRowStyleDefault)
				this.SelectedRowStyleDefault.Reset();
			if(passin.HasSelectedRowStyleDefault)
				this.SelectedRowStyleDefault.CopyFrom(passin.SelectedRowStyleDefault);

			this.SelectTypeCellDefault = passin.SelectTypeCellDefault;
			this.SelectTypeColDefault = passin.SelectTypeColDefault;
			this.SelectTypeRowDefault = passin.SelectTypeRowDefault;
			// These setters run their own guards: TableLayout may refuse Auto, ReadOnly may turn
			// other settings off, and UseFixedHeaders forces Fixed layout and Separate borders.
			// The copy therefore depends on this order, and fixed headers are applied last.
			this.TableLayout = passin.TableLayout;
			this.ViewType = passin.ViewType;
			this.StationaryMargins = passin.StationaryMargins;
			this.CompactRendering = passin.CompactRendering;
			this.ReadOnly = passin.ReadOnly;
			this.BorderCollapseDefault = passin.BorderCollapseDefault;
			this.AutoGenerateColumns = passin.AutoGenerateColumns;
			this.LoadOnDemand = passin.LoadOnDemand;
			this.ScrollBar = passin.ScrollBar;
			this.ScrollBarView = passin.ScrollBarView;
			this.NoDataMessage = passin.NoDataMessage;
			this.Strings.CopyFrom(passin.Strings);

			if (HasFixedCellStyleDefault)
				this.FixedCellStyleDefault.Reset();
			if(passin.HasFixedCellStyleDefault)
				this.FixedCellStyleDefault.CopyFrom(passin.FixedCellStyleDefault);
			
			if (HasFixedHeaderStyleDefault)
				this.FixedHeaderStyleDefault.Reset();
			if(passin.HasFixedHeaderStyleDefault)
				this.FixedHeaderStyleDefault.CopyFrom(passin.FixedHeaderStyleDefault);
			
			if (HasFixedFooterStyleDefault)
				this.FixedFooterStyleDefault.Reset();
			if(passin.HasFixedFooterStyleDefault)
				this.FixedFooterStyleDefault.CopyFrom(passin.FixedFooterStyleDefault);
			
			this.FixedHeaderIndicatorDefault = passin.FixedHeaderIndicatorDefault;
            this.FixedColumnScrollType = passin.FixedColumnScrollType;
			this.UseFixedHeaders = passin.UseFixedHeaders;
			
			// Copy bands
			this.bands = new BandsCollection();
			bands.lo = this;
			for (int i=0,n=passin.Bands.Count;i<n;i++)
			{
				this.Bands.Add(new UltraGridBand(this.IsTrackingViewState));
				this.Bands[i].CopyFrom(passin.Bands[i]);
			}

			// Copy rows
			this.rows = new RowsCollection(this.IsTrackingViewState);
			// The rows are rooted at band 0 of the copy when the copy has at least one band.
			if (this.Bands.Count > 0)
				this.rows.Band = this.Bands[0];
			for (int i=0, n=passin.Rows.Count; i<n; i++)
			{
				this.Rows.Add(new UltraGridRow(this.IsTrackingViewState),true,false);
				this.Rows[i].CopyFrom(passin.Rows[i]);
			}			

			// Copy selected cells
			this.selectedCells = new SelectedCellsCollection();
			// Selected cells are matched by position. The parent chain of each source row is
			// turned into an index path from the root, then the same path is followed in the
			// copied rows. For example, indexes 3 and then 1 mean child 1 of root row 3.
			for (int i=0,n=passin.SelectedCells.Count;i<n;i++)
			{
				int nCount = 1;
				UltraGridCell c = passin.SelectedCells[i];
				UltraGridRow r = c.Row;
				while (r.ParentRow != null)
				{
					r = r.ParentRow;
					nCount++;
				}

				int[] arr = new int[nCount];
				r = c.Row;
				// The array is filled from the end, so index 0 holds the root-level index and the
				// last slot holds the row's own index.
				arr[--nCount] = r.Index;
				while (r.ParentRow != null)
				{
					r = r.ParentRow;
					arr[--nCount] = r.Index;
				}
				RowsCollection cur_rows = this.Rows;
				for (int k=0;k<arr.Length;k++)
				{
					r = cur_rows[arr[k]];
					cur_rows = r.Rows;
				}
				this.SelectedCells.Add(r.Cells[passin.SelectedCells.index(c)]);
			}

			// Copy selected columns
			this.selectedColumns = new SelectedColsCollection();
			for (int i=0,n=passin.SelectedColumns.Count;i<n;i++)
			{
				// Selected columns are matched by band index and column index, so the copied bands
				// must have the same structure as the source.
				this.SelectedColumns.Add(Bands[passin.SelectedColumns[i].Band.Index].Columns[passin.SelectedColumns[i].Index]);
			}

			// Copy selected rows
			this.selectedRows = new SelectedRowsCollection();
			for (int i=0,n=passin.SelectedRows.Count;i<n;i++)
			{
				int nCount = 1;
				UltraGridRow r = passin.SelectedRows[i];
				while (r.ParentRow != null)
				{
					r = r.ParentRow;
					nCount++;
				}

				int[] arr = new int[nCount];
				r = passin.SelectedRows[i];
				arr[--nCount] = r.Index;
				while (r.ParentRow != null)
				{
					r = r.ParentRow;
					arr[--nCount] = r.Index;
				}
				RowsCollection cur_rows = this.Rows;
				for (int k=0;k<arr.Length;k++)
				{
					r = cur_rows[arr[k]];
					cur_rows = r.Rows;
				}
				this.SelectedRows.Add(r);
			}

			// Copy active cell/row
			if (passin.ActiveCell != null)
			{
				int nCount = 1;
				UltraGridRow r = passin.ActiveCell.Row;
				while (r.ParentRow != null)
				{
					r = r.ParentRow;
					nCount++;
				}

				int[] arr = new int[nCount];
				r = passin.ActiveCell.Row;
				arr[--nCount] = r.Index;
				while (r.ParentRow != null)
				{
					r = r.ParentRow;
					arr[--nCount] = r.Index;
				}
				RowsCollection cur_rows = this.Rows;
				for (int k=0;k<arr.Length;k++)
				{
					r = cur_rows[arr[k]];
					cur_rows = r.Rows;
				}
				this.ActiveCell = r.Cells[passin.ActiveCell.Column.Index];
			}
			else if (passin.ActiveRow != null)
			{
				int nCount = 1;
				UltraGridRow r = passin.ActiveRow;
				while (r.ParentRow != null)
				{
					r = r.ParentRow;
					nCount++;
				}

				int[] arr = new int[nCount];
				r = passin.ActiveRow;
				arr[--nCount] = r.Index;
				while (r.ParentRow != null)
				{
					r = r.ParentRow;
					arr[--nCount] = r.Index;
				}
				RowsCollection cur_rows = this.Rows;
				for (int k=0;k<arr.Length;k++)
				{
					r = cur_rows[arr[k]];
					cur_rows = r.Rows;
				}
				this.ActiveRow = r;
			}
			return this;
		}
		
		/// <summary>
		/// Restores active row.
		/// </summary>
		internal void   RestoreActiveRow()
		{
			if (serActiveRowString.Length>0)
			{
				// The first character of the stored path is dropped before the rest is split on
				// "_". Each remaining number is a row index at one level down from the root.
				String[] splits = serActiveRowString.Substring(1).Split('_');

				UltraGridRow activeRow = this.Rows[Int32.Parse(splits[0])];
				// The walk stops early when a row has no child rows. Extra path segments are then
				// ignored, and the deepest row reached becomes active.
				for (int i=1; i<splits.Length && activeRow!=null; i++)
				{
					if (!activeRow.HasChildRows)
						break;
					activeRow = activeRow.Rows[Int32.Parse(splits[i])];
				}
				if (activeRow!=null)
					this.ActiveRow = activeRow;
			}
		}


		/// <summary>
		/// Restores active cell
		/// </summary>
		internal void   RestoreActiveCell()
		{
			if (serActiveCellString.Length>0)
			{
				String[] splits = serActiveCellString.Substring(1).Split('_');

				UltraGridRow activeRow = this.Rows[Int32.Parse(splits[0])];
				// The loop stops one segment short because the last segment is the column index,
				// not a row index.
				for (int i=1; i<splits.Length-1 && activeRow!=null; i++)
				{
					if (!activeRow.HasChildRows)
						break;
					activeRow = activeRow.Rows[Int32.Parse(splits[i])];
				}
				if (activeRow!=null)
					this.ActiveCell = activeRow.Cells[Int32.Parse(splits[splits.Length-1])];
			}
		}


		/// <summary>
		/// Is it middle level browser? For example IE5.x or NETSCAPE 6.x
		/// </summary>
		internal bool IsMiddleLevelBrowser()
		{
			// IE5 and Netscape 6 and 7 count as middle level. Other targets, Netscape 4 included,
			// do not.
			if (Browser == BrowserTarget.IE5 ||
				Browser == BrowserTarget.Net6 ||
				Browser == BrowserTarget.Net7)
				return true;
			return false;
		}

		/// <summary>
		/// Is it netscape browser that supports behaviors? Currently there isn't any.
		/// </summary>
		internal bool IsNetscapeUpLevelBrowser()
		{
			return false;
		}

		/// <summary>
		/// Is it a Netscape browser?
		/// </summary>
		internal bool IsNetscape()
		{
			if (Browser == BrowserTarget.Net6 ||
				Browser == BrowserTarget.Net4 ||
				Browser == BrowserTarget.Net7)
				return true;
			return false;
		}

		internal bool IsTrackingViewState
		{
			get { return isTrackingViewState; }
			set { isTrackingViewState = value; }
		}

		/// <summary>
		/// Gets the dictionary of state information that allows you to save and restore the view state of a Style across multiple requests for the same page.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected virtual StateBag ViewState
		{
			get
			{
				// The StateBag is case-sensitive (false). It starts tracking only if this layout
				// already tracks, so values set before tracking are not saved as changes.
				if (null == _viewState)
				{ 
					_viewState = new StateBag(false); 
					if (IsTrackingViewState)
						((IStateManager) _viewState).TrackViewState();
				}
				return _viewState;
			}
		}

		bool IStateManager.IsTrackingViewState
		{
			get { return IsTrackingViewState; }
		}

        void IStateManager.LoadViewState(object savedState)
		{
			object[] sl = null;
			if (savedState == null) 
				return;
			else 
				sl = (object[])savedState; 

            // The saved state is a fixed 26-slot array whose slot order must match SaveViewState
            // exactly. Any other length is rejected, so adding a slot means changing the count
            // here, in SaveViewState and in TrackViewState together.
            if ( sl.Length != 26 )
				throw new ArgumentException("Invalid ViewState"); 

            // Index: 
            // 0 - ViewState
			if (sl[0] != null)
				((IStateManager) ViewState).LoadViewState(sl[0]);
            // 1 - frameStyle
			if (sl[1] != null)
				((IStateManager) FrameStyle).LoadViewState(sl[1]);
            // 2 - rowAlternateStyleDefault
			if (sl[2] != null)
				((IStateManager) RowAlternateStyleDefault).LoadViewState(sl[2]);
            // 3 - editCellStyleDefault
			if (sl[3] != null)
				((IStateManager) EditCellStyleDefault).LoadViewState(sl[3]);
            // 4 - footerStyleDefault
			if (sl[4] != null)
				((IStateManager) FooterStyleDefault).LoadViewState(sl[4]);
            // 5 - headerStyleDefault
			if (sl[5] != null)
				((IStateManager) HeaderStyleDefault).LoadViewState(sl[5]);
            // 6 - rowSelectorStyleDefault
			if (sl[6] != null)
				((IStateManager) RowSelectorStyleDefault).LoadViewState(sl[6]);
            // 7 - selectedHeaderStyleDefault
			if (sl[7] != null)
				((IStateManager) SelectedHeaderStyleDefault).LoadViewState(sl[7]);
            // 8 - rowStyleDefault
			if (sl[8] != null)
				((IStateManager) RowStyleDefault).LoadViewState(sl[8]);
            // 9 - groupByRowStyleDefault
			if (sl[9] != null)
				((IStateManager) GroupByRowStyleDefault).LoadViewState(sl[9]);
            // 10 - selectedGroupByRowStyleDefault
			if (sl[10] != null)
				((IStateManager) SelectedGroupByRowStyleDefault).LoadViewState(sl[10]);
            // 11 - selectedRowStyleDefault
			if (sl[11] != null)
				((IStateManager) SelectedRowStyleDefault).LoadViewState(sl[11]);
            // 12 - rowExpAreaStyleDefault
			if (sl[12] != null)
				((IStateManager) RowExpAreaStyleDefault).LoadViewState(sl[12]);
            // 13 - selectedRows
			if (sl[13] != null)
				((IStateManager) SelectedRows).LoadViewState(sl[13]);
            // 14 - selectedCells
			if (sl[14] != null)
				((IStateManager) SelectedCells).LoadViewState(sl[14]);
            // 15 - selectedColumns
			if (sl[15] != null)
				((IStateManager) SelectedColumns).LoadViewState(sl[15]);
            // 16 - groupByBox
			if (sl[16] != null)
				((IStateManager) GroupByBox).LoadViewState(sl[16]);
            // 17 - addNewBox
			if (sl[17] != null)
				((IStateManager) AddNewBox).LoadViewState(sl[17]);
            // 18 - activationObject
			if (sl[18] != null)
				((IStateManager) ActivationObject).LoadViewState(sl[18]);
            // 19 - pager
			if (sl[19] != null)
				((IStateManager) Pager).LoadViewState(sl[19]);
            // 20 - bands
			if (sl[20] != null)
				((IStateManager) Bands).LoadViewState(sl[20]);
            // 21 - rows
			if (sl[21] != null)
				((IStateManager) Rows).LoadViewState(sl[21]);
            // 22 - imageUrls
			if (sl[22] != null)
				((IStateManager) ImageUrls).LoadViewState(sl[22]);
            // 23 - clientSideEvents
			if (sl[23] != null)
				((IStateManager) ClientSideEvents).LoadViewState(sl[23]);
            // 24 - strings
			if (sl[24] != null)
				((IStateManager) Strings).LoadViewState(sl[24]);
            // 25 - formulaErrorStyle
            if (sl[25] != null)
                ((IStateManager)FormulaErrorStyleDefault).LoadViewState(sl[25]);
			// serActiveCellString
            if (ViewState["serActiveCellString"] != null)
				this.serActiveCellString = (String)ViewState["serActiveCellString"];
			// serActiveRowString
            if (ViewState["serActiveRowString"] != null)
				this.serActiveRowString = (String)ViewState["serActiveRowString"];
		}

		/// <summary>
		/// Returns null instead of an all-null array when nothing was saved, so ASP.NET can leave
		/// this layout out of the page's view state entirely.
		/// </summary>
		object IStateManager.SaveViewState()
		{
			object[] ss = new object[26];

			// serialization is redefined to save whole path in parents for ActiveCell
			if (ActiveCell != null && ActiveCell.Row != null && ActiveCell.Column != null)
				ViewState["serActiveCellString"] = GridRendererBase.concat(new StringBuilder(),ActiveCell.Row.GetRowLevel(true), "_", ActiveCell.Column.Index.ToString());
			else ViewState["serActiveCellString"] = null;

			// This must be written before the ViewState bag is saved into slot 0, otherwise the
			// active row and cell path would not travel with it.
			if (ActiveRow != null)
				ViewState["serActiveRowString"] = ActiveRow.GetRowLevel(true);
			else ViewState["serActiveRowString"] = null;
        
			
			// 0 - ViewState
			if(_viewState != null)
				ss[0] = ((IStateManager) _viewState).SaveViewState();

			// 1 - FrameStyle
			if (HasFrameStyle)
				ss[1] = ((IStateManager) FrameStyle).SaveViewState();
			
			// 2 - RowAlternateStyleDefault
			if (HasRowAlternateStyleDefault)
				ss[2] = ((IStateManager) RowAlternateStyleDefault).SaveViewState();

			// 3 - EditCellStyleDefault
			if (HasEditCellStyleDefault)
				ss[3] = ((IStateManager) EditCellStyleDefault).SaveViewState();

			// 4 - FooterStyleDefault
			if (HasFooterStyleDefault)
				ss[4] = ((IStateManager) FooterStyleDefault).SaveViewState();

			// 5 - HeaderStyleDefault
			if (HasHeaderStyleDefault)
				ss[5] = ((IStateManager) HeaderStyleDefault).SaveViewState();
			
			// 6 - RowSelectorStyleDefault
			if (HasRowSelectorStyleDefault)
				ss[6] = ((IStateManager) RowSelectorStyleDefault).SaveViewState();

			// 7 - SelectedHeaderStyleDefault
			if (HasSelectedHeaderStyleDefault)
				ss[7] = ((IStateManager) SelectedHeaderStyleDefault).SaveViewState();
			
			// 8 - RowStyleDefault
			if (HasRowStyleDefault)
				ss[8] = ((IStateManager) RowStyleDefault).SaveViewState();
			
			// 9 - GroupByRowStyleDefault
			if (HasGroupByRowStyleDefault)
				ss[9] = ((IStateManager) GroupByRowStyleDefault).SaveViewState();

			// 10 - SelectedGroupByRowStyleDefault
			if (HasSelectedGroupByRowStyleDefault)
				ss[10] = ((IStateManager) SelectedGroupByRowStyleDefault).SaveViewState();
			
			// 11 - SelectedRowStyleDefault
			if (HasSelectedRowStyleDefault)
				ss[11] = ((IStateManager) SelectedRowStyleDefault).SaveViewState();

			// 12 - RowExpAreaStyleDefault
			if (HasRowExpAreaStyleDefault)
				ss[12] = ((IStateManager) RowExpAreaStyleDefault).SaveViewState();

			// 13 - SelectedRows
			if (SelectedRows.Count != 0)
				ss[13] = ((IStateManager) SelectedRows).SaveViewState();
			
			// 14 - SelectedCells
			if (SelectedCells.Count != 0)
				ss[14] = ((IStateManager) SelectedCells).SaveViewState();

			// 15 - SelectedColumns
			if (SelectedColumns.Count != 0)
				ss[15] = ((IStateManager) SelectedColumns).SaveViewState();
			
			// 16 - GroupByBox
			if (null != GroupByBox)
				ss[16] = ((IStateManager) GroupByBox).SaveViewState();
			// 17 - AddNewBox
			if (HasAddNewBox)
				ss[17] = ((IStateManager) AddNewBox).SaveViewState();

			// 18 - ActivationObject
			if (HasActivationObject)
				ss[18] = ((IStateManager) ActivationObject).SaveViewState();

			// 19 - Pager
			if (null != Pager)
				ss[19] = ((IStateManager) Pager).SaveViewState();
			
			// 20 - Bands
			if (Bands.Count != 0)
				ss[20] = ((IStateManager) Bands).SaveViewState();
			
			// 21 - Rows
			if (this.LoadOnDemand != LoadOnDemand.Xml && Rows.Count != 0)
				ss[21] = ((IStateManager) Rows).SaveViewState();

			// 22 - ImageUrls
			if (HasImageUrls)
				ss[22] = ((IStateManager) ImageUrls).SaveViewState();

			// 23 - ClientSideEvents
			if (HasClientSideEvents)
				ss[23] = ((IStateManager) ClientSideEvents).SaveViewState();

			// 24 - Strings
			if (HasStrings)
				ss[24] = ((IStateManager) Strings).SaveViewState();

            // 25 - FormulaErrorStyleDefault
            if (HasFormulaErrorStyleDefault)
                ss[25] = ((IStateManager)FormulaErrorStyleDefault).SaveViewState();

            // If every slot is null, the method returns null rather than an array, so
            // LoadViewState's null check skips all loading on the next request.
            for(int i = 0; i < ss.Length ; i++ )
				if (ss[i]!=null)
					return ss;
			return null; 
		}

		void IStateManager.TrackViewState()
		{
			// Only sub-objects that already exist are told to track. Ones created later start
			// tracking through IsTrackingViewState in their getters.
			IsTrackingViewState = true;

			// 0 - ViewState
			if(_viewState != null)
				((IStateManager) _viewState).TrackViewState();


			// 1 - FrameStyle
			if (HasFrameStyle)
				((IStateManager) FrameStyle).TrackViewState();
			
			// 2 - RowAlternateStyleDefault
			if (HasRowAlternateStyleDefault)
				((IStateManager) RowAlternateStyleDefault).TrackViewState();
			
			// 3 - EditCellStyleDefault
			if (HasEditCellStyleDefault)
				((IStateManager) EditCellStyleDefault).TrackViewState();
			
			// 4 - FooterStyleDefault
			if (HasFooterStyleDefault)
				((IStateManager) FooterStyleDefault).TrackViewState();

			// 5 - HeaderStyleDefault
			if (HasHeaderStyleDefault)
				((IStateManager) HeaderStyleDefault).TrackViewState();

			// 6 - RowSelectorStyleDefault
			if (HasRowSelectorStyleDefault)
				((IStateManager) RowSelectorStyleDefault).TrackViewState();

			// 7 - SelectedHeaderStyleDefault
			if (HasSelectedHeaderStyleDefault)
				((IStateManager) SelectedHeaderStyleDefault).TrackViewState();

			// 8 - RowStyleDefault
			if (HasRowStyleDefault)
				((IStateManager) RowStyleDefault).TrackViewState();

			// 9 - GroupByRowStyleDefault
			if (HasGroupByRowStyleDefault)
				((IStateManager) GroupByRowStyleDefault).TrackViewState();
			
			// 10 - SelectedGroupByRowStyleDefault
			if (HasSelectedGroupByRowStyleDefault)
				((IStateManager) SelectedGroupByRowStyleDefault).TrackViewState();

			// 11 - SelectedRowStyleDefault
			if (HasSelectedRowStyleDefault)
				((IStateManager) SelectedRowStyleDefault).TrackViewState();

			// 12 - RowExpAreaStyleDefault
			if (HasRowExpAreaStyleDefault)
				((IStateManager) RowExpAreaStyleDefault).TrackViewState();

			// 13 - SelectedRows
			if (null != SelectedRows)
				((IStateManager) SelectedRows).TrackViewState();
			
			// 14 - SelectedCells
			if (null != SelectedCells)
				((IStateManager) SelectedCells).TrackViewState();

			// 15 - SelectedColumns
			if (null != SelectedColumns)
				((IStateManager) SelectedColumns).TrackViewState();
			
			// 16 - GroupByBox
			if (null != GroupByBox)
				((IStateManager) GroupByBox).TrackViewState();
			
			// 17 - AddNewBox
			if (HasAddNewBox)
				((IStateManager) AddNewBox).TrackViewState();

			// 18 - ActivationObject
			if (HasActivationObject)
				((IStateManager) ActivationObject).TrackViewState();

			// 19 - Pager
			if (null != Pager)
				((IStateManager) Pager).TrackViewState();

			// 20 - Bands
			if (null != Bands)
				((IStateManager) Bands).TrackViewState();
			
			// 21 - Rows
			if (null != Rows)
				((IStateManager) Rows).TrackViewState();

			// 22 - ImageUrls
			if (HasImageUrls)
				((IStateManager) ImageUrls).TrackViewState();

			// 23 - ClientSideEvents
			if (HasClientSideEvents)
				((IStateManager) ClientSideEvents).TrackViewState();

			// 24 - Strings
			if (HasStrings)
				((IStateManager) Strings).TrackViewState();

            // 25 - FormulaErrorStyleDefault
            if (HasFormulaErrorStyleDefault)
                ((IStateManager)FormulaErrorStyleDefault).TrackViewState();
        }

        #region ISupportPresetSerialization Members

        /// <summary>
        /// Returns the filter xml document to be used, if any, when saving or loading a preset.
        /// </summary>
        System.Xml.XmlDocument ISupportPresetSerialization.FilterDocument
        {
            get { return null; }
        }

        #endregion

        #region CalcManager Integration

        /// <summary>
        /// Gets the calc reference to use as the grid context 
        /// </summary>
		/// <remarks>
		/// The reference of this grid level calc reference will be set to 'One_To_Many' resulting
		/// in a call to UpdateDirty() once per full relcalc process (not once per every grandchild calc). Because memory
		/// isn't allocated for this child until one is actually needed, there
		/// is no memory overhead in a typical case.
		/// </remarks>
		internal Infragistics.WebUI.UltraWebGrid.UltraCalc.GridReference CalcReference
		{
			get
			{
				// The grid reference is created on first use. HasCalcReference lets callers check
				// for it without creating it.
				if (calcReference == null)
				{
					// A GridReference represents the entire grid of cells and is thus effected only with entire grid calcs and arrays.
					// There is no this-cell-depends-on-grid dependancies, only the other way around, and these dependancies are
					// tracked through GridReference.DependentList
					calcReference = new UltraCalc.GridReference(this);
				}
				return calcReference;
			}
		}

		/// <summary>
		/// True iff this GridReferences has actually been created in CalcReference property.
		/// Differs from null-check since null-check will actually create the GridReference instance.
		/// </summary>
		internal bool HasCalcReference
        {
			get { return (null != calcReference); }
		}

		/// <summary>
		/// Reset all calc references in this grid and all child grids by setting
		/// all layouts' references to nulls (except undisplayed grids).
		/// </summary>
		internal void RecreateCalcReference()
		{
			// first, unregister the grid from the CalcManager
			bool notificationsSuspended = this.CalcManagerNotificationsSuspended;
			// When notifications are already suspended, the grid is left alone. The code that
			// resumes them re-registers it at the outer level.
			if (!notificationsSuspended)
				this.Grid.UnRegisterFromCalcManager();


			// All band references are reset along with this one, so none of them keeps pointing at
			// the old calc network.
			this.calcReference = null;
			foreach (UltraGridBand band in this.Bands)
			{
				band.ResetCalcReference();
			}

			// now again register the grid with the CalcManager
			if (!notificationsSuspended)
				this.Grid.RegisterWithCalcManager();
		}

		/// <summary>
		/// Returns the calc manager that the grid is caching. This will be used as the parent calc manager for this
		/// grid's UltraCalcManager.
		/// </summary>
		internal IUltraCalcManager CalcManager
		{
			get 
			{ 
				if (this.grid == null )
					return null;
				else
					return this.grid.CalcManager; 
			}
		}

		/// <summary>
		/// This level's grid uses a different CalcManager. So suspend calc manager notifications
		/// and release it at a higher level.
		/// </summary>
		/// <remarks>
		/// Becuase data bands are bound to data independant of the grid, we must not always change the 
		/// calcmanager while DataBinding the band.  This method is used to change the references temporarily,
		/// and restore afterwards when the band is not displayed.
		/// 
		/// Note: Calling this method from a level of a grid that does not display that level's band is useless.
		/// It is supposed to be called for hierarchical level grids only - each level calling it separately before
		/// release at the top level.
		/// </remarks>
		internal void SuspendCalcManagerNotifications()
		{
			// first unregister all grids in this hirarchy from the CalcManager
			bool notificationsSuspended = this.CalcManagerNotificationsSuspended;
			// The counter nests: each Suspend must be matched by one Resume. Unregistering happens
			// only on the first call of a nested series.
			++calcManagerNotificationsSuspended_Counter;
			if (!notificationsSuspended && this.Grid != null)
				this.Grid.UnRegisterFromCalcManager();
		}
		/// <summary>
		/// Releases the grid from its dependance on its current calc manager resuming cacl manager notifications.
		/// </summary>
		internal void ResumeCalcManagerNotifications()
		{
			// Resume does nothing unless CalcManagerNotificationsSuspended is true. That property
			// is also false when the grid is hidden, so the counter is not lowered then.
			if (CalcManagerNotificationsSuspended)
			{
                --calcManagerNotificationsSuspended_Counter;

                // In the case where the grid was unbound and visible, but is now not visible,
				// we need to set the allBandRefsInvalid flag, so next time the grid is data bound
				// and visible the bandrefs will be re-established.
				for ( int i=0; i < Grid.Bands.Count; ++i )
				{
					UltraGridBand ugridBand = Grid.Bands[i]; 

					// (if Band was bound to a key but is not now...)
					// DataBinding events can occur more than once per event causing multiple unbinds
					if (ugridBand.lastKey != null && ugridBand.lastKey.Length > 0 )
					{
						string key = ugridBand.Key;
						if ( key == null || key.Length == 0 )
							allBandRefsInvalid = true;
					}
				}

				// Re-registers only when the last nested suspension has been released.
				if (!CalcManagerNotificationsSuspended && ( this.Grid != null) )
					this.Grid.RegisterWithCalcManager();
			}

		}

		/// <summary>
		/// Says whether this grid instance's CalcManager has ben replaced
		/// during active suspend-resume cycles.
		/// </summary>
		internal bool CalcManagerNotificationsSuspended
		{
			// Reading this property dereferences Grid, so a grid must be attached once the counter
			// is above 0.
			get { return (calcManagerNotificationsSuspended_Counter > 0) && Grid.Visible; }
		}

		/// <summary>
		/// Function to re-add this gridLayout to the calc network and then re-add all
		/// downstream references.
		/// </summary>
		internal void RehookWithCalcManager(IUltraCalcManager oldCalcManager)
		{
			// Count notifications as suspended until we are finished
			++calcManagerNotificationsSuspended_Counter;
			try
			{
				BandsCollection bands = this.bands;
				if (bands == null)
					return;

				for (int k = 0; k < bands.Count; k++)
				{
					UltraGridBand band = bands[k];
					if (band == null)
						continue;

					// Go through all columns.
					foreach(UltraGridColumn column in band.Columns)
					{
						if (column == null)
							continue;
                    
						// Column formulas are re-added before footer formulas, and footers are
						// handled only when HasFooter is true, so no footer is created just for
						// this.
						column.FormulaHolder.ReAddReferenceToCalcNetwork(oldCalcManager);
						if ( column.HasFooter )
						{
							ColumnFooter footer = column.Footer;
							footer.FormulaHolder.ReAddReferenceToCalcNetwork(oldCalcManager);
						}
					}
				}
			}
			finally
			{
				--calcManagerNotificationsSuspended_Counter;
			}
		}

        #endregion CalcManager Integration

        #region Error Style support

        /// <summary>
        /// Gets the style to use when the calc engine posts an error recognized by the UI Elements
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraWebGrid_P_FormulaErrorStyleDefault")]
        [DefaultValue((string)null)]
        [NotifyParentProperty(true)]
        [PersistenceMode(System.Web.UI.PersistenceMode.InnerProperty)]
        [Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public GridItemStyle FormulaErrorStyleDefault
        {
            get 
            {
                if (null == formulaErrorStyle)
                    formulaErrorStyle = new GridItemStyle(IsTrackingViewState);
                return formulaErrorStyle;
            }
            set { formulaErrorStyle = value; }
        }
		
		/// <summary>
		/// Determines whether FormulaErrorStyleDefault object has been configured.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasFormulaErrorStyleDefault
		{
			get {return (null != formulaErrorStyle);}
		}
		
		/// <summary>
		/// Gets the resolved formula error default Style, which is the FormulaErrorStyleDefault.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public GridItemStyle FormulaErrorStyleDefaultResolved 
		{			
			get 
			{
				// The resolved style is the same object as FormulaErrorStyleDefault, with no
				// merging, so reading it creates the style if needed.
				return this.FormulaErrorStyleDefault;
			}			
		}
		
        #endregion

    }
}
