#region " Imports "

using System.Web.UI;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Web.UI.WebControls;

using velnelio.Business;

#endregion

namespace velnelio.UI.Controls.AddTestResultsPage
{
#region "Class TestResultsRecordControl"

/// <summary>
/// The .NET class that serves as a container for the TestResultsRecordControl control.
/// </summary>
/// <remarks>
/// The TestResultsRecordControl.aspx page uses this class in the CodeFile attribute
/// to associate the designer page with this class.  It allows you to write custom
/// functionality in this class while allowing the .aspx page to maintain the declarative 
/// controls.
/// 
/// When additional event handlers and methods are required
/// associate the controls with individual methods within this class and
/// encapsulate non-view logic by placing required code in associated methods.
/// </remarks>
  public class TestResultsRecordControl : velnelio.UI.Controls.AddTestResultsPage.BaseTestResultsRecordControl
  {
  } // class TestResultsRecordControl

#endregion

} // namespace velnelio.UI.Controls.AddTestResultsPage
