/*
 * A table control whose empty constructor adds nothing, so all of its behavior comes from
 * BaseBugsSummaryTableControl. The imports bring in the web UI, data and business types it builds
 * on.
 */
using System.Web;
using System.Web.UI;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;
using velnelio.Business;
using velnelio.Data;

namespace velnelio.UI.Controls.ShowBugsSummaryTablePage 
{
public class BugsSummaryTableControl : BaseBugsSummaryTableControl
{
    public BugsSummaryTableControl()
    {
    }
}

}
