using System.Web.UI.WebControls;
using BaseClasses.Utils;

namespace testing.UI
{
	// Code behind file for the Menu_ItemVertical.ascx user control: one menu entry (not
	// highlighted) of the vertical menu. The menu wires the button's Click.
	public class Menu_ItemVertical : BaseApplicationUserControl, IMenu_ItemVertical
	{
		public LinkButton Button {
			get { return (LinkButton)MiscUtils.FindControlRecursively(this, "_Button"); }
		}
	}
}
