/*
 * Runs a single-record edit form for test cases, with a search box, two multi-select filter lists
 * and paging that shows one matching record at a time. Control_Init wires the handlers and
 * restores the filters that were saved in session. The button and filter handlers change no data
 * directly: they save, delete or move the page index, then set DataChanged or ResetData.
 * Control_PreRender reacts to those flags by calling LoadData and then DataBind. The shown
 * record's key, its checksum, the page index and the sort order are kept in view state between
 * postbacks, while filter values and AJAX auto-complete state go to session. The same search and
 * filter rules also drive a type-ahead suggestion list built by
 * GetAutoCompletionList_TestCasesSearchArea and FormatSuggestions.
 */
namespace velnelio.UI.Controls.SelectEditTestCasesPage {
  #region Using directives

  using System;
  using System.Collections;
  using System.Web;
  using System.Web.Security;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.Web.UI.WebControls.WebParts;
  using System.Web.UI.HtmlControls;
  using System.Text.RegularExpressions;

  using BaseClasses;
  using BaseClasses.Utils;
  using BaseClasses.Data;
    
  using velnelio;
  using velnelio.Business;
  using velnelio.Data;
  using velnelio.UI;
  #endregion

  
  /// <summary>
  /// Represents the Base page for the SelectEditTestCasesPage project.
  /// This class is not intended to be directly instantiated.
  /// Instead, you should extend this class and override it's 
  /// present methods.
  /// </summary>
  

  
  public class BaseTestCasesRecordControl : BaseApplicationRecordControl {
    #region Variables
    /// <summary>
    /// Starts true and is recomputed at the end of DataBind: it stays true unless the bound record
    /// already exists in the database. Delete returns early while this is true.
    /// </summary>
    private bool _IsNewRecord = true;

    /// <summary>
    /// Request-scoped flag set by handlers whose actions change which data should be shown.
    /// Control_PreRender reloads and rebinds when it is set.
    /// </summary>
    private bool _DataChanged = false;
    /// <summary>
    /// Set after a save or delete, and by the refresh button on the page's record control. Like
    /// DataChanged, it makes Control_PreRender call LoadData and DataBind.
    /// </summary>
    private bool _ResetData = false;
    /// <summary>
    /// The record bound in this request. It is not persisted, so it is null on a postback until
    /// LoadData runs, and GetRecord then falls back to RecordUniqueId.
    /// </summary>
    private TestCasesRecord _DataSource;
    /// <summary>
    /// Checksum of the record as it was when first bound. SaveData compares it with a fresh copy to
    /// detect edits made by someone else in the meantime.
    /// </summary>
    private string _checkSum;
    /// <summary>
    /// Holds the number of records that match the current where clause. Each "page" shows one
    /// record, so this is also the page count.
    /// </summary>
    private int _TotalPages = 0;
    /// <summary>
    /// Zero-based position of the shown record within the matching records. Handlers change it and
    /// LoadData clamps it to the valid range.
    /// </summary>
    private int _PageIndex = 0;
    /// <summary>
    /// Set by the last-page button. LoadData turns it into PageIndex = TotalPages - 1 once the
    /// record count is known.
    /// </summary>
    private bool _DisplayLastPage = false;

    /// <summary>
    /// Sort order passed to TestCasesTable.GetRecords through CreateOrderBy. It is restored from
    /// session in Control_Init and from view state in LoadViewState.
    /// </summary>
    private OrderBy _CurrentSortOrder;

    #endregion
    
    #region "Event Handlers"
    /// <summary>
    /// Hooks the three lifecycle handlers. Init wires the events and restores state, Load stores
    /// the AJAX filter state, and PreRender does the conditional reload and bind.
    /// </summary>
    public BaseTestCasesRecordControl() {
      this.Init += new EventHandler(Control_Init);
      this.Load += new EventHandler(Control_Load);
      this.PreRender += new EventHandler(Control_PreRender);
    }

    /// <summary>
    /// Attaches the handlers for the child controls and, on the first GET only, refills the search
    /// box and both filter lists from session. After that it restores the sort order and page
    /// index, then clears the saved filter entries. Because the filter lists are rebuilt later in
    /// DataBind, the items added here only carry the saved selections until CreateWhereClause has
    /// read them.
    /// </summary>
    protected virtual void Control_Init(object sender, System.EventArgs e) {
      // Register the event handlers.
      TestCasesPagination.FirstPage.Click += new ImageClickEventHandler(this.TestCasesPagination_FirstPage_Click);
      TestCasesPagination.LastPage.Click += new ImageClickEventHandler(this.TestCasesPagination_LastPage_Click);
      TestCasesPagination.NextPage.Click += new ImageClickEventHandler(this.TestCasesPagination_NextPage_Click);
      TestCasesPagination.PageSizeButton.Click += new EventHandler(this.TestCasesPagination_PageSizeButton_Click);
      TestCasesPagination.PreviousPage.Click += new ImageClickEventHandler(this.TestCasesPagination_PreviousPage_Click);
      taskIDFilter.SelectedIndexChanged += new EventHandler(this.taskIDFilter_SelectedIndexChanged);
      TestResultFilter.SelectedIndexChanged += new EventHandler(this.TestResultFilter_SelectedIndexChanged);
      // Restore the filter values from the session if needed
      
      if (! this.Page.IsPostBack && this.InSession(this.TestCasesSearchArea)) {
        // Restores the search text on the first load only. On postbacks the posted text takes
        // precedence.
        this.TestCasesSearchArea.Text = this.GetFromSession(this.TestCasesSearchArea);
      }

      // The taskID filter is saved as "$"-joined values. On a first load, each saved value is
      // added back as a list item and selected.
      if (! this.Page.IsPostBack && this.InSession(this.taskIDFilter)) {
        string taskIDFilterItems = this.GetFromSession(this.taskIDFilter);
        if (taskIDFilterItems != null) {
          // Example: a stored "$3$7" splits into "", "3" and "7". The leading empty entry comes
          // from the "$" prefix written by SaveControlsToSession.
          string[] sessionItems = taskIDFilterItems.Split('$');
          int idx = 0;
          foreach (string selectedValue in sessionItems) {
            // Skips only the empty entry at position 0. Any later value is added, even an empty
            // one.
            if (idx != 0 || (!selectedValue.ToString().Equals(""))) {
              this.taskIDFilter.Items.Add(selectedValue);
              this.taskIDFilter.Items.FindByValue(selectedValue).Selected = true;
            }
            idx += 1;
          }

          // Makes every item in the rebuilt list selected, so that MiscUtils.IsValueSelected and
          // CreateWhereClause see all restored values.
          foreach (ListItem liSelected in this.taskIDFilter.Items) {
            liSelected.Selected = true;
          }
        }
			}

      // Same restore as for taskIDFilter, applied to the test-result filter list.
      if (! this.Page.IsPostBack && this.InSession(this.TestResultFilter)) {
        string TestResultFilterItems = this.GetFromSession(this.TestResultFilter);
        if (TestResultFilterItems != null) {
          string[] sessionItems = TestResultFilterItems.Split('$');
          int idx = 0;
          foreach (string selectedValue in sessionItems) {
            if (idx != 0 || (!selectedValue.ToString().Equals(""))) {
              this.TestResultFilter.Items.Add(selectedValue);
              this.TestResultFilter.Items.FindByValue(selectedValue).Selected = true;
            }
            idx += 1;
          }

          foreach (ListItem liSelected in this.TestResultFilter.Items) {
            liSelected.Selected = true;
          }
        }
			}

      TestCasesNewButton.Click += new ImageClickEventHandler(this.TestCasesNewButton_Click);
      TestCasesCopyButton.Click += new ImageClickEventHandler(this.TestCasesCopyButton_Click);
      TestCasesDeleteButton.Click += new ImageClickEventHandler(this.TestCasesDeleteButton_Click);
      TestCasesSaveButton.Click += new ImageClickEventHandler(this.TestCasesSaveButton_Click);
      // Registers the save button as a postback trigger of the record control's update panel,
      // found by ID, so that saving goes through a full postback.
      Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "TestCasesSaveButton"), MiscUtils.GetParentControlObject(this, "TestCasesRecordControlUpdatePanel"));
      TestCasesRefreshButton.Click += new ImageClickEventHandler(this.TestCasesRefreshButton_Click);
      TestCasesResetButton.Click += new ImageClickEventHandler(this.TestCasesResetButton_Click);
      // Appends Target (the client-side unique ID of the taskID dropdown) and DFKA (the column
      // name) to the add-record popup URL. Example result:
      // "…AddTaskPage.aspx?Target=<uniqueID>&DFKA=TaskID".
      taskIDAddRecordLink.Attributes["RedirectUrl"] = taskIDAddRecordLink.Attributes["RedirectUrl"] + "?" + "Target=" + this.taskID.UniqueID + "&" + "DFKA=" + "TaskID";
      // The client click opens the popup window and returns false, so the browser does not post
      // the image button back. The server-side Click handler wired next runs only if that script
      // does not run.
      taskIDAddRecordLink.Attributes["onClick"] = "window.open('" + taskIDAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
      taskIDAddRecordLink.Click += new ImageClickEventHandler(this.taskIDAddRecordLink_Click);
      TestResultAddRecordLink.Attributes["RedirectUrl"] = TestResultAddRecordLink.Attributes["RedirectUrl"] + "?" + "Target=" + this.TestResult.UniqueID + "&" + "DFKA=" + "TestResult";
      TestResultAddRecordLink.Attributes["onClick"] = "window.open('" + TestResultAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
      TestResultAddRecordLink.Click += new ImageClickEventHandler(this.TestResultAddRecordLink_Click);
      UserId1AddRecordLink.Attributes["RedirectUrl"] = UserId1AddRecordLink.Attributes["RedirectUrl"] + "?" + "Target=" + this.UserId1.UniqueID + "&" + "DFKA=" + "UserName";
      UserId1AddRecordLink.Attributes["onClick"] = "window.open('" + UserId1AddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
      UserId1AddRecordLink.Click += new ImageClickEventHandler(this.UserId1AddRecordLink_Click);
      TestCasesSearchButton.Button.Click += new EventHandler(this.TestCasesSearchButton_Click);
      TestCasesFilterButton.Button.Click += new EventHandler(this.TestCasesFilterButton_Click);
      this.taskID.SelectedIndexChanged += new EventHandler(this.taskID_SelectedIndexChanged);
      this.TestResult.SelectedIndexChanged += new EventHandler(this.TestResult_SelectedIndexChanged);
      this.UserId1.SelectedIndexChanged += new EventHandler(this.UserId1_SelectedIndexChanged);
      
      // Uses the sort order saved in session when there is one. Otherwise it starts with a new
      // empty OrderBy. LoadViewState may replace this value on postbacks.
      if (this.InSession(this, "Order_By")) {
        this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
      } else {
        this.CurrentSortOrder = new OrderBy(true, true);
      }
      // Reads the page index before ClearControlsFromSession runs, because that call removes the
      // Page_Index entry. The default is "0" when none is stored.
      this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
      
      
      // Removes the filter and page-index entries now that they have been read. Order_By is not
      // removed here, so the sort order persists.
      ClearControlsFromSession();
    }

    /// <summary>
    /// Runs on every request. It records the current filter values for the AJAX auto-complete and
    /// attaches the delete confirmation prompt.
    /// </summary>
    protected virtual void Control_Load(object sender, EventArgs e) {
      // The auto-complete service reads these entries in the four-argument CreateWhereClause
      // overload, which has no access to this control's posted values.
      SaveControlsToSession_Ajax();
      // Show confirmation message on Click
      TestCasesDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "velnelio") + "'));");

    }


    /// <summary>
    /// Resolves the record to show. It builds the filter clause, counts the matches into TotalPages
    /// and fetches one batch of matches in the current sort order. It then clamps PageIndex into
    /// that batch and reloads the chosen record by key. If there is no query to run or nothing
    /// matches, it binds a blank record and hides the panel.
    /// </summary>
    public virtual void LoadData() {
      // Load the data from the database
      BaseBugsSummaryTableControl bugsSummaryControl = (BaseBugsSummaryTableControl)this.Page.FindControlRecursively("BugsSummaryTableControl");
      
      // Marks the bugs summary table on the same page as changed so that it reloads along with
      // this record. The cast assumes the page contains a control with that ID.
      bugsSummaryControl.DataChanged = true;

      WhereClause wc = this.CreateWhereClause();
      Panel recordControlPanel = (Panel)this.Page.FindControlRecursively("TestCasesRecordControlPanel");
      if (recordControlPanel != null) recordControlPanel.Visible = true;
      // A null clause or one flagged not to run means there is nothing to show. A blank record
      // keeps DataBind working while the panel is hidden.
      if (wc == null || !wc.RunQuery) {
        // Initialize an empty record
        DataSource = new TestCasesRecord();
        if (recordControlPanel != null) recordControlPanel.Visible = false;
        return;
      }
      
      // Get the total number of records to be displayed
      TotalPages = TestCasesTable.GetRecordCount(wc);
      
      // Adjust page index based on the total number of pages if necessary
      if (this.DisplayLastPage)
        this.PageIndex = this.TotalPages - 1;

      // At this point TotalPages holds the match count, and a pending last-page request has
      // already moved PageIndex to the final record.
      OrderBy orderBy = CreateOrderBy();

      //  Retrieve the record list. If there is no record, then display an empty record.
      TestCasesRecord[] recList = TestCasesTable.GetRecords(wc, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
      // Nothing matches the filters, so the position resets and RecordUniqueId is cleared. A later
      // GetRecord then does not fall back to a record that no longer matches.
      if (recList.Length == 0) {
        this.PageIndex = 0;
        // Initialize an empty record
        DataSource = new TestCasesRecord();
        this.RecordUniqueId = null;
        if (recordControlPanel != null) recordControlPanel.Visible = false;
        return;
      }

      // Adjust page index based on the total number of records retrieved
      if (this.PageIndex >= recList.Length)
        this.PageIndex = recList.Length - 1;
      else if (this.PageIndex < 0)
        this.PageIndex = 0;
      
      // PageIndex has been clamped to recList.Length, which is bounded by MAX_BATCH_SIZE, so it
      // can sit lower than TotalPages - 1. Example: with 12 matches and PageIndex 15, it becomes
      // 11. The record is then fetched again by its key so that the full row is bound.
      DataSource = TestCasesTable.GetRecord(recList[this.PageIndex].GetID().ToXmlString(), true);
    }

    /// <summary>
    /// Copies DataSource into the form. It captures the record checksum, refreshes the pager,
    /// rebuilds both filter lists with their saved selections, and fills every field from the
    /// record or from the column defaults for a blank record. It ends by storing the record key in
    /// view state.
    /// </summary>
    public override void DataBind() {
       base.DataBind();
		   
			// Make sure that the DataSource is initialized
      if (this.DataSource == null) {
        // LoadData sets DataSource in every path, so it is null here only when DataBind is called
        // before any load.
        return;
      }

			// Add data from the DataSource to the Checksum control
			if (this.DataSource.IsCreated && this.DataSource.GetID().ToXmlString() != this.RecordUniqueId) this.CheckSum = ""; // another record is shown now
			// When a different existing record is now shown, the old checksum is cleared. The
			// checksum is set only while it is empty, so a value restored from view state for the
			// same record survives and stays the baseline for SaveData.
			if(this.DataSource.GetCheckSumValue()!=null) {
				if(this.CheckSum==null || this.CheckSum.Trim().Length==0) {
					this.CheckSum = this.DataSource.GetCheckSumValue().Value;
				}
			}

      // Uses the PageIndex and TotalPages that LoadData has just settled.
      this.BindPaginationControls();

      ArrayList selectedValues = null;
      
      // Turns the "$"-joined session string back into a list of values. Here the leading empty
      // entry is kept, and MiscUtils.GetSelectedValueList combines the list with the control's
      // current selection.
      string taskIDFilterItems = this.GetFromSession(this.taskIDFilter);
      if (taskIDFilterItems != null) {
        string[] sessionItems = taskIDFilterItems.Split('$');
        if (selectedValues == null) {
          selectedValues = new ArrayList();
        }
        foreach (string selectedValue in sessionItems) {
          selectedValues.Add(selectedValue);
        }
      }
      
      // Rebuilds the filter list from up to 500 task rows and reapplies the combined selection.
      this.PopulatetaskIDFilter(MiscUtils.GetSelectedValueList(this.taskIDFilter, selectedValues), 500);
      
      selectedValues = null;
      
      string TestResultFilterItems = this.GetFromSession(this.TestResultFilter);
      if (TestResultFilterItems != null) {
        string[] sessionItems0 = TestResultFilterItems.Split('$');
        if (selectedValues == null) {
          selectedValues = new ArrayList();
        }
        foreach (string selectedValue in sessionItems0) {
          selectedValues.Add(selectedValue);
        }
      }
      
      // The test-result filter is rebuilt the same way, from up to 500 lookup rows.
      this.PopulateTestResultFilter(MiscUtils.GetSelectedValueList(this.TestResultFilter, selectedValues), 500);



                  // Each dropdown is set from the record value when the record has one. A new
                  // record uses the column default instead, and an existing record with no value
                  // gets no preset selection. Each dropdown is built from up to 100 lookup rows.
                  if(this.DataSource.taskIDSpecified)
          this.PopulatetaskIDDropDownList(this.DataSource.taskID.ToString(), 100);
        else
          if (!this.DataSource.IsCreated)
            this.PopulatetaskIDDropDownList(TestCasesTable.taskID.DefaultValue, 100);
          else
            this.PopulatetaskIDDropDownList(null, 100);
                  // Text fields use the record's formatted value, or the column's formatted
                  // default when the value is not specified.
                  if(this.DataSource.TestCaseNameSpecified)
          this.TestCaseName.Text = this.DataSource.Format(TestCasesTable.TestCaseName);
        else
          this.TestCaseName.Text = TestCasesTable.TestCaseName.Format(TestCasesTable.TestCaseName.DefaultValue);
                  if(this.DataSource.RequirementsSpecified)
          this.Requirements.Text = this.DataSource.Format(TestCasesTable.Requirements);
        else
          this.Requirements.Text = TestCasesTable.Requirements.Format(TestCasesTable.Requirements.DefaultValue);
                  if(this.DataSource.PrerequisiteSpecified)
          this.Prerequisite.Text = this.DataSource.Format(TestCasesTable.Prerequisite);
        else
          this.Prerequisite.Text = TestCasesTable.Prerequisite.Format(TestCasesTable.Prerequisite.DefaultValue);
                  // The rich-text editor's DefaultLanguage is set to the current UI culture name
                  // in both branches, before or after its value is set.
                  if(this.DataSource.ReprStepsSpecified) {
          this.ReprSteps.Value = this.DataSource.Format(TestCasesTable.ReprSteps);
          this.ReprSteps.DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
        } else {
          this.ReprSteps.DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
          this.ReprSteps.Value = TestCasesTable.ReprSteps.Format(TestCasesTable.ReprSteps.DefaultValue);
        }
                  if(this.DataSource.ExpectedResultSpecified)
          this.ExpectedResult.Text = this.DataSource.Format(TestCasesTable.ExpectedResult);
        else
          this.ExpectedResult.Text = TestCasesTable.ExpectedResult.Format(TestCasesTable.ExpectedResult.DefaultValue);
        // Same pattern as taskID: record value, then the default for unsaved records, then no
        // selection.
        if(this.DataSource.TestResultSpecified)
          this.PopulateTestResultDropDownList(this.DataSource.TestResult.ToString(), 100);
        else
          if (!this.DataSource.IsCreated)
            this.PopulateTestResultDropDownList(TestCasesTable.TestResult.DefaultValue, 100);
          else
            this.PopulateTestResultDropDownList(null, 100);
        // The user dropdown is named UserId1 but is bound to the record column UserId0.
        if(this.DataSource.UserId0Specified)
          this.PopulateUserId1DropDownList(this.DataSource.UserId0.ToString(), 100);
        else
          if (!this.DataSource.IsCreated)
            this.PopulateUserId1DropDownList(TestCasesTable.UserId0.DefaultValue, 100);
          else
            this.PopulateUserId1DropDownList(null, 100);
      
      // IsNewRecord and RecordUniqueId are derived from the bound record, so Delete and GetRecord
      // act on the record shown in this request.
      this.IsNewRecord = true;
      if (this.DataSource.IsCreated) {
        IsNewRecord = false;
        this.RecordUniqueId = DataSource.GetID().ToXmlString();
      }

    }

    /// <summary>
    /// Enables the pager buttons for one-record-per-page navigation. Example: with TotalPages 3 and
    /// PageIndex 2, First and Previous are enabled, Next and Last are disabled, and the labels read
    /// "3" and "3".
    /// </summary>
    protected virtual void BindPaginationControls() {
      // Bind the buttons for TestCasesTablePagination pagination.
      TestCasesPagination.FirstPage.Enabled = !(this.PageIndex == 0);
      TestCasesPagination.LastPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
      // With zero matches the equality check compares against -1, so Last, and Next just below,
      // are disabled explicitly.
      if (this.TotalPages == 0) { TestCasesPagination.LastPage.Enabled = false; }
      TestCasesPagination.NextPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
      if (this.TotalPages == 0) { TestCasesPagination.NextPage.Enabled = false; }
      TestCasesPagination.PreviousPage.Enabled = !(this.PageIndex == 0);

      // Bind the TestCasesTablePagination labels.
      if (this.TotalPages > 0)
        TestCasesPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
      else
        TestCasesPagination.CurrentPage.Text = "0";
      // The current-page label is 1-based for display and shows "0" when nothing matches.
      TestCasesPagination.TotalPages.Text = this.TotalPages.ToString();
    }
    
    /// <summary>
    /// Writes the form back to the database with an optimistic-concurrency check. LoadData fetches
    /// a fresh copy of the record at the current PageIndex. Its checksum is compared with the one
    /// captured when the form was bound, and a mismatch throws a localized error. Callers catch
    /// that error and roll back.
    /// </summary>
    public virtual void SaveData() {
      // This must run first: it reloads DataSource, which the checksum check, GetUIData and Save
      // all use.
      LoadData();
      
			// Check to make sure the record is not stale
			if(this.DataSource.GetCheckSumValue()!=null) {
				// A null CheckSum skips the check. An empty one (as set after a save) differs from
				// any non-empty value and so fails it.
				if(this.CheckSum!=null && this.CheckSum!=this.DataSource.GetCheckSumValue().Value) {
					throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
				}
			}

      // Validate has an empty body here. Subclasses can override it to throw before any value is
      // copied into the record.
      Validate();

      GetUIData();
      
      // Save is called only when parsing the posted values actually changed a column, which avoids
      // an update that changes nothing.
      if (this.DataSource.IsAnyValueChanged)
        this.DataSource.Save();

      // Both flags make Control_PreRender rebind from the saved data.
      DataChanged = true;
      ResetData = true;
      
			// Clearing the checksum lets the next DataBind capture the checksum of the newly saved
			// row.
			this.CheckSum = "";
    }
    
    /// <summary>
    /// Parses each input into its column on DataSource. Dropdown values are read from the posted
    /// request through MiscUtils.GetValueSelectedPageRequest rather than from the control's current
    /// selection.
    /// </summary>
    public virtual void GetUIData() {
            this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.taskID), TestCasesTable.taskID);
                    this.DataSource.Parse(this.TestCaseName.Text, TestCasesTable.TestCaseName);
                    this.DataSource.Parse(this.Requirements.Text, TestCasesTable.Requirements);
                    this.DataSource.Parse(this.Prerequisite.Text, TestCasesTable.Prerequisite);
                    this.DataSource.Parse(this.ReprSteps.Value, TestCasesTable.ReprSteps);
                    this.DataSource.Parse(this.ExpectedResult.Text, TestCasesTable.ExpectedResult);
          this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.TestResult), TestCasesTable.TestResult);
          // The UserId1 control maps to the UserId0 column, matching the binding in DataBind.
          this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.UserId1), TestCasesTable.UserId0);
    }

    /// <summary>
    /// Returns the stored sort order unchanged. It is a hook that subclasses can override.
    /// </summary>
    public virtual OrderBy CreateOrderBy() {
      return this.CurrentSortOrder;
    }

    /// <summary>
    /// Builds the clause that decides which records LoadData pages through. The search text matches
    /// name or requirements, and each filter list adds an OR of its selected values. These groups
    /// are ANDed together. If no filter is set now or saved in session, the "TestCases"
    /// query-string key can pin the form to one record instead.
    /// </summary>
    public virtual WhereClause CreateWhereClause() {
      
      // Clears any inner filter left on the shared table instance before building a new clause.
      TestCasesTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();
      
      if (MiscUtils.IsValueSelected(TestCasesSearchArea)) {
        // trim the ... from the string
        if (this.TestCasesSearchArea.Text.StartsWith("...")) this.TestCasesSearchArea.Text = this.TestCasesSearchArea.Text.Substring(3, this.TestCasesSearchArea.Text.Length-3);
        // Strips a leading and a trailing "..." (which auto-complete suggestions carry) from the
        // search box text itself, so the stripped text is what stays in the box.
        if (this.TestCasesSearchArea.Text.EndsWith("...")) this.TestCasesSearchArea.Text = this.TestCasesSearchArea.Text.Substring(0, this.TestCasesSearchArea.Text.Length-3);
        if (MiscUtils.IsValueSelected(TestCasesSearchArea)) {
          WhereClause searchWhereClause = new WhereClause();
          // Both conditions are Contains and are ORed. Example: "login" finds a record whose name
          // or requirements contain "login".
          searchWhereClause.iOR(TestCasesTable.TestCaseName, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.TestCasesSearchArea, GetFromSession(this.TestCasesSearchArea)), true, false);
          searchWhereClause.iOR(TestCasesTable.Requirements, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.TestCasesSearchArea, GetFromSession(this.TestCasesSearchArea)), true, false);
          wc.iAND(searchWhereClause);
        }
      }

      // Counts the selected items first, so that a placeholder can be dropped only when real
      // values are also selected.
      if (MiscUtils.IsValueSelected(taskIDFilter)) {
        WhereClause taskIDFilterWhereClause = new WhereClause();
        int selectedCount = 0;
        foreach (ListItem li in taskIDFilter.Items) {
          if (li.Selected) {
            selectedCount++;
          }
        }

        // Example: with "--ANY--", "3" and "7" selected, the count is 3, so "--ANY--" is
        // deselected and the clause becomes taskID = 3 OR taskID = 7. If "--ANY--" is selected
        // alone, it stays selected.
        foreach (ListItem li in taskIDFilter.Items) {
          if (li.Selected) {
            if (li.Value == "--ANY--" || li.Value == "--PLEASE_SELECT--") {
              if (selectedCount > 1) {
                li.Selected = false;
              }
            }
          }
          // Checked again after the possible deselect, so placeholders removed above add no
          // condition.
          if (li.Selected) {
            taskIDFilterWhereClause.iOR(TestCasesTable.taskID, BaseFilter.ComparisonOperator.EqualsTo, li.Value, false, false);
          }
        }

        // The OR group for this list is ANDed with the search group.
        wc.iAND(taskIDFilterWhereClause);
      }

      if (MiscUtils.IsValueSelected(TestResultFilter)) {
        WhereClause TestResultFilterWhereClause = new WhereClause();
        int selectedCount0 = 0;
        foreach (ListItem li in TestResultFilter.Items) {
          if (li.Selected) {
            selectedCount0++;
          }
        }

        foreach (ListItem li in TestResultFilter.Items) {
          if (li.Selected) {
            if (li.Value == "--ANY--" || li.Value == "--PLEASE_SELECT--") {
              if (selectedCount0 > 1) {
                li.Selected = false;
              }
            }
          }
          if (li.Selected) {
            TestResultFilterWhereClause.iOR(TestCasesTable.TestResult, BaseFilter.ComparisonOperator.EqualsTo, li.Value, false, false);
          }
        }

        wc.iAND(TestResultFilterWhereClause);
      }

      // A value saved in session also counts as a set filter, so a first load with restored
      // filters uses the filter clause rather than the query string.
      bool filterIsSet = false;
      
      if (MiscUtils.IsValueSelected(TestCasesSearchArea) ||
          this.InSession(this.TestCasesSearchArea))
        filterIsSet = true;
      
      
      if (MiscUtils.IsValueSelected(taskIDFilter) || this.InSession(taskIDFilter))
        filterIsSet = true;
        
      if (MiscUtils.IsValueSelected(TestResultFilter) || this.InSession(TestResultFilter))
        filterIsSet = true;
        

      // When a filter is set, the query-string key is ignored.
      if (filterIsSet) return wc;
      
      {
      // The query-string value is the primary key of the record to show. It is also copied to
      // Session["SelectedID"].
      if (Page.Request.QueryString["TestCases"] != null && Page.Request.QueryString["TestCases"].Length > 0) {
        System.Web.HttpContext.Current.Session["SelectedID"] = Page.Request.QueryString["TestCases"];
        
        // A Query string is passed in in the URL. This is the PK value of the record to be displayed.
        if (KeyValue.IsXmlKey(Page.Request.QueryString["TestCases"])) {
          // Xml Key
          KeyValue pkValue = KeyValue.XmlToKey(Page.Request.QueryString["TestCases"]);
                    // An XML key is decoded and its TestCaseID column is used. Otherwise the raw
                    // value is compared with TestCaseID directly.
                    wc.iAND(TestCasesTable.TestCaseID, BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(TestCasesTable.TestCaseID).ToString());
                  } else {
          // Simple Key
                    wc.iAND(TestCasesTable.TestCaseID, BaseFilter.ComparisonOperator.EqualsTo, Page.Request.QueryString["TestCases"]);
                  }
        return wc;
      }
      }
      // With no filters and no key, an empty clause is returned.
      return wc;
    }
    // Create a where clause for the auto-complete on a text field.
    public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators) {
      
      // Auto-complete overload: it reads no control values, only its arguments and session entries
      // written by SaveControlsToSession_Ajax. A suggestion list therefore respects the filter
      // values from the most recent page load.
      TestCasesTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();
      
      // This is the app-relative path stored by SaveControlsToSession_Ajax, used below as part of
      // the session keys.
      string appRealtivePath = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];


      
      // Applies only to requests that come from the search box. Any other fromSearchControl value
      // yields filter conditions only.
      if (MiscUtils.IsValueSelected(searchText) && fromSearchControl == "TestCasesSearchArea") {
        string autoCompleteText = searchText;
        if (searchText.StartsWith("...")) {
          autoCompleteText = searchText.Substring(3, searchText.Length-3);
        }
        if (searchText.EndsWith("...")) {
          autoCompleteText = searchText.Substring(0, searchText.Length-3);
        }
        autoCompleteText = autoCompleteText.Trim();

        if (MiscUtils.IsValueSelected(searchText)) {
          WhereClause searchWhereClause = new WhereClause();

          // In word-start mode each column matches when it begins with the text, or when it
          // contains the separator argument followed by the text. Example: "log" matches "login
          // page", and the pattern argument is passed as-is into the Contains value.
          if (StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring")) {
            searchWhereClause.iOR(TestCasesTable.TestCaseName, BaseFilter.ComparisonOperator.BeginsWith, autoCompleteText, true, false);
            searchWhereClause.iOR(TestCasesTable.TestCaseName, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + autoCompleteText, true, false);
            searchWhereClause.iOR(TestCasesTable.Requirements, BaseFilter.ComparisonOperator.BeginsWith, autoCompleteText, true, false);
            searchWhereClause.iOR(TestCasesTable.Requirements, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + autoCompleteText, true, false);
          } else {
            searchWhereClause.iOR(TestCasesTable.TestCaseName, BaseFilter.ComparisonOperator.Contains, autoCompleteText, true, false);
            searchWhereClause.iOR(TestCasesTable.Requirements, BaseFilter.ComparisonOperator.Contains, autoCompleteText, true, false);
          }
          wc.iAND(searchWhereClause);
        }
      }

      // The key joins the session ID, the stored path and a fixed suffix. The filter value is the
      // single selected value recorded on the last load.
      string taskIDFilter_Ajax = (string) HttpContext.Current.Session[HttpContext.Current.Session.SessionID + appRealtivePath + "taskIDFilter_Ajax"];
      if (MiscUtils.IsValueSelected(taskIDFilter_Ajax))
        wc.iAND(TestCasesTable.taskID, BaseFilter.ComparisonOperator.EqualsTo, taskIDFilter_Ajax, false, false);

      string TestResultFilter_Ajax = (string) HttpContext.Current.Session[HttpContext.Current.Session.SessionID + appRealtivePath + "TestResultFilter_Ajax"];
      if (MiscUtils.IsValueSelected(TestResultFilter_Ajax))
        wc.iAND(TestCasesTable.TestResult, BaseFilter.ComparisonOperator.EqualsTo, TestResultFilter_Ajax, false, false);

      return wc;
    }

    
    /// <summary>
    /// Collects up to count display strings for the search box. It reads at most 5 pages of 100
    /// records (500 in all) that match the auto-complete clause. For each record it tries the test
    /// case name first and the requirements second. The result is sorted with no duplicates.
    /// </summary>
    public virtual string[] GetAutoCompletionList_TestCasesSearchArea(string prefixText, int count) {
      ArrayList autoCompleteKeyValuePairsFinalList = new ArrayList();
      ArrayList resultList = new ArrayList();
      int pageIndex = 0;
      // Uses word-start matching with any non-alphanumeric character as the word separator, and
      // the same settings are passed to FormatSuggestions.
      WhereClause wc = this.CreateWhereClause(prefixText, "TestCasesSearchArea", "WordsStartingWithSearchString", "[^a-zA-Z0-9]");

      // Stops when enough suggestions are collected or after pageIndex 0 to 4 have been read.
      while (autoCompleteKeyValuePairsFinalList.Count < count && pageIndex<5) {
        // Retrieve a page amount of records
        TestCasesRecord[] recList = TestCasesTable.GetRecords(wc, null, pageIndex, 100);

        // Retrieve the Columns for the specific row
        string resultItem="";

        // traverse rows
        foreach (TestCasesRecord rec in recList) {
          // Stops mid-page once count is reached.
          if (autoCompleteKeyValuePairsFinalList.Count >= count) {
            break;
          }

          resultItem = rec.Format(TestCasesTable.TestCaseName);
          // Uppercase Contains pre-check: the record text must contain the typed text somewhere
          // before any formatting is done.
          if (StringUtils.InvariantUCase(resultItem).Contains(StringUtils.InvariantUCase(prefixText))){
          	// Suggestions are cut to 50 characters around the match start.
          	bool match = FormatSuggestions(prefixText, resultItem, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", autoCompleteKeyValuePairsFinalList);
          	if (match)
            {
              // When the name produced a new suggestion, the record's requirements are skipped. If
              // the name gave a duplicate or no match, the requirements are tried.
              continue;
            }
          }
          resultItem = rec.Format(TestCasesTable.Requirements);
          if (StringUtils.InvariantUCase(resultItem).Contains(StringUtils.InvariantUCase(prefixText))){
          	bool match = FormatSuggestions(prefixText, resultItem, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", autoCompleteKeyValuePairsFinalList);
          }
        }

        // A page shorter than 100 rows is the last one, so no further query is made.
        if (recList.Length < 100) {
          // there are no more records break;
          break;
        }
        pageIndex++;
      }
      // The list is sorted alphabetically, not in record order.
      autoCompleteKeyValuePairsFinalList.Sort();
      string[] resultListArray = new string[autoCompleteKeyValuePairsFinalList.Count];
      Array.Copy(autoCompleteKeyValuePairsFinalList.ToArray(), resultListArray, autoCompleteKeyValuePairsFinalList.Count);
      return resultListArray;
    }
    
    /// <summary>
    /// Builds one display string for resultItem around where prefixText occurs, at most about
    /// columnLength characters long with "..." marking cut ends. It cuts the text at line breaks
    /// around the match and adds it to resultList when it is not already there. It returns true
    /// only when a new entry was added.
    /// </summary>
    public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList) {
      // Case-insensitive first position of the typed text, or -1. A match at 0 is accepted without
      // any regex step.
      int matchedItemFoundOnIndex = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
      string displayedMatchedString = null;
      bool found = false;
      bool matchedItemAdded = false;

      // In word-start mode, a match not at 0 must follow a separator. Example: "log" in "User
      // login form" is found at 5, and the regex "[^a-zA-Z0-9]log" matches " log" at 4.
      if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && matchedItemFoundOnIndex != 0) {
        // search for a work starting with the searchstring
        Regex moveToMatch = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
        // move up to 1 index to get the exact index of the match
        if (moveToMatch.IsMatch(resultItem)){
          // The index now points at the separator before the word, so the displayed text starts
          // with it.
          matchedItemFoundOnIndex = moveToMatch.Match(resultItem).Index;
          found = true;
        }
        // If the separator found is not a space, a second regex moves the start back over the
        // non-space run before it. Example: in "x-login" it goes back to the start of "x-login".
        if (matchedItemFoundOnIndex >= 0 && resultItem[matchedItemFoundOnIndex].ToString() != " ") {
          Regex moveToMatch2 = new Regex("\\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
          // move up to 1 index to get the exact index of the match
          if (moveToMatch2.IsMatch(resultItem)) {
            matchedItemFoundOnIndex = moveToMatch2.Match(resultItem).Index;
            found = true;
          }
        }
      }
      
      // Any match at 0, any separator-led match, or anywhere-in-string mode produces a suggestion.
      // Otherwise nothing is added and false is returned.
      if (matchedItemFoundOnIndex == 0 || found || (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))) {
        //add result to search
        
        
        if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring")) {
          // This regex is used only in anywhere-in-string mode, where it moves the start back to
          // the beginning of the word that contains the match.
          Regex moveToWord = new Regex("\\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
          // move up to 1 index to get the exact index of the match
          if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")) {
            if (moveToWord.IsMatch(resultItem)){
              matchedItemFoundOnIndex = moveToWord.Match(resultItem).Index;
              found = true;
            }
          }

          // length of string left is under column length
          if (resultItem.Length - matchedItemFoundOnIndex <= columnLength) {
            // display till the end
            if (matchedItemFoundOnIndex == 0) {
              // found at 0
              displayedMatchedString = resultItem;
            } else {
              // The rest fits in columnLength, so it is shown to the end with a leading "...".
              // Example: "User login form" with the start at 4 gives "... login form".
              displayedMatchedString =  "..." + resultItem.Substring(matchedItemFoundOnIndex, resultItem.Length - matchedItemFoundOnIndex);
            }
          } else {
            // length of string left is over the colummn length
            if (matchedItemFoundOnIndex == 0) {
              // found at 0
              displayedMatchedString = resultItem.Substring(matchedItemFoundOnIndex, columnLength-3) + "...";
            } else {
              // Both ends are cut. Example: with columnLength 50 and the match at 10 in an
              // 80-character text, the result is "..." + 44 characters + "...", 50 characters in
              // all. A match at 0 instead gives the first 47 characters + "...".
              displayedMatchedString =  "..." + resultItem.Substring(matchedItemFoundOnIndex, columnLength-6) + "...";
            }
          }
        } else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring")) {
          // Mode that centres the match. Example: with columnLength 50, middleValue is 25, and a
          // match at 40 in a long text shows 50 characters starting at 15, with "..." on both
          // sides.
          int middleValue = columnLength/2;

          if(resultItem.Length <= columnLength) {
            displayedMatchedString = resultItem;
          } else if(matchedItemFoundOnIndex + prefixText.Length == columnLength) {
            displayedMatchedString = resultItem.Substring(0, columnLength) + "...";
          } else if((resultItem.Length - matchedItemFoundOnIndex) < (columnLength - middleValue)) {
            // The match is near the end, so the last columnLength characters are shown with a
            // leading "...".
            displayedMatchedString = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
          } else if(matchedItemFoundOnIndex <= middleValue) {
            displayedMatchedString = resultItem.Substring(0, columnLength) + "...";
          } else {
            displayedMatchedString = "..." + resultItem.Substring(matchedItemFoundOnIndex - middleValue, columnLength) + "...";
          }
        } else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring")) {
          // Mode that ends the display at the word end. The index moves to the first whitespace
          // after the match start, or to the end of the text if there is none.
          Regex wsRegex = new Regex(@"\s", RegexOptions.IgnoreCase);
          if(wsRegex.IsMatch(resultItem, matchedItemFoundOnIndex + 1)) {
            matchedItemFoundOnIndex = wsRegex.Match(resultItem, matchedItemFoundOnIndex + 1).Index;
          } else {
            matchedItemFoundOnIndex = resultItem.Length;
          }
          if(matchedItemFoundOnIndex > resultItem.Length)
            matchedItemFoundOnIndex = resultItem.Length;

          // Example: with a word ending at 30, columnLength 50 and a 90-character text, the first
          // 30 characters are shown followed by "...". A word end past 50 keeps only the
          // columnLength - 6 characters before it, between two "...".
          if(matchedItemFoundOnIndex <= columnLength) {
            if(matchedItemFoundOnIndex == resultItem.Length) {
              displayedMatchedString = resultItem.Substring(0, matchedItemFoundOnIndex);
            } else {
              displayedMatchedString = resultItem.Substring(0, matchedItemFoundOnIndex) + "...";
            }
          } else if(matchedItemFoundOnIndex == resultItem.Length) {
            displayedMatchedString = "..." + resultItem.Substring(matchedItemFoundOnIndex - (columnLength - 3), columnLength - 3);
          } else {
            displayedMatchedString = "..." + resultItem.Substring(matchedItemFoundOnIndex - (columnLength - 6), columnLength - 6) + "...";
          }
        }

        // remove line breaks
        int firstIndexOfSearchString = displayedMatchedString.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
        // The line-break search starts at the typed text's position in the display string, or at 0
        // when that text no longer appears (for example after a cut).
        if (firstIndexOfSearchString < 0) firstIndexOfSearchString = 0;
        // Drops everything from the first line break after the match, and keeps a trailing "..."
        // if there was one.
        Regex moveToWB = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
        int moveToIndex = -1;
        if(moveToWB.IsMatch(displayedMatchedString, firstIndexOfSearchString))
          moveToIndex = moveToWB.Match(displayedMatchedString, firstIndexOfSearchString).Index;
        if(moveToIndex > -1) {
          if (displayedMatchedString.EndsWith("...")) {
            displayedMatchedString = displayedMatchedString.Substring(0, moveToIndex) + "...";
          } else {
            displayedMatchedString = displayedMatchedString.Substring(0, moveToIndex);
          }
        }
        // A right-to-left search from the match position finds the last line break before it, and
        // the text up to and including that break is removed. Together with the step above, this
        // keeps only the line that holds the match.
        Regex moveToWBEnd = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
        int moveToIndexEnd = -1;
        if(moveToWBEnd.IsMatch(displayedMatchedString, firstIndexOfSearchString))
          moveToIndexEnd = moveToWBEnd.Match(displayedMatchedString, firstIndexOfSearchString).Index;
        if(moveToIndexEnd > -1) {
          if (displayedMatchedString.StartsWith("...")) {
            displayedMatchedString = "..." + displayedMatchedString.Substring(moveToIndexEnd +  moveToWBEnd.Match(displayedMatchedString, firstIndexOfSearchString).Length);
          } else {
            displayedMatchedString = displayedMatchedString.Substring(moveToIndexEnd + moveToWBEnd.Match(displayedMatchedString, firstIndexOfSearchString).Length);
          }
        }
        // Duplicates are not added. Two records with the same snippet give one suggestion, and the
        // call returns false for the second.
        if(displayedMatchedString != null && !resultList.Contains(displayedMatchedString)) {
          resultList.Add(displayedMatchedString);
          matchedItemAdded = true;
        }
      }
      return matchedItemAdded;
    }
    
    /// <summary>
    /// Rebuilds the taskID filter list from up to maxItems task rows in ascending TaskID order,
    /// with duplicates skipped. It then applies the given selection and puts an "All" item with
    /// value "--ANY--" at the top.
    /// </summary>
    protected virtual void PopulatetaskIDFilter(ArrayList selectedValue, int maxItems) {
            WhereClause wc = new WhereClause();
            OrderBy orderBy = new OrderBy(false, true);
      orderBy.Add(TaskTable.TaskID, OrderByItem.OrderDir.Asc);
            // Rows without a TaskID get this label and a null value.
            string noValueLabel = Page.GetResourceValue("Txt:Other", "velnelio");

      this.taskIDFilter.Items.Clear();
            foreach (TaskRecord itemValue in TaskTable.GetRecords(wc, orderBy, 0, maxItems)) {
        // Create the item and add to the list.
        string cvalue = null;
        string fvalue = noValueLabel;
        if(itemValue.TaskIDSpecified) {
          cvalue = itemValue.TaskID.ToString();
          fvalue = itemValue.Format(TaskTable.TaskID);
        }
        ListItem newItem = new ListItem(fvalue, cvalue);
        // ListItem equality compares text and value, so a repeated pair (such as several rows with
        // no ID) is added once.
        if (this.taskIDFilter.Items.IndexOf(newItem) < 0) {
          this.taskIDFilter.Items.Add(newItem);
        }
      }
      
      // The selection is applied before "--ANY--" is inserted, so a saved "--ANY--" value has no
      // item to select at this point.
      MiscUtils.SetSelectedValue(this.taskIDFilter, selectedValue);
      
            this.taskIDFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "velnelio"), "--ANY--"));
        
       // When nothing ends up selected, "--ANY--" becomes the selection.
       if (this.taskIDFilter.SelectedValue == null || this.taskIDFilter.SelectedValue.Trim() == "")
        this.taskIDFilter.SelectedValue = "--ANY--";
               
    }
    
    /// <summary>
    /// Same construction as PopulatetaskIDFilter for the test-result list. The values are
    /// TestResultID and the texts are the formatted TestResult column.
    /// </summary>
    protected virtual void PopulateTestResultFilter(ArrayList selectedValue, int maxItems) {
            WhereClause wc = new WhereClause();
            OrderBy orderBy = new OrderBy(false, true);
      orderBy.Add(TestResultsTable.TestResult, OrderByItem.OrderDir.Asc);
            string noValueLabel = Page.GetResourceValue("Txt:Other", "velnelio");

      this.TestResultFilter.Items.Clear();
            foreach (TestResultsRecord itemValue in TestResultsTable.GetRecords(wc, orderBy, 0, maxItems)) {
        // Create the item and add to the list.
        string cvalue = null;
        string fvalue = noValueLabel;
        if(itemValue.TestResultIDSpecified) {
          cvalue = itemValue.TestResultID.ToString();
          fvalue = itemValue.Format(TestResultsTable.TestResult);
        }
        ListItem newItem = new ListItem(fvalue, cvalue);
        if (this.TestResultFilter.Items.IndexOf(newItem) < 0) {
          this.TestResultFilter.Items.Add(newItem);
        }
      }
      
      MiscUtils.SetSelectedValue(this.TestResultFilter, selectedValue);
      
            this.TestResultFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "velnelio"), "--ANY--"));
        
       if (this.TestResultFilter.SelectedValue == null || this.TestResultFilter.SelectedValue.Trim() == "")
        this.TestResultFilter.SelectedValue = "--ANY--";
               
    }
    
    /// <summary>
    /// Combines the two filter lists without the search text, using the same placeholder rule as
    /// CreateWhereClause. It is an overridable hook for code that needs only the list filters.
    /// </summary>
    public virtual WhereClause CreateWhereClause_TestCasesSearchArea() {
      WhereClause wc = new WhereClause();
      
      if (MiscUtils.IsValueSelected(taskIDFilter)) {
        WhereClause taskIDFilterWhereClause = new WhereClause();
        int selectedCount = 0;
        foreach (ListItem li in taskIDFilter.Items) {
          if (li.Selected) {
            selectedCount++;
          }
        }

        foreach (ListItem li in taskIDFilter.Items) {
          if (li.Selected) {
            if (li.Value == "--ANY--" || li.Value == "--PLEASE_SELECT--") {
              if (selectedCount > 1) {
                li.Selected = false;
              }
            }
          }
          if (li.Selected) {
            taskIDFilterWhereClause.iOR(TestCasesTable.taskID, BaseFilter.ComparisonOperator.EqualsTo, li.Value, false, false);
          }
        }

        wc.iAND(taskIDFilterWhereClause);
      }

      if (MiscUtils.IsValueSelected(TestResultFilter)) {
        WhereClause TestResultFilterWhereClause = new WhereClause();
        int selectedCount = 0;
        foreach (ListItem li in TestResultFilter.Items) {
          if (li.Selected) {
            selectedCount++;
          }
        }

        foreach (ListItem li in TestResultFilter.Items) {
          if (li.Selected) {
            if (li.Value == "--ANY--" || li.Value == "--PLEASE_SELECT--") {
              if (selectedCount > 1) {
                li.Selected = false;
              }
            }
          }
          if (li.Selected) {
            TestResultFilterWhereClause.iOR(TestCasesTable.TestResult, BaseFilter.ComparisonOperator.EqualsTo, li.Value, false, false);
          }
        }

        wc.iAND(TestResultFilterWhereClause);
      }

      return wc;
    }

    /// <summary>
    /// Combines the search text and the test-result filter but leaves out the taskID filter itself.
    /// This method trims "..." from the search box just as CreateWhereClause does.
    /// </summary>
    public virtual WhereClause CreateWhereClause_taskIDFilter() {
      WhereClause wc = new WhereClause();
      
      if (MiscUtils.IsValueSelected(TestCasesSearchArea)) {
        // trim the ... from the string
        if (this.TestCasesSearchArea.Text.StartsWith("...")) this.TestCasesSearchArea.Text = this.TestCasesSearchArea.Text.Substring(3, this.TestCasesSearchArea.Text.Length-3);
        if (this.TestCasesSearchArea.Text.EndsWith("...")) this.TestCasesSearchArea.Text = this.TestCasesSearchArea.Text.Substring(0, this.TestCasesSearchArea.Text.Length-3);
        if (MiscUtils.IsValueSelected(TestCasesSearchArea)) {
          WhereClause searchWhereClause = new WhereClause();
          searchWhereClause.iOR(TestCasesTable.TestCaseName, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.TestCasesSearchArea, GetFromSession(this.TestCasesSearchArea)), true, false);
          searchWhereClause.iOR(TestCasesTable.Requirements, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.TestCasesSearchArea, GetFromSession(this.TestCasesSearchArea)), true, false);
          wc.iAND(searchWhereClause);
        }
      }

      if (MiscUtils.IsValueSelected(TestResultFilter)) {
        WhereClause TestResultFilterWhereClause = new WhereClause();
        int selectedCount = 0;
        foreach (ListItem li in TestResultFilter.Items) {
          if (li.Selected) {
            selectedCount++;
          }
        }

        foreach (ListItem li in TestResultFilter.Items) {
          if (li.Selected) {
            if (li.Value == "--ANY--" || li.Value == "--PLEASE_SELECT--") {
              if (selectedCount > 1) {
                li.Selected = false;
              }
            }
          }
          if (li.Selected) {
            TestResultFilterWhereClause.iOR(TestCasesTable.TestResult, BaseFilter.ComparisonOperator.EqualsTo, li.Value, false, false);
          }
        }

        wc.iAND(TestResultFilterWhereClause);
      }

      return wc;
    }

    /// <summary>
    /// Combines the search text and the taskID filter but leaves out the test-result filter.
    /// </summary>
    public virtual WhereClause CreateWhereClause_TestResultFilter() {
      WhereClause wc = new WhereClause();
      
      if (MiscUtils.IsValueSelected(TestCasesSearchArea)) {
        // trim the ... from the string
        if (this.TestCasesSearchArea.Text.StartsWith("...")) this.TestCasesSearchArea.Text = this.TestCasesSearchArea.Text.Substring(3, this.TestCasesSearchArea.Text.Length-3);
        if (this.TestCasesSearchArea.Text.EndsWith("...")) this.TestCasesSearchArea.Text = this.TestCasesSearchArea.Text.Substring(0, this.TestCasesSearchArea.Text.Length-3);
        if (MiscUtils.IsValueSelected(TestCasesSearchArea)) {
          WhereClause searchWhereClause = new WhereClause();
          searchWhereClause.iOR(TestCasesTable.TestCaseName, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.TestCasesSearchArea, GetFromSession(this.TestCasesSearchArea)), true, false);
          searchWhereClause.iOR(TestCasesTable.Requirements, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.TestCasesSearchArea, GetFromSession(this.TestCasesSearchArea)), true, false);
          wc.iAND(searchWhereClause);
        }
      }

      if (MiscUtils.IsValueSelected(taskIDFilter)) {
        WhereClause taskIDFilterWhereClause = new WhereClause();
        int selectedCount = 0;
        foreach (ListItem li in taskIDFilter.Items) {
          if (li.Selected) {
            selectedCount++;
          }
        }

        foreach (ListItem li in taskIDFilter.Items) {
          if (li.Selected) {
            if (li.Value == "--ANY--" || li.Value == "--PLEASE_SELECT--") {
              if (selectedCount > 1) {
                li.Selected = false;
              }
            }
          }
          if (li.Selected) {
            taskIDFilterWhereClause.iOR(TestCasesTable.taskID, BaseFilter.ComparisonOperator.EqualsTo, li.Value, false, false);
          }
        }

        wc.iAND(taskIDFilterWhereClause);
      }

      return wc;
    }
    


    /// <summary>
    /// Empty hook called by SaveData after the concurrency check and before the form is read.
    /// Throwing here aborts the save and rolls the transaction back in the calling handler.
    /// </summary>
    public virtual void Validate() {
    }    
    
    /// <summary>
    /// Deletes the record whose key DataBind stored in view state. For a record not yet saved it
    /// does nothing.
    /// </summary>
    public virtual void Delete() {
      if (IsNewRecord) {
        return;
      }

      // RecordUniqueId holds the key as XML, as written by DataBind.
      KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
			TestCasesTable.DeleteRecord(pk);
		}

    /// <summary>
    /// Performs the deferred reload and bind inside its own transaction, after all event handlers
    /// have set their flags.
    /// </summary>
    void Control_PreRender(object sender, System.EventArgs e)
    {
      try {
        try {
          BaseClasses.Utils.DbUtils.StartTransaction();
          // Skipped when a handler flagged an error, so the form keeps the user's posted values. A
          // browser refresh also triggers a reload.
          if (!this.Page.ErrorOnPage && 
              (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
            this.LoadData();
            this.DataBind();
          }
        }
        catch (Exception ex) {
          // Load or bind errors are shown as a script alert instead of failing the page.
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }
      finally {
        BaseClasses.Utils.DbUtils.EndTransaction();
      }
    }
    #endregion

#region "Helper Properties"
    
    public virtual bool IsNewRecord {
      get {
        return this._IsNewRecord;
      }
      set {
        this._IsNewRecord = value;
      }
    }
    public virtual bool DataChanged {
      get {
        return this._DataChanged;
      }
      set {
        this._DataChanged = value;
      }
    }
    public virtual bool ResetData {
      get {
        return this._ResetData;
      }
      set {
        this._ResetData = value;
      }
    }
    /// <summary>
    /// Kept in view state so the shown record's key survives postbacks. Null means no record is
    /// selected.
    /// </summary>
    public string RecordUniqueId {
      get {
        return (string)this.ViewState["BaseTestCasesRecordControl_Rec"];
      }
      set {
        this.ViewState["BaseTestCasesRecordControl_Rec"] = value;
      }
    }
    /// <summary>
    /// Plain holder for the current record. LoadData sets it, and GetRecord, SaveData and DataBind
    /// read it.
    /// </summary>
    public TestCasesRecord DataSource {
      get {
        return (TestCasesRecord)this._DataSource;
      }
      set {
        this._DataSource = (TestCasesRecord)value;
      }
    }
    
		/// <summary>
		/// Round-tripped through view state by SaveViewState and LoadViewState.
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
    
    /// <summary>
    /// Not persisted: LoadData recomputes it on each load.
    /// </summary>
    public virtual int TotalPages {
      get {
        return this._TotalPages;
      }
      set {
        this._TotalPages = value;
      }
    }

    /// <summary>
    /// Persisted in view state and in session (Page_Index). Handlers set it before LoadData clamps
    /// it.
    /// </summary>
    public virtual int PageIndex {
      get {
        return this._PageIndex;
      }
      set {
        this._PageIndex = value;
      }
    }

    /// <summary>
    /// Not persisted, so it affects only the LoadData in the request where it was set.
    /// </summary>
    public virtual bool DisplayLastPage {
      get {
        return this._DisplayLastPage;
      }
      set {
        this._DisplayLastPage = value;
      }
    }
    
    /// <summary>
    /// Null is allowed. SaveControlsToSession and SaveViewState skip writing it when it is null.
    /// </summary>
    public OrderBy CurrentSortOrder {
      get {
        return this._CurrentSortOrder;
      }
      set {
        this._CurrentSortOrder = value;
      }
    }
    #endregion

#region Utility Functions
    /// <summary>
    /// Saves the search text, both filter selections and the paging state to session, so that
    /// Control_Init can restore them on the next first load of the page.
    /// </summary>
    protected override void SaveControlsToSession()
    {
      base.SaveControlsToSession();
      
      // Save filter controls to values to session.
      this.SaveToSession(this.TestCasesSearchArea, this.TestCasesSearchArea.Text);
			
      // Each selected value is prefixed with "$". Example: "3" and "7" become "$3$7", and no
      // selection becomes "".
      ArrayList taskIDFilterValues = MiscUtils.GetSelectedValueList(this.taskIDFilter, null);
      string taskIDFilterSession = "";
      if (taskIDFilterValues != null) {
        foreach (string selectedValue in taskIDFilterValues) {
          taskIDFilterSession += "$" + selectedValue;
        }
      }
      this.SaveToSession(this.taskIDFilter, taskIDFilterSession);
			
      ArrayList TestResultFilterValues = MiscUtils.GetSelectedValueList(this.TestResultFilter, null);
      string TestResultFilterSession = "";
      if (TestResultFilterValues != null) {
        foreach (string selectedValue in TestResultFilterValues) {
          TestResultFilterSession += "$" + selectedValue;
        }
      }
      this.SaveToSession(this.TestResultFilter, TestResultFilterSession);

      
      // Order_By is written only when a sort order exists. Page_Index is written every time.
      if (this.CurrentSortOrder != null)
        this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
      this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
    }

    /// <summary>
    /// Records the raw filter values for the auto-complete request. For the list boxes,
    /// SelectedValue holds only the first selected value.
    /// </summary>
    protected void SaveControlsToSession_Ajax() {
      SaveToSession("TestCasesSearchArea_Ajax", this.TestCasesSearchArea.Text);
      SaveToSession("taskIDFilter_Ajax", this.taskIDFilter.SelectedValue);
      SaveToSession("TestResultFilter_Ajax", this.TestResultFilter.SelectedValue);
      // Stored under a fixed key so that the auto-complete overload can rebuild the same per-page
      // session keys.
      HttpContext.Current.Session["AppRelatvieVirtualPath"] = this.Page.AppRelativeVirtualPath;
    }

    /// <summary>
    /// Removes the saved filters and page index but keeps Order_By, which Control_Init reads before
    /// calling this.
    /// </summary>
    protected override void ClearControlsFromSession()
    {
      base.ClearControlsFromSession();
      
      // Clear filter controls values from session.
      this.RemoveFromSession(this.TestCasesSearchArea);
      this.RemoveFromSession(this.taskIDFilter);
      this.RemoveFromSession(this.TestResultFilter);

      // Removing Page_Index means a later first load starts at record 0 unless it is saved again.
      this.RemoveFromSession(this, "Page_Index");
    }

    /// <summary>
    /// Restores the values that SaveViewState wrote. Empty strings for IsNewRecord and CheckSum
    /// keep the current field values.
    /// </summary>
    protected override void LoadViewState(object savedState)
    {
      base.LoadViewState(savedState);
      
      string isNewRecord = (string)ViewState["IsNewRecord"];
      if (isNewRecord != null && isNewRecord.Length > 0)
        this.IsNewRecord = Boolean.Parse(isNewRecord);
      
      string myCheckSum = (string)ViewState["CheckSum"];
      if (myCheckSum != null && myCheckSum.Length > 0)
        this.CheckSum = myCheckSum;
      
      string pageIndex = (string)ViewState["Page_Index"];
      // Int32.Parse throws if the stored text is not a number. SaveViewState writes it with
      // ToString.
      if (pageIndex != null)
        this.PageIndex = Int32.Parse(pageIndex);
      
      // A missing or empty sort order falls back to a new empty OrderBy, as in Control_Init.
      string currentSortOrder = (string)ViewState["TestCasesRecordControl_OrderBy"];
      if (currentSortOrder != null && currentSortOrder.Length > 0)
        this.CurrentSortOrder = OrderBy.FromXmlString(currentSortOrder);
      else
        // Default sort order
        this.CurrentSortOrder = new OrderBy(true, true);
    }

    /// <summary>
    /// The view-state entries are written before base.SaveViewState runs, so they are included in
    /// the saved state.
    /// </summary>
    protected override object SaveViewState() {
      ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
      ViewState["CheckSum"] = this.CheckSum;
      ViewState["Page_Index"] = this.PageIndex.ToString();
      if (this.CurrentSortOrder != null)
        ViewState["TestCasesRecordControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();

      return base.SaveViewState();
    }
    /// <summary>
    /// Saves this record and the bugs summary table together. It is skipped when the request is a
    /// browser reload, so a resubmitted post does not save a second time.
    /// </summary>
    public virtual void SaveDataOnPage() {
      // Save the data only if this is not a page refresh caused by browser reload menu or button.
      if (!Page.IsPageRefresh){
        this.SaveData();
      }
      if (!Page.IsPageRefresh){
        // The cast assumes the page has a BugsSummaryTableControl with this ID.
        BugsSummaryTableControl bugsSummaryControl = (BugsSummaryTableControl)this.Page.FindControlRecursively("BugsSummaryTableControl");
        bugsSummaryControl.SaveData();
      }
    }

    /// <summary>
    /// Each pager handler saves the current record first and then moves. A save failure, such as a
    /// checksum conflict, rolls back, sets ErrorOnPage and keeps the user on the same record.
    /// </summary>
    public virtual void TestCasesPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
      try {
        try {
          BaseClasses.Utils.DbUtils.StartTransaction();
          // Saving before changing PageIndex matters because SaveData's LoadData uses the current
          // PageIndex to find the record to update.
          this.SaveDataOnPage();
          this.PageIndex = 0;
          DataChanged = true;
          this.Page.CommitTransaction(sender);
        }
        catch (Exception ex) {
          // ErrorOnPage stops Control_PreRender from rebinding, so the user's unsaved input stays
          // on screen with the alert.
          this.Page.RollBackTransaction(sender);
          this.Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }
      finally {
        BaseClasses.Utils.DbUtils.EndTransaction();
      }
    }
    /// <summary>
    /// Sets DisplayLastPage instead of an index, because the last index is known only once LoadData
    /// counts the matches.
    /// </summary>
    public virtual void TestCasesPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
      try {
        try {
          BaseClasses.Utils.DbUtils.StartTransaction();
          this.SaveDataOnPage();
          // Resolved in LoadData to TotalPages - 1.
          this.DisplayLastPage = true;
          DataChanged = true;
          this.Page.CommitTransaction(sender);
        }
        catch (Exception ex) {
          this.Page.RollBackTransaction(sender);
          this.Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }
      finally {
        BaseClasses.Utils.DbUtils.EndTransaction();
      }
    }
    /// <summary>
    /// The index may go past the end, and LoadData clamps it back to the last record.
    /// </summary>
    public virtual void TestCasesPagination_NextPage_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
      try {
        try {
          BaseClasses.Utils.DbUtils.StartTransaction();
          this.SaveDataOnPage();
          this.PageIndex = this.PageIndex + 1;
          DataChanged = true;
          this.Page.CommitTransaction(sender);
        }
        catch (Exception ex) {
          this.Page.RollBackTransaction(sender);
          this.Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }
      finally {
        BaseClasses.Utils.DbUtils.EndTransaction();
      }
    }
    /// <summary>
    /// Jumps to the page number typed into the pager's current-page box. A save is done only when a
    /// record is shown.
    /// </summary>
    public virtual void TestCasesPagination_PageSizeButton_Click(object sender, System.EventArgs args) {
      try {
        try {
          BaseClasses.Utils.DbUtils.StartTransaction();
          if (this.RecordUniqueId != null)
            this.SaveDataOnPage();
          // The box is 1-based, so "4" becomes PageIndex 3. Text that is not a number makes
          // Convert.ToInt32 throw, which is caught and shown as an alert.
          DataChanged = true;
          // Switch to the page specified in the textbox if valid
          this.PageIndex = Convert.ToInt32(TestCasesPagination.CurrentPage.Text) -1;
          this.Page.CommitTransaction(sender);
        }
        catch (Exception ex) {
          this.Page.RollBackTransaction(sender);
          this.Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }
      finally {
        BaseClasses.Utils.DbUtils.EndTransaction();
      }
    }
    /// <summary>
    /// At index 0 it still saves but does not move or request a rebind.
    /// </summary>
    public virtual void TestCasesPagination_PreviousPage_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
      try {
        try {
          BaseClasses.Utils.DbUtils.StartTransaction();
          this.SaveDataOnPage();
          if (this.PageIndex > 0) {
            this.PageIndex = this.PageIndex - 1;
            DataChanged = true;
          }
          this.Page.CommitTransaction(sender);
        }
        catch (Exception ex) {
          this.Page.RollBackTransaction(sender);
          this.Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }
      finally {
        BaseClasses.Utils.DbUtils.EndTransaction();
      }
    }
    
    /// <summary>
    /// Changing either filter list only requests a reload. CreateWhereClause reads the new
    /// selection in PreRender.
    /// </summary>
    protected virtual void taskIDFilter_SelectedIndexChanged(object sender, EventArgs args) {
      DataChanged = true;
    }
    
    protected virtual void TestResultFilter_SelectedIndexChanged(object sender, EventArgs args) {
      DataChanged = true;
    }
    
    
    /// <summary>
    /// Empty clause, so the dropdown lists the first maxItems rows of the lookup table. Override to
    /// restrict the choices.
    /// </summary>
    public virtual WhereClause CreateWhereClause_taskIDDropDownList() {
      WhereClause wc = new WhereClause();
      // Create the where clause to filter the list of records to display in the DropDownList.
      return wc;
    }
    public virtual WhereClause CreateWhereClause_TestResultDropDownList() {
      WhereClause wc = new WhereClause();
      // Create the where clause to filter the list of records to display in the DropDownList.
      return wc;
    }
    public virtual WhereClause CreateWhereClause_UserId1DropDownList() {
      WhereClause wc = new WhereClause();
      // Create the where clause to filter the list of records to display in the DropDownList.
      return wc;
    }
    /// <summary>
    /// Fills the task dropdown with up to maxItems tasks in ascending ID order. It then selects
    /// selectedValue, adds it as an extra item if it is not in the list, and puts a
    /// "--PLEASE_SELECT--" item at the top.
    /// </summary>
    protected virtual void PopulatetaskIDDropDownList(string selectedValue, int maxItems) {
      WhereClause wc = this.CreateWhereClause_taskIDDropDownList();
      OrderBy orderBy = new OrderBy(false, true);
      orderBy.Add(TaskTable.TaskID, OrderByItem.OrderDir.Asc);
      
      this.taskID.Items.Clear();
      // Unlike the filter lists, these dropdowns do not skip duplicate items.
      foreach (TaskRecord itemValue in TaskTable.GetRecords(wc, orderBy, 0, maxItems)) {
        // Create the item and add to the list.
        string cvalue = null;
        string fvalue = null;
        if (itemValue.TaskIDSpecified) {
          cvalue = itemValue.TaskID.ToString();
          fvalue = itemValue.Format(TaskTable.TaskID);
        }
        ListItem newItem = new ListItem(fvalue, cvalue);
        this.taskID.Items.Add(newItem);
      }
      
      // Set the selected value.
      if (selectedValue != null && selectedValue.Length > 0) {
        // Tries the raw value first, then its formatted form. Example: a record whose taskID is
        // 250 while only the first 100 tasks are listed gets a selected item for 250 inserted at
        // the top, so the value is still shown and posted back.
        if (!MiscUtils.SetSelectedValue(this.taskID, selectedValue) && !MiscUtils.SetSelectedValue(this.taskID, TestCasesTable.taskID.Format(selectedValue))) {
          string fvalue = TestCasesTable.taskID.Format(selectedValue);
          ListItem newItem = new ListItem(fvalue, selectedValue);
          newItem.Selected = true;
          this.taskID.Items.Insert(0, newItem);
        }
      }
      
       // The prompt goes in last, so it sits above any inserted item. With no selectedValue it is
       // the first item in the list.
       this.taskID.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
    }
    
    /// <summary>
    /// Same steps as PopulatetaskIDDropDownList for test results: values are TestResultID and texts
    /// are the formatted TestResult column.
    /// </summary>
    protected virtual void PopulateTestResultDropDownList(string selectedValue, int maxItems) {
      WhereClause wc = this.CreateWhereClause_TestResultDropDownList();
      OrderBy orderBy = new OrderBy(false, true);
      orderBy.Add(TestResultsTable.TestResult, OrderByItem.OrderDir.Asc);
      
      this.TestResult.Items.Clear();
      foreach (TestResultsRecord itemValue in TestResultsTable.GetRecords(wc, orderBy, 0, maxItems)) {
        // Create the item and add to the list.
        string cvalue = null;
        string fvalue = null;
        if (itemValue.TestResultIDSpecified) {
          cvalue = itemValue.TestResultID.ToString();
          fvalue = itemValue.Format(TestResultsTable.TestResult);
        }
        ListItem newItem = new ListItem(fvalue, cvalue);
        this.TestResult.Items.Add(newItem);
      }
      
      // Set the selected value.
      if (selectedValue != null && selectedValue.Length > 0) {
        if (!MiscUtils.SetSelectedValue(this.TestResult, selectedValue) && !MiscUtils.SetSelectedValue(this.TestResult, TestCasesTable.TestResult.Format(selectedValue))) {
          string fvalue = TestCasesTable.TestResult.Format(selectedValue);
          ListItem newItem = new ListItem(fvalue, selectedValue);
          newItem.Selected = true;
          this.TestResult.Items.Insert(0, newItem);
        }
      }
      
       this.TestResult.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
    }
    
    /// <summary>
    /// Same steps for users. Items are ordered and labelled by UserName0, with UserId0 as the
    /// value.
    /// </summary>
    protected virtual void PopulateUserId1DropDownList(string selectedValue, int maxItems) {
      WhereClause wc = this.CreateWhereClause_UserId1DropDownList();
      OrderBy orderBy = new OrderBy(false, true);
      orderBy.Add(UsersTable.UserName0, OrderByItem.OrderDir.Asc);
      
      this.UserId1.Items.Clear();
      foreach (UsersRecord itemValue in UsersTable.GetRecords(wc, orderBy, 0, maxItems)) {
        // Create the item and add to the list.
        string cvalue = null;
        string fvalue = null;
        if (itemValue.UserId0Specified) {
          cvalue = itemValue.UserId0.ToString();
          fvalue = itemValue.Format(UsersTable.UserName0);
        }
        ListItem newItem = new ListItem(fvalue, cvalue);
        this.UserId1.Items.Add(newItem);
      }
      
      // Set the selected value.
      if (selectedValue != null && selectedValue.Length > 0) {
        if (!MiscUtils.SetSelectedValue(this.UserId1, selectedValue) && !MiscUtils.SetSelectedValue(this.UserId1, TestCasesTable.UserId0.Format(selectedValue))) {
          string fvalue = TestCasesTable.UserId0.Format(selectedValue);
          ListItem newItem = new ListItem(fvalue, selectedValue);
          newItem.Selected = true;
          this.UserId1.Items.Insert(0, newItem);
        }
      }
      
       this.UserId1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
    }
    /// <summary>
    /// Sends the browser to the add page. ModifyRedirectUrl fills in any braces in the URL from the
    /// current record. If that step fails, the alert is shown and no redirect happens.
    /// </summary>
    public virtual void TestCasesNewButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
      string url = "../TestCases/AddTestCasesPage.aspx";
      bool closePopup=true;
      string urlArgs = null;
      string urlArg = urlArgs;
      try {
        try {
          BaseClasses.Utils.DbUtils.StartTransaction();
          // The control's substitution runs first and the page's second, each on the result of the
          // one before.
          url = this.ModifyRedirectUrl(url, "", false);
          url = this.Page.ModifyRedirectUrl(url, "", false);
          this.Page.CommitTransaction(sender);
        }
        catch (Exception ex) {
          this.Page.RollBackTransaction(sender);
          closePopup = false;
          this.Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }
      finally {
        BaseClasses.Utils.DbUtils.EndTransaction();
      }
      // On success, controls are flagged for saving to session before the redirect, so filters and
      // paging can be restored when the user comes back.
      if (closePopup) {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.Response.Redirect(url);
      } else {
        if (urlArg != null)
          if (!closePopup) {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.CloseWindow(true);
          }
      }
    }
    /// <summary>
    /// Opens the add page prefilled from the shown record. The "{PK}" placeholder needs a record,
    /// so ModifyRedirectUrl throws when none is selected.
    /// </summary>
    public virtual void TestCasesCopyButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
      string url = "../TestCases/AddTestCasesPage.aspx?TestCases={PK}";
      bool closePopup=true;
      string urlArgs = null;
      string urlArg = urlArgs;
      try {
        try {
          BaseClasses.Utils.DbUtils.StartTransaction();
          url = this.ModifyRedirectUrl(url, "", false);
          url = this.Page.ModifyRedirectUrl(url, "", false);
          this.Page.CommitTransaction(sender);
        }
        catch (Exception ex) {
          this.Page.RollBackTransaction(sender);
          closePopup = false;
          this.Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }
      finally {
        BaseClasses.Utils.DbUtils.EndTransaction();
      }
      if (closePopup) {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.Response.Redirect(url);
      } else {
        if (urlArg != null)
          if (!closePopup) {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.CloseWindow(true);
          }
      }
    }
    /// <summary>
    /// Deletes the shown record after the client-side confirmation attached in Control_Load. It is
    /// skipped on a browser reload so the delete is not repeated.
    /// </summary>
    public virtual void TestCasesDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
      try {
        try {
          BaseClasses.Utils.DbUtils.StartTransaction();
          if (!Page.IsPageRefresh) {
            // GetRecord checks DataSource and then RecordUniqueId. With neither there is nothing
            // to delete, and an error is raised.
            if (this.GetRecord() == null) {
              throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
            }
            // Delete itself does nothing for an unsaved record. The flags still force a reload,
            // which moves to the next matching record at the same index.
            this.Delete();
            DataChanged = true;
            ResetData = true;
          }
          this.Page.CommitTransaction(sender);
        }
        catch (Exception ex) {
          this.Page.RollBackTransaction(sender);
          this.Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }
      finally {
        BaseClasses.Utils.DbUtils.EndTransaction();
      }
    }
    /// <summary>
    /// Runs the combined save of the record and the bugs summary. A concurrency or save error rolls
    /// back and keeps the posted input.
    /// </summary>
    public virtual void TestCasesSaveButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
      try {
        try {
          BaseClasses.Utils.DbUtils.StartTransaction();
          this.SaveDataOnPage();
          this.Page.CommitTransaction(sender);
        }
        catch (Exception ex) {
          this.Page.RollBackTransaction(sender);
          this.Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }
      finally {
        BaseClasses.Utils.DbUtils.EndTransaction();
      }
    }
    /// <summary>
    /// Discards unsaved edits by marking the page's record control and the bugs summary for reload.
    /// Both are found by ID on the page.
    /// </summary>
    public virtual void TestCasesRefreshButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
      try {
        try {
          BaseClasses.Utils.DbUtils.StartTransaction();
          // The lookup is by ID, so the control it finds may be a different instance from this
          // one.
          TestCasesRecordControl recordControl = (TestCasesRecordControl)this.Page.FindControlRecursively("TestCasesRecordControl");
          recordControl.ResetData = true;
          BugsSummaryTableControl bugsSummaryControl1 = (BugsSummaryTableControl)this.Page.FindControlRecursively("BugsSummaryTableControl");
          bugsSummaryControl1.ResetData = true;          
          this.Page.CommitTransaction(sender);
        }
        catch (Exception ex) {
          this.Page.RollBackTransaction(sender);
          this.Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }
      finally {
        BaseClasses.Utils.DbUtils.EndTransaction();
      }
    }
    /// <summary>
    /// Clears the search text and both filter selections and forgets the shown record, then
    /// requests a reload. With no filters left, CreateWhereClause falls back to the query-string
    /// key or an empty clause.
    /// </summary>
    public virtual void TestCasesResetButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
      try {
        try {
          BaseClasses.Utils.DbUtils.StartTransaction();
          // Reset the filters.
          this.taskIDFilter.ClearSelection();
          this.TestResultFilter.ClearSelection();
          this.TestCasesSearchArea.Text = "";
          // Clearing the key stops GetRecord from reloading the previously shown record.
          RecordUniqueId = null;
          DataChanged = true;
          this.Page.CommitTransaction(sender);
        }
        catch (Exception ex) {
          this.Page.RollBackTransaction(sender);
          this.Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }
      finally {
        BaseClasses.Utils.DbUtils.EndTransaction();
      }
    }
    /// <summary>
    /// Server-side path of the add-task link, the same flow as the New button. With the client
    /// onClick returning false, the popup opens instead.
    /// </summary>
    public virtual void taskIDAddRecordLink_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
      string url = "../Task/AddTaskPage.aspx";
      bool closePopup=true;
      string urlArgs = null;
      string urlArg = urlArgs;
      try {
        try {
          BaseClasses.Utils.DbUtils.StartTransaction();
          url = this.ModifyRedirectUrl(url, "", false);
          url = this.Page.ModifyRedirectUrl(url, "", false);
          this.Page.CommitTransaction(sender);
        }
        catch (Exception ex) {
          this.Page.RollBackTransaction(sender);
          closePopup = false;
          this.Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }
      finally {
        BaseClasses.Utils.DbUtils.EndTransaction();
      }
      if (closePopup) {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.Response.Redirect(url);
      } else {
        if (urlArg != null)
          if (!closePopup) {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.CloseWindow(true);
          }
      }
    }
    /// <summary>
    /// Same redirect flow, to the add-test-result page.
    /// </summary>
    public virtual void TestResultAddRecordLink_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
      string url = "../TestResults/AddTestResultsPage.aspx";
      bool closePopup=true;
      string urlArgs = null;
      string urlArg = urlArgs;
      try {
        try {
          BaseClasses.Utils.DbUtils.StartTransaction();
          url = this.ModifyRedirectUrl(url, "", false);
          url = this.Page.ModifyRedirectUrl(url, "", false);
          this.Page.CommitTransaction(sender);
        }
        catch (Exception ex) {
          this.Page.RollBackTransaction(sender);
          closePopup = false;
          this.Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }
      finally {
        BaseClasses.Utils.DbUtils.EndTransaction();
      }
      if (closePopup) {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.Response.Redirect(url);
      } else {
        if (urlArg != null)
          if (!closePopup) {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.CloseWindow(true);
          }
      }
    }
    /// <summary>
    /// Same redirect flow, to the add-user page.
    /// </summary>
    public virtual void UserId1AddRecordLink_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
      string url = "../Users/AddUsersPage.aspx";
      bool closePopup=true;
      string urlArgs = null;
      string urlArg = urlArgs;
      try {
        try {
          BaseClasses.Utils.DbUtils.StartTransaction();
          url = this.ModifyRedirectUrl(url, "", false);
          url = this.Page.ModifyRedirectUrl(url, "", false);
          this.Page.CommitTransaction(sender);
        }
        catch (Exception ex) {
          this.Page.RollBackTransaction(sender);
          closePopup = false;
          this.Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }
      finally {
        BaseClasses.Utils.DbUtils.EndTransaction();
      }
      if (closePopup) {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.Response.Redirect(url);
      } else {
        if (urlArg != null)
          if (!closePopup) {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.CloseWindow(true);
          }
      }
    }
    /// <summary>
    /// Search and filter buttons only request a reload. CreateWhereClause picks up the posted
    /// values during PreRender.
    /// </summary>
    public virtual void TestCasesSearchButton_Click(object sender, System.EventArgs args) {
      try {
        try {
          BaseClasses.Utils.DbUtils.StartTransaction();
          DataChanged = true;
          this.Page.CommitTransaction(sender);
        }
        catch (Exception ex) {
          this.Page.RollBackTransaction(sender);
          this.Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }
      finally {
        BaseClasses.Utils.DbUtils.EndTransaction();
      }
    }
    public virtual void TestCasesFilterButton_Click(object sender, System.EventArgs args) {
      try {
        try {
          BaseClasses.Utils.DbUtils.StartTransaction();
          DataChanged = true;
          this.Page.CommitTransaction(sender);
        }
        catch (Exception ex) {
          this.Page.RollBackTransaction(sender);
          this.Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }
      finally {
        BaseClasses.Utils.DbUtils.EndTransaction();
      }
    }
    /// <summary>
    /// Keeps the posted choice selected. If it is no longer in the rebuilt list, it is inserted at
    /// the top so the value is not lost before GetUIData reads it.
    /// </summary>
    protected virtual void taskID_SelectedIndexChanged(object sender, EventArgs args) {
      string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.taskID);
      if (selectedValue != null && selectedValue.Length > 0) {
        if (!MiscUtils.SetSelectedValue(this.taskID, selectedValue) && !MiscUtils.SetSelectedValue(this.taskID, TestCasesTable.taskID.Format(selectedValue))) {
          string fvalue = TestCasesTable.taskID.Format(selectedValue);
          ListItem newItem = new ListItem(fvalue, selectedValue);
          newItem.Selected = true;
          this.taskID.Items.Insert(0, newItem);
        }
      }
    }
    
    /// <summary>
    /// Same reselect-or-insert step for the test-result dropdown.
    /// </summary>
    protected virtual void TestResult_SelectedIndexChanged(object sender, EventArgs args) {
      string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.TestResult);
      if (selectedValue != null && selectedValue.Length > 0) {
        if (!MiscUtils.SetSelectedValue(this.TestResult, selectedValue) && !MiscUtils.SetSelectedValue(this.TestResult, TestCasesTable.TestResult.Format(selectedValue))) {
          string fvalue = TestCasesTable.TestResult.Format(selectedValue);
          ListItem newItem = new ListItem(fvalue, selectedValue);
          newItem.Selected = true;
          this.TestResult.Items.Insert(0, newItem);
        }
      }
    }
    
    /// <summary>
    /// Same step for the user dropdown, formatted through the UserId0 column.
    /// </summary>
    protected virtual void UserId1_SelectedIndexChanged(object sender, EventArgs args) {
      string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.UserId1);
      if (selectedValue != null && selectedValue.Length > 0) {
        if (!MiscUtils.SetSelectedValue(this.UserId1, selectedValue) && !MiscUtils.SetSelectedValue(this.UserId1, TestCasesTable.UserId0.Format(selectedValue))) {
          string fvalue = TestCasesTable.UserId0.Format(selectedValue);
          ListItem newItem = new ListItem(fvalue, selectedValue);
          newItem.Selected = true;
          this.UserId1.Items.Insert(0, newItem);
        }
      }
    }
    
#endregion

#region "Convenience methods to get UI objects"
			      
    /// <summary>
    /// Each accessor searches this control's subtree by ID on every call, without caching, and
    /// casts the result to the expected control type.
    /// </summary>
    public System.Web.UI.WebControls.Literal TestCasesTitle { 
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "TestCasesTitle");
      }
		}
      
    public System.Web.UI.WebControls.TextBox TestCasesSearchArea { 
      get {
        return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "TestCasesSearchArea");
      }
		}
      
    public IThemeButton TestCasesSearchButton { 
      get {
        return (IThemeButton)MiscUtils.FindControlRecursively(this, "TestCasesSearchButton");
      }
		}
      
    public System.Web.UI.WebControls.ListBox taskIDFilter { 
      get {
        return (System.Web.UI.WebControls.ListBox)MiscUtils.FindControlRecursively(this, "taskIDFilter");
      }
		}
      
    public System.Web.UI.WebControls.Literal taskIDLabel { 
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "taskIDLabel");
      }
		}
      
    public System.Web.UI.WebControls.ListBox TestResultFilter { 
      get {
        return (System.Web.UI.WebControls.ListBox)MiscUtils.FindControlRecursively(this, "TestResultFilter");
      }
		}
      
    public System.Web.UI.WebControls.Literal TestResultLabel { 
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "TestResultLabel");
      }
		}
      
    public IThemeButton TestCasesFilterButton { 
      get {
        return (IThemeButton)MiscUtils.FindControlRecursively(this, "TestCasesFilterButton");
      }
		}
      
    public IPaginationShort TestCasesPagination { 
      get {
        return (IPaginationShort)MiscUtils.FindControlRecursively(this, "TestCasesPagination");
      }
		}
      
    public System.Web.UI.WebControls.ImageButton TestCasesNewButton { 
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TestCasesNewButton");
      }
		}
      
    public System.Web.UI.WebControls.ImageButton TestCasesCopyButton { 
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TestCasesCopyButton");
      }
		}
      
    public System.Web.UI.WebControls.ImageButton TestCasesDeleteButton { 
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TestCasesDeleteButton");
      }
		}
      
    public System.Web.UI.WebControls.ImageButton TestCasesSaveButton { 
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TestCasesSaveButton");
      }
		}
      
    public System.Web.UI.WebControls.ImageButton TestCasesRefreshButton { 
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TestCasesRefreshButton");
      }
		}
      
    public System.Web.UI.WebControls.ImageButton TestCasesResetButton { 
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TestCasesResetButton");
      }
		}
      
    public System.Web.UI.WebControls.Literal taskIDLabel1 { 
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "taskIDLabel1");
      }
		}
      
    public System.Web.UI.WebControls.Literal TestCaseNameLabel { 
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "TestCaseNameLabel");
      }
		}
      
    public System.Web.UI.WebControls.Literal RequirementsLabel { 
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "RequirementsLabel");
      }
		}
      
    public System.Web.UI.WebControls.Literal PrerequisiteLabel { 
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "PrerequisiteLabel");
      }
		}
      
    public System.Web.UI.WebControls.Literal ReprStepsLabel { 
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "ReprStepsLabel");
      }
		}
      
    public System.Web.UI.WebControls.Literal ExpectedResultLabel { 
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "ExpectedResultLabel");
      }
		}
      
    public System.Web.UI.WebControls.Literal TestResultLabel1 { 
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "TestResultLabel1");
      }
		}
      
    public System.Web.UI.WebControls.Literal userIDLabel { 
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "userIDLabel");
      }
		}
      
    public System.Web.UI.WebControls.DropDownList taskID { 
      get {
        return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "taskID");
      }
		}
      
    public System.Web.UI.WebControls.ImageButton taskIDAddRecordLink { 
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "taskIDAddRecordLink");
      }
		}
      
    public System.Web.UI.WebControls.TextBox TestCaseName { 
      get {
        return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "TestCaseName");
      }
		}
      
    public System.Web.UI.WebControls.TextBox Requirements { 
      get {
        return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "Requirements");
      }
		}
      
    public System.Web.UI.WebControls.TextBox Prerequisite { 
      get {
        return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "Prerequisite");
      }
		}
      
    public FredCK.FCKeditorV2.FCKeditor ReprSteps { 
      get {
        return (FredCK.FCKeditorV2.FCKeditor)MiscUtils.FindControlRecursively(this, "ReprSteps");
      }
		}
      
    public System.Web.UI.WebControls.TextBox ExpectedResult { 
      get {
        return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "ExpectedResult");
      }
		}
      
    public System.Web.UI.WebControls.DropDownList TestResult { 
      get {
        return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "TestResult");
      }
		}
      
    public System.Web.UI.WebControls.ImageButton TestResultAddRecordLink { 
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TestResultAddRecordLink");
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
        
    /// <summary>
    /// Makes sure a record exists before URL placeholders are filled. Errors from GetRecord are
    /// swallowed, so a missing record only matters when the URL has a "{".
    /// </summary>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt) {
      TestCasesRecord rec = null;
      
      try {
				rec = this.GetRecord();
      } catch (Exception) {
      }
      // Example: "../TestCases/AddTestCasesPage.aspx?TestCases={PK}" with no record throws the
      // localized "no record selected" error. The New button's URL has no braces and passes
      // through.
      if (rec == null && url.IndexOf("{") >= 0) {
        throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
      }
      
      return this.ModifyRedirectUrl(url, arg, rec,bEncrypt);
    }
    /// <summary>
    /// Returns the bound record when there is one. Otherwise it reloads by the key kept in view
    /// state, which lets handlers that run before LoadData act on the shown record. It returns null
    /// when neither is available.
    /// </summary>
    public TestCasesRecord GetRecord() {
      
      if (this.DataSource != null) {
        return this.DataSource;
      }
      
      if (RecordUniqueId != null) {
        return TestCasesTable.GetRecord(RecordUniqueId, true);
      }
      
      return null;
    }



    /// <summary>
    /// Hides Control.Page with a cast to BaseApplicationPage, which gives access to the
    /// transaction, resource, redirect and error-flag members used throughout this control.
    /// </summary>
    public new BaseApplicationPage Page {
      get {
        return ((BaseApplicationPage)base.Page);
      }
    }
    #endregion

}
  
}
