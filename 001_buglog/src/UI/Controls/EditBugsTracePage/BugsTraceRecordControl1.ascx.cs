/*
 * Declares BugsTraceRecordControl1 as a subclass of BaseBugsTraceRecordControl1 that adds no
 * members, so it behaves exactly like its base.
 */
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Web.UI;
using BaseClasses.Data;
using System.Data.SqlClient;


namespace buglog.UI.Controls.EditBugsTracePage
{
  public class BugsTraceRecordControl1 : BaseBugsTraceRecordControl1
  {
  }
}
