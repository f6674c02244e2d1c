namespace Infragistics.WebUI.WebCombo
{
	using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Infragistics.WebUI;
    using Infragistics.WebUI.UltraWebGrid;
    using System.ComponentModel.Design.Serialization;
    using Infragistics.Shared;

	/// <summary>
	/// An object used to represent the layout that a set of properties should follow.
	/// </summary>
	public class DropDownLayout
    {
		/// <summary>
		/// This object keeps no state of its own. Every property reads or writes through this
		/// reference, either on it directly (the drop-down width and height) or on its grid's
		/// DisplayLayout (everything else). A value set here therefore lands straight in those
		/// objects, and a value read here reflects whatever they currently hold. Two DropDownLayout
		/// instances built over the same rp see and change the same values. AllowRowSizing and
		/// RowSizing both map to RowSizingDefault, so setting either one changes what the other
		/// returns.
		/// </summary>
		private RenderProps rp;

        /// <summary>
        /// Internal, so only code in this assembly can create the wrapper. The caller must pass a
        /// non-null rp whose grid is already assigned. Otherwise the first property access that
        /// reaches rp.grid.DisplayLayout throws a NullReferenceException. DropdownWidth and
        /// DropdownHeight are the exceptions, since they touch rp alone.
        /// </summary>
        internal DropDownLayout(RenderProps rp)
        {
            // Only the reference is stored, and the wrapper holds on to that one rp for its whole
            // life. Later changes made to rp or its grid through other paths show up here, and
            // nothing in this class can swap rp for another instance.
            this.rp = rp;
		}

        #region Platform Code

        /// <summary>
        /// Gets or sets a value representing the Width of the drop down box.
        /// </summary>
        [LocalizedDescription("LD_DropDownLayout_P_DropDownWidth")]
        [LocalizedCategory("LC_Appearance")]
        [NotifyParentProperty(true)]
        [DefaultValue(typeof(Unit), "325px")]
        public Unit DropdownWidth { get { return rp.DropdownWidth; } set { rp.DropdownWidth = value; } }


        /// <summary>
        /// Gets or sets a value representing the Height of the drop down box.
        /// </summary>
        [LocalizedDescription("LD_DropDownLayout_P_DropDownHeight")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(typeof(Unit), "130px")]
        [NotifyParentProperty(true)]
        public Unit DropdownHeight { get { return rp.DropdownHeight; } set { rp.DropdownHeight = value; } }

        /// <summary>
        /// Gets or sets a value representing the way the columns should be able to be sized.
        /// </summary>
        [LocalizedDescription("LD_DropDownLayout_P_AllowColSizing")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(AllowSizing.Free)]
        [NotifyParentProperty(true)]
        public AllowSizing AllowColSizing { get { return rp.grid.DisplayLayout.AllowColSizingDefault; } set { rp.grid.DisplayLayout.AllowColSizingDefault = value; } }


        /// <summary>
        /// Gets or sets a value representing the way the rows should be able to be sized.
        /// </summary>
        [LocalizedDescription("LD_DropDownLayout_P_AllowRowSizing")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(AllowSizing.Free)]
        [NotifyParentProperty(true)]
        public AllowSizing AllowRowSizing { get { return rp.grid.DisplayLayout.RowSizingDefault; } set { rp.grid.DisplayLayout.RowSizingDefault = value; } }

        /// <summary>
        /// Gets or sets a value representing whether the grid can be sorted and a value representing how the grid items can be sorted.
        /// </summary>
        [LocalizedDescription("LD_DropDownLayout_P_AllowSorting")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(AllowSorting.Yes)]
        [NotifyParentProperty(true)]
        public AllowSorting AllowSorting { get { return rp.grid.DisplayLayout.AllowSortingDefault; } set { rp.grid.DisplayLayout.AllowSortingDefault = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether columns should be automatically generated for a Data source.
        /// </summary>
        [LocalizedDescription("LD_DropDownLayout_P_AutoGenerateColumns")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(true)]
        [NotifyParentProperty(true)]
        public bool AutoGenerateColumns { get { return rp.grid.DisplayLayout.AutoGenerateColumns; } set { rp.grid.DisplayLayout.AutoGenerateColumns = value; } }

        /// <summary>
        /// Gets or sets a value indicating what to do when a column header is clicked.
        /// </summary>
        [LocalizedDescription("LD_DropDownLayout_P_HeaderClickAction")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(AllowSorting.Yes)]
        [NotifyParentProperty(true)]
        public HeaderClickAction HeaderClickAction { get { return rp.grid.DisplayLayout.HeaderClickActionDefault; }set{rp.grid.DisplayLayout.HeaderClickActionDefault = value;} }

        /// <summary>
        /// Gets or sets a value indicating whether cells are joined onto one line. 
        /// </summary>
        [LocalizedDescription("LD_DropDownLayout_P_BorderCollapse"), 
        LocalizedCategory("LC_Appearance"), 
        DefaultValue(BorderCollapse.Collapse),
        NotifyParentProperty(true)]
        public BorderCollapse BorderCollapse { get { return rp.grid.DisplayLayout.BorderCollapseDefault; } set { rp.grid.DisplayLayout.BorderCollapseDefault = value; } }

        /// <summary>
        /// Gets or sets the amount of space between the contents of the cell and the cell's inner border.
        /// </summary>
        [LocalizedDescription("LD_DropDownLayout_P_CellPadding")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(0)]
        [NotifyParentProperty(true)]
        public int CellPadding { get { return rp.grid.DisplayLayout.CellPaddingDefault; } set { rp.grid.DisplayLayout.CellPaddingDefault = value; } }

        /// <summary>
        /// Gets or sets the amount of space between adjacent cells.
        /// </summary>
        [LocalizedDescription("LD_DropDownLayout_P_CellSpacing")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(0)]
        [NotifyParentProperty(true)]
        public int CellSpacing { get { return rp.grid.DisplayLayout.CellSpacingDefault; } set { rp.grid.DisplayLayout.CellSpacingDefault = value; } }

        /// <summary>
        /// Gets or sets a value representing if the column footers are visible.
        /// </summary>
        [LocalizedDescription("LD_DropDownLayout_P_ColFootersVisible")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(ShowMarginInfo.No)]
        [NotifyParentProperty(true)]
        public ShowMarginInfo ColFootersVisible { get { return rp.grid.DisplayLayout.ColFootersVisibleDefault; } set { rp.grid.DisplayLayout.ColFootersVisibleDefault = value; } }

        /// <summary>
        /// Gets or sets a value representing if the column headers are visible.
        /// </summary>
        [LocalizedDescription("LD_DropDownLayout_P_ColHeadersVisible")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(ShowMarginInfo.Yes)]
        [NotifyParentProperty(true)]
        public ShowMarginInfo ColHeadersVisible { get { return rp.grid.DisplayLayout.ColHeadersVisibleDefault; } set { rp.grid.DisplayLayout.ColHeadersVisibleDefault = value; } }
        
        /// <summary>
        /// Gets or sets the default width of a column in the grid.
        /// </summary>
        [LocalizedDescription("LD_DropDownLayout_P_ColWidthDefault")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(typeof(Unit), "100px")]
        [NotifyParentProperty(true)]
        public Unit ColWidthDefault { get { return rp.grid.DisplayLayout.ColWidthDefault; } set { rp.grid.DisplayLayout.ColWidthDefault = value; } }

        /// <summary>
        /// Gets or sets the all the style elements for the footer of the grid.
        /// </summary>
        [LocalizedDescription("LD_DropDownLayout_P_FooterStyle")]
        [LocalizedCategory("LC_Styles")]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [NotifyParentProperty(true)]
        public GridItemStyle FooterStyle { get { return rp.grid.DisplayLayout.FooterStyleDefault; } set { rp.grid.DisplayLayout.FooterStyleDefault = value; } }


        /// <summary>
		/// Gets or sets the style of the grid's frame.
		/// </summary>
		[LocalizedDescription("LD_DropDownLayout_P_FrameStyle")]
        [LocalizedCategory("LC_Styles")]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[NotifyParentProperty(true)]
		public GridItemStyle FrameStyle { get { return rp.grid.DisplayLayout.FrameStyle; } set { rp.grid.DisplayLayout.FrameStyle = value; } }

        /// <summary>
        /// Gets or sets a value representing the interior GridLines displayed
        /// </summary>
        [LocalizedDescription("LD_DropDownLayout_P_GridLines")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(UltraGridLines.Both)]
        [NotifyParentProperty(true)]
        public UltraGridLines GridLines { get { return rp.grid.DisplayLayout.GridLinesDefault; } set { rp.grid.DisplayLayout.GridLinesDefault = value; } }

        /// <summary>
        /// Gets or sets the all the style elements for the column header.
        /// </summary>
        [LocalizedDescription("LD_DropDownLayout_P_HeaderStyle")]
        [LocalizedCategory("LC_Styles")]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [NotifyParentProperty(true)]
        public GridItemStyle HeaderStyle { get { return rp.grid.DisplayLayout.HeaderStyleDefault; } set { rp.grid.DisplayLayout.HeaderStyleDefault = value; } }

        /// <summary>
        /// Gets or sets a value representing the information used in rendering images such as the drop down button, and scroll buttons.
        /// </summary>
        [LocalizedDescription("LD_DropDownLayout_P_ImageUrls")]
        [LocalizedCategory("LC_Appearance")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotifyParentProperty(true)]
        public ImageUrls ImageUrls { get { return rp.grid.DisplayLayout.ImageUrls; } set { rp.grid.DisplayLayout.ImageUrls = value; } }

        /// <summary>
        /// Gets or sets the JavaScript File for the client grid.
        /// </summary>
		[LocalizedDescription("LD_UltraGridLayout_P_JavaScriptFileName")]
		[LocalizedCategory("LC_Behavior")]
        [Editor(typeof(System.Web.UI.Design.UrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue("/ig_common/20051/scripts/ig_WebGrid.js")]
        [NotifyParentProperty(true)]
        public string JavaScriptFileName { get { return rp.grid.DisplayLayout.JavaScriptFileName; } set { rp.grid.DisplayLayout.JavaScriptFileName = value; } }

        /// <summary>
        /// Gets or sets the all the style elements for every other row in the grid alternating with rowstyle.
        /// </summary>
        [LocalizedDescription("LD_DropDownLayout_P_RowAlternateStyle")]
        [LocalizedCategory("LC_Styles")]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [NotifyParentProperty(true)]
        public GridItemStyle RowAlternateStyle { get { return rp.grid.DisplayLayout.RowAlternateStyleDefault; } set { rp.grid.DisplayLayout.RowAlternateStyleDefault = value; } }

        /// <summary>
        /// Gets or sets a value representing the default height of a row in the grid.
        /// </summary>
        [LocalizedDescription("LD_DropDownLayout_P_RowHeightDefault")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(typeof(Unit), "")]
        [NotifyParentProperty(true)]
        public Unit RowHeightDefault { get { return rp.grid.DisplayLayout.RowHeightDefault; } set { rp.grid.DisplayLayout.RowHeightDefault = value; } }

        /// <summary>
        /// Gets or sets a value representing if the grid displays RowSelectors.
        /// </summary>
        [LocalizedDescription("LD_DropDownLayout_P_RowSelectors")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(RowSelectors.Yes)]
        [NotifyParentProperty(true)]
        public RowSelectors RowSelectors { get { return rp.grid.DisplayLayout.RowSelectorsDefault; } set { rp.grid.DisplayLayout.RowSelectorsDefault = value; } }

        /// <summary>
        /// Gets or sets the all the style elements for the row selectors in the grid.
        /// </summary>
        [LocalizedDescription("LD_DropDownLayout_P_RowSelectorStyle")]
        [LocalizedCategory("LC_Styles")]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [NotifyParentProperty(true)]
        public GridItemStyle RowSelectorStyle { get { return rp.grid.DisplayLayout.RowSelectorStyleDefault; } set { rp.grid.DisplayLayout.RowSelectorStyleDefault = value; } }

        /// <summary>
        /// Gets or sets a value representing the way the rows should be able to be sized.
        /// </summary>
        [LocalizedDescription("LD_DropDownLayout_P_RowSizing")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(AllowSizing.Free)]
        [NotifyParentProperty(true)]
        public AllowSizing RowSizing { get { return rp.grid.DisplayLayout.RowSizingDefault; } set { rp.grid.DisplayLayout.RowSizingDefault = value; } }

        /// <summary>
        /// Gets or sets the all the style elements for every row in the grid.
        /// </summary>
        [LocalizedDescription("LD_DropDownLayout_P_RowStyle")]
        [LocalizedCategory("LC_Styles")]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [NotifyParentProperty(true)]
        public GridItemStyle RowStyle { get { return rp.grid.DisplayLayout.RowStyleDefault; } set { rp.grid.DisplayLayout.RowStyleDefault = value; } }


        /// <summary>
        /// Gets or sets the all the style elements for the every row in the grid when the row is selected.
        /// </summary>
        [LocalizedDescription("LD_DropDownLayout_P_SelectedRowStyle")]
        [LocalizedCategory("LC_Styles")]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [NotifyParentProperty(true)]
        public GridItemStyle SelectedRowStyle { get { return rp.grid.DisplayLayout.SelectedRowStyleDefault; } set { rp.grid.DisplayLayout.SelectedRowStyleDefault = value; } }

        /// <summary>
        /// A value representing if the headers and/or footer will be fixed within the grid browser.
        /// </summary>
        [LocalizedDescription("LD_DropDownLayout_P_StationaryMargins")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(StationaryMargins.No)]
        [NotifyParentProperty(true)]
        public StationaryMargins StationaryMargins { get { return rp.grid.DisplayLayout.StationaryMargins; } set { rp.grid.DisplayLayout.StationaryMargins = value; } }

        /// <summary>
        /// Gets or set a style that defines how the table will be laid out.
        /// </summary>
        [LocalizedDescription("LD_DropDownLayout_P_TableLayout")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(TableLayout.Auto)]
        [NotifyParentProperty(true)]
        public TableLayout TableLayout { get { return rp.grid.DisplayLayout.TableLayout; } set { rp.grid.DisplayLayout.TableLayout = value; } }



        /// <summary>
        /// Represents DropDownLayout as a string with the empty string as the StringValue = ""
        /// </summary>
        /// <returns>The string value that represents this instance of DropDownLayout.</returns>
        public override string ToString()
        {
            // Any caller that displays this object through ToString gets no text at all instead of
            // the type name. Code that relies on ToString to describe or compare layouts cannot
            // tell one instance from another, because every instance returns the same empty string
            // whatever its property values are.
            return "";
        }
        #endregion
    }
}
