/*
 * Filters site-map nodes per user: a node with no roles is open to all; otherwise
 * SecurityControls.IsUserInRole decides from its roles.
 */
using System.Web;
using System.Web.UI;
using BaseClasses.Utils;

namespace velnelio.UI
{
	public class MenuXmlSiteMapProvider : XmlSiteMapProvider
	{
		public override bool IsAccessibleToUser(HttpContext context, System.Web.SiteMapNode node)
		{
			if (node.Roles.Count == 0)
			{
				return true;
			}

			return SecurityControls.IsUserInRole(context, node.Roles);
		}
	}
}
