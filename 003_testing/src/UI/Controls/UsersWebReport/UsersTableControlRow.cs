using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses.Data;
using testing.Business;

namespace testing.UI.Controls.UsersWebReport
{
  /// <summary>
  /// Customizations for one row go in this subclass by overriding the virtual members of
  /// BaseUsersTableControlRow.
  /// </summary>
  public class UsersTableControlRow : BaseUsersTableControlRow
  {
        // The BaseUsersTableControlRow implements code for a ROW within the
        // the UsersTableControl control.
    
        // This file is the place where you can customize the row handler.
    
        // The DataSource is of type UsersRecord
        // and has the data for this row. 
  }
  
}
