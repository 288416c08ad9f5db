using System.Web.UI.WebControls;
using BaseClasses.Utils;

namespace testing.UI
{
	// Code behind file for the PaginationShort.ascx user control: first/previous/next/last
	// buttons, the current page box and the page count. The table or record control that
	// holds it wires the buttons and sets the texts.
	public class PaginationShort : BaseApplicationUserControl, IPaginationShort, BaseClasses.Web.UI.WebControls.IPaginationShort
	{
		public ImageButton FirstPage {
			get { return (ImageButton)MiscUtils.FindControlRecursively(this, "_FirstPage"); }
		}

		public ImageButton PreviousPage {
			get { return (ImageButton)MiscUtils.FindControlRecursively(this, "_PreviousPage"); }
		}

		public ImageButton NextPage {
			get { return (ImageButton)MiscUtils.FindControlRecursively(this, "_NextPage"); }
		}

		public ImageButton LastPage {
			get { return (ImageButton)MiscUtils.FindControlRecursively(this, "_LastPage"); }
		}

		public TextBox CurrentPage {
			get { return (TextBox)MiscUtils.FindControlRecursively(this, "_CurrentPage"); }
		}

		public Label TotalPages {
			get { return (Label)MiscUtils.FindControlRecursively(this, "_TotalPages"); }
		}

		public LinkButton PageSizeButton {
			get { return (LinkButton)MiscUtils.FindControlRecursively(this, "_PageSizeButton"); }
		}
	}
}
