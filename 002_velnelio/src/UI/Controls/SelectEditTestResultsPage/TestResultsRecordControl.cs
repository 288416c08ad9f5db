#region "Using statements"    

using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml.XPath;

using BaseClasses;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses.Utils;

using velnelio.Business;
using velnelio.UI;

#endregion


namespace velnelio.UI.Controls.SelectEditTestResultsPage
{
#region "Section 1: Place your customizations here"

    
/// <summary>
/// Adds nothing to BaseTestResultsRecordControl, so every load, bind, save and delete step comes
/// from the base class; overrides placed here replace the base behaviour for this page.
/// </summary>
public class TestResultsRecordControl : BaseTestResultsRecordControl
{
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
            this.SaveData();
        }
        this.Page.CommitTransaction(sender);
    }
    catch (System.Exception ex)
    {
        this.Page.RollBackTransaction(sender);
        this.Page.ErrorOnPage = true;
        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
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

      // The BaseTestResultsRecordControl implements the LoadData, DataBind and other
      // methods to load and display the data in a table control.

      // This is the ideal place to add your code customizations. For example, you can override the LoadData, 
      // CreateWhereClause, DataBind, SaveData, GetUIData, and Validate methods.
      
}

    
#endregion

}
