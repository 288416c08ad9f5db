/*
 * Decides which site map nodes the current request may see: a node that lists no roles is open to
 * everyone, and any other node is checked against the user's role membership.
 */
namespace testing.UI
{
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.Caching;
using System.Web.UI.WebControls;


using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Web;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Resources;

using testing.Business;
using testing.Data;

public class MenuXmlSiteMapProvider : System.Web.XmlSiteMapProvider {
 public override bool IsAccessibleToUser(HttpContext context, SiteMapNode node) {
      // An empty Roles collection returns early, before any role lookup runs.
      if (node.Roles.Count == 0) {
          return true;
      } else {
        return BaseClasses.Utils.SecurityControls.IsUserInRole(context, node.Roles);
      }
 }
}
}
