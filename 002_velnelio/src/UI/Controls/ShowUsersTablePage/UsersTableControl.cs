/*
 * Declares UsersTableControl as an empty subclass of BaseUsersTableControl that inherits all of
 * its behavior.
 */
namespace velnelio.UI.Controls.ShowUsersTablePage
{
using System.Web;
using System.Web.UI;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using BaseClasses.Web;
using BaseClasses.Web.UI;
using BaseClasses.Web.UI.WebControls;

using Business;

public class UsersTableControl : BaseUsersTableControl
{
}

}
