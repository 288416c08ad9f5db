/*
 * Concrete record control for the add bugs summary page. Its only member is an empty constructor,
 * so all behaviour comes from BaseBugsSummaryRecordControl.
 */
using System.Web; 
using System.Web.Security; 
using System.Web.UI; 
using System.Web.UI.WebControls; 
using System.Web.UI.WebControls.WebParts; 
using System.Web.UI.HtmlControls; 
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using testing.Business;

namespace testing.UI.Controls.AddBugsSummaryPage
{
public class BugsSummaryRecordControl : BaseBugsSummaryRecordControl
{
        public BugsSummaryRecordControl()
        {
        }
}
}
