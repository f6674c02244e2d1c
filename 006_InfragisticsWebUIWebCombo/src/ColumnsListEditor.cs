using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.ComponentModel;


namespace Infragistics.WebUI.WebCombo
{
	/// <summary>
	/// Provides a UI type editor with a dropdown menu containing the collections columns from the Grid used for the design time
	/// </summary>
	public class ColumnsListEditor : UITypeEditor
	{
		
		/// <summary>
		/// These fields are set by each EditValue call and read by ValueChanged, so one editor
		/// instance serves one dropdown at a time.
		/// </summary>
		private IWindowsFormsEditorService edSvc = null;
		private WebCombo webCombo = null;
		private ListBox list = new ListBox();
		private PropertyDescriptor pd = null;

		/// <summary>
		/// Initializes the ColumnsListEditor
		/// </summary>
		public ColumnsListEditor()
		{
			this.list.BorderStyle = BorderStyle.None;
			// Picking an entry commits the value and closes the dropdown in a single step.
			this.list.SelectedValueChanged += new EventHandler(ValueChanged);
		}

		/// <summary>
		/// Used to convert the value from the custom editor pop-up back into the WebCombo property. 
		/// Renders the custom editor pop-up upon invokation of the "..." by the PropertyGrid.
		/// </summary>
		/// <param name="context">Context used in conjunction with the PropertyGrid to retrieve access to the underlying object and property descriptors</param>
		/// <param name="provider">Service providers for rendering, converting, etc.</param>
		/// <param name="value">N/A. Always Null.</param>
		/// <returns>N/A.</returns>
		public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
		{
			// Only WebCombo instances are handled; for anything else the value comes back
			// unchanged.
			if(null != context && null != context.Instance && null != context.PropertyDescriptor && null != provider  && context.Instance is WebCombo)
			{
				webCombo = (WebCombo)context.Instance;
				pd = context.PropertyDescriptor;

				edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				if(edSvc != null)
				{
					// The list is reused between calls, so old items are cleared before refilling.
					this.list.Items.Clear();
					FillDropDownList(list);
					// This call blocks until CloseDropDown runs or the user dismisses the
					// dropdown.
					edSvc.DropDownControl(list);
				}

			}
			return value;
		}

		private void FillDropDownList(ListBox list)
		{
			// Columns with a null or empty Key are left out because the property stores the key
			// string.
			for(int i = 0; i < webCombo.rp.grid.Columns.Count; i++)  
			{
				if(webCombo.rp.grid.Columns[i].Key != null && webCombo.rp.grid.Columns[i].Key.Length > 0)
				{
					int iIndx = list.Items.Add(webCombo.rp.grid.Columns[i].Key);
					// Preselects the column matching the current value; setting SelectedIndex here
					// also raises ValueChanged.
					if((string)pd.GetValue(webCombo) == webCombo.rp.grid.Columns[i].Key)
						list.SelectedIndex = iIndx;
				}
			}
		}

		/// <summary>
		/// Used to indicate the edit style of the control.  In this case, a dropdown list is desired.
		/// </summary>
		/// <param name="context">Not Used.</param>
		/// <returns>The style of transition from one UIValue to another.  In this case, a dropdown box.</returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if(context != null && context.Instance != null)
				return UITypeEditorEditStyle.DropDown;

			return base.GetEditStyle (context);
		}

		/// <summary>
		/// This is used to determine if the Paint event should be invoked.
		/// </summary>
		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return false;
		}
		
		/// <summary>
		/// Called when the user picks an entry in the editor
		/// </summary>
		/// <param name="sender">Sender object of the event</param>
		/// <param name="e">The Event Args from the list's selection change event</param>
		private void ValueChanged(object sender, EventArgs e)
		{
			if(edSvc != null && list.SelectedIndex >= 0)
			{
				// A change to no selection, as raised when the list is cleared, is ignored.
				pd.SetValue(webCombo, list.Items[list.SelectedIndex].ToString());
				edSvc.CloseDropDown();
			}
		}
	}
}
