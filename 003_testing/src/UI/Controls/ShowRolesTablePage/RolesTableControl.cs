using testing.Business;

namespace testing.UI.Controls.ShowRolesTablePage
{
  /// <summary>
  /// This class adds nothing; all behaviour comes from BaseRolesTableControl.
  /// </summary>
  public class RolesTableControl : BaseRolesTableControl
  {
  }
  
}
