using testing.Business;

namespace testing.UI.Controls.ShowBugsSummaryTablePage
{
  /// <summary>
  /// This class adds nothing; all behaviour comes from BaseBugsSummaryTableControlRow.
  /// </summary>
  public class BugsSummaryTableControlRow : BaseBugsSummaryTableControlRow
  {
  }
  
}
