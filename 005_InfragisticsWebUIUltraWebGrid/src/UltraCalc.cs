namespace Infragistics.WebUI.UltraWebGrid.UltraCalc
{
	using System;
	using Infragistics.WebUI.CalcEngine;

	/// <summary>
	/// Holds the formula of a column (or of its footer) and puts it into the grid's calc
	/// network when the network changes.
	/// </summary>
	public class FormulaHolder
	{
		private UltraGridColumn column;
		private string formula;

		public FormulaHolder(UltraGridColumn column) { this.column = column; }

		public string Formula
		{
			get { return formula; }
			set { formula = value; }
		}

		/// <summary>Moves the column's reference from the old calc manager to the grid's current one.</summary>
		public void ReAddReferenceToCalcNetwork(IUltraCalcManager oldCalcManager)
		{
			if (formula != null && formula.Length > 0)
				column.ReAddReferenceToCalcNetwork(oldCalcManager);
		}
	}

	/// <summary>The calc network's reference to a column's cells.</summary>
	public class ColumnReference : IUltraCalcReference
	{
		private UltraGridColumn column;
		private string formula;

		public ColumnReference(UltraGridColumn column) { this.column = column; }

		public UltraGridColumn Column { get { return column; } }

		/// <summary>The formula the column's cells are computed by.</summary>
		public string Formula { get { return formula; } }

		public void RegisterFormula(string formula) { this.formula = formula; }
	}

	/// <summary>The calc network's reference to the whole grid.</summary>
	public class GridReference : IUltraCalcReference
	{
		private UltraGridLayout layout;

		public GridReference(UltraGridLayout layout) { this.layout = layout; }

		public UltraGridLayout Layout { get { return layout; } }
	}
}
