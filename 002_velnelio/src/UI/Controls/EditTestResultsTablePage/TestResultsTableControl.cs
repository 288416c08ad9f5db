#region "Using statements"    
using System;
using BaseClasses.Utils;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Data.Odbc;

using velnelio;

using Microsoft.VisualBasic;
using BaseClasses.Web.UI.WebControls;

using BaseClasses.Resources;
using ThinkSharp;


#endregion


namespace velnelio.UI.Controls.EditTestResultsTablePage
{
    /// <summary>
    /// Adds the grid's Save button; all other behaviour comes from BaseTestResultsTableControl. Virtual
    /// members there, such as LoadData and CreateWhereClause, can be overridden here.
    /// </summary>
    public class TestResultsTableControl : BaseTestResultsTableControl
    {
        public TestResultsTableControl()
        {
            this.Init += new System.EventHandler(this.TestResultsSaveButton_Init);
        }

        protected virtual void TestResultsSaveButton_Init(object sender, System.EventArgs e)
        {
            this.TestResultsSaveButton.Click += new System.Web.UI.ImageClickEventHandler(this.TestResultsSaveButton_Click);
        }

        /// <summary>
        /// The grid's Save button: saves the edited rows (and applies pending deletions) in one
        /// transaction; a re-posted save is not run again.
        /// </summary>
        public virtual void TestResultsSaveButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();
                if (!this.Page.IsPageRefresh)
                {
                    this.SaveData();
                }
                this.Page.CommitTransaction(sender);

                // Saved rows stop counting as new, and the pending deletions are cleared.
                foreach (TestResultsTableControlRow recControl in this.GetRecordControls())
                {
                    recControl.IsNewRecord = false;
                }
                this.DeletedRecordIds = null;
            }
            catch (Exception ex)
            {
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

        public System.Web.UI.WebControls.ImageButton TestResultsSaveButton
        {
            get
            {
                return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TestResultsSaveButton");
            }
        }
      
    } // end of TestResultsTableControl
}
