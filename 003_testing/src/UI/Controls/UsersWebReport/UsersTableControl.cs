namespace testing.UI.Controls.UsersWebReport {
  
  
	///<summary>
	/// The default "Entity" UI Table Controller class.
	///</summary>
	public class UsersTableControl : BaseUsersTableControl {
		/// <summary>
		/// Empty constructor defers all initialization to BaseUsersTableControl.
		/// </summary>
		public UsersTableControl() : base() {
		}
	}
}
