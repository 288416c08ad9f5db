/*
 * Lists bug summary records a page at a time, narrowed by a search box, a date range and drop-down
 * filters on user, priority and status. It adds sortable column headers, a pager, deletion of
 * checked rows, links to add, edit or copy a bug, exports to PDF, Word, CSV and Excel, and an
 * import popup. Control_Init wires every button and restores filters, sort order, page size and
 * page index from session, and on postbacks LoadViewState restores sort and paging. Handlers only
 * change CurrentSortOrder, PageIndex, PageSize or the DataChanged and ResetData flags inside a
 * transaction; Control_PreRender then runs LoadData and DataBind when a flag or a page refresh
 * calls for it. CreateWhereClause and CreateOrderBy are shared by the page load, the exports and
 * the auto-completion list.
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

namespace testing.UI.Controls.ShowBugsSummaryTablePage
{
  // Base class for the BugsSummaryTableControl control on the ShowBugsSummaryTablePage page: lists the bugs with search, date range, user, priority and status filters, sort and paging.
  // Do not modify this class. Instead override any method in BugsSummaryTableControl.
  public class BaseBugsSummaryTableControl : BaseApplicationTableControl
  {
    public BaseBugsSummaryTableControl()
    {
      // Registers the lifecycle handlers; the wiring and restoring are done in Control_Init and
      // the data load in Control_PreRender.
      this.Init += new EventHandler(Control_Init);
      this.Load += new EventHandler(Control_Load);
      this.PreRender += new EventHandler(Control_PreRender);
    }

    /// <summary>
    /// Runs on every request. Handlers are attached each time, while saved filter values are put
    /// back only on a first load.
    /// </summary>
    protected virtual void Control_Init(object sender, System.EventArgs e)
    {
      this.BugsSummaryPagination.FirstPage.Click += new ImageClickEventHandler(BugsSummaryPagination_FirstPage_Click);
      this.BugsSummaryPagination.LastPage.Click += new ImageClickEventHandler(BugsSummaryPagination_LastPage_Click);
      this.BugsSummaryPagination.NextPage.Click += new ImageClickEventHandler(BugsSummaryPagination_NextPage_Click);
      this.BugsSummaryPagination.PreviousPage.Click += new ImageClickEventHandler(BugsSummaryPagination_PreviousPage_Click);
      this.BugsSummaryPagination.PageSizeButton.Click += new EventHandler(BugsSummaryPagination_PageSizeButton_Click);
      // Column header link buttons; each click sorts by that header's column.
      this.BugIdLabel.Click += new EventHandler(BugIdLabel_Click);
      this.DateLabel.Click += new EventHandler(DateLabel_Click);
      this.userIDLabel1.Click += new EventHandler(userIDLabel1_Click);
      this.PriorityIDLabel1.Click += new EventHandler(PriorityIDLabel1_Click);
      this.StatusIDLabel.Click += new EventHandler(StatusIDLabel_Click);
      this.AssignedLabel.Click += new EventHandler(AssignedLabel_Click);
      this.FixedByLabel.Click += new EventHandler(FixedByLabel_Click);
      this.DescriptionLabel.Click += new EventHandler(DescriptionLabel_Click);
      this.EnvironmentLabel.Click += new EventHandler(EnvironmentLabel_Click);
      this.StepsToReproduceLabel.Click += new EventHandler(StepsToReproduceLabel_Click);
      this.BugsSummaryNewButton.Click += new ImageClickEventHandler(BugsSummaryNewButton_Click);
      this.BugsSummaryEditButton.Click += new ImageClickEventHandler(BugsSummaryEditButton_Click);
      this.BugsSummaryCopyButton.Click += new ImageClickEventHandler(BugsSummaryCopyButton_Click);
      this.BugsSummaryDeleteButton.Click += new ImageClickEventHandler(BugsSummaryDeleteButton_Click);
      this.BugsSummaryPDFButton.Click += new ImageClickEventHandler(BugsSummaryPDFButton_Click);
      // Only the four buttons that send a file back are registered with the enclosing update
      // panel, which is found by id.
      this.Page.RegisterPostBackTrigger(this.BugsSummaryPDFButton, MiscUtils.GetParentControlObject(this, "BugsSummaryTableControlUpdatePanel"));
      this.BugsSummaryWordButton.Click += new ImageClickEventHandler(BugsSummaryWordButton_Click);
      this.Page.RegisterPostBackTrigger(this.BugsSummaryWordButton, MiscUtils.GetParentControlObject(this, "BugsSummaryTableControlUpdatePanel"));
      this.BugsSummaryExportButton.Click += new ImageClickEventHandler(BugsSummaryExportButton_Click);
      this.Page.RegisterPostBackTrigger(this.BugsSummaryExportButton, MiscUtils.GetParentControlObject(this, "BugsSummaryTableControlUpdatePanel"));
      this.BugsSummaryExportExcelButton.Click += new ImageClickEventHandler(BugsSummaryExportExcelButton_Click);
      this.Page.RegisterPostBackTrigger(this.BugsSummaryExportExcelButton, MiscUtils.GetParentControlObject(this, "BugsSummaryTableControlUpdatePanel"));
      this.BugsSummaryImportButton.Click += new ImageClickEventHandler(BugsSummaryImportButton_Click);
      this.BugsSummaryRefreshButton.Click += new ImageClickEventHandler(BugsSummaryRefreshButton_Click);
      this.BugsSummaryResetButton.Click += new ImageClickEventHandler(BugsSummaryResetButton_Click);
      // Theme buttons: the click goes to their inner Button.
      this.BugsSummarySearchButton.Button.Click += new EventHandler(BugsSummarySearchButton_Click);
      this.BugsSummaryFilterButton.Button.Click += new EventHandler(BugsSummaryFilterButton_Click);

      // Values the user left on this page earlier come back from session.
      if (!Page.IsPostBack)
      {
        if (this.InSession(this.BugsSummarySearchArea))
        {
          this.BugsSummarySearchArea.Text = this.GetFromSession(this.BugsSummarySearchArea);
        }
        if (this.InSession(this.DateFromFilter))
        {
          this.DateFromFilter.Text = this.GetFromSession(this.DateFromFilter);
        }
        if (this.InSession(this.DateToFilter))
        {
          this.DateToFilter.Text = this.GetFromSession(this.DateToFilter);
        }
        if (this.InSession(this.userIDFilter))
        {
          // Adds a single item holding the saved value as both text and value, and selects it so
          // CreateWhereClause can use it. PopulateuserIDFilter later replaces it with the real
          // list and keeps the selection.
          this.userIDFilter.Items.Add(new ListItem(this.GetFromSession(this.userIDFilter), this.GetFromSession(this.userIDFilter)));
          this.userIDFilter.SelectedValue = this.GetFromSession(this.userIDFilter);
        }
        if (this.InSession(this.PriorityIDFilter))
        {
          // Same placeholder item as for the user filter, here for the saved priority ID.
          this.PriorityIDFilter.Items.Add(new ListItem(this.GetFromSession(this.PriorityIDFilter), this.GetFromSession(this.PriorityIDFilter)));
          this.PriorityIDFilter.SelectedValue = this.GetFromSession(this.PriorityIDFilter);
        }
        if (this.InSession(this.StatusIDFilter))
        {
          // Same placeholder item for the saved status ID.
          this.StatusIDFilter.Items.Add(new ListItem(this.GetFromSession(this.StatusIDFilter), this.GetFromSession(this.StatusIDFilter)));
          this.StatusIDFilter.SelectedValue = this.GetFromSession(this.StatusIDFilter);
        }
      }
      // Sort order, page size and page index are restored on every request, postbacks included;
      // LoadViewState runs after Init and overrides them whenever view state holds a value.
      if (this.InSession(this, "Order_By"))
      {
        this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
      }
      else
      {
        // Without a saved order this starts as an empty OrderBy, which header clicks fill later.
        this.CurrentSortOrder = new OrderBy(true, true);
      }
      // Page size defaults to 10 rows, and page index to the first page.
      this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));
      this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
      // Session values serve one request and are removed right away.
      this.ClearControlsFromSession();
    }

    protected virtual void Control_Load(object sender, EventArgs e)
    {
      // The delete button asks for confirmation in the browser before posting back.
      this.BugsSummaryDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "testing") + "'));");
    }

    // Loads the current page of records that match the search and filters, in the current sort order.
    public virtual void LoadData()
    {
      WhereClause wc = this.CreateWhereClause();
      // A clause whose RunQuery is false gives an empty page without touching the database; a null
      // clause is passed on to the query.
      if (wc != null && !wc.RunQuery)
      {
        this.TotalRecords = 0;
        this.DataSource = new BugsSummaryRecord[0];
        return;
      }
      // TotalRecords drives TotalPages: 23 matches with PageSize 10 give 3 pages.
      this.TotalRecords = BaseBugsSummaryTable.GetRecordCount(wc);
      // With no pages or a negative index the first page is used. Otherwise a last-page request,
      // or an index past the end such as 5 of 3 pages, becomes the last page, index 2.
      if (this.TotalPages <= 0 || this.PageIndex < 0)
      {
        this.PageIndex = 0;
      }
      else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages)
      {
        this.PageIndex = this.TotalPages - 1;
      }
      // Fetches one page of PageSize rows in the current sort order.
      this.DataSource = BaseBugsSummaryTable.GetRecords(wc, this.CreateOrderBy(), this.PageIndex, this.PageSize);
    }

    public override void DataBind()
    {
      base.DataBind();
      // Nothing is bound until LoadData has set DataSource, not even the pager or the filter
      // lists.
      if (this.DataSource == null)
      {
        return;
      }
      // The total shown is all matching rows, not just this page.
      this.BugsSummaryTotalItems.Text = this.TotalRecords.ToString();
      this.BindPaginationControls();
      // Each list keeps its current selection, or the session value when nothing is picked, and
      // holds at most 500 entries.
      this.PopulateuserIDFilter(MiscUtils.GetSelectedValue(this.userIDFilter, this.GetFromSession(this.userIDFilter)), 500);
      this.PopulatePriorityIDFilter(MiscUtils.GetSelectedValue(this.PriorityIDFilter, this.GetFromSession(this.PriorityIDFilter)), 500);
      this.PopulateStatusIDFilter(MiscUtils.GetSelectedValue(this.StatusIDFilter, this.GetFromSession(this.StatusIDFilter)), 500);

      // The repeater makes one item per record. Each row control then gets the record with the
      // same index, so item order must match the array.
      Repeater rep = (Repeater)this.FindControl("BugsSummaryTableControlRepeater");
      rep.DataSource = this.DataSource;
      rep.DataBind();
      int index = 0;
      foreach (RepeaterItem repItem in rep.Items)
      {
        BugsSummaryTableControlRow recControl = (BugsSummaryTableControlRow)repItem.FindControl("BugsSummaryTableControlRow");
        recControl.DataSource = this.DataSource[index];
        recControl.DataBind();
        index++;
      }
    }

    protected virtual void BindPaginationControls()
    {
      // On the first page the first and previous buttons are off; with 3 pages and PageIndex 2 the
      // next and last buttons are off too.
      this.BugsSummaryPagination.FirstPage.Enabled = this.PageIndex > 0;
      this.BugsSummaryPagination.PreviousPage.Enabled = this.PageIndex > 0;
      this.BugsSummaryPagination.NextPage.Enabled = this.PageIndex < this.TotalPages - 1;
      this.BugsSummaryPagination.LastPage.Enabled = this.PageIndex < this.TotalPages - 1;
      // Shown 1-based, so index 0 reads 1; with no pages it reads 0.
      this.BugsSummaryPagination.CurrentPage.Text = this.TotalPages > 0 ? (this.PageIndex + 1).ToString() : "0";
      this.BugsSummaryPagination.PageSize.Text = this.PageSize.ToString();
      this.BugsSummaryPagination.TotalItems.Text = this.TotalRecords.ToString();
      this.BugsSummaryPagination.TotalPages.Text = this.TotalPages.ToString();
    }

    public virtual OrderBy CreateOrderBy()
    {
      // Returns the shared CurrentSortOrder object itself, so paging and exports use whatever the
      // header clicks left in it.
      return this.CurrentSortOrder;
    }

    // The search text matches any of the searched columns; each filter the user set must match too.
    public virtual WhereClause CreateWhereClause()
    {
      // InnerFilter on the table is reset before each build; the auto-completion list does the
      // same.
      BugsSummaryTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();
      // Date bounds are inclusive and independent: setting only From gives Date0 >= From.
      if (MiscUtils.IsValueSelected(this.DateFromFilter))
      {
        wc.iAND(BaseBugsSummaryTable.Date0, BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, MiscUtils.GetSelectedValue(this.DateFromFilter, this.GetFromSession(this.DateFromFilter)), false, false);
      }
      if (MiscUtils.IsValueSelected(this.DateToFilter))
      {
        wc.iAND(BaseBugsSummaryTable.Date0, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, MiscUtils.GetSelectedValue(this.DateToFilter, this.GetFromSession(this.DateToFilter)), false, false);
      }
      // The drop-down values are record IDs, matched exactly against UserId0, PriorityID and
      // StatusID, and each chosen one is ANDed in.
      if (MiscUtils.IsValueSelected(this.userIDFilter))
      {
        wc.iAND(BaseBugsSummaryTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.userIDFilter, this.GetFromSession(this.userIDFilter)), false, false);
      }
      if (MiscUtils.IsValueSelected(this.PriorityIDFilter))
      {
        wc.iAND(BaseBugsSummaryTable.PriorityID, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.PriorityIDFilter, this.GetFromSession(this.PriorityIDFilter)), false, false);
      }
      if (MiscUtils.IsValueSelected(this.StatusIDFilter))
      {
        wc.iAND(BaseBugsSummaryTable.StatusID, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.StatusIDFilter, this.GetFromSession(this.StatusIDFilter)), false, false);
      }
      // The trimmed search group is ANDed with the filters, so it narrows the rows rather than
      // adding to them.
      if (MiscUtils.IsValueSelected(this.BugsSummarySearchArea))
      {
        wc.iAND(this.CreateSearchClause(this.BugsSummarySearchArea.Text.Trim()));
      }
      return wc;
    }

    protected virtual WhereClause CreateSearchClause(string searchText)
    {
      // A Contains match on Description, Environment or StepsToReproduce, any one being enough;
      // the ID, date and lookup columns are not searched.
      WhereClause search_wc = new WhereClause();
      search_wc.iOR(BaseBugsSummaryTable.Description, BaseFilter.ComparisonOperator.Contains, searchText, true, false);
      search_wc.iOR(BaseBugsSummaryTable.Environment, BaseFilter.ComparisonOperator.Contains, searchText, true, false);
      search_wc.iOR(BaseBugsSummaryTable.StepsToReproduce, BaseFilter.ComparisonOperator.Contains, searchText, true, false);
      return search_wc;
    }

    // Suggestions for the search box: values of the searched columns that contain the typed text.
    public virtual string[] GetAutoCompletionList_BugsSummarySearchArea(string prefixText, int count)
    {
      ArrayList resultList = new ArrayList();
      BugsSummaryTable.Instance.InnerFilter = null;
      WhereClause wc = this.CreateSearchClause(prefixText);
      // Scans at most the first 100 matching records, with no sort order.
      foreach (BugsSummaryRecord rec in BaseBugsSummaryTable.GetRecords(wc, null, 0, 100))
      {
        foreach (BaseColumn col in new BaseColumn[] {BaseBugsSummaryTable.Description, BaseBugsSummaryTable.Environment, BaseBugsSummaryTable.StepsToReproduce})
        {
          string resultItem = rec.Format(col);
          // Each formatted value that contains the typed text, ignoring case, is taken once, until
          // count values are held.
          if (resultList.Count < count && resultItem != null && StringUtils.InvariantUCase(resultItem).Contains(StringUtils.InvariantUCase(prefixText)) && !resultList.Contains(resultItem))
          {
            resultList.Add(resultItem);
          }
        }
      }
      // Sorted after the cap, so the list is the first hits found, put in order.
      resultList.Sort();
      return (string[])resultList.ToArray(typeof(string));
    }

    protected virtual void PopulateuserIDFilter(string selectedValue, int maxItems)
    {
      // Rebuilt from the users table on each bind, ordered and labelled by LastName with UserId0
      // as the value; two users sharing a last name therefore show the same text.
      this.userIDFilter.Items.Clear();
      OrderBy orderBy = new OrderBy(false, true);
      orderBy.Add(BaseUsersTable.LastName, OrderByItem.OrderDir.Asc);
      foreach (UsersRecord itemValue in BaseUsersTable.GetRecords(new WhereClause(), orderBy, 0, maxItems))
      {
        // Users without an ID are left out.
        if (itemValue.UserId0Specified)
        {
          ListItem item = new ListItem(itemValue.Format(BaseUsersTable.LastName), itemValue.UserId0.ToString());
          // ListItem equality compares text and value, so only exact duplicates are dropped.
          if (this.userIDFilter.Items.IndexOf(item) < 0)
          {
            this.userIDFilter.Items.Add(item);
          }
        }
      }
      // The selection is set before the All entry is inserted at the top.
      MiscUtils.SetSelectedValue(this.userIDFilter, selectedValue);
      // The All entry carries --ANY-- as its value.
      this.userIDFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "testing"), "--ANY--"));
    }

    protected virtual void PopulatePriorityIDFilter(string selectedValue, int maxItems)
    {
      // Same pattern: priority levels are ordered and labelled by PriorityLevel and valued by
      // PriorityID.
      this.PriorityIDFilter.Items.Clear();
      OrderBy orderBy = new OrderBy(false, true);
      orderBy.Add(BasePriorityLevelTable.PriorityLevel, OrderByItem.OrderDir.Asc);
      foreach (PriorityLevelRecord itemValue in BasePriorityLevelTable.GetRecords(new WhereClause(), orderBy, 0, maxItems))
      {
        if (itemValue.PriorityIDSpecified)
        {
          ListItem item = new ListItem(itemValue.Format(BasePriorityLevelTable.PriorityLevel), itemValue.PriorityID.ToString());
          if (this.PriorityIDFilter.Items.IndexOf(item) < 0)
          {
            this.PriorityIDFilter.Items.Add(item);
          }
        }
      }
      MiscUtils.SetSelectedValue(this.PriorityIDFilter, selectedValue);
      // The All entry with --ANY-- goes on top after the selection is set.
      this.PriorityIDFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "testing"), "--ANY--"));
    }

    protected virtual void PopulateStatusIDFilter(string selectedValue, int maxItems)
    {
      // Same pattern for statuses, labelled and ordered by Status and valued by StatusID.
      this.StatusIDFilter.Items.Clear();
      OrderBy orderBy = new OrderBy(false, true);
      orderBy.Add(BaseStatusTable.Status, OrderByItem.OrderDir.Asc);
      foreach (StatusRecord itemValue in BaseStatusTable.GetRecords(new WhereClause(), orderBy, 0, maxItems))
      {
        if (itemValue.StatusIDSpecified)
        {
          ListItem item = new ListItem(itemValue.Format(BaseStatusTable.Status), itemValue.StatusID.ToString());
          if (this.StatusIDFilter.Items.IndexOf(item) < 0)
          {
            this.StatusIDFilter.Items.Add(item);
          }
        }
      }
      MiscUtils.SetSelectedValue(this.StatusIDFilter, selectedValue);
      this.StatusIDFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "testing"), "--ANY--"));
    }

    private void Control_PreRender(object sender, System.EventArgs e)
    {
      try
      {
        DbUtils.StartTransaction();
        // Reloads only when no handler failed and a flag or page refresh asks for it; this is the
        // only caller of LoadData in this control.
        if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
        {
          this.LoadData();
          this.DataBind();
        }
      }
      catch (Exception ex)
      {
        // A load error becomes a browser alert; no rollback is done here.
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        // The transaction is ended whether or not the load worked.
        DbUtils.EndTransaction();
      }
    }

    protected override void SaveControlsToSession()
    {
      // Saves what Control_Init reads back: search text, date bounds, the three selected IDs, the
      // sort order as XML, page index and page size.
      base.SaveControlsToSession();
      this.SaveToSession(this.BugsSummarySearchArea, this.BugsSummarySearchArea.Text);
      this.SaveToSession(this.DateFromFilter, this.DateFromFilter.Text);
      this.SaveToSession(this.DateToFilter, this.DateToFilter.Text);
      this.SaveToSession(this.userIDFilter, this.userIDFilter.SelectedValue);
      this.SaveToSession(this.PriorityIDFilter, this.PriorityIDFilter.SelectedValue);
      this.SaveToSession(this.StatusIDFilter, this.StatusIDFilter.SelectedValue);
      // A null sort order is not saved, and Control_Init then starts from an empty one.
      if (this.CurrentSortOrder != null)
      {
        this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
      }
      this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
      this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
    }

    protected override void ClearControlsFromSession()
    {
      // Removes exactly the keys that SaveControlsToSession writes.
      base.ClearControlsFromSession();
      this.RemoveFromSession(this.BugsSummarySearchArea);
      this.RemoveFromSession(this.DateFromFilter);
      this.RemoveFromSession(this.DateToFilter);
      this.RemoveFromSession(this.userIDFilter);
      this.RemoveFromSession(this.PriorityIDFilter);
      this.RemoveFromSession(this.StatusIDFilter);
      this.RemoveFromSession(this, "Order_By");
      this.RemoveFromSession(this, "Page_Index");
      this.RemoveFromSession(this, "Page_Size");
    }

    protected override void LoadViewState(object savedState)
    {
      base.LoadViewState(savedState);
      // The sort order is kept under its own key as XML, and the paging values as strings.
      string orderByStr = (string)ViewState["BugsSummaryTableControl_OrderBy"];
      if (orderByStr != null && orderByStr.Length > 0)
      {
        this.CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
      }
      string pageIndex = (string)ViewState["Page_Index"];
      // An empty string is not skipped here; SaveViewState only ever writes int.ToString values
      // for paging.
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
      // Written before base.SaveViewState so the values are part of the saved state.
      if (this.CurrentSortOrder != null)
      {
        this.ViewState["BugsSummaryTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
      }
      this.ViewState["Page_Index"] = this.PageIndex.ToString();
      this.ViewState["Page_Size"] = this.PageSize.ToString();
      return base.SaveViewState();
    }

    public virtual void BugsSummaryPagination_FirstPage_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // Back to the first page; the rows are fetched again in PreRender.
        this.PageIndex = 0;
        this.DataChanged = true;
        this.Page.CommitTransaction(sender);
      }
      catch (Exception ex)
      {
        this.Page.RollBackTransaction(sender);
        // ErrorOnPage makes Control_PreRender skip the reload for this request.
        this.Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }
    }

    public virtual void BugsSummaryPagination_LastPage_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // LoadData turns this into the last page index once TotalRecords is known.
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

    public virtual void BugsSummaryPagination_NextPage_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // May run past the end; LoadData clamps it, so index 3 of 3 pages becomes 2.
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

    public virtual void BugsSummaryPagination_PreviousPage_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // The index never goes below 0.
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

    public virtual void BugsSummaryPagination_PageSizeButton_Click(object sender, EventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // The page box holds a 1-based page number.
        int size;
        // A size that is not a positive number is ignored and the old size kept.
        if (int.TryParse(this.BugsSummaryPagination.PageSize.Text, out size) && size > 0)
        {
          this.PageSize = size;
        }
        int page;
        // Page 2 gives PageIndex 1, read against the new size: with 23 records and size 25 there
        // is one page, so LoadData shows index 0.
        if (int.TryParse(this.BugsSummaryPagination.CurrentPage.Text, out page))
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

    public virtual void BugIdLabel_Click(object sender, EventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // A second click on the same column reverses its order.
        OrderByItem sd = this.CurrentSortOrder.Find(BaseBugsSummaryTable.BugId);
        if (sd != null)
        {
          // Reverse flips the found item in place, inside the CurrentSortOrder that CreateOrderBy
          // hands out.
          sd.Reverse();
        }
        else
        {
          // A new column replaces the whole sort, so only one column orders the list: clicking
          // BugId and then Date leaves Date ascending alone.
          this.CurrentSortOrder.Reset();
          this.CurrentSortOrder.Add(BaseBugsSummaryTable.BugId, OrderByItem.OrderDir.Asc);
        }
        // DataChanged makes PreRender fetch the current page again in the new order; PageIndex is
        // kept.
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

    public virtual void DateLabel_Click(object sender, EventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // A second click on the same column reverses its order.
        OrderByItem sd = this.CurrentSortOrder.Find(BaseBugsSummaryTable.Date0);
        if (sd != null)
        {
          // Ascending after one click, descending after two, ascending again after three.
          sd.Reverse();
        }
        else
        {
          // The column sorted is Date0, while the header is DateLabel.
          this.CurrentSortOrder.Reset();
          this.CurrentSortOrder.Add(BaseBugsSummaryTable.Date0, OrderByItem.OrderDir.Asc);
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

    public virtual void userIDLabel1_Click(object sender, EventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // A second click on the same column reverses its order.
        OrderByItem sd = this.CurrentSortOrder.Find(BaseBugsSummaryTable.UserId0);
        if (sd != null)
        {
          // A second click flips UserId0 between ascending and descending.
          sd.Reverse();
        }
        else
        {
          // Sorts on the UserId0 column itself, not on the last names the user filter shows.
          this.CurrentSortOrder.Reset();
          this.CurrentSortOrder.Add(BaseBugsSummaryTable.UserId0, OrderByItem.OrderDir.Asc);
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

    public virtual void PriorityIDLabel1_Click(object sender, EventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // A second click on the same column reverses its order.
        OrderByItem sd = this.CurrentSortOrder.Find(BaseBugsSummaryTable.PriorityID);
        if (sd != null)
        {
          // The existing PriorityID item is flipped in place.
          sd.Reverse();
        }
        else
        {
          // Sorts by PriorityID, the stored key, not by the PriorityLevel text the filter shows.
          this.CurrentSortOrder.Reset();
          this.CurrentSortOrder.Add(BaseBugsSummaryTable.PriorityID, OrderByItem.OrderDir.Asc);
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

    public virtual void StatusIDLabel_Click(object sender, EventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // A second click on the same column reverses its order.
        OrderByItem sd = this.CurrentSortOrder.Find(BaseBugsSummaryTable.StatusID);
        if (sd != null)
        {
          sd.Reverse();
        }
        else
        {
          // Sorts by StatusID, the key, not by the Status text the filter lists.
          this.CurrentSortOrder.Reset();
          this.CurrentSortOrder.Add(BaseBugsSummaryTable.StatusID, OrderByItem.OrderDir.Asc);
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

    public virtual void AssignedLabel_Click(object sender, EventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // A second click on the same column reverses its order.
        OrderByItem sd = this.CurrentSortOrder.Find(BaseBugsSummaryTable.Assigned);
        if (sd != null)
        {
          sd.Reverse();
        }
        else
        {
          // Any earlier sort column is dropped before Assigned is added.
          this.CurrentSortOrder.Reset();
          this.CurrentSortOrder.Add(BaseBugsSummaryTable.Assigned, OrderByItem.OrderDir.Asc);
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

    public virtual void FixedByLabel_Click(object sender, EventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // A second click on the same column reverses its order.
        OrderByItem sd = this.CurrentSortOrder.Find(BaseBugsSummaryTable.FixedBy);
        if (sd != null)
        {
          sd.Reverse();
        }
        else
        {
          // Any earlier sort column is dropped before FixedBy is added.
          this.CurrentSortOrder.Reset();
          this.CurrentSortOrder.Add(BaseBugsSummaryTable.FixedBy, OrderByItem.OrderDir.Asc);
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

    public virtual void DescriptionLabel_Click(object sender, EventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // A second click on the same column reverses its order.
        OrderByItem sd = this.CurrentSortOrder.Find(BaseBugsSummaryTable.Description);
        if (sd != null)
        {
          sd.Reverse();
        }
        else
        {
          // Description becomes the only sort column.
          this.CurrentSortOrder.Reset();
          this.CurrentSortOrder.Add(BaseBugsSummaryTable.Description, OrderByItem.OrderDir.Asc);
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

    public virtual void EnvironmentLabel_Click(object sender, EventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // A second click on the same column reverses its order.
        OrderByItem sd = this.CurrentSortOrder.Find(BaseBugsSummaryTable.Environment);
        if (sd != null)
        {
          sd.Reverse();
        }
        else
        {
          // Environment becomes the only sort column.
          this.CurrentSortOrder.Reset();
          this.CurrentSortOrder.Add(BaseBugsSummaryTable.Environment, OrderByItem.OrderDir.Asc);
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

    public virtual void StepsToReproduceLabel_Click(object sender, EventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // A second click on the same column reverses its order.
        OrderByItem sd = this.CurrentSortOrder.Find(BaseBugsSummaryTable.StepsToReproduce);
        if (sd != null)
        {
          sd.Reverse();
        }
        else
        {
          // StepsToReproduce becomes the only sort column.
          this.CurrentSortOrder.Reset();
          this.CurrentSortOrder.Add(BaseBugsSummaryTable.StepsToReproduce, OrderByItem.OrderDir.Asc);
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

    public virtual void BugsSummarySearchButton_Click(object sender, EventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // A new search starts at the first page; page size and sort order stay.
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

    public virtual void BugsSummaryFilterButton_Click(object sender, EventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // Applying filters also goes back to the first page, since 5 pages can shrink to 1.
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

    public virtual void BugsSummaryNewButton_Click(object sender, ImageClickEventArgs args)
    {
      // This URL has no placeholder, so no row needs to be checked.
      string url = "../BugsSummary/AddBugsSummaryPage.aspx";
      bool success = true;
      try
      {
        DbUtils.StartTransaction();
        // The table fills its own placeholders first, and the page then works on the result.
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
      // The redirect is outside the try, runs only after a clean commit, and is not handled by the
      // catch above.
      if (success)
      {
        // ShouldSaveControlsToSession is set only on a successful redirect.
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.Response.Redirect(url);
      }
    }

    public virtual void BugsSummaryEditButton_Click(object sender, ImageClickEventArgs args)
    {
      // When the URL carries parameters for this table, {PK} needs a checked row; with none,
      // ModifyRedirectUrl throws Err:NoRecSelected and an alert replaces the redirect.
      string url = "../BugsSummary/EditBugsSummaryPage.aspx?BugsSummary={PK}";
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

    public virtual void BugsSummaryCopyButton_Click(object sender, ImageClickEventArgs args)
    {
      // Same as edit, but the add page gets the checked row's key through {PK}.
      string url = "../BugsSummary/AddBugsSummaryPage.aspx?BugsSummary={PK}";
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

    public virtual void BugsSummaryDeleteButton_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // Skipped on a page refresh, so a resent post deletes nothing.
        if (!this.Page.IsPageRefresh)
        {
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

    public virtual void BugsSummaryPDFButton_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        PDFReport report = new PDFReport();
        // The report layout file is mapped relative to the page; Title also names the download,
        // BugsSummary.pdf.
        report.SpecificReportFileName = this.Page.Server.MapPath("ShowBugsSummaryTablePage.BugsSummaryPDFButton.report");
        report.Title = "BugsSummary";
        // Each column gets a header key and a width of 15 for the ID and date or 20 for the rest;
        // AddData below fills cells by the same keys.
        report.AddColumn(BaseBugsSummaryTable.BugId.Name, ReportEnum.Align.Right, "${BugsSummaryTable.BugId.Name}", ReportEnum.Align.Right, 15);
        report.AddColumn(BaseBugsSummaryTable.Date0.Name, ReportEnum.Align.Right, "${BugsSummaryTable.Date0.Name}", ReportEnum.Align.Right, 15);
        report.AddColumn(BaseBugsSummaryTable.UserId0.Name, ReportEnum.Align.Left, "${BugsSummaryTable.UserId0.Name}", ReportEnum.Align.Left, 20);
        report.AddColumn(BaseBugsSummaryTable.PriorityID.Name, ReportEnum.Align.Left, "${BugsSummaryTable.PriorityID.Name}", ReportEnum.Align.Left, 20);
        report.AddColumn(BaseBugsSummaryTable.StatusID.Name, ReportEnum.Align.Left, "${BugsSummaryTable.StatusID.Name}", ReportEnum.Align.Left, 20);
        report.AddColumn(BaseBugsSummaryTable.Assigned.Name, ReportEnum.Align.Left, "${BugsSummaryTable.Assigned.Name}", ReportEnum.Align.Left, 20);
        report.AddColumn(BaseBugsSummaryTable.FixedBy.Name, ReportEnum.Align.Left, "${BugsSummaryTable.FixedBy.Name}", ReportEnum.Align.Left, 20);
        report.AddColumn(BaseBugsSummaryTable.Description.Name, ReportEnum.Align.Left, "${BugsSummaryTable.Description.Name}", ReportEnum.Align.Left, 20);
        report.AddColumn(BaseBugsSummaryTable.Environment.Name, ReportEnum.Align.Left, "${BugsSummaryTable.Environment.Name}", ReportEnum.Align.Left, 20);
        report.AddColumn(BaseBugsSummaryTable.StepsToReproduce.Name, ReportEnum.Align.Left, "${BugsSummaryTable.StepsToReproduce.Name}", ReportEnum.Align.Left, 20);
        report.Page = this.Page.GetResourceValue("Txt:Page", "testing");
        report.ApplicationPath = this.Page.MapPath(this.Page.Request.ApplicationPath);
        // Same filters and order as the table, but all matching rows rather than the shown page.
        WhereClause wc = this.CreateWhereClause();
        // All matching rows, 1000 at a time.
        for (int pageIndex = 0; wc.RunQuery; pageIndex++)
        {
          BugsSummaryRecord[] itemList = BaseBugsSummaryTable.GetRecords(wc, this.CreateOrderBy(), pageIndex, 1000);
          foreach (BugsSummaryRecord rec in itemList)
          {
            report.AddData("${BugsSummaryTable.BugId.Name}", rec.Format(BaseBugsSummaryTable.BugId), ReportEnum.Align.Right, 100);
            report.AddData("${BugsSummaryTable.Date0.Name}", rec.Format(BaseBugsSummaryTable.Date0), ReportEnum.Align.Right, 100);
            report.AddData("${BugsSummaryTable.UserId0.Name}", rec.Format(BaseBugsSummaryTable.UserId0), ReportEnum.Align.Left, 100);
            report.AddData("${BugsSummaryTable.PriorityID.Name}", rec.Format(BaseBugsSummaryTable.PriorityID), ReportEnum.Align.Left, 100);
            report.AddData("${BugsSummaryTable.StatusID.Name}", rec.Format(BaseBugsSummaryTable.StatusID), ReportEnum.Align.Left, 100);
            report.AddData("${BugsSummaryTable.Assigned.Name}", rec.Format(BaseBugsSummaryTable.Assigned), ReportEnum.Align.Left, 100);
            report.AddData("${BugsSummaryTable.FixedBy.Name}", rec.Format(BaseBugsSummaryTable.FixedBy), ReportEnum.Align.Left, 100);
            report.AddData("${BugsSummaryTable.Description.Name}", rec.Format(BaseBugsSummaryTable.Description), ReportEnum.Align.Left, 100);
            report.AddData("${BugsSummaryTable.Environment.Name}", rec.Format(BaseBugsSummaryTable.Environment), ReportEnum.Align.Left, 100);
            report.AddData("${BugsSummaryTable.StepsToReproduce.Name}", rec.Format(BaseBugsSummaryTable.StepsToReproduce), ReportEnum.Align.Left, 100);
            report.WriteRow();
          }
          // A short batch ends the loop: 2500 rows are read as 1000, 1000 and 500, while exactly
          // 2000 needs a third, empty fetch.
          if (itemList.Length < 1000)
          {
            break;
          }
        }
        // The bytes are read only after Close has finished the report.
        report.Close();
        // Sent back as an attachment named from Title.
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

    public virtual void BugsSummaryWordButton_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // Same layout and row loop as the PDF export, written through WordReport and sent as
        // BugsSummary.doc.
        WordReport report = new WordReport();
        report.SpecificReportFileName = this.Page.Server.MapPath("ShowBugsSummaryTablePage.BugsSummaryWordButton.report");
        report.Title = "BugsSummary";
        report.AddColumn(BaseBugsSummaryTable.BugId.Name, ReportEnum.Align.Right, "${BugsSummaryTable.BugId.Name}", ReportEnum.Align.Right, 15);
        report.AddColumn(BaseBugsSummaryTable.Date0.Name, ReportEnum.Align.Right, "${BugsSummaryTable.Date0.Name}", ReportEnum.Align.Right, 15);
        report.AddColumn(BaseBugsSummaryTable.UserId0.Name, ReportEnum.Align.Left, "${BugsSummaryTable.UserId0.Name}", ReportEnum.Align.Left, 20);
        report.AddColumn(BaseBugsSummaryTable.PriorityID.Name, ReportEnum.Align.Left, "${BugsSummaryTable.PriorityID.Name}", ReportEnum.Align.Left, 20);
        report.AddColumn(BaseBugsSummaryTable.StatusID.Name, ReportEnum.Align.Left, "${BugsSummaryTable.StatusID.Name}", ReportEnum.Align.Left, 20);
        report.AddColumn(BaseBugsSummaryTable.Assigned.Name, ReportEnum.Align.Left, "${BugsSummaryTable.Assigned.Name}", ReportEnum.Align.Left, 20);
        report.AddColumn(BaseBugsSummaryTable.FixedBy.Name, ReportEnum.Align.Left, "${BugsSummaryTable.FixedBy.Name}", ReportEnum.Align.Left, 20);
        report.AddColumn(BaseBugsSummaryTable.Description.Name, ReportEnum.Align.Left, "${BugsSummaryTable.Description.Name}", ReportEnum.Align.Left, 20);
        report.AddColumn(BaseBugsSummaryTable.Environment.Name, ReportEnum.Align.Left, "${BugsSummaryTable.Environment.Name}", ReportEnum.Align.Left, 20);
        report.AddColumn(BaseBugsSummaryTable.StepsToReproduce.Name, ReportEnum.Align.Left, "${BugsSummaryTable.StepsToReproduce.Name}", ReportEnum.Align.Left, 20);
        report.Page = this.Page.GetResourceValue("Txt:Page", "testing");
        report.ApplicationPath = this.Page.MapPath(this.Page.Request.ApplicationPath);
        WhereClause wc = this.CreateWhereClause();
        // All matching rows, 1000 at a time.
        for (int pageIndex = 0; wc.RunQuery; pageIndex++)
        {
          BugsSummaryRecord[] itemList = BaseBugsSummaryTable.GetRecords(wc, this.CreateOrderBy(), pageIndex, 1000);
          foreach (BugsSummaryRecord rec in itemList)
          {
            report.AddData("${BugsSummaryTable.BugId.Name}", rec.Format(BaseBugsSummaryTable.BugId), ReportEnum.Align.Right, 100);
            report.AddData("${BugsSummaryTable.Date0.Name}", rec.Format(BaseBugsSummaryTable.Date0), ReportEnum.Align.Right, 100);
            report.AddData("${BugsSummaryTable.UserId0.Name}", rec.Format(BaseBugsSummaryTable.UserId0), ReportEnum.Align.Left, 100);
            report.AddData("${BugsSummaryTable.PriorityID.Name}", rec.Format(BaseBugsSummaryTable.PriorityID), ReportEnum.Align.Left, 100);
            report.AddData("${BugsSummaryTable.StatusID.Name}", rec.Format(BaseBugsSummaryTable.StatusID), ReportEnum.Align.Left, 100);
            report.AddData("${BugsSummaryTable.Assigned.Name}", rec.Format(BaseBugsSummaryTable.Assigned), ReportEnum.Align.Left, 100);
            report.AddData("${BugsSummaryTable.FixedBy.Name}", rec.Format(BaseBugsSummaryTable.FixedBy), ReportEnum.Align.Left, 100);
            report.AddData("${BugsSummaryTable.Description.Name}", rec.Format(BaseBugsSummaryTable.Description), ReportEnum.Align.Left, 100);
            report.AddData("${BugsSummaryTable.Environment.Name}", rec.Format(BaseBugsSummaryTable.Environment), ReportEnum.Align.Left, 100);
            report.AddData("${BugsSummaryTable.StepsToReproduce.Name}", rec.Format(BaseBugsSummaryTable.StepsToReproduce), ReportEnum.Align.Left, 100);
            report.WriteRow();
          }
          if (itemList.Length < 1000)
          {
            break;
          }
        }
        // For this report type save, not Close, finishes the document before its bytes are read.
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

    public virtual void BugsSummaryExportButton_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        WhereClause wc = this.CreateWhereClause();
        // The listed columns are written in this order, with the table's current filters and sort.
        ExportData ed = new ExportData(BugsSummaryTable.Instance, wc, this.CreateOrderBy(), new BaseColumn[] {BaseBugsSummaryTable.BugId, BaseBugsSummaryTable.Date0, BaseBugsSummaryTable.UserId0, BaseBugsSummaryTable.PriorityID, BaseBugsSummaryTable.StatusID, BaseBugsSummaryTable.Assigned, BaseBugsSummaryTable.FixedBy, BaseBugsSummaryTable.Description, BaseBugsSummaryTable.Environment, BaseBugsSummaryTable.StepsToReproduce, null});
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

    public virtual void BugsSummaryExportExcelButton_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        WhereClause wc = this.CreateWhereClause();
        // Each ExcelColumn carries a cell format: 0 for BugId, Short Date for Date0, and Default
        // for the rest.
        ExportData ed = new ExportData(BugsSummaryTable.Instance, wc, this.CreateOrderBy());
        ed.AddColumn(new ExcelColumn(BaseBugsSummaryTable.BugId, "0"));
        ed.AddColumn(new ExcelColumn(BaseBugsSummaryTable.Date0, "Short Date"));
        ed.AddColumn(new ExcelColumn(BaseBugsSummaryTable.UserId0, "Default"));
        ed.AddColumn(new ExcelColumn(BaseBugsSummaryTable.PriorityID, "Default"));
        ed.AddColumn(new ExcelColumn(BaseBugsSummaryTable.StatusID, "Default"));
        ed.AddColumn(new ExcelColumn(BaseBugsSummaryTable.Assigned, "Default"));
        ed.AddColumn(new ExcelColumn(BaseBugsSummaryTable.FixedBy, "Default"));
        ed.AddColumn(new ExcelColumn(BaseBugsSummaryTable.Description, "Default"));
        ed.AddColumn(new ExcelColumn(BaseBugsSummaryTable.Environment, "Default"));
        ed.AddColumn(new ExcelColumn(BaseBugsSummaryTable.StepsToReproduce, "Default"));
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

    public virtual void BugsSummaryImportButton_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // The file-picker URL goes through EncryptUrlParameter and is then opened in a new 700 by
        // 500 window by a startup script.
        string url = this.Page.EncryptUrlParameter("../Shared/SelectFileToImport.aspx?TableName=BugsSummary");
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

    public virtual void BugsSummaryRefreshButton_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // Fetches again with the current filters, sort and page; nothing else changes.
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

    public virtual void BugsSummaryResetButton_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        this.BugsSummarySearchArea.Text = "";
        this.DateFromFilter.Text = "";
        this.DateToFilter.Text = "";
        // ClearSelection leaves the list items in place and only unselects them.
        this.userIDFilter.ClearSelection();
        this.PriorityIDFilter.ClearSelection();
        this.StatusIDFilter.ClearSelection();
        // Reset empties the sort order, so no header column orders the rows until one is clicked
        // again; PageSize is kept.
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
      // A checked row is needed only when the URL carries parameters for this table; otherwise the
      // URL is returned unchanged.
      if (this.AreAnyUrlParametersForMe(url, arg))
      {
        BugsSummaryTableControlRow recCtl = this.GetSelectedRecordControl();
        // A missing row is an error only when the URL has a brace placeholder; otherwise rec stays
        // null.
        if (recCtl == null && url.IndexOf("{") >= 0)
        {
          throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));
        }
        BugsSummaryRecord rec = null;
        if (recCtl != null)
        {
          rec = recCtl.GetRecord();
        }
        return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
      }
      return url;
    }

    // The first checked row in repeater order, or null.
    public BugsSummaryTableControlRow GetSelectedRecordControl()
    {
      // With several rows checked, the first one in repeater order is used.
      BugsSummaryTableControlRow[] selectedList = this.GetSelectedRecordControls();
      return selectedList.Length > 0 ? selectedList[0] : null;
    }

    public BugsSummaryTableControlRow[] GetSelectedRecordControls()
    {
      // Collects the rows whose BugsSummaryRecordRowSelection check box is ticked, in repeater
      // order.
      ArrayList selectedList = new ArrayList();
      foreach (BugsSummaryTableControlRow recControl in this.GetRecordControls())
      {
        if (recControl.BugsSummaryRecordRowSelection.Checked)
        {
          selectedList.Add(recControl);
        }
      }
      return (BugsSummaryTableControlRow[])selectedList.ToArray(typeof(BugsSummaryTableControlRow));
    }

    // Deletes the checked rows; with deferDeletion they are only hidden and deleted on Save.
    public virtual void DeleteSelectedRecords(bool deferDeletion)
    {
      BugsSummaryTableControlRow[] recList = this.GetSelectedRecordControls();
      // Nothing checked is an error, so the delete button needs at least one row.
      if (recList.Length == 0)
      {
        throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));
      }
      foreach (BugsSummaryTableControlRow recCtl in recList)
      {
        // Rows not yet stored are skipped; each other row is deleted by its XML key in its own
        // call, inside the delete button's transaction.
        if (!recCtl.IsNewRecord)
        {
          BaseBugsSummaryTable.DeleteRecord(KeyValue.XmlToKey(recCtl.RecordUniqueId));
        }
      }
      // Both flags make PreRender reload, and LoadData clamps PageIndex if the last page became
      // empty.
      this.DataChanged = true;
      this.ResetData = true;
    }

    public BugsSummaryTableControlRow[] GetRecordControls()
    {
      ArrayList recList = new ArrayList();
      // Returns every row control in the repeater, checked or not; the repeater and row ids must
      // match the markup.
      Repeater rep = (Repeater)this.FindControl("BugsSummaryTableControlRepeater");
      foreach (RepeaterItem repItem in rep.Items)
      {
        BugsSummaryTableControlRow recControl = (BugsSummaryTableControlRow)repItem.FindControl("BugsSummaryTableControlRow");
        recList.Add(recControl);
      }
      return (BugsSummaryTableControlRow[])recList.ToArray(typeof(BugsSummaryTableControlRow));
    }

    #region Properties

    /// <summary>
    /// Starts at 0, but Control_Init sets it from session with a default of 10; the page-size
    /// button accepts only positive sizes.
    /// </summary>
    public int PageSize
    {
      get { return this._PageSize; }
      set { this._PageSize = value; }
    }
    private int _PageSize = 0;

    /// <summary>
    /// Zero-based page index; kept in session and in view state.
    /// </summary>
    public int PageIndex
    {
      get { return this._PageIndex; }
      set { this._PageIndex = value; }
    }
    private int _PageIndex = 0;

    /// <summary>
    /// Count of all matching rows, set by LoadData.
    /// </summary>
    public int TotalRecords
    {
      get { return this._TotalRecords; }
      set { this._TotalRecords = value; }
    }
    private int _TotalRecords = 0;

    /// <summary>
    /// A plain field, false again on each new request.
    /// </summary>
    public bool DisplayLastPage
    {
      get { return this._DisplayLastPage; }
      set { this._DisplayLastPage = value; }
    }
    private bool _DisplayLastPage = false;

    /// <summary>
    /// Raised by handlers for the current request only; not kept in view state.
    /// </summary>
    public bool DataChanged
    {
      get { return this._DataChanged; }
      set { this._DataChanged = value; }
    }
    private bool _DataChanged = false;

    public bool ResetData
    {
      get { return this._ResetData; }
      set { this._ResetData = value; }
    }
    private bool _ResetData = false;

    /// <summary>
    /// Null until Control_Init sets it. Header clicks change it in place, and it is saved to
    /// session and view state as XML.
    /// </summary>
    public OrderBy CurrentSortOrder
    {
      get { return this._CurrentSortOrder; }
      set { this._CurrentSortOrder = value; }
    }
    private OrderBy _CurrentSortOrder = null;

    /// <summary>
    /// Records of the current page; repeater rows are bound to it by index.
    /// </summary>
    public BugsSummaryRecord[] DataSource
    {
      get { return this._DataSource; }
      set { this._DataSource = value; }
    }
    private BugsSummaryRecord[] _DataSource = null;

    public int TotalPages
    {
      // Ceiling division: 23 records at 10 a page give (23 + 9) / 10 = 3, 20 records give 2, and 0
      // give 0; a PageSize of 0 counts as one page.
      get { return this.PageSize > 0 ? (this.TotalRecords + this.PageSize - 1) / this.PageSize : 1; }
    }

    public BaseApplicationPage Page
    {
      // Typed access to the application page for its transaction, resource and redirect helpers.
      get { return ((BaseApplicationPage)base.Page); }
    }

    public System.Web.UI.WebControls.TextBox BugsSummarySearchArea
    {
      // Each control property searches the control tree by id on every access, so a missing id
      // gives null.
      get { return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "BugsSummarySearchArea"); }
    }

    public System.Web.UI.WebControls.Label BugsSummaryTotalItems
    {
      get { return (System.Web.UI.WebControls.Label)MiscUtils.FindControlRecursively(this, "BugsSummaryTotalItems"); }
    }

    public System.Web.UI.WebControls.TextBox DateFromFilter
    {
      get { return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "DateFromFilter"); }
    }

    public System.Web.UI.WebControls.TextBox DateToFilter
    {
      get { return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "DateToFilter"); }
    }

    public System.Web.UI.WebControls.DropDownList userIDFilter
    {
      // The drop-down filters hold record IDs as values, with --ANY-- for the All entry.
      get { return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "userIDFilter"); }
    }

    public System.Web.UI.WebControls.DropDownList PriorityIDFilter
    {
      get { return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "PriorityIDFilter"); }
    }

    public System.Web.UI.WebControls.DropDownList StatusIDFilter
    {
      get { return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "StatusIDFilter"); }
    }

    public System.Web.UI.WebControls.LinkButton BugIdLabel
    {
      // Header link buttons whose clicks change the sort order.
      get { return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "BugIdLabel"); }
    }

    public System.Web.UI.WebControls.LinkButton DateLabel
    {
      get { return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "DateLabel"); }
    }

    public System.Web.UI.WebControls.LinkButton userIDLabel1
    {
      get { return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "userIDLabel1"); }
    }

    public System.Web.UI.WebControls.LinkButton PriorityIDLabel1
    {
      get { return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "PriorityIDLabel1"); }
    }

    public System.Web.UI.WebControls.LinkButton StatusIDLabel
    {
      get { return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "StatusIDLabel"); }
    }

    public System.Web.UI.WebControls.LinkButton AssignedLabel
    {
      get { return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "AssignedLabel"); }
    }

    public System.Web.UI.WebControls.LinkButton FixedByLabel
    {
      get { return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "FixedByLabel"); }
    }

    public System.Web.UI.WebControls.LinkButton DescriptionLabel
    {
      get { return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "DescriptionLabel"); }
    }

    public System.Web.UI.WebControls.LinkButton EnvironmentLabel
    {
      get { return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "EnvironmentLabel"); }
    }

    public System.Web.UI.WebControls.LinkButton StepsToReproduceLabel
    {
      get { return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "StepsToReproduceLabel"); }
    }

    public System.Web.UI.WebControls.ImageButton BugsSummaryNewButton
    {
      get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryNewButton"); }
    }

    public System.Web.UI.WebControls.ImageButton BugsSummaryEditButton
    {
      get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryEditButton"); }
    }

    public System.Web.UI.WebControls.ImageButton BugsSummaryCopyButton
    {
      get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryCopyButton"); }
    }

    public System.Web.UI.WebControls.ImageButton BugsSummaryDeleteButton
    {
      get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryDeleteButton"); }
    }

    public System.Web.UI.WebControls.ImageButton BugsSummaryPDFButton
    {
      get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryPDFButton"); }
    }

    public System.Web.UI.WebControls.ImageButton BugsSummaryWordButton
    {
      get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryWordButton"); }
    }

    public System.Web.UI.WebControls.ImageButton BugsSummaryExportButton
    {
      get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryExportButton"); }
    }

    public System.Web.UI.WebControls.ImageButton BugsSummaryExportExcelButton
    {
      get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryExportExcelButton"); }
    }

    public System.Web.UI.WebControls.ImageButton BugsSummaryImportButton
    {
      get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryImportButton"); }
    }

    public System.Web.UI.WebControls.ImageButton BugsSummaryRefreshButton
    {
      get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryRefreshButton"); }
    }

    public System.Web.UI.WebControls.ImageButton BugsSummaryResetButton
    {
      get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryResetButton"); }
    }

    public IThemeButton BugsSummarySearchButton
    {
      get { return (IThemeButton)MiscUtils.FindControlRecursively(this, "BugsSummarySearchButton"); }
    }

    public IThemeButton BugsSummaryFilterButton
    {
      get { return (IThemeButton)MiscUtils.FindControlRecursively(this, "BugsSummaryFilterButton"); }
    }

    public IPagination BugsSummaryPagination
    {
      // The full pager, which also has page size and item count boxes.
      get { return (IPagination)MiscUtils.FindControlRecursively(this, "BugsSummaryPagination"); }
    }

    #endregion
  }
}
