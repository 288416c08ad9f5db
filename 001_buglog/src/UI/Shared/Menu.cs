using System.Web.UI;

namespace buglog.UI
{
	// Code behind file for the Menu.ascx User Control:
	// <uc:Menu runat="server" id="MenuV"/>
	// Declared in buglog.UI so that the pages' unqualified Menu fields bind to it rather than to
	// System.Web.UI.WebControls.Menu. The pages use none of its members; its content is the markup.
	public class Menu : UserControl
	{
	}
}
