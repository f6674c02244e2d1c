// Design-time editors named by the column's [Editor] attributes: plain stand-ins, as there is no
// designer host here; each edits like the default UITypeEditor (no editing).
namespace Infragistics.WebUI.UltraWebGrid.Design
{
	using System.Drawing.Design;

	/// <summary>Stand-in design-time editor of a column's DataType.</summary>
	public class DataTypeEditor : UITypeEditor { }
	/// <summary>Stand-in design-time editor of a column's edit mask.</summary>
	public class MaskEditor : UITypeEditor { }
	/// <summary>Stand-in design-time editor of a column's validators.</summary>
	public class ValidatorsEditor : UITypeEditor { }
	/// <summary>Stand-in design-time editor of a column's editor control id.</summary>
	public class ColumnControlIDEditor : UITypeEditor { }
}
