// Stand-in for namespaces of the runtime library that the callers import with `using` but take no
// type from (BaseClasses.Client, .FetchStrategies, .Error, .Specialized, .Resources,
// .Web.UI.HtmlControls, .Web.UI.Validators, .Utils.ListControlUtils): a namespace only exists in a
// compiled library when it holds a type, so each gets one empty marker class for the usings to resolve.
namespace BaseClasses.Client { public static class NamespaceMarker { } }
namespace BaseClasses.FetchStrategies { public static class NamespaceMarker { } }
namespace BaseClasses.Error { public static class NamespaceMarker { } }
namespace BaseClasses.Specialized { public static class NamespaceMarker { } }
namespace BaseClasses.Resources { public static class NamespaceMarker { } }
namespace BaseClasses.Web.UI.HtmlControls { public static class NamespaceMarker { } }
namespace BaseClasses.Web.UI.Validators { public static class NamespaceMarker { } }
namespace BaseClasses.Utils.ListControlUtils { public static class NamespaceMarker { } }
