using testing.Business;

namespace testing.UI.Controls.ShowPriorityLevelTablePage
{
  /// <summary>
  /// This class adds nothing; all behaviour comes from BasePriorityLevelTableControl.
  /// </summary>
  public class PriorityLevelTableControl : BasePriorityLevelTableControl
  {
  }
  
}
