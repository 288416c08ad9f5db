using System.Web.UI;
using BaseClasses.Data;
using velnelio.Business;
using velnelio.Data;

namespace velnelio.UI.Controls.ShowRolesPage
{
/// <summary>
/// Customization point for BaseRolesRecordControl. It adds nothing, so all behaviour comes from the
/// base class.
/// </summary>
public class RolesRecordControl : BaseRolesRecordControl
{
      // To customize, override this method in RolesRecordControl.
      public RolesRecordControl() {
      }
    
}
      
}
