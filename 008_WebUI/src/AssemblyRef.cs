/// <summary>
/// Holds constant strings: a base name for a string resource set, and fully qualified, strong-named
/// names for a date chooser designer type, its assembly, a shared design assembly and a style
/// editor type. Instances carry no state.
/// </summary>
internal class AssemblyRef
{
	public const string BaseResourceName = "Infragistics.WebUI.WebSchedule.strings";
	public const string Designer = "Infragistics.WebUI.WebSchedule.Design.WebDateChooserDesigner, Infragistics.WebUI.WebDateChooser.v5.1.Design, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
	public const string DesignerAssembly = "Infragistics.WebUI.WebDateChooser.v5.1.Design, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
	public const string Design = "Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
	public const string StyleEditor = "Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";

	public AssemblyRef()
	{
	}
}
