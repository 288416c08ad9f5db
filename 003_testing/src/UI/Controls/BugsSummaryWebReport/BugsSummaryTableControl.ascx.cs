/*
 * Declares a table control that adds nothing of its own, so its behaviour comes entirely from
 * BaseBugsSummaryTableControl.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using BaseClasses.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses.Utils;

namespace testing.UI.Controls.BugsSummaryWebReport
{
public class BugsSummaryTableControl : BaseBugsSummaryTableControl
{
}
}
