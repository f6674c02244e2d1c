using System;
using System.Web;
using System.Globalization;
using System.Web.UI;

namespace Infragistics.WebUI.WebDataInput
{
	/// <summary>
	/// Best-guess browser and platform flags for the current request, reset to IE uplevel defaults
	/// on each FillValues call.
	/// </summary>
	internal class ClientMachine
	{
		public bool IsUpLevel = true;
		public bool IsIE = true;
		public bool IsNetscape = false;
		public bool IsMac = false;
		public bool IsXP = false;
		public bool IsSafari = false;
		public bool IsIE4 = false;
		public bool IsNetscape6 = false;
		public int major = 6;
		public int minor = 0;

		/// <summary>
		/// Returns true when no request information was used (no page, design mode, no browser data
		/// or an HttpException), leaving the defaults; false when the flags come from the request.
		/// </summary>
		public bool FillValues(Control control, bool design)
		{
			IsMac = IsXP = IsSafari = IsIE4 = false;
			IsNetscape = IsNetscape6 = false;
			IsUpLevel = IsIE = true;

			Page p = control.Page;
			if(p == null || design)
				return true;

			// Walk up the parents to see if we're in a nested user control
			// deal (i.e. No browser capabilities window).
			for( ; control != null; control = control.Parent )
			{
				if(control.Site != null && control.Site.DesignMode)
				{
					return true;
				}
			}


			HttpBrowserCapabilities browserCaps;
			try
			{
				browserCaps = (p.Request == null) ? null : p.Request.Browser;

				if(browserCaps == null)
					return true;

				bool unknown = false;
				int n;
				IsIE = false;
				major = browserCaps.MajorVersion;
				minor = (int) browserCaps.MinorVersion;

				String val = browserCaps.Browser;
				if(val.IndexOf("IE") >= 0)
					IsIE = true;
				else if((val.IndexOf("Netscape") >= 0))
				{
					IsNetscape = true;
				}
				else
				{
					unknown = true;
				}
				// Versions above 4 count as uplevel.
				IsUpLevel = (major > 4);
				val = browserCaps.Platform;
				if(val != null)
				{
					val = val.ToLower(CultureInfo.InvariantCulture);
					if(val.IndexOf("mac") >= 0)
						IsMac = unknown = true;
					else if(val.IndexOf("winxp") >= 0)
						IsXP = true;
					else if(val.IndexOf("winnt") >= 0)
						val = null;
				}
				if(val == null || unknown)
				{
					val = p.Request.UserAgent;
					if(val != null)
					{
						IsSafari = val.IndexOf("Safari") >= 0;
						// When the browser is unknown, n stays 0 so the Windows NT check is
						// skipped.
						n = unknown ? 0 : val.IndexOf("Windows NT");
						if(n > 0 && (n + 13) < val.Length)
						{
							// Reads the major digit after "Windows NT ", then the minor after the
							// dot; major 6 or higher, or 5 with a minor 1 to 9, sets IsXP.
							char c = val[n+11];
							// Microsoft Windows NT 5.1 == Windows XP (might miss IIS server version)
							// Microsoft Windows NT 5.0 == Windows 2000
							if(c > '4' && c < ':')
							{
								if(c > '5')
									IsXP = true;
								else if(val[n+12] == '.')
								{
									c = val[n+13];
									if(c > '0' && c < ':')
										IsXP = true;
								}
							}
						}
					}
				}
				// For Netscape, IsXP stays only when the user agent shows version 7.1 to 7.9 or 8
				// to 9.
				if(IsXP && IsNetscape && val != null)
				{
					n = val.IndexOf("Netscape/");
					if(n < 0 || (n + 11) >= val.Length)
					{
						IsXP = false;	// Page not hit via NN7x or NN8x
					}
					else
					{
						// Ordering of netscape/n.n.n version string is netscape/n.n.n (in IE, "Netscape/n.n.n")
						char c = val[n + 9];
						if(c == '7')		// Netscape v7x
						{
							c = val[n + 11]; // Also 9x
							if(c < '1' || c > '9')
								IsXP = false; // 7.0x
						}
						else if(c > '9' || c < '7')
						{
							IsXP = false;	// Later than NN8x or earlier than NN7x
						}
					}
				}
			}
			catch(HttpException)
			{
				return true;
			}

			return false;
		}
	}
}
