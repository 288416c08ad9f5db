/*
 * Drives an editable, paged, sortable and filterable grid of Status records on an ASP.NET Web
 * Forms page, and supplies type-ahead suggestions for its search box. Control_Init wires the
 * buttons, sort links and filters to handlers and restores filter, sort and paging state from
 * session. On postbacks, LoadViewState then carries the sort, paging and pending deletions
 * forward. The handlers mostly set flags (DataChanged, ResetData, AddNewRecord, DisplayLastPage)
 * or change PageIndex and CurrentSortOrder. Control_PreRender reads those flags and runs LoadData,
 * which builds a WHERE clause and fetches one page into DataSource, then DataBind, which hands
 * each record to its repeater row; deletions wait as a bracketed ID list until a save.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using testing.Business;

namespace testing.UI.Controls.EditStatusTablePage
{
    /// <summary>
    /// Holds the grid's paging, sorting, change flags and the records for the current page. The row
    /// controls inside StatusTableControlRepeater each receive the StatusRecord at the same
    /// position in DataSource.
    /// </summary>
    public class BaseStatusTableControl : BaseApplicationTableControl
    {
        /// <summary>
        /// Comma-separated list of bracketed row IDs such as "[3],[7]" that are marked for deletion
        /// but not yet deleted. It is kept in ViewState until a successful save clears it.
        /// </summary>
        private string _DeletedRecordIds;
        private int _PageSize;
        private int _PageIndex;
        private int _TotalRecords;
        private int _TotalPages;
        /// <summary>
        /// Set by the last-page button. LoadData turns it into PageIndex = TotalPages - 1 once the
        /// record count is known.
        /// </summary>
        private bool _DisplayLastPage;
        /// <summary>
        /// DataChanged and ResetData both make Control_PreRender reload and rebind the grid.
        /// ResetData also stops AddNewRecords from carrying over unsaved new rows.
        /// </summary>
        private bool _DataChanged;
        private bool _ResetData;
        /// <summary>
        /// Number of blank records to insert at the top on the next load. AddNewRecords consumes
        /// the value and sets it back to 0.
        /// </summary>
        private int _AddNewRecord;
        /// <summary>
        /// Sort order that CreateOrderBy hands to LoadData. It is stored as XML in ViewState and in
        /// session.
        /// </summary>
        private OrderBy _CurrentSortOrder;
        /// <summary>
        /// Records for the current page plus any new rows. DataBind indexes this array in step with
        /// the repeater items.
        /// </summary>
        private Business.StatusRecord[] _DataSource;

       /// <summary>
       /// Hooks the page lifecycle in this order: handlers are wired in Init, the Ajax filter
       /// copies are stored in Load, and the grid is reloaded in PreRender after every click
       /// handler has run.
       /// </summary>
       public BaseStatusTableControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        /// <summary>
        /// Wires the handlers and restores state saved in session, then removes that state so it is
        /// applied only once. Filter boxes are restored only on the first request, so posted values
        /// win on postbacks.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
      
            // Setup the pagination events.
            this.StatusPagination.FirstPage.Click += new ImageClickEventHandler(StatusPagination_FirstPage_Click);
            this.StatusPagination.LastPage.Click += new ImageClickEventHandler(StatusPagination_LastPage_Click);
            this.StatusPagination.NextPage.Click += new ImageClickEventHandler(StatusPagination_NextPage_Click);
            this.StatusPagination.PageSizeButton.Click += new EventHandler(StatusPagination_PageSizeButton_Click);
            this.StatusPagination.PreviousPage.Click += new ImageClickEventHandler(StatusPagination_PreviousPage_Click);

            // Setup the sorting events.
            this.StatusIDLabel1.Click += new EventHandler(StatusIDLabel1_Click);
            this.StatusLabel1.Click += new EventHandler(StatusLabel1_Click);

            // Setup the button events.
            this.StatusAddButton.Click += new ImageClickEventHandler(StatusAddButton_Click);
            this.StatusDeleteButton.Click += new ImageClickEventHandler(StatusDeleteButton_Click);
            this.StatusEditButton.Click += new ImageClickEventHandler(StatusEditButton_Click);
            this.StatusRefreshButton.Click += new ImageClickEventHandler(StatusRefreshButton_Click);
            this.StatusResetButton.Click += new ImageClickEventHandler(StatusResetButton_Click);
            this.StatusSaveButton.Click += new ImageClickEventHandler(StatusSaveButton_Click);
            this.Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "StatusSaveButton"),
                MiscUtils.GetParentControlObject(this, "StatusTableControlUpdatePanel")) ; //Register change in StatusSaveButton with parent control StatusTableControlUpdatePanel for updating panel

            // Setup the filter and search events.
            this.StatusFilterButton.Button.Click += new EventHandler(StatusFilterButton_Click);
            this.StatusSearchButton.Button.Click += new EventHandler(StatusSearchButton_Click);
            this.StatusFilter.SelectedIndexChanged += new EventHandler(StatusFilter_SelectedIndexChanged);

            // Control Initializations.
            // Initialize the table's current sort order.
            if (!this.Page.IsPostBack && this.InSession(this.StatusFilter))
            {
                // The drop-down is still empty at this point, so the saved value is first added as
                // an item to make it selectable. PopulateStatusFilter rebuilds the full list
                // later, during DataBind.
                StatusFilter.Items.Add(new ListItem(this.GetFromSession(this.StatusFilter), this.GetFromSession(this.StatusFilter)));
                StatusFilter.SelectedValue = this.GetFromSession(this.StatusFilter);
            }
            if (!this.Page.IsPostBack && this.InSession(this.StatusIDFromFilter))
                this.StatusIDFromFilter.Text = this.GetFromSession(this.StatusIDFromFilter);
            if (!this.Page.IsPostBack && this.InSession(this.StatusIDToFilter))
                this.StatusIDToFilter.Text = this.GetFromSession(this.StatusIDToFilter);
            if (!this.Page.IsPostBack && this.InSession(this.StatusSearchArea))
                this.StatusSearchArea.Text = this.GetFromSession(this.StatusSearchArea);
            // With no saved sort order, a new OrderBy is used. On postbacks ASP.NET runs
            // LoadViewState after Init, so the ViewState sort and paging values replace the ones
            // set here.
            if (this.InSession(this, "Order_By"))
                this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
            else
                this.CurrentSortOrder = new OrderBy(true, true);
            // Page size defaults to 10 rows and the page index to 0 when nothing was saved.
            this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));
            this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));

            // Clearing right after reading means the saved filters, sort and paging restore the
            // grid on this visit only, not on later ones.
            this.ClearControlsFromSession();
        }

        /// <summary>
        /// Copies the current filter values to session on every request, before any click handler
        /// runs. CreateWhereClause with four arguments reads these copies back when it builds
        /// suggestions.
        /// </summary>
        protected virtual void Control_Load(object sender, EventArgs e)
        {
          this.SaveControlsToSession_Ajax();
          
          // If the user cancels the browser confirm, it returns false and the delete postback is
          // not sent. The message text comes from the DeleteConfirm resource.
          this.StatusDeleteButton.Attributes.Add("onClick", "return (confirm('" + 
                this.Page.GetResourceValue("DeleteConfirm", "testing") + "'));");
        }

        /// <summary>
        /// Fills DataSource with the rows to show and sets TotalRecords, TotalPages and a clamped
        /// PageIndex. DataBind must run afterwards to push the result into the repeater.
        /// </summary>
        public virtual void LoadData() {
      
            try {
      
                WhereClause wc = this.CreateWhereClause();
                // A clause whose RunQuery is false means no query is run. The grid then shows only
                // the new blank rows, if any.
                if (wc != null && !wc.RunQuery) {
                    // Initialize an empty array of records
                    ArrayList alist = new ArrayList(0);
                    // Type.GetType with the full type name makes ToArray return a StatusRecord[],
                    // so the cast succeeds even for an empty list.
                    this.DataSource = (StatusRecord[])(alist.ToArray(Type.GetType("testing.Business.StatusRecord")));
                    this.AddNewRecords();
                    return;
                }
                OrderBy orderBy = this.CreateOrderBy();
                this.GetPageSize();
        // Assigning TotalRecords also recomputes TotalPages; for example, 23 records at PageSize
        // 10 give 3 pages.
        this.TotalRecords = Business.BaseStatusTable.GetRecordCount(wc) ;
                // Keeps PageIndex in range. With 3 pages, an index of 5 left by repeated Next
                // clicks, or a last-page request, becomes 2; with no pages it becomes 0.
                if (this.TotalPages <= 0 || this.PageIndex < 0)
                    this.PageIndex = 0;
                else if (DisplayLastPage || this.PageIndex >= this.TotalPages)
                    this.PageIndex = this.TotalPages - 1;

                // Retrieve the records and set the table DataSource.
                // Only PageSize records are fetched starting at PageIndex (zero based).
                if (this.TotalRecords <= 0) {
                    // No records were found using the current filter information.
                    ArrayList alist = new ArrayList(0);
                    this.DataSource = (StatusRecord[])(alist.ToArray(Type.GetType("testing.Business.StatusRecord")));
            
                }
                else if (this.AddNewRecord > 0) {
                    // Get the records from the posted data
                    ArrayList postdata = new ArrayList(0);
                    // While a row is being added, existing rows are rebuilt from their row
                    // controls (GetRecord, then GetUIData) instead of being refetched. New rows
                    // are skipped here because AddNewRecords puts them back.
                    foreach (StatusTableControlRow rc in this.GetRecordControls())
                    {
                        if (!rc.IsNewRecord) {
                            rc.DataSource = rc.GetRecord();
                            rc.GetUIData();
                            postdata.Add(rc.DataSource);
                        }
                    }
                    this.DataSource = (StatusRecord[])(postdata.ToArray(Type.GetType("testing.Business.StatusRecord")));
            
                }
                else {
                    // Get the records from the database
                    this.DataSource = Business.BaseStatusTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
            
                }
        
                // Add new empty record to the newly displayed page
                // or to a non-paginated table if the control is in Add New Record mode.
                this.AddNewRecords();
        
            } catch (Exception ex) {
                throw ex;
            }
        }

        
        /// <summary>
        /// Binds the pagination controls, the status drop-down and every row. It returns right
        /// after the base call when LoadData has not filled DataSource.
        /// </summary>
        public override void  DataBind()
        {
            base.DataBind();
            if (this.DataSource == null) 
                return;

            // Setup the pagination controls.
            BindPaginationControls();

            // Populate all filters data.
            this.PopulateStatusFilter(MiscUtils.GetSelectedValue(this.StatusFilter, this.GetFromSession(this.StatusFilter)), 500);

            // Bind the repeater with the list of records to expand the UI.
            System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(FindControl("StatusTableControlRepeater"));
            // Binding the repeater creates one row control per record. The loop below then gives
            // each row the record at the same index.
            rep.DataSource = this.DataSource;
            rep.DataBind();

            int index = 0;
            foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
            {
                // Loop through all rows in the table, set its DataSource and call DataBind().
                StatusTableControlRow recControl = (StatusTableControlRow)(repItem.FindControl("StatusTableControlRow"));
                recControl.DataSource = this.DataSource[index];
                recControl.DataBind();
                // Rows already queued for deletion stay hidden, so they disappear from view before
                // the save that actually deletes them.
                recControl.Visible = !this.InDeletedRecordIds(recControl);
                index++;
            }
        }

        /// <summary>
        /// Enables the navigation buttons from PageIndex and TotalPages. With 5 pages and PageIndex
        /// 0, First and Previous are off while Next and Last are on.
        /// </summary>
        protected virtual void BindPaginationControls()
        {
            // Setup the pagination controls.

            // Bind the buttons for StatusTableControl pagination.
            this.StatusPagination.FirstPage.Enabled = !(this.PageIndex == 0);
            this.StatusPagination.LastPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
            // With no records TotalPages is 0, and PageIndex 0 differs from -1, so Last and Next
            // would stay enabled without this check.
            if (this.TotalPages == 0) {
                this.StatusPagination.LastPage.Enabled = false;
            }
            this.StatusPagination.NextPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
            if (this.TotalPages == 0) {
                this.StatusPagination.NextPage.Enabled = false;
            }
            this.StatusPagination.PreviousPage.Enabled = !(this.PageIndex == 0);

            // Bind the pagination labels.
            if (this.TotalPages > 0) {
                // Show the current page number using the user interface.
                this.StatusPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
            } else {
                // An empty result shows page 0 of 0 rather than page 1.
                this.StatusPagination.CurrentPage.Text = "0";
            }
            this.StatusPagination.PageSize.Text = this.PageSize.ToString();
            this.StatusTotalItems.Text = this.TotalRecords.ToString();
            this.StatusPagination.TotalItems.Text = this.TotalRecords.ToString();
            this.StatusPagination.TotalPages.Text = this.TotalPages.ToString();
        }

        /// <summary>
        /// Applies the pending deletions and saves each visible row. Hidden rows that are not in
        /// the deletion list are left untouched.
        /// </summary>
        public virtual void SaveData()
        {
            // Deletion is checked before visibility because queued rows are also hidden and would
            // otherwise be skipped.
            foreach (StatusTableControlRow recCtl in this.GetRecordControls())
            {
        // 'Visible' is set to false when a record is deleted or when analyzing an empty row.
                if (this.InDeletedRecordIds(recCtl)) {
                    recCtl.Delete();
                } else if (recCtl.Visible) {
                    recCtl.SaveData();
                }
            }

            // Both flags make Control_PreRender reload from the database. ResetData also keeps
            // AddNewRecords from re-adding the rows that were just saved.
            this.DataChanged = true;
            this.ResetData = true;
        }

        /// <summary>
        /// Returns the live CurrentSortOrder object, so any change made to the result also changes
        /// the stored sort.
        /// </summary>
        public virtual OrderBy CreateOrderBy()
        {
            return this.CurrentSortOrder;
        }

        /// <summary>
        /// Joins every active filter with AND: an exact Status match from the drop-down, StatusID
        /// lower and upper bounds from the two text boxes, and a Contains match on Status for the
        /// search box.
        /// </summary>
        public virtual WhereClause CreateWhereClause()
        {
            Business.StatusTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            // Compose the WHERE clauses for each individual filter.
            if (MiscUtils.IsValueSelected(StatusFilter))
                wc.iAND(BaseStatusTable.Status, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(StatusFilter, this.GetFromSession(StatusFilter)), false, false);
            if (MiscUtils.IsValueSelected(StatusIDFromFilter))
                wc.iAND(BaseStatusTable.StatusID, BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, MiscUtils.GetSelectedValue(StatusIDFromFilter, this.GetFromSession(StatusIDFromFilter)), false, false);
            if (MiscUtils.IsValueSelected(StatusIDToFilter))
                wc.iAND(BaseStatusTable.StatusID, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, MiscUtils.GetSelectedValue(StatusIDToFilter, this.GetFromSession(StatusIDToFilter)), false, false);
            if (MiscUtils.IsValueSelected(StatusSearchArea))
        {
          // Leading and trailing "..." come from suggestions picked in the type-ahead list.
          // Stripping them is written back to the text box, so "...abc..." becomes "abc" both in
          // the query and on screen.
          if (StatusSearchArea.Text.StartsWith("..."))
            StatusSearchArea.Text = StatusSearchArea.Text.Substring(3, StatusSearchArea.Text.Length - 3);
          if (StatusSearchArea.Text.EndsWith("..."))
            StatusSearchArea.Text = StatusSearchArea.Text.Substring(0, StatusSearchArea.Text.Length - 3);
          // Checked again because stripping the dots can leave nothing; for example, "..." becomes
          // an empty string and adds no search condition.
          if (MiscUtils.IsValueSelected(StatusSearchArea)) {
              WhereClause search = new WhereClause();
              search.iOR(BaseStatusTable.Status, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(StatusSearchArea, this.GetFromSession(StatusSearchArea)), true, false);
              wc.iAND(search);
            }
        }

      return wc;

    }

    /// <summary>
    /// Builds the suggestion filter from the session copies of the filters rather than from the
    /// controls. Each copy is read under a key made of the session ID, the page path stored by
    /// SaveControlsToSession_Ajax and the filter's _Ajax name.
    /// </summary>
    public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
    {
                Business.StatusTable.Instance.InnerFilter = null;
                WhereClause filterWc = new WhereClause();
                string ActivePageUrlAjax = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];
	            string selectedFilterMulti = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + ActivePageUrlAjax + 
                                        "StatusFilter_Ajax"];
	            if (MiscUtils.IsValueSelected(selectedFilterMulti))
	                filterWc.iAND(BaseStatusTable.Status, BaseFilter.ComparisonOperator.EqualsTo, 
                    selectedFilterMulti, false, false);
		        // Check for <ID From> and <ID To> filter database with modified present filter value
	            string IDFromFilterSingle =  (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + ActivePageUrlAjax + 
                                        "StatusIDFromFilter_Ajax"];
	            if (MiscUtils.IsValueSelected(IDFromFilterSingle))
	                filterWc.iAND(BaseStatusTable.StatusID, BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, 
                    IDFromFilterSingle, false, false);

	            string IDToFilterSingle = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + ActivePageUrlAjax + 
                                        "StatusIDToFilter_Ajax"];
	            if (MiscUtils.IsValueSelected(IDToFilterSingle))
	                filterWc.iAND(BaseStatusTable.StatusID, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, 
                    IDToFilterSingle, false, false);

            // Check for Popup Quick Search field
		    if (MiscUtils.IsValueSelected(searchText) && fromSearchControl == "StatusSearchArea") {
			        // Populate the PopupQuickSearch.Text based on any chosen suggestion stripping any front or end triple dots added to the popup Text.
			        string appendedSearchText = searchText;
			        // Removes the dots a chosen suggestion carries, so "...abc" becomes "abc", and
			        // then trims surrounding spaces.
			        if (searchText.StartsWith("..."))
			           appendedSearchText = searchText.Substring(3, searchText.Length - 3);
			        if (searchText.EndsWith("..."))
			           appendedSearchText = searchText.Substring(0, searchText.Length - 3);
					// strip off blank spaces at beginning and end
				    appendedSearchText = appendedSearchText.Trim();
				    if (MiscUtils.IsValueSelected(searchText)) {
				            WhereClause search = new WhereClause();
				            // In word-start mode a record matches if Status starts with the text,
				            // or if Status contains the separator string followed by the text. Any
				            // other mode uses a single Contains match.
				            if (StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals(StringUtils.InvariantLCase("WordsStartingWithSearchString")))
				            {
				                search.iOR(BaseStatusTable.Status, BaseFilter.ComparisonOperator.Starts_With, appendedSearchText, true, false);
					            search.iOR(BaseStatusTable.Status, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + appendedSearchText, true, false);
				            }
				            else{
				                search.iOR(BaseStatusTable.Status, BaseFilter.ComparisonOperator.Contains, appendedSearchText, true, false);
				            }
				            filterWc.iAND(search);
				    }
		    }
		return filterWc;
	}

    /// <summary>
    /// Returns up to count sorted suggestions for the search box. It reads matching records in
    /// blocks of 100, at most 5 blocks or 500 records, and formats each hit through
    /// FormatSuggestions.
    /// </summary>
    public virtual string[] GetAutoCompletionList_StatusSearchArea(string prefixText, int count)
        {
            ArrayList suggestionList = new ArrayList();
		    ArrayList suggestionsListFound = new ArrayList();
			int iBlock = 0;
			// Word-start mode with the non-alphanumeric separator class lets the typed text match
			// at the start of Status or right after any character that is not a letter or digit.
			WhereClause filterWhereClause = CreateWhereClause(prefixText,"StatusSearchArea","WordsStartingWithSearchString","[^a-zA-Z0-9]");
		    // Stops once enough suggestions exist or 5 blocks have been read. iBlock is passed as
		    // a zero-based page index, so block 2 covers records 200 to 299.
		    while (suggestionList.Count < count && iBlock < 5) {
			    StatusRecord[] recordList =  BaseStatusTable.GetRecords(filterWhereClause,null,iBlock,100); //100 items in each block
			    string ResultItem = "";
			    foreach (StatusRecord rec in recordList)
			    {
				    if (suggestionList.Count >= count)
				    	break;
						ResultItem = rec.Format(BaseStatusTable.Status);
						// Only records whose formatted Status contains the typed text, compared in
						// upper case, are passed on. Each suggestion is at most 50 characters wide
						// and begins at the match.
						if (StringUtils.InvariantUCase(ResultItem).Contains(StringUtils.InvariantUCase(prefixText))) {
							  bool hasFoundSuggestions = FormatSuggestions(prefixText, ResultItem, 50,"AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", suggestionList);
						}
			    } //end for each rec
			    // A block shorter than 100 means the query has run out of rows, so no further
			    // block is fetched.
			    if (recordList.Length < 100) //100 is the block chunk size, and indicates that we are at the end of the Suggestions choices
			    	break;
			    iBlock++;
		    } // end while loop
		    // The first count suggestions found are kept and then put in alphabetical order.
		    suggestionList.Sort();
		    string[] resultList = new string[suggestionList.Count];
		    //Copy the final ArrayList out
		    Array.Copy(suggestionList.ToArray(),resultList,suggestionList.Count);
		    return resultList;
	}

	/// Function that evaluates a suggestion's resultItem and list of words and add it to the suggestionsList
	/// @param	prefixText		    	Incoming search text to be evaluated
	/// @param	resultItem		    	Incoming item from database
	/// @param  columnLength            Style list for displaying suggestion list is about 50 chars width
	/// @param  autoTypeAheadDisplayFoundText  What will be displayed from record's text found: AtBeginningOfMatchedString or InMiddleOfMatchedString or AtEndOfMatchedString
	/// @param	autoTypeAheadSearch		Same options as autoTypeAheadDisplayFoundText plus AnywhereInString. WordsStartingWithSearchString
	/// @param	AutoTypeAheadWordSeparators    Wordseparator string for matching words start
	/// @param	resultList  	Incoming accumulating suggestions list
	/// @return                 Boolean value indicating whether prefixText was found in incoming resultItem
	public virtual bool FormatSuggestions(string prefixText, String resultItem, int columnLength,
	    String AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
	{
	    // Starts from the first case-insensitive position of the prefix; for "Xy abc" with prefix
	    // "ab" that is 3.
	    int findPosition = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText)); //Zero offset – useful for replace routine position
	    string suggestionItem = null;
	    bool bDataFound = false;
	    bool bWordStartMatch = false;

	    // In word-start mode a match not at position 0 is moved to a word start. The pattern is
	    // the separator class followed by the escaped prefix, so in "Xy abc" it matches " ab" at
	    // index 2.
	    if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals(StringUtils.InvariantLCase("WordsStartingWithSearchString"))
	        && findPosition != 0)
	    {
		    // Do the words separator matching. first ? like "' '"
			    Regex rMatch = new Regex(AutoTypeAheadWordSeparators+Regex.Escape(prefixText),RegexOptions.IgnoreCase);
		        if (rMatch.IsMatch(resultItem)) {
					findPosition = rMatch.Match(resultItem).Index;
					bWordStartMatch = true;
		        }
		        // When the separator found is not a space, the match is widened back over the run
		        // of non-space characters before it. For "Xy-abc" the second pattern matches from
		        // 0, so the whole item is shown.
		        if (findPosition >= 0 && resultItem[findPosition].ToString() != " ") {// second try for beginning blank too
					Regex r1Match = new Regex(@"\S*"+AutoTypeAheadWordSeparators+Regex.Escape(prefixText),RegexOptions.IgnoreCase);
			        if (r1Match.IsMatch(resultItem)) {
						findPosition = r1Match.Match(resultItem).Index;
						bWordStartMatch = true;
			        }
		        }
	    }// End of words start matching

	    // A suggestion is produced only for a match at the start, at a word start, or anywhere in
	    // AnywhereInString mode. Otherwise the method returns false without touching resultList.
	    if (findPosition == 0 || bWordStartMatch || 	StringUtils.InvariantLCase(autoTypeAheadSearch).Equals(StringUtils.InvariantLCase("AnywhereInString")))
	    {
		    if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals(StringUtils.InvariantLCase("AtBeginningOfMatchedString")))
		    {
	            // In AnywhereInString mode the start moves back to the beginning of the first
	            // non-space run that leads into the prefix.
	            Regex r = new Regex(@"\S*"+Regex.Escape(prefixText),RegexOptions.IgnoreCase);
				if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals(StringUtils.InvariantLCase("AnywhereInString"))
		            && r.IsMatch(resultItem)) {
					findPosition = r.Match(resultItem).Index;
					bWordStartMatch = true;
			    }
			    // The text fits when everything from the match to the end is at most columnLength.
			    // For "Xy abc" from index 2 that is 4 characters, giving "... abc".
			    if ((resultItem.Length - findPosition) <= columnLength) //Less than column width
			    {
			        if (findPosition == 0)
			            suggestionItem = resultItem;
			        else
			            suggestionItem = "..." + resultItem.Substring(findPosition, (resultItem.Length - findPosition));//end of suggestion - beginning was found
			    }
			    else //>= displayedwidth of the formatted list
			    {
			        // When the text is too long, it is cut so that dots plus text total
			        // columnLength. From the start that is 47 characters plus "..."; from a later
			        // match it is "...", 44 characters and "...", 50 characters in both cases.
			        if (findPosition==0) // Beginning of matched string
			            suggestionItem = resultItem.Substring(findPosition, (columnLength - 3)) + "...";
			        else                 // Back dots since beginning is missing
			            suggestionItem = "..." + resultItem.Substring(findPosition, (columnLength - 6)) + "...";//end of suggestion - beginning was found
			    }
		    }// End here for AtBeginningOfMatchedString
		    else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals(StringUtils.InvariantLCase("InMiddleOfMatchedString")))
		    {
			    // Centres the match in a window of columnLength, with halfWidth on each side (25
			    // for a width of 50).
			    int halfWidth = columnLength / 2;
			    // For an 80-character item with a 3-character match at 70, only 10 characters
			    // remain after it, fewer than 25, so "..." plus Substring(30, 50) is shown. A
			    // match at 40 gives "..." plus Substring(15, 50) plus "...".
			    if (resultItem.Length <= columnLength) //Shorter than column width
				    suggestionItem = resultItem; //Do entire string
			    else if ((findPosition + prefixText.Length) == columnLength) //lucky way to begin
				    suggestionItem = resultItem.Substring(0, columnLength) + "..."; //back dots since entire string is not being shown - end is missing
			    else if ((resultItem.Length - findPosition) < (columnLength - halfWidth)) //Match is found too close to end of string
				    suggestionItem = "..." + resultItem.Substring((resultItem.Length - columnLength), columnLength); //end first and last of string - front dots since beginning is missing
			    else if (findPosition <= halfWidth) //Match is found in beginning half
                    suggestionItem = resultItem.Substring(0, columnLength) + "...";
                else                                //Match is found in middle
                    suggestionItem = "..." + resultItem.Substring((findPosition - halfWidth), columnLength) + "...";
		    }  //End here for InMiddleOfMatchedString
		    else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals(StringUtils.InvariantLCase("AtEndOfMatchedString")))
		    {

		           // Extends the match to the next whitespace after it, or to the end of the item,
		           // and shows the text up to that point.
		           Regex r = new Regex(@"\s", RegexOptions.IgnoreCase);
				if (r.IsMatch(resultItem, findPosition + 1))
					findPosition = r.Match(resultItem, findPosition + 1).Index;
				else
					findPosition = resultItem.Length;
				if (findPosition > resultItem.Length)
					findPosition = resultItem.Length;
			    // For example, "red car wash" matched at 4 stops at the space at 7, giving "red
			    // car...". Reaching the end of the item leaves the dots off.
			    if (findPosition <= columnLength) //Shorter than column width
			    {
				    if (findPosition == resultItem.Length) //End of record
					    suggestionItem = resultItem.Substring(0, findPosition); //Do entire string
				    else
					    suggestionItem = resultItem.Substring(0, findPosition) + "..."; //Do entire string and add back dots since not end of record
			    }
			    else //>= displayedwidth of the formatted list
			    {
				    // Past the column width, the window ends at that point and keeps columnLength
				    // - 3 or columnLength - 6 characters before it, so the total with dots is
				    // still columnLength.
				    if (findPosition == resultItem.Length) //End of record
					    suggestionItem = "..." + resultItem.Substring((findPosition - (columnLength - 3)), (columnLength-3));   //Do matched chars + 40 chars to end of string
				    else
					    suggestionItem = "..." + resultItem.Substring((findPosition - (columnLength - 6)), (columnLength - 6)) + "...";//@40chars to end of matched chars + fill in blanks
			    }
		    }// End here for AtEndOfMatchedString
		    //evaluate returned substring for CR LF and remove if found
		    int ifind = suggestionItem.IndexOf(prefixText,StringComparison.InvariantCultureIgnoreCase);
		    // The newline cleanup is anchored at the prefix inside the trimmed suggestion, or at 0
		    // when the prefix no longer appears in it.
		    if (ifind < 0) ifind = 0;
		    // Cuts the suggestion at the first line break at or after the prefix, keeping a
		    // trailing "..." if it had one, so each suggestion stays on one line.
		    Regex q = new Regex(@"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		    int i = -1;
		    if (q.IsMatch(suggestionItem, ifind))
			    i = q.Match(suggestionItem, ifind).Index;
		    if (i > -1)
		    {
			    if (suggestionItem.EndsWith("..."))
				    suggestionItem = suggestionItem.Substring(0, i) + "...";
			    else
				    suggestionItem = suggestionItem.Substring(0, i);
		    }
		    // Searching right to left from the prefix finds the last line break before it.
		    // Everything up to and including that break is dropped, and a leading "..." is kept.
		    Regex q1 = new Regex(@"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft);
		    int i1 = -1;
		    if (q1.IsMatch(suggestionItem, ifind))
			    i1 = q1.Match(suggestionItem, ifind).Index;
		    if (i1 > -1)
		    {
			    if (suggestionItem.StartsWith("..."))
				    suggestionItem = "..." + suggestionItem.Substring(i1 + q1.Match(suggestionItem, ifind).Length);
			    else
				    suggestionItem = suggestionItem.Substring(i1 + q1.Match(suggestionItem, ifind).Length);
		    }
		    // end evaluate returned substring

		    //Check for duplicates and do not add to list
		    if (suggestionItem != null && !resultList.Contains(suggestionItem))
            {
                // Duplicates are skipped, so two records that format to the same suggestion add
                // only one entry, and the second call returns false.
                resultList.Add(suggestionItem);
                bDataFound = true;
            }
        }
		return bDataFound;
	}

        protected virtual void GetPageSize()
        {
            if (this.StatusPagination.PageSize.Text.Length > 0) {
            } 
        }
 
        /// <summary>
        /// Puts new rows at the top of DataSource: any unsaved new rows already on screen, rebuilt
        /// from their text boxes, with AddNewRecord blank records in front of them.
        /// </summary>
        protected virtual void AddNewRecords()
        {
            ArrayList newRecordList = new ArrayList();

            // Only add new records if the current event is not page sort, 
            // filter or order, and only if it is the last page of the datagrid.
            if (!this.ResetData) {
                // Loop though all the record control in the Repeater.
                System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(FindControl("StatusTableControlRepeater"));
                foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
                {
                    StatusTableControlRow recControl = (StatusTableControlRow)(repItem.FindControl("StatusTableControlRow"));

                    // Hidden rows are skipped, so new rows the user deleted before saving do not
                    // come back.
                    if (recControl.Visible && recControl.IsNewRecord) {

                        Business.StatusRecord rec = new Business.StatusRecord();
                        // Empty text boxes are not parsed, which leaves that field unset on the
                        // rebuilt record.
                        if (recControl.Status.Text != "") {
                            rec.Parse(recControl.Status.Text, Business.BaseStatusTable.Status);
                        }
                        if (recControl.StatusID.Text != "") {
                            rec.Parse(recControl.StatusID.Text, Business.BaseStatusTable.StatusID);
                        }
                        newRecordList.Add(rec);
                    }
                }
            }

            // Add any new record to the list.
            for (int i = 1; i <= this.AddNewRecord; i++) {
                // Blank records go in at index 0, ahead of the carried-over rows. With one unsaved
                // row and AddNewRecord 1, the page starts [blank, unsaved row, database rows...].
                newRecordList.Insert(0, new Business.StatusRecord());
            }
            // Reset so the next reload does not add yet another blank row.
            this.AddNewRecord = 0;

            // Finally, add any new records to the DataSource.
            if (newRecordList.Count > 0) {
                // The new rows are added on top of the fetched page, so a page can show more than
                // PageSize rows.
                ArrayList finalList = new ArrayList(this.DataSource);
                finalList.InsertRange(0, newRecordList);
      
                this.DataSource = (StatusRecord[])finalList.ToArray(Type.GetType("testing.Business.StatusRecord"));
            }
        }

  /// <summary>
  /// New rows are not queued for deletion; DeleteSelectedRecords only hides them.
  /// </summary>
  public void AddToDeletedRecordIds(StatusTableControlRow rec)
  {
    if (rec.IsNewRecord) {
      return;
    }

    if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0) {
      this.DeletedRecordIds += ",";
    }

    // IDs are bracketed so that a lookup for row 1 finds "[1]" but not "[11]". After two calls the
    // list reads, for example, "[4],[9]".
    this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
  }

  /// <summary>
  /// Runs a plain substring search over the bracketed list. A null or empty list means no deletion
  /// is pending.
  /// </summary>
  private bool InDeletedRecordIds(StatusTableControlRow rec)
  {
    if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0) {
      return false;
    }

    return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
  }

  public string DeletedRecordIds {
    get {
      return this._DeletedRecordIds;
    }
    set {
      this._DeletedRecordIds = value;
    }
  }

        /// <summary>
        /// Refills the drop-down with up to maxItems Status values in ascending order, using the
        /// display text and the raw value for each item. It then reselects selectedValue and puts
        /// the "--ANY--" item first.
        /// </summary>
        protected virtual void PopulateStatusFilter(string selectedValue, int maxItems)
        {
            // Setup the WHERE and ORDER BY clauses.
            WhereClause wc = new WhereClause();
            OrderBy orderBy = new OrderBy(false, true);
            orderBy.Add(BaseStatusTable.Status, OrderByItem.OrderDir.Asc);

            string[] values = BaseStatusTable.GetValues(BaseStatusTable.Status, wc, 
                                                                  orderBy, maxItems);
            // Clearing drops the item Control_Init added from session. The selected value is
            // applied again once the list is refilled.
            this.StatusFilter.Items.Clear();
            foreach (string s in values)
            {
                string fieldText = null;
                // Boolean values are shown as they are; any other type goes through the column's
                // Format.
                if (BaseStatusTable.Status.IsColumnValueTypeBoolean()) {
                    fieldText = s;
                }
                else {
                    // Calling Format function if Status is not a boolean type.
                    fieldText = BaseStatusTable.Status.Format(s);
                }
                ListItem li = new ListItem(fieldText, s);
                this.StatusFilter.Items.Add(li);
            }

            // Now take care of the selected value
            MiscUtils.SetSelectedValue(this.StatusFilter, selectedValue);

            // Set the placeholder item
            this.StatusFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "testing"),"--ANY--"));
        }

        /// <summary>
        /// Same conditions as CreateWhereClause minus the drop-down's own one, so the listed values
        /// are narrowed only by the other filters. It also strips the dots from the search box
        /// text, just as CreateWhereClause does.
        /// </summary>
        public virtual WhereClause CreateWhereClause_StatusFilter()
        {
            // Create a where clause for the filter StatusFilter.
            // It is created to retrieve the list of values which fulfill the filter's criteria.
            // This WHERE clause excludes the filter item information itself.
            WhereClause wc = new WhereClause();
            // Compose the WHERE clauses for each individual filter.
            if (MiscUtils.IsValueSelected(StatusIDFromFilter))
                wc.iAND(BaseStatusTable.StatusID, BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, MiscUtils.GetSelectedValue(StatusIDFromFilter, this.GetFromSession(StatusIDFromFilter)), false, false);
            if (MiscUtils.IsValueSelected(StatusIDToFilter))
                wc.iAND(BaseStatusTable.StatusID, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, MiscUtils.GetSelectedValue(StatusIDToFilter, this.GetFromSession(StatusIDToFilter)), false, false);
            if (MiscUtils.IsValueSelected(StatusSearchArea))
        {
          if (StatusSearchArea.Text.StartsWith("..."))
            StatusSearchArea.Text = StatusSearchArea.Text.Substring(3, StatusSearchArea.Text.Length - 3);
          if (StatusSearchArea.Text.EndsWith("..."))
            StatusSearchArea.Text = StatusSearchArea.Text.Substring(0, StatusSearchArea.Text.Length - 3);
          if (MiscUtils.IsValueSelected(StatusSearchArea)) {
              WhereClause search = new WhereClause();
              search.iOR(BaseStatusTable.Status, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(StatusSearchArea, this.GetFromSession(StatusSearchArea)), true, false);
              wc.iAND(search);
            }
        }

            return wc;
        }

        /// <summary>
        /// Builds the drop-down and StatusID conditions but adds no condition from the search text.
        /// </summary>
        public virtual WhereClause CreateWhereClause_StatusSearchArea()
        {
            // Create a where clause for the filter StatusSearchArea.
            // It is created to retrieve the list of values which fulfill the filter's criteria.
            // This WHERE clause excludes the filter item information itself.
            WhereClause wc = new WhereClause();
            // Compose the WHERE clauses for each individual filter.
            if (MiscUtils.IsValueSelected(StatusFilter))
                wc.iAND(BaseStatusTable.Status, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(StatusFilter, this.GetFromSession(StatusFilter)), false, false);
            if (MiscUtils.IsValueSelected(StatusIDFromFilter))
                wc.iAND(BaseStatusTable.StatusID, BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, MiscUtils.GetSelectedValue(StatusIDFromFilter, this.GetFromSession(StatusIDFromFilter)), false, false);
            if (MiscUtils.IsValueSelected(StatusIDToFilter))
                wc.iAND(BaseStatusTable.StatusID, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, MiscUtils.GetSelectedValue(StatusIDToFilter, this.GetFromSession(StatusIDToFilter)), false, false);

            return wc;
        }

        /// <summary>
        /// Runs after every click handler, so a single reload reflects all the flags they set. When
        /// a handler has set ErrorOnPage, the grid is not reloaded.
        /// </summary>
        private void Control_PreRender(object sender, System.EventArgs e)
        {
            try
            {
        DbUtils.StartTransaction();
                // A page refresh forces a reload even when no flag is set; Save and Delete skip
                // their work on a refresh.
                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
                    this.LoadData();
                    this.DataBind();
                }
            }
            catch (Exception ex)
            {
          // Load errors appear as a browser alert instead of failing the request, and
          // EndTransaction still runs.
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

    
    /// <summary>
    /// Stores the filter values, the sort order as XML, the page index, the page size and the
    /// pending deletions. Control_Init restores the filters, sort and paging from these entries,
    /// and ClearControlsFromSession removes the same entries.
    /// </summary>
    protected override void SaveControlsToSession()
        {
            // Save filter controls to values to session.
            base.SaveControlsToSession();

            this.SaveToSession(this.StatusFilter, this.StatusFilter.SelectedValue);
            this.SaveToSession(this.StatusIDFromFilter, this.StatusIDFromFilter.Text);
            this.SaveToSession(this.StatusIDToFilter, this.StatusIDToFilter.Text);
            this.SaveToSession(this.StatusSearchArea, this.StatusSearchArea.Text);


            // Save table control properties to the session.
            if (this.CurrentSortOrder != null) 
                this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
            this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
            this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
            this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
        }
    
    /// <summary>
    /// Stores the current filter values under their _Ajax names, together with the page's
    /// app-relative path. CreateWhereClause with four arguments combines that path with the session
    /// ID to find the values.
    /// </summary>
    protected void SaveControlsToSession_Ajax()
    {
      			this.SaveToSession("StatusFilter_Ajax", this.StatusFilter.SelectedValue);
			this.SaveToSession("StatusIDFromFilter_Ajax", this.StatusIDFromFilter.Text);
			this.SaveToSession("StatusIDToFilter_Ajax", this.StatusIDToFilter.Text);
			this.SaveToSession("StatusSearchArea_Ajax", this.StatusSearchArea.Text);
        // This session key must match the one read in CreateWhereClause character for character.
        HttpContext.Current.Session["AppRelatvieVirtualPath"] = this.Page.AppRelativeVirtualPath; //For use in Suggestions which cannot use instance variables
    }

    /// <summary>
    /// Removes each entry that SaveControlsToSession writes, after calling the base version.
    /// </summary>
    protected override void ClearControlsFromSession()
        {
            // Clear filter controls values from the session.
            base.ClearControlsFromSession();

            this.RemoveFromSession(this.StatusFilter);
            this.RemoveFromSession(this.StatusIDFromFilter);
            this.RemoveFromSession(this.StatusIDToFilter);
            this.RemoveFromSession(this.StatusSearchArea);


            // Clear table properties from the session.
            this.RemoveFromSession(this, "Order_By");
            this.RemoveFromSession(this, "Page_Index");
            this.RemoveFromSession(this, "Page_Size");
            this.RemoveFromSession(this, "DeletedRecordIds");
        }
  

        /// <summary>
        /// Restores the state that SaveViewState wrote on the previous request. ASP.NET calls this
        /// after Init on postbacks, so these values override what Control_Init read from session.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            string orderByStr = (string)ViewState["StatusTableControl_OrderBy"];
            // A missing or empty sort falls back to a new OrderBy, as on the first load.
            if (orderByStr != null && orderByStr.Length > 0)
                CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
            else
                CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);

            if (ViewState["Page_Index"] != null)
                this.PageIndex = (int)ViewState["Page_Index"];
            if (ViewState["Page_Size"] != null)
                this.PageSize = (int)ViewState["Page_Size"];
            // Pending deletions survive postbacks through ViewState until a save clears them.
            this.DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
        }

        /// <summary>
        /// Writes the sort, paging and deletion state into ViewState before the base class saves
        /// it.
        /// </summary>
        protected override object SaveViewState()
        {
            if (this.CurrentSortOrder != null)
                ViewState["StatusTableControl_OrderBy"] = CurrentSortOrder.ToXmlString();
            ViewState["Page_Index"] = this.PageIndex;
            ViewState["Page_Size"] = this.PageSize;
            ViewState["DeletedRecordIds"] = this.DeletedRecordIds;

            return base.SaveViewState();
        }
  
    public virtual void StatusPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      try
      {
        // Page changes only set state; Control_PreRender performs the reload.
        this.PageIndex = 0;
        this.DataChanged = true;
      }
      catch (Exception ex)
      {
        this.Page.ErrorOnPage = true;
        
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }

    public virtual void StatusPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      try
      {
        // The page count is not known yet. LoadData turns this flag into TotalPages - 1 after it
        // counts the records.
        this.DisplayLastPage = true;
        this.DataChanged = true;
      }
      catch (Exception ex)
      {
        this.Page.ErrorOnPage = true;
        
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }

    public virtual void StatusPagination_NextPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      try
      {
        // There is no upper bound here; LoadData clamps an index that runs past the last page.
        this.PageIndex += 1;
        this.DataChanged = true;
      }
      catch (Exception ex)
      {
        this.Page.ErrorOnPage = true;
        
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }

    public virtual void StatusPagination_PageSizeButton_Click(object sender, System.EventArgs args)
    {
      try {
        this.DataChanged = true;
        // Both values are read from the pager text, and the page number is 1-based, so "3" becomes
        // index 2. Non-numeric text makes Convert throw, and the error alert is shown instead.
        this.PageSize = Convert.ToInt32(StatusPagination.PageSize.Text);
        this.PageIndex = Convert.ToInt32(StatusPagination.CurrentPage.Text) - 1;
      }
      catch (Exception ex)
      {
        this.Page.ErrorOnPage = true;
        
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }

    public virtual void StatusPagination_PreviousPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      try
      {
        // Prevents going below 0. When the grid is already on the first page, no reload is
        // flagged.
        if (this.PageIndex > 0)
        {
          this.PageIndex -= 1;
          this.DataChanged = true;
        }
      }
      catch (Exception ex)
      {
        this.Page.ErrorOnPage = true;
        
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }

    /// <summary>
    /// Clicking a column that is already in the sort flips its direction. Otherwise the sort is
    /// replaced by that column ascending; for example, when sorted by Status, a StatusID click
    /// gives StatusID ascending only.
    /// </summary>
    public virtual void StatusIDLabel1_Click(object sender, System.EventArgs args)
    {
      OrderByItem sd = this.CurrentSortOrder.Find(Business.BaseStatusTable.StatusID);
      
      if (sd != null) {
        sd.Reverse();
      }
      else {
        this.CurrentSortOrder.Reset();
        this.CurrentSortOrder.Add(Business.BaseStatusTable.StatusID, OrderByItem.OrderDir.Asc);
      }

      this.DataChanged = true;
    }

    /// <summary>
    /// Same flip-or-replace rule as StatusIDLabel1_Click, applied to the Status column.
    /// </summary>
    public virtual void StatusLabel1_Click(object sender, System.EventArgs args)
    {
      OrderByItem sd = this.CurrentSortOrder.Find(Business.BaseStatusTable.Status);
      
      if (sd != null) {
        sd.Reverse();
      }
      else {
        this.CurrentSortOrder.Reset();
        this.CurrentSortOrder.Add(Business.BaseStatusTable.Status, OrderByItem.OrderDir.Asc);
      }

      this.DataChanged = true;
    }

    /// <summary>
    /// Only requests one blank row; LoadData and AddNewRecords add it during PreRender.
    /// </summary>
    public virtual void StatusAddButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      try {
          DbUtils.StartTransaction();
      
        this.AddNewRecord = 1;
        this.DataChanged = true;
  
        this.Page.CommitTransaction(sender);
      }
      catch (Exception ex)
      {
        this.Page.RollBackTransaction(sender);
        this.Page.ErrorOnPage = true;
        
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      } finally {
        DbUtils.EndTransaction();
      }
    }

    /// <summary>
    /// Deletion is deferred: the selected rows are hidden and queued in DeletedRecordIds, and the
    /// next save removes them from the database. With no row selected, DeleteSelectedRecords throws
    /// and its message is shown as an alert.
    /// </summary>
    public virtual void StatusDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      try {
          DbUtils.StartTransaction();
      
        if (!this.Page.IsPageRefresh)
        {
          this.DeleteSelectedRecords(true);
        }
  
        this.Page.CommitTransaction(sender);
      }
      catch (Exception ex)
      {
        this.Page.RollBackTransaction(sender);
        this.Page.ErrorOnPage = true;
        
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      } finally {
        DbUtils.EndTransaction();
      }
    }

    /// <summary>
    /// ModifyRedirectUrl fills the {PK} placeholder from the first selected row. With no selection
    /// it throws, the alert is shown and the redirect does not happen.
    /// </summary>
    public virtual void StatusEditButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      string url = "../Status/EditStatusPage.aspx?Status={PK}";
      bool success = true;
      string strError = null;
      string errorMessage = strError;
      try {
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
      } finally {
        DbUtils.EndTransaction();
      }
      
      if (success) {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.Response.Redirect(url);
  
      } else if (errorMessage != null && !success) {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
      } 
    }

    /// <summary>
    /// Sets ResetData on the page's StatusTableControl, found by ID, so PreRender refetches from
    /// the database and drops any unsaved new rows.
    /// </summary>
    public virtual void StatusRefreshButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      try
      {
        ((StatusTableControl)Page.FindControlRecursively("StatusTableControl")).ResetData = true;
      }
      catch (Exception ex)
      {
        this.Page.ErrorOnPage = true;
        
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }

    /// <summary>
    /// Clears every filter and the sort, then takes the sort from session if one is stored, or a
    /// new OrderBy otherwise. The reload follows in PreRender.
    /// </summary>
    public virtual void StatusResetButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      try
      {
        this.StatusFilter.ClearSelection();
        this.StatusIDFromFilter.Text = "";
        this.StatusIDToFilter.Text = "";
        this.StatusSearchArea.Text = "";
        
        this.CurrentSortOrder.Reset();
        if (this.InSession(this, "Order_By"))
          this .CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
        else
          this.CurrentSortOrder = new OrderBy(true, true);
                
        this.DataChanged = true;
      }
      catch (Exception ex)
      {
        this.Page.ErrorOnPage = true;
        
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }

    /// <summary>
    /// Saves and deletes inside one transaction. Rows are marked as not new and the deletion list
    /// is emptied only after the commit, so a failed save keeps both for another try.
    /// </summary>
    public virtual void StatusSaveButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      try {
          DbUtils.StartTransaction();
      
        if (!this.Page.IsPageRefresh)
        {
          this.SaveData();
        }
  
        this.Page.CommitTransaction(sender);
        foreach (StatusTableControlRow ctl in this.GetRecordControls()) {
          ctl.IsNewRecord = false;
        }
        this.DeletedRecordIds = null;
      }
      catch (Exception ex)
      {
        this.Page.RollBackTransaction(sender);
        this.Page.ErrorOnPage = true;
        
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      } finally {
        DbUtils.EndTransaction();
      }
    }

    /// <summary>
    /// The filter and search buttons only flag a reload; LoadData reads the controls' current
    /// values through CreateWhereClause.
    /// </summary>
    public virtual void StatusFilterButton_Click(object sender, System.EventArgs args)
    {
      try
      {
        this.DataChanged = true;
      }
      catch (Exception ex)
      {
        this.Page.ErrorOnPage = true;
        
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }

    public virtual void StatusSearchButton_Click(object sender, System.EventArgs args)
    {
      try
      {
        this.DataChanged = true;
      }
      catch (Exception ex)
      {
        this.Page.ErrorOnPage = true;
        
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }

    /// <summary>
    /// A new drop-down selection flags a reload, which then uses the selected value.
    /// </summary>
    protected virtual void StatusFilter_SelectedIndexChanged(object sender, System.EventArgs args)
    {

      this.DataChanged = true;
    }

    public int PageSize {
      get {
        return this._PageSize;
      }

      set {
        this._PageSize = value;
      }
    }

    public int PageIndex {
      get {
        return this._PageIndex;
      }

      set {
        this._PageIndex = value;
      }
    }

    /// <summary>
    /// Setting TotalRecords recomputes TotalPages by rounding up: 20 records at 10 per page give 2
    /// pages, and 21 give 3. With PageSize 0, TotalPages keeps its previous value.
    /// </summary>
    public int TotalRecords {
      get {
        return this._TotalRecords;
      }

      set {
        if (PageSize > 0)
          this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
        this._TotalRecords = value;
      }
    }

    public int TotalPages {
      get {
        return this._TotalPages;
      }

      set {
        this._TotalPages = value;
      }
    }

    public bool DisplayLastPage {
      get {
        return this._DisplayLastPage;
      }

      set {
        this._DisplayLastPage = value;
      }
    }

    public bool DataChanged {
      get {
        return this._DataChanged;
      }

      set {
        this._DataChanged = value;
      }
    }

    public bool ResetData {
      get {
        return this._ResetData;
      }

      set {
        this._ResetData = value;
      }
    }

    public int AddNewRecord {
      get {
        return this._AddNewRecord;
      }

      set {
        this._AddNewRecord = value;
      }
    }

    /// <summary>
    /// Shared by reference: the sort handlers change this object in place, and SaveViewState stores
    /// it as XML.
    /// </summary>
    public OrderBy CurrentSortOrder {
      get {
        return this._CurrentSortOrder;
      }

      set {
        this._CurrentSortOrder = value;
      }
    }

    public Business.StatusRecord[] DataSource {
      get {
        return this._DataSource;
      }
      set {
        this._DataSource = value;
      }
    }

    // Web controls that are generated by the MyThemes Designer.
    public System.Web.UI.WebControls.ImageButton StatusAddButton {
      // Each of these control properties searches the control tree by ID on every access; nothing
      // is cached.
      get {
        return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "StatusAddButton"));
      }
    }

    public System.Web.UI.WebControls.ImageButton StatusDeleteButton {
      get {
        return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "StatusDeleteButton"));
      }
    }

    public System.Web.UI.WebControls.ImageButton StatusEditButton {
      get {
        return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "StatusEditButton"));
      }
    }

    public System.Web.UI.WebControls.DropDownList StatusFilter {
      get {
        return (System.Web.UI.WebControls.DropDownList)(MiscUtils.FindControlRecursively(this, "StatusFilter"));
      }
    }

    public IThemeButton StatusFilterButton {
      get {
        return (IThemeButton)(MiscUtils.FindControlRecursively(this, "StatusFilterButton"));
      }
    }

    public System.Web.UI.WebControls.TextBox StatusIDFromFilter {
      get {
        return (System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "StatusIDFromFilter"));
      }
    }

    public System.Web.UI.WebControls.Literal StatusIDLabel {
      get {
        return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "StatusIDLabel"));
      }
    }

    public System.Web.UI.WebControls.LinkButton StatusIDLabel1 {
      get {
        return (System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "StatusIDLabel1"));
      }
    }

    public System.Web.UI.WebControls.TextBox StatusIDToFilter {
      get {
        return (System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "StatusIDToFilter"));
      }
    }

    public System.Web.UI.WebControls.Literal StatusLabel {
      get {
        return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "StatusLabel"));
      }
    }

    public System.Web.UI.WebControls.LinkButton StatusLabel1 {
      get {
        return (System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "StatusLabel1"));
      }
    }

    public IPagination StatusPagination {
      get {
        return (IPagination)(MiscUtils.FindControlRecursively(this, "StatusPagination"));
      }
    }

    public System.Web.UI.WebControls.ImageButton StatusRefreshButton {
      get {
        return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "StatusRefreshButton"));
      }
    }

    public System.Web.UI.WebControls.ImageButton StatusResetButton {
      get {
        return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "StatusResetButton"));
      }
    }

    public System.Web.UI.WebControls.ImageButton StatusSaveButton {
      get {
        return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "StatusSaveButton"));
      }
    }

    public System.Web.UI.WebControls.TextBox StatusSearchArea {
      get {
        return (System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "StatusSearchArea"));
      }
    }

    public IThemeButton StatusSearchButton {
      get {
        return (IThemeButton)(MiscUtils.FindControlRecursively(this, "StatusSearchButton"));
      }
    }

    public System.Web.UI.WebControls.Literal StatusTitle {
      get {
        return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "StatusTitle"));
      }
    }

    public System.Web.UI.WebControls.CheckBox StatusToggleAll {
      get {
        return (System.Web.UI.WebControls.CheckBox)(MiscUtils.FindControlRecursively(this, "StatusToggleAll"));
      }
    }

    public System.Web.UI.WebControls.Label StatusTotalItems {
      get {
        return (System.Web.UI.WebControls.Label)(MiscUtils.FindControlRecursively(this, "StatusTotalItems"));
      }
    }
        /// <summary>
        /// Fills URL placeholders from the first selected row's record. It returns the URL
        /// unchanged when none of the URL's parameters belong to this table, and it throws the
        /// NoRecSelected message for a URL containing "{" when no row is selected.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            bool needToProcess = AreAnyUrlParametersForMe(url, arg);
            if (needToProcess)
            {
                StatusTableControlRow recCtl = this.GetSelectedRecordControl();
                if (recCtl == null && url.IndexOf("{") >= 0)
                {
                    // The URL contains parameters but no records were selected.
                    throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));
                }

                testing.Business.StatusRecord rec = null;
                if (recCtl != null)
            
                {
                    rec = recCtl.GetRecord();
                }
                // With no selection and no "{" in the URL, rec stays null and is passed on as
                // null.
                return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
            }
            return url;
        }  

        /// <summary>
        /// Returns the position, in repeater order, of the first checked row, or -1 when no row is
        /// checked.
        /// </summary>
        public int GetSelectedRecordIndex()
        {
            int counter = 0;
            foreach (StatusTableControlRow recControl in this.GetRecordControls())
            {
                if (recControl.StatusRecordRowSelection.Checked) {
                    return counter;
                }
                counter += 1;
            }
            return -1;
        }

        /// <summary>
        /// Only the first checked row is returned when several rows are checked.
        /// </summary>
        public StatusTableControlRow GetSelectedRecordControl()
        {
        
            StatusTableControlRow[] selectedList = this.GetSelectedRecordControls();
            if (selectedList.Length == 0) {
                // No items are selected
                return null;
            }
            else {
                return selectedList[0];
            }
        }

        public StatusTableControlRow[] GetSelectedRecordControls()
        {
        
            ArrayList selectedList = new ArrayList(25);
            foreach (StatusTableControlRow recControl in this.GetRecordControls())
            {
                if (recControl.StatusRecordRowSelection.Checked) {
                    selectedList.Add(recControl);
                }
            }
            return (StatusTableControlRow[])(selectedList.ToArray(typeof(testing.UI.Controls.EditStatusTablePage.StatusTableControlRow)));
        }

        /// <summary>
        /// With deferDeletion true, rows are hidden and queued for SaveData; with false, each row
        /// is deleted at once and a full reload is flagged. Throws when nothing is selected.
        /// </summary>
        public virtual void DeleteSelectedRecords(bool deferDeletion)
        {
            StatusTableControlRow[] recList = this.GetSelectedRecordControls();
            if (recList.Length == 0) {
                // No items are selected.
                throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));
            }

            foreach (StatusTableControlRow recCtl in recList)
            {
                if (deferDeletion) {
                    if (!recCtl.IsNewRecord) {
                        this.AddToDeletedRecordIds(recCtl);
                    }
                    recCtl.Visible = false;
                    // Unchecking keeps a hidden row from being picked up by a later
                    // selection-based action such as Edit.
                    recCtl.StatusRecordRowSelection.Checked = false;
                } else {
                    recCtl.Delete();
                    this.DataChanged = true;
                    this.ResetData = true;
                }
            }
        }

        /// <summary>
        /// Returns the row controls in repeater order, which matches the DataSource index used in
        /// DataBind.
        /// </summary>
        public StatusTableControlRow[] GetRecordControls()
        {

            ArrayList recCtlList = new ArrayList();
            System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(FindControl("StatusTableControlRepeater"));
            foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
            {
                StatusTableControlRow recControl = (StatusTableControlRow)(repItem.FindControl("StatusTableControlRow"));
                recCtlList.Add(recControl);
            }
            
            return (StatusTableControlRow[])(recCtlList.ToArray(typeof(testing.UI.Controls.EditStatusTablePage.StatusTableControlRow)));
        }
        
        /// <summary>
        /// Hides Control.Page with a cast to BaseApplicationPage, which this control relies on for
        /// transactions, resource text and the error flag.
        /// </summary>
        public BaseApplicationPage Page {
            get {
                return ((BaseApplicationPage)base.Page);
            }
        }
    }
}
