/*
 * Adds Save button handling to the priority level record control. The constructor hooks the
 * control's Init event, and the Init handler attaches the click handler to the image button found
 * by id. A click runs SaveData inside a database transaction: the transaction is committed on
 * success, or rolled back with the exception message shown as a browser alert.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses.Utils;
using BaseClasses;
using BaseClasses.Web;
using BaseClasses.Data;
using BaseClasses.Web.UI.WebControls;
using velnelio.Business;

  namespace velnelio.UI.Controls.SelectEditPriorityLevelPage
{
  
// The following class extends the BasePriorityLevelRecordControl
// class to implement the Web user control.
public class PriorityLevelRecordControl : BasePriorityLevelRecordControl
{
public PriorityLevelRecordControl()
{
    this.Init += new System.EventHandler(this.PriorityLevelSaveButton_Init);
}

protected virtual void PriorityLevelSaveButton_Init(object sender, System.EventArgs e)
{
    // The button is looked up by id through FindControlRecursively each time the property is read,
    // so the handler can only be attached once the child controls exist, which is why this runs at
    // Init.
    this.PriorityLevelSaveButton.Click += new System.Web.UI.ImageClickEventHandler(this.PriorityLevelSaveButton_Click);
}

/// <summary>
/// The Save button: saves the shown record in one transaction; a re-posted save is not run again.
/// </summary>
public virtual void PriorityLevelSaveButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
{
    try
    {
        BaseClasses.Utils.DbUtils.StartTransaction();
        // On a re-posted request only SaveData is skipped; the transaction is still started and
        // committed.
        if (!this.Page.IsPageRefresh)
        {
            this.SaveData();
        }
        this.Page.CommitTransaction(sender);
    }
    catch (System.Exception ex)
    {
        // The rollback comes before the page is flagged, so nothing SaveData wrote is committed.
        // The exception message becomes the alert text.
        this.Page.RollBackTransaction(sender);
        this.Page.ErrorOnPage = true;
        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
        // EndTransaction runs on both paths, after either the commit or the rollback.
        BaseClasses.Utils.DbUtils.EndTransaction();
    }
}

public System.Web.UI.WebControls.ImageButton PriorityLevelSaveButton
{
    get
    {
        return (System.Web.UI.WebControls.ImageButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "PriorityLevelSaveButton");
    }
}
}

} // namespace velnelio.UI.Controls.SelectEditPriorityLevelPage
