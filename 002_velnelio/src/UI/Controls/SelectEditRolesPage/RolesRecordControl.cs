#region "Imports"

using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.Common;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using velnelio.Business;
using velnelio.Data;

#endregion

namespace velnelio.UI.Controls.SelectEditRolesPage
{
/// <summary>
/// Customisation layer over BaseRolesRecordControl. Overriding its virtual methods here changes
/// loading, binding, validation or saving.
/// </summary>
public class RolesRecordControl : BaseRolesRecordControl
{
public RolesRecordControl()
{
    this.Init += new System.EventHandler(this.RolesSaveButton_Init);
}

protected virtual void RolesSaveButton_Init(object sender, System.EventArgs e)
{
    this.RolesSaveButton.Click += new System.Web.UI.ImageClickEventHandler(this.RolesSaveButton_Click);
}

/// <summary>
/// The Save button: saves the shown record in one transaction; a re-posted save is not run again.
/// </summary>
public virtual void RolesSaveButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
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

public System.Web.UI.WebControls.ImageButton RolesSaveButton
{
    get
    {
        return (System.Web.UI.WebControls.ImageButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesSaveButton");
    }
}
        // The BaseRolesRecordControl implements the LoadData, DataBind and other
        // methods to load and display the data in a table control.

        // This is the ideal place to add your code customizations. For example, you can override the LoadData, 
        // CreateWhereClause, DataBind, SaveData, GetUIData, and Validate methods.

}

}

namespace velnelio.Business
{
    [Serializable]
  public class TestResultsRecord : BaseTestResultsRecord
  {
  }
}
