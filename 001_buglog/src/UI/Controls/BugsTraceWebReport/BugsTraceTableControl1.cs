/*
 * Concrete bug-trace table control with an empty constructor; all sorting, paging, loading, saving
 * and suggestion behavior comes from BaseBugsTraceTableControl1.
 */
namespace buglog.UI.Controls.BugsTraceWebReport
{
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    using BaseClasses.Data.SqlProvider;
    using BaseClasses.FetchStrategies;
    using BaseClasses.Utils;
    using buglog.Business;
    using buglog.UI;
    using buglog.UI.Controls.BugsTraceWebReport;

    using Validators = BaseClasses.Web.UI.Validators;

    public class BugsTraceTableControl1 : BaseBugsTraceTableControl1
    {
        public BugsTraceTableControl1()
        {
        }
    }
}
