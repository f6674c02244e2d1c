/*
 * Holds string constants that name related assemblies, a designer type and a resource base, for
 * use where a name string is expected instead of a type reference.
 */
using System;

namespace Infragistics.WebUI.WebCombo
{
	internal class AssemblyRef
	{
		/// <summary>
		/// HACK this must match the assembly name of the Design assembly.
		/// </summary>
		public const string DesignerAssembly	= "Infragistics.WebUI.WebCombo.v5.1.Design, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";

		public const string Design				= "Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
		/// <summary>
		/// Unlike the constant above, this begins with a type name before the assembly name, making
		/// it an assembly-qualified type name.
		/// </summary>
		public const string StyleEditor			= "Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";

		public const string AssemblyFileName	= "Infragistics.WebUI.WebCombo.v5.1";
		/// <summary>
		/// Unlike the qualified names above, this is a bare name with no version, culture or key.
		/// </summary>
		public const string BaseResourceName	= "Infragistics.WebUI.WebCombo.Strings";
	}
}
