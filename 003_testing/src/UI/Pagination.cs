using System.Web.UI.WebControls;
using BaseClasses.Utils;

namespace testing.UI
{
	// Code behind file for the Pagination.ascx user control: PaginationShort plus the page
	// size box and the total item count.
	public class Pagination : PaginationShort, IPagination
	{
		public TextBox PageSize {
			get { return (TextBox)MiscUtils.FindControlRecursively(this, "_PageSize"); }
		}

		public Label TotalItems {
			get { return (Label)MiscUtils.FindControlRecursively(this, "_TotalItems"); }
		}
	}
}
