using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing.Design;
using Infragistics.WebUI.Shared;


namespace Infragistics.WebUI.WebCombo
{
	/// <summary>
	/// Specifies an alignment (horizontal) for text.
	/// </summary>	
	public enum TextAlignment
	{
		/// <summary>Text is left-aligned.</summary>
        Left = 0,
		/// <summary>Text is centered.</summary>
        Center = 1,
		/// <summary>Text is right-aligned.</summary>
        Right = 2
	}

	/// <summary>
	/// Enum TypeAhead
	/// </summary>
	/// <remarks>
	/// 	<para>Specifies the (type ahead) mode (how the control handles text that the user types).</para>
	/// </remarks>
	public enum TypeAhead
	{
		/// <summary>The control does not respond to (user typed) text. This is the default mode.</summary>
        None		= 0, 
		/// <summary>The control switches to the row that starts with the text entered by the user.</summary>
        Simple		= 1,
		/// <summary>The control switches to the row that starts with the text entered by the user, and selects the corresponding text in the row.</summary>
        Extended	= 2
	}

    /// <summary>
	/// Defines the effects that can be applied when the dropdown is shown.
	/// </summary>
    public enum ExpandEffectType
	{
        /// <summary>
        /// Zero makes NotSet the default value of this enum, so an unassigned field or a fresh
        /// array element reads as NotSet rather than as an effect.
        /// </summary>
        NotSet				= 0,
        /// <summary>
        /// Each member has an explicit number, so reordering or inserting members changes no
        /// existing value; any stored or compared number keeps its meaning only if these numbers
        /// stay unchanged.
        /// </summary>
        Fade				= 1,
        Iris				= 2,
        Slide				= 3,
        RandomDissolve		= 4,
        GradientWipe		= 5,
        Pixelate			= 6
	}
}
