using System.Web.UI;

namespace Infragistics.WebUI.WebCombo
{
}
