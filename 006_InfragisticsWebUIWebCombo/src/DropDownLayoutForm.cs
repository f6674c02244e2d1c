/*
 * Lets a designer edit the combo's DropDownLayout object in a modal PropertyGrid dialog and pushes
 * the edits back to the design surface. The constructor binds the grid to whatever object
 * DropDownLayout returns, so property edits land on that object directly. Apply and Ok only notify
 * the ControlDesigner, and Ok also closes the form. The window's position and size are read from a
 * per-user registry key on Load and written back in Dispose, so the editor reopens where it was
 * last left.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Web.UI.Design;

namespace Infragistics.WebUI.WebCombo
{
	/// <summary>
	/// WebCombo.DropDownLayoutForm - internal web combo class.
	/// </summary>
	public class DropDownLayoutForm : System.Windows.Forms.Form
	{
		#region Private fields

		private System.Windows.Forms.Button Apply;
		private System.Windows.Forms.Button Ok;
		private System.Windows.Forms.PropertyGrid LayoutGrid;
		private System.ComponentModel.Container components = null;
		private System.Web.UI.Design.ControlDesigner _designer = null;
		private WebCombo _combo = null;

		#endregion Private fields


		#region Constructr


        /// <summary>
        /// InitializeComponent must run before LayoutGrid is used, because that is where the grid
        /// control is created.
        /// </summary>
        public DropDownLayoutForm( WebCombo combo, System.Web.UI.Design.ControlDesigner designer )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			_combo = combo;
			_designer = designer;

			LayoutGrid.SelectedObject = _combo.DropDownLayout;
		}

		#endregion


		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose(bool disposing)
        {
			// Wirte out the Location, Height and Width for next time the editor is open.
			string keyName = @"Software\Infragistics\UltraWebGrid";

			// CreateSubKey opens the key or creates it when absent, so the first close of the
			// editor still saves; the values are written as ints, which the Load handler casts
			// back with (int).
			Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(keyName + @"\ComboLayoutEditor");
			if (key != null)
			{
				key.SetValue("Left", Left);
				key.SetValue("Top", Top);
				key.SetValue("Width", Width);
				key.SetValue("Height", Height);
			}

            // Only the component container depends on disposing; the registry save above runs on
            // both dispose paths.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose( disposing );
        }

		#endregion


		#region InitializeComponent

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DropDownLayoutForm));
            this.Apply = new System.Windows.Forms.Button();
            this.Ok = new System.Windows.Forms.Button();
            this.LayoutGrid = new System.Windows.Forms.PropertyGrid();
            this.SuspendLayout();
            // 
            // Apply
            // 
            this.Apply.AccessibleDescription = ((string)(resources.GetObject("Apply.AccessibleDescription")));
            this.Apply.AccessibleName = ((string)(resources.GetObject("Apply.AccessibleName")));
            this.Apply.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("Apply.Anchor")));
            this.Apply.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Apply.BackgroundImage")));
            this.Apply.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("Apply.Dock")));
            this.Apply.Enabled = ((bool)(resources.GetObject("Apply.Enabled")));
            this.Apply.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("Apply.FlatStyle")));
            this.Apply.Font = ((System.Drawing.Font)(resources.GetObject("Apply.Font")));
            this.Apply.Image = ((System.Drawing.Image)(resources.GetObject("Apply.Image")));
            this.Apply.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Apply.ImageAlign")));
            this.Apply.ImageIndex = ((int)(resources.GetObject("Apply.ImageIndex")));
            this.Apply.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("Apply.ImeMode")));
            this.Apply.Location = ((System.Drawing.Point)(resources.GetObject("Apply.Location")));
            this.Apply.Name = "Apply";
            this.Apply.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("Apply.RightToLeft")));
            this.Apply.Size = ((System.Drawing.Size)(resources.GetObject("Apply.Size")));
            this.Apply.TabIndex = ((int)(resources.GetObject("Apply.TabIndex")));
            this.Apply.Text = resources.GetString("Apply.Text");
            this.Apply.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Apply.TextAlign")));
            this.Apply.Visible = ((bool)(resources.GetObject("Apply.Visible")));
            this.Apply.Click += new System.EventHandler(this.Apply_Click);
            // 
            // Ok
            // 
            this.Ok.AccessibleDescription = ((string)(resources.GetObject("Ok.AccessibleDescription")));
            this.Ok.AccessibleName = ((string)(resources.GetObject("Ok.AccessibleName")));
            this.Ok.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("Ok.Anchor")));
            this.Ok.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Ok.BackgroundImage")));
            this.Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Ok.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("Ok.Dock")));
            this.Ok.Enabled = ((bool)(resources.GetObject("Ok.Enabled")));
            this.Ok.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("Ok.FlatStyle")));
            this.Ok.Font = ((System.Drawing.Font)(resources.GetObject("Ok.Font")));
            this.Ok.Image = ((System.Drawing.Image)(resources.GetObject("Ok.Image")));
            this.Ok.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Ok.ImageAlign")));
            this.Ok.ImageIndex = ((int)(resources.GetObject("Ok.ImageIndex")));
            this.Ok.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("Ok.ImeMode")));
            this.Ok.Location = ((System.Drawing.Point)(resources.GetObject("Ok.Location")));
            this.Ok.Name = "Ok";
            this.Ok.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("Ok.RightToLeft")));
            this.Ok.Size = ((System.Drawing.Size)(resources.GetObject("Ok.Size")));
            this.Ok.TabIndex = ((int)(resources.GetObject("Ok.TabIndex")));
            this.Ok.Text = resources.GetString("Ok.Text");
            this.Ok.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Ok.TextAlign")));
            this.Ok.Visible = ((bool)(resources.GetObject("Ok.Visible")));
            this.Ok.Click += new System.EventHandler(this.Ok_Click);
            // 
            // LayoutGrid
            // 
            this.LayoutGrid.AccessibleDescription = ((string)(resources.GetObject("LayoutGrid.AccessibleDescription")));
            this.LayoutGrid.AccessibleName = ((string)(resources.GetObject("LayoutGrid.AccessibleName")));
            this.LayoutGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LayoutGrid.Anchor")));
            this.LayoutGrid.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("LayoutGrid.BackgroundImage")));
            this.LayoutGrid.CommandsVisibleIfAvailable = true;
            this.LayoutGrid.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LayoutGrid.Dock")));
            this.LayoutGrid.Enabled = ((bool)(resources.GetObject("LayoutGrid.Enabled")));
            this.LayoutGrid.Font = ((System.Drawing.Font)(resources.GetObject("LayoutGrid.Font")));
            this.LayoutGrid.HelpVisible = ((bool)(resources.GetObject("LayoutGrid.HelpVisible")));
            this.LayoutGrid.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LayoutGrid.ImeMode")));
            this.LayoutGrid.LargeButtons = false;
            this.LayoutGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.LayoutGrid.Location = ((System.Drawing.Point)(resources.GetObject("LayoutGrid.Location")));
            this.LayoutGrid.Name = "LayoutGrid";
            this.LayoutGrid.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LayoutGrid.RightToLeft")));
            this.LayoutGrid.Size = ((System.Drawing.Size)(resources.GetObject("LayoutGrid.Size")));
            this.LayoutGrid.TabIndex = ((int)(resources.GetObject("LayoutGrid.TabIndex")));
            this.LayoutGrid.Text = resources.GetString("LayoutGrid.Text");
            this.LayoutGrid.ViewBackColor = System.Drawing.SystemColors.Window;
            this.LayoutGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
            this.LayoutGrid.Visible = ((bool)(resources.GetObject("LayoutGrid.Visible")));
            // 
            // DropDownLayoutForm
            // 
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.Apply,
            this.Ok,
            this.LayoutGrid});
            this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "DropDownLayoutForm";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Visible = ((bool)(resources.GetObject("$this.Visible")));
            this.Load += new System.EventHandler(this.DropDownLayoutForm_Load);
            this.ResumeLayout(false);

		}
		#endregion


		#region EventHandlers

		private void Apply_Click(object sender, System.EventArgs e)
		{
			// IsDirty tells the designer the control has changed and must be persisted, and
			// UpdateDesignTimeHtml redraws the design surface now, while the dialog stays open.
			_designer.IsDirty = true;
			_designer.UpdateDesignTimeHtml();
		}

		private void Ok_Click(object sender, System.EventArgs e)
		{
			_designer.IsDirty = true;
			_designer.UpdateDesignTimeHtml();
			// Ok also carries DialogResult.OK, so a ShowDialog caller sees OK as the result.
			this.Close();
		}


		#endregion


		#region Private methods

		private void DropDownLayoutForm_Load(object sender, System.EventArgs e)
		{
			// Read the Location, Height and Width from the registry.
			string keyName = "Software\\Infragistics\\UltraWebGrid";

			// OpenSubKey returns null when the key does not exist yet, so the form keeps its
			// resource-defined bounds; the 100/100/350/200 fallbacks apply only when the key
			// exists but a value is missing.
			Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyName + @"\ComboLayoutEditor");
			if (key != null)
			{
				Left = (int)key.GetValue("Left", 100);
				Top = (int)key.GetValue("Top", 100);
				Width = (int)key.GetValue("Width", 350);
				Height = (int)key.GetValue("Height", 200);
			}
		}
		#endregion

	}
}
