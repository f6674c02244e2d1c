namespace Infragistics.WebUI.UltraWebGrid
{
	using System;
	using System.ComponentModel;
	using System.Collections;
	using System.ComponentModel.Design ;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Data;
	using System.Text;
	using System.Globalization;
	using System.Web;
	using System.Drawing.Design ;
	using Infragistics.WebUI.Shared;
	using Infragistics.WebUI.UltraWebGrid.Design;
	using Infragistics.WebUI.CalcEngine ;

	/// <summary>
	/// Summary description for UltraGridColumn.
	/// </summary>
	public class UltraGridColumn : KeyedObjectBase, IFormulaProvider, IStateManager
	{
		internal PropertyDescriptor propertyDescriptor;

		private StateBag backupCopy;
		private bool _isTrackingViewState;
		private StateBag _viewState;

		internal GridItemStyle cellButtonStyle = null;
		private ValueList valueList = null;

		private GridItemStyle cellStyle = null;
		private GridItemStyle cellStyleMerged = null;
		private GridItemStyle selectedCellStyle = null;
		private GridItemStyle selectedCellStyleMerged = null;

		private ValidatorItemsCollection validators = null;
		internal IProvidesEmbeddableEditor editorControl = null;

		private ColumnHeader header = null;
		private ColumnFooter footer = null;

		internal bool isInitialized = false;
		private string deferredFormula ;

		private object formulaErrorValue = null;

		private Infragistics.WebUI.UltraWebGrid.UltraCalc.ColumnReference calcReference = null;

		private int groupByHierarchyVersion = 0 ;

		private Infragistics.WebUI.UltraWebGrid.UltraCalc.FormulaHolder formulaHolder = null;
		private GridItemStyle formulaErrorStyle = null;
		private GridItemStyle formulaErrorStyleMerged = null;

		private static string BR = "<BR/>";

		/// <summary>
		/// Creates a new instance of the UltraGridColumn class.
		/// </summary>
		public UltraGridColumn()
		{
		}

		/// <summary>
		/// Creates a new instance of the UltraGridColumn class.
		/// </summary>
		/// <param name="bTrackViewState"></param>
		public UltraGridColumn(bool bTrackViewState)
		{
			// Tracking begins before any property is set, so every value set later is dirty and
			// saved.
			if (bTrackViewState)
			{
				this.TrackViewState();
			}
			this.isInitialized = true;
		}

		/// <summary>
		/// Creates a new instance of the UltraGridColumn class.
		/// </summary>
		/// <param name="key"></param>
		/// <param name="columnHeaderText"></param>
		/// <param name="colType"></param>
		/// <param name="defaultValue"></param>
		public UltraGridColumn(string key, string columnHeaderText, ColumnType colType, object defaultValue) : base()
		{
			// These setters run before the column is initialized. A formula set during this time
			// would be deferred.
			this.Key = key;
			this.HeaderText = columnHeaderText;
			this.Type = colType;
			this.DefaultValue = defaultValue;
			this.isInitialized = true;
		}


		/// <summary>
		/// The Key property specifies the unique key of the column.
		/// </summary>
		[LocalizedCategoryAttribute("LC_Data")]
		[NotifyParentProperty(true)]
		[DefaultValue(null)]
		public override string Key
		{
			get
			{
				// A missing key reads as the empty string, never null.
				object column = this.ViewState["Key"];
				if (column != null)
					return (string)column;

				return "";
			}
			set
			{
				this.ViewState["Key"] = value;
			}
		}

		private UltraGridLayout Layout
		{
			get
			{
				UltraGridBand	band = this.Band;
				return band == null ? null : band.Layout;
			}
		}

		/// <summary>
		/// The IsBound property indicates whether the UltraGridColumn has been bound to a Data Member.
		/// </summary>
		[LocalizedCategoryAttribute("LC_Data")]
		[DefaultValue(false)]
		public bool IsBound
		{
			get
			{
				object column = this.ViewState["IsBound"];
				if (column != null)
					return (bool)column;

				return false;
			}
			set
			{
				this.ViewState["IsBound"] = value;
			}
		}

		internal Type internalDataType
		{
			get
			{
				object column = this.ViewState["DataType"];
				if (column != null)
					return System.Type.GetType( (string) column);

				return  System.Type.GetType("System.String");
			}
			set
			{
				string defaultData = "System.String";
				if (this.ViewState["DataType"] != null)
				{
					defaultData = (string)this.ViewState["DataType"];
				}
				
				// The type name is written only when it differs from the stored name, or from
				// "System.String" if none is stored. Setting the default type therefore adds no
				// view state entry.
				if (value.ToString() != defaultData)
				{
					this.ViewState["DataType"] = value.ToString();
				}
			}
		}
		/// <summary>
		/// The DataType property indicates the .Net DataType of the UltraGridColumn.
		/// <para>Note: This property is read only at design-time.</para>
		/// </summary>
		[LocalizedCategoryAttribute("LC_Data")]
		[LocalizedDescription("LD_UltraGridColumn_M_DataType")]
		[NotifyParentProperty(true)]
		[DefaultValue("System.String")]
		[Editor(typeof(Infragistics.WebUI.UltraWebGrid.Design.DataTypeEditor), typeof(UITypeEditor))]
		public string DataType
		{
			get
			{
				object column = this.ViewState["DataType"];
				if (column != null)
					return (string)column;

				return "System.String";
			}
			set
			{
				this.ViewState["DataType"] = value;
			}
		}

		/// <summary>
		/// The Tag property specifies an object that is associated with the column, similar to the Tag property of the Command object.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public object Tag
		{
			get
			{
				return this.ViewState["Tag"];
			}
			set
			{
				this.ViewState["Tag"] = value;
			}
		}

		/// <summary>
		/// [Browsable(false)]Read only. Returns a reference to the UltraGridBand of which the UltraGridColumn is a member.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public UltraGridBand Band
		{
			get
			{
				// Band is null until the column is in a ColumnsCollection. Many members read
				// Band.Layout without checking for null.
				if (this.PrimaryCollection != null)
					return ((ColumnsCollection)this.PrimaryCollection).Band;
				return null;
			}
		}

		/// <summary>
		/// The CellMultiline property determines whether a cell can display multiline text.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_UltraGridColumn_P_CellMultiline")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(CellMultiline.NotSet)]
		public CellMultiline CellMultiline
		{
			get
			{
				object column = this.ViewState["CellMultiline"];
				if (column != null)
					return (CellMultiline)column;

				return CellMultiline.NotSet;
			}
			set
			{
				this.ViewState["CellMultiline"] = value;
			}
		}

		/// <summary>
		/// The AllowGroupBy specifies the ability of the end-user to group a UltraGridColumn's rows based on the contents of a column. Grouping is allowed if the ViewType = OutlookGroupBy.
		/// </summary>
		[LocalizedDescription("LD_UltraGridColumn_P_AllowGroupBy")]
		[DefaultValue(AllowGroupBy.Yes)]
		[NotifyParentProperty(true)]
		[LocalizedCategory("LC_Behavior")]
		public AllowGroupBy AllowGroupBy
		{
			get
			{
				object column = this.ViewState["AllowGroupBy"];
				if (column != null)
					return (AllowGroupBy)column;

				return AllowGroupBy.Yes;
			}
			set
			{
				this.ViewState["AllowGroupBy"] = value;
			}
		}

		/// <summary>
		/// The DefaultValue property determines the default value (if any) for the column.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(null)]
		[LocalizedDescription("LD_UltraGridColumn_P_DefaultValue")]
		[NotifyParentProperty(true)]
		public object DefaultValue
		{
			get
			{
				return this.ViewState["DefaultValue"];
			}
			set
			{
				this.ViewState["DefaultValue"] = value;
			}
		}

		/// <summary>
		/// The AllowResize property determines whether the user can resize (make wider and narrower) the column.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraGridColumn_P_AllowResize")]
		[NotifyParentProperty(true)]
		[DefaultValue(AllowSizing.NotSet)]
		public AllowSizing AllowResize
		{
			get
			{
				object column = this.ViewState["AllowResize"];
				if (column != null)
					return (AllowSizing)column;

				return AllowSizing.NotSet;
			}
			set
			{
				this.ViewState["AllowResize"] = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		/// <summary>
		/// Read-only. The AllowRowSizingResolved is used to determine if the column allows resizing
		/// when the AllowResize property is not set to NotSet.
		/// </summary>
		public AllowSizing AllowResizeResolved
		{
			get
			{
				// Lookup order: the column setting, then the band, then the layout default. The
				// fallbacks need a band with a layout.
				if (this.AllowResize != AllowSizing.NotSet)
					return this.AllowResize;

				if (this.Band.AllowColSizing != AllowSizing.NotSet)
					return this.Band.AllowColSizing;
				return this.Band.Layout.AllowColSizingDefault;
			}
		}

		/// <summary>
		/// The HeaderClickAction property determines the action that is performed when the user clicks the header for this column.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LocalizedDescription("LD_UltraGridColumn_P_HeaderClickAction")]
		[NotifyParentProperty(true)]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(HeaderClickAction.NotSet)]
		public HeaderClickAction HeaderClickAction
		{
			get
			{
				return this.Header.ClickAction;
			}
			set
			{
				this.Header.ClickAction = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		/// <summary>
		/// Read-only. The HeaderClickActionResolved is used to determine if the column can sort
		/// when the HeaderClickAction property is not set to NotSet.
		/// </summary>
		public HeaderClickAction HeaderClickActionResolved
		{
			get
			{
				return this.Header.ClickActionResolved;
			}
		}

		/// <summary>
		/// The Case property determines transformation of text for displaying in all cells in the column.
		/// </summary>
		[LocalizedDescription("LD_UltraGridColumn_P_Case")]
		[NotifyParentProperty(true)]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(Case.Unchanged)]
		public Case Case
		{
			get
			{
				object column = this.ViewState["Case"];
				if (column != null)
					return (Case)column;

				return Case.Unchanged;
			}
			set
			{
				this.ViewState["Case"] = value;
			}
		}

		/// <summary>
		/// The Type property determines how a cell will be rendered by default. If left as default, the type will be set to match the DataType.
		/// Note: If you set the column Type to Custom, it means that you have implemented an IProvidesEmbeddableEditor 
		/// (such as UltraWebCombo, UltraCalendar, UltraDropDown) and want the grid to use it for editing.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_UltraGridColumn_P_Type")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(ColumnType.NotSet)]
		public ColumnType Type
		{
			get
			{
				object column = this.ViewState["ColumnType"];
				if (column != null)
					return (ColumnType)column;

				return ColumnType.NotSet;
			}
			set
			{
				// While the value list has a WebCombo, the type is always stored as Custom,
				// whatever value is requested. The combo editor is only used by Custom columns.
				if (this.HasValueList && this.ValueList.WebCombo != null && value != ColumnType.Custom)
				{
					this.ViewState["ColumnType"] = ColumnType.Custom;
					return;
				}
				this.ViewState["ColumnType"] = value;
			}
		}

		/// <summary>
		/// The BaseColumnName property specifies the name of the column that this UltraGridColumn 
		/// is associated with in the DataSource.
		/// </summary>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_UltraGridColumn_P_BaseColumnName")]
		[NotifyParentProperty(true)]
		[DefaultValue(null)]
		public string BaseColumnName
		{
			get
			{
				object column = this.ViewState["BaseColumnName"];
				if (column != null)
					return (string)column;

				return "";
			}
			set
			{
				this.ViewState["BaseColumnName"] = value;
			}
		}

		/// <summary>
		/// The FieldLen property determines the number of characters from the left of the cell value that will be displayed.
		/// </summary>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_UltraGridColumn_P_FieldLen")]
		[NotifyParentProperty(true)]
		[DefaultValue(0)]
		public int FieldLen
		{
			get
			{
				object column = this.ViewState["FieldLen"];
				if (column != null)
					return (int)column;

				return 0;
			}
			set
			{
				this.ViewState["FieldLen"] = value;
			}
		}

		/// <summary>
		/// The FooterStyle property provides appearance settings for the footer for the UltraGridColumn object.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LocalizedCategory("LC_Headers and Footers")]
		[NotifyParentProperty(true)]
		[DefaultValue(null)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		public GridItemStyle FooterStyle
		{
			get
			{
				return this.Footer.Style;
			}
			set
			{
				this.Footer.Style = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		internal GridItemStyle FooterStyleMerged
		{
			get
			{
				return this.Footer.StyleMerged;
			}
			set
			{
				this.Footer.StyleMerged = value;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasFooterStyle
		{
			get
			{
				return this.Footer.HasStyle;
			}
		}

		/// <summary>
		/// Read-only. Returns the footer style of the column, or else the band's footer style,
		/// or else the default footer style of the layout.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public GridItemStyle FooterStyleResolved
		{
			get
			{
				// The column's footer style is used only if it exists, then the band's, then the
				// layout default.
				if (this.HasFooterStyle)
					return this.FooterStyle;
				if (this.Band.HasFooterStyle)
					return this.Band.FooterStyle;
				return this.Band.Layout.FooterStyleDefault;
			}
		}

		/// <summary>
		/// The FooterText property specifies the text that will be displayed in the column footer.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LocalizedCategory("LC_Headers and Footers")]
		[NotifyParentProperty(true)]
		[DefaultValue(null)]
		[LocalizedDescription("LD_UltraGridColumn_P_FooterText")]
		public string FooterText
		{
			get
			{
				return this.Footer.Caption;
			}
			set
			{
				this.Footer.Caption = value;
			}
		}

		/// <summary>
		/// The FooterTotal property specifies the total operator of the column. 
		/// It defines how data in the column should be agregated in the column footer.
		/// </summary>
		[LocalizedCategory("LC_Headers and Footers")]
		[LocalizedDescription("LD_UltraGridColumn_P_FooterTotal")]
		[DefaultValue(SummaryInfo.Text)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[NotifyParentProperty(true)]
		public SummaryInfo FooterTotal
		{
			get
			{
				return this.Footer.Total;
			}
			set
			{
				this.Footer.Total = value;
			}
		}

		/// <summary>
		/// The CellButtonDisplay property determines the conditions under which the cell buttons are displayed for all cells in the UltraGridBand.
		/// </summary>
		[LocalizedDescription("LD_UltraGridColumn_P_CellButtonDisplay")]
		[DefaultValue(CellButtonDisplay.OnMouseEnter)]
		[NotifyParentProperty(true)]
		[LocalizedCategory("LC_Behavior")]
		public CellButtonDisplay CellButtonDisplay
		{
			get
			{
				object column = this.ViewState["CellButtonDisplay"];
				if (column != null)
					return (CellButtonDisplay)column;

				return CellButtonDisplay.OnMouseEnter;
			}
			set
			{
				this.ViewState["CellButtonDisplay"] = value;
			}
		}

		/// <summary>
		/// The CellButtonStyle property supplies the appearance of cell buttons in the UltraGridColumn.
		/// </summary>
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		[DefaultValue("")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedCategory("LC_Appearance")]
		[NotifyParentProperty(true)]
		public GridItemStyle CellButtonStyle
		{
			get
			{
				// Styles are created on first read, and they track if the column already tracks.
				// Has* properties test the field so that reading them does not create a style.
				if (this.cellButtonStyle == null)
					this.cellButtonStyle = new GridItemStyle(this.IsTrackingViewState);
				return this.cellButtonStyle;
			}
			set
			{
				this.cellButtonStyle = value;
			}
		}

		/// <summary>
		/// The HeaderStyle property supplies the appearance properties of the column header for the UltraGridColumn.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[NotifyParentProperty(true)]
		[LocalizedCategory("LC_Headers and Footers")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		[DefaultValue(null)]
		public GridItemStyle HeaderStyle
		{
			get
			{
				return this.Header.Style;
			}
			set
			{
				this.Header.Style = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal GridItemStyle HeaderStyleMerged
		{
			get
			{
				return this.Header.StyleMerged;
			}
			set
			{
				this.Header.StyleMerged = value;
			}
		}

		/// <summary>
		/// The SelectedHeaderStyle property specifies the appearance of the column header in cases where the cell is selected.
		/// </summary>
		[Browsable(false)]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		[DefaultValue(null)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LocalizedCategory("LC_Appearance")]
		[NotifyParentProperty(true)]
		public GridItemStyle SelectedHeaderStyle
		{
			get
			{
				return this.Header.SelectedStyle;
			}
			set
			{
				this.Header.SelectedStyle = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal GridItemStyle SelectedHeaderStyleMerged
		{
			get
			{
				return this.Header.SelectedStyleMerged;
			}
			set
			{
				this.Header.SelectedStyleMerged = value;
			}
		}

		/// <summary>
		/// The HeaderText property determines the text that is displayed in the column header.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LocalizedCategory("LC_Headers and Footers")]
		[NotifyParentProperty(true)]
		[DefaultValue(null)]
		[LocalizedDescription("LD_UltraGridColumn_P_HeaderText")]
		public string HeaderText
		{
			get
			{
				return this.Header.Caption;
			}
			set
			{
				this.Header.Caption = value;
			}
		}

		/// <summary>
		/// The Hidden property specifies whether the column is displayed.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[NotifyParentProperty(true)]
		[DefaultValue(false)]
		[LocalizedDescription("LD_UltraGridColumn_P_Hidden")]
		public bool Hidden
		{
			get
			{
				object column = this.ViewState["Hidden"];
				if (column != null)
					return (bool)column;
				return false;
			}
			set
			{
				this.ViewState["Hidden"] = value;
				// Hiding a column also takes it out of grouping. A hidden group-by column would
				// otherwise still split the rows.
				if(value && this.IsGroupByColumn)
					this.IsGroupByColumn = false;
			}
		}

		/// <summary>
		/// The ServerOnly property specifies whether the column is included on the client-side Grid Model.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[NotifyParentProperty(true)]
		[DefaultValue(false)]
		[LocalizedDescription("LD_UltraGridColumn_P_ServerOnly")]
		public bool ServerOnly
		{
			get
			{
				object column = this.ViewState["ServerOnly"];
				if (column != null)
					return (bool)column;
				return false;
			}
			set
			{
				this.ViewState["ServerOnly"] = value;
			}
		}

		/// <summary>
		///[Browsable(false)]Read only. Returns the index of the UltraGridColumn in the UltraGridColumnsCollection.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int Index
		{
			get
			{
				// -1 means the column is in no collection.
				if (this.PrimaryCollection == null)
					return -1;

				ColumnsCollection columns = (ColumnsCollection)PrimaryCollection;
				int nIndex = columns.IndexOf(this);
				return nIndex;
			}
		}

		internal void setPrimaryCollection(ColumnsCollection cols)
		{
			this.PrimaryCollection = cols;
			// The column is initialized only when the collection it joins is already initialized.
			if (cols.IsInitialized)
				this.OnInit();

		}

		internal bool IsGroupByColumnInternal
		{
			set
			{
				this.ViewState["IsGroupByColumn"] = value;
			}
		}
		/// <summary>
		/// The IsGroupByColumn property specifies whether the column will be used by the group by clause in tabular data exchange between client and server.
		/// </summary>
		[Browsable(false)]
		[LocalizedDescription("LD_UltraGridColumn_P_IsGroupByColumn")]
		[NotifyParentProperty(true)]
		[DefaultValue(false)]
		public bool IsGroupByColumn
		{
			get
			{
				object column = this.ViewState["IsGroupByColumn"];
				if (column != null)
					return (bool)column;
				return false;
			}
			set
			{
				object column = this.ViewState["IsGroupByColumn"];
				// Setting the value the column already has does nothing. This avoids reordering
				// SortedColumns and regrouping the rows again.
				if (column != null && (bool)column == value)
					return;
				// Without a band, a layout and the OutlookGroupBy view, the change is ignored.
				// Nothing is stored, so IsGroupByColumn keeps its old value.
				if (this.Band == null || this.Band.Layout == null)
					return;

				if (this.Band.Layout.ViewType != ViewType.OutlookGroupBy)
					return;

				if(value)
				{
					// A column whose AllowGroupBy is not Yes can never become a group-by column.
					// The request is dropped without any error.
					if(AllowGroupBy != AllowGroupBy.Yes)
						return;
					// Group-by columns are kept together at the front of the band's SortedColumns.
					// The column is first removed so it cannot appear twice. It is then inserted
					// just after the last group-by column. For example, with [G1, G2, S1], i stops
					// at 2 and the column is inserted between G2 and S1.
					if (this.Band.SortedColumns.Contains(this))
						this.Band.SortedColumns.Remove(this);
					int i = 0;
					for (int count = this.Band.SortedColumns.Count; i < count; ++i)
					{
						UltraGridColumn column2 = this.Band.SortedColumns[i];
						if (!column2.IsGroupByColumn)
							break;
					}

					this.Band.SortedColumns.Insert(i, this);
					this.setPrimaryCollection(this.Band.Columns);
					// A group-by column always needs a sort direction, so it defaults to
					// Ascending. Its header click is switched to multi-column sorting.
					if (this.SortIndicator == SortIndicator.None || this.SortIndicator == SortIndicator.Disabled)
						this.SortIndicator = SortIndicator.Ascending;
					this.HeaderClickAction = HeaderClickAction.SortMulti;
				}
				else
				{
					if(this.Band.SortedColumns.Contains(this))
					{
						// The column is unregistered from the layout before it leaves
						// SortedColumns. Its sort indicator and header click action are then put
						// back to their defaults.
						this.Band.Layout.UnRegisterGroupByColumn(this) ;
						this.Band.SortedColumns.Remove(this);
						this.SortIndicator = SortIndicator.None;
						this.HeaderClickAction = HeaderClickAction.NotSet;
					}
				}

				this.ViewState["IsGroupByColumn"] = value;
				// Any accepted change flags the grid to rebuild its group rows.
				this.Band.Layout.Grid.needPerformGroupRows = true;
			}
		}


		/// <summary>
		/// The Format property specifies a mask for the value displayed in the cell.
		/// </summary>
		[Editor(typeof(Infragistics.WebUI.UltraWebGrid.Design.MaskEditor), typeof(UITypeEditor))]
		[NotifyParentProperty(true)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraGridColumn_P_Format")]
		[DefaultValue(null)]
		public string Format
		{
			get
			{				
				object column = this.ViewState["Format"];
				if (column != null)
					return (string)column;

				return null;
			}
			set
			{
				this.ViewState["Format"] = value;
			}
		}

		/// <summary>
		/// The Selected property specifies whether a column is included in the Selected Columns collection.
		/// </summary>
		/// 
		[Browsable(false)]
		[DefaultValue(false)]
		[NotifyParentProperty(true)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraGridColumn_P_Selected")]
		public bool Selected
		{
			get
			{
				return this.Band != null && this.Band.Layout != null && this.Band.Layout.SelectedColumns.Contains(this);
			}
			set
			{
				if (this.Band != null && this.Band.Layout != null)
				{
					if (value)
					{
						// A Default select type falls back to the layout's. If it is still
						// Default, or None, selecting does nothing. Single clears the other
						// selected columns first.
						SelectType	selectTypeFinal = this.Band.SelectTypeCol;
							
						if (selectTypeFinal == SelectType.Default)
							selectTypeFinal = this.Band.Layout.SelectTypeColDefault;
					
						if (selectTypeFinal == SelectType.Default || selectTypeFinal == SelectType.None)
							return;

						if (selectTypeFinal == SelectType.Single)
							this.Band.Layout.SelectedColumns.Clear();
								
						this.Band.Layout.SelectedColumns.Add(this);
					}
					else
						if (this.Band.Layout.SelectedColumns.Contains(this))
							this.Band.Layout.SelectedColumns.Remove(this);
				}
			}
		}

		/// <summary>
		/// The SortIndicator property supplies the appearance and direction of the column sort indicator.
		/// </summary>
		[LocalizedDescription("LD_UltraGridColumn_P_SortIndicator")]
		[NotifyParentProperty(true)]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(SortIndicator.None)]
		public SortIndicator SortIndicator
		{
			get
			{
				object column = this.ViewState["SortIndicator"];
				if (column != null)
					return (SortIndicator)column;

				return SortIndicator.None;
			}
			set
			{
				this.ViewState["SortIndicator"] = value;
			}
		}

		/// <summary>
		/// The SortIndicatorHTMLCode specifies the html code for the sort indicator image of the UltraGridColumn.
		/// </summary>
		internal string SortIndicatorHTMLCode
		{
			get
			{
				SortIndicator sortIndicator = this.SortIndicator;
				switch(sortIndicator)
				{
					case SortIndicator.Ascending:
						// The sort image is 12×12 and tagged imgType='sort'. An empty alt is added
						// only when Section508Compliant is on. Columns without a sort direction
						// get an empty string.
						return GridRendererBase.concat(new StringBuilder(), new string[] { "<img src='", this.Band.Layout.ImageUrls.SortAscendingResolved, "' border='0'", this.Band.Layout.Section508Compliant ? " alt=''" : "", 
							" width='12' height='12' imgType='sort'>" }) ;
					case SortIndicator.Descending:
						return GridRendererBase.concat(new StringBuilder(), new string[] { "<img src='", this.Band.Layout.ImageUrls.SortDescendingResolved, "' border='0'", this.Band.Layout.Section508Compliant ? " alt=''" : "", 
							" width='12' height='12' imgType='sort'>" }) ;
					default:
						return "";
				}
			}
		}

		/// <summary>
		/// Returns a ValueList that provides a user with a list of values or pictures for a column.
		/// </summary>
		[NotifyParentProperty(true)]
		[TypeConverterAttribute(typeof(ExpandableObjectConverter))]
		[LocalizedCategory("LC_Data")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ValueList ValueList
		{
			get
			{
				if (this.valueList == null) 
				{
					this.valueList = new ValueList(this.IsTrackingViewState) ;
					this.valueList.Column = this;
				}
				return this.valueList;
			}
			set
			{
				this.valueList = value;
				// An assigned value list starts tracking if the column already tracks, and is
				// pointed back at this column.
				if (this.IsTrackingViewState && !((IStateManager)this.valueList).IsTrackingViewState)
					((IStateManager)this.valueList).TrackViewState();
				this.valueList.Column = this;
			}
		}

		/// <summary>
		/// The ValueList property determine if the valueList has a list of values or pictures for a column.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasValueList
		{
			get
			{
				return this.valueList != null;
			}
		}

		/// <summary>
		/// The NullText property determines the text that will be displayed in the cells of the column when those cells are set to NULL.
		/// </summary>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_UltraGridColumn_P_NullText")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string NullText
		{
			get
			{
				object column = this.ViewState["NullText"];
				if (column != null)
					return (string)column;

				return "";
			}
			set
			{
				this.ViewState["NullText"] = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string NullTextResolved
		{
			get
			{
				// Lookup order: the column's NullText, then the band's, then the layout default.
				// An empty string counts as unset at every level.
				string finalText = this.Band.Layout.NullTextDefault;
				if (this.NullText != null && this.NullText.Length > 0)
					finalText = this.NullText;
				else if (this.Band.NullText != null && this.Band.NullText.Length > 0)
					finalText = this.Band.NullText;
				return finalText;
			}
		}


		/// <summary>
		/// The Width property determines the width of the cells in a column.
		/// </summary>
		[DefaultValue(typeof(System.Web.UI.WebControls.Unit), "")]
		[LocalizedCategory("LC_Appearance")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_UltraGridColumn_P_Width")]
		public Unit Width
		{
			get
			{
				object column = this.ViewState["Width"];
				if (column != null)
					return (Unit)column;

				return Unit.Empty;
			}
			set
			{
				this.ViewState["Width"] = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Unit WidthResolved
		{
			get
			{
				// Lookup order: the column's Width, then the band's default width, then the layout
				// default. Unit.Empty counts as unset.
				Unit finalWidth = this.Band.Layout.ColWidthDefault;
				if (this.Width != Unit.Empty)
					finalWidth = this.Width;
				else if (this.Band.DefaultColWidth != Unit.Empty)
					finalWidth = this.Band.DefaultColWidth;
				return finalWidth;
			}
		}

		/// <summary>
		/// The CellStyle property supplies the appearance properties of the cells in a UltraGridColumn.
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		[LocalizedCategory("LC_Appearance")]
		public GridItemStyle CellStyle
		{
			get
			{
				if (this.cellStyle == null) 
					this.cellStyle = new GridItemStyle(this.IsTrackingViewState);
				return this.cellStyle;
			}
			set
			{
				this.cellStyle = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		internal GridItemStyle CellStyleMerged
		{
			get
			{
				// The merged style is built once, from the column's style plus the band's row
				// style when MergeStyles is on, and then cached. Later changes to either are not
				// seen until the cache is set to null.
				if (this.cellStyleMerged == null)
				{
					this.cellStyleMerged = new GridItemStyle();
					if (this.HasCellStyle)
						this.cellStyleMerged.CopyFrom(this.CellStyle) ;
					if (this.Band.Layout.MergeStyles)
						this.cellStyleMerged.MergeWith(this.Band.RowStyleMerged);
				}
				return this.cellStyleMerged;
			}
			set
			{
				this.cellStyleMerged = value;
			}
		}

		/// <summary>
		/// The SelectedCellStyle property supplies the appearance properties of cells that are selected in a UltraGridColumn.
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		[LocalizedCategory("LC_Appearance")]
		public GridItemStyle SelectedCellStyle
		{
			get
			{
				if (this.selectedCellStyle == null) 
					this.selectedCellStyle = new GridItemStyle(this.IsTrackingViewState);
				return this.selectedCellStyle;
			}
			set
			{
				this.selectedCellStyle = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		internal GridItemStyle SelectedCellStyleMerged
		{
			get
			{
				if (this.selectedCellStyleMerged == null)
				{
					// This is built and cached the same way as CellStyleMerged, using the band's
					// selected-row style.
					this.selectedCellStyleMerged = new GridItemStyle();
					if (this.HasSelectedCellStyle)
						this.selectedCellStyleMerged.CopyFrom(this.SelectedCellStyle) ;
					if (this.Band.Layout.MergeStyles)
						this.selectedCellStyleMerged.MergeWith(this.Band.SelectedRowStyleMerged);
				}
				return this.selectedCellStyleMerged;
			}
			set
			{
				this.selectedCellStyleMerged = value;
			}
		}

		/// <summary>
		/// The AllowUpdate property specifies whether the value in a cell can be changed.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(AllowUpdate.NotSet)]
		[LocalizedDescription("LD_UltraGridColumn_P_AllowUpdate")]
		[NotifyParentProperty(true)]
		public AllowUpdate AllowUpdate
		{
			get
			{
				object column = this.ViewState["AllowUpdate"];
				if (column != null)
					return (AllowUpdate)column;

				return AllowUpdate.NotSet;
			}
			set
			{
				if (this.Band != null && this.Band.Layout != null)
				{
					// When the layout has a ReadOnly setting, a request to make the column
					// updatable (Yes) is ignored. Other values are still stored. With no band or
					// layout, every value is stored.
					if(this.Band.Layout.ReadOnly != ReadOnly.NotSet && value == AllowUpdate.Yes)
						return;
					this.ViewState["AllowUpdate"] = value;
				}
				else
					this.ViewState["AllowUpdate"] = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		/// <summary>
		/// Read-only. The AllowUpdateResolved is used to determine if a column is editable
		/// when the AllowUpdate property is not set to NotSet.
		/// </summary>
		public AllowUpdate AllowUpdateResolved
		{
			get
			{
				if (this.AllowUpdate != AllowUpdate.NotSet)
					return this.AllowUpdate;
				return this.Band.AllowUpdateResolved;
			}
		}


		/// <summary>
		/// If the HasCellStyle is false this will not force to create a new CellStyle if there is no such. 
		/// To make sure this function only checks the ViewState field CellStyle.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasCellStyle
		{
			get
			{
				return (this.cellStyle != null);
			}
		}

		/// <summary>
		/// The HasSelectedCellStyle property determines whether the UltraGridColumn has a SelectedCellStyle or inherited one.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasSelectedCellStyle
		{
			get
			{
				return (this.selectedCellStyle != null);
			}
		}

		/// <summary>
		/// The HasHeaderStyle property determines whether the UltraGridColumn has a HeaderStyle or inherited one.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool HasHeaderStyle
		{
			get
			{
				return this.Header.HasStyle;
			}
		}

		/// <summary>
		/// The HasSelectedHeaderStyle property determines whether the UltraGridColumn has a SelectedHeaderStyle or inherited one.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public bool HasSelectedHeaderStyle
		{
			get
			{
				return this.Header.HasSelectedStyle;
			}
		}

		/// <summary>
		/// The HasCellButtonStyle property determines whether the UltraGridColumn has a CellButtonStyle or inherited one.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasCellButtonStyle
		{
			get
			{
				return (this.cellButtonStyle != null);
			}
		}

		internal string Id
		{
			get 
			{
				// The client id is the layout name, then "cg_" for a group-by column or "c_"
				// otherwise, then the band index, "_" and the column index. For example,
				// "Grid1c_0_3". It changes when the column moves or its grouping changes.
				return GridRendererBase.concat(new StringBuilder(), new string[] { this.Band.Layout.Name, this.IsGroupByColumn ? "cg_" : "c_", this.Band.Index.ToString(), "_", this.Index.ToString() });
			}
		}

		/// <summary>
		/// The MergeCells property determines whether to suppress the cell border for subsequent cells in a column if the value in a given cell is the same as the preceding cell.
		/// </summary>
		[DefaultValue(false)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraGridColumn_P_MergeCells")]
		[NotifyParentProperty(true)]
		public bool MergeCells
		{
			get
			{
				object column = this.ViewState["MergeCells"];
				if (column != null)
					return (bool)column;

				return false;
			}
			set
			{
				this.ViewState["MergeCells"] = value;
			}
		}

		/// <summary>
		/// The Validators property is a collection of UltraGridColumn Validators that are used to validate the data in a column.
		/// </summary>
		[Editor(typeof(Infragistics.WebUI.UltraWebGrid.Design.ValidatorsEditor), typeof(UITypeEditor))]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraGridColumn_P_Validators")]
		[DefaultValue("")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ValidatorItemsCollection Validators
		{
			get
			{
				if (this.validators == null)
				{
					this.validators = new ValidatorItemsCollection(this.IsTrackingViewState) ;
					this.validators.column = this;
				}
				return this.validators;
			}
		}

		/// <summary>
		/// The HasValidators property determines whether the column has validators.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasValidators
		{
			get
			{
				return this.validators != null;
			}
		}

		/// <summary>
		/// The AllowNull property specifies if a Column may contain null values.
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue(true)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraGridColumn_P_AllowNull")]
		public bool AllowNull
		{
			get
			{
				object column = this.ViewState["AllowNull"];
				if (column != null)
					return (bool)column;
				return true;
			}
			set
			{
				this.ViewState["AllowNull"] = value;
			}
		}

		/// <summary>
		/// The HTMLEncoding specifies whether the text in the column should 
		/// be converted from text strings to encoded strings.
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue(false)]
		[LocalizedDescription("LD_UltraGridColumn_P_HTMLEncodeContent")]
		[LocalizedCategory("LC_Behavior")]
		public bool HTMLEncodeContent
		{
			get
			{
				object column = this.ViewState["HTMLEncodeContent"];
				if (column != null)
					return (bool)column;

				return false;
			}
			set
			{
				this.ViewState["HTMLEncodeContent"] = value;
			}
		}


		/// <summary>
		/// EditorControlID specifies the ID of 
		/// <see cref="IProvidesEmbeddableEditor"/> control that will 
		/// be used to render the contents of the cells for this column
		/// when in edit mode.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraGridColumn_P_EditorControlID")]
		[Editor(typeof(Infragistics.WebUI.UltraWebGrid.Design.ColumnControlIDEditor), typeof(UITypeEditor))]
		[NotifyParentProperty(true)]
		[DefaultValue(null)]
		public string EditorControlID
		{
			get
			{
				object		val = this.ViewState["EditorControlID"];
				string		id = (val == null ? null : (string)val);

				// The editor control is looked up lazily by id, near the grid. It is kept only if
				// it can edit this column's data type. Until the column has a band, the id is just
				// returned.
				if (editorControl == null && id != null && id.Length > 0 && this.Band != null)
				{
					// try to resolve it.
					Control c = RenderDHTMLGrid.FindControlNearGrid( this.Band.Layout.Grid, id ) ;
					IProvidesEmbeddableEditor ic = c as IProvidesEmbeddableEditor ;
					if ( ic != null && ic.CanEditType(System.Type.GetType( this.DataType )) )
						editorControl = ic;
				}
				
				return id;
			}
			set
			{
				this.ViewState["EditorControlID"] = value;

				if (value != null && value.Length > 0 && this.Band != null)
				{
					Control	control =  RenderDHTMLGrid.FindControlNearGrid( this.Band.Layout.Grid, value) ;
					// If the id is not found near the grid, the page is searched. The control
					// found there is then looked up again near the grid by its own ID. When that
					// works, the stored id is replaced with that ID.
					if ( control == null )
					{
						control = this.Band.Layout.Grid.Page.FindControl( value );
						if ( control != null)
						{
							control = RenderDHTMLGrid.FindControlNearGrid(this.Band.Layout.Grid, control.ID) ;
							if (control != null)
							{
								value = control.ID;
								this.ViewState["EditorControlID"] = value;
							}
						}
					}

					if(control != null && control is IProvidesEmbeddableEditor && ((IProvidesEmbeddableEditor)control).CanEditType(System.Type.GetType(this.DataType))){
						editorControl = (IProvidesEmbeddableEditor)control ;

						// A control whose first child is a grid is taken as the value list's
						// combo.
						if (control.Controls != null && control.Controls.Count > 0 && control.Controls[0] is UltraWebGrid && this.ValueList.WebCombo != ((IProvidesEmbeddableEditor)control))
							this.ValueList.WebCombo = (System.Web.UI.WebControls.WebControl)control;

						this.EditorClientID = this.editorControl.EditorClientID ;
						((System.Web.UI.WebControls.WebControl)control).Style.Add("display", "none");
                    }else{
						editorControl = null;

					}
					
				}
				else
				{
					// Clearing the id, or setting it with no band, drops the editor and any combo
					// link from the value list.
					editorControl = null;
					if (this.HasValueList && this.ValueList.WebCombo != null)
						this.ValueList.WebCombo = null ;
				}
			}
		}

		/// <summary>
		/// The client-side ID of the editor control used by this column.
		/// </summary>
		internal string EditorClientID
		{
			get
			{
				object column = this.ViewState["EditorClientID"];
				if (column != null)
					return (string)column;

				return null;
			}
			set
			{
				this.ViewState["EditorClientID"] = value;
			}
		}


		/// <summary>
		/// The ChangeLinksColor property specifies whether the links used in cells of this column change color when clicked.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_UltraGridColumn_P_ChangeLinksColor")]
		[DefaultValue(false)]
		public bool ChangeLinksColor
		{
			get
			{
				object column = this.ViewState["ChangeLinksColor"];
				if (column != null)
					return (bool)column;

				return false;
			}
			set
			{
				this.ViewState["ChangeLinksColor"] = value;
			}
		}

		/// <summary>
		/// The Header is needed for the Header and Footer feature of the UltraWebGrid.
		/// </summary>
		[DefaultValue(null)]
		[NotifyParentProperty(true)]
		[LocalizedCategory("LC_Headers and Footers")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public ColumnHeader Header
		{
			get
			{
				if (this.header == null)
				{
					this.header = new ColumnHeader();
				}
				// An assigned header is linked back to this column the first time it is read.
				if (this.header.Column == null)
				{
					this.header.SetColumn(this);
				}
				return this.header;
			}
			set
			{
				this.header = value;
			}
		}

		/// <summary>
		/// Read-only. Returns true if the Header certains a ColumnHeader.
		/// </summary> 
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasHeader
		{
			get
			{
				return this.header != null;
			}
		}

		/// <summary>
		/// The Footer is needed for the Header and Footer feature of the UltraWebGrid.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedCategory("LC_Headers and Footers")]
		[DefaultValue(null)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public ColumnFooter Footer
		{
			get
			{
				if (this.footer == null)
				{
					this.footer = new ColumnFooter();
				}
				// The footer is linked again when it has lost either its column or its primary
				// collection.
				if (this.footer.Column == null || this.footer.PrimaryCollection == null)
				{
					this.footer.SetColumn(this);
				}
				return this.footer;
			}
			set
			{
				this.footer = value;
			}
		}

		/// <summary>
		/// Read-only. Returns true if the Footer certains a ColumnFooter.
		/// </summary>
		/// 
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasFooter
		{
			get
			{
				return this.footer != null;
			}
		}

		/// <summary>
		/// Returns the header text of the column, or a generic name with its index.
		/// </summary>
		/// <returns>A string value.</returns>
		public override string ToString()
		{
			// An empty header falls back to the localized word "Column" with the index, for
			// example "Column (2)". A column in no collection shows (-1).
			if(this.HeaderText == null || this.HeaderText.Length == 0)
			{
				string index = this.Index.ToString();
				return SR.GetString("Column") + " (" + index + ")";
			}
			return this.HeaderText;
		}

		/// <summary>
		/// This method resets the UltraGridColumn to its initial state.
		/// </summary>
		public void Reset()
		{
			// Dropping the view state returns every ViewState-backed property to its default.
			// Header and footer are reset in place, but validators, formula and formula error
			// style are left as they are.
			this._viewState = null;
			this.cellButtonStyle = null;
			this.cellStyle = null;
			this.Header.Reset();
			this.Footer.Reset();
			this.selectedCellStyle = null;
			this.valueList = null;
		}

		internal int DataTypeInt()
		{
			// Unknown type names, including "System.String", map to 8. SByte and Char both give
			// 17.
			switch (this.DataType)
			{
				case "System.SByte":
					return 17;
				case "System.Int16":
					return 2;
				case "System.Int32":
					return 3;
				case "System.Int64":
					return 20;
				case "System.Byte":
					return 16;
				case "System.UInt16":
					return 18;
				case "System.UInt32":
					return 19;
				case "System.UInt64":
					return 21;
				case "System.Single":
					return 4;
				case "System.Double":
					return 5;
				case "System.Decimal":
					return 14;
				case "System.Boolean":
					return 11;
				case "System.Char":
					return 17;
				case "System.Object":
					return 12;
				case "System.DateTime":
					return 7;
			}

			return 8;
		}

		/// <summary>
		/// Read-only. This method returns true if the AllowUpdate property is not NotSet. If so, returns 
		/// true if the AllowUpdate property is set to Yes. If the AllowUpdateResolved is not NotSet, 
		/// returns true if the AllowUpdateResolved is Yes.
		/// </summary>
		/// <returns></returns>
		public bool IsEditable()
		{
			// NotSet passes the decision on: column, then band, then layout default. Only Yes
			// allows editing.
			if (this.AllowUpdate != AllowUpdate.NotSet)
			{
				return (this.AllowUpdate == AllowUpdate.Yes);
			}
			else if (this.Band.AllowUpdate != AllowUpdate.NotSet)
			{
				return (this.Band.AllowUpdate == AllowUpdate.Yes);
			}
			return this.Band.Layout.AllowUpdateDefault == AllowUpdate.Yes;
			
		}

		/// <summary>
		/// Read-only. This method returns true if the AllowSort property is not NotSet. If so, returns 
		/// true if the AllowSort property is set to Yes. If the AllowSortResolved is not NotSet, 
		/// returns true if the AllowSortResolved is Yes.
		/// Also if HeaderClickAction of the UltraGridColumn is set to Default, SortSingle or SortMulti.
		/// </summary>
		/// <returns></returns>
		public bool IsSortable()
		{
            // The band's AllowSorting wins unless it is Default, and then the layout default is
            // used. In both cases the header click must resolve to SortSingle or SortMulti.
            // Without a band the result is false.
            if ( this.Band != null && this.Band.AllowSorting != AllowSorting.Default) 
				return (this.Band.AllowSorting == AllowSorting.Yes) && (this.HeaderClickActionResolved == HeaderClickAction.SortSingle || this.HeaderClickActionResolved == HeaderClickAction.SortMulti);
			else if ( this.Band != null && this.Band.Layout.AllowSortingDefault == AllowSorting.Yes)
				return (this.HeaderClickActionResolved == HeaderClickAction.SortSingle || this.HeaderClickActionResolved == HeaderClickAction.SortMulti);
			return false;
		}

		/// <summary>
		/// Read-only. This method returns true if the SelectTypeColumn property is not NotSet. If so, returns 
		/// true if the SelectTypeColumn property is set to Single or Extended. If the SelectTypeColumnResolved is not NotSet, 
		/// returns true if the SelectTypeColumnResolved is Single or Extended. In the case of SelectTypeColumn == Single or Extended
		/// and SelectTypeColumnResolved == Single or Extended as well the actual column header click action need to be equalized with
		/// HeaderClickAction.Select
		/// </summary>
		/// <returns></returns>
		public bool IsSelectable()
		{
			// The band's column select type wins unless it is Default. Single or Extended is also
			// needed, and the header click must resolve to Select.
			if ( this.Band != null && this.Band.SelectTypeCol != SelectType.Default ) 
			{
				return (this.Band.SelectTypeCol == SelectType.Single || this.Band.SelectTypeCol == SelectType.Extended) && (this.HeaderClickActionResolved == HeaderClickAction.Select );
			}
			else if ( this.Band != null )
			{
				if (this.Band.Layout.SelectTypeColDefault == SelectType.Single || this.Band.Layout.SelectTypeColDefault == SelectType.Extended)
					return HeaderClickActionResolved == HeaderClickAction.Select ;
			}
			return false;
											
		}

		/// <summary>
		/// Copies all of the properties of a column that is passed.
		/// </summary>
		/// <param name="source"></param>
		/// <returns></returns>
		public virtual UltraGridColumn CopyFrom(UltraGridColumn source)
		{
			// Copying a column onto itself does nothing.
			if (source == this) 
				return this;
            
			this.Key = source.Key;
			this.IsBound = source.IsBound;
			this.propertyDescriptor = source.propertyDescriptor;
			this.DataType = source.DataType;
			this.Tag = source.Tag ;
			this.CellMultiline = source.CellMultiline ;
			this.AllowGroupBy = source.AllowGroupBy ;
			this.AllowResize = source.AllowResize ;
			this.Case = source.Case ;
			this.Type = source.Type ;
			this.NullText = source.NullText ;
            this.BaseColumnName = source.BaseColumnName ;
			this.FieldLen = source.FieldLen ;
			this.CellButtonDisplay = source.CellButtonDisplay ;

			this.Header.CopyFrom(source.Header);
			this.Footer.CopyFrom(source.Footer);

			// The existing styles are reset before copying, so settings that the source leaves
			// unset do not survive from this column.
			if (this.HasCellButtonStyle) 
				this.CellButtonStyle.Reset() ;
			if (source.HasCellButtonStyle) 
				this.CellButtonStyle.CopyFrom(source.CellButtonStyle) ;

			this.Hidden = source.Hidden ;
			this.ServerOnly = source.ServerOnly ;
			this.Format = source.Format ;
			this.SortIndicator = source.SortIndicator ;

			if (source.HasValueList)
			{
				this.ValueList.Column = this ;
				this.ValueList.CopyFrom(source.ValueList) ;
			}

			this.Width = source.Width ;

			if (this.HasCellStyle) 
				this.CellStyle.Reset() ;
			if (source.HasCellStyle) 
				this.CellStyle.CopyFrom(source.CellStyle) ;

			if (this.HasSelectedCellStyle) 
				this.SelectedCellStyle.Reset() ;
			if (source.HasSelectedCellStyle) 
				this.SelectedCellStyle.CopyFrom(source.SelectedCellStyle) ;

			this.AllowUpdate = source.AllowUpdate ;
			this.MergeCells = source.MergeCells ;
			this.AllowNull = source.AllowNull ;
			this.HTMLEncodeContent = source.HTMLEncodeContent ;
			this.EditorControlID = source.EditorControlID ;
			this.ChangeLinksColor = source.ChangeLinksColor ;

			// formulaHolder is cleared first. Otherwise the Formula setter could see an equal
			// formula in the holder and skip saving it to this column's view state.
			if (source.Formula != null && source.Formula.Length > 0) 
			{
				this.formulaHolder = null ;
				this.Formula = source.Formula ;
			}

			if (source.HasFormulaErrorStyle) 
				this.FormulaErrorStyle.CopyFrom(source.FormulaErrorStyle) ;

			// The source's validator items are added to this column's collection by reference, not
			// copied.
			this.Validators.Clear();
			for(int i = 0; i < source.Validators.Count; i++)
			{
				this.Validators.Add(source.Validators[i]);
			}

			// The group-by flag is written straight to the view state. The IsGroupByColumn setter
			// would change the band's sorted columns, which is not wanted here.
			if(source.IsGroupByColumn)
				this.ViewState["IsGroupByColumn"] = source.IsGroupByColumn;

			return this ;
		}


		/// <summary>
		/// Move the position of the column in the column collecton and the columns of the rows
		/// </summary>
		/// <param name="position"></param>
		public void Move(int position)
		{
			// The target position is clamped into the collection's range. For example, with 5
			// columns, -2 becomes 0 and 9 becomes 4. Moving to the current index changes nothing.
			if (position < 0)
				position = 0 ;
			if (position >= this.PrimaryCollection.Count)
				position = this.PrimaryCollection.Count - 1 ;

			if (this.Index == position)
				return ;

			int pos = this.Index ;
			UltraGridRow activeRow =null;
			// The active cell's row is noted before the reorder. Afterwards the column has a new
			// index, and the active cell is set again on that row at the new position.
			if ( this.Band.Layout.ActiveCell != null && this.Band.Layout.ActiveCell.Column.Index == pos)
				activeRow = this.Band.Layout.ActiveCell.Row ;

			ColumnsCollection cc = ((ColumnsCollection)this.PrimaryCollection) ;
			// A Remove change is logged so that the tracked collection state records a reorder.
			// The RemoveAt and Insert calls pass false, which keeps them from logging their own
			// changes.
			if (((IStateManager)cc).IsTrackingViewState)
				cc.changes.Add(UltraWebGrid.CreateCollectionChangeTriplet(CollectionChangeAction.Remove, 0, 0));
			cc.RemoveAt(pos, false) ;
			cc.Insert(position, this, false) ;

			// With fixed headers, a moved column takes on the fixed state of the columns around
			// it. A fixed column dropped after an unfixed one becomes unfixed. An unfixed column
			// dropped before a fixed one becomes fixed. This keeps the fixed columns together.
			if (this.Band.Layout.UseFixedHeaders)
			{
				if ( this.Header.Fixed && this.Index > 0 && !this.Band.Columns[this.Index - 1].Header.Fixed )
				{
					this.Header.Fixed = false;
				}
				else if (!this.Header.Fixed && this.Index < this.Band.Columns.Count - 1 && this.Band.Columns[this.Index + 1].Header.Fixed)
				{
					this.Header.Fixed = true;
				}
			}

			// Each row's cells are moved the same way as the column, from the old index to the new
			// one, so that cell positions keep matching column indexes.
			UltraGridRowsEnumerator rEnum = this.Band.GetRowsEnumerator() ;
			while (rEnum.MoveNext())
			{
				UltraGridRow row = rEnum.Current ;
				UltraGridCell cell = row.Cells[pos] ;
				if (((IStateManager)row.Cells).IsTrackingViewState)
					row.Cells.changes.Add(UltraWebGrid.CreateCollectionChangeTriplet(CollectionChangeAction.Remove, 0, 0));
				row.Cells.RemoveAt(pos) ;
				row.Cells.Insert(position, cell) ;
			}

			if (activeRow != null)
				this.Band.Layout.ActiveCell = activeRow.Cells[position] ;
		}

		internal string GetText(object value)
		{
			return this.GetText(value, System.Globalization.CultureInfo.CurrentCulture);
		}

		internal string GetText(object value, System.Globalization.CultureInfo ci)
		{
			// The getter always creates a value list, so this test is always true. What matters is
			// the type check below.
			if (this.ValueList != null)
			{
				if (this.Type == ColumnType.DropDownList ||
					(this.Type == ColumnType.Custom && this.ValueList.WebCombo != null))
				{
					if (this.ValueList.DisplayStyle == ValueListDisplayStyle.Default ||
						this.ValueList.DisplayStyle == ValueListDisplayStyle.DisplayText)
					{
						if (this.ValueList.ValueListItems.Count > 0)
						{
							for (int i = 0; i < this.ValueList.ValueListItems.Count; i++)
							{
								// Only a matching item with non-empty DisplayText replaces the
								// value. For a match without text, or for no match, the loop stops
								// and the value's own text is used.
								if (value != null && value.Equals(this.ValueList.ValueListItems[i].DataValue))
								{
									if (this.ValueList.ValueListItems[i].DisplayText != null && this.ValueList.ValueListItems[i].DisplayText.Length > 0)
										return this.ValueList.ValueListItems[i].DisplayText;
									break;
								}
							}
						}
					}
				}
			}
			return this.GetCulturedText(value, ci);
		}

		internal string GetCulturedText(object value, System.Globalization.CultureInfo ci)						
		{
			if (value != null)
			{
				// Only DateTime, Single, Double and Decimal are formatted with the given culture.
				// Every other type uses its plain ToString, and null gives null.
				switch (value.GetType().ToString())
				{
					case "System.DateTime":
						return ((DateTime)value).ToString(ci);
					case "System.Single":
						return ((float)value).ToString(ci);
					case "System.Double":
						return ((double)value).ToString(ci);
					case "System.Decimal":
						return ((decimal)value).ToString(ci);
				}
					
				return value.ToString();
			}
			return null ;
		}

		internal static string TranslateLineBreaks(string multiText)
		{
			// Line breaks are rewritten only when the text holds a "\n" or a "\r". Otherwise the
			// same string is returned unchanged.
			int nIndex	= multiText.IndexOf("\n",0);
			int mdIndex = multiText.IndexOf("\r",0); 

			// translate only when the string holds a line break
			if (!(nIndex == -1 && mdIndex == -1))
			{
				StringBuilder singleText = new StringBuilder(multiText);
				
				if (nIndex != -1)
				{
					// if both \n and \r are present in the string
					// replace all of the combined occurences

					if (mdIndex != -1)
					{
						if (nIndex < mdIndex)
						{	
							singleText = singleText.Replace("\n\r", "<br/>", nIndex, singleText.Length - nIndex);

							singleText = singleText.Replace("\r\n", "<br/>", mdIndex, singleText.Length - mdIndex);
						}
						else
						{
							singleText = singleText.Replace("\r\n", "<br/>", mdIndex, singleText.Length - mdIndex);

							singleText = singleText.Replace("\n\r", "<br/>", nIndex, singleText.Length - nIndex);
						}
						singleText = singleText.Replace("\n\r", BR, nIndex, singleText.Length - nIndex);

						singleText = singleText.Replace("\r\n", BR, mdIndex, singleText.Length - mdIndex);
					}
					// In the end every "\n" and "\r" from the first found position onward becomes
					// a break tag. Each replacement starts at the index found in the original
					// text, so text before the first break stays as it is.
					singleText = singleText.Replace("\n", BR, nIndex, singleText.Length - nIndex);
				}

				if (mdIndex != -1)
				{
					singleText = singleText.Replace("\r", BR, mdIndex, singleText.Length - mdIndex);
				}

				multiText = singleText.ToString();
			}
			return multiText;
		}

		internal string GetSortableDate(object date)
		{
            if (date is DateTime)
                return ((DateTime)date).ToString("u");
            return date.ToString();
		}

		internal string GetFormattedText(object value)
		{
			string resultText = null;
			// The text a Custom editor renders is returned as is, with no Format, Case or
			// FieldLen. If the editor returns null, the normal text path is used instead.
			if (this.Type == ColumnType.Custom && this.editorControl != null && this.editorControl.CanRenderType(System.Type.GetType(this.DataType)))
			{
				resultText = this.editorControl.RenderValue(value);
			}
			if (resultText == null)
			{
				resultText = this.GetText(value);
			}
			else
				return resultText;

			if(resultText == null)
				return null;

			if (this.Format != null && this.Format.Length > 0 && this.Type != ColumnType.DropDownList)
			{
				CultureInfo cultureInfo = CultureInfo.CurrentCulture ;
				// When Format is set (and the column is not a DropDownList), it is applied to the
				// raw value, not to the text found above. The composite string is "{0:" + Format +
				// "}" in the current culture. For example, Format "N2" on 1234.5 gives "1,234.50"
				// under an en-US culture. In this case Case and FieldLen are not applied.
				resultText = string.Format(cultureInfo, GridRendererBase.concat(new StringBuilder(), new string[] { "{0:", this.Format, "}" }), value);
			}
			else 
			{
				if (this.Case != Case.Unchanged)
				{
					if (this.Case == Case.Lower)
						resultText = resultText.ToLower(System.Globalization.CultureInfo.CurrentCulture);
					else
						resultText = resultText.ToUpper(System.Globalization.CultureInfo.CurrentCulture);
				}

				// The text is cut to at most FieldLen characters. For example, with FieldLen 3,
				// "abcdef" becomes "abc" and "ab" stays "ab". Zero or a negative value means no
				// limit.
				if (this.FieldLen > 0)
					resultText = resultText.Substring(0, Math.Min(this.FieldLen, resultText.Length));
			}
			return resultText;
		}

		/// <summary>
		/// Find the next cell from the current position in the grid which text belongs to this column
		/// </summary>
		/// <param name="lookingString">Text for find</param>
		/// <param name="backward">Search forward or backward from the current cell</param>
		/// <param name="findExact">Find the whole cell text or the begining of words</param>
		/// <returns></returns>
		public UltraGridCell Find(string lookingString, bool backward, bool findExact)
		{
			UltraWebGrid grid = this.Band.Layout.Grid ;
			
			// The search text is stored lower-cased in the current culture. Cell text is
			// lower-cased the same way before comparing, so the match ignores case. A null
			// argument reuses the grid's last search text. If there is none, the result is null.
			if (lookingString != null)
				grid.lookingString = lookingString.ToLower(CultureInfo.CurrentCulture);

			if (grid.lookingString == null)
				return null ;

			// Search state (text, direction, exact mode and last hit) lives on the grid. FindNext
			// continues from it, so a search in one column affects later calls on every column of
			// the grid.
			grid.lastSearchedCell = null ;

			grid.backwardSearch = backward ;
			grid.findExact = findExact ;

			UltraGridRow targetRow = null ;

			if (!grid.backwardSearch)
			{
				UltraGridRowsEnumerator rEnum = this.Band.GetRowsEnumerator() ;
				rEnum.MoveNext() ;
				targetRow = rEnum.Current ;

				if (findExact)
				{
					// Going forward, hidden rows and null cells are skipped. findExact compares
					// the whole lower-cased text. Otherwise the text only has to start with the
					// search text. If no row matches, lastSearchedCell stays null.
					while (targetRow != null && (targetRow.Hidden  || targetRow.GetCellValue(this) == null || 
						!targetRow.GetCellValue(this).ToString().ToLower(CultureInfo.CurrentCulture).Equals(grid.lookingString)))
						
					{
						rEnum.MoveNext() ;
						targetRow = rEnum.Current ;
					}
				}
				else
				{
					while (targetRow != null && (targetRow.Hidden  || targetRow.GetCellValue(this) == null || 
						!targetRow.GetCellValue(this).ToString().ToLower(CultureInfo.CurrentCulture).StartsWith(grid.lookingString)))
					{
						rEnum.MoveNext() ;
						targetRow = rEnum.Current ;
					}
				}

				if (targetRow != null)
				{
					grid.lastSearchedCell = targetRow.Cells[this.Index] ;
				}

			}
			else
			{
				UltraGridRowsEnumerator rEnum = this.Band.GetRowsEnumerator() ;

				this.FindRowsBck(rEnum) ;
			}

			return grid.lastSearchedCell ;
		}

		/// <summary>
		/// Find the next cell from the current position in the grid which text belongs to this column
		/// </summary>
		/// <param name="lookingString">Text for find</param>
		/// <param name="backward">Search forward or backward from the current cell</param>
		/// <returns></returns>
		public UltraGridCell Find(string lookingString, bool backward)
		{
			return this.Find(lookingString, backward, this.Band.Layout.Grid.findExact) ;
		}

		/// <summary>
		/// Find the next cell from the current position in the grid which text belongs to this column
		/// </summary>
		/// <param name="lookingString">Text for find</param>
		/// <returns></returns>
		public UltraGridCell Find(string lookingString) 
		{
			return this.Find(lookingString, this.Band.Layout.Grid.backwardSearch, this.Band.Layout.Grid.findExact) ;
		}

		/// <summary>
		/// Find the next cell from the current position in the grid which text belongs to this column
		/// </summary>
		/// <returns></returns>
		public UltraGridCell Find()
		{
			return this.Find(this.Band.Layout.Grid.lookingString, this.Band.Layout.Grid.backwardSearch, this.Band.Layout.Grid.findExact) ;
		}

		/// <summary>
		/// Find the next cell from the last searched cell
		/// </summary>
		/// <returns></returns>
		public UltraGridCell FindNext() 
		{
			UltraWebGrid grid = this.Band.Layout.Grid ;

			// When there is no earlier hit, or it was in another band, this falls back to a fresh
			// Find with the stored settings.
			if (grid.lastSearchedCell == null || grid.lastSearchedCell.Row.Band != this.Band)
				return this.Find(grid.lookingString, grid.backwardSearch, grid.findExact);

			if (grid.lookingString == null)
				return null ;

			UltraGridRow targetRow = null ;

			if (!grid.backwardSearch)
			{
				UltraGridRowsEnumerator rEnum = this.Band.GetRowsEnumerator() ;
				rEnum.MoveNext() ;
				targetRow = rEnum.Current ;

				// The enumerator is moved up to the row of the last hit, then one row further, so
				// the search starts just after it.
				while (targetRow != null && targetRow != grid.lastSearchedCell.Row)
				{
					rEnum.MoveNext() ;
					targetRow = rEnum.Current ;
				}

				rEnum.MoveNext() ;
				targetRow = rEnum.Current ;

				if (grid.findExact)
				{
					while (targetRow != null && (targetRow.Hidden  || targetRow.GetCellValue(this) == null || 
						!targetRow.GetCellValue(this).ToString().ToLower(CultureInfo.CurrentCulture).Equals(grid.lookingString)))
						
					{
						rEnum.MoveNext() ;
						targetRow = rEnum.Current ;
					}
				}
				else
				{
					while (targetRow != null && (targetRow.Hidden  || targetRow.GetCellValue(this) == null || 
						!targetRow.GetCellValue(this).ToString().ToLower(CultureInfo.CurrentCulture).StartsWith(grid.lookingString)))
					{
						rEnum.MoveNext() ;
						targetRow = rEnum.Current ;
					}
				}

				if (targetRow != null)
				{
					grid.lastSearchedCell = targetRow.Cells[this.Index] ;
				}

			}
			else
			{
				UltraGridRowsEnumerator rEnum = this.Band.GetRowsEnumerator() ;

				this.FindRowsBck(rEnum) ;
			}

			return grid.lastSearchedCell ;
		}

		/// <summary>
		/// Find the next cell from the last searched cell
		/// </summary>
		/// <param name="lookingString">Text for find</param>
		/// <returns></returns>
		public UltraGridCell FindNext(string  lookingString)
		{
			this.Band.Layout.Grid.lookingString = lookingString == null ? null : lookingString.ToLower(CultureInfo.CurrentCulture) ;

			return this.FindNext() ;
		}

		/// <summary>
		/// Find the next cell from the last searched cell
		/// </summary>
		/// <param name="lookingString">Text for find</param>
		/// <param name="backward">Search forward or backward from the current cell</param>
		/// <returns></returns>
		public UltraGridCell FindNext(string lookingString, bool backward)
		{
			this.Band.Layout.Grid.lookingString = lookingString == null ? null : lookingString.ToLower(CultureInfo.CurrentCulture) ;
			this.Band.Layout.Grid.backwardSearch = backward ;

			return this.FindNext() ;
		}

		/// <summary>
		/// Find the next cell from the last searched cell
		/// </summary>
		/// <param name="lookingString">Text for find</param>
		/// <param name="backward">Search forward or backward from the current cell</param>
		/// <param name="findExact">Find the whole cell text or the begining of words</param>
		/// <returns></returns>
		public UltraGridCell FindNext(string lookingString, bool backward, bool findExact)
		{
			this.Band.Layout.Grid.lookingString = lookingString == null ? null : lookingString.ToLower(CultureInfo.CurrentCulture) ;
			this.Band.Layout.Grid.backwardSearch = backward ;
			this.Band.Layout.Grid.findExact = findExact ;

			return this.FindNext() ;
		}

		/// <summary>
		/// Backward search moves through the rows recursively and tests each one as the calls
		/// return. This way the deepest row visited is tested first. The first match met while
		/// returning becomes lastSearchedCell, which gives the nearest earlier match. Each row adds
		/// one level of recursion. Unlike the forward search, hidden rows are not skipped.
		/// </summary>
		private bool FindRowsBck(UltraGridRowsEnumerator rowsEnum)
		{
			UltraGridRow targetRow = null ;
			bool prevFounded = false ;
			if (this.Band.Layout.Grid.lastSearchedCell == null || 
				this.Band.Layout.Grid.lastSearchedCell.Band != this.Band)
			{
				rowsEnum.MoveNext() ;
				if (rowsEnum.Current == null)
				{
					this.Band.Layout.Grid.lastSearchedCell = null ;
					return false ;
				}

				targetRow = rowsEnum.Current ;
				prevFounded = FindRowsBck(rowsEnum) ;
			}
			else 
				if (rowsEnum.Current != this.Band.Layout.Grid.lastSearchedCell.Row)
				{
					rowsEnum.MoveNext() ;
					targetRow = rowsEnum.Current ;
					if (targetRow != null && rowsEnum.Current != this.Band.Layout.Grid.lastSearchedCell.Row)
						prevFounded = FindRowsBck(rowsEnum) ;
					else
					{
						this.Band.Layout.Grid.lastSearchedCell = null ;
						return false;
					}
				}
				else
				{
					this.Band.Layout.Grid.lastSearchedCell = null ;
					return false;
				}

			if (!prevFounded)
			{
				if (this.Band.Layout.Grid.findExact)
				{
					if (targetRow != null && targetRow.GetCellValue(this) != null && 
						targetRow.GetCellValue(this).ToString().ToLower(CultureInfo.CurrentCulture).Equals(this.Band.Layout.Grid.lookingString))
					{
						this.Band.Layout.Grid.lastSearchedCell = targetRow.Cells[this.Index] ;
						return true ;
					}
				}
				else
				{
					if (targetRow != null && targetRow.GetCellValue(this) != null && 
						targetRow.GetCellValue(this).ToString().ToLower(CultureInfo.CurrentCulture).StartsWith(this.Band.Layout.Grid.lookingString))
					{
						this.Band.Layout.Grid.lastSearchedCell = targetRow.Cells[this.Index] ;
						return true ;
					}
				}

				// No match at or after this row: lastSearchedCell is cleared and false is
				// returned, so the caller tests its own row next.
				this.Band.Layout.Grid.lastSearchedCell = null ;
				return false ;
			}
			else
				return prevFounded ;
		}


		internal string ConvertToBrowserFriendly(string s)
		{
			if (s == null || !this.HTMLEncodeContent)
				return s;

			// The text is HTML-encoded, and then each space becomes &nbsp;, so runs of spaces stay
			// visible. For example, "a  <b>" becomes "a&nbsp;&nbsp;&lt;b&gt;". This happens only
			// when HTMLEncodeContent is on, and null passes through.
			return HttpUtility.HtmlEncode(s).Replace(" ", "&nbsp;");
		}
		internal string ConvertToBrowserFriendly(string s, bool force)
		{
			// force set to false falls back to the column's HTMLEncodeContent setting. force set
			// to true always encodes.
			if (!force)
				return this.ConvertToBrowserFriendly(s);

			if(s == null)
				return s;

			return HttpUtility.HtmlEncode(s).Replace(" ", "&nbsp;");
		}

		internal string ConvertToBrowserFriendly(string s, bool force, bool noSpace)
		{
			if (!force)
				return this.ConvertToBrowserFriendly(s);

			if(s == null)
				return s;
			// With noSpace the spaces are left as plain spaces, and only HTML encoding is applied.
			if (noSpace)
				return HttpUtility.HtmlEncode(s);
			return HttpUtility.HtmlEncode(s).Replace(" ", "&nbsp;");
		}

		internal string ConvertFromBrowserFriendly(string s)
		{
			// Decoding happens only when HTMLEncodeContent is off, so text in an encoding column
			// is returned as it was received.
			if (s == null || this.HTMLEncodeContent)
				return s;

			return HttpUtility.HtmlDecode(s);
		}

		internal string ConvertFromBrowserFriendly(string s, bool force)
		{
			if (!force)
				return this.ConvertFromBrowserFriendly(s);

			if(s == null)
				return s;

			return HttpUtility.HtmlDecode(s); 
		}

		#region IStateManager Interface

		#region HasChanges Property

		/// <summary>
		/// Returns true if the control has been modified after initial rendering
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool HasChanges
		{
			get 
			{
				// This is true as soon as any view state key is dirty. Only this column's own bag
				// is checked, not its styles or child objects.
				foreach (string key in this.ViewState.Keys)
				{
					if (this.ViewState.IsItemDirty(key))
						return true;
				}
				return false ;
			}
		}

		#endregion // HasChanges

		#region CreateBackup Method

		/// <summary>
		/// Indicates that the control should start preserving state to allow undoing of changes
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void	CreateBackup()
		{
			// The live view state is copied key by key into a new bag, and then the two are
			// swapped. Edits go to the copy, and backupCopy keeps the original bag for Commit or
			// Rollback.
			this.backupCopy = new StateBag();
			foreach (string key in this.ViewState.Keys )
			{
				this.backupCopy[key] = this.ViewState[key];
			}
			
			StateBag tempState = this.ViewState;
			this._viewState = this.backupCopy;			
			this.backupCopy = tempState;

			if (this.HasCellButtonStyle)
				((ISupportRollback)this.CellButtonStyle ).CreateBackup() ;
			if (this.HasCellStyle)
				((ISupportRollback)this.CellStyle ).CreateBackup() ;
			if (this.HasFooterStyle)
				((ISupportRollback)this.FooterStyle ).CreateBackup() ;
			if (this.HasHeaderStyle)
				((ISupportRollback)this.HeaderStyle ).CreateBackup() ;
			if (this.HasSelectedCellStyle)
				((ISupportRollback)this.SelectedCellStyle ).CreateBackup() ;
			if (this.HasSelectedHeaderStyle)
				((ISupportRollback)this.SelectedHeaderStyle ).CreateBackup() ;

			((IStateManager)this.ViewState).TrackViewState();
		}

		#endregion // CreateBackup

		#region Commit Method

		/// <summary>
		/// Causes a control to accept changes made since the last time CreateBackup() was called
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void	Commit()
		{
			// The original bag becomes the live one again. The working copy's saved state, which
			// holds only its tracked changes, is then loaded into it, so edits made since
			// CreateBackup are kept.
			StateBag bkup = this.ViewState;
			this._viewState = this.backupCopy;
			((IStateManager)this.ViewState).LoadViewState( ((IStateManager)bkup).SaveViewState() );

			if (this.HasCellButtonStyle)
				((ISupportRollback)this.CellButtonStyle ).Commit() ;
			if (this.HasCellStyle)
				((ISupportRollback)this.CellStyle ).Commit() ;
			if (this.HasFooterStyle)
				((ISupportRollback)this.FooterStyle ).Commit() ;
			if (this.HasHeaderStyle)
				((ISupportRollback)this.HeaderStyle ).Commit() ;
			if (this.HasSelectedCellStyle)
				((ISupportRollback)this.SelectedCellStyle ).Commit() ;
			if (this.HasSelectedHeaderStyle)
				((ISupportRollback)this.SelectedHeaderStyle ).Commit() ;
		}

		#endregion // Commit

		#region Rollback Method

		/// <summary>
		/// Causes a control to discard changes made since the last time CreateBackup() was called
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void	Rollback()
		{
				// This drops the working copy and puts the original bag back, discarding edits
				// made since CreateBackup. backupCopy is cleared, so a second Rollback would leave
				// the view state null. The ViewState getter then creates a new, empty bag.
				this._viewState = this.backupCopy;
				this.backupCopy = null;

				if (this.HasCellButtonStyle)
					((ISupportRollback)this.CellButtonStyle ).Rollback() ;
				if (this.HasCellStyle)
					((ISupportRollback)this.CellStyle ).Rollback() ;
				if (this.HasFooterStyle)
					((ISupportRollback)this.FooterStyle ).Rollback() ;
				if (this.HasHeaderStyle)
					((ISupportRollback)this.HeaderStyle ).Rollback() ;
				if (this.HasSelectedCellStyle)
					((ISupportRollback)this.SelectedCellStyle ).Rollback() ;
				if (this.HasSelectedHeaderStyle)
					((ISupportRollback)this.SelectedHeaderStyle ).Rollback() ;
		}
		#endregion // Rollback

		#region ViewState Methods

		/// <summary>
		/// Exposes the internal view state collection
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected StateBag ViewState
		{
			get
			{
				// The bag is created lazily. If tracking was already switched on, the new bag
				// tracks at once, so later assignments are marked dirty and saved.
				if (this._viewState == null)
				{
					this._viewState = new StateBag( false );
					if (this._isTrackingViewState)
						((IStateManager)this._viewState).TrackViewState() ;
				}
				return this._viewState;
			}
		}

		/// <summary>
		/// Indicates if the control is tracking view state
		/// </summary>
		protected bool IsTrackingViewState
		{
			get { return this._isTrackingViewState; }
			set { this._isTrackingViewState = value;}
		}
		bool IStateManager.IsTrackingViewState
		{
			get { return this.IsTrackingViewState;}
		}

		/// <summary>
		/// Loads any saved state of the control
		/// </summary>
		/// <param name="savedState">The saved state of the control</param>
		protected virtual void	LoadViewState( object savedState )
		{
			if ( savedState != null )
			{
				object[]	stateArray = (object[])savedState ;
				// Any saved state whose length differs from the nine slots written by
				// SaveViewState is rejected. This stops later slots from being read into the wrong
				// objects.
				if ( stateArray.Length != 9)
					throw new ArgumentException( "Invalid ViewState" ) ;
				// A null slot means that part had nothing to save, so it is skipped. A non-null
				// slot goes through the property getter, which creates the style, list or
				// collection if it does not exist yet.
				if (stateArray[0] != null)
					((IStateManager)this.ViewState).LoadViewState(stateArray[0]);
				if (stateArray[1] != null)
					((IStateManager)this.CellButtonStyle).LoadViewState(stateArray[1]);
				if (stateArray[2] != null)
					((IStateManager)this.CellStyle).LoadViewState(stateArray[2]);
				if (stateArray[3] != null)
					((IStateManager)this.SelectedCellStyle).LoadViewState(stateArray[3]);
				if (stateArray[4] != null)
					((IStateManager)this.ValueList).LoadViewState(stateArray[4]);
				if (stateArray[5] != null)
					((IStateManager)this.Validators).LoadViewState(stateArray[5]);
				if (stateArray[6] != null)
					((IStateManager)this.Header).LoadViewState(stateArray[6]);
				if (stateArray[7] != null)
					((IStateManager)this.Footer).LoadViewState(stateArray[7]);
				if (stateArray[8] != null)
					((IStateManager)this.FormulaErrorStyle).LoadViewState(stateArray[8]);

				// Templated columns also tell the grid they were restored. This needs Band, and so
				// the column must already be in a band's collection when its state is loaded.
				if ( this is TemplatedColumn )
					this.Band.Layout.Grid.OnTemplatedColumnRestored( this ) ;
			}
		}
		void IStateManager.LoadViewState(object savedState)
		{
			this.LoadViewState(savedState);

			// The formula is kept in the view state under "Formula" but evaluated through
			// FormulaHolder. After the stored state is loaded, the holder is refreshed from it so
			// the two agree.
			string formula = this.ViewState[ "Formula" ] as string ;

			if ( formula != null )
				this.FormulaHolder.Formula = formula ;
		}

		/// <summary>
		/// Returns the current view state of the control
		/// </summary>
		/// <returns>The current view state.</returns>
		protected virtual object SaveViewState()
		{
			object viewState = null;
			object cellButtonState = null;
			object cellState = null;
			object selectedCellState = null;
			object valueListState = null;
			object validatorsState = null;
			object footerState = null;
			object headerState = null;
			object formulaErrorState = null ;
			if ( this._viewState != null)
				viewState = ((IStateManager)this._viewState).SaveViewState();
			if (this.HasCellButtonStyle)
				cellButtonState = ((IStateManager)this.CellButtonStyle).SaveViewState() ;
			if (this.HasCellStyle)
				cellState = ((IStateManager)this.CellStyle).SaveViewState();
			if (this.HasSelectedCellStyle)
				selectedCellState = ((IStateManager)this.SelectedCellStyle).SaveViewState();
			if (this.HasValueList)
				valueListState = ((IStateManager)this.ValueList).SaveViewState();
			if (this.HasValidators)
				validatorsState = ((IStateManager)this.Validators).SaveViewState() ;
			if (this.HasFooter)
				footerState = ((IStateManager)this.Footer).SaveViewState() ;
			if (this.HasHeader)
				headerState = ((IStateManager)this.Header).SaveViewState() ;
            
			if (this.HasFormulaErrorStyle)
				formulaErrorState = ((IStateManager)this.FormulaErrorStyle).SaveViewState() ;

			// The saved state is a fixed nine-slot array, and LoadViewState reads it back by
			// position. The order is: view state, cell button style, cell style, selected cell
			// style, value list, validators, header, footer, formula error style. If a slot is
			// added, moved or reordered here, it must change the same way in LoadViewState, and
			// there the length check of 9 as well. When no part has anything to save, null is
			// returned instead of an array.
			if (viewState != null || cellButtonState != null || cellState != null || selectedCellState != null || valueListState != null || 
				validatorsState != null  || footerState != null || headerState != null || null != this.formulaErrorValue || formulaErrorState != null )
			{
				object[]	stateArray = new object[9] ;

				stateArray[0] = viewState ;
				stateArray[1] = cellButtonState ;
				stateArray[2] = cellState ;
				stateArray[3] = selectedCellState ;
				stateArray[4] = valueListState ;
				stateArray[5] = validatorsState ;
				stateArray[6] = headerState ;
				stateArray[7] = footerState ;
				stateArray[8] = formulaErrorState ;

				return stateArray;
			}
			return null;
		}
		internal void SetDirty()
		{
			if ( this._viewState !=null)
			{
				// Every key is marked dirty so that the whole state, and not only recent changes,
				// is written by the next save. The same is done for the header, footer, value list
				// and validators when they exist.
				ICollection viewStateKeys = this._viewState.Keys ;
				foreach( string keyName in viewStateKeys )
					this._viewState.SetItemDirty(keyName, true);
			}
			if (this.HasHeader)
				this.Header.SetDirty() ;
			if (this.HasFooter)
				this.Footer.SetDirty() ;
			if (this.HasValueList)
				this.ValueList.SetDirty() ;
			if (this.HasValidators)
				this.Validators.SetDirty() ;
		}
		object IStateManager.SaveViewState()
		{
			return this.SaveViewState();
		}

		/// <summary>
		/// Indicates that the control should start tracking changes to its view state
		/// </summary>
		protected virtual void TrackViewState()
		{
			// The flag is set first so that styles, lists and bags created later start out
			// tracking. The parts that already exist are switched to tracking here.
			this._isTrackingViewState = true;
			if ( this._viewState != null )
				((IStateManager)this._viewState).TrackViewState();

			if (this.HasCellButtonStyle)
				((IStateManager)this.CellButtonStyle).TrackViewState() ;

			if (this.HasCellStyle)
				((IStateManager)this.CellStyle).TrackViewState();

			if (this.HasHeader)
				((IStateManager)this.Header).TrackViewState();

			if (this.HasFooter)
				((IStateManager)this.Footer).TrackViewState() ;

			if (this.HasFormulaErrorStyle)
				((IStateManager)this.FormulaErrorStyle).TrackViewState() ;
			
			if (this.HasSelectedCellStyle)
				((IStateManager)this.SelectedCellStyle).TrackViewState() ;

			if (this.HasValueList)
				((IStateManager)this.ValueList).TrackViewState();

			if (this.HasValidators)
				((IStateManager)this.Validators).TrackViewState() ;
		}
		void IStateManager.TrackViewState()
		{
			this.TrackViewState();
		}
		#endregion // ViewState Methods

		#endregion // IStateManager Interface

		#region Formula Property

		/// <summary>
		/// Gets/sets the UltraCalc formula for the column.
		/// </summary>
		[ Browsable( true )
		, LocalizedDescription("LD_UltraWebGrid_P_ColumnFormula")
		, DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )
		, NotifyParentProperty( true )
		, Editor( "Infragistics.WebUI.UltraWebCalcManager.Design.FormulaUITypeEditor, Infragistics.WebUI.UltraWebCalcManager.v5.1.Design, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof( System.Drawing.Design.UITypeEditor ) )
		, PersistenceMode( PersistenceMode.Attribute )
		]
		public string Formula
		{
			get
			{
				// Each read refreshes the holder from the view state, so the view state stays the
				// source of truth.
				this.FormulaHolder.Formula = this.ViewState[ "Formula" ] as string ;

				return this.FormulaHolder.Formula ;
			}

			set
			{
				// An unchanged formula does nothing. Before the column is initialized, the formula
				// is only remembered in deferredFormula, and OnInit applies it later.
				if ( value == this.FormulaHolder.Formula )
					return ;

				if ( this.isInitialized )
				{
					// The holder and the view state are both updated, and then the formula is
					// registered again with the calc network. Registration happens only when a
					// layout, calc manager and reference exist and notifications are not
					// suspended.
					this.FormulaHolder.Formula = value ;

					this.ViewState[ "Formula" ] = value ;
					this.ReAddFormulaToCalcNetwork() ;
				} // if
				else
					this.deferredFormula = value ;
			} // set
		}

		/// <summary>
		/// Called when the column has been added to a collection, making it initialized and initializing its current state.
		/// </summary>
		/// <param name="primaryCollection"></param>
		protected override void OnAddedToCollection( KeyedObjectCollectionBase primaryCollection )
		{
			// at design time, initialize the column as soon as it has been added
			if (this.Layout != null && this.Layout.Grid != null && this.Layout.Grid.Site != null && this.Layout.Grid.Site.DesignMode)
			{
				// At design time the column is initialized as soon as it is added to a collection.
				// Other cases wait for setPrimaryCollection and an initialized collection.
				this.OnInit();
			}
		}

		/// <summary>
		/// Determines whether the Formula property should be serialized.
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable( EditorBrowsableState.Never )]
		protected bool ShouldSerializeFormula()
		{
			return null != this.FormulaHolder.Formula && 0 < this.FormulaHolder.Formula.Length ;
		}

		/// <summary>
		/// Resets the column's formula.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetFormula()
		{
			this.Formula = null ;
		}

		internal Infragistics.WebUI.UltraWebGrid.UltraCalc.FormulaHolder FormulaHolder
		{
			get
			{
				if ( this.formulaHolder == null )
					this.formulaHolder = new Infragistics.WebUI.UltraWebGrid.UltraCalc.FormulaHolder( this ) ;

				return this.formulaHolder ;
			} // get
		}

		internal int GroupByHierarchyVersion
		{
			get
			{
				return this.groupByHierarchyVersion ;
			}
		}

		internal void BumpGroupByHierarchyVersion()
		{
			// The band's version goes up together with the column's own counter. Anything that
			// caches grouping by version sees this column's change.
			this.Band.BumpGroupByHierarchyVersion() ;
			++this.groupByHierarchyVersion ;
		}
		
		internal bool HasActiveFormula
		{
			get
			{
				// A formula counts as active only when it is non-empty and the layout has a calc
				// manager. This needs the column to be in a layout.
				return null != this.FormulaHolder.Formula 
					&& 0 < this.FormulaHolder.Formula.Length 
					&& null != this.Layout.CalcManager ;
			}
		}
		#endregion

		#region FormulaErrorStyle Property

		/// <summary>
		/// Sets/gets the display style for cells with errors.
		/// </summary>
		/// <remarks>
		/// <p class="body">The UltraWebGrid can compute formulas for cells that evaluate to errors or no longer compute (e.g. reference to non-existent columns). All cells that are in error can be displayed using this style. For example, you could add a red background to the cell.</p>
		/// </remarks>
		[ 
			PersistenceMode( PersistenceMode.InnerProperty )
			, Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb"
			, typeof(System.Drawing.Design.UITypeEditor) )
			, NotifyParentProperty( true )
			, LocalizedCategory("LC_Appearance")
			, DefaultValue( null )
			, LocalizedDescription("LD_UltraWebGrid_P_FormulaErrorStyle")
		]
		public GridItemStyle FormulaErrorStyle
		{
			get
			{
				if ( this.formulaErrorStyle == null ) 
					this.formulaErrorStyle = new GridItemStyle( this.IsTrackingViewState );
				return this.formulaErrorStyle;;
			}
			set
			{
				this.formulaErrorStyle = value ;
			}
		}

		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
			, Browsable( false )
		]
		internal GridItemStyle FormulaErrorStyleMerged
		{
			get
			{
				// This is built and cached the same way, using the band's formula error style.
				if (this.formulaErrorStyleMerged == null)
				{
					this.formulaErrorStyleMerged = new GridItemStyle() ;
					if ( this.HasFormulaErrorStyle )
						this.formulaErrorStyleMerged.CopyFrom( this.FormulaErrorStyle ) ;
					if (this.Band.Layout.MergeStyles)
						this.formulaErrorStyleMerged.MergeWith(this.Band.FormulaErrorStyleMerged);
				}
				return this.formulaErrorStyleMerged ;
			}
			set
			{
				this.formulaErrorStyleMerged = value;
			}
		}

		/// <summary>
		/// See <see cref="FormulaErrorStyle"/> for UltraWebGrid for details.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
		, Browsable( false )
		]
		public bool HasFormulaErrorStyle
		{
			get { return null != this.formulaErrorStyle ; }
		}

		/// <summary>
		/// See <see cref="FormulaErrorStyle"/> for UltraWebGrid for details.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
		, Browsable( false )
		]
		public GridItemStyle FormulaErrorStyleResolved
		{
			get
			{
				// The column's style is used first, then the band's, then the layout default.
				if ( this.HasFormulaErrorStyle )
					return this.FormulaErrorStyle ;

				if ( this.Band.HasFormulaErrorStyle )
					return this.Band.FormulaErrorStyle ;

				return this.Band.Layout.FormulaErrorStyleDefault ;
			}
		}
		#endregion

		#region FormulaErrorValue Property

		/// <summary>
		/// Gets/sets the default value in cells of this column that fail to evaluate to a number.
		/// </summary>
		/// <remarks>
		/// <p class="body">Normally, a cell that fails to evaluate will display #ERROR in its text. If the error value is not null, then it will be displayed instead. This can be useful, for example, in showing an empty string in such cases.</p>
		/// </remarks>
		[ TypeConverter( typeof( PrimitiveTypeConverter ) )
		, Editor( "Infragistics.WebUI.Design.PrimitiveTypeUITypeEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof( UITypeEditor ) )
		]
		public object FormulaErrorValue
		{
			get{ return this.formulaErrorValue ; }

			set
			{
				// Assigning the same object reference does nothing.
				if ( this.formulaErrorValue == value ) 
					return ;
				
				this.formulaErrorValue = value ; 
			} // set
		}

		/// <summary>
		/// Determines whether the FormulaErrorValue property should be serialized.
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable( EditorBrowsableState.Never )]
		protected bool ShouldSerializeFormulaErrorValue()
		{
			return null != this.formulaErrorValue ;
		}

		/// <summary>
		/// Resets the column's FormulaErrorValue.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetFormulaErrorValue()
		{
			this.FormulaErrorValue = null ;
		}

		internal object FormulaErrorValueResolved
		{
			get
			{
				// Either branch gives formulaErrorValue, so null stays null.
				return null != this.formulaErrorValue ? this.formulaErrorValue : null ;
			} // get
		}
		#endregion

		#region CalcReference Property

		internal Infragistics.WebUI.UltraWebGrid.UltraCalc.ColumnReference CalcReference
		{
			get
			{
				// A calc reference is created only once the column sits in a band with a layout.
				// Before that this returns null.
				if ( this.calcReference == null )
				{
					if ( this.Layout != null )
					{
						this.calcReference = new Infragistics.WebUI.UltraWebGrid.UltraCalc.ColumnReference( this ) ;
					}
				} // if

				return this.calcReference ;
			}
		}

		internal bool HasCalcReference
		{
			get{ return null != this.calcReference ; }
		}

		/// <summary>
		/// Clearing the reference also drops any formula still waiting for OnInit.
		/// </summary>
		internal void ResetCalcReference()
		{
			this.calcReference = null ;
			this.deferredFormula = null ;
		}

		internal void AddReferenceToCalcNetwork()
		{
			this.ReAddReferenceToCalcNetwork( null ) ;
		}
		#endregion

		#region Private Members

		#region IsDesignMode Property

		private bool IsDesignMode
		{
			get
			{
				return null != this.Layout
					&& this.Layout.Grid != null
					&& null != this.Layout.Grid.Site
					&& this.Layout.Grid.Site.DesignMode ;
			}
		}
		#endregion

		#region OnInit

		internal void OnInit()
		{
			this.isInitialized = true ;

			// A formula set before initialization is applied now through the Formula setter. In
			// design mode the pending copy is then dropped. Outside design mode it is kept until
			// ResetCalcReference clears it.
			if ( this.deferredFormula != null )
			{
				this.Formula = this.deferredFormula ;

				if ( this.IsDesignMode )
					this.deferredFormula = null ;
			} // if

			if ( this.HasFooter )
				this.footer.OnInit() ;
		}
		#endregion
	
		#region Calc Network

		internal void RemoveReferenceFromCalcNetwork()
		{
			UltraGridLayout layout = this.Layout ;

			if ( layout != null 
				&& layout.CalcManager != null 
				&& this.HasCalcReference )
			{
				layout.CalcManager.RemoveReference( this.CalcReference ) ;
			} // if
		}

		/// <summary>
		/// Adds the reference to the UltraCalc network by removing references to it in the old network, if any,
		/// and adding it to the new network, if there is any.
		/// </summary>
		/// <param name="oldCalcManager"></param>
		internal void ReAddReferenceToCalcNetwork( IUltraCalcManager oldCalcManager )
		{
			UltraGridLayout layout = this.Layout ;
			IUltraCalcManager calcManager = null != layout ? layout.CalcManager : null ;

			// The reference is removed from the old manager first and then added to the layout's
			// current manager. If there is a formula, it is registered again there.
			if ( null != oldCalcManager )
				oldCalcManager.RemoveReference( this.CalcReference ) ;

			if ( null != calcManager )
			{
				calcManager.AddReference( this.CalcReference ) ;

				if ( null != this.Formula && 0 < this.Formula.Length )
					this.ReAddFormulaToCalcNetwork() ;
			} // if
		}

		private void ReAddFormulaToCalcNetwork()
		{
			UltraGridLayout	layout = this.Layout ;

			if (	layout != null 
				&&	layout.CalcManager != null 
				&&	this.CalcReference != null
				&&	!layout.CalcManagerNotificationsSuspended
				)
			{
				this.CalcReference.RegisterFormula( this.FormulaHolder.Formula ) ;
			} // if
		}
		#endregion
		#endregion

		#region IFormulaProvider Members

		IUltraCalcParticipant IFormulaProvider.Participant
		{
			get
			{
				UltraGridLayout layout = this.Layout ;
				return null != layout ? layout.Grid : null ;
			} // get
		}

		IUltraCalcReference IFormulaProvider.Reference
		{
			get{ return this.CalcReference ; }
		}

		internal static ReferenceNode GetReferenceNode( UltraGridBand band )
		{
			if ( null == band )
				throw new ArgumentNullException( "band" ) ;

			ReferenceNode refNode = null ;
			ArrayList colList = new ArrayList() ;

			ColumnsCollection columns = band.Columns ;

			for ( int i = 0, count = columns.Count ; i < count ; ++i )
			{
				UltraGridColumn column = columns[ i ] ;
				colList.Add( new ReferenceNode( column.CalcReference, null, true ) ) ;
			} // for

			// A band with no columns gives no node (null). Otherwise the band's reference gets one
			// child node for each column, in column order.
			if ( 0 < colList.Count )
			{
				refNode = new ReferenceNode( band.CalcReference
					, ( ReferenceNode[] )colList.ToArray( typeof( ReferenceNode ) )
					, false
				) ;
			} // if

			return refNode ;
		}


		internal ReferenceNode GetDesignerReferences()
		{
			ReferenceNode refNode = null ;

			UltraGridLayout layout = this.Layout ;

			if ( null != layout
				&& null != layout.Bands
				&& layout.Bands.Count > 0 
			)
			{
				// The designer's reference tree always starts from the first band of the layout.
				refNode = GetReferenceNode( layout.Bands[ 0 ] ) ;
			} // if

			return refNode ;
		}

		IUltraCalcManager	IFormulaProvider.CalcManager
		{
			get
			{
				UltraGridLayout	layout = this.Layout ;

				return null != layout ? layout.CalcManager : null ;
			} // get
		}
		#endregion
	}
}
