using testing.Business;

namespace testing.UI.Controls.LargeListSelector
{
  /// <summary>
  /// Base class for one item row (value and display text) of the large list selector, the popup
  /// in which a value for a foreign-key field is picked. Its link and texts are set in markup.
  /// Do not modify this class. Instead override any method in ItemsTableRecordControl.
  /// </summary>
  public class BaseItemsTableRecordControl : BaseApplicationRecordControl
  {
  }
  
}
