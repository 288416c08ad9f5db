/*
 * Drives an editable, paged grid of TestResultsRecord rows rendered through the Repeater
 * "TestResultsTableControlRepeater", with one TestResultsTableControlRow per item. Init restores
 * sort, page size and page index from session and then removes those session entries; on postback,
 * view state is loaded afterwards and overrides them. PreRender runs after the click handlers, so
 * handlers only set flags such as DataChanged, ResetData, AddNewRecord or PageIndex, and PreRender
 * then calls LoadData and DataBind inside a database transaction. Deferred deletions are kept as
 * bracketed ids in DeletedRecordIds, which hides those rows until SaveData deletes them.
 * FormatSuggestions separately builds trimmed type-ahead suggestion text.
 */
#region "Using statements"    
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Data.Odbc;

using velnelio;

using Microsoft.VisualBasic;
using System.Collections.Generic;
using BaseClasses.Web.UI.WebControls;

using BaseClasses.Resources;
using ThinkSharp;


#endregion


namespace velnelio.UI.Controls.EditTestResultsTablePage
{
#region "Class BaseTestResultTableControl"

/// <summary>
/// Derived classes fill the empty hooks BindPaginationControls and GetPageSize and may override the
/// virtual query builders. Every row lookup goes through the child control
/// "TestResultsTableControlRow" of each repeater item.
/// </summary>
public class BaseTestResultsTableControl  : BaseApplicationTableControl
{
        /// <summary>
        /// Init restores state before Load runs. PreRender fires after the postback event handlers,
        /// so flags those handlers set take effect in the same request.
        /// </summary>
        public BaseTestResultsTableControl()
        {
            this.Init += new System.EventHandler(Control_Init);
            this.Load += new System.EventHandler(Control_Load);
            this.PreRender += new System.EventHandler(Control_PreRender);
        }

        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // An "Order_By" value saved in session takes priority. Otherwise a fresh OrderBy(true,
            // true) is used, so CurrentSortOrder is never left null here.
            if (this.InSession(this, "Order_By"))
            {
                this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
            }
            else
            {
                this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);
            }
            // Defaults are 10 rows per page and page 0. Convert.ToInt32 throws if the stored text
            // is not numeric.
            this.PageSize = System.Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));
            this.PageIndex = System.Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
            // Removes the keys just read, plus "DeletedRecordIds", so a session snapshot applies
            // to one request only.
            this.ClearControlsFromSession();
        }


        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
            // Stores the page path under "AppRelatvieVirtualPath", the same key the search
            // overload of CreateWhereClause reads back.
            this.SaveControlsToSession_Ajax();
        }

        /// <summary>
        /// Fills DataSource for the current page. It counts matches, clamps PageIndex into range,
        /// then either fetches one page or rebuilds from the rows already on screen. It always
        /// finishes through AddNewRecords, so unsaved and blank rows end up in front.
        /// </summary>
        public virtual void LoadData()
        {
            try
            {
                // A non-null clause whose RunQuery is false means no database query. The grid then
                // shows only the new rows that AddNewRecords supplies.
                BaseClasses.Data.WhereClause wc = this.CreateWhereClause();

                if (wc != null && !wc.RunQuery)
                {
                    // Initialize an empty array of records
                    ArrayList alist = new ArrayList(0);
                    // ToArray with the element type builds a typed array, which is what lets the
                    // cast to TestResultsRecord[] succeed.
                    this.DataSource = (velnelio.Business.TestResultsRecord[])(alist.ToArray(Type.GetType("velnelio.Business.TestResultsRecord")));

                    // This early-return path calls AddNewRecords itself, because it skips the call
                    // at the end of the method.
                    this.AddNewRecords();

                    return;
                }
                
                // Retrieve the order by columns
                BaseClasses.Data.OrderBy orderBy = this.CreateOrderBy();

                // Must run before TotalRecords is set, because the TotalRecords setter derives
                // TotalPages from the PageSize in effect at that moment.
                this.GetPageSize();

                // Example: 23 records with PageSize 10 gives TotalPages = ceil(2.3) = 3. If
                // PageSize is 0, TotalPages is not recomputed and keeps its previous value.
                this.TotalRecords = velnelio.Business.BaseTestResultsTable.GetRecordCount(wc);
                // With TotalPages 3, a PageIndex of 5 (for instance after Next on the last page)
                // becomes 2, and DisplayLastPage also forces 2. With no records, TotalPages is 0
                // and the index falls back to 0.
                if (this.TotalPages <= 0 || this.PageIndex < 0)
                {
                    // Covers an empty result and a negative index, such as a typed page number of
                    // 0 that became -1.
                    this.PageIndex = 0;
                }
                else if ((this.DisplayLastPage) || (this.PageIndex >= this.TotalPages))
                {
                    this.PageIndex = this.TotalPages - 1;
                }

                // An empty array rather than null, so that DataBind still runs and shows zero rows
                // plus any new ones.
                if (this.TotalRecords <= 0)
                {
                    // Initialize an empty array of records
                    ArrayList alist = new ArrayList(0);
                    this.DataSource = (velnelio.Business.TestResultsRecord[])(alist.ToArray(Type.GetType("velnelio.Business.TestResultsRecord")));
                }
                else if (this.AddNewRecord > 0)
                {
                
                    ArrayList recList = new ArrayList(0);
                    foreach (velnelio.UI.Controls.EditTestResultsTablePage.TestResultsTableControlRow recCtl in this.GetRecordControls())
                    {
                        // New rows are skipped here because AddNewRecords rebuilds them from the
                        // repeater.
                        if (!recCtl.IsNewRecord)
                        {
                            recCtl.DataSource = recCtl.GetRecord();
                            // Runs after GetRecord so the row's posted UI values are applied onto
                            // the freshly read record.
                            recCtl.GetUIData();
                        
                            recList.Add(recCtl.DataSource);
                        }
                    }
                    this.DataSource = (velnelio.Business.TestResultsRecord[])(recList.ToArray(Type.GetType("velnelio.Business.TestResultsRecord")));
                }
                else
                {
                    // Retrieve the records and set the table DataSource.
                    // Only PageSize records are fetched starting at PageIndex (zero based).
                    
                    this.DataSource = velnelio.Business.BaseTestResultsTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
                }

                // Puts any unsaved and requested blank rows in front of the records just loaded.
                AddNewRecords();
                
            }
            catch (Exception ex)
            {
                // Exceptions reach the caller. Control_PreRender turns them into a script alert.
                throw ex;
            }
        }

        /// <summary>
        /// Builds one row control per DataSource entry and binds each one. It returns early when
        /// LoadData has not produced a DataSource.
        /// </summary>
        public override void DataBind()
        {
            base.DataBind();
            if (this.DataSource == null)
            {
                return;
            }
            
            // Pagination is bound before the rows, using the PageIndex, TotalPages and
            // TotalRecords values that LoadData left.
            this.BindPaginationControls();

            // 
            // Iterate through each record in the DataSource and populate a new TestResultsTableControlRow
            // 

            System.Web.UI.WebControls.Repeater rep = ((System.Web.UI.WebControls.Repeater)(this.FindControl("TestResultsTableControlRepeater")));

            // 
            // Set the repeater's datasource
            // 
            rep.DataSource = this.DataSource;
            // Binding the repeater creates one item per record. This keeps rep.Items in the same
            // order as DataSource, which the index loop below depends on.
            rep.DataBind();

            int index = 0;
            foreach (RepeaterItem repItem in rep.Items)
            {
                // 
                // Load the record into the row control.
                // 
                velnelio.UI.Controls.EditTestResultsTablePage.TestResultsTableControlRow recControl = ((velnelio.UI.Controls.EditTestResultsTablePage.TestResultsTableControlRow)(repItem.FindControl("TestResultsTableControlRow")));
                // Items and records are paired by position. A row whose id is in DeletedRecordIds
                // is bound but hidden, so a deferred deletion stays invisible across reloads.
                recControl.DataSource = this.DataSource[index];

                // 
                // DataBind the row control.  This will fill all the column values
                // defined for the row
                // 
                recControl.DataBind();
                
                 // Hide row controls which are marked for deletion
                recControl.Visible = !this.InDeletedRecordIds(recControl);               

                index += 1;
            }
        }

        /// <summary>
        /// Empty hook. The derived grid overrides it to set the pager buttons and page texts.
        /// </summary>
        protected virtual void BindPaginationControls()
        {
        }

        /// <summary>
        /// Rows whose ids are in DeletedRecordIds are deleted, and every other visible row is
        /// saved. Hidden rows not in the list, such as new rows removed with deferred deletion, are
        /// neither saved nor deleted, so they disappear on the next reload.
        /// </summary>
        public virtual void SaveData()
        {
            foreach (velnelio.UI.Controls.EditTestResultsTablePage.TestResultsTableControlRow recCtl in this.GetRecordControls())
            {
                if (this.InDeletedRecordIds(recCtl))
                {
                    recCtl.Delete();
                }
                else if (recCtl.Visible)
                {
                    recCtl.SaveData();
                }
            }
            // DataChanged makes PreRender reload. ResetData makes AddNewRecords skip rebuilding
            // unsaved rows from the repeater, so the grid reflects only stored data.
            this.DataChanged = true;
            this.ResetData = true;
        }

        /// <summary>
        /// Returns the CurrentSortOrder instance itself, not a copy, so changes made to it also
        /// change the control's sort state.
        /// </summary>
        public virtual BaseClasses.Data.OrderBy CreateOrderBy()
        {
            // 
            // Start with the column(s) set by user action (if any)
            // 
            BaseClasses.Data.OrderBy orderBy = this.CurrentSortOrder;
            
            
            return orderBy;
        }

        public virtual BaseClasses.Data.WhereClause CreateWhereClause()
        {
            // Clears the InnerFilter on the shared TestResultsTable.Instance before building a
            // clause, so a filter set earlier on that instance does not narrow this grid's count
            // and fetch.
            velnelio.Business.TestResultsTable.Instance.InnerFilter = null;
            // Adds no conditions to the clause. Both GetRecordCount and GetRecords receive this
            // object.
            BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();
            
            return wc;
        }


        /// <summary>
        /// Search variant. It resets the filter the same way and returns an empty clause whatever
        /// the arguments are.
        /// </summary>
        public virtual BaseClasses.Data.WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {
                velnelio.Business.TestResultsTable.Instance.InnerFilter = null;
                BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();

                // Reads the path that SaveControlsToSession_Ajax stored under the same key.
                string appRelativeVirtualPath = (string)System.Web.HttpContext.Current.Session["AppRelatvieVirtualPath"];


                
                return wc;
        }

        /// <summary>
        /// Returns true only when a new suggestion string was added to resultList; an identical
        /// string already in the list is not added twice. Matching of the prefix is
        /// case-insensitive throughout. autoTypeAheadSearch selects where a match may start, and
        /// AutoTypeAheadDisplayFoundText selects how the text is cut to columnLength.
        /// </summary>
        public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
        {
            // FormatSuggestions() is used to provide as-you-type suggestions.
           
            bool isValidSuggestion = false;
            
            // Position of the prefix in resultItem, or -1 when it does not occur. A value of 0
            // means the item starts with the prefix and is accepted in every mode.
            int searchResult = BaseClasses.Utils.StringUtils.InvariantLCase(resultItem).IndexOf(BaseClasses.Utils.StringUtils.InvariantLCase(prefixText));
            string suggestWord = null;
            bool isBeginningOfWord = false;

            // In the words-starting mode, a match that is not at position 0 has to be found again
            // as a separator followed by the prefix.
            if ((BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals(BaseClasses.Utils.StringUtils.InvariantLCase("WordsStartingWithSearchString"))) && (searchResult != 0))
            {
                // AutoTypeAheadWordSeparators is used as regex pattern text and prefixText is
                // matched literally. The match index points at the separator, not at the prefix.
                System.Text.RegularExpressions.Regex prefixWordRegEx = new System.Text.RegularExpressions.Regex(AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (prefixWordRegEx.IsMatch(resultItem))
                {
                    searchResult = prefixWordRegEx.Match(resultItem).Index;
                    isBeginningOfWord = true;
                }
                // Guards against -1 before indexing. If the character at the position is not a
                // space, the match is widened back over the non-space run. Example with a
                // separator pattern of "[-]", item "abc-def" and prefix "de": the first regex
                // gives 3, "-" is not a space, and \S*[-]de matches from 0, so searchResult
                // becomes 0.
                if (searchResult >= 0 && resultItem[searchResult].ToString() != " ")
                {
                    System.Text.RegularExpressions.Regex prefixStartRegEx = new System.Text.RegularExpressions.Regex(@"\S*" + AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    if (prefixStartRegEx.IsMatch(resultItem))
                    {
                        searchResult = prefixStartRegEx.Match(resultItem).Index;
                        isBeginningOfWord = true;
                    }
                }
            }
            // Accepts the item when the prefix is at the start, at a word start, or anywhere when
            // the mode is AnywhereInString. Otherwise nothing is added and false is returned.
            if ((searchResult == 0) || isBeginningOfWord || BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals(BaseClasses.Utils.StringUtils.InvariantLCase("AnywhereInString")))
            {
                // Shows text from the matched word onward, marking cut text with "...".
                if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals(BaseClasses.Utils.StringUtils.InvariantLCase("AtBeginningOfMatchedString")))
                {
                    System.Text.RegularExpressions.Regex suggestSearchNoSpaceRegEx = new System.Text.RegularExpressions.Regex(@"\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    if ((BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals(BaseClasses.Utils.StringUtils.InvariantLCase("AnywhereInString"))) && (suggestSearchNoSpaceRegEx.IsMatch(resultItem)))
                    {
                        // Moves back to the start of the non-space run holding the prefix.
                        // Example: "red apple" with prefix "pl" moves from 6 to 4, the start of
                        // "apple".
                        searchResult = suggestSearchNoSpaceRegEx.Match(resultItem).Index;
                        isBeginningOfWord = true;
                    }

                    // Example with columnLength 20 and a 30-character item. Start 12 leaves 18
                    // characters, so the result is "..." plus those 18. Start 0 gives the first 17
                    // characters plus "...". Start 5 gives "..." plus 14 characters plus "...".
                    if ((resultItem.Length - searchResult) <= columnLength)
                    {
                        if (searchResult == 0)
                        {
                            suggestWord = resultItem;
                        }
                        else
                        {
                            suggestWord = "..." + resultItem.Substring(searchResult, resultItem.Length - searchResult);
                        }
                    }
                    else
                    {
                        if (searchResult == 0)
                        {
                            // Needs columnLength of at least 3 here, and at least 6 on the next
                            // branch, or Substring gets a negative length.
                            suggestWord = resultItem.Substring(searchResult, columnLength - 3) + "...";
                        }
                        else
                        {
                            suggestWord = "..." + resultItem.Substring(searchResult, columnLength - 6) + "...";
                        }
                    }
                }
                else if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals(BaseClasses.Utils.StringUtils.InvariantLCase("InMiddleOfMatchedString")))
                {
                    // Tries to keep the match near the middle of a columnLength window. Example:
                    // columnLength 20, so middle is 10; a 50-character item with the match at 30
                    // gives "..." plus characters 20 to 39 plus "...".
                    int middleOfColumn = columnLength / 2;
                    if (resultItem.Length <= columnLength)
                    {
                        suggestWord = resultItem;
                    }
                    else if ((searchResult + prefixText.Length) == columnLength)
                    {
                        suggestWord = resultItem.Substring(0, columnLength) + "...";
                    }
                    else if ((resultItem.Length - searchResult) < (columnLength - middleOfColumn))
                    {
                        suggestWord = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
                    }
                    else if (searchResult <= middleOfColumn)
                    {
                        suggestWord = resultItem.Substring(0, columnLength) + "...";
                    }
                    else
                    {
                        suggestWord = "..." + resultItem.Substring(searchResult - middleOfColumn, columnLength) + "...";
                    }
                }
                else if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals(BaseClasses.Utils.StringUtils.InvariantLCase("AtEndOfMatchedString")))
                {
                    // Extends the cut point to the first whitespace after the match start, so the
                    // matched word is shown whole. Example: "big red apple" with prefix "re" at 4
                    // finds the space at 7, giving "big red..." when columnLength is 20.
                    System.Text.RegularExpressions.Regex spaceRegEx = new System.Text.RegularExpressions.Regex(@"\s", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    if (spaceRegEx.IsMatch(resultItem, searchResult + 1))
                    {
                        searchResult = spaceRegEx.Match(resultItem, searchResult + 1).Index;
                    }
                    else
                    {
                        searchResult = resultItem.Length;
                    }
                    // Keeps the cut point within the string before it is used as a length.
                    if (searchResult > resultItem.Length)
                    {
                        searchResult = resultItem.Length;
                    }
                    if (searchResult <= columnLength)
                    {
                        if (searchResult == resultItem.Length)
                        {
                            suggestWord = resultItem.Substring(0, searchResult);
                        }
                        else
                        {
                            suggestWord = resultItem.Substring(0, searchResult) + "...";
                        }
                    }
                    else
                    {
                        // Keeps the last columnLength - 3 (or - 6) characters before the cut
                        // point. Example: cut point 30 on a 30-character item with columnLength 20
                        // gives "..." plus characters 13 to 29.
                        if (searchResult == resultItem.Length)
                        {
                            suggestWord = "..." + resultItem.Substring(searchResult - (columnLength - 3), columnLength - 3);
                        }
                        else
                        {
                            suggestWord = "..." + resultItem.Substring(searchResult - (columnLength - 6), columnLength - 6) + "...";
                        }
                    }
                }
                // Finds the prefix again in the trimmed text. It falls back to 0 when trimming
                // removed the prefix, so the newline cuts below still have a start point.
                int searchMatch = suggestWord.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
                if (searchMatch < 0) searchMatch = 0;
                System.Text.RegularExpressions.Regex newLineRegEx = new System.Text.RegularExpressions.Regex(@"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                int newLineFromLeft = -1;
                // Cuts at the first line break at or after the match, keeping a trailing "..." if
                // the text had one, so a multi-line value yields a single line.
                if (newLineRegEx.IsMatch(suggestWord, searchMatch))
                {
                    newLineFromLeft = newLineRegEx.Match(suggestWord, searchMatch).Index;
                }
                if (newLineFromLeft > -1)
                {
                    if (suggestWord.EndsWith("..."))
                    {
                        suggestWord = suggestWord.Substring(0, newLineFromLeft) + @"...";
                    }
                    else
                    {
                        suggestWord = suggestWord.Substring(0, newLineFromLeft);
                    }
                }
                // The right-to-left search from searchMatch finds the last line break before the
                // match. Example: "line one\nline two" with prefix "two" finds "\n" at 8, and the
                // result becomes "line two".
                System.Text.RegularExpressions.Regex newLineRegExRL = new System.Text.RegularExpressions.Regex(@"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft);
                int newLineFromRight = -1;
                if (newLineRegExRL.IsMatch(suggestWord, searchMatch))
                {
                    newLineFromRight = newLineRegExRL.Match(suggestWord, searchMatch).Index;
                }
                if (newLineFromRight > -1)
                {
                    if (suggestWord.StartsWith("..."))
                    {
                        suggestWord = @"..." + suggestWord.Substring(newLineFromRight + newLineRegExRL.Match(suggestWord, searchMatch).Length);
                    }
                    else
                    {
                        suggestWord = suggestWord.Substring(newLineFromRight + newLineRegExRL.Match(suggestWord, searchMatch).Length);
                    }
                }

                // Rejects a suggestion already in resultList, so two items that trim to the same
                // text produce one entry.
                if ((suggestWord != null) && !resultList.Contains(suggestWord))
                {
                    resultList.Add(suggestWord);
                    isValidSuggestion = true;
                }
            }
            return isValidSuggestion;
        }


        /// <summary>
        /// Empty hook, called by LoadData just before the record count is taken.
        /// </summary>
        protected virtual void GetPageSize()
        {
        }

        /// <summary>
        /// Builds the list of rows without stored ids and puts them ahead of DataSource. Order:
        /// requested blanks first, then unsaved rows in repeater order, then loaded records.
        /// Example: two visible unsaved rows and AddNewRecord 1 give [blank, u1, u2, loaded...].
        /// </summary>
        protected virtual void AddNewRecords()
        {
            ArrayList newRecordList = new ArrayList();
            
            // Loop though all the record controls and if the record control
            // does not have a unqiue record id set, then create a record
            // and add to the list.
            if (!this.ResetData)
            {
                // The repeater still holds the items from the previous request at this point,
                // because DataBind runs after LoadData.
                System.Web.UI.WebControls.Repeater rep = ((System.Web.UI.WebControls.Repeater)(this.FindControl("TestResultsTableControlRepeater")));
                
                foreach (RepeaterItem repItem in rep.Items)
                {
                    velnelio.UI.Controls.EditTestResultsTablePage.TestResultsTableControlRow recControl = ((velnelio.UI.Controls.EditTestResultsTablePage.TestResultsTableControlRow)(repItem.FindControl("TestResultsTableControlRow")));

                    // Hidden new rows were removed by deferred deletion and are dropped here.
                    if (recControl.Visible && recControl.IsNewRecord)
                    {
                        velnelio.Business.TestResultsRecord rec = new velnelio.Business.TestResultsRecord();
                        // Only the TestResult value typed into an unsaved row is copied into its
                        // rebuilt record. An empty box leaves the field unset.
                        if (recControl.TestResult.Text != "") 
                            rec.Parse(recControl.TestResult.Text, velnelio.Business.TestResultsTable.TestResult);
                        
                        newRecordList.Add(rec);
                    }
                }
            }

            // Add any new record to the list.
            for (int count = 1; count <= this.AddNewRecord; count++)
            {
                newRecordList.Insert(0, new velnelio.Business.TestResultsRecord());
            }
            // Resets the request so the next reload does not add the blanks again.
            this.AddNewRecord = 0;

            // Finally , add any new records to the DataSource.
            if (newRecordList.Count > 0)
            {
                // Requires DataSource to be non-null. LoadData sets it on every path before
                // calling this method.
                ArrayList finalList = new ArrayList(this.DataSource);
                finalList.InsertRange(0, newRecordList);

                this.DataSource = (velnelio.Business.TestResultsRecord[])(finalList.ToArray(Type.GetType("velnelio.Business.TestResultsRecord")));
            }
        }



        /// <summary>
        /// Ignores new rows, which have no stored id to delete. Ids are comma-joined in brackets,
        /// for example "[5],[12]".
        /// </summary>
        public void AddToDeletedRecordIds(velnelio.UI.Controls.EditTestResultsTablePage.TestResultsTableControlRow rec)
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
        /// Brackets make the test exact, so id 1 searched as "[1]" does not match inside "[12]".
        /// </summary>
        private bool InDeletedRecordIds(velnelio.UI.Controls.EditTestResultsTablePage.TestResultsTableControlRow rec)
        {
            if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
            {
                return false;
            }

            return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
        }

        /// <summary>
        /// Pending deferred deletions. Kept in view state across postbacks, read by DataBind to
        /// hide rows and by SaveData to delete them.
        /// </summary>
        public string DeletedRecordIds
        {
            get
            {
                return _DeletedRecordIds;
            }
            set
            {
                _DeletedRecordIds = value;
            }
        }
        private string _DeletedRecordIds;
        

        /// <summary>
        /// The reload runs inside a transaction that is always ended in finally. Load errors are
        /// shown as a script alert instead of propagating. When ErrorOnPage is set, the rows are
        /// not rebound.
        /// </summary>
        private void Control_PreRender(object sender, System.EventArgs e)
        {
            try
            {
                BaseClasses.Utils.DbUtils.StartTransaction();

                // IsPageRefresh, DataChanged or ResetData triggers the reload. A plain postback
                // without these keeps the existing rows.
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
                BaseClasses.Utils.DbUtils.EndTransaction();
            }
        }
        /// <summary>
        /// Writes the sort, paging and deletion state under the keys Control_Init reads and
        /// ClearControlsFromSession removes. Control_Init reads back only the first three.
        /// </summary>
        protected override void SaveControlsToSession()
        {
            base.SaveControlsToSession();

            // 
            // Save the current sort order
            // 
            if (this.CurrentSortOrder != null)
            {
                this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
            }

            // Save page index
            this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());

            // Save page size
            this.SaveToSession(this, "Page_Size", this.PageSize.ToString());

            this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
        }

        protected void SaveControlsToSession_Ajax()
        {
            // The key is spelled exactly as the search overload of CreateWhereClause reads it, so
            // both places must change together.
            System.Web.HttpContext.Current.Session["AppRelatvieVirtualPath"] = Page.AppRelativeVirtualPath;

        }

        protected override void ClearControlsFromSession()
        {
            base.ClearControlsFromSession();

            // 
            // Clear the current sort
            // 
            this.RemoveFromSession(this, "Order_By");
            this.RemoveFromSession(this, "Page_Index");
            this.RemoveFromSession(this, "Page_Size");            
            this.RemoveFromSession(this, "DeletedRecordIds");
        }

        /// <summary>
        /// Runs after Init on postback, so these values replace the ones Control_Init took from
        /// session.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);

            // Uses a different key from the session entry "Order_By". An empty or missing value
            // falls back to the default OrderBy(true, true).
            string orderByStr = ((string)(ViewState["TestResultsTableControl_OrderBy"]));
            if (orderByStr != null && orderByStr.Length > 0)
            {
                this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
            }
            else
            {
                this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);
            }
            if (ViewState["Page_Index"] != null)
                this.PageIndex = ((int)(ViewState["Page_Index"]));
            if (ViewState["Page_Size"] != null)
                this.PageSize = ((int)(ViewState["Page_Size"]));
                
            this.DeletedRecordIds = ((string)(ViewState["DeletedRecordIds"]));
        }
        
        /// <summary>
        /// The entries are written before base.SaveViewState is called, so they are part of the
        /// state it returns.
        /// </summary>
        protected override object SaveViewState() 
        {
            // 
            // Save the current sort order
            // 
            if (this.CurrentSortOrder != null)
            {
                ViewState["TestResultsTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
            }
                        
            // Save the page index
            ViewState["Page_Index"] = this.PageIndex;
            
            
            // Save the record size
            ViewState["Page_Size"] = this.PageSize;
            
            
            ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
            
            return (base.SaveViewState());
        }


        public int PageSize
        {
            get
            {
                return _PageSize;
            }
            set
            {
                _PageSize = value;
            }
        }
        private int _PageSize;
        
        public int PageIndex
        {
            get
            {
                return _PageIndex;
            }
            set
            {
                 _PageIndex = value;
            }
        }
        private int _PageIndex;
        
        /// <summary>
        /// The setter also recomputes TotalPages from PageSize, so PageSize must be set before
        /// TotalRecords.
        /// </summary>
        public int TotalRecords
        {
            get
            {
                return _TotalRecords;
            }
            set
            {
                
                if (this.PageSize > 0)
                    this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
                _TotalRecords = value;
            }
        }
        private int _TotalRecords;
        
        public int TotalPages
        {
            get
            {
                return _TotalPages;
            }
            set
            {
                _TotalPages = value;
            }
        }
        private int _TotalPages;
        
        /// <summary>
        /// Set by the Last Page button. LoadData then moves PageIndex to TotalPages - 1 once the
        /// count is known.
        /// </summary>
        public bool DisplayLastPage
        {
            get
            {
                return _DisplayLastPage;
            }
            set
            {
                _DisplayLastPage = value;
            }
        }
        private bool _DisplayLastPage;
        
        /// <summary>
        /// Signals Control_PreRender to reload and rebind after a paging click or a save.
        /// </summary>
        public bool DataChanged
        {
            get
            {
                return _DataChanged;
            }
            set
            {
                _DataChanged = value;
            }
        }
        private bool _DataChanged;
        
        public bool ResetData
        {
            get
            {
                return _ResetData;
            }
            set
            {
                _ResetData = value;
            }
        }
        private bool _ResetData;
        

        /// <summary>
        /// Number of blank rows AddNewRecords prepends on the next load. It is then reset to 0.
        /// </summary>
        public int AddNewRecord
        {
            get
            {
                return _AddNewRecord;
            }
            set
            {
                _AddNewRecord = value;
            }
        }
        private int _AddNewRecord;
       

        /// <summary>
        /// Restored from session in Init and from view state on postback. CreateOrderBy returns it
        /// as is.
        /// </summary>
        public BaseClasses.Data.OrderBy CurrentSortOrder
        {
            get
            {
                return _CurrentSortOrder;
            }
            set
            {
                _CurrentSortOrder = value;
            }
        }
        private BaseClasses.Data.OrderBy _CurrentSortOrder;
        
        /// <summary>
        /// Records for the current page plus any prepended new rows, in display order, indexed in
        /// step with the repeater items.
        /// </summary>
        public velnelio.Business.TestResultsRecord[] DataSource
        {
            get
            {
                return _DataSource;
            }
            set
            {
                _DataSource = value;
            }
        }
        private velnelio.Business.TestResultsRecord[] _DataSource;
        
        
        // Get the controls for displaying new column headers
        public System.Web.UI.WebControls.Literal TestResultLabel1 { get { return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TestResultLabel1"))); } }
        

        // 
        // Get table header displaying total number of records
        // 
        public System.Web.UI.WebControls.Literal TestResultsTitle { get { return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TestResultsTitle"))); } }
        
        // 
        // Get select all checkbox control
        // 
        public System.Web.UI.WebControls.CheckBox TestResultsToggleAll { get { return ((System.Web.UI.WebControls.CheckBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TestResultsToggleAll"))); } }
        
        // 
        // Get control to display count of total items
        // 
        public System.Web.UI.WebControls.Label TestResultsTotalItems { get { return ((System.Web.UI.WebControls.Label)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TestResultsTotalItems"))); } }
        

        /// <summary>
        /// Rewrites a redirect URL with values from the first checked row, but only when the base
        /// check says the URL has parameters for this control. Otherwise the URL is returned
        /// unchanged.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)        
        {
            bool shouldProcess = AreAnyUrlParametersForMe(url, arg);

            if (shouldProcess)
            {
                velnelio.UI.Controls.EditTestResultsTablePage.TestResultsTableControlRow recCtl = this.GetSelectedRecordControl();
                // A "{" marks a substitution placeholder that needs a record, so navigation is
                // refused with a localized error when no row is checked.
                if (recCtl == null && url.IndexOf("{") >= 0)
                {
                    // No record is selected.  But, the url contains a parameter
                    // replacement pattern.  Therefore, warn the user and don't 
                    // continue with the navigation.
                    throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
                }
                velnelio.Business.TestResultsRecord rec = null;
                if (recCtl != null)
                {
                    rec = recCtl.GetRecord();
                }
                // rec stays null when nothing is checked and the URL has no placeholder.
                return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
            }
            else
            {
                return url;
            }
        }


        //
        // Return the index of the first checked row.
        //
        public int GetSelectedRecordIndex()
        {
            // Counts every repeater item, hidden ones included, so the result is a position in the
            // repeater, not in the visible list. Returns -1 when nothing is checked.
            int counter = 0;
            foreach (velnelio.UI.Controls.EditTestResultsTablePage.TestResultsTableControlRow recControl in this.GetRecordControls())
            {
                if (recControl.TestResultsRecordRowSelection.Checked)
                {
                    return counter;
                }
                counter += 1;
            }
            return -1;
        }

        //
        // Return a reference to the first checked row.
        //
        public velnelio.UI.Controls.EditTestResultsTablePage.TestResultsTableControlRow GetSelectedRecordControl()
        {
        
            // The first checked row in repeater order, or null when none is checked.
            velnelio.UI.Controls.EditTestResultsTablePage.TestResultsTableControlRow[] selectedList = this.GetSelectedRecordControls();
            if (selectedList.Length == 0)
            {
                // We can not find any checked row, so return null
                return null;
            }
            else
            {
                return selectedList[0];
            }
            
        }

        //
        // Returns an array of references to all checked rows.
        //
        public velnelio.UI.Controls.EditTestResultsTablePage.TestResultsTableControlRow[] GetSelectedRecordControls()
        {
        
            // The initial capacity of 25 is only a starting size; the list grows as needed.
            ArrayList selectedList = new ArrayList(25);
            foreach (velnelio.UI.Controls.EditTestResultsTablePage.TestResultsTableControlRow recControl in this.GetRecordControls())
            {
                if (recControl.TestResultsRecordRowSelection.Checked)
                {
                    selectedList.Add(recControl);   
                }
            }
            return (velnelio.UI.Controls.EditTestResultsTablePage.TestResultsTableControlRow[])(selectedList.ToArray(Type.GetType("velnelio.UI.Controls.EditTestResultsTablePage.TestResultsTableControlRow")));
        }

        /// <summary>
        /// With deferDeletion, rows are only hidden and recorded until SaveData runs. Without it,
        /// each row is deleted at once and a reload is forced.
        /// </summary>
        public virtual void DeleteSelectedRecords(bool deferDeletion)
        {    
            velnelio.UI.Controls.EditTestResultsTablePage.TestResultsTableControlRow[] recList = this.GetSelectedRecordControls();
            // Throws a localized "no record selected" error when no row is checked.
            if (recList.Length == 0)
            {
                // Localization.
                throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
            }

            foreach (velnelio.UI.Controls.EditTestResultsTablePage.TestResultsTableControlRow recCtl in recList)
            {
                if (deferDeletion)
                {
                    // A new row has no stored id, so it is only hidden. SaveData and AddNewRecords
                    // both skip hidden new rows, so it is gone after the next reload.
                    if (!recCtl.IsNewRecord)
                    {
                        this.AddToDeletedRecordIds(recCtl);
                    }

                    // Hidden rows are not rendered. Clearing the checkbox keeps the row out of
                    // later selection queries on this control.
                    recCtl.Visible = false;

                    // Unset the checkbox for the removed control.
                    recCtl.TestResultsRecordRowSelection.Checked = false;
                }
                else 
                {
                    recCtl.Delete();                    
                    
                    // Forces PreRender to reload without carrying over unsaved rows.
                    this.DataChanged = true;
                    this.ResetData = true;
                }
            }
        }

        /// <summary>
        /// Returns every row control in repeater order, hidden ones included. Callers filter by
        /// Visible or IsNewRecord themselves.
        /// </summary>
        public TestResultsTableControlRow[] GetRecordControls()
        {
            ArrayList recCtls = new ArrayList();
            

            System.Web.UI.WebControls.Repeater rep = ((System.Web.UI.WebControls.Repeater)(this.FindControl("TestResultsTableControlRepeater")));

            foreach (RepeaterItem repItem in rep.Items)
            {
                velnelio.UI.Controls.EditTestResultsTablePage.TestResultsTableControlRow recControl = ((velnelio.UI.Controls.EditTestResultsTablePage.TestResultsTableControlRow)(repItem.FindControl("TestResultsTableControlRow")));
                recCtls.Add(recControl);
            }

            return (velnelio.UI.Controls.EditTestResultsTablePage.TestResultsTableControlRow[])(recCtls.ToArray(Type.GetType("velnelio.UI.Controls.EditTestResultsTablePage.TestResultsTableControlRow")));
        }

        /// <summary>
        /// Hides the base Page property with a cast to BaseApplicationPage, giving access to
        /// members such as ErrorOnPage and IsPageRefresh. The cast throws if the hosting page is of
        /// another type.
        /// </summary>
        public BaseApplicationPage Page
        {
            get
            {
                return ((BaseApplicationPage)(base.Page));
            }
        }
}

#endregion
  
}
