/*
 * Declares an empty subclass of BaseBugsTraceTableControl1, so this control behaves exactly as its
 * base class does.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Security.Principal;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using BaseClasses.Web.UI.WebControls;
using buglog.Business;

namespace buglog.UI.Controls.EditBugsTraceTablePage
{
    public class BugsTraceTableControl1 : BaseBugsTraceTableControl1
    {
    }
}
