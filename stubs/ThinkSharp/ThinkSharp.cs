// Stand-in for the outside library ThinkSharp: two 002 files have a `using ThinkSharp;` and use nothing
// from it. A namespace only exists in an assembly through a type, so this one holds an internal, empty one.
namespace ThinkSharp
{
    internal static class NamespaceMarker
    {
    }
}
