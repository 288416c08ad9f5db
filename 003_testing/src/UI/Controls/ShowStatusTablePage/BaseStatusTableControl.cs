/*
 * Runs a paged, filterable grid of Status records on a Web Forms page, built from a repeater of
 * row controls. Init wires the buttons and restores filters, sort order and page position from
 * session, and Load copies the filter values into session for the auto-complete path. Click
 * handlers mostly just set page fields or the DataChanged, ResetData and DisplayLastPage flags.
 * PreRender then runs LoadData and DataBind inside a transaction to build the where clause, count
 * the rows, fetch one page and bind it. Sort order, paging and pending deletions persist in view
 * state across postbacks; export handlers stream CSV, Excel, PDF or Word files.
 */
#region "Using statements"    

using System;
using System.Web.UI.WebControls;
using System.Collections;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Utils;
using BaseClasses.Web.UI.Validators;
using testing;
using testing.Business;
using testing.Data;
using ReportTools.ReportCreator;
using ReportTools.Shared;

#endregion

namespace testing.UI.Controls.ShowStatusTablePage
{
#region "Class BaseStatusTableControl"

/// <summary>
/// Holds the paging, sort and pending-delete state for one grid instance and ties the filter
/// controls, the pagination control and the repeater rows together.
/// </summary>
public class BaseStatusTableControl : BaseApplicationTableControl
{
        /// <summary>
        /// Comma-separated list of bracketed row ids, for example "[4],[9]", filled by
        /// AddToDeletedRecordIds, searched by InDeletedRecordIds and carried between postbacks in
        /// view state.
        /// </summary>
        private string _DeletedRecordIds;
        private int _PageSize;
        private int _PageIndex;
        private int _TotalRecords;
        private int _TotalPages;
        private bool _DisplayLastPage;
        private bool _DataChanged;
        private bool _ResetData;
        /// <summary>
        /// Number of blank records AddNewRecords puts at the top of the grid on its next run; that
        /// method sets it back to zero.
        /// </summary>
        private int _AddNewRecord;
        private BaseClasses.Data.OrderBy _CurrentSortOrder;
        private StatusRecord[] _DataSource;

        /// <summary>
        /// The event subscriptions fix the call order: Init restores state, Load saves filter
        /// values for the auto-complete path, and PreRender reloads data after the click handlers
        /// have run.
        /// </summary>
        public BaseStatusTableControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        /// <summary>
        /// Handlers must be attached during Init so that postback events raised later in the page
        /// lifecycle reach them.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // Register the event handlers.
            
                  this.StatusPagination.FirstPage.Click += new System.Web.UI.ImageClickEventHandler(StatusPagination_FirstPage_Click);
            
                  this.StatusPagination.LastPage.Click += new System.Web.UI.ImageClickEventHandler(StatusPagination_LastPage_Click);
            
                  this.StatusPagination.NextPage.Click += new System.Web.UI.ImageClickEventHandler(StatusPagination_NextPage_Click);
            
                  this.StatusPagination.PageSizeButton.Click += new System.EventHandler(StatusPagination_PageSizeButton_Click);
            
                  this.StatusPagination.PreviousPage.Click += new System.Web.UI.ImageClickEventHandler(StatusPagination_PreviousPage_Click);
            
                  this.StatusIDLabel1.Click += new System.EventHandler(StatusIDLabel1_Click);
            
                  this.StatusLabel1.Click += new System.EventHandler(StatusLabel1_Click);
            
                  this.StatusCopyButton.Click += new System.Web.UI.ImageClickEventHandler(StatusCopyButton_Click);
            
                  this.StatusDeleteButton.Click += new System.Web.UI.ImageClickEventHandler(StatusDeleteButton_Click);
            
                  this.StatusEditButton.Click += new System.Web.UI.ImageClickEventHandler(StatusEditButton_Click);
            
                  this.StatusExportButton.Click += new System.Web.UI.ImageClickEventHandler(StatusExportButton_Click);
                  // The export buttons write a file into the response, so each is registered as a
                  // full postback trigger of the update panel; a partial update could not carry
                  // the download.
                  this.Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "StatusExportButton"), MiscUtils.GetParentControlObject(this, "StatusTableControlUpdatePanel"));
            
                  this.StatusExportExcelButton.Click += new System.Web.UI.ImageClickEventHandler(StatusExportExcelButton_Click);
                  this.Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "StatusExportExcelButton"), MiscUtils.GetParentControlObject(this, "StatusTableControlUpdatePanel"));
            
                  this.StatusImportButton.Click += new System.Web.UI.ImageClickEventHandler(StatusImportButton_Click);
            
                  this.StatusNewButton.Click += new System.Web.UI.ImageClickEventHandler(StatusNewButton_Click);
            
                  this.StatusPDFButton.Click += new System.Web.UI.ImageClickEventHandler(StatusPDFButton_Click);
                  this.Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "StatusPDFButton"), MiscUtils.GetParentControlObject(this, "StatusTableControlUpdatePanel"));
            
                  this.StatusRefreshButton.Click += new System.Web.UI.ImageClickEventHandler(StatusRefreshButton_Click);
            
                  this.StatusResetButton.Click += new System.Web.UI.ImageClickEventHandler(StatusResetButton_Click);
            
                  this.StatusWordButton.Click += new System.Web.UI.ImageClickEventHandler(StatusWordButton_Click);
                  this.Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "StatusWordButton"), MiscUtils.GetParentControlObject(this, "StatusTableControlUpdatePanel"));

                  // The filter and search buttons are theme buttons, so the handler is attached to
                  // the inner Button they expose.
                  this.StatusFilterButton.Button.Click += new EventHandler(StatusFilterButton_Click);
                  this.StatusSearchButton.Button.Click += new EventHandler(StatusSearchButton_Click);
                  this.StatusFilter.SelectedIndexChanged += new EventHandler(StatusFilter_SelectedIndexChanged);

                  // On the first request only, the saved dropdown value is added as an item before
                  // it is selected, so the selection finds a matching item; DataBind later
                  // rebuilds the full list and keeps this value selected.
                  if (!Page.IsPostBack && InSession(this.StatusFilter))
                  {
                      this.StatusFilter.Items.Add(new ListItem(this.GetFromSession(this.StatusFilter), this.GetFromSession(this.StatusFilter)));
                      this.StatusFilter.SelectedValue = this.GetFromSession(this.StatusFilter);
                  }
                  if (!Page.IsPostBack && InSession(this.StatusIDFromFilter))
                  {
                      this.StatusIDFromFilter.Text = this.GetFromSession(this.StatusIDFromFilter);
                  }
                  if (!Page.IsPostBack && InSession(this.StatusIDToFilter))
                  {
                      this.StatusIDToFilter.Text = this.GetFromSession(this.StatusIDToFilter);
                  }
                  if (!Page.IsPostBack && InSession(this.StatusSearchArea))
                  {
                      this.StatusSearchArea.Text = this.GetFromSession(this.StatusSearchArea);
                  }

                  // Runs on every Init. On postbacks, LoadViewState runs after Init and replaces
                  // this sort order with the one from view state.
                  if (this.InSession(this, "Order_By"))
                    this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
                  else
                    this.CurrentSortOrder = new OrderBy(true, true);
                  
                  // Page size falls back to "10" and page index to "0" when session has no entry;
                  // Convert.ToInt32 throws if a stored value is not numeric.
                  this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));
                  this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
                  
                  // The session entries are removed right after they are read, so they restore
                  // state only once; later postbacks rely on view state instead.
                  this.ClearControlsFromSession();
        }

        protected virtual void Control_Load(object sender, EventArgs e)
        {
            // This runs on every request, so the *_Ajax session entries always hold the latest
            // filter values for the four-argument CreateWhereClause.
            SaveControlsToSession_Ajax();
            // A false result from the browser confirm cancels the delete postback when the user
            // declines.
            this.StatusDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "testing") + "'));");
        }

        /// <summary>
        /// Fills DataSource for the current page. It builds the filter, counts the matches, clamps
        /// PageIndex, then either queries one page, rebuilds the list from the existing rows when
        /// blank rows are being added, or leaves it empty. AddNewRecords runs at the end on every
        /// path.
        /// </summary>
        public virtual void LoadData()
        {
            try
            {
                WhereClause wc = this.CreateWhereClause();
                 
                // When the where clause has RunQuery off, the count and page queries are skipped
                // and only new rows, if any, appear.
                if (wc != null && wc.RunQuery == false)
                {
                    ArrayList recordList = new ArrayList(0);
                    DataSource = (StatusRecord[])recordList.ToArray(Type.GetType("testing.Business.StatusRecord"));
                    AddNewRecords();
                    return;
                }
                 
                OrderBy orderBy = CreateOrderBy();
          

                this.GetPageSize();

                // Setting TotalRecords also recalculates TotalPages from PageSize, so it must come
                // before the clamp below. Example: 23 records with page size 10 gives 3 pages.
                this.TotalRecords = StatusTable.GetRecordCount(wc);

                // Clamps the index: it becomes 0 when there are no pages or the index is negative,
                // and the last page when DisplayLastPage is set or the index is past the end.
                // Example: 3 pages and index 5 gives index 2.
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
                    // no data
                    ArrayList recordList = new ArrayList(0);
                    DataSource = (StatusRecord[])recordList.ToArray(Type.GetType("testing.Business.StatusRecord"));
                }
                else if (this.AddNewRecord > 0)
                {
                    // get existing records from the database
                    ArrayList recordList = new ArrayList();
                    foreach (StatusTableControlRow recCtl in this.GetRecordControls())
                    {
                        if (!recCtl.IsNewRecord)
                        {
                            recCtl.DataSource = recCtl.GetRecord();
                            recCtl.GetUIData();
                            recordList.Add(recCtl.DataSource);
                        }
                    }

                    DataSource = (StatusRecord[])recordList.ToArray(Type.GetType("testing.Business.StatusRecord"));
                }
                else
                {               
                    // get the records from the database
                    DataSource = StatusTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
                }

                // Adds unsaved new rows and any requested blank rows to the top of the DataSource
                // chosen above.
                AddNewRecords();
            
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// DataBind returns early when DataSource is null, which means LoadData has not run on this
        /// request. It binds the pagination controls and rebuilds the Status dropdown (at most 500
        /// values), keeping the current choice. It then binds the repeater and each row to its
        /// record by position, and hides rows whose ids are listed for deferred deletion.
        /// </summary>
        public override void DataBind()
        {
            base.DataBind();

            if (this.DataSource == null) return;

            this.BindPaginationControls();

            // The current choice is read before PopulateStatusFilter clears and rebuilds the
            // items, so it can be selected again afterwards.
            PopulateStatusFilter(MiscUtils.GetSelectedValue(StatusFilter, GetFromSession(StatusFilter)), 500);

            Repeater StatusTableControlRepeater = (Repeater)this.FindControl("StatusTableControlRepeater");
            StatusTableControlRepeater.DataSource = this.DataSource;
            StatusTableControlRepeater.DataBind();
                      
            int index = 0;
            foreach (RepeaterItem aItem in StatusTableControlRepeater.Items)
            {
                StatusTableControlRow StatusTableControlRow = (StatusTableControlRow)aItem.FindControl("StatusTableControlRow");
                // The repeater creates one item per array element in order, so the running index
                // pairs each row control with its record.
                StatusTableControlRow.DataSource = this.DataSource[index];
                StatusTableControlRow.DataBind();
                StatusTableControlRow.Visible = !this.InDeletedRecordIds(StatusTableControlRow);
                index++;
            }
        }

        /// <summary>
        /// First and Previous are disabled on the first page, and Next and Last on the last page.
        /// The page label is 1-based. Example: index 2 of 3 pages disables Next and Last and shows
        /// page 3.
        /// </summary>
        protected virtual void BindPaginationControls()
        {
            // Set the display text and bind the button controls for StatusTableControl

            this.StatusPagination.FirstPage.Enabled = !(this.PageIndex == 0);
            this.StatusPagination.LastPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
            // With zero pages, PageIndex 0 differs from TotalPages - 1 (-1), so the check above
            // would leave Last enabled; this line disables it, and the same applies to Next below.
            if (this.TotalPages == 0) this.StatusPagination.LastPage.Enabled = false;
            this.StatusPagination.NextPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
            if (this.TotalPages == 0) this.StatusPagination.NextPage.Enabled = false;
            this.StatusPagination.PreviousPage.Enabled = !(this.PageIndex == 0);

            
            if (this.TotalPages > 0)
            {
                this.StatusPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
            }
            else
            {
                this.StatusPagination.CurrentPage.Text = "0";
            }
            this.StatusPagination.PageSize.Text = this.PageSize.ToString();
            this.StatusTotalItems.Text = this.TotalRecords.ToString();
            this.StatusPagination.TotalItems.Text = this.TotalRecords.ToString();
            this.StatusPagination.TotalPages.Text = this.TotalPages.ToString();
        }

        /// <summary>
        /// Rows listed for deferred deletion are deleted, visible rows are saved, and other hidden
        /// rows are skipped. The two flags make PreRender reload the grid, and ResetData stops
        /// AddNewRecords from carrying unsaved new rows into the reload.
        /// </summary>
        public virtual void SaveData()
        {
            foreach (StatusTableControlRow recCtl in this.GetRecordControls())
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
        
            this.DataChanged = true;
            this.ResetData = true;
        }

        /// <summary>
        /// Returns the stored CurrentSortOrder instance itself, so a caller that changes the result
        /// changes the grid's sort as well.
        /// </summary>
        public virtual OrderBy CreateOrderBy()
        {
            return this.CurrentSortOrder;
        }

        /// <summary>
        /// Each filter control that holds a value adds a term joined with AND: Status equals the
        /// dropdown value, StatusID is at least the From box, StatusID is at most the To box, and
        /// Status contains the search text. InnerFilter on the shared table instance is cleared
        /// before the clause is built.
        /// </summary>
        public virtual WhereClause CreateWhereClause()
        {
          StatusTable.Instance.InnerFilter = null;
          WhereClause wc = new WhereClause();
          
          // Compose the WHERE clause consiting of:
          // 1. Static clause defined at design time.
          // 2. User selected search criteria.
          if (MiscUtils.IsValueSelected(StatusFilter))
          {
            wc.iAND(BaseStatusTable.Status, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(StatusFilter, GetFromSession(StatusFilter)), false, false);
          }
          if (MiscUtils.IsValueSelected(this.StatusIDFromFilter))
          {
        wc.iAND(BaseStatusTable.StatusID, BaseClasses.Data.BaseFilter.ComparisonOperator.GreaterThanOrEqualsTo, MiscUtils.GetSelectedValue(this.StatusIDFromFilter, GetFromSession(this.StatusIDFromFilter)), false, false);
          }
          if (MiscUtils.IsValueSelected(this.StatusIDToFilter))
          {
        wc.iAND(BaseStatusTable.StatusID, BaseClasses.Data.BaseFilter.ComparisonOperator.LessThanOrEqualsTo, MiscUtils.GetSelectedValue(this.StatusIDToFilter, GetFromSession(this.StatusIDToFilter)), false, false);
          }
          if (MiscUtils.IsValueSelected(this.StatusSearchArea))
          { 
            // Suggestion strings from FormatSuggestions may begin or end with "...", so those
            // marks are stripped from the textbox itself before searching. Example: "...pending"
            // becomes "pending".
            if (this.StatusSearchArea.Text.StartsWith("..."))
                this.StatusSearchArea.Text = this.StatusSearchArea.Text.Substring(3, this.StatusSearchArea.Text.Length - 3);
            if (this.StatusSearchArea.Text.EndsWith("..."))
                this.StatusSearchArea.Text = this.StatusSearchArea.Text.Substring(0, this.StatusSearchArea.Text.Length - 3);
            
            // Checked again because stripping can leave nothing, for example when the text was
            // only "...".
            if (MiscUtils.IsValueSelected(this.StatusSearchArea))
            {
              WhereClause search_wc = new WhereClause();
              // The text term goes into its own clause, which is then added with AND as one group,
              // so OR terms inside it cannot widen the other filters.
              search_wc.iOR(BaseStatusTable.Status, BaseClasses.Data.BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.StatusSearchArea, GetFromSession(this.StatusSearchArea)), true, false);
                            
              wc.iAND(search_wc);
            }
          }
          return wc;
        }
      
        /// <summary>
        /// Used by the auto-complete path. It reads the filter values from session, under keys made
        /// of the session id, the stored app-relative path and the control name with an "_Ajax"
        /// suffix, rather than from the controls. The search text is applied only when
        /// fromSearchControl is "StatusSearchArea".
        /// </summary>
        public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {
          StatusTable.Instance.InnerFilter = null;
          WhereClause wc = new WhereClause();
          
          // Compose the WHERE clause consiting of:
          // 1. Static clause defined at design time.
          // 2. User selected search criteria.
          
          string RelativeVirtualPath = (string)System.Web.HttpContext.Current.Session["AppRelatvieVirtualPath"];
          
          
          string Status_Filter_Ajax = (string)System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + RelativeVirtualPath + "StatusFilter_Ajax"];
          if (BaseClasses.Utils.MiscUtils.IsValueSelected(Status_Filter_Ajax))
          {
            wc.iAND(BaseStatusTable.Status, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, Status_Filter_Ajax, false, false);
          }
          
          string StatusIDFromFilter_Filter_Ajax = (string)System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + RelativeVirtualPath + "StatusIDFromFilter_Ajax"];
          if (BaseClasses.Utils.MiscUtils.IsValueSelected(StatusIDFromFilter_Filter_Ajax))
          {
            wc.iAND(BaseStatusTable.StatusID, BaseClasses.Data.BaseFilter.ComparisonOperator.GreaterThanOrEqualsTo, StatusIDFromFilter_Filter_Ajax, false, false);
          }
          
          string StatusIDToFilter_Filter_Ajax = (string)System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + RelativeVirtualPath + "StatusIDToFilter_Ajax"];
          if (BaseClasses.Utils.MiscUtils.IsValueSelected(StatusIDToFilter_Filter_Ajax))
          {
            wc.iAND(BaseStatusTable.StatusID, BaseClasses.Data.BaseFilter.ComparisonOperator.LessThanOrEqualsTo, StatusIDToFilter_Filter_Ajax, false, false);
          }
          if (BaseClasses.Utils.MiscUtils.IsValueSelected(searchText) && fromSearchControl == "StatusSearchArea")
          { 
            string searchToken = searchText;
            if (searchText.StartsWith("..."))
                searchToken = searchText.Substring(3, searchText.Length - 3);
            if (searchToken.EndsWith("..."))
                searchToken = searchToken.Substring(0, searchToken.Length - 3);
            // The token loses leading and trailing "..." and surrounding spaces before it goes
            // into the query.
            searchToken = searchToken.Trim();
            
            if (BaseClasses.Utils.MiscUtils.IsValueSelected(searchText))
            {
              WhereClause search_wc = new WhereClause();
              // In words-starting mode, a Status value matches if it starts with the token, or if
              // it contains the separators string followed directly by the token. Any other mode
              // uses a plain contains match.
              if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring"))
              {
                search_wc.iOR(BaseStatusTable.Status, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsStart, searchToken, true, false);
                search_wc.iOR(BaseStatusTable.Status, BaseClasses.Data.BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + searchToken, true, false);
              }
              else
                search_wc.iOR(BaseStatusTable.Status, BaseClasses.Data.BaseFilter.ComparisonOperator.Contains, searchToken, true, false);
                            
              wc.iAND(search_wc);
            }
          }
          return wc;
        }
        
    /// <summary>
    /// Pages through matching records 100 at a time, for at most 5 pages (500 records), until count
    /// suggestions have been collected. Each formatted Status value that contains the prefix,
    /// ignoring case, is handed to FormatSuggestions with a 50-character width. The sorted list is
    /// then returned as an array.
    /// </summary>
    public virtual string[] GetAutoCompletionList_StatusSearchArea(string prefixText, int count)
    {
      ArrayList resultList = new ArrayList();
      
      int loopCount = 0;
      int maxLoop = 5;
      WhereClause wc = this.CreateWhereClause(prefixText, "StatusSearchArea", "WordsStartingWithSearchString", "[^a-zA-Z0-9]");
      
      // The loop stops when enough suggestions exist or after maxLoop pages, whichever comes
      // first.
      while(resultList.Count < count && loopCount < maxLoop)
      {
        StatusRecord[] recordListPartial = StatusTable.GetRecords(wc, null, loopCount, 100);
        
        string resultItem = "";
        foreach (StatusRecord rec in recordListPartial)
        {
          if (resultList.Count >= count)
            break;
        
          resultItem = rec.Format(BaseStatusTable.Status);
            // Highlight using Case Insensitive search
          if (StringUtils.InvariantUCase(resultItem).Contains(StringUtils.InvariantUCase(prefixText)))
          {
            // FormatSuggestions adds to resultList itself, so its return value is not needed here.
            bool itemAlreadyAdded = this.FormatSuggestions(prefixText, resultItem, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList);
          }
        }
        // A page with fewer than 100 records is the last one, so no more queries are made.
        if (recordListPartial.Length < 100)
          break;
        loopCount++;
      }

      //Do an additonal case sensitive sort.
      resultList.Sort();

      string[] suggestionList = new string[resultList.Count];
      Array.Copy(resultList.ToArray(), suggestionList, resultList.Count);
      return suggestionList;
    }

    /// <summary>
    /// Finds where prefixText occurs in resultItem and cuts a window of up to columnLength
    /// characters around it, depending on the display mode, marking cut ends with "...". It then
    /// drops text on lines before and after the match and adds the result to resultList if it is
    /// not already there. It returns true only when a string was added.
    /// </summary>
    public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
    {
      // Highlight using Case Insensitive search
      int indexFound = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));

      string txtToAdd = null;
      bool RegExpPatternFound = false;
      bool itemAlreadyAdded = false;

      // In words-starting mode with no match at the start, the method looks for a separator
      // followed by the prefix. For "Is pending" and prefix "pen", the match starts at the space,
      // index 2.
      if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && (indexFound != 0))
      {
        System.Text.RegularExpressions.Regex r1 = new System.Text.RegularExpressions.Regex(AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        if (r1.IsMatch(resultItem))
        {
          indexFound = r1.Match(resultItem).Index;
          RegExpPatternFound = true;
        }

        // If the separator match is not a space, for example the "-" in "on-pending", the \S* form
        // moves back to the start of that non-space run. That gives index 0 for "on-pending".
        if (indexFound >= 0 && resultItem[indexFound].ToString() != " ")
        {
          System.Text.RegularExpressions.Regex r2 = new System.Text.RegularExpressions.Regex(@"\S*" + AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
          if (r2.IsMatch(resultItem))
          {
            indexFound = r2.Match(resultItem).Index;
            RegExpPatternFound = true;
          }
        }
      }

      // An item is shown only if the match is at the start, a pattern match was found, or the mode
      // is anywhere-in-string; otherwise nothing is added and the method returns false.
      if ((indexFound == 0) || RegExpPatternFound || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
      {
        if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
        {
          // In anywhere mode, \S* before the prefix moves the index back to the start of the word
          // that contains the match.
          System.Text.RegularExpressions.Regex r3 = new System.Text.RegularExpressions.Regex(@"\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
          if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && r3.IsMatch(resultItem)) 
          {
            indexFound = r3.Match(resultItem).Index;
            RegExpPatternFound = true;
          }

          // If the text from the match to the end fits in the width, it is kept whole, with "..."
          // in front when it does not start at 0. Otherwise it is cut to exactly columnLength
          // characters. Example: width 50, match at 10, length 80: 70 is over 50, so the result is
          // "..." plus 44 characters plus "...".
          if ((resultItem.Length - indexFound) <= columnLength)
          {
            if (indexFound == 0)
            {
              txtToAdd = resultItem;
            }
            else
              {
                txtToAdd = "..." + resultItem.Substring(indexFound, resultItem.Length - indexFound);
              }
          } 
          else
          {
            if (indexFound == 0)
            {
              txtToAdd = resultItem.Substring(indexFound, columnLength - 3) + "...";
            }
            else
            {
              txtToAdd = "..." + resultItem.Substring(indexFound, columnLength - 6) + "...";
            }
          }   
        }
        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
        {
          // Middle mode centres the match. Example: width 50 gives middleSize 25; a 120-character
          // item with the match at 60 gives "..." + Substring(35, 50) + "...".
          int middleSize = columnLength/2;

          if (resultItem.Length <= columnLength)
          {
            txtToAdd = resultItem;
          }
          else if ((indexFound + prefixText.Length) == columnLength)
          {
            txtToAdd = resultItem.Substring(0, columnLength) + "...";
          }
          else if ((resultItem.Length - indexFound) < (columnLength - middleSize)) 
          {          
            txtToAdd = "..." + resultItem.Substring(resultItem.Length-columnLength, columnLength);
          }
          else if (indexFound <= middleSize)
          {
            txtToAdd = resultItem.Substring(0, columnLength) + "...";
          }
          else
           {
             txtToAdd = "..." + resultItem.Substring(indexFound - middleSize, columnLength) + "...";
          }
        }
        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
        {
          // End mode moves indexFound to the first whitespace after the match start, or to the end
          // of the string, so the window ends at the end of the matched word.
          System.Text.RegularExpressions.Regex r4 = new System.Text.RegularExpressions.Regex(@"\s", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
          if (r4.IsMatch(resultItem, indexFound + 1))
            indexFound = r4.Match(resultItem, indexFound + 1).Index;
          else
            indexFound = resultItem.Length;
      
          if (indexFound > resultItem.Length)
            indexFound = resultItem.Length;

      
          // If the word end falls within the width, the text runs from the start of the item.
          // Otherwise the window ends at the word end. Example: width 50, word end 70 in a
          // 100-character item gives "..." + Substring(26, 44) + "...".
          if (indexFound <= columnLength)
          {
            if (indexFound == resultItem.Length)
            {
              txtToAdd = resultItem.Substring(0, indexFound);
            }
            else
            {
              txtToAdd = resultItem.Substring(0, indexFound) + "...";
            }
          }
          else
          {
            if (indexFound == resultItem.Length)
            {
              txtToAdd = "..." + resultItem.Substring(indexFound - (columnLength - 3),  columnLength - 3);
            }
            else
            {
              txtToAdd = "..." + resultItem.Substring(indexFound - (columnLength - 6),  columnLength - 6) + "...";
            }
          }
        }
      
        // Eliminate everything after the first newline found
        int indexOfTextToHighLight =  txtToAdd.IndexOf(prefixText, System.StringComparison.InvariantCultureIgnoreCase);
        // The newline searches below start from the match inside the shortened text; 0 is used
        // when the prefix was cut out of it.
        if (indexOfTextToHighLight < 0) indexOfTextToHighLight = 0;
        System.Text.RegularExpressions.Regex rNewLine1 = new System.Text.RegularExpressions.Regex(@"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

        int indexOfFirstNewLine = -1;
        // Only newlines after the match are found here, so the matched line is kept and the lines
        // after it are dropped, with "..." added back if the text had one at the end.
        if (rNewLine1.IsMatch(txtToAdd, indexOfTextToHighLight))
          indexOfFirstNewLine = rNewLine1.Match(txtToAdd, indexOfTextToHighLight).Index;

        if (indexOfFirstNewLine > -1)
        { 
          if (txtToAdd.EndsWith("..."))
            txtToAdd = txtToAdd.Substring(0, indexOfFirstNewLine) + "...";
          else
            txtToAdd = txtToAdd.Substring(0, indexOfFirstNewLine);

        }
          
        // Eliminate everything before the last newline found
        System.Text.RegularExpressions.Regex rNewLine2 = new System.Text.RegularExpressions.Regex(@"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft);
        
        int indexOfLastNewLine = -1;
        // With RightToLeft, the search runs leftward from the match position and finds the last
        // newline before it. Cutting after it, skipping 1 or 2 characters for \n or \r\n, keeps
        // the matched line and a leading "..." if there was one.
        if (rNewLine2.IsMatch(txtToAdd, indexOfTextToHighLight))
          indexOfLastNewLine = rNewLine2.Match(txtToAdd, indexOfTextToHighLight).Index;

        if (indexOfLastNewLine > -1)
        { 
          if (txtToAdd.StartsWith("..."))
            txtToAdd = "..." + txtToAdd.Substring(indexOfLastNewLine + rNewLine2.Match(txtToAdd, indexOfTextToHighLight).Length);
          else
            txtToAdd = txtToAdd.Substring(indexOfLastNewLine + rNewLine2.Match(txtToAdd, indexOfTextToHighLight).Length);
        }

       
        // Duplicate suggestions are skipped, so several records with the same visible text produce
        // one entry.
        if (txtToAdd != null && !resultList.Contains(txtToAdd)) {            
          resultList.Add(txtToAdd);
          itemAlreadyAdded = true;
        }
      }
      return itemAlreadyAdded;
    }
        
        protected virtual void GetPageSize()
        {
            if (this.StatusPagination.PageSize.Text.Length > 0)
            {
            }
        }

        /// <summary>
        /// Unless ResetData is set, visible unsaved rows in the repeater are rebuilt as records
        /// from their Status and StatusID text, so typed values survive a reload. AddNewRecord
        /// blank records go in front of those. Example: 10 fetched records, 1 unsaved row and
        /// AddNewRecord 2 gives 13 entries: 2 blanks, the unsaved row, then the 10 records.
        /// </summary>
        protected virtual void AddNewRecords()
        {
            ArrayList newRecordList = new ArrayList();

            if (!this.ResetData)
            {
                Repeater StatusTableControlRepeater = (Repeater)this.FindControl("StatusTableControlRepeater");

                foreach (RepeaterItem item in StatusTableControlRepeater.Items)
                {
                    StatusTableControlRow StatusTableControlRow = (StatusTableControlRow)item.FindControl("StatusTableControlRow");
                    if (StatusTableControlRow.Visible)
                    {
                        if (StatusTableControlRow.IsNewRecord)
                        {
                             StatusRecord rec = new StatusRecord();
                             
                            if (StatusTableControlRow.Status.Text != "")
                            {
                              rec.Parse(StatusTableControlRow.Status.Text, BaseStatusTable.Status);
                            }
                            if (StatusTableControlRow.StatusID.Text != "")
                            {
                              rec.Parse(StatusTableControlRow.StatusID.Text, BaseStatusTable.StatusID);
                            }
                            newRecordList.Add(rec);
                        }
                    }
                }
            }

            for (int i = 1; i <= this.AddNewRecord; i++)
            {
                newRecordList.Insert(0, new StatusRecord());
            }

            this.AddNewRecord = 0;

            // Finally , Add any new records to the DataSource
            if (newRecordList.Count > 0)
            {
                // Convert the datasource to an arraylist so that new items can be added to it.
                ArrayList finalList = new ArrayList(this.DataSource);
                finalList.InsertRange(0, newRecordList);
                this.DataSource = (StatusRecord[])finalList.ToArray(Type.GetType("testing.Business.StatusRecord"));
            }
        }

        # region "Helper Methods"

        /// <summary>
        /// New rows have no stored record to delete, so they are not listed. A comma goes in front
        /// of every entry but the first: "" becomes "[4]", then "[4],[9]".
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
        /// The id is searched for with its brackets, so "[1]" does not match inside "[12]".
        /// </summary>
        private bool InDeletedRecordIds(StatusTableControlRow rec)
        {
            if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
            {
                return false;
            }

            return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
        }

        # endregion

          #region "Properties"
    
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


          #endregion

          #region "Getting And Setting Current Page Data"

    /// <summary>
    /// Fills the dropdown with distinct Status values in ascending order, up to maxItems of them.
    /// Boolean columns show the raw value and others the formatted one. The previous value is
    /// selected before the "All" item, with value "--ANY--", is inserted at the top.
    /// </summary>
    protected virtual void PopulateStatusFilter(string selectedValue, int maxItems)
    {
      WhereClause wc = new WhereClause();
      OrderBy orderBy = new OrderBy(false, true);
      orderBy.Add(BaseStatusTable.Status, OrderByItem.OrderDir.Asc);
      
      string[] distinctValues = StatusTable.GetValues(BaseStatusTable.Status, wc, orderBy, maxItems);

      this.StatusFilter.Items.Clear();

      foreach (string distinctValue in distinctValues)
      {
        string itemText;

        if (BaseStatusTable.Status.IsColumnValueTypeBoolean())
          itemText = distinctValue;
        else
          itemText = BaseStatusTable.Status.Format(distinctValue);
        
        ListItem item = new ListItem(itemText, distinctValue);
        this.StatusFilter.Items.Add(item);
      }
      
      MiscUtils.SetSelectedValue(this.StatusFilter, selectedValue);
      this.StatusFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "testing"), "--ANY--"));
    }
          
    /// <summary>
    /// Builds the same terms as CreateWhereClause except the Status equality, including stripping
    /// "..." from the search textbox.
    /// </summary>
    public virtual WhereClause CreateWhereClause_StatusFilter()
    {
      WhereClause wc = new WhereClause();
      if (MiscUtils.IsValueSelected(this.StatusIDFromFilter))
      {
        wc.iAND(BaseStatusTable.StatusID, BaseClasses.Data.BaseFilter.ComparisonOperator.GreaterThanOrEqualsTo, MiscUtils.GetSelectedValue(this.StatusIDFromFilter, GetFromSession(this.StatusIDFromFilter)), false, false);
      }
      if (MiscUtils.IsValueSelected(this.StatusIDToFilter))
      {
        wc.iAND(BaseStatusTable.StatusID, BaseClasses.Data.BaseFilter.ComparisonOperator.LessThanOrEqualsTo, MiscUtils.GetSelectedValue(this.StatusIDToFilter, GetFromSession(this.StatusIDToFilter)), false, false);
      }
      if (MiscUtils.IsValueSelected(this.StatusSearchArea))
      { 
        if (this.StatusSearchArea.Text.StartsWith("..."))
          this.StatusSearchArea.Text = this.StatusSearchArea.Text.Substring(3, this.StatusSearchArea.Text.Length - 3);
        if (this.StatusSearchArea.Text.EndsWith("..."))
          this.StatusSearchArea.Text = this.StatusSearchArea.Text.Substring(0, this.StatusSearchArea.Text.Length - 3);
            
        if (MiscUtils.IsValueSelected(this.StatusSearchArea))
        {
          WhereClause search_wc = new WhereClause();
          search_wc.iOR(BaseStatusTable.Status, BaseClasses.Data.BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.StatusSearchArea, GetFromSession(this.StatusSearchArea)), true, false);
                            
            wc.iAND(search_wc);
        }
      }
          return wc;
    }
                                                                                
    /// <summary>
    /// Builds the dropdown and StatusID range terms of CreateWhereClause, without the text search
    /// term.
    /// </summary>
    public virtual WhereClause CreateWhereClause_StatusSearchArea()
    {
      WhereClause wc = new WhereClause();
      if (MiscUtils.IsValueSelected(StatusFilter))
      {
        wc.iAND(BaseStatusTable.Status, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(StatusFilter, GetFromSession(StatusFilter)), false, false);
      }
      if (MiscUtils.IsValueSelected(this.StatusIDFromFilter))
      {
        wc.iAND(BaseStatusTable.StatusID, BaseClasses.Data.BaseFilter.ComparisonOperator.GreaterThanOrEqualsTo, MiscUtils.GetSelectedValue(this.StatusIDFromFilter, GetFromSession(this.StatusIDFromFilter)), false, false);
      }
      if (MiscUtils.IsValueSelected(this.StatusIDToFilter))
      {
        wc.iAND(BaseStatusTable.StatusID, BaseClasses.Data.BaseFilter.ComparisonOperator.LessThanOrEqualsTo, MiscUtils.GetSelectedValue(this.StatusIDToFilter, GetFromSession(this.StatusIDToFilter)), false, false);
      }
      return wc;
    }
          #endregion

          #region "Event Handlers"
    

        /// <summary>
        /// Click handlers run before PreRender, so the flags they set are seen here. The grid is
        /// reloaded only when no error was flagged and there was a refresh, a data change or a
        /// reset. Errors become a browser alert instead of being rethrown, and the transaction
        /// always ends in finally.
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
                // Display using client-side javascript.
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

        /// <summary>
        /// Writes the same session keys that Control_Init reads back and then clears.
        /// </summary>
        protected override void SaveControlsToSession()
        {
            // Save filter controls to values to session.
            base.SaveControlsToSession();
            
            this.SaveToSession(this.StatusFilter, this.StatusFilter.SelectedValue);
            this.SaveToSession(this.StatusIDFromFilter, this.StatusIDFromFilter.Text);
            this.SaveToSession(this.StatusIDToFilter, this.StatusIDToFilter.Text);
            this.SaveToSession(this.StatusSearchArea, this.StatusSearchArea.Text);
            
            if (this.CurrentSortOrder != null)
                this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());

            this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
            this.SaveToSession(this, "Page_Size", this.PageSize.ToString());

            this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
          }

    /// <summary>
    /// Also stores the page's app-relative path under a fixed session key, which the four-argument
    /// CreateWhereClause uses to build the keys it reads.
    /// </summary>
    protected void SaveControlsToSession_Ajax()
    {
        // Save filter controls to session.
      this.SaveToSession("StatusFilter_Ajax", this.StatusFilter.SelectedValue);
      this.SaveToSession("StatusIDFromFilter_Ajax", this.StatusIDFromFilter.Text);
      this.SaveToSession("StatusIDToFilter_Ajax", this.StatusIDToFilter.Text);
      this.SaveToSession("StatusSearchArea_Ajax", this.StatusSearchArea.Text);
      System.Web.HttpContext.Current.Session["AppRelatvieVirtualPath"] = Page.AppRelativeVirtualPath;
    }

    protected override void ClearControlsFromSession()
    {
            // Clear filter controls values from session.
      base.ClearControlsFromSession();
      
      this.RemoveFromSession(StatusFilter);
      this.RemoveFromSession(StatusIDFromFilter);
      this.RemoveFromSession(StatusIDToFilter);
      this.RemoveFromSession(StatusSearchArea);

      this.RemoveFromSession(this, "Order_By");
      this.RemoveFromSession(this, "Page_Index");
      this.RemoveFromSession(this, "Page_Size");
      
      this.RemoveFromSession(this, "DeletedRecordIds");
    }

    /// <summary>
    /// Runs after Init on postbacks, so these values replace the ones Init took from session. With
    /// no stored sort, the default order is used; page index and size change only when present.
    /// </summary>
    protected override void LoadViewState(object savedState)
    {
      base.LoadViewState(savedState);
      
        string orderByStr = (string)ViewState["StatusTableControl_OrderBy"];
        if (orderByStr != null && orderByStr.Length > 0)
          this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
        else
          this.CurrentSortOrder = new OrderBy(true, true);
        if (ViewState["Page_Index"] != null)
          this.PageIndex = (int)ViewState["Page_Index"];
        if (ViewState["Page_Size"] != null)
          this.PageSize = (int)ViewState["Page_Size"];
        
          this.DeletedRecordIds = (string)this.ViewState["DeletedRecordIds"];
        }

    /// <summary>
    /// The values are put into ViewState before base.SaveViewState runs, so they are included in
    /// the saved state.
    /// </summary>
    protected override Object SaveViewState()
    {
        if (this.CurrentSortOrder != null)
          this.ViewState["StatusTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
        this.ViewState["Page_Index"] = this.PageIndex;
        this.ViewState["Page_Size"] = this.PageSize;

        this.ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
        
        return (base.SaveViewState());
    }
    
    /// <summary>
    /// Setting DataChanged is what makes PreRender reload the grid at the new index.
    /// </summary>
    public virtual void StatusPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
        try
        {
            this.PageIndex = 0;
            
            
            this.DataChanged = true;
        }
        catch (Exception ex)
        {
            this.Page.ErrorOnPage = true;

            
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
    }

    /// <summary>
    /// Only a flag is set, because the last index depends on TotalPages, which LoadData computes
    /// after counting the records.
    /// </summary>
    public virtual void StatusPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
        try
        {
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
            // No upper bound is checked here; LoadData clamps it. Example: index 2 of 3 pages
            // becomes 3, then is set back to 2.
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
        try
        {
            this.DataChanged = true;

            // A non-numeric page size or page number throws, and the catch sets ErrorOnPage, which
            // also stops the PreRender reload.
            this.PageSize = System.Convert.ToInt32(this.StatusPagination.PageSize.Text);
            // The page box shows a 1-based number, so 1 is subtracted to get the index.
            this.PageIndex = System.Convert.ToInt32(this.StatusPagination.CurrentPage.Text) - 1;
            
            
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
            // Nothing happens on the first page, and DataChanged stays unset, so no reload is
            // triggered.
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
    /// If StatusID is already in the sort, its direction flips; otherwise the sort is reset to
    /// StatusID ascending alone. The change is made on CurrentSortOrder in place.
    /// </summary>
    public virtual void StatusIDLabel1_Click(object sender, EventArgs args)
    {
    
      OrderByItem sd = this.CurrentSortOrder.Find(BaseStatusTable.StatusID);
      
      if (sd != null)
      {
        sd.Reverse();
      }
      else
      {
        this.CurrentSortOrder.Reset();
        this.CurrentSortOrder.Add(BaseStatusTable.StatusID, OrderByItem.OrderDir.Asc);
      }
      
      this.DataChanged = true;
    }

    /// <summary>
    /// Same toggle as the StatusID header, applied to the Status column.
    /// </summary>
    public virtual void StatusLabel1_Click(object sender, EventArgs args)
    {
    
      OrderByItem sd = this.CurrentSortOrder.Find(BaseStatusTable.Status);
      
      if (sd != null)
      {
        sd.Reverse();
      }
      else
      {
        this.CurrentSortOrder.Reset();
        this.CurrentSortOrder.Add(BaseStatusTable.Status, OrderByItem.OrderDir.Asc);
      }
      
      this.DataChanged = true;
    }

      /// <summary>
      /// The {PK} placeholder is filled from the first checked row by this control's
      /// ModifyRedirectUrl, then by the page's. If no row is checked, the exception is caught,
      /// rolled back and shown as an alert, and no redirect happens. The redirect comes after
      /// finally, so the transaction has ended before leaving the page.
      /// </summary>
      public virtual void StatusCopyButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
      {
        string url = "../Status/AddStatusPage.aspx?Status={PK}";
          bool shouldRedirect = true;
          string exceptionMessage = null;

          try
          {
            DbUtils.StartTransaction();


            url = this.ModifyRedirectUrl(url, "", false);
            
            url = Page.ModifyRedirectUrl(url, "", false);
            Page.CommitTransaction(sender);
          }
          catch (Exception ex)
          {
            Page.RollBackTransaction(sender);
            shouldRedirect = false;
            Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);

          }
          finally
          {
            DbUtils.EndTransaction();
          }

        if (shouldRedirect)
        {
          Page.ShouldSaveControlsToSession = true;
          this.Page.Response.Redirect(url);
        }
        else if (exceptionMessage != null && shouldRedirect == false)
        {
          // For Popup close windows, control shold never come here as it has beendirected to a new url
          
            Page.ShouldSaveControlsToSession = true;
            Page.CloseWindow(true);
          
        }
      }

      public virtual void StatusDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
      {

        try
        {
          DbUtils.StartTransaction();

          // When the page reports a refresh, no rows are deleted, but the transaction is still
          // committed.
          if (this.Page.IsPageRefresh)
          {
          }
          else
          {
            // Deletes the checked rows at once. If none are checked an exception is thrown, which
            // leads to a rollback and an alert.
            this.DeleteSelectedRecords(false);
          }
          Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {
          Page.RollBackTransaction(sender);
          Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);

        }
        finally
        {
          DbUtils.EndTransaction();
        }

      }

      /// <summary>
      /// Works like the copy button, but builds the edit page URL.
      /// </summary>
      public virtual void StatusEditButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
      {
        string url = "../Status/EditStatusPage.aspx?Status={PK}";
          bool shouldRedirect = true;
          string exceptionMessage = null;

          try
          {
            DbUtils.StartTransaction();


            url = this.ModifyRedirectUrl(url, "", false);
            
            url = Page.ModifyRedirectUrl(url, "", false);
            Page.CommitTransaction(sender);
          }
          catch (Exception ex)
          {
            Page.RollBackTransaction(sender);
            shouldRedirect = false;
            Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);

          }
          finally
          {
            DbUtils.EndTransaction();
          }

        if (shouldRedirect)
        {
          Page.ShouldSaveControlsToSession = true;
          this.Page.Response.Redirect(url);
        }
        else if (exceptionMessage != null && shouldRedirect == false)
        {
          // For Popup close windows, control shold never come here as it has beendirected to a new url
          
            Page.ShouldSaveControlsToSession = true;
            Page.CloseWindow(true);
          
        }
      }

      /// <summary>
      /// Exports to CSV with the grid's current filter and sort and no page index, limited to the
      /// StatusID and Status columns.
      /// </summary>
      public virtual void StatusExportButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
      {

        try
        {
          DbUtils.StartTransaction();

          WhereClause wc = this.CreateWhereClause();
          OrderBy orderBy = null;
     
          orderBy = CreateOrderBy();
          
          BaseColumn[] columns = new BaseColumn[]{BaseStatusTable.StatusID,
            BaseStatusTable.Status,
            null};
          ExportData ed = new ExportData(StatusTable.Instance, wc, orderBy, columns);
          ed.ExportToCSV(Page.Response);
          Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {
          Page.RollBackTransaction(sender);
          Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);

        }
        finally
        {
          DbUtils.EndTransaction();
        }

      }

      public virtual void StatusExportExcelButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
      {

        try
        {
          DbUtils.StartTransaction();

          WhereClause wc = this.CreateWhereClause();
          OrderBy orderBy = null;
     
          orderBy = CreateOrderBy();
          
          ExportData ed = new ExportData(StatusTable.Instance, wc, orderBy);
          // The second argument of each column is its format: "0" for the numeric id and "Default"
          // for the text.
          ed.AddColumn(new ExcelColumn(BaseStatusTable.StatusID, "0"));ed.AddColumn(new ExcelColumn(BaseStatusTable.Status, "Default"));
          ed.ExportToExcel(Page.Response);
          Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {
          Page.RollBackTransaction(sender);
          Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);

        }
        finally
        {
          DbUtils.EndTransaction();
        }

      }

      public virtual void StatusImportButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
      {
        string url = "../Shared/SelectFileToImport.aspx?TableName=Status";

          try
          {
            DbUtils.StartTransaction();

            // The popup is centred on the screen: with availHeight 1080, top is (1080 - 500) / 2 =
            // 290. The URL parameters are encrypted before use.
            string popupScript = "window.open('" + Page.EncryptUrlParameter(url) + "','importWindow', 'width=700, height=500,top=' +(screen.availHeight-500)/2 + ',left=' + (screen.availWidth-700)/2+ ', resizable=yes, scrollbars=yes,modal=yes');";

              // A ScriptManager startup script runs on both full and partial postbacks.
              System.Web.UI.ScriptManager.RegisterStartupScript(Page, Page.GetType(), "OpenPopup", popupScript, true);
            Page.CommitTransaction(sender);
          }
          catch (Exception ex)
          {
            Page.RollBackTransaction(sender);
            Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);

          }
          finally
          {
            DbUtils.EndTransaction();
          }
      }

      /// <summary>
      /// Works like the copy button, but the URL has no placeholder, so no selected row is needed.
      /// </summary>
      public virtual void StatusNewButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
      {
        string url = "../Status/AddStatusPage.aspx";
          bool shouldRedirect = true;
          string exceptionMessage = null;

          try
          {
            DbUtils.StartTransaction();


            url = this.ModifyRedirectUrl(url, "", false);
            
            url = Page.ModifyRedirectUrl(url, "", false);
            Page.CommitTransaction(sender);
          }
          catch (Exception ex)
          {
            Page.RollBackTransaction(sender);
            shouldRedirect = false;
            Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);

          }
          finally
          {
            DbUtils.EndTransaction();
          }

        if (shouldRedirect)
        {
          Page.ShouldSaveControlsToSession = true;
          this.Page.Response.Redirect(url);
        }
        else if (exceptionMessage != null && shouldRedirect == false)
        {
          // For Popup close windows, control shold never come here as it has beendirected to a new url
          
            Page.ShouldSaveControlsToSession = true;
            Page.CloseWindow(true);
          
        }
      }

      /// <summary>
      /// Builds a PDF of every matching record in batches of 1000. The loop stops on an empty
      /// batch, when the counter reaches the record count, or when RunQuery is off. Example: 2500
      /// records gives batches of 1000, 1000 and 500, then the counter equals 2500 and the loop
      /// ends.
      /// </summary>
      public virtual void StatusPDFButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
      {

        try
        {
          DbUtils.StartTransaction();

          PDFReport report = new PDFReport();

          // The report layout file is found relative to the current page.
          report.SpecificReportFileName = this.Page.Server.MapPath("ShowStatusTablePage.StatusPDFButton.report");
          report.Title = "Status";
          
          // Each column has a header, an alignment, a placeholder key and a width; AddData below
          // uses the same keys to put values in the matching column.
          report.AddColumn(BaseStatusTable.StatusID.Name, ReportEnum.Align.Right, "${StatusTable.StatusID.Name}", ReportEnum.Align.Right, 15);
          report.AddColumn(BaseStatusTable.Status.Name, ReportEnum.Align.Left, "${StatusTable.Status.Name}", ReportEnum.Align.Left, 20);

          WhereClause wc = this.CreateWhereClause();
          OrderBy orderBy = this.CreateOrderBy();

          int pageSize = 1000;
          int pageIndex = 0;
          int recordCounter = 0;
          int totalRecords = StatusTable.GetRecordCount(wc);

          report.Page = Page.GetResourceValue("Txt:Page", "testing");

          
          report.ApplicationPath = this.Page.MapPath(this.Page.Request.ApplicationPath);

          StatusTable.GetColumnList();
          StatusRecord[] itemList = null;
          do
          {
            itemList = StatusTable.GetRecords(wc, orderBy, pageIndex, pageSize);

            if (itemList != null && itemList.Length > 0 && wc.RunQuery)
            {
              foreach (StatusRecord rec in itemList)
              {                 
                report.AddData("${StatusTable.StatusID.Name}", rec.Format(BaseStatusTable.StatusID),ReportEnum.Align.Right, 100);
                report.AddData("${StatusTable.Status.Name}", rec.Format(BaseStatusTable.Status),ReportEnum.Align.Left, 100);
                report.WriteRow();
                
              }
              pageIndex++;
              recordCounter += itemList.Length;
            }
          } while (itemList != null && itemList.Length > 0 && recordCounter < totalRecords && wc.RunQuery);

          report.Close();

          // The file is sent as an attachment named from the report title, here "Status.pdf".
          NetUtils.WriteResponseBinaryAttachment(this.Page.Response, report.Title + ".pdf", report.ReportInByteArray, 0, true);
          Page.CommitTransaction(sender);

        }
        catch (Exception ex)
        {
          Page.RollBackTransaction(sender);
          Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);

        }
        finally
        {
          DbUtils.EndTransaction();
        }

      }

      public virtual void StatusRefreshButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
      {
        try
        {
          // The control is found by id on the whole page and its ResetData is set, so its
          // PreRender reloads it and drops unsaved new rows. If the control is not found, the
          // exception is caught and shown as an alert.
          StatusTableControl thisControl = (StatusTableControl)this.Page.FindControlRecursively("StatusTableControl");
          thisControl.ResetData = true;

        }
        catch (Exception ex)
        {
          this.Page.ErrorOnPage = true;

            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }

      public virtual void StatusResetButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
      {
        try
        {
          StatusFilter.ClearSelection();
          StatusIDFromFilter.Text = "";
          StatusIDToFilter.Text = "";
          StatusSearchArea.Text = "";
          // The sort is reset, then replaced by the one in session if any, otherwise by a new
          // default order. Control_Init removes that session entry after reading it.
          CurrentSortOrder.Reset();

          if (this.InSession(this, "Order_By"))
              this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
          else
              this.CurrentSortOrder = new OrderBy(true, true);
          
          DataChanged = true;
        }
        catch (Exception ex)
        {
            Page.ErrorOnPage = true;

            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }

      public virtual void StatusWordButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
      {

        try
        {
          DbUtils.StartTransaction();

          WordReport report = new WordReport();

          report.SpecificReportFileName = Page.Server.MapPath("ShowStatusTablePage.StatusWordButton.report");
          report.Title = "Status";
          
          report.AddColumn(BaseStatusTable.StatusID.Name, ReportEnum.Align.Right, "${StatusTable.StatusID.Name}", ReportEnum.Align.Right, 15);
          report.AddColumn(BaseStatusTable.Status.Name, ReportEnum.Align.Left, "${StatusTable.Status.Name}", ReportEnum.Align.Left, 20);

          WhereClause wc = this.CreateWhereClause();
          OrderBy orderBy = this.CreateOrderBy();

          int pageSize = 1000;
          int pageIndex = 0;
          int recordCounter = 0;
          int totalRecords = StatusTable.GetRecordCount(wc);

          report.Page = Page.GetResourceValue("Txt:Page", "testing");

          report.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);

          StatusTable.GetColumnList();
          StatusRecord[] itemList = null;
          do
          {
            itemList = StatusTable.GetRecords(wc, orderBy, pageIndex, pageSize);

            if (itemList != null && itemList.Length > 0 && wc.RunQuery)
            {
              foreach (StatusRecord rec in itemList)
              {                 
                report.AddData("${StatusTable.StatusID.Name}", rec.Format(BaseStatusTable.StatusID),ReportEnum.Align.Right, 100);
                report.AddData("${StatusTable.Status.Name}", rec.Format(BaseStatusTable.Status),ReportEnum.Align.Left, 100);
                report.WriteRow();
                
              }
              pageIndex++;
              recordCounter += itemList.Length;
            }
          } while (itemList != null && itemList.Length > 0 && recordCounter < totalRecords && wc.RunQuery);

          report.save();

          NetUtils.WriteResponseBinaryAttachment(this.Page.Response, report.Title + ".doc", report.ReportInByteArray, 0, true);
          Page.CommitTransaction(sender);

        }
        catch (Exception ex)
        {
          Page.RollBackTransaction(sender);
          Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);

        }
        finally
        {
          DbUtils.EndTransaction();
        }

      }

      public virtual void StatusFilterButton_Click(object sender, System.EventArgs args)
      {
          try
          {
              // The filter values are read from the controls during the PreRender reload, so
              // setting the flag is enough.
              DataChanged = true;
          }
          catch (Exception ex)
          {
              Page.ErrorOnPage = true;
              MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
      }

      public virtual void StatusSearchButton_Click(object sender, System.EventArgs args)
      {
          try
          {
              DataChanged = true;
          }
          catch (Exception ex)
          {
              Page.ErrorOnPage = true;
              MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
      }

      protected virtual void StatusFilter_SelectedIndexChanged(object sender, EventArgs args)
      {
          // Changing the dropdown reloads the grid in the same way as the filter button.
          DataChanged = true;
      }

          #endregion

        #region Properties

      public int PageSize {
        get
        {
          return this._PageSize;
        }
        set
        {
          this._PageSize = value;
        }
      }

      public int PageIndex {
        get
        {
          return this._PageIndex;
        }
        set
        {
          this._PageIndex = value;
        }
      }

      public int TotalRecords {
        get
        {
          return this._TotalRecords;
        }
        // TotalPages is the ceiling of records divided by page size: 21 records at size 10 gives
        // 3, and 0 records gives 0. With a page size of 0 or less, TotalPages is left unchanged.
        set
        {
          if (this.PageSize > 0)
            this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));

          this._TotalRecords = value;
        }
      }
 
      public int TotalPages {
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
        // Not stored in view state, so it affects only the request in which it was set.
        set
        {
          this._DisplayLastPage = value;
        }
      }

      public bool DataChanged {
        get
        {
          return this._DataChanged;
        }
        set
        {
          this._DataChanged = value;
        }
      }

      public bool ResetData {
        get
        {
          return this._ResetData;
        }
        set
        {
          this._ResetData = value;
        }
      }

      public int AddNewRecord {
        get
        {
          return this._AddNewRecord;
        }
        set
        {
          this._AddNewRecord = value;
        }
      }

      public BaseClasses.Data.OrderBy  CurrentSortOrder {
        get
        {
          return this._CurrentSortOrder;
        }
        set
        {
          this._CurrentSortOrder = value;
        }
      }

      public StatusRecord[] DataSource {
        get
        {
          return this._DataSource;
        }
        set
        {
          this._DataSource = value;
        }
      }

      // Make the data field available for access



      public System.Web.UI.WebControls.ImageButton StatusCopyButton
      {
        // Each control accessor searches the control tree by id on every call and keeps no
        // reference, so repeated calls repeat the search.
        get
        {
          return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "StatusCopyButton")));
        }
      }

      // Make the data field available for access



      public System.Web.UI.WebControls.ImageButton StatusDeleteButton
      {
        get
        {
          return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "StatusDeleteButton")));
        }
      }

      // Make the data field available for access



      public System.Web.UI.WebControls.ImageButton StatusEditButton
      {
        get
        {
          return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "StatusEditButton")));
        }
      }

      // Make the data field available for access



      public System.Web.UI.WebControls.ImageButton StatusExportButton
      {
        get
        {
          return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "StatusExportButton")));
        }
      }

      // Make the data field available for access



      public System.Web.UI.WebControls.ImageButton StatusExportExcelButton
      {
        get
        {
          return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "StatusExportExcelButton")));
        }
      }

   
      // Generate properties to access the dataset fields



      public System.Web.UI.WebControls.DropDownList StatusFilter
      {
        get
        {
          return ((System.Web.UI.WebControls.DropDownList)(MiscUtils.FindControlRecursively(this, "StatusFilter")));
        }
      }

      public IThemeButton StatusFilterButton
      {
        get
        {
          return ((IThemeButton)(MiscUtils.FindControlRecursively(this, "StatusFilterButton")));
        }
      }

      // Generate properties to access the dataset fields



      public System.Web.UI.WebControls.TextBox StatusIDFromFilter
      {
        get
        {
          return ((System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "StatusIDFromFilter")));
        }
      }

      // Make the data field available for access



      public System.Web.UI.WebControls.Literal StatusIDLabel
      {
        get
        {
          return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "StatusIDLabel")));
        }
      }

      // Make the data field available for access



      public System.Web.UI.WebControls.LinkButton StatusIDLabel1
      {
        get
        {
          return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "StatusIDLabel1")));
        }
      }

      // Generate properties to access the dataset fields



      public System.Web.UI.WebControls.TextBox StatusIDToFilter
      {
        get
        {
          return ((System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "StatusIDToFilter")));
        }
      }

      // Make the data field available for access



      public System.Web.UI.WebControls.ImageButton StatusImportButton
      {
        get
        {
          return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "StatusImportButton")));
        }
      }

      // Make the data field available for access



      public System.Web.UI.WebControls.Literal StatusLabel
      {
        get
        {
          return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "StatusLabel")));
        }
      }

      // Make the data field available for access



      public System.Web.UI.WebControls.LinkButton StatusLabel1
      {
        get
        {
          return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "StatusLabel1")));
        }
      }

      // Make the data field available for access



      public System.Web.UI.WebControls.ImageButton StatusNewButton
      {
        get
        {
          return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "StatusNewButton")));
        }
      }

      public IPagination StatusPagination
      {
        get
        {
          // Pagination is reached through the IPagination interface, which exposes the page
          // buttons and the text boxes read and written above.
          return ((IPagination)(MiscUtils.FindControlRecursively(this, "StatusPagination")));
        }
      }

      // Make the data field available for access



      public System.Web.UI.WebControls.ImageButton StatusPDFButton
      {
        get
        {
          return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "StatusPDFButton")));
        }
      }

      // Make the data field available for access



      public System.Web.UI.WebControls.ImageButton StatusRefreshButton
      {
        get
        {
          return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "StatusRefreshButton")));
        }
      }

      // Make the data field available for access



      public System.Web.UI.WebControls.ImageButton StatusResetButton
      {
        get
        {
          return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "StatusResetButton")));
        }
      }

      // Generate properties to access the dataset fields



      public System.Web.UI.WebControls.TextBox StatusSearchArea
      {
        get
        {
          return ((System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "StatusSearchArea")));
        }
      }

      public IThemeButton StatusSearchButton
      {
        get
        {
          return ((IThemeButton)(MiscUtils.FindControlRecursively(this, "StatusSearchButton")));
        }
      }

      // Make the data field available for access



      public System.Web.UI.WebControls.Literal StatusTitle
      {
        get
        {
          return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "StatusTitle")));
        }
      }

      // Make the data field available for access



      public System.Web.UI.WebControls.CheckBox StatusToggleAll
      {
        get
        {
          return ((System.Web.UI.WebControls.CheckBox)(MiscUtils.FindControlRecursively(this, "StatusToggleAll")));
        }
      }

      // Make the data field available for access



      public System.Web.UI.WebControls.Label StatusTotalItems
      {
        get
        {
          return ((System.Web.UI.WebControls.Label)(MiscUtils.FindControlRecursively(this, "StatusTotalItems")));
        }
      }

      // Make the data field available for access



      public System.Web.UI.WebControls.ImageButton StatusWordButton
      {
        get
        {
          return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "StatusWordButton")));
        }
      }


      #endregion

      #region "Helper Functions"
      
        /// <summary>
        /// When the URL has parameters for this control, the first checked row supplies the record
        /// for the four-argument overload. If no row is checked and the URL contains "{", an
        /// exception is thrown instead. Other URLs are returned unchanged.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
        	bool shouldDefault = this.AreAnyUrlParametersForMe(url, arg);
        
        	if (shouldDefault)
        	{
        	    StatusTableControlRow recCtl = this.GetSelectedRecordControl();
            
            	
              if (recCtl == null && url.IndexOf("{") >= 0) {
                 // No selected record - redirect to the error page
                 throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));
              }
              
              
                  StatusRecord rec = null;
                  if (recCtl != null) {
                    rec = recCtl.GetRecord();
                  }
                return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
  	 	    }
  	 	    return url;
        }
        
        /// <summary>
        /// Counts every row in the repeater, including hidden ones, and returns the position of the
        /// first checked row, or -1 if none is checked.
        /// </summary>
        public int GetSelectedRecordIndex()
        {
          int counter = 0;
          foreach (StatusTableControlRow recControl in this.GetRecordControls())
          {
          
            if (recControl.StatusRecordRowSelection.Checked)
            {
              return counter;
            }
            counter += 1;
          }
          return -1;
        }
      
        /// <summary>
        /// Returns the first checked row, or null when none is checked.
        /// </summary>
        public StatusTableControlRow GetSelectedRecordControl()
        {
              StatusTableControlRow[] selectedList = this.GetSelectedRecordControls();
              if ( selectedList.Length == 0) {
                return null;
              } else {
                return selectedList[0];
              }
        }

        /// <summary>
        /// Returns the checked rows in repeater order; 25 is only the starting capacity of the
        /// list.
        /// </summary>
        public StatusTableControlRow[] GetSelectedRecordControls()
        {
        
          ArrayList selectedList = new ArrayList(25);
          foreach (StatusTableControlRow recControl in this.GetRecordControls())
          {
            if (recControl.StatusRecordRowSelection.Checked)
            {
              selectedList.Add(recControl);
            }
          }
          return (StatusTableControlRow[])selectedList.ToArray(Type.GetType("testing.UI.Controls.ShowStatusTablePage.StatusTableControlRow"));
        }

        /// <summary>
        /// With deferDeletion, stored rows are added to the pending-delete list, and every selected
        /// row is hidden and unchecked; SaveData deletes them later. Otherwise each row is deleted
        /// at once and both flags make the grid reload.
        /// </summary>
        public virtual void DeleteSelectedRecords(bool deferDeletion)
        {
          StatusTableControlRow[] recCtlList = this.GetSelectedRecordControls();
          if (recCtlList.Length == 0)
              throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));

          foreach (StatusTableControlRow recCtl in recCtlList)
          {
            if (deferDeletion)
            {
                if (!recCtl.IsNewRecord)
                {
                    this.AddToDeletedRecordIds(recCtl);
                }

                recCtl.Visible = false;
                
                recCtl.StatusRecordRowSelection.Checked = false;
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
        /// Returns one row control per repeater item, in order, visible or not.
        /// </summary>
        public StatusTableControlRow[] GetRecordControls()
        {
            ArrayList recCtlList =  new ArrayList();
            Repeater rep = (Repeater)this.FindControl("StatusTableControlRepeater");

            foreach (RepeaterItem repItem in rep.Items)
            {
                StatusTableControlRow recControl =  (StatusTableControlRow)repItem.FindControl("StatusTableControlRow");
                recCtlList.Add(recControl);
            }

            return (StatusTableControlRow[])recCtlList.ToArray(Type.GetType("testing.UI.Controls.ShowStatusTablePage.StatusTableControlRow"));
        }

        /// <summary>
        /// Casts the base Page to BaseApplicationPage, which gives access to ErrorOnPage, the
        /// transaction calls and resource lookup used throughout this class.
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

#endregion

} // testing.UI.Controls.ShowStatusTablePage
