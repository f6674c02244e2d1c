/*
 * Holds three public flags, all false at start, named for skipping descendants, skipping siblings
 * and ending an export; Reset sets all three back to false.
 */
using System.ComponentModel.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.UltraWebGrid
{
	public class ProcessRowParams
	{
		public bool SkipDescendants = false;
		public bool SkipSiblings = false;
		public bool TerminateExport = false;

		internal void Reset()
		{
			SkipDescendants = false;
			SkipSiblings = false;
			TerminateExport = false;
		}
	}
}
