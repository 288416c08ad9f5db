/*
 * Defines UsersRecordControl as a subclass of BaseUsersRecordControl with only an empty
 * constructor.
 */
namespace testing.UI.Controls.SearchEditUsersPage
{

  public class UsersRecordControl : BaseUsersRecordControl
  {
	      public UsersRecordControl()
	  {
	  }
  }
}
