#region Using directives

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BaseClasses;
using BaseClasses.Utils;

using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;


using testing.Business;
using testing.Data;

#endregion

namespace testing.UI.Controls.EditUsersTablePage
{
#region "Event Handler Delegates"

#region "Helper Functions"




#endregion

#endregion

  // To customize, override this class in UsersTableControlRow.
  public class UsersTableControlRow : BaseUsersTableControlRow
  {
    /// <summary>
    /// An empty subclass of BaseUsersTableControlRow. The delete handler casts rows to this type.
    /// Overrides of Control_Init, DataBind, SaveData, GetUIData or Validate belong here.
    /// </summary>
    public UsersTableControlRow()
    {
    }
        // The BaseUsersTableControlRow implements code for a ROW within the
    // the UsersTableControl table.  The BaseUsersTableControlRow implements the DataBinding
    // and Saving methods.
    //
    // UsersTableControlRow inherits from BaseUsersTableControlRow and is
    // used to provide customizations to the BaseUsersTableControlRow class. Typically
    // you will customize the data binding and saving behaviors in this class.
  }

  
}
