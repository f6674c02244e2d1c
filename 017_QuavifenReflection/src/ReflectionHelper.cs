using System;
using System.Reflection;
using Quavifen.Exceptions;

namespace Quavifen.Reflection
{
	/// <summary>
	/// Creates the parts of the print client that are named in LLMControlConfiguration.xml.
	/// </summary>
	public class ReflectionHelper
	{
		/// <summary>
		/// Loads the assembly with the given simple name from the program's own folder (the
		/// application base or its private bin path, so an ASP.NET bin works while shadow-copied)
		/// and creates its public class that implements the interface with the given short name.
		/// Returns false with the reason in strMessage, and objInstance null, when that fails.
		/// </summary>
		public static bool LoadAssemblyByName(Assembly assemblyCaller, string strAssemblyName, string strInterfaceName,
			ref object objInstance, ref string strMessage)
		{
			objInstance = null;
			try
			{
				Assembly assemblyLoaded = Assembly.Load(strAssemblyName);
				foreach (Type typeFound in assemblyLoaded.GetExportedTypes())
				{
					if (typeFound.IsClass && !typeFound.IsAbstract && typeFound.GetInterface(strInterfaceName) != null)
					{
						objInstance = Activator.CreateInstance(typeFound);
						return true;
					}
				}
				throw new ReflectionHelperException("No public class in " + strAssemblyName + " implements " + strInterfaceName + ".");
			}
			catch (Exception e)
			{
				strMessage = e.Message;
			}
			return false;
		}
	}
}
