/*
 * Concrete users record control; it inherits BaseUsersRecordControl and adds no behaviour.
 */
namespace testing.UI.Controls.SelectEditUsersPage
{
  public class UsersRecordControl : BaseUsersRecordControl
  {
		public UsersRecordControl() : base()
		{
		}
  }
}
