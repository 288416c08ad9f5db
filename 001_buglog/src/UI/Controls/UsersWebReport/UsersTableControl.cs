using System;
using System.Web.UI;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using buglog.Business;

namespace buglog.UI.Controls.UsersWebReport
{
  #region "Class BaseUsersTableControl"

/// <summary>
/// Table control of the users web report, ID=UsersTableControl: every user, by last name, one
/// row each (Repeater UsersTableControlRepeater, rows UsersTableControlRow). Rows that change
/// their data set DataChanged/ResetData, and PreRender then reloads the report.
/// </summary>
public class BaseUsersTableControl : BaseApplicationTableControl
{
    public BaseUsersTableControl()
    {
        this.PreRender += new EventHandler(Control_PreRender);
    }

    // To customize, override this method in UsersTableControl.
    public virtual void LoadData()
    {
        UsersTable.Instance.InnerFilter = null;
        WhereClause wc = new WhereClause();
        OrderBy orderBy = new OrderBy(false, true);
        orderBy.Add(BaseUsersTable.LastName, OrderByItem.OrderDir.Asc);
        this.DataSource = BaseUsersTable.GetRecords(wc, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
    }

    /// <summary>
    /// Shows the count and binds one row per record.
    /// </summary>
    public override void DataBind()
    {
        base.DataBind();

        if (this.DataSource == null)
        {
            return;
        }

        Label totalItems = (Label)MiscUtils.FindControlRecursively(this, "UsersTotalItems");
        if (totalItems != null)
        {
            totalItems.Text = this.DataSource.Length.ToString();
        }

        Repeater rep = (Repeater)this.FindControl("UsersTableControlRepeater");
        rep.DataSource = this.DataSource;
        rep.DataBind();

        // Row controls are matched to DataSource by position.
        int i = 0;
        foreach (RepeaterItem repItem in rep.Items)
        {
            UsersTableControlRow recControl = (UsersTableControlRow)repItem.FindControl("UsersTableControlRow");
            recControl.DataSource = this.DataSource[i];
            recControl.DataBind();
            i++;
        }
    }

    private void Control_PreRender(object sender, EventArgs e)
    {
        try
        {
            DbUtils.StartTransaction();
            if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
            {
                this.LoadData();
                this.DataBind();
            }
        }
        catch (Exception ex)
        {
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            DbUtils.EndTransaction();
        }
    }

    public UsersRecord[] DataSource { get; set; }

    public bool DataChanged { get; set; }

    // Store reseting data in current page.
    public bool ResetData { get; set; }

    public new BaseApplicationPage Page
    {
        get { return (BaseApplicationPage)base.Page; }
    }
}

  #endregion

  #region "Class UsersTableControl"

/// <summary>
/// A place for custom code; the logic is in BaseUsersTableControl.
/// </summary>
public class UsersTableControl : BaseUsersTableControl
{
}

  #endregion
}
