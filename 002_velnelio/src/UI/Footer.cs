using System;
using System.Web;
using System.Web.UI;

namespace velnelio.UI
{
// Code behind file for the Footer.ascx User Control example:
// <example>
// <uc:Footer runat="server" id="PageFooter"/>
// </example>

/// <summary>
/// The pages' footer (PageFooter); its content is in the view.
/// </summary>
public class Footer : BaseApplicationUserControl
{
    public Footer()
    {
    }
}

}
