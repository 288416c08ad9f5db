/*
 * Declares a control class with no members of its own, so all its behaviour comes from
 * BaseRolesRecordControl.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses.Utils;
using buglog.UI;

namespace buglog.UI.Controls.SelectEditRolesPage
{
	public class RolesRecordControl : BaseRolesRecordControl
	{
 		/// <summary>
 		/// The body is empty, so only the base class's parameterless constructor runs.
 		/// </summary>
 		public RolesRecordControl()
		{
		}
	}
}
