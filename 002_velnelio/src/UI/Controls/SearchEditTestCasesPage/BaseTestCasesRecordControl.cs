/*
 * Drives a single-record edit panel for test cases that also carries its own search filters: list
 * boxes for task and result, plus a free-text box matched against name and requirements. Init
 * restores filter values, sort order and page index from session; Load stores the Ajax filter
 * copies; the button and pagination handlers mostly set flags such as DataChanged, ResetData,
 * PageIndex or DisplayLastPage. PreRender then runs LoadData and DataBind inside a transaction
 * whenever a flag is set. LoadData turns the filters into a WhereClause, stores the match count as
 * TotalPages and picks the record at PageIndex, so each page is one record. SaveData checks the
 * record's checksum before writing the edited fields back, and a second CreateWhereClause overload
 * with FormatSuggestions feeds the search box's type-ahead list.
 */
#region "Imports"

using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Web.UI;
using BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

using velnelio.Business;
using velnelio.Data;
using velnelio.UI;

#endregion

namespace velnelio.UI.Controls.SearchEditTestCasesPage
{
#region "Section 1: Place your customizations here."

    #region "BaseTestCasesRecordControl Class"

    /// <summary>
    /// Base for the record control, with the handlers wired in the constructor and Control_Init and
    /// most members virtual so a subclass can override them. State that must survive postbacks
    /// lives in ViewState (RecordUniqueId, IsNewRecord, CheckSum, PageIndex, sort order) or in
    /// session (filters, sort and page index between visits). DataSource, TotalPages,
    /// DisplayLastPage and the change flags are plain fields and start fresh on every request.
    /// </summary>
    public class BaseTestCasesRecordControl : BaseApplicationRecordControl
    {
        public BaseTestCasesRecordControl()
        {
            // The three handlers follow the page lifecycle: Control_Init registers events and
            // restores session state, Control_Load writes the Ajax filter copies, and
            // Control_PreRender reloads and binds data after the postback click handlers have set
            // their flags.
            this.Init += new EventHandler(Control_Init);
            this.Load += new System.EventHandler(this.Control_Load);
            this.PreRender += new System.EventHandler(this.Control_PreRender);

        }

        #region "Event Handlers"

        /// <summary>
        /// Must run before postback events fire, since the click handlers it attaches are the only
        /// way the buttons reach this control. Session values are restored only on the first
        /// request (!IsPostBack); on postbacks the posted control values and ViewState take over
        /// instead.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // Register the event handlers.
            this.TestCasesPagination.FirstPage.Click += new ImageClickEventHandler(TestCasesPagination_FirstPage_Click);
            this.TestCasesPagination.LastPage.Click += new ImageClickEventHandler(TestCasesPagination_LastPage_Click);
            this.TestCasesPagination.NextPage.Click += new ImageClickEventHandler(TestCasesPagination_NextPage_Click);
            this.TestCasesPagination.PageSizeButton.Click += new EventHandler(TestCasesPagination_PageSizeButton_Click);
            this.TestCasesPagination.PreviousPage.Click += new ImageClickEventHandler(TestCasesPagination_PreviousPage_Click);
            this.taskIDFilter.SelectedIndexChanged += new EventHandler(taskIDFilter_SelectedIndexChanged);
            this.TestResultFilter.SelectedIndexChanged += new EventHandler(TestResultFilter_SelectedIndexChanged);

            // Session holds the selection as '$'-joined text built by SaveControlsToSession, for
            // example "$3$7". Split gives {"", "3", "7"}; the i != 0 test skips only the empty
            // leading piece, so items 3 and 7 are added and selected, while an empty piece in any
            // later position would still be added.
            if (!this.Page.IsPostBack 
                && InSession(this.taskIDFilter) )
            {
                // Set the value from session.
                string sVal = GetFromSession(this.taskIDFilter);
                if (sVal != null)
                { 
                    string[] selValues = sVal.Split('$');
                    int i = 0;
                    foreach (string selValue in selValues)
                    {
                        if (i != 0 || ! selValue.ToString().Equals(""))
                        {
                            this.taskIDFilter.Items.Add(selValue);
                            this.taskIDFilter.Items.FindByValue(selValue).Selected = true;
                        }
                        i++;
                    }

                    // Every item now in the list box is marked selected, and at this point those
                    // are just the restored values; PopulatetaskIDFilter later clears and rebuilds
                    // the list from the task table during DataBind.
                    foreach (ListItem li in this.taskIDFilter.Items)
                    {
                        li.Selected = true;
                    }
                }
            }

            // The search text is restored as plain text with no '$' encoding, matching how
            // SaveControlsToSession stores it.
            if (!this.Page.IsPostBack 
                && InSession(this.TestCasesSearchArea) )
            {
                this.TestCasesSearchArea.Text = GetFromSession(this.TestCasesSearchArea);
                    
            }

            // Same '$' decoding as the task filter above, here applied to the result filter list
            // box.
            if (!this.Page.IsPostBack 
                && InSession(this.TestResultFilter) )
            {
                // Set the value from session.
                string sVal = GetFromSession(this.TestResultFilter);
                if (sVal != null)
                { 
                    string[] selValues = sVal.Split('$');
                    int i = 0;
                    foreach (string selValue in selValues)
                    {
                        if (i != 0 || ! selValue.ToString().Equals(""))
                        {
                            this.TestResultFilter.Items.Add(selValue);
                            this.TestResultFilter.Items.FindByValue(selValue).Selected = true;
                        }
                        i++;
                    }

                    foreach (ListItem li in this.TestResultFilter.Items)
                    {
                        li.Selected = true;
                    }
                }
            }

            // Appends Target (the taskID dropdown's UniqueID) and DFKA to whatever RedirectUrl
            // attribute the markup set; because of += the markup must already supply the base URL,
            // and the composed value is reused for the client script below.
            this.taskIDAddRecordLink.Attributes["RedirectUrl"] += "?Target=" 
                            + this.taskID.UniqueID
                            + "&DFKA=TaskID";

            // The client click opens the composed URL in a new 900x700 window and returns false,
            // which cancels the browser's own postback of the image button; the server Click
            // handler is still registered below.
            this.taskIDAddRecordLink.Attributes["onClick"] = "window.open('"
                            + this.taskIDAddRecordLink.Attributes["RedirectUrl"]
                            + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;" ;
                                
                    this.taskIDAddRecordLink.Click += new ImageClickEventHandler(
                            this.taskIDAddRecordLink_Click);

            // Toolbar buttons. Each of their handlers wraps its work in a transaction and reports
            // failures as a JavaScript alert instead of letting the exception escape.
            this.TestCasesCopyButton.Click += new ImageClickEventHandler(this.TestCasesCopyButton_Click);
            this.TestCasesDeleteButton.Click += new ImageClickEventHandler(this.TestCasesDeleteButton_Click);
            this.TestCasesNewButton.Click += new ImageClickEventHandler(this.TestCasesNewButton_Click);
            this.TestCasesRefreshButton.Click += new ImageClickEventHandler(this.TestCasesRefreshButton_Click);
            this.TestCasesResetButton.Click += new ImageClickEventHandler(this.TestCasesResetButton_Click);
            // Both TestCasesSaveButton and TestCasesRecordControlUpdatePanel are looked up by ID
            // in the postback-trigger registration that follows, so renaming either in the markup
            // breaks that lookup.
            this.TestCasesSaveButton.Click += new ImageClickEventHandler(this.TestCasesSaveButton_Click);
            // Make the save button cause a full postback from within the update panel.
                        this.Page.RegisterPostBackTrigger(
                MiscUtils.FindControlRecursively(this, "TestCasesSaveButton"), 
                                MiscUtils.GetParentControlObject(this, "TestCasesRecordControlUpdatePanel"));
            // Same Target/DFKA composition as for taskID, here pointing at the TestResult
            // dropdown.
            this.TestResultAddRecordLink.Attributes["RedirectUrl"] += "?Target=" 
                            + this.TestResult.UniqueID
                            + "&DFKA=TestResult";

            this.TestResultAddRecordLink.Attributes["onClick"] = "window.open('"
                            + this.TestResultAddRecordLink.Attributes["RedirectUrl"]
                            + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;" ;
                                
                    this.TestResultAddRecordLink.Click += new ImageClickEventHandler(
                            this.TestResultAddRecordLink_Click);

            // For UserId1 the DFKA value is UserName, while Target is the UserId1 dropdown's
            // UniqueID.
            this.UserId1AddRecordLink.Attributes["RedirectUrl"] += "?Target=" 
                            + this.UserId1.UniqueID
                            + "&DFKA=UserName";

            this.UserId1AddRecordLink.Attributes["onClick"] = "window.open('"
                            + this.UserId1AddRecordLink.Attributes["RedirectUrl"]
                            + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;" ;
                                
                    this.UserId1AddRecordLink.Click += new ImageClickEventHandler(
                            this.UserId1AddRecordLink_Click);

            // The filter and search buttons are theme buttons; the click event is taken from their
            // inner Button.
            this.TestCasesFilterButton.Button.Click += new EventHandler(this.TestCasesFilterButton_Click);
            this.TestCasesSearchButton.Button.Click += new EventHandler(this.TestCasesSearchButton_Click);

                // The edit dropdowns re-select the posted value on change, so a value missing from
                // the item list is still shown.
                this.taskID.SelectedIndexChanged += new System.EventHandler(this.taskID_SelectedIndexChanged);
                    this.TestResult.SelectedIndexChanged += new System.EventHandler(this.TestResult_SelectedIndexChanged);
                    this.UserId1.SelectedIndexChanged += new System.EventHandler(this.UserId1_SelectedIndexChanged);
            
            // Setup Sort expressions and sort direction
            if (this.InSession(this, "Order_By"))
            {
                // Sort order comes from session when an earlier request stored it under Order_By.
                // On postbacks LoadViewState runs after Init and replaces CurrentSortOrder with
                // the ViewState copy.
                this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
            }
            else
            {
                // With nothing stored, a fresh OrderBy(true, true) is used and no sort columns are
                // added to it here.
                this.CurrentSortOrder = new OrderBy(true, true);
            }

            // Page index defaults to 0 when session has no Page_Index; as with the sort order,
            // LoadViewState replaces it on postbacks.
            this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));

            // Runs only after every restore above, so the values already copied into the controls
            // and properties stay while the filter and Page_Index session entries are removed;
            // Order_By is not among the removed keys.
            this.ClearControlsFromSession();

            

        }

        /// <summary>
        /// Runs on every request before any click handler, so the _Ajax session copies always
        /// reflect the filter state as posted. The delete button also gets a confirm prompt here;
        /// cancelling it in the browser stops the delete postback.
        /// </summary>
        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
            SaveControlsToSession_Ajax();

    #region "Section 2: Place your customizations here."    

      //Add pagination's confirmation to delete button if it exist       
      this.TestCasesDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "velnelio") + "'));");    
    #endregion
            
        }

        #endregion

        #region "Methods"

        
        /// <summary>
        /// Picks the one record to show: builds the filter, counts matches, fetches a batch in the
        /// current sort order, clamps PageIndex into range and reloads the chosen record by its
        /// key. When no query should run or nothing matches, DataSource becomes a blank
        /// TestCasesRecord and the panel is hidden, so DataBind never receives null from here.
        /// </summary>
        public virtual void LoadData()
        {
    #region "Section 3: Place your customizations here."

            WhereClause wc = this.CreateWhereClause();
            // The panel is found by ID anywhere on the page; if it isn't found, the visibility
            // steps are simply skipped.
            Panel recInfo = (Panel)this.Page.FindControlRecursively("TestCasesRecordControlPanel");
            if( recInfo != null)
            {
                recInfo.Visible = true;
            }
            // RunQuery is false when no filter is set (see CreateWhereClause), so an unfiltered
            // page shows an empty record instead of walking the whole table.
            if (wc == null || wc.RunQuery == false)
            {
                this.DataSource = new TestCasesRecord();
                if( recInfo != null)
                {
                    recInfo.Visible = false;
                }
                return;
            }
            // TotalPages is the number of matching records, because each page is one record: with
            // 12 matches there are 12 pages.
            this.TotalPages = velnelio.Business.BaseTestCasesTable.GetRecordCount(wc);
            if (this.DisplayLastPage)
            {
                // Set by the Last button: with 12 matches PageIndex becomes 11.
                this.PageIndex = this.TotalPages - 1;
            }

            OrderBy orderBy = this.CreateOrderBy();

            // PageIndex is an index into this array, so it is clamped against recList.Length
            // rather than against TotalPages.
            TestCasesRecord[] recList = velnelio.Business.BaseTestCasesTable.GetRecords(wc, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
            if (recList.Length == 0)
        {
            // Clearing the remembered key stops GetRecord from falling back to a record that no
            // longer matches the filters.
            this.PageIndex = 0;
            this.DataSource = new TestCasesRecord();
            this.RecordUniqueId = null;
            if( recInfo != null)
            {
                recInfo.Visible = false;
            }
            return;
        }

            // Example: 3 matches and PageIndex 5 after several Next clicks gives PageIndex 2; a
            // negative index becomes 0.
            if (this.PageIndex >= recList.Length) 
            {
              this.PageIndex = recList.Length - 1;
            } 
            else if (this.PageIndex < 0) 
            {
              this.PageIndex = 0;
            }

            // The record is fetched again by its XML key rather than taken from recList, passing
            // true as GetRecord does too.
            this.DataSource = velnelio.Business.BaseTestCasesTable.GetRecord(recList[this.PageIndex].GetID().ToXmlString(), true);
            
    #endregion

        }

        /// <summary>
        /// Copies DataSource into the form: checksum bookkeeping, pagination, both filter lists,
        /// each edit field and finally whether the shown record is new. LoadData has to run first;
        /// a null DataSource stops right after base.DataBind.
        /// </summary>
        public override void DataBind()
        {
    #region "Section 4: Place your customizations here."

            base.DataBind();
            // Make sure that the DataSource is valid.
            if (this.DataSource == null) return;


            // When a different record is now shown, the stored checksum is blanked so the next
            // step takes the new record's value; keeping the old one would make SaveData report a
            // change by another user.
            if (this.DataSource.IsCreated && this.DataSource.GetID().ToXmlString() != this.RecordUniqueId) this.CheckSum = ""; // another record is shown now
            if (this.DataSource.GetCheckSumValue() != null)
            {
                // Only an empty checksum is replaced, so after postbacks the value restored from
                // ViewState stays the one captured when the record was first shown, which SaveData
                // compares against the database.
                if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
                {
                    this.CheckSum = this.DataSource.GetCheckSumValue().Value;
                }
            }

            


            // BindPaginationControls relies on TotalPages and PageIndex as LoadData left them.
            this.BindPaginationControls();

            // taskIDFilter MultiSelect List control.
            System.Collections.ArrayList taskIDFilterValues = new System.Collections.ArrayList();
            // Session text such as "$3$7" is split into {"", "3", "7"}, leading empty entry
            // included, and passed with the list box to MiscUtils.GetSelectedValueList, whose
            // result becomes the selection for the rebuilt list.
            string sValtaskIDFilter = GetFromSession(this.taskIDFilter);
            if (sValtaskIDFilter != null)
            {
                string[] selValues = sValtaskIDFilter.Split('$');
                foreach (string selValue in selValues)
                {
                    taskIDFilterValues.Add (selValue);
                }

            }

                        // Rebuilds the task filter from at most 500 tasks.
                        this.PopulatetaskIDFilter(MiscUtils.GetSelectedValueList(this.taskIDFilter, taskIDFilterValues), 500);
            // TestResultFilter MultiSelect List control.
            System.Collections.ArrayList TestResultFilterValues = new System.Collections.ArrayList();
            string sValTestResultFilter = GetFromSession(this.TestResultFilter);
            if (sValTestResultFilter != null)
            {
                string[] selValues = sValTestResultFilter.Split('$');
                foreach (string selValue in selValues)
                {
                    TestResultFilterValues.Add (selValue);
                }

            }

                        // Rebuilds the result filter from at most 500 results, with the selection
                        // taken from session the same way as for the task filter.
                        this.PopulateTestResultFilter(MiscUtils.GetSelectedValueList(this.TestResultFilter, TestResultFilterValues), 500);
                        // Populate the data for the ExpectedResult control.
            if (this.DataSource.ExpectedResultSpecified)
            {
                // Each text field shows the record's formatted value when set, otherwise the
                // column default formatted the same way, so a blank record opens with the
                // defaults.
                string formattedValue = this.DataSource.Format(TestCasesTable.ExpectedResult);
                            this.ExpectedResult.Text = formattedValue;
            } else {
            
                                    this.ExpectedResult.Text = TestCasesTable.ExpectedResult.Format(TestCasesTable.ExpectedResult.DefaultValue);
                            }
            // Populate the data for the Prerequisite control.
            if (this.DataSource.PrerequisiteSpecified)
            {
                string formattedValue = this.DataSource.Format(TestCasesTable.Prerequisite);
                            this.Prerequisite.Text = formattedValue;
            } else {
            
                                    this.Prerequisite.Text = TestCasesTable.Prerequisite.Format(TestCasesTable.Prerequisite.DefaultValue);
                            }
            // Populate the data for the ReprSteps control.
            if (this.DataSource.ReprStepsSpecified)
            {
                string formattedValue = this.DataSource.Format(TestCasesTable.ReprSteps);
                            this.ReprSteps.Value = formattedValue;
                            // The editor's language follows the current UI culture in both
                            // branches; its content goes through Value rather than Text.
                            this.ReprSteps.DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
            } else {
            this.ReprSteps.DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;            
                                    this.ReprSteps.Value = TestCasesTable.ReprSteps.Format(TestCasesTable.ReprSteps.DefaultValue);
                            }
            // Populate the data for the Requirements control.
            if (this.DataSource.RequirementsSpecified)
            {
                string formattedValue = this.DataSource.Format(TestCasesTable.Requirements);
                            this.Requirements.Text = formattedValue;
            } else {
            
                                    this.Requirements.Text = TestCasesTable.Requirements.Format(TestCasesTable.Requirements.DefaultValue);
                            }
            // Populate the data for the taskID control.
            if ( this.DataSource.taskIDSpecified)
            {
                               // Dropdowns have three cases: the record's value, the column
                               // default for a record not yet created, or no selection for a saved
                               // record whose field is unset. Each list holds at most 100 items
                               // plus any inserted value and the placeholder.
                               this.PopulatetaskIDDropDownList(this.DataSource.taskID.ToString(), 100);
            } 
            else if (! this.DataSource.IsCreated)
            {
                this.PopulatetaskIDDropDownList(
                    TestCasesTable.taskID.DefaultValue, 100);
            }
            else
            {
                                this.PopulatetaskIDDropDownList(null, 100);
            }
            // Populate the data for the TestCaseName control.
            if (this.DataSource.TestCaseNameSpecified)
            {
                string formattedValue = this.DataSource.Format(TestCasesTable.TestCaseName);
                            this.TestCaseName.Text = formattedValue;
            } else {
            
                                    this.TestCaseName.Text = TestCasesTable.TestCaseName.Format(TestCasesTable.TestCaseName.DefaultValue);
                            }
            // Populate the data for the TestResult control.
            if ( this.DataSource.TestResultSpecified)
            {
                               this.PopulateTestResultDropDownList(this.DataSource.TestResult.ToString(), 100);
            } 
            else if (! this.DataSource.IsCreated)
            {
                this.PopulateTestResultDropDownList(
                    TestCasesTable.TestResult.DefaultValue, 100);
            }
            else
            {
                                this.PopulateTestResultDropDownList(null, 100);
            }
            // Populate the data for the UserId1 control.
            if ( this.DataSource.UserId0Specified)
            {
                               // The UserId1 control is bound to the UserId0 column; GetUIData
                               // maps it back the same way.
                               this.PopulateUserId1DropDownList(this.DataSource.UserId0.ToString(), 100);
            } 
            else if (! this.DataSource.IsCreated)
            {
                this.PopulateUserId1DropDownList(
                    TestCasesTable.UserId0.DefaultValue, 100);
            }
            else
            {
                                this.PopulateUserId1DropDownList(null, 100);
            }

            // IsNewRecord and RecordUniqueId are set last so they describe the record just bound;
            // both survive in ViewState and are used by Delete and GetRecord on the next postback.
            this.IsNewRecord = true;
            if (this.DataSource.IsCreated)
            {
                this.IsNewRecord = false;
                this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }        
    #endregion

        }
        #region "Pagination methods"

        /// <summary>
        /// Example with 5 matches on index 4: First and Previous are enabled, Last and Next
        /// disabled, and the text reads 5 of 5. With 0 matches TotalPages - 1 is -1, so the
        /// equality tests alone would enable Last and Next; the extra TotalPages == 0 checks turn
        /// them off and the current page shows 0.
        /// </summary>
        protected virtual void BindPaginationControls()
        {
            // Setup the pagination controls.

            // Bind the buttons for TestCasesRecordControl pagination.
            this.TestCasesPagination.FirstPage.Enabled = !(this.PageIndex == 0);
            this.TestCasesPagination.LastPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
            if (this.TotalPages == 0)
            {
                this.TestCasesPagination.LastPage.Enabled = false;
            }
            this.TestCasesPagination.NextPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
            if (this.TotalPages == 0)
            {
                this.TestCasesPagination.NextPage.Enabled = false;
            }
            this.TestCasesPagination.PreviousPage.Enabled = !(this.PageIndex  == 0);

            if (this.TotalPages > 0) {
                this.TestCasesPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
            } else {
                this.TestCasesPagination.CurrentPage.Text = "0";
            }

            // Total pages
            this.TestCasesPagination.TotalPages.Text = this.TotalPages.ToString();

        }

        #endregion "Pagination methods"
                    
        /// <summary>
        /// LoadData re-reads the record that the filters and PageIndex select now, and its checksum
        /// must match the one captured when the form was bound. A null stored checksum, or a record
        /// with no checksum value, skips the comparison.
        /// </summary>
        public virtual void SaveData()
        {
            this.LoadData();

            // Check that the record has not been deleted or changed since the last time the page was accessed.
            if (this.DataSource.GetCheckSumValue() != null 
                && this.CheckSum != null
                && this.CheckSum != this.DataSource.GetCheckSumValue().Value
            )
            {
                throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
            }

    #region "Section 5: Place your customizations here."
            // Validate is an empty hook here; an override can throw to stop the save, and the
            // message reaches the user through the calling handler's alert.
            this.Validate();
            this.GetUIData();

            // Save runs only when parsing the form changed at least one value, so an unchanged
            // form writes nothing.
            if ( this.DataSource.IsAnyValueChanged)
            {
                this.DataSource.Save();
            }

            // DataChanged and ResetData make PreRender reload the record, and clearing CheckSum
            // lets DataBind capture the saved record's new checksum.
            this.DataChanged = true;
            this.ResetData = true;
            this.CheckSum = "";
    #endregion
        
        }

        /// <summary>
        /// Parses each form control into the matching column of DataSource, which must already be
        /// loaded as SaveData does. Dropdown values are read from the posted request through
        /// GetValueSelectedPageRequest rather than from the control's SelectedValue.
        /// </summary>
        public virtual void GetUIData()
        {
            
            this.DataSource.Parse(this.ExpectedResult.Text,
                            TestCasesTable.ExpectedResult);
            
            this.DataSource.Parse(this.Prerequisite.Text,
                            TestCasesTable.Prerequisite);
            
            // ReprSteps is an FCKeditor control.
            this.DataSource.Parse(this.ReprSteps.Value,
                            TestCasesTable.ReprSteps);
            
            this.DataSource.Parse(this.Requirements.Text,
                            TestCasesTable.Requirements);
            
            this.DataSource.Parse(
                MiscUtils.GetValueSelectedPageRequest(taskID),
                TestCasesTable.taskID);
            

            this.DataSource.Parse(this.TestCaseName.Text,
                            TestCasesTable.TestCaseName);
            
            this.DataSource.Parse(
                MiscUtils.GetValueSelectedPageRequest(TestResult),
                TestCasesTable.TestResult);
            

            // The UserId1 dropdown feeds the UserId0 column.
            this.DataSource.Parse(
                MiscUtils.GetValueSelectedPageRequest(UserId1),
                TestCasesTable.UserId0);
            
        }

        /// <summary>
        /// Returns the stored CurrentSortOrder object itself, so changes made to the returned
        /// OrderBy also change the sort kept for the next request.
        /// </summary>
        public virtual OrderBy CreateOrderBy ()
        {

            return this.CurrentSortOrder;
        }

        /// <summary>
        /// Combines the filters with AND: selected task IDs ORed together, the search text matched
        /// against name OR requirements, and selected result IDs ORed together. It also decides
        /// RunQuery and, when no filter is set, falls back to a TestCases key from the query
        /// string.
        /// </summary>
        public virtual WhereClause CreateWhereClause()
        {
            
        // Clears any InnerFilter left on the shared table instance before the new clause is built.
        velnelio.Business.TestCasesTable.Instance.InnerFilter = null;
        WhereClause wc = new WhereClause();
    #region "Section 6: Place your customizations here."

        // taskIDFilter Combined Filter
        if (MiscUtils.IsValueSelected(this.taskIDFilter))
        {
            // Example: selected items {--ANY--, 4, 9} give selCount 3, so --ANY-- is deselected
            // and the group becomes taskID = 4 OR taskID = 9. A placeholder is dropped only when
            // something else is also selected, and the deselection stays on the list box.
            WhereClause wcaND = new WhereClause();
            int selCount = 0;
            foreach (ListItem li in this.taskIDFilter.Items)
            {
                if (li.Selected)
                {
                    selCount++;
                }
            }

            foreach (ListItem li in this.taskIDFilter.Items)
            {

                if (li.Selected)
                {
                    if (li.Value == "--ANY--" || li.Value == "--PLEASE_SELECT--")
                    {
                        if (selCount > 1)
                        {
                            li.Selected = false;
                        }
                    }
                }

                if (li.Selected)
                {
                    wcaND.iOR(TestCasesTable.taskID, BaseFilter.ComparisonOperator.EqualsTo, li.Value, false, false);
                }
            }
            wc.iAND(wcaND);
        }

        // GlobalFilter searchbox control.
        if(MiscUtils.IsValueSelected(this.TestCasesSearchArea))
        {
            // Type-ahead suggestions may start or end with '...', as FormatSuggestions builds
            // them; those marks are cut from the control's own Text, so the trimmed value is also
            // what the user sees and what goes to session.
            if (this.TestCasesSearchArea.Text.StartsWith("..."))
            {
                this.TestCasesSearchArea.Text = this.TestCasesSearchArea.Text.Substring(3, this.TestCasesSearchArea.Text.Length - 3);
            }
            if (this.TestCasesSearchArea.Text.EndsWith("..."))
            {
                this.TestCasesSearchArea.Text = this.TestCasesSearchArea.Text.Substring(0, this.TestCasesSearchArea.Text.Length - 3);
            }
            // Checked again because trimming can leave nothing, for example when the text was just
            // "...".
            if(MiscUtils.IsValueSelected(this.TestCasesSearchArea))
            {
                WhereClause wcaGF3282 = new WhereClause();
                // Both columns use Contains on the same value, joined by OR, so a hit in either
                // name or requirements is enough.
                wcaGF3282.iOR(TestCasesTable.TestCaseName, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.TestCasesSearchArea, GetFromSession(TestCasesSearchArea)), true, false);
                wcaGF3282.iOR(TestCasesTable.Requirements, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.TestCasesSearchArea, GetFromSession(TestCasesSearchArea)), true, false);
                wc.iAND(wcaGF3282);

            }

        }

        // TestResultFilter Combined Filter
        if (MiscUtils.IsValueSelected(this.TestResultFilter))
        {
            // Same placeholder handling as the task filter, producing TestResult = value terms
            // ORed together.
            WhereClause wcaND = new WhereClause();
            int selCount = 0;
            foreach (ListItem li in this.TestResultFilter.Items)
            {
                if (li.Selected)
                {
                    selCount++;
                }
            }

            foreach (ListItem li in this.TestResultFilter.Items)
            {

                if (li.Selected)
                {
                    if (li.Value == "--ANY--" || li.Value == "--PLEASE_SELECT--")
                    {
                        if (selCount > 1)
                        {
                            li.Selected = false;
                        }
                    }
                }

                if (li.Selected)
                {
                    wcaND.iOR(TestCasesTable.TestResult, BaseFilter.ComparisonOperator.EqualsTo, li.Value, false, false);
                }
            }
            wc.iAND(wcaND);
        }

        // A filter counts if it has a value now or an entry in session, so a session value alone
        // still lets the query run.
        bool runQuery = false;

        if (MiscUtils.IsValueSelected(this.taskIDFilter) || InSession(this.taskIDFilter))
        {
            runQuery = true;
        }

        if (MiscUtils.IsValueSelected(this.TestCasesSearchArea) || InSession(this.TestCasesSearchArea))
        {
            runQuery = true;
        }

        if (MiscUtils.IsValueSelected(this.TestResultFilter) || InSession(this.TestResultFilter))
        {
            runQuery = true;
        }

        // No filter is set, so do not query unless a record key was passed in the URL.
        if (!runQuery)
        {
            wc.RunQuery = false;
        }

                if (!runQuery)
                {
                    // With no filter set, a record key passed in the TestCases query-string
                    // parameter selects that single record; the raw key is also stored in
                    // Session["SelectedID"].
                    string tableKeys = this.Page.Request.QueryString["TestCases"];
                    if (tableKeys != null && tableKeys.Length > 0)
                    {
                        HttpContext.Current.Session["SelectedID"] = tableKeys;

                        // XML keys are unpacked to their TestCaseID value; any other text is
                        // compared to TestCaseID as given.
                        if (KeyValue.IsXmlKey(tableKeys))
                        {
                            // Convert the key from XML to string value(s)
                            KeyValue pkValue = KeyValue.XmlToKey(tableKeys);

                            wc.iAND(TestCasesTable.TestCaseID, BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(TestCasesTable.TestCaseID).ToString());
                        }
                        else
                        {
                            // Old style: Native key values
                            wc.iAND(TestCasesTable.TestCaseID, BaseFilter.ComparisonOperator.EqualsTo, tableKeys);
                        }
                        return wc;
                    }
                }
                return wc;
            }

        // autocompletion
        public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators) 
        {
            // Type-ahead variant: it builds its clause from parameters and session instead of the
            // page's filter controls. The other filters are read under keys built from the session
            // ID, the page path saved under "AppRelatvieVirtualPath" and an _Ajax name; that key
            // is spelled the same way in SaveControlsToSession_Ajax and both places must change
            // together.
            velnelio.Business.TestCasesTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            string AppRelativeVirtualPath = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];
            // Only one task value is used, because what was stored is the list box's
            // SelectedValue, the value of its first selected item.
            string taskIDFilter_SelectedValue = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + AppRelativeVirtualPath + "taskIDFilter_Ajax"];
            if (MiscUtils.IsValueSelected(taskIDFilter_SelectedValue))
            {
                wc.iAND(TestCasesTable.taskID, BaseFilter.ComparisonOperator.EqualsTo, taskIDFilter_SelectedValue, false, false);
            }

            // The search terms are added only when the call names TestCasesSearchArea as its
            // source.
            if (MiscUtils.IsValueSelected(searchText) && fromSearchControl == "TestCasesSearchArea")
                    {
                string filterParam = searchText;
                        // A leading or trailing '...' is removed from a copy of searchText, and
                        // spaces are trimmed afterwards.
                        if (searchText.StartsWith("..."))
                        {
                            filterParam = searchText.Substring(3, searchText.Length - 3);
                        }
                        if (searchText.EndsWith("..."))
                        {
                            filterParam = searchText.Substring(0, searchText.Length - 3);
                        }

                        filterParam = filterParam.Trim();

                        if (MiscUtils.IsValueSelected(searchText))
                        {
                            //GlobalFilter TestCases of SearchArea
                            WhereClause wcaGF3282 = new WhereClause();
                            // In the words-starting mode a row matches when a column starts with
                            // the text or contains AutoTypeAheadWordSeparators immediately
                            // followed by it, all four tests joined by OR.
                            if (StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring"))
                            {
                                wcaGF3282.iOR(TestCasesTable.TestCaseName, BaseFilter.ComparisonOperator.StartsWith, filterParam, true, false);
                                wcaGF3282.iOR(TestCasesTable.TestCaseName, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + filterParam, true, false);
                                wcaGF3282.iOR(TestCasesTable.Requirements, BaseFilter.ComparisonOperator.StartsWith, filterParam, true, false);
                                wcaGF3282.iOR(TestCasesTable.Requirements, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + filterParam, true, false);
                            }
                            else
                            {
                                // Any other mode is a plain Contains on both columns.
                                wcaGF3282.iOR(TestCasesTable.TestCaseName, BaseFilter.ComparisonOperator.Contains, filterParam, true, false);
                                wcaGF3282.iOR(TestCasesTable.Requirements, BaseFilter.ComparisonOperator.Contains, filterParam, true, false);
                            }
                wc.iAND(wcaGF3282);
                        }

                    }
            // The result filter is read from session the same way as the task filter and adds one
            // TestResult = value term when set.
            string TestResultFilter_SelectedValue = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + AppRelativeVirtualPath + "TestResultFilter_Ajax"];
            if (MiscUtils.IsValueSelected(TestResultFilter_SelectedValue))
            {
                wc.iAND(TestCasesTable.TestResult, BaseFilter.ComparisonOperator.EqualsTo, TestResultFilter_SelectedValue, false, false);
            }

                    return wc;
                }

        /// <summary>
        /// Scans up to 5 batches of 100 records, passing i as the page number, and stops early once
        /// count suggestions exist or a batch comes back short. Example: count 10 and a first batch
        /// of 37 records ends the scan after one batch. The suggestions are returned sorted.
        /// </summary>
        public virtual string[] GetAutoCompletionList_TestCasesSearchArea(string prefixText, int count) 
        {
            ArrayList resultList = new ArrayList();
            int i = 0;

            WhereClause wc = CreateWhereClause(prefixText, "TestCasesSearchArea", "WordsStartingWithSearchString", "[^a-zA-Z0-9]");

            while (resultList.Count < count && i < 5)
            {
                TestCasesRecord[] records = velnelio.Business.BaseTestCasesTable.GetRecords(wc, null, i, 100);

                String resultItem = "";
                foreach (TestCasesRecord rec in records)
                {
                    // The count check sits inside the record loop too, so a batch is abandoned as
                    // soon as enough suggestions exist.
                    if (resultList.Count >= count)
                    {
                        break;
                    }
                    resultItem = rec.Format(TestCasesTable.TestCaseName);
                    // Matching is rechecked in memory, case-insensitively, before a suggestion is
                    // formatted.
                    if (StringUtils.InvariantUCase(resultItem).Contains(StringUtils.InvariantUCase(prefixText)))
                    {
                        // When the name yields a new suggestion, continue skips the Requirements
                        // column of the same record, so each record adds at most one entry.
                        Boolean bContinueOuterLoop = FormatSuggestions(prefixText, resultItem, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList);
                        if (bContinueOuterLoop) {
                            continue;
                        }
                    
                    }
                    resultItem = rec.Format(TestCasesTable.Requirements);
                    if (StringUtils.InvariantUCase(resultItem).Contains(StringUtils.InvariantUCase(prefixText)))
                    {
                        // The return value is not used here; the loop moves to the next record
                        // either way.
                        Boolean bContinueOuterLoop = FormatSuggestions(prefixText, resultItem, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList);
                    
                    }
                }
                if (records.Length < 100)
                {
                    break;
                }
                i++;
            }
            
            // ArrayList.Sort uses the default string comparer, so suggestions come back
            // alphabetically rather than in database order.
            resultList.Sort();

            String[] result = new String[resultList.Count];
            Array.Copy(resultList.ToArray(), result, resultList.Count);
            return result;
        
        }

        /// <summary>
        /// Builds one display string of about columnLength characters around where prefixText
        /// occurs in resultItem, marks cut-off ends with '...', keeps it to a single line and adds
        /// it to resultList if it isn't already there. Returns true only when a new entry was
        /// added.
        /// </summary>
        public virtual Boolean FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, String autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
        {
            // ptr starts as the case-insensitive position of the prefix, or -1 if it doesn't
            // occur.
            int ptr = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
            String formattedResult = null;
            Boolean foundWordStart = false; //word start found
            Boolean addVal = false;

            // In word-start mode a match not at position 0 is moved to a word boundary. Example:
            // "foo-bar" with prefix "bar" gives IndexOf 4; the separator pattern matches "-bar" at
            // 3; since '-' is not a space, the \S* pattern extends back to 0, so ptr becomes 0 and
            // the whole string is shown.
            if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && ptr!=0)
            {
                //move ptr to first occurence on the word start
                System.Text.RegularExpressions.Regex rxMove = new System.Text.RegularExpressions.Regex(AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (rxMove.IsMatch(resultItem)) {
                    ptr = rxMove.Match(resultItem).Index;
                    foundWordStart = true;
                }
                // ptr can only still be -1 here if IndexOf found nothing and the separator pattern
                // didn't match; the test keeps resultItem[ptr] from reading out of range.
                if (ptr >= 0 && !resultItem[ptr].ToString().Equals(" "))
                {
                    System.Text.RegularExpressions.Regex rxMove1 = new System.Text.RegularExpressions.Regex(@"\S*" + AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    if (rxMove1.IsMatch(resultItem))
                    {
                        ptr = rxMove1.Match(resultItem).Index;
                        foundWordStart = true;
                    }
                }
            }
            // Without a match at 0 or a word start, word-start mode adds nothing and the method
            // returns false.
            if (ptr == 0 || foundWordStart || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
            {
                // Example with columnLength 50: an 80-character item matched at 10 has 70
                // characters left, more than 50, so the result is '...' + 44 characters from 10 +
                // '...', 50 in all; matched at 0 it is the first 47 characters + '...'. A
                // 40-character item matched at 5 gives '...' plus its last 35 characters.
                if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
                {
                    System.Text.RegularExpressions.Regex rx5 = new System.Text.RegularExpressions.Regex(@"\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    // Only in anywhereinstring mode does ptr move back to the start of the
                    // non-space run that ends with the prefix.
                    if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && rx5.IsMatch(resultItem))
                    {
                        ptr = rx5.Match(resultItem).Index;
                        foundWordStart = true;
                    }

                    if (resultItem.Length - ptr <= columnLength)
                    {
                        if (ptr == 0)
                        {
                            formattedResult = resultItem;
                        }
                        else
                        {
                            formattedResult = "..." + resultItem.Substring(ptr, resultItem.Length - ptr);
                        }
                    }
                    else
                    {
                        if (ptr == 0)
                        {
                            formattedResult = resultItem.Substring(ptr, columnLength - 3) + "...";
                        }
                        else
                        {
                            formattedResult = "..." + resultItem.Substring(ptr, columnLength - 6) + "...";
                        }
                    }
                }
                else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
                {
                    // Middle mode centres on the match: str2Length is half the width, 25 for 50,
                    // and the window starts str2Length characters before ptr unless the match sits
                    // near either end, where the window is pinned to the start or the end.
                    int str2Length = columnLength / 2;
                    if (resultItem.Length <= columnLength)
                    {
                        formattedResult = resultItem;
                    }
                    else if (ptr + prefixText.Length == columnLength)
                    {
                        formattedResult = resultItem.Substring(0, columnLength) + "...";
                    }
                    else if (resultItem.Length - ptr < (columnLength - str2Length))
                    {
                        formattedResult = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
                    }
                    else if (ptr <= str2Length)
                    {
                        formattedResult = resultItem.Substring(0, columnLength) + "...";

                    }
                    else
                    {
                        formattedResult = "..." + resultItem.Substring(ptr - str2Length, columnLength) + "...";
                    }
                }
                else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
                {
                    // End mode cuts after the word containing the match: ptr moves to the first
                    // whitespace found from ptr + 1, or to the string end, and the text up to that
                    // point is shown.
                    System.Text.RegularExpressions.Regex rx4 = new System.Text.RegularExpressions.Regex(@"\s", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    if (rx4.IsMatch(resultItem, ptr + 1))
                    {
                        ptr = rx4.Match(resultItem, ptr + 1).Index;
                    }
                    else
                    {
                        ptr = resultItem.Length;
                    }
                    if (ptr > resultItem.Length)
                    {
                        ptr = resultItem.Length;
                    }
                    // Example with columnLength 50: a cut at 30 shows the first 30 characters,
                    // plus '...' if text remains; a cut at 70 with text remaining shows '...' +
                    // the 44 characters before 70 + '...'.
                    if (ptr <= columnLength)
                    {
                        if (ptr == resultItem.Length)
                        {
                            formattedResult = resultItem.Substring(0, ptr);
                        }
                        else
                        {
                            formattedResult = resultItem.Substring(0, ptr) + "...";
                        }
                    }
                    else if (ptr == resultItem.Length)
                    {
                        formattedResult = "..." + resultItem.Substring(ptr - (columnLength - 3), columnLength - 3);
                    }
                    else
                    {
                        formattedResult = "..." + resultItem.Substring(ptr - (columnLength - 6), columnLength - 6) + "...";
                    }

                }
                // indx is where the prefix sits in the shortened text, or 0 if the cut removed it;
                // both line-break searches start there.
                int indx = formattedResult.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
                if (indx < 0) indx = 0;

                // Everything from the first line break after the match is dropped, keeping a
                // trailing '...' if there was one. Example: "abc\ndef..." with the match at 0
                // becomes "abc...".
                System.Text.RegularExpressions.Regex regex1 = new System.Text.RegularExpressions.Regex(@"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                int enterMatch1 = -1;
                if (regex1.IsMatch(formattedResult, indx) == true)
                {
                    enterMatch1 = regex1.Match(formattedResult, indx).Index;
                }
                if (enterMatch1 > -1)
                {
                    if (formattedResult.EndsWith("..."))
                    {
                        formattedResult = formattedResult.Substring(0, enterMatch1) + "...";
                    }
                    else
                    {
                        formattedResult = formattedResult.Substring(0, enterMatch1);
                    }

                }

                // A right-to-left search from indx finds the last line break before the match, and
                // the text up to and including it is dropped, keeping a leading '...' if present.
                // Example: "...xy\nabc" with the match in "abc" becomes "...abc".
                System.Text.RegularExpressions.Regex regex2 = new System.Text.RegularExpressions.Regex(@"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft);
                int enterMatch2 = -1;
                if (regex2.IsMatch(formattedResult, indx) == true)
                {
                    enterMatch2 = regex2.Match(formattedResult, indx).Index;
                }
                if (enterMatch2 > -1)
                {
                    if (formattedResult.StartsWith("..."))
                    {
                        formattedResult = "..." + formattedResult.Substring(enterMatch2 + regex2.Match(formattedResult, indx).Length, formattedResult.Length - enterMatch2 - regex2.Match(formattedResult, indx).Length);
                    }
                    else
                    {
                        formattedResult = formattedResult.Substring(enterMatch2 + regex2.Match(formattedResult, indx).Length, formattedResult.Length - enterMatch2 - regex2.Match(formattedResult, indx).Length);
                    }

                }

                // Identical strings are added once, so two records giving the same text produce
                // one suggestion; the caller's count grows only on new entries.
                if (formattedResult != null && !resultList.Contains(formattedResult))
                {
                    resultList.Add(formattedResult);
                    addVal = true;
                }
            }
            
            return addVal;
        }


    #endregion

      

        #region "Populate Multi Select List"
    
        /// <summary>
        /// Rebuilds the task filter from up to maxItems tasks ordered by TaskID. A task without a
        /// TaskID is listed with the 'Other' text and a null value. The selection is applied before
        /// the 'All' item is inserted at the top, and 'All' (--ANY--) is selected only when nothing
        /// else is.
        /// </summary>
        protected virtual void PopulatetaskIDFilter(System.Collections.ArrayList selectedValue, int maxItems)
        {
            
            WhereClause wc = new WhereClause();
            OrderBy orderBy = new OrderBy(false, true);
            orderBy.Add(velnelio.Business.TaskTable.TaskID,OrderByItem.OrderDir.Asc);
            string lookupNone = Page.GetResourceValue("Txt:Other", "velnelio");

            taskIDFilter.Items.Clear();

            foreach (TaskRecord itemValue in velnelio.Business.BaseTaskTable.GetRecords(wc, orderBy, 0, maxItems))
            {
                // Create the item and add to the list.
                string cvalue = null;
                string fvalue = lookupNone;
                
                if (itemValue.TaskIDSpecified)
                {
                    cvalue = itemValue.TaskID.ToString();
                    fvalue = itemValue.Format(velnelio.Business.TaskTable.TaskID);
                }

                ListItem li = new ListItem(fvalue, cvalue);

                // ListItem equality compares both text and value, so only an item identical in
                // both to one already listed is skipped.
                if (this.taskIDFilter.Items.IndexOf(li) < 0)
                {
                    this.taskIDFilter.Items.Add(li);
                    
                }
                
                
            }
            MiscUtils.SetSelectedValue(this.taskIDFilter, selectedValue);
            this.taskIDFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "velnelio"), "--ANY--"));
            if (this.taskIDFilter.SelectedValue == null || this.taskIDFilter.SelectedValue.Trim() == "") 
            {
                this.taskIDFilter.SelectedValue = "--ANY--";
            }
        }
    
        /// <summary>
        /// Works like PopulatetaskIDFilter, but the value is TestResultID while the text and the
        /// sort use the TestResult column, so two results with the same name remain separate
        /// entries because their values differ.
        /// </summary>
        protected virtual void PopulateTestResultFilter(System.Collections.ArrayList selectedValue, int maxItems)
        {
            
            WhereClause wc = new WhereClause();
            OrderBy orderBy = new OrderBy(false, true);
            orderBy.Add(velnelio.Business.TestResultsTable.TestResult,OrderByItem.OrderDir.Asc);
            string lookupNone = Page.GetResourceValue("Txt:Other", "velnelio");

            TestResultFilter.Items.Clear();

            foreach (TestResultsRecord itemValue in velnelio.Business.BaseTestResultsTable.GetRecords(wc, orderBy, 0, maxItems))
            {
                // Create the item and add to the list.
                string cvalue = null;
                string fvalue = lookupNone;
                
                if (itemValue.TestResultIDSpecified)
                {
                    cvalue = itemValue.TestResultID.ToString();
                    fvalue = itemValue.Format(velnelio.Business.TestResultsTable.TestResult);
                }

                ListItem li = new ListItem(fvalue, cvalue);

                if (this.TestResultFilter.Items.IndexOf(li) < 0)
                {
                    this.TestResultFilter.Items.Add(li);
                    
                }
                
                
            }
            MiscUtils.SetSelectedValue(this.TestResultFilter, selectedValue);
            this.TestResultFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "velnelio"), "--ANY--"));
            if (this.TestResultFilter.SelectedValue == null || this.TestResultFilter.SelectedValue.Trim() == "") 
            {
                this.TestResultFilter.SelectedValue = "--ANY--";
            }
        }

    #endregion

    #region "Methods to populate search panel controls"

        // Build the WHERE clause from all search controls except taskIDFilter.
        public virtual WhereClause CreateWhereClause_taskIDFilter()
        {
            // Applies the same search-box and result-filter rules as CreateWhereClause, including
            // trimming '...' from the search box's Text and deselecting placeholders in the list
            // box, but sets no RunQuery and has no query-string fallback.
            WhereClause wc = new WhereClause();

            
                // GlobalFilter searchbox control.
        if(MiscUtils.IsValueSelected(this.TestCasesSearchArea))
        {
            if (this.TestCasesSearchArea.Text.StartsWith("..."))
            {
                this.TestCasesSearchArea.Text = this.TestCasesSearchArea.Text.Substring(3, this.TestCasesSearchArea.Text.Length - 3);
            }
            if (this.TestCasesSearchArea.Text.EndsWith("..."))
            {
                this.TestCasesSearchArea.Text = this.TestCasesSearchArea.Text.Substring(0, this.TestCasesSearchArea.Text.Length - 3);
            }
            if(MiscUtils.IsValueSelected(this.TestCasesSearchArea))
            {
                WhereClause wcaGF3282 = new WhereClause();
                wcaGF3282.iOR(TestCasesTable.TestCaseName, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.TestCasesSearchArea, GetFromSession(TestCasesSearchArea)), true, false);
                wcaGF3282.iOR(TestCasesTable.Requirements, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.TestCasesSearchArea, GetFromSession(TestCasesSearchArea)), true, false);
                wc.iAND(wcaGF3282);

            }

        }

                // Placeholder items may be deselected here as a side effect on the list box, just
                // as in CreateWhereClause.
                if (MiscUtils.IsValueSelected(this.TestResultFilter))
        {
            WhereClause wcaND = new WhereClause();
            int selCount = 0;
            foreach (ListItem li in this.TestResultFilter.Items)
            {
                if (li.Selected)
                {
                    selCount++;
                }
            }

            foreach (ListItem li in this.TestResultFilter.Items)
            {

                if (li.Selected)
                {
                    if (li.Value == "--ANY--" || li.Value == "--PLEASE_SELECT--")
                    {
                        if (selCount > 1)
                        {
                            li.Selected = false;
                        }
                    }
                }

                if (li.Selected)
                {
                    wcaND.iOR(TestCasesTable.TestResult, BaseFilter.ComparisonOperator.EqualsTo, li.Value, false, false);
                }
            }
            wc.iAND(wcaND);
        }


            return wc;
        }

        // Build the WHERE clause from all search controls except TestCasesSearchArea.
        public virtual WhereClause CreateWhereClause_TestCasesSearchArea()
        {
            // Task and result filters only, with the same placeholder handling as
            // CreateWhereClause; the search box text is neither read nor changed.
            WhereClause wc = new WhereClause();

            
                if (MiscUtils.IsValueSelected(this.taskIDFilter))
        {
            WhereClause wcaND = new WhereClause();
            int selCount = 0;
            foreach (ListItem li in this.taskIDFilter.Items)
            {
                if (li.Selected)
                {
                    selCount++;
                }
            }

            foreach (ListItem li in this.taskIDFilter.Items)
            {

                if (li.Selected)
                {
                    if (li.Value == "--ANY--" || li.Value == "--PLEASE_SELECT--")
                    {
                        if (selCount > 1)
                        {
                            li.Selected = false;
                        }
                    }
                }

                if (li.Selected)
                {
                    wcaND.iOR(TestCasesTable.taskID, BaseFilter.ComparisonOperator.EqualsTo, li.Value, false, false);
                }
            }
            wc.iAND(wcaND);
        }


                if (MiscUtils.IsValueSelected(this.TestResultFilter))
        {
            WhereClause wcaND = new WhereClause();
            int selCount = 0;
            foreach (ListItem li in this.TestResultFilter.Items)
            {
                if (li.Selected)
                {
                    selCount++;
                }
            }

            foreach (ListItem li in this.TestResultFilter.Items)
            {

                if (li.Selected)
                {
                    if (li.Value == "--ANY--" || li.Value == "--PLEASE_SELECT--")
                    {
                        if (selCount > 1)
                        {
                            li.Selected = false;
                        }
                    }
                }

                if (li.Selected)
                {
                    wcaND.iOR(TestCasesTable.TestResult, BaseFilter.ComparisonOperator.EqualsTo, li.Value, false, false);
                }
            }
            wc.iAND(wcaND);
        }


            return wc;
        }

        // Build the WHERE clause from all search controls except TestResultFilter.
        public virtual WhereClause CreateWhereClause_TestResultFilter()
        {
            // Task filter and search box only; the result filter's selection is left as it is,
            // while the search box Text may still lose its '...' marks.
            WhereClause wc = new WhereClause();

            
                if (MiscUtils.IsValueSelected(this.taskIDFilter))
        {
            WhereClause wcaND = new WhereClause();
            int selCount = 0;
            foreach (ListItem li in this.taskIDFilter.Items)
            {
                if (li.Selected)
                {
                    selCount++;
                }
            }

            foreach (ListItem li in this.taskIDFilter.Items)
            {

                if (li.Selected)
                {
                    if (li.Value == "--ANY--" || li.Value == "--PLEASE_SELECT--")
                    {
                        if (selCount > 1)
                        {
                            li.Selected = false;
                        }
                    }
                }

                if (li.Selected)
                {
                    wcaND.iOR(TestCasesTable.taskID, BaseFilter.ComparisonOperator.EqualsTo, li.Value, false, false);
                }
            }
            wc.iAND(wcaND);
        }


        // GlobalFilter searchbox control.
        if(MiscUtils.IsValueSelected(this.TestCasesSearchArea))
        {
            if (this.TestCasesSearchArea.Text.StartsWith("..."))
            {
                this.TestCasesSearchArea.Text = this.TestCasesSearchArea.Text.Substring(3, this.TestCasesSearchArea.Text.Length - 3);
            }
            if (this.TestCasesSearchArea.Text.EndsWith("..."))
            {
                this.TestCasesSearchArea.Text = this.TestCasesSearchArea.Text.Substring(0, this.TestCasesSearchArea.Text.Length - 3);
            }
            if(MiscUtils.IsValueSelected(this.TestCasesSearchArea))
            {
                WhereClause wcaGF3282 = new WhereClause();
                wcaGF3282.iOR(TestCasesTable.TestCaseName, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.TestCasesSearchArea, GetFromSession(TestCasesSearchArea)), true, false);
                wcaGF3282.iOR(TestCasesTable.Requirements, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.TestCasesSearchArea, GetFromSession(TestCasesSearchArea)), true, false);
                wc.iAND(wcaGF3282);

            }

        }


            return wc;
        }


    #endregion 

        /// <summary>
        /// Empty hook that SaveData calls just before GetUIData; an override that throws stops the
        /// save before any field is parsed.
        /// </summary>
        public virtual void Validate()
        {
        }

        /// <summary>
        /// Deletes by the key remembered in RecordUniqueId, not by DataSource; a record that was
        /// never saved has no key yet, so the call does nothing.
        /// </summary>
        public virtual void Delete()
        {
            if (this.IsNewRecord)
            {
                return;
            }

            KeyValue pkValue = KeyValue.XmlToKey(this.RecordUniqueId);
            velnelio.Business.BaseTestCasesTable.DeleteRecord(pkValue);
        }
    
        #region "Utility functions"
        
        /// <summary>
        /// Resolves the record for URL placeholders. A failure to load it is ignored because URLs
        /// without '{' need no record; only a URL containing '{', such as the copy button's
        /// ?TestCases={PK}, raises the No Record Selected error when no record is found.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            TestCasesRecord rec = null;
            
            try 
            {
                rec = this.GetRecord();
            }
            catch (Exception)
            {
                //Record not selected. Do not throw exception since redirect may still succeed for static URLs.
            }
            
            if (rec == null && url.IndexOf("{") >= 0)
            {
                // Record could not be identified because no record was selected.
                throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
            }
            
            return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
        }
        
        /// <summary>
        /// Prefers the record already in DataSource; otherwise it reloads by the RecordUniqueId
        /// kept in ViewState, which is how click handlers that run before PreRender's LoadData
        /// still get a record. Returns null when neither is available.
        /// </summary>
        public TestCasesRecord GetRecord() 
        {
            
            if (this.DataSource != null)
            {
                return this.DataSource;
            }
            
            if (this.RecordUniqueId != null)
            {
                return velnelio.Business.BaseTestCasesTable.GetRecord(this.RecordUniqueId, true);
            }

            return null;
            
        }
        #endregion
        
        #region "Properties"
        
        /// <summary>
        /// XML key of the shown record, kept in ViewState so it survives postbacks; null when no
        /// record is shown or after Reset.
        /// </summary>
        public string RecordUniqueId
        {
            get
            {
                return (string)this.ViewState["BaseTestCasesRecordControl_Rec"];
            }
            set
            {
                this.ViewState["BaseTestCasesRecordControl_Rec"] = value;
            }
        }

        

        private velnelio.Business.TestCasesRecord _DataSource;
        /// <summary>
        /// The loaded record for the current request only; LoadData sets it, and DataBind,
        /// SaveData, GetUIData and GetRecord read it.
        /// </summary>
        public velnelio.Business.TestCasesRecord DataSource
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
        
        #region "IsNewRecord"

        // To optimize performance, save the IsNewRecord property value across the postbacks. 

        private bool _IsNewRecord = true;
        /// <summary>
        /// True until DataBind binds a record that exists in the database; Delete uses it to skip
        /// records that were never saved.
        /// </summary>
        public virtual bool IsNewRecord
        {
            get
            {
                return this._IsNewRecord;
            }
            set
            {
                this._IsNewRecord = value;
            }
        }
        #endregion
        
        #region "DataChanged"
        // Record the fact that the data on our page has changed in some way.
        
        private bool _DataChanged = false;
        /// <summary>
        /// Set by the filter, search, reset, delete and pagination handlers and by SaveData;
        /// PreRender reloads when it is true. It is not persisted, so it starts false on each
        /// request.
        /// </summary>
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
        #endregion
        
        #region "ResetData"
        
        // Record the fact that the data on our page is stale and needs to be reselected from the DB.
        private bool _ResetData = false;
        /// <summary>
        /// Set by delete, refresh and SaveData to force PreRender to reload the record from the
        /// database; not persisted between requests.
        /// </summary>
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
        #endregion
        
        #region "CheckSum"

        // To optimize performance, save the CheckSum property value across the postbacks. 

        private string _checkSum = "";
        /// <summary>
        /// Checksum captured when the record was bound; an empty value tells DataBind to take the
        /// next record's value. It survives postbacks under the CheckSum ViewState key.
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
        #endregion
        
        #region "TotalPages"

        private int _TotalPages = 0;
        /// <summary>
        /// Count of matching records, set by LoadData; it is 0 until LoadData runs in the current
        /// request.
        /// </summary>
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
        #endregion
        
        #region "PageIndex"

        private int _PageIndex = 0;
        /// <summary>
        /// Zero-based position of the shown record among the matches; kept in ViewState and in
        /// session under Page_Index.
        /// </summary>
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
        #endregion
        
        #region "DisplayLastPage"

        private bool _DisplayLastPage = false;
        /// <summary>
        /// Set only by the Last button; LoadData then moves PageIndex to TotalPages - 1 once the
        /// count is known. It applies for one request.
        /// </summary>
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
        #endregion
        
        #region "CurrentSortOrder"

        // To optimize performance, save the CurrentSortOrder property value across the postbacks. 

        private OrderBy _CurrentSortOrder = null;
        /// <summary>
        /// Sort used by LoadData through CreateOrderBy; kept in ViewState and in session under
        /// Order_By.
        /// </summary>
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
        #endregion
      
        /// <summary>
        /// Each control property searches the control tree by ID on every access and casts the
        /// result, so the markup IDs must match these strings and the control types must agree.
        /// </summary>
        public System.Web.UI.WebControls.DropDownList TestResult
        {
            get
            {
                return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "TestResult");
            }
        }

        public System.Web.UI.WebControls.ImageButton TestResultAddRecordLink
        {
            get
            {
                return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TestResultAddRecordLink");
            }
        }

        public System.Web.UI.WebControls.DropDownList taskID
        {
            get
            {
                return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "taskID");
            }
        }

        public System.Web.UI.WebControls.ImageButton taskIDAddRecordLink
        {
            get
            {
                return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "taskIDAddRecordLink");
            }
        }

        public System.Web.UI.WebControls.Literal TestResultLabel1
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "TestResultLabel1");
            }
        }

        public System.Web.UI.WebControls.Literal taskIDLabel1
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "taskIDLabel1");
            }
        }

        public System.Web.UI.WebControls.DropDownList UserId1
        {
            get
            {
                return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "UserId1");
            }
        }

        public System.Web.UI.WebControls.ImageButton UserId1AddRecordLink
        {
            get
            {
                return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "UserId1AddRecordLink");
            }
        }

        /// <summary>
        /// A ListBox, so several tasks can be selected; each selection becomes an OR term in the
        /// task filter.
        /// </summary>
        public System.Web.UI.WebControls.ListBox taskIDFilter
        {
            get
            {
                return (System.Web.UI.WebControls.ListBox)MiscUtils.FindControlRecursively(this, "taskIDFilter");
            }
        }

        public System.Web.UI.WebControls.Literal taskIDLabel
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "taskIDLabel");
            }
        }

        public System.Web.UI.WebControls.Literal userIDLabel
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "userIDLabel");
            }
        }

        public System.Web.UI.WebControls.TextBox ExpectedResult
        {
            get
            {
                return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "ExpectedResult");
            }
        }

        public System.Web.UI.WebControls.Literal ExpectedResultLabel
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "ExpectedResultLabel");
            }
        }

        public System.Web.UI.WebControls.TextBox Prerequisite
        {
            get
            {
                return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "Prerequisite");
            }
        }

        public System.Web.UI.WebControls.Literal PrerequisiteLabel
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "PrerequisiteLabel");
            }
        }

        /// <summary>
        /// Rich-text editor control; its content is read and written through Value, not Text.
        /// </summary>
        public FredCK.FCKeditorV2.FCKeditor ReprSteps
        {
            get
            {
                return (FredCK.FCKeditorV2.FCKeditor)MiscUtils.FindControlRecursively(this, "ReprSteps");
            }
        }

        public System.Web.UI.WebControls.Literal ReprStepsLabel
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "ReprStepsLabel");
            }
        }

        public System.Web.UI.WebControls.TextBox Requirements
        {
            get
            {
                return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "Requirements");
            }
        }

        public System.Web.UI.WebControls.Literal RequirementsLabel
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "RequirementsLabel");
            }
        }

        public System.Web.UI.WebControls.TextBox TestCaseName
        {
            get
            {
                return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "TestCaseName");
            }
        }

        public System.Web.UI.WebControls.Literal TestCaseNameLabel
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "TestCaseNameLabel");
            }
        }

        public System.Web.UI.WebControls.ImageButton TestCasesCopyButton
        {
            get
            {
                return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TestCasesCopyButton");
            }
        }

        public System.Web.UI.WebControls.ImageButton TestCasesDeleteButton
        {
            get
            {
                return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TestCasesDeleteButton");
            }
        }

              /// <summary>
              /// Theme buttons are reached through IThemeButton, and their click comes from the
              /// inner Button.
              /// </summary>
              public IThemeButton TestCasesFilterButton
       {
          get
            {
                return (IThemeButton)MiscUtils.FindControlRecursively(this, "TestCasesFilterButton");
            }
        }

        public System.Web.UI.WebControls.ImageButton TestCasesNewButton
        {
            get
            {
                return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TestCasesNewButton");
            }
        }

    /// <summary>
    /// Supplies the First, Previous, Next and Last image buttons, the page-size button and the
    /// CurrentPage and TotalPages fields that BindPaginationControls fills.
    /// </summary>
    public IPaginationShort TestCasesPagination
    {
            get
            {
                return (IPaginationShort)MiscUtils.FindControlRecursively(this, "TestCasesPagination");
        }
    }

    public System.Web.UI.WebControls.ImageButton TestCasesRefreshButton
    {
            get
            {
                return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TestCasesRefreshButton");
        }
    }

    public System.Web.UI.WebControls.ImageButton TestCasesResetButton
    {
            get
            {
                return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TestCasesResetButton");
        }
    }

    public System.Web.UI.WebControls.ImageButton TestCasesSaveButton
    {
            get
            {
                return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TestCasesSaveButton");
        }
    }

        
        
        public System.Web.UI.WebControls.TextBox TestCasesSearchArea
        {
            get
            {
                return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "TestCasesSearchArea");
            }
        }

        

        public IThemeButton TestCasesSearchButton
       {
          get
            {
                return (IThemeButton)MiscUtils.FindControlRecursively(this, "TestCasesSearchButton");
            }
        }

        
        public System.Web.UI.WebControls.Literal TestCasesTitle
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "TestCasesTitle");
            }
        }

        

        

        /// <summary>
        /// A ListBox, so several results can be selected; each selection becomes an OR term in the
        /// result filter.
        /// </summary>
        public System.Web.UI.WebControls.ListBox TestResultFilter
        {
            get
            {
                return (System.Web.UI.WebControls.ListBox)MiscUtils.FindControlRecursively(this, "TestResultFilter");
            }
        }
        public System.Web.UI.WebControls.Literal TestResultLabel
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "TestResultLabel");
            }
        }
        
        #region "Helper properties"
        
        /// <summary>
        /// Hides Control.Page with a cast to BaseApplicationPage for its transaction, resource and
        /// session helpers; the cast throws if the control sits on another page type.
        /// </summary>
        public new BaseApplicationPage Page
        {
            get
            {
                return ((BaseApplicationPage)base.Page);
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Reloads only when a handler asked for it or the request is a browser refresh, and not
        /// after an error, so a failed save leaves the user's typed values on screen. Errors while
        /// loading are shown as an alert, and the transaction is ended in every case.
        /// </summary>
        private void Control_PreRender(object sender, EventArgs e)
        {
            try
            {
                DbUtils.StartTransaction();
                if (!Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) 
                {
                    this.LoadData();
                    this.DataBind();                     
                }

            }
            catch (Exception ex)
            {
                // Report the error message to the end user.
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
            
        }

    #region "Section 8: Place your customizations here."

        /// <summary>
        /// Changing a filter only flags a reload; the new selection is read later, when PreRender
        /// calls LoadData.
        /// </summary>
        protected virtual void taskIDFilter_SelectedIndexChanged(object sender, System.EventArgs args)
        {
            this.DataChanged = true;
        }

        protected virtual void TestResultFilter_SelectedIndexChanged(object sender, System.EventArgs args)
        {
            this.DataChanged = true;
        }

        /// <summary>
        /// An empty clause, so the taskID dropdown offers all tasks up to maxItems; overriding it
        /// narrows the list.
        /// </summary>
        public virtual BaseClasses.Data.WhereClause CreateWhereClause_taskIDDropDownList()
        {
            WhereClause wc = new WhereClause();
            // Create the Where Clause to filter the list of items displayed in 
            // the taskID dropdown list.
            return wc;
        }

        public virtual BaseClasses.Data.WhereClause CreateWhereClause_TestResultDropDownList()
        {
            WhereClause wc = new WhereClause();
            // Create the Where Clause to filter the list of items displayed in 
            // the TestResult dropdown list.
            return wc;
        }

        public virtual BaseClasses.Data.WhereClause CreateWhereClause_UserId1DropDownList()
        {
            WhereClause wc = new WhereClause();
            // Create the Where Clause to filter the list of items displayed in 
            // the UserId1 dropdown list.
            return wc;
        }

        /// <summary>
        /// Fills the taskID dropdown with up to maxItems tasks ordered by TaskID, then makes sure
        /// selectedValue appears, tried first as a raw value and then formatted; if neither exists
        /// it is inserted at the top as a selected item. The --PLEASE_SELECT-- item is always added
        /// last at index 0, above any inserted value.
        /// </summary>
        protected virtual void PopulatetaskIDDropDownList(string selectedValue, int maxItems)
        {
            // Setup the WHERE and ORDER BY clauses.
            WhereClause wc = CreateWhereClause_taskIDDropDownList();

            OrderBy orderBy = new OrderBy(false, true);
            orderBy.Add(velnelio.Business.TaskTable.TaskID, OrderByItem.OrderDir.Asc);

            // Refresh the list.
            taskID.Items.Clear();
            foreach (TaskRecord itemValue in velnelio.Business.BaseTaskTable.GetRecords(wc, orderBy, 0, maxItems))
            {
                // Create the item and add to the list.
                string cvalue = null;
                string fvalue = null;
                if (itemValue.TaskIDSpecified)
                {
                    cvalue = itemValue.TaskID.ToString();
                    fvalue = itemValue.Format(velnelio.Business.TaskTable.TaskID);
                }

                ListItem li = new ListItem(fvalue, cvalue);
                taskID.Items.Add(li);
            }

            if (selectedValue != null && selectedValue.Length > 0)
            {
                // Example: a record pointing at a task outside the first 100 listed gets an
                // inserted item for that value, so it is still shown and posted back unchanged.
                if (MiscUtils.SetSelectedValue(taskID, selectedValue) ||
                    MiscUtils.SetSelectedValue(taskID, TestCasesTable.taskID.Format(selectedValue)))
                {
                }
                else
                {
                    // We couldn't find the desired value in the list; therefore, 
                    // we will add a customized one to the list. 
                    string fvalue = TestCasesTable.taskID.Format(selectedValue);
                    ListItem li = new ListItem(fvalue, selectedValue);
                    li.Selected = true;
                    taskID.Items.Insert(0, li);
                }
            }

            taskID.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));         
        }

        /// <summary>
        /// Same steps as PopulatetaskIDDropDownList for results, posting TestResultID and showing
        /// the TestResult text.
        /// </summary>
        protected virtual void PopulateTestResultDropDownList(string selectedValue, int maxItems)
        {
            // Setup the WHERE and ORDER BY clauses.
            WhereClause wc = CreateWhereClause_TestResultDropDownList();

            OrderBy orderBy = new OrderBy(false, true);
            orderBy.Add(velnelio.Business.TestResultsTable.TestResult, OrderByItem.OrderDir.Asc);

            // Refresh the list.
            TestResult.Items.Clear();
            foreach (TestResultsRecord itemValue in velnelio.Business.BaseTestResultsTable.GetRecords(wc, orderBy, 0, maxItems))
            {
                // Create the item and add to the list.
                string cvalue = null;
                string fvalue = null;
                if (itemValue.TestResultIDSpecified)
                {
                    cvalue = itemValue.TestResultID.ToString();
                    fvalue = itemValue.Format(velnelio.Business.TestResultsTable.TestResult);
                }

                ListItem li = new ListItem(fvalue, cvalue);
                TestResult.Items.Add(li);
            }

            if (selectedValue != null && selectedValue.Length > 0)
            {
                if (MiscUtils.SetSelectedValue(TestResult, selectedValue) ||
                    MiscUtils.SetSelectedValue(TestResult, TestCasesTable.TestResult.Format(selectedValue)))
                {
                }
                else
                {
                    // We couldn't find the desired value in the list; therefore, 
                    // we will add a customized one to the list. 
                    string fvalue = TestCasesTable.TestResult.Format(selectedValue);
                    ListItem li = new ListItem(fvalue, selectedValue);
                    li.Selected = true;
                    TestResult.Items.Insert(0, li);
                }
            }

            TestResult.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));         
        }

        protected virtual void PopulateUserId1DropDownList(string selectedValue, int maxItems)
        {
            // Setup the WHERE and ORDER BY clauses.
            WhereClause wc = CreateWhereClause_UserId1DropDownList();

            OrderBy orderBy = new OrderBy(false, true);
            // Users are listed by UserName0, showing the name while posting UserId0.
            orderBy.Add(velnelio.Business.UsersTable.UserName0, OrderByItem.OrderDir.Asc);

            // Refresh the list.
            UserId1.Items.Clear();
            foreach (UsersRecord itemValue in velnelio.Business.BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
            {
                // Create the item and add to the list.
                string cvalue = null;
                string fvalue = null;
                if (itemValue.UserId0Specified)
                {
                    cvalue = itemValue.UserId0.ToString();
                    fvalue = itemValue.Format(velnelio.Business.UsersTable.UserName0);
                }

                ListItem li = new ListItem(fvalue, cvalue);
                UserId1.Items.Add(li);
            }

            if (selectedValue != null && selectedValue.Length > 0)
            {
                if (MiscUtils.SetSelectedValue(UserId1, selectedValue) ||
                    MiscUtils.SetSelectedValue(UserId1, TestCasesTable.UserId0.Format(selectedValue)))
                {
                }
                else
                {
                    // We couldn't find the desired value in the list; therefore, 
                    // we will add a customized one to the list. 
                    string fvalue = TestCasesTable.UserId0.Format(selectedValue);
                    ListItem li = new ListItem(fvalue, selectedValue);
                    li.Selected = true;
                    UserId1.Items.Insert(0, li);
                }
            }

            UserId1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));         
        }
    // The code in the following region is executed when the user clicks on the
    // taskIDAddRecordLink Button button. This button redirects the user to AddTaskPage
    // page and saves the search panel values to session.
        public virtual void taskIDAddRecordLink_Click(object sender, ImageClickEventArgs args) {
            // Builds the add-task URL inside a transaction and redirects only when that succeeded;
            // on failure the error is alerted and the page stays.
            String destinationURL = "../Task/AddTaskPage.aspx";
            Boolean transactionOK = true;

            String checkDupKey = null;

            try
            {
                DbUtils.StartTransaction();

            destinationURL = this.ModifyRedirectUrl(destinationURL, "", false);
            destinationURL = Page.ModifyRedirectUrl(destinationURL, "", false);

                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);
                transactionOK = false;
                Page.ErrorOnPage = true;

                // Report the error message to the end user.
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
            if( transactionOK ) {
            Page.ShouldSaveControlsToSession = true;
            // The redirect happens after the finally block, so the transaction is already closed
            // when Response.Redirect ends the response.
            this.Page.Response.Redirect(destinationURL);
            } else {
          if (checkDupKey != null && !transactionOK) {
            Page.ShouldSaveControlsToSession = true;
            Page.CloseWindow(true);
          }
            }
        }
    // The code in the following region is executed when the user clicks on the
    // TestCasesCopyButton ImageButton button. This button redirects the user to AddTestCasesPage
    // page in copy mode.
        public virtual void TestCasesCopyButton_Click(object sender, ImageClickEventArgs args) {
            // {PK} needs the shown record; when none is found ModifyRedirectUrl throws No Record
            // Selected, which lands in the catch and cancels the redirect.
            String destinationURL = "../TestCases/AddTestCasesPage.aspx?TestCases={PK}";
            Boolean transactionOK = true;

            String checkDupKey = null;

            try
            {
                DbUtils.StartTransaction();

            destinationURL = this.ModifyRedirectUrl(destinationURL, "", false);
            destinationURL = Page.ModifyRedirectUrl(destinationURL, "", false);

                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);
                transactionOK = false;
                Page.ErrorOnPage = true;

                // Report the error message to the end user.
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
            if( transactionOK ) {
            Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(destinationURL);
            } else {
          if (checkDupKey != null && !transactionOK) {
            Page.ShouldSaveControlsToSession = true;
            Page.CloseWindow(true);
          }
            }
        }

        /// <summary>
        /// Skipped on a browser refresh, so re-posting the same click doesn't delete again.
        /// GetRecord must find a record; Delete then removes it, and the flags make PreRender load
        /// whichever record now sits at PageIndex.
        /// </summary>
        public virtual void TestCasesDeleteButton_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();
                if (Page.IsPageRefresh == false)
                {
        if (this.GetRecord() == null) { 
          throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));    
        }

                    this.Delete();
                    this.DataChanged = true;
                    this.ResetData = true;
                }

                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);
                // Report the error message to the end user.
                Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }
    // The code in the following region is executed when the user clicks on the
    // TestCasesNewButton ImageButton button. This button redirects the user to AddTestCasesPage
    // page in add mode.
        public virtual void TestCasesNewButton_Click(object sender, ImageClickEventArgs args) {
            // The URL has no placeholder, so this works with no record selected.
            String destinationURL = "../TestCases/AddTestCasesPage.aspx";
            Boolean transactionOK = true;

            String checkDupKey = null;

            try
            {
                DbUtils.StartTransaction();

            destinationURL = this.ModifyRedirectUrl(destinationURL, "", false);
            destinationURL = Page.ModifyRedirectUrl(destinationURL, "", false);

                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);
                transactionOK = false;
                Page.ErrorOnPage = true;

                // Report the error message to the end user.
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
            if( transactionOK ) {
            Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(destinationURL);
            } else {
          if (checkDupKey != null && !transactionOK) {
            Page.ShouldSaveControlsToSession = true;
            Page.CloseWindow(true);
          }
            }
        }

        /// <summary>
        /// Marks the page's TestCasesRecordControl, found by ID, for a reload from the database;
        /// the cast expects that control to be a TestCasesRecordControl.
        /// </summary>
        public virtual void TestCasesRefreshButton_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();

                TestCasesRecordControl recCtl = (TestCasesRecordControl)this.Page.FindControlRecursively("TestCasesRecordControl");
                recCtl.ResetData = true;

                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);

                // Report the error message to the end user.
                Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

        /// <summary>
        /// Clears both filter lists and the search text and forgets the shown record, then flags a
        /// reload so the next LoadData builds its clause without those filter values.
        /// </summary>
        public virtual void TestCasesResetButton_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();

                // Set the controls to their default values.
                taskIDFilter.ClearSelection();
                TestResultFilter.ClearSelection();
                this.TestCasesSearchArea.Text = "";
                this.RecordUniqueId = null;
                this.DataChanged = true;

                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);

                // Report the error message to the end user.
                Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

        /// <summary>
        /// Saving goes through SaveDataOnPage, so a browser refresh that re-posts the click does
        /// not save twice.
        /// </summary>
        public virtual void TestCasesSaveButton_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();

                this.SaveDataOnPage();

                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);

                // Report the error message to the end user.
                Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }
    // The code in the following region is executed when the user clicks on the
    // TestResultAddRecordLink Button button. This button redirects the user to AddTestResultsPage
    // page and saves the search panel values to session.
        public virtual void TestResultAddRecordLink_Click(object sender, ImageClickEventArgs args) {
            // Same redirect flow as the add-task link, pointing at the add-result page.
            String destinationURL = "../TestResults/AddTestResultsPage.aspx";
            Boolean transactionOK = true;

            String checkDupKey = null;

            try
            {
                DbUtils.StartTransaction();

            destinationURL = this.ModifyRedirectUrl(destinationURL, "", false);
            destinationURL = Page.ModifyRedirectUrl(destinationURL, "", false);

                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);
                transactionOK = false;
                Page.ErrorOnPage = true;

                // Report the error message to the end user.
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
            if( transactionOK ) {
            Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(destinationURL);
            } else {
          if (checkDupKey != null && !transactionOK) {
            Page.ShouldSaveControlsToSession = true;
            Page.CloseWindow(true);
          }
            }
        }
    // The code in the following region is executed when the user clicks on the
    // UserId1AddRecordLink Button button. This button redirects the user to AddUsersPage
    // page and saves the search panel values to session.
        public virtual void UserId1AddRecordLink_Click(object sender, ImageClickEventArgs args) {
            // Same redirect flow as the add-task link, pointing at the add-user page.
            String destinationURL = "../Users/AddUsersPage.aspx";
            Boolean transactionOK = true;

            String checkDupKey = null;

            try
            {
                DbUtils.StartTransaction();

            destinationURL = this.ModifyRedirectUrl(destinationURL, "", false);
            destinationURL = Page.ModifyRedirectUrl(destinationURL, "", false);

                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);
                transactionOK = false;
                Page.ErrorOnPage = true;

                // Report the error message to the end user.
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
            if( transactionOK ) {
            Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(destinationURL);
            } else {
          if (checkDupKey != null && !transactionOK) {
            Page.ShouldSaveControlsToSession = true;
            Page.CloseWindow(true);
          }
            }
        }

        /// <summary>
        /// Only flags a reload; the filters are read when PreRender calls LoadData.
        /// </summary>
        public virtual void TestCasesFilterButton_Click(object sender, EventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();

                this.DataChanged = true;

                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);

                // Report the error message to the end user.
                Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }
        /// <summary>
        /// Same as the filter button: the search text is read during PreRender's LoadData.
        /// </summary>
        public virtual void TestCasesSearchButton_Click(object sender, EventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();

                this.DataChanged = true;

                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);

                // Report the error message to the end user.
                Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

    #endregion "Section 8: Place your customizations here."

    #region "Event Handlers"

        /// <summary>
        /// Keeps the posted value selected even if it isn't in the current items, by inserting it
        /// at the top as PopulatetaskIDDropDownList does.
        /// </summary>
        protected virtual void taskID_SelectedIndexChanged(object sender, System.EventArgs args)
        {
            string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.taskID);
            if (selectedValue != null && selectedValue.Length > 0)
            {
                if (MiscUtils.SetSelectedValue(taskID, selectedValue) ||
                    MiscUtils.SetSelectedValue(taskID, TestCasesTable.taskID.Format(selectedValue)))
                {
                }
                else
                {
                    // We couldn't find the desired value in the list; therefore, 
                    // we will add a customized one to the list. 
                    string fvalue = TestCasesTable.taskID.Format(selectedValue);
                    ListItem li = new ListItem(fvalue, selectedValue);
                    li.Selected = true;
                    this.taskID.Items.Insert(0, li);
                }
            }
        }

        /// <summary>
        /// Same re-selection logic for the TestResult dropdown.
        /// </summary>
        protected virtual void TestResult_SelectedIndexChanged(object sender, System.EventArgs args)
        {
            string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.TestResult);
            if (selectedValue != null && selectedValue.Length > 0)
            {
                if (MiscUtils.SetSelectedValue(TestResult, selectedValue) ||
                    MiscUtils.SetSelectedValue(TestResult, TestCasesTable.TestResult.Format(selectedValue)))
                {
                }
                else
                {
                    // We couldn't find the desired value in the list; therefore, 
                    // we will add a customized one to the list. 
                    string fvalue = TestCasesTable.TestResult.Format(selectedValue);
                    ListItem li = new ListItem(fvalue, selectedValue);
                    li.Selected = true;
                    this.TestResult.Items.Insert(0, li);
                }
            }
        }

        /// <summary>
        /// Same re-selection logic for UserId1, formatting through the UserId0 column.
        /// </summary>
        protected virtual void UserId1_SelectedIndexChanged(object sender, System.EventArgs args)
        {
            string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.UserId1);
            if (selectedValue != null && selectedValue.Length > 0)
            {
                if (MiscUtils.SetSelectedValue(UserId1, selectedValue) ||
                    MiscUtils.SetSelectedValue(UserId1, TestCasesTable.UserId0.Format(selectedValue)))
                {
                }
                else
                {
                    // We couldn't find the desired value in the list; therefore, 
                    // we will add a customized one to the list. 
                    string fvalue = TestCasesTable.UserId0.Format(selectedValue);
                    ListItem li = new ListItem(fvalue, selectedValue);
                    li.Selected = true;
                    this.UserId1.Items.Insert(0, li);
                }
            }
        }

    #endregion


        #region "Search panel functions"
        
        /// <summary>
        /// Writes each list box selection as '$' followed by the value, for every selected value,
        /// so {3, 7} becomes "$3$7" and no selection becomes an empty string; Control_Init and
        /// DataBind split it back on '$'. Also stores the search text, the sort order when one
        /// exists, and the page index.
        /// </summary>
        protected override void SaveControlsToSession()
        {
            // Save filter controls to values to session.
            base.SaveControlsToSession();
            System.Collections.ArrayList taskIDFilterValues = MiscUtils.GetSelectedValueList(this.taskIDFilter, null);
            string taskIDFilterSelValues = "";
            if (taskIDFilterValues != null)
            {
                foreach (string selValue in taskIDFilterValues)
                {
                    taskIDFilterSelValues = taskIDFilterSelValues + "$" + selValue;
                }
            }
            SaveToSession(this.taskIDFilter, taskIDFilterSelValues);
            SaveToSession(this.TestCasesSearchArea, TestCasesSearchArea.Text);
            System.Collections.ArrayList TestResultFilterValues = MiscUtils.GetSelectedValueList(this.TestResultFilter, null);
            string TestResultFilterSelValues = "";
            if (TestResultFilterValues != null)
            {
                foreach (string selValue in TestResultFilterValues)
                {
                    TestResultFilterSelValues = TestResultFilterSelValues + "$" + selValue;
                }
            }
            SaveToSession(this.TestResultFilter, TestResultFilterSelValues);

            if (this.CurrentSortOrder != null)
            {
                this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
            }

            this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
        }
        
        /// <summary>
        /// Stores only each list box's SelectedValue, the value of its first selected item, plus
        /// the search text and the page path, for the type-ahead CreateWhereClause overload to read
        /// back.
        /// </summary>
        protected void SaveControlsToSession_Ajax() 
        {

            this.SaveToSession("taskIDFilter_Ajax", taskIDFilter.SelectedValue);

        this.SaveToSession("TestCasesSearchArea_Ajax", TestCasesSearchArea.Text);

            this.SaveToSession("TestResultFilter_Ajax", TestResultFilter.SelectedValue);

            HttpContext.Current.Session["AppRelatvieVirtualPath"] = Page.AppRelativeVirtualPath;
        
        }

        /// <summary>
        /// Removes the three filter entries and Page_Index but keeps Order_By, so the sort survives
        /// while Init's restored filter values and page position are no longer kept in session.
        /// </summary>
        protected override void ClearControlsFromSession()
        {
            // Clear filter controls values from session.
            base.ClearControlsFromSession();

            this.RemoveFromSession(taskIDFilter);
            this.RemoveFromSession(TestCasesSearchArea);
            this.RemoveFromSession(TestResultFilter);
            
            this.RemoveFromSession(this, "Page_Index");
        }
        
        /// <summary>
        /// Runs on postbacks after Init, so its values replace what Control_Init took from session.
        /// A missing key leaves the current value; an empty or missing sort string gives a fresh
        /// OrderBy(true, true).
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            string isNewRecord = (string)this.ViewState["IsNewRecord"];
            if (isNewRecord != null && isNewRecord.Length > 0)
            {
                // Boolean.Parse reads the "True" or "False" text written by SaveViewState.
                this.IsNewRecord = Boolean.Parse(isNewRecord);
            }

            string checkSum = (string)this.ViewState["CheckSum"];
            if (checkSum != null)
            {
                this.CheckSum = checkSum;
            }

         // Load view state for pagination control.
         string pageIndex = (string)this.ViewState["Page_Index"];
         if (pageIndex != null)
         {
            this.PageIndex = int.Parse(pageIndex);
         }
      
            string orderByStr = (string)ViewState["TestCasesRecordControl_OrderBy"];

            if (orderByStr != null && orderByStr.Length > 0)
            {
                this.CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
            }
            else
            {
                this.CurrentSortOrder = new OrderBy(true, true);
            }
        }

        /// <summary>
        /// The values are written before the base method runs so they are part of the saved state;
        /// the sort is written only when one exists.
        /// </summary>
        protected override object SaveViewState()
        {
            this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
            this.ViewState["CheckSum"] = CheckSum;

         this.ViewState["Page_Index"] = this.PageIndex.ToString();
      
            if (this.CurrentSortOrder != null)
            {
                this.ViewState["TestCasesRecordControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
            }

            return (base.SaveViewState());
        }

        #endregion "Search panel functions"

        #region "Save current search panel Data"
        
        /// <summary>
        /// The First, Previous, Next and Last handlers call this before moving, and PageSize does
        /// when a record is shown, so edits to the current record are saved before another one is
        /// shown.
        /// </summary>
        public virtual void SaveDataOnPage() 
        {
            // Check that the event was not triggered by a browser refresh
               if (!this.Page.IsPageRefresh)
               {
                   // It wasn't a browser refresh. Therefore, save the data.
                   this.SaveData();
               }
           }
           
        #endregion "Save current search panel Data"
        
        #region "Search panel events"

        /// <summary>
        /// If the save throws, for example on a checksum mismatch, the catch runs before PageIndex
        /// changes, so the page stays put and the error is alerted.
        /// </summary>
        public virtual void TestCasesPagination_FirstPage_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();

                this.SaveDataOnPage();

                this.PageIndex = 0;
                this.DataChanged = true;

                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);

                // Report the error message to the end user.
                Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

        /// <summary>
        /// DisplayLastPage lets LoadData pick the index after counting, since TotalPages isn't
        /// known yet in this handler.
        /// </summary>
        public virtual void TestCasesPagination_LastPage_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();

                this.SaveDataOnPage();

                this.DisplayLastPage = true;
                this.DataChanged = true;

                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);

                // Report the error message to the end user.
                Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

        /// <summary>
        /// No upper bound is checked here because LoadData clamps the index. Example: 4 matches on
        /// index 3, Next gives 4, which LoadData clamps back to 3.
        /// </summary>
        public virtual void TestCasesPagination_NextPage_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();

                this.SaveDataOnPage();

                this.PageIndex += 1;
                this.DataChanged = true;

                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);

                // Report the error message to the end user.
                Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

        /// <summary>
        /// Saves only when a record is shown, then jumps to the page typed into CurrentPage: "3"
        /// gives PageIndex 2. Text that isn't a number makes Convert.ToInt32 throw, which is
        /// alerted, leaving PageIndex as it was.
        /// </summary>
        public virtual void TestCasesPagination_PageSizeButton_Click(object sender, EventArgs args)
        {
            
            try
            {
                DbUtils.StartTransaction();

                if (this.RecordUniqueId != null) 
                {
                    this.SaveDataOnPage();
                }
                
                this.DataChanged = true;
                PageIndex = Convert.ToInt32(this.TestCasesPagination.CurrentPage.Text) - 1;

                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);

                // Report the error message to the end user.
                Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

        /// <summary>
        /// Stops at 0: on the first record nothing changes and no reload is flagged.
        /// </summary>
        public virtual void TestCasesPagination_PreviousPage_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();

                this.SaveDataOnPage();

                if (this.PageIndex > 0)
                {
                    this.PageIndex -= 1;
                    this.DataChanged = true;
                }

                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);

                // Report the error message to the end user.
                Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
       }

        #endregion "Search panel events"
    #endregion

    }
    #endregion

#endregion
  
}
