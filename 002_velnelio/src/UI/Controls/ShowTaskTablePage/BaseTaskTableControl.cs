/*
 * Shows Task records in a paged, sortable, filterable table and handles the table's toolbar
 * actions. Init wires the buttons, sort headers and filters to handlers and restores filter, sort
 * and paging state from session. Most handlers only change PageIndex, CurrentSortOrder or flags
 * such as DataChanged and ResetData. PreRender reacts to those flags by calling LoadData, which
 * builds a WHERE clause from the filters and fills DataSource, and then DataBind, which binds each
 * row of the repeater. Sort order, page position and deferred deletions persist in view state, and
 * the export buttons stream CSV, Excel, PDF or Word files built from the same filters.
 */
using System;
using System.Collections;

using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BaseClasses.Utils;
using System.Data.SqlTypes;
using BaseClasses;
using BaseClasses.Data;
using velnelio.Business;

namespace velnelio.UI.Controls.ShowTaskTablePage
{
        //  Base class for the TaskTableControl control on the Task Page.
        //  Do not modify this class. Instead override any method in TaskTableControl.
        public class BaseTaskTableControl : BaseApplicationTableControl
        {
            
            //  Constructor for BaseTaskTableControl class.
            public BaseTaskTableControl()
            {
                // The work is split across three page-lifecycle stages. Init restores state and
                // attaches handlers, Load stores filter values for AJAX, and PreRender reloads
                // data. PreRender runs after the postback's click handlers, so the flags those
                // handlers set are already in place when it decides whether to query.
                this.Init += new EventHandler(Control_Init);
                this.Load += new System.EventHandler(this.Control_Load);
                this.PreRender += new EventHandler(Control_PreRender);
            }

            //  To customize, override this method in TaskTableControl.
            protected virtual void Control_Init(object sender, System.EventArgs e)
            {
                // Register the event handlers.
      
                this.TaskPagination.FirstPage.Click += new ImageClickEventHandler(this.TaskPagination_FirstPage_Click);
                // Handlers are attached during Init, before ASP.NET raises postback events, so a
                // click on any of these controls reaches its handler in the same request.
                this.TaskPagination.LastPage.Click += new ImageClickEventHandler(this.TaskPagination_LastPage_Click);
                this.TaskPagination.NextPage.Click += new ImageClickEventHandler(this.TaskPagination_NextPage_Click);
                this.TaskPagination.PageSizeButton.Click += new EventHandler(this.TaskPagination_PageSizeButton_Click);
                this.TaskPagination.PreviousPage.Click += new ImageClickEventHandler(this.TaskPagination_PreviousPage_Click);
                this.ExpectedEndDateLabel.Click += new EventHandler(this.ExpectedEndDateLabel_Click);
                this.StartedDateLabel1.Click += new EventHandler(this.StartedDateLabel1_Click);
                this.TaskDscriptionLabel.Click += new EventHandler(this.TaskDscriptionLabel_Click);
                this.UserIDLabel1.Click += new EventHandler(this.UserIDLabel1_Click);
                this.TaskCopyButton.Click += new ImageClickEventHandler(this.TaskCopyButton_Click);
                this.TaskDeleteButton.Click += new ImageClickEventHandler(this.TaskDeleteButton_Click);
                this.TaskEditButton.Click += new ImageClickEventHandler(this.TaskEditButton_Click);
                this.TaskExportButton.Click += new ImageClickEventHandler(this.TaskExportButton_Click);
                // The export buttons are registered as full postback triggers of the enclosing
                // update panel. A partial update-panel response cannot carry a file attachment, so
                // the CSV, Excel, PDF and Word downloads need a normal postback.
                Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "TaskExportButton"), MiscUtils.GetParentControlObject(this, "TaskTableControlUpdatePanel"));
                this.TaskExportExcelButton.Click += new ImageClickEventHandler(this.TaskExportExcelButton_Click);
                Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "TaskExportExcelButton"), MiscUtils.GetParentControlObject(this, "TaskTableControlUpdatePanel"));
                this.TaskImportButton.Click += new ImageClickEventHandler(this.TaskImportButton_Click);
                this.TaskNewButton.Click += new ImageClickEventHandler(this.TaskNewButton_Click);
                this.TaskPDFButton.Click += new ImageClickEventHandler(this.TaskPDFButton_Click);
                Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "TaskPDFButton"), MiscUtils.GetParentControlObject(this, "TaskTableControlUpdatePanel"));
                this.TaskRefreshButton.Click += new ImageClickEventHandler(this.TaskRefreshButton_Click);
                this.TaskResetButton.Click += new ImageClickEventHandler(this.TaskResetButton_Click);
                this.TaskWordButton.Click += new ImageClickEventHandler(this.TaskWordButton_Click);
                Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "TaskWordButton"), MiscUtils.GetParentControlObject(this, "TaskTableControlUpdatePanel"));
                // The filter and search controls are theme buttons, so the handler goes on the
                // inner Button they expose rather than on the wrapper.
                this.TaskFilterButton.Button.Click += new EventHandler(this.TaskFilterButton_Click);
                this.TaskSearchButton.Button.Click += new EventHandler(this.TaskSearchButton_Click);
                this.UserIDFilter.SelectedIndexChanged += new EventHandler(this.UserIDFilter_SelectedIndexChanged);

                // Restore previous state.
                
                if (!Page.IsPostBack)
                {
                    // On a first request only, filter text saved to session by
                    // SaveControlsToSession is put back into the text box. On postbacks the posted
                    // control value is kept instead.
                    if (this.InSession(this.StartedDateFromFilter))
                        this.StartedDateFromFilter.Text = this.GetFromSession(this.StartedDateFromFilter);
                }
                        
                if (!Page.IsPostBack)
                {
                    if (this.InSession(this.StartedDateToFilter))
                        this.StartedDateToFilter.Text = this.GetFromSession(this.StartedDateToFilter);
                }
                        
                if (!Page.IsPostBack)
                {
                    if (this.InSession(this.TaskSearchArea))
                        this.TaskSearchArea.Text = this.GetFromSession(this.TaskSearchArea);
                }
                        
                if (!Page.IsPostBack)
                {
                    if (this.InSession(this.UserIDFilter))
                    {
                        // The drop-down has no items yet during Init because PopulateUserIDFilter
                        // runs later, in DataBind. A temporary item holding the saved value is
                        // added so SelectedValue can be set. PopulateUserIDFilter later clears the
                        // list and reselects using this value read back from the control.
                        this.UserIDFilter.Items.Add(new ListItem(this.GetFromSession(this.UserIDFilter), this.GetFromSession(this.UserIDFilter)));
                        this.UserIDFilter.SelectedValue = this.GetFromSession(this.UserIDFilter);
                    }
                }
                        
                // A sort order saved in session wins; otherwise a fresh OrderBy is created. On
                // postbacks LoadViewState runs after Init and replaces CurrentSortOrder again from
                // view state.
                if (this.InSession(this, "Order_By"))
                    this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
                else
                    this.CurrentSortOrder = new OrderBy(true, true);
                    
                // Without session values the table starts at page size 10 and page index 0.
                // Convert.ToInt32 throws if the stored text is not a number.
                this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));
                this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
                // The session copies are removed as soon as they are read, so they restore state
                // only once. They come back only if SaveControlsToSession runs again.
                this.ClearControlsFromSession();
            }

            //  To customize, override this method in TaskTableControl.
            protected virtual void Control_Load(object sender, EventArgs e)
            {
                // Filter values are copied to session on every load. The autocomplete overload of
                // CreateWhereClause cannot see this control's posted values and reads these
                // session entries instead.
                this.SaveControlsToSession_Ajax();

                // A browser confirm is attached to the delete button. Returning false from onClick
                // cancels the postback, so TaskDeleteButton_Click runs only after the user accepts
                // the localized DeleteConfirm message.
                this.TaskDeleteButton.Attributes.Add("onClick"
                      , "return (confirm('" + 
                      Page.GetResourceValue("DeleteConfirm", "velnelio") +
                      "'));");
            }

            //  Read data from database. To modify in a derived class, override GetRecords().
            public virtual void LoadData()
            { 
                // Order of work: build the filter, learn the record count, clamp PageIndex against
                // TotalPages, fill DataSource, then prepend new rows. Clamping must follow the
                // count, because TotalPages is computed inside the TotalRecords setter.
                try
                {
                    // Prepare the WHERE clause and the ORDER BY clause.
                    WhereClause wc = this.CreateWhereClause();
                    // A WhereClause whose RunQuery is false means the filters rule out any query.
                    // The table is then shown with no stored records, only new rows from
                    // AddNewRecords, and no count is run.
                    if (wc != null && !wc.RunQuery)
                    {
                        ArrayList recordList = new ArrayList(0);

                        // Type.GetType with the full type name makes ToArray produce a real
                        // TaskRecord[] rather than object[], which the cast requires.
                        this.DataSource = (TaskRecord[])recordList.ToArray(Type.GetType("velnelio.Business.TaskRecord"));
                        this.AddNewRecords();

                        return;
                    }
                    OrderBy orderBy = this.CreateOrderBy();
                    
                    this.GetPageSize();
       
                    // Get the total number of records to be displayed
                    this.TotalRecords = BaseTaskTable.GetRecordCount(wc);
  
                    // Keep the page index within the range of available pages.
                    if (this.TotalPages <= 0 || this.PageIndex < 0)
                    {
                        // When there are no pages, or the index went negative, paging restarts at
                        // the first page.
                        this.PageIndex = 0;
                    }
                    else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages)
                    {
                        // The Last Page button or an index past the end lands on the final page.
                        // Example: 25 records at page size 10 give TotalPages 3, so a PageIndex of
                        // 5 becomes 2.
                        this.PageIndex = this.TotalPages - 1;
                    }
                    
                    // Populate the record list
                    if (this.TotalRecords <= 0)
                    {
                        // When no rows match, DataSource becomes an empty typed array rather than
                        // null, so DataBind still binds the pager and filter.
                        ArrayList recordList = new ArrayList(0);
                        this.DataSource = (TaskRecord[])recordList.ToArray(Type.GetType("velnelio.Business.TaskRecord"));
                    }
                    else if (this.AddNewRecord > 0)
                    {
                        // Get the records currently shown in the table.
                        ArrayList recordList = new ArrayList(0);
                        // While blank rows are being added, the page is not requeried. The rows
                        // already shown are rebuilt from their controls so that edits not yet
                        // saved survive the extra postback.
                        foreach (TaskTableControlRow recControl in this.GetRecordControls())
                        {
                            if (!recControl.IsNewRecord)
                            {
                                // The stored record is fetched first, and GetUIData then overlays
                                // the values currently typed in the row.
                                recControl.DataSource = recControl.GetRecord();
                                recControl.GetUIData();
                                recordList.Add(recControl.DataSource);
                            }
                        }
                        
                        this.DataSource = (TaskRecord[])recordList.ToArray(Type.GetType("velnelio.Business.TaskRecord"));
                    }
                    else
                    {
                        // Normal case: only the slice of rows for PageIndex and PageSize is
                        // fetched, in the current sort order.
                        this.DataSource = BaseTaskTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
                    }

                    // Add new or clone records.
                    this.AddNewRecords();
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
    
            public override void DataBind()
            {
                // The base binding runs first. The rest is skipped while DataSource is still null,
                // for example when LoadData has not run in this request.
                base.DataBind();
                
                // Make sure that the DataSource is initialized.
                if (this.DataSource == null)
                    return;
                
                // The whole DataSource and the UserId0 column are handed to the page's
                // PregetDfkaRecords before any row is bound.
                this.PreFetchForeignKeyValues();
                
                // The pager is bound before the rows. It uses PageIndex, TotalPages and
                // TotalRecords as LoadData left them.
                this.BindPaginationControls();

                // Call the PopulateXXX methods to populate the column filter controls.
                this.PopulateUserIDFilter(MiscUtils.GetSelectedValue(this.UserIDFilter, this.GetFromSession(this.UserIDFilter)), 500);

                // Bind the repeater with the list of records.
                Repeater rep = (Repeater)(FindControl("TaskTableControlRepeater"));
                // The repeater creates one item per element of DataSource, which is what lets the
                // loop below pair items with records by position.
                rep.DataSource = this.DataSource;
                rep.DataBind();
                
                int i = 0;
                // Loop through all rows in the table, set its DataSource and call DataBind().
                foreach (RepeaterItem repItem in rep.Items)
                {
                    TaskTableControlRow recControl = (TaskTableControlRow)(repItem.FindControl("TaskTableControlRow"));
                    // The counter i matches each repeater item with the same-position record. This
                    // relies on the repeater having just been bound to this same array.
                    recControl.DataSource = this.DataSource[i];
                    recControl.DataBind();
                    // Rows whose unique id is listed in DeletedRecordIds stay hidden after every
                    // rebind. This is how deferred deletions survive postbacks until SaveData
                    // runs.
                    recControl.Visible = !this.InDeletedRecordIds(recControl);
                    i++;
                }
            }
            
            //  Fetches all the lookup fields referenced by the Task table.
            public void PreFetchForeignKeyValues()
            {
                // No lookups are requested when nothing has been loaded.
                if (this.DataSource == null) return;
                Page.PregetDfkaRecords(velnelio.Business.BaseTaskTable.UserId0, this.DataSource);
      
            }
            
            protected virtual void BindPaginationControls()
            {
                // Set the pagination controls.
                this.TaskPagination.FirstPage.Enabled = ! (this.PageIndex == 0);
                
                // On the last page, Last and Next are disabled. When TotalPages is 0 the test
                // compares PageIndex with -1, which is false, so the check below disables them
                // explicitly. Example: no records, PageIndex 0, TotalPages 0.
                this.TaskPagination.LastPage.Enabled = ! (this.PageIndex == this.TotalPages - 1);
                if (this.TotalPages == 0)
                    this.TaskPagination.LastPage.Enabled = false;
                
                this.TaskPagination.NextPage.Enabled = ! (this.PageIndex == this.TotalPages - 1);
                if (this.TotalPages == 0)
                   this.TaskPagination.NextPage.Enabled = false;

                this.TaskPagination.PreviousPage.Enabled = ! (this.PageIndex == 0);

                // The page number is shown 1-based (PageIndex 2 displays "3"). An empty result
                // displays "0".
                if (this.TotalPages > 0)
                    this.TaskPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
                else
                    this.TaskPagination.CurrentPage.Text = "0";
                    
                // Calculate the PageSize value.
                this.TaskPagination.PageSize.Text = this.PageSize.ToString();

                // Set the Total records and pages labels.
                this.TaskTotalItems.Text = this.TotalRecords.ToString();
                // The same total appears in two labels, the table's own TaskTotalItems and the
                // pager's TotalItems.
                this.TaskPagination.TotalItems.Text = this.TotalRecords.ToString();
                this.TaskPagination.TotalPages.Text = this.TotalPages.ToString();
            }

            //  Save all records in the table to database. To modify in a derived class, override SaveRecord().
            public virtual void SaveData()
            {
                // Each row is handled one of three ways. Rows marked in DeletedRecordIds are
                // deleted, visible rows are saved, and hidden rows that are not in the list are
                // left untouched.
                foreach (TaskTableControlRow recCtl in this.GetRecordControls())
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
                // Both flags make PreRender reload. ResetData also makes AddNewRecords drop
                // unsaved blank rows instead of carrying them over.
                this.DataChanged = true;
                this.ResetData = true;
            }
        
        //  Create filters and search parameters for database commands (SQL SELECT statements).
        //
        //  To customize filtering, override the appropriate method(s) in your derived class.
        
            //  Create ORDER BY statement for SQL Select command to database. 
            //  To modify in a derived class, override CreateOrderBy().
            public virtual OrderBy CreateOrderBy()
            {
                // The CurrentSortOrder instance itself is returned, not a copy, so changing the
                // result changes the table's sort state.
                return this.CurrentSortOrder;
            }
        
            //  Creates a WhereClause for SQL SELECT to database based on values of Filter controls.
            //  To modify in a derived class, override CreateWhereClause().
            public virtual WhereClause CreateWhereClause()
            {
                // InnerFilter is cleared on the shared TaskTable.Instance before each clause is
                // built.
                TaskTable.Instance.InnerFilter = null;
                WhereClause wc = new WhereClause();

                // Compose the WHERE clause from the user selected search criteria.


                // StartedDateFromFilter filter is ignored when StartedDateToFilter filter is rendered as a range (two textboxes).
                if (MiscUtils.IsValueSelected(StartedDateFromFilter)) {
                    // GetSelectedValue is given the session value as its fallback for when the
                    // text box holds nothing.
                    string StartedDateFromFilterSelectedValue = MiscUtils.GetSelectedValue(StartedDateFromFilter, this.GetFromSession(StartedDateFromFilter));
					
                    // The text is parsed with the "G" format. Only its short date is kept, with
                    // the time forced to 00:00:00, so the lower bound covers the whole first day.
                    DateTime dateValue = DateParser.ParseDate(StartedDateFromFilterSelectedValue, "G");
                    StartedDateFromFilterSelectedValue = dateValue.ToShortDateString() + " 00:00:00";
                    
                    wc.iAND(velnelio.Business.BaseTaskTable.StartedDate, BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, StartedDateFromFilterSelectedValue, false, false);
                }
                if (MiscUtils.IsValueSelected(StartedDateToFilter)) {
                    string StartedDateToFilterSelectedValue = MiscUtils.GetSelectedValue(StartedDateToFilter, this.GetFromSession(StartedDateToFilter));
                    
                    // The upper bound is moved to 23:59:59 of the chosen day, so records started
                    // at any time on that day still match.
                    StartedDateToFilterSelectedValue = DateParser.ParseDate(StartedDateToFilterSelectedValue, "G").ToShortDateString() + " 23:59:59";
                    wc.iAND(velnelio.Business.BaseTaskTable.StartedDate, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, StartedDateToFilterSelectedValue, false, false);
                }
                if (MiscUtils.IsValueSelected(TaskSearchArea)) {
                    
                    // Suggestions from FormatSuggestions can begin or end with "...". Removing it
                    // here, and writing the result back to the box, makes a picked suggestion
                    // search for its actual text.
                    if(this.TaskSearchArea.Text.StartsWith("..."))
                    {	
                        this.TaskSearchArea.Text = this.TaskSearchArea.Text.Substring(3, this.TaskSearchArea.Text.Length - 3);
                    }
                    if(this.TaskSearchArea.Text.EndsWith("..."))
                    {
                        this.TaskSearchArea.Text = this.TaskSearchArea.Text.Substring(0, this.TaskSearchArea.Text.Length -3);
                    }
                    // The value is checked again because stripping can empty the box. Example:
                    // "..." loses its first three characters and becomes "".
                    if(MiscUtils.IsValueSelected(TaskSearchArea))
                    {
                        WhereClause TaskSearchArea_SearchWhereClause = new WhereClause();
                        // The search is a case-insensitive Contains match on TaskDscription. It is
                        // built as its own clause and ANDed in, so its OR terms cannot mix with
                        // the other filters.
                        TaskSearchArea_SearchWhereClause.iOR(velnelio.Business.BaseTaskTable.TaskDscription, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(TaskSearchArea, this.GetFromSession(TaskSearchArea)), true, false);
                        wc.iAND(TaskSearchArea_SearchWhereClause);
                    }
                }
                if (MiscUtils.IsValueSelected(UserIDFilter)) {
                    // The user filter is an exact match on UserId0. Its value comes from the
                    // drop-down, with the session value as fallback.
                    wc.iAND(velnelio.Business.BaseTaskTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(UserIDFilter, this.GetFromSession(UserIDFilter)), false, false);
                }
        
                return wc; 
            }

            #region "Auto complete search methods"
            
            //  Create a where clause to be used in an SQL SELECT statement for the AJAX auto complete search.
            //  The AJAX autocomplete functionality uses the whereclause string and builds its whereclause along with what's been passed by the user.
            public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
            {
                // This overload serves autocomplete, where this control's posted values are
                // unavailable. The other filters come from session keys built from SessionID, the
                // stored page path and the _Ajax names that SaveControlsToSession_Ajax writes.
                TaskTable.Instance.InnerFilter = null;
                WhereClause wc = new WhereClause();

                // Compose the WHERE clause from the user selected search criteria.

                // It will read from session for those filters which are not AJAXified

                string ActiveTabContainerIndex = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];
                
                // The stored page path keeps filters from different pages in the same session
                // apart.
                string StartedDateFromFilter_Ajax = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + ActiveTabContainerIndex + "StartedDateFromFilter_Ajax"];
                if (MiscUtils.IsValueSelected(StartedDateFromFilter_Ajax)) {
                    DateTime dateValue = DateParser.ParseDate(StartedDateFromFilter_Ajax, "G");
                    StartedDateFromFilter_Ajax = dateValue.ToShortDateString() + " 00:00:00";
                    wc.iAND(velnelio.Business.BaseTaskTable.StartedDate, BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, StartedDateFromFilter_Ajax, false, false);
                }
                string StartedDateToFilter_Ajax = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + ActiveTabContainerIndex + "StartedDateToFilter_Ajax"];
                if (MiscUtils.IsValueSelected(StartedDateToFilter_Ajax)) {
                    DateTime dateValue = DateParser.ParseDate(StartedDateToFilter_Ajax, "G");
                    StartedDateToFilter_Ajax = dateValue.ToShortDateString() + " 23:59:59";
                    wc.iAND(velnelio.Business.BaseTaskTable.StartedDate, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, StartedDateToFilter_Ajax, false, false);
                }
                WhereClause TaskSearchArea_SearchWhereClause;
                // searchText will exist if the search request emanated from this filter, else it will be null  
                if (MiscUtils.IsValueSelected(searchText) && (fromSearchControl == "TaskSearchArea"))
                {
                    string searchValue = searchText;
                    if(searchText.StartsWith("..."))
                    {
                        searchValue = searchText.Substring(3, searchText.Length - 3);
                    }
                    if(searchText.EndsWith("..."))
                    {
                        searchValue = searchText.Substring(0, searchText.Length -3);
                    }
                    // Spaces next to the removed ellipsis are trimmed before the value is used in
                    // the filter.
                    searchValue = searchValue.Trim();


                    if(MiscUtils.IsValueSelected(searchText))
                    {
                        TaskSearchArea_SearchWhereClause = new WhereClause();
                        // In words-starting mode, two terms are ORed: a Starts_With match on the
                        // value, and a Contains match on AutoTypeAheadWordSeparators followed by
                        // the value. Any other mode uses a plain Contains.
                        if(StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring"))
                        {
                            TaskSearchArea_SearchWhereClause.iOR(velnelio.Business.BaseTaskTable.TaskDscription, BaseFilter.ComparisonOperator.Starts_With, searchValue, true, false);
                            TaskSearchArea_SearchWhereClause.iOR(velnelio.Business.BaseTaskTable.TaskDscription, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + searchValue, true, false);
                        }
                        else
                        {
                            TaskSearchArea_SearchWhereClause.iOR(velnelio.Business.BaseTaskTable.TaskDscription, BaseFilter.ComparisonOperator.Contains, searchValue, true, false);
                        }
                        wc.iAND(TaskSearchArea_SearchWhereClause);
                    }
                }
                // The user filter is read from the session copy saved at page load, and is ANDed
                // as an exact UserId0 match when a value is present.
                string UserIDFilter_Ajax = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + ActiveTabContainerIndex + "UserIDFilter_Ajax"];
                if (MiscUtils.IsValueSelected(UserIDFilter_Ajax)) {
                    wc.iAND(velnelio.Business.BaseTaskTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, UserIDFilter_Ajax, false, false);
                }
                return wc;
            }

            //  Get the autocompletion list
            //  To modify in a derived class, override this method
            public virtual string[] GetAutoCompletionList_TaskSearchArea(string prefixText, int count)
            {
                // Records are scanned in pages of 100, at most 5 pages (500 records), until count
                // suggestions are collected or a short page shows there are no more.
                ArrayList resultList = new ArrayList();
                
                int pageIndex = 0;
                // Create where and orderby clauses.
                WhereClause wc = this.CreateWhereClause(prefixText, "TaskSearchArea", "WordsStartingWithSearchString", "[^a-zA-Z0-9]");
                while ((resultList.Count < count) && (pageIndex < 5))
                {
                    // Populate the record list
                    TaskRecord[] records = BaseTaskTable.GetRecords(wc, null, pageIndex, 100);
                    
                    // Populate the result list.
                    string resultItem = "";
                    foreach (TaskRecord rec in records)
                    {
                        if (resultList.Count >= count)
                        {
                           break;
                        }
                        // convert the display value to uppercase to prepare for string comparison below
                        resultItem = rec.Format(BaseTaskTable.TaskDscription);
                        // Each description is checked again in memory, case-insensitively by
                        // comparing invariant upper case, before it is formatted.
                        if (StringUtils.InvariantUCase(resultItem).Contains(StringUtils.InvariantUCase(prefixText)))
                        {

                            // Up to 50 characters of the description are shown, starting at the
                            // matched word. FormatSuggestions adds the text only if it is not
                            // already in resultList.
                            bool exitcode = this.FormatSuggestions(prefixText, resultItem, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList);
                        }
                    }
                    // A page with fewer than 100 records is the last one, so no further query is
                    // made.
                    if(records.Length < 100) break;
                    pageIndex++;
                }

                // Suggestions are sorted by the default string comparer and copied into a string
                // array of exactly resultList.Count elements.
                resultList.Sort();
                string[] suggestions = new string[resultList.Count];
                Array.Copy(resultList.ToArray(), suggestions, resultList.Count);
                
                return suggestions;
            }
            
            //  Format the auto complete suggestions.
            //  To modify in a derived class, override this method
            public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
            {
                // find the index of the string before formatting the string
                int indx = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
                // indx starts as the case-insensitive position of prefixText in resultItem. The
                // branches below may move it to the start of the word containing the match;
                // formatting then cuts around it.
                string formattedString = null;
                bool exitcode = false;
                bool doContinue = false;
                
                // In words mode, a match that is not at position 0 must follow a separator.
                // AutoTypeAheadWordSeparators is used as a regex fragment, and prefixText is
                // escaped. Example: "Fix login-page bug" with prefix "page" matches "-page" at
                // index 9.
                if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && (indx !=0))
                {
                    Regex WordBeginsWithPattern = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                    if(WordBeginsWithPattern.IsMatch(resultItem))
                    {
                        indx = WordBeginsWithPattern.Match(resultItem).Index;
                        doContinue = true;
                    }
                    // When the character at indx is not a space, indx moves back to the start of
                    // the whole word. In the example, \S* extends "-page" back to "login-page", so
                    // indx becomes 4. In "relogin" with prefix "login", neither pattern matches,
                    // so nothing is added.
                    if(indx >= 0 && resultItem[indx].ToString() != " " )
                    {
                        Regex WordContainsPattern = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                        if(WordContainsPattern.IsMatch(resultItem))
                        {
                            indx = WordContainsPattern.Match(resultItem).Index;
                            doContinue = true;
                        }
                    }
                }
                
                // Formatting runs only when the match is at the start, a word match was found
                // above, or the mode is anywhere-in-string.
                if((indx == 0) || (doContinue == true) || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
                {
                    // At-beginning display starts the text at indx and marks cut-off parts with
                    // "...".
                    if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
                    {
                        Regex AtBeginningOfMatchedStringPattern = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                        if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && AtBeginningOfMatchedStringPattern.IsMatch(resultItem))
                        {
                            indx = AtBeginningOfMatchedStringPattern.Match(resultItem).Index;
                            doContinue = true;
                        }
                        // If the text from indx fits in columnLength, it is kept whole. Example:
                        // 30 characters with indx 4 gives "..." plus the last 26 characters.
                        // Longer text is cut so the result is exactly columnLength long: 47
                        // characters plus "..." when indx is 0, or "..." plus 44 characters plus
                        // "..." otherwise.
                        if((resultItem.Length - indx) <= columnLength)
                        {
                            if(indx == 0)
                            {
                                formattedString = resultItem;    
                            }
                            else
                            {
                                formattedString = @"..." + resultItem.Substring(indx, resultItem.Length-indx);
                            }
                        }
                        else
                        {
                            if(indx == 0)
                            {
                                formattedString = resultItem.Substring(indx, columnLength-3) + @"...";
                            }
                            else
                            {
                                formattedString = @"..." + resultItem.Substring(indx, columnLength-6) + @"...";
                            }
                        }
                    }
                    else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
                    {
                        // Middle display keeps the match near the centre of a window of
                        // columnLength characters. With 50, half is 25. A 120-character text
                        // matched at 60 gives "..." plus the characters from 35 to 84 plus "...".
                        int halfColumnLength = columnLength/2;
                        if(resultItem.Length <= columnLength)
                        {
                            formattedString = resultItem;
                        }
                        else
                        {
                            // When the match ends exactly at the window edge, or starts within the
                            // first half, the first columnLength characters are shown with a
                            // trailing "...".
                            if(indx + prefixText.Length == columnLength)
                            {
                                formattedString = resultItem.Substring(0,columnLength) + @"...";
                            }
                            else if(resultItem.Length - indx < (columnLength - halfColumnLength))
                            {
                                // A match in the last half-window shows the final columnLength
                                // characters. Example: length 120 and indx 100 leave 20
                                // characters, fewer than 25, so the last 50 are shown.
                                formattedString = @"..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
                            }
                            else if(indx <= halfColumnLength)
                            {
                                formattedString = resultItem.Substring(0,columnLength) + @"...";
                            }
                            else
                            {
                                formattedString = @"..." + resultItem.Substring(indx - halfColumnLength, columnLength) + @"...";
                            }
                        }
                    }
                    else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
                    {
                        // End display cuts at the first whitespace after the match start, or at
                        // the end of the text when there is none.
                        Regex AtEndOfMatchedStringPattern = new Regex(@"\s", RegexOptions.IgnoreCase);
						if(AtEndOfMatchedStringPattern.IsMatch(resultItem, indx + 1)) 
						{
							indx = AtEndOfMatchedStringPattern.Match(resultItem,indx + 1).Index;
						}
						else 
						{
							indx = resultItem.Length;
						}	
                        if(indx > resultItem.Length)
                        {
                            indx = resultItem.Length;
                        }
                        // When the cut point is within columnLength, the text is shown from its
                        // start. Otherwise the window ends at the cut point. Example: a cut at 70
                        // in 100 characters gives "..." plus 44 characters ending at 70, plus
                        // "...".
                        if(indx <= columnLength)
                        {
                            if(indx == resultItem.Length)
                            {
                                formattedString =resultItem.Substring(0, indx);
                            }
                            else
                            {
                                formattedString = resultItem.Substring(0, indx) + @"...";
                            }
                        }
                        else
                        {
                            if(indx == resultItem.Length)
                            {
                                formattedString = @"..." + resultItem.Substring(indx - (columnLength-3), columnLength-3);
                            }
                            else
                            {
                                formattedString = @"..." + resultItem.Substring(indx - (columnLength-6), columnLength-6) + @"...";
                            }
                        }
                    }
                    // We need to search for carriage returns starting from the prefix text index
                    int prefixIndex = formattedString.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
                    // If the prefix is no longer in the shortened text, the line-break search
                    // starts from the beginning instead.
                    if(prefixIndex < 0) prefixIndex = 0;

					// A multi-line description is cut at the first line break at or after the
					// prefix, keeping a trailing "..." when the text had one.
					Regex FirstOccurOfResultRtnPattern = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
					int resultRtnPfx = -1;

					if(FirstOccurOfResultRtnPattern.IsMatch(formattedString, prefixIndex)) 
					{
						resultRtnPfx = FirstOccurOfResultRtnPattern.Match(formattedString, prefixIndex).Index;
					}

                    if(resultRtnPfx > -1)
                    {
                        if (formattedString.EndsWith("..."))
                        {
                            formattedString = formattedString.Substring(0, resultRtnPfx) + "...";
                        }
                        else
                        {
                            formattedString = formattedString.Substring(0, resultRtnPfx);
                        }
                    }
                    
					// With RightToLeft, Match(input, startat) searches leftwards from prefixIndex,
					// so this finds the last line break before the prefix. Everything up to and
					// including it is dropped.
					Regex LastOccurOfResultRtnPattern = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase  | RegexOptions.RightToLeft);
					int resultRtnSfx = -1;

					if(LastOccurOfResultRtnPattern.IsMatch(formattedString, prefixIndex)) 
					{
						resultRtnSfx = LastOccurOfResultRtnPattern.Match(formattedString, prefixIndex).Index;
					}

                    if(resultRtnSfx > -1)
                    {
				     	if (formattedString.StartsWith("..."))
                        {
							// Adding the match Length (1 for \n, 2 for \r\n) removes the break
							// characters themselves, and the leading "..." is kept.
							formattedString = @"..." + formattedString.Substring(resultRtnSfx + LastOccurOfResultRtnPattern.Match(formattedString, prefixIndex).Length);
						}
						else
                        {
							formattedString = formattedString.Substring(resultRtnSfx + LastOccurOfResultRtnPattern.Match(formattedString, prefixIndex).Length);
						}
                     }	
                    
                    // The text is added only if it is not already in resultList, so two records
                    // with the same display text give one suggestion. The return value tells the
                    // caller whether something was added.
                    if(!resultList.Contains(formattedString) && formattedString != null)
                    {
                        resultList.Add(formattedString);
                        exitcode = true;        
                    }
                    
                }
                return(exitcode);
            }
            #endregion
            
            //  Get the PageSize value to display in pagination UI.
            protected virtual void GetPageSize()
            {
                if(this.TaskPagination.PageSize.Text.Length > 0)
                {
                }
            }
            
            //  Add empty/cloned rows.
            protected virtual void AddNewRecords()
            {
                // New rows are collected separately and later placed before the loaded records.
                ArrayList newRecordList = new ArrayList();

                // Loop though all the record controls and if the record control
                // does not have a unique record id set, then create a record
                // and add to the list.
                if (!this.ResetData)
                {
                    Repeater rep = (Repeater)(FindControl("TaskTableControlRepeater"));

                    foreach (RepeaterItem repItem in rep.Items)
                    {
                        TaskTableControlRow recControl =(TaskTableControlRow)(repItem.FindControl("TaskTableControlRow"));
                   
                        if (recControl.Visible && recControl.IsNewRecord)
                        {
                            TaskRecord rec = new TaskRecord();
                            
                            #region Populate non-primary key fields
                            // Only non-empty texts are parsed into the record, so empty boxes
                            // leave the field unset instead of failing to parse.
                            if (recControl.ExpectedEndDate.Text != "")
                            {
                                rec.Parse(recControl.ExpectedEndDate.Text, velnelio.Business.BaseTaskTable.ExpectedEndDate);
                            }
                                            
                            if (recControl.StartedDate.Text != "")
                            {
                                rec.Parse(recControl.StartedDate.Text, velnelio.Business.BaseTaskTable.StartedDate);
                            }
                                            
                            if (recControl.TaskDscription.Text != "")
                            {
                                rec.Parse(recControl.TaskDscription.Text, velnelio.Business.BaseTaskTable.TaskDscription);
                            }
                                            
                            if (recControl.UserId1.Text != "")
                            {
                                // The row's UserId1 text box is parsed into the UserId0 column.
                                rec.Parse(recControl.UserId1.Text, velnelio.Business.BaseTaskTable.UserId0);
                            }
                            #endregion
                                                
                            newRecordList.Add(rec);
                        }
                    }
                }

                // Add any new record to the list.
                for (int i = 1; i <= this.AddNewRecord; i++)
                {
                    // Each pending blank row is inserted at the front. The counter is then cleared
                    // so they are added only once. Example: AddNewRecord 2 plus one unsaved row
                    // gives [blank, blank, unsaved].
                    newRecordList.Insert(0, new TaskRecord());
                }
                this.AddNewRecord = 0;

                // Finally, add any new records to the DataSource.
                if (newRecordList.Count > 0)
                {
                    // DataSource is already set on every LoadData path before this runs, so the
                    // new rows are placed ahead of the current page's records.
                    ArrayList finalList = new ArrayList(this.DataSource);
                    finalList.InsertRange(0, newRecordList);

                    this.DataSource = (TaskRecord[])finalList.ToArray(Type.GetType("velnelio.Business.TaskRecord"));
                }
            }

            //  This function keeps track of record controls that need 
            //  to be deleted as they are removed from the UI.
            public void AddToDeletedRecordIds(TaskTableControlRow rec)
            {
                // A new row has no stored record to delete, so it is not listed.
                if (rec.IsNewRecord)
                {
                    return;
                }

                if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0)
                {
                    this.DeletedRecordIds += ",";
                }

                // Ids are kept as a comma-separated list of bracketed values, such as "[3],[17]".
                // The brackets stop one id from matching part of another.
                this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
            }

            // Returns true if the record with this rec's unique id needs to be deleted.
            private bool InDeletedRecordIds(TaskTableControlRow rec)
            {
                if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
                {
                    return false;
                }

                // A bracketed lookup avoids partial hits. Example: searching for "[1]" does not
                // match "[12]", although "1" would.
                return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >=0);
            }
            
            //  Deleted Record Ids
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
            
            protected virtual void PopulateUserIDFilter(string selectedValue, int maxItems)
            {
            
                // Setup the WHERE clause.
                WhereClause wc = new WhereClause();
                

                // Users are listed by UserName0 ascending, at most maxItems of them (DataBind
                // passes 500). The empty WhereClause puts no condition on which users are loaded.
                OrderBy orderBy = new OrderBy(false, true);
                orderBy.Add(velnelio.Business.BaseUsersTable.UserName0, OrderByItem.OrderDir.Asc);

                String noValueFormat = Page.GetResourceValue("Txt:Other", "velnelio");
                UserIDFilter.Items.Clear();
                foreach (UsersRecord itemValue in velnelio.Business.BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
                {
                    // Create the item and add to the list.
                    string cvalue = null;
                    // A user without UserId0 gets the localized "Other" text and a null value.
                    string fvalue = noValueFormat;
                    if (itemValue.UserId0Specified) {
                        cvalue = itemValue.UserId0.ToString();
                        fvalue = itemValue.Format(velnelio.Business.BaseUsersTable.UserName0);
                    }

                    ListItem item = new ListItem(fvalue, cvalue);
                    // ListItem equality compares Text and Value, so an item identical to one
                    // already listed is skipped.
                    if (this.UserIDFilter.Items.IndexOf(item) < 0)
                        this.UserIDFilter.Items.Add(item);
                }

                // Set the selected value.
                MiscUtils.SetSelectedValue(UserIDFilter, selectedValue);

                // Add the All item.
                this.UserIDFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "velnelio"), "--ANY--"));
            }
            

        //  Create a where clause for the filter StartedDateFromFilter, StartedDateToFilter, TaskSearchArea, UserIDFilter.
        //  Typically, this method would be called by the ValueChanged or Click 
        //  event handler for the filter control.
        //  Filters and search parameters would be combined to fetch the new recordset.
        //  If your filter is not part of the combined filter, override this method and put in
        //  your custom where clause logic.

        public virtual WhereClause CreateWhereClause_TaskSearchArea()
        {
            // Builds the same date and user terms as CreateWhereClause but leaves out the
            // TaskSearchArea term, so the result reflects only the other filters.
            WhereClause wcTaskSearchArea = new WhereClause();
            // StartedDateFromFilter filter is ignored when StartedDateToFilter filter is rendered as a range (two textboxes).
            if (MiscUtils.IsValueSelected(StartedDateFromFilter)) {
                string StartedDateFromFilterSelectedValue = MiscUtils.GetSelectedValue(StartedDateFromFilter, this.GetFromSession(StartedDateFromFilter));
					
                DateTime dateValue = DateParser.ParseDate(StartedDateFromFilterSelectedValue, "G");
                StartedDateFromFilterSelectedValue = dateValue.ToShortDateString() + " 00:00:00";
                    
                wcTaskSearchArea.iAND(velnelio.Business.BaseTaskTable.StartedDate, BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, StartedDateFromFilterSelectedValue, false, false);
            }
            if (MiscUtils.IsValueSelected(StartedDateToFilter)) {
                string StartedDateToFilterSelectedValue = MiscUtils.GetSelectedValue(StartedDateToFilter, this.GetFromSession(StartedDateToFilter));
                    
                StartedDateToFilterSelectedValue = DateParser.ParseDate(StartedDateToFilterSelectedValue, "G").ToShortDateString() + " 23:59:59";
                wcTaskSearchArea.iAND(velnelio.Business.BaseTaskTable.StartedDate, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, StartedDateToFilterSelectedValue, false, false);
            }
            if (MiscUtils.IsValueSelected(UserIDFilter)) {
                wcTaskSearchArea.iAND(velnelio.Business.BaseTaskTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(UserIDFilter, this.GetFromSession(UserIDFilter)), false, false);
            }

            return wcTaskSearchArea;
        }
        

        //  Create a where clause for the filter StartedDateFromFilter, StartedDateToFilter, TaskSearchArea, UserIDFilter.
        //  Typically, this method would be called by the ValueChanged or Click 
        //  event handler for the filter control.
        //  Filters and search parameters would be combined to fetch the new recordset.
        //  If your filter is not part of the combined filter, override this method and put in
        //  your custom where clause logic.

        public virtual WhereClause CreateWhereClause_UserIDFilter()
        {
            // Builds the date and search terms but leaves out the UserIDFilter term. Like
            // CreateWhereClause, it strips "..." from the search box text in place.
            WhereClause wcUserIDFilter = new WhereClause();
            // StartedDateFromFilter filter is ignored when StartedDateToFilter filter is rendered as a range (two textboxes).
            if (MiscUtils.IsValueSelected(StartedDateFromFilter)) {
                string StartedDateFromFilterSelectedValue = MiscUtils.GetSelectedValue(StartedDateFromFilter, this.GetFromSession(StartedDateFromFilter));
					
                DateTime dateValue = DateParser.ParseDate(StartedDateFromFilterSelectedValue, "G");
                StartedDateFromFilterSelectedValue = dateValue.ToShortDateString() + " 00:00:00";
                    
                wcUserIDFilter.iAND(velnelio.Business.BaseTaskTable.StartedDate, BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, StartedDateFromFilterSelectedValue, false, false);
            }
            if (MiscUtils.IsValueSelected(StartedDateToFilter)) {
                string StartedDateToFilterSelectedValue = MiscUtils.GetSelectedValue(StartedDateToFilter, this.GetFromSession(StartedDateToFilter));
                    
                StartedDateToFilterSelectedValue = DateParser.ParseDate(StartedDateToFilterSelectedValue, "G").ToShortDateString() + " 23:59:59";
                wcUserIDFilter.iAND(velnelio.Business.BaseTaskTable.StartedDate, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, StartedDateToFilterSelectedValue, false, false);
            }
            if (MiscUtils.IsValueSelected(TaskSearchArea)) {
                if(this.TaskSearchArea.Text.StartsWith("..."))
                {	
                    this.TaskSearchArea.Text = this.TaskSearchArea.Text.Substring(3, this.TaskSearchArea.Text.Length - 3);
                }
                if(this.TaskSearchArea.Text.EndsWith("..."))
                {
                    this.TaskSearchArea.Text = this.TaskSearchArea.Text.Substring(0, this.TaskSearchArea.Text.Length -3);
                }
                if(MiscUtils.IsValueSelected(TaskSearchArea))
                {
                    WhereClause TaskSearchArea_SearchWhereClause = new WhereClause();
                    TaskSearchArea_SearchWhereClause.iOR(velnelio.Business.BaseTaskTable.TaskDscription, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(TaskSearchArea, this.GetFromSession(TaskSearchArea)), true, false);
                    wcUserIDFilter.iAND(TaskSearchArea_SearchWhereClause);
                }
            }

            return wcUserIDFilter;
        }
        
        
        


        
        /// <summary>
        /// This is where the table reloads. Nothing is queried when a handler has set ErrorOnPage,
        /// or when none of IsPageRefresh, DataChanged or ResetData is true.
        /// </summary>
        private void Control_PreRender(object sender, System.EventArgs e)
        {
            try {
                // Loading and binding run inside one transaction. Any failure becomes a browser
                // alert with the exception message, and finally always ends the transaction.
                DbUtils.StartTransaction();

                if (!this.Page.ErrorOnPage && ( this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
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

        //  Save filter and sort state to session. Many of these values are restored in Init event.
        protected override void SaveControlsToSession()
        {
            // Call the base class method..
            base.SaveControlsToSession();

            // Save filter controls to values to session.
            this.SaveToSession(this.StartedDateFromFilter, this.StartedDateFromFilter.Text);
            // These keys are the ones Control_Init reads back on the next first request. Init then
            // clears them through ClearControlsFromSession.
            this.SaveToSession(this.StartedDateToFilter, this.StartedDateToFilter.Text);
            this.SaveToSession(this.TaskSearchArea, this.TaskSearchArea.Text);
            this.SaveToSession(this.UserIDFilter, this.UserIDFilter.SelectedValue);
            
            // Save the current sort state to session.
            if (this.CurrentSortOrder != null)
                this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
            
            // Save table control properties to the session.
            this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
            this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
            this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
        }

        // Save filter controls to session.
        // Used for saving state required for AJAX queries
        protected void SaveControlsToSession_Ajax()
        {
            // These _Ajax keys are the ones the autocomplete overload of CreateWhereClause reads,
            // together with the page path stored just below.
            this.SaveToSession("StartedDateFromFilter_Ajax", this.StartedDateFromFilter.Text);
            this.SaveToSession("StartedDateToFilter_Ajax", this.StartedDateToFilter.Text);
            this.SaveToSession("TaskSearchArea_Ajax", this.TaskSearchArea.Text);
            this.SaveToSession("UserIDFilter_Ajax", this.UserIDFilter.SelectedValue);

            // The page path is only needed for the Autocomplete functionality and does not have a corresponding element
            HttpContext.Current.Session["AppRelatvieVirtualPath"] = Page.AppRelativeVirtualPath;
        }
        
        //  Clear session values.
        protected override void ClearControlsFromSession()
        {
            // The keys removed here mirror those written by SaveControlsToSession. Control_Init
            // calls this right after restoring, so each saved value is used once.
            base.ClearControlsFromSession();

            // Clear filter controls values from the session.
            this.RemoveFromSession(StartedDateFromFilter);
            this.RemoveFromSession(StartedDateToFilter);
            this.RemoveFromSession(TaskSearchArea);
            this.RemoveFromSession(UserIDFilter);

            // Clear the current sort state from the session.
            this.RemoveFromSession(this, "Order_By");
            
            // Clear table control properties from the session.
            this.RemoveFromSession(this, "Page_Index");
            this.RemoveFromSession(this, "Page_Size");
            this.RemoveFromSession(this, "DeletedRecordIds");
        }

        //  Restore controls values from ViewState.
        protected override void LoadViewState(Object savedState) {
            // On postbacks this runs after Init, so the values stored here override those restored
            // from session. Sort order uses the key TaskTableControl_OrderBy, not the session key
            // Order_By.
            base.LoadViewState(savedState);
           
            String orderByStr = (string)ViewState["TaskTableControl_OrderBy"];
            if (orderByStr != null && orderByStr.Length > 0)
                this.CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
            else
                this.CurrentSortOrder = new OrderBy(true, true);

            // Page_Index and Page_Size are unboxed with (int) only when present, so a missing
            // entry keeps the value set during Init.
            if (ViewState["Page_Index"] != null)
                this.PageIndex = (int)ViewState["Page_Index"];

            if (ViewState["Page_Size"] != null)
                this.PageSize = (int)ViewState["Page_Size"];

            // Restoring the deletion list lets hidden, deferred-deleted rows stay hidden until
            // SaveData deletes them.
            this.DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
        }

        //  Save controls values to ViewState.
        protected override Object SaveViewState() {
            // The entries are written before base.SaveViewState is called, so they are part of the
            // state it serializes.
            if (this.CurrentSortOrder != null)
                ViewState["TaskTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();

            ViewState["Page_Index"] = this.PageIndex;
            ViewState["Page_Size"] = this.PageSize;

            ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
            
            // Call the base class SaveViewState and return the combined state array
            return (base.SaveViewState());
        }

        // Handler for the TaskPagination's First Page event.
        public virtual void TaskPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
            // Go to the first page.
            try {
                // The handler only sets the page index and the DataChanged flag. PreRender
                // performs the reload.
                this.PageIndex = 0;
                this.DataChanged = true;
            }
            catch (Exception ex) {
                // ErrorOnPage stops Control_PreRender from reloading, and the message is shown
                // through a browser alert.
                this.Page.ErrorOnPage = true;

                
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                
            }
        }

        // Handler for the TaskPagination's Last Page event. 
        public virtual void TaskPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
            // Set a flag so that we can go to the last page after we know
            // the TotalPages value as determined by executing the SQL query.
            try {
                // The real last page is not known until LoadData counts the records, so only a
                // flag is set here. LoadData turns it into TotalPages - 1.
                this.DisplayLastPage = true;
                this.DataChanged = true;
            }
            catch (Exception ex) {
                this.Page.ErrorOnPage = true;

                
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
        }

        // Handler for the TaskPagination's Next Page event.
        public virtual void TaskPagination_NextPage_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
            // Go to the Next page.
            try {
                // The index is not checked against TotalPages here. LoadData clamps it. Example:
                // Next on page index 2 of 3 gives 3, which is brought back to 2.
                this.PageIndex += 1;
                this.DataChanged = true;
            }
            catch (Exception ex) {
                this.Page.ErrorOnPage = true;

                
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
        }

        // Handler for the TaskPagination's PageSizeButton event.
        public virtual void TaskPagination_PageSizeButton_Click(object sender, System.EventArgs args) {
            // 'Go' button event handler.
            try {
                // The typed page size and 1-based page number are read (page "3" gives index 2).
                // Non-numeric text throws, and ErrorOnPage then stops the reload.
                this.DataChanged = true;
                this.PageSize = System.Convert.ToInt32(this.TaskPagination.PageSize.Text);
                this.PageIndex = System.Convert.ToInt32(this.TaskPagination.CurrentPage.Text) - 1;
            }
            catch (Exception ex) {
                this.Page.ErrorOnPage = true;
                
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
        }

        // Handler for the TaskPagination's Previous Page event.
        public virtual void TaskPagination_PreviousPage_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
            // Previous button event handler.
            try {
                // Set the index to the previous page if we are not on the first page
                if (this.PageIndex > 0) {
                    // On the first page nothing changes and DataChanged stays false, so no reload
                    // is triggered by this click.
                    this.PageIndex -= 1;
                    this.DataChanged = true;
                }
            }
            catch (Exception ex) {
                this.Page.ErrorOnPage = true;
                
                
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
        }

        public virtual void ExpectedEndDateLabel_Click(object sender, EventArgs args)
        {
            // Clicking a column header sorts by that column. If the column is already in the sort,
            // its direction flips. Otherwise the sort is replaced by that column alone, ascending.
            OrderByItem sd = this.CurrentSortOrder.Find(BaseTaskTable.ExpectedEndDate);

            if (sd != null)
            {
                sd.Reverse();
            }
            else
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(BaseTaskTable.ExpectedEndDate, OrderByItem.OrderDir.Asc);
            }
            this.DataChanged = true;
        }

        public virtual void StartedDateLabel1_Click(object sender, EventArgs args)
        {
            // Same toggle-or-replace sorting as ExpectedEndDateLabel_Click, applied to
            // StartedDate.
            OrderByItem sd = this.CurrentSortOrder.Find(BaseTaskTable.StartedDate);

            if (sd != null)
            {
                sd.Reverse();
            }
            else
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(BaseTaskTable.StartedDate, OrderByItem.OrderDir.Asc);
            }
            this.DataChanged = true;
        }

        public virtual void TaskDscriptionLabel_Click(object sender, EventArgs args)
        {
            // Same toggle-or-replace sorting, applied to TaskDscription.
            OrderByItem sd = this.CurrentSortOrder.Find(BaseTaskTable.TaskDscription);

            if (sd != null)
            {
                sd.Reverse();
            }
            else
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(BaseTaskTable.TaskDscription, OrderByItem.OrderDir.Asc);
            }
            this.DataChanged = true;
        }

        public virtual void UserIDLabel1_Click(object sender, EventArgs args)
        {
            // Same toggle-or-replace sorting, applied to UserId0.
            OrderByItem sd = this.CurrentSortOrder.Find(BaseTaskTable.UserId0);

            if (sd != null)
            {
                sd.Reverse();
            }
            else
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(BaseTaskTable.UserId0, OrderByItem.OrderDir.Asc);
            }
            this.DataChanged = true;
        }

        // Handler for the TaskCopyButton's Click event.
        public virtual void TaskCopyButton_Click(object sender, ImageClickEventArgs args)
        {
            // {PK} is a placeholder that ModifyRedirectUrl replaces with values from the selected
            // row. With no row selected it throws, so the user gets an alert and no redirect.
            string navigateUrl = "../Task/AddTaskPage.aspx?Task={PK}";
			bool ciErrorOccured = false;
			string strCIErrorMessage = null;

            // Open the Add page.
            try {
                DbUtils.StartTransaction();

                
                // The table control replaces its parameters first, then the page gets its turn.
                navigateUrl = this.ModifyRedirectUrl(navigateUrl, "", false);
                navigateUrl = Page.ModifyRedirectUrl(navigateUrl, "", false);
				
                Page.CommitTransaction(sender);
            }
            catch (Exception ex) {
                Page.RollBackTransaction(sender);
				ciErrorOccured = true;
                this.Page.ErrorOnPage = true;

                
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                
            }
            finally {
                DbUtils.EndTransaction();
            }

            // The redirect is issued only after finally has ended the transaction, and it saves
            // the controls to session first.
            if (!ciErrorOccured) {
                Page.ShouldSaveControlsToSession = true;
                Page.Response.Redirect(navigateUrl);
            }
            else {
                if (strCIErrorMessage != null && ciErrorOccured)
                {
                    Page.ShouldSaveControlsToSession = true;
                    Page.CloseWindow(true);
                }
                
            }
    
        }
        

        // Handler for the TaskDeleteButton's Click event.
        // If required, you can add additional code to this function.
        public virtual void TaskDeleteButton_Click(object sender, ImageClickEventArgs args) {

            try {
                DbUtils.StartTransaction();

                // Deletion is skipped when the page reports IsPageRefresh.
                // DeleteSelectedRecords(false) deletes at once and sets the flags that make
                // PreRender reload.
                if (!this.Page.IsPageRefresh) {
                    DeleteSelectedRecords(false);
                }
                Page.CommitTransaction(sender);
            }
            catch (Exception ex) {
                Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
            finally {
                DbUtils.EndTransaction();
            }
        }

        // Handler for the TaskEditButton's Click event.
        public virtual void TaskEditButton_Click(object sender, ImageClickEventArgs args) {
            string navigateUrl = "../Task/EditTaskPage.aspx?Task={PK}";
			bool ciErrorOccured = false;
			string strCIErrorMessage = null;

            // Open the Edit page.
            try {
                DbUtils.StartTransaction();

                
                navigateUrl = this.ModifyRedirectUrl(navigateUrl, "", false);
                navigateUrl = Page.ModifyRedirectUrl(navigateUrl, "", false);
				
                Page.CommitTransaction(sender);
            }
            catch (Exception ex) {
                Page.RollBackTransaction(sender);
				ciErrorOccured = true;
                this.Page.ErrorOnPage = true;

                
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                
            }
            finally {
                DbUtils.EndTransaction();
            }

            if (!ciErrorOccured) {
                Page.ShouldSaveControlsToSession = true;
                Page.Response.Redirect(navigateUrl);
            }
            else {
                if (strCIErrorMessage != null && ciErrorOccured)
                {
                    Page.ShouldSaveControlsToSession = true;
                    Page.CloseWindow(true);
                }
                
            }
    
        }
        

        // Handler for the TaskExportButton's Click event.
        // If required, you can add additional code to this function.
        public virtual void TaskExportButton_Click(object sender, ImageClickEventArgs args) {
            // Export to CSV file.
            try {
                DbUtils.StartTransaction();
                // The export uses the table's current filters and sort but no page index, so every
                // matching row is written, not just the visible page.
                WhereClause wc = this.CreateWhereClause();
                OrderBy orderBy = null;

                orderBy = this.CreateOrderBy();
                BaseColumn[] cols = new BaseColumn[]{
                    velnelio.Business.BaseTaskTable.StartedDate,
                    velnelio.Business.BaseTaskTable.TaskDscription,
                    velnelio.Business.BaseTaskTable.ExpectedEndDate,
                    velnelio.Business.BaseTaskTable.UserId0,
                    null
                };
                ExportData ed = new ExportData(TaskTable.Instance, wc, orderBy, cols);
                ed.ExportToCSV(Page.Response);
                Page.CommitTransaction(sender);
            }
            catch (Exception ex) {
                Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
            finally {
                DbUtils.EndTransaction();
            }
        }
        

        // Handler for the TaskExportExcelButton's Click event. 
        // If required, you can add additional code to this function.
        public virtual void TaskExportExcelButton_Click(object sender, ImageClickEventArgs args) {
            // Export to Excel file.
            try {
                DbUtils.StartTransaction();

                // Same filters and sort as the table. The ExcelColumn entries pick the columns and
                // their cell formats, such as "Short Date" for both date columns.
                WhereClause wc = this.CreateWhereClause();
                OrderBy orderBy = null;

                
                orderBy = this.CreateOrderBy();
                ExportData ed = new ExportData(TaskTable.Instance, wc, orderBy);
                ed.AddColumn(new ExcelColumn(velnelio.Business.BaseTaskTable.StartedDate, "Short Date"));
                ed.AddColumn(new ExcelColumn(velnelio.Business.BaseTaskTable.TaskDscription, "Default"));
                ed.AddColumn(new ExcelColumn(velnelio.Business.BaseTaskTable.ExpectedEndDate, "Short Date"));
                ed.AddColumn(new ExcelColumn(velnelio.Business.BaseTaskTable.UserId0, "Default"));
                ed.ExportToExcel(Page.Response);
                Page.CommitTransaction(sender);
            }
            catch (Exception ex) {
                Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
            finally {
                DbUtils.EndTransaction();
            }
        }
        

        // Handler for the TaskImportButton's Click event.
        // If required, you can add additional code to this function.
        public virtual void TaskImportButton_Click(object sender, ImageClickEventArgs args) {
            // Show the import popup page.
            string navigateUrl = "../Shared/SelectFileToImport.aspx?TableName=Task";
            try {
                DbUtils.StartTransaction();
                // A centred popup is opened for the encrypted import URL. Example: an availHeight
                // of 1000 gives top (1000-500)/2 = 250.
                string importPopup = "window.open('" + Page.EncryptUrlParameter(navigateUrl) + "','importWindow', 'width=700, height=500,top=' +(screen.availHeight-500)/2 + ',left=' + (screen.availWidth-700)/2+ ', resizable=yes, scrollbars=yes,modal=yes');";
                // ScriptManager.RegisterStartupScript also delivers the script on partial
                // update-panel postbacks.
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "OpenPopup", importPopup, true);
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
        

        // Handler for the TaskNewButton's Click event.
        public virtual void TaskNewButton_Click(object sender, ImageClickEventArgs args)
        {

            // This URL has no "{" placeholder, so ModifyRedirectUrl does not throw when no row is
            // selected.
            string navigateUrl = "../Task/AddTaskPage.aspx";
			bool ciErrorOccured = false;
			string strCIErrorMessage = null;

            // Open the Add page.
            try {
                DbUtils.StartTransaction();

                
                navigateUrl = this.ModifyRedirectUrl(navigateUrl, "", false);
                navigateUrl = Page.ModifyRedirectUrl(navigateUrl, "", false);
				
                Page.CommitTransaction(sender);
            }
            catch (Exception ex) {
                Page.RollBackTransaction(sender);
				ciErrorOccured = true;
                this.Page.ErrorOnPage = true;

                
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                
            }
            finally {
                DbUtils.EndTransaction();
            }

            if (!ciErrorOccured) {
                Page.ShouldSaveControlsToSession = true;
                Page.Response.Redirect(navigateUrl);
            }
            else {
                if (strCIErrorMessage != null && ciErrorOccured)
                {
                    Page.ShouldSaveControlsToSession = true;
                    Page.CloseWindow(true);
                }
                
            }
    
        }
        

        // Handler for the TaskPDFButton's Click event.
        // If required, you can add additional code to this function.
        public virtual void TaskPDFButton_Click(object sender, ImageClickEventArgs args) {
            // Export to PDF file.
            try {
                DbUtils.StartTransaction();

                ReportTools.ReportCreator.PDFReport pdfReport = new ReportTools.ReportCreator.PDFReport();
                // The report template is resolved relative to the current page's folder.
                pdfReport.SpecificReportFileName = this.Page.Server.MapPath("ShowTaskTablePage.TaskPDFButton.report");

                pdfReport.Title = "Task";
                pdfReport.AddColumn(velnelio.Business.BaseTaskTable.StartedDate.Name, ReportTools.Shared.ReportEnum.Align.Left, "${TaskTable.StartedDate.Name}"
,ReportTools.Shared.ReportEnum.Align.Left, 20);
                pdfReport.AddColumn(velnelio.Business.BaseTaskTable.TaskDscription.Name, ReportTools.Shared.ReportEnum.Align.Left, "${TaskTable.TaskDscription.Name}"
,ReportTools.Shared.ReportEnum.Align.Left, 30);
                pdfReport.AddColumn(velnelio.Business.BaseTaskTable.ExpectedEndDate.Name, ReportTools.Shared.ReportEnum.Align.Left, "${TaskTable.ExpectedEndDate.Name}"
,ReportTools.Shared.ReportEnum.Align.Left, 20);
                pdfReport.AddColumn(velnelio.Business.BaseTaskTable.UserId0.Name, ReportTools.Shared.ReportEnum.Align.Left, "${TaskTable.UserId0.Name}"
,ReportTools.Shared.ReportEnum.Align.Left, 20);

                WhereClause wc = this.CreateWhereClause();
                OrderBy orderBy = this.CreateOrderBy();

                // Rows are fetched in batches of 1000 until the count is reached, a batch is null,
                // or RunQuery is false. Example: 2500 matching records take batches of 1000, 1000
                // and 500.
                int PageSize = 1000;
                int PageIndex = 0;
                int totalRecordsPrinted = 0;
                int TotalRecords = BaseTaskTable.GetRecordCount(wc);

                pdfReport.Page = Page.GetResourceValue("Txt:Page", "velnelio");
                pdfReport.ApplicationPath = this.Page.MapPath(this.Page.Request.ApplicationPath);

                ArrayList cols = BaseTaskTable.GetColumnList();
                TaskRecord[] rs = null;

                do {
                    rs = BaseTaskTable.GetRecords(wc, orderBy, PageIndex, PageSize);
                    // When RunQuery is false nothing is written, and the loop condition then ends
                    // the loop after this one pass.
                    if (rs != null && rs.Length > 0 && wc.RunQuery) {
                        foreach (TaskRecord r in rs) {
                            pdfReport.AddData("${TaskTable.StartedDate.Name}", r.Format(velnelio.Business.BaseTaskTable.StartedDate), ReportTools.Shared.ReportEnum.Align.Left, 100);
                            pdfReport.AddData("${TaskTable.TaskDscription.Name}", r.Format(velnelio.Business.BaseTaskTable.TaskDscription), ReportTools.Shared.ReportEnum.Align.Left, 100);
                            pdfReport.AddData("${TaskTable.ExpectedEndDate.Name}", r.Format(velnelio.Business.BaseTaskTable.ExpectedEndDate), ReportTools.Shared.ReportEnum.Align.Left, 100);
                            pdfReport.AddData("${TaskTable.UserId0.Name}", r.Format(velnelio.Business.BaseTaskTable.UserId0), ReportTools.Shared.ReportEnum.Align.Left);
                            pdfReport.WriteRow();
                        }
                        PageIndex++;
                        totalRecordsPrinted += rs.Length;
                    }
                } while (rs != null && totalRecordsPrinted < TotalRecords && wc.RunQuery);
                // Close completes the PDF before its bytes are sent as the attachment "Task.pdf".
                pdfReport.Close();
                BaseClasses.Utils.NetUtils.WriteResponseBinaryAttachment(this.Page.Response, pdfReport.Title + ".pdf", pdfReport.ReportInByteArray, 0, true);

                Page.CommitTransaction(sender);
            }
            catch (Exception ex) {
                Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
            finally {
                DbUtils.EndTransaction();
            }
        }
        


        // Handler for the TaskRefreshButton's Click event.
        // If required, you can add additional code to this function.
        public virtual void TaskRefreshButton_Click(object sender, ImageClickEventArgs args) {
            // Force a refresh on the Task Table.
            try {
                ((TaskTableControl)(Page.FindControlRecursively("TaskTableControl"))).ResetData = true;
            }
            catch (Exception ex) {

                this.Page.ErrorOnPage = true;

                
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                
            }
        }

        // Handler for the TaskResetButton's Click event.
        // If required, you can add additional code to this function.
        public virtual void TaskResetButton_Click(object sender, ImageClickEventArgs args) {
            // Clear filters
            try {
                
                // Clears all four filters. The sort is then reset and rebuilt from session if a
                // saved order exists, otherwise a fresh OrderBy is created.
                UserIDFilter.ClearSelection();
                StartedDateFromFilter.Text = "";
                StartedDateToFilter.Text = "";
                TaskSearchArea.Text = "";
                this.CurrentSortOrder.Reset();
                if (this.InSession(this, "Order_By"))
                    this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
                else
                    this.CurrentSortOrder = new OrderBy(true, true);
                
                this.DataChanged = true;
            }
            catch (Exception ex) {
                this.Page.ErrorOnPage = true;

                
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
        }

        // Handler for the TaskWordButton's Click event.
        // If required, you can add additional code to this function.
        public virtual void TaskWordButton_Click(object sender, ImageClickEventArgs args) {
            // Export to Word file.
            try {
                DbUtils.StartTransaction();

                ReportTools.ReportCreator.WordReport wordReport = new ReportTools.ReportCreator.WordReport();
                wordReport.SpecificReportFileName = this.Page.Server.MapPath("ShowTaskTablePage.TaskWordButton.report");

                wordReport.Title = "Task";
                wordReport.AddColumn(velnelio.Business.BaseTaskTable.StartedDate.Name, ReportTools.Shared.ReportEnum.Align.Left, "${TaskTable.StartedDate.Name}"
,ReportTools.Shared.ReportEnum.Align.Left, 20);
                wordReport.AddColumn(velnelio.Business.BaseTaskTable.TaskDscription.Name, ReportTools.Shared.ReportEnum.Align.Left, "${TaskTable.TaskDscription.Name}"
,ReportTools.Shared.ReportEnum.Align.Left, 30);
                wordReport.AddColumn(velnelio.Business.BaseTaskTable.ExpectedEndDate.Name, ReportTools.Shared.ReportEnum.Align.Left, "${TaskTable.ExpectedEndDate.Name}"
,ReportTools.Shared.ReportEnum.Align.Left, 20);
                wordReport.AddColumn(velnelio.Business.BaseTaskTable.UserId0.Name, ReportTools.Shared.ReportEnum.Align.Left, "${TaskTable.UserId0.Name}"
,ReportTools.Shared.ReportEnum.Align.Left, 20);

                WhereClause wc = this.CreateWhereClause();
                OrderBy orderBy = this.CreateOrderBy();

                // Same batched fetch as TaskPDFButton_Click, with rows going to a Word report
                // instead.
                int PageSize = 1000;
                int PageIndex = 0;
                int totalRecordsPrinted = 0;
                int TotalRecords = BaseTaskTable.GetRecordCount(wc);

                wordReport.Page = Page.GetResourceValue("Txt:Page", "velnelio");
                wordReport.ApplicationPath = this.Page.MapPath(this.Page.Request.ApplicationPath);

                ArrayList cols = BaseTaskTable.GetColumnList();
                TaskRecord[] rs = null;
				
                do {
                    rs = BaseTaskTable.GetRecords(wc, orderBy, PageIndex, PageSize);
                    if (rs != null && rs.Length > 0 && wc.RunQuery) {
                        foreach (TaskRecord r in rs) {
                            wordReport.AddData("${TaskTable.StartedDate.Name}", r.Format(velnelio.Business.BaseTaskTable.StartedDate), ReportTools.Shared.ReportEnum.Align.Left, 100);
                            wordReport.AddData("${TaskTable.TaskDscription.Name}", r.Format(velnelio.Business.BaseTaskTable.TaskDscription), ReportTools.Shared.ReportEnum.Align.Left, 100);
                            wordReport.AddData("${TaskTable.ExpectedEndDate.Name}", r.Format(velnelio.Business.BaseTaskTable.ExpectedEndDate), ReportTools.Shared.ReportEnum.Align.Left, 100);
                            wordReport.AddData("${TaskTable.UserId0.Name}", r.Format(velnelio.Business.BaseTaskTable.UserId0), ReportTools.Shared.ReportEnum.Align.Left);
                            wordReport.WriteRow();
                        }
                        PageIndex++;
                        totalRecordsPrinted += rs.Length;
                    }
                } while (rs != null && totalRecordsPrinted < TotalRecords && wc.RunQuery);
                // save completes the Word document before its bytes are sent as "Task.doc".
                wordReport.save();
                BaseClasses.Utils.NetUtils.WriteResponseBinaryAttachment(this.Page.Response, wordReport.Title + ".doc", wordReport.ReportInByteArray, 0, true);

                Page.CommitTransaction(sender);
            }
            catch (Exception ex) {
                Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
            finally {
                DbUtils.EndTransaction();
            }
        }
        
           
        public virtual void TaskFilterButton_Click(object sender, EventArgs args)  {

            try {
                // No filter logic runs here. CreateWhereClause reads the filter controls when
                // PreRender reloads.
                DataChanged = true;
            }
            catch (Exception ex) {
                this.Page.ErrorOnPage = true;

                
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
        }
            
        public virtual void TaskSearchButton_Click(object sender, EventArgs args)  {

            try {
                DataChanged = true;
            }
            catch (Exception ex) {
                this.Page.ErrorOnPage = true;

                
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
        }
        

        // Handler for the UserIDFilter's's SelectedIndexChanged event.
        // Filter data by UserId
        protected virtual void UserIDFilter_SelectedIndexChanged(object sender, EventArgs args)
        {
            // Changing the user drop-down reloads the table with the new selection applied through
            // CreateWhereClause.
            DataChanged = true;
        }
        

        #region Helper Properties

        /// <summary>
        /// Number of rows per page, taken from view state or session. It must be set before
        /// TotalRecords, because the TotalRecords setter divides by it.
        /// </summary>
        public int PageSize {
            get {
                return _PageSize;
            }
            set {
                _PageSize = value;
            }
        }
        private int _PageSize;

        /// <summary>
        /// Zero-based index of the page shown. Handlers may push it out of range, and LoadData
        /// clamps it.
        /// </summary>
        public int PageIndex {
            get {
                return _PageIndex;
            }
            set {
                _PageIndex = value;
            }
        }
        private int _PageIndex;
        
        public int TotalRecords {
            get {
                return _TotalRecords;
            }
            set {
                // TotalPages is recomputed as the ceiling of records over page size. Example: 25
                // records at size 10 give 3 pages, 20 give 2, and 0 give 0. With PageSize 0 or
                // less, TotalPages is left unchanged.
                if (this.PageSize > 0)
                    this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
                _TotalRecords = value;
            }
        }
        private int _TotalRecords;
        
        public int TotalPages {
            get {
                return _TotalPages;
            }
            set {
                _TotalPages = value;
            }
        }
        private int _TotalPages;

        /// <summary>
        /// Set by the Last Page button, so that LoadData moves to TotalPages - 1 once the count is
        /// known.
        /// </summary>
        public bool DisplayLastPage {
            get {
                return _DisplayLastPage;
            }
            set {
                _DisplayLastPage = value;
            }
        }
        private bool _DisplayLastPage;
        
        /// <summary>
        /// Set by handlers to request a reload. Control_PreRender checks it.
        /// </summary>
        public bool DataChanged {
            get {
                return _DataChanged;
            }
            set {
                _DataChanged = value;
            }
        }
        private bool _DataChanged;

        /// <summary>
        /// Requests a reload and makes AddNewRecords drop unsaved blank rows instead of carrying
        /// them over.
        /// </summary>
        public bool ResetData {
            get {
                return _ResetData;
            }
            set {
                _ResetData = value;
            }
        }
        private bool _ResetData;

        /// <summary>
        /// Number of blank rows AddNewRecords will prepend on the next load. It is reset to 0 once
        /// they are added.
        /// </summary>
        public int AddNewRecord {
            get {
                return _AddNewRecord;
            }
            set {
                _AddNewRecord = value;
            }
        }
        private int _AddNewRecord;

        /// <summary>
        /// Active sort. Changed in place by the header handlers, and carried in view state or
        /// session between requests.
        /// </summary>
        public BaseClasses.Data.OrderBy CurrentSortOrder {
            get {
                return _CurrentSortOrder;
            }
            set {
                _CurrentSortOrder = value;
            }
        }
        private BaseClasses.Data.OrderBy _CurrentSortOrder;
        
        /// <summary>
        /// Records bound to the repeater, in display order, with new rows first. Row controls are
        /// matched to it by position in DataBind.
        /// </summary>
        public TaskRecord[] DataSource {
            get {
                return _DataSource;
            }
            set {
                _DataSource = value;
            }
        }
        private TaskRecord[] _DataSource;

            
            #endregion

            
        /// <summary>
        /// Each getter searches the control tree by ID on every access rather than storing the
        /// result. The cast throws if a control with that ID has another type.
        /// </summary>
        public LinkButton ExpectedEndDateLabel {
            get {
                return ((LinkButton)(MiscUtils.FindControlRecursively(this, "ExpectedEndDateLabel")));
            }
        }
            
        public TextBox StartedDateFromFilter {
            get {
                return ((TextBox)(MiscUtils.FindControlRecursively(this, "StartedDateFromFilter")));
            }
        }
            
        public Literal StartedDateLabel {
            get {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "StartedDateLabel")));
            }
        }
            
        public LinkButton StartedDateLabel1 {
            get {
                return ((LinkButton)(MiscUtils.FindControlRecursively(this, "StartedDateLabel1")));
            }
        }
            
        public TextBox StartedDateToFilter {
            get {
                return ((TextBox)(MiscUtils.FindControlRecursively(this, "StartedDateToFilter")));
            }
        }
            
        public ImageButton TaskCopyButton {
            get {
                return ((ImageButton)(MiscUtils.FindControlRecursively(this, "TaskCopyButton")));
            }
        }
            
        public ImageButton TaskDeleteButton {
            get {
                return ((ImageButton)(MiscUtils.FindControlRecursively(this, "TaskDeleteButton")));
            }
        }
            
        public LinkButton TaskDscriptionLabel {
            get {
                return ((LinkButton)(MiscUtils.FindControlRecursively(this, "TaskDscriptionLabel")));
            }
        }
            
        public ImageButton TaskEditButton {
            get {
                return ((ImageButton)(MiscUtils.FindControlRecursively(this, "TaskEditButton")));
            }
        }
            
        public ImageButton TaskExportButton {
            get {
                return ((ImageButton)(MiscUtils.FindControlRecursively(this, "TaskExportButton")));
            }
        }
        
        public ImageButton TaskExportExcelButton {
            get {
                return ((ImageButton)(MiscUtils.FindControlRecursively(this, "TaskExportExcelButton")));
            }
        }

        /// <summary>
        /// The theme button is cast to IThemeButton, and its inner Button is used for the Click
        /// handler.
        /// </summary>
        public IThemeButton TaskFilterButton {
            get {
                return (IThemeButton)(MiscUtils.FindControlRecursively(this, "TaskFilterButton"));
            }
        }
            
        public ImageButton TaskImportButton {
            get {
                return ((ImageButton)(MiscUtils.FindControlRecursively(this, "TaskImportButton")));
            }
        }
            
        public ImageButton TaskNewButton {
            get {
                return ((ImageButton)(MiscUtils.FindControlRecursively(this, "TaskNewButton")));
            }
        }
            
        /// <summary>
        /// The pager is accessed through IPagination, which gives the handlers its First, Last,
        /// Next, Previous, PageSize and CurrentPage parts.
        /// </summary>
        public IPagination TaskPagination {
            get {
                return (IPagination)(MiscUtils.FindControlRecursively(this, "TaskPagination"));
            }
        }
            
        public ImageButton TaskPDFButton {
            get {
                return ((ImageButton)(MiscUtils.FindControlRecursively(this, "TaskPDFButton")));
            }
        }
            
        public ImageButton TaskRefreshButton {
            get {
                return ((ImageButton)(MiscUtils.FindControlRecursively(this, "TaskRefreshButton")));
            }
        }
            
        public ImageButton TaskResetButton {
            get {
                return ((ImageButton)(MiscUtils.FindControlRecursively(this, "TaskResetButton")));
            }
        }
            
        public TextBox TaskSearchArea {
            get {
                return ((TextBox)(MiscUtils.FindControlRecursively(this, "TaskSearchArea")));
            }
        }
        
        public IThemeButton TaskSearchButton {
            get {
                return (IThemeButton)(MiscUtils.FindControlRecursively(this, "TaskSearchButton"));
            }
        }

        public Literal TaskTitle {
            get {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "TaskTitle")));
            }
        }
            
        public CheckBox TaskToggleAll {
            get {
                return ((CheckBox)(MiscUtils.FindControlRecursively(this, "TaskToggleAll")));
            }
        }
            
        public Label TaskTotalItems {
            get {
                return ((Label)(MiscUtils.FindControlRecursively(this, "TaskTotalItems")));
            }
        }
            
        public ImageButton TaskWordButton {
            get {
                return ((ImageButton)(MiscUtils.FindControlRecursively(this, "TaskWordButton")));
            }
        }
            
        public DropDownList UserIDFilter {
            get {
                return ((DropDownList)(MiscUtils.FindControlRecursively(this, "UserIDFilter")));
            }
        }
            
        public Literal UserIDLabel {
            get {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "UserIDLabel")));
            }
        }
            
        public LinkButton UserIDLabel1 {
            get {
                return ((LinkButton)(MiscUtils.FindControlRecursively(this, "UserIDLabel1")));
            }
        }
        


        #region Helper functions

        
        // Replaces the URL parameters with values from the selected record.
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            // Only URLs carrying parameters for this table are processed. A URL with a "{"
            // placeholder but no selected row raises the localized NoRecSelected error. Otherwise
            // the first selected row's record, or null, is used for the substitution.
            bool needToProcess = AreAnyUrlParametersForMe(url, arg);
            if (needToProcess)
            {
                TaskTableControlRow recControl = this.GetSelectedRecordControl();
                if (recControl == null && url.IndexOf("{") >= 0)
                {
                    // Localization.
                    throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
                }
                
                TaskRecord rec = null;
                if (recControl != null)
                {
                    rec = recControl.GetRecord();
                }
                return ModifyRedirectUrl(url, arg, rec, bEncrypt);
            }
            return url;
        }

        // Return the index of the record control that is currently selected. If none are selected, return -1.
        public int GetSelectedRecordIndex()
        {
            // The position counts every row in the repeater, hidden rows included, and the first
            // checked row wins.
            int counter = 0;
            
            foreach (TaskTableControlRow recControl in this.GetRecordControls())
            {
                if (recControl.TaskRecordRowSelection.Checked) {
                    return counter;
                }
                
                counter += 1;
            }
            return -1;
        }

        // Returns the first record control which is currently selected.
        public TaskTableControlRow GetSelectedRecordControl() {
            
            // Only the first checked row is used, even when several are checked.
            TaskTableControlRow[] selectedList = this.GetSelectedRecordControls();
            if (selectedList.Length == 0) {
                return null;
            }
            else {
                return selectedList[0];
            } 
        }

        public TaskTableControlRow[] GetSelectedRecordControls()
        {
            
            ArrayList selectedList = new ArrayList(25);
                
            foreach (TaskTableControlRow recControl in this.GetRecordControls())
            {
                if (recControl.TaskRecordRowSelection.Checked) {
                    selectedList.Add(recControl);
                }
            }
            // Returns the checked rows in repeater order as a typed array, empty when none are
            // checked.
            return (TaskTableControlRow[])selectedList.ToArray(Type.GetType("velnelio.UI.Controls.ShowTaskTablePage.TaskTableControlRow"));
        }

        public virtual void DeleteSelectedRecords(bool deferDeletion)
        {

            TaskTableControlRow[] recList = this.GetSelectedRecordControls();
            // With no row checked it throws before any record changes, and the calling handler
            // shows the message.
            if (recList.Length == 0) {
                // Localization.
                throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
            }

            foreach (TaskTableControlRow recCtl in recList)
            {
                // Defer deletion.
                if (deferDeletion) 
                {
                    if (!recCtl.IsNewRecord)
                    {
                        this.AddToDeletedRecordIds(recCtl);
                    }
                    recCtl.Visible = false;

                    recCtl.TaskRecordRowSelection.Checked = false;
                }
                else
                {

                    recCtl.Delete();
                    this.DataChanged = true;
                    this.ResetData = true;
                }
            }
        }

        public TaskTableControlRow[] GetRecordControls()
        {
            ArrayList recCtls = new ArrayList();
            // Every repeater item is returned, hidden ones included, so callers check Visible
            // themselves.
            Repeater rep = (Repeater)(this.FindControl("TaskTableControlRepeater"));

            foreach (RepeaterItem repItem in rep.Items)
            {
                TaskTableControlRow recControl = (TaskTableControlRow)(repItem.FindControl("TaskTableControlRow"));
                recCtls.Add(recControl);
            }

            return (TaskTableControlRow[])recCtls.ToArray(Type.GetType("velnelio.UI.Controls.ShowTaskTablePage.TaskTableControlRow"));
        }

        #endregion

        /// <summary>
        /// Casts the hosting page to BaseApplicationPage so members such as ErrorOnPage and
        /// GetResourceValue can be used. A host page of another type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public BaseApplicationPage Page
        {
            get
            {
                return ((BaseApplicationPage)base.Page);
            }
        }
    }
    
}
