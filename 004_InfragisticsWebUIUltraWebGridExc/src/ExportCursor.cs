/*
 * Tracks the worksheet cell being written and the outline level of the export. Indent and Outdent
 * save and restore the origin column on a stack, shifting one column per level, and raise
 * IndentChanged so listeners can switch their column context. A level marked through IsGroupBy
 * raises no event and instead increases groupByOfs, so the levels reported to listeners count only
 * data bands.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Runtime.CompilerServices;

namespace Infragistics.WebUI.UltraWebGrid.ExcelExport
{
	
	internal partial class ExportCursor
	{
		protected int outlineLevel;
		protected Point origin;
		protected Point current;

		protected Stack scope;

		private IndentChangedEventHandler indentChangedHandlers;

		public int	OutlineLevel
		{
			get
			{
				return outlineLevel;
			}
		}
		public int Column
		{
			get
			{
				return current.X;
			}
		}
		public int Row
		{
			get
			{
				return current.Y;
			}
		}

		private int	startX;
		private int	startY;
		private int	groupByOfs;
		private bool	suppressEvt;

		/// <summary>
		/// Example: with startX 0 and one open group-by level, this returns 1.
		/// </summary>
		internal int StartingColumn
		{
			get
			{
				return startX + groupByOfs;
			}
		}

		/// <summary>
		/// Offset of the current column from the origin column of the current level.
		/// </summary>
		public int Position
		{
			get
			{
				return current.X - origin.X;
			}
		}

		/// <summary>
		/// One-shot flag consumed by the next Indent or Outdent, both of which reset it to false.
		/// </summary>
		internal bool IsGroupBy
		{
			set
			{
				suppressEvt = value;
			}
		}

		public ExportCursor Reposition(int offset)
		{
			return new ExportCursor(Row, Column + offset, OutlineLevel);
		}
		
		public void Home()
		{		
			current = origin;
		}

		public void SetOrigin(int row, int column)
		{
			origin.X = column;
			origin.Y = row;
		}

		public void SetCurrent(int row, int column)
		{
			current.X = column;
			current.Y = row;
		}

		public void NextColumn()
		{
			current.X = current.X + 1;
		}
		
		/// <summary>
		/// Returns to the origin column of the current level and moves down one row.
		/// </summary>
		public void CarriageReturn()
		{					
			current.X = origin.X;
			current.Y = current.Y + 1;
		}

		/// <summary>
		/// Does nothing while scope is null. Example: from level 0, a group-by Indent raises
		/// nothing and sets groupByOfs to 1. A following data Indent then reaches level 2 and
		/// reports a change from 0 to 1.
		/// </summary>
		public void Indent()
		{
			if (null != scope)
			{
				
				scope.Push(origin);
				scope.Push(suppressEvt);
				origin.X = origin.X + 1;
				current.X = current.X + 1;

				outlineLevel++;

				if (!suppressEvt)
				{
					OnIndentChanged(new IndentChangedEventArgs(outlineLevel - 1 - groupByOfs, outlineLevel - groupByOfs));
				}
				else
				{
					groupByOfs++;
				}
				suppressEvt = false;
			}
		}

		/// <summary>
		/// Pops in the reverse of the push order and uses the saved flag, so leaving a group-by
		/// level lowers groupByOfs instead of raising the event. The row is kept, and the column
		/// returns to the restored origin.
		/// </summary>
		public void Outdent()																				   
		{
			if (null == scope)
			{
				return;
			}

			if (0 == scope.Count)
			{
				return;
			}

			suppressEvt = (bool)scope.Pop();
		
			origin.X = ((Point)scope.Pop()).X;
			current.X = origin.X;
			
			outlineLevel--;

			if (!suppressEvt)
			{
				OnIndentChanged(new IndentChangedEventArgs(outlineLevel + 1 - groupByOfs, outlineLevel - groupByOfs));
			}
			else
			{
				groupByOfs--;
			}
			suppressEvt = false;
		}

		[Obsolete("WBG1899", true)]
		public void Outdent(int indentingDifference)
		{
			int	originalDifference = indentingDifference;

			suppressEvt = true;
			while (0 < indentingDifference)
			{
				Outdent();
				--indentingDifference;
			}
			suppressEvt = false;

			this.OnIndentChanged(new IndentChangedEventArgs(outlineLevel + originalDifference, outlineLevel));
		}

		protected virtual void OnIndentChanged(IndentChangedEventArgs e)
		{		
			if (indentChangedHandlers != null)
			{
				indentChangedHandlers(this, e);
			}
		}

		/// <summary>
		/// The add and remove accessors lock on the instance.
		/// </summary>
		public event IndentChangedEventHandler IndentChanged
		{ 
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add
			{
				indentChangedHandlers += value;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove
			{
				indentChangedHandlers -= value;
			}
		}
	}
}
