/*
 * Edits the roles table one record at a time, with the pager index doubling as the record's
 * position in key order. The constructor hooks the page lifecycle: Init attaches the button
 * handlers and Load adds the delete confirmation. PreRender later runs the one LoadData and
 * DataBind of the request. Each handler works inside a DbUtils transaction, saving or deleting and
 * then moving PageIndex or setting DataChanged or ResetData to ask for that reload. IsNewRecord,
 * CheckSum, PageIndex and RecordUniqueId live in view state across postbacks. The CheckSum
 * captured at bind time lets SaveData detect a concurrent edit.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using buglog.Business;

namespace buglog.UI.Controls.SelectEditRolesPage
{
/// <summary>
/// The generated base of RolesRecordControl: browses and edits the roles one per page (short
/// pager RolesPagination; moving saves the shown role), with New (the edit page, empty), Delete
/// and Save buttons. Handlers only set flags, and PreRender does the loading.
/// </summary>
public class BaseRolesRecordControl : BaseApplicationRecordControl
{
    public BaseRolesRecordControl()
    {
        // Subscribing here ties the handlers to this instance before any lifecycle event fires.
        this.Init += new EventHandler(Control_Init);
        this.Load += new EventHandler(Control_Load);
        this.PreRender += new EventHandler(Control_PreRender);
    }

    protected virtual void Control_Init(object sender, EventArgs e)
    {
        // The pager and button properties search the control tree by id, so these controls must
        // exist in the markup under these ids.
        this.RolesPagination.FirstPage.Click += new ImageClickEventHandler(RolesPagination_FirstPage_Click);
        this.RolesPagination.PreviousPage.Click += new ImageClickEventHandler(RolesPagination_PreviousPage_Click);
        this.RolesPagination.NextPage.Click += new ImageClickEventHandler(RolesPagination_NextPage_Click);
        this.RolesPagination.LastPage.Click += new ImageClickEventHandler(RolesPagination_LastPage_Click);
        this.RolesNewButton.Click += new ImageClickEventHandler(RolesNewButton_Click);
        this.RolesDeleteButton.Click += new ImageClickEventHandler(RolesDeleteButton_Click);
        this.RolesSaveButton.Click += new ImageClickEventHandler(RolesSaveButton_Click);
    }

    protected virtual void Control_Load(object sender, EventArgs e)
    {
        // Returning false from the browser confirm cancels the postback, so
        // RolesDeleteButton_Click never runs when the user declines.
        this.RolesDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "buglog") + "'));");
    }

    /// <summary>
    /// Loads the role at PageIndex (roles in key order); a new, empty role when there is none.
    /// </summary>
    public virtual void LoadData()
    {
        // Clears InnerFilter so the count and the list query below are both run with only the
        // empty WhereClause.
        RolesTable.Instance.InnerFilter = null;
        WhereClause wc = new WhereClause();
        // With one role per page the record count is the page count, for example 5 roles give
        // TotalPages 5 and valid indexes 0 to 4.
        this.TotalPages = (int)RolesTable.Instance.GetRecordListCount(wc.GetFilter(), null);
        // The upper clamp runs first so an empty table ends at 0, not -1: with 0 roles, 7 becomes
        // -1 and then 0; with 5 roles, int.MaxValue from the Last button becomes 4.
        if (this.PageIndex >= this.TotalPages)
            this.PageIndex = this.TotalPages - 1;
        if (this.PageIndex < 0)
            this.PageIndex = 0;
        // Ordering by RolesID keeps an index pointing at the same role between requests, as long
        // as no roles are added or removed.
        OrderBy orderBy = new OrderBy(false, true);
        orderBy.Add(RolesTable.Instance.RolesIDColumn, OrderByItem.OrderDir.Asc);
        ArrayList recList = RolesTable.Instance.GetRecordList(wc.GetFilter(), orderBy, this.PageIndex, 1);
        // With no roles the form shows an unsaved record, which SaveData would insert, and the
        // stale key is dropped so Delete and GetRecord cannot reach an old row.
        if (recList.Count == 0)
        {
            this.DataSource = new RolesRecord();
            this.RecordUniqueId = null;
            return;
        }
        this.DataSource = (RolesRecord)RolesTable.Instance.GetRecordData(((RolesRecord)recList[0]).GetID().ToXmlString(), true);
    }

    public override void DataBind()
    {
        base.DataBind();
        if (this.DataSource == null)
        {
            return;
        }
        // The checksum is only taken when none is held, so the value from the first bind survives
        // postbacks and SaveData compares against it; SaveData clears it so the next bind records
        // the fresh one.
        if (this.DataSource.GetCheckSumValue() != null && (this.CheckSum == null || this.CheckSum.Trim().Length == 0))
        {
            this.CheckSum = this.DataSource.GetCheckSumValue().Value;
        }
        // For example, at PageIndex 0 of 3 First and Previous are off while Next and Last are on;
        // with 0 roles all four are off and the current page shows "0".
        this.RolesPagination.FirstPage.Enabled = this.PageIndex > 0;
        this.RolesPagination.PreviousPage.Enabled = this.PageIndex > 0;
        this.RolesPagination.NextPage.Enabled = this.PageIndex < this.TotalPages - 1;
        this.RolesPagination.LastPage.Enabled = this.PageIndex < this.TotalPages - 1;
        this.RolesPagination.CurrentPage.Text = this.TotalPages > 0 ? (this.PageIndex + 1).ToString() : "0";
        this.RolesPagination.TotalPages.Text = this.TotalPages.ToString();

        // Selection falls back from the stored user to the column default for an unsaved record,
        // otherwise nothing; the list holds at most 100 users.
        if (this.DataSource.UserId0Specified)
            this.PopulateUserId1DropDownList(this.DataSource.UserId0.ToString(), 100);
        else if (!this.DataSource.IsCreated)
            this.PopulateUserId1DropDownList(RolesTable.Instance.UserId0Column.DefaultValue, 100);
        else
            this.PopulateUserId1DropDownList(null, 100);
        if (this.DataSource.RoleSpecified)
            this.Role.Text = this.DataSource.Format(RolesTable.Instance.RoleColumn);
        else
            this.Role.Text = RolesTable.Instance.RoleColumn.Format(RolesTable.Instance.RoleColumn.DefaultValue);

        // IsNewRecord and RecordUniqueId come from the bound record, and Delete, GetRecord and the
        // redirect logic rely on them.
        this.IsNewRecord = true;
        if (this.DataSource.IsCreated)
        {
            this.IsNewRecord = false;
            this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
        }
    }

    public virtual void Delete()
    {
        // An unsaved record has nothing to delete. After a delete PageIndex is kept and the
        // PreRender reload clamps it if the last role went.
        if (this.IsNewRecord)
            return;
        RolesTable.Instance.DeleteOneRecord(KeyValue.XmlToKey(this.RecordUniqueId));
        this.RecordUniqueId = null;
        this.DataChanged = true;
        this.ResetData = true;
    }

    // Saves the shown role before the pager moves; a refresh of the page saves nothing.
    public virtual void SaveDataOnPage()
    {
        if (!this.Page.IsPageRefresh)
        {
            this.SaveData();
        }
    }

    public virtual void RolesPagination_FirstPage_Click(object sender, ImageClickEventArgs args)
    {
        try
        {
            // Shared handler pattern: a failure rolls back, and ErrorOnPage stops the PreRender
            // rebind so the user's typed values stay on screen. The alert shows the message, and
            // EndTransaction always runs.
            DbUtils.StartTransaction();
            SaveDataOnPage();
            // DataChanged makes PreRender load the role at the new index.
            this.PageIndex = 0;
            this.DataChanged = true;
            Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {
            Page.RollBackTransaction(sender);
            Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            DbUtils.EndTransaction();
        }
    }

    public virtual void RolesPagination_PreviousPage_Click(object sender, ImageClickEventArgs args)
    {
        try
        {
            DbUtils.StartTransaction();
            SaveDataOnPage();
            if (this.PageIndex > 0)
                this.PageIndex--;
            this.DataChanged = true;
            Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {
            Page.RollBackTransaction(sender);
            Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            DbUtils.EndTransaction();
        }
    }

    public virtual void RolesPagination_NextPage_Click(object sender, ImageClickEventArgs args)
    {
        try
        {
            DbUtils.StartTransaction();
            SaveDataOnPage();
            // No upper bound here; LoadData clamps an index past the end back to the last role.
            this.PageIndex++;
            this.DataChanged = true;
            Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {
            Page.RollBackTransaction(sender);
            Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            DbUtils.EndTransaction();
        }
    }

    public virtual void RolesPagination_LastPage_Click(object sender, ImageClickEventArgs args)
    {
        try
        {
            DbUtils.StartTransaction();
            SaveDataOnPage();
            // LoadData clamps the index to the last role.
            this.PageIndex = int.MaxValue;
            this.DataChanged = true;
            Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {
            Page.RollBackTransaction(sender);
            Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            DbUtils.EndTransaction();
        }
    }

    public virtual void RolesDeleteButton_Click(object sender, ImageClickEventArgs args)
    {
        try
        {
            DbUtils.StartTransaction();
            // A refresh that reposts the form does not repeat the delete.
            if (!this.Page.IsPageRefresh)
                this.Delete();
            Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {
            Page.RollBackTransaction(sender);
            Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            DbUtils.EndTransaction();
        }
    }

    public virtual void RolesSaveButton_Click(object sender, ImageClickEventArgs args)
    {
        try
        {
            DbUtils.StartTransaction();
            if (!this.Page.IsPageRefresh)
                this.SaveData();
            Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {
            Page.RollBackTransaction(sender);
            Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            DbUtils.EndTransaction();
        }
    }

    public virtual void RolesNewButton_Click(object sender, ImageClickEventArgs args)
    {
        string url = "../Roles/EditRolesPage.aspx";
        bool success = true;
        try
        {
            DbUtils.StartTransaction();
            // The URL has no "{" placeholders, so neither rewrite needs a bound record for it to
            // succeed.
            url = this.ModifyRedirectUrl(url, "", false);
            url = this.Page.ModifyRedirectUrl(url, "", false);
            Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {
            Page.RollBackTransaction(sender);
            success = false;
            Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            DbUtils.EndTransaction();
        }
        // Redirecting after the transaction has ended keeps the redirect's thread abort out of the
        // catch block, so it is not reported as an error.
        if (success)
        {
            Page.ShouldSaveControlsToSession = true;
            Page.Response.Redirect(url);
        }
    }

    /// <summary>
    /// Reloads the role, rejects the save if another user changed it since it was bound, then
    /// copies the form values in and saves when some field differs (a new role is inserted).
    /// </summary>
    public virtual void SaveData()
    {
        // Reloads the role at PageIndex, not by RecordUniqueId, so the pager index must still
        // point at the shown role when this runs.
        this.LoadData();
        // For example, bound with checksum "A" while another user's save makes it "B": the save
        // throws and the calling handler rolls back.
        if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum.Length > 0 && this.CheckSum != this.DataSource.GetCheckSumValue().Value)
        {
            throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "buglog"));
        }
        // The form values overwrite the reloaded record, and IsAnyValueChanged skips the write
        // when nothing differs.
        this.GetUIData();
        if (this.DataSource.IsAnyValueChanged)
        {
            this.DataSource.Save();
        }
        this.DataChanged = true;
        this.ResetData = true;
        this.CheckSum = "";
    }

    public virtual void GetUIData()
    {
        // The selected user id is parsed into the UserId0 column, matching the values placed in
        // the list by PopulateUserId1DropDownList.
        this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.UserId1), RolesTable.Instance.UserId0Column);
        this.DataSource.Parse(this.Role.Text, RolesTable.Instance.RoleColumn);
    }

    // The users, by last name, with the "please select" entry first; a stored value that is not in
    // the list is shown as the first entry.
    protected virtual void PopulateUserId1DropDownList(string selectedValue, int maxItems)
    {
        OrderBy orderBy = new OrderBy(false, true);
        orderBy.Add(BaseUsersTable.LastName, OrderByItem.OrderDir.Asc);
        this.UserId1.Items.Clear();
        // Users without a UserId0 get no entry, since the id is the item's value.
        foreach (UsersRecord itemValue in BaseUsersTable.GetRecords(new WhereClause(), orderBy, 0, maxItems))
        {
            if (itemValue.UserId0Specified)
            {
                this.UserId1.Items.Add(new ListItem(itemValue.Format(BaseUsersTable.LastName), itemValue.UserId0.ToString()));
            }
        }
        // When the stored id is not among the listed users it is added at the top and selected.
        // The "please select" entry then goes above it, giving: please select, extra entry, users.
        if (selectedValue != null && selectedValue.Length > 0 && !MiscUtils.SetSelectedValue(this.UserId1, selectedValue))
        {
            ListItem extraItem = new ListItem(RolesTable.Instance.UserId0Column.Format(selectedValue), selectedValue);
            extraItem.Selected = true;
            this.UserId1.Items.Insert(0, extraItem);
        }
        this.UserId1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "buglog"), "--PLEASE_SELECT--"));
    }

    /// <summary>
    /// The single reload and rebind of the request, unless a handler flagged an error.
    /// </summary>
    private void Control_PreRender(object sender, EventArgs e)
    {
        try
        {
            DbUtils.StartTransaction();
            // Only a refresh or a handler's flag triggers the reload. An earlier handler error
            // skips it, so the failed input is not overwritten.
            if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
            {
                this.LoadData();
                this.DataBind();
            }
        }
        catch (Exception ex)
        {
            // Nothing is written here, so a failure only raises the alert and there is no
            // rollback.
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            DbUtils.EndTransaction();
        }
    }

    protected override void LoadViewState(object savedState)
    {
        base.LoadViewState(savedState);
        // Flags are kept as strings, and missing or empty entries leave the current values
        // unchanged.
        string isNewRecord = (string)ViewState["IsNewRecord"];
        if (isNewRecord != null && isNewRecord.Length > 0)
            this.IsNewRecord = Boolean.Parse(isNewRecord);
        string myCheckSum = (string)ViewState["CheckSum"];
        if (myCheckSum != null && myCheckSum.Length > 0)
            this.CheckSum = myCheckSum;
        if (ViewState["Page_Index"] != null)
            this.PageIndex = (int)ViewState["Page_Index"];
    }

    protected override object SaveViewState()
    {
        // These entries are written before base.SaveViewState so they are included in the saved
        // state.
        ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
        ViewState["CheckSum"] = this.CheckSum;
        ViewState["Page_Index"] = this.PageIndex;
        return base.SaveViewState();
    }

    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
        // A failure to get the record is ignored unless the URL has "{" placeholders that need
        // record values.
        RolesRecord rec = null;
        try
        {
            rec = this.GetRecord();
        }
        catch (Exception)
        {
        }
        if (rec == null && url.IndexOf("{") >= 0)
        {
            throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "buglog"));
        }
        return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
    }

    public RolesRecord GetRecord()
    {
        // Prefers the bound record, then a reread by the key kept in view state, and throws if
        // neither exists.
        if (this.DataSource != null)
            return this.DataSource;
        if (this.RecordUniqueId != null)
            return (RolesRecord)RolesTable.Instance.GetRecordData(this.RecordUniqueId, true);
        throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "buglog"));
    }

    #region "Properties"

    /// <summary>
    /// DataSource, DataChanged, ResetData and TotalPages are not saved in view state, so each
    /// request starts with their defaults.
    /// </summary>
    public RolesRecord DataSource { get; set; }

    public bool DataChanged { get; set; }

    public bool ResetData { get; set; }

    public bool IsNewRecord { get; set; }

    public string CheckSum { get; set; }

    public int PageIndex { get; set; }

    public int TotalPages { get; set; }

    /// <summary>
    /// Stored straight in view state under its own key, so the record key survives postbacks
    /// without going through SaveViewState.
    /// </summary>
    public string RecordUniqueId
    {
        get { return (string)this.ViewState["BaseRolesRecordControl_Rec"]; }
        set { this.ViewState["BaseRolesRecordControl_Rec"] = value; }
    }

    /// <summary>
    /// The cast fails with InvalidCastException if the hosting page is not a BaseApplicationPage.
    /// </summary>
    public new BaseApplicationPage Page
    {
        get { return (BaseApplicationPage)base.Page; }
    }

    public System.Web.UI.WebControls.DropDownList UserId1
    {
        get { return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "UserId1"); }
    }

    public System.Web.UI.WebControls.TextBox Role
    {
        get { return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "Role"); }
    }

    public IPaginationShort RolesPagination
    {
        get { return (IPaginationShort)MiscUtils.FindControlRecursively(this, "RolesPagination"); }
    }

    public System.Web.UI.WebControls.ImageButton RolesNewButton
    {
        get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "RolesNewButton"); }
    }

    public System.Web.UI.WebControls.ImageButton RolesDeleteButton
    {
        get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "RolesDeleteButton"); }
    }

    public System.Web.UI.WebControls.ImageButton RolesSaveButton
    {
        get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "RolesSaveButton"); }
    }

    #endregion
}
}
