/*
 * Declares BugsTraceTableControl1 as an empty subclass of BaseBugsTraceTableControl1, so it adds
 * no members and every behavior of this control is inherited from that base class.
 */
namespace buglog.UI.Controls.ShowBugsTraceTablePage
{
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using buglog;
using buglog.Business;
using buglog.Data;
using BaseClasses;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses.Utils;
using Register = BaseClasses.Web.UI.Register;
using OptionList = BaseClasses.Web.UI.WebControls.OptionList;
using CheckBoxList = BaseClasses.Web.UI.WebControls.CheckBoxList;

public class BugsTraceTableControl1 : BaseBugsTraceTableControl1
{
}
}
