using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace velnelio.UI.Controls.ShowBugsSummaryTablePage
{
    /// <summary>
    /// Empty subclass; all row behaviour is inherited from BaseBugsSummaryTableControlRow.
    /// </summary>
    public class BugsSummaryTableControlRow : BaseBugsSummaryTableControlRow
    {
    }
}
