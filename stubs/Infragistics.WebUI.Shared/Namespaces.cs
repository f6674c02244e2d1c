// Stand-in: namespaces of the never-shipped assemblies that 003-008 import with `using` but take
// no type from. A namespace exists only through a type, so each holds one empty marker.
namespace Infragistics.Shared { internal static class NamespaceMarker { } }
namespace Infragistics.WebUI.Util.Collections { internal static class NamespaceMarker { } }
namespace Infragistics.WebUI.Util.Design { internal static class NamespaceMarker { } }
