/*
 * Adds a Save image button to the test result record control. At Init the button is found among
 * the child controls and its Click is wired to a handler that runs SaveData inside a database
 * transaction. Success commits; any exception rolls back, flags the page as in error and shows the
 * message as a script alert.
 */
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
		public TestResultsRecordControl()
		{
		    this.Init += new System.EventHandler(this.TestResultsSaveButton_Init);
		}

		protected virtual void TestResultsSaveButton_Init(object sender, System.EventArgs e)
		{
		    this.TestResultsSaveButton.Click += new System.Web.UI.ImageClickEventHandler(this.TestResultsSaveButton_Click);
		}

		/// <summary>
		/// The Save button: saves the shown record in one transaction; a re-posted save is not run again.
		/// </summary>
		public virtual void TestResultsSaveButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
		{
		    try
		    {
		        BaseClasses.Utils.DbUtils.StartTransaction();
		        if (!this.Page.IsPageRefresh)
		        {
		            // SaveData reloads the record and throws if its checksum differs from the
		            // stored one, so a concurrent edit ends in the catch below.
		            this.SaveData();
		        }
		        this.Page.CommitTransaction(sender);
		    }
		    catch (System.Exception ex)
		    {
		        this.Page.RollBackTransaction(sender);
		        // Setting ErrorOnPage stops the base PreRender from reloading and rebinding, so
		        // the user's entered text stays shown.
		        this.Page.ErrorOnPage = true;
		        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
		    }
		    finally
		    {
		        // Runs on both paths, after the commit or after the rollback.
		        BaseClasses.Utils.DbUtils.EndTransaction();
		    }
		}

		public System.Web.UI.WebControls.ImageButton TestResultsSaveButton
		{
		    get
		    {
		        return (System.Web.UI.WebControls.ImageButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TestResultsSaveButton");
		    }
		}



		#endregion  //End of customizable content

	}
}
