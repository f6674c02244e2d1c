using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Security;
using System.Security.Permissions;
using System.Runtime.Serialization.Formatters;
using Infragistics.WebUI.UltraWebGrid;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.WebCombo
{
	#region FooterEventHandlers
	/// <summary>
	/// Event delegate for InitializeFooter.
	/// </summary>
	/// <remarks>
	/// 	<para>This delegate is used to create an event handler method for the
	/// InitializeFooter event.</para>
	/// </remarks>
	/// <param name="sender">A reference to the control that triggered the event.</param>
	/// <param name="e">Event arguments.</param>
	/// <seealso cref="Infragistics.WebUI.WebCombo.WebCombo.InitializeFooter"/>
	/// <seealso cref="Infragistics.WebUI.UltraWebGrid.UltraGridFooter"/>
	public delegate void InitializeFooterEventHandler (object sender, FooterEventArgs e);
	#endregion

	#region InitializeLayoutEventHandler
	/// <summary>
	/// Event delegate for InitializeLayout.
	/// </summary>
	/// <remarks>
	/// 	<para>This delegate is used to create an event handler method for the
	/// InitializeLayout event.</para>
	/// </remarks>
	/// <param name="sender">A reference to the control that triggered the event.</param>
	/// <param name="e">Event arguments.</param>
	/// <seealso cref="Infragistics.WebUI.WebCombo.WebCombo.InitializeLayout"/>
	/// <seealso cref="Infragistics.WebUI.UltraWebGrid.UltraGridLayout"/>
	public delegate void InitializeLayoutEventHandler (object sender, LayoutEventArgs e);
	#endregion

	#region InitializeRowEventHandler
	/// <summary>
	/// Event delegate for InitializeRow.
	/// </summary>
	/// <remarks>
	/// 	<para>This delegate is used to create an event handler method for the
	/// InitializeRow event.</para>
	/// </remarks>
	/// <param name="sender">A reference to the control that triggered the event.</param>
	/// <param name="e">Event arguments.</param>
	/// <seealso cref="Infragistics.WebUI.WebCombo.WebCombo.InitializeRow"/>
	/// <seealso cref="Infragistics.WebUI.UltraWebGrid.UltraGridRow"/>
	public delegate void InitializeRowEventHandler (object sender, RowEventArgs e);
	#endregion   
}
