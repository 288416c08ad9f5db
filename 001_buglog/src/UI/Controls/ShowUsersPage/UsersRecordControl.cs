#region "Imports"

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using BaseClasses;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses.Utils;

using buglog.Business;

#endregion

namespace buglog.UI.Controls.ShowUsersPage
{
#region "Section 1: Place your customizations here."

    
/// <summary>
/// Customization point for the users record panel. Members overridden here replace the virtual
/// loading, binding, saving and validation logic of BaseUsersRecordControl.
/// </summary>
public class UsersRecordControl : BaseUsersRecordControl
{
        // The BaseUsersRecordControl class implements the LoadData, DataBind and other
        // methods to load and display the data in a record control.

        // This is the ideal place to add your code customizations. For example, you can override the LoadData, 
        // CreateWhereClause, DataBind, SaveData, GetUIData, and Validate methods.
        
}
  

#endregion

  

}
