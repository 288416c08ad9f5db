namespace velnelio.UI.Controls.EditStatusTablePage {
  using System.Web.UI.WebControls;
  
  using BaseClasses;
  using BaseClasses.Utils;


  /// <summary>
  /// This class adds the grid's Save button; loading, paging, session and view-state handling, deferred
  /// deletion and saving all come unchanged from BaseStatusTableControl; override its virtual
  /// methods here to change that behavior.
  /// </summary>
  public class StatusTableControl : BaseStatusTableControl {
    // The BaseStatusTableControl implements code for a ASP.NET user control 
    // that participates in a two-part dynamic generation of a HTML fragment.
    // In the first part, an instance of a ASP.NET template user control class derived from this 
    // class is statically created on the page.
    // In the second part, during Page.Load, this instance is repopulated with data from a 
    // database, and a UI for it is dynamically generated. The UI generation for this instance is directed by
    // the ASPX template associated statically with this class.
    //
    // This class provides the following:
    //
    //
    // * An event handler for the static part of the instance that initializes it.
    // * An event handler that triggers the dynamic part of the instance to populate itself from the database.
    // * Miscellaneous housekeeping code to support incremental updating of an instance and its UI
    //   within the context of the two-part dynamic generation.
    // * Methods and properties of general interest.

    public StatusTableControl() {
      this.Init += new System.EventHandler(this.StatusSaveButton_Init);
      this.Init += new System.EventHandler(this.StatusPagination_Init);
    }

    protected virtual void StatusSaveButton_Init(object sender, System.EventArgs e) {
      this.StatusSaveButton.Click += new System.Web.UI.ImageClickEventHandler(this.StatusSaveButton_Click);
    }

    /// <summary>
    /// The grid's Save button: saves the edited rows (and applies pending deletions) in one
    /// transaction; a re-posted save is not run again.
    /// </summary>
    public virtual void StatusSaveButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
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
            foreach (StatusTableControlRow recControl in this.GetRecordControls())
            {
                recControl.IsNewRecord = false;
            }
            this.DeletedRecordIds = null;
        }
        catch (System.Exception ex)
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

    public System.Web.UI.WebControls.ImageButton StatusSaveButton
    {
        get
        {
            return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "StatusSaveButton");
        }
    }


        // Registers the handlers of the StatusPagination's buttons.
        protected virtual void StatusPagination_Init(object sender, System.EventArgs e)
        {
            this.StatusPagination.FirstPage.Click += new System.Web.UI.ImageClickEventHandler(this.StatusPagination_FirstPage_Click);
            this.StatusPagination.LastPage.Click += new System.Web.UI.ImageClickEventHandler(this.StatusPagination_LastPage_Click);
            this.StatusPagination.NextPage.Click += new System.Web.UI.ImageClickEventHandler(this.StatusPagination_NextPage_Click);
            this.StatusPagination.PageSizeButton.Click += new System.EventHandler(this.StatusPagination_PageSizeButton_Click);
            this.StatusPagination.PreviousPage.Click += new System.Web.UI.ImageClickEventHandler(this.StatusPagination_PreviousPage_Click);
        }

        protected override void BindPaginationControls()
        {
            // Set the pagination controls; with no pages, Last and Next are off and the page shows 0.
            this.StatusPagination.FirstPage.Enabled = ! (this.PageIndex == 0);
            this.StatusPagination.LastPage.Enabled = this.TotalPages > 0 && ! (this.PageIndex == this.TotalPages - 1);
            this.StatusPagination.NextPage.Enabled = this.TotalPages > 0 && ! (this.PageIndex == this.TotalPages - 1);
            this.StatusPagination.PreviousPage.Enabled = ! (this.PageIndex == 0);
            this.StatusPagination.CurrentPage.Text = this.TotalPages > 0 ? (this.PageIndex + 1).ToString() : "0";
            this.StatusPagination.PageSize.Text = this.PageSize.ToString();
            this.StatusPagination.TotalItems.Text = this.TotalRecords.ToString();
            this.StatusPagination.TotalPages.Text = this.TotalPages.ToString();
        }

        // Handler for the StatusPagination's First Page event.
        public virtual void StatusPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            this.PageIndex = 0;
            this.DataChanged = true;
        }

        // Handler for the StatusPagination's Last Page event: LoadData goes to the last page once it knows TotalPages.
        public virtual void StatusPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            this.DisplayLastPage = true;
            this.DataChanged = true;
        }

        // Handler for the StatusPagination's Next Page event; LoadData clamps an index past the end.
        public virtual void StatusPagination_NextPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            this.PageIndex += 1;
            this.DataChanged = true;
        }

        // Handler for the StatusPagination's PageSizeButton event: takes the typed page size and page number.
        public virtual void StatusPagination_PageSizeButton_Click(object sender, System.EventArgs args)
        {
            try {
                this.DataChanged = true;
                this.PageSize = System.Convert.ToInt32(this.StatusPagination.PageSize.Text);
                this.PageIndex = System.Convert.ToInt32(this.StatusPagination.CurrentPage.Text) - 1;
            }
            catch (System.Exception ex) {
                this.Page.ErrorOnPage = true;
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }

        // Handler for the StatusPagination's Previous Page event.
        public virtual void StatusPagination_PreviousPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            if (this.PageIndex > 0) {
                this.PageIndex -= 1;
                this.DataChanged = true;
            }
        }

        public velnelio.UI.IPagination StatusPagination
        {
            get {
                return (velnelio.UI.IPagination)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StatusPagination"));
            }
        }
  }
}
