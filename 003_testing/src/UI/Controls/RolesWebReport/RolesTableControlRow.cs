/*
 * Concrete Roles row control; it inherits BaseRolesTableControlRow unchanged and is the type the
 * table finds in each repeater item.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Error;
using BaseClasses.Utils;
using BaseClasses.Web.UI.WebControls;
using testing.Business;

namespace testing.UI.Controls.RolesWebReport
{
	public class RolesTableControlRow : BaseRolesTableControlRow
	{		
		public RolesTableControlRow()
		{ }
	}
}
