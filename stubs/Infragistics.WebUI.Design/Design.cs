// Stand-in for the never-shipped design-time assembly (Infragistics.WebUI.Design and the grid's
// design-time editors, Infragistics.WebUI.UltraWebGrid.Design). There is no designer host here:
// the editors are plain UITypeEditors that edit nothing, the attributes only carry their text.
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Resources;

namespace Infragistics.WebUI.Design
{
	/// <summary>Names the arguments a client-side event handler receives (shown by the editor).</summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class ClientSideEventArgumentsAttribute : Attribute
	{
		public ClientSideEventArgumentsAttribute(string arguments) { Arguments = arguments; }
		public string Arguments { get; private set; }
	}

	/// <summary>The XML namespace the markup editor's IntelliSense uses for a control.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class IntellisenseTargetNamespaceAttribute : Attribute
	{
		public IntellisenseTargetNamespaceAttribute(string targetNamespace) { TargetNamespace = targetNamespace; }
		public string TargetNamespace { get; private set; }
	}

	/// <summary>Design-time file path picker; a plain stand-in.</summary>
	public class FilePathUIEditor : UITypeEditor { }

	/// <summary>
	/// Strings of the design assembly, from the embedded resource Infragistics.WebUI.Design.Strings.
	/// None ships: a lookup throws MissingManifestResourceException, which its callers catch.
	/// </summary>
	public sealed class SR
	{
		private static readonly ResourceManager resources = new ResourceManager("Infragistics.WebUI.Design.Strings", typeof(SR).Assembly);

		private SR() { }

		public static string GetString(string name)
		{
			return resources.GetString(name, CultureInfo.CurrentUICulture);
		}
	}
}

namespace Infragistics.WebUI.UltraWebGrid.Design
{
	/// <summary>Design-time editors of grid column properties; plain stand-ins.</summary>
	public class DataTypeEditor : UITypeEditor { }
	public class MaskEditor : UITypeEditor { }
	public class ValidatorsEditor : UITypeEditor { }
	public class ColumnControlIDEditor : UITypeEditor { }
}
