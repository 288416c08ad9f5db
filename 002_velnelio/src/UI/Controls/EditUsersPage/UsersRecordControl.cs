using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using BaseClasses.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses.Utils;

using velnelio;
using velnelio.Business;
using velnelio.Data;

namespace velnelio.UI.Controls.EditUsersPage
{
public class UsersRecordControl : BaseUsersRecordControl
{
	// The BaseUsersRecordControl implements the LoadData, DataBind and other
	// methods to load and display the data in a record control.

	// This is the ideal place to add your code customizations. For example, you can override the LoadData, 
	// CreateWhereClause, DataBind, SaveData, GetUIData, and Validate methods.
	
}
}
