/*
 * Shows a single role from the Roles table, picked by the Roles query-string value on the first
 * load and by the key kept in view state after that. PreRender drives the work: inside a database
 * transaction it calls LoadData to fetch the record, then DataBind to fill the user link and role
 * text. The two click handlers pass a URL template to Redirect. Redirect fills the placeholders
 * from the current record through ModifyRedirectUrl and GetRecord, then sends the browser on. An
 * exception on these paths is shown as a script alert rather than an error page.
 */
#region "Imports"

using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using buglog.Business;
using buglog.Data;

#endregion

namespace buglog.UI.Controls.ShowRolesPage
{
  #region "Class BaseRolesRecordControl"

/// <summary>
/// Record control that shows one role (?Roles= gives its key): the user it belongs to, as a link
/// to that user's page, and the role. Its edit button opens the role's edit page.
/// </summary>
public class BaseRolesRecordControl : BaseApplicationRecordControl
{
    /// <summary>
    /// Wiring the handlers in the constructor means every instance gets them, including the empty
    /// RolesRecordControl subclass.
    /// </summary>
    public BaseRolesRecordControl()
    {
        this.Init += new EventHandler(Control_Init);
        this.PreRender += new EventHandler(Control_PreRender);
    }

    protected virtual void Control_Init(object sender, System.EventArgs e)
    {
        // Handlers are attached at Init so they are in place before ASP.NET raises postback click
        // events later in the request.
        this.RolesDialogEditButton.Click += new ImageClickEventHandler(RolesDialogEditButton_Click);
        this.UserId1.Click += new EventHandler(UserId1_Click);
    }

    // Read data from database. To customize, override this method in RolesRecordControl.
    public virtual void LoadData()
    {
        // After the first DataBind the key is kept in the view state, so postbacks reload by it.
        if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
        {
            // Reloading by the stored key does not read the query string, so postbacks do not
            // depend on the Roles parameter.
            this.DataSource = (RolesRecord)RolesTable.Instance.GetRecordData(this.RecordUniqueId, false);
            return;
        }

        WhereClause wc = this.CreateWhereClause();
        // Asks for the first page with a page size of two and keeps only the first record. No
        // match throws the resource error, which PreRender turns into an alert.
        ArrayList recList = RolesTable.Instance.GetRecordList(wc.GetFilter(), null, BaseTable.MIN_PAGE_NUMBER, 2);
        if (recList.Count == 0)
        {
            throw new Exception(Page.GetResourceValue("Err:NoRecRetrieved", "buglog"));
        }
        this.DataSource = (RolesRecord)recList[0];
    }

    /// <summary>
    /// The role whose key the "Roles" URL parameter gives, as an XML key or a plain RolesID.
    /// </summary>
    public virtual WhereClause CreateWhereClause()
    {
        // Clears any inner filter left on the shared table instance, so only the clause built here
        // narrows the lookup.
        RolesTable.Instance.InnerFilter = null;
        WhereClause wc = new WhereClause();
        string recId = Page.Request.QueryString["Roles"];
        if (recId == null || recId.Length == 0)
        {
            throw new Exception(Page.GetResourceValue("Err:UrlParamMissing", "buglog").Replace("{URL}", "Roles"));
        }
        // The raw parameter is also kept in session under SelectedID.
        HttpContext.Current.Session["SelectedID"] = recId;
        // An XML key is unpacked and its RolesID value compared. Any other text is compared as the
        // RolesID itself.
        if (KeyValue.IsXmlKey(recId))
        {
            KeyValue pkValue = KeyValue.XmlToKey(recId);
            wc.iAND(RolesTable.Instance.RolesIDColumn, BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(RolesTable.Instance.RolesIDColumn).ToString());
        }
        else
        {
            wc.iAND(RolesTable.Instance.RolesIDColumn, BaseFilter.ComparisonOperator.EqualsTo, recId);
        }
        return wc;
    }

    // Populate the UI controls using the DataSource. To customize, override this method in RolesRecordControl.
    public override void DataBind()
    {
        base.DataBind();

        if (this.DataSource == null)
        {
            return;
        }

        // The user is shown by last name, the display column of the Users key.
        if (this.DataSource.UserId0Specified)
        {
            // If no user matches the id, the role's own formatted user id is shown instead of a
            // last name.
            UsersRecord user = BaseUsersTable.GetRecord(this.DataSource.UserId0.ToString(), false);
            this.UserId1.Text = user != null ? user.Format(BaseUsersTable.LastName) : this.DataSource.Format(RolesTable.Instance.UserId0Column);
        }
        else
        {
            this.UserId1.Text = RolesTable.Instance.UserId0Column.Format(RolesTable.Instance.UserId0Column.DefaultValue);
        }

        if (this.DataSource.RoleSpecified)
        {
            this.Role.Text = this.DataSource.Format(RolesTable.Instance.RoleColumn);
        }
        else
        {
            this.Role.Text = RolesTable.Instance.RoleColumn.Format(RolesTable.Instance.RoleColumn.DefaultValue);
        }
        // Empty or whitespace text becomes a non-breaking space, so the literal still renders
        // something.
        if (this.Role.Text == null || this.Role.Text.Trim().Length == 0)
        {
            this.Role.Text = "&nbsp;";
        }

        if (this.DataSource.IsCreated)
        {
            // Only a record that exists in the database stores its key. LoadData and GetRecord
            // read this XML string back on later postbacks.
            this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
        }
    }

    private void Control_PreRender(object sender, System.EventArgs e)
    {
        try
        {
            DbUtils.StartTransaction();
            // Reloads only when the page has no error and a refresh, a data change or a reset is
            // flagged. ErrorOnPage set by Redirect stops the reload.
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
            // EndTransaction is in finally, so the transaction started above ends even when
            // loading throws.
            DbUtils.EndTransaction();
        }
    }

    public virtual void RolesDialogEditButton_Click(Object sender, ImageClickEventArgs args)
    {
        this.Redirect(sender, "../Roles/EditRolesPage.aspx?Roles={PK}");
    }

    public virtual void UserId1_Click(Object sender, EventArgs args)
    {
        this.Redirect(sender, "../Users/ShowUsersPage.aspx?Users={FV:UserId}");
    }

    // Fills the url from this role and goes there; an error is shown and keeps the page.
    protected void Redirect(object sender, string url)
    {
        bool success = true;
        try
        {
            DbUtils.StartTransaction();
            // The control fills its own placeholders first, and the page then handles any that
            // remain.
            url = this.ModifyRedirectUrl(url, "", false);
            url = this.Page.ModifyRedirectUrl(url, "", false);
            Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {
            // A failure rolls back, marks the page in error and shows the message, so the browser
            // stays on this page.
            Page.RollBackTransaction(sender);
            success = false;
            Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            DbUtils.EndTransaction();
        }
        // The redirect comes after the finally, so the transaction has ended before it runs.
        // Response.Redirect's ending of the request is also not caught by the catch above.
        if (success)
        {
            Page.ShouldSaveControlsToSession = true;
            Page.Response.Redirect(url);
        }
    }

    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
        RolesRecord rec = null;
        try
        {
            // A failure to get the record is swallowed here and leaves rec null.
            rec = this.GetRecord();
        }
        catch (Exception)
        {
        }
        // A null record throws only for URLs with a brace placeholder. Other URLs go to the
        // overload with a null record.
        if (rec == null && url.IndexOf("{") >= 0)
        {
            throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "buglog"));
        }
        return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
    }

    /// <summary>
    /// Prefers the bound record, then reloads by the view-state key, and otherwise throws the
    /// resource error.
    /// </summary>
    public RolesRecord GetRecord()
    {
        if (this.DataSource != null)
        {
            return this.DataSource;
        }
        if (this.RecordUniqueId != null)
        {
            return (RolesRecord)RolesTable.Instance.GetRecordData(this.RecordUniqueId, true);
        }
        throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "buglog"));
    }

    #region "Properties"

    /// <summary>
    /// Not kept across requests: on a postback it stays null until LoadData runs, which is why
    /// GetRecord falls back to RecordUniqueId.
    /// </summary>
    public RolesRecord DataSource { get; set; }

    /// <summary>
    /// Read by PreRender to force a reload. Nothing in this class sets DataChanged or ResetData.
    /// </summary>
    public bool DataChanged { get; set; }

    public bool ResetData { get; set; }

    public string RecordUniqueId
    {
        get { return (string)this.ViewState["BaseRolesRecordControl_Rec"]; }
        set { this.ViewState["BaseRolesRecordControl_Rec"] = value; }
    }

    /// <summary>
    /// Each child accessor searches this control's tree by ID on every call, so the control must
    /// exist in the markup or the accessor returns null.
    /// </summary>
    public System.Web.UI.WebControls.Literal RolesTitle
    {
        get { return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "RolesTitle"); }
    }

    public System.Web.UI.WebControls.ImageButton RolesDialogEditButton
    {
        get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "RolesDialogEditButton"); }
    }

    public System.Web.UI.WebControls.Literal UserIDLabel
    {
        get { return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "UserIDLabel"); }
    }

    public System.Web.UI.WebControls.LinkButton UserId1
    {
        get { return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "UserId1"); }
    }

    public System.Web.UI.WebControls.Literal RoleLabel
    {
        get { return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "RoleLabel"); }
    }

    public System.Web.UI.WebControls.Literal Role
    {
        get { return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "Role"); }
    }

    /// <summary>
    /// Hides the base Page with a typed one so members such as ErrorOnPage, GetResourceValue and
    /// the transaction calls can be used.
    /// </summary>
    public new BaseApplicationPage Page
    {
        get { return (BaseApplicationPage)base.Page; }
    }

    #endregion
}

  #endregion

  #region "Class RolesRecordControl"

/// <summary>
/// Control RolesRecordControl ID=RolesRecordControl. A place for custom code; the logic is in
/// BaseRolesRecordControl.
/// </summary>
public class RolesRecordControl : BaseRolesRecordControl
{
}

  #endregion
}
