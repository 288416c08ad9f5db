namespace testing.UI.Controls.SearchEditBugsSummaryPage
{
	
  /// <summary>
  /// Declares no members of its own, so all behaviour comes from BaseBugsSummaryRecordControl.
  /// Custom overrides belong in this class.
  /// </summary>
  public class BugsSummaryRecordControl : BaseBugsSummaryRecordControl
	{
		// The BugsSummaryRecordControl class is defined in code-behind files in order to
		// implement a set of user-defined methods that define the content and
		// event handling of the BugsSummaryRecordControl control.
		//
		// When you design code for these custom methods, please keep in mind that
		// this code must interact with other aspects of the control.
		// The particular names and structures of controls in the HTML layout file
		// must be preserved and are referenced from the code-behind files.		
		// In addition, the content of custom methods must be designed to interact
		// appropriately with parent objects in the containment hierarchy,
		// such as the Web page that contains the control and any container
		// controls that may contain this control.

		
		
		public BugsSummaryRecordControl()
		{
		}
	}
}
