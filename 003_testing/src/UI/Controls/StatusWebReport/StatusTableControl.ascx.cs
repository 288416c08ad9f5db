/*
 * Shows the rows of the Status table as an editable, paged list of row controls in a Repeater, and
 * turns type-ahead matches into short suggestion strings. The constructor hooks three page events:
 * Init restores sort order and paging from session and then clears those keys, Load stores the
 * page's app-relative path in session, and PreRender reloads and rebinds inside a database
 * transaction when the data is stale. LoadData builds the record array from a count and a paged
 * query, or from the rows' current UI values when blank rows are being added, and AddNewRecords
 * then puts new-record entries at its front. DataBind gives each repeater row the record at the
 * same position. Deletions can be deferred as a bracketed ID list kept in view state and carried
 * out later by SaveData.
 */
#region Using directives

using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses.Utils;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Data;
using testing.Business;

using testing;
using testing.UI;

#endregion

namespace testing.UI.Controls.StatusWebReport
{
	#region Section 1: Place your customizations here

    /// <summary>
    /// Table control for Status records; holds paging, sort, the record array and the
    /// deferred-deletion list, and builds its row controls through the StatusTableControlRepeater.
    /// </summary>
    public class BaseStatusTableControl : BaseApplicationTableControl
    {

        /// <summary>
        /// Hooks the handlers in lifecycle order: Init restores state, Load records the page path,
        /// PreRender reloads and binds once postback events have set DataChanged, ResetData or
        /// AddNewRecord.
        /// </summary>
        public BaseStatusTableControl()
        {
            // format initialization
            this.Init += new System.EventHandler(this.Control_Init);

            // ajax initialization
            this.Load += new System.EventHandler(this.Control_Load);
            this.PreRender += new System.EventHandler(this.Control_PreRender);
        }

        /// <summary>
        /// Runs before view state is loaded, so on a postback LoadViewState later overwrites the
        /// sort and paging values set here; the session values matter most on a fresh request.
        /// </summary>
        protected virtual void Control_Init(System.Object sender, System.EventArgs e)
        {
            if (InSession(this, "Order_By"))
            {
                this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
            }
            else
            {
                // Used when the session holds no saved sort order.
                this.CurrentSortOrder = new OrderBy(true, true);
            }

            // Defaults apply when the session has no value: page size 500 and the first page
            // (index 0).
            this.PageSize = Convert.ToInt32(GetFromSession(this, "Page_Size", "500"));
            this.PageIndex = Convert.ToInt32(GetFromSession(this, "Page_Index", "0"));

            // Removes the keys just read, so saved values are carried into one request only.
            ClearControlsFromSession();
        }

        protected virtual void Control_Load(System.Object sender, System.EventArgs e)
        {
            SaveControlsToSession_Ajax();
        }

        /// <summary>
        /// Fills DataSource with the records to show, then calls AddNewRecords so blank rows and
        /// unsaved new rows are placed at the front.
        /// </summary>
        public virtual void LoadData()
        {
            try
            {
                WhereClause wc = this.CreateWhereClause();
                // A where clause that says not to run the query yields an empty list, but
                // new-record rows are still added before returning.
                if (wc != null && wc.RunQuery == false)
                {
                    // initialize with blank dataset
                      ArrayList MyAL = new ArrayList(0);
                      this.DataSource = (StatusRecord[])(MyAL.ToArray(Type.GetType("testing.Business.StatusRecord")));
                    AddNewRecords();
                  return;
                }

                OrderBy orderBy = this.CreateOrderBy();

                // Runs before the count so an override can change PageSize, which the TotalRecords
                // setter uses to work out TotalPages.
                this.GetPageSize();
                
                this.TotalRecords = testing.Business.BaseStatusTable.GetRecordCount(wc);
                // Keeps PageIndex in range: for example 45 records at PageSize 20 gives TotalPages
                // 3, so a stored PageIndex of 5, or DisplayLastPage, gives index 2; with no
                // records TotalPages is 0 and the index becomes 0.
                if (this.TotalPages <= 0 || this.PageIndex < 0)
                {
                    this.PageIndex = 0;
                }
                else if (DisplayLastPage || (this.PageIndex >= this.TotalPages))
                {
                    this.PageIndex = this.TotalPages - 1;
                }

                // retrieve records
                if (TotalRecords <= 0) {
                    // no records are availible
                      ArrayList MyAL = new ArrayList(0);
                      this.DataSource = (StatusRecord[])(MyAL.ToArray(Type.GetType("testing.Business.StatusRecord")));
                    }
                else if (this.AddNewRecord > 0) {
                    // Insert records for new records...
                    ArrayList alist1 = new ArrayList(0);
               StatusTableControlRow[] recControls = this.GetRecordControls();
                  for (int i = 0; i < recControls.Length; i++) {
                      if (recControls[i].IsNewRecord == false) {
                          // Takes the row's stored record, then GetUIData copies the row's current
                          // input values onto it.
                          recControls[i].DataSource = recControls[i].GetRecord();
                          recControls[i].GetUIData();
                          alist1.Add(recControls[i].DataSource);
                        }
                    }
                  this.DataSource = (StatusRecord[])(alist1.ToArray(Type.GetType("testing.Business.StatusRecord")));
                      } else {
                          // Normal case: one page of records, by the where clause and sort order,
                          // with PageIndex zero-based.
                          this.DataSource = testing.Business.BaseStatusTable.GetRecords(wc, orderBy, PageIndex, PageSize);
                  }
                this.AddNewRecords();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Binds only the markup-level controls and the repeater; each row control binds its own
        /// fields in its own DataBind.
        /// </summary>
        public override void DataBind()
        {
            // This Control's DataBind is responsible for binding data to ONLY controls created in the 
            // aspx file and not to the dynamically created row contols.  Those are bound in their 
            // DataBind() methods. 
            base.DataBind();

            // When LoadData has not run in this request, pagination and rows are left as they are.
            if (this.DataSource == null)
                return;

            // Bind the pagination controls from the page level
            this.BindPaginationControls();

            Repeater recordList = (Repeater)FindControl("StatusTableControlRepeater");
            recordList.DataSource = this.DataSource;
            recordList.DataBind();

            // Now, enumerate all the rows and call data bind
            int rowIndex = 0;
            // Repeater items come out in the same order as the DataSource array, so rowIndex pairs
            // each row control with its record.
            foreach (RepeaterItem recordItem in recordList.Items)
            {
                testing.UI.Controls.StatusWebReport.StatusTableControlRow recControl = (testing.UI.Controls.StatusWebReport.StatusTableControlRow)recordItem.FindControl("StatusTableControlRow");
              recControl.DataSource = this.DataSource[rowIndex];
                recControl.DataBind();
                // Rows whose IDs are in the deferred-deletion list stay bound but are hidden until
                // SaveData deletes them.
                recControl.Visible = !this.InDeletedRecordIds(recControl);
                rowIndex++;
            }
        }

        /// <summary>
        /// Empty here; an override can bind paging buttons and labels from PageIndex, TotalPages
        /// and TotalRecords.
        /// </summary>
        protected virtual void BindPaginationControls()
        {
        }
        
        /// <summary>
        /// Carries out deferred deletions and saves the other rows; hidden rows that are not in the
        /// deletion list, such as new rows hidden by a deferred delete, are not saved.
        /// </summary>
        public virtual void SaveData()
        {
            foreach (testing.UI.Controls.StatusWebReport.StatusTableControlRow recCtl in this.GetRecordControls())
            {
                if (this.InDeletedRecordIds(recCtl))
                {
                    recCtl.Delete();
                }
                else
                {
                  if (recCtl.Visible)
                  {
                      recCtl.SaveData();
                  }
                }
            }
            // Both flags make Control_PreRender reload; ResetData also makes AddNewRecords skip
            // collecting unsaved new rows, since they have just been saved.
            this.DataChanged = true;
            this.ResetData = true;
        }

        /// <summary>
        /// Returns the stored sort order unchanged; this is the one spot to build a different sort.
        /// </summary>
        public virtual OrderBy CreateOrderBy()
        {
          return this.CurrentSortOrder;
        }
        
        /// <summary>
        /// Clears the shared StatusTable instance's inner filter and returns a where clause with no
        /// conditions added, so the count and the page cover the whole table.
        /// </summary>
        public virtual WhereClause CreateWhereClause()
        {
            testing.Business.StatusTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            
            return wc;
        }
  
        /// <summary>
        /// Type-ahead variant; the session path read here is the value Control_Load stores under
        /// the same key.
        /// </summary>
        public virtual WhereClause CreateWhereClause(String searchText, string fromSearchControl, String AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {
    
            testing.Business.StatusTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            string appRelativeVirtualPath = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];
           
            return wc;
        }

        /// <summary>
        /// Turns one matched value into a display string no longer than about columnLength, with
        /// "..." where text was cut, and adds it to resultList unless the list already has it.
        /// Returns true only when this call added an item.
        /// </summary>
        public virtual bool FormatSuggestions(String prefixText, String resultItem, int columnLength, String AutoTypeAheadDisplayFoundText, String autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList) {
            // Case-insensitive position of the typed text, or -1 when absent; for example "act" in
            // "Inactive" gives 2.
            int index = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText)); 
            String formattedResultItem = null;
            bool hasWordStartingWithSearchString = false;
            bool hasResult = false;

            // word starting with search string is true only if first condition holds for searching against string which matches words starting with search string.
            if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && index != 0) {
                Regex r1 = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                if (r1.IsMatch(resultItem)) {
                    // The match begins at the separator character, so index points at the
                    // separator, not at the typed text.
                    index = r1.Match(resultItem).Index; hasWordStartingWithSearchString = true;
                }
                // Index is -1 here only when the typed text was not found at all; otherwise, if
                // the char at index is not a space, r2 moves index back to the start of the run of
                // non-space chars that ends at the separator.
                if (index >= 0 && !resultItem[index].ToString().Equals(" ")) {
                    Regex r2 = new Regex("\\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                    if (r2.IsMatch(resultItem)) {
                        index = r2.Match(resultItem).Index;
                        hasWordStartingWithSearchString = true;
                    }
                }
            }
            // Goes on only when the text is at the start, begins a word, or any position is
            // allowed.
            if (index == 0 || hasWordStartingWithSearchString || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")) {
                // Shows text from the start of the matched word. Example with columnLength 10 and
                // "App" in "Pending Approval": in anywhere mode index moves to 8, the 8 remaining
                // chars fit, so the result is "...Approval".
                if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring")) {
                    Regex regex = new Regex("\\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                    if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && regex.IsMatch(resultItem)) {
                        index = regex.Match(resultItem).Index; 
                        hasWordStartingWithSearchString = true;
                    }
                    // result length is less than max column length means display string from match till end
                    if (resultItem.Length - index <= columnLength) {
                        if (index == 0)
                            formattedResultItem = resultItem;
                        else
                            formattedResultItem = "..." + resultItem.Substring(index, resultItem.Length - index);
                    } else {
                        // Too long: cut to columnLength chars counting the dots, either
                        // columnLength-3 chars plus "..." or "..." plus columnLength-6 chars plus
                        // "..."; columnLength must be at least 6 for the second length to be
                        // non-negative.
                        if (index == 0)
                            formattedResultItem = resultItem.Substring(index, columnLength - 3) + "...";
                        else
                            formattedResultItem = "..." + resultItem.Substring(index, columnLength - 6) + "...";
                    }

                } else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring")) {
                    // Centres the match in a window of columnLength chars. For columnLength 10
                    // (middleIndex 5), a 30-char value and a match at 12, the last branch shows
                    // "..." plus chars 7 to 16 plus "..."; a match within the last 5 chars shows
                    // the final 10 chars instead.
                    int middleIndex = columnLength / 2;
                    if (resultItem.Length <= columnLength) {
                        formattedResultItem = resultItem;
                    } else if ((index + prefixText.Length) == columnLength) {
                        formattedResultItem = resultItem.Substring(0, columnLength) + "...";
                    } else if (resultItem.Length - index < (columnLength - middleIndex)) {
                        formattedResultItem = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
                    } else if (index <= middleIndex) {
                        formattedResultItem = resultItem.Substring(0, columnLength) + "...";
                    } else {
                        formattedResultItem = "..." + resultItem.Substring(index - middleIndex, columnLength) + "...";
                    }

                } else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring")) {
                    // Shows text up to the end of the matched word: the next whitespace after
                    // index marks that end, or the end of the value when there is none.
                    Regex regex = new Regex("\\s", RegexOptions.IgnoreCase);
                    // Example: "fin" in "Awaiting final sign off" sits at 9; the next whitespace
                    // is at 14, so with columnLength 20 the result is "Awaiting final...".
                    if (regex.IsMatch(resultItem, index + 1)) {
                        index = regex.Match(resultItem, index + 1).Index;
                    } else {
                        index = resultItem.Length;
                    }

                    if (index > resultItem.Length) index = resultItem.Length;

                    // result length is less than max column length means display string from match till end
                    if (index <= columnLength) {
                        if (index == resultItem.Length) {
                            formattedResultItem = resultItem.Substring(0, index);
                        } else {
                            formattedResultItem = resultItem.Substring(0, index) + "...";
                        }
                    } else {
                        // Word end is past the window, so the window is the columnLength-3 or
                        // columnLength-6 chars ending at the word end, with dots in front.
                        if (index == resultItem.Length) {
                            formattedResultItem = "..." + resultItem.Substring(index - (columnLength - 3), columnLength - 3);
                        } else {
                            formattedResultItem = "..." + resultItem.Substring(index - (columnLength - 6), columnLength - 6) + "...";
                        }
                    }
                }

                // Finds the typed text again in the shortened string; 0 when it was cut away, so
                // the newline trimming below then works from the start.
                int initialIndex = formattedResultItem.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
                if (initialIndex < 0) initialIndex = 0;
                // if there is new line charactor then shorten the string to removes string in newline
                Regex r3 = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
                int indexOfNewLine = -1;
                // Cuts at the first line break at or after the match, so a multi-line value shows
                // only the matched line; a trailing "..." is kept.
                if (r3.IsMatch(formattedResultItem, initialIndex)) {
                    indexOfNewLine = r3.Match(formattedResultItem, initialIndex).Index;
                }
                if (indexOfNewLine > -1) {
                    if (formattedResultItem.EndsWith("...")) {
                        formattedResultItem = formattedResultItem.Substring(0, indexOfNewLine) + "...";
                    } else {
                        formattedResultItem = formattedResultItem.Substring(0, indexOfNewLine);
                    }
                }

                // finding the last new line charactor in the string, if the found index > substring length
                // chop off the string after (last index+ length of the newline characters)
                Regex r4 = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
                int indexOfLastNewLine = -1;
                if (r4.IsMatch(formattedResultItem, initialIndex)) {
                    indexOfLastNewLine = r4.Match(formattedResultItem, initialIndex).Index;
                }
                if (indexOfLastNewLine > -1) {
                    if (formattedResultItem.StartsWith("...")) {
                        formattedResultItem = "..." + formattedResultItem.Substring(indexOfLastNewLine + r4.Match(formattedResultItem, initialIndex).Length);
                    } else {
                        formattedResultItem = formattedResultItem.Substring(indexOfLastNewLine + r4.Match(formattedResultItem, initialIndex).Length);
                    }
                }
                // Duplicates are skipped, so the same display string is only listed once even when
                // several values shorten to it.
                if ((formattedResultItem != null) && (!resultList.Contains(formattedResultItem))) {
                    resultList.Add(formattedResultItem);
                    hasResult = true;
                }
            }
            return hasResult;
        }
  
        /// <summary>
        /// Empty here; LoadData calls it before counting so an override can set PageSize.
        /// </summary>
        protected virtual void GetPageSize()
        {
        }
        /// <summary>
        /// Puts new-record entries at the front of DataSource: first AddNewRecord blank records,
        /// then the new rows the user already filled in, then the loaded records. For example
        /// AddNewRecord 2, one filled new row and 3 loaded records give 6 entries in that order.
        /// </summary>
        protected virtual void AddNewRecords()
        {
            ArrayList newRecordList = new ArrayList();

            // Loop though all the record control and find all the records that need be inserted.
            if(!this.ResetData)
            {
                Repeater recordList = (Repeater)FindControl("StatusTableControlRepeater");
                foreach (RepeaterItem recordItem in recordList.Items)
                {
                    testing.UI.Controls.StatusWebReport.StatusTableControlRow recControl = (testing.UI.Controls.StatusWebReport.StatusTableControlRow)recordItem.FindControl("StatusTableControlRow");
                    // Hidden new rows were removed by a deferred delete and are left out.
                    if (recControl.Visible && recControl.IsNewRecord)
                    {
                        testing.Business.StatusRecord rec = new testing.Business.StatusRecord();
                        
                      // Empty text boxes are not parsed, leaving that field at the new record's
                      // initial value.
                      if (recControl.Status.Text != "") {
                          rec.Parse(recControl.Status.Text, testing.Business.StatusTable.Status);
                      }
                      if (recControl.StatusID.Text != "") {
                          rec.Parse(recControl.StatusID.Text, testing.Business.StatusTable.StatusID);
                      }
                      newRecordList.Add(rec);
                    }
                }
            }
            
            // Add any new record templates for  the user
            for (int i = 1; i <= this.AddNewRecord; i++)
            {
                // Inserting at 0 each time puts the blank templates ahead of the collected rows.
                newRecordList.Insert(0, new testing.Business.StatusRecord());
            }
            // Reset so the requested blank rows are added once and not again on the next reload.
            this.AddNewRecord = 0;

            if (newRecordList.Count > 0)
            {
                // Finally, add any new records to the DataSource.
                ArrayList finalList = new ArrayList(this.DataSource);
                finalList.InsertRange(0, newRecordList);

                this.DataSource = (StatusRecord[])finalList.ToArray(Type.GetType("testing.Business.StatusRecord"));
            }
        }

        /// <summary>
        /// Adds the row's ID as "[id]" to a comma-separated list, for example "[3],[17]"; new rows
        /// are skipped because they have no stored record to delete.
        /// </summary>
        public void AddToDeletedRecordIds(StatusTableControlRow rec)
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

        /// <summary>
        /// Bracketed search keeps ID 1 from matching inside "[11]"; a null or empty list means
        /// nothing is pending deletion.
        /// </summary>
        private bool InDeletedRecordIds(StatusTableControlRow rec)
        {
            if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0) {
                return false;
            }

            return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
        }

        private string _DeletedRecordIds = null;

        public string DeletedRecordIds
        { 
            get {
                return this._DeletedRecordIds;
            }
            set {
                this._DeletedRecordIds = value;
            }
        }

        /// <summary>
        /// Last step of each request: reloads and rebinds, inside one transaction, only when the
        /// page has no error and it is a page refresh or a postback set DataChanged or ResetData.
        /// </summary>
        private void Control_PreRender(object sender, System.EventArgs e)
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
                // Any failure in loading or binding is shown to the user as a script alert with
                // the exception message, not raised further.
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                // In the finally block, so the transaction is ended on both success and failure.
                DbUtils.EndTransaction();
            }
        }

        /// <summary>
        /// Stores sort, page index, page size and deferred deletions in session; Control_Init reads
        /// the sort and paging values on the next request and ClearControlsFromSession then removes
        /// all four keys.
        /// </summary>
        protected override void SaveControlsToSession()
        {
            base.SaveControlsToSession();

            // Save table control properties to the session
            if (this.CurrentSortOrder != null) {
                this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
            }
            this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
            this.SaveToSession(this, "Page_Size", this.PageSize.ToString());

            this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
        }

        protected void SaveControlsToSession_Ajax()
        {
            // Stores the current page path for the type-ahead CreateWhereClause overload, which
            // reads it back from session.
            HttpContext.Current.Session["AppRelatvieVirtualPath"] = this.Page.AppRelativeVirtualPath;
        }

        protected override void ClearControlsFromSession()
        {
            base.ClearControlsFromSession();

            // Clear table control properties from the session.
            this.RemoveFromSession(this, "Order_By");
            this.RemoveFromSession(this, "Page_Index");
            this.RemoveFromSession(this, "Page_Size");

            this.RemoveFromSession(this, "DeletedRecordIds");
        }

        /// <summary>
        /// Restores sort, paging and the deferred-deletion list on postback, after Control_Init, so
        /// these values override those read from session. With no saved sort the default OrderBy is
        /// used again.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);

            string orderByStr = (string)ViewState["StatusTableControl_OrderBy"];
            if (orderByStr != null && orderByStr.Length > 0) {
                CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
            }
            else {
                CurrentSortOrder = new OrderBy(true, true);
            }
            // SaveViewState stores these as ints, so the casts match; a missing key leaves the
            // value from Control_Init.
            if (ViewState["Page_Index"] != null)
                this.PageIndex = (int)ViewState["Page_Index"];
            if (ViewState["Page_Size"] != null)
                this.PageSize = (int)ViewState["Page_Size"];

            this.DeletedRecordIds = (string)this.ViewState["DeletedRecordIds"];
        }

        /// <summary>
        /// The values are written into ViewState before base.SaveViewState runs, so they are part
        /// of the saved state it returns.
        /// </summary>
        protected override object SaveViewState()
        {
            if (CurrentSortOrder != null) {
                ViewState["StatusTableControl_OrderBy"] = CurrentSortOrder.ToXmlString();
            }
            ViewState["Page_Index"] = this.PageIndex;
            ViewState["Page_Size"] = this.PageSize;

            ViewState["DeletedRecordIds"] = this.DeletedRecordIds;

            return base.SaveViewState();
        }

		// Properties

        private int _PageSize;
        public int PageSize
        {
            get {
                return this._PageSize;
            }
            set {
                this._PageSize = value;
            }
        }

        private int _PageIndex;
        public int PageIndex
        {
            get {
                return this._PageIndex;
            }
            set {
                this._PageIndex = value;
            }
        }
          
        private int _TotalRecords;
        public int TotalRecords
        {
            get {
                return this._TotalRecords;
            }
            // Setting the total also updates TotalPages by rounding up: 45 records at PageSize 20
            // gives 45/20 = 2.25, so 3 pages. With PageSize 0 or less, TotalPages keeps its
            // previous value.
            set {
                if (this.PageSize > 0)
                    this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
        
                this._TotalRecords = value;
            }
        }

        private int _TotalPages;
        public int TotalPages
        {
            get {
                return this._TotalPages;
            }
            set {
                this._TotalPages = value;
            }
        }
   

        private bool _DisplayLastPage;
        /// <summary>
        /// When true, LoadData moves to the last page whatever PageIndex holds.
        /// </summary>
        public bool DisplayLastPage
        {
            get {
                return this._DisplayLastPage;
            }
            set {
                this._DisplayLastPage = value;
            }
        }

        private bool _DataChanged = false;
        /// <summary>
        /// Set after a save or immediate delete; tells Control_PreRender to reload the data.
        /// </summary>
        public bool DataChanged
        {
            get {
                return this._DataChanged;
            }
            set {
                this._DataChanged = value;
            }
        }

        private bool _ResetData = false;
        /// <summary>
        /// Like DataChanged, and also makes AddNewRecords skip collecting unsaved new rows.
        /// </summary>
        public bool ResetData
        {
            get {
                return this._ResetData;
            }
            set {
                this._ResetData = value;
            }
        }

        private int _AddNewRecord = 0;
        /// <summary>
        /// Number of blank rows to add on the next LoadData; AddNewRecords sets it back to 0.
        /// </summary>
        public int AddNewRecord
        {
            get {
                return this._AddNewRecord;
            }
            set {
                this._AddNewRecord = value;
            }
        }
        
        private OrderBy _CurrentSortOrder = null ;
        public OrderBy CurrentSortOrder
        {
            get {
                return this._CurrentSortOrder;
            }
            set { 
                this._CurrentSortOrder = value;
            } 
        }

    private testing.Business.StatusRecord[] _DataSource = null;
        /// <summary>
        /// Records in display order, matching the repeater's rows by position; null until LoadData
        /// runs in this request.
        /// </summary>
        public testing.Business.StatusRecord[] DataSource
        {
            get {
                return this._DataSource;
            }
            set {
                this._DataSource = value;
            }
        }

        /// <summary>
        /// Looked up again on every access and not cached, since the control is found by ID under
        /// this control.
        /// </summary>
        public System.Web.UI.WebControls.Literal StatusIDLabel1 {
            get {
                return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "StatusIDLabel1")));
            }
        }

        public System.Web.UI.WebControls.Literal StatusLabel1 {
            get {
                return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "StatusLabel1")));
            }
        }

        public System.Web.UI.WebControls.Literal StatusTitle {
            get {
                return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "StatusTitle")));
            }
        }

        public System.Web.UI.WebControls.Label StatusTotalItems {
            get {
                return ((System.Web.UI.WebControls.Label)(MiscUtils.FindControlRecursively(this, "StatusTotalItems")));
            }
        }

    /// <summary>
    /// When the URL has parameters meant for this table, fills them from the first selected row's
    /// record. A URL with "{" placeholders and no selected row fails with a localized error; with
    /// no placeholders the overload gets a null record.
    /// </summary>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
      bool paramFound = AreAnyUrlParametersForMe(url, arg);

      if (paramFound) {
        testing.UI.Controls.StatusWebReport.StatusTableControlRow recCtl = this.GetSelectedRecordControl();
        if (recCtl == null && url.IndexOf("{") >= 0) {
              // No record has been selected
              throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));
        }

        testing.Business.StatusRecord rec = null;
        if (recCtl != null) {
          rec = recCtl.GetRecord();
        }
        return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
      }
      return url;
    }
        
    /// <summary>
    /// Returns the first selected row control, or null when the selection is empty.
    /// </summary>
    public testing.UI.Controls.StatusWebReport.StatusTableControlRow GetSelectedRecordControl()
    {

        testing.UI.Controls.StatusWebReport.StatusTableControlRow[] selectedControls = this.GetSelectedRecordControls();

        if (selectedControls.Length == 0) {
            return null;
        }
    
        return (testing.UI.Controls.StatusWebReport.StatusTableControlRow)selectedControls[0];
    
    }
 
    public testing.UI.Controls.StatusWebReport.StatusTableControlRow[] GetSelectedRecordControls()
    {

        ArrayList selectedList = new ArrayList(0);
        return (testing.UI.Controls.StatusWebReport.StatusTableControlRow[])(selectedList.ToArray(Type.GetType("testing.UI.Controls.StatusWebReport.StatusTableControlRow")));
    }

        /// <summary>
        /// With deferDeletion the rows are hidden and their IDs listed for SaveData to delete;
        /// otherwise each row is deleted now and a reload is flagged. An empty selection raises a
        /// localized error.
        /// </summary>
        public virtual void DeleteSelectedRecords(bool deferDeletion)
        {
            StatusTableControlRow[] recList = this.GetSelectedRecordControls();
            if (recList.Length == 0)
            {
                // Localization.
                throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));
            }

            foreach (testing.UI.Controls.StatusWebReport.StatusTableControlRow recCtl in recList)
            {
                if (deferDeletion)
                {
                    if (!recCtl.IsNewRecord)
                    {
                        this.AddToDeletedRecordIds(recCtl);
                    }
                    // Hiding also covers new rows, which are not listed; SaveData and
                    // AddNewRecords both skip hidden rows, so the row is dropped.
                    recCtl.Visible = false;

                }
                else {
                        recCtl.Delete();
                        this.DataChanged = true;
                        this.ResetData = true;
                }
            }
        }

        /// <summary>
        /// Returns one row control per repeater item, in display order.
        /// </summary>
        public StatusTableControlRow[] GetRecordControls()
        {
            ArrayList recCtls = new ArrayList();

            Repeater recordList = (Repeater)FindControl("StatusTableControlRepeater");

            foreach (RepeaterItem recordItem in recordList.Items)
            {
                testing.UI.Controls.StatusWebReport.StatusTableControlRow recCtl = (testing.UI.Controls.StatusWebReport.StatusTableControlRow)recordItem.FindControl("StatusTableControlRow");
                recCtls.Add(recCtl);
            }
            
            return (StatusTableControlRow[])(recCtls.ToArray(Type.GetType("testing.UI.Controls.StatusWebReport.StatusTableControlRow")));
        }

    /// <summary>
    /// Hides the base Page property with a cast to BaseApplicationPage, giving access to
    /// ErrorOnPage, IsPageRefresh and GetResourceValue.
    /// </summary>
    public new BaseApplicationPage Page
    {
        get {
            return ((BaseApplicationPage)(base.Page));
        }
    }

    }

	#endregion

  
	/// <summary>
	/// Adds nothing to BaseStatusTableControl; changes to this table's behaviour go in overrides of
	/// its virtual members here.
	/// </summary>
	public class StatusTableControl : BaseStatusTableControl
	{
        // The base class implements most of the functionality in a reusable manner.
        // Any changes to this inherited class may be lost in future code generations.
        // Please put any page logic here it will only be generated once.
	}
	
}
