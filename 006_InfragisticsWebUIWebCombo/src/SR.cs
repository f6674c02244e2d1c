/*
 * Looks up localized strings in the assembly's "Infragistics.WebUI.WebCombo.Strings" resources
 * through one shared ResourceManager that is created on first use. Every GetString overload ends
 * up in the one taking culture, name and args; a null culture makes ResourceManager use the
 * current UI culture.
 */
namespace Infragistics.WebUI.WebCombo {
    using System;
    using System.Resources;
    
    
    
    internal sealed class SR {
        
        private static SR loader = null;
        
        private ResourceManager resources = null;
        
        private SR() {
            string resourceFileName = "Infragistics.WebUI.WebCombo.Strings";
            resources = new ResourceManager(resourceFileName, this.GetType().Assembly);
        }
        
        /// <summary>
        /// Checks again inside the lock on typeof(SR), so two threads racing past the first check
        /// still create only one loader.
        /// </summary>
        private static SR GetLoader() {
            if ((loader == null)) {
                System.Type t = typeof(SR);
                System.Threading.Monitor.Enter(t);
                try {
                    if ((loader == null)) {
                        loader = new SR();
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(t);
                }
            }
            return loader;
        }
        
        public static string GetString(string name) {
            return SR.GetString(null, name);
        }
        
        public static string GetString(string name, params object[] args) {
            return SR.GetString(null, name, args);
        }
        
        public static string GetString(System.Globalization.CultureInfo culture, string name) {
            return SR.GetString(culture, name, null);
        }
        
        public static string GetString(System.Globalization.CultureInfo culture, string name, params object[] args) {
            SR loader = SR.GetLoader();
            if ((loader == null)) {
                return null;
            }
            string resource = loader.resources.GetString(name, culture);
            // string.Format runs only when arguments are given, so a resource fetched without args
            // keeps any braces literally.
            if (((args != null) 
                        && (args.Length > 0))) {
                return string.Format(resource, args);
            }
            return resource;
        }
    }
}
