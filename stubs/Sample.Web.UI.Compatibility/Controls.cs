// Stand-in for the namespace Sample.Web.UI.Controls of the same outside library: three files have a
// `using Sample.Web.UI.Controls;` and use nothing from it. A namespace only exists in an assembly
// through a type, so this one holds an internal, empty one.
namespace Sample.Web.UI.Controls
{
    internal static class NamespaceMarker
    {
    }
}
