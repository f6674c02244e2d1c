/*
 * Holds compile-time string constants: the full name of a design assembly, this export assembly's
 * file name, and the base name of its string resources.
 */
using System;

namespace Infragistics.WebUI.UltraWebGrid.ExcelExport
{
	/// <summary>
	/// Defines inter-assembly external references.
	/// </summary>
	internal class AssemblyRef
	{
		public const string Design = "Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";

        public const string AssemblyFileName = "Infragistics.WebUI.UltraWebGrid.ExcelExport.v4.3";
        public const string BaseResourceName = "Infragistics.WebUI.UltraWebGrid.ExcelExport.Strings";
	}
}
