/*
 * Adds nothing to BaseUsersRecordControl, so all behaviour is inherited from it.
 */
using BaseClasses.Data;
using velnelio.Business;

namespace velnelio.UI.Controls.AddUsersPage
{
    public class UsersRecordControl : BaseUsersRecordControl
    {
  	  public UsersRecordControl()
	  {
	  }
	}

}
