using System;
using Infragistics.WebUI.Shared;
using Infragistics.WebUI.UltraWebGrid;

namespace Infragistics.WebUI.WebCombo
{
	#region SelectedRowChangedEventHandler

	/// <summary>
	/// Delegate for the SelectedRowChanged event.
	/// </summary>
	/// <remarks>
	/// 	<para>This delegate is used to create an event handler method for the SelectedRowChanged event.</para>
	/// 	<para>The SelectedRowChanged event occurs whenever the selected row (in the dropdown) is changed (whether programmatically or via the UI).</para>
	/// </remarks>	
	/// <param name="sender">A reference to the control that triggered the event.</param>
	/// <param name="e">Event arguments.</param>
	/// <seealso cref="Infragistics.WebUI.WebCombo.WebCombo.SelectedRowChanged"/>
	public delegate void SelectedRowChangedEventHandler (object sender, SelectedRowChangedEventArgs e);

	#endregion
}
