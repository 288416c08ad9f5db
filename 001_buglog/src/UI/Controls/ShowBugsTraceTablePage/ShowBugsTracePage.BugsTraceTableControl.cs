/*
 * Drives a paged, sortable, filterable table of bug-trace records, with export, report and
 * navigation buttons. Control_Init wires the buttons, sort links and filters, restores filter
 * values, sort order and paging from session, and then clears those session entries. Event
 * handlers mostly set flags such as DataChanged, ResetData, PageIndex or DisplayLastPage.
 * Control_PreRender then calls LoadData and DataBind inside a transaction when a flag or a page
 * refresh asks for it. LoadData builds a WhereClause from the filters, counts matches, clamps the
 * page index and fetches one page, and DataBind fills one repeater row per record. Sort order,
 * paging and pending deletions also persist through view state between postbacks.
 */
#region "Imports"

using System;
using System.Collections;
using System.Data.Common;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;

using CarlosAg.ExcelXmlWriter;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Utils;
using ReportTools.Shared;
using ReportTools.ReportCreator;

using buglog.Business;
using buglog.Data;

#endregion

namespace buglog.UI.Controls.ShowBugsTraceTablePage
{
  #region "Class BaseBugsTraceTableControl"

  
/// <summary>
/// Base table control for the bug-trace list. Paging, sort and pending-delete state live in plain
/// fields that are copied to view state in SaveViewState and read back in LoadViewState, so they
/// survive postbacks. Data and flag fields such as DataSource, DataChanged, ResetData and
/// DisplayLastPage are not persisted and start fresh on each request. Child controls and row
/// controls are looked up by id each time they are used rather than held in fields.
/// </summary>
public class BaseBugsTraceTableControl1 : BaseApplicationTableControl
{
        /// <summary>
        /// Hooks the three lifecycle handlers. Init runs before view state is loaded, Load runs
        /// after it, and PreRender runs after all postback event handlers. That order is what lets
        /// the click handlers below only set flags and leave the actual data load to
        /// Control_PreRender.
        /// </summary>
        public BaseBugsTraceTableControl1()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }
        
        /// <summary>
        /// Wires every event source, then seeds state from session. On a postback, LoadViewState
        /// runs after this method and overwrites CurrentSortOrder, PageIndex and PageSize with the
        /// view-state copies. So the session values read here mainly matter on a first
        /// (non-postback) load, for example right after a redirect back to this page.
        /// </summary>
        protected virtual void Control_Init(System.Object sender, System.EventArgs e)
        {
            // Register the event handlers.
            this.BugsTracePagination1.FirstPage.Click += new ImageClickEventHandler
                    (this.BugsTracePagination1_FirstPage_Click);
            this.BugsTracePagination1.LastPage.Click += new ImageClickEventHandler
                    (this.BugsTracePagination1_LastPage_Click);
            this.BugsTracePagination1.NextPage.Click += new ImageClickEventHandler
                    (this.BugsTracePagination1_NextPage_Click);
            this.BugsTracePagination1.PageSizeButton.Click += new EventHandler
                    (this.BugsTracePagination1_PageSizeButton_Click);
            this.BugsTracePagination1.PreviousPage.Click += new ImageClickEventHandler
                    (this.BugsTracePagination1_PreviousPage_Click);
            // Each column-header link toggles sorting on its own column. The handlers below only
            // change CurrentSortOrder and set DataChanged, and the query is re-run at PreRender.
            this.AssignedToLabel2.Click += new EventHandler(this.AssignedToLabel2_Click);
            this.BugDescriptionLabel1.Click += new EventHandler(this.BugDescriptionLabel1_Click);
            this.BugIDLabel.Click += new EventHandler(this.BugIDLabel_Click);
            this.DataLabel1.Click += new EventHandler(this.DataLabel1_Click);
            this.EnviromentLabel1.Click += new EventHandler(this.EnviromentLabel1_Click);
            this.FixedByLabel2.Click += new EventHandler(this.FixedByLabel2_Click);
            this.NoteLabel1.Click += new EventHandler(this.NoteLabel1_Click);
            this.PriorityLabel1.Click += new EventHandler(this.PriorityLabel1_Click);
            this.StatusLabel1.Click += new EventHandler(this.StatusLabel1_Click);
            this.StepsToReproduceLabel1.Click += new EventHandler(this.StepsToReproduceLabel1_Click);
            this.UserIDLabel1.Click += new EventHandler(this.UserIDLabel1_Click);
            // Record-level buttons (copy, delete, edit) act on the checked row or rows.
            // Table-level buttons (export, import, new, report, refresh, reset) act on the whole
            // filtered set.
            this.BugsTraceCopyButton1.Click += new ImageClickEventHandler
                    (this.BugsTraceCopyButton1_Click);
            this.BugsTraceDeleteButton1.Click += new ImageClickEventHandler
                    (this.BugsTraceDeleteButton1_Click);
            this.BugsTraceEditButton1.Click += new ImageClickEventHandler
                    (this.BugsTraceEditButton1_Click);
            this.BugsTraceExportButton1.Click += new ImageClickEventHandler
                    (this.BugsTraceExportButton1_Click);
            // Registers the CSV export button as a postback trigger of the table's update panel.
            // The Excel, PDF and Word buttons below get the same registration, and each of them
            // writes a file download into the response.
            Page.RegisterPostBackTrigger
                (MiscUtils.FindControlRecursively(this, "BugsTraceExportButton1"),
                    MiscUtils.GetParentControlObject(this, "BugsTraceTableControl1UpdatePanel"));
            this.BugsTraceExportExcelButton1.Click += new ImageClickEventHandler
                    (this.BugsTraceExportExcelButton1_Click);
            Page.RegisterPostBackTrigger
                (MiscUtils.FindControlRecursively(this, "BugsTraceExportExcelButton1"),
                    MiscUtils.GetParentControlObject(this, "BugsTraceTableControl1UpdatePanel"));
            this.BugsTraceImportButton1.Click += new ImageClickEventHandler
                    (this.BugsTraceImportButton1_Click);
            this.BugsTraceNewButton1.Click += new ImageClickEventHandler
                    (this.BugsTraceNewButton1_Click);
            this.BugsTracePDFButton1.Click += new ImageClickEventHandler
                    (this.BugsTracePDFButton1_Click);
            Page.RegisterPostBackTrigger
                (MiscUtils.FindControlRecursively(this, "BugsTracePDFButton1"),
                    MiscUtils.GetParentControlObject(this, "BugsTraceTableControl1UpdatePanel"));
            this.BugsTraceRefreshButton1.Click += new ImageClickEventHandler
                    (this.BugsTraceRefreshButton1_Click);
            this.BugsTraceResetButton1.Click += new ImageClickEventHandler
                    (this.BugsTraceResetButton1_Click);
            this.BugsTraceWordButton1.Click += new ImageClickEventHandler
                    (this.BugsTraceWordButton1_Click);
            Page.RegisterPostBackTrigger
                (MiscUtils.FindControlRecursively(this, "BugsTraceWordButton1"),
                    MiscUtils.GetParentControlObject(this, "BugsTraceTableControl1UpdatePanel"));
            // The search button is a theme wrapper, so the click is hooked on its inner Button
            // rather than on the wrapper itself.
            this.BugsTraceSearchButton.Button.Click += new EventHandler
                    (this.BugsTraceSearchButton_Click);
            // A change to any filter list only marks the data as changed. CreateWhereClause reads
            // the new selection when PreRender reloads.
            this.AssignedToFilter1.SelectedIndexChanged += 
                    new EventHandler(this.AssignedToFilter1_SelectedIndexChanged);
            this.PriorityFilter.SelectedIndexChanged += 
                    new EventHandler(this.PriorityFilter_SelectedIndexChanged);
            this.StatusFilter.SelectedIndexChanged += 
                    new EventHandler(this.StatusFilter_SelectedIndexChanged);
            // On a first load only, a filter value that SaveControlsToSession left in session is
            // added as a one-item list and selected. That way CreateWhereClause sees it before
            // DataBind rebuilds the full list. The Populate methods later clear Items and pass the
            // session value as the fallback selection.
            if (!Page.IsPostBack && this.InSession(this.AssignedToFilter1))
            {
                this.AssignedToFilter1.Items.Add(new ListItem(this.GetFromSession(this.AssignedToFilter1), this.GetFromSession(this.AssignedToFilter1)));
                this.AssignedToFilter1.SelectedValue = this.GetFromSession(this.AssignedToFilter1);
            }
            // The search text is restored the same way, but without adding list items, since the
            // search box is a plain text box.
            if (!Page.IsPostBack && this.InSession(this.BugsTraceSearchArea))
            {
				this.BugsTraceSearchArea.Text = this.GetFromSession(this.BugsTraceSearchArea);
            }
            if (!Page.IsPostBack && this.InSession(this.PriorityFilter))
            {
                this.PriorityFilter.Items.Add(new ListItem(this.GetFromSession(this.PriorityFilter), this.GetFromSession(this.PriorityFilter)));
                this.PriorityFilter.SelectedValue = this.GetFromSession(this.PriorityFilter);
            }
            if (!Page.IsPostBack && this.InSession(this.StatusFilter))
            {
                this.StatusFilter.Items.Add(new ListItem(this.GetFromSession(this.StatusFilter), this.GetFromSession(this.StatusFilter)));
                this.StatusFilter.SelectedValue = this.GetFromSession(this.StatusFilter);
            }
            // The sort order is stored in session as an XML string. When no entry exists, a fresh
            // OrderBy is used, which gives the table no column ordering until a header is clicked.
            if (this.InSession(this, "Order_By"))
                this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
            else
                this.CurrentSortOrder = new OrderBy(true, true);
            // Defaults are page size 10 and page index 0 when session holds nothing.
            // Convert.ToInt32 throws on non-numeric text, and that exception is not caught here.
            this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));
            this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));

            // Session entries are consumed once. Clearing them right after reading means a later
            // request only sees them again if SaveControlsToSession writes them anew.
            ClearControlsFromSession();
        }
        
        /// <summary>
        /// Runs on each request after Init and after view state has been restored.
        /// </summary>
        protected virtual void Control_Load(System.Object sender, System.EventArgs e)
        {
            // Copies the current filter and search values into session under the *_Ajax keys. The
            // four-argument CreateWhereClause reads filter values from there instead of from the
            // controls.
            SaveControlsToSession_Ajax();
            
            // Show confirmation message on Click
            this.BugsTraceDeleteButton1.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "buglog") + "'));");

        }

        // To customize, override this method in BugsTraceTableControl.
        public virtual void LoadData()
        {
          // Any exception is rethrown to the caller. Control_PreRender catches it and shows its
          // message as a script alert instead of failing the page.
          try
          {
            // Create the query objects.
            WhereClause wc = this.CreateWhereClause();
            // When the clause reports RunQuery false, no count or fetch is issued. The data source
            // becomes an empty array, and only blank or unsaved new rows from AddNewRecords are
            // shown.
            if (wc != null && !wc.RunQuery)
            {
                // Initialize an empty array of records
                ArrayList alist = new ArrayList(0);
                // ToArray with the element type builds a real BugsTraceRecord[] so the cast
                // succeeds. An untyped object[] from the plain ToArray would fail this cast.
                this.DataSource = (BugsTraceRecord[])(alist.ToArray(Type.GetType("buglog.Business.BugsTraceRecord")));

                AddNewRecords();
                return;
            }

            // The sort is the live CurrentSortOrder, as changed by the header click handlers
            // earlier in this request.
            OrderBy orderBy = this.CreateOrderBy();
            
            this.GetPageSize();

            // Get the total number of records in BugsTrace table.
            this.TotalRecords = BaseBugsTraceTable.GetRecordCount(wc);
            // The TotalRecords setter has just recomputed TotalPages from PageSize, so this clamp
            // uses the current page count. For example, 23 records at page size 10 give 3 pages,
            // and a stored PageIndex of 5, or a Last-page click, becomes index 2. Zero records
            // give 0 pages and index 0, and a negative index also becomes 0.
            if (this.TotalPages <= 0 || this.PageIndex < 0)
                this.PageIndex = 0;
            else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages)
                this.PageIndex = this.TotalPages - 1;

            // With no matches, DataSource is an empty typed array rather than null, so DataBind
            // still runs and the pagination labels show zero.
            if (this.TotalRecords <= 0) {
                // Initialize an empty array of records
                ArrayList alist = new ArrayList(0);
                this.DataSource = (BugsTraceRecord[])(alist.ToArray(typeof(BugsTraceRecord)));
            }else if (this.AddNewRecord > 0) {
                // Get the existing records and add new records to be inserted at the top.
                ArrayList alist = new ArrayList(0);
                // While blank rows are being added, the page is not re-queried. Each existing
                // row's record is rebuilt from its controls, so values the user has typed but not
                // saved survive the extra rows being inserted above them.
                foreach (BugsTraceTableControl1Row recControl in this.GetRecordControls())
                {
                    if (!recControl.IsNewRecord)
                    {
                        // GetUIData copies the row's current control values into the record that
                        // was just assigned as its data source, and that edited record is what
                        // goes back into the list.
                        recControl.DataSource = recControl.GetRecord();
                        recControl.GetUIData();
                        alist.Add(recControl.DataSource);
                    }
                }
                this.DataSource = (BugsTraceRecord[])(alist.ToArray(Type.GetType("buglog.Business.BugsTraceRecord")));
            }else{
                // Normal path: one page of rows from the database, using a zero-based PageIndex
                // and PageSize rows per page. For example, index 2 at size 10 asks for the third
                // block of ten.
                this.DataSource = BaseBugsTraceTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
            }

            // Puts blank and still-unsaved new rows in front of whichever data source was chosen
            // above.
            AddNewRecords();
            
          }catch (Exception ex)
          {
             throw ex;
          }
        }

        /// <summary>
        /// Binds the repeater to DataSource and then binds each row control to its record by
        /// position. LoadData must have set DataSource in this request; otherwise the method
        /// returns right after the base binding.
        /// </summary>
        public override void DataBind()
        {
            base.DataBind();

            // DataSource is null until LoadData has run in this request. In that case the
            // pagination, filter lists and rows are left as they were.
            if(this.DataSource == null)
                return;

            // Prefetch data for FK lookups to improve speed by reducing the number of DB roundtrips.
            this.PreFetchForeignKeyValues();
            // Setup the pagination controls.
            this.BindPaginationControls();

            // Populate auto filters.
            this.PopulateAssignedToFilter1(MiscUtils.GetSelectedValue(this.AssignedToFilter1, this.GetFromSession(this.AssignedToFilter1)), 500);
            // Each filter list is rebuilt from the database, capped at 500 entries. The current
            // selection is read from the control, and the session value is passed to
            // MiscUtils.GetSelectedValue as its fallback argument.
            this.PopulatePriorityFilter(MiscUtils.GetSelectedValue(this.PriorityFilter, this.GetFromSession(this.PriorityFilter)), 500);
            this.PopulateStatusFilter(MiscUtils.GetSelectedValue(this.StatusFilter, this.GetFromSession(this.StatusFilter)), 500);

            // Bind the repeater with the list of records to expand the UI.
            System.Web.UI.WebControls.Repeater rep = 
                    ((System.Web.UI.WebControls.Repeater)(this.FindControl("BugsTraceTableControl1Repeater")));
            // The repeater creates one item per record in DataSource order. The loop below relies
            // on that order to pair item i with record i.
            rep.DataSource = this.DataSource;
            rep.DataBind();
              
            int i = 0;
            // Loop through all rows in the table, set its DataSource and call DataBind().
            foreach(RepeaterItem repItem in rep.Items)
            {
                BugsTraceTableControl1Row recControl = (BugsTraceTableControl1Row)(repItem.FindControl("BugsTraceTableControl1Row"));
                // Rows are matched to records by index, so the repeater items and DataSource must
                // have the same length and order. The repeater was bound to this same array just
                // above, which keeps them aligned.
                recControl.DataSource = this.DataSource[i];
                recControl.DataBind();
                // Rows whose id is queued in DeletedRecordIds stay bound but hidden until SaveData
                // deletes them.
                recControl.Visible = !this.InDeletedRecordIds(recControl);
                i++;
            }
        }

        /// <summary>
        /// Does nothing before LoadData has set DataSource. Only the AssignedTo, FixedBy and
        /// UserId0 columns are prefetched, and each call passes the whole current page of records
        /// at once.
        /// </summary>
        public void PreFetchForeignKeyValues() {
            if (this.DataSource == null) return;
            this.Page.PregetDfkaRecords(BaseBugsTraceTable.AssignedTo, this.DataSource);
            this.Page.PregetDfkaRecords(BaseBugsTraceTable.FixedBy, this.DataSource);
            this.Page.PregetDfkaRecords(BaseBugsTraceTable.UserId0, this.DataSource);
        }

        /// <summary>
        /// First and Previous are disabled at page index 0, and Next and Last are disabled on the
        /// final index. For example, with 3 pages at index 2, Next and Last are off while First and
        /// Previous stay on.
        /// </summary>
        protected virtual void BindPaginationControls() {   
            // Setup the pagination controls.

            // Bind the buttons for BugsTraceTableControl pagination.
            this.BugsTracePagination1.FirstPage.Enabled = !(this.PageIndex == 0);
            this.BugsTracePagination1.LastPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
            // With 0 pages, TotalPages - 1 is -1, which never equals index 0. So the equality test
            // alone would leave Last and Next enabled, and these checks turn them off explicitly.
            if (this.TotalPages == 0)
                this.BugsTracePagination1.LastPage.Enabled = false;
            this.BugsTracePagination1.NextPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
            if (this.TotalPages == 0)
                this.BugsTracePagination1.NextPage.Enabled = false;
            this.BugsTracePagination1.PreviousPage.Enabled = !(this.PageIndex == 0);

            // Bind the pagination labels.
            if (this.TotalPages > 0)
                this.BugsTracePagination1.CurrentPage.Text = (this.PageIndex + 1).ToString();
            else
                this.BugsTracePagination1.CurrentPage.Text = "0";
            // The page-size handler reads this text box back, so it must show the size that is
            // actually in use.
            this.BugsTracePagination1.PageSize.Text = this.PageSize.ToString();
            // The total is written to two places: a label outside the pager and the pager's own
            // total field.
            this.BugsTraceTotalItems1.Text = this.TotalRecords.ToString();
            this.BugsTracePagination1.TotalItems.Text = this.TotalRecords.ToString();
            this.BugsTracePagination1.TotalPages.Text = this.TotalPages.ToString();
        }
        
        /// <summary>
        /// Applies pending row changes. Rows listed in DeletedRecordIds are deleted, visible rows
        /// save themselves, and hidden rows that are not listed are skipped. DataChanged and
        /// ResetData are set afterwards, so PreRender reloads from the database and AddNewRecords
        /// drops the unsaved new-row list instead of rebuilding it.
        /// </summary>
        public virtual void SaveData()
        {
            foreach(BugsTraceTableControl1Row recCtl in this.GetRecordControls())
            {
                // The deletion check comes first, so a queued row is deleted even though it is
                // hidden.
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
        
        // To customize, override this method in BugsTracetableControl.
        public virtual OrderBy CreateOrderBy()
        {
            // Returns the same OrderBy object the sort handlers modify. Callers such as the export
            // handlers therefore sort exactly as the table does.
            return CurrentSortOrder;
        }
        
        // To customize, override this method in BugsTracetableControl.
        public virtual WhereClause CreateWhereClause()
        {
            // Builds the query from the filter controls themselves. This overload also changes the
            // search box text when it strips ellipses.
            WhereClause wc;
            BugsTraceTable.Instance.InnerFilter = null;
      
            wc = new WhereClause();
            
            // Compose the WHERE clause consiting of:
            // 1. User selected filter criteria.
            // 2. User selected search criteria.

            if (MiscUtils.IsValueSelected(this.AssignedToFilter1))
            {
                // AssignedTo must equal the selected list value, which is a user id as filled in
                // by PopulateAssignedToFilter1.
                wc.iAND(BaseBugsTraceTable.AssignedTo, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.AssignedToFilter1, this.GetFromSession(this.AssignedToFilter1)), false, false);
            }
            // Suggestions produced by FormatSuggestions carry '...' at cut ends. Picking one puts
            // that text in the search box, so the dots are removed first, and the box itself is
            // updated so the user sees the stripped text. For example, '...1234' becomes '1234'.
            if (MiscUtils.IsValueSelected(this.BugsTraceSearchArea))
            {
                //Fix for removing ... from end of text for search
                if (this.BugsTraceSearchArea.Text.StartsWith("..."))
                {
                    // Substring(3, Length - 3) keeps everything after the first three characters.
                    this.BugsTraceSearchArea.Text = this.BugsTraceSearchArea.Text.Substring(3, this.BugsTraceSearchArea.Text.Length - 3);
                }
                if (this.BugsTraceSearchArea.Text.EndsWith("..."))
                {
                    this.BugsTraceSearchArea.Text = this.BugsTraceSearchArea.Text.Substring(0, this.BugsTraceSearchArea.Text.Length - 3);
                }
				// This is checked again because stripping can empty the box. For example, text
				// that is just '...' loses its leading dots, leaves an empty string, and then adds
				// no search term.
				if (MiscUtils.IsValueSelected(this.BugsTraceSearchArea))
                {
                    WhereClause searchWhereClause = new WhereClause();
                    // The search is a substring match on BugID only. It is built in its own clause
                    // and then ANDed with the filter terms, so it narrows rather than widens the
                    // result.
                    searchWhereClause.iOR(BaseBugsTraceTable.BugID, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.BugsTraceSearchArea, this.GetFromSession(this.BugsTraceSearchArea)), true, false);
                    wc.iAND(searchWhereClause);
                }
            }
            // Priority and Status work like AssignedTo: an equality term is added only when a
            // value is selected.
            if (MiscUtils.IsValueSelected(this.PriorityFilter))
            {
                wc.iAND(BaseBugsTraceTable.Priority, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.PriorityFilter, this.GetFromSession(this.PriorityFilter)), false, false);
            }
            if (MiscUtils.IsValueSelected(this.StatusFilter))
            {
                wc.iAND(BaseBugsTraceTable.Status, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.StatusFilter, this.GetFromSession(this.StatusFilter)), false, false);
            }
            return wc;
	  }
      
      /// <summary>
      /// Builds the same filter set as the parameterless overload, but from session values stored
      /// by SaveControlsToSession_Ajax rather than from the controls. A search term is added only
      /// when fromSearchControl names the search box. Each session key is the session id, plus the
      /// page path stored under AppRelatvieVirtualPath, plus the *_Ajax suffix.
      /// </summary>
      public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
      {
          WhereClause wc;
          BugsTraceTable.Instance.InnerFilter = null;

          wc = new WhereClause();
          // Compose the WHERE clause consiting of:
          // 1. User selected filter criteria.
          // 2. User selected search criteria.
          string _AppRelativeVirtualPath = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];

          // The cast yields null when the entry is missing, and that value is then handed to
          // MiscUtils.IsValueSelected.
          string assignedToFilter1SelectedValue = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + _AppRelativeVirtualPath + "AssignedToFilter1_Ajax"];
          if (MiscUtils.IsValueSelected(assignedToFilter1SelectedValue))
          {
              wc.iAND(BaseBugsTraceTable.AssignedTo, BaseFilter.ComparisonOperator.EqualsTo, assignedToFilter1SelectedValue, false, false);
          }
          // The search term applies only when the call comes from the search box, as
          // GetAutoCompletionList_BugsTraceSearchArea passes it.
          if (MiscUtils.IsValueSelected(searchText) && fromSearchControl == "BugsTraceSearchArea") {
              //Fix for removing ... from end of text for search
                string searchTextTemp = searchText;

                if (searchText.StartsWith("..."))
                {
                    searchTextTemp = searchText.Substring(3, searchText.Length - 3);
                }
                if (searchText.EndsWith("..."))
                {
                    searchTextTemp = searchText.Substring(0, searchText.Length - 3);
                }
                // Leading or trailing ellipses from a displayed suggestion are removed, and the
                // result is trimmed of surrounding whitespace before it is used as the search
                // value.
                searchTextTemp = searchTextTemp.Trim();
                if (MiscUtils.IsValueSelected(searchText))
                {
                    WhereClause searchWhereClause = new WhereClause();
                    // In word-start mode, two terms are ORed: BugID starts with the text, or BugID
                    // contains the separator argument followed by the text. With the suggestion
                    // caller, that argument is '[^a-zA-Z0-9]', so for text 12 the second value is
                    // '[^a-zA-Z0-9]12'.
                    if (StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals(StringUtils.InvariantLCase("WordsStartingWithSearchString")))
                    {
                        searchWhereClause.iOR(BaseBugsTraceTable.BugID, BaseFilter.ComparisonOperator.Starts_With, searchTextTemp, true, false);
                        searchWhereClause.iOR(BaseBugsTraceTable.BugID, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + searchTextTemp, true, false);
                    }
                    else
                    {
                        // Any other mode uses a plain substring match on BugID.
                        searchWhereClause.iOR(BaseBugsTraceTable.BugID, BaseFilter.ComparisonOperator.Contains, searchTextTemp, true, false);
                    }
                    wc.iAND(searchWhereClause);
                }
                              
          }
          // The priority and status values come from the same session key pattern as AssignedTo
          // above.
          string priorityFilterSelectedValue = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + _AppRelativeVirtualPath + "PriorityFilter_Ajax"];
          if (MiscUtils.IsValueSelected(priorityFilterSelectedValue))
          {
              wc.iAND(BaseBugsTraceTable.Priority, BaseFilter.ComparisonOperator.EqualsTo, priorityFilterSelectedValue, false, false);
          }
          string statusFilterSelectedValue = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + _AppRelativeVirtualPath + "StatusFilter_Ajax"];
          if (MiscUtils.IsValueSelected(statusFilterSelectedValue))
          {
              wc.iAND(BaseBugsTraceTable.Status, BaseFilter.ComparisonOperator.EqualsTo, statusFilterSelectedValue, false, false);
          }
          return wc;
      }

		/// <summary>
		/// Returns up to count sorted suggestion strings for the search box. It reads BugID matches
		/// in pages of 100 rows, with at most 5 pages (500 rows). It stops early when a page comes
		/// back short or enough suggestions have been collected. Each value that contains
		/// prefixText case-insensitively goes to FormatSuggestions, which crops it to 25 characters
		/// around the match and skips duplicates.
		/// </summary>
		public virtual string[] GetAutoCompletionList_BugsTraceSearchArea(string prefixText, int count)
		{
			ArrayList resultList = new ArrayList();
			int startAt = 0;
			// Filters are read from session here, and word-start matching treats any
			// non-alphanumeric character as a separator.
			WhereClause wc = CreateWhereClause(prefixText, "BugsTraceSearchArea", "WordsStartingWithSearchString", "[^a-zA-Z0-9]");
			// Search suggestions: try up to 5 partitions if count is still not reached.
			while (resultList.Count < count && startAt < 5)
			{
				// startAt is a page number, not a row offset, so the loop reads pages 0 to 4 of
				// 100 rows each. No sort order is passed.
				BugsTraceRecord[] recordList = BaseBugsTraceTable.GetRecords(wc, null, startAt, 100);
				string resultItem = "";
				foreach (BugsTraceRecord rec in recordList)
				{
					// Stops mid-page once count suggestions exist, so later rows on that page are
					// not examined.
					if (resultList.Count >= count)
						break;
					resultItem = rec.Format(BaseBugsTraceTable.BugID);
					// A case-insensitive containment check on the formatted value, done in memory
					// before the more expensive formatting step.
					if (StringUtils.InvariantUCase(resultItem).Contains(StringUtils.InvariantUCase(prefixText)))
					{
						bool success = this.FormatSuggestions(prefixText, resultItem, 25, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList);
					}
				}
				// A page shorter than 100 rows means the query has no further rows, so another
				// page is not requested.
				if (recordList.Length < 100)
					break;
				startAt++;
			}
			// ArrayList.Sort uses the default comparer, which is culture-aware string order.
			// Suggestions therefore appear alphabetically rather than in database order.
			resultList.Sort();
			string[] returnResult = new string[resultList.Count];
			Array.Copy(resultList.ToArray(), returnResult, resultList.Count);
			return returnResult;
		}

		/// <summary>
		/// Turns one matching value into a display string of at most about columnLength characters,
		/// with '...' marking cut ends. It appends the string to resultList unless an equal string
		/// is already there, and returns whether it added one. First it finds where the match
		/// starts (position 0, a word start, or anywhere, per autoTypeAheadSearch), then crops per
		/// AutoTypeAheadDisplayFoundText, then trims at line breaks around the match.
		/// </summary>
		public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
		{
			// index is the first case-insensitive occurrence of prefixText, or -1 when it is
			// absent. The suggestion caller only passes values that contain it.
			int index = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
			string itemFormatted = null;
			bool wordCanStartWithFirstCharInMatchedString = false;
			bool added = false;
			// In word-start mode, a match not at position 0 must follow a separator. For example,
			// with value 'ab-12x' and prefix '12', the pattern '[^a-zA-Z0-9]12' matches '-12' at
			// index 2, so the value is accepted and index points at the separator.
			if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals(StringUtils.InvariantLCase("WordsStartingWithSearchString")) && index != 0)
			{
				Regex wordSearch = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
				if (wordSearch.IsMatch(resultItem))
				{
					index = wordSearch.Match(resultItem).Index;
					wordCanStartWithFirstCharInMatchedString = true;
				}

				// When the character at index is not a space, the search widens to the whole run
				// of non-space characters before the separator, so index moves to the start of
				// that token. In the example, '\S*[^a-zA-Z0-9]12' matches 'ab-12' from index 0.
				// For 'x12' neither pattern matches, so the value stays unaccepted.
				if (index >= 0 && resultItem[index].ToString() != " ")
				{
					Regex separatorBeforeSearchText = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
					if (separatorBeforeSearchText.IsMatch(resultItem))
					{
						index = separatorBeforeSearchText.Match(resultItem).Index;
						wordCanStartWithFirstCharInMatchedString = true;
					}

				}
			}
			// A value is accepted when the match is at position 0, a word start was found, or the
			// mode allows any position. Otherwise nothing is added and false is returned; with
			// prefix '12', 'x12' is rejected in word-start mode because 'x' is alphanumeric.
			if ((index == 0) || wordCanStartWithFirstCharInMatchedString || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals(StringUtils.InvariantLCase("AnywhereInString")))
			{
				// AtBeginningOfMatchedString shows the text from index onward and replaces
				// anything before it with '...'.
				if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals(StringUtils.InvariantLCase("AtBeginningOfMatchedString")))
				{
					Regex searchTextWord = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
					// In AnywhereInString mode, index moves back to the start of the non-space run
					// containing the match. For example, 'abc12' with prefix '12' gives index 0,
					// so the whole word shows.
					if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals(StringUtils.InvariantLCase("AnywhereInString")) && searchTextWord.IsMatch(resultItem))
					{
						index = searchTextWord.Match(resultItem).Index;
						wordCanStartWithFirstCharInMatchedString = true;
					}
					// The value fits when the tail from index is at most columnLength. With
					// columnLength 25, a 40-character value matched at 0 becomes its first 22
					// characters plus '...' (25 in all). Matched at 10, it becomes '...' plus 19
					// characters plus '...'. A 30-character value matched at 10 has a 20-character
					// tail, so it shows '...' plus those 20 characters.
					if ((resultItem.Length - index) <= columnLength)
					{
						if (index == 0)
							itemFormatted = resultItem;
						else
							itemFormatted = "..." + resultItem.Substring(index, resultItem.Length - index);
					}
					else
					{
						if (index == 0)
							itemFormatted = resultItem.Substring(index, columnLength - 3) + "...";
						else
							itemFormatted = "..." + resultItem.Substring(index, columnLength - 6) + "...";
					}
				}
				else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals(StringUtils.InvariantLCase("InMiddleOfMatchedString")))
				{
					// croppedStringLength is half the column, so 25 gives 12. Values no longer
					// than columnLength are shown whole. Otherwise a window of columnLength
					// characters is picked: from the start, from the end, or centred on the match,
					// as the branches below decide.
					int croppedStringLength = columnLength / 2;
					if (resultItem.Length <= columnLength)
					{
						itemFormatted = resultItem;
					}
					else
					{
						// A window from the start is used when the match ends exactly at
						// columnLength or begins within the first half. The last columnLength
						// characters are used when fewer than columnLength - croppedStringLength
						// remain after index. For example, a 60-character value matched at 30 with
						// column 25 shows '...' plus characters 18 to 42 plus '...'.
						if (index + prefixText.Length == columnLength)
						{
							itemFormatted = resultItem.Substring(0, columnLength) + "...";
						}
						else if ((resultItem.Length - index) < (columnLength - croppedStringLength))
						{
							itemFormatted = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
						}
						else if (index <= croppedStringLength)
						{
							itemFormatted = resultItem.Substring(0, columnLength) + "...";
						}
						else
						{
							itemFormatted = "..." + resultItem.Substring(index - croppedStringLength, columnLength) + "...";
						}
					}
				}
				else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals(StringUtils.InvariantLCase("AtEndOfMatchedString")))
				{
					// Cuts at the first whitespace after the match start, or at the end of the
					// value, so the display ends with the word containing the match. With column
					// 25, if that word ends at 15 in a 50-character value, characters 0 to 14 plus
					// '...' are shown. If it ends at 40, '...' plus characters 21 to 39 plus '...'
					// are shown.
					Regex matchAtWhiteSpace = new Regex(@"\s", RegexOptions.IgnoreCase);
					// The whitespace search starts one character after index, so a separator at
					// index itself (from word-start matching) does not end the word.
					if (matchAtWhiteSpace.IsMatch(resultItem, index + 1))
						index = matchAtWhiteSpace.Match(resultItem, index + 1).Index;
					else
						index = resultItem.Length;
					if (index > resultItem.Length)
						index = resultItem.Length;
					// index is now the cut point, not the match start, so the comparison is
					// against the length of the kept prefix.
					if (index <= columnLength)
					{
						if (index == resultItem.Length)
							itemFormatted = resultItem.Substring(0, index);
						else
							itemFormatted = resultItem.Substring(0, index) + "...";
					}
					else
					{
						if (index == resultItem.Length)
							itemFormatted = "..." + resultItem.Substring(index - (columnLength - 3), columnLength - 3);
						else
							itemFormatted = "..." + resultItem.Substring(index - (columnLength - 6), columnLength - 6) + "...";
					}
				}
				// The line-break handling starts at the prefix's position in the cropped text. It
				// falls back to 0 when cropping has removed the prefix text.
				int	prefixTextIndex = itemFormatted.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
				if (prefixTextIndex < 0) prefixTextIndex = 0;
				Regex crLf = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
				int indexEOL = -1;
				// Cuts at the first line break after the match so the suggestion stays on one
				// line, and keeps a trailing '...' if the crop already had one.
				if (crLf.IsMatch(itemFormatted, prefixTextIndex))
				{
					indexEOL = crLf.Match(itemFormatted, prefixTextIndex).Index;
				}
				if (indexEOL > -1)
				{
					if (itemFormatted.EndsWith("..."))
						itemFormatted = itemFormatted.Substring(0, indexEOL) + "...";
					else
						itemFormatted = itemFormatted.Substring(0, indexEOL);
				}

				// Searching right to left from the match, it drops everything up to and including
				// the last line break before the match. For example, 'ab\ncd12' with prefix '12'
				// becomes 'cd12'. A leading '...' is kept.
				Regex crLfReverse = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase|RegexOptions.RightToLeft);
				int indexEOLReverse = -1;
				if (crLfReverse.IsMatch(itemFormatted, prefixTextIndex))
				{
					indexEOLReverse = crLfReverse.Match(itemFormatted, prefixTextIndex).Index;
				}
				if (indexEOLReverse > -1)
				{
					// The match is evaluated again to get the length of the line break, so '\r\n'
					// and '\n' each remove the right number of characters.
					if (itemFormatted.StartsWith("..."))
						itemFormatted = "..." + itemFormatted.Substring(indexEOLReverse + crLfReverse.Match(itemFormatted, prefixTextIndex).Length);
					else
						itemFormatted = itemFormatted.Substring(indexEOLReverse + crLfReverse.Match(itemFormatted, prefixTextIndex).Length);
				}

				// Duplicates are skipped, so two values that crop to the same text produce a
				// single suggestion.
				if (itemFormatted != null && !resultList.Contains(itemFormatted))
				{
					resultList.Add(itemFormatted);
					added = true;
				}
			}
			return added;
		}
        // This retrives the pagesize selected by user.
        protected virtual void GetPageSize()
        {
            if (this.BugsTracePagination1.PageSize.Text.Length > 0) { }
        }

        // Create a new object for each new row and add the new objects to array list.
        protected virtual void AddNewRecords()
        {
            // Rebuilds the list of unsaved rows. Unless ResetData is set, every visible row still
            // flagged as new is copied into a fresh record by parsing each non-empty field, so
            // typed values survive the reload. Then AddNewRecord blank records are placed in
            // front, and the whole list is prepended to DataSource so new rows appear above the
            // fetched page.
            ArrayList newRecordList = new ArrayList();

            // Loop through all rows in the table, set its DataSource and call DataBind().
            if (!this.ResetData)
            {
                System.Web.UI.WebControls.Repeater rep = 
                        ((System.Web.UI.WebControls.Repeater)(this.FindControl("BugsTraceTableControl1Repeater")));
                foreach(RepeaterItem repItem in rep.Items)
                {
                    BugsTraceTableControl1Row recControl = (BugsTraceTableControl1Row)(repItem.FindControl("BugsTraceTableControl1Row"));
                    if (recControl.Visible && recControl.IsNewRecord)
                    {
                        BugsTraceRecord rec = new BugsTraceRecord();
                     

                                // Empty text boxes are skipped, which leaves that column unset on
                                // the record. Parse turns the text into the column's value.
                                if (recControl.AssignedTo1.Text != "")
                                {
                                    rec.Parse(recControl.AssignedTo1.Text, BaseBugsTraceTable.AssignedTo);
                                }
                                if (recControl.BugDescription1.Text != "")
                                {
                                    rec.Parse(recControl.BugDescription1.Text, BaseBugsTraceTable.BugDescription);
                                }
                                if (recControl.BugID.Text != "")
                                {
                                    rec.Parse(recControl.BugID.Text, BaseBugsTraceTable.BugID);
                                }
                                // The control names do not match the column names here: the Data2
                                // box feeds column Data0, and the UserId2 box below feeds UserId0.
                                if (recControl.Data2.Text != "")
                                {
                                    rec.Parse(recControl.Data2.Text, BaseBugsTraceTable.Data0);
                                }
                                if (recControl.Enviroment1.Text != "")
                                {
                                    rec.Parse(recControl.Enviroment1.Text, BaseBugsTraceTable.Enviroment);
                                }
                                if (recControl.FixedBy1.Text != "")
                                {
                                    rec.Parse(recControl.FixedBy1.Text, BaseBugsTraceTable.FixedBy);
                                }
                                if (recControl.Note1.Text != "")
                                {
                                    rec.Parse(recControl.Note1.Text, BaseBugsTraceTable.Note);
                                }
                                if (recControl.Priority1.Text != "")
                                {
                                    rec.Parse(recControl.Priority1.Text, BaseBugsTraceTable.Priority);
                                }
                                if (recControl.Status1.Text != "")
                                {
                                    rec.Parse(recControl.Status1.Text, BaseBugsTraceTable.Status);
                                }
                                if (recControl.StepsToReproduce1.Text != "")
                                {
                                    rec.Parse(recControl.StepsToReproduce1.Text, BaseBugsTraceTable.StepsToReproduce);
                                }
                                if (recControl.UserId2.Text != "")
                                {
                                    rec.Parse(recControl.UserId2.Text, BaseBugsTraceTable.UserId0);
                                }

                        // Only records with a column value set will be inserted into the database when btnSave is clicked.
                        newRecordList.Add(rec);
                    }
                }
            }

            // Add new empty records to the newRecordList.
            for (int i = 1; i <= this.AddNewRecord; i++)
            {
                  // Each blank is inserted at index 0, so all blanks end up ahead of the unsaved
                  // rows collected above. The blanks are identical, so their order among
                  // themselves does not matter.
                  newRecordList.Insert(0, new BugsTraceRecord());
            }
            // Reset to 0 so the requested blanks are added only once, not on every later reload.
            this.AddNewRecord = 0;

            // Combine records in the newRecordList with the records retrieved from DB for display.
            if (newRecordList.Count > 0)
            {
                // DataSource must already be set, which LoadData does before calling here. The new
                // records take positions 0 onward, and the fetched page follows them.
                ArrayList recList = new ArrayList(this.DataSource);
                recList.InsertRange(0, newRecordList);
                this.DataSource = (BugsTraceRecord[])(recList.ToArray(Type.GetType("buglog.Business.BugsTraceRecord")));
            }
        }
        
        // Adds the pk of the deleted record to a comma delimited string saved as a viewstate.
        // When SaveData() is called, records in this string will be deleted from the database.
        public void AddToDeletedRecordIds(BugsTraceTableControl1Row rec)
        {
            // New rows have no stored record, so there is nothing to delete and they are not
            // queued.
            if (rec.IsNewRecord) {
                return;
            }

            // The first id is written without a leading comma.
            if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0)
            {
                this.DeletedRecordIds += ",";
            }
            
            // Ids are bracketed and joined with commas, for example '[5],[12]'. InDeletedRecordIds
            // then searches for '[1]' without accidentally matching inside '[12]'.
            this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
        }

        // Returns true if the pk of the input record is present in the deleted records id string.
        // To be called during SaveData().
        private bool InDeletedRecordIds(BugsTraceTableControl1Row rec)
        {
            // A null or empty string means no deletions are pending.
            if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
            {
                return false;
            }

            // A plain substring search for the bracketed id of this row.
            return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
        }

        // To customize, override this method in BugsTracetableControl.
        protected virtual void PopulateAssignedToFilter1(string selectedValue, int maxItems)
        {
            //Setup the WHERE clause.
            WhereClause wc = new WhereClause();
            // Users are listed by last name ascending, up to maxItems. The value is the user id
            // and the label is the formatted last name.
            OrderBy orderBy = new OrderBy(false, true);
            orderBy.Add(BaseUsersTable.LastName, OrderByItem.OrderDir.Asc);
            String value;
            String label;

            // A user without an id gets this label and a null value. ListItem returns its text as
            // its value when the value is null, so such an entry's value is the label itself.
            String other = Page.GetResourceValue("Txt:Other", "buglog");
            this.AssignedToFilter1.Items.Clear();
            foreach (UsersRecord itemValue in BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
            {
                value = null;
                label = other;

                if (itemValue.UserId0Specified) 
                {
                    value = itemValue.UserId0.ToString();
                    label = itemValue.Format(BaseUsersTable.LastName);
                }
                ListItem item = new ListItem(label, value);
                // ListItem equality compares both text and value, so entries with an identical
                // label and value collapse into one. For example, several users without ids give a
                // single 'Other' entry.
                if (this.AssignedToFilter1.Items.IndexOf(item) < 0)
                    this.AssignedToFilter1.Items.Add(item);
            }
            // The saved selection is applied before the All entry is inserted at the top. The All
            // entry's value is '--ANY--'.
            MiscUtils.SetSelectedValue(this.AssignedToFilter1, selectedValue);
            // Setup the All item.
            this.AssignedToFilter1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "buglog"), "--ANY--"));
        }
        
        // To customize, override this method in BugsTracetableControl.
        protected virtual void PopulatePriorityFilter(string selectedValue, int maxItems)
        {
            // Priority options are the values read from the bug table itself, sorted ascending and
            // capped at maxItems, so the list offers only values that appear in the data.
            WhereClause wc = new WhereClause();
            OrderBy orderBy = new OrderBy(false, true);
            orderBy.Add(BaseBugsTraceTable.Priority, OrderByItem.OrderDir.Asc);
            // Boolean columns keep the raw value as their label; other columns use the column's
            // Format for display.
            String[] itemValues = BaseBugsTraceTable.GetValues(BaseBugsTraceTable.Priority, wc, orderBy, maxItems);
            this.PriorityFilter.Items.Clear();
            foreach (String itemValue in itemValues)
            {
                String itemLabel;
                if (BaseBugsTraceTable.Priority.IsColumnValueTypeBoolean()) {
                    itemLabel = itemValue;
                } else {
                    itemLabel = BaseBugsTraceTable.Priority.Format(itemValue);
                }
                ListItem item = new ListItem(itemLabel, itemValue);
                this.PriorityFilter.Items.Add(item);
            }
            MiscUtils.SetSelectedValue(this.PriorityFilter, selectedValue);
            // Setup the All item.
            this.PriorityFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "buglog"), "--ANY--"));
        }
        
        // To customize, override this method in BugsTracetableControl.
        protected virtual void PopulateStatusFilter(string selectedValue, int maxItems)
        {
            // Same scheme as the priority list, applied to the Status column.
            WhereClause wc = new WhereClause();
            OrderBy orderBy = new OrderBy(false, true);
            orderBy.Add(BaseBugsTraceTable.Status, OrderByItem.OrderDir.Asc);
            String[] itemValues = BaseBugsTraceTable.GetValues(BaseBugsTraceTable.Status, wc, orderBy, maxItems);
            this.StatusFilter.Items.Clear();
            foreach (String itemValue in itemValues)
            {
                String itemLabel;
                if (BaseBugsTraceTable.Status.IsColumnValueTypeBoolean()) {
                    itemLabel = itemValue;
                } else {
                    itemLabel = BaseBugsTraceTable.Status.Format(itemValue);
                }
                ListItem item = new ListItem(itemLabel, itemValue);
                this.StatusFilter.Items.Add(item);
            }
            MiscUtils.SetSelectedValue(this.StatusFilter, selectedValue);
            // Setup the All item.
            this.StatusFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "buglog"), "--ANY--"));
        }
        
        // Create a where clause for the filter AssignedToFilter.
      public virtual WhereClause CreateWhereClause_AssignedToFilter1()
      {

        // Holds the same terms as CreateWhereClause except the AssignedTo term itself: the search
        // text, priority and status.
        WhereClause wc = new WhereClause();

            if (MiscUtils.IsValueSelected(this.BugsTraceSearchArea))
            {
                //Fix for removing ... from end of text for search
                if (this.BugsTraceSearchArea.Text.StartsWith("..."))
                {
                    // Like CreateWhereClause, this strips ellipses from the search box text in
                    // place, which also changes what the user sees.
                    this.BugsTraceSearchArea.Text = this.BugsTraceSearchArea.Text.Substring(3, this.BugsTraceSearchArea.Text.Length - 3);
                }
                if (this.BugsTraceSearchArea.Text.EndsWith("..."))
                {
                    this.BugsTraceSearchArea.Text = this.BugsTraceSearchArea.Text.Substring(0, this.BugsTraceSearchArea.Text.Length - 3);
                }
				if (MiscUtils.IsValueSelected(this.BugsTraceSearchArea))
                {
                    WhereClause wc1 = new WhereClause();
                    wc1.iOR(BaseBugsTraceTable.BugID, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.BugsTraceSearchArea, this.GetFromSession(this.BugsTraceSearchArea)), true, false);
                    wc.iAND(wc1);
                }
            }
            if (MiscUtils.IsValueSelected(this.PriorityFilter))
            {
                wc.iAND(BaseBugsTraceTable.Priority, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.PriorityFilter, this.GetFromSession(this.PriorityFilter)), false, false);
            }
            if (MiscUtils.IsValueSelected(this.StatusFilter))
            {
                wc.iAND(BaseBugsTraceTable.Status, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.StatusFilter, this.GetFromSession(this.StatusFilter)), false, false);
            }
        return wc;
      }

        // Create a where clause for the filter BugsTraceSearchArea.
      public virtual WhereClause CreateWhereClause_BugsTraceSearchArea()
      {

        // Holds the filter terms without any search term: assigned-to, priority and status.
        WhereClause wc = new WhereClause();

            if (MiscUtils.IsValueSelected(this.AssignedToFilter1))
            {
                wc.iAND(BaseBugsTraceTable.AssignedTo, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.AssignedToFilter1, this.GetFromSession(this.AssignedToFilter1)), false, false);
            }
            if (MiscUtils.IsValueSelected(this.PriorityFilter))
            {
                wc.iAND(BaseBugsTraceTable.Priority, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.PriorityFilter, this.GetFromSession(this.PriorityFilter)), false, false);
            }
            if (MiscUtils.IsValueSelected(this.StatusFilter))
            {
                wc.iAND(BaseBugsTraceTable.Status, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.StatusFilter, this.GetFromSession(this.StatusFilter)), false, false);
            }
        return wc;
      }

        // Create a where clause for the filter PriorityFilter.
      public virtual WhereClause CreateWhereClause_PriorityFilter()
      {

        // Holds every term except the priority equality: assigned-to, search text and status.
        WhereClause wc = new WhereClause();

            if (MiscUtils.IsValueSelected(this.AssignedToFilter1))
            {
                wc.iAND(BaseBugsTraceTable.AssignedTo, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.AssignedToFilter1, this.GetFromSession(this.AssignedToFilter1)), false, false);
            }
            if (MiscUtils.IsValueSelected(this.BugsTraceSearchArea))
            {
                //Fix for removing ... from end of text for search
                if (this.BugsTraceSearchArea.Text.StartsWith("..."))
                {
                    this.BugsTraceSearchArea.Text = this.BugsTraceSearchArea.Text.Substring(3, this.BugsTraceSearchArea.Text.Length - 3);
                }
                if (this.BugsTraceSearchArea.Text.EndsWith("..."))
                {
                    this.BugsTraceSearchArea.Text = this.BugsTraceSearchArea.Text.Substring(0, this.BugsTraceSearchArea.Text.Length - 3);
                }
				if (MiscUtils.IsValueSelected(this.BugsTraceSearchArea))
                {
                    WhereClause wc2 = new WhereClause();
                    wc2.iOR(BaseBugsTraceTable.BugID, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.BugsTraceSearchArea, this.GetFromSession(this.BugsTraceSearchArea)), true, false);
                    wc.iAND(wc2);
                }
            }
            if (MiscUtils.IsValueSelected(this.StatusFilter))
            {
                wc.iAND(BaseBugsTraceTable.Status, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.StatusFilter, this.GetFromSession(this.StatusFilter)), false, false);
            }
        return wc;
      }

        // Create a where clause for the filter StatusFilter.
      public virtual WhereClause CreateWhereClause_StatusFilter()
      {

        // Holds every term except the status equality: assigned-to, search text and priority.
        WhereClause wc = new WhereClause();

            if (MiscUtils.IsValueSelected(this.AssignedToFilter1))
            {
                wc.iAND(BaseBugsTraceTable.AssignedTo, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.AssignedToFilter1, this.GetFromSession(this.AssignedToFilter1)), false, false);
            }
            if (MiscUtils.IsValueSelected(this.BugsTraceSearchArea))
            {
                //Fix for removing ... from end of text for search
                if (this.BugsTraceSearchArea.Text.StartsWith("..."))
                {
                    this.BugsTraceSearchArea.Text = this.BugsTraceSearchArea.Text.Substring(3, this.BugsTraceSearchArea.Text.Length - 3);
                }
                if (this.BugsTraceSearchArea.Text.EndsWith("..."))
                {
                    this.BugsTraceSearchArea.Text = this.BugsTraceSearchArea.Text.Substring(0, this.BugsTraceSearchArea.Text.Length - 3);
                }
				if (MiscUtils.IsValueSelected(this.BugsTraceSearchArea))
                {
                    WhereClause wc3 = new WhereClause();
                    wc3.iOR(BaseBugsTraceTable.BugID, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.BugsTraceSearchArea, this.GetFromSession(this.BugsTraceSearchArea)), true, false);
                    wc.iAND(wc3);
                }
            }
            if (MiscUtils.IsValueSelected(this.PriorityFilter))
            {
                wc.iAND(BaseBugsTraceTable.Priority, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.PriorityFilter, this.GetFromSession(this.PriorityFilter)), false, false);
            }
        return wc;
      }

        /// <summary>
        /// Reloads and rebinds only when something asked for it: a page refresh, or DataChanged or
        /// ResetData set by a handler. A handler that failed sets ErrorOnPage, which skips the
        /// reload so the alert and the current rows remain. Load errors become a script alert
        /// rather than an exception, and the transaction is ended in finally either way.
        /// </summary>
        private void Control_PreRender(object sender, EventArgs e)
        {
            try
            {
              try
              {
                DbUtils.StartTransaction();
                // When none of the flags is set, no query runs and the repeater keeps the rows
                // rebuilt from view state.
                if(!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
                {
                  this.LoadData();
                  this.DataBind();
                }
              }
              catch(Exception ex)
              {
                // The message is shown to the user through an alert registered under a fixed key,
                // the same key the click handlers use.
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
              }
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

        // Generate the event handling functions for pagination events.

        // event handler for ImageButton
        public virtual void BugsTracePagination1_FirstPage_Click(Object sender, ImageClickEventArgs args) {
            // The click only changes state; the query is re-run later in Control_PreRender.
            try {
                // Set the pagination control properties for BugsTraceTableControl controls here. 
                this.PageIndex = 0;
                this.DataChanged = true;
            }
            catch(Exception ex)
            {
                Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }

        // event handler for ImageButton
        public virtual void BugsTracePagination1_LastPage_Click(Object sender, ImageClickEventArgs args) {
            // The last index depends on TotalPages, which is only known after LoadData counts the
            // records, so LoadData resolves this flag.
            try {
                // Set the pagination control properties for BugsTraceTableControl controls here. 
                this.DisplayLastPage = true;
                this.DataChanged = true;
            }
            catch(Exception ex)
            {
                Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }

        // event handler for ImageButton
        public virtual void BugsTracePagination1_NextPage_Click(Object sender, ImageClickEventArgs args) {
            // There is no upper bound here; LoadData clamps an index past the end to the last
            // page.
            try {
                // Set the pagination control properties for BugsTraceTableControl controls here. 
                this.PageIndex++;
                this.DataChanged = true;
            }
            catch(Exception ex)
            {
                Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }

        // event handler for ImageButton
        public virtual void BugsTracePagination1_PageSizeButton_Click(Object sender, EventArgs args) {
            // Reads both pager text boxes. The page number in the box is one-based, so '3' becomes
            // index 2. Non-numeric text throws, and the catch sets ErrorOnPage, which makes
            // PreRender skip the reload.
            try {
                // Set the pagination control properties for BugsTraceTableControl controls here. 
                this.DataChanged = true;
                this.PageSize = Convert.ToInt32(this.BugsTracePagination1.PageSize.Text);
                // A page number of 0 gives index -1, which LoadData then resets to 0.
                this.PageIndex = Convert.ToInt32(this.BugsTracePagination1.CurrentPage.Text) - 1;
            }
            catch(Exception ex)
            {
                Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }

        // event handler for ImageButton
        public virtual void BugsTracePagination1_PreviousPage_Click(Object sender, ImageClickEventArgs args) {
            // Guarded at index 0, and DataChanged is set only when the page actually moves, so a
            // click on the first page causes no reload.
            try {
                // Set the pagination control properties for BugsTraceTableControl controls here. 
                if (this.PageIndex > 0) {
                    this.PageIndex--;
                    this.DataChanged = true;
                }
            }
            catch(Exception ex)
            {
                Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }

        // Generate the event handling functions for sorting events.

        // event handler for LinkButton
        public virtual void AssignedToLabel2_Click(Object sender, EventArgs args) {
                // Clicking the column already in the sort flips its direction. Clicking another
                // column replaces the whole sort with that column ascending. For example, after
                // AssignedTo ascending, a second click gives descending, and clicking Status then
                // gives Status ascending only.
                OrderByItem sd = this.CurrentSortOrder.Find(BaseBugsTraceTable.AssignedTo);
                if (sd != null) {
                    sd.Reverse();
                } else {
                    this.CurrentSortOrder.Reset();
                    this.CurrentSortOrder.Add(BaseBugsTraceTable.AssignedTo, OrderByItem.OrderDir.Asc);
                }

                this.DataChanged = true;
        }

        // event handler for LinkButton
        public virtual void BugDescriptionLabel1_Click(Object sender, EventArgs args) {
                // Same toggle as the AssignedTo header, applied to BugDescription.
                OrderByItem sd = this.CurrentSortOrder.Find(BaseBugsTraceTable.BugDescription);
                if (sd != null) {
                    sd.Reverse();
                } else {
                    this.CurrentSortOrder.Reset();
                    this.CurrentSortOrder.Add(BaseBugsTraceTable.BugDescription, OrderByItem.OrderDir.Asc);
                }


                this.DataChanged = true;
        }

        // event handler for LinkButton
        public virtual void BugIDLabel_Click(Object sender, EventArgs args) {
                // Same toggle, applied to BugID.
                OrderByItem sd = this.CurrentSortOrder.Find(BaseBugsTraceTable.BugID);
                if (sd != null) {
                    sd.Reverse();
                } else {
                    this.CurrentSortOrder.Reset();
                    this.CurrentSortOrder.Add(BaseBugsTraceTable.BugID, OrderByItem.OrderDir.Asc);
                }


                this.DataChanged = true;
        }

        // event handler for LinkButton
        public virtual void DataLabel1_Click(Object sender, EventArgs args) {
                // Same toggle, applied to the Data0 column behind the DataLabel1 header.
                OrderByItem sd = this.CurrentSortOrder.Find(BaseBugsTraceTable.Data0);
                if (sd != null) {
                    sd.Reverse();
                } else {
                    this.CurrentSortOrder.Reset();
                    this.CurrentSortOrder.Add(BaseBugsTraceTable.Data0, OrderByItem.OrderDir.Asc);
                }


                this.DataChanged = true;
        }

        // event handler for LinkButton
        public virtual void EnviromentLabel1_Click(Object sender, EventArgs args) {
                // Same toggle, applied to Enviroment.
                OrderByItem sd = this.CurrentSortOrder.Find(BaseBugsTraceTable.Enviroment);
                if (sd != null) {
                    sd.Reverse();
                } else {
                    this.CurrentSortOrder.Reset();
                    this.CurrentSortOrder.Add(BaseBugsTraceTable.Enviroment, OrderByItem.OrderDir.Asc);
                }


                this.DataChanged = true;
        }

        // event handler for LinkButton
        public virtual void FixedByLabel2_Click(Object sender, EventArgs args) {
                // Same toggle, applied to FixedBy.
                OrderByItem sd = this.CurrentSortOrder.Find(BaseBugsTraceTable.FixedBy);
                if (sd != null) {
                    sd.Reverse();
                } else {
                    this.CurrentSortOrder.Reset();
                    this.CurrentSortOrder.Add(BaseBugsTraceTable.FixedBy, OrderByItem.OrderDir.Asc);
                }


                this.DataChanged = true;
        }

        // event handler for LinkButton
        public virtual void NoteLabel1_Click(Object sender, EventArgs args) {
                // Same toggle, applied to Note.
                OrderByItem sd = this.CurrentSortOrder.Find(BaseBugsTraceTable.Note);
                if (sd != null) {
                    sd.Reverse();
                } else {
                    this.CurrentSortOrder.Reset();
                    this.CurrentSortOrder.Add(BaseBugsTraceTable.Note, OrderByItem.OrderDir.Asc);
                }


                this.DataChanged = true;
        }

        // event handler for LinkButton
        public virtual void PriorityLabel1_Click(Object sender, EventArgs args) {
                // Same toggle, applied to Priority.
                OrderByItem sd = this.CurrentSortOrder.Find(BaseBugsTraceTable.Priority);
                if (sd != null) {
                    sd.Reverse();
                } else {
                    this.CurrentSortOrder.Reset();
                    this.CurrentSortOrder.Add(BaseBugsTraceTable.Priority, OrderByItem.OrderDir.Asc);
                }


                this.DataChanged = true;
        }

        // event handler for LinkButton
        public virtual void StatusLabel1_Click(Object sender, EventArgs args) {
                // Same toggle, applied to Status.
                OrderByItem sd = this.CurrentSortOrder.Find(BaseBugsTraceTable.Status);
                if (sd != null) {
                    sd.Reverse();
                } else {
                    this.CurrentSortOrder.Reset();
                    this.CurrentSortOrder.Add(BaseBugsTraceTable.Status, OrderByItem.OrderDir.Asc);
                }


                this.DataChanged = true;
        }

        // event handler for LinkButton
        public virtual void StepsToReproduceLabel1_Click(Object sender, EventArgs args) {
                // Same toggle, applied to StepsToReproduce.
                OrderByItem sd = this.CurrentSortOrder.Find(BaseBugsTraceTable.StepsToReproduce);
                if (sd != null) {
                    sd.Reverse();
                } else {
                    this.CurrentSortOrder.Reset();
                    this.CurrentSortOrder.Add(BaseBugsTraceTable.StepsToReproduce, OrderByItem.OrderDir.Asc);
                }


                this.DataChanged = true;
        }

        // event handler for LinkButton
        public virtual void UserIDLabel1_Click(Object sender, EventArgs args) {
                // Same toggle, applied to the UserId0 column behind the UserIDLabel1 header.
                OrderByItem sd = this.CurrentSortOrder.Find(BaseBugsTraceTable.UserId0);
                if (sd != null) {
                    sd.Reverse();
                } else {
                    this.CurrentSortOrder.Reset();
                    this.CurrentSortOrder.Add(BaseBugsTraceTable.UserId0, OrderByItem.OrderDir.Asc);
                }


                this.DataChanged = true;
        }

        // Generate the event handling functions for button events.

        // event handler for ImageButton
        public virtual void BugsTraceCopyButton1_Click(Object sender, ImageClickEventArgs args) {
            // The {PK} placeholder needs the checked row's record. With no row checked and a '{'
            // in the url, ModifyRedirectUrl throws the no-record message, the catch clears
            // success, and no redirect happens.
            string url = "../bugsTrace/AddBugsTracePage.aspx?BugsTrace={PK}";
            string errorMessage = null;
            bool success = true;
            try {
                try {
                    DbUtils.StartTransaction();

                    // The control's ModifyRedirectUrl is applied first, using the selected row's
                    // record, and the page's ModifyRedirectUrl is then applied to that result.
                    url = ModifyRedirectUrl(url, "", false);
                    url = Page.ModifyRedirectUrl(url, "", false);

                    Page.CommitTransaction(sender);
                } catch (Exception ex) {
                    Page.RollBackTransaction(sender);
                    success = false;
                    Page.ErrorOnPage = true;
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
            } finally {
                DbUtils.EndTransaction();
            }
            // The redirect is issued only after the transaction has been ended, and only when
            // building the url succeeded.
            if (success) {
                // If push-style databinding is in effect, then control caching causes problems after
                // a redirect, because the page is not reloaded.
                Page.ShouldSaveControlsToSession = true;
                Page.Response.Redirect(url);
            } else {
                if (errorMessage != null && !success) {
                    // If push-style databinding is in effect, then control caching causes problems after
                    // a redirect, because the page is not reloaded.
                    Page.ShouldSaveControlsToSession = true;
                    // Close window, if error occurred while loading page.
                    Page.CloseWindow(true);
                }
            }
        }
        // event handler for ImageButton
        public virtual void BugsTraceDeleteButton1_Click(Object sender, ImageClickEventArgs args) {
            // Deletes the checked rows at once (deferDeletion false) and commits in the same
            // transaction. DeleteSelectedRecords sets DataChanged and ResetData, so PreRender
            // reloads from the database afterwards.
            try {
                try {
                    DbUtils.StartTransaction();
                    // When Page.IsPageRefresh is set, the delete is skipped and only the commit
                    // runs.
                    if(!this.Page.IsPageRefresh)
                    {
                      this.DeleteSelectedRecords(false);
                    }

                    Page.CommitTransaction(sender);
                } catch (Exception ex) {
                    Page.RollBackTransaction(sender);
                    Page.ErrorOnPage = true;
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
            } finally {
                DbUtils.EndTransaction();
            }
        }
        // event handler for ImageButton
        public virtual void BugsTraceEditButton1_Click(Object sender, ImageClickEventArgs args) {
            // Same flow as the copy button, sending the checked row's key to the edit page.
            string url = "../bugsTrace/EditBugsTracePage.aspx?BugsTrace={PK}";
            string errorMessage = null;
            bool success = true;
            try {
                try {
                    DbUtils.StartTransaction();

                    url = ModifyRedirectUrl(url, "", false);
                    url = Page.ModifyRedirectUrl(url, "", false);

                    Page.CommitTransaction(sender);
                } catch (Exception ex) {
                    Page.RollBackTransaction(sender);
                    success = false;
                    Page.ErrorOnPage = true;
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
            } finally {
                DbUtils.EndTransaction();
            }
            if (success) {
                // If push-style databinding is in effect, then control caching causes problems after
                // a redirect, because the page is not reloaded.
                Page.ShouldSaveControlsToSession = true;
                Page.Response.Redirect(url);
            } else {
                if (errorMessage != null && !success) {
                    // If push-style databinding is in effect, then control caching causes problems after
                    // a redirect, because the page is not reloaded.
                    Page.ShouldSaveControlsToSession = true;
                    // Close window, if error occurred while loading page.
                    Page.CloseWindow(true);
                }
            }
        }
        // event handler for ImageButton
        public virtual void BugsTraceExportButton1_Click(Object sender, ImageClickEventArgs args) {
            // Exports the rows that match the current filters and sort to CSV. ExportData receives
            // the same where clause and sort as the table, but no page index or size.
            try {
                try {
                    DbUtils.StartTransaction();

                    WhereClause wc = this.CreateWhereClause();
                    OrderBy orderBy = null;

                    orderBy = this.CreateOrderBy();

                    // The array lists the exported columns for ExportData and ends with a null
                    // entry.
                    BaseColumn[] relColumns = {
                        BaseBugsTraceTable.BugID,
                        BaseBugsTraceTable.Data0,
                        BaseBugsTraceTable.Priority,
                        BaseBugsTraceTable.Status,
                        BaseBugsTraceTable.AssignedTo,
                        BaseBugsTraceTable.FixedBy,
                        BaseBugsTraceTable.BugDescription,
                        BaseBugsTraceTable.Enviroment,
                        BaseBugsTraceTable.StepsToReproduce,
                        BaseBugsTraceTable.Note,
                        BaseBugsTraceTable.UserId0,
                        null};
                    // ExportToCSV writes straight into the page response, which is why this button
                    // is registered as a postback trigger in Control_Init.
                    ExportData exportData = new ExportData(BugsTraceTable.Instance, wc, orderBy, relColumns);
                    exportData.ExportToCSV(Page.Response);
                    Page.CommitTransaction(sender);
                } catch (Exception ex) {
                    Page.RollBackTransaction(sender);
                    Page.ErrorOnPage = true;
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
            } finally {
                DbUtils.EndTransaction();
            }
        }
        // event handler for ImageButton
        public virtual void BugsTraceExportExcelButton1_Click(Object sender, ImageClickEventArgs args) {
            try {
                try {
                    DbUtils.StartTransaction();

                    WhereClause wc = this.CreateWhereClause();
                    OrderBy orderBy = null;

                    orderBy = this.CreateOrderBy();

                    // Each ExcelColumn pairs a column with a format string: '0' for BugID, 'Short
                    // Date' for Data0 and 'Default' for the others.
                    ExportData exportData = new ExportData(BugsTraceTable.Instance, wc, orderBy);
                    // The AddColumn calls are made in the same order as the CSV column list.
                    exportData.AddColumn(new ExcelColumn(BaseBugsTraceTable.BugID, "0"));
                    exportData.AddColumn(new ExcelColumn(BaseBugsTraceTable.Data0, "Short Date"));
                    exportData.AddColumn(new ExcelColumn(BaseBugsTraceTable.Priority, "Default"));
                    exportData.AddColumn(new ExcelColumn(BaseBugsTraceTable.Status, "Default"));
                    exportData.AddColumn(new ExcelColumn(BaseBugsTraceTable.AssignedTo, "Default"));
                    exportData.AddColumn(new ExcelColumn(BaseBugsTraceTable.FixedBy, "Default"));
                    exportData.AddColumn(new ExcelColumn(BaseBugsTraceTable.BugDescription, "Default"));
                    exportData.AddColumn(new ExcelColumn(BaseBugsTraceTable.Enviroment, "Default"));
                    exportData.AddColumn(new ExcelColumn(BaseBugsTraceTable.StepsToReproduce, "Default"));
                    exportData.AddColumn(new ExcelColumn(BaseBugsTraceTable.Note, "Default"));
                    exportData.AddColumn(new ExcelColumn(BaseBugsTraceTable.UserId0, "Default"));
                    exportData.ExportToExcel(Page.Response);
                    Page.CommitTransaction(sender);
                } catch (Exception ex) {
                    Page.RollBackTransaction(sender);
                    Page.ErrorOnPage = true;
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
            } finally {
                DbUtils.EndTransaction();
            }
        }
        // event handler for ImageButton
        public virtual void BugsTraceImportButton1_Click(Object sender, ImageClickEventArgs args) {
            // Opens the file-import page in a popup window instead of redirecting. The url is
            // passed through EncryptUrlParameter before it is embedded in the script.
            string url = "../Shared/SelectFileToImport.aspx?TableName=BugsTrace";
            try {
                try {
                    DbUtils.StartTransaction();

                    // The popup is centred from the screen size. For example, on a screen with
                    // 1080 available pixels of height, the top is (1080 - 500) / 2 = 290.
                    string popupScript = "window.open('" + Page.EncryptUrlParameter(url) + "','importWindow', 'width=700, height=500,top=' +(screen.availHeight-500)/2 + ',left=' + (screen.availWidth-700)/2+ ', resizable=yes, scrollbars=yes,modal=yes');";
                    ScriptManager.RegisterStartupScript(Page, Page.GetType(), "OpenPopup", popupScript, true);
                    Page.CommitTransaction(sender);
                } catch (Exception ex) {
                    Page.RollBackTransaction(sender);
                    Page.ErrorOnPage = true;
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
            } finally {
                DbUtils.EndTransaction();
            }
        }
        // event handler for ImageButton
        public virtual void BugsTraceNewButton1_Click(Object sender, ImageClickEventArgs args) {
            // This url has no '{' placeholder, so ModifyRedirectUrl does not require a checked
            // row.
            string url = "../bugsTrace/AddBugsTracePage.aspx";
            string errorMessage = null;
            bool success = true;
            try {
                try {
                    DbUtils.StartTransaction();

                    url = ModifyRedirectUrl(url, "", false);
                    url = Page.ModifyRedirectUrl(url, "", false);

                    Page.CommitTransaction(sender);
                } catch (Exception ex) {
                    Page.RollBackTransaction(sender);
                    success = false;
                    Page.ErrorOnPage = true;
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
            } finally {
                DbUtils.EndTransaction();
            }
            if (success) {
                // If push-style databinding is in effect, then control caching causes problems after
                // a redirect, because the page is not reloaded.
                Page.ShouldSaveControlsToSession = true;
                Page.Response.Redirect(url);
            } else {
                if (errorMessage != null && !success) {
                    // If push-style databinding is in effect, then control caching causes problems after
                    // a redirect, because the page is not reloaded.
                    Page.ShouldSaveControlsToSession = true;
                    // Close window, if error occurred while loading page.
                    Page.CloseWindow(true);
                }
            }
        }
        // event handler for ImageButton
        public virtual void BugsTracePDFButton1_Click(Object sender, ImageClickEventArgs args) {
            // Builds a PDF of every matching row. It adds column headers with widths first, then
            // one AddData call per column and a WriteRow per record, read in batches of 1000, and
            // finally closes the report and sends it as 'bugsTrace.pdf'.
            try {
                try {
                    DbUtils.StartTransaction();
                    ReportTools.ReportCreator.PDFReport report = new ReportTools.ReportCreator.PDFReport();
                    // The layout file path is resolved relative to the current request's
                    // directory.
                    report.SpecificReportFileName = Page.Server.MapPath("ShowBugsTraceTablePage.BugsTracePDFButton1.report");
                  
                    report.Title = "bugsTrace";
                    // The third argument is the placeholder name that the AddData calls below use
                    // to put each value in the matching column, so the two strings must stay
                    // identical.
                    report.AddColumn(BaseBugsTraceTable.BugID.Name, ReportEnum.Align.CENTER, "${BugsTraceTable.BugID.Name}", ReportEnum.Align.CENTER, 15);
                    report.AddColumn(BaseBugsTraceTable.Data0.Name, ReportEnum.Align.LEFT, "${BugsTraceTable.Data0.Name}", ReportEnum.Align.LEFT, 20);
                    report.AddColumn(BaseBugsTraceTable.Priority.Name, ReportEnum.Align.LEFT, "${BugsTraceTable.Priority.Name}", ReportEnum.Align.LEFT, 15);
                    report.AddColumn(BaseBugsTraceTable.Status.Name, ReportEnum.Align.LEFT, "${BugsTraceTable.Status.Name}", ReportEnum.Align.LEFT, 15);
                    report.AddColumn(BaseBugsTraceTable.AssignedTo.Name, ReportEnum.Align.LEFT, "${BugsTraceTable.AssignedTo.Name}", ReportEnum.Align.LEFT, 20);
                    report.AddColumn(BaseBugsTraceTable.FixedBy.Name, ReportEnum.Align.LEFT, "${BugsTraceTable.FixedBy.Name}", ReportEnum.Align.LEFT, 20);
                    report.AddColumn(BaseBugsTraceTable.BugDescription.Name, ReportEnum.Align.LEFT, "${BugsTraceTable.BugDescription.Name}", ReportEnum.Align.LEFT, 30);
                    report.AddColumn(BaseBugsTraceTable.Enviroment.Name, ReportEnum.Align.LEFT, "${BugsTraceTable.Enviroment.Name}", ReportEnum.Align.LEFT, 30);
                    report.AddColumn(BaseBugsTraceTable.StepsToReproduce.Name, ReportEnum.Align.LEFT, "${BugsTraceTable.StepsToReproduce.Name}", ReportEnum.Align.LEFT, 30);
                    report.AddColumn(BaseBugsTraceTable.Note.Name, ReportEnum.Align.LEFT, "${BugsTraceTable.Note.Name}", ReportEnum.Align.LEFT, 30);
                    report.AddColumn(BaseBugsTraceTable.UserId0.Name, ReportEnum.Align.LEFT, "${BugsTraceTable.UserId0.Name}", ReportEnum.Align.LEFT, 20);

                    WhereClause wc = this.CreateWhereClause();
                    OrderBy orderBy = null;

                    orderBy = this.CreateOrderBy();
                    // Loop trace: 2500 matches are read as batches at currentIndex 0, 1 and 2,
                    // holding 1000, 1000 and 500 rows. recordCount then reaches 2500 and the loop
                    // stops. currentIndex is a page number, like LoadData's PageIndex, not a row
                    // offset.
                    int pagesize = 1000;
                    int currentIndex = 0;
                    int recordCount = 0;
                    // The total is counted once, up front, and the loop runs until it has read
                    // that many rows.
                    int totalRecords = BaseBugsTraceTable.GetRecordCount(wc);

                    report.Page = Page.GetResourceValue("Txt:Page", "buglog");
                    report.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);
                    string[] columns = BaseBugsTraceTable.GetColumnList();
                    BugsTraceRecord[] recordList = null;
                    do {
                        recordList = BaseBugsTraceTable.GetRecords(wc, orderBy, currentIndex, pagesize);
                        // With RunQuery false, no rows are added and the while condition ends the
                        // loop after one pass.
                        if (recordList != null && recordList.Length > 0 && wc.RunQuery) {

                            foreach (BugsTraceRecord rec in recordList) {
                                report.AddData("${BugsTraceTable.BugID.Name}", rec.Format(BaseBugsTraceTable.BugID), ReportEnum.Align.CENTER, 100);
                                report.AddData("${BugsTraceTable.Data0.Name}", rec.Format(BaseBugsTraceTable.Data0), ReportEnum.Align.LEFT, 100);
                                report.AddData("${BugsTraceTable.Priority.Name}", rec.Format(BaseBugsTraceTable.Priority), ReportEnum.Align.LEFT, 100);
                                report.AddData("${BugsTraceTable.Status.Name}", rec.Format(BaseBugsTraceTable.Status), ReportEnum.Align.LEFT, 100);
                                report.AddData("${BugsTraceTable.AssignedTo.Name}", rec.Format(BaseBugsTraceTable.AssignedTo), ReportEnum.Align.LEFT, 100);
                                report.AddData("${BugsTraceTable.FixedBy.Name}", rec.Format(BaseBugsTraceTable.FixedBy), ReportEnum.Align.LEFT, 100);
                                report.AddData("${BugsTraceTable.BugDescription.Name}", rec.Format(BaseBugsTraceTable.BugDescription), ReportEnum.Align.LEFT, 100);
                                report.AddData("${BugsTraceTable.Enviroment.Name}", rec.Format(BaseBugsTraceTable.Enviroment), ReportEnum.Align.LEFT, 100);
                                report.AddData("${BugsTraceTable.StepsToReproduce.Name}", rec.Format(BaseBugsTraceTable.StepsToReproduce), ReportEnum.Align.LEFT, 100);
                                report.AddData("${BugsTraceTable.Note.Name}", rec.Format(BaseBugsTraceTable.Note), ReportEnum.Align.LEFT, 100);
                                report.AddData("${BugsTraceTable.UserId0.Name}", rec.Format(BaseBugsTraceTable.UserId0), ReportEnum.Align.LEFT, 100);
                                report.WriteRow();
                            }
                            // currentIndex and recordCount advance only after a non-empty batch.
                            currentIndex += 1;
                            recordCount += recordList.Length;
                        }
                    }
                    while (recordList != null && (recordCount < totalRecords && wc.RunQuery));
                    // Close must run before ReportInByteArray is read, because the PDF bytes are
                    // sent right after it.
                    report.Close();

                    // Sends the bytes as an attachment named from the report title.
                    NetUtils.WriteResponseBinaryAttachment(Page.Response, report.Title + ".pdf", report.ReportInByteArray, 0, true);

                    Page.CommitTransaction(sender);
                } catch (Exception ex) {
                    Page.RollBackTransaction(sender);
                    Page.ErrorOnPage = true;
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
            } finally {
                DbUtils.EndTransaction();
            }
        }
        // event handler for ImageButton
        public virtual void BugsTraceRefreshButton1_Click(Object sender, ImageClickEventArgs args) {
            // Finds the table control by id across the page and sets its ResetData. PreRender then
            // reloads from the database, and AddNewRecords drops the unsaved new rows.
            try {
                ((BugsTraceTableControl1)Page.FindControlRecursively("BugsTraceTableControl1")).ResetData = true;
            }
            catch(Exception ex)
            {
                Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
        // event handler for ImageButton
        public virtual void BugsTraceResetButton1_Click(Object sender, ImageClickEventArgs args) {
            // Clears all three filters and the search box. PageIndex is left as it is, and
            // LoadData clamps it if the result set becomes smaller.
            try {
                this.AssignedToFilter1.ClearSelection();
                this.PriorityFilter.ClearSelection();
                this.StatusFilter.ClearSelection();
                this.BugsTraceSearchArea.Text = "";

                // The sort is emptied first and then replaced. Control_Init removed the Order_By
                // session entry, so unless something saved it again in this request, a new empty
                // OrderBy results.
                this.CurrentSortOrder.Reset();
                if (this.InSession(this, "Order_By"))
                this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
                else
                this.CurrentSortOrder = new OrderBy(true, true);
                // Forces a reload so the unfiltered, unsorted rows are shown.
                this.DataChanged = true;
            }
            catch (Exception ex)
            {
                Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
        // event handler for ImageButton
        public virtual void BugsTraceWordButton1_Click(Object sender, ImageClickEventArgs args) {
            try {
                try {
                    DbUtils.StartTransaction();
                    // Same batching as the PDF export, but it builds a Word report, saves it with
                    // save() and sends it as 'bugsTrace.doc'.
                    ReportTools.ReportCreator.WordReport report = new ReportTools.ReportCreator.WordReport();
                    report.SpecificReportFileName = Page.Server.MapPath("ShowBugsTraceTablePage.BugsTraceWordButton1.report");
                  
                    report.Title = "bugsTrace";
                    report.AddColumn(BaseBugsTraceTable.BugID.Name, ReportEnum.Align.CENTER, "${BugsTraceTable.BugID.Name}", ReportEnum.Align.CENTER, 15);
                    report.AddColumn(BaseBugsTraceTable.Data0.Name, ReportEnum.Align.LEFT, "${BugsTraceTable.Data0.Name}", ReportEnum.Align.LEFT, 20);
                    report.AddColumn(BaseBugsTraceTable.Priority.Name, ReportEnum.Align.LEFT, "${BugsTraceTable.Priority.Name}", ReportEnum.Align.LEFT, 15);
                    report.AddColumn(BaseBugsTraceTable.Status.Name, ReportEnum.Align.LEFT, "${BugsTraceTable.Status.Name}", ReportEnum.Align.LEFT, 15);
                    report.AddColumn(BaseBugsTraceTable.AssignedTo.Name, ReportEnum.Align.LEFT, "${BugsTraceTable.AssignedTo.Name}", ReportEnum.Align.LEFT, 20);
                    report.AddColumn(BaseBugsTraceTable.FixedBy.Name, ReportEnum.Align.LEFT, "${BugsTraceTable.FixedBy.Name}", ReportEnum.Align.LEFT, 20);
                    report.AddColumn(BaseBugsTraceTable.BugDescription.Name, ReportEnum.Align.LEFT, "${BugsTraceTable.BugDescription.Name}", ReportEnum.Align.LEFT, 30);
                    report.AddColumn(BaseBugsTraceTable.Enviroment.Name, ReportEnum.Align.LEFT, "${BugsTraceTable.Enviroment.Name}", ReportEnum.Align.LEFT, 30);
                    report.AddColumn(BaseBugsTraceTable.StepsToReproduce.Name, ReportEnum.Align.LEFT, "${BugsTraceTable.StepsToReproduce.Name}", ReportEnum.Align.LEFT, 30);
                    report.AddColumn(BaseBugsTraceTable.Note.Name, ReportEnum.Align.LEFT, "${BugsTraceTable.Note.Name}", ReportEnum.Align.LEFT, 30);
                    report.AddColumn(BaseBugsTraceTable.UserId0.Name, ReportEnum.Align.LEFT, "${BugsTraceTable.UserId0.Name}", ReportEnum.Align.LEFT, 20);

                    WhereClause wc = this.CreateWhereClause();
                    OrderBy orderBy = null;

                    orderBy = this.CreateOrderBy();
                    int pagesize = 1000;
                    int currentIndex = 0;
                    int recordCount = 0;
                    int totalRecords = BaseBugsTraceTable.GetRecordCount(wc);

                    report.Page = Page.GetResourceValue("Txt:Page", "buglog");
                    report.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);
                    string[] columns = BaseBugsTraceTable.GetColumnList();
                    BugsTraceRecord[] recordList = null;
                    do {
                        recordList = BaseBugsTraceTable.GetRecords(wc, orderBy, currentIndex, pagesize);
                        if (recordList != null && recordList.Length > 0 && wc.RunQuery) {

                            foreach (BugsTraceRecord rec in recordList) {
                                report.AddData("${BugsTraceTable.BugID.Name}", rec.Format(BaseBugsTraceTable.BugID), ReportEnum.Align.CENTER, 100);
                                report.AddData("${BugsTraceTable.Data0.Name}", rec.Format(BaseBugsTraceTable.Data0), ReportEnum.Align.LEFT, 100);
                                report.AddData("${BugsTraceTable.Priority.Name}", rec.Format(BaseBugsTraceTable.Priority), ReportEnum.Align.LEFT, 100);
                                report.AddData("${BugsTraceTable.Status.Name}", rec.Format(BaseBugsTraceTable.Status), ReportEnum.Align.LEFT, 100);
                                report.AddData("${BugsTraceTable.AssignedTo.Name}", rec.Format(BaseBugsTraceTable.AssignedTo), ReportEnum.Align.LEFT, 100);
                                report.AddData("${BugsTraceTable.FixedBy.Name}", rec.Format(BaseBugsTraceTable.FixedBy), ReportEnum.Align.LEFT, 100);
                                report.AddData("${BugsTraceTable.BugDescription.Name}", rec.Format(BaseBugsTraceTable.BugDescription), ReportEnum.Align.LEFT, 100);
                                report.AddData("${BugsTraceTable.Enviroment.Name}", rec.Format(BaseBugsTraceTable.Enviroment), ReportEnum.Align.LEFT, 100);
                                report.AddData("${BugsTraceTable.StepsToReproduce.Name}", rec.Format(BaseBugsTraceTable.StepsToReproduce), ReportEnum.Align.LEFT, 100);
                                report.AddData("${BugsTraceTable.Note.Name}", rec.Format(BaseBugsTraceTable.Note), ReportEnum.Align.LEFT, 100);
                                report.AddData("${BugsTraceTable.UserId0.Name}", rec.Format(BaseBugsTraceTable.UserId0), ReportEnum.Align.LEFT, 100);
                                report.WriteRow();
                            }
                            currentIndex += 1;
                            recordCount += recordList.Length;
                        }
                    }
                    while (recordList != null && (recordCount < totalRecords && wc.RunQuery));
                    // save must run before ReportInByteArray is read below.
                    report.save();

                    // Sends the document bytes as an attachment named from the report title.
                    NetUtils.WriteResponseBinaryAttachment(Page.Response, report.Title + ".doc", report.ReportInByteArray, 0, true);

                    Page.CommitTransaction(sender);
                } catch (Exception ex) {
                    Page.RollBackTransaction(sender);
                    Page.ErrorOnPage = true;
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
            } finally {
                DbUtils.EndTransaction();
            }
        }
        // event handler for ImageButton
        public virtual void BugsTraceSearchButton_Click(Object sender, EventArgs args) {
            // Searching only forces a reload, because CreateWhereClause reads the search box
            // directly.
            try {
                this.DataChanged = true;
            }
            catch (Exception ex)
            {
                Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
        // Generate the event handling functions for filter and search events.

        // event handler for ListBox or DropDownList
        protected virtual void AssignedToFilter1_SelectedIndexChanged(Object sender, EventArgs args) {
            // Reload on a selection change; the filter value itself is read at query time.
            this.DataChanged = true;
        }

        // event handler for ListBox or DropDownList
        protected virtual void PriorityFilter_SelectedIndexChanged(Object sender, EventArgs args) {
            this.DataChanged = true;
        }

        // event handler for ListBox or DropDownList
        protected virtual void StatusFilter_SelectedIndexChanged(Object sender, EventArgs args) {
            this.DataChanged = true;
        }

        /// <summary>
        /// Rows per page. It comes from session in Control_Init or from view state, and the
        /// TotalRecords setter uses it, so it must be set before TotalRecords.
        /// </summary>
        private int _PageSize;
        public int PageSize {
            get {
                return this._PageSize;
            }

            set {
                this._PageSize = value;
          }
        }

        /// <summary>
        /// Zero-based index of the displayed page. LoadData clamps it between 0 and TotalPages - 1.
        /// </summary>
        private int _PageIndex;
        public int PageIndex {
            get {
                return this._PageIndex;
            }

            set {
                this._PageIndex = value;
          }
        }

        /// <summary>
        /// Number of rows that match the current WhereClause, as counted in LoadData.
        /// </summary>
        private int _TotalRecords;
        public int TotalRecords {
            get {
                return this._TotalRecords;
            }

            set {
                // Setting the count also recomputes TotalPages by rounding up. For example, 23
                // records at size 10 give ceil(2.3) = 3 pages. With PageSize 0 or less, TotalPages
                // keeps its earlier value.
                if (this.PageSize > 0)
                    this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
                this._TotalRecords = value;
            }
      }

        /// <summary>
        /// Page count derived in the TotalRecords setter. LoadData and BindPaginationControls read
        /// it.
        /// </summary>
        private int _TotalPages;
        public int TotalPages {
            get {
                return this._TotalPages;
            }

            set {
                this._TotalPages = value;
            }
        }

        /// <summary>
        /// Not saved in view state, so it only affects the request in which Last was clicked.
        /// </summary>
        private bool _DisplayLastPage;
        public bool DisplayLastPage {
            get {
              return this._DisplayLastPage;
            }

            set {
                this._DisplayLastPage = value;
            }
        }

        /// <summary>
        /// Per-request flag read by Control_PreRender to decide whether to reload. It is not
        /// persisted.
        /// </summary>
        private bool _DataChanged;
        public bool DataChanged {
            get {
                return this._DataChanged;
            }

            set {
                this._DataChanged = value;
            }
        }
        
        /// <summary>
        /// Per-request flag that forces a reload and makes AddNewRecords skip rebuilding unsaved
        /// new rows.
        /// </summary>
        private bool _ResetData;
        // Store reseting data in current page.
        public bool ResetData {
            get {
                return this._ResetData;
            }

            set {
                this._ResetData = value;
            }
        }
        
        /// <summary>
        /// Holds comma-joined, bracketed record ids such as '[5],[12]'. It persists through view
        /// state until SaveData processes it.
        /// </summary>
        private string _DeletedRecordIds;
        // Holds the id's of all records deleted by the user. This info is required to apply the 
        // changes to the database when the data is saved to the database.
        public string DeletedRecordIds {
            get {
                return this._DeletedRecordIds;
            }
            
            set {
                this._DeletedRecordIds = value;
            }
        }

        /// <summary>
        /// Number of blank rows AddNewRecords should add. AddNewRecords resets it to 0, and it is
        /// not saved in view state.
        /// </summary>
        private int _AddNewRecord;
        // Records to be inserted on postback.
        public int AddNewRecord {
            get {
                return this._AddNewRecord;
            }

            set {
                this._AddNewRecord = value;
            }
        }
        
        /// <summary>
        /// Current sort. Header clicks, Reset and LoadViewState replace or change it, and it is
        /// round-tripped as an XML string.
        /// </summary>
        private OrderBy _CurrentSortOrder;
        public OrderBy CurrentSortOrder {
            get {
                return this._CurrentSortOrder;
            }

            set {
                this._CurrentSortOrder = value;
            }
        }

        /// <summary>
        /// Records shown in the current request. It is not persisted and stays null until LoadData
        /// runs, in which case DataBind returns early.
        /// </summary>
        private buglog.Business.BugsTraceRecord[] _DataSource;
        // Use this property to get or set the data source of this table control.
        public buglog.Business.BugsTraceRecord[] DataSource {
            get {
                return this._DataSource;
            }

            set {
                this._DataSource = value;
            }
        }

        // Gets the AssignedToFilter1 control.
        public System.Web.UI.WebControls.DropDownList AssignedToFilter1 {
            get {
                // Each accessor searches the control tree by id on every call, and nothing is
                // cached. A missing id gives null, and an id naming a control of another type
                // makes the cast throw.
                return (System.Web.UI.WebControls.DropDownList)(MiscUtils.FindControlRecursively(this, "AssignedToFilter1"));
            }
        }
        
        // Gets the AssignedToLabel2 control.
        public System.Web.UI.WebControls.LinkButton AssignedToLabel2 {
            get {
                return (System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "AssignedToLabel2"));
            }
        }
        
        // Gets the AssignedToLabel3 control.
        public System.Web.UI.WebControls.Literal AssignedToLabel3 {
            get {
                return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "AssignedToLabel3"));
            }
        }
        
        // Gets the BugDescriptionLabel1 control.
        public System.Web.UI.WebControls.LinkButton BugDescriptionLabel1 {
            get {
                return (System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "BugDescriptionLabel1"));
            }
        }
        
        // Gets the BugIDLabel control.
        public System.Web.UI.WebControls.LinkButton BugIDLabel {
            get {
                return (System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "BugIDLabel"));
            }
        }
        
        // Gets the BugsTraceCopyButton1 control.
        public System.Web.UI.WebControls.ImageButton BugsTraceCopyButton1 {
            get {
                return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "BugsTraceCopyButton1"));
            }
        }
        
        // Gets the BugsTraceDeleteButton1 control.
        public System.Web.UI.WebControls.ImageButton BugsTraceDeleteButton1 {
            get {
                return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "BugsTraceDeleteButton1"));
            }
        }
        
        // Gets the BugsTraceEditButton1 control.
        public System.Web.UI.WebControls.ImageButton BugsTraceEditButton1 {
            get {
                return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "BugsTraceEditButton1"));
            }
        }
        
        // Gets the BugsTraceExportButton1 control.
        public System.Web.UI.WebControls.ImageButton BugsTraceExportButton1 {
            get {
                return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "BugsTraceExportButton1"));
            }
        }
        
        // Gets the BugsTraceExportExcelButton1 control.
        public System.Web.UI.WebControls.ImageButton BugsTraceExportExcelButton1 {
            get {
                return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "BugsTraceExportExcelButton1"));
            }
        }
        
        // Gets the BugsTraceImportButton1 control.
        public System.Web.UI.WebControls.ImageButton BugsTraceImportButton1 {
            get {
                return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "BugsTraceImportButton1"));
            }
        }
        
        // Gets the BugsTraceNewButton1 control.
        public System.Web.UI.WebControls.ImageButton BugsTraceNewButton1 {
            get {
                return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "BugsTraceNewButton1"));
            }
        }
        
        // Gets the BugsTracePagination1 control.
        public buglog.UI.IPagination BugsTracePagination1 {
            get {
                // Typed by interface, so the concrete pager control can vary as long as it exposes
                // the page buttons, text boxes and labels used here.
                return (buglog.UI.IPagination)(MiscUtils.FindControlRecursively(this, "BugsTracePagination1"));
            }
        }
        
        // Gets the BugsTracePDFButton1 control.
        public System.Web.UI.WebControls.ImageButton BugsTracePDFButton1 {
            get {
                return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "BugsTracePDFButton1"));
            }
        }
        
        // Gets the BugsTraceRefreshButton1 control.
        public System.Web.UI.WebControls.ImageButton BugsTraceRefreshButton1 {
            get {
                return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "BugsTraceRefreshButton1"));
            }
        }
        
        // Gets the BugsTraceResetButton1 control.
        public System.Web.UI.WebControls.ImageButton BugsTraceResetButton1 {
            get {
                return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "BugsTraceResetButton1"));
            }
        }
        
        // Gets the BugsTraceSearchArea control.
        public System.Web.UI.WebControls.TextBox BugsTraceSearchArea {
            get {
                // Read and written directly by CreateWhereClause and the filter-specific clause
                // builders, which also strip ellipses from its text.
                return (System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "BugsTraceSearchArea"));
            }
        }
        
        // Gets the BugsTraceSearchButton control.
        public IThemeButton BugsTraceSearchButton {
            get {
                // The wrapper's inner Button is what Control_Init hooks for clicks.
                return (IThemeButton)(MiscUtils.FindControlRecursively(this, "BugsTraceSearchButton"));
            }
        }
        
        // Gets the BugsTraceTitle1 control.
        public System.Web.UI.WebControls.Literal BugsTraceTitle1 {
            get {
                return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "BugsTraceTitle1"));
            }
        }
        
        // Gets the BugsTraceToggleAll1 control.
        public System.Web.UI.WebControls.CheckBox BugsTraceToggleAll1 {
            get {
                return (System.Web.UI.WebControls.CheckBox)(MiscUtils.FindControlRecursively(this, "BugsTraceToggleAll1"));
            }
        }
        
        // Gets the BugsTraceTotalItems1 control.
        public System.Web.UI.WebControls.Label BugsTraceTotalItems1 {
            get {
                return (System.Web.UI.WebControls.Label)(MiscUtils.FindControlRecursively(this, "BugsTraceTotalItems1"));
            }
        }
        
        // Gets the BugsTraceWordButton1 control.
        public System.Web.UI.WebControls.ImageButton BugsTraceWordButton1 {
            get {
                return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "BugsTraceWordButton1"));
            }
        }
        
        // Gets the DataLabel1 control.
        public System.Web.UI.WebControls.LinkButton DataLabel1 {
            get {
                return (System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "DataLabel1"));
            }
        }
        
        // Gets the EnviromentLabel1 control.
        public System.Web.UI.WebControls.LinkButton EnviromentLabel1 {
            get {
                return (System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "EnviromentLabel1"));
            }
        }
        
        // Gets the FixedByLabel2 control.
        public System.Web.UI.WebControls.LinkButton FixedByLabel2 {
            get {
                return (System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "FixedByLabel2"));
            }
        }
        
        // Gets the NoteLabel1 control.
        public System.Web.UI.WebControls.LinkButton NoteLabel1 {
            get {
                return (System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "NoteLabel1"));
            }
        }
        
        // Gets the PriorityFilter control.
        public System.Web.UI.WebControls.DropDownList PriorityFilter {
            get {
                return (System.Web.UI.WebControls.DropDownList)(MiscUtils.FindControlRecursively(this, "PriorityFilter"));
            }
        }
        
        // Gets the PriorityLabel control.
        public System.Web.UI.WebControls.Literal PriorityLabel {
            get {
                return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "PriorityLabel"));
            }
        }
        
        // Gets the PriorityLabel1 control.
        public System.Web.UI.WebControls.LinkButton PriorityLabel1 {
            get {
                return (System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "PriorityLabel1"));
            }
        }
        
        // Gets the StatusFilter control.
        public System.Web.UI.WebControls.DropDownList StatusFilter {
            get {
                return (System.Web.UI.WebControls.DropDownList)(MiscUtils.FindControlRecursively(this, "StatusFilter"));
            }
        }
        
        // Gets the StatusLabel control.
        public System.Web.UI.WebControls.Literal StatusLabel {
            get {
                return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "StatusLabel"));
            }
        }
        
        // Gets the StatusLabel1 control.
        public System.Web.UI.WebControls.LinkButton StatusLabel1 {
            get {
                return (System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "StatusLabel1"));
            }
        }
        
        // Gets the StepsToReproduceLabel1 control.
        public System.Web.UI.WebControls.LinkButton StepsToReproduceLabel1 {
            get {
                return (System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "StepsToReproduceLabel1"));
            }
        }
        
        // Gets the UserIDLabel1 control.
        public System.Web.UI.WebControls.LinkButton UserIDLabel1 {
            get {
                return (System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "UserIDLabel1"));
            }
        }
        
        /// <summary>
        /// Only when AreAnyUrlParametersForMe reports placeholders for this control does it look up
        /// the first checked row. A url containing '{' with no checked row raises the no-record
        /// message. Otherwise the row's record, or null, is passed to the four-argument
        /// ModifyRedirectUrl.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
          bool needToProcess = AreAnyUrlParametersForMe(url, arg);
          if (needToProcess)
          {
              BugsTraceTableControl1Row recCtl = this.GetSelectedRecordControl();
              // With no '{' in the url, a missing selection is allowed and null is passed on.
              if (recCtl == null && url.IndexOf("{") >= 0)
              {
                // No record is selected, and a record is needed.
                throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "buglog"));
              }
              
              BugsTraceRecord rec = null;
              if (recCtl != null)
                  rec = recCtl.GetRecord();
              // The bEncrypt flag is passed through unchanged.
              return ModifyRedirectUrl(url, arg, rec, bEncrypt);
          }
          return url;
        }
        
        /// <summary>
        /// Zero-based position of the first checked row in repeater order, or -1 when none is
        /// checked. Hidden rows are counted too.
        /// </summary>
        public int GetSelectedRecordIndex()
        {
            int counter = 0;
            foreach (BugsTraceTableControl1Row recCtl in this.GetRecordControls())
            {
                if (recCtl.BugsTraceRecordRowSelection1.Checked)
                {
                    return counter;
                }
                counter += 1;
            }
            return -1;
        }

        // Returns the slected record control. Returns null if none is selected.
        public BugsTraceTableControl1Row GetSelectedRecordControl()
        {
        
            // With several rows checked, only the first in repeater order is returned.
            BugsTraceTableControl1Row[] selectedRecordControl = this.GetSelectedRecordControls();
            if (selectedRecordControl.Length == 0)
                return null;
            else
                return selectedRecordControl[0];
        }

        // Returns a list of the slected record controls.
        public BugsTraceTableControl1Row[] GetSelectedRecordControls()
        {
        
            // The initial capacity of 25 is only a starting size; any number of rows can be
            // returned.
            ArrayList selectedList = new ArrayList(25);
            foreach (BugsTraceTableControl1Row recCtl in this.GetRecordControls())
            {
                if (recCtl.BugsTraceRecordRowSelection1.Checked)
                {
                    selectedList.Add(recCtl);
                }
            }
            return (BugsTraceTableControl1Row[])(selectedList.ToArray(Type.GetType("buglog.UI.Controls.ShowBugsTraceTablePage.BugsTraceTableControl1Row")));
        }
        
        /// <summary>
        /// Deferred mode hides each checked row, queues the ids of existing rows for SaveData, and
        /// unchecks the row. Immediate mode deletes through the row and flags a full reload. It
        /// throws the no-record message when nothing is checked.
        /// </summary>
        public virtual void DeleteSelectedRecords(bool deferDeletion)
        {
            BugsTraceTableControl1Row[] recList = this.GetSelectedRecordControls();
            if(recList.Length == 0)
            {
                // Lets throw an error which can be shown to the user.
               throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "buglog"));
            }
            foreach(BugsTraceTableControl1Row recCtl in recList)
            {
                if (deferDeletion)
                {
                    // New rows have no stored record; they are just hidden.
                    if (!recCtl.IsNewRecord)
                    {
                        this.AddToDeletedRecordIds(recCtl);
                    }
                    // Hidden rows are skipped by SaveData's save branch and are bound invisible
                    // again by DataBind when their id is queued.
                    recCtl.Visible = false;

                    // Reset the selection so that subsequent UI choices resulting in a postback
                    // do not cause this record to be reprocessed.
                    recCtl.BugsTraceRecordRowSelection1.Checked = false;
                }
                else 
                {
                  // Each row deletes its own record, and the flags below then make PreRender
                  // re-query so the removed rows disappear.
                  recCtl.Delete();
                  this.DataChanged = true;
                  this.ResetData = true;
                }
            }
        }
        
        /// <summary>
        /// Returns every row control in repeater order, including hidden ones. Callers filter by
        /// Visible or by the deleted-id list themselves.
        /// </summary>
        public BugsTraceTableControl1Row[] GetRecordControls()
        {
            ArrayList recList = new ArrayList();
            System.Web.UI.WebControls.Repeater rep = 
                    ((System.Web.UI.WebControls.Repeater)(this.FindControl("BugsTraceTableControl1Repeater")));

            foreach (RepeaterItem repItem in rep.Items)
            {
                BugsTraceTableControl1Row recControl = (BugsTraceTableControl1Row)repItem.FindControl("BugsTraceTableControl1Row");
                recList.Add(recControl);
            }

            return (BugsTraceTableControl1Row[])(recList.ToArray(Type.GetType("buglog.UI.Controls.ShowBugsTraceTablePage.BugsTraceTableControl1Row")));
        }

        /// <summary>
        /// Writes filters, sort, paging and pending deletions to session. Control_Init reads sort
        /// and paging back on every request and filters only on a first load, then clears them.
        /// Button handlers set Page.ShouldSaveControlsToSession before redirecting.
        /// </summary>
        protected override void SaveControlsToSession()
        {
            base.SaveControlsToSession();
        
            // Save filter controls to values to session.
            this.SaveToSession(this.AssignedToFilter1, this.AssignedToFilter1.SelectedValue);
            this.SaveToSession(this.BugsTraceSearchArea, this.BugsTraceSearchArea.Text);
            this.SaveToSession(this.PriorityFilter, this.PriorityFilter.SelectedValue);
            this.SaveToSession(this.StatusFilter, this.StatusFilter.SelectedValue);
      
            // Save table control properties to the session.
            if (this.CurrentSortOrder != null)
                this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
            this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
            this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
            // May store null when nothing is pending.
            this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
        }

        /// <summary>
        /// These keys feed the four-argument CreateWhereClause, which reads filter values from
        /// session instead of from controls.
        /// </summary>
        protected void SaveControlsToSession_Ajax()
        {
            this.SaveToSession("AssignedToFilter1_Ajax", this.AssignedToFilter1.SelectedValue);
            this.SaveToSession("BugsTraceSearchArea_Ajax", this.BugsTraceSearchArea.Text);
            this.SaveToSession("PriorityFilter_Ajax", this.PriorityFilter.SelectedValue);
            this.SaveToSession("StatusFilter_Ajax", this.StatusFilter.SelectedValue);

            // There is one entry per session, so it holds the path of whichever page most recently
            // ran this code.
            HttpContext.Current.Session["AppRelatvieVirtualPath"] = Page.AppRelativeVirtualPath;
        }

        /// <summary>
        /// Removes the same entries SaveControlsToSession writes, so each saved state is read at
        /// most once.
        /// </summary>
        protected override void ClearControlsFromSession()
        {
            base.ClearControlsFromSession();

        // Clear filter controls values from the session.
            this.RemoveFromSession(this.AssignedToFilter1);
            this.RemoveFromSession(this.BugsTraceSearchArea);
            this.RemoveFromSession(this.PriorityFilter);
            this.RemoveFromSession(this.StatusFilter);
            // Clear table properties from the session.
            this.RemoveFromSession(this, "Order_By");
            
            this.RemoveFromSession(this, "Page_Index");
            this.RemoveFromSession(this, "Page_Size");
            this.RemoveFromSession(this, "DeletedRecordIds");
        }

        // Restore the sort order, paging and deleted record ids from the view state.
        protected override void LoadViewState(Object savedState)
        {
            // Runs on postback after Init, so the sort and paging restored here override what
            // Control_Init read from session. When no sort was stored, a new empty OrderBy is
            // used.
            base.LoadViewState(savedState);

            string orderByStr = (string)ViewState["BugsTraceTableControl1_OrderBy"];
            if (orderByStr != null && orderByStr.Length > 0)
                CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
            else
                CurrentSortOrder = new OrderBy(true, true);

            // When no entry exists, PageIndex and PageSize keep the values set in Control_Init.
            if (ViewState["Page_Index"] != null)
                PageIndex = (int)ViewState["Page_Index"];
            if (ViewState["Page_Size"] != null)
                PageSize = (int)ViewState["Page_Size"];
            // The deleted-id list is taken from view state unconditionally and may become null.
            DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
        }
        
        /// <summary>
        /// Mirrors LoadViewState: the sort goes in as an XML string under its own key, and paging
        /// is stored as ints.
        /// </summary>
        protected override Object SaveViewState()
        {
            if (CurrentSortOrder != null)
		    	ViewState["BugsTraceTableControl1_OrderBy"] = CurrentSortOrder.ToXmlString();
            ViewState["Page_Index"] = PageIndex;
            ViewState["Page_Size"] = PageSize;
            ViewState["DeletedRecordIds"] = DeletedRecordIds;

            return (base.SaveViewState());
        }

        /// <summary>
        /// Hides Control.Page behind the application page type, so members such as ErrorOnPage,
        /// GetResourceValue and CommitTransaction are reachable. The cast throws if the control
        /// sits on another page type.
        /// </summary>
        public new BaseApplicationPage Page
        {
            get {
                return (BaseApplicationPage)base.Page;
            }
        }
}

  #endregion

}
