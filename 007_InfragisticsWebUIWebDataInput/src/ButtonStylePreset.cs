using System;

namespace Infragistics.WebUI.WebDataInput
{
	/// <summary>
	/// Specifies the style preset for the <see cref="ButtonsBase.styles"/> values of the associated 
	/// </summary>
	/// <remarks>
	/// <p class="body">This help topic illustrates the settings obtained through the use of the pre-defined <see cref="ButtonStylePreset"/> enumeration values.</p>
	/// </remarks>
	/// <example>
	/// <p class="body">The following code sample shows how to apply a style preset using Visual Basic.</p>
	/// <code>[Visual Basic]
	/// Sub Page_Load(sender As Object, e As EventArgs)
	///     WebMaskEdit1.EditStylePreset = StylePreset.WindowsXPBlue
	///     WebMaskEdit1.DisableStylePreset = StylePreset.Windows2000
	/// End Sub</code>
	/// </example>
	public enum ButtonStylePreset
	{
		/// <summary>
		/// No change is applied to the initial styles.
		/// </summary>
		NotSet = -1,
		/// <summary>
		/// Use the settings as defined in the default.css file.
		/// </summary>
		Default = 0,
		/// <summary>
		/// Apply a style preset resembling W2K style themes.
		/// </summary>
		Windows2000 = 1,
		/// <summary>
		/// Apply a style preset resembling W2K-XP style themes
		/// </summary>
		WindowsXPBlue = 2,
		/// <summary>
		/// Apply a style preset of Netscape-style environment themes.
		/// </summary>
		Netscape = 3,
		/// <summary>
		/// Apply a style preset of Macintosh-style environment themes.
		/// </summary>
		Mac = 4,
		/// <summary>
		/// Apply a style preset of Windows-style environment themes using focus 3D borders.
		/// </summary>
		Focus3DBorders = 5,
		/// <summary>
		/// Apply a style preset of Windows-style environment themes using thin 3D borders.
		/// </summary>
		Thin3DBorders = 6,
		/// <summary>
		/// Apply a style preset for toolbar buttons emulating Office 2003 style.
		/// </summary>
		Office2003ToolbarButton = 7,
		/// <summary>
		/// Apply a style preset for toolbar buttons emulating Visual Studio style.
		/// </summary>
		VisualStudioToolbarButton = 8,
		/// <summary>
		/// Apply a style preset for toolbar buttons emulating Visual Studio style with the popup behavior enabled.
		/// </summary>
		VisualStudioPopUpToolbarButton = 9,
		/// <summary>
		/// Apply a style preset that resembles W2K style themes except that beveled effects are used on the edges.
		/// </summary>
		PopUp3DBorders = 10
	}
}
