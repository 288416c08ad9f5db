/*
 * Concrete row control for the bugs summary report; it adds nothing and inherits all behavior from
 * BaseBugsSummaryTableControlRow.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace velnelio.UI.Controls.BugsSummaryWebReport
{
public class BugsSummaryTableControlRow : velnelio.UI.Controls.BugsSummaryWebReport.BaseBugsSummaryTableControlRow
{
}

}
