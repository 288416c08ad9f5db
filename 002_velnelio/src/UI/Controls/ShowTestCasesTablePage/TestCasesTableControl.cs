using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using velnelio.Business;

namespace velnelio.UI.Controls.ShowTestCasesTablePage
{
/// <summary>
/// Adds no members of its own, so all behaviour comes from BaseTestCasesTableControl, which loads and shows the test case list. Virtual members there,
/// such as LoadData and CreateWhereClause, can be overridden here.
/// </summary>
public class TestCasesTableControl : BaseTestCasesTableControl
{
    public TestCasesTableControl()
    {
    }
}

}
