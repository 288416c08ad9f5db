using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses.Utils;
using BaseClasses;
using BaseClasses.Web;
using BaseClasses.Data;
using BaseClasses.Web.UI.WebControls;
using velnelio.Business;

  namespace velnelio.UI.Controls.SelectEditPriorityLevelPage
{
  
// The following class extends the BasePriorityLevelRecordControl
// class to implement the Web user control.
public class PriorityLevelRecordControl : BasePriorityLevelRecordControl
{
}

} // namespace velnelio.UI.Controls.SelectEditPriorityLevelPage
