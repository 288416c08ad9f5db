using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using velnelio.Business;
using velnelio.Data;

namespace velnelio.UI.Controls.TaskWebReport
{
using System.Web; 
using velnelio.UI;


/// <summary>
/// Table control for task records. Rows come from a repeater named TaskTableControlRepeater, and
/// each item holds one TaskTableControlRow. Page index, page size, sort order and pending deletions
/// persist in view state across postbacks; sort order, page index and page size are also read from
/// session on Init.
/// </summary>
public class BaseTaskTableControl : BaseApplicationTableControl
{
        private string _DeletedRecordIds;
        private int _PageSize;
        private int _PageIndex;
        private int _TotalRecords;
        private int _TotalPages;
        private bool _DisplayLastPage;
        private bool _DataChanged;
        private bool _ResetData;
        private int _AddNewRecord;
        private BaseClasses.Data.OrderBy _CurrentSortOrder;
        private TaskRecord[] _DataSource;

        public BaseTaskTableControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        /// <summary>
        /// Session values must be read before ClearControlsFromSession runs at the end of this
        /// method, otherwise the defaults would always win. The sort order falls back to a new
        /// OrderBy(true, true) when none is stored.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // Read the sort order
            if (this.InSession(this, "Order_By"))
                this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
            else
                this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);

            // When the session holds nothing, the defaults are 500 rows per page and page index 0.
            // LoadViewState later overwrites both on postbacks that carry view state.
            this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "500"));
            this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));

            // Clear the Table state from the session if redirected from another source.
            this.ClearControlsFromSession();
        }

        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
            // The app-relative path goes into a shared session key on every load. The search
            // CreateWhereClause overload reads this key back, including from requests that have no
            // page instance.
            this.SaveControlsToSession_Ajax();
        }

        /// <summary>
        /// Rebuilds DataSource for the current page. Every path ends with AddNewRecords, so
        /// requested blank rows and unsaved new rows are always placed in front of the loaded
        /// records.
        /// </summary>
        public virtual void LoadData()
        {
            try
            {
                WhereClause wc = CreateWhereClause();
                // A where clause with RunQuery false means no query is run: the table shows only
                // blank rows, and TotalRecords and the paging values keep their old values.
                if (wc != null && ! wc.RunQuery)
                {
                    // Initialize an empty array of records
                    ArrayList alist = new ArrayList(0);
                    this.DataSource = (TaskRecord[])(alist.ToArray(Type.GetType("velnelio.Business.TaskRecord")));
                    AddNewRecords();
                    return;
                }

                OrderBy orderBy = CreateOrderBy();

                // Retrieve the total record count to calculate the number of pages
                GetPageSize();
                // GetPageSize must run before this line, because setting TotalRecords derives
                // TotalPages from PageSize. For example, 1201 records at 500 per page give 3
                // pages.
                TotalRecords = BaseTaskTable.GetRecordCount(wc);

                // This keeps PageIndex within 0..TotalPages-1. With 3 pages and a stored index of
                // 5 (for example after deletions), or with DisplayLastPage set, the index becomes
                // 2. With no pages or a negative index it becomes 0.
                if (TotalPages <= 0 || PageIndex < 0)
                {
                    PageIndex = 0;
                }
                else if (DisplayLastPage || PageIndex >= TotalPages)
                {
                    // Displays the last page. Can occur when records are deleted.
                    PageIndex = TotalPages - 1;

                }

                if (TotalRecords <= 0)
                {
                    // Initialize an empty array of records
                    ArrayList alist = new ArrayList(0);
                    this.DataSource = (TaskRecord[])(alist.ToArray(Type.GetType("velnelio.Business.TaskRecord")));
                }
                else if (this.AddNewRecord > 0)
                {
                    // Get the records from the posted data
                    ArrayList postdata = new ArrayList(0);
                    foreach (TaskTableControlRow rc in GetRecordControls())
                    {
                        if (! rc.IsNewRecord)
                        {
                            // The stored record is fetched first, and the posted UI values are
                            // then laid over it.
                            rc.DataSource = rc.GetRecord();
                            rc.GetUIData();
                            postdata.Add(rc.DataSource);
                        }
                    }
                    this.DataSource = (TaskRecord[])(postdata.ToArray(Type.GetType("velnelio.Business.TaskRecord")));
                }
                else
                {
                    // Get the records from the database
                    this.DataSource = BaseTaskTable.GetRecords(wc, orderBy, PageIndex, PageSize);
                }

                // Add New Records
                AddNewRecords();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public override void DataBind()
        {
            // The base bind runs first. A null DataSource then stops binding before the repeater
            // is touched.
            base.DataBind();

            // Make sure that the DataSource is initialized.
            if (this.DataSource == null)
            {
                return;
            }

            // Prefetch FK values.
            PreFetchForeignKeyValues();

            // Setup the pagination controls.
            BindPaginationControls();

            // Populate the repeater control with the Data Source
            // Get the repeater control
            Repeater rep;
            int i = 0;
            rep = (Repeater)FindControl("TaskTableControlRepeater");

            rep.DataSource = DataSource;
            rep.DataBind();

            // The counter i walks DataSource in step with the repeater items. This depends on the
            // repeater having just been bound to the same array.
            foreach (RepeaterItem ri in rep.Items)
            {
              // Loop through all rows in the table, set its DataSource and call DataBind().
              TaskTableControlRow recControl = (TaskTableControlRow)(ri.FindControl("TaskTableControlRow"));
              recControl.DataSource = this.DataSource[i];
              recControl.DataBind();
              // Rows queued for deferred deletion are still bound but stay hidden until SaveData
              // deletes them.
              recControl.Visible = !this.InDeletedRecordIds(recControl);
              i++;
            }

        }

        public void PreFetchForeignKeyValues() {
            if (this.DataSource == null) {
                return;
            }
            // Loads the UserId0 foreign-key records for the whole array in one call, before the
            // rows bind individually.
            this.Page.PregetDfkaRecords(velnelio.Business.BaseTaskTable.UserId0, DataSource);
        }

        protected virtual void BindPaginationControls()
        {
        }

        /// <summary>
        /// This method is called when the "Save" button is clicked.
        /// </summary>
        public virtual void SaveData()
        {
            // Deferred deletions are checked before visibility, because rows queued for deletion
            // are hidden and would otherwise be skipped. Other hidden rows are neither saved nor
            // deleted.
            foreach (TaskTableControlRow recControl in this.GetRecordControls())
            {
                if (InDeletedRecordIds(recControl))
                {
                    recControl.Delete();
                }
                else
                {
                    if (! recControl.Visible) continue;
                    recControl.SaveData();						
                }
            }

            // Both flags make PreRender reload and rebind, so the saved and deleted rows are
            // re-read from the database.
            this.DataChanged = true;
            this.ResetData = true;
        }

        /// <summary>
        /// This method creates the current order by object.
        /// </summary>
        /// <returns>Returns the current order by object based on viewstate variables</returns>
        public virtual OrderBy CreateOrderBy()
        {
            return this.CurrentSortOrder;
        }

        /// <summary>
        /// Clears any InnerFilter left on the shared TaskTable instance, so no earlier filter
        /// applies to this query.
        /// </summary>
        public virtual WhereClause CreateWhereClause()
        {
            TaskTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            return wc;
        }

        /// <summary>
        /// This method returns the where clause object for the search text and panel
        /// </summary>
        public virtual WhereClause CreateWhereClause(string searchText,
                                                    string fromSearchControl,
                                                    string AutoTypeAheadSearch,
                                                    string AutoTypeAheadWordSeparators )
        {
            TaskTable.Instance.InnerFilter = null;
            WhereClause wcSearch = new WhereClause();

            string virtualPath = (string)( System.Web.HttpContext.Current.Session["AppRelatvieVirtualPath"]) ; 

            return wcSearch;
        }

        /// <summary>
        /// This function formats the suggestions that are displayed when the user enters text in the search text box.
        /// It is not invoked when setting the SearchText property.
        /// </summary>
        /// <param name="prefixText">Text that the user will enter.</param>
        /// <param name="resultItem">Text that the user has selected from the Auto Suggest pop up</param>
        /// <param name="columnLength">The length of the columns.</param>
        /// <param name="AutoTypeAheadDisplayFoundText">How the text found must be displayed.</param>
        /// <param name="autoTypeAheadSearch">How TypeAhead will search for the prefixText.</param>
        /// <param name="AutoTypeAheadWordSeparators">The Word separators to be applied to the text retrieved </param>
        /// <param name="resultList">The list where the formatted result will be stored, which will be
        /// used by the client script to display to the user.</param>
        public virtual bool FormatSuggestions(string prefixText,
                                            string resultItem,
                                            int columnLength,
                                            string AutoTypeAheadDisplayFoundText,
                                            string autoTypeAheadSearch,
                                            string AutoTypeAheadWordSeparators,
                                            System.Collections.ArrayList resultList)
        {
            // Case-insensitive position of the prefix in the candidate, or -1 when it is absent.
            // The remaining steps choose a start position and cut a window of about columnLength
            // characters around it.
            int indexOfSearchText = (StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText)));
            string resultDisplayString = null;
            bool match = false;
            bool valuesFound = false;

            // In WordsStartingWithSearchString mode, a match that is not at position 0 must follow
            // a word separator. AutoTypeAheadWordSeparators and prefixText are joined into a
            // regular expression pattern.
            if ((StringUtils.InvariantLCase(autoTypeAheadSearch)).Equals(StringUtils.InvariantLCase("WordsStartingWithSearchString")) && indexOfSearchText != 0)
            {
                // See if a word begins with the search text that is in a string.
                System.Text.RegularExpressions.Regex regexSearchText = new System.Text.RegularExpressions.Regex((AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText)), (System.Text.RegularExpressions.RegexOptions.IgnoreCase));

                if (regexSearchText.IsMatch(resultItem))
                {
                    indexOfSearchText = regexSearchText.Match(resultItem).Index ;
                    match = true;
                }

                // The second pattern also allows non-space characters before the separator, so it
                // finds the prefix at the start of a word part inside a longer token.
                if (indexOfSearchText >= 0 && resultItem[indexOfSearchText].ToString() != " ")
                {
                    // See if a word has the search text in it somewhere.
                    System.Text.RegularExpressions.Regex regexSearchTextInWord = new System.Text.RegularExpressions.Regex(("[^\\s]*" + AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText)), (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                    if (regexSearchTextInWord.IsMatch(resultItem))
                    {
                        indexOfSearchText = regexSearchTextInWord.Match(resultItem).Index ;
                        match = true;
                    }

                }
            }

            // A suggestion is produced only when the prefix is at the start, a word match was
            // found, or the mode is AnywhereInString.
            if (indexOfSearchText == 0 || match == true || (StringUtils.InvariantLCase(autoTypeAheadSearch)).Equals(StringUtils.InvariantLCase("AnywhereInString")) )
            {
                if ((StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText)).Equals(StringUtils.InvariantLCase("AtBeginningOfMatchedString")) )
                {
                    // In AnywhereInString mode, the start moves back to the beginning of the
                    // non-space run that contains the prefix.
                    System.Text.RegularExpressions.Regex regexNotSpace = new System.Text.RegularExpressions.Regex("[^\\s]*" + System.Text.RegularExpressions.Regex.Escape(prefixText), (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                    if ((StringUtils.InvariantLCase(autoTypeAheadSearch)).Equals(StringUtils.InvariantLCase("AnywhereInString")) )
                    {
                        if (regexNotSpace.IsMatch(resultItem))
                        {
                            indexOfSearchText = regexNotSpace.Match(resultItem).Index ;
                            match = true;
                        }

                    }

                    // Window from the match onward. With columnLength 20 and a 50-character item
                    // matched at 10, 40 characters remain, so the result is "..." + 14 characters
                    // + "..." = 20. Matched at 0, the result is 17 characters + "...".
                    if (resultItem.Length - indexOfSearchText <= columnLength)
                    {
                        if (indexOfSearchText == 0)
                        {
                            resultDisplayString = resultItem;
                        }
                        else
                        {
                            resultDisplayString = "..." + resultItem.Substring(indexOfSearchText, resultItem.Length - indexOfSearchText);
                        }
                    }
                    else
                    {
                        if (indexOfSearchText == 0)
                        {
                            resultDisplayString = resultItem.Substring(indexOfSearchText, columnLength - 3) + "..." ;
                        }
                        else
                        {
                            resultDisplayString = "..." + resultItem.Substring(indexOfSearchText, columnLength - 6) + "..." ;
                        }
                    }
                }

                else if ((StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText)).Equals(StringUtils.InvariantLCase("InMiddleOfMatchedString")))
                {
                    // Centres the window on the match. With columnLength 20 (half 10), a
                    // 60-character item matched at 30 gives "..." + Substring(20, 20) + "...". A
                    // match within the first 10 characters shows the head; a match within the last
                    // 10 shows the tail.
                    int halfColumnLength = columnLength / 2;

                    if (resultItem.Length <= columnLength )
                    {
                        resultDisplayString = resultItem;
                    }
                    else if (indexOfSearchText + prefixText.Length == columnLength)
                    {
                        resultDisplayString = resultItem.Substring(0, columnLength) + "...";
                    }
                    else if (resultItem.Length - indexOfSearchText < (columnLength - halfColumnLength))
                    {
                        resultDisplayString = "..." + resultItem.Substring(resultItem.Length - columnLength , columnLength);
                    }
                    else if (indexOfSearchText <= halfColumnLength)
                    {
                        resultDisplayString = resultItem.Substring(0, columnLength) + "...";
                    }
                    else
                    {
                        resultDisplayString = "..." + resultItem.Substring(indexOfSearchText - halfColumnLength , columnLength) + "...";
                    }

                }

                else if ((StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText)).Equals(StringUtils.InvariantLCase("AtEndOfMatchedString" )) )
                {
                    // The window ends at the first whitespace after the match start, or at the end
                    // of the item. With columnLength 20 and that end at 40 in a 60-character item,
                    // the result is "..." + Substring(26, 14) + "...".
                    System.Text.RegularExpressions.Regex regexSpace = new System.Text.RegularExpressions.Regex("\\s",(((System.Text.RegularExpressions.RegexOptions)(System.Text.RegularExpressions.RegexOptions.IgnoreCase))));
                    if (regexSpace.IsMatch(resultItem, (indexOfSearchText + 1)))
                    {
                        indexOfSearchText = regexSpace.Match(resultItem, (indexOfSearchText + 1)).Index;
                    }
                    else
                    {
                        indexOfSearchText =  resultItem.Length;
                    }

                    if (indexOfSearchText > resultItem.Length)
                    {
                        indexOfSearchText = resultItem.Length;
                    }

                    if (indexOfSearchText <= columnLength)
                    {
                        if (indexOfSearchText == resultItem.Length)
                        {
                            resultDisplayString = resultItem.Substring(0, indexOfSearchText);
                        }
                        else
                        {
                            resultDisplayString = resultItem.Substring(0, indexOfSearchText) + "..." ;
                        }
                    }
                    else
                    {
                        if (indexOfSearchText == resultItem.Length)
                        {
                            resultDisplayString = "..." + resultItem.Substring(indexOfSearchText - (columnLength - 3), (columnLength - 3));
                        }
                        else
                        {
                            resultDisplayString = "..." + resultItem.Substring(indexOfSearchText - (columnLength - 6) , (columnLength - 6))+ "...";
                        }
                    }
                }

                // Cuts the display string down to the single line that holds the prefix. The first
                // line break after the match removes the tail and the last one before it removes
                // the head, and each cut side keeps its "..." marker.
                int index = resultDisplayString.IndexOf(prefixText, System.StringComparison.InvariantCultureIgnoreCase);
                if (index < 0) index = 0;
                System.Text.RegularExpressions.Regex regexLineEnding = new System.Text.RegularExpressions.Regex("(\r\n|\n)",(((System.Text.RegularExpressions.RegexOptions)(System.Text.RegularExpressions.RegexOptions.IgnoreCase))));
                // This is the index of the last line that is less than the search string index.
                int EndIndex = -1;
                // This is the first match, if search goes from
                // left to right, or the last match if search goes from right to left
                if (regexLineEnding.IsMatch(resultDisplayString, index))
                {
                    EndIndex = regexLineEnding.Match(resultDisplayString, index).Index;
                }


                if (EndIndex > -1)
                {
                    // if new line is added then truncate string
                    if (resultDisplayString.EndsWith("..."))
                    {
                        resultDisplayString = resultDisplayString.Substring(0, EndIndex) + "..." ;
                    }
                    else
                    {
                        resultDisplayString = resultDisplayString.Substring(0, EndIndex);
                    }
                }

                // RightToLeft makes the search run backwards from index, so it finds the nearest
                // line break before the prefix.
                System.Text.RegularExpressions.Regex regexLineEndingRightToLeft = new System.Text.RegularExpressions.Regex("(\r\n|\n)",(((System.Text.RegularExpressions.RegexOptions)((System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft)))));
                // Start Index of the new line if search is from
                // right to left.
                int startIndex = -1;
                if (regexLineEndingRightToLeft.IsMatch(resultDisplayString, index))
                {
                    startIndex = regexLineEndingRightToLeft.Match(resultDisplayString, index).Index;
                }

                if (startIndex > -1)
                {
                    // if new line at the start then truncate string and put ...
                    if (resultDisplayString.StartsWith("..."))
                    {
                        // The break's own length (one or two characters for \n or \r\n) is skipped
                        // so the line starts after it.
                        resultDisplayString = "..." + resultDisplayString.Substring(startIndex + regexLineEndingRightToLeft.Match(resultDisplayString, index).Length);
                    }
                    else
                    {
                        resultDisplayString = resultDisplayString.Substring(startIndex + regexLineEndingRightToLeft.Match(resultDisplayString, index).Length);
                    }
                }

                // Duplicates are not added. The method returns true only when this call added an
                // entry.
                if ((resultDisplayString != null) && !(resultList.Contains(resultDisplayString)))
                {
                    resultList.Add(resultDisplayString);
                    valuesFound = true;
                }

            }
            return valuesFound;
        }

        /// <summary>
        /// Read the page size from the proper source.
        /// </summary>
        protected virtual void GetPageSize()
        {
        }


        /// <summary>
        /// This method is used to add new empty records based on the value in the AddNewRecord view state variable.
        /// </summary>
        protected virtual void AddNewRecords()
        {
            // Create an array list of new records
            ArrayList alist = new ArrayList();

            // Unless the table is being reset, visible unsaved new rows are rebuilt from their
            // text boxes, so typed input survives a rebind. Empty text boxes leave their fields
            // unparsed.
            if (! ResetData)
            {
                // Get the repeater control
                Repeater rep = (Repeater)FindControl("TaskTableControlRepeater");

                // Loop through all rows in the repeater control
                foreach (RepeaterItem ri in rep.Items)
                {
                    // Get the row object
                    TaskTableControlRow recControl = (TaskTableControlRow)(ri.FindControl("TaskTableControlRow"));
                    if (recControl.Visible && recControl.IsNewRecord)
                    {
                        // Add this record to the list of new records.
                        TaskRecord rec = new TaskRecord();

                        if (recControl.StartedDate.Text != "")
                        {
                            rec.Parse(recControl.StartedDate.Text, velnelio.Business.BaseTaskTable.StartedDate);
                        }
                        if (recControl.TaskDscription.Text != "")
                        {
                            rec.Parse(recControl.TaskDscription.Text, velnelio.Business.BaseTaskTable.TaskDscription);
                        }
                        if (recControl.ExpectedEndDate.Text != "")
                        {
                            rec.Parse(recControl.ExpectedEndDate.Text, velnelio.Business.BaseTaskTable.ExpectedEndDate);
                        }
                        if (recControl.UserId1.Text != "")
                        {
                            rec.Parse(recControl.UserId1.Text, velnelio.Business.BaseTaskTable.UserId0);
                        }
                        alist.Add(rec);
                    }
                }
            }

            // Add as many new records are requested by the user
            for (int i = 1; i <= this.AddNewRecord; i++)
            {
                TaskRecord rec = new TaskRecord();
                alist.Insert(0, rec); // Add to the beinning
            }

            // Reset the counter for new records.
            this.AddNewRecord = 0;

            if (alist.Count > 0)
            {
                ArrayList finalList;
                // New rows precede the existing records. Every LoadData path assigns DataSource
                // before this runs.
                finalList = new ArrayList(this.DataSource);
                finalList.InsertRange(0, alist);
                this.DataSource = (TaskRecord[])(finalList.ToArray(Type.GetType("velnelio.Business.TaskRecord")));
            }
        }

        /// <summary>
        /// New rows have no stored record, so nothing is queued for them. Ids are wrapped in
        /// brackets so that "[12]" never matches inside "[112]".
        /// </summary>
        public void AddToDeletedRecordIds(velnelio.UI.Controls.TaskWebReport.TaskTableControlRow rec)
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

        private bool InDeletedRecordIds(velnelio.UI.Controls.TaskWebReport.TaskTableControlRow rec)
        {
            if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
            {
                return false;
            }

            // Membership is a substring search on the bracketed id in the comma-joined list.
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
        /// Reloads and rebinds only when the page has no error and the request is a refresh or data
        /// changed or a reset was requested. Any exception is shown as a script alert instead of
        /// propagating. The transaction is always ended in finally.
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
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
               }
        }

        #region Control State code.

        protected override void SaveControlsToSession()
        {
            // Save filter controls to values to session.
            base.SaveControlsToSession();

            // Save the current sort order to the session
            if (this.CurrentSortOrder != null)
            {
                // A null sort order leaves any earlier session value in place.
                this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
            }

            // Save page index.
            this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());

            // Save page size.
            this.SaveToSession(this, "Page_Size", this.PageSize.ToString());

            // Save to Session deleted record ids
            this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);

        }

        protected void SaveControlsToSession_Ajax()
        {
            string virtualPath = this.Page.AppRelativeVirtualPath;

            // Save to session
            System.Web.HttpContext.Current.Session["AppRelatvieVirtualPath"] = virtualPath ;
        }

        /// <summary>
        /// Clear the saved values of all   controls on this table from session.
        /// </summary>
        protected override void ClearControlsFromSession()
        {
            // Clear filter controls values from session.
            base.ClearControlsFromSession();

            // Remove current sort order from the session
            this.RemoveFromSession(this, "Order_By");

            // Remove page index from the session
            this.RemoveFromSession(this, "Page_Index");

            // Remove page size from the session
            this.RemoveFromSession(this, "Page_Size");

            // Remove from Session deleted record ids
            this.RemoveFromSession(this, "DeletedRecordIds");

        }

        /// <summary>
        /// Load the values of all   controls on this table from view state.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);

            // View state uses the key TaskTableControl_OrderBy, while session uses Order_By. An
            // empty string counts as no sort order and resets to the default.
            string orderByStr = (string)ViewState["TaskTableControl_OrderBy"];
            if (orderByStr != null && orderByStr.Length > 0)
            {
                this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
            }
            else
            {
                this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);
            }

            // Load the page index from view state
            if (ViewState["Page_Index"] != null)
                this.PageIndex = (int)ViewState["Page_Index"];

            // Load the page size from view state
            if (ViewState["Page_Size"] != null)
                this.PageSize = (int)ViewState["Page_Size"];

            // Load from ViewState deleted record ids
            this.DeletedRecordIds = (string)this.ViewState["DeletedRecordIds"];

        }

        /// <summary>
        /// Save the values of all   controls on this table to view state.
        /// </summary>
        protected override object SaveViewState()
        {
            // Save the current sort order to view state
            if (this.CurrentSortOrder != null)
            {
                ViewState["TaskTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
            }

            // Save the page index to view state
            ViewState["Page_Index"] = this.PageIndex;

            // Save the page size to view state
            ViewState["Page_Size"] = this.PageSize;

            // Save to ViewState deleted record ids
            ViewState["DeletedRecordIds"] = this.DeletedRecordIds;

            return(base.SaveViewState());
        }

        #endregion
        #region Helper Properties

        /// <summary>
        /// Indicates the number of records to be displayed on each page.
        /// </summary>
        public int PageSize {
            get{
                return this._PageSize;
            }
            set{
                this._PageSize = value;
            }
        }

        public int PageIndex {
            get{
                return this._PageIndex;
            }
            set{
                this._PageIndex = value;
            }
        }

        /// <summary>
        /// Setting the total records also computes the total pages.
        /// </summary>
        public int TotalRecords
        {
            get
            {
                return this._TotalRecords;
            }
            set
            {
                // When PageSize is 0 or negative, TotalPages is left unchanged, which avoids a
                // division by zero. The quotient is rounded up, so 501 records at 500 per page
                // give 2 pages.
                if (this.PageSize > 0)
                    TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
                this._TotalRecords = value;
            }
        }
        public int TotalPages {
            get{
                return this._TotalPages;
            }
            set{
                this._TotalPages = value;
            }
        }

        /// <summary>
        /// Indicates whether the last page should be displayed, e.g. after records were deleted.
        /// </summary>
        public bool DisplayLastPage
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

        /// <summary>
        /// This indicates whether any changes were made to the table that should reset the pagination.
        /// In this case the table is reloaded before rendering.
        /// </summary>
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

        /// <summary>
        /// This indicates whether the table needs to be reloaded.
        /// </summary>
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

        /// <summary>
        /// This indicates the number of empty new records that should be added to the table.
        /// </summary>
        public int AddNewRecord
        {
            get
            {
                return _AddNewRecord;
            }

            set
            {
                this._AddNewRecord = value;
            }
        }

        public BaseClasses.Data.OrderBy CurrentSortOrder {
            get{
                return this._CurrentSortOrder;
            }
            set
            {
                this._CurrentSortOrder = value;
            }
        }

        /// <summary>
        /// The records displayed by this table.
        /// </summary>
        public TaskRecord[] DataSource {
            get{
                return this._DataSource;
            }
            set{
                this._DataSource = value;
            }
        }

        public System.Web.UI.WebControls.Literal TaskTitle
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TaskTitle"));
            }
        }
        public System.Web.UI.WebControls.Label TaskTotalItems
        {
            get
            {
                return (System.Web.UI.WebControls.Label)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TaskTotalItems"));
            }
        }
        public System.Web.UI.WebControls.Literal StartedDateLabel1
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StartedDateLabel1"));
            }
        }
        public System.Web.UI.WebControls.Literal TaskDscriptionLabel
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TaskDscriptionLabel"));
            }
        }
        public System.Web.UI.WebControls.Literal ExpectedEndDateLabel
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "ExpectedEndDateLabel"));
            }
        }
        public System.Web.UI.WebControls.Literal UserIDLabel1
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UserIDLabel1"));
            }
        }      
        #endregion

        #region Helper Functions

        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            // Substitute the URL tokens with actual values taken from the selected record.

            bool bAreAnyUrlParametersForMe = this.AreAnyUrlParametersForMe(url, arg);
            if (bAreAnyUrlParametersForMe)
            {
                // Get the selected TaskTableControlRow.
                TaskTableControlRow recCtl = this.GetSelectedRecordControl();
                // A missing selection is an error only when the URL contains tokens to substitute.
                // Otherwise rec stays null.
                if (recCtl == null && url.IndexOf("{") >= 0)
                {
                    // Localization.
                    throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
                }
                TaskRecord rec = null;
                if (recCtl != null)
                {
                    rec = recCtl.GetRecord();
                }
                return ModifyRedirectUrl(url, arg, rec, bEncrypt);
            }

            // No Parameters just return what was passed in
            return url;
        }
        public TaskTableControlRow GetSelectedRecordControl()
        {

            // In this class no row is ever reported as selected.
            return null;

        }

        public TaskTableControlRow[] GetSelectedRecordControls()
        {

            ArrayList selectedList = new ArrayList(0);
            // In this class this is always empty, so DeleteSelectedRecords throws
            // Err:NoRecSelected.
            return (TaskTableControlRow[])selectedList.ToArray(Type.GetType("velnelio.UI.Controls.TaskWebReport.TaskTableControlRow"));
        }

        public virtual void DeleteSelectedRecords(bool deferDeletion)
        {
            TaskTableControlRow[] recList = this.GetSelectedRecordControls();
            if (recList.Length == 0)
            {
                // Localization.
                throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
            }

            foreach (TaskTableControlRow recCtl in recList)
            {
                // Deferred mode only hides the row and queues its id, and SaveData deletes it
                // later. Immediate mode deletes the row now and flags a reload.
                if (deferDeletion)
                {
                    if (! recCtl.IsNewRecord)
                    {
                        this.AddToDeletedRecordIds(recCtl);
                    }

                    recCtl.Visible = false;
                }
                else
                {
                    recCtl.Delete();

                    // Setup so that the data will be rebound after deletion.
                    this.DataChanged = true;
                    this.ResetData = true;
                }
            }

        }

        public TaskTableControlRow[] GetRecordControls()
        {
            ArrayList recList = new ArrayList();
            // Rows are returned in repeater order, and hidden rows are included.
            Repeater rep = (Repeater)FindControl("TaskTableControlRepeater");

            foreach (RepeaterItem ri in rep.Items)
            {
                TaskTableControlRow recControl = (TaskTableControlRow)(ri.FindControl("TaskTableControlRow"));
                recList.Add(recControl);
            }

            return (TaskTableControlRow[])recList.ToArray(Type.GetType("velnelio.UI.Controls.TaskWebReport.TaskTableControlRow"));
        }

        #endregion

        #region Properties

        // This property reference is provided for convenience.
        public new  BaseApplicationPage Page
        {
            get
            {
                // Typed access to the hosting page. It assumes the page derives from
                // BaseApplicationPage and throws an invalid cast otherwise.
                return ((BaseApplicationPage)base.Page);
            }
        }

        #endregion

}

}
