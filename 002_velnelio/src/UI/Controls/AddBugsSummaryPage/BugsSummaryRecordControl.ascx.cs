/*
 * Declares a user control class whose only member is an empty constructor, so its behavior comes
 * from its base class.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace velnelio.UI.Controls.AddBugsSummaryPage
{
    public class BugsSummaryRecordControl : BaseBugsSummaryRecordControl
    {
        /// <summary>
        /// The body is empty, but the parameterless base constructor still runs implicitly.
        /// </summary>
        public BugsSummaryRecordControl()
        {
        }
    }
}
