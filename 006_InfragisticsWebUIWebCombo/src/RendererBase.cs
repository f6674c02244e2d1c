using System.Text;
using System.Web.UI;

namespace Infragistics.WebUI.WebCombo
{
	/// <summary>
	/// RendererBase is the base class for all Renderer classes.
	/// </summary>
	public abstract class RendererBase
	{
		#region Members

		internal HtmlTextWriter o = null;

		/// <summary>
		/// Nesting depth for wi; each indent must be paired with an outdent or later lines drift.
		/// </summary>
		internal int _level = 0;
		internal string inchar = "\t";

		internal string newLine = "\r\n";

		/// <summary>
		/// Pixels of left margin per level used by writeMargin; 0 turns the margin off.
		/// </summary>
		private int indentation = 3;
		/// <summary>
		/// Gets/Sets the indentation value HTML markup created by the WebGrid.  Set this
		/// value to 0 to turn off markup indentation.
		/// </summary>
		public int Indentation
		{
			get { return indentation; }
			set{indentation = value;}
		}


		#endregion

		#region Ctor

		/// <summary>
		/// Constructor for RendererBase.
		/// </summary>
		public RendererBase ()
		{
		}

		/// <summary>
		/// Sets the writer used for rendering.
		/// </summary>
		/// <param name="output">The writer that receives the markup.</param>
		public virtual void Render(HtmlTextWriter output)
		{
			o = output;

		}

		#endregion

		#region Writing utility methods

		internal void iw(string t)
		{
			wi();
			o.Write(t);
		}

		internal void w(string t)
		{
			o.Write(t);
		}

		internal void wl(string t)
		{
			o.Write(t);
			o.Write(newLine);
		}

		internal void wl()
		{
			o.Write(newLine);
		}

		internal void iwl(string t)
		{
			wi();
			wl(t);
		}

		internal void indent()
		{
			_level++;
		}

		internal void outdent()
		{
			_level--;
		}


		internal void wi()
		{
			// Writes inchar once per level, so level 2 writes two tabs.
			for (int i=0;i<_level;i++) o.Write(inchar);
		}

		#endregion

		#region Other utility methods

		internal string writeMargin(int level)
		{
			// For example level 2 with Indentation 3 gives "margin-left:6;".
			int ml = level*Indentation;
			StringBuilder sb = new StringBuilder();
			if (Indentation>0) 
			{
				sb.Append("margin-left:");
				sb.Append(ml.ToString());
				sb.Append(";");
			}
			return sb.ToString();
		}

		internal string tohex(int val)
		{
			int mask = 0xF;
			string ret = "";
			char[] h =
				{'0','1','2','3','4','5','6','7','8','9','A','B','C','D','E','F'};
			for (int i=0;i<6;i++)
			{
				// Takes one hex digit per pass from the low end, giving six digits; the alpha byte
				// from ToArgb is dropped, so 0xFF102030 becomes "102030".
				ret = h[(val & mask)>>(4*i)] + ret;
				mask = mask <<4;
			}
			return ret;
		}

		#endregion

	}
}
