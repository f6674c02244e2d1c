namespace Infragistics.WebUI.WebDataInput
{
	/// <summary>The assembly's strings under the name some files import (`using SR = ...Resources`); hands on to SR.</summary>
	internal static class Resources
	{
		public static string GetString(string name)
		{
			return SR.GetString(name);
		}
	}
}
