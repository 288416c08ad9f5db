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
            this.Init += new System.EventHandler(this.TestResultsPagination_Init);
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
      

        // Registers the handlers of the TestResultsPagination's buttons.
        protected virtual void TestResultsPagination_Init(object sender, System.EventArgs e)
        {
            this.TestResultsPagination.FirstPage.Click += new System.Web.UI.ImageClickEventHandler(this.TestResultsPagination_FirstPage_Click);
            this.TestResultsPagination.LastPage.Click += new System.Web.UI.ImageClickEventHandler(this.TestResultsPagination_LastPage_Click);
            this.TestResultsPagination.NextPage.Click += new System.Web.UI.ImageClickEventHandler(this.TestResultsPagination_NextPage_Click);
            this.TestResultsPagination.PageSizeButton.Click += new System.EventHandler(this.TestResultsPagination_PageSizeButton_Click);
            this.TestResultsPagination.PreviousPage.Click += new System.Web.UI.ImageClickEventHandler(this.TestResultsPagination_PreviousPage_Click);
        }

        protected override void BindPaginationControls()
        {
            // Set the pagination controls; with no pages, Last and Next are off and the page shows 0.
            this.TestResultsPagination.FirstPage.Enabled = ! (this.PageIndex == 0);
            this.TestResultsPagination.LastPage.Enabled = this.TotalPages > 0 && ! (this.PageIndex == this.TotalPages - 1);
            this.TestResultsPagination.NextPage.Enabled = this.TotalPages > 0 && ! (this.PageIndex == this.TotalPages - 1);
            this.TestResultsPagination.PreviousPage.Enabled = ! (this.PageIndex == 0);
            this.TestResultsPagination.CurrentPage.Text = this.TotalPages > 0 ? (this.PageIndex + 1).ToString() : "0";
            this.TestResultsPagination.PageSize.Text = this.PageSize.ToString();
            this.TestResultsPagination.TotalItems.Text = this.TotalRecords.ToString();
            this.TestResultsPagination.TotalPages.Text = this.TotalPages.ToString();
        }

        // Handler for the TestResultsPagination's First Page event.
        public virtual void TestResultsPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            this.PageIndex = 0;
            this.DataChanged = true;
        }

        // Handler for the TestResultsPagination's Last Page event: LoadData goes to the last page once it knows TotalPages.
        public virtual void TestResultsPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            this.DisplayLastPage = true;
            this.DataChanged = true;
        }

        // Handler for the TestResultsPagination's Next Page event; LoadData clamps an index past the end.
        public virtual void TestResultsPagination_NextPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            this.PageIndex += 1;
            this.DataChanged = true;
        }

        // Handler for the TestResultsPagination's PageSizeButton event: takes the typed page size and page number.
        public virtual void TestResultsPagination_PageSizeButton_Click(object sender, System.EventArgs args)
        {
            try {
                this.DataChanged = true;
                this.PageSize = System.Convert.ToInt32(this.TestResultsPagination.PageSize.Text);
                this.PageIndex = System.Convert.ToInt32(this.TestResultsPagination.CurrentPage.Text) - 1;
            }
            catch (System.Exception ex) {
                this.Page.ErrorOnPage = true;
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }

        // Handler for the TestResultsPagination's Previous Page event.
        public virtual void TestResultsPagination_PreviousPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            if (this.PageIndex > 0) {
                this.PageIndex -= 1;
                this.DataChanged = true;
            }
        }

        public velnelio.UI.IPagination TestResultsPagination
        {
            get {
                return (velnelio.UI.IPagination)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TestResultsPagination"));
            }
        }
    } // end of TestResultsTableControl
}
