/*
 * Lists roles a page at a time from the Roles table, with one row control per record. Paging,
 * page-size and sort handlers only change PageIndex, PageSize or CurrentSortOrder and set
 * DataChanged. PreRender then calls LoadData, which counts the records, clamps the page index and
 * reads one page. It next calls DataBind, which fills the pager and hands each row its record.
 * Sort order, page index and page size travel between requests in view state. Each row keeps its
 * record key in view state, and Edit, Delete and the row view button rely on that key after a
 * postback.
 */
using System;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using buglog.Business;

namespace buglog.UI.Controls.ShowRolesTablePage
{
  #region "Class BaseRolesTableControl"

/// <summary>
/// The generated base of RolesTableControl: the list of roles (user, role), sorted by the
/// column headers (UserIDLabel1, RoleLabel1), paged (RolesPagination), with New, Edit (the
/// checked row) and Delete (the checked rows) buttons. Handlers only set flags, and PreRender
/// does the loading.
/// </summary>
public class BaseRolesTableControl : BaseApplicationTableControl
{
    public BaseRolesTableControl()
    {
        // Init, Load and PreRender handlers are wired per instance, so the empty subclass inherits
        // the whole flow.
        this.Init += new EventHandler(Control_Init);
        this.Load += new EventHandler(Control_Load);
        this.PreRender += new EventHandler(Control_PreRender);
    }

    protected virtual void Control_Init(object sender, EventArgs e)
    {
        this.RolesPagination.FirstPage.Click += new ImageClickEventHandler(RolesPagination_FirstPage_Click);
        this.RolesPagination.PreviousPage.Click += new ImageClickEventHandler(RolesPagination_PreviousPage_Click);
        this.RolesPagination.NextPage.Click += new ImageClickEventHandler(RolesPagination_NextPage_Click);
        this.RolesPagination.LastPage.Click += new ImageClickEventHandler(RolesPagination_LastPage_Click);
        this.RolesPagination.PageSizeButton.Click += new EventHandler(RolesPagination_PageSizeButton_Click);
        this.UserIDLabel1.Click += new EventHandler(UserIDLabel1_Click);
        this.RoleLabel1.Click += new EventHandler(RoleLabel1_Click);
        this.RolesNewButton.Click += new ImageClickEventHandler(RolesNewButton_Click);
        this.RolesEditButton.Click += new ImageClickEventHandler(RolesEditButton_Click);
        this.RolesDeleteButton.Click += new ImageClickEventHandler(RolesDeleteButton_Click);
        // Defaults are set at Init. On a postback, LoadViewState runs after Init and overwrites
        // them with the saved sort, index and size.
        this.CurrentSortOrder = new OrderBy(true, true);
        this.PageSize = 10;
    }

    protected virtual void Control_Load(object sender, EventArgs e)
    {
        // Declining the browser confirm returns false and cancels the postback, so nothing is
        // deleted. The resource text is placed between single quotes as it stands.
        this.RolesDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "buglog") + "'));");
    }

    // To customize, override this method in RolesTableControl.
    public virtual void LoadData()
    {
        // Clears any inner filter and builds an empty clause, so every role is counted and listed.
        RolesTable.Instance.InnerFilter = null;
        BaseFilter filter = new WhereClause().GetFilter();
        int totalRecords = (int)RolesTable.Instance.GetRecordListCount(filter, null);
        // Ceiling division: 25 records with a page size of 10 give (25+9)/10 = 3 pages. A page
        // size of zero or less gives 0 pages.
        this.TotalPages = this.PageSize > 0 ? (totalRecords + this.PageSize - 1) / this.PageSize : 0;
        this.TotalRecords = totalRecords;
        // Clamps the index into 0..TotalPages-1. With 3 pages, the int.MaxValue set by LastPage
        // becomes 2, a negative index becomes 0, and with no records the index is 0.
        if (this.TotalPages <= 0 || this.PageIndex < 0)
            this.PageIndex = 0;
        else if (this.PageIndex >= this.TotalPages)
            this.PageIndex = this.TotalPages - 1;
        // Only the current page's rows are read, in the current sort order.
        ArrayList recList = RolesTable.Instance.GetRecordList(filter, this.CurrentSortOrder, this.PageIndex, this.PageSize);
        this.DataSource = (RolesRecord[])recList.ToArray(typeof(RolesRecord));
    }

    public override void DataBind()
    {
        base.DataBind();
        if (this.DataSource == null)
        {
            return;
        }

        // With 3 pages on index 2, Next and Last are disabled. With 0 pages all four are disabled,
        // since 0 > 0 and 0 < -1 are both false.
        this.RolesPagination.FirstPage.Enabled = this.PageIndex > 0;
        this.RolesPagination.PreviousPage.Enabled = this.PageIndex > 0;
        this.RolesPagination.NextPage.Enabled = this.PageIndex < this.TotalPages - 1;
        this.RolesPagination.LastPage.Enabled = this.PageIndex < this.TotalPages - 1;
        // The page number is shown one-based, or as 0 when there are no pages.
        this.RolesPagination.CurrentPage.Text = this.TotalPages > 0 ? (this.PageIndex + 1).ToString() : "0";
        this.RolesPagination.PageSize.Text = this.PageSize.ToString();
        this.RolesPagination.TotalItems.Text = this.TotalRecords.ToString();
        this.RolesPagination.TotalPages.Text = this.TotalPages.ToString();
        this.RolesTotalItems.Text = this.TotalRecords.ToString();

        // The repeater makes one item per array entry, so counter i pairs each item with
        // DataSource[i].
        Repeater rep = (Repeater)this.FindControl("RolesTableControlRepeater");
        rep.DataSource = this.DataSource;
        rep.DataBind();
        int i = 0;
        foreach (RepeaterItem repItem in rep.Items)
        {
            RolesTableControlRow recControl = (RolesTableControlRow)repItem.FindControl("RolesTableControlRow");
            recControl.DataSource = this.DataSource[i];
            // Binding a row also stores its record key in that row's view state, which selection,
            // delete and view use later.
            recControl.DataBind();
            i++;
        }
    }

    private void Control_PreRender(object sender, EventArgs e)
    {
        try
        {
            DbUtils.StartTransaction();
            // Reloads only without an error and on a refresh or a data change. Unlike the
            // single-record control, there is no reset flag here.
            if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged))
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

    public virtual void RolesPagination_FirstPage_Click(object sender, ImageClickEventArgs args)
    {
        this.PageIndex = 0;
        this.DataChanged = true;
    }

    public virtual void RolesPagination_PreviousPage_Click(object sender, ImageClickEventArgs args)
    {
        // Stops at zero.
        if (this.PageIndex > 0)
            this.PageIndex--;
        this.DataChanged = true;
    }

    public virtual void RolesPagination_NextPage_Click(object sender, ImageClickEventArgs args)
    {
        // No upper bound here, because LoadData clamps an index past the end to the last page.
        this.PageIndex++;
        this.DataChanged = true;
    }

    public virtual void RolesPagination_LastPage_Click(object sender, ImageClickEventArgs args)
    {
        // LoadData clamps the index to the last page.
        this.PageIndex = int.MaxValue;
        this.DataChanged = true;
    }

    public virtual void RolesPagination_PageSizeButton_Click(object sender, EventArgs args)
    {
        try
        {
            // Both values come from the pager's text boxes. CurrentPage is one-based, so typing 3
            // gives index 2. Text that is not a number throws; the catch then sets ErrorOnPage,
            // which makes PreRender skip the reload.
            this.PageSize = Convert.ToInt32(this.RolesPagination.PageSize.Text);
            this.PageIndex = Convert.ToInt32(this.RolesPagination.CurrentPage.Text) - 1;
            this.DataChanged = true;
        }
        catch (Exception ex)
        {
            Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
    }

    public virtual void UserIDLabel1_Click(object sender, EventArgs args)
    {
        this.SortBy(RolesTable.Instance.UserId0Column);
    }

    public virtual void RoleLabel1_Click(object sender, EventArgs args)
    {
        this.SortBy(RolesTable.Instance.RoleColumn);
    }

    // The column already in the sort reverses; another column replaces the sort, ascending.
    protected void SortBy(BaseColumn col)
    {
        // Example: with the user column ascending, clicking the user header flips it to
        // descending, and clicking the role header replaces the sort with role ascending.
        OrderByItem sd = this.CurrentSortOrder.Find(col);
        if (sd != null)
        {
            sd.Reverse();
        }
        else
        {
            // Reset empties the order, so after this header click only the clicked column sorts
            // the list.
            this.CurrentSortOrder.Reset();
            this.CurrentSortOrder.Add(col, OrderByItem.OrderDir.Asc);
        }
        this.DataChanged = true;
    }

    public virtual void RolesNewButton_Click(object sender, ImageClickEventArgs args)
    {
        this.Redirect(sender, "../Roles/EditRolesPage.aspx");
    }

    public virtual void RolesEditButton_Click(object sender, ImageClickEventArgs args)
    {
        // The placeholder takes the first checked row's key. With no row checked, Redirect shows
        // the resource error instead of leaving the page.
        this.Redirect(sender, "../Roles/EditRolesPage.aspx?Roles={PK}");
    }

    // Fills the url from the checked role and goes there; an error is shown and keeps the page.
    protected void Redirect(object sender, string url)
    {
        bool success = true;
        try
        {
            DbUtils.StartTransaction();
            url = this.ModifyRedirectUrl(url, "", false);
            // The control fills its own placeholders first, and the page handles any that remain.
            url = this.Page.ModifyRedirectUrl(url, "", false);
            Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {
            // A failure rolls back, sets ErrorOnPage so PreRender does not reload, and shows the
            // message.
            Page.RollBackTransaction(sender);
            success = false;
            Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            DbUtils.EndTransaction();
        }
        if (success)
        {
            Page.ShouldSaveControlsToSession = true;
            // Runs after the finally, so the transaction has ended and Response.Redirect's ending
            // of the request is not caught as an error.
            Page.Response.Redirect(url);
        }
    }

    // Deletes the checked roles; a browser refresh of the post deletes nothing.
    public virtual void RolesDeleteButton_Click(object sender, ImageClickEventArgs args)
    {
        try
        {
            DbUtils.StartTransaction();
            if (!this.Page.IsPageRefresh)
            {
                // The checked rows are read from the repeater rebuilt on this postback.
                RolesTableControlRow[] selected = this.GetSelectedRecordControls();
                if (selected.Length == 0)
                {
                    throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "buglog"));
                }
                foreach (RolesTableControlRow recCtl in selected)
                {
                    // Each key is the XML string the row saved at bind time, so deleting does not
                    // reload the records.
                    RolesTable.Instance.DeleteOneRecord(KeyValue.XmlToKey(recCtl.RecordUniqueId));
                }
                // Makes PreRender reload, and LoadData moves the index back if the last page is
                // now empty.
                this.DataChanged = true;
            }
            // Every delete made above is committed here. An exception from any of them goes to the
            // catch, which rolls back.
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

    /// <summary>
    /// URLs with placeholders for this control take the first checked row's role; with none
    /// checked the resource error message is thrown.
    /// </summary>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
        // A URL with no parameters for this control is returned unchanged, so no row needs to be
        // checked.
        if (!AreAnyUrlParametersForMe(url, arg))
        {
            return url;
        }
        RolesTableControlRow[] selected = this.GetSelectedRecordControls();
        if (selected.Length == 0)
        {
            throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "buglog"));
        }
        // On a postback the row's DataSource is unset, so GetRecord reloads the record by the
        // row's stored key.
        return ModifyRedirectUrl(url, arg, selected[0].GetRecord(), bEncrypt);
    }

    public RolesTableControlRow[] GetSelectedRecordControls()
    {
        ArrayList selectedList = new ArrayList();
        Repeater rep = (Repeater)this.FindControl("RolesTableControlRepeater");
        foreach (RepeaterItem repItem in rep.Items)
        {
            RolesTableControlRow recCtl = (RolesTableControlRow)repItem.FindControl("RolesTableControlRow");
            // Rows are visited in repeater order, so the result follows display order and index 0
            // is the topmost checked row.
            if (recCtl.RolesRecordRowSelection.Checked)
            {
                selectedList.Add(recCtl);
            }
        }
        return (RolesTableControlRow[])selectedList.ToArray(typeof(RolesTableControlRow));
    }

    protected override void LoadViewState(object savedState)
    {
        base.LoadViewState(savedState);
        // An empty or missing string keeps the sort order set at Init.
        string orderByStr = (string)ViewState["RolesTableControl_OrderBy"];
        if (orderByStr != null && orderByStr.Length > 0)
            this.CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
        if (ViewState["Page_Index"] != null)
            this.PageIndex = (int)ViewState["Page_Index"];
        if (ViewState["Page_Size"] != null)
            this.PageSize = (int)ViewState["Page_Size"];
    }

    protected override object SaveViewState()
    {
        // Values are written before base.SaveViewState, so they are part of the returned state.
        ViewState["RolesTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
        ViewState["Page_Index"] = this.PageIndex;
        ViewState["Page_Size"] = this.PageSize;
        return base.SaveViewState();
    }

    #region "Properties"

    /// <summary>
    /// Set only by LoadData in the current request; not kept across postbacks.
    /// </summary>
    public RolesRecord[] DataSource { get; set; }

    public bool DataChanged { get; set; }

    public int PageIndex { get; set; }

    public int PageSize { get; set; }

    /// <summary>
    /// TotalPages and TotalRecords are not in view state. LoadData recomputes them, and DataBind
    /// needs them for the pager.
    /// </summary>
    public int TotalPages { get; set; }

    public int TotalRecords { get; set; }

    public OrderBy CurrentSortOrder { get; set; }

    public new BaseApplicationPage Page
    {
        get { return (BaseApplicationPage)base.Page; }
    }

    public IPagination RolesPagination
    {
        get { return (IPagination)MiscUtils.FindControlRecursively(this, "RolesPagination"); }
    }

    public System.Web.UI.WebControls.Label RolesTotalItems
    {
        get { return (System.Web.UI.WebControls.Label)MiscUtils.FindControlRecursively(this, "RolesTotalItems"); }
    }

    public System.Web.UI.WebControls.LinkButton UserIDLabel1
    {
        get { return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "UserIDLabel1"); }
    }

    public System.Web.UI.WebControls.LinkButton RoleLabel1
    {
        get { return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "RoleLabel1"); }
    }

    public System.Web.UI.WebControls.ImageButton RolesNewButton
    {
        get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "RolesNewButton"); }
    }

    public System.Web.UI.WebControls.ImageButton RolesEditButton
    {
        get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "RolesEditButton"); }
    }

    public System.Web.UI.WebControls.ImageButton RolesDeleteButton
    {
        get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "RolesDeleteButton"); }
    }

    #endregion
}

  #endregion

  #region "Class BaseRolesTableControlRow"

/// <summary>
/// One row of the roles list: the user (by last name), the role, a check box to select it and a
/// view button to its page.
/// </summary>
public class BaseRolesTableControlRow : BaseApplicationRecordControl
{
    public BaseRolesTableControlRow()
    {
        // Only Init is wired here. The row is loaded and bound by the table control, not by its
        // own PreRender.
        this.Init += new EventHandler(Control_Init);
    }

    protected virtual void Control_Init(object sender, EventArgs e)
    {
        this.RolesRowViewButton.Click += new ImageClickEventHandler(RolesRowViewButton_Click);
    }

    public override void DataBind()
    {
        base.DataBind();
        if (this.DataSource == null)
        {
            return;
        }
        // The user lookup runs only when a user id is set. A missing id or an unmatched user shows
        // a non-breaking space, while the single-record control falls back to the id.
        UsersRecord user = this.DataSource.UserId0Specified ? BaseUsersTable.GetRecord(this.DataSource.UserId0.ToString(), false) : null;
        this.UserId1.Text = user != null ? user.Format(BaseUsersTable.LastName) : "&nbsp;";
        this.Role.Text = this.DataSource.RoleSpecified ? this.DataSource.Format(RolesTable.Instance.RoleColumn) : "&nbsp;";
        // The key is saved on every bind so that selection, delete and view can find the record
        // after DataSource is lost on postback.
        this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
    }

    public virtual void RolesRowViewButton_Click(object sender, ImageClickEventArgs args)
    {
        // There is no try here, so an exception from GetRecord or the URL filling escapes this
        // handler.
        string url = this.ModifyRedirectUrl("../Roles/ShowRolesPage.aspx?Roles={PK}", "", false);
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.Response.Redirect(url);
    }

    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
        // GetRecord either returns a record or throws, so the overload is never handed a null
        // record from here.
        return this.ModifyRedirectUrl(url, arg, this.GetRecord(), bEncrypt);
    }

    public RolesRecord GetRecord()
    {
        if (this.DataSource != null)
            return this.DataSource;
        // On a postback the record is reloaded by the key saved in this row's view state.
        if (this.RecordUniqueId != null)
            return (RolesRecord)RolesTable.Instance.GetRecordData(this.RecordUniqueId, false);
        throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "buglog"));
    }

    public RolesRecord DataSource { get; set; }

    public string RecordUniqueId
    {
        // Each row has its own ViewState, so each row keeps its own key under this name.
        get { return (string)this.ViewState["BaseRolesTableControlRow_Rec"]; }
        set { this.ViewState["BaseRolesTableControlRow_Rec"] = value; }
    }

    public new BaseApplicationPage Page
    {
        get { return (BaseApplicationPage)base.Page; }
    }

    public System.Web.UI.WebControls.CheckBox RolesRecordRowSelection
    {
        // GetSelectedRecordControls reads this check box to decide which rows Edit and Delete act
        // on.
        get { return (System.Web.UI.WebControls.CheckBox)MiscUtils.FindControlRecursively(this, "RolesRecordRowSelection"); }
    }

    public System.Web.UI.WebControls.Literal UserId1
    {
        get { return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "UserId1"); }
    }

    public System.Web.UI.WebControls.Literal Role
    {
        get { return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "Role"); }
    }

    public System.Web.UI.WebControls.ImageButton RolesRowViewButton
    {
        get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "RolesRowViewButton"); }
    }
}

  #endregion

  #region "Class RolesTableControlRow"

/// <summary>
/// Control RolesTableControlRow ID=RolesTableControlRow. A place for custom code.
/// </summary>
public class RolesTableControlRow : BaseRolesTableControlRow
{
}

  #endregion
}
