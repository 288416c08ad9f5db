/*
 * Adds nothing to BaseStatusRecordControl; all of its behaviour is inherited.
 */
using testing.Business;

namespace testing.UI.Controls.SelectEditStatusPage
{
  public class StatusRecordControl : BaseStatusRecordControl
  {
  }
  
}
