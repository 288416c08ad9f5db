/*
 * Walks through matching Users records one at a time and lets the shown one be edited, saved or
 * deleted. Button handlers only change PageIndex, DisplayLastPage, DataChanged or ResetData inside
 * a transaction; Control_PreRender then runs LoadData, which builds the where clause from the
 * filters, counts matches into TotalPages and fetches the record at PageIndex, and DataBind, which
 * fills the fields, pager and lists. RecordUniqueId, IsNewRecord, CheckSum and PageIndex travel in
 * view state between posts. Filter values and the page index are also saved to session, read back
 * once in Control_Init and then cleared. SaveData refuses to save when the held checksum no longer
 * matches the database.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;
using velnelio.Business;

namespace velnelio.UI.Controls.SearchEditUsersPage
{
  // Base class for the UsersRecordControl control on the SearchEditUsersPage page: shows one user at a time
  // out of those matching the search box, the registration date range and the user name
  // filter, lets the user page through them, edit, save, copy or delete the shown one.
  // Do not modify this class. Instead override any method in UsersRecordControl.
  public class BaseUsersRecordControl : BaseApplicationRecordControl
  {
    public BaseUsersRecordControl()
    {
      // Init wires the buttons and restores filters, Load adds the delete confirmation, and
      // PreRender does the reload after every click handler has run.
      this.Init += new EventHandler(Control_Init);
      this.Load += new EventHandler(Control_Load);
      this.PreRender += new EventHandler(Control_PreRender);
    }

    protected virtual void Control_Init(object sender, System.EventArgs e)
    {
      this.UsersPagination.FirstPage.Click += new ImageClickEventHandler(UsersPagination_FirstPage_Click);
      this.UsersPagination.LastPage.Click += new ImageClickEventHandler(UsersPagination_LastPage_Click);
      this.UsersPagination.NextPage.Click += new ImageClickEventHandler(UsersPagination_NextPage_Click);
      this.UsersPagination.PreviousPage.Click += new ImageClickEventHandler(UsersPagination_PreviousPage_Click);
      this.UsersPagination.PageSizeButton.Click += new EventHandler(UsersPagination_PageSizeButton_Click);
      this.UsersNewButton.Click += new ImageClickEventHandler(UsersNewButton_Click);
      this.UsersCopyButton.Click += new ImageClickEventHandler(UsersCopyButton_Click);
      this.UsersDeleteButton.Click += new ImageClickEventHandler(UsersDeleteButton_Click);
      this.UsersSaveButton.Click += new ImageClickEventHandler(UsersSaveButton_Click);
      this.UsersRefreshButton.Click += new ImageClickEventHandler(UsersRefreshButton_Click);
      this.UsersResetButton.Click += new ImageClickEventHandler(UsersResetButton_Click);
      this.UsersSearchButton.Button.Click += new EventHandler(UsersSearchButton_Click);
      this.UsersFilterButton.Button.Click += new EventHandler(UsersFilterButton_Click);

      // Values the user left on this page earlier come back from session.
      if (!Page.IsPostBack)
      {
        // Each filter is restored only if a value was saved for it.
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
          // SaveControlsToSession joins the selected user names with '\n'; each piece becomes a
          // selected item again here, and DataBind later rebuilds the list while keeping these
          // selections.
          foreach (string value in this.GetFromSession(this.UserNameFilter).Split('\n'))
          {
            ListItem item = new ListItem(value, value);
            item.Selected = true;
            this.UserNameFilter.Items.Add(item);
          }
        }
      }
      // Defaults to 0 when no index was saved. On a postback, LoadViewState runs after Init and
      // replaces this with the index from view state.
      this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
      // Clearing right after reading means the saved values are used for this one load only.
      this.ClearControlsFromSession();
    }

    protected virtual void Control_Load(object sender, EventArgs e)
    {
      // Returning false from the confirm dialog cancels the click, so the delete handler never
      // runs.
      this.UsersDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteRecordConfirm", "velnelio") + "'));");
    }

    // Loads the record at PageIndex among those matching the search and filters.
    public virtual void LoadData()
    {
      WhereClause wc = this.CreateWhereClause();
      Panel sourcePanel = (Panel)Page.FindControlRecursively("UsersRecordControlPanel");
      if (sourcePanel != null)
      {
        sourcePanel.Visible = true;
      }
      // When the clause says not to run a query, a blank record is bound and the panel is hidden.
      if (wc == null || !wc.RunQuery)
      {
        this.DataSource = new UsersRecord();
        if (sourcePanel != null)
        {
          sourcePanel.Visible = false;
        }
        return;
      }

      // One record is shown per page, so the number of matches is the page count.
      this.TotalPages = UsersTable.GetRecordCount(wc);
      // Example: with 7 matches the last page is index 6, and an index of 9 left from an earlier,
      // larger result is also pulled back to 6.
      if (this.DisplayLastPage)
      {
        this.PageIndex = this.TotalPages - 1;
      }
      if (this.PageIndex >= this.TotalPages)
      {
        this.PageIndex = this.TotalPages - 1;
      }
      // With no matches TotalPages is 0, the clamp above gives -1, and this brings it back to 0.
      if (this.PageIndex < 0)
      {
        this.PageIndex = 0;
      }

      UsersRecord[] recordList = UsersTable.GetRecords(wc, this.CreateOrderBy(), this.PageIndex, 1);
      // No record at this index: a blank record is bound, the key is dropped and the panel is
      // hidden.
      if (recordList.Length == 0)
      {
        this.PageIndex = 0;
        this.DataSource = new UsersRecord();
        this.RecordUniqueId = null;
        if (sourcePanel != null)
        {
          sourcePanel.Visible = false;
        }
        return;
      }
      // Only the key of the single record fetched is used; the record is read again by that key.
      this.DataSource = UsersTable.GetRecord(recordList[0].GetID().ToXmlString(), true);
    }

    public override void DataBind()
    {
      base.DataBind();

      // Example: index 0 of 7 disables First and Previous, enables Next and Last, and shows 1 of
      // 7. With 0 matches every button is disabled and 0 of 0 is shown.
      this.UsersPagination.FirstPage.Enabled = this.PageIndex > 0;
      this.UsersPagination.PreviousPage.Enabled = this.PageIndex > 0;
      this.UsersPagination.NextPage.Enabled = this.PageIndex < this.TotalPages - 1;
      this.UsersPagination.LastPage.Enabled = this.PageIndex < this.TotalPages - 1;
      this.UsersPagination.CurrentPage.Text = this.TotalPages > 0 ? (this.PageIndex + 1).ToString() : "0";
      this.UsersPagination.TotalPages.Text = this.TotalPages.ToString();
      // The selected names are read before the list is cleared and rebuilt, so they stay selected;
      // at most 500 names are listed.
      this.PopulateUserNameFilter(MiscUtils.GetSelectedValueList(this.UserNameFilter, null), 500);

      if (this.DataSource == null)
      {
        return;
      }

      // The checksum of the record as first shown; SaveData compares against it.
      if (this.DataSource.IsCreated && this.DataSource.GetID().ToXmlString() != this.RecordUniqueId) this.CheckSum = ""; // another record is shown now
      // Taken only when none is held, so the checksum from the first display of this record
      // survives later binds.
      if (this.DataSource.GetCheckSumValue() != null && (this.CheckSum == null || this.CheckSum.Trim().Length == 0))
      {
        this.CheckSum = this.DataSource.GetCheckSumValue().Value;
      }

      // Each field shows the record's formatted value, or the column default when the record has
      // none; the UserName1 box shows column UserName0.
      this.RegistrationDate.Text = this.DataSource.RegistrationDateSpecified ? this.DataSource.Format(UsersTable.RegistrationDate) : UsersTable.RegistrationDate.Format(UsersTable.RegistrationDate.DefaultValue);
      this.UserName1.Text = this.DataSource.UserName0Specified ? this.DataSource.Format(UsersTable.UserName0) : UsersTable.UserName0.Format(UsersTable.UserName0.DefaultValue);
      this.Password.Text = this.DataSource.PasswordSpecified ? this.DataSource.Format(UsersTable.Password) : UsersTable.Password.Format(UsersTable.Password.DefaultValue);
      this.FirstName.Text = this.DataSource.FirstNameSpecified ? this.DataSource.Format(UsersTable.FirstName) : UsersTable.FirstName.Format(UsersTable.FirstName.DefaultValue);
      this.LastName.Text = this.DataSource.LastNameSpecified ? this.DataSource.Format(UsersTable.LastName) : UsersTable.LastName.Format(UsersTable.LastName.DefaultValue);
      this.EmailAddress.Text = this.DataSource.EmailAddressSpecified ? this.DataSource.Format(UsersTable.EmailAddress) : UsersTable.EmailAddress.Format(UsersTable.EmailAddress.DefaultValue);
      this.PopulateRoleDropDownList(this.DataSource.RoleSpecified ? this.DataSource.Role : UsersTable.Role.DefaultValue, 100);

      this.IsNewRecord = true;
      if (this.DataSource.IsCreated)
      {
        this.IsNewRecord = false;
        this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
      }
    }

    // Lists the roles already given to users, with a "Please Select" first item.
    protected virtual void PopulateRoleDropDownList(string selectedValue, int maxItems)
    {
      this.Role.Items.Clear();
      OrderBy orderBy = new OrderBy(false, true);
      orderBy.Add(UsersTable.Role, OrderByItem.OrderDir.Asc);
      // Lists the distinct roles found in the table, ascending and capped at maxItems. ListItem
      // equality compares text and value, so repeats are skipped.
      foreach (string itemValue in UsersTable.GetValues(UsersTable.Role, new WhereClause(), orderBy, maxItems))
      {
        ListItem item = new ListItem(UsersTable.Role.Format(itemValue), itemValue);
        if (this.Role.Items.IndexOf(item) < 0)
        {
          this.Role.Items.Add(item);
        }
      }
      // A selected role that is missing from the capped list is added so it can still be selected.
      if (selectedValue != null && selectedValue.Length > 0 && this.Role.Items.FindByValue(selectedValue) == null)
      {
        this.Role.Items.Add(new ListItem(UsersTable.Role.Format(selectedValue), selectedValue));
      }
      // Inserted after the loop so the placeholder stays first, whatever values come back.
      this.Role.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
      MiscUtils.SetSelectedValue(this.Role, selectedValue);
    }

    // Lists the user names of all users in the user name filter, keeping the selected ones.
    protected virtual void PopulateUserNameFilter(ArrayList selectedValue, int maxItems)
    {
      this.UserNameFilter.Items.Clear();
      OrderBy orderBy = new OrderBy(false, true);
      orderBy.Add(UsersTable.UserName0, OrderByItem.OrderDir.Asc);
      foreach (string itemValue in UsersTable.GetValues(UsersTable.UserName0, new WhereClause(), orderBy, maxItems))
      {
        ListItem item = new ListItem(UsersTable.UserName0.Format(itemValue), itemValue);
        if (this.UserNameFilter.Items.IndexOf(item) < 0)
        {
          this.UserNameFilter.Items.Add(item);
        }
      }
      // With null, nothing is selected after the rebuild.
      if (selectedValue != null)
      {
        MiscUtils.SetSelectedValue(this.UserNameFilter, selectedValue);
      }
    }

    // Saves the shown record; an error if another user changed it since it was shown.
    public virtual void SaveData()
    {
      // Reloads the record at PageIndex from the database, so the checksum compared is the current
      // one.
      this.LoadData();
      // An empty or null CheckSum skips the check, so a record whose checksum was never taken
      // saves without comparison.
      if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum.Length > 0 && this.CheckSum != this.DataSource.GetCheckSumValue().Value)
      {
        throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
      }
      this.Validate();
      // GetUIData needs the DataSource just loaded, which is why LoadData comes first.
      this.GetUIData();
      // Save runs only if a posted value differs from the stored one.
      if (this.DataSource.IsAnyValueChanged)
      {
        this.DataSource.Save();
      }
      // These flags make pre-render reload the record, and the empty CheckSum lets DataBind take
      // the new checksum.
      this.DataChanged = true;
      this.ResetData = true;
      this.CheckSum = "";
    }

    public virtual void GetUIData()
    {
      // Parse converts each posted text back into the column's type on the reloaded record; the
      // UserName1 box feeds column UserName0.
      this.DataSource.Parse(this.RegistrationDate.Text, UsersTable.RegistrationDate);
      this.DataSource.Parse(this.UserName1.Text, UsersTable.UserName0);
      this.DataSource.Parse(this.Password.Text, UsersTable.Password);
      this.DataSource.Parse(this.FirstName.Text, UsersTable.FirstName);
      this.DataSource.Parse(this.LastName.Text, UsersTable.LastName);
      this.DataSource.Parse(this.EmailAddress.Text, UsersTable.EmailAddress);
      this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.Role), UsersTable.Role);
    }

    public virtual void Validate()
    {
    }

    public virtual void Delete()
    {
      // A record never saved has no key to delete.
      if (this.IsNewRecord)
      {
        return;
      }
      UsersTable.DeleteRecord(KeyValue.XmlToKey(this.RecordUniqueId));
      // Dropping the key and setting the flags makes pre-render reload; LoadData then shows
      // whichever record now sits at PageIndex, clamped if the deleted one was last.
      this.RecordUniqueId = null;
      this.DataChanged = true;
      this.ResetData = true;
    }

    public virtual OrderBy CreateOrderBy()
    {
      OrderBy orderBy = new OrderBy(true, true);
      // A fixed order by UserId0 makes PageIndex name the same record from post to post as long as
      // no rows are added or removed.
      orderBy.Add(UsersTable.UserId0, OrderByItem.OrderDir.Asc);
      return orderBy;
    }

    // The search text matches any text column; the date range and the chosen user names must match too.
    public virtual WhereClause CreateWhereClause()
    {
      UsersTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();
      if (MiscUtils.IsValueSelected(this.RegistrationDateFromFilter))
      {
        // From and To are inclusive bounds, and either may be empty; with only From set the clause
        // is RegistrationDate >= that value.
        wc.iAND(UsersTable.RegistrationDate, BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, MiscUtils.GetSelectedValue(this.RegistrationDateFromFilter, this.GetFromSession(this.RegistrationDateFromFilter)), false, false);
      }
      if (MiscUtils.IsValueSelected(this.RegistrationDateToFilter))
      {
        wc.iAND(UsersTable.RegistrationDate, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, MiscUtils.GetSelectedValue(this.RegistrationDateToFilter, this.GetFromSession(this.RegistrationDateToFilter)), false, false);
      }
      ArrayList userNames = MiscUtils.GetSelectedValueList(this.UserNameFilter, null);
      // The chosen names form one OR group that is ANDed with the rest: picking two names matches
      // rows whose UserName0 equals either of them.
      if (userNames != null && userNames.Count > 0)
      {
        WhereClause filter = new WhereClause();
        foreach (string item in userNames)
        {
          filter.iOR(UsersTable.UserName0, BaseFilter.ComparisonOperator.EqualsTo, item, false, false);
        }
        wc.iAND(filter);
      }
      // The trimmed search text must match too; see CreateSearchClause.
      if (MiscUtils.IsValueSelected(this.UsersSearchArea))
      {
        wc.iAND(this.CreateSearchClause(this.UsersSearchArea.Text.Trim()));
      }
      return wc;
    }

    protected virtual WhereClause CreateSearchClause(string searchText)
    {
      WhereClause search_wc = new WhereClause();
      // A match in any of the five columns is enough, since the conditions are ORed.
      search_wc.iOR(UsersTable.UserName0, BaseFilter.ComparisonOperator.Contains, searchText, true, false);
      search_wc.iOR(UsersTable.FirstName, BaseFilter.ComparisonOperator.Contains, searchText, true, false);
      search_wc.iOR(UsersTable.LastName, BaseFilter.ComparisonOperator.Contains, searchText, true, false);
      search_wc.iOR(UsersTable.EmailAddress, BaseFilter.ComparisonOperator.Contains, searchText, true, false);
      search_wc.iOR(UsersTable.Role, BaseFilter.ComparisonOperator.Contains, searchText, true, false);
      return search_wc;
    }

    // Suggestions for the search box: values of the searched columns that contain the typed text.
    public virtual string[] GetAutoCompletionList_UsersSearchArea(string prefixText, int count)
    {
      ArrayList resultList = new ArrayList();
      UsersTable.Instance.InnerFilter = null;
      WhereClause wc = this.CreateSearchClause(prefixText);
      // Reads at most 100 matching records and checks the same five columns as the search.
      foreach (UsersRecord rec in UsersTable.GetRecords(wc, null, 0, 100))
      {
        foreach (BaseColumn col in new BaseColumn[] {UsersTable.UserName0, UsersTable.FirstName, UsersTable.LastName, UsersTable.EmailAddress, UsersTable.Role})
        {
          string resultItem = rec.Format(col);
          // The comparison is case-insensitive; each value is added once, and collection stops at
          // count. Example: count 10 keeps the first 10 distinct values found, and only those are
          // sorted.
          if (resultList.Count < count && resultItem != null && StringUtils.InvariantUCase(resultItem).Contains(StringUtils.InvariantUCase(prefixText)) && !resultList.Contains(resultItem))
          {
            resultList.Add(resultItem);
          }
        }
      }
      resultList.Sort();
      return (string[])resultList.ToArray(typeof(string));
    }

    private void Control_PreRender(object sender, System.EventArgs e)
    {
      try
      {
        DbUtils.StartTransaction();
        // Skipped after an error so the values the user posted are not overwritten by a reload.
        if (!Page.ErrorOnPage && (Page.IsPageRefresh || this.DataChanged || this.ResetData))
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
      base.SaveControlsToSession();
      // The filter values are kept so they can be restored when the page is shown again.
      this.SaveToSession(this.UsersSearchArea, this.UsersSearchArea.Text);
      this.SaveToSession(this.RegistrationDateFromFilter, this.RegistrationDateFromFilter.Text);
      this.SaveToSession(this.RegistrationDateToFilter, this.RegistrationDateToFilter.Text);
      ArrayList userNames = MiscUtils.GetSelectedValueList(this.UserNameFilter, null);
      if (userNames != null && userNames.Count > 0)
      {
        // Nothing is saved when no name is selected; the '\n' separator matches the Split in
        // Control_Init.
        this.SaveToSession(this.UserNameFilter, string.Join("\n", (string[])userNames.ToArray(typeof(string))));
      }
      // The index is saved with the filters so the same record can be shown on return.
      this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
    }

    protected override void ClearControlsFromSession()
    {
      base.ClearControlsFromSession();
      // The same keys that Control_Init reads, so the restored values are used only once.
      this.RemoveFromSession(this.UsersSearchArea);
      this.RemoveFromSession(this.RegistrationDateFromFilter);
      this.RemoveFromSession(this.RegistrationDateToFilter);
      this.RemoveFromSession(this.UserNameFilter);
      this.RemoveFromSession(this, "Page_Index");
    }

    protected override void LoadViewState(object savedState)
    {
      base.LoadViewState(savedState);
      string isNewRecord = (string)ViewState["IsNewRecord"];
      if (isNewRecord != null && isNewRecord.Length > 0)
      {
        this.IsNewRecord = Boolean.Parse(isNewRecord);
      }
      string checkSum = (string)ViewState["CheckSum"];
      if (checkSum != null && checkSum.Length > 0)
      {
        this.CheckSum = checkSum;
      }
      // Keeps the position across posts; this overrides the value read from session in
      // Control_Init.
      string pageIndex = (string)ViewState["Page_Index"];
      if (pageIndex != null && pageIndex.Length > 0)
      {
        this.PageIndex = Convert.ToInt32(pageIndex);
      }
    }

    protected override object SaveViewState()
    {
      ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
      ViewState["CheckSum"] = this.CheckSum;
      ViewState["Page_Index"] = this.PageIndex.ToString();
      return base.SaveViewState();
    }

    // Saves the shown record unless the post repeats an earlier one.
    public virtual void SaveDataOnPage()
    {
      // A repeated post, such as a resubmitted form, does not save a second time.
      if (!Page.IsPageRefresh)
      {
        this.SaveData();
      }
    }

    // Runs one button action in a transaction; an error is shown as an alert.
    private void RunInTransaction(object sender, EventHandler action)
    {
      try
      {
        DbUtils.StartTransaction();
        action(sender, EventArgs.Empty);
        // Commit happens only if the action finished without throwing.
        Page.CommitTransaction(sender);
      }
      catch (Exception ex)
      {
        // Setting ErrorOnPage stops the pre-render reload, so the posted values stay on screen
        // next to the alert.
        Page.RollBackTransaction(sender);
        Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }
    }

    // Each pager button saves the shown record first, then moves.
    public virtual void UsersPagination_FirstPage_Click(object sender, ImageClickEventArgs args)
    {
      // The save comes first: if it throws, for example on a checksum conflict, the move is never
      // reached and everything is rolled back.
      this.RunInTransaction(sender, delegate { this.SaveDataOnPage(); this.PageIndex = 0; this.DataChanged = true; });
    }

    public virtual void UsersPagination_LastPage_Click(object sender, ImageClickEventArgs args)
    {
      // The last index is not known yet; LoadData applies DisplayLastPage once it has counted the
      // matches.
      this.RunInTransaction(sender, delegate { this.SaveDataOnPage(); this.DisplayLastPage = true; this.DataChanged = true; });
    }

    public virtual void UsersPagination_NextPage_Click(object sender, ImageClickEventArgs args)
    {
      // No upper bound here; LoadData clamps it. Example: Next on index 6 of 7 gives 7, which is
      // pulled back to 6.
      this.RunInTransaction(sender, delegate { this.SaveDataOnPage(); this.PageIndex += 1; this.DataChanged = true; });
    }

    public virtual void UsersPagination_PreviousPage_Click(object sender, ImageClickEventArgs args)
    {
      // The lower bound is checked here, so Previous on the first record stays at 0.
      this.RunInTransaction(sender, delegate { this.SaveDataOnPage(); if (this.PageIndex > 0) { this.PageIndex -= 1; } this.DataChanged = true; });
    }

    // Goes to the record whose 1-based number is in the current page box.
    public virtual void UsersPagination_PageSizeButton_Click(object sender, EventArgs args)
    {
      this.RunInTransaction(sender, delegate {
        this.SaveDataOnPage();
        int page;
        if (int.TryParse(this.UsersPagination.CurrentPage.Text, out page))
        {
          // The box shows a 1-based number. Example: 3 gives index 2; a non-number keeps the
          // current index, and 0 or a negative value ends at 0 after LoadData clamps it.
          this.PageIndex = page - 1;
        }
        this.DataChanged = true;
      });
    }

    public virtual void UsersSaveButton_Click(object sender, ImageClickEventArgs args)
    {
      this.RunInTransaction(sender, delegate { this.SaveDataOnPage(); });
    }

    public virtual void UsersDeleteButton_Click(object sender, ImageClickEventArgs args)
    {
      // Delete is skipped on a repeated post; otherwise the record at the same index is shown
      // next.
      this.RunInTransaction(sender, delegate { if (!Page.IsPageRefresh) { this.Delete(); } });
    }

    public virtual void UsersRefreshButton_Click(object sender, ImageClickEventArgs args)
    {
      // Clearing the checksum and key means the reload rebinds from scratch and takes a fresh
      // checksum; unsaved edits in the fields are replaced.
      this.RunInTransaction(sender, delegate { this.CheckSum = ""; this.RecordUniqueId = null; this.DataChanged = true; });
    }

    public virtual void UsersResetButton_Click(object sender, ImageClickEventArgs args)
    {
      // Empties every filter and the search box and goes back to the first match.
      this.RunInTransaction(sender, delegate {
        this.UsersSearchArea.Text = "";
        this.RegistrationDateFromFilter.Text = "";
        this.RegistrationDateToFilter.Text = "";
        this.UserNameFilter.ClearSelection();
        this.PageIndex = 0;
        this.ResetData = true;
      });
    }

    public virtual void UsersSearchButton_Click(object sender, EventArgs args)
    {
      // A new search or filter starts at the first match.
      this.RunInTransaction(sender, delegate { this.PageIndex = 0; this.DataChanged = true; });
    }

    public virtual void UsersFilterButton_Click(object sender, EventArgs args)
    {
      this.RunInTransaction(sender, delegate { this.PageIndex = 0; this.DataChanged = true; });
    }

    public virtual void UsersNewButton_Click(object sender, ImageClickEventArgs args)
    {
      this.Redirect(sender, "../Users/AddUsersPage.aspx");
    }

    public virtual void UsersCopyButton_Click(object sender, ImageClickEventArgs args)
    {
      // The {PK} placeholder needs the shown record, so ModifyRedirectUrl throws when none can be
      // got, and the redirect is then cancelled.
      this.Redirect(sender, "../Users/AddUsersPage.aspx?Users={PK}");
    }

    private void Redirect(object sender, string url)
    {
      bool success = true;
      try
      {
        DbUtils.StartTransaction();
        // The URL is adjusted first by this control and then by the page.
        url = this.ModifyRedirectUrl(url, "", false);
        url = Page.ModifyRedirectUrl(url, "", false);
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
      // The redirect happens only after the transaction has ended and only if the URL was built
      // without error.
      if (success)
      {
        // Asks the page to keep the filters in session, so they can be restored when the user
        // returns.
        Page.ShouldSaveControlsToSession = true;
        Page.Response.Redirect(url);
      }
    }

    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
      UsersRecord rec = null;
      try
      {
        // A failure is swallowed here; only a URL with a { placeholder needs the record.
        rec = this.GetRecord();
      }
      catch (Exception)
      {
      }
      if (rec == null && url.IndexOf("{") >= 0)
      {
        throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));
      }
      return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
    }

    public UsersRecord GetRecord()
    {
      // Prefers the loaded record, then reads by the stored key, else throws.
      if (this.DataSource != null)
      {
        return this.DataSource;
      }
      if (this.RecordUniqueId != null)
      {
        return UsersTable.GetRecord(this.RecordUniqueId, true);
      }
      throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "velnelio"));
    }

    #region Properties

    public virtual bool IsNewRecord
    {
      get { return this._IsNewRecord; }
      set { this._IsNewRecord = value; }
    }
    private bool _IsNewRecord = true;

    public virtual bool DataChanged
    {
      get { return this._DataChanged; }
      set { this._DataChanged = value; }
    }
    private bool _DataChanged = false;

    public virtual bool ResetData
    {
      get { return this._ResetData; }
      set { this._ResetData = value; }
    }
    private bool _ResetData = false;

    /// <summary>
    /// 0-based position of the shown record among the matches; TotalPages equals the number of
    /// matches.
    /// </summary>
    public virtual int PageIndex
    {
      get { return this._PageIndex; }
      set { this._PageIndex = value; }
    }
    private int _PageIndex = 0;

    public virtual int TotalPages
    {
      get { return this._TotalPages; }
      set { this._TotalPages = value; }
    }
    private int _TotalPages = 0;

    /// <summary>
    /// Set only by the Last button and not kept in view state, so it lasts for one request.
    /// </summary>
    public virtual bool DisplayLastPage
    {
      get { return this._DisplayLastPage; }
      set { this._DisplayLastPage = value; }
    }
    private bool _DisplayLastPage = false;

    public virtual string CheckSum
    {
      get { return this._checkSum; }
      set { this._checkSum = value; }
    }
    /// <summary>
    /// Empty means SaveData does no checksum comparison.
    /// </summary>
    private string _checkSum = "";

    public UsersRecord DataSource
    {
      get { return this._DataSource; }
      set { this._DataSource = value; }
    }
    private UsersRecord _DataSource = null;

    public string RecordUniqueId
    {
      // The key of the shown record, as XML, kept in view state under a name specific to this
      // class.
      get { return (string)this.ViewState["BaseUsersRecordControl_Rec"]; }
      set { this.ViewState["BaseUsersRecordControl_Rec"] = value; }
    }

    public BaseApplicationPage Page
    {
      get { return ((BaseApplicationPage)base.Page); }
    }

    public System.Web.UI.WebControls.TextBox UsersSearchArea
    {
      // Each control property looks its control up by id below this control on every access.
      get { return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "UsersSearchArea"); }
    }

    public System.Web.UI.WebControls.TextBox RegistrationDateFromFilter
    {
      get { return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "RegistrationDateFromFilter"); }
    }

    public System.Web.UI.WebControls.TextBox RegistrationDateToFilter
    {
      get { return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "RegistrationDateToFilter"); }
    }

    public System.Web.UI.WebControls.ListBox UserNameFilter
    {
      get { return (System.Web.UI.WebControls.ListBox)MiscUtils.FindControlRecursively(this, "UserNameFilter"); }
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

    public System.Web.UI.WebControls.TextBox RegistrationDate
    {
      get { return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "RegistrationDate"); }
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

    public System.Web.UI.WebControls.TextBox EmailAddress
    {
      get { return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "EmailAddress"); }
    }

    public System.Web.UI.WebControls.DropDownList Role
    {
      get { return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "Role"); }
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
      get { return (IPaginationShort)MiscUtils.FindControlRecursively(this, "UsersPagination"); }
    }

    #endregion
  }
}
