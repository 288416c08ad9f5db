#region "Imports"


using System.Web.UI;
using System.Web.UI.WebControls;
using BaseClasses;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;

using buglog.Business;

#endregion

namespace buglog.UI.Controls.ShowUsersTablePage
{
#region "Class UsersTableControl"

        /// <summary>
        ///  Control UsersTableControl ID=UsersTable.
        /// </summary>
public partial class UsersTableControl : BaseUsersTableControl
{
        // The BaseUsersTableControl class implements the LoadData, DataBind and other
        // methods to load and display the data in a table control.


}

#endregion
  
}
