/*
 * Concrete users form control built on the base record control.
 */
using BaseClasses.Data;
using testing.Business;

namespace testing.UI.Controls.AddUsersPage
{
    public class UsersRecordControl : BaseUsersRecordControl
    {
  	  public UsersRecordControl()
	  {
	  }
	}

}
