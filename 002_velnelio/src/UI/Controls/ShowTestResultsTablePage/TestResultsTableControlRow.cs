namespace velnelio.UI.Controls.ShowTestResultsTablePage {
  
#region "TestResultsTableControlRow Class"
////////////////////////////////////////////////////////////////////////////////
// velnelio.UI.Controls.ShowTestResultsTablePage.TestResultsTableControlRow
////////////////////////////////////////////////////////////////////////////////
public class TestResultsTableControlRow: BaseTestResultsTableControlRow
{
	#region "Event Handlers"

	#endregion

}
#endregion

}
