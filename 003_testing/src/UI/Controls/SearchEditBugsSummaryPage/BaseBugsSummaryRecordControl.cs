/*
 * Shows one bug summary record at a time in an editable form and pages through the records that
 * match a text search and two multi-select filters. Control_Init restores the search text, filter
 * selections, sort order and page index from session and attaches all handlers. The click and
 * selection handlers mostly set flags such as DataChanged, ResetData, PageIndex or
 * DisplayLastPage. Control_PreRender then calls LoadData, which picks the record at PageIndex, and
 * DataBind, which fills the form, inside a transaction. SaveData compares checksums, reads the
 * form back through GetUIData and writes the record. Filter selections go to session as '$'-joined
 * strings, and single-value copies feed the autocomplete where clause.
 */
using System;
using System.Collections;
using System.Data;
using System.Configuration;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using testing.Business;
using testing.Data;

namespace testing.UI.Controls.SearchEditBugsSummaryPage
{
// Base class for the BugsSummaryRecordControl control on the Search/Edit BugsSummary page.
// Do not modify this class. Instead override any method in BugsSummaryRecordControl.

public class BaseBugsSummaryRecordControl : BaseApplicationRecordControl
{
        /// <summary>
        /// The constructor only attaches the lifecycle handlers. The child controls are reached
        /// through helper properties that search the control tree by id at call time, so the
        /// remaining wiring happens once the tree exists, in Control_Init.
        /// </summary>
        public BaseBugsSummaryRecordControl()
  {
    // Control_PreRender is where data is actually reloaded and rebound. Postback handlers run
    // between Load and PreRender, so the flags they set take effect later in the same request.
    this.Init += new EventHandler(Control_Init);
    this.Load += new EventHandler(Control_Load);
    this.PreRender += new EventHandler(Control_PreRender);
  }

  /// <summary>
  /// Runs before postback events. On a first request it puts the saved search text and filter
  /// selections back into the controls. It attaches every click and selection handler, then
  /// restores the sort order and page index from session. Finally it removes the session copies of
  /// the filters and page index so they are read only once.
  /// </summary>
  protected virtual void Control_Init(object sender, System.EventArgs e)
  {
    
    // Register the event handlers.
    

    this.BugsSummaryPagination.FirstPage.Click += new ImageClickEventHandler(this.BugsSummaryPagination_FirstPage_Click);
    this.BugsSummaryPagination.LastPage.Click += new ImageClickEventHandler(this.BugsSummaryPagination_LastPage_Click);
    this.BugsSummaryPagination.NextPage.Click += new ImageClickEventHandler(this.BugsSummaryPagination_NextPage_Click);
    this.BugsSummaryPagination.PageSizeButton.Click += new EventHandler(this.BugsSummaryPagination_PageSizeButton_Click);
    this.BugsSummaryPagination.PreviousPage.Click += new ImageClickEventHandler(this.BugsSummaryPagination_PreviousPage_Click);
    this.PriorityIDFilter.SelectedIndexChanged += new EventHandler(this.PriorityIDFilter_SelectedIndexChanged);
    this.userIDFilter.SelectedIndexChanged += new EventHandler(this.userIDFilter_SelectedIndexChanged);


    // Restoring happens only on non-postback requests; on a postback the posted control values
    // take precedence over the session copy.
    if (!this.Page.IsPostBack && this.InSession(this.BugsSummarySearchArea))
        this.BugsSummarySearchArea.Text = this.GetFromSession(this.BugsSummarySearchArea);
    // SaveControlsToSession stores selections with a leading '$', so the values 2 and 5 become
    // "$2$5". Splitting this gives "", "2" and "5". The leading empty element is dropped, and each
    // remaining value is added to the list as a new item and selected.
    if (!this.Page.IsPostBack && this.InSession(this.PriorityIDFilter)) {
        string selectedValues = this.GetFromSession(this.PriorityIDFilter);
        if (selectedValues != null) {
            char[] delimiters = new char[1];
            delimiters[0] = '$';
            string[] items = selectedValues.Split(delimiters);
            int counter = 0;
            foreach (string tempItem in items) {
                // Only the first element may be skipped, and only when it is empty. For "$2$5",
                // element 0 is "" and is ignored, while "2" and "5" are added.
                if ((counter != 0 || !tempItem.ToString().Equals(""))) {
                    this.PriorityIDFilter.Items.Add(tempItem);
                // The item just added has both text and value equal to tempItem, so FindByValue
                // finds it, or an earlier item with the same value, and marks it selected.
                this.PriorityIDFilter.Items.FindByValue(tempItem).Selected = true;
            }
            counter++;
            }
            // Every item currently in the list is marked selected. The restored values therefore
            // all count as chosen filters when CreateWhereClause runs in PreRender, before
            // DataBind clears and repopulates the list.
            foreach (ListItem item in this.PriorityIDFilter.Items)
                item.Selected = true;
        }
    }
    // Performs the same restore as for PriorityIDFilter, this time for the user filter.
    if (!this.Page.IsPostBack && this.InSession(this.userIDFilter)) {
        string selectedValues = this.GetFromSession(this.userIDFilter);
        if (selectedValues != null) {
            char[] delimiters = new char[1];
            delimiters[0] = '$';
            string[] items = selectedValues.Split(delimiters);
            int counter = 0;
            foreach (string tempItem in items) {
                if ((counter != 0 || !tempItem.ToString().Equals(""))) {
                    this.userIDFilter.Items.Add(tempItem);
                this.userIDFilter.Items.FindByValue(tempItem).Selected = true;
            }
            counter++;
            }
            foreach (ListItem item in this.userIDFilter.Items)
                item.Selected = true;
        }
    }
    // These record toolbar buttons are ImageButtons; each of their handlers wraps its work in a
    // transaction and reports any exception as a script alert.
    this.BugsSummaryCopyButton.Click += new ImageClickEventHandler(this.BugsSummaryCopyButton_Click);
    this.BugsSummaryDeleteButton.Click += new ImageClickEventHandler(this.BugsSummaryDeleteButton_Click);
    this.BugsSummaryNewButton.Click += new ImageClickEventHandler(this.BugsSummaryNewButton_Click);
    this.BugsSummaryRefreshButton.Click += new ImageClickEventHandler(this.BugsSummaryRefreshButton_Click);
    this.BugsSummaryResetButton.Click += new ImageClickEventHandler(this.BugsSummaryResetButton_Click);
    this.BugsSummarySaveButton.Click += new ImageClickEventHandler(this.BugsSummarySaveButton_Click);
    // The save button is registered as a postback trigger of its enclosing
    // BugsSummaryRecordControlUpdatePanel. The save path reads the posted ImageAttachment file in
    // GetUIData.
    this.Page.RegisterPostBackTrigger(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "BugsSummarySaveButton"), BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "BugsSummaryRecordControlUpdatePanel"));
    // The filter and search buttons are theme buttons, so the Click event is raised by their inner
    // Button.
    this.BugsSummaryFilterButton.Button.Click += new EventHandler(this.BugsSummaryFilterButton_Click);
    this.BugsSummarySearchButton.Button.Click += new EventHandler(this.BugsSummarySearchButton_Click);
    // The edit dropdowns' change handlers only reselect the posted value; they do not set
    // DataChanged.
    this.Assigned.SelectedIndexChanged += new EventHandler(this.Assigned_SelectedIndexChanged);
    this.FixedBy.SelectedIndexChanged += new EventHandler(this.FixedBy_SelectedIndexChanged);
    this.PriorityID.SelectedIndexChanged += new EventHandler(this.PriorityID_SelectedIndexChanged);
    this.StatusID.SelectedIndexChanged += new EventHandler(this.StatusID_SelectedIndexChanged);

    


    // The sort order is stored in session as XML. When no sort order was saved, a fresh
    // OrderBy(true, true) is used, which is the same default LoadViewState falls back to.
    if (this.InSession(this, "Order_By"))
      this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
    else
      this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);
    // The page index defaults to "0" when absent. Convert.ToInt32 throws on a non-numeric saved
    // value, and because Init has no try/catch here, that exception is not turned into an alert.
    this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));

    // The session copies of the search text, filters and page index are removed right after they
    // are read. They survive only if SaveControlsToSession writes them again, for example before a
    // redirect that sets ShouldSaveControlsToSession.
    ClearControlsFromSession();
  }

  /// <summary>
  /// Runs on every request after Init and before the postback event handlers.
  /// </summary>
  protected virtual void Control_Load(object sender, EventArgs e)
  {
    // Single-value copies of the search text and filter selections are written to session on every
    // load. The autocomplete overload of CreateWhereClause reads them there, because it has no
    // access to the bound controls.
    SaveControlsToSession_Ajax();

    // Show confirmation message on Click
    this.BugsSummaryDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "testing") + "'));");
  }

  ///<summary>
  /// This method is called to load the data source of the control. 
  ///</summary>
  public virtual void LoadData()
  {
    // Picks the record to show. It builds the where clause and counts the matching rows as
    // TotalPages, since each page shows one record. It then clamps PageIndex and reloads the
    // record at that position by its key. When no query should run or nothing matches, DataSource
    // becomes a new, empty record and the panel is hidden.
    BaseClasses.Data.WhereClause wc = CreateWhereClause();
      
    // The panel around the record form is looked up across the whole page. It is made visible here
    // and hidden again on the early returns, so it shows only when a record was found.
    System.Web.UI.WebControls.Panel p = (System.Web.UI.WebControls.Panel)Page.FindControlRecursively("BugsSummaryRecordControlPanel");
    
    if (p !=  null) { p.Visible = true; }

    // If the where clause is missing or must not be run, create a new instance of DataSource.
    if (wc == null || !wc.RunQuery) {
      // The where clause is null or has RunQuery false, which CreateWhereClause returns when no
      // search text or filter value is selected or saved in session. In that case no query runs
      // and a blank unsaved record is bound instead.
      DataSource = new BugsSummaryRecord();
      if (p != null) { p.Visible = false; }
      return;
    }

    // Update the the total number of pages required to display all the records.
    this.TotalPages = BaseBugsSummaryTable.GetRecordCount(wc);
    // The record count doubles as the page count. For example, 7 matching bugs give TotalPages 7,
    // and the last-page button then makes PageIndex 6.
    if (this.DisplayLastPage)
      this.PageIndex = this.TotalPages - 1;

    // CreateOrderBy returns CurrentSortOrder, which Control_Init or LoadViewState restored.
    BaseClasses.Data.OrderBy tmpOrderBy = CreateOrderBy();

    // Only the first batch, from page BaseTable.MIN_PAGE_NUMBER with up to
    // BaseTable.MAX_BATCH_SIZE rows, is fetched to locate the record at PageIndex. For that reason
    // PageIndex is clamped to this array's length rather than to TotalPages.
    BugsSummaryRecord[] tmpArray = BaseBugsSummaryTable.GetRecords(wc, tmpOrderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
    // When nothing matches, the page resets to 0 and RecordUniqueId is cleared, so SaveData falls
    // back to LoadData and Delete finds no stored key. The panel is hidden.
    if (tmpArray.Length == 0) {
      this.PageIndex = 0;
      DataSource = new BugsSummaryRecord();
      RecordUniqueId = null;
      if (p != null) { p.Visible = false; }
      return;
    }
    // The index is clamped into the fetched array. With 3 records and PageIndex 5, for example
    // after deletions or repeated next clicks, it becomes 2; a negative index becomes 0.
    if (this.PageIndex >= tmpArray.Length)
      this.PageIndex = tmpArray.Length - 1;
    else if (this.PageIndex < 0)
      this.PageIndex = 0;
      
    // The array entry is used only for its key. The record is then read again through GetRecord
    // using that key serialized as XML, and the result becomes DataSource.
    DataSource = BaseBugsSummaryTable.GetRecord(tmpArray[this.PageIndex].GetID().ToXmlString(), true);
  }

  // To customize, override this method in BugsSummaryRecordControl.
  public override void DataBind()
  {
    // Fills every control from DataSource in this order: checksum, pagination, the two filter
    // lists, the edit fields (record values, or column defaults when unset), and finally
    // IsNewRecord and RecordUniqueId. Nothing beyond the base call happens when DataSource is
    // null.
    base.DataBind();
    if (this.DataSource == null)
      return;

    // To record the checksum
    if (this.DataSource.IsCreated && this.DataSource.GetID().ToXmlString() != this.RecordUniqueId) this.CheckSum = ""; // another record is shown now
    // The checksum is captured only when CheckSum is empty. The value from the first display
    // therefore survives in view state across postbacks, and SaveData compares it with the row's
    // current checksum. The check just before this clears CheckSum when a different record is now
    // shown, so the new record's checksum is taken.
    if (this.DataSource.GetCheckSumValue() != null && (this.CheckSum == null || this.CheckSum.Trim().Length == 0))
      this.CheckSum = this.DataSource.GetCheckSumValue().Value;
    
    // Pagination state comes from PageIndex and TotalPages, which LoadData has just set.
    BindPaginationControls();
    
    // Populate the PriorityIDFilter drop-down/check box list
    ArrayList PriorityIDFilterselectedValues = null ;
    // Saved selections such as "$2$5" are split into a list that keeps the leading empty element.
    // That list, together with the control, goes to GetSelectedValueList, whose result tells
    // PopulatePriorityIDFilter which items to reselect after it rebuilds the list.
    string PriorityIDFilterSelectedValuesInSession = GetFromSession(this.PriorityIDFilter);
    if (PriorityIDFilterSelectedValuesInSession != null) {
        char[] delimiters = new char[1];
   delimiters[0] = '$';
        string[] PriorityIDFilterItems = PriorityIDFilterSelectedValuesInSession.Split(delimiters);
        PriorityIDFilterselectedValues = new ArrayList();
        foreach (string item in PriorityIDFilterItems) {
        PriorityIDFilterselectedValues.Add(item);
    }
    }
    // At most 500 priority levels are loaded into the filter list.
    this.PopulatePriorityIDFilter(BaseClasses.Utils.MiscUtils.GetSelectedValueList(this.PriorityIDFilter, PriorityIDFilterselectedValues), 500);
	
    // Populate the userIDFilter drop-down/check box list
    ArrayList userIDFilterselectedValues = null ;
    // Same handling as the priority filter: the session string is split on '$' and passed on for
    // reselection.
    string userIDFilterSelectedValuesInSession = GetFromSession(this.userIDFilter);
    if (userIDFilterSelectedValuesInSession != null) {
        char[] delimiters = new char[1];
   delimiters[0] = '$';
        string[] userIDFilterItems = userIDFilterSelectedValuesInSession.Split(delimiters);
        userIDFilterselectedValues = new ArrayList();
        foreach (string item in userIDFilterItems) {
        userIDFilterselectedValues.Add(item);
    }
    }
    // At most 500 users are loaded into the user filter list.
    this.PopulateuserIDFilter(BaseClasses.Utils.MiscUtils.GetSelectedValueList(this.userIDFilter, userIDFilterselectedValues), 500);
	
    
    // Populate the Assigned drop-down list
    if (this.DataSource.AssignedSpecified)
      this.PopulateAssignedDropDownList(this.DataSource.Assigned.ToString(), 100);
    else if (!this.DataSource.IsCreated)
      this.PopulateAssignedDropDownList(BugsSummaryTable.Assigned.DefaultValue, 100);
    else
      this.PopulateAssignedDropDownList(null, 100);
      
    // Populate the BugId field
    if (this.DataSource.BugIdSpecified)
    {
      // BugId is shown in a Literal, so the formatted value is HTML-encoded first. Long values are
      // then shortened: the encoded text is cut to 100 characters, run through
      // EncodeStringForHtmlDisplay and suffixed with "...". A 120-character value, for example,
      // shows its first 100 characters followed by "...".
      string BugIdText = this.DataSource.Format(BugsSummaryTable.BugId);

      // Constrain the text to 100 characters.
      BugIdText = System.Web.HttpUtility.HtmlEncode(BugIdText);
      // HtmlEncode returns null for null input, which is why the length logic is guarded.
      if (BugIdText != null)
  {
        int BugIdMaxLength = BugIdText.Length;
        if (BugIdMaxLength > 100)
        BugIdMaxLength = 100;

        // BugIdMaxLength equals 100 whenever the encoded text has at least 100 characters. A value
        // of exactly 100 characters therefore also gets "..." appended.
        if (BugIdMaxLength == 100)
        {
          BugIdText = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(BugIdText.Substring(0, BugIdMaxLength));
          BugIdText += "...";
        }
      }

      this.BugId.Text = BugIdText;
    }
    else
      this.BugId.Text = BugsSummaryTable.BugId.Format(BugsSummaryTable.BugId.DefaultValue);
    // An empty Literal renders nothing; "&nbsp;" keeps the cell from collapsing.
    if (this.BugId.Text == null || this.BugId.Text.Trim().Length == 0)
      this.BugId.Text = "&nbsp;";
          
    // The date box gets client-side focus and blur handlers. Both receive the current culture's
    // short date pattern with single quotes removed and lowercased; "M/d/yyyy", for example,
    // becomes "m/d/yyyy".
    Date1.Attributes.Add("onfocus", "toggleEnableDisableDateFormatter(this, '" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + "');");
    Date1.Attributes.Add("onblur", "presubmitDateValidation(this, '" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + "');");
    // Populate the Date field
    if (this.DataSource.Date0Specified)
    {
      // The Date0 column is shown in the Date1 text box, and GetUIData parses Date1 back into
      // Date0. Unset values show the column's formatted default.
      string Date0Text = this.DataSource.Format(BugsSummaryTable.Date0);

      this.Date1.Text = Date0Text;
    }
    else
      this.Date1.Text = BugsSummaryTable.Date0.Format(BugsSummaryTable.Date0.DefaultValue);
          
    // Populate the Description field
    if (this.DataSource.DescriptionSpecified)
    {
      string DescriptionText = this.DataSource.Format(BugsSummaryTable.Description);

      this.Description.Text = DescriptionText;
    }
    else
      this.Description.Text = BugsSummaryTable.Description.Format(BugsSummaryTable.Description.DefaultValue);
          
    // Populate the Environment field
    if (this.DataSource.EnvironmentSpecified)
    {
      string EnvironmentText = this.DataSource.Format(BugsSummaryTable.Environment);

      this.Environment.Text = EnvironmentText;
    }
    else
      this.Environment.Text = BugsSummaryTable.Environment.Format(BugsSummaryTable.Environment.DefaultValue);
          
    // Populate the FixedBy drop-down list
    if (this.DataSource.FixedBySpecified)
      this.PopulateFixedByDropDownList(this.DataSource.FixedBy.ToString(), 100);
    else if (!this.DataSource.IsCreated)
      this.PopulateFixedByDropDownList(BugsSummaryTable.FixedBy.DefaultValue, 100);
    else
      this.PopulateFixedByDropDownList(null, 100);
      
    // Populate the Note field
    if (this.DataSource.NoteSpecified)
    {
      // The Note editor takes its text through Value rather than Text.
      string NoteText = this.DataSource.Format(BugsSummaryTable.Note);

      this.Note.Value = NoteText;
				// The editor's DefaultLanguage is set to the current UI culture in both branches,
				// so it follows the request's culture whether or not the record has a note.
				Note.DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
    }
    else
		{
				Note.DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
			
				this.Note.Value = BugsSummaryTable.Note.Format(BugsSummaryTable.Note.DefaultValue);
		}
      
    // Populate the PriorityID drop-down list
    if (this.DataSource.PriorityIDSpecified)
      this.PopulatePriorityIDDropDownList(this.DataSource.PriorityID.ToString(), 100);
    else if (!this.DataSource.IsCreated)
      this.PopulatePriorityIDDropDownList(BugsSummaryTable.PriorityID.DefaultValue, 100);
    else
      this.PopulatePriorityIDDropDownList(null, 100);
      
    // Populate the StatusID drop-down list
    if (this.DataSource.StatusIDSpecified)
      this.PopulateStatusIDDropDownList(this.DataSource.StatusID.ToString(), 100);
    else if (!this.DataSource.IsCreated)
      this.PopulateStatusIDDropDownList(BugsSummaryTable.StatusID.DefaultValue, 100);
    else
      this.PopulateStatusIDDropDownList(null, 100);
      
    // Populate the StepsToReproduce field
    if (this.DataSource.StepsToReproduceSpecified)
    {
      string StepsToReproduceText = this.DataSource.Format(BugsSummaryTable.StepsToReproduce);

      this.StepsToReproduce.Text = StepsToReproduceText;
    }
    else
      this.StepsToReproduce.Text = BugsSummaryTable.StepsToReproduce.Format(BugsSummaryTable.StepsToReproduce.DefaultValue);
          
    // Populate UserId with the current user's ID
    this.UserId1.Text = Page.SystemUtils.GetUserID();
      
    // Setting the IsNewRecord flag
    this.IsNewRecord = true;
    // Once the record exists in the database, IsNewRecord is cleared and its key XML is kept in
    // view state through RecordUniqueId. SaveData, Delete and GetRecord depend on that key on
    // later postbacks.
    if (this.DataSource.IsCreated)
    {
      this.IsNewRecord = false;
      this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
    }
  }
  
  /// <summary>
  /// Enables the paging buttons from PageIndex and TotalPages and shows a 1-based page number. For
  /// example, PageIndex 0 of 3 disables First and Previous and shows "1" of "3". With TotalPages 0,
  /// Last and Next are forced off and the current page shows "0".
  /// </summary>
  protected virtual void BindPaginationControls()
  {
    // Setup the pagination controls.
    this.BugsSummaryPagination.FirstPage.Enabled = this.PageIndex != 0;
    // With TotalPages 0 this comparison is against -1 and would leave Last enabled, so the zero
    // case is handled separately right after.
    this.BugsSummaryPagination.LastPage.Enabled = this.PageIndex != this.TotalPages - 1;
    if (this.TotalPages == 0)
      this.BugsSummaryPagination.LastPage.Enabled = false;
    this.BugsSummaryPagination.NextPage.Enabled = this.PageIndex != this.TotalPages - 1;
    if (this.TotalPages == 0)
      this.BugsSummaryPagination.NextPage.Enabled = false;
    this.BugsSummaryPagination.PreviousPage.Enabled = this.PageIndex != 0;

    // The page number is shown 1-based; for example, PageIndex 2 is displayed as "3".
    if (this.TotalPages > 0)
      this.BugsSummaryPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
    else
      this.BugsSummaryPagination.CurrentPage.Text = "0";
    this.BugsSummaryPagination.TotalPages.Text = this.TotalPages.ToString();
  }
  
  ///<summary>
  ///  This function takes the data from the controls and populates the data source.
  ///</summary>
  public virtual void SaveData()
  {
    // The record is reread from the database by the key held in view state, so the checksum
    // comparison uses the row's current state. When no key is known, LoadData is run again to
    // obtain DataSource.
    if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
      this.DataSource = BugsSummaryTable.GetRecord(this.RecordUniqueId, true);
    else
      LoadData();

    // Make sure no other user has updated this record in the meantime.
    if (this.DataSource.GetCheckSumValue() != null && CheckSum != null && CheckSum != this.DataSource.GetCheckSumValue().Value)
      throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "testing"));
    // Call Validate that can be overridden to do a custom validation.
    this.Validate();
    // Validate has run before this point, so it sees DataSource as loaded rather than with the
    // user's edits. GetUIData then copies each control's value into DataSource.
    GetUIData();
    
    // Save is skipped when parsing changed no value. The flags that follow are still set, so
    // PreRender reloads and rebinds either way.
    if (this.DataSource.IsAnyValueChanged)
      this.DataSource.Save();
      
    // DataChanged and ResetData make Control_PreRender call LoadData and DataBind. Because the
    // checksum is cleared, DataBind captures a fresh one from the saved row.
    this.DataChanged = true;
    this.ResetData = true;
    this.CheckSum = ""; // At the end of save we don't want to save the checksum.
  }
  
  public virtual void GetUIData()
  {
    // Dropdown values are read through GetValueSelectedPageRequest, and text boxes through Text.
    // The Date1 box maps to the Date0 column and UserId1 maps to UserId0.
    this.DataSource.Parse(BaseClasses.Utils.MiscUtils.GetValueSelectedPageRequest(Assigned), BugsSummaryTable.Assigned);
    this.DataSource.Parse(this.Date1.Text, BugsSummaryTable.Date0);
    this.DataSource.Parse(this.Description.Text, BugsSummaryTable.Description);
    this.DataSource.Parse(this.Environment.Text, BugsSummaryTable.Environment);
    this.DataSource.Parse(BaseClasses.Utils.MiscUtils.GetValueSelectedPageRequest(FixedBy), BugsSummaryTable.FixedBy);
    // The attachment column is parsed only when a file with a name and non-zero length was posted.
    // Saving without a new upload therefore does not parse a value into ImageAttachment.
    if (ImageAttachment.PostedFile != null && ImageAttachment.PostedFile.FileName.Length > 0 && ImageAttachment.PostedFile.ContentLength > 0)
      this.DataSource.Parse(BaseClasses.Utils.MiscUtils.GetFileContent(ImageAttachment.PostedFile), BugsSummaryTable.ImageAttachment);
    this.DataSource.Parse(this.Note.Value, BugsSummaryTable.Note);
    this.DataSource.Parse(BaseClasses.Utils.MiscUtils.GetValueSelectedPageRequest(PriorityID), BugsSummaryTable.PriorityID);
    this.DataSource.Parse(BaseClasses.Utils.MiscUtils.GetValueSelectedPageRequest(StatusID), BugsSummaryTable.StatusID);
    this.DataSource.Parse(this.StepsToReproduce.Text, BugsSummaryTable.StepsToReproduce);
    // UserId1 is a Literal that DataBind fills with the current user's ID. Its text is
    // HTML-decoded and parsed into UserId0 on every save.
    this.DataSource.Parse(HttpUtility.HtmlDecode(this.UserId1.Text), BugsSummaryTable.UserId0);
  }
  
   
   
  ///<summary>
  ///  This function creates the order by for the dataset based on the user's actions. The order by clause is maintained in session.
  ///</summary>
  public virtual BaseClasses.Data.OrderBy CreateOrderBy()
  {
    // The order is simply CurrentSortOrder. Overriding this method is the way to change how
    // records are sorted when paging.
    return CurrentSortOrder;
  }

  ///<summary>
  ///  This function creates the where clause for the dataset based on the user's actions.
  ///</summary>
  public virtual BaseClasses.Data.WhereClause CreateWhereClause()
  {
// Using the Search Area:
    BugsSummaryTable.Instance.InnerFilter = null;
    // AND-combines three parts: a text search OR'ed over Description and Environment, an OR of the
    // selected priority values, and an OR of the selected user values. When none of the three has
    // a current value or a session copy, RunQuery is set false and LoadData shows an empty record.
    BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();
    
    if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.BugsSummarySearchArea)) {
      // A leading or trailing "..." is removed from the search box itself before searching.
      // FormatSuggestions adds these markers to autocomplete suggestions, so picking "...login
      // fails" searches for "login fails".
      if (this.BugsSummarySearchArea.Text.StartsWith("...")) this.BugsSummarySearchArea.Text = this.BugsSummarySearchArea.Text.Substring(3, this.BugsSummarySearchArea.Text.Length - 3);
      if (this.BugsSummarySearchArea.Text.EndsWith("...")) this.BugsSummarySearchArea.Text = this.BugsSummarySearchArea.Text.Substring(0, this.BugsSummarySearchArea.Text.Length - 3);
      
      // The value is checked again because stripping can leave nothing; for example, a box
      // containing only "..." ends up empty.
      if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.BugsSummarySearchArea)) 	{
        BaseClasses.Data.WhereClause wcBugsSummarySearchArea= new BaseClasses.Data.WhereClause();
        // The value comes from GetSelectedValue, with the session copy passed as a second
        // argument. The Contains conditions are OR'ed across both columns, so "timeout" matches a
        // bug whose Description or Environment contains it.
        wcBugsSummarySearchArea.iOR(BaseBugsSummaryTable.Description, BaseClasses.Data.BaseFilter.ComparisonOperator.Contains, BaseClasses.Utils.MiscUtils.GetSelectedValue(this.BugsSummarySearchArea, GetFromSession(this.BugsSummarySearchArea)), true, false);
        wcBugsSummarySearchArea.iOR(BaseBugsSummaryTable.Environment, BaseClasses.Data.BaseFilter.ComparisonOperator.Contains, BaseClasses.Utils.MiscUtils.GetSelectedValue(this.BugsSummarySearchArea, GetFromSession(this.BugsSummarySearchArea)), true, false);
        wc.iAND(wcBugsSummarySearchArea);
                  }
              }
// Using the PriorityIDFilter Filter Panel:
    if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.PriorityIDFilter)) {
      BaseClasses.Data.WhereClause wcPriorityIDFilter= new BaseClasses.Data.WhereClause();
      // Selected items are counted first. When the "--ANY--" or "--PLEASE_SELECT--" placeholder is
      // chosen together with real values, the placeholder is deselected on the control itself, so
      // only the real values take part. A placeholder that is the only selection is left as it is.
      int wcPriorityIDFilterItemCounter = 0;
      foreach (ListItem item in this.PriorityIDFilter.Items) {
      if (item.Selected) {
        wcPriorityIDFilterItemCounter++;
      }
      }
      foreach (ListItem item in this.PriorityIDFilter.Items) {             
        if (item.Selected) {
          if (item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--") {
            if (wcPriorityIDFilterItemCounter > 1) {
              item.Selected = false;
            }    
          }      
        }     
        
        if (item.Selected) {
          // Each selected value that remains becomes an equality, and these are OR'ed together.
          // For example, values 2 and 5 give PriorityID = 2 OR PriorityID = 5, which is then
          // AND'ed into wc.
          wcPriorityIDFilter.iOR(BaseBugsSummaryTable.PriorityID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, item.Value, false, false);
        }
      }
      wc.iAND(wcPriorityIDFilter);
    }
// Using the userIDFilter Filter Panel:
    if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.userIDFilter)) {
      // Applies the same placeholder handling and OR of equalities to the selected users, matched
      // against UserId0.
      BaseClasses.Data.WhereClause wcuserIDFilter= new BaseClasses.Data.WhereClause();
      int wcuserIDFilterItemCounter = 0;
      foreach (ListItem item in this.userIDFilter.Items) {
      if (item.Selected) {
        wcuserIDFilterItemCounter++;
      }
      }
      foreach (ListItem item in this.userIDFilter.Items) {             
        if (item.Selected) {
          if (item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--") {
            if (wcuserIDFilterItemCounter > 1) {
              item.Selected = false;
            }    
          }      
        }     
        
        if (item.Selected) {
          wcuserIDFilter.iOR(BaseBugsSummaryTable.UserId0, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, item.Value, false, false);
        }
      }
      wc.iAND(wcuserIDFilter);
    }
    
    
      // Retrieve a record based on a table's primary key field(s) from a custom field passed in through the query string
      bool IsAnyValueSelected = false;
      // A control counts as in use if it has a value now or a saved copy in session.
      if (BaseClasses.Utils.MiscUtils.IsValueSelected(BugsSummarySearchArea) || InSession(BugsSummarySearchArea))
        IsAnyValueSelected = true;
      if (BaseClasses.Utils.MiscUtils.IsValueSelected(PriorityIDFilter) || InSession(PriorityIDFilter))
        IsAnyValueSelected = true;
      if (BaseClasses.Utils.MiscUtils.IsValueSelected(userIDFilter) || InSession(userIDFilter))
        IsAnyValueSelected = true;
      // When any criterion is in use, the clause is returned and RunQuery keeps its default value.
      if (IsAnyValueSelected == true)
        return wc;
      // Without criteria the clause is marked not to run. The "BugsSummary" query string value is
      // still stored in Session["SelectedID"] and added to the clause as a BugId condition.
      wc.RunQuery = false;
      
      string formBugIdString = Page.Request.QueryString["BugsSummary"];
      if (formBugIdString != null && formBugIdString.Length > 0)
  	  {
        Context.Session["SelectedID"] = formBugIdString;
        // The query string value may be an XML key, from which the BugId column value is
        // extracted, or a plain value that is compared as is.
        if (KeyValue.IsXmlKey(formBugIdString)) {
          KeyValue formBugIdKey = KeyValue.XmlToKey(formBugIdString);
          wc.iAND(BaseBugsSummaryTable.BugId, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, formBugIdKey.GetColumnValue(BaseBugsSummaryTable.BugId).ToString());
        }
        else {
          wc.iAND(BaseBugsSummaryTable.BugId, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, formBugIdString);
        }
        return wc;
	  }
      return wc;
  }
  // AutoComplete URL processor
    public virtual BaseClasses.Data.WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators) {
    // Using the Search Area:
      BugsSummaryTable.Instance.InnerFilter = null;
      // Builds the where clause for autocomplete calls, which have no bound controls. The search
      // text arrives as an argument. The filters are read from session keys made of the session
      // id, the app-relative path stored under "AppRelatvieVirtualPath", and
      // "PriorityIDFilter_Ajax" or "userIDFilter_Ajax".
      BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();

      string appRelativePath = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];
      // The text search applies only when the call comes from the BugsSummarySearchArea control.
      if (BaseClasses.Utils.MiscUtils.IsValueSelected(searchText) && fromSearchControl == "BugsSummarySearchArea") {
        string searchStringText = searchText;
        if (searchText.StartsWith("...")) searchStringText = searchText.Substring(3, searchText.Length - 3);
        if (searchText.EndsWith("...")) searchStringText = searchText.Substring(0, searchText.Length - 3);
        // The trimmed searchStringText is what the conditions use, while the check just after
        // tests the untrimmed searchText.
        searchStringText = searchStringText.Trim();
        if (BaseClasses.Utils.MiscUtils.IsValueSelected(searchText)) {
            BaseClasses.Data.WhereClause wcBugsSummarySearchArea= new BaseClasses.Data.WhereClause();
            // In word-start mode, each column matches when it begins with the text or contains the
            // separator string followed by the text. With separators "[^a-zA-Z0-9]" and text
            // "log", for example, the Contains value is "[^a-zA-Z0-9]log".
            if (StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring")) {
              wcBugsSummarySearchArea.iOR(BaseBugsSummaryTable.Description, BaseClasses.Data.BaseFilter.ComparisonOperator.BeginsWith, searchStringText, true, false);
              wcBugsSummarySearchArea.iOR(BaseBugsSummaryTable.Description, BaseClasses.Data.BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + searchStringText, true, false);
              wcBugsSummarySearchArea.iOR(BaseBugsSummaryTable.Environment, BaseClasses.Data.BaseFilter.ComparisonOperator.BeginsWith, searchStringText, true, false);
              wcBugsSummarySearchArea.iOR(BaseBugsSummaryTable.Environment, BaseClasses.Data.BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + searchStringText, true, false);
            }  else {
              // In any other mode the search is a plain Contains over both columns.
              wcBugsSummarySearchArea.iOR(BaseBugsSummaryTable.Description, BaseClasses.Data.BaseFilter.ComparisonOperator.Contains, searchStringText, true, false);
              wcBugsSummarySearchArea.iOR(BaseBugsSummaryTable.Environment, BaseClasses.Data.BaseFilter.ComparisonOperator.Contains, searchStringText, true, false);
            }
            wc.iAND(wcBugsSummarySearchArea);
        }
      }
// Using the PriorityIDFilter Filter Panel:
    string wcPriorityIDFilter = (string)System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + appRelativePath + "PriorityIDFilter_Ajax"];
    // Only one value per filter is available here, because Control_Load saved each ListBox's
    // SelectedValue. Each filter therefore becomes a single equality rather than the OR list that
    // CreateWhereClause() builds.
    if (MiscUtils.IsValueSelected(wcPriorityIDFilter)) {
      wc.iAND(BaseBugsSummaryTable.PriorityID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, wcPriorityIDFilter, false, false);
    }
// Using the userIDFilter Filter Panel:
    string wcuserIDFilter = (string)System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + appRelativePath + "userIDFilter_Ajax"];
    if (MiscUtils.IsValueSelected(wcuserIDFilter)) {
      wc.iAND(BaseBugsSummaryTable.UserId0, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, wcuserIDFilter, false, false);
    }
    return wc;
  }
  
  // AutoComplete list processor
  public virtual string[] GetAutoCompletionList_BugsSummarySearchArea(string prefixText, int count) {
    // Collects up to count distinct suggestions for the search box. It reads matching records in
    // pages of 100, at most 5 pages, checks each record's Description and then its Environment for
    // the prefix, and lets FormatSuggestions build and add the display string. The collected list
    // is sorted before it is returned.
    ArrayList resultList = new ArrayList();
    int wordSearchCounter = 0;
    BaseClasses.Data.WhereClause wc = CreateWhereClause(prefixText , "BugsSummarySearchArea", "WordsStartingWithSearchString", "[^a-zA-Z0-9]");
    // The loop stops once enough suggestions are collected, after 5 pages, or when a page returns
    // fewer than 100 rows.
    while (resultList.Count < count && wordSearchCounter < 5) {
      // wordSearchCounter is the page number, with a page size of 100 and no sort order.
      BugsSummaryRecord[] tmpArray = BaseBugsSummaryTable.GetRecords(wc, null, wordSearchCounter, 100);
      string resultItem = "";
      foreach (BugsSummaryRecord testBugsSummary in tmpArray) {
        if (resultList.Count >= count)
          break;
      
          resultItem = testBugsSummary.Format(BugsSummaryTable.Description);
          // Containment is checked case-insensitively through invariant upper-casing. When a
          // Description suggestion is accepted, continue skips that record's Environment, so one
          // record adds at most one suggestion.
          if (StringUtils.InvariantUCase(resultItem).Contains(StringUtils.InvariantUCase(prefixText))) {
            if (FormatSuggestions(prefixText, resultItem, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList))
              continue;
          }
          resultItem = testBugsSummary.Format(BugsSummaryTable.Environment);
          if (StringUtils.InvariantUCase(resultItem).Contains(StringUtils.InvariantUCase(prefixText))) {
            if (FormatSuggestions(prefixText, resultItem, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList))
              continue;
          }
      }
      // A page with fewer than 100 rows is the last page, so no further pages are read.
      if (tmpArray.Length < 100)
          break;
      wordSearchCounter += 1;
    }
    // The suggestions are sorted with the default string comparer and copied into a string array
    // of the same length.
    resultList.Sort();
    string[] filteredResultsArray = new string[resultList.Count];
    Array.Copy(resultList.ToArray(), filteredResultsArray, resultList.Count);
    return filteredResultsArray;
  }
  
  
  
  public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
  {
      // Turns a matching field value into a suggestion of at most columnLength characters. It adds
      // the suggestion to resultList unless it is already present, and returns true only when it
      // was added. prefixIndex starts as the case-insensitive position of the prefix in the text,
      // or -1 when the prefix is absent.
      int prefixIndex = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
      string suggestionRecord = null;
      bool PatternMatched = false;
      bool outcome = false;
      
      // In word-start mode, with the prefix not at the start, the separator pattern followed by
      // the escaped prefix is searched for. With "Fails on login" and prefix "log", the first
      // regex matches " log" at index 8.
      if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && prefixIndex != 0)  {
          Regex firstRegex=new Regex(AutoTypeAheadWordSeparators+Regex.Escape(prefixText), RegexOptions.IgnoreCase);
          if(firstRegex.IsMatch(resultItem)) {
              prefixIndex = firstRegex.Match(resultItem).Index;
              PatternMatched = true;
          }
          // When the match does not start at a space, the second regex extends it back over the
          // run of non-space characters. With "Fails on re-login", "-log" matches at 11, and
          // "\S*[^a-zA-Z0-9]log" then matches "re-log" at 9.
          if (prefixIndex >= 0 && resultItem[prefixIndex].ToString() != " ")  {
              Regex secondRegex=new Regex("\\S*"+AutoTypeAheadWordSeparators+Regex.Escape(prefixText), RegexOptions.IgnoreCase);
              if(secondRegex.IsMatch(resultItem)) {
                  prefixIndex = secondRegex.Match(resultItem).Index;
                  PatternMatched = true;
              }
          }
      }
      // A suggestion is built only when the prefix sits at the start, a word-start pattern
      // matched, or the mode is "anywhereinstring". A prefix found only mid-word in word-start
      // mode adds nothing and returns false.
      if (prefixIndex == 0 || PatternMatched || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))  {
          // In this display mode the suggestion starts at the match. A "..." prefix is added when
          // the match is not at the start, and a trailing "..." is added when the text must be cut
          // to fit columnLength.
          if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring")) {
              // In "anywhereinstring" mode the start moves back to the beginning of the non-space
              // run that contains the prefix.
              Regex wordStartRegex = new Regex("\\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
              if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && wordStartRegex.IsMatch(resultItem)) {
                  prefixIndex = wordStartRegex.Match(resultItem).Index;
                  PatternMatched = true;
              }
              // Worked examples with columnLength 50: for "Fails on login" at index 8, 14 - 8 = 6
              // fits, giving "...login". An 80-character text matched at 0 gives its first 47
              // characters plus "...". A 100-character text matched at 10 gives "..." plus 44
              // characters plus "...".
              if (resultItem.Length - prefixIndex <= columnLength) {
                  if (prefixIndex == 0)
                      suggestionRecord = resultItem;
                  else
                      suggestionRecord = "..." + resultItem.Substring(prefixIndex, resultItem.Length - prefixIndex);
              }
              else if (prefixIndex == 0)
                  suggestionRecord = resultItem.Substring(prefixIndex, columnLength - 3) + "...";
              else
                  suggestionRecord = "..." + resultItem.Substring(prefixIndex, columnLength - 6) + "...";
          }
          else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring")) {
              // This mode centres a columnLength window on the match, using halfLength 25 for 50.
              // For a 120-character text matched at 60, the result is "..." plus characters 35 to
              // 84 plus "...".
              int halfLength = columnLength / 2;
              if (resultItem.Length <= columnLength)
                  suggestionRecord = resultItem;
              else if (prefixIndex + prefixText.Length == columnLength)
                  suggestionRecord = resultItem.Substring(0, columnLength) + "...";
              else if (resultItem.Length - prefixIndex < (columnLength - halfLength))
                  suggestionRecord = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
              else if (prefixIndex <= halfLength)
                  suggestionRecord = resultItem.Substring(0, columnLength) + "...";
              else
                  suggestionRecord = "..." + resultItem.Substring(prefixIndex - halfLength, columnLength) + "...";
          }
          else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring")) {
              // This mode moves prefixIndex to the first whitespace after the match start, or to
              // the end of the text, and shows the text up to there, trimmed from the left to fit.
              // For "Fails on login" matched at 8, there is no later whitespace, so the whole
              // 14-character text is used.
              Regex whitespaceRegex = new Regex("\\s", RegexOptions.IgnoreCase);
              if (whitespaceRegex.IsMatch(resultItem, prefixIndex + 1))
                  prefixIndex = whitespaceRegex.Match(resultItem, prefixIndex + 1).Index;
              else
                  prefixIndex = resultItem.Length;
              // This guard keeps the end index inside the text before the Substring calls that
              // follow.
              if (prefixIndex > resultItem.Length)
                  prefixIndex = resultItem.Length;
              if (prefixIndex <= columnLength) {
                  if (prefixIndex == resultItem.Length)
                      suggestionRecord = resultItem.Substring(0, prefixIndex);
                  else
                      suggestionRecord = resultItem.Substring(0, prefixIndex) + "...";
              }
              else if (prefixIndex == resultItem.Length)
                  suggestionRecord = "..." + resultItem.Substring(prefixIndex - (columnLength - 3), columnLength - 3);
              else
                  suggestionRecord = "..." + resultItem.Substring(prefixIndex - (columnLength - 6), columnLength - 6) + "...";
          }

          // The suggestion is narrowed to the line containing the prefix. It is cut at the first
          // line break after the match, keeping a trailing "..." if one was present. matchIndex
          // falls back to 0 when the shortened text no longer contains the prefix.
          int matchIndex = suggestionRecord.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
          if (matchIndex < 0) matchIndex = 0;
          Regex rgx = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
          int StopIndex = -1;
          if (rgx.IsMatch(suggestionRecord, matchIndex))
              StopIndex = rgx.Match(suggestionRecord, matchIndex).Index;
          if (StopIndex > -1) {
              if (suggestionRecord.EndsWith("..."))
                  suggestionRecord = suggestionRecord.Substring(0, StopIndex) + "...";
              else
                  suggestionRecord = suggestionRecord.Substring(0, StopIndex);
          }
          // This right-to-left search starting at matchIndex finds the last line break before the
          // match. The text after that break is kept, with the leading "..." restored if one was
          // present.
          Regex rgx2 = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
          int StartIndex = -1;
          if (rgx2.IsMatch(suggestionRecord, matchIndex))
              StartIndex = rgx2.Match(suggestionRecord, matchIndex).Index;
          if (StartIndex > -1) {
              if (suggestionRecord.StartsWith("..."))
                  suggestionRecord = "..." + suggestionRecord.Substring(StartIndex + rgx2.Match(suggestionRecord, matchIndex).Length);
              else
                  suggestionRecord = suggestionRecord.Substring(StartIndex + rgx2.Match(suggestionRecord, matchIndex).Length);
          }
          // Duplicates are not added, so a second record with identical text returns false. The
          // caller then goes on to try that record's Environment value.
          if (suggestionRecord != null && !resultList.Contains(suggestionRecord)) {
              resultList.Add(suggestionRecord);
              outcome = true;
          }
      }
      return outcome;
  }
  
  // Fill the PriorityIDFilter control on the client.
  protected virtual void PopulatePriorityIDFilter(ArrayList selectedValue, int maxItems)
  {
    
		// Setup the WHERE and the ORDER BY clauses by calling their corresponding methods.
    // Refer to the DataAccessLayer Readme file for more details on using Custom filters.
    WhereClause wherePriorityIDFilter = new WhereClause();

    // Rebuilds the priority filter list from up to maxItems priority levels, sorted by
    // PriorityLevel. It reselects the given values, then inserts an "All" item with value
    // "--ANY--" first and selects it when nothing else is selected.
    BaseClasses.Data.OrderBy orderByPriorityIDFilter = new BaseClasses.Data.OrderBy(false, true);
    orderByPriorityIDFilter.Add(BasePriorityLevelTable.PriorityLevel, OrderByItem.OrderDir.Asc);

		String noneFoundText = Page.GetResourceValue("Txt:Other", "testing");
		PriorityIDFilter.Items.Clear();
    foreach (PriorityLevelRecord itemValue in BasePriorityLevelTable.GetRecords(wherePriorityIDFilter, orderByPriorityIDFilter, 0, maxItems))
    {
      // Create the item and add to the list.
      string cvalue = null;
      // A row without a PriorityID is shown with the "Txt:Other" resource text and a null value.
      string fvalue = noneFoundText;
			if (itemValue.PriorityIDSpecified)
			{
				cvalue = itemValue.PriorityID.ToString();
				fvalue = itemValue.Format(BasePriorityLevelTable.PriorityLevel);
			}

      ListItem item = new ListItem(fvalue, cvalue);
      // ListItem equality compares both text and value, so an identical pair is listed only once.
      if (PriorityIDFilter.Items.IndexOf(item) < 0)
        PriorityIDFilter.Items.Add(item);
    }

    // Selection happens before the "--ANY--" item exists, so a saved "--ANY--" value cannot be
    // reselected at this point.
    BaseClasses.Utils.MiscUtils.SetSelectedValue(PriorityIDFilter, selectedValue);
    
    PriorityIDFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "testing"), "--ANY--"));
    // A ListBox with nothing selected returns an empty SelectedValue, in which case "--ANY--"
    // becomes the selection.
    if (PriorityIDFilter.SelectedValue == null || PriorityIDFilter.SelectedValue.Trim() == "")
      PriorityIDFilter.SelectedValue = "--ANY--";
      
  }
  
  // Fill the userIDFilter control on the client.
  protected virtual void PopulateuserIDFilter(ArrayList selectedValue, int maxItems)
  {
    
		// Setup the WHERE and the ORDER BY clauses by calling their corresponding methods.
    // Refer to the DataAccessLayer Readme file for more details on using Custom filters.
    WhereClause whereuserIDFilter = new WhereClause();

    // Builds the user filter in the same way, from up to maxItems users sorted by LastName,
    // showing LastName with UserId0 as the value.
    BaseClasses.Data.OrderBy orderByuserIDFilter = new BaseClasses.Data.OrderBy(false, true);
    orderByuserIDFilter.Add(BaseUsersTable.LastName, OrderByItem.OrderDir.Asc);

		String noneFoundText = Page.GetResourceValue("Txt:Other", "testing");
		userIDFilter.Items.Clear();
    foreach (UsersRecord itemValue in BaseUsersTable.GetRecords(whereuserIDFilter, orderByuserIDFilter, 0, maxItems))
    {
      // Create the item and add to the list.
      string cvalue = null;
      string fvalue = noneFoundText;
			if (itemValue.UserId0Specified)
			{
				cvalue = itemValue.UserId0.ToString();
				fvalue = itemValue.Format(BaseUsersTable.LastName);
			}

      ListItem item = new ListItem(fvalue, cvalue);
      if (userIDFilter.Items.IndexOf(item) < 0)
        userIDFilter.Items.Add(item);
    }

    BaseClasses.Utils.MiscUtils.SetSelectedValue(userIDFilter, selectedValue);
    
    userIDFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "testing"), "--ANY--"));
    if (userIDFilter.SelectedValue == null || userIDFilter.SelectedValue.Trim() == "")
      userIDFilter.SelectedValue = "--ANY--";
      
  }
  
  public virtual BaseClasses.Data.WhereClause CreateWhereClause_BugsSummarySearchArea()
  { 
    // Builds the priority and user filter conditions the same way CreateWhereClause does, but
    // without the search text. Like that method, it deselects placeholder items on the controls
    // when real values are also chosen.
    WhereClause wc = new WhereClause();
    if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.PriorityIDFilter)) {
      WhereClause wcPriorityIDFilter= new WhereClause();
      int wcPriorityIDFilterItemCounter = 0;
      foreach (ListItem item in this.PriorityIDFilter.Items) {
      if (item.Selected) {
        wcPriorityIDFilterItemCounter++;
      }
      }
      foreach (ListItem item in this.PriorityIDFilter.Items) {             
        if (item.Selected) {
          if (item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--") {
            if (wcPriorityIDFilterItemCounter > 1) {
              item.Selected = false;
            }    
          }      
        }     
        
        if (item.Selected) {
          wcPriorityIDFilter.iOR(BaseBugsSummaryTable.PriorityID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, item.Value, false, false);
        }
      }
      wc.iAND(wcPriorityIDFilter);
    }
    if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.userIDFilter)) {
      WhereClause wcuserIDFilter= new WhereClause();
      int wcuserIDFilterItemCounter = 0;
      foreach (ListItem item in this.userIDFilter.Items) {
      if (item.Selected) {
        wcuserIDFilterItemCounter++;
      }
      }
      foreach (ListItem item in this.userIDFilter.Items) {             
        if (item.Selected) {
          if (item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--") {
            if (wcuserIDFilterItemCounter > 1) {
              item.Selected = false;
            }    
          }      
        }     
        
        if (item.Selected) {
          wcuserIDFilter.iOR(BaseBugsSummaryTable.UserId0, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, item.Value, false, false);
        }
      }
      wc.iAND(wcuserIDFilter);
    }

    return wc;
  }
  public virtual BaseClasses.Data.WhereClause CreateWhereClause_PriorityIDFilter()
  { 
    // Combines the search text and user filter conditions and leaves out the priority filter. It
    // also strips "..." from the search box text in place.
    WhereClause wc = new WhereClause();
    if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.BugsSummarySearchArea)) {
      if (this.BugsSummarySearchArea.Text.StartsWith("...")) this.BugsSummarySearchArea.Text = this.BugsSummarySearchArea.Text.Substring(3, this.BugsSummarySearchArea.Text.Length - 3);
      if (this.BugsSummarySearchArea.Text.EndsWith("...")) this.BugsSummarySearchArea.Text = this.BugsSummarySearchArea.Text.Substring(0, this.BugsSummarySearchArea.Text.Length - 3);
      if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.BugsSummarySearchArea)) {
        WhereClause wcBugsSummarySearchArea= new WhereClause();
        wcBugsSummarySearchArea.iOR(BaseBugsSummaryTable.Description, BaseClasses.Data.BaseFilter.ComparisonOperator.Contains, BaseClasses.Utils.MiscUtils.GetSelectedValue(this.BugsSummarySearchArea, GetFromSession(this.BugsSummarySearchArea)), true, false);
        wcBugsSummarySearchArea.iOR(BaseBugsSummaryTable.Environment, BaseClasses.Data.BaseFilter.ComparisonOperator.Contains, BaseClasses.Utils.MiscUtils.GetSelectedValue(this.BugsSummarySearchArea, GetFromSession(this.BugsSummarySearchArea)), true, false);
        wc.iAND(wcBugsSummarySearchArea);
      }
    }
    if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.userIDFilter)) {
      WhereClause wcuserIDFilter= new WhereClause();
      int wcuserIDFilterItemCounter = 0;
      foreach (ListItem item in this.userIDFilter.Items) {
      if (item.Selected) {
        wcuserIDFilterItemCounter++;
      }
      }
      foreach (ListItem item in this.userIDFilter.Items) {             
        if (item.Selected) {
          if (item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--") {
            if (wcuserIDFilterItemCounter > 1) {
              item.Selected = false;
            }    
          }      
        }     
        
        if (item.Selected) {
          wcuserIDFilter.iOR(BaseBugsSummaryTable.UserId0, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, item.Value, false, false);
        }
      }
      wc.iAND(wcuserIDFilter);
    }

    return wc;
  }
  public virtual BaseClasses.Data.WhereClause CreateWhereClause_userIDFilter()
  { 
    // Combines the search text and priority filter conditions and leaves out the user filter, with
    // the same in-place "..." stripping.
    WhereClause wc = new WhereClause();
    if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.BugsSummarySearchArea)) {
      if (this.BugsSummarySearchArea.Text.StartsWith("...")) this.BugsSummarySearchArea.Text = this.BugsSummarySearchArea.Text.Substring(3, this.BugsSummarySearchArea.Text.Length - 3);
      if (this.BugsSummarySearchArea.Text.EndsWith("...")) this.BugsSummarySearchArea.Text = this.BugsSummarySearchArea.Text.Substring(0, this.BugsSummarySearchArea.Text.Length - 3);
      if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.BugsSummarySearchArea)) {
        WhereClause wcBugsSummarySearchArea= new WhereClause();
        wcBugsSummarySearchArea.iOR(BaseBugsSummaryTable.Description, BaseClasses.Data.BaseFilter.ComparisonOperator.Contains, BaseClasses.Utils.MiscUtils.GetSelectedValue(this.BugsSummarySearchArea, GetFromSession(this.BugsSummarySearchArea)), true, false);
        wcBugsSummarySearchArea.iOR(BaseBugsSummaryTable.Environment, BaseClasses.Data.BaseFilter.ComparisonOperator.Contains, BaseClasses.Utils.MiscUtils.GetSelectedValue(this.BugsSummarySearchArea, GetFromSession(this.BugsSummarySearchArea)), true, false);
        wc.iAND(wcBugsSummarySearchArea);
      }
    }
    if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.PriorityIDFilter)) {
      WhereClause wcPriorityIDFilter= new WhereClause();
      int wcPriorityIDFilterItemCounter = 0;
      foreach (ListItem item in this.PriorityIDFilter.Items) {
      if (item.Selected) {
        wcPriorityIDFilterItemCounter++;
      }
      }
      foreach (ListItem item in this.PriorityIDFilter.Items) {             
        if (item.Selected) {
          if (item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--") {
            if (wcPriorityIDFilterItemCounter > 1) {
              item.Selected = false;
            }    
          }      
        }     
        
        if (item.Selected) {
          wcPriorityIDFilter.iOR(BaseBugsSummaryTable.PriorityID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, item.Value, false, false);
        }
      }
      wc.iAND(wcPriorityIDFilter);
    }

    return wc;
  }
  // This method is called to onetime validate the data that has been entered by the user. This method must
  // be overridden in the BugsSummaryRecordControl class with a custom function which validates the controls fields.
  // There is no guarantee that the DataSource has been updated with the values enterred by the user
  public virtual void Validate()
  {
    
    // Customize field validation here. To cancel saving
    // this record, throw a new Exception here.
  }
  
  
  // This method deletes the current record from the datasource
  public virtual void Delete()
  {  
    // A new record has nothing stored, so there is nothing to delete. Otherwise the key XML kept
    // in RecordUniqueId is parsed and that row is deleted.
    if (this.IsNewRecord) {
      return;
    }
    KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
    BaseBugsSummaryTable.DeleteRecord(pk);    
  }
  
  private void Control_PreRender(object sender, System.EventArgs e)
  {
    // This is the single reload point for the control. Inside a transaction it reloads and rebinds
    // when a handler set DataChanged or ResetData or the page reports a refresh. An exception here
    // becomes a script alert.
    try {
      DbUtils.StartTransaction();
      
      // When a handler has set ErrorOnPage, no reload happens, so the controls keep the values the
      // user posted, for example after a failed save.
      if (!Page.ErrorOnPage && (Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
        this.LoadData();
        this.DataBind();
      }
    }
    catch (Exception ex) {
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally {
      DbUtils.EndTransaction();
    }
  }

  protected override void SaveControlsToSession()
  {
    // Stores the search text, each filter's selections joined as "$v1$v2" (leading "$" included),
    // the sort order as XML and the page index. Control_Init and DataBind read these back. An
    // empty or null selection list is stored as "".
    base.SaveControlsToSession();
    
    // Save filter controls to values to session.
    this.SaveToSession(this.BugsSummarySearchArea, this.BugsSummarySearchArea.Text);
    // GetSelectedValueList with a null second argument supplies the currently selected values of
    // the list.
    ArrayList PriorityIDFilterselectedValues = BaseClasses.Utils.MiscUtils.GetSelectedValueList(this.PriorityIDFilter, null);
    string PriorityIDFilterValues = "";
    if (PriorityIDFilterselectedValues != null) {
        foreach (string item in PriorityIDFilterselectedValues)
            PriorityIDFilterValues = PriorityIDFilterValues + "$" + item;
    }
    this.SaveToSession(this.PriorityIDFilter, PriorityIDFilterValues);
    ArrayList userIDFilterselectedValues = BaseClasses.Utils.MiscUtils.GetSelectedValueList(this.userIDFilter, null);
    string userIDFilterValues = "";
    if (userIDFilterselectedValues != null) {
        foreach (string item in userIDFilterselectedValues)
            userIDFilterValues = userIDFilterValues + "$" + item;
    }
    this.SaveToSession(this.userIDFilter, userIDFilterValues);

    // Save table control properties to the session.
    if (this.CurrentSortOrder != null)
      this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
    // The page index is stored as text, and Control_Init reads it back with Convert.ToInt32.
    this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
  }

  protected void SaveControlsToSession_Ajax()
  {
     // Save filter controls to session.
     this.SaveToSession("BugsSummarySearchArea_Ajax", this.BugsSummarySearchArea.Text);
     // A ListBox's SelectedValue is the value of its first selected item, so autocomplete
     // filtering uses only one value per list.
     this.SaveToSession("PriorityIDFilter_Ajax", this.PriorityIDFilter.SelectedValue);
     this.SaveToSession("userIDFilter_Ajax", this.userIDFilter.SelectedValue);
     // The app-relative path is stored for the autocomplete CreateWhereClause, which uses it when
     // building its session keys.
     HttpContext.Current.Session["AppRelatvieVirtualPath"] = Page.AppRelativeVirtualPath;
  }
  
  protected override void ClearControlsFromSession()
  {
    // Removes the saved search text, filter selections and page index. Control_Init calls this
    // right after reading them.
    base.ClearControlsFromSession();
    
    // Clear filter controls values from session.
    this.RemoveFromSession(this.BugsSummarySearchArea);
    this.RemoveFromSession(this.PriorityIDFilter);
    this.RemoveFromSession(this.userIDFilter);

    // Clear table properties from the session.
    this.RemoveFromSession(this, "Page_Index");
  }

  protected override void LoadViewState(object savedState)
  {
    // Restores the values SaveViewState wrote under the same keys. An empty checksum leaves the
    // current one in place. A missing sort order becomes a fresh OrderBy(true, true).
    // RecordUniqueId lives directly in ViewState and needs no step here.
    base.LoadViewState(savedState);
    string checkSum = (string)this.ViewState["CheckSum"];
    if (checkSum != null && checkSum.Length > 0) this.CheckSum = checkSum;
    string isNewRecord = (string)ViewState["IsNewRecord"];
    if (isNewRecord != null && isNewRecord.Length > 0)
      this.IsNewRecord = Boolean.Parse(isNewRecord);
    // Load view state for pagination control.
    string pageIndex = (string)this.ViewState["Page_Index"];
    if (pageIndex != null)
      this.PageIndex = int.Parse(pageIndex);
    string sortExpression = (string)ViewState["BugsSummaryRecordControl_OrderBy"];
    if (sortExpression != null && sortExpression.Length > 0)
      this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(sortExpression);
    else
      this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);
  }

  protected override object SaveViewState()
  {
    // The values are written before base.SaveViewState so that they are included in the saved
    // state. Each is stored as a string and parsed back in LoadViewState.
    ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
    ViewState["CheckSum"] = this.CheckSum;
        ViewState["Page_Index"] = this.PageIndex.ToString();
    if (this.CurrentSortOrder != null)
      ViewState["BugsSummaryRecordControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
    return (base.SaveViewState());
  }

  public virtual void SaveDataOnPage()
  {
    // Saving is skipped when the page reports a refresh.
    if (!Page.IsPageRefresh)
      this.SaveData();
  }
  
  public virtual void BugsSummaryPagination_FirstPage_Click(object sender, ImageClickEventArgs args)
  {
    // Each navigation first saves edits to the current record and then changes PageIndex, and
    // DataChanged makes PreRender load the new record. A failed save rolls back, sets ErrorOnPage
    // so PreRender skips the reload, and shows the message as an alert.
    try {
      DbUtils.StartTransaction();
      this.SaveDataOnPage();
      this.PageIndex = 0;
      this.DataChanged = true;
      Page.CommitTransaction(sender);
    }
    catch (Exception ex) {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally {
      DbUtils.EndTransaction();
    }
  }

  public virtual void BugsSummaryPagination_LastPage_Click(object sender, ImageClickEventArgs args)
  {
    try {
      DbUtils.StartTransaction();
      this.SaveDataOnPage();
      // DisplayLastPage makes LoadData set PageIndex to TotalPages - 1 once it has counted the
      // matches.
      this.DisplayLastPage = true;
      this.DataChanged = true;
      Page.CommitTransaction(sender);
    }
    catch (Exception ex) {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally {
      DbUtils.EndTransaction();
    }
  }

  public virtual void BugsSummaryPagination_NextPage_Click(object sender, ImageClickEventArgs args)
  {
    try {
      DbUtils.StartTransaction();
      this.SaveDataOnPage();
      // The index is not bounded here. LoadData clamps it to the fetched records, so index 7 with
      // 7 records becomes 6.
      this.PageIndex += 1;
      this.DataChanged = true;
      Page.CommitTransaction(sender);
    }
    catch (Exception ex) {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally {
      DbUtils.EndTransaction();
    }
  }

  public virtual void BugsSummaryPagination_PageSizeButton_Click(object sender, EventArgs args)
  {
    try {
      DbUtils.StartTransaction();
      // This handler saves only when a record key is known. The typed page number is 1-based, so
      // "3" gives PageIndex 2. Non-numeric text throws, and the exception is shown as an alert
      // with ErrorOnPage set.
      if (this.RecordUniqueId != null)
        this.SaveDataOnPage();
      this.DataChanged = true;
      this.PageIndex = System.Convert.ToInt32(this.BugsSummaryPagination.CurrentPage.Text) - 1;
      Page.CommitTransaction(sender);
    }
    catch (Exception ex) {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally {
      DbUtils.EndTransaction();
    }
  }
  public virtual void BugsSummaryPagination_PreviousPage_Click(object sender, ImageClickEventArgs args)
  {
    try {
      DbUtils.StartTransaction();
      this.SaveDataOnPage();
      // DataChanged is set here only when the index actually moves. A save that ran through
      // SaveDataOnPage has already set it as well.
      if (this.PageIndex > 0) {
        this.PageIndex -= 1;
        this.DataChanged = true;
      }
      Page.CommitTransaction(sender);
    }
    catch (Exception ex) {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally {
      DbUtils.EndTransaction();
    }
  }

  
  protected virtual void PriorityIDFilter_SelectedIndexChanged(object sender, System.EventArgs args)
  {
    // The handler only marks the data as changed. The new where clause is built from the list's
    // current selection when PreRender runs LoadData.
    this.DataChanged = true;
  }
  protected virtual void userIDFilter_SelectedIndexChanged(object sender, System.EventArgs args)
  {
    this.DataChanged = true;
  }
  
  // The filter's methods for  the Assigned  control
  public virtual BaseClasses.Data.WhereClause CreateWhereClause_AssignedDropDownList()
  {
    // An empty where clause lets the Assigned dropdown list every user, up to maxItems. Overriding
    // this method restricts the choices.
    return (new BaseClasses.Data.WhereClause());
  }
  // The filter's methods for  the FixedBy  control
  public virtual BaseClasses.Data.WhereClause CreateWhereClause_FixedByDropDownList()
  {
    return (new BaseClasses.Data.WhereClause());
  }
  // The filter's methods for  the PriorityID  control
  public virtual BaseClasses.Data.WhereClause CreateWhereClause_PriorityIDDropDownList()
  {
    return (new BaseClasses.Data.WhereClause());
  }
  // The filter's methods for  the StatusID  control
  public virtual BaseClasses.Data.WhereClause CreateWhereClause_StatusIDDropDownList()
  {
    return (new BaseClasses.Data.WhereClause());
  }
  
  // Fill the Assigned list.
  protected virtual void PopulateAssignedDropDownList(string selectedValue, int maxItems)
  {
    // Setup the WHERE and the ORDER BY clauses.
    WhereClause wc = CreateWhereClause_AssignedDropDownList();
    // Lists up to maxItems users sorted by LastName, with UserId0 as value and LastName as text.
    // It then selects selectedValue, first by value and then by its formatted text. If neither
    // matches, the value is inserted as a selected item so a stored ID missing from the list still
    // shows. A "--PLEASE_SELECT--" item always goes first.
    BaseClasses.Data.OrderBy orderBy = new BaseClasses.Data.OrderBy(false, true);
    orderBy.Add(BaseUsersTable.LastName, OrderByItem.OrderDir.Asc);

    // Clear out any values in the list.
    Assigned.Items.Clear();
    foreach(UsersRecord itemValue in BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems)) {
      string value = null;
      // A row without UserId0 is added with null text and a null value.
      string text = null;
      if (itemValue.UserId0Specified)
      {
        value = itemValue.UserId0.ToString();
        text = itemValue.Format(BaseUsersTable.LastName);
      }
      ListItem item = new ListItem(text, value);
      Assigned.Items.Add(item);
    }
    // Worked example: a record assigned to 42, where user 42 is not among the first 100 users,
    // fails both SetSelectedValue calls. The item (Format(42), 42) is then inserted and selected,
    // and it ends up at index 1 after the placeholder.
    if (selectedValue != null && selectedValue.Length > 0 &&
      !BaseClasses.Utils.MiscUtils.SetSelectedValue(Assigned, selectedValue) && 
      !BaseClasses.Utils.MiscUtils.SetSelectedValue(Assigned, BugsSummaryTable.Assigned.Format(selectedValue))) {
        string fvalue = BugsSummaryTable.Assigned.Format(selectedValue);
        ListItem item = new ListItem(fvalue, selectedValue);
        item.Selected = true;
        Assigned.Items.Insert(0, item);
    }
    // The placeholder is inserted last with Insert(0). With no value selected, the dropdown shows
    // this first item.
    Assigned.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "testing"), "--PLEASE_SELECT--"));
  }
  
  // Fill the FixedBy list.
  protected virtual void PopulateFixedByDropDownList(string selectedValue, int maxItems)
  {
    // Setup the WHERE and the ORDER BY clauses.
    WhereClause wc = CreateWhereClause_FixedByDropDownList();
    // Fills FixedBy the same way Assigned is filled, from users sorted by LastName.
    BaseClasses.Data.OrderBy orderBy = new BaseClasses.Data.OrderBy(false, true);
    orderBy.Add(BaseUsersTable.LastName, OrderByItem.OrderDir.Asc);

    // Clear out any values in the list.
    FixedBy.Items.Clear();
    foreach(UsersRecord itemValue in BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems)) {
      string value = null;
      string text = null;
      if (itemValue.UserId0Specified)
      {
        value = itemValue.UserId0.ToString();
        text = itemValue.Format(BaseUsersTable.LastName);
      }
      ListItem item = new ListItem(text, value);
      FixedBy.Items.Add(item);
    }
    if (selectedValue != null && selectedValue.Length > 0 &&
      !BaseClasses.Utils.MiscUtils.SetSelectedValue(FixedBy, selectedValue) && 
      !BaseClasses.Utils.MiscUtils.SetSelectedValue(FixedBy, BugsSummaryTable.FixedBy.Format(selectedValue))) {
        string fvalue = BugsSummaryTable.FixedBy.Format(selectedValue);
        ListItem item = new ListItem(fvalue, selectedValue);
        item.Selected = true;
        FixedBy.Items.Insert(0, item);
    }
    FixedBy.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "testing"), "--PLEASE_SELECT--"));
  }
  
  // Fill the PriorityID list.
  protected virtual void PopulatePriorityIDDropDownList(string selectedValue, int maxItems)
  {
    // Setup the WHERE and the ORDER BY clauses.
    WhereClause wc = CreateWhereClause_PriorityIDDropDownList();
    // Fills PriorityID the same way, from priority levels sorted by PriorityLevel.
    BaseClasses.Data.OrderBy orderBy = new BaseClasses.Data.OrderBy(false, true);
    orderBy.Add(BasePriorityLevelTable.PriorityLevel, OrderByItem.OrderDir.Asc);

    // Clear out any values in the list.
    PriorityID.Items.Clear();
    foreach(PriorityLevelRecord itemValue in BasePriorityLevelTable.GetRecords(wc, orderBy, 0, maxItems)) {
      string value = null;
      string text = null;
      if (itemValue.PriorityIDSpecified)
      {
        value = itemValue.PriorityID.ToString();
        text = itemValue.Format(BasePriorityLevelTable.PriorityLevel);
      }
      ListItem item = new ListItem(text, value);
      PriorityID.Items.Add(item);
    }
    if (selectedValue != null && selectedValue.Length > 0 &&
      !BaseClasses.Utils.MiscUtils.SetSelectedValue(PriorityID, selectedValue) && 
      !BaseClasses.Utils.MiscUtils.SetSelectedValue(PriorityID, BugsSummaryTable.PriorityID.Format(selectedValue))) {
        string fvalue = BugsSummaryTable.PriorityID.Format(selectedValue);
        ListItem item = new ListItem(fvalue, selectedValue);
        item.Selected = true;
        PriorityID.Items.Insert(0, item);
    }
    PriorityID.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "testing"), "--PLEASE_SELECT--"));
  }
  
  // Fill the StatusID list.
  protected virtual void PopulateStatusIDDropDownList(string selectedValue, int maxItems)
  {
    // Setup the WHERE and the ORDER BY clauses.
    WhereClause wc = CreateWhereClause_StatusIDDropDownList();
    // Fills StatusID the same way, from statuses sorted by Status.
    BaseClasses.Data.OrderBy orderBy = new BaseClasses.Data.OrderBy(false, true);
    orderBy.Add(BaseStatusTable.Status, OrderByItem.OrderDir.Asc);

    // Clear out any values in the list.
    StatusID.Items.Clear();
    foreach(StatusRecord itemValue in BaseStatusTable.GetRecords(wc, orderBy, 0, maxItems)) {
      string value = null;
      string text = null;
      if (itemValue.StatusIDSpecified)
      {
        value = itemValue.StatusID.ToString();
        text = itemValue.Format(BaseStatusTable.Status);
      }
      ListItem item = new ListItem(text, value);
      StatusID.Items.Add(item);
    }
    if (selectedValue != null && selectedValue.Length > 0 &&
      !BaseClasses.Utils.MiscUtils.SetSelectedValue(StatusID, selectedValue) && 
      !BaseClasses.Utils.MiscUtils.SetSelectedValue(StatusID, BugsSummaryTable.StatusID.Format(selectedValue))) {
        string fvalue = BugsSummaryTable.StatusID.Format(selectedValue);
        ListItem item = new ListItem(fvalue, selectedValue);
        item.Selected = true;
        StatusID.Items.Insert(0, item);
    }
    StatusID.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "testing"), "--PLEASE_SELECT--"));
  }
  
  public virtual void BugsSummaryCopyButton_Click(object sender, ImageClickEventArgs args) {
    // ModifyRedirectUrl fills the "{PK}" token from the current record. With no record it throws;
    // the exception is caught below, so no redirect happens and an alert is shown.
    string destinationUrl = "../BugsSummary/AddBugsSummaryPage.aspx?BugsSummary={PK}";
    bool shouldRedirect = true;
    try {
      DbUtils.StartTransaction();
      // The URL goes through this control's ModifyRedirectUrl first and the page's afterwards.
      destinationUrl = ModifyRedirectUrl(destinationUrl, "", false);
      destinationUrl = this.Page.ModifyRedirectUrl(destinationUrl, "", false);
      Page.CommitTransaction(sender);
    }
    catch (Exception ex) {
      Page.RollBackTransaction(sender);
      shouldRedirect = false;
      Page.ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally {
      DbUtils.EndTransaction();
    }
    // The redirect runs only after the transaction has ended, and outside the try.
    // ShouldSaveControlsToSession is set first, so the filters and paging state are saved for the
    // next visit.
    if (shouldRedirect) {
      this.Page.ShouldSaveControlsToSession = true;
      this.Page.Response.Redirect(destinationUrl);
    }
  }

  public virtual void BugsSummaryDeleteButton_Click(object sender, ImageClickEventArgs args)
  {
    try {
      DbUtils.StartTransaction();
      // Deleting is skipped on a page refresh. A null GetRecord means nothing is shown, and that
      // becomes an error alert.
      if (!this.Page.IsPageRefresh) {
        if (this.GetRecord() == null){
          throw(new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing")));
        }
        this.Delete();        
        // The flags make PreRender reload. If the deleted record was the last one, LoadData clamps
        // PageIndex to the records that remain.
        this.DataChanged = true;
        this.ResetData = true;
      }
      Page.CommitTransaction(sender);
    }
    catch (Exception ex) {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally {
      DbUtils.EndTransaction();
    }
  }

  public virtual void BugsSummaryNewButton_Click(object sender, ImageClickEventArgs args) {
    string destinationUrl = "../BugsSummary/AddBugsSummaryPage.aspx";
    bool shouldRedirect = true;
    try {
      DbUtils.StartTransaction();
      destinationUrl = ModifyRedirectUrl(destinationUrl, "", false);
      destinationUrl = this.Page.ModifyRedirectUrl(destinationUrl, "", false);
      Page.CommitTransaction(sender);
    }
    catch (Exception ex) {
      Page.RollBackTransaction(sender);
      shouldRedirect = false;
      Page.ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally {
      DbUtils.EndTransaction();
    }
    if (shouldRedirect) {
      this.Page.ShouldSaveControlsToSession = true;
      this.Page.Response.Redirect(destinationUrl);
    }
  }

  public virtual void BugsSummaryRefreshButton_Click(object sender, ImageClickEventArgs args)
  {
    // Refresh only sets ResetData on the page's BugsSummaryRecordControl, which is found by id.
    // That control's PreRender then reloads the record, replacing any unsaved edits.
    try {
      DbUtils.StartTransaction();
      ((BugsSummaryRecordControl)this.Page.FindControlRecursively("BugsSummaryRecordControl")).ResetData = true;
      Page.CommitTransaction(sender);
    }
    catch (Exception ex) {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally {
      DbUtils.EndTransaction();
    }
  }

  public virtual void BugsSummaryResetButton_Click(object sender, ImageClickEventArgs args)
  {
    try {
      DbUtils.StartTransaction();
      // Both filters and the search text are cleared on the controls. The next LoadData builds its
      // where clause without these criteria.
      PriorityIDFilter.ClearSelection();
      userIDFilter.ClearSelection();
      this.BugsSummarySearchArea.Text = "";

      // Forgetting the key means that a later SaveData falls back to LoadData, and that Delete and
      // GetRecord no longer find a stored key.
      this.RecordUniqueId = null;
      this.DataChanged = true;
      Page.CommitTransaction(sender);
    }
    catch (Exception ex) {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally {
      DbUtils.EndTransaction();
    }
  }

  public virtual void BugsSummarySaveButton_Click(object sender, ImageClickEventArgs args)
  {
    try {
      DbUtils.StartTransaction();
      // A checksum mismatch or an exception thrown by Validate rolls back the transaction and
      // appears as an alert. ErrorOnPage keeps the posted values on screen.
      this.SaveDataOnPage();
      Page.CommitTransaction(sender);
    }
    catch (Exception ex) {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally {
      DbUtils.EndTransaction();
    }
  }

  public virtual void BugsSummaryFilterButton_Click(object sender, EventArgs args)
  {
    try {
      DbUtils.StartTransaction();
      // The button only marks the data as changed. The filters and search text are read from the
      // controls when PreRender runs LoadData.
      this.DataChanged = true;
      Page.CommitTransaction(sender);
    }
    catch (Exception ex) {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally {
      DbUtils.EndTransaction();
    }
  }

  public virtual void BugsSummarySearchButton_Click(object sender, EventArgs args)
  {
    try {
      DbUtils.StartTransaction();
      this.DataChanged = true;
      Page.CommitTransaction(sender);
    }
    catch (Exception ex) {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally {
      DbUtils.EndTransaction();
    }
  }

  
  protected virtual void Assigned_SelectedIndexChanged(object sender, System.EventArgs args) {
    //  Rebind the DropDownList in case the data has changed.
    string selectedValue = BaseClasses.Utils.MiscUtils.GetValueSelectedPageRequest(Assigned);
    // Re-applies the posted value after the list is restored on postback. A value found neither by
    // value nor by its formatted text is inserted as a selected item at the top, the same way
    // PopulateAssignedDropDownList handles it.
    if (selectedValue != null && selectedValue.Length > 0 &&
    !BaseClasses.Utils.MiscUtils.SetSelectedValue(Assigned, selectedValue) && 
      !BaseClasses.Utils.MiscUtils.SetSelectedValue(Assigned, BugsSummaryTable.Assigned.Format(selectedValue))) {
      string msg = BugsSummaryTable.Assigned.Format(selectedValue);
      ListItem item = new ListItem(msg, selectedValue);
      item.Selected = true;
      Assigned.Items.Insert(0, item);
    }
  }
  
  protected virtual void FixedBy_SelectedIndexChanged(object sender, System.EventArgs args) {
    //  Rebind the DropDownList in case the data has changed.
    string selectedValue = BaseClasses.Utils.MiscUtils.GetValueSelectedPageRequest(FixedBy);
    if (selectedValue != null && selectedValue.Length > 0 &&
    !BaseClasses.Utils.MiscUtils.SetSelectedValue(FixedBy, selectedValue) && 
      !BaseClasses.Utils.MiscUtils.SetSelectedValue(FixedBy, BugsSummaryTable.FixedBy.Format(selectedValue))) {
      string msg = BugsSummaryTable.FixedBy.Format(selectedValue);
      ListItem item = new ListItem(msg, selectedValue);
      item.Selected = true;
      FixedBy.Items.Insert(0, item);
    }
  }
  
  protected virtual void PriorityID_SelectedIndexChanged(object sender, System.EventArgs args) {
    //  Rebind the DropDownList in case the data has changed.
    string selectedValue = BaseClasses.Utils.MiscUtils.GetValueSelectedPageRequest(PriorityID);
    if (selectedValue != null && selectedValue.Length > 0 &&
    !BaseClasses.Utils.MiscUtils.SetSelectedValue(PriorityID, selectedValue) && 
      !BaseClasses.Utils.MiscUtils.SetSelectedValue(PriorityID, BugsSummaryTable.PriorityID.Format(selectedValue))) {
      string msg = BugsSummaryTable.PriorityID.Format(selectedValue);
      ListItem item = new ListItem(msg, selectedValue);
      item.Selected = true;
      PriorityID.Items.Insert(0, item);
    }
  }
  
  protected virtual void StatusID_SelectedIndexChanged(object sender, System.EventArgs args) {
    //  Rebind the DropDownList in case the data has changed.
    string selectedValue = BaseClasses.Utils.MiscUtils.GetValueSelectedPageRequest(StatusID);
    if (selectedValue != null && selectedValue.Length > 0 &&
    !BaseClasses.Utils.MiscUtils.SetSelectedValue(StatusID, selectedValue) && 
      !BaseClasses.Utils.MiscUtils.SetSelectedValue(StatusID, BugsSummaryTable.StatusID.Format(selectedValue))) {
      string msg = BugsSummaryTable.StatusID.Format(selectedValue);
      ListItem item = new ListItem(msg, selectedValue);
      item.Selected = true;
      StatusID.Items.Insert(0, item);
    }
  }

  
  //// The current table control's state for the page.
  private bool _IsNewRecord = true;
  /// <summary>
  /// Starts as true and becomes false once DataBind sees a created record. It is kept across
  /// postbacks as text in view state.
  /// </summary>
  public virtual bool IsNewRecord {
    get { return this._IsNewRecord; }
    set { this._IsNewRecord = value; }
  }

  // Struct member that stores DataChanged information.
  private bool _DataChanged = false;

  // Determines if data changed.
  public virtual bool DataChanged {
    // This per-request flag is set by handlers and read in Control_PreRender. It is not saved in
    // view state.
    get { return _DataChanged; }
    set { _DataChanged = value; }
  }

  // Struct member that stores ResetData information.
  private bool _ResetData = false;

  // Determines if data should be reset (loose all changes).
  public virtual bool ResetData {
    // Like DataChanged, this is a per-request flag. SaveData, Delete and Refresh set it so
    // PreRender rebinds from the database.
    get { return _ResetData; }
    set { _ResetData = value; }
  }

 //  Primary Key Property to be used in view state
  public string RecordUniqueId {
    // Stores the key XML directly in view state, so it survives postbacks without any
    // LoadViewState code. Null means no record has been identified.
    get { return (string)ViewState["BaseBugsSummaryRecordControl_Rec"]; }
    set { ViewState["BaseBugsSummaryRecordControl_Rec"] = value; }
  }
  // Contains the data describing the record.
  private testing.Business.BugsSummaryRecord _DataSource = null;
  /// <summary>
  /// Holds the record for the current request only. It is null until LoadData or SaveData sets it.
  /// </summary>
  public testing.Business.BugsSummaryRecord DataSource {
    get { return this._DataSource; }
    set { this._DataSource = value; }
  }

  private string _checkSum;
  /// <summary>
  /// Holds the record's checksum as seen when it was displayed. SaveData compares it with the row's
  /// current checksum, clears it after saving, and DataBind captures it again.
  /// </summary>
  public virtual string CheckSum {
    get {
      return _checkSum; 
    }
    set {
      _checkSum = value;
    }
  }

  private int _TotalPages = 0;
  /// <summary>
  /// Equals the number of matching records, because each page shows one record. It is 0 when
  /// nothing matches.
  /// </summary>
  public virtual int TotalPages {
    get { return _TotalPages; }
    set { _TotalPages = value; }
  }

  /// <summary>
  /// The zero-based position of the shown record among the fetched matches. It is kept in view
  /// state and, between visits, in session.
  /// </summary>
  private int _PageIndex = 0;
  public virtual int PageIndex {
    get { return _PageIndex; }
    set { _PageIndex = value; }
  }

  private bool _DisplayLastPage = false;
  /// <summary>
  /// When set, LoadData jumps to the final record after counting the matches.
  /// </summary>
  public virtual bool DisplayLastPage {
    get { return _DisplayLastPage; }
    set { _DisplayLastPage = value; }
  }

  // Member variable to hold the current sort order of the Grid.
  private BaseClasses.Data.OrderBy _CurrentSortOrder = null;
  /// <summary>
  /// Holds the sort order used by CreateOrderBy. It is restored from view state or session and
  /// saved back to both.
  /// </summary>
  public BaseClasses.Data.OrderBy CurrentSortOrder{
    get { return _CurrentSortOrder; }
    set { _CurrentSortOrder = value; }
  }

#region "Helper Properties"
  
  /// <summary>
  /// Each helper property searches the control tree by id on every access, so repeated use within a
  /// method repeats the search. The cast throws InvalidCastException when the found control has a
  /// different type.
  /// </summary>
  public System.Web.UI.WebControls.DropDownList Assigned {
    get {
      return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "Assigned");
    }
  }
  
  public System.Web.UI.WebControls.Literal AssignedLabel {
    get {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "AssignedLabel");
    }
  }
  
  public System.Web.UI.WebControls.Literal BugId {
    get {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "BugId");
    }
  }
  
  public System.Web.UI.WebControls.Literal BugIdLabel {
    get {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "BugIdLabel");
    }
  }
  
  public System.Web.UI.WebControls.ImageButton BugsSummaryCopyButton {
    get {
      return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryCopyButton");
    }
  }
  
  public System.Web.UI.WebControls.ImageButton BugsSummaryDeleteButton {
    get {
      return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryDeleteButton");
    }
  }
  
  public IThemeButton BugsSummaryFilterButton {
    get {
      return (IThemeButton)MiscUtils.FindControlRecursively(this, "BugsSummaryFilterButton");
    }
  }
  
  public System.Web.UI.WebControls.ImageButton BugsSummaryNewButton {
    get {
      return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryNewButton");
    }
  }
  
  public IPaginationShort BugsSummaryPagination {
    get {
      return (IPaginationShort)MiscUtils.FindControlRecursively(this, "BugsSummaryPagination");
    }
  }
  
  public System.Web.UI.WebControls.ImageButton BugsSummaryRefreshButton {
    get {
      return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryRefreshButton");
    }
  }
  
  public System.Web.UI.WebControls.ImageButton BugsSummaryResetButton {
    get {
      return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryResetButton");
    }
  }
  
  public System.Web.UI.WebControls.ImageButton BugsSummarySaveButton {
    get {
      return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummarySaveButton");
    }
  }
  
  public System.Web.UI.WebControls.TextBox BugsSummarySearchArea {
    get {
      return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "BugsSummarySearchArea");
    }
  }
  
  public IThemeButton BugsSummarySearchButton {
    get {
      return (IThemeButton)MiscUtils.FindControlRecursively(this, "BugsSummarySearchButton");
    }
  }
  
  public System.Web.UI.WebControls.Literal BugsSummaryTitle {
    get {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "BugsSummaryTitle");
    }
  }
  
  public System.Web.UI.WebControls.TextBox Date1 {
    get {
      return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "Date1");
    }
  }
  
  public System.Web.UI.WebControls.Literal DateLabel {
    get {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "DateLabel");
    }
  }
  
  public System.Web.UI.WebControls.TextBox Description {
    get {
      return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "Description");
    }
  }
  
  public System.Web.UI.WebControls.Literal DescriptionLabel {
    get {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "DescriptionLabel");
    }
  }
  
  public System.Web.UI.WebControls.TextBox Environment {
    get {
      return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "Environment");
    }
  }
  
  public System.Web.UI.WebControls.Literal EnvironmentLabel {
    get {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "EnvironmentLabel");
    }
  }
  
  public System.Web.UI.WebControls.DropDownList FixedBy {
    get {
      return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "FixedBy");
    }
  }
  
  public System.Web.UI.WebControls.Literal FixedByLabel {
    get {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "FixedByLabel");
    }
  }
  
  public System.Web.UI.WebControls.FileUpload ImageAttachment {
    get {
      return (System.Web.UI.WebControls.FileUpload)MiscUtils.FindControlRecursively(this, "ImageAttachment");
    }
  }
  
  public System.Web.UI.WebControls.Literal ImageAttachmentLabel {
    get {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "ImageAttachmentLabel");
    }
  }
  
  public FredCK.FCKeditorV2.FCKeditor Note {
    get {
      return (FredCK.FCKeditorV2.FCKeditor)MiscUtils.FindControlRecursively(this, "Note");
    }
  }
  
  public System.Web.UI.WebControls.Literal NoteLabel {
    get {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "NoteLabel");
    }
  }
  
  public System.Web.UI.WebControls.DropDownList PriorityID {
    get {
      return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "PriorityID");
    }
  }
  
  /// <summary>
  /// A ListBox, so it can hold several selected items, which the '$'-joined session strings and the
  /// OR clauses support.
  /// </summary>
  public System.Web.UI.WebControls.ListBox PriorityIDFilter {
    get {
      return (System.Web.UI.WebControls.ListBox)MiscUtils.FindControlRecursively(this, "PriorityIDFilter");
    }
  }
  
  public System.Web.UI.WebControls.Literal PriorityIDLabel {
    get {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "PriorityIDLabel");
    }
  }
  
  public System.Web.UI.WebControls.Literal PriorityIDLabel1 {
    get {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "PriorityIDLabel1");
    }
  }
  
  public System.Web.UI.WebControls.DropDownList StatusID {
    get {
      return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "StatusID");
    }
  }
  
  public System.Web.UI.WebControls.Literal StatusIDLabel {
    get {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "StatusIDLabel");
    }
  }
  
  public System.Web.UI.WebControls.TextBox StepsToReproduce {
    get {
      return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "StepsToReproduce");
    }
  }
  
  public System.Web.UI.WebControls.Literal StepsToReproduceLabel {
    get {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "StepsToReproduceLabel");
    }
  }
  
  /// <summary>
  /// A Literal filled with the current user's ID in DataBind and parsed into UserId0 in GetUIData.
  /// </summary>
  public System.Web.UI.WebControls.Literal UserId1 {
    get {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "UserId1");
    }
  }
  
  public System.Web.UI.WebControls.ListBox userIDFilter {
    get {
      return (System.Web.UI.WebControls.ListBox)MiscUtils.FindControlRecursively(this, "userIDFilter");
    }
  }
  
  public System.Web.UI.WebControls.Literal userIDLabel {
    get {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "userIDLabel");
    }
  }
  
  public System.Web.UI.WebControls.Literal userIDLabel1 {
    get {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "userIDLabel1");
    }
  }

#endregion

#region "Helper Functions"

  public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
  {
    // Errors from GetRecord are swallowed. The localized "no record" error is thrown only when the
    // URL contains a "{" token to fill. "AddBugsSummaryPage.aspx" therefore works with no record
    // shown, while "...?BugsSummary={PK}" does not.
    testing.Business.BugsSummaryRecord rec = null;
    try {
      rec = this.GetRecord();
    }
    catch (Exception) {
    }
    if (rec == null && url.IndexOf("{") >= 0) {
      // Localization.
      throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));
    }
    return ModifyRedirectUrl(url, arg, rec, bEncrypt);
  }

  /// <summary>
  /// Prefers the already loaded DataSource. Otherwise it reads the record by the key in
  /// RecordUniqueId, and returns null when neither is available.
  /// </summary>
  public testing.Business.BugsSummaryRecord GetRecord()
  {
    
    if (this.DataSource != null) 
      return this.DataSource;
        
    if (this.RecordUniqueId != null) 
      return BaseBugsSummaryTable.GetRecord(this.RecordUniqueId, true);

    return null;
  }

  /// <summary>
  /// Gives typed access to the hosting page as a BaseApplicationPage. The cast throws when the
  /// control is hosted on any other page type.
  /// </summary>
  public BaseApplicationPage Page {
    get {
      return ((BaseApplicationPage)base.Page);
    }
  }
#endregion
}
  
}
