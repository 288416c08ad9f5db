namespace buglog.UI.Controls.UsersWebReport
{
#region Using directives

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BaseClasses;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses.Utils;

using buglog.Business;
using buglog.Data;

#endregion

  

/// <summary>
/// Adds nothing yet, so it behaves exactly as BaseUsersTableControlRow. Override virtual members
/// here, such as Validate for row checks or GetUIData for copying control values into the record
/// before saving.
/// </summary>
public class UsersTableControlRow : BaseUsersTableControlRow
{
        // The BaseUsersTableControlRow implements code for a ROW within the
        // the UsersTableControl BaseUsersTableControl.
        // The BaseUsersTableControl implements the DataGrid control that displays
        // a collection of rows.
        // This is the ROW class.  It provides properties and methods to access the
        // data in the fields.
        //
        // You should customize the behavior of your application by modifying
        // the code in this file.  If you make changes to the structure of this class,
        // we recommend using the code generator to produce a new base implementation,
        // then incorporate your changes into the newly generated base class.
}

  

}
