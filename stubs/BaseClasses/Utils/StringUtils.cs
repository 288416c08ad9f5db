// Stand-in for the runtime library's BaseClasses.Utils.StringUtils: culture-invariant case folding that
// the generated code chains (.Equals, .IndexOf, .Contains) on; a null string folds to "".
namespace BaseClasses.Utils
{
    public class StringUtils
    {
        public static string InvariantLCase(string s)
        {
            return s == null ? "" : s.ToLowerInvariant();
        }

        public static string InvariantUCase(string s)
        {
            return s == null ? "" : s.ToUpperInvariant();
        }
    }
}
