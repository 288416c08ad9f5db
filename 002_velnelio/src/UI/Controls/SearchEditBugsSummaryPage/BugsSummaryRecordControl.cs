using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using velnelio.Business;

namespace velnelio.UI.Controls.SearchEditBugsSummaryPage
{
/// <summary>
/// Adds no members of its own, so all behaviour comes from BaseBugsSummaryRecordControl, which searches the bugs and edits them one at a time. Virtual members there,
/// such as LoadData and CreateWhereClause, can be overridden here.
/// </summary>
public class BugsSummaryRecordControl : BaseBugsSummaryRecordControl
{
    public BugsSummaryRecordControl()
    {
    }
}

}
