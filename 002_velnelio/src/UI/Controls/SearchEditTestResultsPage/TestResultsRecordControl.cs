namespace velnelio.UI.Controls.SearchEditTestResultsPage
{

#region "Section 1: Place your customizations here."



#endregion  //End of customizable content

	/// <summary>
	/// TestResultsRecordControl.
	/// </summary>
	public class TestResultsRecordControl : BaseTestResultsRecordControl
	{
		#region "Section 2: Place your customizations here."



		#endregion  //End of customizable content

	}
}
