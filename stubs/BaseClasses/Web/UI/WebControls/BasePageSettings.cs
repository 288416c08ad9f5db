// Stand-in for the runtime library's BaseClasses.Web.UI.WebControls.BasePageSettings: the markup control
// (ID "PageSettings") carrying page settings. AuthorizedRoles lists the roles allowed to open the page,
// separated by ';' ("NOT_ANONYMOUS" = any signed-in user; empty = everybody); BasePage.GetAuthorizedRoles
// reads it.
using System.Web.UI;

namespace BaseClasses.Web.UI.WebControls
{
    public class BasePageSettings : Control
    {
        public string AuthorizedRoles
        {
            get { return (string)this.ViewState["AuthorizedRoles"]; }
            set { this.ViewState["AuthorizedRoles"] = value; }
        }
    }
}
