#region Using directives

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using testing.Business;
using testing.Data;

#endregion

namespace testing.UI.Controls.EditBugsSummaryPage
{
#region "Section 1: Place your customizations here."

    
/// <summary>
/// Declares no members, so every behavior comes unchanged from BaseBugsSummaryRecordControl until
/// an override is added here.
/// </summary>
public class BugsSummaryRecordControl : BaseBugsSummaryRecordControl
{
      
        // The BaseBugsSummaryRecordControl implements the LoadData, DataBind and other
        // methods to load and display the data in a table control.

        // This is the ideal place to add your code customizations. For example, you can override the LoadData, 
        // DataBind, SaveData, GetUIData, and Validate methods.

} // End of class
  

#endregion

  
} // End of namespace
