/*
 * Looks up localized strings by name from the assembly's embedded Strings resources, and formats
 * them with arguments when any are given. SR builds one shared ResourceManager on first use, and
 * every GetString overload ends in the culture-and-args version. The two attribute classes pass
 * their constructor text through SR as a resource key, so designer categories and descriptions
 * show the looked-up text.
 */
namespace Infragistics.WebUI.WebDataInput
{
    #region Infragistics Source Cleanup

    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Resources;

    #endregion // Infragistics Source Cleanup

	#region Infragistics Source Cleanup

	// Provide strings for code in this assembly.
	internal sealed class SR
	{
		private static SR loader = null;
		private ResourceManager resources;

		private SR() 
		{
			resources = new ResourceManager( "Infragistics.WebUI.WebDataInput.Strings", 
				GetType().Assembly );
		}

		private static SR GetLoader()
		{
			// Double-checked lock: the outer test skips locking once the loader exists, and the
			// inner test keeps two threads that both saw null from each building one.
			if (loader == null) 
			{
				lock (typeof (SR)) 
				{
					if (loader == null) 
					{
						loader = new SR();
					}
				}
			}
			return loader;
		}

		public static string GetString(string name) 
		{
			return GetString( null, name );
		}

		public static string GetString(string name, params object[] args) 
		{
			return GetString( null, name, args );
		}

		public static string GetString(CultureInfo culture, string name) 
		{
			return GetString( culture, name, null );
		}

		public static string GetString(CultureInfo culture, string name, params object[] args) 
		{
			SR sys = GetLoader();
			if (sys == null)
			{
				return null;
			}
			// A null culture makes ResourceManager use the current UI culture.
			string res = sys.resources.GetString( name, culture );
			// Without arguments the text is returned unformatted, so braces in it need no
			// escaping.
			if (args != null && args.Length > 0) 
			{
				res = String.Format( res, args );
			}
			return res;
		}
	}

    [ 
        AttributeUsage( AttributeTargets.Field        | 
                        AttributeTargets.Constructor  | 
                        AttributeTargets.Event        | 
                        AttributeTargets.Method       | 
                        AttributeTargets.Property     | 
                        AttributeTargets.All 
                        )
    ]
	internal sealed class LocalizedCategoryAttribute : CategoryAttribute 
	{
		public LocalizedCategoryAttribute(string category)
			: base(category) 
		{
		}
		
		protected override string GetLocalizedString( string value ) 
		{
			return SR.GetString( value );
		}
	}

    [ 
        AttributeUsage( AttributeTargets.Field        | 
                        AttributeTargets.Constructor  | 
                        AttributeTargets.Event        | 
                        AttributeTargets.Method       | 
                        AttributeTargets.Property     | 
                        AttributeTargets.All 
                        )
    ]
	internal sealed class LocalizedDescriptionAttribute : DescriptionAttribute 
	{
		bool loaded = false;
		public LocalizedDescriptionAttribute(string description)
			: base( description ) 
		{
		}
	
		public override string Description 
		{
			get 
			{
				// Replaces the key with its looked-up text on the first read only; the flag stops
				// later reads from using that text as a key again.
				if ( !loaded ) 
				{
					loaded = true;
					DescriptionValue = SR.GetString(base.Description); 
				}
				return base.Description;
			}
		}
	}

	#endregion // Infragistics Source Cleanup
}
