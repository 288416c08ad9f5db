#region "Using statements"    
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Data.Odbc;

using velnelio;

using Microsoft.VisualBasic;
using BaseClasses.Web.UI.WebControls;

using BaseClasses.Resources;
using ThinkSharp;


#endregion


namespace velnelio.UI.Controls.EditTestResultsTablePage
{
    /// <summary>
    /// Adds no members of its own, so all behaviour comes from BaseTestResultsTableControl. Virtual
    /// members there, such as LoadData and CreateWhereClause, can be overridden here.
    /// </summary>
    public class TestResultsTableControl : BaseTestResultsTableControl
    {
        public TestResultsTableControl()
        {
        }
      
    } // end of TestResultsTableControl
}
