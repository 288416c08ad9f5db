using testing.Business;

namespace testing.UI.Controls.SelectEditBugsSummaryPage
{
  /// <summary>
  /// This class adds nothing; all behaviour comes from BaseBugsSummaryRecordControl.
  /// </summary>
  public class BugsSummaryRecordControl : BaseBugsSummaryRecordControl
  {
  }
  
}
