/*
 * An empty subclass of BaseBugsTraceRecordControl1 that adds nothing of its own.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace buglog.UI.Controls.AddBugsTracePage
{
    public class BugsTraceRecordControl1:BaseBugsTraceRecordControl1
    {
        public BugsTraceRecordControl1()
        {
           
        }
    }
  
}
