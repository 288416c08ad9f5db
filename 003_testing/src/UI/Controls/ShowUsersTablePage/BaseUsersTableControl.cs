/*
 * Lists users page by page in a repeater, with free-text search, a registration date range, a user
 * name drop-down filter and clickable column sorting. It also has buttons to add, edit, copy,
 * delete, export and import. Paging, sort order and filter values persist across postbacks in view
 * state; when saved to session before a redirect, they are restored on the next Init and then
 * cleared from session. Event handlers only change state (PageIndex, sort order, DataChanged,
 * ResetData). Control_PreRender then runs LoadData, which counts and fetches one page through
 * CreateWhereClause and CreateOrderBy, and DataBind, which fills the pagination, the user name
 * filter and one row control per record.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;
using testing.Business;
using ReportTools.ReportCreator;
using ReportTools.Shared;

namespace testing.UI.Controls.ShowUsersTablePage
{
  // Base class for the UsersTableControl control on the ShowUsersTablePage page: lists the users with search, registration date range and user name filters, sort and paging.
  // Do not modify this class. Instead override any method in UsersTableControl.
  public class BaseUsersTableControl : BaseApplicationTableControl
  {
    /// <summary>
    /// Handlers are attached in the constructor, so every instance, including UsersTableControl,
    /// runs Control_Init, Control_Load and Control_PreRender.
    /// </summary>
    public BaseUsersTableControl()
    {
      this.Init += new EventHandler(Control_Init);
      this.Load += new EventHandler(Control_Load);
      this.PreRender += new EventHandler(Control_PreRender);
    }

    protected virtual void Control_Init(object sender, System.EventArgs e)
    {
      // Pagination buttons only change PageIndex, PageSize or DisplayLastPage. The reload happens
      // later in PreRender.
      this.UsersPagination.FirstPage.Click += new ImageClickEventHandler(UsersPagination_FirstPage_Click);
      this.UsersPagination.LastPage.Click += new ImageClickEventHandler(UsersPagination_LastPage_Click);
      this.UsersPagination.NextPage.Click += new ImageClickEventHandler(UsersPagination_NextPage_Click);
      this.UsersPagination.PreviousPage.Click += new ImageClickEventHandler(UsersPagination_PreviousPage_Click);
      this.UsersPagination.PageSizeButton.Click += new EventHandler(UsersPagination_PageSizeButton_Click);
      this.RegistrationDateLabel1.Click += new EventHandler(RegistrationDateLabel1_Click);
      this.UserNameLabel1.Click += new EventHandler(UserNameLabel1_Click);
      this.FirstNameLabel.Click += new EventHandler(FirstNameLabel_Click);
      this.LastNameLabel.Click += new EventHandler(LastNameLabel_Click);
      this.EmailAddressLabel.Click += new EventHandler(EmailAddressLabel_Click);
      this.RoleLabel.Click += new EventHandler(RoleLabel_Click);
      this.UsersNewButton.Click += new ImageClickEventHandler(UsersNewButton_Click);
      this.UsersEditButton.Click += new ImageClickEventHandler(UsersEditButton_Click);
      this.UsersCopyButton.Click += new ImageClickEventHandler(UsersCopyButton_Click);
      this.UsersDeleteButton.Click += new ImageClickEventHandler(UsersDeleteButton_Click);
      this.UsersPDFButton.Click += new ImageClickEventHandler(UsersPDFButton_Click);
      // The PDF, Word, CSV and Excel buttons are registered as full postback triggers for the
      // enclosing UsersTableControlUpdatePanel. Their handlers write a file to the response, which
      // a partial update cannot deliver.
      this.Page.RegisterPostBackTrigger(this.UsersPDFButton, MiscUtils.GetParentControlObject(this, "UsersTableControlUpdatePanel"));
      this.UsersWordButton.Click += new ImageClickEventHandler(UsersWordButton_Click);
      this.Page.RegisterPostBackTrigger(this.UsersWordButton, MiscUtils.GetParentControlObject(this, "UsersTableControlUpdatePanel"));
      this.UsersExportButton.Click += new ImageClickEventHandler(UsersExportButton_Click);
      this.Page.RegisterPostBackTrigger(this.UsersExportButton, MiscUtils.GetParentControlObject(this, "UsersTableControlUpdatePanel"));
      this.UsersExportExcelButton.Click += new ImageClickEventHandler(UsersExportExcelButton_Click);
      this.Page.RegisterPostBackTrigger(this.UsersExportExcelButton, MiscUtils.GetParentControlObject(this, "UsersTableControlUpdatePanel"));
      this.UsersImportButton.Click += new ImageClickEventHandler(UsersImportButton_Click);
      this.UsersRefreshButton.Click += new ImageClickEventHandler(UsersRefreshButton_Click);
      this.UsersResetButton.Click += new ImageClickEventHandler(UsersResetButton_Click);
      this.UsersSearchButton.Button.Click += new EventHandler(UsersSearchButton_Click);
      this.UsersFilterButton.Button.Click += new EventHandler(UsersFilterButton_Click);

      // Values the user left on this page earlier come back from session.
      if (!Page.IsPostBack)
      {
        // Restored only when the page is not a postback, so values the user just posted are not
        // overwritten.
        if (this.InSession(this.UsersSearchArea))
        {
          this.UsersSearchArea.Text = this.GetFromSession(this.UsersSearchArea);
        }
        if (this.InSession(this.RegistrationDateFromFilter))
        {
          this.RegistrationDateFromFilter.Text = this.GetFromSession(this.RegistrationDateFromFilter);
        }
        if (this.InSession(this.RegistrationDateToFilter))
        {
          this.RegistrationDateToFilter.Text = this.GetFromSession(this.RegistrationDateToFilter);
        }
        if (this.InSession(this.UserNameFilter))
        {
          // The drop-down is still empty at Init, so the saved value is added as its own item to
          // make it selectable. DataBind later rebuilds the list and selects it again.
          this.UserNameFilter.Items.Add(new ListItem(this.GetFromSession(this.UserNameFilter), this.GetFromSession(this.UserNameFilter)));
          this.UserNameFilter.SelectedValue = this.GetFromSession(this.UserNameFilter);
        }
      }
      // Sort, page size and page index are read from session on every Init, with defaults of a new
      // OrderBy, size 10 and page 0. On postback, LoadViewState runs after Init and replaces them
      // with the view-state values. Convert.ToInt32 throws if a stored value is not numeric.
      if (this.InSession(this, "Order_By"))
      {
        this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
      }
      else
      {
        this.CurrentSortOrder = new OrderBy(true, true);
      }
      this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));
      this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
      // Clearing right after reading means saved state is applied to one request only and does not
      // return on later visits.
      this.ClearControlsFromSession();
    }

    protected virtual void Control_Load(object sender, EventArgs e)
    {
      // The delete button asks for confirmation in the browser. Returning false from onclick
      // cancels the postback, so UsersDeleteButton_Click does not run.
      this.UsersDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "testing") + "'));");
    }

    // Loads the current page of records that match the search and filters, in the current sort order.
    public virtual void LoadData()
    {
      WhereClause wc = this.CreateWhereClause();
      // A null clause still runs the query without filters. Only a clause with RunQuery false
      // short-circuits to an empty page with a total of zero.
      if (wc != null && !wc.RunQuery)
      {
        this.TotalRecords = 0;
        this.DataSource = new UsersRecord[0];
        return;
      }
      // PageIndex is clamped after counting. With 25 records and PageSize 10, TotalPages is 3, so
      // an index of 5, or DisplayLastPage, becomes 2. With no records TotalPages is 0 and the
      // index becomes 0, as does any negative index.
      this.TotalRecords = BaseUsersTable.GetRecordCount(wc);
      if (this.TotalPages <= 0 || this.PageIndex < 0)
      {
        this.PageIndex = 0;
      }
      else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages)
      {
        this.PageIndex = this.TotalPages - 1;
      }
      // GetRecords takes a page index and a page size, not a row offset.
      this.DataSource = BaseUsersTable.GetRecords(wc, this.CreateOrderBy(), this.PageIndex, this.PageSize);
    }

    public override void DataBind()
    {
      base.DataBind();
      if (this.DataSource == null)
      {
        return;
      }
      // A null DataSource (PreRender did not reload) leaves the totals, pagination and rows as
      // they are.
      this.UsersTotalItems.Text = this.TotalRecords.ToString();
      this.BindPaginationControls();
      // The filter list is rebuilt on each bind. It keeps the current selection or falls back to
      // the session value, and loads up to 500 names.
      this.PopulateUserNameFilter(MiscUtils.GetSelectedValue(this.UserNameFilter, this.GetFromSession(this.UserNameFilter)), 500);

      Repeater rep = (Repeater)this.FindControl("UsersTableControlRepeater");
      rep.DataSource = this.DataSource;
      rep.DataBind();
      int index = 0;
      // Rows are matched to records by position: the nth repeater item binds DataSource[n]. This
      // relies on the repeater having one item per array element from the bind just above.
      foreach (RepeaterItem repItem in rep.Items)
      {
        UsersTableControlRow recControl = (UsersTableControlRow)repItem.FindControl("UsersTableControlRow");
        recControl.DataSource = this.DataSource[index];
        recControl.DataBind();
        index++;
      }
    }

    protected virtual void BindPaginationControls()
    {
      // With PageIndex 0 and TotalPages 3, First and Previous are disabled and Next and Last
      // enabled. CurrentPage shows the 1-based page number, or 0 when there are no pages.
      this.UsersPagination.FirstPage.Enabled = this.PageIndex > 0;
      this.UsersPagination.PreviousPage.Enabled = this.PageIndex > 0;
      this.UsersPagination.NextPage.Enabled = this.PageIndex < this.TotalPages - 1;
      this.UsersPagination.LastPage.Enabled = this.PageIndex < this.TotalPages - 1;
      this.UsersPagination.CurrentPage.Text = this.TotalPages > 0 ? (this.PageIndex + 1).ToString() : "0";
      this.UsersPagination.PageSize.Text = this.PageSize.ToString();
      this.UsersPagination.TotalItems.Text = this.TotalRecords.ToString();
      this.UsersPagination.TotalPages.Text = this.TotalPages.ToString();
    }

    public virtual OrderBy CreateOrderBy()
    {
      // Returns the live CurrentSortOrder object, so sort clicks that change it in place are seen
      // by the next load and by every export.
      return this.CurrentSortOrder;
    }

    // The search text matches any of the searched columns; each filter the user set must match too.
    public virtual WhereClause CreateWhereClause()
    {
      // Clears the inner filter on UsersTable.Instance, so only the conditions added below apply.
      UsersTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();
      if (MiscUtils.IsValueSelected(this.RegistrationDateFromFilter))
      {
        // The From and To bounds add >= and <= on RegistrationDate, so the range is inclusive at
        // both ends. Either bound can be set alone.
        wc.iAND(BaseUsersTable.RegistrationDate, BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, MiscUtils.GetSelectedValue(this.RegistrationDateFromFilter, this.GetFromSession(this.RegistrationDateFromFilter)), false, false);
      }
      if (MiscUtils.IsValueSelected(this.RegistrationDateToFilter))
      {
        wc.iAND(BaseUsersTable.RegistrationDate, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, MiscUtils.GetSelectedValue(this.RegistrationDateToFilter, this.GetFromSession(this.RegistrationDateToFilter)), false, false);
      }
      if (MiscUtils.IsValueSelected(this.UserNameFilter))
      {
        // Every condition is joined with AND, so the date bounds, the chosen user name and the
        // search must all hold at once.
        wc.iAND(BaseUsersTable.UserName0, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.UserNameFilter, this.GetFromSession(this.UserNameFilter)), false, false);
      }
      if (MiscUtils.IsValueSelected(this.UsersSearchArea))
      {
        // The trimmed search text's OR group is ANDed in as one nested clause.
        wc.iAND(this.CreateSearchClause(this.UsersSearchArea.Text.Trim()));
      }
      return wc;
    }

    protected virtual WhereClause CreateSearchClause(string searchText)
    {
      // A row matches when any one of user name, first name, last name, email or role contains the
      // text. The same clause also feeds the search box suggestions.
      WhereClause search_wc = new WhereClause();
      search_wc.iOR(BaseUsersTable.UserName0, BaseFilter.ComparisonOperator.Contains, searchText, true, false);
      search_wc.iOR(BaseUsersTable.FirstName, BaseFilter.ComparisonOperator.Contains, searchText, true, false);
      search_wc.iOR(BaseUsersTable.LastName, BaseFilter.ComparisonOperator.Contains, searchText, true, false);
      search_wc.iOR(BaseUsersTable.EmailAddress, BaseFilter.ComparisonOperator.Contains, searchText, true, false);
      search_wc.iOR(BaseUsersTable.Role, BaseFilter.ComparisonOperator.Contains, searchText, true, false);
      return search_wc;
    }

    // Suggestions for the search box: values of the searched columns that contain the typed text.
    public virtual string[] GetAutoCompletionList_UsersSearchArea(string prefixText, int count)
    {
      // Reads at most 100 matching records and collects up to count distinct formatted values that
      // contain the prefix, compared after upper-casing both sides. Every one of the five columns
      // of each record is a candidate. For example, prefix "an" with count 10 can return a first
      // name "Anna" and an email containing "an". Once count is reached, later values are skipped.
      // The list is sorted before returning.
      ArrayList resultList = new ArrayList();
      UsersTable.Instance.InnerFilter = null;
      WhereClause wc = this.CreateSearchClause(prefixText);
      foreach (UsersRecord rec in BaseUsersTable.GetRecords(wc, null, 0, 100))
      {
        foreach (BaseColumn col in new BaseColumn[] {BaseUsersTable.UserName0, BaseUsersTable.FirstName, BaseUsersTable.LastName, BaseUsersTable.EmailAddress, BaseUsersTable.Role})
        {
          string resultItem = rec.Format(col);
          if (resultList.Count < count && resultItem != null && StringUtils.InvariantUCase(resultItem).Contains(StringUtils.InvariantUCase(prefixText)) && !resultList.Contains(resultItem))
          {
            resultList.Add(resultItem);
          }
        }
      }
      resultList.Sort();
      return (string[])resultList.ToArray(typeof(string));
    }

    protected virtual void PopulateUserNameFilter(string selectedValue, int maxItems)
    {
      this.UserNameFilter.Items.Clear();
      // Names come from the whole table through an empty WhereClause, not only from rows matching
      // the current filters, sorted ascending by UserName0.
      OrderBy orderBy = new OrderBy(false, true);
      orderBy.Add(BaseUsersTable.UserName0, OrderByItem.OrderDir.Asc);
      foreach (string itemValue in BaseUsersTable.GetValues(BaseUsersTable.UserName0, new WhereClause(), orderBy, maxItems))
      {
        // Each item shows the column-formatted name and keeps the raw value. IndexOf compares text
        // and value, so duplicates are skipped.
        ListItem item = new ListItem(BaseUsersTable.UserName0.Format(itemValue), itemValue);
        if (this.UserNameFilter.Items.IndexOf(item) < 0)
        {
          this.UserNameFilter.Items.Add(item);
        }
      }
      // The selection is set before the "All" entry is inserted at index 0 with the value
      // "--ANY--".
      MiscUtils.SetSelectedValue(this.UserNameFilter, selectedValue);
      this.UserNameFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "testing"), "--ANY--"));
    }

    private void Control_PreRender(object sender, System.EventArgs e)
    {
      try
      {
        DbUtils.StartTransaction();
        // Reload happens only when no error was flagged and IsPageRefresh, DataChanged or
        // ResetData holds. A failure becomes a script alert, and EndTransaction still runs.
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

    protected override void SaveControlsToSession()
    {
      // Counterpart to the restore in Control_Init. The session keys "Order_By", "Page_Index" and
      // "Page_Size" must match those read there and removed in ClearControlsFromSession.
      base.SaveControlsToSession();
      this.SaveToSession(this.UsersSearchArea, this.UsersSearchArea.Text);
      this.SaveToSession(this.RegistrationDateFromFilter, this.RegistrationDateFromFilter.Text);
      this.SaveToSession(this.RegistrationDateToFilter, this.RegistrationDateToFilter.Text);
      this.SaveToSession(this.UserNameFilter, this.UserNameFilter.SelectedValue);
      // A null sort order is not saved, so Control_Init falls back to a new OrderBy.
      if (this.CurrentSortOrder != null)
      {
        this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
      }
      this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
      this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
    }

    protected override void ClearControlsFromSession()
    {
      base.ClearControlsFromSession();
      this.RemoveFromSession(this.UsersSearchArea);
      this.RemoveFromSession(this.RegistrationDateFromFilter);
      this.RemoveFromSession(this.RegistrationDateToFilter);
      this.RemoveFromSession(this.UserNameFilter);
      this.RemoveFromSession(this, "Order_By");
      this.RemoveFromSession(this, "Page_Index");
      this.RemoveFromSession(this, "Page_Size");
    }

    protected override void LoadViewState(object savedState)
    {
      // Runs on postback after Init, so these values replace what Control_Init read from session
      // or defaulted. A missing entry keeps the Init value.
      base.LoadViewState(savedState);
      // This view-state key differs from the session key "Order_By" and must match the one written
      // in SaveViewState.
      string orderByStr = (string)ViewState["UsersTableControl_OrderBy"];
      if (orderByStr != null && orderByStr.Length > 0)
      {
        this.CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
      }
      string pageIndex = (string)ViewState["Page_Index"];
      if (pageIndex != null)
      {
        this.PageIndex = Convert.ToInt32(pageIndex);
      }
      string pageSize = (string)ViewState["Page_Size"];
      if (pageSize != null)
      {
        this.PageSize = Convert.ToInt32(pageSize);
      }
    }

    protected override object SaveViewState()
    {
      // Entries are written before base.SaveViewState so they are part of the state it returns.
      if (this.CurrentSortOrder != null)
      {
        this.ViewState["UsersTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
      }
      this.ViewState["Page_Index"] = this.PageIndex.ToString();
      this.ViewState["Page_Size"] = this.PageSize.ToString();
      return base.SaveViewState();
    }

    public virtual void UsersPagination_FirstPage_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // Each paging handler only changes state and sets DataChanged inside the usual transaction
        // wrapper. Control_PreRender does the reload.
        this.PageIndex = 0;
        this.DataChanged = true;
        this.Page.CommitTransaction(sender);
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

    public virtual void UsersPagination_LastPage_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // The last page is not computed here, because TotalPages needs a fresh count.
        // DisplayLastPage makes LoadData pick the last index after counting.
        this.DisplayLastPage = true;
        this.DataChanged = true;
        this.Page.CommitTransaction(sender);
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

    public virtual void UsersPagination_NextPage_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // There is no upper bound here. LoadData moves an index past the end back to the last
        // page.
        this.PageIndex += 1;
        this.DataChanged = true;
        this.Page.CommitTransaction(sender);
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

    public virtual void UsersPagination_PreviousPage_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        if (this.PageIndex > 0)
        {
          this.PageIndex -= 1;
        }
        this.DataChanged = true;
        this.Page.CommitTransaction(sender);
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

    public virtual void UsersPagination_PageSizeButton_Click(object sender, EventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // The page box holds a 1-based page number.
        int size;
        // Non-numeric, zero or negative sizes are ignored. For example, size "25" with page "3"
        // gives PageSize 25 and PageIndex 2. Page "0" gives -1, which LoadData resets to 0.
        if (int.TryParse(this.UsersPagination.PageSize.Text, out size) && size > 0)
        {
          this.PageSize = size;
        }
        int page;
        if (int.TryParse(this.UsersPagination.CurrentPage.Text, out page))
        {
          this.PageIndex = page - 1;
        }
        this.DataChanged = true;
        this.Page.CommitTransaction(sender);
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

    public virtual void RegistrationDateLabel1_Click(object sender, EventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // A second click on the same column reverses its order.
        OrderByItem sd = this.CurrentSortOrder.Find(BaseUsersTable.RegistrationDate);
        if (sd != null)
        {
          sd.Reverse();
        }
        else
        {
          this.CurrentSortOrder.Reset();
          this.CurrentSortOrder.Add(BaseUsersTable.RegistrationDate, OrderByItem.OrderDir.Asc);
        }
        this.DataChanged = true;
        this.Page.CommitTransaction(sender);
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

    public virtual void UserNameLabel1_Click(object sender, EventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // A second click on the same column reverses its order.
        OrderByItem sd = this.CurrentSortOrder.Find(BaseUsersTable.UserName0);
        if (sd != null)
        {
          sd.Reverse();
        }
        else
        {
          this.CurrentSortOrder.Reset();
          this.CurrentSortOrder.Add(BaseUsersTable.UserName0, OrderByItem.OrderDir.Asc);
        }
        this.DataChanged = true;
        this.Page.CommitTransaction(sender);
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

    public virtual void FirstNameLabel_Click(object sender, EventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // A second click on the same column reverses its order.
        OrderByItem sd = this.CurrentSortOrder.Find(BaseUsersTable.FirstName);
        if (sd != null)
        {
          sd.Reverse();
        }
        else
        {
          this.CurrentSortOrder.Reset();
          this.CurrentSortOrder.Add(BaseUsersTable.FirstName, OrderByItem.OrderDir.Asc);
        }
        this.DataChanged = true;
        this.Page.CommitTransaction(sender);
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

    public virtual void LastNameLabel_Click(object sender, EventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // A second click on the same column reverses its order.
        OrderByItem sd = this.CurrentSortOrder.Find(BaseUsersTable.LastName);
        if (sd != null)
        {
          sd.Reverse();
        }
        else
        {
          this.CurrentSortOrder.Reset();
          this.CurrentSortOrder.Add(BaseUsersTable.LastName, OrderByItem.OrderDir.Asc);
        }
        this.DataChanged = true;
        this.Page.CommitTransaction(sender);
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

    public virtual void EmailAddressLabel_Click(object sender, EventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // A second click on the same column reverses its order.
        OrderByItem sd = this.CurrentSortOrder.Find(BaseUsersTable.EmailAddress);
        if (sd != null)
        {
          sd.Reverse();
        }
        else
        {
          this.CurrentSortOrder.Reset();
          this.CurrentSortOrder.Add(BaseUsersTable.EmailAddress, OrderByItem.OrderDir.Asc);
        }
        this.DataChanged = true;
        this.Page.CommitTransaction(sender);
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

    public virtual void RoleLabel_Click(object sender, EventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // A second click on the same column reverses its order.
        OrderByItem sd = this.CurrentSortOrder.Find(BaseUsersTable.Role);
        if (sd != null)
        {
          sd.Reverse();
        }
        else
        {
          this.CurrentSortOrder.Reset();
          this.CurrentSortOrder.Add(BaseUsersTable.Role, OrderByItem.OrderDir.Asc);
        }
        this.DataChanged = true;
        this.Page.CommitTransaction(sender);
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

    public virtual void UsersSearchButton_Click(object sender, EventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // The search text is not read here. CreateWhereClause reads it from the box during
        // PreRender. Resetting PageIndex makes the new results start at page 1.
        this.PageIndex = 0;
        this.DataChanged = true;
        this.Page.CommitTransaction(sender);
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

    public virtual void UsersFilterButton_Click(object sender, EventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // As with search, the filter values are read from their controls during PreRender. Only
        // the page is reset here.
        this.PageIndex = 0;
        this.DataChanged = true;
        this.Page.CommitTransaction(sender);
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

    public virtual void UsersNewButton_Click(object sender, ImageClickEventArgs args)
    {
      // The URL has no "{" placeholder, so ModifyRedirectUrl does not require a checked row.
      string url = "../Users/AddUsersPage.aspx";
      bool success = true;
      try
      {
        DbUtils.StartTransaction();
        url = this.ModifyRedirectUrl(url, "", false);
        url = this.Page.ModifyRedirectUrl(url, "", false);
        this.Page.CommitTransaction(sender);
      }
      catch (Exception ex)
      {
        this.Page.RollBackTransaction(sender);
        success = false;
        this.Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }
      if (success)
      {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.Response.Redirect(url);
      }
    }

    public virtual void UsersEditButton_Click(object sender, ImageClickEventArgs args)
    {
      // {PK} is filled from the first checked row. With no row checked, ModifyRedirectUrl throws
      // and the catch shows the alert instead of redirecting.
      string url = "../Users/EditUsersPage.aspx?Users={PK}";
      bool success = true;
      try
      {
        DbUtils.StartTransaction();
        url = this.ModifyRedirectUrl(url, "", false);
        url = this.Page.ModifyRedirectUrl(url, "", false);
        this.Page.CommitTransaction(sender);
      }
      catch (Exception ex)
      {
        this.Page.RollBackTransaction(sender);
        success = false;
        this.Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }
      if (success)
      {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.Response.Redirect(url);
      }
    }

    public virtual void UsersCopyButton_Click(object sender, ImageClickEventArgs args)
    {
      // Opens the add page with the first checked row's key in the "Users" parameter.
      string url = "../Users/AddUsersPage.aspx?Users={PK}";
      bool success = true;
      try
      {
        DbUtils.StartTransaction();
        url = this.ModifyRedirectUrl(url, "", false);
        url = this.Page.ModifyRedirectUrl(url, "", false);
        this.Page.CommitTransaction(sender);
      }
      catch (Exception ex)
      {
        this.Page.RollBackTransaction(sender);
        success = false;
        this.Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }
      if (success)
      {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.Response.Redirect(url);
      }
    }

    public virtual void UsersDeleteButton_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // Deletion runs only when the page does not report IsPageRefresh. The commit runs either
        // way.
        if (!this.Page.IsPageRefresh)
        {
          // DeleteSelectedRecords throws when no row is checked, which ends in the catch with a
          // rollback and an alert.
          this.DeleteSelectedRecords(false);
        }
        this.Page.CommitTransaction(sender);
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

    public virtual void UsersPDFButton_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        PDFReport report = new PDFReport();
        report.SpecificReportFileName = this.Page.Server.MapPath("ShowUsersTablePage.UsersPDFButton.report");
        report.Title = "Users";
        // Each column gets a header, alignment, a ${...} key that AddData later fills, and a
        // width. RegistrationDate is right-aligned at width 15, and the others are left-aligned at
        // 20.
        report.AddColumn(BaseUsersTable.RegistrationDate.Name, ReportEnum.Align.Right, "${UsersTable.RegistrationDate.Name}", ReportEnum.Align.Right, 15);
        report.AddColumn(BaseUsersTable.UserName0.Name, ReportEnum.Align.Left, "${UsersTable.UserName0.Name}", ReportEnum.Align.Left, 20);
        report.AddColumn(BaseUsersTable.FirstName.Name, ReportEnum.Align.Left, "${UsersTable.FirstName.Name}", ReportEnum.Align.Left, 20);
        report.AddColumn(BaseUsersTable.LastName.Name, ReportEnum.Align.Left, "${UsersTable.LastName.Name}", ReportEnum.Align.Left, 20);
        report.AddColumn(BaseUsersTable.EmailAddress.Name, ReportEnum.Align.Left, "${UsersTable.EmailAddress.Name}", ReportEnum.Align.Left, 20);
        report.AddColumn(BaseUsersTable.Role.Name, ReportEnum.Align.Left, "${UsersTable.Role.Name}", ReportEnum.Align.Left, 20);
        report.Page = this.Page.GetResourceValue("Txt:Page", "testing");
        report.ApplicationPath = this.Page.MapPath(this.Page.Request.ApplicationPath);
        // Exports use the grid's filters and sort order but not its paging.
        WhereClause wc = this.CreateWhereClause();
        // All matching rows, 1000 at a time.
        for (int pageIndex = 0; wc.RunQuery; pageIndex++)
        {
          UsersRecord[] itemList = BaseUsersTable.GetRecords(wc, this.CreateOrderBy(), pageIndex, 1000);
          foreach (UsersRecord rec in itemList)
          {
            report.AddData("${UsersTable.RegistrationDate.Name}", rec.Format(BaseUsersTable.RegistrationDate), ReportEnum.Align.Right, 100);
            report.AddData("${UsersTable.UserName0.Name}", rec.Format(BaseUsersTable.UserName0), ReportEnum.Align.Left, 100);
            report.AddData("${UsersTable.FirstName.Name}", rec.Format(BaseUsersTable.FirstName), ReportEnum.Align.Left, 100);
            report.AddData("${UsersTable.LastName.Name}", rec.Format(BaseUsersTable.LastName), ReportEnum.Align.Left, 100);
            report.AddData("${UsersTable.EmailAddress.Name}", rec.Format(BaseUsersTable.EmailAddress), ReportEnum.Align.Left, 100);
            report.AddData("${UsersTable.Role.Name}", rec.Format(BaseUsersTable.Role), ReportEnum.Align.Left, 100);
            report.WriteRow();
          }
          if (itemList.Length < 1000)
          {
            break;
          }
        }
        report.Close();
        // The finished bytes go to the response as an attachment named after report.Title, here
        // Users.pdf.
        NetUtils.WriteResponseBinaryAttachment(this.Page.Response, report.Title + ".pdf", report.ReportInByteArray, 0, true);
        this.Page.CommitTransaction(sender);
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

    public virtual void UsersWordButton_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // Same column layout and 1000-row batching as the PDF export. save() finishes the
        // document, and it is sent as Users.doc.
        WordReport report = new WordReport();
        report.SpecificReportFileName = this.Page.Server.MapPath("ShowUsersTablePage.UsersWordButton.report");
        report.Title = "Users";
        report.AddColumn(BaseUsersTable.RegistrationDate.Name, ReportEnum.Align.Right, "${UsersTable.RegistrationDate.Name}", ReportEnum.Align.Right, 15);
        report.AddColumn(BaseUsersTable.UserName0.Name, ReportEnum.Align.Left, "${UsersTable.UserName0.Name}", ReportEnum.Align.Left, 20);
        report.AddColumn(BaseUsersTable.FirstName.Name, ReportEnum.Align.Left, "${UsersTable.FirstName.Name}", ReportEnum.Align.Left, 20);
        report.AddColumn(BaseUsersTable.LastName.Name, ReportEnum.Align.Left, "${UsersTable.LastName.Name}", ReportEnum.Align.Left, 20);
        report.AddColumn(BaseUsersTable.EmailAddress.Name, ReportEnum.Align.Left, "${UsersTable.EmailAddress.Name}", ReportEnum.Align.Left, 20);
        report.AddColumn(BaseUsersTable.Role.Name, ReportEnum.Align.Left, "${UsersTable.Role.Name}", ReportEnum.Align.Left, 20);
        report.Page = this.Page.GetResourceValue("Txt:Page", "testing");
        report.ApplicationPath = this.Page.MapPath(this.Page.Request.ApplicationPath);
        WhereClause wc = this.CreateWhereClause();
        // All matching rows, 1000 at a time.
        for (int pageIndex = 0; wc.RunQuery; pageIndex++)
        {
          UsersRecord[] itemList = BaseUsersTable.GetRecords(wc, this.CreateOrderBy(), pageIndex, 1000);
          foreach (UsersRecord rec in itemList)
          {
            report.AddData("${UsersTable.RegistrationDate.Name}", rec.Format(BaseUsersTable.RegistrationDate), ReportEnum.Align.Right, 100);
            report.AddData("${UsersTable.UserName0.Name}", rec.Format(BaseUsersTable.UserName0), ReportEnum.Align.Left, 100);
            report.AddData("${UsersTable.FirstName.Name}", rec.Format(BaseUsersTable.FirstName), ReportEnum.Align.Left, 100);
            report.AddData("${UsersTable.LastName.Name}", rec.Format(BaseUsersTable.LastName), ReportEnum.Align.Left, 100);
            report.AddData("${UsersTable.EmailAddress.Name}", rec.Format(BaseUsersTable.EmailAddress), ReportEnum.Align.Left, 100);
            report.AddData("${UsersTable.Role.Name}", rec.Format(BaseUsersTable.Role), ReportEnum.Align.Left, 100);
            report.WriteRow();
          }
          if (itemList.Length < 1000)
          {
            break;
          }
        }
        report.save();
        NetUtils.WriteResponseBinaryAttachment(this.Page.Response, report.Title + ".doc", report.ReportInByteArray, 0, true);
        this.Page.CommitTransaction(sender);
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

    public virtual void UsersExportButton_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        WhereClause wc = this.CreateWhereClause();
        // ExportData writes the matching rows, in the grid's sort order, to the response as CSV.
        ExportData ed = new ExportData(UsersTable.Instance, wc, this.CreateOrderBy(), new BaseColumn[] {BaseUsersTable.RegistrationDate, BaseUsersTable.UserName0, BaseUsersTable.FirstName, BaseUsersTable.LastName, BaseUsersTable.EmailAddress, BaseUsersTable.Role, null});
        ed.ExportToCSV(this.Page.Response);
        this.Page.CommitTransaction(sender);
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

    public virtual void UsersExportExcelButton_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        WhereClause wc = this.CreateWhereClause();
        // Each column gets an Excel display format. RegistrationDate uses "Short Date", and the
        // rest use "Default".
        ExportData ed = new ExportData(UsersTable.Instance, wc, this.CreateOrderBy());
        ed.AddColumn(new ExcelColumn(BaseUsersTable.RegistrationDate, "Short Date"));
        ed.AddColumn(new ExcelColumn(BaseUsersTable.UserName0, "Default"));
        ed.AddColumn(new ExcelColumn(BaseUsersTable.FirstName, "Default"));
        ed.AddColumn(new ExcelColumn(BaseUsersTable.LastName, "Default"));
        ed.AddColumn(new ExcelColumn(BaseUsersTable.EmailAddress, "Default"));
        ed.AddColumn(new ExcelColumn(BaseUsersTable.Role, "Default"));
        ed.ExportToExcel(this.Page.Response);
        this.Page.CommitTransaction(sender);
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

    public virtual void UsersImportButton_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // A startup script opens the file-selection page for the Users table in a new 700x500
        // window. The URL parameter goes through EncryptUrlParameter first.
        string url = this.Page.EncryptUrlParameter("../Shared/SelectFileToImport.aspx?TableName=Users");
        string popupScript = "window.open('" + url + "','importWindow', 'width=700, height=500, resizable=yes, scrollbars=yes');";
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "ImportWindow", popupScript, true);
        this.Page.CommitTransaction(sender);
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

    public virtual void UsersRefreshButton_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // Reloads with the current filters, sort and page unchanged.
        this.DataChanged = true;
        this.Page.CommitTransaction(sender);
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

    public virtual void UsersResetButton_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // Clears the search box, both date boxes and the user name selection, empties the sort
        // order and returns to page 0. Page size is kept. The cleared controls then drive
        // CreateWhereClause in PreRender.
        this.UsersSearchArea.Text = "";
        this.RegistrationDateFromFilter.Text = "";
        this.RegistrationDateToFilter.Text = "";
        this.UserNameFilter.ClearSelection();
        this.CurrentSortOrder.Reset();
        this.PageIndex = 0;
        this.DataChanged = true;
        this.Page.CommitTransaction(sender);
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

    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
      // A row is looked up only when the URL or arg has parameters for this control. If the URL
      // has a "{" placeholder and no row is checked, it throws the no-selection error. Otherwise
      // the URL is filled from the first checked row's record, or from null when no row is
      // checked.
      if (this.AreAnyUrlParametersForMe(url, arg))
      {
        UsersTableControlRow recCtl = this.GetSelectedRecordControl();
        if (recCtl == null && url.IndexOf("{") >= 0)
        {
          throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));
        }
        UsersRecord rec = null;
        if (recCtl != null)
        {
          rec = recCtl.GetRecord();
        }
        return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
      }
      return url;
    }

    // The first checked row in repeater order, or null.
    public UsersTableControlRow GetSelectedRecordControl()
    {
      UsersTableControlRow[] selectedList = this.GetSelectedRecordControls();
      return selectedList.Length > 0 ? selectedList[0] : null;
    }

    public UsersTableControlRow[] GetSelectedRecordControls()
    {
      // Returns checked rows in repeater order, as an empty array rather than null when none are
      // checked.
      ArrayList selectedList = new ArrayList();
      foreach (UsersTableControlRow recControl in this.GetRecordControls())
      {
        if (recControl.UsersRecordRowSelection.Checked)
        {
          selectedList.Add(recControl);
        }
      }
      return (UsersTableControlRow[])selectedList.ToArray(typeof(UsersTableControlRow));
    }

    // Deletes the checked rows; with deferDeletion they are only hidden and deleted on Save.
    public virtual void DeleteSelectedRecords(bool deferDeletion)
    {
      // Only rows already saved (IsNewRecord false) are deleted, by the key each row keeps in
      // RecordUniqueId. Setting DataChanged and ResetData makes PreRender reload the page without
      // the deleted rows.
      UsersTableControlRow[] recList = this.GetSelectedRecordControls();
      if (recList.Length == 0)
      {
        throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));
      }
      foreach (UsersTableControlRow recCtl in recList)
      {
        if (!recCtl.IsNewRecord)
        {
          BaseUsersTable.DeleteRecord(KeyValue.XmlToKey(recCtl.RecordUniqueId));
        }
      }
      this.DataChanged = true;
      this.ResetData = true;
    }

    /// <summary>
    /// One row control per repeater item, in repeater order, found by the ID
    /// "UsersTableControlRow".
    /// </summary>
    public UsersTableControlRow[] GetRecordControls()
    {
      ArrayList recList = new ArrayList();
      Repeater rep = (Repeater)this.FindControl("UsersTableControlRepeater");
      foreach (RepeaterItem repItem in rep.Items)
      {
        UsersTableControlRow recControl = (UsersTableControlRow)repItem.FindControl("UsersTableControlRow");
        recList.Add(recControl);
      }
      return (UsersTableControlRow[])recList.ToArray(typeof(UsersTableControlRow));
    }

    #region Properties

    public int PageSize
    {
      get { return this._PageSize; }
      set { this._PageSize = value; }
    }
    /// <summary>
    /// 0 until Control_Init sets it from session or the default of 10. With PageSize 0, TotalPages
    /// returns 1.
    /// </summary>
    private int _PageSize = 0;

    public int PageIndex
    {
      get { return this._PageIndex; }
      set { this._PageIndex = value; }
    }
    private int _PageIndex = 0;

    public int TotalRecords
    {
      get { return this._TotalRecords; }
      set { this._TotalRecords = value; }
    }
    private int _TotalRecords = 0;

    public bool DisplayLastPage
    {
      get { return this._DisplayLastPage; }
      set { this._DisplayLastPage = value; }
    }
    /// <summary>
    /// Not saved in view state or session, so it only affects the LoadData of the request that sets
    /// it.
    /// </summary>
    private bool _DisplayLastPage = false;

    public bool DataChanged
    {
      get { return this._DataChanged; }
      set { this._DataChanged = value; }
    }
    /// <summary>
    /// Set by handlers and read by Control_PreRender. It starts false on each request.
    /// </summary>
    private bool _DataChanged = false;

    public bool ResetData
    {
      get { return this._ResetData; }
      set { this._ResetData = value; }
    }
    private bool _ResetData = false;

    public OrderBy CurrentSortOrder
    {
      get { return this._CurrentSortOrder; }
      set { this._CurrentSortOrder = value; }
    }
    private OrderBy _CurrentSortOrder = null;

    public UsersRecord[] DataSource
    {
      get { return this._DataSource; }
      set { this._DataSource = value; }
    }
    private UsersRecord[] _DataSource = null;

    public int TotalPages
    {
      // Ceiling division: 25 records at size 10 give (25 + 9) / 10 = 3, and 0 records give 0. A
      // non-positive page size counts as one page.
      get { return this.PageSize > 0 ? (this.TotalRecords + this.PageSize - 1) / this.PageSize : 1; }
    }

    public BaseApplicationPage Page
    {
      get { return ((BaseApplicationPage)base.Page); }
    }

    /// <summary>
    /// Each control property searches the control tree by ID on every access rather than caching
    /// the result.
    /// </summary>
    public System.Web.UI.WebControls.TextBox UsersSearchArea
    {
      get { return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "UsersSearchArea"); }
    }

    public System.Web.UI.WebControls.Label UsersTotalItems
    {
      get { return (System.Web.UI.WebControls.Label)MiscUtils.FindControlRecursively(this, "UsersTotalItems"); }
    }

    public System.Web.UI.WebControls.TextBox RegistrationDateFromFilter
    {
      get { return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "RegistrationDateFromFilter"); }
    }

    public System.Web.UI.WebControls.TextBox RegistrationDateToFilter
    {
      get { return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "RegistrationDateToFilter"); }
    }

    public System.Web.UI.WebControls.DropDownList UserNameFilter
    {
      get { return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "UserNameFilter"); }
    }

    public System.Web.UI.WebControls.LinkButton RegistrationDateLabel1
    {
      get { return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "RegistrationDateLabel1"); }
    }

    public System.Web.UI.WebControls.LinkButton UserNameLabel1
    {
      get { return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "UserNameLabel1"); }
    }

    public System.Web.UI.WebControls.LinkButton FirstNameLabel
    {
      get { return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "FirstNameLabel"); }
    }

    public System.Web.UI.WebControls.LinkButton LastNameLabel
    {
      get { return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "LastNameLabel"); }
    }

    public System.Web.UI.WebControls.LinkButton EmailAddressLabel
    {
      get { return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "EmailAddressLabel"); }
    }

    public System.Web.UI.WebControls.LinkButton RoleLabel
    {
      get { return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "RoleLabel"); }
    }

    public System.Web.UI.WebControls.ImageButton UsersNewButton
    {
      get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "UsersNewButton"); }
    }

    public System.Web.UI.WebControls.ImageButton UsersEditButton
    {
      get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "UsersEditButton"); }
    }

    public System.Web.UI.WebControls.ImageButton UsersCopyButton
    {
      get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "UsersCopyButton"); }
    }

    public System.Web.UI.WebControls.ImageButton UsersDeleteButton
    {
      get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "UsersDeleteButton"); }
    }

    public System.Web.UI.WebControls.ImageButton UsersPDFButton
    {
      get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "UsersPDFButton"); }
    }

    public System.Web.UI.WebControls.ImageButton UsersWordButton
    {
      get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "UsersWordButton"); }
    }

    public System.Web.UI.WebControls.ImageButton UsersExportButton
    {
      get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "UsersExportButton"); }
    }

    public System.Web.UI.WebControls.ImageButton UsersExportExcelButton
    {
      get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "UsersExportExcelButton"); }
    }

    public System.Web.UI.WebControls.ImageButton UsersImportButton
    {
      get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "UsersImportButton"); }
    }

    public System.Web.UI.WebControls.ImageButton UsersRefreshButton
    {
      get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "UsersRefreshButton"); }
    }

    public System.Web.UI.WebControls.ImageButton UsersResetButton
    {
      get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "UsersResetButton"); }
    }

    public IThemeButton UsersSearchButton
    {
      // For theme buttons, the Click handler is wired on the inner Button, not on the theme button
      // itself.
      get { return (IThemeButton)MiscUtils.FindControlRecursively(this, "UsersSearchButton"); }
    }

    public IThemeButton UsersFilterButton
    {
      get { return (IThemeButton)MiscUtils.FindControlRecursively(this, "UsersFilterButton"); }
    }

    public IPagination UsersPagination
    {
      // Exposes the first, previous, next and last buttons, the page size button, and the text
      // fields that BindPaginationControls fills and UsersPagination_PageSizeButton_Click parses.
      get { return (IPagination)MiscUtils.FindControlRecursively(this, "UsersPagination"); }
    }

    #endregion
  }
}
