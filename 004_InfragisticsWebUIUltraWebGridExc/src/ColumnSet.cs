/*
 * Ordered list of the column descriptions for one band, linked to the sets above and below through
 * Higher and Lower. Depth counts the sets above this one and offsets grid column indexes when
 * entries are looked up by ColumnIndex.
 */
using System;
using System.Collections; 

namespace Infragistics.WebUI.UltraWebGrid.ExcelExport
{
	internal class ColumnSet : ArrayList
	{
		public class ColumnIndex
		{
			private int	id;
			public int	ID
			{
				get
				{
					return id;
				}
			}
			public ColumnIndex(int indexNo)
			{
				id = indexNo;
			}
		}

		internal int		Depth;
		public ColumnSet	Higher;
		public ColumnSet	Lower;

		public ColumnSet(ColumnSet superior, int initialCapacity) : base(initialCapacity)
		{
			if (null == superior)
			{
				Depth = 0;
			}
			else
			{
				Depth = superior.Depth + 1;
			}

			Higher = superior;
			Lower = null;
		}

		public ColumnDesc this[ColumnIndex column]
		{
			get
			{
				// An out-of-range position gives null instead of throwing, and the Math.Max clamp
				// keeps the value at -1 or above.
				int		realIndex = Math.Max(-1, column.ID - Depth);

				if ((0 > realIndex) || (Count <= realIndex))
				{
					return null;
				}

				return base[realIndex] as ColumnDesc;
			}
			set
			{
				int		realIndex = Math.Max(-1, column.ID - Depth);

				// Writes outside the list are ignored.
				if ((0 <= realIndex) && (Count > realIndex))
				{
					base[realIndex] = value;
				}
			}
		}

		public new ColumnDesc this[int index]
		{
			get
			{
				return base[index] as ColumnDesc;
			}
			set
			{
				base[index] = value;
			}
		}

		/// <summary>
		/// Sets Container so that the description can reach this set's Higher chain.
		/// </summary>
		public void Add(ColumnDesc newColumn)
		{
			base.Add(newColumn);
			newColumn.Container = this;
		}

		/// <summary>
		/// Stops at Depth 0 without touching lower sets, whereas Indent has no such floor.
		/// </summary>
		public void Outdent()
		{
			if (0 < Depth)
			{
				--Depth;

				if (null != Lower)
				{
					Lower.Outdent();
				}
			}
		}

		public void Indent()
		{
			++Depth;

			if (null != Lower)
			{
				Lower.Indent();
			}
		}
	}
}
