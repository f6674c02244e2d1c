namespace Infragistics.WebUI.UltraWebGrid.ExcelExport
{
	using System;
    using Infragistics.Excel;

	/// <summary>
	/// Tracks a run of equal values down one worksheet column and merges each run into one cell
	/// range.
	/// </summary>
	internal class VerticalRegion
	{

		private int ColumnIndex;
		private int LastRowIndex;
		public int StartRow;
		public int EndRow;

		/// <summary>
		/// Votar is our cell value that we are voting on.
		/// </summary>
		private object votar;
				
		protected bool VotarSpecified;

		private Worksheet ws;
		private IWorksheetCellFormat LastCellFormat;

		public object Votar 
		{ 
			get {
				return votar;
			}
			set {
				VotarSpecified = true;
				votar = value;
			}
		}

        public VerticalRegion(Worksheet ws, int startRow, int columnIndex)
		{
			this.ws = ws;
			StartRow = startRow;
			// An EndRow of -1 means no merge has been committed yet, and a StartRow of -1 means
			// the region is closed.
			EndRow = -1;
			ColumnIndex = columnIndex;
			LastRowIndex = startRow;
			LastCellFormat = null;
		}

		public bool IsEmpty
		{
			get
			{
				return EndRow == -1;
			}
		}

		public bool IsClosed
		{
			get
			{
				return StartRow == -1;
			}
		}

		/// <summary>
		/// Values of the same comparable type are compared directly; any other pair is compared by
		/// ToString. When asked for inequality, a null counts as different.
		/// </summary>
		private bool AreEqual(object cellValue, object votar, bool isEqual)
		{
			if( null != cellValue  && null != votar && cellValue is IComparable && cellValue.GetType() == votar.GetType() )
			{
				if (false == isEqual)
					return (((IComparable)cellValue).CompareTo(votar) != 0);
				else
					return (((IComparable)cellValue).CompareTo(votar) == 0);
			}
			else
			{
				if (false == isEqual)
				{
					if (null == cellValue  || null == votar || cellValue.ToString().CompareTo(votar.ToString()) != 0)
						return true;
				}
				else
				{
					if (null != cellValue  && null != votar && cellValue.ToString().CompareTo(votar.ToString()) == 0)
						return true;
				}
			}
			return false;
		}
        
		private bool hasMerges = false;
		public void Checkpoint(int rowIndex, object cellValue, IWorksheetCellFormat fmt)
		{
			object votar = this.Votar;

			if (IsClosed)
			{
				StartRow = rowIndex;
				EndRow = -1;
			}

            if (VotarSpecified)
			{
				// We don't change away from the votar if its the same.
				if (cellValue == votar || this.AreEqual(cellValue, votar, true))
				{
					hasMerges = true;
				}
			}

            if (VotarSpecified)
            {
				// A different value ends the run. If the commit succeeds the region closes and
				// restarts at this row.
				if (cellValue != votar && this.AreEqual(cellValue, votar, false))
				{
					// If we're going to lose our merge, commit our block.
					if (Commit(rowIndex, votar, LastCellFormat) == true)
						StartRow = -1;
				}
                else if (rowIndex - LastRowIndex > 1)
                {
                    // This means that we have an empty row that was not 
                    // committed and needs to be committed before we continue.
                    Commit(LastRowIndex, votar, fmt, true);
                    this.LastRowIndex = this.StartRow = rowIndex;
                    this.VotarSpecified = false;
                    this.Checkpoint(rowIndex, votar, fmt);
                }
            }


			if (false == VotarSpecified)
			{
				Votar = cellValue;
			}
			else if (cellValue != votar && AreEqual(cellValue, votar, false))
			{
				StartRow = rowIndex;
				Votar = cellValue;
			}

			LastRowIndex = rowIndex;
			LastCellFormat = fmt;
		}

		private bool Commit(int rowIndex, object cellValue, IWorksheetCellFormat fmt, bool force)
		{
			// Runs of a single row are not merged unless forced.
			if (rowIndex - StartRow <= 1 && force == false)
			{
				return false;
			}
			if (false==hasMerges)
			{
				// we had a region, but didn't have any actual consequtive 
				// duplicates.
				return false;
			}

			// The merge covers StartRow through the last row checked, not the row passed in.
			if (StartRow != LastRowIndex)
			{
				EndRow = LastRowIndex;
				Infragistics.Excel.WorksheetMergedCellsRegion mcr = ws.MergedCellsRegions.Add(StartRow,
					ColumnIndex, EndRow, ColumnIndex);

				// Missing marks a flush from the end of the column, so the current value is used
				// instead.
				if (cellValue != System.Type.Missing)
				{
					mcr.Value = cellValue;
				}
				else
				{
					// We've hit the end of the merge, so we don't know the cellValue for sure.
					mcr.Value = this.Votar;
				}

				// Set initial format
				if (null != fmt)
					mcr.CellFormat.SetFormatting(fmt);
			}
			hasMerges = false;
			return true;
		}

		private bool Commit(int rowIndex, object cellValue, IWorksheetCellFormat fmt)
		{
			return Commit( rowIndex, cellValue, fmt, false);
		}

		internal void Flush()
		{
			// Passing one past the last row with Missing commits any open run through the last row
			// seen.
			Commit(LastRowIndex + 1, System.Type.Missing, LastCellFormat);
		}

		public void HandleIndentChanged(object sender, IndentChangedEventArgs icea)
		{
			// Commit if we are moved.
			if (icea.NewIndent != this.ColumnIndex)
			{
				this.Flush();
			}
		}
	}
}
