using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using velnelio.Business;

namespace velnelio.UI.Controls.EditBugsSummaryTablePage
{
/// <summary>
/// Adds no members of its own, so all behaviour comes from BaseBugsSummaryTableControl, which loads, shows and saves the bug grid. Virtual members there,
/// such as LoadData and CreateWhereClause, can be overridden here.
/// </summary>
public class BugsSummaryTableControl : BaseBugsSummaryTableControl
{
    public BugsSummaryTableControl()
    {
    }
}

}
