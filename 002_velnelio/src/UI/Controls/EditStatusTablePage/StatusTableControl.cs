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

  }
}
