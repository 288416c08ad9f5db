using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using velnelio.Business;

namespace velnelio.UI.Controls.SearchEditTestCasesPage
{
/// <summary>
/// Adds no members of its own, so all behaviour comes from BaseTestCasesRecordControl, which searches the test cases and edits them one at a time. Virtual members there,
/// such as LoadData and CreateWhereClause, can be overridden here.
/// </summary>
public class TestCasesRecordControl : BaseTestCasesRecordControl
{
    public TestCasesRecordControl()
    {
    }
}

}
