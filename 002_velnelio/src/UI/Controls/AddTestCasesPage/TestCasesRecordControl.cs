/*
 * Declares an empty subclass of BaseTestCasesRecordControl that adds nothing beyond a
 * parameterless constructor.
 */
namespace velnelio.UI.Controls.AddTestCasesPage {
  
#region Class TestCasesRecordControl
////////////////////////////////////////////////////////////////////////////////
public class TestCasesRecordControl: BaseTestCasesRecordControl
{
	public TestCasesRecordControl()
	{
	}
}
#endregion

}
