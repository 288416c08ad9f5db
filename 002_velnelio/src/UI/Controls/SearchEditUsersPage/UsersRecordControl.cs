/*
 * Declares a users record control that adds no members and takes all its behavior from
 * BaseUsersRecordControl.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

// Import Namespaces
using velnelio.Data;
using velnelio.Business;
using velnelio.UI;

namespace velnelio.UI.Controls.SearchEditUsersPage
{
	public class UsersRecordControl : BaseUsersRecordControl
	{
		/// <summary>
		/// Does nothing itself, though the base class's parameterless constructor still runs first.
		/// </summary>
		public UsersRecordControl()
		{
		}
	}
}
