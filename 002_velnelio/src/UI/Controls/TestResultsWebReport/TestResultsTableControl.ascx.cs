/*
 * Concrete table type; paging, session-restored sort order, loading, binding and deferred deletion
 * are all inherited from BaseTestResultsTableControl.
 */
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using velnelio.Business;


namespace velnelio.UI.Controls.TestResultsWebReport
{
#region "Section 1: Place your customizations here."

/// <summary>
/// Rows cast their parent control to this type when they save or delete.
/// </summary>
public class TestResultsTableControl : BaseTestResultsTableControl
{
}
  

#endregion  //End of customizations to TestResultsTableControl class


}
