using System.Web.UI;
using Infragistics.WebUI.WebCombo;
using Tests.Shared;

namespace Combo.Tests
{
	// A page holding one combo (id "Combo1"), run in-process (see ControlPage).
	public class ComboPage : ControlPage<ComboPage>
	{
		public WebCombo Combo;

		protected override Control CreateControl()
		{
			Combo = new WebCombo();
			Combo.ID = "Combo1";
			return Combo;
		}
	}
}
