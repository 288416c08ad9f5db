/*
 * Drives a paged, sortable, filterable grid of PriorityLevel records inside an ASP.NET Web Forms
 * page, with buttons that export, report, import, add, copy, edit and delete them. Init wires the
 * child controls' events and restores filter, search, sort and paging values parked in session,
 * and Load stores the filter and search values for the type-ahead lookup. Most event handlers then
 * only change state such as PageIndex, CurrentSortOrder, DataChanged or ResetData. PreRender acts
 * on those flags: LoadData builds a where clause, counts the matching records and fetches one page
 * into DataSource, and DataBind pushes that page into the repeater rows. Paging, sort order and
 * ids of rows marked for deletion survive postbacks through view state, and pass between pages
 * through session.
 */
using System;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses.Utils;
using ReportTools.ReportCreator;
using ReportTools.Shared;
using testing.Business;

namespace testing.UI.Controls.ShowPriorityLevelTablePage
{
#region Base Class PriorityLevelTableControl


/// <summary>
/// Holds the grid's state in plain fields behind properties. Handlers set flags and
/// Control_PreRender decides from them whether to reload, so a handler that changes what should be
/// shown must set DataChanged or ResetData, or the grid keeps its old rows.
/// </summary>
public class BasePriorityLevelTableControl : BaseApplicationTableControl
{
        /// <summary>
        /// Comma-separated list of bracketed row ids of rows marked for deferred deletion, e.g.
        /// "[3],[12]". The brackets keep a lookup for "[1]" from matching inside "[12]".
        /// </summary>
        private string _DeletedRecordIds;
        /// <summary>
        /// PageIndex is zero-based. PageSize is the number of rows fetched per page.
        /// </summary>
        private int _PageSize;
        private int _PageIndex;
        /// <summary>
        /// TotalPages is derived when TotalRecords is assigned, so it is only meaningful after
        /// LoadData has set the count.
        /// </summary>
        private int _TotalRecords;
        private int _TotalPages;
        /// <summary>
        /// Set by the last-page button. LoadData then moves PageIndex to the final page once the
        /// record count is known.
        /// </summary>
        private bool _DisplayLastPage;
        /// <summary>
        /// DataChanged and ResetData are the two flags Control_PreRender checks before reloading.
        /// ResetData also tells AddNewRecords to drop unsaved new rows instead of carrying them
        /// over.
        /// </summary>
        private bool _DataChanged;
        private bool _ResetData;
        /// <summary>
        /// Number of blank rows to put at the top on the next LoadData. AddNewRecords consumes it
        /// and sets it back to zero.
        /// </summary>
        private int _AddNewRecord;
        private OrderBy _CurrentSortOrder;
        /// <summary>
        /// Records for the current page, in the same order as the repeater rows that DataBind
        /// creates from them.
        /// </summary>
        private PriorityLevelRecord[] _DataSource;

        /// <summary>
        /// Only hooks the three lifecycle handlers. Wiring the child controls waits until Init,
        /// because those controls are looked up by id in the control tree.
        /// </summary>
        public BasePriorityLevelTableControl()
        {
                this.Init += new EventHandler(Control_Init);
                this.Load += new EventHandler(Control_Load);
                this.PreRender += new EventHandler(Control_PreRender);
        }

        /// <summary>
        /// Runs on every request. Event wiring must be repeated each time because handlers are not
        /// kept between requests. Filter and search text are restored only on the first request,
        /// because on postbacks the controls carry their own posted values.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
                // Setup the pagination events.
                this.PriorityLevelPagination.FirstPage.Click += new System.Web.UI.ImageClickEventHandler(PriorityLevelPagination_FirstPage_Click);
                this.PriorityLevelPagination.LastPage.Click += new System.Web.UI.ImageClickEventHandler(PriorityLevelPagination_LastPage_Click);
                this.PriorityLevelPagination.NextPage.Click += new System.Web.UI.ImageClickEventHandler(PriorityLevelPagination_NextPage_Click);
                this.PriorityLevelPagination.PageSizeButton.Click += new EventHandler(PriorityLevelPagination_PageSizeButton_Click);
                this.PriorityLevelPagination.PreviousPage.Click += new System.Web.UI.ImageClickEventHandler(PriorityLevelPagination_PreviousPage_Click);
        
                // Setup the sorting events.
                this.PriorityLevelLabel1.Click += new EventHandler(PriorityLevelLabel1_Click);
        
                // Setup the button events.
                this.PriorityLevelCopyButton.Click += new System.Web.UI.ImageClickEventHandler(PriorityLevelCopyButton_Click);
                this.PriorityLevelDeleteButton.Click += new System.Web.UI.ImageClickEventHandler(PriorityLevelDeleteButton_Click);
                this.PriorityLevelEditButton.Click += new System.Web.UI.ImageClickEventHandler(PriorityLevelEditButton_Click);
                this.PriorityLevelExportButton.Click += new System.Web.UI.ImageClickEventHandler(PriorityLevelExportButton_Click);
                // Each button that streams a file into the response is registered as a postback
                // trigger of the enclosing update panel, so its click causes a full postback
                // rather than a partial update.
                Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "PriorityLevelExportButton"),
                    MiscUtils.GetParentControlObject(this, "PriorityLevelTableControlUpdatePanel"));
                this.PriorityLevelExportExcelButton.Click += new System.Web.UI.ImageClickEventHandler(PriorityLevelExportExcelButton_Click);
                Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "PriorityLevelExportExcelButton"),
                    MiscUtils.GetParentControlObject(this, "PriorityLevelTableControlUpdatePanel"));
                this.PriorityLevelImportButton.Click += new System.Web.UI.ImageClickEventHandler(PriorityLevelImportButton_Click);
                this.PriorityLevelNewButton.Click += new System.Web.UI.ImageClickEventHandler(PriorityLevelNewButton_Click);
                this.PriorityLevelPDFButton.Click += new System.Web.UI.ImageClickEventHandler(PriorityLevelPDFButton_Click);
                Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "PriorityLevelPDFButton"),
                    MiscUtils.GetParentControlObject(this, "PriorityLevelTableControlUpdatePanel"));
                this.PriorityLevelRefreshButton.Click += new System.Web.UI.ImageClickEventHandler(PriorityLevelRefreshButton_Click);
                this.PriorityLevelResetButton.Click += new System.Web.UI.ImageClickEventHandler(PriorityLevelResetButton_Click);
                this.PriorityLevelWordButton.Click += new System.Web.UI.ImageClickEventHandler(PriorityLevelWordButton_Click);
                Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "PriorityLevelWordButton"),
                    MiscUtils.GetParentControlObject(this, "PriorityLevelTableControlUpdatePanel"));
        
                // Setup the filter and search events.
                this.PriorityLevelSearchButton.Button.Click += new System.EventHandler(PriorityLevelSearchButton_Click);
                // A filter change only requests a reload. The new value is read by
                // CreateWhereClause when LoadData runs in PreRender.
                this.PriorityLevelFilter.SelectedIndexChanged += new EventHandler(PriorityLevelFilter_SelectedIndexChanged);

                if (!Page.IsPostBack)
                {
                        if (this.InSession(this.PriorityLevelFilter))
                        {
                                // The filter list is filled only later in DataBind, so the saved
                                // value is added here as a temporary item. A DropDownList rejects
                                // a SelectedValue that is not among its items.
                                this.PriorityLevelFilter.Items.Add(new ListItem(this.GetFromSession(this.PriorityLevelFilter), this.GetFromSession(this.PriorityLevelFilter)));
                                this.PriorityLevelFilter.SelectedValue = this.GetFromSession(this.PriorityLevelFilter);
                        }
                }

                if (!Page.IsPostBack)
                {
                        // A search text left in session by another page is put back into the box
                        // on the first request.
                        if (this.InSession(this.PriorityLevelSearchArea))
                                this.PriorityLevelSearchArea.Text = this.GetFromSession(this.PriorityLevelSearchArea);
                }

                // The sort comes from session when another page left one there, otherwise a new
                // default OrderBy is used. On postbacks LoadViewState runs after Init and replaces
                // this with the view-state copy.
                if (this.InSession(this, "Order_By"))
                        this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
                else
                        this.CurrentSortOrder = new OrderBy(true, true);

                // Defaults of 10 rows and page 0 apply when session holds nothing. Convert.ToInt32
                // throws if a stored value is not numeric.
                this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));
                this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));

                // The session copies are removed once read, so they apply to one visit only and a
                // later visit starts from defaults.
                ClearControlsFromSession();
        }

        /// <summary>
        /// Stores the filter and search values on every load. The type-ahead overload of
        /// CreateWhereClause reads the filter from session rather than from the controls, so it
        /// always sees the latest choice.
        /// </summary>
        protected virtual void Control_Load(object sender, EventArgs e)
        {  
          SaveControlsToSession_Ajax();
          // The confirm text comes from the resource file. Returning false from the client click
          // cancels the postback, so PriorityLevelDeleteButton_Click runs only after the user
          // agrees.
          PriorityLevelDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "testing") + "'));");
        }

        #region LoadData Methods

        /// <summary>
        /// Fills DataSource for the current page. The order of steps matters: page size first, then
        /// the count (which also sets TotalPages), then clamping PageIndex, then fetching, and last
        /// prepending any new blank rows.
        /// </summary>
        public virtual void LoadData()
        {
                
    
                try
                {
                        // A where clause whose RunQuery is false means no query is to be made. The
                        // grid then shows only requested blank rows.
                        WhereClause wc = this.CreateWhereClause();
                        
                        // The record list is not loaded if there is no valid where clause.
                        if(wc != null && wc.RunQuery == false)
                        {
                                // Creates an empty typed array rather than null. DataBind returns
                                // early on a null DataSource, so an empty array still lets it
                                // reset the pagination and clear the rows.
                                this.DataSource = (testing.Business.PriorityLevelRecord[])(new System.Collections.ArrayList(0)).ToArray(Type.GetType("testing.Business.PriorityLevelRecord"));
                                AddNewRecords();
                                                        
                                return;
                        }

                        // The order is taken before the count so that the fetch below uses the
                        // grid's current sort.
                        OrderBy orderBy = CreateOrderBy();
        
                        this.GetPageSize();
        
                        // Assigning the count also sets TotalPages through the TotalRecords
                        // setter.
                        this.TotalRecords = testing.Business.BasePriorityLevelTable.GetRecordCount(wc);
        
                        // Clamping example: 23 records at 10 per page give 3 pages. A PageIndex of
                        // 5, left by repeated Next clicks, or a set DisplayLastPage flag, becomes
                        // 2. With 0 records TotalPages is 0 and PageIndex resets to 0.
                        if (this.TotalPages <= 0 || this.PageIndex < 0)
                                this.PageIndex = 0;
                        else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages)
                                this.PageIndex = this.TotalPages - 1;
        
                        
                        if (this.TotalRecords <= 0)
                                //  No records were found using that search criteria.
                                this.DataSource = (testing.Business.PriorityLevelRecord[])(new System.Collections.ArrayList(0)).ToArray(Type.GetType("testing.Business.PriorityLevelRecord"));
                        else if (this.AddNewRecord > 0)
                        {
                                // Load all records again so we don't loose any just entered ones
                                
                                System.Collections.ArrayList recordList = new System.Collections.ArrayList();

                                // When blank rows are being added, the existing rows are rebuilt
                                // from their controls instead of being fetched again, so edits
                                // typed into them survive. Rows that are themselves new are
                                // skipped here, because AddNewRecords carries them over.
                                foreach (PriorityLevelTableControlRow recControl in this.GetRecordControls())
                                {
                                        if(!recControl.IsNewRecord)
                                        {
                                                // GetRecord supplies the stored record, and
                                                // GetUIData then overlays what the user typed into
                                                // the row.
                                                recControl.DataSource = recControl.GetRecord();
                                                recControl.GetUIData();
                                                recordList.Add(recControl.DataSource);
                                        }
                                }
                                
                                // Converts the rebuilt list back to the typed array that
                                // DataSource and the repeater expect.
                                this.DataSource = (testing.Business.PriorityLevelRecord[])recordList.ToArray(Type.GetType("testing.Business.PriorityLevelRecord"));
                        }
                        else
                                this.DataSource = testing.Business.BasePriorityLevelTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
                        
                        // Runs on every path that fetches data, including the empty result, so
                        // requested blank rows always appear.
                        this.AddNewRecords();
                }
                catch (Exception ex)
                {
                        throw ex;
                }
        }

        /// <summary>
        /// Binds the pagination, then refills the filter list with at most 500 distinct values
        /// while keeping the current or session selection. It then creates one repeater row per
        /// record and binds each row to its record by position.
        /// </summary>
        public override void DataBind()
        {
                // base.DataBind runs first. The method then stops when LoadData has not produced
                // an array, leaving the child controls as they were.
                base.DataBind();
                
                // Make sure that the DataSource is initialized.
                if (this.DataSource == null)
                        return;
                        
                // Setup the pagination controls.
                BindPaginationControls();
                
                // Populate all filters data.
                this.PopulatePriorityLevelFilter(MiscUtils.GetSelectedValue(PriorityLevelFilter, GetFromSession(PriorityLevelFilter)) , 500);

                // Bind the repeater with the list of records to expand the UI.
                System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(FindControl("PriorityLevelTableControlRepeater"));
                // Repeater items are created in DataSource order, which is what lets the loop
                // below pair item number with DataSource[index].
                rep.DataSource = this.DataSource;
                rep.DataBind();

                int index = 0;
                foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
                {
                        // Loop through all rows in the table, set its DataSource and call DataBind().
                        PriorityLevelTableControlRow recControl = (PriorityLevelTableControlRow)(repItem.FindControl("PriorityLevelTableControlRow"));
                        recControl.DataSource = this.DataSource[index];
                        recControl.DataBind();
                        // Rows marked for deferred deletion stay in the data but are hidden, so
                        // SaveData can still find and delete them.
                        recControl.Visible = !this.InDeletedRecordIds(recControl);
                        index += 1;
                }
        }

        /// <summary>
        /// Example: with 3 pages and PageIndex 2, First and Previous are enabled and Next and Last
        /// are disabled. With 0 pages, PageIndex 0 differs from TotalPages - 1, which is -1, so
        /// Last and Next would be enabled if they were not switched off explicitly. The shown page
        /// number is one-based, or "0" when there are no pages.
        /// </summary>
        protected virtual void BindPaginationControls()
        {
                // Setup the pagination controls.

                // Bind the buttons for PriorityLevelTableControl pagination.
                this.PriorityLevelPagination.FirstPage.Enabled = !(this.PageIndex == 0);
                this.PriorityLevelPagination.LastPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
                if (this.TotalPages == 0)
                        this.PriorityLevelPagination.LastPage.Enabled = false;
                this.PriorityLevelPagination.NextPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
                if (this.TotalPages == 0)
                        this.PriorityLevelPagination.NextPage.Enabled = false;
                this.PriorityLevelPagination.PreviousPage.Enabled = !(this.PageIndex == 0);

                // Bind the labels for PriorityLevelTableControl pagination.
                if (this.TotalPages > 0) 
                        this.PriorityLevelPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
                else 
                        this.PriorityLevelPagination.CurrentPage.Text = "0";
                        
                // The page-size box shows the current size. The page-size handler reads it back
                // together with the page number.
                this.PriorityLevelPagination.PageSize.Text = this.PageSize.ToString();
                
                // The total is shown twice: in the table's own label and inside the pagination
                // control.
                this.PriorityLevelTotalItems.Text = this.TotalRecords.ToString();
                this.PriorityLevelPagination.TotalItems.Text = this.TotalRecords.ToString();
                this.PriorityLevelPagination.TotalPages.Text = this.TotalPages.ToString();
        }
        #endregion

        #region SaveData Methods

        /// <summary>
        /// Deletes rows whose ids are marked for deferred deletion and saves every other visible
        /// row. Hidden rows that are not in the list, such as new rows removed before saving, are
        /// neither saved nor deleted. Both flags are then set so PreRender fetches again and drops
        /// unsaved blank rows.
        /// </summary>
        public virtual void SaveData()
        {
                foreach(PriorityLevelTableControlRow recCtl in this.GetRecordControls())
                {
                        if(InDeletedRecordIds(recCtl))
                                recCtl.Delete();
                        else if (recCtl.Visible)
                                recCtl.SaveData();
                }
                
                DataChanged = true;
                ResetData = true;

        }
        #endregion

        /// <summary>
        /// Exports and reports call this too, so they follow the same sort as the grid.
        /// </summary>
        public virtual OrderBy CreateOrderBy()
        {
                return this.CurrentSortOrder;
        }

         #region Methods to support the search button.

        /// <summary>
        /// Builds the grid's condition from the posted controls: an equality test on PriorityLevel
        /// for the drop-down, and a contains test for the search text, joined by AND. InnerFilter
        /// on the shared table instance is cleared first, so no filter left there by an earlier
        /// call is applied.
        /// </summary>
        public virtual WhereClause CreateWhereClause()
        {
                PriorityLevelTable.Instance.InnerFilter = null;
                WhereClause wc = new WhereClause();

                // compose the logic for Preset Filters
                if (MiscUtils.IsValueSelected(PriorityLevelFilter))
                        wc.iAND(BasePriorityLevelTable.PriorityLevel, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(PriorityLevelFilter, GetFromSession(PriorityLevelFilter)), false, false);
  
                // Compose the logic for the Search Expression.
                if (MiscUtils.IsValueSelected(PriorityLevelSearchArea)) {
                        // Suggestions can show "..." at either end. The marker is stripped and
                        // written back to the box, so "...high" searches for "high" and the box
                        // then shows "high".
                        if (PriorityLevelSearchArea.Text.StartsWith("..."))
                                PriorityLevelSearchArea.Text = PriorityLevelSearchArea.Text.Substring(3, PriorityLevelSearchArea.Text.Length-3);

                        if (PriorityLevelSearchArea.Text.EndsWith("..."))
                                PriorityLevelSearchArea.Text = PriorityLevelSearchArea.Text.Substring(0, PriorityLevelSearchArea.Text.Length-3);


                        // Checked again because stripping can leave the box empty, e.g. when it
                        // held only "...".
                        if (MiscUtils.IsValueSelected(PriorityLevelSearchArea)) {
                                WhereClause PriorityLevelSearchAreaWC = new WhereClause();

                                PriorityLevelSearchAreaWC.iOR(BasePriorityLevelTable.PriorityLevel, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(PriorityLevelSearchArea, GetFromSession(PriorityLevelSearchArea)), true, false);
                                wc.iAND(PriorityLevelSearchAreaWC);
                        }
                }
                return wc;
        }


        /// <summary>
        /// Variant for the type-ahead lookup, which has no posted controls to read. The filter
        /// value comes from session and the search text from the argument. The search condition is
        /// added only when fromSearchControl names PriorityLevelSearchArea.
        /// </summary>
        public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators) {
                PriorityLevelTable.Instance.InnerFilter = null;
                WhereClause wc = new WhereClause();
                
                // The key is spelled exactly as in SaveControlsToSession_Ajax, which writes it.
                // Both must stay in step.
                string AppRelativeVirtualPath = (string) System.Web.HttpContext.Current.Session["AppRelatvieVirtualPath"];  //get stored virtual path

                // compose the logic for Preset Filters
                string filter1Value = (string) System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + AppRelativeVirtualPath + "PriorityLevelFilter_Ajax"];
                // The filter value is looked up under the session id, the stored page path and the
                // same suffix SaveControlsToSession_Ajax uses, so it is the choice from this
                // user's last load of this page.
                if (MiscUtils.IsValueSelected(filter1Value))
                        wc.iAND(BasePriorityLevelTable.PriorityLevel, BaseFilter.ComparisonOperator.EqualsTo, filter1Value, false, false);

                // Compose the logic for the Search Expression.
                if (MiscUtils.IsValueSelected(searchText) && (fromSearchControl == "PriorityLevelSearchArea")) {
                        string searchExpressionValue = searchText;
                        if (searchText.StartsWith("...")) 
                                searchExpressionValue = searchText.Substring(3, searchText.Length-3);
                            
                        if (searchText.EndsWith("..."))
                                searchExpressionValue = searchText.Substring(0, searchText.Length-3);
                    
                        // Surrounding spaces are dropped after the "..." markers are removed, so
                        // "...high " becomes "high".
                        searchExpressionValue = searchExpressionValue.Trim();
                        
                        if(MiscUtils.IsValueSelected(searchText))
                        {
                                WhereClause PriorityLevelSearchAreaWC = new WhereClause();
                                // In word-start mode a value matches when it begins with the text,
                                // or when the text follows the separator string. The separator
                                // string is put in front of the text as given and passed to the
                                // Contains comparison. Any other mode uses a plain contains test.
                                if(StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring"))
                                {
                                        PriorityLevelSearchAreaWC.iOR(BasePriorityLevelTable.PriorityLevel, BaseFilter.ComparisonOperator.StartsWith, searchExpressionValue, true, false);
                                        PriorityLevelSearchAreaWC.iOR(BasePriorityLevelTable.PriorityLevel, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + searchExpressionValue, true, false);
                                }
                                else
                                        PriorityLevelSearchAreaWC.iOR(BasePriorityLevelTable.PriorityLevel, BaseFilter.ComparisonOperator.Contains, searchExpressionValue, true, false);
                                wc.iAND(PriorityLevelSearchAreaWC);
                        }
                }
                return wc;
        }
        #endregion

        #region Attached Control Methods

        /// <summary>
        /// Returns up to count sorted suggestions for the typed prefix. Matching records are read
        /// one page of 100 at a time, for at most 5 pages, so at most 500 records are scanned. Each
        /// formatted value that contains the prefix, ignoring case, goes to FormatSuggestions,
        /// which adds it to the list only when it is not already there.
        /// </summary>
        public virtual string[] GetAutoCompletionList_PriorityLevelSearchArea(string prefixText, int count)
        {
                System.Collections.ArrayList resultList = new System.Collections.ArrayList();
                System.Collections.ArrayList prefixResultList = new System.Collections.ArrayList();

                // Create where clause which will be used to select distinct set of records.
                WhereClause wc = this.CreateWhereClause(prefixText, "PriorityLevelSearchArea", "WordsStartingWithSearchString", "[^a-zA-Z0-9]");

                // We will process the result in chunks of 5*count records to get at most count distinct suggestions.
                // We will stop after 5th iteration even if we don't find enough records.
                for (int recordChunkNumber = 0; (resultList.Count < count) && (recordChunkNumber < 5); recordChunkNumber++)
                {
                        // The chunk number is used as the page index with a page size of 100, so
                        // chunk 2 covers records 200 to 299 in the where clause's order.
                        PriorityLevelRecord[] recordChunk = BasePriorityLevelTable.GetRecords(wc, null, recordChunkNumber, 100);

                        string resultItem = "";
                        foreach (PriorityLevelRecord recordChunkItem in recordChunk)
                        {
                                // Stops inside a chunk as soon as count suggestions are collected,
                                // and the loop condition then ends the outer loop.
                                if(resultList.Count >= count)
                                        break;
                        
                                resultItem = recordChunkItem.Format(BasePriorityLevelTable.PriorityLevel);

                                // The database match can use separator patterns. This in-memory
                                // test keeps only values that really contain the prefix.
                                if (StringUtils.InvariantUCase(resultItem).Contains(StringUtils.InvariantUCase(prefixText)))
                                {
                                        // The display width is 50 characters. The return value is
                                        // not needed, because FormatSuggestions adds to resultList
                                        // itself.
                                        bool resultFormated =this.FormatSuggestions(prefixText, resultItem, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList);
                                }
                        }

                        // If we have all records in last chunk then we don't need to load any more.
                        if(recordChunk.Length < 100)
                                break;
                }

                resultList.Sort();
          return (string[])resultList.ToArray(Type.GetType("System.String"));
        }

        /// <summary>
        /// Finds where the match starts in resultItem and cuts resultItem to at most columnLength
        /// characters around that point, marking cut ends with "...". It then trims the text to the
        /// line that holds the match and appends it to resultList unless it is already present.
        /// Returns true only when something was added. The three display modes handled are
        /// atbeginningofmatchedstring, inmiddleofmatchedstring and atendofmatchedstring.
        /// </summary>
        public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, System.Collections.ArrayList resultList)
        {
                // The result is -1 when the prefix does not occur. The autocomplete caller passes
                // only values that contain it.
                int foundItemStartIndex = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
                string formatedResult = null;
                bool wordStarts=false;
                bool resultFormated = false;
                        
                //to find index of the prefixText in the words starting with prefixText
                if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && foundItemStartIndex!=0)
                {
                        Regex regExp =new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                        if(regExp.IsMatch(resultItem))
                        {
                        foundItemStartIndex = regExp.Match(resultItem).Index;
                        wordStarts=true;
                        }
        
                        //there can be words with start with separator as well as words not starting with separator, for e.g. " search","search"
                        if(foundItemStartIndex >= 0 && resultItem[foundItemStartIndex].ToString() != " ")
                        {
                        regExp =new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                            if (regExp.IsMatch(resultItem))
                            {
                                foundItemStartIndex = regExp.Match(resultItem).Index;
                                wordStarts=true;
                        }
                        }
                }
        
                // A value whose match is neither at the start nor at a word start is dropped,
                // unless the mode is anywhereinstring.
                if (foundItemStartIndex == 0 || wordStarts || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
                {
                        if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
                        {
                                Regex regExp =new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                                // In anywhere mode the index moves back to the start of the
                                // non-space run that holds the match.
                                if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && regExp.IsMatch(resultItem))
                                {
                                        foundItemStartIndex = regExp.Match(resultItem).Index;
                                        wordStarts=true;
                                }
                                // Examples with columnLength 50: "Very high" matched at 4 fits,
                                // giving "... high", with the kept space after the marker. An
                                // 80-character value matched at 0 becomes its first 47 characters
                                // plus "...", exactly 50.
                                if (resultItem.Length - foundItemStartIndex <= columnLength)
                                {
                                        if (foundItemStartIndex == 0)
                                            formatedResult = resultItem;
                                        else
                                            formatedResult = "..." + resultItem.Substring(foundItemStartIndex, resultItem.Length - foundItemStartIndex);
                            }
                            else
                            {
                                        // When the tail is too long, the kept part is shortened by
                                        // 3 for one marker or by 6 for two, so the result is
                                        // always 50 characters.
                                        if (foundItemStartIndex == 0)
                                            formatedResult = resultItem.Substring(foundItemStartIndex, columnLength - 3) + "...";
                                        else
                                            formatedResult = "..." + resultItem.Substring(foundItemStartIndex, columnLength - 6) + "...";
                        }
                        }
                        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
                        {
                                // Centres the match, with midLength 25 for a width of 50. Short
                                // values are shown whole. A match with fewer than 25 characters
                                // after its start shows the last 50 characters, and a match within
                                // the first 25 shows the first 50. Otherwise the window starts 25
                                // characters before the match.
                                int midLength = columnLength / 2;
                                if (resultItem.Length <= columnLength)
                                        formatedResult = resultItem;
                                else if (foundItemStartIndex + prefixText.Length == columnLength)
                                        formatedResult = resultItem.Substring(0, columnLength) + "...";
                                else if (resultItem.Length - foundItemStartIndex < (columnLength - midLength))
                                        formatedResult = "..." + resultItem.Substring((resultItem.Length - columnLength), columnLength);
                                else if (foundItemStartIndex <= midLength)
                                        formatedResult = resultItem.Substring(0, columnLength) + "...";
                        else
                                        formatedResult = "..." + resultItem.Substring((foundItemStartIndex - midLength), columnLength) + "...";
                        }
                        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
                        {
                                // Moves the index to the first whitespace after the match start,
                                // or to the end of the value, so the shown text ends where the
                                // matched word ends.
                                Regex regExp =new Regex(@"\s", RegexOptions.IgnoreCase);
                                if (regExp.IsMatch(resultItem, foundItemStartIndex + 1))
                                        foundItemStartIndex = regExp.Match(resultItem, foundItemStartIndex + 1).Index;
                                else
                                        foundItemStartIndex = resultItem.Length;
                                        
                                if(foundItemStartIndex > resultItem.Length)
                                        foundItemStartIndex = resultItem.Length;

                                // If that end point is within 50 characters, the value is shown
                                // from its start. Otherwise the window is the characters just
                                // before it: an end point of 70 in a longer value gives "..." plus
                                // characters 26 to 69 plus "...".
                                if (foundItemStartIndex <= columnLength)
                                {
                                        if (foundItemStartIndex == resultItem.Length)
                                                formatedResult = resultItem.Substring(0, foundItemStartIndex);
                                        else
                                                formatedResult = resultItem.Substring(0, foundItemStartIndex) + "...";
                                }
                                else
                                {
                                        if (foundItemStartIndex == resultItem.Length)
                                                formatedResult = "..." + resultItem.Substring(foundItemStartIndex - (columnLength - 3), columnLength - 3);
                                        else
                                                formatedResult = "..." + resultItem.Substring(foundItemStartIndex - (columnLength - 6), columnLength - 6) + "...";
                                }
            }

                // Multi-line values are cut to the line that contains the prefix. First,
                // everything from the first line break at or after the prefix is dropped, keeping
                // a trailing "..." marker.
                Regex newLineRegExp = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
                int index1 = formatedResult.IndexOf(prefixText,StringComparison.InvariantCultureIgnoreCase);
                // When the prefix is not found in the shortened text, the search for line breaks
                // starts at 0.
                if (index1 < 0) index1 = 0;
                int indexPos1 = -1;
                if (newLineRegExp.IsMatch(formatedResult, index1))
                        indexPos1 = newLineRegExp.Match(formatedResult, index1).Index;   

                if (indexPos1 > -1)
                {
                        if (formatedResult.EndsWith("..."))
                                formatedResult = formatedResult.Substring(0, indexPos1) + "...";
                        else
                                 formatedResult = formatedResult.Substring(0, indexPos1);
                }
    
                // A right-to-left search from the prefix position then finds the last line break
                // before it. Text up to and including that break is dropped, keeping a leading
                // "..." marker. Both \r\n and \n count as breaks.
                newLineRegExp = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
                int indexPos2 = -1;
                if (newLineRegExp.IsMatch(formatedResult, index1))
                        indexPos2 = newLineRegExp.Match(formatedResult, index1).Index;   
                if (indexPos2 > -1)
                {
                    if (formatedResult.StartsWith("..."))
                            formatedResult = "..." + formatedResult.Substring(indexPos2+newLineRegExp.Match(formatedResult, index1).Length);
                    else
                            formatedResult = formatedResult.Substring(indexPos2+newLineRegExp.Match(formatedResult, index1).Length);
                }

                // Duplicates are skipped, so two records that format to the same text give one
                // suggestion.
                if(formatedResult != null && !resultList.Contains(formatedResult))
                {
                        resultList.Add(formatedResult);
                                resultFormated = true;
                }
                }

                return resultFormated;
        }

        #endregion

        #region Section for Search and Filter methods

        protected virtual void GetPageSize()
        {
                if (this.PriorityLevelPagination.PageSize.Text.Length > 0)
                {
                }
        }

        /// <summary>
        /// Rebuilds the list of unsaved new rows and puts it before the fetched records. Unless
        /// ResetData is set, each visible new row in the repeater becomes a fresh record holding
        /// the text typed into it, so partly entered rows survive a reload. Then AddNewRecord blank
        /// records are inserted at the front. Example: with AddNewRecord 2 and one carried-over
        /// row, the order is blank, blank, carried-over, then the page's records.
        /// </summary>
        protected virtual void AddNewRecords()
        {
                //  These are lists to hold the column values of each record.
                System.Collections.ArrayList newRecordList = new System.Collections.ArrayList();
                
                if (!this.ResetData)
                {
                        System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(this.FindControl("PriorityLevelTableControlRepeater"));
                        foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
                        {
                                PriorityLevelTableControlRow recControl = (PriorityLevelTableControlRow)(repItem.FindControl("PriorityLevelTableControlRow"));
                                
                                if(recControl.Visible && recControl.IsNewRecord)
                                {
                                        PriorityLevelRecord rec = new PriorityLevelRecord();
                                        
                                        // Empty text is not parsed, so the field keeps the new
                                        // record's default.
                                        if (recControl.PriorityLevel.Text != "") {
                                                rec.Parse(recControl.PriorityLevel.Text, BasePriorityLevelTable.PriorityLevel);
                                        }
                                        newRecordList.Add(rec);
                                }
                        }
                }
                
                // Add any new record to the list.
                for (int newRecordCounter = 1; newRecordCounter <= this.AddNewRecord; newRecordCounter++)
                {
                        newRecordList.Insert(0, new PriorityLevelRecord());
                }
                // Reset so the same blank rows are not added again on the next load.
                this.AddNewRecord = 0;

                // Finally , add any new records to the DataSource.
                if (newRecordList.Count > 0)
                {
                        // New records go ahead of the fetched ones, matching the top-of-grid order
                        // in which DataBind shows them.
                        System.Collections.ArrayList finalList = new System.Collections.ArrayList(this.DataSource);
                        finalList.InsertRange(0, newRecordList);

                        this.DataSource = (testing.Business.PriorityLevelRecord[])finalList.ToArray(Type.GetType("testing.Business.PriorityLevelRecord"));
                }
        }

        /// <summary>
        /// New rows have no stored record to delete, so they are not recorded. Other rows are
        /// appended as "[id]", with a comma before every entry after the first.
        /// </summary>
        public void AddToDeletedRecordIds(PriorityLevelTableControlRow rec)
        {
                if (rec.IsNewRecord)
                {
                        return;
                }

                if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0)
                {
                        this.DeletedRecordIds += ",";
                }

                this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
        }

        private bool InDeletedRecordIds(PriorityLevelTableControlRow rec)
        {               
                if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
                {
                        return false;
                }

                // The bracketed form is searched for so that ids which are substrings of other ids
                // do not match.
                return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
        }

        public string DeletedRecordIds {
                get {
                        return (string)this._DeletedRecordIds;
                }
                set {
                        this._DeletedRecordIds = value;
                }
        }

        #endregion
        
        #region Functions to populate the content of the filter controls.

        /// <summary>
        /// Fills the drop-down with up to maxItems distinct PriorityLevel values in ascending
        /// order. Each value is shown formatted but posted as its raw value, and boolean columns
        /// show the raw text. The earlier selection is reapplied after the list is rebuilt, and the
        /// "All" entry with value "--ANY--" is then put first.
        /// </summary>
        protected virtual void PopulatePriorityLevelFilter(string selectedValue, int maxItems)
        {
                //Setup the WHERE clause.
                WhereClause wc = new WhereClause();
                OrderBy orderBy = new OrderBy(false, true);
                orderBy.Add(BasePriorityLevelTable.PriorityLevel, OrderByItem.OrderDir.Asc);

                string[] filterItems = BasePriorityLevelTable.GetValues(BasePriorityLevelTable.PriorityLevel, wc, orderBy, maxItems);
                // The list is cleared first, which also removes the temporary session item added
                // in Control_Init.
                this.PriorityLevelFilter.Items.Clear();
                foreach (string filterItem in filterItems)
                {
                        string filterItemFormatedValue = null;
                        if (BasePriorityLevelTable.PriorityLevel.IsColumnValueTypeBoolean())
                        {
                            filterItemFormatedValue = filterItem;
                        }
                        else
                        {
                            filterItemFormatedValue = BasePriorityLevelTable.PriorityLevel.Format(filterItem);
                        }
                        ListItem listItem = new ListItem(filterItemFormatedValue, filterItem);
                        this.PriorityLevelFilter.Items.Add(listItem);
                }

                MiscUtils.SetSelectedValue(PriorityLevelFilter, selectedValue);
                this.PriorityLevelFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "testing"), "--ANY--"));
        }
        #endregion
        /// <summary>
        /// Builds only the search-box part of the grid's where clause and leaves out the
        /// drop-down's own condition. It strips "..." from the box just as CreateWhereClause does.
        /// </summary>
        public virtual WhereClause CreateWhereClause_PriorityLevelFilter()
        {
                WhereClause wc = new WhereClause();
                // Compose the logic for the Search Expression.
                if (MiscUtils.IsValueSelected(PriorityLevelSearchArea)) {
                        if (PriorityLevelSearchArea.Text.StartsWith("..."))
                                PriorityLevelSearchArea.Text = PriorityLevelSearchArea.Text.Substring(3, PriorityLevelSearchArea.Text.Length-3);

                        if (PriorityLevelSearchArea.Text.EndsWith("..."))
                                PriorityLevelSearchArea.Text = PriorityLevelSearchArea.Text.Substring(0, PriorityLevelSearchArea.Text.Length-3);


                        if (MiscUtils.IsValueSelected(PriorityLevelSearchArea)) {
                                WhereClause PriorityLevelSearchAreaWC = new WhereClause();

                                PriorityLevelSearchAreaWC.iOR(BasePriorityLevelTable.PriorityLevel, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(PriorityLevelSearchArea, GetFromSession(PriorityLevelSearchArea)), true, false);
                                wc.iAND(PriorityLevelSearchAreaWC);
                        }
                }
                return wc;
        }

        /// <summary>
        /// Builds only the drop-down part of the grid's where clause and leaves out the search
        /// text.
        /// </summary>
        public virtual WhereClause CreateWhereClause_PriorityLevelSearchArea()
        {
                WhereClause wc = new WhereClause();
                // compose the logic for Preset Filters
                if (MiscUtils.IsValueSelected(PriorityLevelFilter))
                        wc.iAND(BasePriorityLevelTable.PriorityLevel, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(PriorityLevelFilter, GetFromSession(PriorityLevelFilter)), false, false);
                return wc;
        }        

        /// <summary>
        /// Runs after all event handlers, so a reload reflects every flag they set during this
        /// request. The reload is skipped when a handler reported an error, which leaves the rows
        /// as posted. A failure here is shown as a script alert, and the transaction is ended
        /// either way.
        /// </summary>
        private void Control_PreRender(object sender, EventArgs e)
        {
                try {
                        DbUtils.StartTransaction();

                        if (!Page.ErrorOnPage && (Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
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

        #region Methods to load and save the control properties in session.

        /// <summary>
        /// Writes filter, search, sort, paging and deleted ids to session under the keys that
        /// Control_Init reads and ClearControlsFromSession removes. Handlers that redirect set
        /// ShouldSaveControlsToSession before leaving.
        /// </summary>
        protected override void SaveControlsToSession()
        {
                base.SaveControlsToSession();

                // Save filter controls to values to session.

                this.SaveToSession(this.PriorityLevelFilter, this.PriorityLevelFilter.SelectedValue);
                this.SaveToSession(this.PriorityLevelSearchArea, this.PriorityLevelSearchArea.Text);

                // Save table control properties to the session.

                if (this.CurrentSortOrder != null)
                        this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
                
                // Paging values are stored as strings, and Control_Init converts them back with
                // Convert.ToInt32.
                this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
                this.SaveToSession(this, "Page_Size", this.PageSize.ToString());

                this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
        }

        protected void SaveControlsToSession_Ajax()
        {
                // Save filter controls values to session.
                this.SaveToSession("PriorityLevelFilter_Ajax", this.PriorityLevelFilter.SelectedValue);
                this.SaveToSession("PriorityLevelSearchArea_Ajax", this.PriorityLevelSearchArea.Text);
                // The page path is stored so the type-ahead overload of CreateWhereClause can
                // build the same session key outside this control.
                System.Web.HttpContext.Current.Session["AppRelatvieVirtualPath"] = this.Page.AppRelativeVirtualPath; //save AppRelativeVirtualPath to session
         }

        /// <summary>
        /// Removes every key SaveControlsToSession writes. Control_Init calls it right after
        /// reading them.
        /// </summary>
        protected override void ClearControlsFromSession()
{
        base.ClearControlsFromSession();

                // Clear filter controls values from session.

                this.RemoveFromSession(this.PriorityLevelFilter);
                this.RemoveFromSession(this.PriorityLevelSearchArea);

                // Clear table properties from the session.
                
                this.RemoveFromSession(this, "Order_By");
                this.RemoveFromSession(this, "Page_Index");
                this.RemoveFromSession(this, "Page_Size");

                this.RemoveFromSession(this, "DeletedRecordIds");
        }

        /// <summary>
        /// Restores the values SaveViewState stored on the previous response. The sort falls back
        /// to a new default when none was saved. Page index and size keep the values Control_Init
        /// set when absent.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
                base.LoadViewState(savedState);

                string orderByStr = (string)ViewState["PriorityLevelTableControl_OrderBy"];

                if (orderByStr != null && orderByStr.Length > 0)
                        this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
                else
                        this.CurrentSortOrder = new OrderBy(true, true);

                if (ViewState["Page_Index"] != null)
                        this.PageIndex = (int)ViewState["Page_Index"];
                if (ViewState["Page_Size"] != null)
                        this.PageSize = (int)ViewState["Page_Size"];

                // This is null when nothing is marked, which InDeletedRecordIds treats as an empty
                // list.
                this.DeletedRecordIds = (string)this.ViewState["DeletedRecordIds"];

        }

        /// <summary>
        /// Writes the state into ViewState before base.SaveViewState serialises it. The key names
        /// must match those read in LoadViewState.
        /// </summary>
        protected override object SaveViewState()
        {
                if (this.CurrentSortOrder != null)
                        this.ViewState["PriorityLevelTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();

                // Save the current pagination state to ViewState.                                
                this.ViewState["Page_Index"] = this.PageIndex;
                this.ViewState["Page_Size"] = this.PageSize;

                this.ViewState["DeletedRecordIds"] = this.DeletedRecordIds;

                return (base.SaveViewState());
        }

        #endregion

        #region Event Handler Methods

        /// <summary>
        /// Pagination handlers only set state and DataChanged, and PreRender does the reload. On
        /// error, ErrorOnPage stops that reload and the message is shown as an alert.
        /// </summary>
        public virtual void PriorityLevelPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
                try{
                        this.PageIndex = 0;
                        this.DataChanged = true;

                }
                catch(Exception ex)
                {
                        Page.ErrorOnPage = true;

                        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
        }
        
        /// <summary>
        /// The last page index is not known until LoadData counts the records, so this handler sets
        /// a flag instead of an index.
        /// </summary>
        public virtual void PriorityLevelPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
                try{
                        this.DisplayLastPage = true;
                        this.DataChanged = true;

                }
                catch(Exception ex)
                {
                        Page.ErrorOnPage = true;

                        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
        }
        
        /// <summary>
        /// No upper bound is checked here. LoadData clamps an index past the end to the last page.
        /// </summary>
        public virtual void PriorityLevelPagination_NextPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
                try{
                        this.PageIndex = this.PageIndex + 1;
                        this.DataChanged = true;

                }
                catch(Exception ex)
                {
                        Page.ErrorOnPage = true;

                        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
        }
        
        /// <summary>
        /// Reads the page size and the one-based page number typed into the pagination control. For
        /// example, size "20" and page "3" give PageSize 20 and PageIndex 2. DataChanged is set
        /// first, but when the text is not numeric the conversion throws and ErrorOnPage still
        /// blocks the reload.
        /// </summary>
        public virtual void PriorityLevelPagination_PageSizeButton_Click(object sender, System.EventArgs args)
        {
                try{
                        this.DataChanged = true;
                        this.PageSize = Convert.ToInt32(this.PriorityLevelPagination.PageSize.Text);
                        this.PageIndex = Convert.ToInt32(this.PriorityLevelPagination.CurrentPage.Text) - 1;

                }
                catch(Exception ex)
                {
                        Page.ErrorOnPage = true;

                        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
        }
        
        /// <summary>
        /// On page 0 nothing changes and no reload is requested.
        /// </summary>
        public virtual void PriorityLevelPagination_PreviousPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
                try{
                        if (this.PageIndex > 0)
                        {
                                this.PageIndex = this.PageIndex - 1;
                                this.DataChanged = true;
                        }

                }
                catch(Exception ex)
                {
                        Page.ErrorOnPage = true;

                        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
        }
        
        /// <summary>
        /// Clicking the column header flips the direction when PriorityLevel is already in the
        /// sort. Otherwise the sort is cleared and set to PriorityLevel ascending. PageIndex is
        /// kept.
        /// </summary>
        public virtual void PriorityLevelLabel1_Click(object sender, System.EventArgs args)
        {
                OrderByItem sd = this.CurrentSortOrder.Find(BasePriorityLevelTable.PriorityLevel);

                if (sd != null)
                {
                        sd.Reverse();
                }
                else
                {
                        this.CurrentSortOrder.Reset();
                        this.CurrentSortOrder.Add(BasePriorityLevelTable.PriorityLevel, OrderByItem.OrderDir.Asc);
                }

                this.DataChanged = true;
        }

        #region Control Events for PriorityLevelTable.

        /// <summary>
        /// The {PK} placeholder in the URL is filled from the checked row through
        /// ModifyRedirectUrl. With no row checked it throws, the transaction is rolled back and an
        /// alert is shown instead of redirecting.
        /// </summary>
        public virtual void PriorityLevelCopyButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
                           string url = "../PriorityLevel/AddPriorityLevelPage.aspx?PriorityLevel={PK}";
                           bool bSuccessfulProcessing = true;
                           string exceptionMessage = null;
                           string destUrl = null;

                try {
                        DbUtils.StartTransaction();

                        // Both the control's and the page's ModifyRedirectUrl run, so placeholders
                        // that either one can resolve are filled.
                        url = this.ModifyRedirectUrl(url, "", false);
                        url = Page.ModifyRedirectUrl(url, "", false);
                        
                        this.Page.CommitTransaction(sender);
                }
                catch (Exception ex) {
                        this.Page.RollBackTransaction(sender);
                        bSuccessfulProcessing = false;
                        
                        Page.ErrorOnPage = true;
                        
                        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
                
                finally {
                        DbUtils.EndTransaction();
                }
  
                if (bSuccessfulProcessing) {
                        // Shouldn't call Response.Redirect() here, because it is inside a Transaction (the call to
                        // Response.Redirect() throws a ThreadAbortException).
                        Page.ShouldSaveControlsToSession = true;
                        Page.Response.Redirect(url);
                } else if (destUrl != null) {
                        // There was an exception, and the developer requests redirecting to destUrl.
                        Page.ShouldSaveControlsToSession = true;
                        Page.CloseWindow(true);
                }
        }
        
        /// <summary>
        /// Deletes the checked rows at once rather than deferring, and DeleteSelectedRecords sets
        /// both reload flags. The delete is skipped while Page.IsPageRefresh is true. An empty
        /// selection throws, which rolls back and shows the no-selection message.
        /// </summary>
        public virtual void PriorityLevelDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
                 
                try {
                        DbUtils.StartTransaction();

                        if (!Page.IsPageRefresh) {
                                DeleteSelectedRecords(false);
                        }
                        
                        this.Page.CommitTransaction(sender);
                }
                catch (Exception ex) {
                        this.Page.RollBackTransaction(sender);
                        
                        Page.ErrorOnPage = true;
                        
                        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
                
                finally {
                        DbUtils.EndTransaction();
                }
        }
        
        /// <summary>
        /// Same flow as the copy handler, but it leads to the edit page for the checked row.
        /// </summary>
        public virtual void PriorityLevelEditButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
                           string url = "../PriorityLevel/EditPriorityLevelPage.aspx?PriorityLevel={PK}";
                           bool bSuccessfulProcessing = true;
                           string exceptionMessage = null;
                           string destUrl = null;

                try {
                        DbUtils.StartTransaction();

                        url = this.ModifyRedirectUrl(url, "", false);
                        url = Page.ModifyRedirectUrl(url, "", false);
                        
                        this.Page.CommitTransaction(sender);
                }
                catch (Exception ex) {
                        this.Page.RollBackTransaction(sender);
                        bSuccessfulProcessing = false;
                        
                        Page.ErrorOnPage = true;
                        
                        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
                
                finally {
                        DbUtils.EndTransaction();
                }
  
                if (bSuccessfulProcessing) {
                        // Shouldn't call Response.Redirect() here, because it is inside a Transaction (the call to
                        // Response.Redirect() throws a ThreadAbortException).
                        Page.ShouldSaveControlsToSession = true;
                        Page.Response.Redirect(url);
                } else if (destUrl != null) {
                        // There was an exception, and the developer requests redirecting to destUrl.
                        Page.ShouldSaveControlsToSession = true;
                        Page.CloseWindow(true);
                }
        }
        
        /// <summary>
        /// Uses the grid's where clause and sort but no page index. The CSV is written straight to
        /// the response.
        /// </summary>
        public virtual void PriorityLevelExportButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {

                try {
                        DbUtils.StartTransaction();

                        WhereClause wc = CreateWhereClause();
                        OrderBy orderBy = null;

                        orderBy = CreateOrderBy();
                            ExportData ed = new ExportData(PriorityLevelTable.Instance, wc, orderBy,new BaseColumn[] {BasePriorityLevelTable.PriorityLevel, null});
                            ed.ExportToCSV(Page.Response);          
                        this.Page.CommitTransaction(sender);
                }
                catch (Exception ex) {
                        this.Page.RollBackTransaction(sender);
                        
                        Page.ErrorOnPage = true;
                        
                        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
                
                finally {
                        DbUtils.EndTransaction();
                }
        }
        
        /// <summary>
        /// Same query as the CSV export, with the single PriorityLevel column written in its
        /// "Default" format to an Excel file in the response.
        /// </summary>
        public virtual void PriorityLevelExportExcelButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {

                try {
                        DbUtils.StartTransaction();

                        WhereClause wc = CreateWhereClause();
                        OrderBy orderBy = null;

                        orderBy = CreateOrderBy();
                        ExportData ed = new ExportData(PriorityLevelTable.Instance, wc, orderBy);
                        ed.AddColumn(new ExcelColumn(BasePriorityLevelTable.PriorityLevel, "Default"));
                        ed.ExportToExcel(Page.Response);
                        
                        this.Page.CommitTransaction(sender);
                }
                catch (Exception ex) {
                        this.Page.RollBackTransaction(sender);
                        
                        Page.ErrorOnPage = true;
                        
                        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
                
                finally {
                        DbUtils.EndTransaction();
                }
        }
        
        /// <summary>
        /// Opens a 700 by 500 popup for choosing a file, with its URL parameters encrypted. The
        /// popup is centred by halving the free screen space: an available width of 1280 gives a
        /// left edge of 290.
        /// </summary>
        public virtual void PriorityLevelImportButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
                            string url = "../Shared/SelectFileToImport.aspx?TableName=PriorityLevel";
                try {
                        DbUtils.StartTransaction();

                        string strScript = "window.open('" + Page.EncryptUrlParameter(url) + "','importWindow', 'width=700, height=500,top=' " + 
                        "+(screen.availHeight-500)/2 + ',left=' + (screen.availWidth-700)/2" + 
                        "+ ', resizable=yes, scrollbars=yes,modal=yes');";
                 
                        // Show at center
                        ScriptManager.RegisterStartupScript((System.Web.UI.Page)this.Page, this.Page.GetType(), "OpenPopup", strScript, true);
                        this.Page.CommitTransaction(sender);
                }
                catch (Exception ex) {
                        this.Page.RollBackTransaction(sender);
                        
                        Page.ErrorOnPage = true;
                        
                        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
                
                finally {
                        DbUtils.EndTransaction();
                }
        }
        
        /// <summary>
        /// Redirects to the add page. Placeholders are resolved as in the copy handler, but this
        /// URL has no "{", so no checked row is needed.
        /// </summary>
        public virtual void PriorityLevelNewButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
                           string url = "../PriorityLevel/AddPriorityLevelPage.aspx";
                           bool bSuccessfulProcessing = true;
                           string exceptionMessage = null;
                           string destUrl = null;

                try {
                        DbUtils.StartTransaction();

                        url = this.ModifyRedirectUrl(url, "", false);
                        url = Page.ModifyRedirectUrl(url, "", false);
                        
                        this.Page.CommitTransaction(sender);
                }
                catch (Exception ex) {
                        this.Page.RollBackTransaction(sender);
                        bSuccessfulProcessing = false;
                        
                        Page.ErrorOnPage = true;
                        
                        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
                
                finally {
                        DbUtils.EndTransaction();
                }
  
                if (bSuccessfulProcessing) {
                        // Shouldn't call Response.Redirect() here, because it is inside a Transaction (the call to
                        // Response.Redirect() throws a ThreadAbortException).
                        Page.ShouldSaveControlsToSession = true;
                        Page.Response.Redirect(url);
                } else if (destUrl != null) {
                        // There was an exception, and the developer requests redirecting to destUrl.
                        Page.ShouldSaveControlsToSession = true;
                        Page.CloseWindow(true);
                }
        }
        
        /// <summary>
        /// Builds a one-column PDF from every matching record, fetched 1000 at a time. With 2500
        /// records, pages 0, 1 and 2 return 1000, 1000 and 500, the running count reaches 2500 and
        /// the loop stops. The file is sent as an attachment named from the title.
        /// </summary>
        public virtual void PriorityLevelPDFButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {

                try {
                        DbUtils.StartTransaction();

                        PDFReport c = new PDFReport();
                        c.SpecificReportFileName = Page.Server.MapPath("ShowPriorityLevelTablePage.PriorityLevelPDFButton.report");
                        c.Title = "PriorityLevel";
                        // The header is bound to the data placeholder that AddData fills below
                        // with the same key.
                        c.AddColumn(BasePriorityLevelTable.PriorityLevel.Name, ReportEnum.Align.Left, "${PriorityLevelTable.PriorityLevel.Name}", ReportEnum.Align.Left, 20);            
                        WhereClause wc = CreateWhereClause(); 
                        OrderBy orderBy = CreateOrderBy(); 
                        int fetchSize = 1000;//Page size can be changed 
                        int currentPageIndex = 0; 
                        int currentRecordCount = 0; 
                        int totalRecords = BasePriorityLevelTable.GetRecordCount(wc);
                        c.Page = Page.GetResourceValue("Txt:Page", "testing");
                        c.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);
                        BasePriorityLevelTable.GetColumnList();
                        PriorityLevelRecord[] recordListChunk = null; 
                         
                        do { 
                                 recordListChunk = BasePriorityLevelTable.GetRecords(wc, orderBy, currentPageIndex, fetchSize); 
                                 // Nothing is written when the where clause says not to run the
                                 // query, and the loop condition then ends the loop too.
                                 if ((recordListChunk != null) && (recordListChunk.Length > 0) && wc.RunQuery) {
                                         foreach(PriorityLevelRecord itemPriorityLevel in recordListChunk)
                                         {
                                                c.AddData("${PriorityLevelTable.PriorityLevel.Name}", itemPriorityLevel.Format(BasePriorityLevelTable.PriorityLevel), ReportEnum.Align.Left, 100);
                                                c.WriteRow();
                                         }
                                         currentPageIndex++;
                                         currentRecordCount += recordListChunk.Length;
                                 }
                        } while ((recordListChunk != null) && (currentRecordCount < totalRecords) && wc.RunQuery);
                        // Close finalises the report before its bytes are read for the response.
                        c.Close();
                        NetUtils.WriteResponseBinaryAttachment(Page.Response, c.Title + ".pdf", c.ReportInByteArray, 0, true);
                        this.Page.CommitTransaction(sender);
                }
                catch (Exception ex) {
                        this.Page.RollBackTransaction(sender);
                        
                        Page.ErrorOnPage = true;
                        
                        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
                
                finally {
                        DbUtils.EndTransaction();
                }
        }

        public virtual void PriorityLevelRefreshButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
                // Finds the page's table control by id and sets ResetData on it, which makes
                // PreRender fetch again and discard unsaved new rows.
                try {
                        ((PriorityLevelTableControl)Page.FindControlRecursively("PriorityLevelTableControl")).ResetData = true;

                }
                catch(Exception ex)
                {
                        Page.ErrorOnPage = true;

                        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
        }
        
        /// <summary>
        /// Clears the filter and search box, then resets the sort. A sort left in session by
        /// another page is reapplied if present, otherwise a new default order is used. PageIndex
        /// is not reset.
        /// </summary>
        public virtual void PriorityLevelResetButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
                try {
                        this.PriorityLevelFilter.ClearSelection();
                        this.PriorityLevelSearchArea.Text = "";
                        this.CurrentSortOrder.Reset();

                        if (this.InSession(this, "Order_By"))
                                this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
                        else
                                this.CurrentSortOrder = new OrderBy(true, true);

                        this.DataChanged = true;

                }
                catch(Exception ex)
                {
                        Page.ErrorOnPage = true;

                        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
        }
        
        /// <summary>
        /// Same flow as the PDF handler, but saves a Word document and sends it as a .doc
        /// attachment.
        /// </summary>
        public virtual void PriorityLevelWordButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {

                try {
                        DbUtils.StartTransaction();

                        WordReport c = new WordReport();
                        c.SpecificReportFileName = Page.Server.MapPath("ShowPriorityLevelTablePage.PriorityLevelWordButton.report");
                        c.Title = "PriorityLevel";
                        c.AddColumn(BasePriorityLevelTable.PriorityLevel.Name, ReportEnum.Align.Left, "${PriorityLevelTable.PriorityLevel.Name}", ReportEnum.Align.Left, 20);            
                        WhereClause wc = CreateWhereClause(); 
                        OrderBy orderBy = CreateOrderBy(); 
                        int fetchSize = 1000; 
                        int currentPageIndex = 0; 
                        int currentRecordCount = 0; 
                        int totalRecords = BasePriorityLevelTable.GetRecordCount(wc);
                        c.Page = Page.GetResourceValue("Txt:Page", "testing");
                        c.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);
                        BasePriorityLevelTable.GetColumnList();
                        PriorityLevelRecord[] recordListChunk = null; 
                         
                        do { 
                                recordListChunk = BasePriorityLevelTable.GetRecords(wc, orderBy, currentPageIndex, fetchSize); 
                                if ((recordListChunk != null) && (recordListChunk.Length > 0) && wc.RunQuery) {
                                         foreach(PriorityLevelRecord itemPriorityLevel in recordListChunk)
                                         {
                                                c.AddData("${PriorityLevelTable.PriorityLevel.Name}", itemPriorityLevel.Format(BasePriorityLevelTable.PriorityLevel), ReportEnum.Align.Left, 100);
                                                c.WriteRow(); 
                                         }
                                         currentPageIndex++;
                                         currentRecordCount += recordListChunk.Length;
                                 }
                        } while ((recordListChunk != null) && (currentRecordCount < totalRecords) && wc.RunQuery);
                        c.save();
                        
                        NetUtils.WriteResponseBinaryAttachment(Page.Response, c.Title + ".doc", c.ReportInByteArray, 0, true);
                        this.Page.CommitTransaction(sender);
                }
                catch (Exception ex) {
                        this.Page.RollBackTransaction(sender);
                        
                        Page.ErrorOnPage = true;
                        
                        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
                
                finally {
                        DbUtils.EndTransaction();
                }
        }
        #endregion        
        /// <summary>
        /// Only requests a reload. The where clause reads the search box when LoadData runs.
        /// </summary>
        public virtual void PriorityLevelSearchButton_Click(object sender, System.EventArgs args)
        {
                try{
                        this.DataChanged = true;

                }
                catch(Exception ex)
                {
                        Page.ErrorOnPage = true;

                        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
        }
        protected virtual void PriorityLevelFilter_SelectedIndexChanged(object sender, EventArgs args)
        {
                this.DataChanged = true;
        }
        #endregion

        #region Properties

        
        public int PageSize {
                get { 
                        return (int)this._PageSize;
                }
                set { 
                        this._PageSize = value;
                }
        }

        public int PageIndex {
                get { 
                        return (int)this._PageIndex;
                }
                set { 
                        this._PageIndex = value;
                }
        }

        /// <summary>
        /// Setting the count also derives TotalPages by rounding up, so 23 records at 10 per page
        /// give 3. When PageSize is 0 or less, TotalPages keeps its previous value.
        /// </summary>
        public int TotalRecords {
                get { 
                        return (int)this._TotalRecords;
                }
                set { 
                        if (this.PageSize > 0)
                                this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
          
                        this._TotalRecords = value;
                }
        }

        public int TotalPages {
                get { 
                        return (int)this._TotalPages;
                }
                set { 
                        this._TotalPages = value;
                }
        }

        public bool DisplayLastPage {
                get { 
                        return (bool)this._DisplayLastPage;
                }
                set { 
                        this._DisplayLastPage = value;
                }
        }

        public bool DataChanged  {
                get { 
                        return (bool)this._DataChanged;
                }
                set { 
                        this._DataChanged = value;
                }
        }
        
        public bool ResetData  {
                get { 
                        return (bool)this._ResetData;
                }
                set { 
                        this._ResetData = value;
                }
        }

        public int AddNewRecord {
                get { 
                        return (int)this._AddNewRecord;
                }
                set { 
                        this._AddNewRecord = value;
                }
        }

        public OrderBy CurrentSortOrder {
                get { 
                        return (OrderBy)this._CurrentSortOrder;
                }
                set { 
                        this._CurrentSortOrder = value;
                }
        }

        /// <summary>
        /// Stays null until LoadData runs. DataBind does nothing while it is null.
        /// </summary>
        public PriorityLevelRecord[] DataSource {
                get { 
                        return (PriorityLevelRecord[])this._DataSource;
                }
                set { 
                        this._DataSource = value;
                }
        }

        #endregion

        #region Protected Properties

        /// <summary>
        /// Each child control is looked up by id on every access rather than being cached.
        /// </summary>
        public System.Web.UI.WebControls.ImageButton PriorityLevelCopyButton {
                get {
                        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "PriorityLevelCopyButton");
                }
        }
        
        public System.Web.UI.WebControls.ImageButton PriorityLevelDeleteButton {
                get {
                        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "PriorityLevelDeleteButton");
                }
        }
        
        public System.Web.UI.WebControls.ImageButton PriorityLevelEditButton {
                get {
                        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "PriorityLevelEditButton");
                }
        }
        
        public System.Web.UI.WebControls.ImageButton PriorityLevelExportButton {
                get {
                        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "PriorityLevelExportButton");
                }
        }
        
        public System.Web.UI.WebControls.ImageButton PriorityLevelExportExcelButton {
                get {
                        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "PriorityLevelExportExcelButton");
                }
        }
        
        public System.Web.UI.WebControls.DropDownList PriorityLevelFilter {
                get {
                        return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "PriorityLevelFilter");
                }
        }

        public System.Web.UI.WebControls.ImageButton PriorityLevelImportButton {
                get {
                        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "PriorityLevelImportButton");
                }
        }

        public System.Web.UI.WebControls.Literal PriorityLevelLabel {
                get {
                        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "PriorityLevelLabel");
                }
        }
        
        public System.Web.UI.WebControls.LinkButton PriorityLevelLabel1 {
                get {
                        return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "PriorityLevelLabel1");
                }
        }

        public System.Web.UI.WebControls.ImageButton PriorityLevelNewButton {
                get {
                        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "PriorityLevelNewButton");
                }
        }
        
        public IPagination PriorityLevelPagination {
                get {
                        return (IPagination)MiscUtils.FindControlRecursively(this, "PriorityLevelPagination");
                }
        }

        public System.Web.UI.WebControls.ImageButton PriorityLevelPDFButton {
                get {
                        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "PriorityLevelPDFButton");
                }
        }

        public System.Web.UI.WebControls.ImageButton PriorityLevelRefreshButton {
                get {
                        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "PriorityLevelRefreshButton");
                }
        }

        public System.Web.UI.WebControls.ImageButton PriorityLevelResetButton {
                get {
                        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "PriorityLevelResetButton");
                }
        }

        public System.Web.UI.WebControls.TextBox PriorityLevelSearchArea {
                get {
                        return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "PriorityLevelSearchArea");
                }
        }
        
        public IThemeButton PriorityLevelSearchButton {
                get {
                        return (IThemeButton)MiscUtils.FindControlRecursively(this, "PriorityLevelSearchButton");
                }
        }

        public System.Web.UI.WebControls.Literal PriorityLevelTitle {
                get {
                        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "PriorityLevelTitle");
                }
        }

        public System.Web.UI.WebControls.CheckBox PriorityLevelToggleAll {
                get {
                        return (System.Web.UI.WebControls.CheckBox)MiscUtils.FindControlRecursively(this, "PriorityLevelToggleAll");
                }
        }

        public System.Web.UI.WebControls.Label PriorityLevelTotalItems {
                get {
                        return (System.Web.UI.WebControls.Label)MiscUtils.FindControlRecursively(this, "PriorityLevelTotalItems");
                }
        }

        public System.Web.UI.WebControls.ImageButton PriorityLevelWordButton {
                get {
                        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "PriorityLevelWordButton");
                }
        }

        #endregion

        #region Helper Properties

        #endregion

        #region "Helper Functions"

        /// <summary>
        /// Fills URL placeholders from the first checked row's record. It acts only when
        /// AreAnyUrlParametersForMe reports parameters for this control. A URL containing "{" with
        /// no checked row raises the no-selection error; otherwise, when nothing is checked, a null
        /// record is passed on.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
                bool needToProcess = this.AreAnyUrlParametersForMe(url, arg);
                if (needToProcess) {
                        PriorityLevelTableControlRow recCtl = this.GetSelectedRecordControl();
                        
                        if (recCtl == null && url.IndexOf("{") >= 0) {
                                // error: no record is selected
                                throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));
                        }

                        PriorityLevelRecord rec = null;
                        
                        if (recCtl != null) {
                                rec = recCtl.GetRecord();
                        }
                        
                        return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
                }
                
                return url;
        }

        /// <summary>
        /// Returns the zero-based position of the first checked row among all rows, hidden ones
        /// included, or -1 when none is checked.
        /// </summary>
        public int GetSelectedRecordIndex() {
                int counter = 0;
                
                foreach (PriorityLevelTableControlRow recCtl in this.GetRecordControls())
                {
                        if (recCtl.PriorityLevelRecordRowSelection.Checked)
                        {
                                return counter;
                        }
                        
                        counter += 1;
                }
                
                return -1;
        }

        /// <summary>
        /// Returns the first checked row in display order, or null when none is checked.
        /// </summary>
        public PriorityLevelTableControlRow GetSelectedRecordControl() {
                
                PriorityLevelTableControlRow[] selectedList = this.GetSelectedRecordControls();
        
                if (selectedList.Length == 0)
                {
                        //no record is selected
                        return null;
                }
        
                return selectedList[0];

        }

        /// <summary>
        /// Collects all checked rows in display order. A hidden row counts only if its box is still
        /// checked.
        /// </summary>
        public PriorityLevelTableControlRow[] GetSelectedRecordControls() {
        
                System.Collections.ArrayList selectedList = new System.Collections.ArrayList(25);

                foreach (PriorityLevelTableControlRow recCtl in this.GetRecordControls())
                {
                        if (recCtl.PriorityLevelRecordRowSelection.Checked)
                        {
                                selectedList.Add(recCtl);
                        }
                }

                return (PriorityLevelTableControlRow[])selectedList.ToArray(Type.GetType("testing.UI.Controls.ShowPriorityLevelTablePage.PriorityLevelTableControlRow"));
        }

        /// <summary>
        /// Throws when nothing is checked. With deferDeletion, existing rows are marked in
        /// DeletedRecordIds and all selected rows are hidden and unchecked, so SaveData later
        /// deletes the marked ones and skips new ones. Without it, each row is deleted at once and
        /// both reload flags are set.
        /// </summary>
        public virtual void DeleteSelectedRecords(bool deferDeletion)
        {
                PriorityLevelTableControlRow[] selectedList = this.GetSelectedRecordControls();
        
                if (selectedList.Length == 0)
                {
                        throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));
                }

                foreach (PriorityLevelTableControlRow recCtl in selectedList)
                {
                        if (deferDeletion)
                        {
                                if (!recCtl.IsNewRecord)
                                {
                                        this.AddToDeletedRecordIds(recCtl);
                                }
                
                                recCtl.Visible = false;

                                recCtl.PriorityLevelRecordRowSelection.Checked = false;
                        }
                        else
                        {
                                recCtl.Delete();
                                DataChanged = true;
                                ResetData = true;
                        }
                }
        }
  
        /// <summary>
        /// Collects the row control of each repeater item in order. After DataBind this order
        /// matches DataSource.
        /// </summary>
        public PriorityLevelTableControlRow[] GetRecordControls()
        {
                System.Collections.ArrayList recCtlList = new System.Collections.ArrayList();
                System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)this.FindControl("PriorityLevelTableControlRepeater");

                foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
                {
                        PriorityLevelTableControlRow recControl = (PriorityLevelTableControlRow)repItem.FindControl("PriorityLevelTableControlRow");
                        
                        recCtlList.Add(recControl);
                }
        
                return (PriorityLevelTableControlRow[])recCtlList.ToArray(Type.GetType("testing.UI.Controls.ShowPriorityLevelTablePage.PriorityLevelTableControlRow"));
        }

        /// <summary>
        /// Hides the base Page with the application page type, so members such as ErrorOnPage and
        /// the transaction calls can be used without casts.
        /// </summary>
        public new BaseApplicationPage Page {
                get {
                        return ((BaseApplicationPage)base.Page);
                }
        }
        #endregion
}
#endregion
}
