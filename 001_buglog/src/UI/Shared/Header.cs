using System.Web.UI;

namespace buglog.UI
{
	// Code behind file for the Header.ascx User Control:
	// <uc:Header runat="server" id="PageHeader"/>
	// The pages use none of its members; its content is the markup.
	public class Header : UserControl
	{
	}
}
