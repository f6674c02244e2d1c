namespace Infragistics.WebUI.UltraWebGrid
{
	using System;

	// What the grid and its Excel exporter (Infragistics.WebUI.UltraWebGrid.ExcelExport) share.

	/// <summary>Receives the grid's rows, depth first, when the grid is exported.</summary>
	public interface IUltraGridExporter
	{
		void BeginExport(UltraGridLayout exportLayout, RowsCollection rows);
		void ProcessRow(UltraGridRow row, ProcessRowParams processRowParams);
		void EndExport(bool cancelled);
	}

	/// <summary>Which style an IResolveStyles resolves.</summary>
	public enum StyleContext { Row, Header, Footer }

	/// <summary>Resolves the style a row, header or footer of a column is shown with.</summary>
	public interface IResolveStyles
	{
		StyleContext Context { get; set; }
		GridItemStyle Resolve(object item);
	}

	/// <summary>Describes the columns of an exported layout.</summary>
	public interface IDescribeColumnSet { }

	/// <summary>Raises the events of an export.</summary>
	public interface IGenerateGridExportEvents { }

	/// <summary>Maps a column's DataType name to its .NET type.</summary>
	public class ColumnDataType
	{
		/// <summary>The type of the name ("System.Int32", or "Int32" of System); string when unknown.</summary>
		public static Type FromString(string typeName)
		{
			Type type = typeName == null ? null : Type.GetType(typeName);
			if (type == null && typeName != null)
				type = Type.GetType("System." + typeName);
			return type == null ? typeof(string) : type;
		}
	}
}
