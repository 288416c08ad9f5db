/*
 * Declares RolesRecordControl, which adds only an empty constructor to BaseRolesRecordControl, so
 * all of its behaviour comes from that base class.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BaseClasses;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses.Utils;

using testing.Business;
using testing.Data;
using testing.UI;

namespace testing.UI.Controls.SelectEditRolesPage
{
public class RolesRecordControl : BaseRolesRecordControl
{
        

    public RolesRecordControl()
    {

    }
}

  
}
