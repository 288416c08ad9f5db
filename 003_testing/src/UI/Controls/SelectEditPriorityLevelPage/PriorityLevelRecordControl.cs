using System.Web.UI;
using System.Web.UI.WebControls;
using testing.Business;
using testing.UI;
using BaseClasses.Web.UI.WebControls;

namespace testing.UI.Controls.SelectEditPriorityLevelPage
{
  /// <summary>
  /// Adds nothing to its base class; all behaviour for the priority-level record comes from
  /// BasePriorityLevelRecordControl.
  /// </summary>
  public class PriorityLevelRecordControl : testing.UI.Controls.SelectEditPriorityLevelPage.BasePriorityLevelRecordControl
  {
        // The BasePriorityLevelRecordControl class implements the UI for the PriorityLevelRecord record.

	public PriorityLevelRecordControl() { }
  } // End of class PriorityLevelRecordControl

} // End of namespace testing.UI.Controls.SelectEditPriorityLevelPage
