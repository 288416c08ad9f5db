namespace velnelio.UI.Controls.AddRolesPage
{
	
  /// <summary>
  /// Declares no members, so it behaves exactly as BaseRolesRecordControl. Overriding its virtual
  /// methods here, such as Validate or CreateWhereClause, changes load, save and lookup behaviour.
  /// </summary>
  public class RolesRecordControl : BaseRolesRecordControl
	{
		// The RolesRecordControl class is defined in code-behind files in order to
		// implement a set of user-defined methods that define the content and
		// event handling of the RolesRecordControl control.
		//
		// When you design code for these custom methods, please keep in mind that
		// this code must interact with other aspects of the control.
		// The particular names and structures of controls in the HTML layout file
		// must be preserved and are referenced from the code-behind files.		
		// In addition, the content of custom methods must be designed to interact
		// appropriately with parent objects in the containment hierarchy,
		// such as the Web page that contains the control and any container
		// controls that may contain this control.

		
		
		public RolesRecordControl()
		{
		}
	}
}
