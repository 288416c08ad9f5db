using System;
using System.Web;
using System.Web.UI;

namespace velnelio.UI
{
// Code behind file for the Header.ascx User Control example:
// <example>
// <uc:Header runat="server" id="PageHeader"/>
// </example>

/// <summary>
/// The pages' header (PageHeader); its content is in the view.
/// </summary>
public class Header : BaseApplicationUserControl
{
    public Header()
    {
    }
}

}
