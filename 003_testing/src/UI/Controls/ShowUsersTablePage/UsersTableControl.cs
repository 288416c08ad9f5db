using testing.Business;

namespace testing.UI.Controls.ShowUsersTablePage {
	///<summary>
	/// Summary description for UsersTableControl.
	///</summary>
	public class UsersTableControl: BaseUsersTableControl {
		/// <summary>
		/// Empty constructor; all table behaviour comes from BaseUsersTableControl.
		/// </summary>
		public UsersTableControl() {
		}
	}
}
