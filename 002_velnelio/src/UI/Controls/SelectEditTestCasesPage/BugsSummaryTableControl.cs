using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using velnelio.Business;

namespace velnelio.UI.Controls.SelectEditTestCasesPage
{
/// <summary>
/// Adds no members of its own, so all behaviour comes from BaseBugsSummaryTableControl, which lists the bugs of the selected test case. Virtual members there,
/// such as LoadData and CreateWhereClause, can be overridden here.
/// </summary>
public class BugsSummaryTableControl : BaseBugsSummaryTableControl
{
    public BugsSummaryTableControl()
    {
    }
}

}
