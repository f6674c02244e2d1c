// Stand-in for enumerations and constants of the never-shipped Infragistics.WebUI.Shared assembly.
// Only the values its callers in 003-008 name, plus the neighbours their meaning implies.
namespace Infragistics.WebUI.Shared
{
	public enum BrowserTarget { Auto, IE5, Net4, Net6, Net7 }
	public enum BrowserLevel { Auto, DownLevel, UpLevel, Xml }
	public enum LoadOnDemand { NotSet, Automatic, Xml }
	public enum Cursors { NotSet, default_, hand, pointer, crosshair, move, text, wait, help }
	public enum AllowGroupBy { NotSet, Yes, No }
	public enum BoxLocation { Top, Bottom }
	public enum ReadOnly { NotSet, PrintingFriendly, LevelZero, LevelOne, LevelTwo }
	public enum SortIndicator { None, Ascending, Descending, Disabled }
	public enum SummaryInfo { Text, Sum, Count, Avg, Min, Max }
	public enum ValueListDisplayStyle { Default, DisplayText, DataValue, DataValueAndDisplayText }
	public enum XmlHTTPRequestType { None, LoadChildRows, Sort, LoadMoreRows, UpdateCell, UpdateRow, AddNewRow, DeleteRow, Custom }
	public enum ExportMode { None, Download, InBrowser, Custom }
	/// <summary>Kinds of numeric editor; they share the number space of EditType.</summary>
	public enum NumericType { Decimal = 1, Currency = 2, Percent = 3 }

	/// <summary>Which part of a control's settings a preset holds.</summary>
	public enum PresetType { All, Appearance, Behavior }

	/// <summary>The editor kinds of the data-input controls, as int constants (assigned to an int field).</summary>
	public sealed class EditType
	{
		private EditType() { }
		public const int Percent = (int)NumericType.Percent;
		public const int Mask = 7;
	}
}
