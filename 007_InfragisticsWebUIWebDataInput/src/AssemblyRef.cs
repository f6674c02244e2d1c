/// <summary>
/// Groups assembly-qualified type names and an assembly name as string constants, along with the
/// base name of the string resources. The ButtonsAppearance style properties pass StyleEditor to
/// their Editor attributes as a type-name string rather than as a Type.
/// </summary>
internal class AssemblyRef
{
	public const string Designer = "Infragistics.WebUI.WebDataInput.Design.WebTextEditDesigner, Infragistics.WebUI.WebDataInput.v5.1.Design, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
	public const string Design = "Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
	public const string StyleEditor = "Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
	public const string BaseResourceName = "Infragistics.WebUI.WebDataInput.Strings";
	public const string ImageButtonDesigner = "Infragistics.WebUI.WebDataInput.Design.WebImageButtonDesigner, Infragistics.WebUI.WebDataInput.v5.1.Design, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
}
