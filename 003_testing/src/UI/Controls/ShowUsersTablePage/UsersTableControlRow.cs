/*
 * Row control for the users table, inheriting all behaviour from BaseUsersTableControlRow. Its
 * virtual hooks, such as GetUIData and Validate, are overridden here.
 */
namespace testing.UI.Controls.ShowUsersTablePage
{
#region Using directives

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;   
using BaseClasses.Web.UI.WebControls;
using testing;
using testing.Business;
    
#endregion

public class UsersTableControlRow : BaseUsersTableControlRow
{
        public UsersTableControlRow()
        {
        }
}

}
