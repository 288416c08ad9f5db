// Stand-in for the outside library's ReportTools.Shared.ReportEnum: the alignment the report buttons
// give each column header and value. Callers spell it in several ways (Left and LEFT, CENTER, Right,
// NotSet); the spellings of one alignment are the same value, and NotSet lays text out as Left.
namespace ReportTools.Shared
{
    public class ReportEnum
    {
        public enum Align
        {
            NotSet,
            Left,
            LEFT = Left,
            Right,
            CENTER
        }
    }
}
