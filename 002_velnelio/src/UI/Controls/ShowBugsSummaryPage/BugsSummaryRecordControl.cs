/*
 * Subclasses BaseBugsSummaryRecordControl without adding members, so all its behavior is
 * inherited.
 */
using System.Web.UI;

namespace velnelio.UI.Controls.ShowBugsSummaryPage {
  public class BugsSummaryRecordControl : BaseBugsSummaryRecordControl {
    /// <summary>
    /// Only the implicit parameterless base constructor runs here.
    /// </summary>
    public BugsSummaryRecordControl() {
    }
  }
}
