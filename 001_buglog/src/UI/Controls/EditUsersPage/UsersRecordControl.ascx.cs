/*
 * Declares an empty subclass, so loading, binding, saving and deleting users run as
 * BaseUsersRecordControl defines.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using BaseClasses.Data.SqlProvider;
using buglog;
using buglog.Business;

namespace buglog.UI.Controls.EditUsersPage
{
    /// <summary>
    /// Overriding Validate or GetUIData here changes what SaveData checks and stores.
    /// </summary>
    public class UsersRecordControl : BaseUsersRecordControl
    {
    }

}
