using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Drawing.Design;
using Infragistics.WebUI.Shared;

using Infragistics.WebUI.WebCombo;
using Image = Infragistics.WebUI.Shared.NamedImage;

using Infragistics.WebUI.UltraWebGrid;

namespace Infragistics.WebUI.WebCombo
{
	/// <summary>
	/// Interface ICanDropDown
	/// </summary>
	public interface ICanDropDown
	{
		/// <summary>
		/// Gets or sets a value indicating whether the dropdown is visible.
		/// </summary>
		/// <value><c>true</c> if the dropdown is visible; otherwise, <c>false</c>.</value>
		bool DropDownVisible { get; set;}
	}
}
