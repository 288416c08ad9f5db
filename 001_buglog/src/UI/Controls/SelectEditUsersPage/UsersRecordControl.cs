/*
 * Lets a user page through the users that match a set of filters one record at a time, and edit,
 * save, delete, copy or add them. Event handlers run during the postback and only change state
 * such as PageIndex, DisplayLastPage, DataChanged, ResetData and CheckSum. Control_PreRender then
 * calls LoadData and DataBind once, inside a transaction. PageIndex, CheckSum, IsNewRecord, the
 * sort order and the shown record's key survive postbacks in view state. The filters are copied
 * into the session around redirects and restored on the next first load. On every load the filters
 * are also written to separate session keys, which the search box's suggestion list reads.
 */
#region "Imports"

using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Utils;

using buglog.Business;
using buglog.Data;

#endregion

namespace buglog.UI.Controls.SelectEditUsersPage
{
  #region "Class BaseUsersRecordControl"

/// <summary>
/// Record control that browses and edits the users one per page. Its filters (search box,
/// registration date range, user names) select the users; the short pager moves between them
/// and saves the shown user before it moves. Handlers only set flags, and PreRender does the
/// loading.
/// </summary>
public class BaseUsersRecordControl : BaseApplicationRecordControl
{
  /// <summary>
  /// The three handlers follow the page life cycle. Init wires the controls and restores state,
  /// Load refreshes the suggestion keys, and PreRender loads and binds after every postback event
  /// has run.
  /// </summary>
  public BaseUsersRecordControl()
  {
    this.Init += new EventHandler(Control_Init);
    this.Load += new EventHandler(Control_Load);
    this.PreRender += new EventHandler(Control_PreRender);
  }

  /// <summary>
  /// Wires the handlers, restores the filters saved in the session on the first load, and reads
  /// the sort and page index from the session.
  /// </summary>
  protected virtual void Control_Init(Object sender, System.EventArgs e)
  {
    // Each of these five pager handlers saves the shown user before it changes the position. See
    // SaveDataOnPage.
    UsersPagination.FirstPage.Click += new ImageClickEventHandler(UsersPagination_FirstPage_Click);
    UsersPagination.LastPage.Click += new ImageClickEventHandler(UsersPagination_LastPage_Click);
    UsersPagination.NextPage.Click += new ImageClickEventHandler(UsersPagination_NextPage_Click);
    UsersPagination.PageSizeButton.Click += new EventHandler(UsersPagination_PageSizeButton_Click);
    UsersPagination.PreviousPage.Click += new ImageClickEventHandler(UsersPagination_PreviousPage_Click);
    UserNameFilter.SelectedIndexChanged += new EventHandler(UserNameFilter_SelectedIndexChanged);
    Role.SelectedIndexChanged += new EventHandler(Role_SelectedIndexChanged);
    // New and Copy redirect to the add page. Delete, Save, Refresh and Reset stay on this page and
    // set flags that PreRender acts on.
    UsersNewButton.Click += new ImageClickEventHandler(UsersNewButton_Click);
    UsersCopyButton.Click += new ImageClickEventHandler(UsersCopyButton_Click);
    UsersDeleteButton.Click += new ImageClickEventHandler(UsersDeleteButton_Click);
    UsersSaveButton.Click += new ImageClickEventHandler(UsersSaveButton_Click);
    UsersRefreshButton.Click += new ImageClickEventHandler(UsersRefreshButton_Click);
    UsersResetButton.Click += new ImageClickEventHandler(UsersResetButton_Click);
    // The save button posts back in full, like the other save buttons of the update panel.
    Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "UsersSaveButton"), MiscUtils.GetParentControlObject(this, "UsersRecordControlUpdatePanel"));
    // The search and filter buttons are themed controls, so their click event is taken from the
    // inner Button.
    UsersSearchButton.Button.Click += new EventHandler(UsersSearchButton_Click);
    UsersFilterButton.Button.Click += new EventHandler(UsersFilterButton_Click);

    // Restore the filter selections saved in the session.
    if (!this.Page.IsPostBack && this.InSession(this.UserNameFilter))
    {
        // SaveControlsToSession stores "$" plus each selected value: "$ann$bob".
        string selectedItems = this.GetFromSession(this.UserNameFilter);
        // Splitting "$ann$bob" gives "", "ann" and "bob". The empty first element fails the length
        // test below and is skipped.
        foreach (string item in selectedItems.Split(new char[] { '$' }))
        {
            // A value is added and selected only when the list box has no item with that value
            // yet, so the saved selection is in place before the filters are read on this first
            // request.
            if (item.Length > 0 && this.UserNameFilter.Items.FindByValue(item) == null)
            {
                this.UserNameFilter.Items.Add(item);
                this.UserNameFilter.Items.FindByValue(item).Selected = true;
            }
        }
    }
    if (!this.Page.IsPostBack && this.InSession(this.UsersSearchArea))
    {
        this.UsersSearchArea.Text = this.GetFromSession(this.UsersSearchArea);
    }
    if (!this.Page.IsPostBack && this.InSession(this.DataRegistrationFromFilter))
    {
        this.DataRegistrationFromFilter.Text = this.GetFromSession(this.DataRegistrationFromFilter);
    }
    if (!this.Page.IsPostBack && this.InSession(this.DataRegistrationToFilter))
    {
        this.DataRegistrationToFilter.Text = this.GetFromSession(this.DataRegistrationToFilter);
    }
    // The sort order comes from the session when one was saved, otherwise from a new default
    // OrderBy. On a postback, LoadViewState runs after Init and may replace both this and
    // PageIndex.
    if (this.InSession(this, "Order_By"))
        this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
    else
        this.CurrentSortOrder = new OrderBy(true, true);
    // With the "0" fallback, a first visit that has no saved state starts at the first matching
    // user.
    this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
    // The saved state is consumed once.
    ClearControlsFromSession();
  }

  /// <summary>
  /// Runs on every load, so the suggestion variant of CreateWhereClause sees the current filters.
  /// </summary>
  protected virtual void Control_Load(Object sender, System.EventArgs e)
  {
    // Every load copies the current filter values into the _Ajax session keys. A later suggestion
    // request, built by the two-argument CreateWhereClause, then filters by what the form held on
    // the last request.
    this.SaveControlsToSession_Ajax();
    // The browser asks for confirmation first. The confirm call returns false on cancel, and
    // returning false from onClick stops the postback. The message text is read from the page
    // resources.
    UsersDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "buglog") + "'));");
  }

  /// <summary>
  /// Loads the user at PageIndex among all users that match the filters. When there is none,
  /// DataSource becomes a new, empty user and the record panel is hidden.
  /// </summary>
  public virtual void LoadData()
  {
    // Each user counts as one page. TotalPages is the number of matching users, and GetRecords is
    // asked for page PageIndex with a page size of 1.
    WhereClause wc = CreateWhereClause();
    Panel panel = (Panel)Page.FindControlRecursively("UsersRecordControlPanel");
    if (panel != null)
        panel.Visible = true;
    // A null clause, or one flagged not to run, leaves an empty user and hides the record panel.
    if (wc == null || !wc.RunQuery)
    {
      this.DataSource = new UsersRecord();
      if (panel != null)
          panel.Visible = false;
      return;
    }

    // Example: with 7 matching users TotalPages is 7. A LastPage click makes PageIndex 6, and an
    // index of 9 left over from a wider filter is clamped to 6. With no match TotalPages is 0, so
    // PageIndex first becomes -1 and is then raised to 0.
    this.TotalPages = BaseUsersTable.GetRecordCount(wc);
    if (DisplayLastPage)
        PageIndex = TotalPages - 1;
    if (PageIndex >= TotalPages)
        PageIndex = TotalPages - 1;
    if (PageIndex < 0)
        PageIndex = 0;

    UsersRecord[] recList = BaseUsersTable.GetRecords(wc, this.CreateOrderBy(), PageIndex, 1);
    // When the page query returns nothing, RecordUniqueId is cleared so no earlier user's key
    // stays in view state for Delete or GetRecord.
    if (recList.Length == 0)
    {
      PageIndex = 0;
      this.DataSource = new UsersRecord();
      RecordUniqueId = null;
      if (panel != null)
          panel.Visible = false;
      return;
    }
    // The page query only locates the user. The record is then read again by its key, and that
    // read becomes the bound DataSource.
    this.DataSource = BaseUsersTable.GetRecord(recList[0].GetID().ToXmlString(), true);
  }

  /// <summary>
  /// Fills the filters and every field from DataSource; a field without a value shows the
  /// column default.
  /// </summary>
  public override void DataBind()
  {
    base.DataBind();

    if (this.DataSource == null)
      return;

    if (this.DataSource.IsCreated && this.DataSource.GetID().ToXmlString() != this.RecordUniqueId) this.CheckSum = ""; // another record is shown now
    // CheckSum keeps the value of the user as first bound, so a later SaveData can tell whether
    // the stored row changed since. It is set only when empty, and the pager, refresh and save
    // paths clear it so the next bind takes the new value.
    if (this.DataSource.GetCheckSumValue() != null)
        if (CheckSum == null || CheckSum.Trim().Length == 0)
            this.CheckSum = this.DataSource.GetCheckSumValue().Value;

    // The pager state depends on PageIndex and TotalPages, so LoadData has to run before this.
    BindPaginationControls();

    ArrayList userNameFilterSelValues = null;
    // The saved selection is a "$"-joined string. It is split back into a list and passed,
    // together with the list box's own selection, to PopulateUserNameFilter, which rebuilds the
    // list with up to 500 names.
    string userNameFilterSelectedItems = this.GetFromSession(UserNameFilter);
    if (userNameFilterSelectedItems != null)
    {
        userNameFilterSelValues = new ArrayList(userNameFilterSelectedItems.Split(new char[] { '$' }));
    }
    PopulateUserNameFilter(MiscUtils.GetSelectedValueList(UserNameFilter, userNameFilterSelValues), 500);

    if (this.DataSource.DataRegistrationSpecified)
        DataRegistration.Text = this.DataSource.Format(BaseUsersTable.DataRegistration);
    else
        DataRegistration.Text = BaseUsersTable.DataRegistration.Format(BaseUsersTable.DataRegistration.DefaultValue);
    // The UserName0 column is bound to the UserName1 text box. GetUIData reads the box back into
    // the same column.
    if (this.DataSource.UserName0Specified)
        UserName1.Text = this.DataSource.Format(BaseUsersTable.UserName0);
    else
        UserName1.Text = BaseUsersTable.UserName0.Format(BaseUsersTable.UserName0.DefaultValue);
    // The formatted password is written into the box here. GetUIData compares the posted text
    // against the same formatted value to decide whether it was edited.
    if (this.DataSource.PasswordSpecified)
        Password.Text = this.DataSource.Format(BaseUsersTable.Password);
    else
        Password.Text = BaseUsersTable.Password.Format(BaseUsersTable.Password.DefaultValue);
    if (this.DataSource.FirstNameSpecified)
        FirstName.Text = this.DataSource.Format(BaseUsersTable.FirstName);
    else
        FirstName.Text = BaseUsersTable.FirstName.Format(BaseUsersTable.FirstName.DefaultValue);
    if (this.DataSource.LastNameSpecified)
        LastName.Text = this.DataSource.Format(BaseUsersTable.LastName);
    else
        LastName.Text = BaseUsersTable.LastName.Format(BaseUsersTable.LastName.DefaultValue);
    // The role shown is the stored value if there is one. A record not yet created gets the column
    // default, and a created record without a role gets no preselection.
    if (this.DataSource.RoleSpecified)
        PopulateRoleDropDownList(this.DataSource.Role, 100);
    else if (!this.DataSource.IsCreated)
        PopulateRoleDropDownList(BaseUsersTable.Role.DefaultValue, 100);
    else
        PopulateRoleDropDownList(null, 100);
    if (this.DataSource.TesterEMailSpecified)
        TesterEMail.Text = this.DataSource.Format(BaseUsersTable.TesterEMail);
    else
        TesterEMail.Text = BaseUsersTable.TesterEMail.Format(BaseUsersTable.TesterEMail.DefaultValue);

    // IsNewRecord and RecordUniqueId follow the bound record. A created record sets the key that
    // Delete and GetRecord use, and both values survive the postback through view state.
    this.IsNewRecord = true;
    if (this.DataSource.IsCreated)
    {
        this.IsNewRecord = false;
        this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
    }
  }

  /// <summary>
  /// Example: at PageIndex 0 of 3, First and Previous are disabled and the pager shows "1" of "3".
  /// At PageIndex 2, Next and Last are disabled. With TotalPages 0, all four buttons are off and it
  /// shows "0" of "0".
  /// </summary>
  protected virtual void BindPaginationControls()
  {
      UsersPagination.FirstPage.Enabled = !(PageIndex == 0);
      UsersPagination.LastPage.Enabled = !(PageIndex == TotalPages - 1) && TotalPages > 0;
      UsersPagination.NextPage.Enabled = !(PageIndex == TotalPages - 1) && TotalPages > 0;
      UsersPagination.PreviousPage.Enabled = !(PageIndex == 0);
      if (TotalPages > 0)
          UsersPagination.CurrentPage.Text = (PageIndex + 1).ToString();
      else
          UsersPagination.CurrentPage.Text = "0";
      UsersPagination.TotalPages.Text = TotalPages.ToString();
  }

  /// <summary>
  /// Reloads the current user, rejects the save if another user changed it since it was bound,
  /// then copies the form values in and saves when some field differs.
  /// </summary>
  public virtual void SaveData()
  {
     // Reloading first reads DataSource again from the database at the same PageIndex. Its
     // checksum is therefore the current one, and comparing it with the CheckSum kept from binding
     // reveals a change made in between.
     LoadData();
     if ((this.DataSource.GetCheckSumValue() != null) && CheckSum != null && CheckSum != this.DataSource.GetCheckSumValue().Value)
     {
       // Throwing leaves the form values unsaved. The calling handler rolls back, sets ErrorOnPage
       // and shows the message as a browser alert.
       throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "buglog"));
     }
     // Validate has no body here. As a virtual method it is the place where values can be rejected
     // before they are copied in.
     Validate();
     GetUIData();
     // Save runs only when parsing changed some value, so an unchanged form writes nothing. The
     // flags below are set either way.
     if (this.DataSource.IsAnyValueChanged)
     {
       this.DataSource.Save();
     }
     // These flags make PreRender reload and rebind. Clearing CheckSum lets DataBind take the
     // saved user's new checksum instead of keeping the old one.
     this.DataChanged = true;
     this.ResetData = true;
     this.CheckSum = "";
  }

  /// <summary>
  /// Copies every edited control into DataSource. The password is taken only when typed (a
  /// password box comes back empty) and different from the stored one.
  /// </summary>
  public virtual void GetUIData()
  {
      // Each Parse converts the control text by the column's rules and stores it in DataSource.
      // SaveData then uses IsAnyValueChanged to decide whether to write.
      this.DataSource.Parse(this.DataRegistration.Text, BaseUsersTable.DataRegistration);
      this.DataSource.Parse(this.UserName1.Text, BaseUsersTable.UserName0);
      // Example: a password box posted empty is skipped and the stored password is kept. Typed
      // text that equals the stored formatted value after trimming is skipped too, and any other
      // text is parsed in.
      if (this.Password.TextMode != TextBoxMode.Password || this.Password.Text.Trim() != "")
      {
          string formattedValue = this.DataSource.Format(BaseUsersTable.Password);
          if (this.Password.Text.Trim() != formattedValue)
          {
              this.DataSource.Parse(this.Password.Text, BaseUsersTable.Password);
          }
      }
      this.DataSource.Parse(this.FirstName.Text, BaseUsersTable.FirstName);
      this.DataSource.Parse(this.LastName.Text, BaseUsersTable.LastName);
      // The role is read through the same MiscUtils helper that Role_SelectedIndexChanged uses.
      this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.Role), BaseUsersTable.Role);
      this.DataSource.Parse(this.TesterEMail.Text, BaseUsersTable.TesterEMail);
  }

  /// <summary>
  /// The order comes from the session on a first load or from view state on a postback. LoadData
  /// passes it to the page query, so it decides which user each PageIndex shows.
  /// </summary>
  public virtual OrderBy CreateOrderBy()
  {
    return CurrentSortOrder;
  }

  /// <summary>
  /// Builds the query for the current filters: registration date range, the selected user names
  /// (an OR of equality terms) and the search box. Without any filter, a "Users" query-string key
  /// starts the browse at that user.
  /// </summary>
  public virtual WhereClause CreateWhereClause()
  {
    // The inner filter of UsersTable.Instance is cleared before each clause is built, so no
    // earlier inner filter narrows this query.
    UsersTable.Instance.InnerFilter = null;
    WhereClause wc = new WhereClause();
    // Both registration bounds are inclusive, and the filter text is passed as typed.
    if (MiscUtils.IsValueSelected(this.DataRegistrationFromFilter))
    {
        wc.iAND(BaseUsersTable.DataRegistration, BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, this.DataRegistrationFromFilter.Text, false, false);
    }
    if (MiscUtils.IsValueSelected(this.DataRegistrationToFilter))
    {
        wc.iAND(BaseUsersTable.DataRegistration, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, this.DataRegistrationToFilter.Text, false, false);
    }
    if (MiscUtils.IsValueSelected(this.UserNameFilter))
    {
        WhereClause userNameFilterClause = new WhereClause();
        // Counting the selected items first lets the loop below tell a lone "All" entry apart from
        // one picked together with names.
        int selectedCount = 0;
        foreach (ListItem item in this.UserNameFilter.Items)
        {
            if (item.Selected)
                selectedCount++;
        }
        // Example: with "--ANY--", "ann" and "bob" selected, the count is 3. "--ANY--" is
        // deselected, and the clause reads UserName0 = ann OR UserName0 = bob. If "--ANY--" is
        // selected alone, it stays selected and adds no term.
        foreach (ListItem item in this.UserNameFilter.Items)
        {
            // With real names selected too, the "any" entry is dropped from the selection.
            if (item.Selected && (item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--"))
            {
                if (selectedCount > 1)
                    item.Selected = false;
                continue;
            }
            if (item.Selected)
            {
                userNameFilterClause.iOR(BaseUsersTable.UserName0, BaseFilter.ComparisonOperator.EqualsTo, item.Value);
            }
        }
        // The OR group of names is joined to the other filters with AND.
        wc.iAND(userNameFilterClause);
    }
    if (MiscUtils.IsValueSelected(this.UsersSearchArea))
    {
        // Leading and trailing "..." are stripped from the box itself, so the trimmed text is also
        // what is saved and shown. Example: "...ann..." becomes "ann", and a box holding only
        // "..." is left empty with nothing to search.
        if (this.UsersSearchArea.Text.StartsWith("..."))
            this.UsersSearchArea.Text = this.UsersSearchArea.Text.Substring(3);
        if (this.UsersSearchArea.Text.EndsWith("..."))
            this.UsersSearchArea.Text = this.UsersSearchArea.Text.Substring(0, this.UsersSearchArea.Text.Length - 3);
        if (MiscUtils.IsValueSelected(this.UsersSearchArea))
            wc.iAND(CreateSearchClause(this.UsersSearchArea.Text));
    }

    // Any filter, or a stored one, takes precedence over the query-string record key.
    if (MiscUtils.IsValueSelected(this.UserNameFilter) || this.InSession(this.UserNameFilter) ||
        MiscUtils.IsValueSelected(this.DataRegistrationFromFilter) || MiscUtils.IsValueSelected(this.DataRegistrationToFilter) ||
        MiscUtils.IsValueSelected(this.UsersSearchArea))
    {
        return wc;
    }

    // The "Users" query-string value is used only when no filter applies. It is stored in the
    // session under SelectedID and then matched against UserId0.
    string paramValue = Page.Request.QueryString["Users"];
    if (paramValue != null && paramValue.Length > 0)
    {
        HttpContext.Current.Session["SelectedID"] = paramValue;
        // An XML key string is converted to its UserId0 column value. Any other text is compared
        // with UserId0 as it is.
        if (KeyValue.IsXmlKey(paramValue))
        {
            KeyValue pkValue = KeyValue.XmlToKey(paramValue);
            wc.iAND(BaseUsersTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(BaseUsersTable.UserId0).ToString());
        }
        else
        {
            wc.iAND(BaseUsersTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, paramValue);
        }
    }
    // With neither filters nor a key, the clause holds no conditions.
    return wc;
  }

  /// <summary>
  /// The search box matches user name, first name, last name or e-mail containing the text.
  /// </summary>
  protected virtual WhereClause CreateSearchClause(string searchText)
  {
      // The four Contains terms are OR-ed, so text found in any one of the columns is a match.
      // Both CreateWhereClause variants join this group to their filters with AND.
      WhereClause searchWhereClause = new WhereClause();
      searchWhereClause.iOR(BaseUsersTable.UserName0, BaseFilter.ComparisonOperator.Contains, searchText, true, false);
      searchWhereClause.iOR(BaseUsersTable.FirstName, BaseFilter.ComparisonOperator.Contains, searchText, true, false);
      searchWhereClause.iOR(BaseUsersTable.LastName, BaseFilter.ComparisonOperator.Contains, searchText, true, false);
      searchWhereClause.iOR(BaseUsersTable.TesterEMail, BaseFilter.ComparisonOperator.Contains, searchText, true, false);
      return searchWhereClause;
  }

  /// <summary>
  /// Suggestion variant: the filters come from the values saved by SaveControlsToSession_Ajax,
  /// the search text from the argument.
  /// </summary>
  public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl)
  {
    // This variant reads only the session and its arguments, never the controls, because it builds
    // the query for the search box's suggestion list.
    UsersTable.Instance.InnerFilter = null;
    WhereClause wc = new WhereClause();
    string appRelativePath = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];
    // Each key is the session ID, plus the stored page path, plus the _Ajax name.
    // SaveControlsToSession_Ajax writes both the path and the values on every load.
    string keyPrefix = HttpContext.Current.Session.SessionID + appRelativePath;
    string fromValue = (string)HttpContext.Current.Session[keyPrefix + "DataRegistrationFromFilter_Ajax"];
    if (MiscUtils.IsValueSelected(fromValue))
        wc.iAND(BaseUsersTable.DataRegistration, BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, fromValue, false, false);
    string toValue = (string)HttpContext.Current.Session[keyPrefix + "DataRegistrationToFilter_Ajax"];
    if (MiscUtils.IsValueSelected(toValue))
        wc.iAND(BaseUsersTable.DataRegistration, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, toValue, false, false);
    string userNameValue = (string)HttpContext.Current.Session[keyPrefix + "UserNameFilter_Ajax"];
    // Here the user-name filter is a single equality on the saved SelectedValue. SelectedValue
    // holds only the first selected name, so at most one name applies, unlike the OR group of the
    // main clause.
    if (MiscUtils.IsValueSelected(userNameValue))
        wc.iAND(BaseUsersTable.UserName0, BaseFilter.ComparisonOperator.EqualsTo, userNameValue);
    // The search text narrows the result only when the request names UsersSearchArea. It gets the
    // same "..." stripping as the main clause, plus trimming.
    if (MiscUtils.IsValueSelected(searchText) && fromSearchControl == "UsersSearchArea")
    {
        string searchTextTemp = searchText;
        if (searchTextTemp.StartsWith("..."))
            searchTextTemp = searchTextTemp.Substring(3);
        if (searchTextTemp.EndsWith("..."))
            searchTextTemp = searchTextTemp.Substring(0, searchTextTemp.Length - 3);
        searchTextTemp = searchTextTemp.Trim();
        if (MiscUtils.IsValueSelected(searchTextTemp))
            wc.iAND(CreateSearchClause(searchTextTemp));
    }
    return wc;
  }

  /// <summary>
  /// The suggestions of the search box: the distinct user names, first names, last names and
  /// e-mails (of up to 500 matching users) that contain the typed text, sorted, at most count.
  /// </summary>
  public virtual string[] GetAutoCompletionList_UsersSearchArea(string prefixText, int count)
  {
      // Example: with count 10, up to five pages of 100 matching users are read, startAt 0 to 4.
      // Each user adds up to four formatted values that contain prefixText, ignoring case, and are
      // not already listed. Reading stops once 10 values are gathered or a page returns fewer than
      // 100 users.
      ArrayList resultList = new ArrayList();
      WhereClause wc = CreateWhereClause(prefixText, "UsersSearchArea");
      BaseColumn[] searchColumns = new BaseColumn[] { BaseUsersTable.UserName0, BaseUsersTable.FirstName, BaseUsersTable.LastName, BaseUsersTable.TesterEMail };
      int startAt = 0;
      while (resultList.Count < count && startAt < 5)
      {
          UsersRecord[] recordList = BaseUsersTable.GetRecords(wc, null, startAt, 100);
          foreach (UsersRecord rec in recordList)
          {
              foreach (BaseColumn col in searchColumns)
              {
                  string resultItem = rec.Format(col);
                  if (resultList.Count < count && resultItem != null && StringUtils.InvariantUCase(resultItem).Contains(StringUtils.InvariantUCase(prefixText)) && !resultList.Contains(resultItem))
                  {
                      resultList.Add(resultItem);
                  }
              }
          }
          if (recordList.Length < 100)
              break;
          startAt++;
      }
      // Sorting happens after the cut at count, so the result is the first count values found, put
      // in order.
      resultList.Sort();
      return (string[])resultList.ToArray(typeof(string));
  }

  // Lists the stored user names, up to maxItems, selecting those in selectedValue.
  protected virtual void PopulateUserNameFilter(ArrayList selectedValue, int maxItems)
  {
      // An empty clause lists the names of all users in ascending UserName0 order, and maxItems
      // caps how many records are read.
      WhereClause wc = new WhereClause();
      OrderBy orderBy = new OrderBy(false, true);
      orderBy.Add(BaseUsersTable.UserName0, OrderByItem.OrderDir.Asc);
      this.UserNameFilter.Items.Clear();
      foreach (UsersRecord rec in BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
      {
          string value = rec.GetValue(BaseUsersTable.UserName0).ToString();
          ListItem item = new ListItem(rec.Format(BaseUsersTable.UserName0), value);
          // ListItem equality compares text and value, so two users with the same name produce a
          // single entry.
          if (this.UserNameFilter.Items.IndexOf(item) < 0)
              this.UserNameFilter.Items.Add(item);
      }
      // The selection is applied before "All" is inserted, so it marks only names. "All" is
      // selected below when no name ends up selected.
      if (selectedValue != null)
      {
          MiscUtils.SetSelectedValue(this.UserNameFilter, selectedValue);
      }
      // "All" comes first, and is selected when nothing else is.
      this.UserNameFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "buglog"), "--ANY--"));
      if (this.UserNameFilter.SelectedValue == null || this.UserNameFilter.SelectedValue.Trim() == "")
          this.UserNameFilter.SelectedValue = "--ANY--";
  }

  // The roles a user can have, with the "please select" entry first.
  protected virtual void PopulateRoleDropDownList(string selectedValue, int maxItems)
  {
      // The four roles are fixed in code, not read from the users table.
      this.Role.Items.Clear();
      this.Role.Items.Add(new ListItem("Tester", "Tester"));
      this.Role.Items.Add(new ListItem("Developer", "Developer"));
      this.Role.Items.Add(new ListItem("Admin", "Admin"));
      this.Role.Items.Add(new ListItem("Other", "Other"));
      // A stored value that is not in the list is shown as the first entry.
      if (selectedValue != null && selectedValue.Length > 0 && !MiscUtils.SetSelectedValue(this.Role, selectedValue))
      {
          // The stored value is tried first as given, then in its formatted form. Only when
          // neither matches is a new entry added, showing the formatted text and keeping the raw
          // value.
          if (!MiscUtils.SetSelectedValue(this.Role, BaseUsersTable.Role.Format(selectedValue)))
          {
              ListItem newItem = new ListItem(BaseUsersTable.Role.Format(selectedValue), selectedValue);
              newItem.Selected = true;
              this.Role.Items.Insert(0, newItem);
          }
      }
      // Because this insert also goes to index 0 and comes last, the "please select" entry ends up
      // above any added stored value.
      this.Role.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "buglog"), "--PLEASE_SELECT--"));
  }

  protected virtual void Role_SelectedIndexChanged(Object sender, EventArgs args)
  {
      // The posted role is applied again, and added as a new first entry when the list has no item
      // for it, the same way PopulateRoleDropDownList treats a stored value.
      string val = MiscUtils.GetValueSelectedPageRequest(this.Role);
      if (val != null && val.Length > 0 && !MiscUtils.SetSelectedValue(this.Role, val))
      {
          if (!MiscUtils.SetSelectedValue(this.Role, BaseUsersTable.Role.Format(val)))
          {
              ListItem newItem = new ListItem(BaseUsersTable.Role.Format(val), val);
              newItem.Selected = true;
              this.Role.Items.Insert(0, newItem);
          }
      }
  }

  public virtual void Validate()
  {
  }

  public virtual void Delete()
  {
      // A record that was never created has nothing to delete. Otherwise the key kept in view
      // state since DataBind names the row. Example: deleting the last of 5 users, at index 4,
      // leaves 4, and the reload clamps the index to 3.
      if (this.IsNewRecord)
          return;
      KeyValue pk = KeyValue.XmlToKey(RecordUniqueId);
      BaseUsersTable.DeleteRecord(pk);
      this.DataChanged = true;
      this.ResetData = true;
      this.RecordUniqueId = null;
  }

  /// <summary>
  /// The single reload and rebind of the request, unless a handler flagged an error.
  /// </summary>
  private void Control_PreRender(object sender, System.EventArgs e)
  {
    try
    {
      DbUtils.StartTransaction();
      // A reload happens only on a page refresh, or after a handler set DataChanged or ResetData.
      // It is skipped when a handler flagged an error, so the posted values stay on screen
      // together with the alert.
      if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
      {
        this.LoadData();
        this.DataBind();
      }
    }
    catch (Exception ex)
    {
      // A failure while loading or binding is shown as a browser alert instead of ending the
      // request.
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  }

  protected override void SaveControlsToSession()
  {
    base.SaveControlsToSession();
    // An empty selection is stored as "". That splits back into one empty item, which Control_Init
    // skips, so nothing is preselected.
    string userNameFilterSelectedItems = "";
    foreach (ListItem item in this.UserNameFilter.Items)
    {
        if (item.Selected)
            userNameFilterSelectedItems += "$" + item.Value;
    }
    this.SaveToSession(this.UserNameFilter, userNameFilterSelectedItems);
    this.SaveToSession(this.UsersSearchArea, this.UsersSearchArea.Text);
    this.SaveToSession(this.DataRegistrationFromFilter, this.DataRegistrationFromFilter.Text);
    this.SaveToSession(this.DataRegistrationToFilter, this.DataRegistrationToFilter.Text);
    // The sort order and page index are kept as well, so Control_Init can restore the same user on
    // the next first load.
    if (this.CurrentSortOrder != null)
        this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
    this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
  }

  protected void SaveControlsToSession_Ajax()
  {
    // Only the first selected name is kept, through SelectedValue. The page path stored below is
    // part of the keys that the two-argument CreateWhereClause reads.
    this.SaveToSession("UserNameFilter_Ajax", this.UserNameFilter.SelectedValue);
    this.SaveToSession("UsersSearchArea_Ajax", this.UsersSearchArea.Text);
    this.SaveToSession("DataRegistrationFromFilter_Ajax", this.DataRegistrationFromFilter.Text);
    this.SaveToSession("DataRegistrationToFilter_Ajax", this.DataRegistrationToFilter.Text);
    HttpContext.Current.Session["AppRelatvieVirtualPath"] = this.Page.AppRelativeVirtualPath;
  }

  protected override void ClearControlsFromSession()
  {
    // The base class clears its own keys first. Then each key that SaveControlsToSession writes is
    // removed.
    base.ClearControlsFromSession();
    this.RemoveFromSession(this.UserNameFilter);
    this.RemoveFromSession(this.UsersSearchArea);
    this.RemoveFromSession(this.DataRegistrationFromFilter);
    this.RemoveFromSession(this.DataRegistrationToFilter);
    this.RemoveFromSession(this, "Order_By");
    this.RemoveFromSession(this, "Page_Index");
  }

  protected override void LoadViewState(object savedState)
  {
    // The values are restored from the postback's view state, and empty strings leave the current
    // values in place. A missing sort order falls back to a new default OrderBy, replacing what
    // Control_Init read from the session.
    base.LoadViewState(savedState);
    string isNewRecord = (string)ViewState["IsNewRecord"];
    if (isNewRecord != null && isNewRecord.Length > 0)
        this.IsNewRecord = Boolean.Parse(isNewRecord);
    string myCheckSum = (string)ViewState["CheckSum"];
    if (myCheckSum != null && myCheckSum.Length > 0)
        this.CheckSum = myCheckSum;
    string orderByStr = (string)ViewState["UsersRecordControl_OrderBy"];
    if (orderByStr != null && orderByStr.Length > 0)
        this.CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
    else
        this.CurrentSortOrder = new OrderBy(true, true);
    if (ViewState["Page_Index"] != null)
        this.PageIndex = (int)ViewState["Page_Index"];
  }

  protected override object SaveViewState()
  {
    // The values are put into ViewState before base.SaveViewState is called, so they are part of
    // the state it returns.
    ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
    ViewState["CheckSum"] = this.CheckSum;
    if (this.CurrentSortOrder != null)
        ViewState["UsersRecordControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
    ViewState["Page_Index"] = this.PageIndex;
    return base.SaveViewState();
  }

  // Saves the shown user before the pager moves; a refresh of the page saves nothing.
  public virtual void SaveDataOnPage()
  {
    if (!this.Page.IsPageRefresh)
    {
        this.SaveData();
    }
  }

  // The pager's handlers save the shown user, then move; an error keeps the user on the page.

  public virtual void UsersPagination_FirstPage_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
        // PageIndex changes only after the save succeeds. A failed save leaves the index as it was
        // and rolls the transaction back.
        DbUtils.StartTransaction();
        SaveDataOnPage();
        PageIndex = 0;
        this.DataChanged = true;
        this.CheckSum = "";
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

  public virtual void UsersPagination_LastPage_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
        DbUtils.StartTransaction();
        SaveDataOnPage();
        // LoadData turns DisplayLastPage into PageIndex TotalPages - 1 once the count is known.
        DisplayLastPage = true;
        this.DataChanged = true;
        this.CheckSum = "";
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

  public virtual void UsersPagination_NextPage_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
        DbUtils.StartTransaction();
        SaveDataOnPage();
        // An index past the end is clamped by LoadData. Example: index 7 with 7 users becomes 6.
        PageIndex++;
        this.DataChanged = true;
        this.CheckSum = "";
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

  public virtual void UsersPagination_PreviousPage_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
        DbUtils.StartTransaction();
        SaveDataOnPage();
        if (PageIndex > 0)
                PageIndex--;
        this.DataChanged = true;
        this.CheckSum = "";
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

  public virtual void UsersPagination_PageSizeButton_Click(object sender, EventArgs args)
  {
    try
    {
        DbUtils.StartTransaction();
        SaveDataOnPage();
        // The page box is one-based, so typing 3 gives PageIndex 2. Text that is not a number
        // makes Convert.ToInt32 throw, and the catch below shows it as an alert. Out-of-range
        // numbers are clamped in LoadData.
        PageIndex = Convert.ToInt32(UsersPagination.CurrentPage.Text) - 1;
        this.DataChanged = true;
        this.CheckSum = "";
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

  protected virtual void UserNameFilter_SelectedIndexChanged(object sender, System.EventArgs args)
  {
      // A changed name selection starts again at the first matching user.
      this.PageIndex = 0;
      this.DataChanged = true;
  }

  public virtual void UsersSearchButton_Click(object sender, EventArgs args)
  {
      this.PageIndex = 0;
      this.DataChanged = true;
  }

  public virtual void UsersFilterButton_Click(object sender, EventArgs args)
  {
      this.PageIndex = 0;
      this.DataChanged = true;
  }

  public virtual void UsersNewButton_Click(object sender, ImageClickEventArgs args)
  {
    // The URL passes through the control's ModifyRedirectUrl and then the page's, inside a
    // transaction. The redirect is issued only after EndTransaction and only when both calls
    // succeeded, so the catch block never handles the redirect itself.
    string url = "../Users/AddUsersPage.aspx";
    bool success = true;
    try
    {
      DbUtils.StartTransaction();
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
    if (success)
    {
      Page.ShouldSaveControlsToSession = true;
      Page.Response.Redirect(url);
    }
  }

  public virtual void UsersCopyButton_Click(object sender, ImageClickEventArgs args)
  {
    // ModifyRedirectUrl fills the {PK} token from the shown record. When no record can be
    // obtained, the brace in the URL makes it throw, and the catch shows the message as an alert.
    string url = "../Users/AddUsersPage.aspx?Users={PK}";
    bool success = true;
    try
    {
      DbUtils.StartTransaction();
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
    if (success)
    {
      Page.ShouldSaveControlsToSession = true;
      Page.Response.Redirect(url);
    }
  }

  public virtual void UsersDeleteButton_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
      DbUtils.StartTransaction();
      // A browser refresh resubmits the last postback; this keeps it from deleting again.
      if (!this.Page.IsPageRefresh)
      {
          this.Delete();
      }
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

  public virtual void UsersSaveButton_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
      DbUtils.StartTransaction();
      // A refresh resubmits a save too, so the save is skipped in the same way.
      if (!this.Page.IsPageRefresh)
      {
          this.SaveData();
      }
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

  public virtual void UsersRefreshButton_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
      DbUtils.StartTransaction();
      // Clearing CheckSum lets the rebind take the current stored checksum of the reloaded user.
      this.DataChanged = true;
      this.ResetData = true;
      this.CheckSum = "";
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

  public virtual void UsersResetButton_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
      DbUtils.StartTransaction();
      // Clears the filters and the search and goes back to the first user.
      this.UserNameFilter.ClearSelection();
      this.UsersSearchArea.Text = "";
      this.DataRegistrationFromFilter.Text = "";
      this.DataRegistrationToFilter.Text = "";
      this.PageIndex = 0;
      this.DataChanged = true;
      this.ResetData = true;
      this.CheckSum = "";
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

  public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
  {
    UsersRecord rec = null;
    try
    {
        // Errors from GetRecord are swallowed. A URL without "{" tokens still goes through with a
        // null record, while a URL with a token needs a record and throws the resource message.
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

  public UsersRecord GetRecord()
  {
    // On a postback DataSource stays null until LoadData runs. In that case the key kept in view
    // state is used to read the user again.
    if (this.DataSource != null)
        return this.DataSource;
    if (this.RecordUniqueId != null)
        return BaseUsersTable.GetRecord(this.RecordUniqueId, true);
    throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "buglog"));
  }

  #region "Properties"

  /// <summary>
  /// Not kept across requests. LoadData sets it on each reload, and SaveData sets it again before
  /// copying in the form values.
  /// </summary>
  public UsersRecord DataSource { get; set; }

  public bool DataChanged { get; set; }

  public bool ResetData { get; set; }

  public bool IsNewRecord { get; set; }

  /// <summary>
  /// Zero-based. With one user per page, it is the position of the shown user among the matches
  /// under the current sort order.
  /// </summary>
  public int PageIndex { get; set; }

  public int TotalPages { get; set; }

  public bool DisplayLastPage { get; set; }

  public OrderBy CurrentSortOrder { get; set; }

  public string CheckSum { get; set; }

  /// <summary>
  /// Kept in view state, so the shown user's key is still available on the postback for Delete and
  /// GetRecord.
  /// </summary>
  public string RecordUniqueId
  {
    get { return (string)this.ViewState["BaseUsersRecordControl_Rec"]; }
    set { this.ViewState["BaseUsersRecordControl_Rec"] = value; }
  }

  /// <summary>
  /// Hides Control.Page with the application page type, which gives access to its transaction,
  /// resource and ErrorOnPage members.
  /// </summary>
  public new BaseApplicationPage Page
  {
    get { return (BaseApplicationPage)base.Page; }
  }

  #endregion

  #region "Controls"

  public System.Web.UI.WebControls.Literal UsersTitle
  {
    // Each control property searches the child tree by ID on every access and casts the result. A
    // control found under that ID with a different type makes the cast throw InvalidCastException.
    get { return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "UsersTitle"); }
  }

  public System.Web.UI.WebControls.TextBox UsersSearchArea
  {
    get { return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "UsersSearchArea"); }
  }

  public System.Web.UI.WebControls.TextBox DataRegistrationFromFilter
  {
    get { return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "DataRegistrationFromFilter"); }
  }

  public System.Web.UI.WebControls.TextBox DataRegistrationToFilter
  {
    get { return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "DataRegistrationToFilter"); }
  }

  public System.Web.UI.WebControls.Label DataRegistrationRangeFilterText
  {
    get { return (System.Web.UI.WebControls.Label)MiscUtils.FindControlRecursively(this, "DataRegistrationRangeFilterText"); }
  }

  public System.Web.UI.WebControls.ListBox UserNameFilter
  {
    get { return (System.Web.UI.WebControls.ListBox)MiscUtils.FindControlRecursively(this, "UserNameFilter"); }
  }

  public System.Web.UI.WebControls.TextBox DataRegistration
  {
    get { return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "DataRegistration"); }
  }

  public System.Web.UI.WebControls.TextBox UserName1
  {
    get { return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "UserName1"); }
  }

  public System.Web.UI.WebControls.TextBox Password
  {
    get { return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "Password"); }
  }

  public System.Web.UI.WebControls.TextBox FirstName
  {
    get { return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "FirstName"); }
  }

  public System.Web.UI.WebControls.TextBox LastName
  {
    get { return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "LastName"); }
  }

  public System.Web.UI.WebControls.DropDownList Role
  {
    get { return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "Role"); }
  }

  public System.Web.UI.WebControls.TextBox TesterEMail
  {
    get { return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "TesterEMail"); }
  }

  public System.Web.UI.WebControls.ImageButton UsersNewButton
  {
    get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "UsersNewButton"); }
  }

  public System.Web.UI.WebControls.ImageButton UsersCopyButton
  {
    get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "UsersCopyButton"); }
  }

  public System.Web.UI.WebControls.ImageButton UsersDeleteButton
  {
    get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "UsersDeleteButton"); }
  }

  public System.Web.UI.WebControls.ImageButton UsersSaveButton
  {
    get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "UsersSaveButton"); }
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
    get { return (IThemeButton)MiscUtils.FindControlRecursively(this, "UsersSearchButton"); }
  }

  public IThemeButton UsersFilterButton
  {
    get { return (IThemeButton)MiscUtils.FindControlRecursively(this, "UsersFilterButton"); }
  }

  public IPaginationShort UsersPagination
  {
    // The short pager whose First, Previous, Next, Last and page-size buttons Control_Init wires
    // to the pager handlers.
    get { return (IPaginationShort)MiscUtils.FindControlRecursively(this, "UsersPagination"); }
  }

  #endregion
}

  #endregion

  #region "Class UsersRecordControl"

/// <summary>
/// Control UsersRecordControl ID=UsersRecordControl. A place for custom code; the logic is in
/// BaseUsersRecordControl.
/// </summary>
public class UsersRecordControl : BaseUsersRecordControl
{
}

  #endregion
}
