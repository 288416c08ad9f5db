using System;
using System.Web;
using System.Web.UI;

namespace velnelio.UI
{
// Code behind file for the Menu.ascx User Control example:
// <example>
// <uc:Menu runat="server" id="MenuV"/>
// </example>

/// <summary>
/// The pages' menu (MenuV); its content is in the view.
/// </summary>
public class Menu : BaseApplicationUserControl
{
    public Menu()
    {
    }
}

}
