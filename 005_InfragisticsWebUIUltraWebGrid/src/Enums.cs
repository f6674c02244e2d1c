namespace Infragistics.WebUI.UltraWebGrid
{
	// The grid's setting values. Members are those the grid, its layout and the pages name.

	/// <summary>Whether rows can be added through the grid.</summary>
	public enum AllowAddNew { NotSet, Yes, No }
	/// <summary>Whether columns can be moved.</summary>
	public enum AllowColumnMoving { NotSet, None, OnClient, OnServer }
	/// <summary>Whether rows can be deleted through the grid.</summary>
	public enum AllowDelete { NotSet, Yes, No }
	/// <summary>Whether columns or rows can be resized.</summary>
	public enum AllowSizing { NotSet, Free, Fixed }
	/// <summary>Whether columns can be sorted.</summary>
	public enum AllowSorting { NotSet, Default, Yes, No }
	/// <summary>Whether cells can be edited.</summary>
	public enum AllowUpdate { NotSet, Yes, No, RowTemplateOnly }
	/// <summary>Table border model.</summary>
	public enum BorderCollapse { NotSet, Collapse, Separate }
	/// <summary>Letter case of the cell text.</summary>
	public enum Case { NotSet, Default, Unchanged, Lower, Upper }
	/// <summary>When a cell button is shown.</summary>
	public enum CellButtonDisplay { OnMouseEnter, Always }
	/// <summary>What a click on a cell does.</summary>
	public enum CellClickAction { NotSet, Edit, RowSelect, CellSelect }
	/// <summary>Whether a cell shows several lines.</summary>
	public enum CellMultiline { NotSet, Yes, No }
	/// <summary>How a column shows and edits its cells.</summary>
	public enum ColumnType { NotSet, CheckBox, Button, DropDownList, HyperLink, Template, Custom }
	/// <summary>How a row was changed on the client.</summary>
	public enum DataChanged { None, Modified, Added, Deleted }
	/// <summary>Whether rows can be expanded.</summary>
	public enum Expandable { NotSet, Yes, No }
	/// <summary>How fixed columns scroll.</summary>
	public enum FixedColumnScrollType { Pixel, Column }
	/// <summary>Which indicator fixed headers show.</summary>
	public enum FixedHeaderIndicator { NotSet, None, Button }
	/// <summary>What a click on a column header does.</summary>
	public enum HeaderClickAction { NotSet, Select, SortSingle, SortMulti }
	/// <summary>How rows are numbered.</summary>
	public enum RowNumbering { NotSet, None, Continuous, ByDataIsland, ByBandLevel }
	/// <summary>Whether row selectors are shown.</summary>
	public enum RowSelectors { NotSet, Yes, No }
	/// <summary>When scroll bars are shown.</summary>
	public enum ScrollBar { Auto, Always, Never }
	/// <summary>Which scroll bars are shown.</summary>
	public enum ScrollBarView { Both, Horizontal, Vertical }
	/// <summary>How items are selected.</summary>
	public enum SelectType { NotSet, Default, None, Single, Extended }
	/// <summary>Whether band labels are shown in the group-by box.</summary>
	public enum ShowBandLabels { Default, Yes, No }
	/// <summary>Whether headers or footers are shown.</summary>
	public enum ShowMarginInfo { NotSet, Yes, No }
	/// <summary>Which margins stay in place while scrolling.</summary>
	public enum StationaryMargins { No, Header, Footer, HeaderAndFooter }
	/// <summary>Direction of the tab key.</summary>
	public enum TabDirection { LeftToRight, TopToBottom }
	/// <summary>Table layout of the grid.</summary>
	public enum TableLayout { Auto, Fixed }
	/// <summary>Which grid lines are drawn.</summary>
	public enum UltraGridLines { NotSet, Both, Horizontal, Vertical, None }
	/// <summary>How the bands are shown.</summary>
	public enum ViewType { Flat, Hierarchical, OutlookGroupBy }
}
