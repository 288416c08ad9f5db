/*
 * Shows a paged grid of Status records, with buttons for paging, adding rows and deleting selected
 * rows. BaseStatusTableControl holds the grid's state: sort order, page size and index, pending
 * deleted ids, requested blank rows and the record array bound to the repeater. StatusTableControl
 * adds handlers for the pager buttons. Each handler only changes that state and sets DataChanged
 * or DisplayLastPage; Control_PreRender then runs LoadData and DataBind inside a transaction.
 * LoadData counts the rows, clamps the page index, fetches one page and puts unsaved new rows at
 * the front. State carries across postbacks in view state, and across a redirect in session.
 */
using System;
using BaseClasses.Utils;

namespace velnelio.UI.Controls.ShowStatusTablePage
{
  
  

// 
// Base class for the StatusTableControl control on the ShowStatusTablePage page. 
// Do not modify this class. Instead override any method in StatusTableControl.

// 
public class BaseStatusTableControl : BaseApplicationTableControl
{
        /// <summary>
        /// Comma-joined "[id]" tokens for rows removed with deferred deletion, e.g. "[3],[17]".
        /// Kept in view state; DataBind hides these rows and SaveData deletes them.
        /// </summary>
        private string _DeletedRecordIds;
        private int _PageSize;
        private int _PageIndex;
        private int _TotalRecords;
        private int _TotalPages;
        /// <summary>
        /// Set by the LastPage handler so that LoadData jumps to TotalPages - 1 once the count is
        /// known. It is not kept in view state, so it lasts only for the request that set it.
        /// </summary>
        private bool _DisplayLastPage;
        /// <summary>
        /// DataChanged and ResetData both make Control_PreRender reload and rebind. ResetData also
        /// makes AddNewRecords drop the unsaved rows left from the previous render.
        /// </summary>
        private bool _DataChanged;
        private bool _ResetData;
        /// <summary>
        /// Number of blank rows to put at the top on the next load. AddNewRecords consumes it and
        /// sets it back to 0.
        /// </summary>
        private int _AddNewRecord;
        private BaseClasses.Data.OrderBy _CurrentSortOrder;
        /// <summary>
        /// Records in repeater order: new rows first, then the current page. DataBind indexes this
        /// array in step with the repeater items.
        /// </summary>
        private velnelio.Business.StatusRecord[] _DataSource;

        /// <summary>
        /// Init runs before Load and PreRender in the page lifecycle, so the session values are
        /// restored before any handler or reload uses them.
        /// </summary>
        public BaseStatusTableControl()
        {
            this.Init += new EventHandler(this.Control_Init);
            this.Load += new System.EventHandler(this.Control_Load);
            this.PreRender += new EventHandler(this.Control_PreRender);
        }

        /// <summary>
        /// Restores sort, page size and page index from session, with defaults of size 10 and index
        /// 0 when missing. On a postback, LoadViewState runs after Init, so view state values
        /// override these.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // Setup the button events.
            this.StatusNewButton.Click += new System.Web.UI.ImageClickEventHandler(StatusNewButton_Click);

            // Retrieve the sort and filter data stored for this control.
            if (this.InSession(this, "Order_By"))
                this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
            else
                this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);
            // Convert.ToInt32 throws FormatException if the stored text is not numeric.
            this.PageSize = System.Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));
            this.PageIndex = System.Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));

            // The session entries are removed once read, so they take effect for one request only.
            this.ClearControlsFromSession();
        }

        protected virtual void Control_Load(object sender, EventArgs e)
        {
            // Records the page's app-relative path under the session key "AppRelatvieVirtualPath",
            // the same key the search overload of CreateWhereClause reads.
            SaveControlsToSession_Ajax();
        }


        // Read database data.
        public virtual void LoadData()
        {
            // Builds the where clause and then picks a path. It returns early when the clause says
            // not to query. Otherwise it counts the matching rows, fixes PageIndex against the new
            // page count and sets DataSource. AddNewRecords runs at the end of every path.
            try
            {
                // The clause from this class never sets RunQuery to false; an override can do so
                // to show an empty grid without touching the database.
                BaseClasses.Data.WhereClause wc = this.CreateWhereClause();
                if (wc != null
                    && wc.RunQuery == false)
                {
                    // Initialize an empty array of records
                    System.Collections.ArrayList alist = new System.Collections.ArrayList(0);
                    // ToArray(Type) gives a typed StatusRecord[] of length zero, so DataBind still
                    // sees a non-null source and binds no database rows.
                    this.DataSource = (velnelio.Business.StatusRecord[])alist.ToArray(Type.GetType("velnelio.Business.StatusRecord"));
                    // Runs even on this early exit, so unsaved rows and requested blank rows are
                    // still shown.
                    this.AddNewRecords();
                    return;
                }

                // Compose the join clause and order by clause.
                BaseClasses.Data.OrderBy orderBy = this.CreateOrderBy();

                // Retrieve the total record count
                this.GetPageSize();
                // The TotalRecords setter also recomputes TotalPages from PageSize. This is why
                // GetPageSize runs first. Example: 23 records at size 10 gives 3 pages.
                this.TotalRecords = velnelio.Business.BaseStatusTable.GetRecordCount(wc);

                // Adjust the current page index if there were other records added or deleted.
                if (this.TotalPages <= 0
                    || this.PageIndex < 0)
                {
                    // For example, with no matching rows TotalPages is 0, so the index becomes 0.
                    this.PageIndex = 0;
                }
                else if (this.DisplayLastPage
                    || this.PageIndex >= this.TotalPages)
                {
                    // Example: 3 pages and NextPage pushed the index to 3, so it becomes 2.
                    // DisplayLastPage forces 2 as well.
                    this.PageIndex = this.TotalPages - 1;
                }
                // If there are no records, set the datasource to an empty array.
                if (this.TotalRecords <= 0)
                {
                    // Empty array rather than null, so DataBind still binds the pager and an empty
                    // repeater.
                    System.Collections.ArrayList alist = new System.Collections.ArrayList(0);
                    this.DataSource = (velnelio.Business.StatusRecord[])alist.ToArray(Type.GetType("velnelio.Business.StatusRecord"));
                }
                // Otherwise, if they added  records, create a datasource containing database records plus new ones.
                else if (this.AddNewRecord > 0)
                {
                    // When blank rows are requested, the source is rebuilt from the rows already
                    // on screen instead of being reloaded. Each existing row re-reads its record
                    // and then takes its edited values from the UI with GetUIData, so edits
                    // survive. New rows are skipped here because AddNewRecords adds them back.
                    System.Collections.ArrayList alist = new System.Collections.ArrayList(0);
                    foreach (StatusTableControlRow recCtl in this.GetRecordControls())
                    {
                        if (recCtl.IsNewRecord == false)
                        {
                            recCtl.DataSource = recCtl.GetRecord();
                            recCtl.GetUIData();
                            alist.Add(recCtl.DataSource);
                        }
                    }
                    this.DataSource = (velnelio.Business.StatusRecord[])alist.ToArray(Type.GetType("velnelio.Business.StatusRecord"));
                }
                else
                {
                    // If there are records, create a datasource containing the records for the active page    

                    this.DataSource = velnelio.Business.BaseStatusTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
                }

                // Add new records if there are any.
                this.AddNewRecords();
            }
            catch (Exception ex) 
            {
                // The exception goes back to the caller; Control_PreRender catches it and shows
                // its message as a script alert.
                throw ex;
            }
        }

        
        /// Populate the UI controls and bind any other db data to the UI.
        public override void DataBind()
        {
            // The base table control handles binding to the header

            base.DataBind();


            // Before LoadData has run, DataSource is null and only the header is bound.
            if (this.DataSource == null)
                return;

            // Bind the pagination labels. This cannot be done in the PreRender because we must wait until the middle
            // tier method finds out the total record count and other stuff associated with pagination.

            this.BindPaginationControls();

            // Bind the repeater with the list of records to expand the UI.
            System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(this.FindControl("StatusTableControlRepeater"));
            // The repeater creates one item per record; the loop below matches items to records by
            // position.
            rep.DataSource = this.DataSource;
            rep.DataBind();

            int i = 0;
            // Loop through all rows in the table, set its DataSource and call DataBind().
            foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
            {
                StatusTableControlRow recControl = (StatusTableControlRow)repItem.FindControl("StatusTableControlRow");

                // i walks the repeater items in step with DataSource, so the two must have the
                // same order and count.
                recControl.DataSource = this.DataSource[i];
                recControl.DataBind();

                // Hide row if it was marked as deleted.
                recControl.Visible = ! this.InDeletedRecordIds(recControl);

                i += 1;
            }
        }

        /// <summary>
        /// Hook with no body here. StatusTableControl overrides it to fill the pager; DataBind
        /// calls it after LoadData has set TotalRecords and TotalPages.
        /// </summary>
        protected virtual void BindPaginationControls()
        {
        }

        /// <summary>
        /// Rows whose ids are in DeletedRecordIds are deleted, and visible rows are saved. Hidden
        /// rows that are not in the list are skipped. These are new rows hidden by a deferred
        /// delete, so they are never inserted.
        /// </summary>
        public virtual void SaveData()
        {
            foreach (StatusTableControlRow recCtl in this.GetRecordControls())
            {
                // If this is a new record, or an existing record that is not marked as deleted.
                if (this.InDeletedRecordIds(recCtl))
                    recCtl.Delete();
                else
                    if (recCtl.Visible)
                        recCtl.SaveData();

            }
            

            // Forces a reload in Control_PreRender. ResetData also stops AddNewRecords from
            // carrying over the just-saved new rows, so they are not shown twice.
            this.DataChanged = true;
            this.ResetData = true;
        }

        /// <summary>
        /// No join is built; the sort is whatever CurrentSortOrder holds from session, view state
        /// or the default.
        /// </summary>
        public virtual BaseClasses.Data.OrderBy CreateOrderBy()
        {
            return this.CurrentSortOrder;
        }

        /// <summary>
        /// As a side effect, clears InnerFilter on the shared StatusTable.Instance. It then returns
        /// a clause with no conditions, so every row matches.
        /// </summary>
        public virtual BaseClasses.Data.WhereClause CreateWhereClause()
        {
            // clear the filter because these filters don't work on aggregate queries.
            velnelio.Business.StatusTable.Instance.InnerFilter = null;
            // RunQuery is left unchanged, so LoadData goes on to query.
            BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();
            return wc;
        }

        // Pass in value from Search box.       
        public virtual BaseClasses.Data.WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {
            // clear the filter because these filters don't work on aggregate queries.
            velnelio.Business.StatusTable.Instance.InnerFilter = null;
            BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();
            // Reads the path that Control_Load stored in session. The clause is returned with no
            // conditions taken from the search text.
            string statusPath = (string)System.Web.HttpContext.Current.Session["AppRelatvieVirtualPath"];


            return wc;
        }

        /// <summary>
        /// Builds one type-ahead display string for resultItem and adds it to resultList. It
        /// returns true only when a new, non-duplicate string was added. autoTypeAheadSearch
        /// chooses where the prefix may match, and AutoTypeAheadDisplayFoundText chooses how the
        /// text is cut to columnLength. Both are compared in lower case.
        /// </summary>
        public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, System.Collections.ArrayList resultList)
        {
            // Case-insensitive position of the prefix, or -1 if it is absent. Example: item "Open
            // Issue" with prefix "iss" gives 5.
            int found = BaseClasses.Utils.StringUtils.InvariantLCase(resultItem).IndexOf(BaseClasses.Utils.StringUtils.InvariantLCase(prefixText));
            string displayResult = null;
            bool matchFound = false;
            bool addResult = false;

            // if WordsStartingWithSearchString
            if (BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && found != 0)
            {
                // AutoTypeAheadWordSeparators is placed unescaped into the pattern, so it must be
                // valid regex syntax. The match index points at the separator before the prefix,
                // not at the prefix itself.
                System.Text.RegularExpressions.Regex myRegex = new System.Text.RegularExpressions.Regex(AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (myRegex.IsMatch(resultItem))
                {
                    found = myRegex.Match(resultItem).Index;
                    matchFound = true;
                }
                // if the first thing we found is a single space, find the next, which should be the first word
                if (found >= 0 && resultItem[found].ToString() != " ")
                {
                    // The leading \S* lets the match begin at the non-space run before the
                    // separator, which moves found back to that run's start.
                    myRegex = new System.Text.RegularExpressions.Regex("\\S*" + AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    if (myRegex.IsMatch(resultItem))
                    {
                        found = myRegex.Match(resultItem).Index;
                        matchFound = true;
                    }
                }
            }

            // A candidate is kept when the prefix is at the start, when a word-start match was
            // found, or in anywhere mode. Otherwise nothing is added and the method returns false.
            if (found == 0 || matchFound || BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") == true)
            {
                // Find the displayFound. atbeginningofmatchedstring is the default
                if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
                {
                    // In anywhere mode, \S* moves found back to the start of the word holding the
                    // prefix. Example: "Reopened" with prefix "open" gives 0, so the whole word
                    // shows.
                    System.Text.RegularExpressions.Regex myRegex = new System.Text.RegularExpressions.Regex("\\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    if (BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") == true && myRegex.IsMatch(resultItem))
                    {
                        found = myRegex.Match(resultItem).Index;
                        matchFound = true;
                    }

                    // Example: columnLength 10, item "Waiting for parts", prefix "for", found 8.
                    // The remaining 9 characters fit, so the result is "...for parts".
                    if (resultItem.Length - found <= columnLength)
                    {
                        if (found == 0)
                        { displayResult = resultItem; }
                        else
                        { displayResult = "..." + resultItem.Substring(found, resultItem.Length - found); }
                    }
                    else
                    {
                        // Each "..." uses 3 of the columnLength characters. Example: found 0,
                        // length 17, columnLength 10 gives "Waiting...".
                        if (found == 0)
                        { displayResult = resultItem.Substring(found, columnLength - 3) + "..."; }
                        else
                        { displayResult = "..." + resultItem.Substring(found, columnLength - 6) + "..."; }
                    }
                }
                else if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
                {
                    // ooh in the middle, this is a challenge
                    int half = columnLength / 2;
                    // half is the room before the match. Example: columnLength 10, half 5, length
                    // 30, prefix length 3, found 12. No earlier case applies, so the result is
                    // "..." + characters 7 to 16 + "...".
                    if (resultItem.Length <= columnLength)
                    { displayResult = resultItem; }
                    else if (found + prefixText.Length == columnLength)
                    { displayResult = resultItem.Substring(0, columnLength) + "..."; }
                    else if (resultItem.Length - found < (columnLength - half))
                    { displayResult = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength); }
                    else if (found <= half)
                    { displayResult = resultItem.Substring(0, columnLength) + "..."; }
                    else
                    { displayResult = "..." + resultItem.Substring(found - half, columnLength) + "..."; }
                }
                else if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
                {
                    // Moves found to the first whitespace from found + 1, which is the end of the
                    // matched word, or to the string's end if there is none.
                    System.Text.RegularExpressions.Regex myRegex = new System.Text.RegularExpressions.Regex("\\s", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    if (myRegex.IsMatch(resultItem, found + 1))
                    { found = myRegex.Match(resultItem, found + 1).Index; }
                    else
                    { found = resultItem.Length; }

                    // if for some really odd reason the found exceeds the length of the string, set it to the length
                    if (found > resultItem.Length)
                    { found = resultItem.Length; }

                    // Example: "Waiting for parts", prefix "for", columnLength 12. The word ends
                    // at 11, which is at most 12, so the result is "Waiting for...". Past
                    // columnLength, the tail that ends at the word end is shown instead.
                    if (found <= columnLength)
                    {
                        if (found == resultItem.Length)
                        { displayResult = resultItem.Substring(0, found); }
                        else
                        { displayResult = resultItem.Substring(0, found) + "..."; }
                    }
                    else
                    {
                        if (found == resultItem.Length)
                        { displayResult = "..." + resultItem.Substring(found - (columnLength - 3), columnLength - 3); }
                        else
                        { displayResult = "..." + resultItem.Substring(found - (columnLength - 6), columnLength - 6) + "..."; }
                    }
                }

                // find the result index from the start of the display string and replace the new lines     
                int start = displayResult.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
                // The prefix may have been cut off by the trimming above; searching for line
                // breaks then starts at the beginning.
                if (start < 0) start = 0;
                // Cuts the text at the first line break at or after the match, and keeps a
                // trailing "..." if there was one.
                System.Text.RegularExpressions.Regex myRegex2 = new System.Text.RegularExpressions.Regex("(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                int foundStart = -1;
                if (myRegex2.IsMatch(displayResult, start))
                {
                    foundStart = myRegex2.Match(displayResult, start).Index;
                }
                if (foundStart > -1)
                {
                    if (displayResult.EndsWith("..."))
                    {
                        displayResult = displayResult.Substring(0, foundStart) + "...";
                    }
                    else
                    {
                        displayResult = displayResult.Substring(0, foundStart);
                    }
                }
                // RightToLeft searches leftward from start, so this finds the last line break
                // before the match. The text up to and including it is dropped, keeping a leading
                // "...".
                System.Text.RegularExpressions.Regex myRegex3 = new System.Text.RegularExpressions.Regex("(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft);
                int foundEnd = -1;
                if (myRegex3.IsMatch(displayResult, start))
                {
                    foundEnd = myRegex3.Match(displayResult, start).Index;
                }
                if (foundEnd > -1)
                {
                    if (displayResult.StartsWith("..."))
                    {
                        // Adding the match length skips the whole break: 2 characters for "\r\n",
                        // 1 for "\n".
                        displayResult = "..." + displayResult.Substring(foundEnd + myRegex3.Match(displayResult, start).Length);
                    }
                    else
                    {
                        displayResult = displayResult.Substring(foundEnd + myRegex3.Match(displayResult, start).Length);
                    }
                }

                // Now that the new lines and too many characters are fixed, we can use it.  If it doesn't exist already.
                if (displayResult != null && resultList.Contains(displayResult) == false)
                {
                    // Items that trim to the same text are listed only once; this is the only
                    // place the method returns true.
                    resultList.Add(displayResult);
                    addResult = true;
                }
            }
            return addResult;
        }

        /// <summary>
        /// Hook with no body here, called before the count so an override can set PageSize in time
        /// for the TotalPages calculation.
        /// </summary>
        protected virtual void GetPageSize()
        {
        }

        /// <summary>
        /// Unless ResetData is set, copies the visible unsaved rows from the current repeater,
        /// taking their Status text. It then adds AddNewRecord blank records ahead of them and puts
        /// all new records in front of DataSource. Example: two carried rows and AddNewRecord 1
        /// give the order blank, row1, row2, then the page.
        /// </summary>
        protected virtual void AddNewRecords()
        {
            System.Collections.ArrayList newRecordList = new System.Collections.ArrayList();

            // Loop though all the record controls and if the record control
            // does not have a unique record id set, then create a record
            // and add to the list or to be added to the database.
            if (!this.ResetData)
            {
                // The repeater items here still come from the previous binding, because DataBind
                // has not yet run for this request.
                System.Web.UI.WebControls.Repeater rep = ((System.Web.UI.WebControls.Repeater)(FindControl("StatusTableControlRepeater")));

                foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
                {
                    StatusTableControlRow recControl = (StatusTableControlRow)repItem.FindControl("StatusTableControlRow");
                    if (recControl.Visible && recControl.IsNewRecord)
                    {
                        velnelio.Business.StatusRecord rec = new velnelio.Business.StatusRecord();
                                                        // Empty text is not parsed, so the record keeps its
                                                        // default Status value.
                                                        if (recControl.Status.Text != "") {
                            rec.Parse(recControl.Status.Text, velnelio.Business.BaseStatusTable.Status);
                        }

                        newRecordList.Add(rec);
                    }
                }
            }

            // Add as many new records as requested by the user.
            for (int i = 1; i <= this.AddNewRecord; i++)
            {
                // Insert(0) places the blank rows above the carried-over rows.
                newRecordList.Insert(0, new velnelio.Business.StatusRecord());
            }
            // Resetting to 0 means one request adds its blank rows only once.
            this.AddNewRecord = 0;

            // If there are any new records, add them to the data source
            if (newRecordList.Count > 0)
            {
                // Add the new record to the database.
                System.Collections.ArrayList finalList = new System.Collections.ArrayList(this.DataSource);
                // Every path in LoadData sets DataSource before calling here, so the copy starts
                // from a non-null array.
                finalList.InsertRange(0, newRecordList);
                this.DataSource = (velnelio.Business.StatusRecord[])finalList.ToArray(Type.GetType("velnelio.Business.StatusRecord"));
            }
        }

        /// <summary>
        /// New rows have no database row, so they are not listed; DeleteSelectedRecords only hides
        /// them.
        /// </summary>
        public void AddToDeletedRecordIds(StatusTableControlRow rec)
        {
			if (rec.IsNewRecord) {
                return;
            }

            if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0)
            {
                this.DeletedRecordIds += ",";
            }

            // Brackets delimit each id, so that "[1]" cannot match inside "[17]".
            this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
        }

        /// <summary>
        /// Plain substring test against the "[id]" tokens built by AddToDeletedRecordIds.
        /// </summary>
        private bool InDeletedRecordIds(StatusTableControlRow rec)
        {
            if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
            {
                return false;
            }

            return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
        }

        public string DeletedRecordIds
        {
            get
            {
                return this._DeletedRecordIds;
            }

            set
            {
                this._DeletedRecordIds = value;
            }
        }

        /// <summary>
        /// PreRender runs after postback event handlers, so flags set by button clicks are seen
        /// here. It reloads only when the page has no error and IsPageRefresh, DataChanged or
        /// ResetData is set. Any exception becomes a script alert.
        /// </summary>
        private void Control_PreRender(object sender, System.EventArgs e)
        {
            try
            {
                // Paired with EndTransaction in finally, so the transaction ends even when loading
                // fails.
                DbUtils.StartTransaction();

                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
                {
                    this.LoadData();
                    this.DataBind();
                }
            }
            catch (Exception ex)
            {
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

        /// <summary>
        /// Writes sort, page index, page size and deleted ids to session under keys scoped to this
        /// control. Control_Init on the next request reads the first three back.
        /// </summary>
        protected override void SaveControlsToSession()
        {
            // Call the base implementation.
            base.SaveControlsToSession();

            // Save filter controls to values to session.
            if (this.CurrentSortOrder != null)
                this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
            // Values are stored as text and converted back with Convert.ToInt32 in Control_Init.
            this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
            this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
            this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
        }

        protected void SaveControlsToSession_Ajax()
        {

            // The key spelling must match the read in CreateWhereClause.
            System.Web.HttpContext.Current.Session["AppRelatvieVirtualPath"] = this.Page.AppRelativeVirtualPath;
        }


        /// <summary>
        /// Removes the same four keys that SaveControlsToSession writes.
        /// </summary>
        protected override void ClearControlsFromSession()
        {
            // Call the base implementation
            base.ClearControlsFromSession();

            // Clear filter controls values from the session
            this.RemoveFromSession(this, "Order_By");
            this.RemoveFromSession(this, "Page_Index");
            this.RemoveFromSession(this, "Page_Size");
            this.RemoveFromSession(this, "DeletedRecordIds");
        }

        /// <summary>
        /// Runs after Init on a postback. A missing or empty sort string falls back to the default
        /// OrderBy.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);

            string orderByStr = (string)ViewState["StatusTableControl_OrderBy"];
            if (orderByStr != null && orderByStr.Length > 0)
                CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
            else
                CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);

            // The null checks keep the values from Init when view state has no entry.
            if (ViewState["Page_Index"] != null)
                this.PageIndex = (int)ViewState["Page_Index"];
            if (ViewState["Page_Size"] != null)
                this.PageSize = (int)ViewState["Page_Size"];
            // Restores the pending deferred deletions so that DataBind and SaveData still see them
            // after the postback.
            this.DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
        }

        /// <summary>
        /// Entries are written before base.SaveViewState so that they are part of the state it
        /// serializes.
        /// </summary>
        protected override object SaveViewState()
        {
            // Save the sort expressions.
            if (this.CurrentSortOrder != null)
                ViewState["StatusTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();

            ViewState["Page_Index"] = this.PageIndex;
            ViewState["Page_Size"] = this.PageSize;
            ViewState["DeletedRecordIds"] = this.DeletedRecordIds;

            return base.SaveViewState();
        }

        /// <summary>
        /// Builds the add-page URL and lets the control and then the page rewrite it, inside a
        /// transaction. On success it redirects. On failure it rolls back, flags ErrorOnPage, which
        /// also stops the PreRender reload, and shows an alert.
        /// </summary>
        public virtual void StatusNewButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            // Redirect to the AddStatusPage page.
            string url = "../Status/AddStatusPage.aspx";
            bool validateParams = true;
            string errorMessage = null;
                    string statusOnBeforeClientClick = errorMessage;
        try
            {
                DbUtils.StartTransaction();

                // The control's override throws when the URL holds a "{" placeholder and no row is
                // selected; this URL holds none.
                url = this.ModifyRedirectUrl(url, "", false);
                url = this.Page.ModifyRedirectUrl(url, "", false);
                this.Page.CommitTransaction(sender);
            
              
            }
            catch (Exception ex) 
            {
                
                // validateParams false skips the redirect below.
                this.Page.RollBackTransaction(sender);
                validateParams = false;
                this.Page.ErrorOnPage = true;

            BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }


            // redirect to destination page
            if (validateParams == true)
                {
                // Flags the page to save controls to session before leaving, so sort and paging
                // written by SaveControlsToSession can be restored by Control_Init.
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.Response.Redirect(url);
                }
                else if (statusOnBeforeClientClick != null && validateParams == false)
                {
                    this.Page.ShouldSaveControlsToSession = true;
                    this.Page.CloseWindow(true);
                    
                }
        }

        // Properties.
        public int PageSize
        {
            get
            {
                return this._PageSize;
            }
            set
            {
                this._PageSize = value;
            }
        }
        
        public int PageIndex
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

        public int TotalRecords
        {
            get
            {
                return this._TotalRecords;
            }
            set
            {
                // With PageSize 0 or less, TotalPages keeps its previous value instead of dividing
                // by zero.
                if (this.PageSize > 0) {
                   // Ceiling division: 20 records at size 10 gives 2 pages, 21 gives 3, and 0
                   // gives 0.
                   this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
                }
                this._TotalRecords = value;
            }
        }

        public int TotalPages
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

        public bool DisplayLastPage {
            get 
            {
                return this._DisplayLastPage;
            }
            set 
            {
                this._DisplayLastPage = value;
            }
        }

        public bool DataChanged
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

        public bool ResetData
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

        public int AddNewRecord
        {
            get
            {
                return this._AddNewRecord;
            }
            set
            {
                this._AddNewRecord = value;
            }
        }

        public BaseClasses.Data.OrderBy CurrentSortOrder {
            get 
            {
                return this._CurrentSortOrder;
            }
            set 
            {
                this._CurrentSortOrder = value;
            }
        }

        public velnelio.Business.StatusRecord[] DataSource {
            get
            {
                return this._DataSource;
            }
            set
            {
                this._DataSource = value;
            }
        }
          
          public System.Web.UI.WebControls.Literal StatusLabel1
          {
              get
              {
                  // Each access searches the control tree again; the result is null if no control
                  // has this id.
                  return (System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StatusLabel1");
              }
          }
          public System.Web.UI.WebControls.ImageButton StatusNewButton
          {
              get
              {
                  return (System.Web.UI.WebControls.ImageButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StatusNewButton");
              }
          }
          public System.Web.UI.WebControls.Literal StatusTitle
          {
              get
              {
                  return (System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StatusTitle");
              }
          }
          public System.Web.UI.WebControls.CheckBox StatusToggleAll
          {
              get
              {
                  return (System.Web.UI.WebControls.CheckBox)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StatusToggleAll");
              }
          }
          public System.Web.UI.WebControls.Label StatusTotalItems
          {
              get
              {
                  return (System.Web.UI.WebControls.Label)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StatusTotalItems");
              }
          }
		
         /// <summary>
         /// When the URL has parameters for this control, they are filled from the first selected
         /// row's record. A "{" with no selection throws a localized error; otherwise the URL is
         /// returned unchanged.
         /// </summary>
         public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
			{
			    bool needToProcess = AreAnyUrlParametersForMe(url, arg);
			    if (needToProcess)
			    {
			        StatusTableControlRow recCtl = this.GetSelectedRecordControl();
					if (recCtl == null && url.IndexOf("{") >= 0) {
						// Localization.
						throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
					}

			        velnelio.Business.StatusRecord rec = null;
			        if (recCtl != null)
			        {
			        rec = recCtl.GetRecord();
			        }
			        return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
			    }
			    return url;
			}

			/// <summary>
			/// Counts hidden rows too, so the index is a position among all repeater rows; -1 means
			/// nothing is checked.
			/// </summary>
			public int GetSelectedRecordIndex()
			{
			    int counter = 0;
			    foreach (StatusTableControlRow recCtl in this.GetRecordControls())
			    {
			        if (recCtl.StatusRecordRowSelection.Checked)
			        {
			            return counter;
			        }
			        counter += 1;
			    }
			    return -1;
			}
			/// <summary>
			/// Returns only the first checked row in repeater order, or null.
			/// </summary>
			public StatusTableControlRow GetSelectedRecordControl()
			{
			    StatusTableControlRow[] selectedList = this.GetSelectedRecordControls();
			    if (selectedList.Length == 0)
			        return null;
			    else
			        return selectedList[0];
			}
			public StatusTableControlRow[] GetSelectedRecordControls()
			{
			    // 25 is only the initial capacity; the list grows as needed.
			    System.Collections.ArrayList selectedList = new System.Collections.ArrayList(25);
			    foreach (StatusTableControlRow recCtl in this.GetRecordControls())
			    {
		            if (recCtl.StatusRecordRowSelection.Checked)
			        {
			            selectedList.Add(recCtl);
			        }
			    }
			    return (StatusTableControlRow[])selectedList.ToArray(Type.GetType("velnelio.UI.Controls.ShowStatusTablePage.StatusTableControlRow"));
			}

			
			// Deletes records from the database, if deferDeletion is false, or removes 
			//    the records from the grid without deleting from database, if deferDeletion is true.
			
			public virtual void DeleteSelectedRecords(bool deferDeletion)
			{
			    // Throws a localized error when no row is checked.
			    StatusTableControlRow[] recList = this.GetSelectedRecordControls();
			    if (recList.Length == 0) {
					// Localization.
					throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
				}

			    foreach (StatusTableControlRow recCtl in recList)
			    {
			        if (deferDeletion)
			        {
			            if (!recCtl.IsNewRecord)
			            {
			                // Existing rows are deleted later by SaveData; new rows are just
			                // hidden, and SaveData skips hidden rows.
			                this.AddToDeletedRecordIds(recCtl);
			            }
			            recCtl.Visible = false;

			            // Unchecking keeps hidden rows out of later GetSelectedRecordControls
			            // calls.
			            recCtl.StatusRecordRowSelection.Checked = false;
			        }
			        else
			        {
						// Immediate delete; the flags make Control_PreRender reload without the
						// row and drop the rows left from the old repeater.
						recCtl.Delete();
			            this.DataChanged = true;
			            this.ResetData = true;
			        }
			    }
			}

			
			/// <summary>
			/// Returns one row control per repeater item, in order, including hidden rows.
			/// </summary>
			public StatusTableControlRow[] GetRecordControls()
			{
			    System.Collections.ArrayList recList = new System.Collections.ArrayList();
			    System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)this.FindControl("StatusTableControlRepeater");
			
			    foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
			    {
				    StatusTableControlRow recControl = (StatusTableControlRow)repItem.FindControl("StatusTableControlRow");
				    recList.Add(recControl);
			    }
			
			    return (StatusTableControlRow[])recList.ToArray(System.Type.GetType("velnelio.UI.Controls.ShowStatusTablePage.StatusTableControlRow"));
			}

            /// <summary>
            /// Hides the base Page with a cast, which throws InvalidCastException if the host page
            /// does not derive from BaseApplicationPage.
            /// </summary>
            public new BaseApplicationPage Page
            {
                get {
                    return ((BaseApplicationPage)base.Page);
                }
            }
    
}
    // 
  // End of BaseStatusTableControl class definition.
  
public class StatusTableControl : BaseStatusTableControl
{
    /// <summary>
    /// The base constructor has already added Control_Init, so it runs before
    /// StatusPagination_Init.
    /// </summary>
    public StatusTableControl()
    {
        this.Init += new EventHandler(this.StatusPagination_Init);
    }

        // Registers the handlers of the StatusPagination's buttons.
        protected virtual void StatusPagination_Init(object sender, System.EventArgs e)
        {
            // The handlers only change paging state; the reload happens later in
            // Control_PreRender.
            this.StatusPagination.FirstPage.Click += new System.Web.UI.ImageClickEventHandler(this.StatusPagination_FirstPage_Click);
            this.StatusPagination.LastPage.Click += new System.Web.UI.ImageClickEventHandler(this.StatusPagination_LastPage_Click);
            this.StatusPagination.NextPage.Click += new System.Web.UI.ImageClickEventHandler(this.StatusPagination_NextPage_Click);
            this.StatusPagination.PageSizeButton.Click += new System.EventHandler(this.StatusPagination_PageSizeButton_Click);
            this.StatusPagination.PreviousPage.Click += new System.Web.UI.ImageClickEventHandler(this.StatusPagination_PreviousPage_Click);
        }

        /// <summary>
        /// Example: 23 records, size 10, index 2. First and Previous are enabled, Last and Next are
        /// disabled, and the pager shows page 3 of 3 with 23 items.
        /// </summary>
        protected override void BindPaginationControls()
        {
            // Set the pagination controls; with no pages, Last and Next are off and the page shows 0.
            this.StatusPagination.FirstPage.Enabled = ! (this.PageIndex == 0);
            this.StatusPagination.LastPage.Enabled = this.TotalPages > 0 && ! (this.PageIndex == this.TotalPages - 1);
            this.StatusPagination.NextPage.Enabled = this.TotalPages > 0 && ! (this.PageIndex == this.TotalPages - 1);
            this.StatusPagination.PreviousPage.Enabled = ! (this.PageIndex == 0);
            this.StatusPagination.CurrentPage.Text = this.TotalPages > 0 ? (this.PageIndex + 1).ToString() : "0";
            this.StatusPagination.PageSize.Text = this.PageSize.ToString();
            this.StatusPagination.TotalItems.Text = this.TotalRecords.ToString();
            this.StatusPagination.TotalPages.Text = this.TotalPages.ToString();
        }

        // Handler for the StatusPagination's First Page event.
        public virtual void StatusPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            // Setting DataChanged makes Control_PreRender reload at page 0.
            this.PageIndex = 0;
            this.DataChanged = true;
        }

        // Handler for the StatusPagination's Last Page event: LoadData goes to the last page once it knows TotalPages.
        public virtual void StatusPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            // The index is left alone here; LoadData moves it once TotalPages is known.
            this.DisplayLastPage = true;
            this.DataChanged = true;
        }

        // Handler for the StatusPagination's Next Page event; LoadData clamps an index past the end.
        public virtual void StatusPagination_NextPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            // No upper check here. Example: on page index 2 of 3 this gives 3, which LoadData
            // clamps back to 2.
            this.PageIndex += 1;
            this.DataChanged = true;
        }

        // Handler for the StatusPagination's PageSizeButton event: takes the typed page size and page number.
        public virtual void StatusPagination_PageSizeButton_Click(object sender, System.EventArgs args)
        {
            // The typed page number is 1-based and stored 0-based, so "2" becomes 1. Non-numeric
            // text throws, and the catch sets ErrorOnPage, which stops the reload in
            // Control_PreRender.
            try {
                this.DataChanged = true;
                this.PageSize = System.Convert.ToInt32(this.StatusPagination.PageSize.Text);
                this.PageIndex = System.Convert.ToInt32(this.StatusPagination.CurrentPage.Text) - 1;
            }
            catch (System.Exception ex) {
                this.Page.ErrorOnPage = true;
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }

        // Handler for the StatusPagination's Previous Page event.
        public virtual void StatusPagination_PreviousPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            // On the first page nothing changes and no reload is requested.
            if (this.PageIndex > 0) {
                this.PageIndex -= 1;
                this.DataChanged = true;
            }
        }

        public velnelio.UI.IPagination StatusPagination
        {
            get {
                // Looked up on each access and cast to IPagination; it is null if no control has
                // this id.
                return (velnelio.UI.IPagination)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StatusPagination"));
            }
        }
}

}
