namespace Infragistics.WebUI.WebDataInput
{
	/// <summary>
	/// Specifies which browser level the rendered output targets.
	/// </summary>
	public enum BrowserTarget
	{
		/// <summary>
		/// Picks the rendering level by hand or, with Auto, from the request.
		/// </summary>
		UpLevel = 0,
		DownLevel = 1,
		Auto = 2
	}
}
