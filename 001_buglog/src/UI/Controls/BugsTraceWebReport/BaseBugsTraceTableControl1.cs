/*
 * Shows bug-trace records in a repeater-based grid with column sorting, paging, blank rows for new
 * entries, deferred deletion and formatting of type-ahead suggestions. Control_Init hooks the sort
 * link buttons and restores sort and paging from session, which view state then overrides on
 * postback. At PreRender, inside a database transaction, LoadData builds the record array and
 * DataBind pushes it into the repeater rows, but only when the page is refreshed or a handler has
 * set DataChanged or ResetData. Sort order, page index, page size and the queued deleted ids
 * travel between postbacks in view state, and through session when the control saves itself there.
 */
namespace buglog.UI.Controls.BugsTraceWebReport
{
    using System;
    using System.Collections;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    using BaseClasses.Data;
    using BaseClasses.Data.SqlProvider;
    using BaseClasses.FetchStrategies;
    using BaseClasses.Utils;
    using buglog.Business;
    using buglog.UI;
    using buglog.UI.Controls.BugsTraceWebReport;

    using Validators = BaseClasses.Web.UI.Validators;

    public class BaseBugsTraceTableControl1 : BaseApplicationTableControl
    {
        /// <summary>
        /// Hooks the page lifecycle so that Init restores state, Load records the page path and
        /// PreRender reloads and rebinds the grid.
        /// </summary>
        public BaseBugsTraceTableControl1()
        {
            this.Init += new EventHandler(this.Control_Init);
            this.Load += new EventHandler(this.Control_Load);
            this.PreRender += new EventHandler(this.Control_PreRender);
        }

        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // 
            // Determine the current sort order. Get it from session if it was stored there.
            // 
            this.AssignedToLabel.Click += new EventHandler(this.AssignedToLabel_Click);
            this.DataLabel1.Click += new EventHandler(this.DataLabel1_Click);
            this.FixedByLabel.Click += new EventHandler(this.FixedByLabel_Click);
            this.PriorityLabel1.Click += new EventHandler(this.PriorityLabel1_Click);
            this.StatusLabel1.Click += new EventHandler(this.StatusLabel1_Click);
            this.UserIDLabel1.Click += new EventHandler(this.UserIDLabel1_Click);

            // A sort order left in session under "Order_By" wins; otherwise the grid sorts by
            // Data0 ascending.
            if (this.InSession(this, "Order_By"))
            {
                this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
            }
            else
            {
                this.CurrentSortOrder = new OrderBy(true, true);
                this.CurrentSortOrder.Add(BugsTraceTable.Data0, OrderByItem.OrderDir.Asc);
            }

            // When session has no paging values, the grid starts at page 0 with 500 rows per page.
            this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "500"));
            this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
            
            // The session values are used once and then removed, so a later visit starts from the
            // defaults. On a postback, LoadViewState runs after Init and replaces these values
            // with the ones from view state.
            this.ClearControlsFromSession();
        }

        protected virtual void Control_Load(object sender, EventArgs e)
        {
            // Stores the page path under the key that the search overload of CreateWhereClause
            // reads.
            this.SaveControlsToSession_Ajax();
            
        }

        public virtual void LoadData()
        {
            try
            {
                WhereClause wc = this.CreateWhereClause();
                // A where clause that asks for no query leaves an empty grid, but AddNewRecords
                // still runs so pending blank rows are shown.
                if (wc != null && wc.RunQuery == false)
                {
                    // if the where clause is set and it is false
                    // then don't continue with the query.
                    // just set the DataSource to an empty array and return;
                    ArrayList recList0 = new ArrayList(0);
                    this.DataSource = (BugsTraceRecord[])recList0.ToArray(typeof(BugsTraceRecord));
                    this.AddNewRecords();
                    return;
                }

                OrderBy orderBy = CreateOrderBy();

                GetPageSize();

                // Setting TotalRecords also sets TotalPages from PageSize, so PageSize must
                // already hold its final value. For example, 1203 records at 500 per page gives
                // ceil(2.406) = 3 pages.
                this.TotalRecords = BugsTraceTable.GetRecordCount(wc);
                
                // Clamps the page index. No pages or a negative index gives 0. DisplayLastPage or
                // an index past the end gives the last page, so index 5 with 3 pages becomes 2.
                if (this.TotalPages <= 0 || this.PageIndex < 0)
                {
                    this.PageIndex = 0;
                }
                else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages)
                {
                    this.PageIndex = this.TotalPages - 1;
                }

                if (this.TotalRecords <= 0)
                {
                    // No records matched the query. Display the empty table.
                    ArrayList recList0 = new ArrayList(0);
                    this.DataSource = (BugsTraceRecord[])recList0.ToArray(typeof(BugsTraceRecord));
                }
                else if (this.AddNewRecord > 0)
                {
                    ArrayList recList0 = new ArrayList(0);
                    foreach (BugsTraceTableControl1Row recControl in this.GetRecordControls())
                    {
                        if (!recControl.IsNewRecord)
                        {
                            recControl.DataSource = recControl.GetRecord();
                            recControl.GetUIData();
							recList0.Add(recControl.DataSource);
						}
                    }
                    this.DataSource = (BugsTraceRecord[])recList0.ToArray(typeof(BugsTraceRecord));
                }
                else
                {
                    // Retrieve the records and set the table DataSource.
                    // Only PageSize records are fetched starting at PageIndex (zero based).
                    this.DataSource = BugsTraceTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
                }
                
                // Puts blank and pending new records ahead of the loaded ones in DataSource.
                this.AddNewRecords();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public override void DataBind()
        {
            base.DataBind();

            // Nothing is bound until LoadData or a caller has set DataSource.
            if (this.DataSource == null)
            {
                return;
            }
            
            // Loads the foreign-key records for all rows in one batch before any row binds.
            this.PreFetchForeignKeyValues();
			
            // Handle the pagination controls if any.
            
            this.BindPaginationControls();
            // The repeater creates one item per record. Each row control is then given the record
            // at the same index, which relies on the item order matching the DataSource order.
            Repeater rep = (Repeater)this.FindControl("BugsTraceTableControl1Repeater");
            rep.DataSource = this.DataSource;
            rep.DataBind();

            int index = 0;
            foreach (RepeaterItem repItem in rep.Items)
            {
                // Loop through all rows in the table, set its DataSource and call DataBind().
                BugsTraceTableControl1Row recControl = (BugsTraceTableControl1Row)repItem.FindControl("BugsTraceTableControl1Row");
                recControl.DataSource = this.DataSource[index];
                recControl.DataBind();
                // Rows queued for deferred deletion stay bound but are hidden until SaveData
                // deletes them.
                recControl.Visible = !this.InDeletedRecordIds(recControl);
                index++;
            }
        }

        public void PreFetchForeignKeyValues()
        {
            if (this.DataSource == null) { return; }
            this.Page.PregetDfkaRecords(BugsTraceTable.AssignedTo, this.DataSource);
            this.Page.PregetDfkaRecords(BugsTraceTable.FixedBy, this.DataSource);
            this.Page.PregetDfkaRecords(BugsTraceTable.UserId0, this.DataSource);
        }

        protected virtual void BindPaginationControls()
        {
        }

        // Read all rows from the table, check for changes and save the changes.
        // If a new record was added through this instance (by pressing the AddNew button)
        // then save that record as well.
		public virtual void SaveData()
        {
            // Loop though all the record controls and if the record control
            // does not have the IsDeleted flag set, then save that record.
            foreach (BugsTraceTableControl1Row recCtl in this.GetRecordControls())
            {
                // Rows with queued ids are deleted. Visible rows are saved. Hidden new rows have
                // no id and are neither saved nor deleted.
                if (this.InDeletedRecordIds(recCtl))
                {
                    recCtl.Delete();
                }
                else if (recCtl.Visible)
                {
                    recCtl.SaveData();
                }
            }

            // Both flags make PreRender reload. ResetData also stops AddNewRecords from rebuilding
            // the new rows that were just saved.
            this.DataChanged = true;
            this.ResetData = true;
        }

        public virtual OrderBy CreateOrderBy()
        {
		    // Returns the live sort object, so the sort-label handlers change the order used by
		    // the next LoadData.
		    return this.CurrentSortOrder;
		}

        public virtual WhereClause CreateWhereClause()
        {
			// Clears the filter kept on the shared table instance, then returns a where clause
			// with no conditions, so every record counts and loads.
			BugsTraceTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
    
            return wc;
        }
        
        public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {
			BugsTraceTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
			
            // Reads the page path that SaveControlsToSession_Ajax stored during Load.
            string appRelVirtualPath = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];
   
            return wc;
        }

        /// <summary>
        /// Builds one display string for a type-ahead suggestion: it finds where prefixText occurs
        /// in resultItem, cuts a window of about columnLength characters marked with "...", and
        /// trims it at line breaks. It returns true only when that string was added to resultList,
        /// and false when the item doesn't match under the chosen search mode or the string is
        /// already in the list.
        /// </summary>
        public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
        {
            // Case-insensitive position of the prefix in the item, or -1 if it doesn't occur.
            int startSearchChar = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
            string tempResult = null;
            bool isMatch = false;
            bool retVal = false;

            // In words-starting mode, a match that isn't at position 0 counts only if the prefix
            // follows a word separator. AutoTypeAheadWordSeparators is inserted as raw regex, so
            // it must be a valid pattern fragment.
            if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && startSearchChar != 0)
            {
                Regex r;
                r = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                if (r.IsMatch(resultItem))
                {
                    startSearchChar = r.Match(resultItem).Index;
                    isMatch = true;
                }
                // When the separator match doesn't start on a space, the start is moved back over
                // the non-whitespace before it. For example, with item "foo-bar", prefix "bar" and
                // separators "[-]", the first match is at 3 and the widened match "foo-bar" starts
                // at 0.
                if (startSearchChar >= 0 && resultItem[startSearchChar].ToString() != " ")
                {
                    r = new Regex("\\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                    if (r.IsMatch(resultItem))
                    {
                        startSearchChar = r.Match(resultItem).Index;
                        isMatch = true;
                    }
                }
            }

            // Items that don't start with the prefix and had no word match are dropped unless the
            // mode is anywhere-in-string.
            if (startSearchChar == 0 || isMatch || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
            {
                if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
                {
                    Regex r;
                    r = new Regex("\\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                    // In anywhere mode, the start moves to the beginning of the word that contains
                    // the prefix.
                    if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
                    {
                        if (r.IsMatch(resultItem))
                        {
                            startSearchChar = r.Match(resultItem).Index;
                            isMatch = true;
                        }
                    }

                    // If the rest of the item fits, it is shown whole, with a leading "..." when
                    // it doesn't start at 0. Otherwise the text is cut so the result is exactly
                    // columnLength long. For example, with columnLength 20 and a start of 10 in a
                    // 50-character item, the result is "..." plus 14 characters plus "...".
                    if ((resultItem.Length - startSearchChar) <= columnLength)
                    {
                        if (startSearchChar == 0)
                        {
                            tempResult = resultItem;
                        }
                        else
                        {
                            tempResult = "..." + resultItem.Substring(startSearchChar, resultItem.Length - startSearchChar);
                        }
                    }
                    else if (startSearchChar == 0)
                    {
                        tempResult = resultItem.Substring(startSearchChar, columnLength - 3) + "...";
                    }
                    else
                    {
                        tempResult = "..." + resultItem.Substring(startSearchChar, columnLength - 6) + "...";
                    }
                }
                else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
                {
                    // Centres a window of columnLength characters on the match. The cases are, in
                    // order: the whole item fits; the prefix ends exactly at the column edge; the
                    // match lies near the end, so the last columnLength characters are shown; the
                    // match lies in the first half, so the first columnLength characters are
                    // shown. For example, columnLength 20 and a start of 40 in a 100-character
                    // item gives characters 30 to 49 between ellipses.
                    int midLength = columnLength / 2;
                    if (resultItem.Length <= columnLength)
                    {
                        tempResult = resultItem;
                    }
                    else if ((startSearchChar + prefixText.Length) == columnLength)
                    {
                        tempResult = resultItem.Substring(0, columnLength) + "...";
                    }
                    else if ((resultItem.Length - startSearchChar) < (columnLength - midLength))
                    {
                        tempResult = "..." + resultItem.Substring((resultItem.Length - columnLength), columnLength);
                    }
                    else if (startSearchChar <= midLength)
                    {
                        tempResult = resultItem.Substring(0, columnLength) + "...";
                    }
                    else
                    {
                        tempResult = "..." + resultItem.Substring((startSearchChar - midLength), columnLength) + "...";
                    }
                }
                else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
                {
                    // Moves the position to the first whitespace after the match start, that is
                    // the end of the matched word, or to the end of the item.
                    Regex r = new Regex("\\s", RegexOptions.IgnoreCase);
                    if (r.IsMatch(resultItem, startSearchChar + 1))
                    {
                        startSearchChar = r.Match(resultItem, startSearchChar + 1).Index;
                    }
                    else
                    {
                        startSearchChar = resultItem.Length;
                    }
                    if (startSearchChar > resultItem.Length)
                    {
                        startSearchChar = resultItem.Length;
                    }
                    // The displayed text ends at that word end. If the word end lies within
                    // columnLength, the text is taken from the start of the item. Otherwise it is
                    // the columnLength-3 or columnLength-6 characters ending there. For example, a
                    // word ending at 45 with columnLength 20 gives "..." plus characters 31 to 44
                    // plus "...".
                    if (startSearchChar <= columnLength)
                    {
                        if (startSearchChar == resultItem.Length)
                        {
                            tempResult = resultItem.Substring(0, startSearchChar);
                        }
                        else
                        {
                            tempResult = resultItem.Substring(0, startSearchChar) + "...";
                        }
                    }
                    else if (startSearchChar == resultItem.Length)
                    {
                        tempResult = "..." + resultItem.Substring((startSearchChar - (columnLength - 3)), columnLength - 3);
                    }
                    else
                    {
                        tempResult = "..." + resultItem.Substring((startSearchChar - (columnLength - 6)), columnLength - 6) + "...";
                    }
                }
                // The prefix position in the trimmed text falls back to 0 when the window cut the
                // prefix off.
                int prefixIndex = tempResult.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
                if (prefixIndex < 0) prefixIndex = 0;

                // remove CR from beginnign of text
                Regex rx;
                rx = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
                int i = -1;
                // Cuts at the first line break after the prefix and keeps a trailing "..." marker
                // if one was there.
                if (rx.IsMatch(tempResult, prefixIndex))
                {
                    i = rx.Match(tempResult, prefixIndex).Index;
                }
                if (i > -1)
                {
                    if (tempResult.EndsWith("..."))
                    {
                        tempResult = tempResult.Substring(0, i) + "...";
                    }
                    else
                    {
                        tempResult = tempResult.Substring(0, i);
                    }
                }

                // remove CR from end of text
                Regex ry;
                // The right-to-left search starting at the prefix finds the last line break before
                // it. Text up to and including that break is dropped, and a leading "..." marker
                // is kept.
                ry = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
                int j = -1;
                if (ry.IsMatch(tempResult, prefixIndex))
                {
                    j = ry.Match(tempResult, prefixIndex).Index;
                }
                if (j > -1)
                {
                    if (tempResult.StartsWith("..."))
                    {
                        tempResult = "..." + tempResult.Substring(j + ry.Match(tempResult, prefixIndex).Length);
                    }
                    else
                    {
                        tempResult = tempResult.Substring(j + ry.Match(tempResult, prefixIndex).Length);
                    }
                }

                // Identical suggestions from different items are added once.
                if ((tempResult != null) && (!resultList.Contains(tempResult)))
                {
                    resultList.Add(tempResult);
                    retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Hook that LoadData calls before counting records. Here it does nothing, so PageSize
        /// keeps its restored value.
        /// </summary>
        protected virtual void GetPageSize()
        {
		}
        
        /// <summary>
        /// Rebuilds the DataSource so that new rows come first. Unless ResetData is set, each
        /// visible new row already on screen is turned back into a record from its text boxes, so
        /// entered values survive the rebind. Then AddNewRecord blank records are put in front of
        /// those.
        /// </summary>
        protected virtual void AddNewRecords()
        {
            ArrayList newRecordList = new ArrayList();

            // Access the Repeater control on this page.
            if (!this.ResetData)
            {
                Repeater rep = (Repeater)this.FindControl("BugsTraceTableControl1Repeater");

                foreach (RepeaterItem repItem in rep.Items)
                {
                    // Loop through all rows in the table, set its DataSource and call DataBind().
                    BugsTraceTableControl1Row recControl = (BugsTraceTableControl1Row)repItem.FindControl("BugsTraceTableControl1Row");
                        
                    if (recControl.Visible && recControl.IsNewRecord)
                    {
                        BugsTraceRecord rec = new BugsTraceRecord();
                            
                        // Only non-empty inputs are parsed, so a blank field keeps the default of
                        // the new record.
                        if (recControl.AssignedTo1.Text != "") {
                            rec.Parse(recControl.AssignedTo1.Text, BugsTraceTable.AssignedTo);
                        }
                        if (recControl.BugDescription1.Text != "") {
                            rec.Parse(recControl.BugDescription1.Text, BugsTraceTable.BugDescription);
                        }
                        if (recControl.Data2.Text != "") {
                            rec.Parse(recControl.Data2.Text, BugsTraceTable.Data0);
                        }
                        if (recControl.Enviroment1.Text != "") {
                            rec.Parse(recControl.Enviroment1.Text, BugsTraceTable.Enviroment);
                        }
                        if (recControl.FixedBy1.Text != "") {
                            rec.Parse(recControl.FixedBy1.Text, BugsTraceTable.FixedBy);
                        }
                        if (recControl.Note1.Text != "") {
                            rec.Parse(recControl.Note1.Text, BugsTraceTable.Note);
                        }
                        if (recControl.Priority1.Text != "") {
                            rec.Parse(recControl.Priority1.Text, BugsTraceTable.Priority);
                        }
                        if (recControl.Status1.Text != "") {
                            rec.Parse(recControl.Status1.Text, BugsTraceTable.Status);
                        }
                        if (recControl.StepsToReproduce1.Text != "") {
                            rec.Parse(recControl.StepsToReproduce1.Text, BugsTraceTable.StepsToReproduce);
                        }
                        if (recControl.UserId2.Text != "") {
                            rec.Parse(recControl.UserId2.Text, BugsTraceTable.UserId0);
                        }
                        newRecordList.Add(rec);
                    }
                }
            }

            // Add any new record created to the array list in the same order as they were created.
            for (int i = 1; i <= this.AddNewRecord; i++)
            {
                // Each blank record is inserted at index 0. With one pending row and AddNewRecord
                // = 2, the order becomes blank, blank, pending, then the loaded records.
                newRecordList.Insert(0, new BugsTraceRecord());
            }
            // The counter is zeroed so that the next load doesn't add the same blank rows again.
            this.AddNewRecord = 0;

            // Finally , add any new records to the DataSource.
            if (newRecordList.Count > 0)
            {
                // The loaded records stay after all new ones.
                ArrayList finalList = new ArrayList(this.DataSource);
                finalList.InsertRange(0, newRecordList);

                this.DataSource = (BugsTraceRecord[])finalList.ToArray(typeof(BugsTraceRecord));
            }
		}
        
        /// <summary>
        /// Queues a row for deletion at the next SaveData. New rows have no stored id and are
        /// ignored. Ids are kept as bracketed, comma-separated text, for example "[12],[40]".
        /// </summary>
        public void AddToDeletedRecordIds(BugsTraceTableControl1Row rec)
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

        private bool InDeletedRecordIds(BugsTraceTableControl1Row rec)
        {
            if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
            {
                return false;
            }

            // Brackets in the search keep id 1 from matching "[12]".
            return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
        }

        private String _DeletedRecordIds;
        /// <summary>
        /// Queued deletions. The value is kept in view state so it survives postbacks until
        /// SaveData acts on it.
        /// </summary>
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

        private int _PageSize;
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

        private int _PageIndex;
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

        private int _TotalRecords;
        /// <summary>
        /// Holds the total row count from LoadData. Its setter recalculates TotalPages. When
        /// PageSize is 0, TotalPages keeps its old value.
        /// </summary>
        public int TotalRecords
        {
            get
            {
                return this._TotalRecords;
            }
       
            set
            {
                if (this.PageSize > 0)
                    this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));

                this._TotalRecords = value;
            }
        }

        private int _TotalPages;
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

        private bool _DisplayLastPage;
        /// <summary>
        /// When true, LoadData always moves to the last page.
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

        private bool _DataChanged = false;
        /// <summary>
        /// Set by the sort, delete and save paths to make PreRender reload and rebind.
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

        private bool _ResetData = false;
        /// <summary>
        /// Also makes PreRender reload. In addition, it tells AddNewRecords to discard the new rows
        /// currently on screen.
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

        private int _AddNewRecord = 0;
        /// <summary>
        /// Number of blank rows to add on the next LoadData. While above 0, LoadData rebuilds from
        /// the current rows instead of fetching a page.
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

        private OrderBy _CurrentSortOrder;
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
        
        private BugsTraceRecord[] _DataSource = null;
        /// <summary>
        /// Hides the base member with a typed record array. Code that reaches DataSource through
        /// the base type reads the base member instead.
        /// </summary>
        public new BugsTraceRecord[] DataSource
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

        #region Control Events

        private void Control_PreRender(object sender, System.EventArgs e)
        {
            // Read data from database. Same as Refresh but does not clear view state.
            try
            {
                DbUtils.StartTransaction();
                
                // Reloads only when no error is on the page and there is a reason to refresh, so a
                // failed postback keeps the user's input in view.
                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
                {
                    this.LoadData();
                    this.DataBind();
                }
            }
            catch (Exception ex)
            {
                // Any load or bind failure is shown to the user as a script alert instead of being
                // thrown; the finally block still ends the transaction.
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

        /// <summary>
        /// Writes the sort order as XML, the paging values and the queued deletions to session.
        /// Control_Init reads the sort and paging values back.
        /// </summary>
        protected override void SaveControlsToSession()
        {
            base.SaveControlsToSession();

            // Save sort order and paging values to session.
            if (this.CurrentSortOrder != null)
            {
                this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
            }
            
            this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
            this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
            this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
        }

		protected void SaveControlsToSession_Ajax()
        {
            HttpContext.Current.Session["AppRelatvieVirtualPath"] = this.Page.AppRelativeVirtualPath;
        }

        /// <summary>
        /// Removes the same keys that SaveControlsToSession writes.
        /// </summary>
        protected override void ClearControlsFromSession()
        {
            base.ClearControlsFromSession();

            // Clear sort order and paging values from session.
            this.RemoveFromSession(this, "Order_By");
            this.RemoveFromSession(this, "Page_Index");
            this.RemoveFromSession(this, "Page_Size");
            this.RemoveFromSession(this, "DeletedRecordIds");
        }
        
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);

            string orderByStr = (string)ViewState["BugsTraceTableControl1_OrderBy"];
            
            // Without a stored sort, the order is left with no columns, not the Data0 default that
            // Control_Init uses.
            if (orderByStr != null && orderByStr.Length > 0)
            {
                this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
            }
            else
            {
                this.CurrentSortOrder = new OrderBy(true, true);
            }

            if (ViewState["Page_Index"] != null)
                this.PageIndex = (int)ViewState["Page_Index"];
            
            if (ViewState["Page_Size"] != null)
                this.PageSize = (int)ViewState["Page_Size"];
        
            this.DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
        }

        protected override object SaveViewState()
        {
            if (this.CurrentSortOrder != null)
            {
                // Stored before base.SaveViewState so the values are part of this control's saved
                // state.
                ViewState["BugsTraceTableControl1_OrderBy"] = this.CurrentSortOrder.ToXmlString();
            }
            
            ViewState["Page_Index"] = this.PageIndex;
            ViewState["Page_Size"] = this.PageSize;
            ViewState["DeletedRecordIds"] = this.DeletedRecordIds;

            return (base.SaveViewState());
        }

        // Generate the event handling functions for sorting and pagination.
        #region Sort Events

        public virtual void AssignedToLabel_Click(object sender, System.EventArgs args)
        {
            // Clicking the column that is already sorted reverses its direction. Any other column
            // replaces the whole sort with that column ascending. For example, if Data0 is
            // ascending, clicking Data0 makes it descending, and clicking Assigned To then sorts
            // by that column alone. DataChanged makes PreRender reload with the new order.
            OrderByItem sd = this.CurrentSortOrder.Find(BugsTraceTable.AssignedTo);
            if (sd != null)
            {
                sd.Reverse();
            }
            else
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(BugsTraceTable.AssignedTo, OrderByItem.OrderDir.Asc);
            }

            this.DataChanged = true;
        }
        
        public virtual void DataLabel1_Click(object sender, System.EventArgs args)
        {
            // Same toggle-or-replace rule for Data0.
            OrderByItem sd = this.CurrentSortOrder.Find(BugsTraceTable.Data0);
            if (sd != null)
            {
                sd.Reverse();
            }
            else
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(BugsTraceTable.Data0, OrderByItem.OrderDir.Asc);
            }

            this.DataChanged = true;
        }
        
        public virtual void FixedByLabel_Click(object sender, System.EventArgs args)
        {
            // Same toggle-or-replace rule for FixedBy.
            OrderByItem sd = this.CurrentSortOrder.Find(BugsTraceTable.FixedBy);
            if (sd != null)
            {
                sd.Reverse();
            }
            else
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(BugsTraceTable.FixedBy, OrderByItem.OrderDir.Asc);
            }

            this.DataChanged = true;
        }
        
        public virtual void PriorityLabel1_Click(object sender, System.EventArgs args)
        {
            // Same toggle-or-replace rule for Priority.
            OrderByItem sd = this.CurrentSortOrder.Find(BugsTraceTable.Priority);
            if (sd != null)
            {
                sd.Reverse();
            }
            else
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(BugsTraceTable.Priority, OrderByItem.OrderDir.Asc);
            }

            this.DataChanged = true;
        }
        
        public virtual void StatusLabel1_Click(object sender, System.EventArgs args)
        {
            // Same toggle-or-replace rule for Status.
            OrderByItem sd = this.CurrentSortOrder.Find(BugsTraceTable.Status);
            if (sd != null)
            {
                sd.Reverse();
            }
            else
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(BugsTraceTable.Status, OrderByItem.OrderDir.Asc);
            }

            this.DataChanged = true;
        }
        
        public virtual void UserIDLabel1_Click(object sender, System.EventArgs args)
        {
            // Same toggle-or-replace rule for UserId0.
            OrderByItem sd = this.CurrentSortOrder.Find(BugsTraceTable.UserId0);
            if (sd != null)
            {
                sd.Reverse();
            }
            else
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(BugsTraceTable.UserId0, OrderByItem.OrderDir.Asc);
            }

            this.DataChanged = true;
        }
        #endregion
        #endregion

        #region Helper Properties

        /// <summary>
        /// Each accessor searches the control tree by ID every time it is read. Control_Init hooks
        /// the LinkButton ones to the sort handlers.
        /// </summary>
        public LinkButton AssignedToLabel
        {
            get
            {
                return (LinkButton)MiscUtils.FindControlRecursively(this, "AssignedToLabel");
            }
        }
        
        public Literal BugDescriptionLabel1
        {
            get
            {
                return (Literal)MiscUtils.FindControlRecursively(this, "BugDescriptionLabel1");
            }
        }
        
        public Literal BugsTraceTitle1
        {
            get
            {
                return (Literal)MiscUtils.FindControlRecursively(this, "BugsTraceTitle1");
            }
        }

        public Label BugsTraceTotalItems1
        {
            get
            {
                return (Label)MiscUtils.FindControlRecursively(this, "BugsTraceTotalItems1");
            }
        }

        public LinkButton DataLabel1
        {
            get
            {
                return (LinkButton)MiscUtils.FindControlRecursively(this, "DataLabel1");
            }
        }
        
        public Literal EnviromentLabel1
        {
            get
            {
                return (Literal)MiscUtils.FindControlRecursively(this, "EnviromentLabel1");
            }
        }
        
        public LinkButton FixedByLabel
        {
            get
            {
                return (LinkButton)MiscUtils.FindControlRecursively(this, "FixedByLabel");
            }
        }
        
        public Literal NoteLabel1
        {
            get
            {
                return (Literal)MiscUtils.FindControlRecursively(this, "NoteLabel1");
            }
        }

        public LinkButton PriorityLabel1
        {
            get
            {
                return (LinkButton)MiscUtils.FindControlRecursively(this, "PriorityLabel1");
            }
        }
        
        public LinkButton StatusLabel1
        {
            get
            {
                return (LinkButton)MiscUtils.FindControlRecursively(this, "StatusLabel1");
            }
        }
        
        public Literal StepsToReproduceLabel1
        {
            get
            {
                return (Literal)MiscUtils.FindControlRecursively(this, "StepsToReproduceLabel1");
            }
        }
        
        public LinkButton UserIDLabel1
        {
            get
            {
                return (LinkButton)MiscUtils.FindControlRecursively(this, "UserIDLabel1");
            }
        }
        #endregion

        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            // URLs that carry no parameters for this control are returned unchanged.
            bool needToProcess = AreAnyUrlParametersForMe(url, arg);
            if (needToProcess)
            {
                BugsTraceTableControl1Row recCtl = this.GetSelectedRecordControl();
                // A URL with "{" placeholders needs a selected row to fill them in. Without one, a
                // resource-text error is thrown.
                if (recCtl == null && url.IndexOf("{") >= 0)
                {
                    // The URL contains parameters but no record is selected.
                    throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "buglog"));
                }

                BugsTraceRecord rec = null;
                if (recCtl != null)
                {
                    rec = recCtl.GetRecord();
                }
                // Passes the selected record, or null when none is selected, to the overload that
                // fills in the values.
                return ModifyRedirectUrl(url, arg, rec, bEncrypt);
            }
            return url;
        }

        #region Public Methods

        public BugsTraceTableControl1Row GetSelectedRecordControl()
        {
        
            // This table has no row selection, so it returns null.
            return null;
  
        }

        public BugsTraceTableControl1Row[] GetSelectedRecordControls()
        {
        
            // The empty array makes DeleteSelectedRecords throw its no-selection error.
            return new BugsTraceTableControl1Row[0];
        
        }
        
        public virtual void DeleteSelectedRecords(bool deferDeletion)
        {
            BugsTraceTableControl1Row[] recList = this.GetSelectedRecordControls();
            if (recList.Length == 0)
            {
                // No record is selected.
                throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "buglog"));
            }

            foreach (BugsTraceTableControl1Row recCtl in recList)
            {
                // Deferred deletion queues the id and hides the row; SaveData deletes it later.
                // Immediate deletion removes the record now and flags a full reload.
                if (deferDeletion)
                {
                    if (!recCtl.IsNewRecord)
                    {
                        this.AddToDeletedRecordIds(recCtl);
                    }
                    recCtl.Visible = false;
                }
                else
                {
                    recCtl.Delete();
                    this.DataChanged = true;
                    this.ResetData = true;
                }
            }
        }

        /// <summary>
        /// Returns one row control per repeater item, in item order; LoadData, SaveData and
        /// AddNewRecords work through rows in this same order.
        /// </summary>
        public BugsTraceTableControl1Row[] GetRecordControls()
        {
            ArrayList recList = new ArrayList();
            Repeater rep = (Repeater)this.FindControl("BugsTraceTableControl1Repeater");

            foreach (RepeaterItem repItem in rep.Items)
            {
                BugsTraceTableControl1Row recControl = (BugsTraceTableControl1Row)repItem.FindControl("BugsTraceTableControl1Row");
                recList.Add(recControl);
            }

            return (BugsTraceTableControl1Row[])recList.ToArray(typeof(BugsTraceTableControl1Row));
        }
        #endregion

        public BaseApplicationPage Page
        {
            get
            {
                // Throws if the hosting page isn't a BaseApplicationPage.
                return ((BaseApplicationPage)base.Page);
            }
        }
    }
}
