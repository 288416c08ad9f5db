// Stand-in for the outside library whose top-level namespace Validators six files name in a
// `using Validators;` while using nothing from it. A namespace only exists in an assembly through a
// type, so this one holds an internal, empty one.
namespace Validators
{
    internal static class NamespaceMarker
    {
    }
}
