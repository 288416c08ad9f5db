/*
 * Shows TestCasesRecord rows as a paged, sortable and filterable grid. Control_Init wires every
 * button, sort link and filter, and restores state from session. The click handlers mostly just
 * change PageIndex, CurrentSortOrder or the DataChanged and ResetData flags. Control_PreRender
 * then runs LoadData, which builds a WhereClause, counts and fetches one page and prepends unsaved
 * new rows, and then DataBind, which fills the pager, the dropdowns and the repeater rows. Sort,
 * paging and queued deletions survive postbacks through ViewState, and session copies of the
 * filters feed the auto-completion query.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web;
using System.Resources;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;
using ReportTools.ReportCreator;
using ReportTools.Shared;
using velnelio.Business;
using velnelio.UI;

namespace velnelio.UI.Controls.ShowTestCasesTablePage
{
/// <summary>
/// Holds the grid behaviour for TestCasesTableControl. The virtual handlers and data methods are
/// the override points, and the refresh handler reaches ResetData by casting the control found on
/// the page to TestCasesTableControl.
/// </summary>
public class BaseTestCasesTableControl : BaseApplicationTableControl
{
        public BaseTestCasesTableControl()
        {
            // Click handlers run between Load and PreRender in the page lifecycle, so they only
            // need to set flags; the PreRender handler subscribed here does the loading and
            // binding afterwards.
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }
        
  
        // To customize, override this method in TestCasesTableControl.
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
        

                // Register the event handlers.
                
          this.TestCasesPagination.FirstPage.Click += new ImageClickEventHandler(TestCasesPagination_FirstPage_Click);
          this.TestCasesPagination.LastPage.Click += new ImageClickEventHandler(TestCasesPagination_LastPage_Click);
          this.TestCasesPagination.NextPage.Click += new ImageClickEventHandler(TestCasesPagination_NextPage_Click);
          this.TestCasesPagination.PageSizeButton.Click += new EventHandler(TestCasesPagination_PageSizeButton_Click);
          this.TestCasesPagination.PreviousPage.Click += new ImageClickEventHandler(TestCasesPagination_PreviousPage_Click);
          // Each sortable column header is a LinkButton wired to a handler that toggles or
          // replaces CurrentSortOrder for its column; ReprStepsLabel, taskIDLabel and
          // TestResultLabel are Literals and get no sort handler.
          this.ExpectedResultLabel.Click += new EventHandler(ExpectedResultLabel_Click);
          this.PrerequisiteLabel.Click += new EventHandler(PrerequisiteLabel_Click);
          this.RequirementsLabel.Click += new EventHandler(RequirementsLabel_Click);
          this.taskIDLabel1.Click += new EventHandler(taskIDLabel1_Click);
          this.TestCaseNameLabel.Click += new EventHandler(TestCaseNameLabel_Click);
          this.TestResultLabel1.Click += new EventHandler(TestResultLabel1_Click);
          this.userIDLabel.Click += new EventHandler(userIDLabel_Click);
          this.TestCasesCopyButton.Click += new ImageClickEventHandler(TestCasesCopyButton_Click);
          this.TestCasesDeleteButton.Click += new ImageClickEventHandler(TestCasesDeleteButton_Click);
          this.TestCasesEditButton.Click += new ImageClickEventHandler(TestCasesEditButton_Click);
          this.TestCasesExportButton.Click += new ImageClickEventHandler(TestCasesExportButton_Click);
          // The export, Excel, PDF and Word buttons are registered as postback triggers for the
          // enclosing TestCasesTableControlUpdatePanel, because their handlers write a file into
          // Page.Response rather than updating the grid.
          this.Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "TestCasesExportButton"),
            MiscUtils.GetParentControlObject(this, "TestCasesTableControlUpdatePanel"));
          
          this.TestCasesExportExcelButton.Click += new ImageClickEventHandler(TestCasesExportExcelButton_Click);
          this.Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "TestCasesExportExcelButton"),
            MiscUtils.GetParentControlObject(this, "TestCasesTableControlUpdatePanel"));
          
          this.TestCasesImportButton.Click += new ImageClickEventHandler(TestCasesImportButton_Click);
          this.TestCasesNewButton.Click += new ImageClickEventHandler(TestCasesNewButton_Click);
          this.TestCasesPDFButton.Click += new ImageClickEventHandler(TestCasesPDFButton_Click);
          this.Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "TestCasesPDFButton"),
            MiscUtils.GetParentControlObject(this, "TestCasesTableControlUpdatePanel"));
          
          this.TestCasesRefreshButton.Click += new ImageClickEventHandler(TestCasesRefreshButton_Click);
          this.TestCasesResetButton.Click += new ImageClickEventHandler(TestCasesResetButton_Click);
          this.TestCasesWordButton.Click += new ImageClickEventHandler(TestCasesWordButton_Click);
          this.Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "TestCasesWordButton"),
            MiscUtils.GetParentControlObject(this, "TestCasesTableControlUpdatePanel"));
          
          // Search and both dropdown filters only set DataChanged; CreateWhereClause reads the new
          // filter values from the controls again during PreRender.
          this.TestCasesSearchButton.Button.Click += new EventHandler(this.TestCasesSearchButton_Click);
          this.taskIDFilter.SelectedIndexChanged += new EventHandler(this.taskIDFilter_SelectedIndexChanged);
          this.TestResultFilter.SelectedIndexChanged += new EventHandler(this.TestResultFilter_SelectedIndexChanged);

            // Populate the filters if we are here the first time and the filter values are available in the session.
        // Ajax Auto Suggest
        if (!this.Page.IsPostBack && InSession(this.taskIDFilter))
        {
          // On the first request a filter value kept in session is added as a single item and
          // selected. ClearControlsFromSession below removes it from session, so this selection is
          // what carries the value into DataBind, where PopulatetaskIDFilter rebuilds the full
          // list and selects it again.
          this.taskIDFilter.Items.Add(new ListItem(this.GetFromSession(this.taskIDFilter), this.GetFromSession(this.taskIDFilter)));
          this.taskIDFilter.SelectedValue = this.GetFromSession(this.taskIDFilter);
        }
        // Ajax Auto Suggest
        if (!this.Page.IsPostBack && InSession(this.TestCasesSearchArea))
        {
          // The search text is restored the same way, straight into the text box, so
          // CreateWhereClause applies it on the first load.
          this.TestCasesSearchArea.Text = this.GetFromSession(this.TestCasesSearchArea);
        }
        // Ajax Auto Suggest
        if (!this.Page.IsPostBack && InSession(this.TestResultFilter))
        {
          this.TestResultFilter.Items.Add(new ListItem(this.GetFromSession(this.TestResultFilter), this.GetFromSession(this.TestResultFilter)));
          this.TestResultFilter.SelectedValue = this.GetFromSession(this.TestResultFilter);
        }
            // Setup the sorting events.
            if (InSession(this, "Order_By"))
                CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
            else
                CurrentSortOrder = new OrderBy(true, true);

            // Before this step the sort order is rebuilt from its XML form in session, or set to a
            // new OrderBy(true, true). Page size and index default to 10 rows and page 0 when
            // session holds no value, and Convert.ToInt32 throws if a stored value is not numeric.
            PageSize = Convert.ToInt32(GetFromSession(this, "Page_Size", "10"));
            PageIndex = Convert.ToInt32(GetFromSession(this, "Page_Index", "0"));

            // Session values are read once and removed here. On a postback LoadViewState runs
            // after Init and overwrites the sort order, page index and page size set above.
            ClearControlsFromSession();




        }

        // To customize, override this method in TestCasesTableControl.
        protected virtual void Control_Load(object sender, EventArgs e)
        {
            
        // Runs on every load, so the _Ajax session copies always hold the latest filter values.
        // The four-argument CreateWhereClause reads them back using the session id, the
        // app-relative path saved here and the same key names.
        SaveControlsToSession_Ajax();
            // Show confirmation message on Click
            this.TestCasesDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "velnelio") + "'));");
        }

        // Read data from database. To customize, override this method in TestCasesTableControl.
        public virtual void LoadData()
        {

          // Works out TotalRecords and a page index kept in range, then fills DataSource in one of
          // three ways: an empty array, the rows already on screen, or one page from the database.
          // Every path that completes ends in AddNewRecords, so unsaved new rows are kept.
          try
          {
          
            // Get the WhereClause and theessential OrderBy for the strongly-typed function
            WhereClause wc = CreateWhereClause();

            // if the WhereClause is set to false then there is no need to do a query on the database
            // as the result is know to be an empty data set.  This check is required by security.
            if (wc != null && ! wc.RunQuery)
            {
                // An empty array rather than null keeps DataBind running, because DataBind stops
                // early only when DataSource is null.
                this.DataSource = new TestCasesRecord[0];
                AddNewRecords();
                return;
            }

            // Sorting comes from CreateOrderBy, which subclasses can override; the exports use the
            // same method, so they follow the grid order.
            OrderBy orderBy = CreateOrderBy();

            
            // Get the pagesize from the pagesize control.
            GetPageSize();

            
            // Get the total number of records to be queried from the database.
            this.TotalRecords = BaseTestCasesTable.GetRecordCount(wc);

            // Keep the PageIndex within the available pages; move to the last page when requested.
            if (this.TotalPages <= 0 || this.PageIndex < 0)
            {
                // Setting TotalRecords just above also recomputes TotalPages, so these checks use
                // the new count. With 23 records and a page size of 10 there are 3 pages: a
                // PageIndex of 5 becomes 2, and an empty result gives 0 pages and PageIndex 0.
                this.PageIndex = 0;
            }
            else if (this.DisplayLastPage || (this.PageIndex >= this.TotalPages))
            {
                // DisplayLastPage, set by the Last button, moves the view to page TotalPages - 1,
                // for example index 2 when there are 3 pages.
                this.PageIndex = this.TotalPages - 1;
            }

            // Create a strongly-typed array of the TestCasesRecord that will hold the records.
            if (this.TotalRecords <= 0) {  // No records were found.
              this.DataSource = new TestCasesRecord[0];
            } else if (AddNewRecord > 0) {  // A new record is added outside this table control.

              // When AddNewRecord is positive, the grid is rebuilt from its own rows instead of a
              // new database page. Each existing row reloads its record with GetRecord and then
              // takes the user's unsaved edits with GetUIData. New rows are skipped here because
              // AddNewRecords collects them from the repeater.
              ArrayList _recordList = new ArrayList();
              foreach (TestCasesTableControlRow recCtl in this.GetRecordControls()) {
                if (!recCtl.IsNewRecord) {
                  recCtl.DataSource = recCtl.GetRecord();
                  recCtl.GetUIData();
                  _recordList.Add(recCtl.DataSource);
                }
              }
              // ToArray with the record type returns a TestCasesRecord[] that can be cast; the
              // object[] returned by the parameterless overload could not be cast this way.
              this.DataSource = (TestCasesRecord[])_recordList.ToArray(Type.GetType("velnelio.Business.TestCasesRecord"));
            } else {  // Retrieve the records and set the table DataSource.
              // Only PageSize records are fetched starting at PageIndex (zero based).
              
                this.DataSource = BaseTestCasesTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
                
            }
            // Runs for both the database and the on-screen paths, putting unsaved new rows and any
            // requested blank rows at the top of DataSource.
            AddNewRecords();
          } catch (Exception ex) {
            throw ex;
          }
        
        }

        /// <summary>
        /// Depends on LoadData having filled DataSource earlier in the same request;
        /// Control_PreRender always calls the two in that order.
        /// </summary>
        public override void DataBind()
        {
            base.DataBind();

            // When no data was loaded, only the base binding runs, and the pager, filters and rows
            // keep their previous state.
            if (this.DataSource == null)
                return;

            // Called with the whole DataSource before any row binds, once each for the taskID,
            // TestResult and UserId0 columns.
            PreFetchForeignKeyValues();

            // Setup the pagination controls.
            BindPaginationControls();

            // Populate all filters data.
            PopulatetaskIDFilter(MiscUtils.GetSelectedValue(taskIDFilter, GetFromSession(taskIDFilter)), 500);
            // Each dropdown is rebuilt from at most 500 lookup records. The value passed in is the
            // current selection, with the session value as GetSelectedValue's second argument.
            PopulateTestResultFilter(MiscUtils.GetSelectedValue(TestResultFilter, GetFromSession(TestResultFilter)), 500);

            

        // Bind the repeater with the list of records to expand the UI.
        System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(FindControl("TestCasesTableControlRepeater"));
        // The repeater creates one item per record. The loop below finds each item's row control
        // and binds it to the record at the same position, so index has to stay in step with
        // rep.Items.
        rep.DataSource = this.DataSource;
        rep.DataBind();

        int index = 0;
        foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
        {
          // Loop through all rows in the table, set its DataSource and call DataBind().
          TestCasesTableControlRow recControl = (TestCasesTableControlRow)(repItem.FindControl("TestCasesTableControlRow"));
          recControl.DataSource = this.DataSource[index];
          recControl.DataBind();
          // Rows whose id is queued in DeletedRecordIds are bound but hidden until SaveData
          // deletes them.
          recControl.Visible = !this.InDeletedRecordIds(recControl);
          index++;
        }
            

        }
        /// <summary>
        /// Public so it can be called outside DataBind. It does nothing while no data is loaded.
        /// </summary>
        public void PreFetchForeignKeyValues() {
          if (this.DataSource == null) return;
          
            this.Page.PregetDfkaRecords(BaseTestCasesTable.taskID, this.DataSource);
            this.Page.PregetDfkaRecords(BaseTestCasesTable.TestResult, this.DataSource);
            this.Page.PregetDfkaRecords(BaseTestCasesTable.UserId0, this.DataSource);
        }
      

      // Populate the UI controls.
      
        protected virtual void BindPaginationControls()
        {
          // Setup the pagination controls.

          // Bind the buttons for TestCasesTableControl pagination.
          

          this.TestCasesPagination.FirstPage.Enabled = ! (this.PageIndex == 0);
          // At PageIndex 0 of 3 pages, First and Previous are disabled and Next and Last are
          // enabled. With 0 pages, PageIndex is 0, so First and Previous are disabled by the index
          // test and Next and Last by the explicit TotalPages checks.
          this.TestCasesPagination.LastPage.Enabled = ! (this.PageIndex == this.TotalPages - 1);
          if (this.TotalPages == 0)
            this.TestCasesPagination.LastPage.Enabled = false;
          this.TestCasesPagination.NextPage.Enabled = ! (this.PageIndex == this.TotalPages - 1);
          if (this.TotalPages == 0)
            this.TestCasesPagination.NextPage.Enabled = false;
          this.TestCasesPagination.PreviousPage.Enabled = ! (this.PageIndex == 0);

          // Bind the TextBox for TestCasesTableControl pagination.
          if (this.TotalPages > 0)
            this.TestCasesPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
          else
            this.TestCasesPagination.CurrentPage.Text = "0";
          // CurrentPage, set just above, shows PageIndex + 1, or 0 when there are no pages.
          // TestCasesPagination_PageSizeButton_Click reads both this box and the page-size box
          // back and subtracts 1 from the page.
          this.TestCasesPagination.PageSize.Text = this.PageSize.ToString();

          // Bind the labels for TestCasesTableControl pagination.
          
          this.TestCasesTotalItems.Text = this.TotalRecords.ToString();
          // The total is written to two labels: the one in the table header and the one inside the
          // pager.
          this.TestCasesPagination.TotalItems.Text = this.TotalRecords.ToString();
          this.TestCasesPagination.TotalPages.Text = this.TotalPages.ToString();
      
        }
      

        // Save data to database. To customize, override this method in TestCasesTableControl.
        public virtual void SaveData()
        {
            // 1. Loop through all rows and call SaveData() in each row control.
            // 2. If deleted records, delete them.
            // 3. Load again.
            foreach (TestCasesTableControlRow recCtl in GetRecordControls())
            {
              // Queued deletions are carried out per row. Hidden rows that were never queued, such
              // as new rows removed by deferred deletion, are neither saved nor deleted.
              if (this.InDeletedRecordIds(recCtl)) {
                recCtl.Delete();
              } else if (recCtl.Visible) {
                recCtl.SaveData();
              }
            }
            // Both flags make PreRender reload from the database. ResetData also stops
            // AddNewRecords from carrying over unsaved new rows from the repeater.
            this.DataChanged = true;
            ResetData = true;
        }
        

        /// <summary>
        /// Single source of sort order for LoadData and for every export and report handler below.
        /// </summary>
        public virtual OrderBy CreateOrderBy()
        {
            return this.CurrentSortOrder;
        }
        

        // Create a where clause for the filters in the header of the data table.
        public virtual WhereClause CreateWhereClause()
        {
          // This follwing line clears the InnerFilter property of the data table object
          // effectively clearing the search filter that may have been created in a
          // previous search.
          velnelio.Business.TestCasesTable.Instance.InnerFilter = null;
          // Builds the grid query from the three header filters. A filter adds a condition only
          // when a value is selected in it.
          WhereClause wc = new WhereClause();
          
          // taskID must equal the selected value; the session value is passed to GetSelectedValue
          // as a fallback.
          if (MiscUtils.IsValueSelected(this.taskIDFilter)) {
            wc.iAND(BaseTestCasesTable.taskID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(taskIDFilter, GetFromSession(taskIDFilter)), false, false);
          }
          
          // Leading and trailing "..." are stripped from the text box itself, because
          // FormatSuggestions adds these marks to shortened suggestions. For "...abc..." the first
          // step gives "abc..." and the second gives "abc".
          if (MiscUtils.IsValueSelected(this.TestCasesSearchArea))
          {
          
            // Clean up the search expression to ignore unwanted characters.
            if (this.TestCasesSearchArea.Text.StartsWith("..."))
              this.TestCasesSearchArea.Text = this.TestCasesSearchArea.Text.Substring(3, this.TestCasesSearchArea.Text.Length - 3);
            if (this.TestCasesSearchArea.Text.EndsWith("..."))
              this.TestCasesSearchArea.Text = this.TestCasesSearchArea.Text.Substring(0, this.TestCasesSearchArea.Text.Length - 3);
            // Checked again because stripping can leave nothing: "..." becomes an empty string
            // after the first step.
            if (MiscUtils.IsValueSelected(this.TestCasesSearchArea))
            {
              WhereClause searchAreaWC = new WhereClause();
              
              // The text must occur in TestCaseName or in Requirements. Both Contains conditions
              // go into their own clause through iOR, and that clause joins wc through iAND as one
              // group next to the dropdown filters.
              searchAreaWC.iOR(BaseTestCasesTable.TestCaseName, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.TestCasesSearchArea, GetFromSession(this.TestCasesSearchArea)), true, false);
              searchAreaWC.iOR(BaseTestCasesTable.Requirements, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.TestCasesSearchArea, GetFromSession(this.TestCasesSearchArea)), true, false);
              wc.iAND(searchAreaWC);
            }
          
          }
          
          // TestResult must equal the selected value, which PopulateTestResultFilter takes from
          // TestResultID.
          if (MiscUtils.IsValueSelected(this.TestResultFilter)) {
            wc.iAND(BaseTestCasesTable.TestResult, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(TestResultFilter, GetFromSession(TestResultFilter)), false, false);
          }
              return wc;
        }
        

        
        /// <summary>
        /// Builds the same filters for auto-completion calls. It reads the dropdown values from the
        /// session copies written by SaveControlsToSession_Ajax instead of from the controls, and
        /// it uses the search text only when it comes from the named search control.
        /// </summary>
        public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {
          // This follwing line clears the InnerFilter property of the data table object
          // effectively clearing the search filter that may have been created in a
          // previous search.
          velnelio.Business.TestCasesTable.Instance.InnerFilter = null;
          WhereClause wc = new WhereClause();
          // Each session key is the session id, then the saved path, then the key name, e.g. id +
          // path + "taskIDFilter_Ajax". When nothing was stored under a key, the cast yields null
          // and that filter's value is null.
          string prefixText = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];
                    string taskIDFilter_Ajax = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + prefixText + "taskIDFilter_Ajax"];
          if (MiscUtils.IsValueSelected(taskIDFilter_Ajax))
          {
            wc.iAND(BaseTestCasesTable.taskID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, taskIDFilter_Ajax, false, false);
          }
          // Search conditions are added only when fromSearchControl is "TestCasesSearchArea".
          if (MiscUtils.IsValueSelected(searchText) && (fromSearchControl == "TestCasesSearchArea"))
          {
            
            string TestCasesSearchArea_Ajax;
            WhereClause searchAreaWC;
            
            // Clean up the search expression to ignore unwanted characters.
            TestCasesSearchArea_Ajax = searchText;
            // The cleaned copy goes into the conditions while searchText keeps its dots; for
            // example "...abc" becomes "abc" in the copy.
            if (searchText.StartsWith("..."))
              TestCasesSearchArea_Ajax = searchText.Substring(3, searchText.Length - 3);
            if (searchText.EndsWith("..."))
              TestCasesSearchArea_Ajax = searchText.Substring(0, searchText.Length - 3);
            // Surrounding spaces are trimmed, so " abc " searches for "abc".
            TestCasesSearchArea_Ajax = TestCasesSearchArea_Ajax.Trim();
            if (MiscUtils.IsValueSelected(searchText))
            {
              // create the where condition based on the searchText.
              searchAreaWC = new WhereClause();
              
              // Check if we want to configure the AutoSuggest to display the words which starts with searchText.
              // In that scenario alter the where clause to only search for the words starting with prefixText.
              if (StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring"))
              {
                // In word-start mode a record matches when TestCaseName or Requirements starts
                // with the text, or contains the separator string followed by the text.
                // GetAutoCompletionList_TestCasesSearchArea passes "[^a-zA-Z0-9]" as that
                // separator.
                searchAreaWC.iOR(BaseTestCasesTable.TestCaseName, BaseFilter.ComparisonOperator.Starts_With, TestCasesSearchArea_Ajax, true, false);
                searchAreaWC.iOR(BaseTestCasesTable.TestCaseName, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + TestCasesSearchArea_Ajax, true, false);
                searchAreaWC.iOR(BaseTestCasesTable.Requirements, BaseFilter.ComparisonOperator.Starts_With, TestCasesSearchArea_Ajax, true, false);
                searchAreaWC.iOR(BaseTestCasesTable.Requirements, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + TestCasesSearchArea_Ajax, true, false);
              }
              else
              {
                // Configure the where clause to search for the wholesearch string.
                searchAreaWC.iOR(BaseTestCasesTable.TestCaseName, BaseFilter.ComparisonOperator.Contains, TestCasesSearchArea_Ajax, true, false);
                // In every other mode the text may appear anywhere in either column.
                searchAreaWC.iOR(BaseTestCasesTable.Requirements, BaseFilter.ComparisonOperator.Contains, TestCasesSearchArea_Ajax, true, false);
              }
              wc.iAND(searchAreaWC);
            }
          
          }
          
          // The TestResult filter comes from session in the same way as the taskID filter above.
          string TestResultFilter_Ajax = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + prefixText + "TestResultFilter_Ajax"];
          if (MiscUtils.IsValueSelected(TestResultFilter_Ajax))
          {
            wc.iAND(BaseTestCasesTable.TestResult, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, TestResultFilter_Ajax, false, false);
          }
          return wc;
        }
        

  

  
        // AutoCompletion method for Search TextBox
        public virtual string[] GetAutoCompletionList_TestCasesSearchArea(string prefixText, int count)
        {
          // Collects up to count suggestions by scanning matching records in chunks of 100, for at
          // most 5 chunks (500 records), then returns them sorted.
          ArrayList resultList = new ArrayList();
          int index = 0;
          WhereClause wc = CreateWhereClause(prefixText, "TestCasesSearchArea", "WordsStartingWithSearchString", "[^a-zA-Z0-9]");
          // Fetch the records in chunks of 100 untill we found the match or there are no records left to be searched.
          while ((resultList.Count < count) && (index < 5))
          {
            // index is the page number with a page size of 100, so index 2 asks for records 200 to
            // 299. No sort order is passed.
            velnelio.Business.TestCasesRecord[] dataSource = BaseTestCasesTable.GetRecords(wc, null, index, 100);
            string resultItem = "";
            foreach (velnelio.Business.TestCasesRecord rec in dataSource)
            {
              if (resultList.Count >= count)
                break;
              resultItem = rec.Format(BaseTestCasesTable.TestCaseName);
              // The database match is checked again case-insensitively on the formatted value. If
              // TestCaseName yields a new suggestion, the same record's Requirements is skipped;
              // otherwise Requirements is tried as well.
              if (StringUtils.InvariantUCase(resultItem).Contains(StringUtils.InvariantUCase(prefixText)))
              {
                bool isAdded = FormatSuggestions(prefixText, resultItem, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList);
              // One suggestion per record is enough once the name has produced one.
              if (isAdded) continue;
              }
              // Requirements is tried when the name did not match or its suggestion was already in
              // the list.
              resultItem = rec.Format(BaseTestCasesTable.Requirements);
              if (StringUtils.InvariantUCase(resultItem).Contains(StringUtils.InvariantUCase(prefixText)))
              {
                bool isAdded = FormatSuggestions(prefixText, resultItem, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList);
              }
            }

            // Check for end of the result fetch.
            if (dataSource.Length < 100)
              break;
            // A chunk shorter than 100 means the last records have been read, so the break above
            // ends the loop before the next page is requested.
            index++;
          }

          // The list is sorted with the default comparer, so the result is in alphabetical order
          // rather than database order. FormatSuggestions has already kept duplicates out.
          resultList.Sort();
          string[] resultArray = new string[resultList.Count];
          System.Array.Copy(resultList.ToArray(), resultArray, resultList.Count);
          return resultArray;
        }
        
        public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
        {
          // matchIndex is the first case-insensitive position of prefixText in resultItem, or -1.
          // The branches below move it to the start of the match they choose, then cut a window of
          // about columnLength characters around it, with "..." where text is dropped.
          int matchIndex = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
          string formattedResult = null;
          bool matchFound = false;
          bool added = false;
          
          // Check if we want to configure the AutoSuggest to display the words which starts with searchText.
          // In that scenario ignore the first match. Locate the match occuring at the begining of the word and populate the suggestion list.
          if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && matchIndex != 0)
          {
            // In word-start mode, a match that is not at position 0 must follow a separator. The
            // regex looks for the separator followed by the escaped prefix, and its index points
            // at the separator: in "Login test" with prefix "te" it matches " te" at index 5.
            Regex reg = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
            if (reg.IsMatch(resultItem))
            {
              matchIndex = reg.Match(resultItem).Index;
              matchFound = true;
            }
            // If that position is not a space, the pattern is widened with \S* so the match moves
            // back to the start of the whole non-space run. In "Pre-test" with prefix "te", "-te"
            // is first found at 3 and then "Pre-te" at 0.
            if (matchIndex >= 0 && resultItem[matchIndex].ToString() != " ")
            {
              reg = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
              if (reg.IsMatch(resultItem))
              {
                matchIndex = reg.Match(resultItem).Index;
                matchFound = true;
              }
            }
          }
          // A suggestion is built only when the match is at position 0, a word match was found
          // above, or any-position mode is requested. "Retest" with prefix "te" in word-start mode
          // meets none of these, so nothing is added and false is returned.
          if ((matchIndex == 0) || matchFound || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
          {
            if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
            {
              // In any-position mode the match start moves back to the beginning of the non-space
              // run that holds the prefix.
              Regex reg = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
              if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && reg.IsMatch(resultItem))
              {
                matchIndex = reg.Match(resultItem).Index;
                matchFound = true;
              }
              // When the text from matchIndex on fits in columnLength, it is shown whole from
              // there, with "..." in front if earlier text was dropped. With width 50, a
              // 30-character item matched at 10 gives "..." plus its last 20 characters.
              if ((resultItem.Length - matchIndex) <= columnLength)
              {
                if (matchIndex == 0)
                {
                  formattedResult = resultItem;
                }
                else
                {
                  formattedResult = "..." + resultItem.Substring(matchIndex, resultItem.Length - matchIndex);
                }
              }
              // Match is at beginning and the remaining string is greater than the col length.
              else if(matchIndex == 0)
              {
                // The text is too long and the match is at 0: the first columnLength - 3
                // characters plus "...", 47 + 3 = 50 for width 50.
                formattedResult = resultItem.Substring(matchIndex, columnLength - 3) + "...";
              }
              else
              {
                // The text is too long and the match starts later: "...", then columnLength - 6
                // characters, then "...", again 50 characters in all for width 50.
                formattedResult = "..." + resultItem.Substring(matchIndex, columnLength-6) + "...";
              }

            }
            else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
            {
              // startIndex is half the width, 25 for width 50. The cases below keep the match near
              // the middle of a window of columnLength characters.
              int startIndex = (columnLength/2);
              if (resultItem.Length <= columnLength)
              {
                formattedResult = resultItem;
              }
              // right boundary
              else if ((matchIndex + prefixText.Length) == columnLength)
              {
                // The match ends exactly at the window edge, so the first columnLength characters
                // already contain it.
                formattedResult = resultItem.Substring(0, columnLength) + "...";
              }
              // Remaining string from matchindex is small.
              else if ((resultItem.Length - matchIndex) < (columnLength - startIndex))
              {
                  // Less than half a window follows the match, so the last columnLength characters
                  // are shown. For a 120-character item matched at 100 with width 50, these are
                  // characters 70 to 119.
                  formattedResult = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
              }
              // left boundary
              else if (matchIndex <= startIndex)
              {
                // The match lies within the first half window, so the window starts at the
                // beginning of the text.
                formattedResult = resultItem.Substring(0, columnLength) + "...";
              }
              else
              {
                // Otherwise the window starts startIndex characters before the match: matched at
                // 60 with width 50 it covers characters 35 to 84.
                formattedResult = "..." + resultItem.Substring(matchIndex - startIndex, columnLength) + "...";
              }
            }
            else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
            {
              // Moves matchIndex to the first whitespace after the match start, or to the end of
              // the item, so the window ends with the matched word.
              Regex reg = new Regex(@"\s", RegexOptions.IgnoreCase);
              // find the first white space.
              if (reg.IsMatch(resultItem, matchIndex + 1))
              {
                matchIndex = reg.Match(resultItem, matchIndex + 1).Index;
              }
              else
              {
                matchIndex = resultItem.Length;
              }
              if (matchIndex > resultItem.Length)
                matchIndex = resultItem.Length;
              // If the word ends within columnLength, the text from the start up to that point is
              // shown, with "..." added when more text follows.
              if (matchIndex <= columnLength)
              {
                if (matchIndex == resultItem.Length)
                {
                  formattedResult =  resultItem.Substring(0, matchIndex);
                }
                else
                {
                  formattedResult = resultItem.Substring(0, matchIndex) + "...";
                }
              }
              else if (matchIndex == resultItem.Length)
              {
                // The word ends past the window at the very end of the item: "..." plus the last
                // columnLength - 3 characters.
                formattedResult = "..." + resultItem.Substring(matchIndex - (columnLength - 3), (columnLength-3));
              }
              else
              {
                // The word ends past the window with text after it: columnLength - 6 characters
                // ending at the word, with "..." on both sides.
                formattedResult = "..." + resultItem.Substring(matchIndex - (columnLength - 6), (columnLength-6)) + "...";
              }
            }
            // The result is then cut at line breaks around the match. The first newline at or
            // after the match position ends it, and the last newline before that position starts
            // it, keeping any "..." already there. If the prefix is not found in the cut text,
            // position 0 is used.
            int formattedResultMatchIndex = formattedResult.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
            if (formattedResultMatchIndex < 0) formattedResultMatchIndex = 0;
            Regex reg1 = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
            int carriageReturnIndex = -1;
            // remove carriage return from right most occurance to the end of the string.
            if(reg1.IsMatch(formattedResult, formattedResultMatchIndex))
            {
              carriageReturnIndex = reg1.Match(formattedResult, formattedResultMatchIndex).Index;
            }
            if (carriageReturnIndex > -1)
            {
              if (formattedResult.EndsWith("..."))
              {
                // For "abc\ndef..." with the match at 0, the newline at 3 gives "abc...".
                formattedResult = formattedResult.Substring(0, carriageReturnIndex) + "...";
              }
              else
              {
                formattedResult = formattedResult.Substring(0, carriageReturnIndex);
              }
            }
            // remove carriage return from left most occurance to the front of the string.
            reg1 = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
            carriageReturnIndex = -1;
            if(reg1.IsMatch(formattedResult, formattedResultMatchIndex))
            {
              // The RightToLeft regex searches backwards from the match position. The match length
              // is added below so that both "\n" and "\r\n" are removed: "...x\r\nlogin" with the
              // match at 6 becomes "...login".
              carriageReturnIndex = reg1.Match(formattedResult, formattedResultMatchIndex).Index;
            }
            if (carriageReturnIndex > -1)
            {
              if (formattedResult.StartsWith("..."))
              {
                formattedResult = "..." + formattedResult.Substring(carriageReturnIndex + reg1.Match(formattedResult, formattedResultMatchIndex).Length);
              }
              else
              {
                formattedResult = formattedResult.Substring(carriageReturnIndex + reg1.Match(formattedResult, formattedResultMatchIndex).Length);
              }
            }
            // ArrayList.Contains compares the strings exactly, so a suggestion already in the list
            // is not added again. The return value tells the caller whether this call added one.
            if (formattedResult != null && !resultList.Contains(formattedResult))
            {
              resultList.Add(formattedResult);
              added = true;
            }
          }
          return added;
        }
        protected virtual void GetPageSize()
        {
          if (this.TestCasesPagination.PageSize.Text.Length > 0)
          {
          }
        }

        // Add the new, not yet saved records shown in the table and the requested empty records.
        protected virtual void AddNewRecords()
        {
          // Builds the rows that go ahead of the fetched records: first the unsaved new rows still
          // visible in the repeater, rebuilt from their text boxes, then AddNewRecord blank
          // records.
          ArrayList newRecordList = new ArrayList();

          // After a save, a reset or an immediate delete, ResetData is set and unsaved rows are
          // dropped instead of carried over.
          if (!this.ResetData)
          {
            System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(FindControl("TestCasesTableControlRepeater"));

            foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
            {
              TestCasesTableControlRow recControl = (TestCasesTableControlRow)(repItem.FindControl("TestCasesTableControlRow"));

              // Only visible new rows are kept, so new rows hidden by deferred deletion disappear
              // here.
              if (recControl.Visible && recControl.IsNewRecord)
              {
                TestCasesRecord rec = new TestCasesRecord();

                // A field is parsed only when its box has text; empty boxes leave the field unset
                // on the new record.
                if (recControl.ExpectedResult.Text != "")
                  rec.Parse(recControl.ExpectedResult.Text, BaseTestCasesTable.ExpectedResult);
                if (recControl.Prerequisite.Text != "")
                  rec.Parse(recControl.Prerequisite.Text, BaseTestCasesTable.Prerequisite);
                if (recControl.ReprSteps.Text != "")
                  rec.Parse(recControl.ReprSteps.Text, BaseTestCasesTable.ReprSteps);
                if (recControl.Requirements.Text != "")
                  rec.Parse(recControl.Requirements.Text, BaseTestCasesTable.Requirements);
                if (recControl.taskID.Text != "")
                  rec.Parse(recControl.taskID.Text, BaseTestCasesTable.taskID);
                if (recControl.TestCaseName.Text != "")
                  rec.Parse(recControl.TestCaseName.Text, BaseTestCasesTable.TestCaseName);
                if (recControl.TestResult.Text != "")
                  rec.Parse(recControl.TestResult.Text, BaseTestCasesTable.TestResult);
                // The UserId1 text box fills the UserId0 column.
                if (recControl.UserId1.Text != "")
                  rec.Parse(recControl.UserId1.Text, BaseTestCasesTable.UserId0);

                newRecordList.Add(rec);
              }
            }
          }

          // Add the requested number of empty records at the top.
          for (int count = 1; count <= this.AddNewRecord; count++)
          {
            // Each blank record is inserted at position 0, so blanks end up above the carried
            // rows. With AddNewRecord 2 and one carried row, the order is blank, blank, carried
            // row, then the fetched DataSource.
            newRecordList.Insert(0, new TestCasesRecord());
          }
          // Reset so that the blank rows are added only once.
          this.AddNewRecord = 0;

          if (newRecordList.Count > 0)
          {
            // LoadData sets DataSource before it calls this method, and the new rows are spliced
            // in ahead of those records.
            ArrayList finalList = new ArrayList(this.DataSource);
            finalList.InsertRange(0, newRecordList);
            this.DataSource = (TestCasesRecord[])finalList.ToArray(Type.GetType("velnelio.Business.TestCasesRecord"));
          }
        }

        public void AddToDeletedRecordIds(TestCasesTableControlRow rec)
        {
          // New rows have no database id, so they are not queued; deferred deletion only hides
          // them.
          if (rec.IsNewRecord)
            return;

          if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0)
            this.DeletedRecordIds += ",";

          // Ids are bracketed and comma-separated: adding 7 to "[3]" gives "[3],[7]". The brackets
          // let the IndexOf lookup in InDeletedRecordIds match whole ids, so "[1]" is not found
          // inside "[12]".
          this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
        }

        private bool InDeletedRecordIds(TestCasesTableControlRow rec)
        {
          if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
            return false;

          // A plain substring search over the whole list; an empty or null list means nothing is
          // queued.
          return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
        }

        // Create a where clause for filter taskIDFilter
        public virtual WhereClause CreateWhereClause_taskIDFilter()
        {
          
          // Same conditions as CreateWhereClause, without the taskID condition and without
          // clearing InnerFilter. PopulatetaskIDFilter builds its own empty clause instead of
          // calling this one.
          WhereClause wc = new WhereClause();
          if (MiscUtils.IsValueSelected(this.TestCasesSearchArea))
          {
          
            // Clean up the search expression to ignore unwanted characters.
            if (this.TestCasesSearchArea.Text.StartsWith("..."))
              this.TestCasesSearchArea.Text = this.TestCasesSearchArea.Text.Substring(3, this.TestCasesSearchArea.Text.Length - 3);
            if (this.TestCasesSearchArea.Text.EndsWith("..."))
              this.TestCasesSearchArea.Text = this.TestCasesSearchArea.Text.Substring(0, this.TestCasesSearchArea.Text.Length - 3);
            if (MiscUtils.IsValueSelected(this.TestCasesSearchArea))
            {
              WhereClause searchAreaWC = new WhereClause();
              
              searchAreaWC.iOR(BaseTestCasesTable.TestCaseName, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.TestCasesSearchArea, GetFromSession(this.TestCasesSearchArea)), true, false);
              searchAreaWC.iOR(BaseTestCasesTable.Requirements, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.TestCasesSearchArea, GetFromSession(this.TestCasesSearchArea)), true, false);
              wc.iAND(searchAreaWC);
            }
          
          }
          
          if (MiscUtils.IsValueSelected(this.TestResultFilter)) {
            wc.iAND(BaseTestCasesTable.TestResult, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(TestResultFilter, GetFromSession(TestResultFilter)), false, false);
          }
          return wc;
  
        }
      

        // Create a where clause for filter TestCasesSearchArea
        public virtual WhereClause CreateWhereClause_TestCasesSearchArea()
        {
          
          // Only the two dropdown conditions apply here, since the search box is the filter this
          // clause is named for.
          WhereClause wc = new WhereClause();
          if (MiscUtils.IsValueSelected(taskIDFilter)) {
            wc.iAND(BaseTestCasesTable.taskID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(taskIDFilter, GetFromSession(taskIDFilter)), false, false);
          }
          
          if (MiscUtils.IsValueSelected(TestResultFilter)) {
            wc.iAND(BaseTestCasesTable.TestResult, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(TestResultFilter, GetFromSession(TestResultFilter)), false, false);
          }
          return wc;
  
        }
      

        // Create a where clause for filter TestResultFilter
        public virtual WhereClause CreateWhereClause_TestResultFilter()
        {
          
          // The taskID and search conditions without TestResult. Like the other variants, it also
          // strips "..." from the search box text itself.
          WhereClause wc = new WhereClause();
          if (MiscUtils.IsValueSelected(taskIDFilter)) {
            wc.iAND(BaseTestCasesTable.taskID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(taskIDFilter, GetFromSession(taskIDFilter)), false, false);
          }
          
          if (MiscUtils.IsValueSelected(this.TestCasesSearchArea))
          {
          
            // Clean up the search expression to ignore unwanted characters.
            if (this.TestCasesSearchArea.Text.StartsWith("..."))
              this.TestCasesSearchArea.Text = this.TestCasesSearchArea.Text.Substring(3, this.TestCasesSearchArea.Text.Length - 3);
            if (this.TestCasesSearchArea.Text.EndsWith("..."))
              this.TestCasesSearchArea.Text = this.TestCasesSearchArea.Text.Substring(0, this.TestCasesSearchArea.Text.Length - 3);
            if (MiscUtils.IsValueSelected(this.TestCasesSearchArea))
            {
              WhereClause searchAreaWC = new WhereClause();
              
              searchAreaWC.iOR(BaseTestCasesTable.TestCaseName, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.TestCasesSearchArea, GetFromSession(this.TestCasesSearchArea)), true, false);
              searchAreaWC.iOR(BaseTestCasesTable.Requirements, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.TestCasesSearchArea, GetFromSession(this.TestCasesSearchArea)), true, false);
              wc.iAND(searchAreaWC);
            }
          
          }
          return wc;
  
        }
      

        private void Control_PreRender(object sender, System.EventArgs e)
        {
            try
            {

                // One transaction covers the count, the page fetch and the lookups. EndTransaction
                // in finally runs whether loading succeeds or throws.
                DbUtils.StartTransaction();

                // Skipped when a handler set ErrorOnPage, which leaves the previous rendering.
                // Otherwise data is loaded only when a refresh, a change flag or a reset asks for
                // it.
                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
                {
                  
                  this.LoadData();
                  
                  this.DataBind();
                }

            }
            catch (Exception ex)
            {
                // Errors from loading or binding are shown to the user as a script alert rather
                // than an error page.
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

            // Save filter controls to values to session.
            
          this.SaveToSession(this.taskIDFilter, this.taskIDFilter.SelectedValue);
          // Saves the search text and both dropdown selections under the control-based keys that
          // Control_Init reads on the next first visit.
          this.SaveToSession(this.TestCasesSearchArea, this.TestCasesSearchArea.Text);
          this.SaveToSession(this.TestResultFilter, this.TestResultFilter.SelectedValue);

            // Save table control properties to the session.
            if (this.CurrentSortOrder != null)
              this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
            // The sort order is stored as XML and skipped when null. Together with paging, these
            // are the keys Control_Init reads and ClearControlsFromSession removes.
            this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
            this.SaveToSession(this, "Page_Size", this.PageSize.ToString());

            // Pending deletions are saved too; Control_Init does not read them back, and
            // LoadViewState restores them from ViewState on postbacks.
            this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
        }
    protected void SaveControlsToSession_Ajax()
    {
            // Save filter controls to values to session.
            
          this.SaveToSession("taskIDFilter_Ajax", this.taskIDFilter.SelectedValue);
          // These plain-string keys are separate from the control-based keys above and feed only
          // the four-argument CreateWhereClause.
          this.SaveToSession("TestCasesSearchArea_Ajax", this.TestCasesSearchArea.Text);
          this.SaveToSession("TestResultFilter_Ajax", this.TestResultFilter.SelectedValue);
          // The key name has to match the string read in the four-argument CreateWhereClause
          // exactly, because that method uses the path stored here to rebuild its own session
          // keys.
          HttpContext.Current.Session["AppRelatvieVirtualPath"] = Page.AppRelativeVirtualPath;
        }

        protected override void ClearControlsFromSession()
        {
            base.ClearControlsFromSession();

            // Clear filter controls values from the session.
            
          this.RemoveFromSession(this.taskIDFilter);
          this.RemoveFromSession(this.TestCasesSearchArea);
          this.RemoveFromSession(this.TestResultFilter);
            // Clear the table properties from the session.
            this.RemoveFromSession(this, "Order_By");
            this.RemoveFromSession(this, "Page_Index");
            this.RemoveFromSession(this, "Page_Size");
            // Removes exactly the keys written by SaveControlsToSession; the _Ajax copies remain
            // in session.
            this.RemoveFromSession(this, "DeletedRecordIds");
        }

        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);

            // Runs on postback after Init, so these values replace the session defaults set in
            // Control_Init. The sort key here differs from the session key "Order_By".
            string orderByStr = (string)ViewState["TestCasesTableControl_OrderBy"];

            if (orderByStr != null && orderByStr.Length > 0)
                CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
            else
                CurrentSortOrder = new OrderBy(true, true);

            // A missing entry keeps the value that Init set.
            if (ViewState["Page_Index"] != null)
                this.PageIndex = (int)ViewState["Page_Index"];
            if (ViewState["Page_Size"] != null)
                this.PageSize = (int)ViewState["Page_Size"];
            

            this.DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
        }

        protected override object SaveViewState()
        {
            // The entries are written before base.SaveViewState runs, so they are included in the
            // saved state that LoadViewState reads back.
            if (this.CurrentSortOrder != null)
                ViewState["TestCasesTableControl_OrderBy"] =  this.CurrentSortOrder.ToXmlString();
            ViewState["Page_Index"] = this.PageIndex;
            ViewState["Page_Size"] = this.PageSize;
            

            ViewState["DeletedRecordIds"] = this.DeletedRecordIds;

            return (base.SaveViewState());
        }

        // Generate the event handling functions for pagination events.
        
      

      // event handler for ImageButton
      public virtual void TestCasesPagination_FirstPage_Click(object sender, ImageClickEventArgs args)
      {

        try {
          // Only sets state; LoadData fetches page 0 during PreRender.
          this.PageIndex = 0;
          this.DataChanged = true;
          

        } catch (Exception ex) {
          Page.ErrorOnPage = true;
        

          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }
    
      // event handler for ImageButton
      public virtual void TestCasesPagination_LastPage_Click(object sender, ImageClickEventArgs args)
      {

        try {
          // LoadData turns this flag into PageIndex = TotalPages - 1 once the record count is
          // known.
          this.DisplayLastPage = true;
          this.DataChanged = true;
          

        } catch (Exception ex) {
          Page.ErrorOnPage = true;
        

          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }
    
      // event handler for ImageButton
      public virtual void TestCasesPagination_NextPage_Click(object sender, ImageClickEventArgs args)
      {

        try {
          // This can step past the last page; LoadData pulls the index back to TotalPages - 1.
          this.PageIndex += 1;
          this.DataChanged = true;
          

        } catch (Exception ex) {
          Page.ErrorOnPage = true;
        

          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }
    
      // event handler for ImageButton
      public virtual void TestCasesPagination_PageSizeButton_Click(object sender, EventArgs args)
      {

        try {
          this.DataChanged = true;
          // Reads both pager boxes: the new page size and the 1-based page typed by the user, so
          // typing 3 gives PageIndex 2. Non-numeric text throws, and the catch sets ErrorOnPage,
          // which stops PreRender from reloading.
          this.PageSize = System.Convert.ToInt32((this.TestCasesPagination.PageSize.Text));
          this.PageIndex = System.Convert.ToInt32((this.TestCasesPagination.CurrentPage.Text)) - 1;
          

        } catch (Exception ex) {
          Page.ErrorOnPage = true;
        

          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }
    
      // event handler for ImageButton
      public virtual void TestCasesPagination_PreviousPage_Click(object sender, ImageClickEventArgs args)
      {

        try {
          // Does nothing on the first page, so DataChanged stays false and no reload happens.
          if (this.PageIndex > 0) {
            this.PageIndex -= 1;
            this.DataChanged = true;
          }
          

        } catch (Exception ex) {
          Page.ErrorOnPage = true;
        

          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }
    
    

    
      // Generate the event handling functions for sorting events.
      
      public virtual void ExpectedResultLabel_Click(object sender, EventArgs args)
      {

        // Clicking the column that is already in the sort order reverses its direction; clicking
        // another column clears the order and sorts by that column alone, ascending. Two clicks on
        // ExpectedResult give ascending, then descending. PageIndex is left as it is.
        OrderByItem sortItem = this.CurrentSortOrder.Find(BaseTestCasesTable.ExpectedResult);
        if (sortItem != null)
          sortItem.Reverse();
        else {
          CurrentSortOrder.Reset();
          CurrentSortOrder.Add(BaseTestCasesTable.ExpectedResult, OrderByItem.OrderDir.Asc);
        }
        

        this.DataChanged = true;
      }
    
      public virtual void PrerequisiteLabel_Click(object sender, EventArgs args)
      {

        // The same toggle for Prerequisite: reverse it if present, otherwise make it the only
        // ascending key.
        OrderByItem sortItem = this.CurrentSortOrder.Find(BaseTestCasesTable.Prerequisite);
        if (sortItem != null)
          sortItem.Reverse();
        else {
          CurrentSortOrder.Reset();
          CurrentSortOrder.Add(BaseTestCasesTable.Prerequisite, OrderByItem.OrderDir.Asc);
        }
        

        this.DataChanged = true;
      }
    
      public virtual void RequirementsLabel_Click(object sender, EventArgs args)
      {

        // The same toggle for Requirements.
        OrderByItem sortItem = this.CurrentSortOrder.Find(BaseTestCasesTable.Requirements);
        if (sortItem != null)
          sortItem.Reverse();
        else {
          CurrentSortOrder.Reset();
          CurrentSortOrder.Add(BaseTestCasesTable.Requirements, OrderByItem.OrderDir.Asc);
        }
        

        this.DataChanged = true;
      }
    
      public virtual void taskIDLabel1_Click(object sender, EventArgs args)
      {

        // The same toggle for taskID.
        OrderByItem sortItem = this.CurrentSortOrder.Find(BaseTestCasesTable.taskID);
        if (sortItem != null)
          sortItem.Reverse();
        else {
          CurrentSortOrder.Reset();
          CurrentSortOrder.Add(BaseTestCasesTable.taskID, OrderByItem.OrderDir.Asc);
        }
        

        this.DataChanged = true;
      }
    
      public virtual void TestCaseNameLabel_Click(object sender, EventArgs args)
      {

        // The same toggle for TestCaseName.
        OrderByItem sortItem = this.CurrentSortOrder.Find(BaseTestCasesTable.TestCaseName);
        if (sortItem != null)
          sortItem.Reverse();
        else {
          CurrentSortOrder.Reset();
          CurrentSortOrder.Add(BaseTestCasesTable.TestCaseName, OrderByItem.OrderDir.Asc);
        }
        

        this.DataChanged = true;
      }
    
      public virtual void TestResultLabel1_Click(object sender, EventArgs args)
      {

        // The same toggle for TestResult.
        OrderByItem sortItem = this.CurrentSortOrder.Find(BaseTestCasesTable.TestResult);
        if (sortItem != null)
          sortItem.Reverse();
        else {
          CurrentSortOrder.Reset();
          CurrentSortOrder.Add(BaseTestCasesTable.TestResult, OrderByItem.OrderDir.Asc);
        }
        

        this.DataChanged = true;
      }
    
      public virtual void userIDLabel_Click(object sender, EventArgs args)
      {

        // The same toggle for UserId0, which is the column behind the userIDLabel header.
        OrderByItem sortItem = this.CurrentSortOrder.Find(BaseTestCasesTable.UserId0);
        if (sortItem != null)
          sortItem.Reverse();
        else {
          CurrentSortOrder.Reset();
          CurrentSortOrder.Add(BaseTestCasesTable.UserId0, OrderByItem.OrderDir.Asc);
        }
        

        this.DataChanged = true;
      }
    
    

    
      // Generate the event handling functions for button events.
      

      // event handler for ImageButton
      public virtual void TestCasesCopyButton_Click(object sender, ImageClickEventArgs args)
      {

        // {PK} is filled in by ModifyRedirectUrl from the first selected row. With no row selected
        // it throws Err:NoRecSelected, and the catch rolls back and shows the alert instead of
        // redirecting.
        String url = "../TestCases/AddTestCasesPage.aspx?TestCases={PK}";

        bool bCommit = true;
        String errorMessage = null;

        try {
          DbUtils.StartTransaction();
          url = this.ModifyRedirectUrl(url, "", false);
          url = Page.ModifyRedirectUrl(url, "", false);
          Page.CommitTransaction(sender);
        } catch (Exception ex) {
          Page.RollBackTransaction(sender);
          bCommit = false;
          Page.ErrorOnPage = true;

          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        } finally {
          DbUtils.EndTransaction();
        }
        // The redirect happens only after the transaction has ended. ShouldSaveControlsToSession
        // is set first, and the values that SaveControlsToSession stores are the ones Control_Init
        // reads on the next non-postback load.
        if (bCommit) {
          Page.ShouldSaveControlsToSession = true;
          Page.Response.Redirect(url);
        } else if (errorMessage != null && ! bCommit) {
          Page.ShouldSaveControlsToSession = true;
          Page.CloseWindow(true);
        }
      }
    
      // event handler for ImageButton
      public virtual void TestCasesDeleteButton_Click(object sender, ImageClickEventArgs args)
      {

        try {
          DbUtils.StartTransaction();

        // Skipped when Page.IsPageRefresh is true. Otherwise the checked rows are deleted at once
        // (deferDeletion false), which sets DataChanged and ResetData so PreRender reloads; the
        // browser confirm added in Control_Load runs before the postback.
        if (!Page.IsPageRefresh) {
          this.DeleteSelectedRecords(false);
        }

          Page.CommitTransaction(sender);
        } catch (Exception ex) {
          Page.RollBackTransaction(sender);
          Page.ErrorOnPage = true;

          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        } finally {
          DbUtils.EndTransaction();
        }
      }
    
      // event handler for ImageButton
      public virtual void TestCasesEditButton_Click(object sender, ImageClickEventArgs args)
      {

        // Works the same way as the copy handler, with the first selected row's key placed in the
        // edit page URL.
        String url = "../TestCases/EditTestCasesPage.aspx?TestCases={PK}";

        bool bCommit = true;
        String errorMessage = null;

        try {
          DbUtils.StartTransaction();
          url = this.ModifyRedirectUrl(url, "", false);
          url = Page.ModifyRedirectUrl(url, "", false);
          Page.CommitTransaction(sender);
        } catch (Exception ex) {
          Page.RollBackTransaction(sender);
          bCommit = false;
          Page.ErrorOnPage = true;

          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        } finally {
          DbUtils.EndTransaction();
        }
        if (bCommit) {
          Page.ShouldSaveControlsToSession = true;
          Page.Response.Redirect(url);
        } else if (errorMessage != null && ! bCommit) {
          Page.ShouldSaveControlsToSession = true;
          Page.CloseWindow(true);
        }
      }
    
      // event handler for ImageButton
      public virtual void TestCasesExportButton_Click(object sender, ImageClickEventArgs args)
      {

        try {
          DbUtils.StartTransaction();


          // Uses the same filters and sort as the grid. No page index or size is passed, so paging
          // does not limit the export.
          WhereClause wc = this.CreateWhereClause();
          OrderBy orderBy = null;

          orderBy = CreateOrderBy();
          BaseColumn[] columns = new BaseColumn[]{
        
            BaseTestCasesTable.taskID,
          BaseTestCasesTable.TestCaseName,
          BaseTestCasesTable.Requirements,
          BaseTestCasesTable.Prerequisite,
          BaseTestCasesTable.ReprSteps,
          BaseTestCasesTable.ExpectedResult,
          BaseTestCasesTable.TestResult,
          BaseTestCasesTable.UserId0,
          null
        }

          ;
          ExportData data = new ExportData(velnelio.Business.TestCasesTable.Instance, wc, orderBy, columns);
          data.ExportToCSV(Page.Response);
          Page.CommitTransaction(sender);
        } catch (Exception ex) {
          Page.RollBackTransaction(sender);
          Page.ErrorOnPage = true;

          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        } finally {
          DbUtils.EndTransaction();
        }
      }
    
      // event handler for ImageButton
      public virtual void TestCasesExportExcelButton_Click(object sender, ImageClickEventArgs args)
      {

        try {
          DbUtils.StartTransaction();


          WhereClause wc = this.CreateWhereClause();
          OrderBy orderBy = null;

          orderBy = CreateOrderBy();
          // for excel data
          ExportData data = new ExportData(velnelio.Business.TestCasesTable.Instance, wc, orderBy);
          // Columns are added in the same order as the CSV export, each with the "Default" format.
          data.AddColumn(new ExcelColumn(BaseTestCasesTable.taskID, "Default"));
        
          data.AddColumn(new ExcelColumn(BaseTestCasesTable.TestCaseName, "Default"));
        
          data.AddColumn(new ExcelColumn(BaseTestCasesTable.Requirements, "Default"));
        
          data.AddColumn(new ExcelColumn(BaseTestCasesTable.Prerequisite, "Default"));
        
          data.AddColumn(new ExcelColumn(BaseTestCasesTable.ReprSteps, "Default"));
        
          data.AddColumn(new ExcelColumn(BaseTestCasesTable.ExpectedResult, "Default"));
        
          data.AddColumn(new ExcelColumn(BaseTestCasesTable.TestResult, "Default"));
        
          data.AddColumn(new ExcelColumn(BaseTestCasesTable.UserId0, "Default"));
        
          data.ExportToExcel(Page.Response);
          Page.CommitTransaction(sender);
        } catch (Exception ex) {
          Page.RollBackTransaction(sender);
          Page.ErrorOnPage = true;

          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        } finally {
          DbUtils.EndTransaction();
        }
      }
    
      // event handler for ImageButton
      public virtual void TestCasesImportButton_Click(object sender, ImageClickEventArgs args)
      {

        String url = "../Shared/SelectFileToImport.aspx?TableName=TestCases";

        try {
          DbUtils.StartTransaction();


          // Opens the import page in a 700 by 500 pop-up centred on the screen. The browser
          // computes the top and left offsets as (available size - window size) / 2, e.g. 610 on a
          // screen 1920 pixels wide.
          string s = 
                  "window.open('"
                  + Page.EncryptUrlParameter(url)
                  +"','importWindow', 'width=700, height=500,top=' +(screen.availHeight-500)/2 + ',left=' + (screen.availWidth-700)/2+ ', resizable=yes, scrollbars=yes,modal=yes');";
              // ScriptManager.RegisterStartupScript is used so the script is also sent back when
              // the click is a partial update-panel postback.
              ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "OpenPopup", s, true);
          Page.CommitTransaction(sender);
        } catch (Exception ex) {
          Page.RollBackTransaction(sender);
          Page.ErrorOnPage = true;

          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        } finally {
          DbUtils.EndTransaction();
        }
      }
    
      // event handler for ImageButton
      public virtual void TestCasesNewButton_Click(object sender, ImageClickEventArgs args)
      {

        // This URL has no "{" placeholder, so ModifyRedirectUrl does not require a selected row.
        String url = "../TestCases/AddTestCasesPage.aspx";

        bool bCommit = true;
        String errorMessage = null;

        try {
          DbUtils.StartTransaction();
          url = this.ModifyRedirectUrl(url, "", false);
          url = Page.ModifyRedirectUrl(url, "", false);
          Page.CommitTransaction(sender);
        } catch (Exception ex) {
          Page.RollBackTransaction(sender);
          bCommit = false;
          Page.ErrorOnPage = true;

          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        } finally {
          DbUtils.EndTransaction();
        }
        if (bCommit) {
          Page.ShouldSaveControlsToSession = true;
          Page.Response.Redirect(url);
        } else if (errorMessage != null && ! bCommit) {
          Page.ShouldSaveControlsToSession = true;
          Page.CloseWindow(true);
        }
      }
    
      // event handler for ImageButton
      public virtual void TestCasesPDFButton_Click(object sender, ImageClickEventArgs args)
      {

        try {
          DbUtils.StartTransaction();
          PDFReport report = new PDFReport();
          // The report layout comes from a file next to the page, resolved with Server.MapPath.
          report.SpecificReportFileName = Page.Server.MapPath("ShowTestCasesTablePage.TestCasesPDFButton.report");
          report.Title = @"TestCases";
          // Each ${...} key passed to AddColumn is the same key AddData uses below to place a
          // value in that column.
          report.AddColumn(BaseTestCasesTable.taskID.Name, ReportEnum.Align.Right, "${TestCasesTable.taskID.Name}", ReportEnum.Align.Right, 15);
        
          report.AddColumn(BaseTestCasesTable.TestCaseName.Name, ReportEnum.Align.Left, "${TestCasesTable.TestCaseName.Name}", ReportEnum.Align.Left, 20);
        
          report.AddColumn(BaseTestCasesTable.Requirements.Name, ReportEnum.Align.Left, "${TestCasesTable.Requirements.Name}", ReportEnum.Align.Left, 30);
        
          report.AddColumn(BaseTestCasesTable.Prerequisite.Name, ReportEnum.Align.Left, "${TestCasesTable.Prerequisite.Name}", ReportEnum.Align.Left, 30);
        
          report.AddColumn(BaseTestCasesTable.ReprSteps.Name, ReportEnum.Align.Left, "${TestCasesTable.ReprSteps.Name}", ReportEnum.Align.Left, 30);
        
          report.AddColumn(BaseTestCasesTable.ExpectedResult.Name, ReportEnum.Align.Left, "${TestCasesTable.ExpectedResult.Name}", ReportEnum.Align.Left, 30);
        
          report.AddColumn(BaseTestCasesTable.TestResult.Name, ReportEnum.Align.Left, "${TestCasesTable.TestResult.Name}", ReportEnum.Align.Left, 20);
        
          report.AddColumn(BaseTestCasesTable.UserId0.Name, ReportEnum.Align.Left, "${TestCasesTable.UserId0.Name}", ReportEnum.Align.Left, 20);
        
        

        WhereClause wc = this.CreateWhereClause();
        OrderBy orderBy = CreateOrderBy();

        // Records are read 1000 at a time until count reaches the total from GetRecordCount. For
        // 2500 records this fetches pages 0, 1 and 2 holding 1000, 1000 and 500 rows.
        int pageIndex = 0;
        int pageSize = 1000; // read 1000 and write..until all the records.
        int count = 0;
        int totalCount = BaseTestCasesTable.GetRecordCount(wc);

        report.Page = Page.GetResourceValue("Txt:Page", "velnelio");
        report.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);
        BaseTestCasesTable.GetColumnList();
        TestCasesRecord[] recordList = null;
        do
        {
          recordList = BaseTestCasesTable.GetRecords(wc, orderBy, pageIndex, pageSize);
          // A false RunQuery means the result is known to be empty, so no rows are written and the
          // loop condition ends the loop after the first pass.
          if (recordList != null && recordList.Length > 0 && wc.RunQuery)
          {
            foreach (TestCasesRecord rec in recordList)
            {
              
                report.AddData("${TestCasesTable.taskID.Name}", rec.Format(BaseTestCasesTable.taskID), ReportEnum.Align.Right);
              
                report.AddData("${TestCasesTable.TestCaseName.Name}", rec.Format(BaseTestCasesTable.TestCaseName), ReportEnum.Align.Left, 100);
              
                report.AddData("${TestCasesTable.Requirements.Name}", rec.Format(BaseTestCasesTable.Requirements), ReportEnum.Align.Left, 100);
              
                report.AddData("${TestCasesTable.Prerequisite.Name}", rec.Format(BaseTestCasesTable.Prerequisite), ReportEnum.Align.Left, 100);
              
                report.AddData("${TestCasesTable.ReprSteps.Name}", rec.Format(BaseTestCasesTable.ReprSteps), ReportEnum.Align.Left, 100);
              
                report.AddData("${TestCasesTable.ExpectedResult.Name}", rec.Format(BaseTestCasesTable.ExpectedResult), ReportEnum.Align.Left, 100);
              
                report.AddData("${TestCasesTable.TestResult.Name}", rec.Format(BaseTestCasesTable.TestResult), ReportEnum.Align.Left);
              
                report.AddData("${TestCasesTable.UserId0.Name}", rec.Format(BaseTestCasesTable.UserId0), ReportEnum.Align.Left);

                report.WriteRow();
            }
            // The page and running count advance only after a non-empty chunk has been written.
            pageIndex++;
            count += recordList.Length;
          }
        } while (recordList != null && count < totalCount && wc.RunQuery);

        // The report is closed before its bytes are sent as an attachment named after Title plus
        // ".pdf".
        report.Close();
          
        NetUtils.WriteResponseBinaryAttachment(Page.Response, report.Title + ".pdf", report.ReportInByteArray, 0, true);
          
        Page.CommitTransaction(sender);
        } catch (Exception ex) {
          Page.RollBackTransaction(sender);
          Page.ErrorOnPage = true;

          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        } finally {
          DbUtils.EndTransaction();
        }
      }
    
      // event handler for ImageButton
      public virtual void TestCasesRefreshButton_Click(object sender, ImageClickEventArgs args)
      {

        try {
          
      // The table control is found by id on the page and its ResetData is set, so PreRender
      // reloads from the database and drops unsaved new rows.
      TestCasesTableControl ctl = (TestCasesTableControl)Page.FindControlRecursively("TestCasesTableControl");
      ctl.ResetData = true;
      
        } catch (Exception ex) {
          Page.ErrorOnPage = true;
        

          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }
    
      // event handler for ImageButton
      public virtual void TestCasesResetButton_Click(object sender, ImageClickEventArgs args)
      {

        try {
          
      // Clears both dropdowns and the search box; page index and page size are left unchanged.
      this.taskIDFilter.ClearSelection();
      this.TestResultFilter.ClearSelection();
      this.TestCasesSearchArea.Text = "";
      
      // The sort order then goes back to the one saved in session, if any, or to a new default
      // OrderBy.
      CurrentSortOrder.Reset();
      if (InSession(this, "Order_By"))
      CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
      else
      CurrentSortOrder = new OrderBy(true, true);
      
      this.DataChanged = true;
      
        } catch (Exception ex) {
          Page.ErrorOnPage = true;
        

          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }
    
      // event handler for ImageButton
      public virtual void TestCasesWordButton_Click(object sender, ImageClickEventArgs args)
      {

        try {
          DbUtils.StartTransaction();
          // Builds the same columns and paged data loop as the PDF handler, but as a Word report.
          WordReport report = new WordReport();
          report.SpecificReportFileName = Page.Server.MapPath("ShowTestCasesTablePage.TestCasesWordButton.report");
          report.Title = @"TestCases";
          report.AddColumn(BaseTestCasesTable.taskID.Name, ReportEnum.Align.Right, "${TestCasesTable.taskID.Name}", ReportEnum.Align.Right, 15);
        
          report.AddColumn(BaseTestCasesTable.TestCaseName.Name, ReportEnum.Align.Left, "${TestCasesTable.TestCaseName.Name}", ReportEnum.Align.Left, 20);
        
          report.AddColumn(BaseTestCasesTable.Requirements.Name, ReportEnum.Align.Left, "${TestCasesTable.Requirements.Name}", ReportEnum.Align.Left, 30);
        
          report.AddColumn(BaseTestCasesTable.Prerequisite.Name, ReportEnum.Align.Left, "${TestCasesTable.Prerequisite.Name}", ReportEnum.Align.Left, 30);
        
          report.AddColumn(BaseTestCasesTable.ReprSteps.Name, ReportEnum.Align.Left, "${TestCasesTable.ReprSteps.Name}", ReportEnum.Align.Left, 30);
        
          report.AddColumn(BaseTestCasesTable.ExpectedResult.Name, ReportEnum.Align.Left, "${TestCasesTable.ExpectedResult.Name}", ReportEnum.Align.Left, 30);
        
          report.AddColumn(BaseTestCasesTable.TestResult.Name, ReportEnum.Align.Left, "${TestCasesTable.TestResult.Name}", ReportEnum.Align.Left, 20);
        
          report.AddColumn(BaseTestCasesTable.UserId0.Name, ReportEnum.Align.Left, "${TestCasesTable.UserId0.Name}", ReportEnum.Align.Left, 20);
        
        

        WhereClause wc = this.CreateWhereClause();
        OrderBy orderBy = CreateOrderBy();

        int pageIndex = 0;
        int pageSize = 1000; // read 1000 and write..until all the records.
        int count = 0;
        int totalCount = BaseTestCasesTable.GetRecordCount(wc);

        report.Page = Page.GetResourceValue("Txt:Page", "velnelio");
        report.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);
        BaseTestCasesTable.GetColumnList();
        TestCasesRecord[] recordList = null;
        do
        {
          recordList = BaseTestCasesTable.GetRecords(wc, orderBy, pageIndex, pageSize);
          if (recordList != null && recordList.Length > 0 && wc.RunQuery)
          {
            foreach (TestCasesRecord rec in recordList)
            {
              
                report.AddData("${TestCasesTable.taskID.Name}", rec.Format(BaseTestCasesTable.taskID), ReportEnum.Align.Right);
              
                report.AddData("${TestCasesTable.TestCaseName.Name}", rec.Format(BaseTestCasesTable.TestCaseName), ReportEnum.Align.Left, 100);
              
                report.AddData("${TestCasesTable.Requirements.Name}", rec.Format(BaseTestCasesTable.Requirements), ReportEnum.Align.Left, 100);
              
                report.AddData("${TestCasesTable.Prerequisite.Name}", rec.Format(BaseTestCasesTable.Prerequisite), ReportEnum.Align.Left, 100);
              
                report.AddData("${TestCasesTable.ReprSteps.Name}", rec.Format(BaseTestCasesTable.ReprSteps), ReportEnum.Align.Left, 100);
              
                report.AddData("${TestCasesTable.ExpectedResult.Name}", rec.Format(BaseTestCasesTable.ExpectedResult), ReportEnum.Align.Left, 100);
              
                report.AddData("${TestCasesTable.TestResult.Name}", rec.Format(BaseTestCasesTable.TestResult), ReportEnum.Align.Left);
              
                report.AddData("${TestCasesTable.UserId0.Name}", rec.Format(BaseTestCasesTable.UserId0), ReportEnum.Align.Left);

                report.WriteRow();
            }
            pageIndex++;
            count += recordList.Length;
          }
        } while (recordList != null && count < totalCount && wc.RunQuery);

        // save finalises the document before its bytes are sent as an attachment named after Title
        // plus ".doc".
        report.save();

        NetUtils.WriteResponseBinaryAttachment(Page.Response, report.Title + ".doc", report.ReportInByteArray, 0, true);
          
        
          Page.CommitTransaction(sender);
        } catch (Exception ex) {
          Page.RollBackTransaction(sender);
          Page.ErrorOnPage = true;

          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        } finally {
          DbUtils.EndTransaction();
        }
      }
    
      // event handler for ImageButton
      public virtual void TestCasesSearchButton_Click(object sender, EventArgs args)
      {

        try {
          

        // The search text is read from the box by CreateWhereClause during PreRender; this handler
        // only asks for that reload.
        this.DataChanged = true;
        

        } catch (Exception ex) {
          Page.ErrorOnPage = true;
        

          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }
    

      // Generate the event handling functions for filter events.
      protected virtual void taskIDFilter_SelectedIndexChanged(object sender, EventArgs args)
    {

      // The new selection is applied when PreRender calls CreateWhereClause.
      this.DataChanged = true;
    }

    protected virtual void TestResultFilter_SelectedIndexChanged(object sender, EventArgs args)
    {

      // The same applies to the TestResult filter.
      this.DataChanged = true;
    }

        

        #region Helper and Protected Properties


        
        // Public properties ------------------------------

        // Holds the value of the records that are deleted but not yet saved.
        // The Id of the deleted records are stored delimited by brackets and commas,
        // like [2493],[2494],[2495]
        protected string _DeletedRecordIds;
        /// <summary>
        /// Kept across postbacks through ViewState and filled by deferred deletion; SaveData
        /// carries the deletions out.
        /// </summary>
        public string DeletedRecordIds
        {
            get { return this._DeletedRecordIds; }
            set { this._DeletedRecordIds = value; }
        }
        
      // fill the items in the taskIDFilter filter dropdown
      protected virtual void PopulatetaskIDFilter(string selectedValue, int maxItems)
      {

        //Setup the WHERE clause
        
        WhereClause wc = new WhereClause();
        
        // Lists up to maxItems tasks ordered by TaskID with no conditions, so the options do not
        // narrow with the other filters.
        OrderBy orderBy = new OrderBy(false, true);
        
          orderBy.Add(BaseTaskTable.TaskID, OrderByItem.OrderDir.Asc);

        string noValueFormat = Page.GetResourceValue("Txt:Other", "velnelio");
        taskIDFilter.Items.Clear();
      
        foreach (TaskRecord itemValue in BaseTaskTable.GetRecords(wc, orderBy, 0, maxItems))
        {
          // Create the item and add to the list.
          string cvalue = null;
          // A record without a TaskID is shown with the localized "Other" text and a null value.
          string fvalue = noValueFormat;
          if (itemValue.TaskIDSpecified) {
            cvalue = itemValue.TaskID.ToString();
            fvalue = itemValue.Format(BaseTaskTable.TaskID);
          }

          ListItem newItem = new ListItem(fvalue, cvalue);
       // ListItemCollection.IndexOf compares text and value, so a repeated pair is added only
       // once.
       if(taskIDFilter.Items.IndexOf(newItem)<0)
{               taskIDFilter.Items.Add(newItem);
}        }
        // Set the selectedValue.
        MiscUtils.SetSelectedValue(taskIDFilter, selectedValue);

      
        // "All" with value "--ANY--" is inserted at the top after the selection is set. Inserting
        // it does not change which item is selected, and a dropdown with no selection shows this
        // first item.
        taskIDFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "velnelio"), "--ANY--"));
      
      }
    
      // fill the items in the TestResultFilter filter dropdown
      protected virtual void PopulateTestResultFilter(string selectedValue, int maxItems)
      {

        //Setup the WHERE clause
        
        WhereClause wc = new WhereClause();
        
        OrderBy orderBy = new OrderBy(false, true);
        
          // Each item's value is TestResultID while its text is the TestResult column, so
          // CreateWhereClause compares TestCases.TestResult with that id.
          orderBy.Add(BaseTestResultsTable.TestResult, OrderByItem.OrderDir.Asc);

        string noValueFormat = Page.GetResourceValue("Txt:Other", "velnelio");
        TestResultFilter.Items.Clear();
      
        foreach (TestResultsRecord itemValue in BaseTestResultsTable.GetRecords(wc, orderBy, 0, maxItems))
        {
          // Create the item and add to the list.
          string cvalue = null;
          string fvalue = noValueFormat;
          if (itemValue.TestResultIDSpecified) {
            cvalue = itemValue.TestResultID.ToString();
            fvalue = itemValue.Format(BaseTestResultsTable.TestResult);
          }

          ListItem newItem = new ListItem(fvalue, cvalue);
       if(TestResultFilter.Items.IndexOf(newItem)<0)
{               TestResultFilter.Items.Add(newItem);
}        }
        // Set the selectedValue.
        MiscUtils.SetSelectedValue(TestResultFilter, selectedValue);

      
        TestResultFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "velnelio"), "--ANY--"));
      
      }
    
    protected int _PageSize;
        public int PageSize
        {
            get { return this._PageSize; }
            set { this._PageSize = value; }
        }

        protected int _PageIndex;
        public int PageIndex
        {
            get { return this._PageIndex; }
            set { this._PageIndex = value; }
        }

        protected int _TotalRecords;
        public int TotalRecords
        {
            get { return this._TotalRecords; }
            set
            {
                // Setting TotalRecords recomputes TotalPages by rounding up: 21 records at size 10
                // give Ceiling(2.1) = 3. With a PageSize of 0 or less, TotalPages keeps its
                // previous value.
                if (this.PageSize > 0)
                    this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
                this._TotalRecords = value;
            }
        }

        protected int _TotalPages;
        public int TotalPages
        {
            get { return this._TotalPages; }
            set { this._TotalPages = value; }
        }

        protected bool _DisplayLastPage;
        /// <summary>
        /// Set by the Last button and read in LoadData, where it moves the index to the final page.
        /// </summary>
        public bool DisplayLastPage
        {
            get { return this._DisplayLastPage; }
            set { this._DisplayLastPage = value; }
        }

        protected bool _DataChanged;
        /// <summary>
        /// Set by every handler that changes what should be shown; PreRender reloads when it is
        /// true.
        /// </summary>
        public bool DataChanged
        {
            get { return this._DataChanged; }
            set { this._DataChanged = value; }
        }

        protected bool _ResetData;
        /// <summary>
        /// Asks PreRender to reload and tells AddNewRecords to drop unsaved new rows.
        /// </summary>
        public bool ResetData
        {
            get { return this._ResetData; }
            set { this._ResetData = value; }
        }

        protected int _AddNewRecord;
        /// <summary>
        /// The number of blank rows to add on the next load; AddNewRecords sets it back to 0.
        /// </summary>
        public int AddNewRecord
        {
            get { return this._AddNewRecord; }
            set { this._AddNewRecord = value; }
        }


        protected OrderBy _CurrentSortOrder;
        /// <summary>
        /// Read by CreateOrderBy, changed by the sort handlers, and kept in ViewState and session
        /// as XML.
        /// </summary>
        public OrderBy CurrentSortOrder
        {
            get { return this._CurrentSortOrder; }
            set { this._CurrentSortOrder = value; }
        }

        protected velnelio.Business.TestCasesRecord[] _DataSource = null;
        /// <summary>
        /// The records for the current page plus any new rows, in the order the repeater shows
        /// them; null until LoadData runs.
        /// </summary>
        public velnelio.Business.TestCasesRecord[] DataSource
        {
            get { return this._DataSource; }
            set { this._DataSource = value; }
        }

        /// <summary>
        /// Each control property searches the control tree on every access rather than caching the
        /// result, and the direct cast throws if the control with that id has another type.
        /// </summary>
        public LinkButton ExpectedResultLabel
        {
            get
            {
                return (LinkButton)FindControlRecursively("ExpectedResultLabel");
            }
        }
        

        public LinkButton PrerequisiteLabel
        {
            get
            {
                return (LinkButton)FindControlRecursively("PrerequisiteLabel");
            }
        }
        

        public Literal ReprStepsLabel
        {
            get
            {
                return (Literal)FindControlRecursively("ReprStepsLabel");
            }
        }
        

        public LinkButton RequirementsLabel
        {
            get
            {
                return (LinkButton)FindControlRecursively("RequirementsLabel");
            }
        }
        

        public DropDownList taskIDFilter
        {
            get
            {
                return (DropDownList)FindControlRecursively("taskIDFilter");
            }
        }
        

        public Literal taskIDLabel
        {
            get
            {
                return (Literal)FindControlRecursively("taskIDLabel");
            }
        }
        

        public LinkButton taskIDLabel1
        {
            get
            {
                return (LinkButton)FindControlRecursively("taskIDLabel1");
            }
        }
        

        public LinkButton TestCaseNameLabel
        {
            get
            {
                return (LinkButton)FindControlRecursively("TestCaseNameLabel");
            }
        }
        

        public ImageButton TestCasesCopyButton
        {
            get
            {
                return (ImageButton)FindControlRecursively("TestCasesCopyButton");
            }
        }
        

        public ImageButton TestCasesDeleteButton
        {
            get
            {
                return (ImageButton)FindControlRecursively("TestCasesDeleteButton");
            }
        }
        

        public ImageButton TestCasesEditButton
        {
            get
            {
                return (ImageButton)FindControlRecursively("TestCasesEditButton");
            }
        }
        

        public ImageButton TestCasesExportButton
        {
            get
            {
                return (ImageButton)FindControlRecursively("TestCasesExportButton");
            }
        }
        

        public ImageButton TestCasesExportExcelButton
        {
            get
            {
                return (ImageButton)FindControlRecursively("TestCasesExportExcelButton");
            }
        }
        

        public ImageButton TestCasesImportButton
        {
            get
            {
                return (ImageButton)FindControlRecursively("TestCasesImportButton");
            }
        }
        

        public ImageButton TestCasesNewButton
        {
            get
            {
                return (ImageButton)FindControlRecursively("TestCasesNewButton");
            }
        }
        

        /// <summary>
        /// The pager is accessed through the IPagination interface, whose buttons and text boxes
        /// are wired in Control_Init.
        /// </summary>
        public IPagination TestCasesPagination
        {
            get
            {
                return (IPagination)FindControlRecursively("TestCasesPagination");
            }
        }
        

        public ImageButton TestCasesPDFButton
        {
            get
            {
                return (ImageButton)FindControlRecursively("TestCasesPDFButton");
            }
        }
        

        public ImageButton TestCasesRefreshButton
        {
            get
            {
                return (ImageButton)FindControlRecursively("TestCasesRefreshButton");
            }
        }
        

        public ImageButton TestCasesResetButton
        {
            get
            {
                return (ImageButton)FindControlRecursively("TestCasesResetButton");
            }
        }
        

        public TextBox TestCasesSearchArea
        {
            get
            {
                return (TextBox)FindControlRecursively("TestCasesSearchArea");
            }
        }
        

        public IThemeButton TestCasesSearchButton
        {
            get
            {
                return (IThemeButton)FindControlRecursively("TestCasesSearchButton");
            }
        }
        

        public Literal TestCasesTitle
        {
            get
            {
                return (Literal)FindControlRecursively("TestCasesTitle");
            }
        }
        

        public CheckBox TestCasesToggleAll
        {
            get
            {
                return (CheckBox)FindControlRecursively("TestCasesToggleAll");
            }
        }
        

        public Label TestCasesTotalItems
        {
            get
            {
                return (Label)FindControlRecursively("TestCasesTotalItems");
            }
        }
        

        public ImageButton TestCasesWordButton
        {
            get
            {
                return (ImageButton)FindControlRecursively("TestCasesWordButton");
            }
        }
        

        public DropDownList TestResultFilter
        {
            get
            {
                return (DropDownList)FindControlRecursively("TestResultFilter");
            }
        }
        

        public Literal TestResultLabel
        {
            get
            {
                return (Literal)FindControlRecursively("TestResultLabel");
            }
        }
        

        public LinkButton TestResultLabel1
        {
            get
            {
                return (LinkButton)FindControlRecursively("TestResultLabel1");
            }
        }
        

        public LinkButton userIDLabel
        {
            get
            {
                return (LinkButton)FindControlRecursively("userIDLabel");
            }
        }
        


    #endregion

  

  
  #region Action Methods

    
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
      // Acts only when AreAnyUrlParametersForMe reports parameters in the URL. A selected row is
      // required only when the URL contains a "{" placeholder.
      bool needToProcess = AreAnyUrlParametersForMe(url, arg);
      if (needToProcess)
      {
        TestCasesTableControlRow recCtl = this.GetSelectedRecordControl();
        // The localized error thrown here is caught by the calling button handler and shown as an
        // alert.
        if (recCtl == null && url.IndexOf("{") >= 0) {
          // No record is selected on the UI
          throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
        }

        TestCasesRecord rec = null;
        if (recCtl != null) {
          rec = recCtl.GetRecord();
        }
        // With no selected row and no placeholder, rec stays null and is passed on as null.
        return ModifyRedirectUrl(url, arg, rec, bEncrypt);
      }
      return url;
    }

    public int GetSelectedRecordIndex()
    {
      // Gives the position of the first checked row among all rows, hidden ones included, or -1
      // when none is checked.
      int counter = 0;
      foreach (TestCasesTableControlRow recCtl in GetRecordControls())
      {
        if (recCtl.TestCasesRecordRowSelection.Checked)
        {
          return counter;
        }
        counter += 1;
      }
      return -1;
    }

    public TestCasesTableControlRow GetSelectedRecordControl()
    {

        // When several rows are checked, the first one in repeater order wins.
        TestCasesTableControlRow[] selectedList = this.GetSelectedRecordControls();
        if (selectedList.Length == 0)
          return null;
        else
          return selectedList[0];
      
    }

    public TestCasesTableControlRow[] GetSelectedRecordControls()
    {

        // The initial capacity of 25 only sizes the list; more selected rows still fit.
        ArrayList selectedList = new ArrayList(25);
        foreach (TestCasesTableControlRow recCtl in GetRecordControls())
        {
          if (recCtl.TestCasesRecordRowSelection.Checked)
          {
            selectedList.Add(recCtl);
          }
        }
        return (TestCasesTableControlRow[])(selectedList.ToArray(Type.GetType("velnelio.UI.Controls.ShowTestCasesTablePage.TestCasesTableControlRow")));
      
    }


    public virtual void DeleteSelectedRecords(bool deferDeletion)
    {
        TestCasesTableControlRow[] recList = this.GetSelectedRecordControls();
        // Throws the localized no-selection error when nothing is checked; the delete handler
        // catches it and shows it as an alert.
        if (recList.Length == 0)
        {
          // Localization.
          throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
        }

        foreach (TestCasesTableControlRow recCtl in recList)
        {
// Deferred mode only hides the rows, queues existing ids for SaveData and unchecks them so they
// are not picked again. Immediate mode deletes each row now and forces a full reload.
if (deferDeletion) {
  if (!recCtl.IsNewRecord) {
    this.AddToDeletedRecordIds(recCtl);
  }
  recCtl.Visible = false;
  
            recCtl.TestCasesRecordRowSelection.Checked = false;
} else {
            recCtl.Delete();
            this.DataChanged = true;
            this.ResetData = true;
}
        }
    }

    public TestCasesTableControlRow[] GetRecordControls()
    {

      ArrayList recList = new ArrayList();
      // Returns every row in repeater order, including hidden and new rows; callers filter by
      // Visible, IsNewRecord or selection.
      System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(FindControl("TestCasesTableControlRepeater"));

      foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
      {
        TestCasesTableControlRow recControl = (TestCasesTableControlRow)(repItem.FindControl("TestCasesTableControlRow"));
        recList.Add(recControl);
      }

      return (TestCasesTableControlRow[])recList.ToArray(Type.GetType("velnelio.UI.Controls.ShowTestCasesTablePage.TestCasesTableControlRow"));
    }

    /// <summary>
    /// Hides Control.Page with the application page type, so the handlers can use its transaction,
    /// resource and redirect helpers; the cast throws if the control sits on another kind of page.
    /// </summary>
    public BaseApplicationPage Page
    {
      get
      {
        return ((BaseApplicationPage)base.Page);
      }
    }

  #endregion

}

}
