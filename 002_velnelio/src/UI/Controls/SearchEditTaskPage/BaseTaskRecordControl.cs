/*
 * Drives a single-record search-and-edit panel over the Task table: filter controls narrow the
 * matching tasks, the pagination bar steps through them one record per page, and the edit fields
 * show and save the current record. Event handlers mostly set flags, PageIndex or filter values.
 * The PreRender handler then calls LoadData, which builds a WhereClause from the filters and picks
 * the record at PageIndex, followed by DataBind, which fills the fields and pagination bar. Filter
 * values, sort order and page index travel between requests through session and ViewState. A
 * second set of session values serves the autocomplete query overload.
 */
#region "Imports"

using System;
using System.Text.RegularExpressions;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Globalization;
using System.Web.Security;
using System.Web.Services;

using BaseClasses;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses.Utils;

using velnelio.Business;

#endregion

namespace velnelio.UI.Controls.SearchEditTaskPage
{
#region "Class BaseTaskRecordControl"

/// <summary>
///  BaseTaskRecordControl provides the base functionality for the "TaskRecordControl" control class.
///  This control can show a filtered view of the table "Task".
///  Derived from BaseApplicationRecordControl rather than BaseTableControl since
///    it will not be representing the entire recordset but may be a filtered
///    subset and the navigation is different.
/// </summary>
public class BaseTaskRecordControl : BaseApplicationRecordControl
{
  /// <summary>
  /// Set by handlers after anything that changes what should be shown, so that the PreRender
  /// handler reloads and rebinds. It is not persisted, so it only lasts for the current request.
  /// </summary>
  private bool _DataChanged;
  /// <summary>
  /// Second reload flag, set after a save or delete and by the refresh button; PreRender treats it
  /// the same way as DataChanged.
  /// </summary>
  private bool _ResetData;
  /// <summary>
  /// The record currently shown. It is rebuilt by LoadData on each reload and is not kept in
  /// ViewState, so between postbacks only RecordUniqueId identifies it.
  /// </summary>
  private velnelio.Business.TaskRecord _DataSource;
  /// <summary>
  /// Checksum captured when the record was first bound. SaveData compares it with the database
  /// value to detect changes made since then. It round-trips in ViewState.
  /// </summary>
  private string _checkSum;
  /// <summary>
  /// Count of matching records set by LoadData. One record fills a page, so this count is also the
  /// number of pages.
  /// </summary>
  private int _TotalPages;
  /// <summary>
  /// Zero-based position of the shown record among the matches. Init restores it from the session,
  /// and LoadViewState restores it on postbacks.
  /// </summary>
  private int _PageIndex;
  /// <summary>
  /// Set by the last-page button; LoadData then moves PageIndex to TotalPages - 1 once the matches
  /// are counted.
  /// </summary>
  private bool _DisplayLastPage;
  /// <summary>
  /// Sort order handed to GetRecords through CreateOrderBy; restored from session in Init and from
  /// ViewState on postbacks.
  /// </summary>
  private OrderBy _CurrentSortOrder;
  /// <summary>
  /// Starts true and becomes false only when DataBind binds a record that exists in the database.
  /// Delete does nothing while it is true.
  /// </summary>
  private bool _IsNewRecord = true;
        
  //Constructor
  public BaseTaskRecordControl()
  {
    // Setup the event handlers
    Init += new System.EventHandler(Control_Init);
    // The three lifecycle handlers carry the flow. Init wires events and restores state, Load
    // stores filter values for autocomplete, and PreRender reloads and rebinds when a handler
    // asked for it.
    Load += new System.EventHandler(Control_Load);
    PreRender += new EventHandler(Control_PreRender);
  }

  /// <summary>
  /// Runs before ViewState is loaded, so values read here from the session, such as PageIndex and
  /// the sort order, are replaced on postbacks by LoadViewState. Filter boxes are restored from the
  /// session only on the first request; on postbacks the posted values stand.
  /// </summary>
  protected virtual void Control_Init(object sender, System.EventArgs e)
  {
    // Register the event handlers.
    this.TaskPagination.FirstPage.Click += new System.Web.UI.ImageClickEventHandler(this.TaskPagination_FirstPage_Click);
    this.TaskPagination.LastPage.Click += new System.Web.UI.ImageClickEventHandler(this.TaskPagination_LastPage_Click);
    this.TaskPagination.NextPage.Click += new System.Web.UI.ImageClickEventHandler(this.TaskPagination_NextPage_Click);
    this.TaskPagination.PageSizeButton.Click += new System.EventHandler(this.TaskPagination_PageSizeButton_Click);
    this.TaskPagination.PreviousPage.Click += new System.Web.UI.ImageClickEventHandler(this.TaskPagination_PreviousPage_Click);
    // Changing the user selection only raises DataChanged; the reload itself happens in PreRender.
    this.UserIDFilter.SelectedIndexChanged += new System.EventHandler(this.UserIDFilter_SelectedIndexChanged);
    if (!Page.IsPostBack && this.InSession(this.StartedDateFromFilter))
      this.StartedDateFromFilter.Text = this.GetFromSession(this.StartedDateFromFilter);

    if (!Page.IsPostBack && this.InSession(this.StartedDateToFilter))
      this.StartedDateToFilter.Text = this.GetFromSession(this.StartedDateToFilter);

    if (!Page.IsPostBack && this.InSession(this.TaskSearchArea))
      this.TaskSearchArea.Text = this.GetFromSession(this.TaskSearchArea);

    if (!Page.IsPostBack && this.InSession(this.UserIDFilter))
    {
      // SaveControlsToSession joins the selected user IDs with a '$' before each one. Users 3 and
      // 7 are stored as "$3$7", and splitting gives "", "3" and "7".
      string selectedValues = this.GetFromSession(this.UserIDFilter);
      if (selectedValues != null)
      {
        string[] aSelectedValues = selectedValues.Split('$');
        int i = 0;
        foreach (string selectedValue in aSelectedValues)
        {
          // Only the first element may be skipped, and only when empty, which drops the blank made
          // by the leading '$'. In the example, "3" and "7" are added and selected.
          if (i != 0 || !selectedValue.ToString().Equals(""))
          {
            UserIDFilter.Items.Add(selectedValue);
            UserIDFilter.Items.FindByValue(selectedValue).Selected = true;
          }
          i ++;
        }

        // Every item now in the list is then marked selected.
        foreach (ListItem item in UserIDFilter.Items)
        {
          item.Selected = true;
        }
      }
    }
    // None of the button handlers rebinds directly. They set flags, change PageIndex or redirect,
    // and PreRender does the rest.
    this.TaskCopyButton.Click += new System.Web.UI.ImageClickEventHandler(this.TaskCopyButton_Click);
    this.TaskDeleteButton.Click += new System.Web.UI.ImageClickEventHandler(this.TaskDeleteButton_Click);
    this.TaskNewButton.Click += new System.Web.UI.ImageClickEventHandler(this.TaskNewButton_Click);
    this.TaskRefreshButton.Click += new System.Web.UI.ImageClickEventHandler(this.TaskRefreshButton_Click);
    this.TaskResetButton.Click += new System.Web.UI.ImageClickEventHandler(this.TaskResetButton_Click);
    this.TaskSaveButton.Click += new System.Web.UI.ImageClickEventHandler(this.TaskSaveButton_Click);
    // Controls that cause postback on this page but are in a control that isn't submitted need to be registered
    Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "TaskSaveButton"), MiscUtils.GetParentControlObject(this, "TaskRecordControlUpdatePanel"));

  // Appends a Target parameter carrying the UserId1 drop-down's UniqueID and DFKA=UserName to the
  // add-user address. The onClick script opens that address in a new window and returns false, so
  // when script runs the click does not post back.
  AttributeCollection attrs = this.UserId1AddRecordLink.Attributes;
    attrs["RedirectUrl"] = attrs["RedirectUrl"] + "?Target=" + this.UserId1.UniqueID + "&DFKA=UserName";
    this.UserId1AddRecordLink.Attributes["onClick"] = "window.open('" + this.UserId1AddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
    this.UserId1AddRecordLink.Click += new System.Web.UI.ImageClickEventHandler(this.UserId1AddRecordLink_Click);
    // These theme buttons expose an inner Button through IThemeButton, and the click handler is
    // attached to that inner button.
    this.TaskFilterButton.Button.Click += new System.EventHandler(this.TaskFilterButton_Click);
    this.TaskSearchButton.Button.Click += new System.EventHandler(this.TaskSearchButton_Click);
    this.UserId1.SelectedIndexChanged += new EventHandler(this.UserId1_SelectedIndexChanged);


    // Read from session variables.
    if (InSession(this, "Order_By"))
    {
      // The sort order stays in the session across requests because ClearControlsFromSession
      // removes Page_Index but not Order_By.
      this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
    }
    else
    {
      this.CurrentSortOrder = new OrderBy(true, true);
    }
    // Convert.ToInt32 throws here if the stored page index is not numeric. The session copies are
    // cleared right after this, so they restore the controls only once.
    PageIndex = Convert.ToInt32(GetFromSession(this, "Page_Index", "0"));


    // Clear control values from the session.
    this.ClearControlsFromSession();
  }
  
  
  /// <summary>
  /// Runs on every request, so the autocomplete query always finds the latest posted filter values
  /// in the session. The delete button's script shows a localized confirm dialog, and choosing
  /// Cancel returns false, which stops the postback.
  /// </summary>
  protected virtual void Control_Load(object sender, System.EventArgs e)
  {
    
    // Setup session variables.
    SaveControlsToSession_Ajax();
    
    // Show confirmation message on Click
    this.TaskDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "velnelio") + "'));");
    
  }
  
  /// <summary>
  /// Builds the filter, counts the matches, fetches one batch of records and reloads the one at
  /// PageIndex by key into DataSource. Example: with three matches and DisplayLastPage set,
  /// PageIndex becomes 2 and the third record is reloaded. A PageIndex of 5 reached by repeated
  /// Next clicks is clamped back to 2.
  /// </summary>
  public virtual void LoadData()
  {
    
    WhereClause wc = this.CreateWhereClause();
  
    // The panel is searched for across the whole page and may not exist, so every visibility
    // change below checks for null.
    Panel rcPanel = (Panel)Page.FindControlRecursively("TaskRecordControlPanel");
    if (rcPanel != null)
      rcPanel.Visible = true;

    // When the clause is null or marked not to run, an empty new record is bound and the panel is
    // hidden.
    if (wc == null || !wc.RunQuery)
    {
      // Initialize an empty instance of the Record object.
      this.DataSource = new TaskRecord();

      if (rcPanel != null)
        rcPanel.Visible = false;
      return;
    }
    
    // Retrieve the total count of records (for pagination)
    this.TotalPages = BaseTaskTable.GetRecordCount(wc);
    
    // Handled only here, after counting, because the last index depends on how many records match.
    if (this.DisplayLastPage)
    {
      this.PageIndex = this.TotalPages - 1;
    }
    
    OrderBy orderBy = this.CreateOrderBy();
    

    // Only the first batch, up to MAX_BATCH_SIZE records, is fetched. PageIndex indexes into this
    // batch, so the clamp below also limits it to the batch length.
    TaskRecord[] recList = BaseTaskTable.GetRecords(wc, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
    // With no matches, the page index returns to 0, an empty record is bound, the remembered key
    // is cleared and the panel is hidden.
    if (recList.Length == 0)  // no records returned with this filtering.
    {
      this.PageIndex = 0;
      this.DataSource = new TaskRecord();
      this.RecordUniqueId = null;

      if (rcPanel != null)
        rcPanel.Visible = false;
      return;
    }


    // Check to make sure that the page index is not outside the acceptable ranges.
    if (this.PageIndex >= recList.Length)
    {
      // Repeated Next clicks can push PageIndex past the end; it is pulled back to the last
      // fetched record.
      this.PageIndex = recList.Length - 1;
    }
    else if (this.PageIndex < 0)
    {
      this.PageIndex = 0;
    }
    // The chosen record is fetched again by its XML key instead of using the batch entry as it
    // stands.
    this.DataSource = BaseTaskTable.GetRecord(recList[this.PageIndex].GetID().ToXmlString(), true); 
  }

  /// <summary>
  /// Fills the edit fields and the pagination bar from DataSource after LoadData. It returns right
  /// after the base bind when no record is loaded.
  /// </summary>
  public override void DataBind()
  {
    base.DataBind();
    
    // Make sure that the DataSource is initialized.
    if (this.DataSource == null)
    {
      return;
    }
    

    // Get CheckSum (for concurrency check)
    if (this.DataSource.IsCreated && this.DataSource.GetID().ToXmlString() != this.RecordUniqueId) this.CheckSum = ""; // another record is shown now
    // A checksum is captured only when none is held. It is cleared just above when another
    // record's key is now shown, and by SaveData. Across postbacks of the same record, the first
    // captured value, kept in ViewState, is the one SaveData compares against.
    if (this.DataSource.GetCheckSumValue() != null)
    {
      if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
        this.CheckSum = this.DataSource.GetCheckSumValue().Value;
    }
    
    // Populate all of the controls
    BindPaginationControls();
    // Any '$'-joined user selections still in the session become the values to preselect when the
    // list is rebuilt.
    ArrayList userIDFilterSelectedValues = new ArrayList();
    
    // load previous chosen selections from Session variable.
    string commaSeparatedList = this.GetFromSession(UserIDFilter);
    if (commaSeparatedList != null)
    {
      string[] valuesArray = commaSeparatedList.Split('$');
      foreach (string listItem in valuesArray)
      {
        userIDFilterSelectedValues.Add(listItem);
      }
    }
    // The user filter list is rebuilt from at most 500 users on every bind, and the current
    // selections are kept.
    this.PopulateUserIDFilter(MiscUtils.GetSelectedValueList(this.UserIDFilter, userIDFilterSelectedValues), 500);
    // The culture's short date pattern, with single quotes removed and lowercased, is passed to
    // the client-side date scripts on focus and blur. StartedDate gets the same treatment below.
    ExpectedEndDate.Attributes.Add( "onfocus", "toggleEnableDisableDateFormatter(this, '" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'","").ToLower() + "');");
    ExpectedEndDate.Attributes.Add( "onblur", "presubmitDateValidation(this, '" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'","").ToLower() + "');");
    // A specified field shows the record's formatted value; otherwise the column's formatted
    // default is shown. StartedDate and TaskDscription follow the same pattern.
    if (this.DataSource.ExpectedEndDateSpecified)
    {
      
      string formattedValue = this.DataSource.Format(TaskTable.ExpectedEndDate);
      this.ExpectedEndDate.Text = formattedValue;
    }
    else
      this.ExpectedEndDate.Text = TaskTable.ExpectedEndDate.Format(TaskTable.ExpectedEndDate.DefaultValue);
    StartedDate.Attributes.Add( "onfocus", "toggleEnableDisableDateFormatter(this, '" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'","").ToLower() + "');");
    StartedDate.Attributes.Add( "onblur", "presubmitDateValidation(this, '" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'","").ToLower() + "');");
    if (this.DataSource.StartedDateSpecified)
    {
      
      string formattedValue = this.DataSource.Format(TaskTable.StartedDate);
      this.StartedDate.Text = formattedValue;
    }
    else
      this.StartedDate.Text = TaskTable.StartedDate.Format(TaskTable.StartedDate.DefaultValue);
    if (this.DataSource.TaskDscriptionSpecified)
    {
      
      string formattedValue = this.DataSource.Format(TaskTable.TaskDscription);
      this.TaskDscription.Text = formattedValue;
    }
    else
      this.TaskDscription.Text = TaskTable.TaskDscription.Format(TaskTable.TaskDscription.DefaultValue);
    // The user drop-down lists up to 100 users. It preselects the record's user, the column
    // default for a record not yet in the database, or nothing for a stored record with no user.
    if (this.DataSource.UserId0Specified)
    {
      this.PopulateUserId1DropDownList(this.DataSource.UserId0.ToString(), 100);
    }
    else
    if (!this.DataSource.IsCreated)
      PopulateUserId1DropDownList(TaskTable.UserId0.DefaultValue, 100);
    else
      this.PopulateUserId1DropDownList(null, 100);
    
    // Set last, from the record just bound. RecordUniqueId keeps its previous value when the
    // record is not yet in the database.
    this.IsNewRecord = true;
    if (this.DataSource.IsCreated)
    {
      this.IsNewRecord = false;
      this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
    }

    
  }
  
  
  /// <summary>
  /// Example: PageIndex 0 with TotalPages 3 disables First and Previous, enables Next and Last, and
  /// shows page 1 of 3. With TotalPages 0, Next and Last are forced off as well, and the current
  /// page reads 0.
  /// </summary>
  protected virtual void BindPaginationControls()
  {
    // Populate the pagination controls.
    this.TaskPagination.FirstPage.Enabled = ! (this.PageIndex == 0);
    // With TotalPages 0 this comparison is against -1, so PageIndex 0 would leave Last enabled;
    // the check that follows turns it off. Next is handled the same way.
    this.TaskPagination.LastPage.Enabled = ! (this.PageIndex == this.TotalPages - 1);
    if (this.TotalPages == 0)
    {
      this.TaskPagination.LastPage.Enabled = false;
    }
    this.TaskPagination.NextPage.Enabled = ! (this.PageIndex == this.TotalPages - 1);
    if (this.TotalPages == 0)
    {
      this.TaskPagination.NextPage.Enabled = false;
    }
    this.TaskPagination.PreviousPage.Enabled = ! (this.PageIndex == 0);
    // Pages are shown 1-based while PageIndex is zero-based.
    if (this.TotalPages > 0)
      this.TaskPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
    else
      this.TaskPagination.CurrentPage.Text = "0";
    this.TaskPagination.TotalPages.Text = this.TotalPages.ToString();
    
  }
  
  
  /// <summary>
  /// Order matters here. LoadData first refreshes DataSource and its checksum from the database,
  /// the checksum is compared, Validate runs, and only then are the field values copied in. A
  /// stored CheckSum that differs from the current database value aborts with a localized error
  /// before anything is written.
  /// </summary>
  public virtual void SaveData()
  {
    // Reload the Data Source from the database.  If no record can be found, a new record is initialized.
    LoadData();

    // Validate the data before saving.
      // 1. Check to see if the record has been changed since the last time it was loaded.
    if (this.DataSource.GetCheckSumValue() != null && CheckSum != null && CheckSum != this.DataSource.GetCheckSumValue().Value)
    {
      // throw concurrency exception - record has changed since last load
      throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
    }

    // 2. Call the Validate method on the control
    this.Validate();

    // Get the data from the user interface (UI).
    this.GetUIData();

    // Save the record to the database
    if (this.DataSource.IsAnyValueChanged)
    {
      // The save is skipped when parsing the fields changed no value.
      this.DataSource.Save();
    }

    // These flags make PreRender reload and rebind. Clearing CheckSum lets DataBind take the
    // checksum of the freshly saved record.
    this.DataChanged = true;
    this.ResetData = true;
    this.CheckSum = "";
  }
  
  /// <summary>
  /// Parses each edit field's text into the matching column of DataSource. The user value comes
  /// from MiscUtils.GetValueSelectedPageRequest for the UserId1 drop-down.
  /// </summary>
  public virtual void GetUIData()
  {
  
      this.DataSource.Parse(this.ExpectedEndDate.Text, TaskTable.ExpectedEndDate);
  
      this.DataSource.Parse(this.StartedDate.Text, TaskTable.StartedDate);
  
      this.DataSource.Parse(this.TaskDscription.Text, TaskTable.TaskDscription);
  
    this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.UserId1), TaskTable.UserId0);
    
  
  }
  
  
  /// <summary>
  /// Override point; by default it returns the sort order restored from session or ViewState.
  /// </summary>
  public virtual OrderBy CreateOrderBy()
  {
    return this.CurrentSortOrder;
  }
  
  /// <summary>
  /// Builds the filter from the controls on the page, ANDing the date range, the search text and
  /// the selected users. Only the search text and the user filter, or their session copies, count
  /// as a specified filter. Without one, RunQuery is turned off, and a Task value in the query
  /// string, if present, narrows the clause to that TaskID.
  /// </summary>
  public virtual WhereClause CreateWhereClause()
  {
    // The inner filter on the shared table instance is reset before a new clause is built.
    TaskTable.Instance.InnerFilter = null;
    WhereClause wc = new WhereClause();
      
    // StartedDate From filter
    if (MiscUtils.IsValueSelected(this.StartedDateFromFilter))
    {
      string StartedDateFromFilterText = MiscUtils.GetSelectedValue(this.StartedDateFromFilter, GetFromSession(this.StartedDateFromFilter));
      DateTime chosenDate = DateParser.ParseDate(StartedDateFromFilterText, "G");
      // The From date is widened to the start of its day and the To date, below, to the day's last
      // second, so both whole days fall inside the range.
      StartedDateFromFilterText = chosenDate.ToShortDateString() + " 00:00:00";
      wc.iAND(TaskTable.StartedDate, BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, StartedDateFromFilterText, false, false);
    }
      
    // StartedDate To filter
    if (MiscUtils.IsValueSelected(this.StartedDateToFilter))
    {
      string StartedDateToFilterText = MiscUtils.GetSelectedValue(this.StartedDateToFilter, GetFromSession(this.StartedDateToFilter));
      DateTime chosenDate = DateParser.ParseDate(StartedDateToFilterText, "G");
      StartedDateToFilterText = chosenDate.ToShortDateString() + " 23:59:59";
      wc.iAND(TaskTable.StartedDate, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, StartedDateToFilterText, false, false);
    }
      
    // TaskSearchArea filter
    if (MiscUtils.IsValueSelected(this.TaskSearchArea))
    {
      // Suggestions from FormatSuggestions can begin or end with "...". The dots are stripped from
      // the box's text itself, and emptiness is tested again before the text is used.
      if (this.TaskSearchArea.Text.StartsWith("...")) 
      {
        this.TaskSearchArea.Text = this.TaskSearchArea.Text.Substring(3,this.TaskSearchArea.Text.Length-3);
      }
      if (this.TaskSearchArea.Text.EndsWith("...")) 
      {
        this.TaskSearchArea.Text = this.TaskSearchArea.Text.Substring(0,this.TaskSearchArea.Text.Length-3);
      }
      if (MiscUtils.IsValueSelected(this.TaskSearchArea))
      {
        WhereClause TaskSearchAreawhereClause = new WhereClause();
        // A substring match on the description, wrapped in its own clause so it is ANDed in as one
        // group.
        TaskSearchAreawhereClause.iOR(TaskTable.TaskDscription, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.TaskSearchArea, GetFromSession(this.TaskSearchArea)), true, false);
        wc.iAND(TaskSearchAreawhereClause);
      }
    }
      
    // UserIDFilter filter
    if (MiscUtils.IsValueSelected(this.UserIDFilter))
    {
      // Selected items are counted first. When two or more are selected, the --ANY-- and
      // --PLEASE_SELECT-- items are deselected, so choosing All plus user 7 yields only UserId0 =
      // 7. Each remaining selection becomes one OR branch.
      WhereClause UserIDFilterwhereClause = new WhereClause();
      int i = 0;
      foreach (ListItem item in this.UserIDFilter.Items)
      {
        if (item.Selected)
        {
          i ++;
        }
      }
      foreach (ListItem item in this.UserIDFilter.Items)
      {
          if (item.Selected)
          {
            if (item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--")
          {
            if (i > 1)
            { 
                item.Selected = false;
              }
            }
          }
          if (item.Selected)
          {
          UserIDFilterwhereClause.iOR(TaskTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, item.Value, false, false);
        }
      }
      wc.iAND(UserIDFilterwhereClause);
    }
      
      // The date filters alone do not count as a specified filter.
      bool filterWasSpecified = false;
    
    // a filter was specified if a filter control has a value or is in the session
    if (MiscUtils.IsValueSelected(this.TaskSearchArea) || InSession(this.TaskSearchArea)) 
      filterWasSpecified = true;
    
    if (MiscUtils.IsValueSelected(this.UserIDFilter) || InSession(this.UserIDFilter)) 
      filterWasSpecified = true;
    
      if(filterWasSpecified){
        // With a user-entered filter the clause is returned as built and still allowed to run.
        return wc;
      }
      
      // Reached only when neither the search text nor the user filter was given.
      wc.RunQuery = false;
      
      // Get value passed to the Task.aspx
      String pkValue = HttpContext.Current.Request.QueryString["Task"];
      // A non-empty Task query-string value is also stored in the session as SelectedID. An XML
      // key is decoded to its TaskID value; any other string is compared to TaskID as it stands.
      if (pkValue != null && pkValue.Length > 0)
      {
        HttpContext.Current.Session["SelectedID"] = pkValue;
        if(KeyValue.IsXmlKey(pkValue)) 
        { 
          KeyValue pkValueKeys = KeyValue.XmlToKey(pkValue);
          // filter Task's records based on passed value
          wc.iAND(TaskTable.TaskID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, pkValueKeys.GetColumnValue(TaskTable.TaskID).ToString());
          return wc;
        }
      else
        {
          wc.iAND(TaskTable.TaskID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, pkValue);
          return wc;
        }
      }
      else 
      {
        return wc;
      }
    }

    /// <summary>
    /// Autocomplete variant that does not read the page's controls. The date and user filters come
    /// from the session, read under a key made of the session ID, the path stored as
    /// "AppRelatvieVirtualPath" and a suffix; the suffixes match the names written by
    /// SaveControlsToSession_Ajax. The typed text is applied only when fromSearchControl is
    /// "TaskSearchArea".
    /// </summary>
    public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
    {

    TaskTable.Instance.InnerFilter = null;
    WhereClause wc = new WhereClause();
    string dbTableName = (string) HttpContext.Current.Session["AppRelatvieVirtualPath"];
      
    
    //StartedDate From filter -- range filter variable definition      

    string StartedDateFromFilterText;
    
    
    //StartedDate From filter -- filter variable definition      

    StartedDateFromFilterText = (string) HttpContext.Current.Session[HttpContext.Current.Session.SessionID + dbTableName + "StartedDateFromFilter_Ajax"];
            
    // StartedDate From filter
    if (MiscUtils.IsValueSelected(StartedDateFromFilterText))
    {
      DateTime chosenDate = DateParser.ParseDate(StartedDateFromFilterText, "G");
      StartedDateFromFilterText = chosenDate.ToShortDateString() + " 00:00:00";
      wc.iAND(TaskTable.StartedDate, BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, StartedDateFromFilterText, false, false);
    }
          

    //StartedDate To filter -- range filter variable definition      

    string StartedDateToFilterText;
    
    
    //StartedDate To filter -- filter variable definition      

    StartedDateToFilterText = (string) HttpContext.Current.Session[HttpContext.Current.Session.SessionID + dbTableName + "StartedDateToFilter_Ajax"];
            
    // StartedDate To filter
    if (MiscUtils.IsValueSelected(StartedDateToFilterText))
    {
      DateTime chosenDate = DateParser.ParseDate(StartedDateToFilterText, "G");
      StartedDateToFilterText = chosenDate.ToShortDateString() + " 23:59:59";
      wc.iAND(TaskTable.StartedDate, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, StartedDateToFilterText, false, false);
    }
    

    // TaskSearchArea filter -- type ahead filter variable definition
    string TaskSearchAreaText;
    // Leading or trailing "..." from an earlier suggestion is removed, and the text is trimmed
    // before it is matched.
    if (MiscUtils.IsValueSelected(searchText) && fromSearchControl == "TaskSearchArea")
    {
      //TaskSearchArea filter -- type ahead filter variable initialization
      TaskSearchAreaText = searchText;
      if (searchText.StartsWith("...")) 
      {
        TaskSearchAreaText = searchText.Substring(3, searchText.Length - 3);
      }
      if (searchText.EndsWith("...")) 
      {
        TaskSearchAreaText = searchText.Substring(0, searchText.Length - 3);
      }
      TaskSearchAreaText = TaskSearchAreaText.Trim();
      if (MiscUtils.IsValueSelected(searchText))
      {
        WhereClause TaskSearchAreawhereClause = new WhereClause();
        // In word-start mode, two OR branches are built: the description starts with the text, or
        // it contains the separator argument followed by the text. Any other mode uses a single
        // Contains.
        if (StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring"))
        {
          // Add conditions: (fldName like 'str%' or fldName like '% str%')
          TaskSearchAreawhereClause.iOR(TaskTable.TaskDscription, BaseFilter.ComparisonOperator.Starts_With, TaskSearchAreaText, true, false);
          TaskSearchAreawhereClause.iOR(TaskTable.TaskDscription, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + TaskSearchAreaText, true, false);
        }
        else
        {
          // Add conditions: (fldName like '%str%')
          TaskSearchAreawhereClause.iOR(TaskTable.TaskDscription, BaseFilter.ComparisonOperator.Contains, TaskSearchAreaText, true, false);
        }
        wc.iAND(TaskSearchAreawhereClause);
      }
    }
      
    //UserIDFilter filter -- filter variable definition
    string dbUserIDFilterText;
    
    // UserIDFilter filter
    dbUserIDFilterText = (string) HttpContext.Current.Session[HttpContext.Current.Session.SessionID + dbTableName + "UserIDFilter_Ajax"];
    // Only one user value is applied here, the drop-down's SelectedValue saved during Load.
    if (MiscUtils.IsValueSelected(dbUserIDFilterText))
    {
      wc.iAND(TaskTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, dbUserIDFilterText, false, false);
    }
      return wc;
    
  }
  /// <summary>
  /// Scans up to five pages of 100 records, keeping descriptions that contain the prefix
  /// case-insensitively and turning each into a suggestion through FormatSuggestions with a width
  /// of 50. It stops at count suggestions or at a page shorter than 100. The list is sorted with
  /// ArrayList's default comparer, so it comes back alphabetical rather than in record order.
  /// </summary>
  public virtual string[] GetAutoCompletionList_TaskSearchArea(string prefixText, int count)
  {
    ArrayList resultList = new ArrayList();
    ArrayList columnValuesList = new ArrayList();
    int pageIndex = 0;
    
    // Uses the session-based overload, so the date and user filters saved during the last Load
    // also narrow the suggestions.
    WhereClause wc = CreateWhereClause(prefixText, "TaskSearchArea"
      , "WordsStartingWithSearchString" // AutoTypeAheadSearch: { AnywhereInString|WordsStartingWithSearchString }
      , "[^a-zA-Z0-9]");// AutoTypeAheadWordSeparators default = [^a-zA-Z0-9] which means the default word separators are all characters except underscore_

    while ((resultList.Count < count) && (pageIndex < 5))
    {
      // get a page of 100 items
      TaskRecord[] recordList = BaseTaskTable.GetRecords(wc, null, pageIndex, 100);
      string columnValue = "";
      
      // look for matches in the returned values
      foreach (TaskRecord record in recordList)
      {
        if (resultList.Count >= count)
        {
          break;
        }
        columnValue = record.Format(TaskTable.TaskDscription);
        if (StringUtils.InvariantUCase(columnValue).Contains(StringUtils.InvariantUCase(prefixText)))
        {
          bool returnValue = FormatSuggestions(prefixText, columnValue, 50, "AtBeginningOfMatchedString" //AutoTypeAheadDisplayFoundText:{AtEndOfMatchedString|AtBeginningOfMatchedString|InMiddleOfMatchedString}
                                                                                                            , "WordsStartingWithSearchString" //autoTypeAheadSearch:{Anywhereinstring, WordsStartingWithSearchString}
                                                                                                            , "[^a-zA-Z0-9]"  // Word Separatorss
                                                                                                            , resultList);
          
        }
      }
      // A short page means the matches are exhausted.
      if (recordList.Length < 100)
      {
        break;
      }
      pageIndex ++;
    }
    resultList.Sort();

    string[] returnList = new string[resultList.Count];
    Array.Copy(resultList.ToArray(), returnList, resultList.Count);

    return returnList;
  }

  /// <summary>
  /// Builds one display string for resultItem around the match of prefixText and adds it to
  /// resultList if not already there. Example in word-start mode with prefix "rep" and text "Fix
  /// report layout": IndexOf gives 4, the separator pattern matches " rep" at 3, and that character
  /// is a space. Since 17 - 3 = 14 fits in 50, the suggestion is "..." followed by " report
  /// layout".
  /// </summary>
  public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength
    , string AutoTypeAheadDisplayFoundText //AutoTypeAheadDisplayFoundText:{AtEndOfMatchedString|AtBeginningOfMatchedString|InMiddleOfMatchedString}
    , string autoTypeAheadSearch//AutoTypeAheadSearch: {AnywhereInString|WordsStartingWithSearchString}
    , string AutoTypeAheadWordSeparators
    , ArrayList resultList)
  {
    // Case-insensitive position of the prefix, or -1 when absent.
    int foundIndex = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
    string newItem = null;
    bool searchClauseFound = false;
    bool addSuggestion = false;
    // when autoTypeAheadSearch is set to wordsStartingWith and the match is not at the start, look for a word that starts with prefixText.
    if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && 
      foundIndex != 0 )
    {
      // searchClause was not found at the beginning of resultItem
      Regex regEx = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
      // The separator pattern followed by the escaped prefix finds a word start inside the text.
      // The match index is the position of the separator character.
      if (regEx.IsMatch(resultItem))
      {
        foundIndex = regEx.Match(resultItem).Index;
        searchClauseFound = true;
      }
      // When that character is not a space, a second pattern allowing a run of non-space
      // characters in front moves the index back to the start of that run.
      if (foundIndex >= 0 && resultItem[foundIndex].ToString() != " ")
      {
        regEx = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
        if (regEx.IsMatch(resultItem))
        {
          foundIndex = regEx.Match(resultItem).Index;
          searchClauseFound = true;
        }
      }
    }
    
    // A suggestion is built only when the prefix begins the text, a word start was found, or the
    // mode accepts any position.
    if (foundIndex == 0 || searchClauseFound || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
    {
      if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
      {
        Regex regEx = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
        // cut off the beginning of the string so matched value is at the start
        if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && regEx.IsMatch(resultItem))
        {
          foundIndex = regEx.Match(resultItem).Index;
          searchClauseFound = true;
        }
        // When the text from the match to the end fits in columnLength, it is shown from the match
        // on. Longer text is cut to columnLength in total: 47 characters plus "..." when the match
        // starts the text, otherwise "..." plus 44 characters plus "...".
        if (resultItem.Length - foundIndex <= columnLength)
        {
          // remaining string fits within columnLength
          if (foundIndex == 0)
          {
            newItem =  resultItem;
          }
          else
          {
            newItem = "..." + resultItem.Substring(foundIndex, resultItem.Length - foundIndex);
          }
        } // string is longer than desired.
        else if (foundIndex == 0)
        {
          // beginning of item was a match
          newItem = resultItem.Substring(foundIndex, columnLength - 3) + "...";
        } // end of string
        else
        {
          newItem = "..." + resultItem.Substring(foundIndex, columnLength - 6) + "...";
        }// wild card match
      } 
      // InMiddleOfMatchedString cut off before and after to put match in middle of values displayed.
      else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
      {
        // middleLength is half of columnLength, 25 for 50. The branches below show a window of
        // columnLength characters around the match, adding "..." on each side that was cut.
        int middleLength = columnLength / 2;
        if (resultItem.Length <= columnLength)
        {
          newItem = resultItem;
        }// cut off ends and put match in the middle of the string
        else if ((foundIndex + prefixText.Length) == columnLength)
        {
          // match ends at columnLength -- show the start and add a trailing ...
          newItem = resultItem.Substring(0, columnLength) + "...";
        }// less than count characters after found value but more than count characters other wise.  Cut off the front and add ...
        else if (resultItem.Length - foundIndex < (columnLength - middleLength))
        {
          newItem = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
        }// value found near or at beginning of string -- less than middleLength
        else if (foundIndex <= middleLength)
        {
          newItem = resultItem.Substring(0, columnLength) + "...";
        }// value found in middle of string -- cut off beginning and end
        else
        {
          newItem = "..." + resultItem.Substring(foundIndex - middleLength, columnLength) + "...";
        }
      }// end of matching entire string
      else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
      {
        // Moves the index to the first whitespace after the match start, or to the end of the
        // text, so the suggestion ends with the matched word.
        Regex regEx = new Regex(@"\s", RegexOptions.IgnoreCase);
        if (regEx.IsMatch(resultItem, foundIndex + 1))
        {
          foundIndex = regEx.Match(resultItem, foundIndex + 1).Index;
        }
        else
        {
          foundIndex = resultItem.Length;
        }
        if (foundIndex > resultItem.Length)
        {
          foundIndex = resultItem.Length;
        }
        // When the text up to that point fits, it is shown from the start; otherwise only the
        // columnLength - 3 or columnLength - 6 characters before that point are kept, with "..."
        // on the cut sides.
        if (foundIndex <= columnLength)
        {
          if (foundIndex == resultItem.Length)
          {
            newItem = resultItem.Substring(0, foundIndex);
          }
          else
          {
            newItem = resultItem.Substring(0, foundIndex) + "...";
          }
        }// string is longer than count characters and resultsItem is at the end of the string
        else if (foundIndex == resultItem.Length)
        {
          newItem = "..." + resultItem.Substring(foundIndex - (columnLength - 3), columnLength - 3);
        }// wild card match -- more characters remain in string and value found is after count characters
        else
        {
          newItem = "..." + resultItem.Substring(foundIndex - (columnLength - 6), columnLength - 6) + "...";
        }
      }

      // Try to return single line matches.
      // string contained a mulitline text find carriage return and format correctly.
      int searchClauseAfterReturn = newItem.IndexOf(prefixText, System.StringComparison.InvariantCultureIgnoreCase);
      // The prefix's position in the built suggestion, or 0 when it is absent, anchors the line
      // trimming. Text from the first line break after it is dropped, and a trailing "..." is
      // kept.
      if (searchClauseAfterReturn < 0) searchClauseAfterReturn = 0;
      Regex returnRegEx = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
      int crIndex = -1;
      if (returnRegEx.IsMatch(newItem, searchClauseAfterReturn))
      {
        crIndex = returnRegEx.Match(newItem, searchClauseAfterReturn).Index;
      }
      if (crIndex > -1)
      {
        if (newItem.EndsWith("..."))
        {
          newItem = newItem.Substring(0, crIndex) + "...";
        }
        else
        {
          newItem = newItem.Substring(0, crIndex);
        }
      }// string if multiline -- text didn't effect suggestion
      // A right-to-left search from the same position finds the last line break before the prefix.
      // Everything up to and including that break is dropped, and a leading "..." is kept.
      RegexOptions optionsRevRegEx = (RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
      Regex returnRevRegEx = new Regex(@"(\r\n|\n)", optionsRevRegEx);
      int revCRIndex = -1;
      if (returnRevRegEx.IsMatch(newItem, searchClauseAfterReturn))
      {
        revCRIndex = returnRevRegEx.Match(newItem, searchClauseAfterReturn).Index;
      }
      if (revCRIndex > -1)
      {
        if (newItem.StartsWith("..."))
        {
          newItem = "..." + newItem.Substring(revCRIndex + returnRevRegEx.Match(newItem, searchClauseAfterReturn).Length);
        }
        else
        {
          newItem = newItem.Substring(revCRIndex + returnRevRegEx.Match(newItem, searchClauseAfterReturn).Length);
        }
      }// string if multiline, revcharacter, test

      // avoid including duplicates in suggestion list
      if (newItem != null)
      {
        // Duplicates are not added; the return value tells whether this call added a new entry.
        if (!resultList.Contains(newItem)){
          resultList.Add(newItem);
          addSuggestion = true;
        }
      }
    }
    return addSuggestion;
  }
  
  /// <summary>
  /// Rebuilds the user filter list from up to maxItems users sorted by name. A user without UserId0
  /// appears with the localized "Other" text and a null value. An item matching one already listed
  /// in text and value is skipped. Selections are reapplied, then the localized "All" item with
  /// value --ANY-- is put first and selected when nothing else is.
  /// </summary>
  protected virtual void PopulateUserIDFilter(ArrayList selectedValue, int maxItems)
  {
    WhereClause wc = new WhereClause();
    OrderBy orderBy = new OrderBy(false, true);
    orderBy.Add(UsersTable.UserName0, OrderByItem.OrderDir.Asc);
    string noValueFoundText = this.Page.GetResourceValue("Txt:Other", "velnelio");
    
    this.UserIDFilter.Items.Clear();
    foreach (UsersRecord itemValue in BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
    {
      // Create the item and add to the list.
      string cvalue = null;
      string fvalue = noValueFoundText;
      if (itemValue.UserId0Specified)
      {
        cvalue = itemValue.UserId0.ToString();
        fvalue = itemValue.Format(UsersTable.UserName0);
      }

      ListItem item = new ListItem(fvalue, cvalue);
      if (this.UserIDFilter.Items.IndexOf(item) < 0)
        this.UserIDFilter.Items.Add(item);

    }

    MiscUtils.SetSelectedValue(this.UserIDFilter, selectedValue);
    UserIDFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "velnelio"), "--ANY--"));
    if (UserIDFilter.SelectedValue == null || UserIDFilter.SelectedValue.Trim() == "")
      UserIDFilter.SelectedValue = "--ANY--";
  }
  
  
  /// <summary>
  /// Same date and user conditions as CreateWhereClause. It has no search-text condition, no
  /// query-string handling and no RunQuery change. The user loop likewise deselects --ANY-- and
  /// --PLEASE_SELECT-- when two or more items are selected.
  /// </summary>
  public virtual WhereClause CreateWhereClause_TaskSearchArea()
  {
    WhereClause wc = new WhereClause();
      
    // StartedDate From filter
    if (MiscUtils.IsValueSelected(this.StartedDateFromFilter))
    {
      string StartedDateFromFilterText = MiscUtils.GetSelectedValue(this.StartedDateFromFilter, GetFromSession(this.StartedDateFromFilter));
      DateTime chosenDate = DateParser.ParseDate(StartedDateFromFilterText, "G");
      StartedDateFromFilterText = chosenDate.ToShortDateString() + " 00:00:00";
      wc.iAND(TaskTable.StartedDate, BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, StartedDateFromFilterText, false, false);
    }
      
    // StartedDate To filter
    if (MiscUtils.IsValueSelected(this.StartedDateToFilter))
    {
      string StartedDateToFilterText = MiscUtils.GetSelectedValue(this.StartedDateToFilter, GetFromSession(this.StartedDateToFilter));
      StartedDateToFilterText = DateParser.ParseDate(StartedDateToFilterText, "G").ToShortDateString() + " 23:59:59";
      wc.iAND(TaskTable.StartedDate, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, StartedDateToFilterText, false, false);
    }
      
    // UserIDFilter filter
    if (MiscUtils.IsValueSelected(this.UserIDFilter))
    {
      WhereClause UserIDFilterwhereClause = new WhereClause();
      int i = 0;
      foreach (ListItem item in this.UserIDFilter.Items)
      {
        if (item.Selected)
        {
          i ++;
        }
      }
      foreach (ListItem item in this.UserIDFilter.Items)
      {
          if (item.Selected)
          {
            if (item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--")
          {
            if (i > 1)
            { 
                item.Selected = false;
              }
            }
          }
          if (item.Selected)
          {
          UserIDFilterwhereClause.iOR(TaskTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, item.Value, false, false);
        }
      }
      wc.iAND(UserIDFilterwhereClause);
    }
      return wc;
  }
  
    /// <summary>
    /// Date range and search text from the page, without the user condition. Like
    /// CreateWhereClause, it strips "..." from the search box's text in place.
    /// </summary>
    public virtual WhereClause CreateWhereClause_UserIDFilter()
    {
      WhereClause wc = new WhereClause();
      
      // StartedDate From filter
      if (MiscUtils.IsValueSelected(this.StartedDateFromFilter))
      {
        string StartedDateFromFilterText = MiscUtils.GetSelectedValue(this.StartedDateFromFilter, GetFromSession(this.StartedDateFromFilter));
        DateTime chosenDate = DateParser.ParseDate(StartedDateFromFilterText, "G");
        StartedDateFromFilterText = chosenDate.ToShortDateString() + " 00:00:00";
        wc.iAND(TaskTable.StartedDate, BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, StartedDateFromFilterText, false, false);
      }
      
      // StartedDate To filter
      if (MiscUtils.IsValueSelected(this.StartedDateToFilter))
      {
        string StartedDateToFilterText = MiscUtils.GetSelectedValue(this.StartedDateToFilter, GetFromSession(this.StartedDateToFilter));
        StartedDateToFilterText = DateParser.ParseDate(StartedDateToFilterText, "G").ToShortDateString() + " 23:59:59";
        wc.iAND(TaskTable.StartedDate, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, StartedDateToFilterText, false, false);
      }
      
      // TaskSearchArea filter
      if (MiscUtils.IsValueSelected(this.TaskSearchArea))
      {
        if (this.TaskSearchArea.Text.StartsWith("...")) 
        {
          this.TaskSearchArea.Text = this.TaskSearchArea.Text.Substring(3,this.TaskSearchArea.Text.Length-3);
        }
        if (this.TaskSearchArea.Text.EndsWith("...")) 
        {
          this.TaskSearchArea.Text = this.TaskSearchArea.Text.Substring(0,this.TaskSearchArea.Text.Length-3);
        }
        if (MiscUtils.IsValueSelected(this.TaskSearchArea))
        {
          WhereClause TaskSearchAreawhereClause = new WhereClause();
          TaskSearchAreawhereClause.iOR(TaskTable.TaskDscription, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.TaskSearchArea, GetFromSession(this.TaskSearchArea)), true, false);
          wc.iAND(TaskSearchAreawhereClause);
        }
      }
      return wc;
  }
  
  /// <summary>
  /// SaveData calls this after the checksum test and before GetUIData. An exception thrown here
  /// ends the save, and in the button handlers it rolls back the transaction and shows the message.
  /// </summary>
  public virtual void Validate()
  {
    // Override this method in TaskRecordControl to add custom validation.
  }
  
  /// <summary>
  /// Deletes by the key kept in ViewState from the last bind, not by DataSource. Nothing happens
  /// for a record that was never stored.
  /// </summary>
  public virtual void Delete()
  {
    if (this.IsNewRecord)
      return;
    KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
    
    BaseTaskTable.DeleteRecord(pk);
  }
  
    /// <summary>
    /// Runs after all event handlers, so the flags they set decide whether to reload. No reload
    /// happens when a handler flagged an error, which keeps the posted entries on screen; a page
    /// refresh also triggers a reload. Errors here are shown as a script alert, with no rollback.
    /// </summary>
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

    /// <summary>
    /// Stores filter texts, user selections, sort order and page index for a later request; Init
    /// reads them back on the first request. Example: users 3 and 7 selected become "$3$7".
    /// </summary>
    protected override void SaveControlsToSession()
    {
      // Call the base class method
      base.SaveControlsToSession();

      // Save filter controls to the session
      this.SaveToSession(this.StartedDateFromFilter, this.StartedDateFromFilter.Text);
      this.SaveToSession(this.StartedDateToFilter, this.StartedDateToFilter.Text);
      this.SaveToSession(this.TaskSearchArea, this.TaskSearchArea.Text);
      ArrayList selectedValuesList = MiscUtils.GetSelectedValueList(this.UserIDFilter, null);
      string selectedValuesString = "";
      if (selectedValuesList != null)
      {
        foreach (string listItem in selectedValuesList)
        {
          selectedValuesString = selectedValuesString + "$" + listItem;
        }
      }
      this.SaveToSession(this.UserIDFilter, selectedValuesString);


      

      // Save table control properties to the session
      if (this.CurrentSortOrder != null)
      {
        this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
      }
      this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());


    }

    /// <summary>
    /// Writes the values that the autocomplete overload of CreateWhereClause reads. For the user
    /// filter, only the list's single SelectedValue is kept. The page's app-relative path goes into
    /// the session directly and forms part of the keys read there.
    /// </summary>
    protected void SaveControlsToSession_Ajax()
    {
      this.SaveToSession("StartedDateFromFilter_Ajax", this.StartedDateFromFilter.Text);
      this.SaveToSession("StartedDateToFilter_Ajax", this.StartedDateToFilter.Text);
      this.SaveToSession("TaskSearchArea_Ajax", this.TaskSearchArea.Text);
      this.SaveToSession("UserIDFilter_Ajax", this.UserIDFilter.SelectedValue);
      HttpContext.Current.Session["AppRelatvieVirtualPath"] = Page.AppRelativeVirtualPath;
    }

    /// <summary>
    /// Page_Index is cleared but the sort order is not, so only the sort order carries over to
    /// later requests.
    /// </summary>
    protected override void ClearControlsFromSession()
    {
      // Call the base class method
      base.ClearControlsFromSession();

      // Clear filter controls values from the session
      this.RemoveFromSession(this.StartedDateFromFilter);
      this.RemoveFromSession(this.StartedDateToFilter);
      this.RemoveFromSession(this.TaskSearchArea);
      this.RemoveFromSession(this.UserIDFilter);

      // Clear table properties from the session
      this.RemoveFromSession(this, "Page_Index");
    }

    // Load control properties from ViewState.
    protected override void LoadViewState(Object savedState)
    {
      // Restores what SaveViewState stored. It runs after Init on postbacks, so these values
      // replace the page index and sort order taken from the session. Empty strings leave
      // IsNewRecord and CheckSum unchanged, and a missing sort order falls back to the default
      // OrderBy.
      base.LoadViewState(savedState);
      String s = (String) ViewState["IsNewRecord"];
      if (s != null && s.Length > 0)
      {
        this.IsNewRecord = Boolean.Parse(s);
      }

      s = (String) ViewState["CheckSum"];
      if (s != null && s.Length > 0)
      {
        this.CheckSum = s;
      }

      // SaveViewState always writes PageIndex.ToString(), so on postbacks this holds a number.
      s = (String)ViewState["Page_Index"];
      if (s != null)
        this.PageIndex = int.Parse(s);

      s = (String)ViewState["TaskRecordControl_OrderBy"];
      if (s != null && s.Length > 0)
      {
        this.CurrentSortOrder = OrderBy.FromXmlString(s);
      }
      else
      {
        this.CurrentSortOrder = new OrderBy(true, true);
      }
    }

    // Save control properties into ViewState.
    protected override Object SaveViewState()
    {
      // Values must be written before base.SaveViewState so that they are part of the state it
      // returns.
      ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
      ViewState["CheckSum"] = CheckSum;
      ViewState["Page_Index"] = this.PageIndex.ToString();
      if (this.CurrentSortOrder != null)
      {
        ViewState["TaskRecordControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
      }
      return base.SaveViewState();
    }
    
    /// <summary>
    /// When the page reports a refresh, the save is skipped and the values are not written again.
    /// </summary>
    public virtual void SaveDataOnPage()
    {
      if (!this.Page.IsPageRefresh)
      {
        this.SaveData();
      }
    }
    
    /// <summary>
    /// Each pagination handler first saves the shown record's edits, then changes the page.
    /// DataChanged makes PreRender load the new record. A failure, such as a checksum mismatch from
    /// SaveData, rolls back, sets ErrorOnPage so PreRender leaves the page as posted, and shows the
    /// message in an alert.
    /// </summary>
    public virtual void TaskPagination_FirstPage_Click(object sender, ImageClickEventArgs args)
    {
      try 
      {
        DbUtils.StartTransaction();

        this.SaveDataOnPage();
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
    
    public virtual void TaskPagination_LastPage_Click(object sender, ImageClickEventArgs args)
    {
      try 
      {
        DbUtils.StartTransaction();

        this.SaveDataOnPage();
        // The last index is resolved in LoadData once the matches are counted.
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
    
    public virtual void TaskPagination_NextPage_Click(object sender, ImageClickEventArgs args)
    {
      try 
      {
        DbUtils.StartTransaction();

        this.SaveDataOnPage();
        // No upper bound is applied here; LoadData clamps an index past the last match.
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
    
    public virtual void TaskPagination_PageSizeButton_Click(object sender, EventArgs args)
    {
      try 
      {
        DbUtils.StartTransaction();

        // The record is saved only when one was shown. The typed 1-based page number becomes a
        // zero-based index, and a non-numeric entry throws and is reported through the alert.
        if (this.RecordUniqueId != null)
        {
          this.SaveDataOnPage();
        }
        this.DataChanged = true;
        this.PageIndex = Convert.ToInt32(this.TaskPagination.CurrentPage.Text) - 1;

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
    
    public virtual void TaskPagination_PreviousPage_Click(object sender, ImageClickEventArgs args)
    {
      try 
      {
        DbUtils.StartTransaction();

        this.SaveDataOnPage();
        // At the first page nothing changes and no reload is requested.
        if (this.PageIndex > 0)
        {
          this.PageIndex -= 1;
          this.DataChanged = true;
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
    
    /// <summary>
    /// Only requests a reload; the new selection is read from the list when PreRender calls
    /// LoadData.
    /// </summary>
    protected virtual void UserIDFilter_SelectedIndexChanged(object sender, EventArgs args)
    {
      this.DataChanged = true;
    }
    
    
    /// <summary>
    /// Returns an empty clause, so the drop-down lists all users up to the limit; derived classes
    /// can override it to restrict the list.
    /// </summary>
    public virtual WhereClause CreateWhereClause_UserId1DropDownList()
    {
      WhereClause wc = new WhereClause();
      return wc;
    }
    
  /// <summary>
  /// If selectedValue matches no item by raw or formatted value, an extra item for it is inserted
  /// at the top and selected, so the record's user stays visible even when it is beyond the 100
  /// listed. The localized "Please select" item is then inserted above everything.
  /// </summary>
  protected virtual void PopulateUserId1DropDownList(string selectedValue, int maxItems)
  {
    WhereClause wc = CreateWhereClause_UserId1DropDownList();
    OrderBy orderBy = new OrderBy(false, true);
    orderBy.Add(UsersTable.UserName0, OrderByItem.OrderDir.Asc);

    this.UserId1.Items.Clear();

    foreach (UsersRecord itemValue in BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
    {
      // Create the item and add to the list.
      string cvalue = null;
      // A user without UserId0 gets an item with null text and value.
      string fvalue = null;
      if (itemValue.UserId0Specified)
      {
        cvalue = itemValue.UserId0.ToString();
        fvalue = itemValue.Format(UsersTable.UserName0);
      }

      ListItem item = new ListItem(fvalue, cvalue);
      this.UserId1.Items.Add(item);
    }

    // Setup the selected item.
    if (selectedValue != null &&
      selectedValue.Length > 0 &&
      ! MiscUtils.SetSelectedValue(this.UserId1, selectedValue) &&
      ! MiscUtils.SetSelectedValue(this.UserId1, TaskTable.UserId0.Format(selectedValue)))
    {
      string displayValue = TaskTable.UserId0.Format(selectedValue);
      ListItem extraItem = new ListItem(displayValue, selectedValue);
      extraItem.Selected = true;
      this.UserId1.Items.Insert(0, extraItem);
    }
    
    this.UserId1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
  }

    /// <summary>
    /// The {PK} placeholder in the target address is filled by ModifyRedirectUrl from the shown
    /// record, which throws a localized error when there is none. The flag starts true and is
    /// cleared only when an exception is caught. The redirect happens only while it is still true,
    /// after the transaction has ended.
    /// </summary>
    public virtual void TaskCopyButton_Click(object sender, ImageClickEventArgs args)
    {
      String url = "../Task/AddTaskPage.aspx?Task={PK}";
      bool bErrorOccurred = true;
      String targetWindow = null;
      try 
      {
        DbUtils.StartTransaction();

        // The control adjusts the address first, then the page.
        url = this.ModifyRedirectUrl(url, "", false );
        url = Page.ModifyRedirectUrl(url, "", false );
        this.Page.CommitTransaction(sender);
      }
      catch (Exception ex)
      {
        this.Page.RollBackTransaction(sender);
        bErrorOccurred = false;
        Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      
      finally
      {
        DbUtils.EndTransaction();
      }
      if (bErrorOccurred)
      {
        Page.ShouldSaveControlsToSession = true;
        Page.Response.Redirect(url);
      }
      else
      {
        if (targetWindow != null && !bErrorOccurred)
        {
          Page.ShouldSaveControlsToSession = true;
          Page.CloseWindow(true);
        }

      }
    }
    
    /// <summary>
    /// Throws a localized error when no record is shown. After the delete, both flags make
    /// PreRender reload, so whatever record now sits at PageIndex is displayed.
    /// </summary>
    public virtual void TaskDeleteButton_Click(object sender, ImageClickEventArgs args)
    {
      try 
      {
        DbUtils.StartTransaction();
        if (!this.Page.IsPageRefresh)
        {
          
          if ((this.GetRecord() == null))
            throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
        
        this.Delete();
          this.DataChanged = true;
          this.ResetData = true;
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
    
    /// <summary>
    /// Same flow as the copy button, but the target address has no placeholder, so it does not need
    /// a shown record.
    /// </summary>
    public virtual void TaskNewButton_Click(object sender, ImageClickEventArgs args)
    {
      String url = "../Task/AddTaskPage.aspx";
      bool bErrorOccurred = true;
      String targetWindow = null;
      try 
      {
        DbUtils.StartTransaction();

        url = this.ModifyRedirectUrl(url, "", false );
        url = Page.ModifyRedirectUrl(url, "", false );
        this.Page.CommitTransaction(sender);
      }
      catch (Exception ex)
      {
        this.Page.RollBackTransaction(sender);
        bErrorOccurred = false;
        Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      
      finally
      {
        DbUtils.EndTransaction();
      }
      if (bErrorOccurred)
      {
        Page.ShouldSaveControlsToSession = true;
        Page.Response.Redirect(url);
      }
      else
      {
        if (targetWindow != null && !bErrorOccurred)
        {
          Page.ShouldSaveControlsToSession = true;
          Page.CloseWindow(true);
        }

      }
    }
    
    /// <summary>
    /// Sets ResetData on the page's TaskRecordControl, found by ID and cast to that derived type.
    /// PreRender then reloads from the database, and unsaved edits are replaced.
    /// </summary>
    public virtual void TaskRefreshButton_Click(object sender, ImageClickEventArgs args)
    {
      try 
      {
        DbUtils.StartTransaction();

        ((TaskRecordControl)this.Page.FindControlRecursively("TaskRecordControl")).ResetData = true;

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
    
    /// <summary>
    /// Clears every filter and the remembered record key; PreRender then reloads with no
    /// user-entered filter.
    /// </summary>
    public virtual void TaskResetButton_Click(object sender, ImageClickEventArgs args)
    {
      try 
      {
        DbUtils.StartTransaction();

        this.UserIDFilter.ClearSelection();
        this.StartedDateFromFilter.Text = "";
        this.StartedDateToFilter.Text = "";
        this.TaskSearchArea.Text = "";
        this.RecordUniqueId = null;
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
    
    /// <summary>
    /// Saves only; the flags set by SaveData make PreRender show the saved values.
    /// </summary>
    public virtual void TaskSaveButton_Click(object sender, ImageClickEventArgs args)
    {
      try 
      {
        DbUtils.StartTransaction();

        this.SaveDataOnPage();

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
    
    /// <summary>
    /// Server-side path for the add-user button, taken when its onClick script does not stop the
    /// postback. It redirects to the add-user page in the same window.
    /// </summary>
    public virtual void UserId1AddRecordLink_Click(object sender, ImageClickEventArgs args)
    {
      String url = "../Users/AddUsersPage.aspx";
      bool bErrorOccurred = true;
      String targetWindow = null;
      try 
      {
        DbUtils.StartTransaction();

        url = this.ModifyRedirectUrl(url, "", false );
        url = Page.ModifyRedirectUrl(url, "", false );
        this.Page.CommitTransaction(sender);
      }
      catch (Exception ex)
      {
        this.Page.RollBackTransaction(sender);
        bErrorOccurred = false;
        Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      
      finally
      {
        DbUtils.EndTransaction();
      }
      if (bErrorOccurred)
      {
        Page.ShouldSaveControlsToSession = true;
        Page.Response.Redirect(url);
      }
      else
      {
        if (targetWindow != null && !bErrorOccurred)
        {
          Page.ShouldSaveControlsToSession = true;
          Page.CloseWindow(true);
        }

      }
    }
    
    /// <summary>
    /// Only requests a reload; the filter values are read from the controls when PreRender calls
    /// LoadData. The search button below does the same.
    /// </summary>
    public virtual void TaskFilterButton_Click(object sender, EventArgs args)
    {
      try 
      {
        DbUtils.StartTransaction();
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
    
    public virtual void TaskSearchButton_Click(object sender, EventArgs args)
    {
      try 
      {
        DbUtils.StartTransaction();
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
    
    /// <summary>
    /// Keeps the posted user selected. If the value is not among the listed items, an extra
    /// selected item is inserted at the top.
    /// </summary>
    protected virtual void UserId1_SelectedIndexChanged(object sender, EventArgs args)
    {
      string val = MiscUtils.GetValueSelectedPageRequest(this.UserId1);
      if (val != null &&
          val.Length > 0 &&
          ! MiscUtils.SetSelectedValue(this.UserId1, val) &&
          ! MiscUtils.SetSelectedValue(this.UserId1, TaskTable.UserId0.Format(val)))
      {
        string displayValue = TaskTable.UserId0.Format(val);
        ListItem extraItem = new ListItem(displayValue, val);
        extraItem.Selected = true;
        this.UserId1.Items.Insert(0, extraItem);
      }
    }
  
    #region "Properties"
    
    public virtual bool IsNewRecord {
      get {
        return this._IsNewRecord;
      }
      set {
        this._IsNewRecord = value;
      }
    }
  
    public virtual bool DataChanged
    {
      get
      {
        return this._DataChanged;
      }
      set
      {
        this._DataChanged = value;
      }
    }

    public virtual bool ResetData
    {
      get
      {
        return this._ResetData;
      }
      set
      {
        this._ResetData = value;
      }
    }
    
    /// <summary>
    /// Kept in ViewState so the shown record's key survives postbacks; GetRecord and Delete rely on
    /// it.
    /// </summary>
    public String RecordUniqueId
    {
      get
      {
        return (string)this.ViewState["BaseTaskRecordControl_Rec"];
      }
      set
      {
        this.ViewState["BaseTaskRecordControl_Rec"] = value;
      }
    }
    
    public velnelio.Business.TaskRecord DataSource
    {
      get
      {
        return this._DataSource;
      }
      set
      {
        this._DataSource = value;
      }
    }
    
      /// <summary>
      /// Held in the field and carried between requests by SaveViewState and LoadViewState.
      /// </summary>
      public virtual string CheckSum
      {
        get
        {
          return this._checkSum;
        }
        set
        {
          this._checkSum = value;
        }
      }
      
    public virtual int TotalPages
    {
      get
      {
        return this._TotalPages;
      }
      set
      {
        this._TotalPages = value;
      }
    }
    
    public virtual int PageIndex
    {
      get
      {
        return this._PageIndex;
      }
      set
      {
        this._PageIndex = value;
      }
    }
    
    public virtual bool DisplayLastPage
    {
      get
      {
        return this._DisplayLastPage;
      }
      set
      {
        this._DisplayLastPage = value;
      }
    }
    
    public OrderBy CurrentSortOrder
    {
      get
      {
        return this._CurrentSortOrder;
      }
      set
      {
        this._CurrentSortOrder = value;
      }
    }
    
    // Control Properties
    // Methods to access the controls contained in this control

    public System.Web.UI.WebControls.TextBox ExpectedEndDate {
      // Like every accessor below, this looks the child up by ID on each call and casts it. The
      // cast throws if a control with that ID has a different type.
      get {
        return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "ExpectedEndDate");
      }
    }

    public System.Web.UI.WebControls.Literal ExpectedEndDateLabel {
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "ExpectedEndDateLabel");
      }
    }

    public System.Web.UI.WebControls.TextBox StartedDate {
      get {
        return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "StartedDate");
      }
    }

    public System.Web.UI.WebControls.TextBox StartedDateFromFilter {
      get {
        return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "StartedDateFromFilter");
      }
    }

    public System.Web.UI.WebControls.Literal StartedDateLabel {
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "StartedDateLabel");
      }
    }

    public System.Web.UI.WebControls.Literal StartedDateLabel1 {
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "StartedDateLabel1");
      }
    }

    public System.Web.UI.WebControls.TextBox StartedDateToFilter {
      get {
        return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "StartedDateToFilter");
      }
    }

    public System.Web.UI.WebControls.ImageButton TaskCopyButton {
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TaskCopyButton");
      }
    }

    public System.Web.UI.WebControls.ImageButton TaskDeleteButton {
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TaskDeleteButton");
      }
    }

    public System.Web.UI.WebControls.TextBox TaskDscription {
      get {
        return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "TaskDscription");
      }
    }

    public System.Web.UI.WebControls.Literal TaskDscriptionLabel {
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "TaskDscriptionLabel");
      }
    }

    public IThemeButton TaskFilterButton {
      get {
        return (IThemeButton)MiscUtils.FindControlRecursively(this, "TaskFilterButton");
      }
    }

    public System.Web.UI.WebControls.ImageButton TaskNewButton {
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TaskNewButton");
      }
    }

    /// <summary>
    /// The pagination bar is reached through the IPaginationShort interface, which supplies the
    /// page buttons and the page-number fields.
    /// </summary>
    public IPaginationShort TaskPagination {
      get {
        return (IPaginationShort)MiscUtils.FindControlRecursively(this, "TaskPagination");
      }
    }

    public System.Web.UI.WebControls.ImageButton TaskRefreshButton {
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TaskRefreshButton");
      }
    }

    public System.Web.UI.WebControls.ImageButton TaskResetButton {
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TaskResetButton");
      }
    }

    public System.Web.UI.WebControls.ImageButton TaskSaveButton {
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TaskSaveButton");
      }
    }

    public System.Web.UI.WebControls.TextBox TaskSearchArea {
      get {
        return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "TaskSearchArea");
      }
    }

    public IThemeButton TaskSearchButton {
      get {
        return (IThemeButton)MiscUtils.FindControlRecursively(this, "TaskSearchButton");
      }
    }

    public System.Web.UI.WebControls.Literal TaskTitle {
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "TaskTitle");
      }
    }

    public System.Web.UI.WebControls.DropDownList UserId1 {
      get {
        return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "UserId1");
      }
    }

    public System.Web.UI.WebControls.ImageButton UserId1AddRecordLink {
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "UserId1AddRecordLink");
      }
    }

    public System.Web.UI.WebControls.ListBox UserIDFilter {
      get {
        return (System.Web.UI.WebControls.ListBox)MiscUtils.FindControlRecursively(this, "UserIDFilter");
      }
    }

    public System.Web.UI.WebControls.Literal UserIDLabel {
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "UserIDLabel");
      }
    }

    public System.Web.UI.WebControls.Literal UserIDLabel1 {
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "UserIDLabel1");
      }
    }
    
    #endregion
    
    #region "Helper Properties"

    /// <summary>
    /// Errors from GetRecord are swallowed. A localized error is raised only when no record is
    /// available and the address contains a "{" placeholder to fill.
    /// </summary>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
      TaskRecord rec = null;
      try { rec = this.GetRecord(); }
      catch(Exception){ }
      if(rec == null && url.IndexOf("{") >= 0)
      {
        // Localization.
        throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
      }
      return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
    }
    
    /// <summary>
    /// Prefers the loaded DataSource, then a fresh read by RecordUniqueId, otherwise null.
    /// </summary>
    public TaskRecord GetRecord()
    {

      
      if (this.DataSource != null)
      {
        return this.DataSource;
      }
      
      // Get the page's current business object.  If there is none, return null.
      
      if (this.RecordUniqueId != null)
      {
        return BaseTaskTable.GetRecord(this.RecordUniqueId, true);
      }
      
      return null;
      
    }
    
    /// <summary>
    /// Hides the base Page property with a cast to BaseApplicationPage, which throws if the control
    /// is placed on any other page type.
    /// </summary>
    public new velnelio.UI.BaseApplicationPage Page
    {
      get
      {
        return ((velnelio.UI.BaseApplicationPage)base.Page);
      }
    }
    
    #endregion
    
} // End of class

#endregion


} /* End of namespace */
