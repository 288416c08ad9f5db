/*
 * Declares an empty subclass that inherits all behavior from BaseBugsSummaryRecordControl.
 */
namespace velnelio.UI.Controls.EditBugsSummaryPage
{
  public class BugsSummaryRecordControl : BaseBugsSummaryRecordControl
  {
  }
}
