/*
 * Empty subclass of BaseBugsSummaryRecordControl, so the control behaves exactly like its base;
 * members added here would extend or override it.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.Common;
using System.Data.SqlClient;
using System.Web.Configuration;
using testing.Data;
using testing.UI;

namespace testing.UI.Controls.ShowBugsSummaryPage
{
  public class BugsSummaryRecordControl : BaseBugsSummaryRecordControl
  {

  }
}
