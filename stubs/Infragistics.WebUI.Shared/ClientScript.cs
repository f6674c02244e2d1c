// Stand-in for ClientScript (Infragistics.WebUI.Shared.Util) and ClientMachine of the
// never-shipped Infragistics.WebUI.Shared assembly: URL resolution of image directories and
// scripts, script registration, and the browser facts of the current request.
using System;
using System.Web;
using System.Web.UI;
using Infragistics.WebUI.Shared.Util;

namespace Infragistics.WebUI.Shared.Util
{
	public sealed class ClientScript
	{
		private ClientScript() { }

		/// <summary>
		/// Resolves url for the browser: "~/x" against the application root, an absolute path or
		/// full URL as given, a relative path against the control's folder. Backslashes become slashes.
		/// </summary>
		public static string ResolveUrl(string url, Control control)
		{
			if (url == null || url.Length == 0)
				return url;
			url = url.Replace('\\', '/');
			if (url.StartsWith("/") || url.IndexOf("://", StringComparison.Ordinal) > 0)
				return url;
			string app = HttpRuntime.AppDomainAppVirtualPath;
			if (url.StartsWith("~"))
				return (app == null || app == "/" ? "" : app.TrimEnd('/')) + url.Substring(1);
			string folder = control != null ? control.TemplateSourceDirectory : null;
			if (string.IsNullOrEmpty(folder))
				return url;
			return VirtualPathUtility.Combine(VirtualPathUtility.AppendTrailingSlash(folder), url);
		}

		/// <summary>Resolves an image directory like ResolveUrl and ends it with a slash.</summary>
		public static string ResolveImageDirectory(string directory, Control control)
		{
			if (directory == null || directory.Trim().Length == 0)
				return directory;
			string resolved = ResolveUrl(directory.Trim(), control);
			return resolved.EndsWith("/") ? resolved : resolved + "/";
		}

		/// <summary>
		/// Registers a script include for control under key: url when given (a folder URL gets
		/// fileName appended), else scriptDirectory + fileName, else defaultUrl; resolved as ResolveUrl.
		/// </summary>
		public static void ResolveAndRegisterClientScriptInclude(string defaultUrl, string scriptDirectory, string url, string fileName, Control control, string key)
		{
			Page page = control.Page;
			if (page == null)
				return;
			if (url == null || url.Length == 0)
				url = scriptDirectory != null && scriptDirectory.Length > 0 ? scriptDirectory.TrimEnd('/') + "/" + fileName : defaultUrl;
			else if (url.EndsWith("/"))
				url += fileName;
			page.ClientScript.RegisterClientScriptInclude(typeof(ClientScript), key, ResolveUrl(url, control));
		}

		/// <summary>Registers the shared script at url once per page.</summary>
		public static void RegisterCommonScriptResource(Page page, string url)
		{
			page.ClientScript.RegisterClientScriptInclude(typeof(ClientScript), "ig_shared", ResolveUrl(url, page));
		}
	}
}

namespace Infragistics.WebUI.Shared
{
	/// <summary>The browser of the current request, as the request reports it.</summary>
	public class ClientMachine
	{
		public bool IsUpLevel = true;
		public bool IsIE = true;
		public bool IsNetscape;
		public bool IsMac;
		public int MajorVersion = 6;

		/// <summary>Reads the request's browser capabilities; without a page or request the defaults stay (IE 6, up-level).</summary>
		public void FillValues(Control control)
		{
			Page page = control.Page;
			HttpBrowserCapabilities caps = null;
			try
			{
				if (page != null && page.Request != null)
					caps = page.Request.Browser;
			}
			catch (HttpException)
			{
			}
			if (caps == null)
				return;
			string browser = caps.Browser ?? string.Empty;
			IsIE = browser == "IE" || browser == "InternetExplorer";
			IsNetscape = browser.IndexOf("Netscape", StringComparison.OrdinalIgnoreCase) >= 0
				|| browser.IndexOf("Mozilla", StringComparison.OrdinalIgnoreCase) >= 0
				|| browser.IndexOf("Firefox", StringComparison.OrdinalIgnoreCase) >= 0;
			IsMac = (caps.Platform ?? string.Empty).StartsWith("Mac", StringComparison.OrdinalIgnoreCase);
			MajorVersion = caps.MajorVersion;
			IsUpLevel = caps.EcmaScriptVersion.Major >= 1 && caps.W3CDomVersion.Major >= 1;
		}
	}
}
