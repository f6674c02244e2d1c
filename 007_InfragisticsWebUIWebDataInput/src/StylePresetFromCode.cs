/*
 * Sets an editor's border and button look from a StylePreset. The switch picks border styles, a
 * width, a border color and a button back color for each preset. The same values then go to the
 * edit field and to its ButtonsAppearance.ButtonStyle. When overwrite is false, each setting is
 * written only while it is still unset.
 */
using System.Drawing;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.WebDataInput
{
	/// <summary>
	/// Applies a StylePreset to an editor: the border of the edit field and the look of its
	/// buttons. With overwrite false only settings still unset are filled in.
	/// </summary>
	internal sealed class StylePresetFromCode
	{
		private StylePresetFromCode() { }

		public static void Preset(WebTextEdit edit, StylePreset preset, bool overwrite)
		{
			BorderStyle border, buttonBorder;
			int width;
			// Each preset leaves the border color Empty and the button back SystemColors.Control
			// unless its case sets them.
			Color color = Color.Empty, buttonBack = SystemColors.Control;
			switch (preset)
			{
				case StylePreset.Windows2000: border = BorderStyle.Inset; buttonBorder = BorderStyle.Outset; width = 2; break;
				case StylePreset.WindowsXPBlue: border = BorderStyle.Solid; buttonBorder = BorderStyle.Solid; width = 1; color = Color.FromArgb(0x7F, 0x9D, 0xB9); buttonBack = Color.FromArgb(0xC1, 0xD3, 0xFB); break;
				case StylePreset.Thin3DBorders: border = BorderStyle.Inset; buttonBorder = BorderStyle.Outset; width = 1; break;
				case StylePreset.PopUpFlatBorders: border = BorderStyle.Solid; buttonBorder = BorderStyle.Solid; width = 1; color = SystemColors.ControlDark; break;
				case StylePreset.PopUp3DBorders: border = BorderStyle.Outset; buttonBorder = BorderStyle.Outset; width = 1; break;
				// Default clears the field's border settings and resets the button style when
				// overwriting; without overwrite it changes nothing.
				case StylePreset.Default:
					if (overwrite)
					{
						edit.BorderStyle = BorderStyle.NotSet;
						edit.BorderWidth = Unit.Empty;
						edit.BorderColor = Color.Empty;
						edit.ButtonsAppearance.ButtonStyle.Reset();
					}
					return;
				// A preset value not listed here changes nothing.
				default:
					return;
			}
			// For example, Thin3DBorders with overwrite false on a field whose BorderStyle is
			// Solid keeps Solid but fills an empty BorderWidth with 1px.
			if (overwrite || edit.BorderStyle == BorderStyle.NotSet) edit.BorderStyle = border;
			if (overwrite || edit.BorderWidth.IsEmpty) edit.BorderWidth = Unit.Pixel(width);
			if (overwrite || edit.BorderColor.IsEmpty) edit.BorderColor = color;
			// The buttons get the field's width and color but their own border style and back
			// color.
			Infragistics.WebUI.Shared.Style button = edit.ButtonsAppearance.ButtonStyle;
			if (overwrite || button.BorderStyle == BorderStyle.NotSet) button.BorderStyle = buttonBorder;
			if (overwrite || button.BorderWidth.IsEmpty) button.BorderWidth = Unit.Pixel(width);
			if (overwrite || button.BorderColor.IsEmpty) button.BorderColor = color;
			if (overwrite || button.BackColor.IsEmpty) button.BackColor = buttonBack;
		}
	}
}
