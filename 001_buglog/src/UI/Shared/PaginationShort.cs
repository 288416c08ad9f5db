using System.Web.UI;
using System.Web.UI.WebControls;
using BaseClasses.Utils;

namespace buglog.UI
{
	// Code behind file for the PaginationShort.ascx User Control:
	// <uc:PaginationShort runat="server" id="BugsTracePagination1"/>
	// The record control that holds it wires the buttons and fills the boxes.
	public class PaginationShort : UserControl, IPaginationShort
	{
		public ImageButton FirstPage
		{
			get { return (ImageButton)MiscUtils.FindControlRecursively(this, "_FirstPage"); }
		}

		public ImageButton PreviousPage
		{
			get { return (ImageButton)MiscUtils.FindControlRecursively(this, "_PreviousPage"); }
		}

		public ImageButton NextPage
		{
			get { return (ImageButton)MiscUtils.FindControlRecursively(this, "_NextPage"); }
		}

		public ImageButton LastPage
		{
			get { return (ImageButton)MiscUtils.FindControlRecursively(this, "_LastPage"); }
		}

		public LinkButton PageSizeButton
		{
			get { return (LinkButton)MiscUtils.FindControlRecursively(this, "_PageSizeButton"); }
		}

		public TextBox CurrentPage
		{
			get { return (TextBox)MiscUtils.FindControlRecursively(this, "_CurrentPage"); }
		}

		public Label TotalPages
		{
			get { return (Label)MiscUtils.FindControlRecursively(this, "_TotalPages"); }
		}
	}
}
