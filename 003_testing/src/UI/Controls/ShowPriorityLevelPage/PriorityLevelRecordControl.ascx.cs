using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlTypes;
using Microsoft.VisualBasic;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using BaseClasses.Web.UI.WebControls;
using testing.Business;
using testing.Data;
using testing.UI;
using testing.UI.Controls.ShowPriorityLevelPage;

namespace testing.UI.Controls.ShowPriorityLevelPage
{
//  
// User interface for the PriorityLevelRecord record.
// 
public class PriorityLevelRecordControl : BasePriorityLevelRecordControl
{       
} // End of PriorityLevelRecordControl

}
