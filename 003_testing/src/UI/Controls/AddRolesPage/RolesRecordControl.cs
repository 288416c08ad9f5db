/*
 * Empty subclass of BaseRolesRecordControl, where overrides of its virtual methods such as
 * Validate can go.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using testing.Business;

namespace testing.UI.Controls.AddRolesPage
{
  public class RolesRecordControl : BaseRolesRecordControl
  {
    public RolesRecordControl()
    {
    }
  }
} // end of namespace testing.UI.Controls.AddRolesPage
