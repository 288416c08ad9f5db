/*
 * Shows a searchable table of user records. Control_Init restores the search text, sort order,
 * page size and page index from session and then clears those entries. The search button only
 * marks the data as changed; Control_PreRender does the actual reload and bind, when the page is
 * refreshed, data changed or a reset was requested. CreateWhereClause and CreateSearchClause build
 * the filter that both LoadData and the autocomplete list use. DataBind pushes each record into
 * its row control, and sort order and paging travel between postbacks in view state, with session
 * carrying them across pages.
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

namespace testing.UI.Controls.UsersWebReport
{
  // Base class for the UsersTableControl control on the UsersWebReport page: a read-only report of all users, narrowed by the search box.
  // Do not modify this class. Instead override any method in UsersTableControl.
  public class BaseUsersTableControl : BaseApplicationTableControl
  {
    public BaseUsersTableControl()
    {
      // Control_Init and Control_Load are virtual, so a subclass changes them by overriding;
      // Control_PreRender is private and runs for every instance.
      this.Init += new EventHandler(Control_Init);
      this.Load += new EventHandler(Control_Load);
      this.PreRender += new EventHandler(Control_PreRender);
    }

    protected virtual void Control_Init(object sender, System.EventArgs e)
    {
      // The click is wired in Init so the handler is attached before postback events are raised
      // later in the lifecycle.
      this.UsersSearchButton.Button.Click += new EventHandler(UsersSearchButton_Click);

      // Values the user left on this page earlier come back from session.
      if (!Page.IsPostBack)
      {
        // Only on a first request: on a postback the text box already holds what the user typed.
        if (this.InSession(this.UsersSearchArea))
        {
          this.UsersSearchArea.Text = this.GetFromSession(this.UsersSearchArea);
        }
      }
      // The sort order is read from session on every request; on a postback LoadViewState runs
      // after Init and replaces it with the value kept in view state.
      if (this.InSession(this, "Order_By"))
      {
        this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
      }
      else
      {
        this.CurrentSortOrder = new OrderBy(true, true);
      }
      // Defaults apply when session holds no value: 10 rows per page and index 0; Convert.ToInt32
      // throws if a stored value is not a number.
      this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));
      this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
      // Clearing right after reading means a saved value is used by the next Init only; a later
      // visit without a new save starts from the defaults.
      this.ClearControlsFromSession();
    }

    protected virtual void Control_Load(object sender, EventArgs e)
    {
    }

    // Loads the current page of records that match the search and filters, in the current sort order.
    public virtual void LoadData()
    {
      WhereClause wc = this.CreateWhereClause();
      // A clause whose RunQuery is false means no query runs: the table gets zero records and an
      // empty array rather than null, so DataBind still binds and shows 0.
      if (wc != null && !wc.RunQuery)
      {
        this.TotalRecords = 0;
        this.DataSource = new UsersRecord[0];
        return;
      }
      // The count uses the same clause as the fetch, so the total shown matches the filtered set.
      this.TotalRecords = BaseUsersTable.GetRecordCount(wc);
      // PageIndex goes back to 0 and the fetch starts at BaseTable.MIN_PAGE_NUMBER with
      // BaseTable.MAX_BATCH_SIZE rows, ordered by CreateOrderBy.
      this.PageIndex = 0;
      this.DataSource = BaseUsersTable.GetRecords(wc, this.CreateOrderBy(), BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
    }

    public override void DataBind()
    {
      // base.DataBind runs first; when DataSource is null nothing has been loaded, and the
      // repeater and total label are left as they are.
      base.DataBind();
      if (this.DataSource == null)
      {
        return;
      }
      this.UsersTotalItems.Text = this.TotalRecords.ToString();

      // The repeater is bound to the same array, so item i was created from DataSource[i] and each
      // row control binds its own record.
      Repeater rep = (Repeater)this.FindControl("UsersTableControlRepeater");
      rep.DataSource = this.DataSource;
      rep.DataBind();
      int index = 0;
      foreach (RepeaterItem repItem in rep.Items)
      {
        UsersTableControlRow recControl = (UsersTableControlRow)repItem.FindControl("UsersTableControlRow");
        recControl.DataSource = this.DataSource[index];
        recControl.DataBind();
        index++;
      }
    }

    public virtual OrderBy CreateOrderBy()
    {
      // Returns the CurrentSortOrder object itself, so changes made to the result change the
      // table's sort order.
      return this.CurrentSortOrder;
    }

    // The search text matches any of the searched columns; each filter the user set must match too.
    public virtual WhereClause CreateWhereClause()
    {
      // UsersTable.Instance is one shared object, so its InnerFilter is reset before each clause
      // is built instead of being kept from an earlier call.
      UsersTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();
      // When IsValueSelected reports no value the clause stays empty; the text is trimmed, so "
      // ann " searches for "ann".
      if (MiscUtils.IsValueSelected(this.UsersSearchArea))
      {
        wc.iAND(this.CreateSearchClause(this.UsersSearchArea.Text.Trim()));
      }
      return wc;
    }

    protected virtual WhereClause CreateSearchClause(string searchText)
    {
      // Five conditions joined by OR: a record matches when any of user name, first name, last
      // name, email or role contains the text, e.g. "smith" matches a LastName or an EmailAddress
      // containing it.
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
      // Reads at most 100 matching records, unordered, then tests each searched column's formatted
      // value: it is kept if non-null, contains the typed text after both are upper-cased
      // invariantly, is not yet listed, and the list holds fewer than count items; for "jo",
      // FirstName "John" and LastName "Jones" both qualify, while a value repeated across records
      // appears once.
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
      // Sorting happens after collecting, so when there are more matches than count the kept items
      // are the first found in record order, not the first alphabetically.
      resultList.Sort();
      return (string[])resultList.ToArray(typeof(string));
    }

    private void Control_PreRender(object sender, System.EventArgs e)
    {
      try
      {
        // The transaction is ended in finally even when LoadData or DataBind throws; the error is
        // shown as a script alert.
        DbUtils.StartTransaction();
        // Skips the reload when an earlier handler set ErrorOnPage; otherwise reloads on a page
        // refresh, after DataChanged (set by the search button) or when ResetData is set.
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
      // The keys here must match those Control_Init reads and ClearControlsFromSession removes.
      base.SaveControlsToSession();
      this.SaveToSession(this.UsersSearchArea, this.UsersSearchArea.Text);
      // A null sort order is not saved, so Init then creates a new OrderBy(true, true).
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
      this.RemoveFromSession(this, "Order_By");
      this.RemoveFromSession(this, "Page_Index");
      this.RemoveFromSession(this, "Page_Size");
    }

    protected override void LoadViewState(object savedState)
    {
      base.LoadViewState(savedState);
      // View state keeps the sort order under UsersTableControl_OrderBy; a missing or empty value
      // leaves the order Init restored.
      string orderByStr = (string)ViewState["UsersTableControl_OrderBy"];
      if (orderByStr != null && orderByStr.Length > 0)
      {
        this.CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
      }
      string pageIndex = (string)ViewState["Page_Index"];
      if (pageIndex != null)
      {
        // SaveViewState stored these as decimal strings, so the parse reverses that.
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
      // The values go into ViewState before base.SaveViewState serializes it, otherwise they would
      // be absent on the next postback.
      if (this.CurrentSortOrder != null)
      {
        this.ViewState["UsersTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
      }
      this.ViewState["Page_Index"] = this.PageIndex.ToString();
      this.ViewState["Page_Size"] = this.PageSize.ToString();
      return base.SaveViewState();
    }

    public virtual void UsersSearchButton_Click(object sender, EventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        // Back to the first page, and DataChanged makes Control_PreRender run the query with the
        // new search text; no query runs here.
        this.PageIndex = 0;
        this.DataChanged = true;
        this.Page.CommitTransaction(sender);
      }
      catch (Exception ex)
      {
        // ErrorOnPage makes Control_PreRender skip its reload, and the message appears as an
        // alert.
        this.Page.RollBackTransaction(sender);
        this.Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }
    }

    public UsersTableControlRow[] GetRecordControls()
    {
      // Row controls come back in repeater order, which after DataBind is DataSource order.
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
    private bool _DisplayLastPage = false;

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
      // Rounds up: 25 records at 10 per page gives (25 + 9) / 10 = 3; a PageSize of 0 or less
      // gives 1 instead of dividing by zero.
      get { return this.PageSize > 0 ? (this.TotalRecords + this.PageSize - 1) / this.PageSize : 1; }
    }

    public BaseApplicationPage Page
    {
      // Casts the hosting page, so a page not derived from BaseApplicationPage makes this throw
      // InvalidCastException.
      get { return ((BaseApplicationPage)base.Page); }
    }

    public System.Web.UI.WebControls.TextBox UsersSearchArea
    {
      // Looked up in the control tree by id on every access, not cached.
      get { return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "UsersSearchArea"); }
    }

    public System.Web.UI.WebControls.Label UsersTotalItems
    {
      get { return (System.Web.UI.WebControls.Label)MiscUtils.FindControlRecursively(this, "UsersTotalItems"); }
    }

    public IThemeButton UsersSearchButton
    {
      get { return (IThemeButton)MiscUtils.FindControlRecursively(this, "UsersSearchButton"); }
    }

    #endregion
  }
}
