using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace testing.UI.Controls.EditPriorityLevelTablePage
{
#region "Section 1: Place your customizations here."

    
/// <summary>
/// An empty subclass; all behaviour comes from BasePriorityLevelTableControl until methods are
/// overridden here.
/// </summary>
public class PriorityLevelTableControl : BasePriorityLevelTableControl
{
      // To customize, override methods defined in the base class.
    
}
    

#endregion



}
