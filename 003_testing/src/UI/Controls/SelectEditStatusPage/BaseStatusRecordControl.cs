/*
 * Drives a single-record edit panel for Status rows that pages through the records matching a set
 * of filters, one record per page. Init wires every button and filter event, restores filter text,
 * sort order and page index from session, then clears those session entries; Load refreshes the
 * ajax session copies of the filters. Click handlers only change PageIndex, DataChanged, ResetData
 * or filter values inside a transaction, and PreRender then calls LoadData and DataBind when one
 * of those flags is set. LoadData turns the filters into a WhereClause and picks the match at
 * PageIndex, SaveData writes the edited text back after a checksum test, and ViewState carries
 * RecordUniqueId, CheckSum, PageIndex, IsNewRecord and the sort order between postbacks.
 */
#region "Imports"

using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;

using testing.Business;
using testing.Data;

#endregion

namespace testing.UI.Controls.SelectEditStatusPage
{
// Base class for the StatusRecordControl control on the Select_Edit_Status_Page page.
// Do not modify this class. Instead override any method in StatusRecordControl.
public class BaseStatusRecordControl 
        : BaseApplicationRecordControl
{
        /// <summary>
        /// The handlers attached here make each instance run Control_Init, Control_Load and
        /// Control_PreRender in the page lifecycle order, which the flags and PageIndex shared
        /// between them depend on.
        /// </summary>
        public BaseStatusRecordControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new System.EventHandler(this.Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        /// <summary>
        /// Wires every button, pagination and filter event, then on a first (non-postback) request
        /// restores the filter controls from session; on a postback they keep the posted values.
        /// Sort order and page index are read from session on every request, and
        /// ClearControlsFromSession at the end removes the filter and page index entries, so they
        /// are used for one request. On a postback LoadViewState runs after this and replaces page
        /// index and sort order with the ViewState values.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // Setup the pagination events.
            this.StatusPagination.FirstPage.Click += new ImageClickEventHandler(StatusPagination_FirstPage_Click);
            this.StatusPagination.LastPage.Click += new ImageClickEventHandler(StatusPagination_LastPage_Click);
            this.StatusPagination.NextPage.Click += new ImageClickEventHandler(StatusPagination_NextPage_Click);
            this.StatusPagination.PageSizeButton.Click += new EventHandler(StatusPagination_PageSizeButton_Click);
            this.StatusPagination.PreviousPage.Click += new ImageClickEventHandler(StatusPagination_PreviousPage_Click);

            // Setup the dropdownlists
            this.StatusFilter.SelectedIndexChanged += new EventHandler(StatusFilter_SelectedIndexChanged);

            if (!this.Page.IsPostBack && this.InSession(this.StatusFilter))
            {
                string filterStatusFilter = this.GetFromSession(this.StatusFilter);
                if (filterStatusFilter != null)
                {
                    // SaveControlsToSession stores the selection as "$" before each value, so Open
                    // and Closed give "$Open$Closed", which splits into "", "Open" and "Closed";
                    // the check below skips only an empty first piece, so the leading separator
                    // adds no blank item.
                    string[] sSplitStatusFilter = filterStatusFilter.Split('$');
                    int i = 0;
                    foreach(string sSplitStatusFilter_Item in sSplitStatusFilter)
                    {
                        if(i != 0 || !sSplitStatusFilter_Item.ToString().Equals(""))
                        {
                            this.StatusFilter.Items.Add(sSplitStatusFilter_Item);
                            this.StatusFilter.Items.FindByValue(sSplitStatusFilter_Item).Selected = true;
                        }
                        ++i;
                    }

                    // After the restore loop every item in StatusFilter is marked selected,
                    // including any item that was in the list before the restore.
                    foreach (ListItem item in this.StatusFilter.Items)
                    {
                        item.Selected = true;
                    }
                }
            }

            // The range and search boxes are likewise restored only on a first request.
            if (!this.Page.IsPostBack && this.InSession(this.StatusIDFromFilter))
            {
                this.StatusIDFromFilter.Text = this.GetFromSession(this.StatusIDFromFilter);
            }

            if (!this.Page.IsPostBack && this.InSession(this.StatusIDToFilter))
            {
                this.StatusIDToFilter.Text = this.GetFromSession(this.StatusIDToFilter);
            }

            if (!this.Page.IsPostBack && this.InSession(this.StatusSearchArea))
            {
                this.StatusSearchArea.Text = this.GetFromSession(this.StatusSearchArea);
            }

            // Setup the button events.
            this.StatusCopyButton.Click += new ImageClickEventHandler(StatusCopyButton_Click);
            this.StatusDeleteButton.Click += new ImageClickEventHandler(StatusDeleteButton_Click);
            this.StatusNewButton.Click += new ImageClickEventHandler(StatusNewButton_Click);
            this.StatusRefreshButton.Click += new ImageClickEventHandler(StatusRefreshButton_Click);
            this.StatusResetButton.Click += new ImageClickEventHandler(StatusResetButton_Click);
            this.StatusSaveButton.Click += new ImageClickEventHandler(StatusSaveButton_Click);
            //ajax postback fix
            Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "StatusSaveButton"),MiscUtils.GetParentControlObject(this, "StatusRecordControlUpdatePanel"));

            // The theme buttons expose an inner Button, so the Click handler goes on that inner
            // control, not on the wrapper.
            this.StatusFilterButton.Button.Click += new EventHandler(StatusFilterButton_Click);
            this.StatusSearchButton.Button.Click += new EventHandler(StatusSearchButton_Click);

            // Read the sorting expression for the grid (if any)
            if (this.InSession(this, "Order_By"))
            {
                // A stored sort order is rebuilt from its XML form; without one, new OrderBy(true,
                // true) is used, the same default LoadViewState falls back to.
                this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
            }
            else
            {
                this.CurrentSortOrder = new OrderBy(true, true);
            }

            // Populate the page index from Session
            this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));

            // Clear the controls from the session for Subscription
            this.ClearControlsFromSession();
        }

        /// <summary>
        /// Runs on every request, postback or not, so the ajax copies of the filter values in
        /// session follow the values just posted.
        /// </summary>
        protected virtual void Control_Load(object sender, EventArgs e)
        {
            //ajax save control states to hash table
            SaveControlsToSession_Ajax();

    
          // The confirmation text comes from the DeleteConfirm resource and is put inside a
          // single-quoted script string; returning the confirm result makes a No answer cancel the
          // delete click in the browser.
          this.StatusDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "testing") + "'));");
        }

        /// <summary>
        /// Finds the record to show: rows matching CreateWhereClause are fetched in CreateOrderBy
        /// order and the one at PageIndex becomes DataSource. TotalPages is the match count, since
        /// each page shows one record. An empty result, or a clause that must not run, leaves a
        /// blank new record and hides StatusRecordControlPanel. PreRender calls this right before
        /// DataBind.
        /// </summary>
        public virtual void LoadData()
        {
            testing.Business.StatusRecord rec = null;
            WhereClause wc = this.CreateWhereClause();
            Panel panelCtrl = (Panel)Page.FindControlRecursively("StatusRecordControlPanel");

            if (panelCtrl != null)
            {
                panelCtrl.Visible = true;
            }

            // A null clause or RunQuery false means no query is run; the blank record keeps
            // DataSource non-null for DataBind and GetRecord.
            if (wc == null || wc.RunQuery == false)
            {
                this.DataSource = new testing.Business.StatusRecord();

                if (panelCtrl != null)
                {
                    panelCtrl.Visible = false;
                }

                return;
            }

            // One record per page, so the number of matching rows is also the page count that
            // BindPaginationControls reads.
            this.TotalPages = testing.Business.StatusTable.GetRecordCount(wc);
            // Set by the Last page button: with 7 matches PageIndex becomes 6.
            if (this.DisplayLastPage) {
                this.PageIndex = this.TotalPages - 1;
            }

            OrderBy orderByClause = this.CreateOrderBy();

            // Only the first batch, up to BaseTable.MAX_BATCH_SIZE rows, is fetched; PageIndex
            // indexes this array, so the clamp below uses the batch length rather than TotalPages.
            testing.Business.StatusRecord [] recList = testing.Business.StatusTable.GetRecords(wc, orderByClause, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);

            // With no match, PageIndex and RecordUniqueId are reset, so a later SaveData falls
            // back to LoadData instead of re-reading the key of a record that no longer matches.
            if (recList.Length == 0) {
                this.PageIndex = 0;
                this.DataSource = new testing.Business.StatusRecord();
                this.RecordUniqueId = null;

                if (panelCtrl != null) {
                    panelCtrl.Visible = false;
                }

                return;
            }

            // Keep the page index within the found records.
            if (this.PageIndex >= recList.Length) {
                // Example: 3 matches with PageIndex 5, as after Next on the last record, give
                // PageIndex 2; a negative index becomes 0.
                this.PageIndex = recList.Length - 1;
            } else if (this.PageIndex < 0) {
                this.PageIndex = 0;
            }
            rec = recList[ PageIndex ];
            
            // The chosen record is read again by its key rather than kept from the list, and the
            // XML form of that key is what DataBind stores in RecordUniqueId.
            this.DataSource = testing.Business.StatusTable.GetRecord(rec.GetID().ToXmlString(), true);
        }

        /// <summary>
        /// Copies DataSource into the controls: resets and refills CheckSum, sets the pagination
        /// buttons, rebuilds the status list, writes Status and StatusID into their text boxes and
        /// records whether the record already exists. It returns right after base.DataBind when
        /// DataSource is null.
        /// </summary>
        public override void DataBind()
        {
            base.DataBind();

            // Make sure that the DataSource is initialized.
            if (this.DataSource == null) {
                return;
            }

                if (this.DataSource.IsCreated && this.DataSource.GetID().ToXmlString() != this.RecordUniqueId) this.CheckSum = ""; // another record is shown now
                // CheckSum is filled only when empty, so the value taken when the record was first
                // shown stays in place across postbacks and SaveData can compare it with the row's
                // current value.
                if (DataSource.GetCheckSumValue() != null)
                {
                       if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
                       {
                              this.CheckSum = DataSource.GetCheckSumValue().Value;
                       }
                }
        
            // Make sure that the pagination controls are initialized properly.
            this.BindPaginationControls();
            
            
           // The saved selection is split on "$", and the empty piece before the first separator
           // is added to the list too.
           ArrayList selectedStatusFilter = new ArrayList();
            string filterValueStatusFilter = this.GetFromSession(StatusFilter);
            if (filterValueStatusFilter != null)
            {
        	string[] splitArrStatusFilter= filterValueStatusFilter.Split('$');
		
                    foreach(string splitItem in splitArrStatusFilter)
                    {
                        selectedStatusFilter.Add(splitItem);
                    }
            }
            // Setup the filter's list of items.
            this.PopulateStatusFilter(MiscUtils.GetSelectedValueList(StatusFilter,selectedStatusFilter), 500);

            
            // When the record has no Status value, the column's formatted default value is shown
            // instead, so a blank record displays the column defaults.
            if(this.DataSource.StatusSpecified)
                this.Status.Text = this.DataSource.Format(StatusTable.Status);
            else
                this.Status.Text = StatusTable.Status.Format(StatusTable.Status.DefaultValue);
        
            
            if(this.DataSource.StatusIDSpecified)
                this.StatusID.Text = this.DataSource.Format(StatusTable.StatusID);
            else
                this.StatusID.Text = StatusTable.StatusID.Format(StatusTable.StatusID.DefaultValue);
        
            // A record counts as new until IsCreated is true; only then is its key stored in
            // RecordUniqueId, so binding a blank record leaves any earlier key in place.
            this.IsNewRecord = true;
            if (this.DataSource.IsCreated) {
                this.IsNewRecord = false;
                this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }
        }
        
        /// <summary>
        /// With one record per page, First and Previous are off on index 0, and Next and Last are
        /// off on index TotalPages - 1; with TotalPages 0 that expression is -1, so Next and Last
        /// are switched off explicitly. Example: PageIndex 0 with 1 match disables all four and
        /// shows page 1 of 1; no matches shows 0 of 0.
        /// </summary>
        protected virtual void BindPaginationControls()
        {
            // Setup the pagination controls.

            // Bind the buttons for StatusPagination pagination.
            this.StatusPagination.FirstPage.Enabled = !(this.PageIndex == 0);
            this.StatusPagination.LastPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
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
                this.StatusPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
            } else {
                this.StatusPagination.CurrentPage.Text = "0";
            }
            this.StatusPagination.TotalPages.Text = this.TotalPages.ToString();
        }

        /// <summary>
        /// The shown record is read again by RecordUniqueId; LoadData, which finds it from the
        /// current filters and PageIndex, is used only when no record is shown.
        /// </summary>
        public virtual void SaveData()
        {
            // 1. Load the existing record from the database. Since we save the entire record, this ensures 
            // that fields that are not displayed also properly initialized.
            if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
                this.DataSource = testing.Business.StatusTable.GetRecord(this.RecordUniqueId, true);
            else
                this.LoadData();

            // 2. Validate the data.  Override in StatusRecordControl to add custom validation.
            
            // Test CheckSum to ensure that the record has not been modified by another user.
            if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null 
                    && this.CheckSum != this.DataSource.GetCheckSumValue().Value) {
                // Example: the record was shown with checksum A kept in ViewState, another user
                // saved it and the row now has B; the mismatch throws here, and the calling click
                // handler rolls back and shows this message as an alert.
                throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "testing"));
            }

            // Validate runs before GetUIData, so an override sees DataSource holding the values
            // read from the database, while the edited values are still only in the text boxes.
            this.Validate();
            this.GetUIData();

            // Save runs only when parsing changed at least one field, so an unchanged record is
            // not written.
            if (this.DataSource.IsAnyValueChanged) {
                this.DataSource.Save();
            }

            // 3. Reload the data
            this.DataChanged = true;
            // DataChanged and ResetData make PreRender call LoadData and DataBind, which shows the
            // saved record again with its new checksum.
            this.ResetData = true;
            // somehow the rest of the code relies on viewstate as a mode of transport so let's make sure
            // that it doesn't contain a stale value.
            CheckSum = "";
        }

        /// <summary>
        /// Parses the Status and StatusID box text into DataSource's columns; DataSource must
        /// already hold the record, which SaveData makes sure of before calling this.
        /// </summary>
        public virtual void GetUIData()
        {
            
            
            this.DataSource.Parse(this.Status.Text, StatusTable.Status);
        
            
                this.DataSource.Parse(this.StatusID.Text, StatusTable.StatusID);
            
        }
        
        /// <summary>
        /// Returns the sort order restored in Control_Init or LoadViewState unchanged; nothing here
        /// adds a column.
        /// </summary>
        public virtual OrderBy CreateOrderBy()
        {
            return this.CurrentSortOrder;
        }
        /// <summary>
        /// Joins the filter controls with AND: the selected status values OR-ed together, inclusive
        /// lower and upper StatusID bounds, and a Contains match on Status for the search text.
        /// When neither the status list nor the search box is set, a Status query-string value adds
        /// an exact StatusID match instead. StatusTable.Instance.InnerFilter is cleared first.
        /// </summary>
        public virtual WhereClause CreateWhereClause()
        {
            StatusTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            
            // Create the filter for StatusFilter.
            if (MiscUtils.IsValueSelected(this.StatusFilter))
            {
                WhereClause wcStatusFilter = new WhereClause();
                
                // Counting the selected items first lets the loop drop the All or Please Select
                // item when a real value is selected with it. Example: --ANY-- and Open both
                // selected give a count of 2, --ANY-- is deselected, and the clause becomes Status
                // = Open.
                int selectedCount = 0;
                foreach (ListItem item in this.StatusFilter.Items)
                {
                    if (item.Selected) {
                        selectedCount++;
                    }
                }
                
                foreach (ListItem item in this.StatusFilter.Items)
                {
                    
                    if (item.Selected)
                    {
                        
                        if(item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--")
                        {
                            if(selectedCount > 1)
                            {
                                item.Selected = false;
                            }
                        }
                        
                    }
                    
                    if (item.Selected)
                    {
                        
                        // Each remaining selected value adds Status = value with OR inside
                        // wcStatusFilter, which is then joined to the main clause with AND.
                        wcStatusFilter.iOR(StatusTable.Status, BaseFilter.ComparisonOperator.EqualsTo, item.Value, false, false);
                    }
                }

                wc.iAND(wcStatusFilter);
            }

            // Create the filter for StatusIDFromFilter.
            if (MiscUtils.IsValueSelected(this.StatusIDFromFilter))
            {
                // Both bounds are inclusive: From 5 and To 9 match StatusIDs 5 through 9.
                wc.iAND(StatusTable.StatusID, BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, MiscUtils.GetSelectedValue(this.StatusIDFromFilter, GetFromSession(this.StatusIDFromFilter)), false, false);
            }
            // Create the filter for StatusIDToFilter.
            if (MiscUtils.IsValueSelected(this.StatusIDToFilter))
            {
                wc.iAND(StatusTable.StatusID, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, MiscUtils.GetSelectedValue(this.StatusIDToFilter, GetFromSession(this.StatusIDToFilter)), false, false);
            }
            // Create the filter for StatusSearchArea.
            if (MiscUtils.IsValueSelected(this.StatusSearchArea))
            {
                // Leading and trailing "..." are stripped because FormatSuggestions adds them to
                // shortened suggestions, so choosing "...open..." searches for "open". The box
                // text itself is changed, so the stripped form is what the box shows and what is
                // saved to session.
                if(this.StatusSearchArea.Text.StartsWith("...")){
                    this.StatusSearchArea.Text = this.StatusSearchArea.Text.Substring(3,this.StatusSearchArea.Text.Length-3);
                }
                if(this.StatusSearchArea.Text.EndsWith("...")){
                    this.StatusSearchArea.Text = this.StatusSearchArea.Text.Substring(0,this.StatusSearchArea.Text.Length - 3);
                }
                // Checked again because removing the dots can leave the box without a value, as
                // with "..." alone.
                if (MiscUtils.IsValueSelected(this.StatusSearchArea))
                {
                    WhereClause searchTextWhereClause = new WhereClause();
                     
                    searchTextWhereClause.iOR(StatusTable.Status, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.StatusSearchArea, GetFromSession(this.StatusSearchArea)), true, false);
                    
                    wc.iAND(searchTextWhereClause);
                }
            }

            // If any filter is in use, return the where clause as it is.
            bool bAnyFiltersChanged = false;
            // Only the status list and the search box count here, whether set now or still in
            // session; the StatusID range boxes do not, so a range with no other filter still lets
            // the query-string record be chosen.
            if (MiscUtils.IsValueSelected(this.StatusFilter) || this.InSession(this.StatusFilter))
            {
                bAnyFiltersChanged = true;
            }
            if (MiscUtils.IsValueSelected(this.StatusSearchArea) || this.InSession(this.StatusSearchArea))
            {
                bAnyFiltersChanged = true;
            }
            if (bAnyFiltersChanged) { return wc; }

            // Otherwise select the record passed in the URL (if any).
            string pSelectedIdValue = this.Page.Request.QueryString["Status"];
            // A Status query-string value is also kept in Session["SelectedID"]. It may be an XML
            // key, from which the StatusID column value is taken, or a plain value compared to
            // StatusID as it is.
            if (pSelectedIdValue != null && pSelectedIdValue.Length > 0)
            {
                System.Web.HttpContext.Current.Session["SelectedID"] = pSelectedIdValue;

                if (KeyValue.IsXmlKey(pSelectedIdValue)) {
                    KeyValue pkVal = KeyValue.XmlToKey(pSelectedIdValue);
                    wc.iAND(StatusTable.StatusID,  BaseFilter.ComparisonOperator.EqualsTo, pkVal.GetColumnValue(StatusTable.StatusID).ToString());
                } else {
                    wc.iAND(StatusTable.StatusID,  BaseFilter.ComparisonOperator.EqualsTo, pSelectedIdValue);
                }

                return wc;
            }

            return wc;
        }
        /// <summary>
        /// Builds the clause for type-ahead calls, which read filter values straight from session
        /// instead of from the controls; each key is the session ID, the path stored under
        /// AppRelatvieVirtualPath and the value's name. For the StatusSearchArea source the search
        /// text adds a Contains match on Status, or with WordsStartingWithSearchString a
        /// Starts_With match OR a Contains match on the separators string followed by the text.
        /// </summary>
        public virtual WhereClause CreateWhereClause(string searchText,string fromSearchControl,string AutoTypeAheadSearch,string AutoTypeAheadWordSeparators)
        {
            StatusTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            string appPath = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];
            // Read the values directly from session

            string sessionValue = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + appPath + "StatusFilter_Ajax"];
            if (MiscUtils.IsValueSelected(sessionValue))
            {

                  // Here the status filter is one session value matched with EqualsTo, not the OR
                  // group the list-based overload builds.
                  wc.iAND(StatusTable.Status, BaseFilter.ComparisonOperator.EqualsTo, sessionValue, false, false);

            }

            sessionValue = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + appPath + "StatusIDFromFilter_Ajax"];
            if (MiscUtils.IsValueSelected(sessionValue))
            {

                  wc.iAND(StatusTable.StatusID, BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, sessionValue, false, false);

            }

            sessionValue = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + appPath + "StatusIDToFilter_Ajax"];
            if (MiscUtils.IsValueSelected(sessionValue))
            {

                  wc.iAND(StatusTable.StatusID, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, sessionValue, false, false);

            }

                    

            if(MiscUtils.IsValueSelected(searchText))
            {
                // Only calls naming StatusSearchArea as the source get a search clause; any other
                // source returns the session filters alone.
                if(fromSearchControl == "StatusSearchArea"){
                    // filterValue starts as the search text, has a leading or trailing "..." cut
                    // and is trimmed, so "...Open " becomes "Open".
                    string filterValue = searchText;
                    if(searchText.StartsWith("...")){
                        filterValue = searchText.Substring(3,searchText.Length-3);
                    }
                    if(searchText.EndsWith("...")){
                        filterValue = searchText.Substring(0,searchText.Length - 3);
                    }
                    filterValue = filterValue.Trim();
                    if (MiscUtils.IsValueSelected(searchText))
                    {
                        WhereClause searchTextWhereClause = new WhereClause();
                        if(StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring"))
                        {
                            searchTextWhereClause.iOR(StatusTable.Status, BaseFilter.ComparisonOperator.Starts_With,filterValue,true,false);
                            searchTextWhereClause.iOR(StatusTable.Status, BaseFilter.ComparisonOperator.Contains,AutoTypeAheadWordSeparators + filterValue,true,false);
                        }
                        else
                        {
                            searchTextWhereClause.iOR(StatusTable.Status, BaseFilter.ComparisonOperator.Contains,filterValue,true,false);
                        }
                        
                        wc.iAND(searchTextWhereClause);
                    }
                }
            }
            return wc;
        }
         /// <summary>
         /// Collects up to count suggestions for prefixText. Rows matching the type-ahead clause
         /// are read in pages of 100, at most 5 pages or 500 rows, stopping early once count
         /// suggestions exist or a page comes back short. Each Status value containing the prefix,
         /// ignoring case, goes through FormatSuggestions with a 50-character width, which adds it
         /// only if the prefix starts the value or follows a separator and the text is not already
         /// listed. The result is sorted.
         /// </summary>
         public virtual string [] GetAutoCompletionList_StatusSearchArea(string prefixText, int count)
        {
            ArrayList resultList = new ArrayList();
            ArrayList resultListExactBeginning = new ArrayList();
            int pageIndex = 0;
            WhereClause wc = CreateWhereClause(prefixText, "StatusSearchArea","WordsStartingWithSearchString","[^a-zA-Z0-9]");

            while (resultList.Count < count && pageIndex < 5) {
                testing.Business.StatusRecord [] recordsForAutoComplete = testing.Business.StatusTable.GetRecords(wc, null, pageIndex, 100);
                string resultItem = "";
                foreach (testing.Business.StatusRecord rec in recordsForAutoComplete)
                {
                    // The check inside the loop keeps the list from passing count mid-page; with
                    // count 10 the scan stops at the tenth suggestion added.
                    if (resultList.Count >= count)
                    {
                        break;
                    }
                    resultItem = rec.Format(StatusTable.Status);
                    if (StringUtils.InvariantUCase(resultItem).Contains(StringUtils.InvariantUCase(prefixText)))
                    {
                        Boolean added = this.FormatSuggestions(prefixText,resultItem,50,"AtBeginningOfMatchedString","WordsStartingWithSearchString","[^a-zA-Z0-9]",resultList);
                    }
                }
                // A page shorter than 100 rows is the last one, so no further query is made.
                if (recordsForAutoComplete.Length < 100)
                {
                    break;
                }
                pageIndex++;
            }

            resultList.Sort();
            string[] result = new string[resultList.Count];
            Array.Copy(resultList.ToArray(), result, resultList.Count);
            return result;
        }

        /// <summary>
        /// Decides whether resultItem matches prefixText and, if so, builds the text shown for it,
        /// cut to a window of about columnLength characters with "..." where text was removed, and
        /// adds it to resultList unless that exact text is already there. Returns true only when
        /// something was added. autoTypeAheadSearch decides where a match may start, and
        /// AutoTypeAheadDisplayFoundText decides which part of a long value is kept.
        /// </summary>
        public virtual Boolean FormatSuggestions(string prefixText,string resultItem,int columnLength,string AutoTypeAheadDisplayFoundText,string autoTypeAheadSearch,
        string AutoTypeAheadWordSeparators,ArrayList resultList)
        {
            int indexOfBeggining = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
            string resultItemDisplayed = null;
            bool matchFound = false;
            bool added = false;
            // For word-start search, a match not at position 0 must follow a separator. Example
            // with separators [^a-zA-Z0-9] and prefix "open": in "Not open" IndexOf gives 4, the
            // pattern matches " open" at 3, and since position 3 is a space that index is kept. In
            // "reopen" nothing matches, matchFound stays false and the item is not added.
            if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && indexOfBeggining != 0){
                Regex wordsSeparators = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText),RegexOptions.IgnoreCase);
                if(wordsSeparators.IsMatch(resultItem)){
                    indexOfBeggining = wordsSeparators.Match(resultItem).Index;
                    matchFound = true;
                }
                // When the separator found is not a space, the start moves back to the beginning
                // of the non-space run before it: in "Re-open" the first pattern matches "-open"
                // at 2, then \S* plus the pattern matches "Re-open" at 0, so the whole word is
                // shown.
                if(indexOfBeggining >= 0 && resultItem[indexOfBeggining].ToString() != " "){
                    Regex wordsSeparatorsBeforeString = new Regex(@"\S*".ToString() + AutoTypeAheadWordSeparators + Regex.Escape(prefixText),RegexOptions.IgnoreCase);
                    if(wordsSeparatorsBeforeString.IsMatch(resultItem)){
                        indexOfBeggining = wordsSeparatorsBeforeString.Match(resultItem).Index;
                        matchFound = true;
                    }

                }

            }
            // Past this test an item is used only if the prefix is at position 0, follows a
            // separator, or the mode is AnywhereInString.
            if(indexOfBeggining == 0 || matchFound || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")){
                
                if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring")){
                    Regex spacesBefore = new Regex(@"\S*".ToString() + Regex.Escape(prefixText),RegexOptions.IgnoreCase);
                    if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && spacesBefore.IsMatch(resultItem)){
                        indexOfBeggining = spacesBefore.Match(resultItem).Index;
                        matchFound = true;
                    }
                    // At-beginning display keeps the text from the match start. With columnLength
                    // 50, an 80-character value matched at 10 has 70 characters left, more than
                    // 50, so it becomes "..." plus 44 characters plus "...", 50 in all; matched at
                    // 0 it becomes its first 47 characters plus "..."; "Not open" matched at 3
                    // becomes "... open".
                    if(resultItem.Length - indexOfBeggining <= columnLength){
                        if(indexOfBeggining == 0){
                            resultItemDisplayed = resultItem;
                        }
                        else{
                            resultItemDisplayed = "..." + resultItem.Substring(indexOfBeggining,resultItem.Length - indexOfBeggining);
                        }
                    }
                    else{
                        if(indexOfBeggining == 0){
                            resultItemDisplayed = resultItem.Substring(indexOfBeggining,columnLength-3) + "...";
                        }
                        else{
                            resultItemDisplayed = "..." + resultItem.Substring(indexOfBeggining,columnLength-6) + "...";
                        }
                    }
                }
                else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring")){

                    // In-middle display centres the match. With columnLength 50, halfOfColumn is
                    // 25: an 80-character value matched at 40 with a 4-character prefix shows
                    // "..." plus characters 15 to 64 plus "..."; matched at 20 it shows the first
                    // 50 characters plus "..."; matched at 60, within the last 25, it shows "..."
                    // plus the last 50.
                    int halfOfColumn = columnLength/2;

                    if(resultItem.Length <= columnLength){
                        resultItemDisplayed = resultItem;
                    }
                    else{
                        if(indexOfBeggining + prefixText.Length == columnLength){
                            resultItemDisplayed = resultItem.Substring(0, columnLength) + "...";
                        }
                        else{
                            if(resultItem.Length - indexOfBeggining < (columnLength - halfOfColumn)){
                                resultItemDisplayed = "..." + resultItem.Substring(resultItem.Length - columnLength,columnLength);
                            }
                            else if(indexOfBeggining <= halfOfColumn){
                                resultItemDisplayed = resultItem.Substring(0,columnLength) + "...";
                            }
                            else {
                                resultItemDisplayed = "..." + resultItem.Substring(indexOfBeggining-halfOfColumn,columnLength) + "...";
                            }
                        }
                    }
                }
                else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring")){
                    // At-end display cuts after the word holding the match: the cut point is the
                    // first whitespace after the match start, or the end of the value. With
                    // columnLength 50, "Open item" matched at 0 finds the space at 4 and gives
                    // "Open..."; an 80-character value with no later space shows "..." plus its
                    // last 47 characters.
                    Regex spaceAfter = new Regex(@"\s",RegexOptions.IgnoreCase);
                    if(spaceAfter.IsMatch(resultItem,indexOfBeggining+1)){
                        indexOfBeggining = spaceAfter.Match(resultItem,indexOfBeggining+1).Index;
                    }
                    else{
                        indexOfBeggining = resultItem.Length;
                    }
                    if(indexOfBeggining > resultItem.Length){
                        indexOfBeggining = resultItem.Length;
                    }
                    if(indexOfBeggining <= columnLength){
                        if(indexOfBeggining == resultItem.Length){
                            resultItemDisplayed = resultItem.Substring(0,indexOfBeggining);
                        }
                        else{
                            resultItemDisplayed = resultItem.Substring(0,indexOfBeggining) + "...";
                        }
                    }
                    else{
                        if(indexOfBeggining == resultItem.Length){
                            resultItemDisplayed = "..." + resultItem.Substring(indexOfBeggining - (columnLength-3),columnLength-3);
                        }
                        else{
                            resultItemDisplayed = "..." + resultItem.Substring(indexOfBeggining - (columnLength-6),columnLength-6) + "...";
                        }
                        
                    }
                }
                // The shown text is then cut to the line holding the prefix: text from the first
                // line break at or after the prefix is dropped, keeping a trailing "..." if there
                // was one, and if the prefix is no longer in the text the search starts at 0.
                // Example: "Open\r\nnotes..." becomes "Open...".
                int indexOfFound = resultItemDisplayed.IndexOf(prefixText,StringComparison.InvariantCultureIgnoreCase);
                if(indexOfFound < 0) indexOfFound = 0;
                Regex endOfLine = new Regex(@"(\r\n|\n)",RegexOptions.IgnoreCase);
                int matchIndexAfterFound = -1;
                if(endOfLine.IsMatch(resultItemDisplayed,indexOfFound)){
                    matchIndexAfterFound = endOfLine.Match(resultItemDisplayed,indexOfFound).Index;
                }
                if(matchIndexAfterFound > -1){
                    if(resultItemDisplayed.EndsWith("...")){
                        resultItemDisplayed = resultItemDisplayed.Substring(0,matchIndexAfterFound) + "...";
                    }
                    else{
                        resultItemDisplayed = resultItemDisplayed.Substring(0,matchIndexAfterFound);
                    }
                }
                // A right-to-left search from the prefix finds the last line break before it, and
                // everything up to and including that break is dropped, keeping a leading "..." if
                // present. Example: "...notes\nopen" with prefix "open" becomes "...open".
                Regex endOfLineFromRight = new Regex(@"(\r\n|\n)",RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
                int matchIndexBeforeFound = -1;
                if(endOfLineFromRight.IsMatch(resultItemDisplayed,indexOfFound)){
                    matchIndexBeforeFound = endOfLineFromRight.Match(resultItemDisplayed,indexOfFound).Index;
                }
                if(matchIndexBeforeFound > -1){
                    if(resultItemDisplayed.StartsWith("...")){
                        resultItemDisplayed = "..." + resultItemDisplayed.Substring(matchIndexBeforeFound + endOfLineFromRight.Match(resultItemDisplayed,indexOfFound).Length);
                    }
                    else{
                        resultItemDisplayed = resultItemDisplayed.Substring(matchIndexBeforeFound + endOfLineFromRight.Match(resultItemDisplayed,indexOfFound).Length);
                    }
                }

                // Duplicates are skipped by exact text, so two rows that display the same way give
                // one suggestion.
                if(resultItemDisplayed != null && resultList.Contains(resultItemDisplayed) == false){
                    resultList.Add(resultItemDisplayed);
                    added = true;
                }
            }
            return added;
        }
        /// <summary>
        /// Refills StatusFilter from the Status column: up to maxItems values in ascending order,
        /// each shown in the column's format, while boolean columns keep the raw value. The given
        /// values are then re-selected and an All item with value --ANY-- is put first; if nothing
        /// is selected after that, All is selected.
        /// </summary>
        protected virtual void PopulateStatusFilter(ArrayList selectedValue, int maxItems)
        {
            // Setup the WHERE clause.
            WhereClause wc = new WhereClause();
              
            OrderBy orderBy = new OrderBy(false, true);

            orderBy.Add(StatusTable.Status, OrderByItem.OrderDir.Asc);

            // The empty WhereClause makes the list offer Status values from the whole table, not
            // only rows matching the other filters; DataBind passes 500 as the limit.
            string [] pkList = StatusTable.GetValues(StatusTable.Status, wc, orderBy, maxItems);
            
            StatusFilter.Items.Clear();
            
            foreach (string itemValue in pkList)
            {
                
                
                string newItemFormattedValue;
                if(StatusTable.Status.IsColumnValueTypeBoolean()){
                   newItemFormattedValue = itemValue;
                }
                else{
                  newItemFormattedValue = StatusTable.Status.Format(itemValue);
                }
                
                
                ListItem newItem = new ListItem(newItemFormattedValue, itemValue);
                StatusFilter.Items.Add(newItem);
            }

           MiscUtils.SetSelectedValue(StatusFilter, selectedValue);

           this.StatusFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "testing"), "--ANY--"));
             

            // Select "All" if no value was previously selected.
            if (this.StatusFilter.SelectedValue == null || this.StatusFilter.SelectedValue.Trim() == "")
            {
                this.StatusFilter.SelectedValue = "--ANY--";
            }
        }

             
       /// <summary>
       /// Builds the StatusID range and search-text conditions of CreateWhereClause without the
       /// status list's own selection and without the query-string fallback. Trimming the "..."
       /// markers changes the search box text, as in CreateWhereClause.
       /// </summary>
       public virtual WhereClause CreateWhereClause_StatusFilter()
        {
            WhereClause wc = new WhereClause();
            // Create the filter for StatusIDFromFilter.
            if (MiscUtils.IsValueSelected(this.StatusIDFromFilter))
            {
                wc.iAND(StatusTable.StatusID, BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, MiscUtils.GetSelectedValue(this.StatusIDFromFilter, GetFromSession(this.StatusIDFromFilter)), false, false);
            }
            // Create the filter for StatusIDToFilter.
            if (MiscUtils.IsValueSelected(this.StatusIDToFilter))
            {
                wc.iAND(StatusTable.StatusID, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, MiscUtils.GetSelectedValue(this.StatusIDToFilter, GetFromSession(this.StatusIDToFilter)), false, false);
            }
            // Create the filter for StatusSearchArea.
            if (MiscUtils.IsValueSelected(this.StatusSearchArea))
            {
                if(this.StatusSearchArea.Text.StartsWith("...")){
                    this.StatusSearchArea.Text = this.StatusSearchArea.Text.Substring(3,this.StatusSearchArea.Text.Length-3);
                }
                if(this.StatusSearchArea.Text.EndsWith("...")){
                    this.StatusSearchArea.Text = this.StatusSearchArea.Text.Substring(0,this.StatusSearchArea.Text.Length - 3);
                }
                if (MiscUtils.IsValueSelected(this.StatusSearchArea))
                {
                    WhereClause searchTextWhereClause = new WhereClause();
                    searchTextWhereClause.iOR(StatusTable.Status, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.StatusSearchArea, GetFromSession(this.StatusSearchArea)), true, false);
                    wc.iAND(searchTextWhereClause);
                }
            }
            
            return wc;
        }
        
        /// <summary>
        /// Builds the status selection and StatusID range conditions of CreateWhereClause without
        /// the search text. Like CreateWhereClause it deselects --ANY-- or --PLEASE_SELECT-- when
        /// another item is selected too, so calling it changes the list's selection state.
        /// </summary>
        public virtual WhereClause CreateWhereClause_StatusSearchArea()
        {
            WhereClause wc = new WhereClause();
            // Create the filter for StatusFilter.
            if (MiscUtils.IsValueSelected(this.StatusFilter))
            {
                WhereClause wcStatusFilter = new WhereClause();
                
                int selectedCount = 0;
                foreach (ListItem item in this.StatusFilter.Items)
                {
                    if (item.Selected) {
                        selectedCount++;
                    }
                }
                
                foreach (ListItem item in this.StatusFilter.Items)
                {
                    
                    if (item.Selected)
                    {
                        
                        if(item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--")
                        {
                            if(selectedCount > 1)
                            {
                                item.Selected = false;
                            }
                        }
                        
                    }
                    
                    if (item.Selected)
                    {
                        
                        wcStatusFilter.iOR(StatusTable.Status, BaseFilter.ComparisonOperator.EqualsTo, item.Value, false, false);
                    }
                }

                wc.iAND(wcStatusFilter);
            }
            // Create the filter for StatusIDFromFilter.
            if (MiscUtils.IsValueSelected(this.StatusIDFromFilter))
            {
                wc.iAND(StatusTable.StatusID, BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, MiscUtils.GetSelectedValue(this.StatusIDFromFilter, GetFromSession(this.StatusIDFromFilter)), false, false);
            }
            // Create the filter for StatusIDToFilter.
            if (MiscUtils.IsValueSelected(this.StatusIDToFilter))
            {
                wc.iAND(StatusTable.StatusID, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, MiscUtils.GetSelectedValue(this.StatusIDToFilter, GetFromSession(this.StatusIDToFilter)), false, false);
            }
            return wc;
        }

        /// <summary>
        /// Hook called by SaveData after the checksum test and before GetUIData; an exception
        /// thrown here stops the save and is shown as an alert by the calling click handler.
        /// </summary>
        public virtual void Validate()
        {
        }

        /// <summary>
        /// Deletes the row whose XML key RecordUniqueId holds and does nothing for a new record.
        /// The delete handler sets DataChanged and ResetData afterwards, so PreRender shows another
        /// matching record or a blank one.
        /// </summary>
        public virtual void Delete()
        {
            if (this.IsNewRecord) {
                return;
            }

            
            
            KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
            testing.Business.StatusTable.DeleteRecord(pk);
          
        }
    
        /// <summary>
        /// Runs after the click handlers, so one reload here covers every flag they set. When no
        /// handler set ErrorOnPage and the request is a refresh or DataChanged or ResetData is set,
        /// LoadData and DataBind run inside a transaction; any error becomes a script alert, and
        /// the transaction is ended either way. With no flag set the controls keep their posted
        /// values.
        /// </summary>
        private void Control_PreRender(object sender, EventArgs e)
        {
            try {
                DbUtils.StartTransaction();

                if (!Page.ErrorOnPage && (Page.IsPageRefresh || this.DataChanged || this.ResetData))
                {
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
            
        /// <summary>
        /// Writes the filters, sort order and page index to session for Control_Init to restore on
        /// a later first request. The status selection is stored as "$" before each value: Open and
        /// Closed give "$Open$Closed", and an empty selection gives an empty string.
        /// </summary>
        protected override void SaveControlsToSession()
        {
            // Save filter controls to values to session.
            base.SaveControlsToSession();
            ArrayList storeSelectedStatusFilter = MiscUtils.GetSelectedValueList(StatusFilter,null);

            string filterValueStatusFilter = "";
            
            if (storeSelectedStatusFilter != null)
            {
                foreach(string storeSelectedStatusFilter_Item in storeSelectedStatusFilter)
                {
                    filterValueStatusFilter = filterValueStatusFilter + "$" + storeSelectedStatusFilter_Item;
                }
            }
            this.SaveToSession(this.StatusFilter, filterValueStatusFilter);
            this.SaveToSession(this.StatusIDFromFilter, this.StatusIDFromFilter.Text);
            this.SaveToSession(this.StatusIDToFilter, this.StatusIDToFilter.Text);
            this.SaveToSession(this.StatusSearchArea, this.StatusSearchArea.Text);

            // Save table control properties to the session.
            if (this.CurrentSortOrder != null) {
                this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
            }
            this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
        }

        /// <summary>
        /// Stores the raw filter values under fixed names and the page's app-relative path, which
        /// the type-ahead overload of CreateWhereClause uses to build its session keys. Only
        /// StatusFilter.SelectedValue, the first selected item's value, is kept, so a multiple
        /// selection is reduced to one value.
        /// </summary>
        protected void SaveControlsToSession_Ajax()
        {
            SaveToSession("StatusFilter_Ajax", StatusFilter.SelectedValue);
            SaveToSession("StatusIDFromFilter_Ajax", this.StatusIDFromFilter.Text);
            SaveToSession("StatusIDToFilter_Ajax", this.StatusIDToFilter.Text);
            SaveToSession("StatusSearchArea_Ajax", this.StatusSearchArea.Text);
            //ajax save the AppRelatvieVirtualPath to the session
            HttpContext.Current.Session["AppRelatvieVirtualPath"] = Page.AppRelativeVirtualPath;
        }

        // Clear the filter controls and other session data related to this control.
        protected override void ClearControlsFromSession()
        {
            // Called at the end of Control_Init after the values were read back, so restored
            // filters and page index apply to one request; Order_By is not removed, so the sort
            // order outlives the other entries.
            base.ClearControlsFromSession();
            
            // Clear filter controls values from the session.
            this.RemoveFromSession(this.StatusFilter);
            this.RemoveFromSession(this.StatusIDFromFilter);
            this.RemoveFromSession(this.StatusIDToFilter);
            this.RemoveFromSession(this.StatusSearchArea);

            // Clear table properties from the session.
            this.RemoveFromSession(this, "Page_Index");
        }

        /// <summary>
        /// Restores the values written by SaveViewState. An empty CheckSum string is ignored, so
        /// after SaveData sets CheckSum to "" the next request starts with none and DataBind takes
        /// the record's current value. A missing sort order falls back to new OrderBy(true, true),
        /// replacing any order read from session in Control_Init.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            string checkSum = (string)this.ViewState["CheckSum"];
            if (checkSum != null && checkSum.Length > 0) this.CheckSum = checkSum;

            string isNewRecord = (string)ViewState["IsNewRecord"];
            if (isNewRecord != null && isNewRecord.Length > 0) {
                this.IsNewRecord = bool.Parse(isNewRecord);
            }

            string currentPageIndex = (string)ViewState["Page_Index"];
            if (currentPageIndex != null) {
                // int.Parse here and bool.Parse above read strings that SaveViewState wrote with
                // ToString, so the formats match.
                this.PageIndex = int.Parse(currentPageIndex);
            }

            string orderByStr = (string)ViewState["StatusRecordControl_OrderBy"];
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
        /// Values are stored as strings; DataChanged, ResetData, TotalPages and DisplayLastPage are
        /// not saved, so they start at their defaults on each request.
        /// </summary>
        protected override object SaveViewState()
        {
            ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
            ViewState["CheckSum"] = this.CheckSum;
            ViewState["Page_Index"] = this.PageIndex.ToString();
            if (this.CurrentSortOrder != null) {
                ViewState["StatusRecordControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
            }
            return (base.SaveViewState());
        }

        public virtual void SaveDataOnPage()
        {
            // Do not validate the page, otherwise the prev and next button won't work if the data is invalid.

            // Saving is only required if the page is not being refreshed due to browser back button or refresh button.
            if (!Page.IsPageRefresh) {
                // Errors from SaveData, such as the checksum test, reach the calling click handler
                // before it changes PageIndex; it rolls back and sets ErrorOnPage, so PreRender
                // does not reload and the same record stays shown.
                this.SaveData();
            }
        }
        
        /// <summary>
        /// Each pagination handler saves, changes PageIndex or DisplayLastPage, sets DataChanged so
        /// PreRender reloads, and commits; on error it rolls back, sets ErrorOnPage so PreRender
        /// skips the reload, and shows the message as an alert.
        /// </summary>
        public virtual void StatusPagination_FirstPage_Click(object sender, ImageClickEventArgs args)
        {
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
        
        public virtual void StatusPagination_LastPage_Click(object sender, ImageClickEventArgs args)
        {
            try {
                DbUtils.StartTransaction();
            
                this.SaveDataOnPage();
                // LoadData turns this flag into PageIndex = TotalPages - 1 once the match count is
                // known.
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
        
        public virtual void StatusPagination_NextPage_Click(object sender, ImageClickEventArgs args)
        {
            try {
                DbUtils.StartTransaction();
            
                this.SaveDataOnPage();
                // There is no upper check here; LoadData clamps an index past the last match back
                // to the last record.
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

        public virtual void StatusPagination_PageSizeButton_Click(object sender, EventArgs args)
        {
            try {
                DbUtils.StartTransaction();

                // The save is attempted only when a record key is held from an earlier request.
                if (this.RecordUniqueId != null)
                    this.SaveDataOnPage();
                this.DataChanged = true;
        
                // The typed page number is 1-based, so entering 3 gives PageIndex 2. Non-numeric
                // text makes Convert.ToInt32 throw, which the catch shows as an alert; a number
                // past the last match is clamped by LoadData.
                this.PageIndex = Convert.ToInt32(this.StatusPagination.CurrentPage.Text) - 1;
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
        
        public virtual void StatusPagination_PreviousPage_Click(object sender, ImageClickEventArgs args)
        {
            try {
                DbUtils.StartTransaction();

                this.SaveDataOnPage();
                // On the first page nothing changes and DataChanged stays false, so PreRender does
                // not reload unless another flag is set.
                if (this.PageIndex > 0)
                {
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

        protected virtual void StatusFilter_SelectedIndexChanged(object sender, EventArgs args)
        {
            // Changing the status selection marks the data changed, so PreRender reloads with the
            // new filter.
            this.DataChanged = true;
        }
          
        public virtual void StatusCopyButton_Click(object sender, ImageClickEventArgs args)
        {
            // The {PK} placeholder makes ModifyRedirectUrl require a record: with none it throws
            // Err:NoRecSelected, which the catch shows as an alert.
            string url = "../Status/AddStatusPage.aspx?Status={PK}";
            bool success = true;
            
            string redirectTo = null;
            // redirectTo is null, so redirectUrl is null and the CloseWindow branch below does not
            // run; on failure only the alert is shown.
            string redirectUrl = redirectTo
                   ;
            try {
                DbUtils.StartTransaction();

                url = this.ModifyRedirectUrl(url, "", false);
                url = Page.ModifyRedirectUrl(url, "", false);
                Page.CommitTransaction(sender);
            }
            catch (Exception ex) {
                Page.RollBackTransaction(sender);
                success = false;
                Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally {
                DbUtils.EndTransaction();
            }
            
            // The redirect comes after EndTransaction and outside the try, so it is neither rolled
            // back nor reported by the catch.
            if (success)
            {
                
                Page.ShouldSaveControlsToSession = true;
                Page.Response.Redirect(url);
                
            }
            else if (redirectUrl != null && success == false)
            {
                // In case there is an error, instead of closing the window.
                Page.ShouldSaveControlsToSession = true;
                Page.CloseWindow(true);
            }
        }
        /// <summary>
        /// GetRecord returns DataSource or the record for RecordUniqueId; with neither, the handler
        /// throws and the catch shows Err:NoRecSelected. A refresh resubmit skips the delete but
        /// still commits.
        /// </summary>
        public virtual void StatusDeleteButton_Click(object sender, ImageClickEventArgs args)
        {
            try {
                DbUtils.StartTransaction();

                if (!Page.IsPageRefresh)
                {
                    if (this.GetRecord() == null)
                    {
                        throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));
                    }
                    
                        this.Delete();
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
            
        public virtual void StatusNewButton_Click(object sender, ImageClickEventArgs args)
        {
            // Same flow as the copy button, but the URL has no placeholder, so ModifyRedirectUrl
            // does not demand a record.
            string url = "../Status/AddStatusPage.aspx";
            bool success = true;
            
            string redirectTo = null;
            string redirectUrl = redirectTo
                   ;
            try {
                DbUtils.StartTransaction();

                url = this.ModifyRedirectUrl(url, "", false);
                url = Page.ModifyRedirectUrl(url, "", false);
                Page.CommitTransaction(sender);
            }
            catch (Exception ex) {
                Page.RollBackTransaction(sender);
                success = false;
                Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally {
                DbUtils.EndTransaction();
            }
            
            if (success)
            {
                
                Page.ShouldSaveControlsToSession = true;
                Page.Response.Redirect(url);
                
            }
            else if (redirectUrl != null && success == false)
            {
                // In case there is an error, instead of closing the window.
                Page.ShouldSaveControlsToSession = true;
                Page.CloseWindow(true);
            }
        }
        public virtual void StatusRefreshButton_Click(object sender, ImageClickEventArgs args)
        {
            try {
                DbUtils.StartTransaction();

                // The control is found by the ID StatusRecordControl on the page and cast to the
                // StatusRecordControl subclass; setting its ResetData makes PreRender reload from
                // the database without changing filters or PageIndex.
                StatusRecordControl ctl = (StatusRecordControl)Page.FindControlRecursively("StatusRecordControl");
                ctl.ResetData = true;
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
        public virtual void StatusResetButton_Click(object sender, ImageClickEventArgs args)
        {
            try {
                DbUtils.StartTransaction();

                // Clear the panel
                StatusFilter.ClearSelection();
                // All filters and the shown record's key are cleared and DataChanged is set, so
                // PreRender reloads with no filter input; PageIndex is not reset, and LoadData
                // clamps it to the new matches.
                this.StatusIDFromFilter.Text = "";
                this.StatusIDToFilter.Text = "";
                this.StatusSearchArea.Text = "";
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
        public virtual void StatusSaveButton_Click(object sender, ImageClickEventArgs args)
        {
            try {
                DbUtils.StartTransaction();

                // Goes through SaveDataOnPage, so a refresh resubmit skips the save; SaveData
                // itself sets DataChanged and ResetData for the reload.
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

        public virtual void StatusFilterButton_Click(object sender, EventArgs args)
        {
            try {
                DbUtils.StartTransaction();

                // The filter and search buttons only set DataChanged; the filter values are read
                // from the controls when PreRender calls LoadData.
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
        public virtual void StatusSearchButton_Click(object sender, EventArgs args)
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

        
        /// <summary>
        /// True until DataBind sees a created record; kept in ViewState, and Delete does nothing
        /// while it is true.
        /// </summary>
        private bool _IsNewRecord = true;
        public virtual bool IsNewRecord
        {
            get {
                return this._IsNewRecord;
            }

            set {
                this._IsNewRecord = value;
            }
        }
        

        /// <summary>
        /// Set by handlers to ask PreRender for LoadData and DataBind; not kept between requests.
        /// </summary>
        public virtual bool DataChanged {
            get {
                return this._DataChanged; 
            }
            set {
                this._DataChanged = value; 
            }
        }
        private bool _DataChanged = false;

        /// <summary>
        /// Like DataChanged, makes PreRender reload; set after a save, a delete and a refresh.
        /// </summary>
        public virtual bool ResetData {
            get {
                return this._ResetData; 
            }
            set {
                this._ResetData = value; 
            }
        }
        private bool _ResetData = false;
        
        /// <summary>
        /// XML key of the shown record, kept directly in ViewState; SaveData, GetRecord and Delete
        /// use it to find the record again on a postback.
        /// </summary>
        public string RecordUniqueId
        {
            get
            {
               return (string)this.ViewState["BaseStatusRecordControl_Rec"];
            }
            set
            {
               this.ViewState["BaseStatusRecordControl_Rec"] = value;
            }
        }
        /// <summary>
        /// The record being shown or saved; set by LoadData or SaveData and not kept in ViewState,
        /// so on a postback it is null until one of them runs.
        /// </summary>
        public testing.Business.StatusRecord DataSource
        {
            get;
            set;
        }
        /// <summary>
        /// Checksum of the record as it was shown, compared by SaveData with the row's current
        /// value; carried across postbacks by SaveViewState and LoadViewState.
        /// </summary>
        private string _checkSum;

       public virtual string CheckSum {
            get {
                return _checkSum; 
            }
            set {
                _checkSum = value; 
            }
        }
        
        /// <summary>
        /// Count of matching records, which is also the page count; set only by LoadData.
        /// </summary>
        private int _TotalPages;
        public virtual int TotalPages {
            get {
                return this._TotalPages; 
            }
            set {
                this._TotalPages = value; 
            }
        }
        /// <summary>
        /// Zero-based index of the shown record among the matches; read from session in
        /// Control_Init and from ViewState on postbacks, changed by the pagination handlers and
        /// clamped by LoadData.
        /// </summary>
        private int _PageIndex;
        public virtual int PageIndex {
            get {
                return this._PageIndex; 
            }
            set {
                this._PageIndex = value; 
            }
        }

        /// <summary>
        /// Set by the Last page button; LoadData then moves PageIndex to the last match.
        /// </summary>
        private bool _DisplayLastPage = false;
        public virtual bool DisplayLastPage {
            get {
                return this._DisplayLastPage; 
            }
            set {
                this._DisplayLastPage = value; 
            }
        }



        /// <summary>
        /// Sort order used by LoadData, read from session in Control_Init or from ViewState on
        /// postbacks.
        /// </summary>
        BaseClasses.Data.OrderBy _CurrentSortOrder = null;
        public BaseClasses.Data.OrderBy CurrentSortOrder
        {
            get {
                return this._CurrentSortOrder; 
            }
            set {
                this._CurrentSortOrder = value; 
            }
        }
        
        // Controls
      
              
          
        public System.Web.UI.WebControls.TextBox Status
        {
            get
            {
                // Every control property searches the control tree by ID on each access instead of
                // caching the result, and the cast throws InvalidCastException if the control
                // found has another type.
                return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "Status");
            }
        }
          
        public System.Web.UI.WebControls.ImageButton StatusCopyButton
        {
            get
            {
                return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "StatusCopyButton");
            }
        }
          
        public System.Web.UI.WebControls.ImageButton StatusDeleteButton
        {
            get
            {
                return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "StatusDeleteButton");
            }
        }
          
        public System.Web.UI.WebControls.ListBox StatusFilter
        {
            get
            {
                return (System.Web.UI.WebControls.ListBox)MiscUtils.FindControlRecursively(this, "StatusFilter");
            }
        }
          
        public IThemeButton StatusFilterButton
        {
            get
            {
                return (IThemeButton)MiscUtils.FindControlRecursively(this, "StatusFilterButton");
            }
        }
          
        public System.Web.UI.WebControls.TextBox StatusID
        {
            get
            {
                return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "StatusID");
            }
        }
          
        public System.Web.UI.WebControls.TextBox StatusIDFromFilter
        {
            get
            {
                return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "StatusIDFromFilter");
            }
        }
          
        public System.Web.UI.WebControls.Literal StatusIDLabel
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "StatusIDLabel");
            }
        }
          
        public System.Web.UI.WebControls.Literal StatusIDLabel1
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "StatusIDLabel1");
            }
        }
          
        public System.Web.UI.WebControls.TextBox StatusIDToFilter
        {
            get
            {
                return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "StatusIDToFilter");
            }
        }
          
        public System.Web.UI.WebControls.Literal StatusLabel
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "StatusLabel");
            }
        }
          
        public System.Web.UI.WebControls.Literal StatusLabel1
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "StatusLabel1");
            }
        }
          
        public System.Web.UI.WebControls.ImageButton StatusNewButton
        {
            get
            {
                return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "StatusNewButton");
            }
        }
          
        public IPaginationShort StatusPagination
        {
            get
            {
                // The pagination control is used through IPaginationShort, whose page buttons
                // Control_Init wires and BindPaginationControls enables or disables.
                return (IPaginationShort)MiscUtils.FindControlRecursively(this, "StatusPagination");
            }
        }
          
        public System.Web.UI.WebControls.ImageButton StatusRefreshButton
        {
            get
            {
                return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "StatusRefreshButton");
            }
        }
          
        public System.Web.UI.WebControls.ImageButton StatusResetButton
        {
            get
            {
                return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "StatusResetButton");
            }
        }
          
        public System.Web.UI.WebControls.ImageButton StatusSaveButton
        {
            get
            {
                return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "StatusSaveButton");
            }
        }
          
        public System.Web.UI.WebControls.TextBox StatusSearchArea
        {
            get
            {
                return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "StatusSearchArea");
            }
        }
          
        public IThemeButton StatusSearchButton
        {
            get
            {
                return (IThemeButton)MiscUtils.FindControlRecursively(this, "StatusSearchButton");
            }
        }
          
        public System.Web.UI.WebControls.Literal StatusTitle
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "StatusTitle");
            }
        }
      

        /// <summary>
        /// Errors from GetRecord are ignored and treated as no record. A URL containing "{" needs a
        /// record and throws Err:NoRecSelected without one; otherwise the URL and the record, which
        /// may be null, go to the four-argument overload.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            testing.Business.StatusRecord rec = null;

        
        
            try {
                rec = this.GetRecord();
                
            }
            catch (Exception) {
            }
        
        
            
            // Check for a valid record.
            if (rec == null && url.IndexOf("{") >= 0) {
                throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));
            }
        
            return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
        }
        
        
        
        
        /// <summary>
        /// Returns DataSource when set; otherwise reads the record from the database by
        /// RecordUniqueId, or returns null when no key is stored.
        /// </summary>
        public testing.Business.StatusRecord GetRecord()
        {

            if (this.DataSource != null) {
                return this.DataSource;
            }

            if (this.RecordUniqueId != null)
            {
                return testing.Business.StatusTable.GetRecord(this.RecordUniqueId, true);
            }

        
        
            return null;
        }

        /// <summary>
        /// Hides the base Page property with a cast to BaseApplicationPage, giving this class the
        /// transaction, resource and redirect members it uses; the cast throws if the hosting page
        /// is of another type.
        /// </summary>
        public new BaseApplicationPage Page {
            get {
                return ((BaseApplicationPage)base.Page);
            }
        }
}

}
