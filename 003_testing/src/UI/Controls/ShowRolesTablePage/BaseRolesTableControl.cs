/*
 * Shows role records in a paged, sortable grid with two drop-down filters and a search box, and
 * handles the grid's copy, edit, new, delete, import, refresh, reset and CSV, Excel, PDF and Word
 * export buttons. Control_Init hooks every child event and restores filters, sort order, page size
 * and page index from session, then clears those entries. Most event handlers only set flags such
 * as DataChanged, ResetData, PageIndex or DisplayLastPage. Control_PreRender, which runs after
 * them, then calls LoadData to query one page and DataBind to fill the filters, pager and repeater
 * rows inside one database transaction. Paging, sort order and pending deletions persist across
 * postbacks through view state.
 */
#region "Imports"

using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Text.RegularExpressions;
using System.Xml.XPath;
using System.Xml.Xsl;
using WebControls = System.Web.UI.WebControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;

using testing;
using testing.Business;
using testing.Data;
using ReportTools.ReportCreator;
using ReportTools.Shared;

#endregion

namespace testing.UI.Controls.ShowRolesTablePage
{
#region "Class BaseRolesTableControl"

/// <summary>
/// Provides a base implementation for the RolesTableControl Control.
/// </summary>
public class BaseRolesTableControl : BaseApplicationTableControl
{
        #region "Constructor logic"

        /// <summary>
        /// Hooks the three lifecycle stages in order: Init sets up events and restores state, Load
        /// saves ajax filter values, and PreRender reloads and binds data once the postback event
        /// handlers have changed the flags.
        /// </summary>
        public BaseRolesTableControl() {
                Init += Control_Init;
                Load += Control_Load;
                PreRender += Control_PreRender;
        }

        /// <summary>
        /// Wires all child-control events, then seeds state. Saved filter and search values are
        /// pushed into the controls only on the first request, because on a postback the posted
        /// control values already hold the user's choice. Sort order, page size and page index are
        /// read from session on every request. On postbacks, LoadViewState runs after Init and
        /// replaces them with the view-state copies. The session entries are removed at the end, so
        /// each saved value is read only once.
        /// </summary>
        protected virtual void Control_Init(System.Object sender, System.EventArgs e) {
                // Setup the pagination events
                this.RolesPagination.FirstPage.Click += new System.Web.UI.ImageClickEventHandler(RolesPagination_FirstPage_Click);
                // The pager is reached through the IPagination interface. Its image buttons raise
                // ImageClickEventHandler events, while the page-size button raises a plain
                // EventHandler event.
                this.RolesPagination.LastPage.Click += new System.Web.UI.ImageClickEventHandler(RolesPagination_LastPage_Click);
                this.RolesPagination.NextPage.Click += new System.Web.UI.ImageClickEventHandler(RolesPagination_NextPage_Click);
                this.RolesPagination.PageSizeButton.Click += new System.EventHandler(RolesPagination_PageSizeButton_Click);
                this.RolesPagination.PreviousPage.Click += new System.Web.UI.ImageClickEventHandler(RolesPagination_PreviousPage_Click);


                // Setup the sorting events
                this.RoleLabel1.Click += new System.EventHandler(RoleLabel1_Click);
                // Both header link buttons change CurrentSortOrder. Neither handler reads the
                // database; the reload happens in PreRender.
                this.UserIDLabel1.Click += new System.EventHandler(UserIDLabel1_Click);


                // Setup the button events.
                this.RolesCopyButton.Click += new System.Web.UI.ImageClickEventHandler(RolesCopyButton_Click);
                // The delete handler deletes at once, and a client-side confirm is attached to
                // this button in Control_Load.
                this.RolesDeleteButton.Click += new System.Web.UI.ImageClickEventHandler(RolesDeleteButton_Click);
                this.RolesEditButton.Click += new System.Web.UI.ImageClickEventHandler(RolesEditButton_Click);
                this.RolesExportButton.Click += new System.Web.UI.ImageClickEventHandler(RolesExportButton_Click);
                    // Registers the export button as a full postback trigger of the enclosing
                    // update panel. A partial (async) postback could not carry the CSV attachment
                    // that the handler writes to Response.
                    Page.RegisterPostBackTrigger(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesExportButton"), BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "RolesTableControlUpdatePanel"));
                this.RolesExportExcelButton.Click += new System.Web.UI.ImageClickEventHandler(RolesExportExcelButton_Click);
                    // Same full-postback registration as the CSV button, so the Excel file can be
                    // streamed to the browser.
                    Page.RegisterPostBackTrigger(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesExportExcelButton"), BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "RolesTableControlUpdatePanel"));
                this.RolesImportButton.Click += new System.Web.UI.ImageClickEventHandler(RolesImportButton_Click);
                this.RolesNewButton.Click += new System.Web.UI.ImageClickEventHandler(RolesNewButton_Click);
                this.RolesPDFButton.Click += new System.Web.UI.ImageClickEventHandler(RolesPDFButton_Click);
                    // The PDF handler writes a binary attachment, so this button also needs a full
                    // postback.
                    Page.RegisterPostBackTrigger(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesPDFButton"), BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "RolesTableControlUpdatePanel"));
                this.RolesRefreshButton.Click += new System.Web.UI.ImageClickEventHandler(RolesRefreshButton_Click);
                this.RolesResetButton.Click += new System.Web.UI.ImageClickEventHandler(RolesResetButton_Click);
                this.RolesWordButton.Click += new System.Web.UI.ImageClickEventHandler(RolesWordButton_Click);
                    // The Word handler also writes a binary attachment, so this button is
                    // registered the same way.
                    Page.RegisterPostBackTrigger(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesWordButton"), BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "RolesTableControlUpdatePanel"));
                // RolesSearchButton is an IThemeButton wrapper, so the Click event is taken from
                // its inner Button.
                this.RolesSearchButton.Button.Click += new System.EventHandler(RolesSearchButton_Click);


                // Setup the filter events.
                this.RoleFilter.SelectedIndexChanged += new System.EventHandler(RoleFilter_SelectedIndexChanged);
                // Any selection change only sets DataChanged; the new filter value is read later
                // by CreateWhereClause.
                this.UserIDFilter.SelectedIndexChanged += new System.EventHandler(UserIDFilter_SelectedIndexChanged);


                // Control Initializations.
                // Initialize the table's current sort order.
                if (!this.Page.IsPostBack) {
                        // Check to see if the "Role_Like" filter exists in session and the value is valid.
                        // If exists, then add the missing filter value in the filter DropDownList and make it the selected value.
                        if (this.InSession(RoleFilter)) {
                                // At Init the drop-down has not been filled yet, because
                                // PopulateRoleFilter runs in DataBind. Adding the saved value as
                                // an item lets SelectedValue accept it. Without a matching item,
                                // setting SelectedValue would throw. PopulateRoleFilter later
                                // clears this placeholder and rebuilds the list.
                                this.RoleFilter.Items.Add(new ListItem(this.GetFromSession(RoleFilter), this.GetFromSession(RoleFilter)));
                                this.RoleFilter.SelectedValue = this.GetFromSession(RoleFilter);
                        }

                        // Check to see if the "RolesSearchArea" filter exists in session.
                        // If so, then make it the value of the search box.
                        if (this.InSession(this.RolesSearchArea)) {
                                // Restores the search text saved before a redirect, so the first
                                // load of the page applies the same search.
                                this.RolesSearchArea.Text = this.GetFromSession(this.RolesSearchArea);
                        }

                        // Check to see if the "UserId" filter exists in session and the value is valid.
                        // If exists, then add the missing filter value in the filter DropDownList and make it the selected value.
                        if (this.InSession(UserIDFilter)) {
                                // Same placeholder technique as the role filter. The saved user id
                                // is shown as its own text until PopulateUserIDFilter replaces it
                                // with last-name items.
                                this.UserIDFilter.Items.Add(new ListItem(this.GetFromSession(UserIDFilter), this.GetFromSession(UserIDFilter)));
                                this.UserIDFilter.SelectedValue = this.GetFromSession(UserIDFilter);
                        }
                }
                // NOTE: This code cannot be removed from the Init event. Specifically,
                // it cannot be moved to the Load event or later. The sorted order needs
                // to be determined before the Load event because the Load event uses
                // the sorting information.

                if (this.InSession(this, "Order_By")) {
                        // The sort order is stored in session as XML and rebuilt with
                        // OrderBy.FromXmlString. LoadData reads CurrentSortOrder through
                        // CreateOrderBy, so it must be set here, before Load.
                        this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
                } else {
                        // With no saved order, a fresh OrderBy is created. The sort handlers later
                        // add or reverse columns in this object.
                        this.CurrentSortOrder = new OrderBy(true, true);
                }


                // Initialize the page size.
                    this.PageSize = System.Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));
                
                // Initialize the page index.
                    this.PageIndex = System.Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
                
                // Removes every entry that was just read, so stale filters or paging from a
                // previous visit do not apply to later requests. The entries are written again
                // only through SaveControlsToSession.
                this.ClearControlsFromSession();
        }

        #endregion

        #region "Event handlers"

        /// <summary>
        /// Runs on every request, before the postback event handlers.
        /// </summary>
        protected virtual void Control_Load(System.Object sender, System.EventArgs e) {
                // Copies the current filter and search values into session under "_Ajax" keys. The
                // autocomplete overload of CreateWhereClause can then apply them without access to
                // this control tree.
                this.SaveControlsToSession_Ajax();
                // The onClick script returns the result of confirm. Cancelling the dialog returns
                // false, which stops the browser from posting back, so the delete handler does not
                // run. The localized message is placed inside single quotes in the script.
                this.RolesDeleteButton.Attributes.Add("onClick", "return (confirm('" + this.Page.GetResourceValue("DeleteConfirm", "testing") + "'));");
        }

        /// <summary>
        /// Builds the filter and decides which records the grid shows. If the where clause says not
        /// to run the query, the grid stays empty apart from new rows. Otherwise the row count sets
        /// TotalPages and PageIndex is clamped into range. The rows then come from one of three
        /// sources: an empty result, the rows already on screen plus new ones, or one page fetched
        /// from the database. AddNewRecords finally prepends any pending new rows.
        /// </summary>
        public virtual void LoadData() {
                try {
                        WhereClause wc = this.CreateWhereClause();
                        if (wc != null && wc.RunQuery == false) {
                                // Load nothing in the table.
                                ArrayList alRecords_NoQuery = new ArrayList(0);
                                // ArrayList.ToArray with the RolesRecord type produces a typed
                                // array that can be cast to RolesRecord[]. An untyped ToArray
                                // would give object[] and the cast would fail.
                                this.DataSource = (RolesRecord[])(alRecords_NoQuery.ToArray(Type.GetType("testing.Business.RolesRecord")));
                                this.AddNewRecords();
                                return;
                        }
                        // This is the live CurrentSortOrder object, as changed by the header sort
                        // handlers.
                        OrderBy orderBy = this.CreateOrderBy();

                        this.GetPageSize();
                        // Setting TotalRecords also recomputes TotalPages from the current
                        // PageSize, so PageSize must be final before this assignment. Example: 23
                        // records with PageSize 10 give TotalPages 3.
                        this.TotalRecords = BaseRolesTable.GetRecordCount(wc);

                        // An empty result (TotalPages 0) or a negative index resets to the first
                        // page. The pager then shows page "0".
                        if (this.TotalPages <= 0 || this.PageIndex < 0) {
                                this.PageIndex = 0;
                        } else {
                                // Clamps the index to the last page. Example: TotalPages 3 with
                                // PageIndex 5, or with DisplayLastPage set by the Last button,
                                // gives PageIndex 2, the zero-based last page.
                                if (this.DisplayLastPage || this.PageIndex >= this.TotalPages) {
                                        this.PageIndex = this.TotalPages - 1;
                                }
                        }

                        // The record count is taken with the same where clause, so zero means the
                        // page fetch would also return nothing. The query is skipped.
                        if (this.TotalRecords <= 0) {
                                // No records matched the query. Display empty table.
                                ArrayList alRecords = new ArrayList(0);
                                this.DataSource = (RolesRecord[])(alRecords.ToArray(Type.GetType("testing.Business.RolesRecord")));
                        } else if (this.AddNewRecord > 0) {
                                // Create a new page and add record to the page.
                                ArrayList alRecords = new ArrayList(0);
                                // When new blank rows are requested, the grid is rebuilt from the
                                // existing rows instead of the database. Each non-new row reloads
                                // its record and overlays the values currently typed into its
                                // controls (GetUIData), so unsaved edits survive the rebind. New
                                // rows are skipped here, because AddNewRecords carries them over.
                                foreach (RolesTableControlRow ctl in this.GetRecordControls()) {
                                        if (!ctl.IsNewRecord) {
                                                ctl.DataSource = ctl.GetRecord();
                                                ctl.GetUIData();
                                                alRecords.Add(ctl.DataSource);
                                        }
                                }
                                this.DataSource = (RolesRecord[])(alRecords.ToArray(Type.GetType("testing.Business.RolesRecord")));
                        } else {
                                // Load the data from the database.
                                this.DataSource = BaseRolesTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
                        }
                        // Runs after every branch that reaches it, so rows requested through
                        // AddNewRecord are prepended even to an empty result.
                        this.AddNewRecords();
                } catch (Exception ex) {
                        throw ex;
                }
        }

        /// <summary>
        /// base.DataBind runs first. Without a DataSource, nothing is bound, which leaves the rows
        /// from the previous request in place.
        /// </summary>
        public override void DataBind() {
                base.DataBind();

                // Make sure that the DataSource has been set.
                if (this.DataSource == null) {
                        return;
                }
                // Runs before the rows bind, so the user foreign-key data for all records is
                // fetched together.
                this.PreFetchForeignKeyValues();

                // Setup the pagination controls.
                BindPaginationControls();

                // Populate the filters.
                this.PopulateRoleFilter(BaseClasses.Utils.MiscUtils.GetSelectedValue(this.RoleFilter, this.GetFromSession(this.RoleFilter)), 500);
                // Both filter lists are rebuilt on every bind with at most 500 entries each. The
                // currently selected value, or the session value, is passed in so the selection
                // survives the rebuild.
                this.PopulateUserIDFilter(BaseClasses.Utils.MiscUtils.GetSelectedValue(this.UserIDFilter, this.GetFromSession(this.UserIDFilter)), 500);


                // Bind the repeater with the list of records to expand the UI.
                System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(FindControl("RolesTableControlRepeater"));
                // Binding the repeater to the array creates one item per record, in array order.
                rep.DataSource = this.DataSource;
                rep.DataBind();

                int i = 0;
                foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items) {
                        // Loop through all rows in the table, set its DataSource and call DataBind().
                        RolesTableControlRow recControl = ((RolesTableControlRow)(repItem.FindControl("RolesTableControlRow")));
                        // Pairs each repeater item with the record at the same position. This
                        // relies on rep.Items having the same order and count as DataSource.
                        recControl.DataSource = this.DataSource[i];
                        recControl.DataBind();
                        // Rows queued for deferred deletion stay bound but hidden. SaveData can
                        // then still find them and delete them.
                        recControl.Visible = !(this.InDeletedRecordIds(recControl));
                        i += 1;
                }
        }

        public void PreFetchForeignKeyValues() {
                if (this.DataSource == null)
                        return;
                // Passes the UserId0 column and the current records to the page's
                // PregetDfkaRecords. Returns early when there are no records.
                this.Page.PregetDfkaRecords(BaseRolesTable.UserId0, this.DataSource);
        }

        /// <summary>
        /// Enables the pager buttons and fills its labels from PageIndex, TotalPages and
        /// TotalRecords. Example: TotalPages 3 and PageIndex 2 enable First and Previous and
        /// disable Next and Last, with CurrentPage "3". With TotalPages 0 and PageIndex 0, all four
        /// buttons are disabled and CurrentPage shows "0".
        /// </summary>
        protected virtual void BindPaginationControls() {
                // Setup the pagination controls.

                // Bind the buttons for RolesTableControl pagination.
                this.RolesPagination.FirstPage.Enabled = !(this.PageIndex == 0);
                // PageIndex 0 with TotalPages 0 does not equal TotalPages-1 (-1), so the next
                // check disables Last explicitly for an empty table.
                this.RolesPagination.LastPage.Enabled = !(this.PageIndex == (this.TotalPages - 1));
                if (this.TotalPages == 0) {
                        this.RolesPagination.LastPage.Enabled = false;
                }
                this.RolesPagination.NextPage.Enabled = !(this.PageIndex == (this.TotalPages - 1));
                if (this.TotalPages == 0) {
                        this.RolesPagination.NextPage.Enabled = false;
                }
                this.RolesPagination.PreviousPage.Enabled = !(this.PageIndex == 0);

                // Bind the pagination labels.
                if (this.TotalPages > 0) {
                        // Shown one-based: internal index 0 is displayed as page 1.
                        this.RolesPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
                } else {
                        this.RolesPagination.CurrentPage.Text = "0";
                }
                this.RolesPagination.PageSize.Text = this.PageSize.ToString();
                // The total is written both to the separate total label and to the pager's own
                // TotalItems label.
                this.RolesTotalItems.Text = this.TotalRecords.ToString();
                this.RolesPagination.TotalItems.Text = this.TotalRecords.ToString();
                this.RolesPagination.TotalPages.Text = this.TotalPages.ToString();
        }

        /// <summary>
        /// Applies pending changes row by row. Rows queued in DeletedRecordIds are deleted, and
        /// every other visible row saves itself. Rows that are hidden but not queued are skipped.
        /// Both flags are then set: DataChanged makes PreRender reload, and ResetData keeps
        /// AddNewRecords from rebuilding new rows out of controls that were just saved.
        /// </summary>
        public virtual void SaveData() {
                foreach (RolesTableControlRow rec in this.GetRecordControls()) {
                        if (this.InDeletedRecordIds(rec)) {
                                rec.Delete();
                        } else {
                                if (rec.Visible) {
                                        rec.SaveData();
                                }
                        }
                }
                this.DataChanged = true;
                this.ResetData = true;
        }

        public virtual OrderBy CreateOrderBy() {
                // Returns the same object that the sort handlers change, not a copy, so changes
                // made by a caller change the table's sort state.
                return this.CurrentSortOrder;
        }

        // Create the search criteria
        public virtual WhereClause CreateWhereClause() {
                // Clears any inner filter left on the shared RolesTable instance before a new
                // clause is built.
                testing.Business.RolesTable.Instance.InnerFilter = null;
                WhereClause wc = new WhereClause();


                // Get the selected records based on the saved filter selection.
                if (MiscUtils.IsValueSelected(this.RoleFilter)) {
                        // Exact-match filter on Role. The value is the drop-down's selection, with
                        // the session value as a fallback.
                        wc.iAND(BaseRolesTable.Role, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.RoleFilter, this.GetFromSession(this.RoleFilter)), false, false);
                }

                // Get the selected records based on the saved search criteria.
                if (MiscUtils.IsValueSelected(this.RolesSearchArea)) {
                        // Autocomplete suggestions can be shown with "..." at either end (see
                        // FormatSuggestions). Choosing one puts that text into the box, so the
                        // markers are cut off before searching. Example: "...admin..." first
                        // becomes "admin..." and then "admin". The box itself is rewritten, so the
                        // cleaned text is also what gets posted back and saved later.
                        if (this.RolesSearchArea.Text.StartsWith("...")) {
                                this.RolesSearchArea.Text = this.RolesSearchArea.Text.Substring(3, this.RolesSearchArea.Text.Length - 3);
                        }
                        if (this.RolesSearchArea.Text.EndsWith("...")) {
                                this.RolesSearchArea.Text = this.RolesSearchArea.Text.Substring(0, this.RolesSearchArea.Text.Length - 3);
                        }
                        // Checked again, because the text may be empty once the markers are
                        // removed, for example when the box held only "...".
                        if (MiscUtils.IsValueSelected(this.RolesSearchArea)) {
                                WhereClause searchWhereClause = new WhereClause();
                                // Case-insensitive contains search on Role. It is built in its own
                                // clause and ANDed in, so it narrows the two drop-down filters
                                // rather than widening them.
                                searchWhereClause.iOR(BaseRolesTable.Role, BaseClasses.Data.BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.RolesSearchArea, this.GetFromSession(this.RolesSearchArea)), true, false);
                                wc.iAND(searchWhereClause);
                        }
                }

                // Get the selected records based on the saved filter selection.
                if (MiscUtils.IsValueSelected(this.UserIDFilter)) {
                        // Exact-match filter on the user id column. All three conditions are
                        // ANDed, so each selected filter narrows the result.
                        wc.iAND(BaseRolesTable.UserId0, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.UserIDFilter, this.GetFromSession(this.UserIDFilter)), false, false);
                }
                return wc;
        }

        // Create WHERE clause for the Auto type ahead search (used in autocompletion for lookup)
        public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators) {
                // Builds the where clause for autocomplete requests. The filter values come from
                // session, not from this control's drop-downs. The session key is the session id
                // plus the page path stored under "AppRelatvieVirtualPath" plus the filter name
                // with "_Ajax". Control_Load writes these values through
                // SaveControlsToSession_Ajax.
                testing.Business.RolesTable.Instance.InnerFilter = null;
                WhereClause wc = new WhereClause();
                string strSessionId = System.Convert.ToString(HttpContext.Current.Session["AppRelatvieVirtualPath"]);


                // Get the selected records based on the table's saved current filter.
                // The current filter for these auto completion searches may have been updated via ajax control run time event.
                string strRoleFilterValue = System.Convert.ToString(HttpContext.Current.Session[HttpContext.Current.Session.SessionID + strSessionId + "RoleFilter_Ajax"]);
                // Uses the role filter only if a value was selected when the values were last
                // saved.
                if (MiscUtils.IsValueSelected(strRoleFilterValue)) {
                        wc.iAND(BaseRolesTable.Role, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, strRoleFilterValue, false, false);
                }

                // ---------------------------------------------------
                if (MiscUtils.IsValueSelected(searchText) && (fromSearchControl == "RolesSearchArea")) {
                        // The search text applies only when the request comes from
                        // RolesSearchArea. "..." markers are cut from a copy, so the request text
                        // itself is left as it is. The trailing check starts from the original
                        // text, and the result is then trimmed.
                        string searchValue = searchText;
                        if (searchText.StartsWith("...")) {
                                searchValue = searchText.Substring(3, (searchText.Length - 3));
                        }
                        if (searchText.EndsWith("...")) {
                                searchValue = searchText.Substring(0, (searchText.Length - 3));
                        }
                        searchValue = searchValue.Trim();
                        if (MiscUtils.IsValueSelected(searchText)) {
                                WhereClause searchWhereClause = new WhereClause();

                                // In words-starting mode, a row matches if Role starts with the
                                // search value, or if Role contains the separator string
                                // concatenated in front of the value. Example: value "adm" with
                                // separator "[^a-zA-Z0-9]" gives the contains term
                                // "[^a-zA-Z0-9]adm". Any other mode uses a plain contains search.
                                if (StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring")) {
                                        searchWhereClause.iOR(BaseRolesTable.Role, BaseClasses.Data.BaseFilter.ComparisonOperator.Starts_With, searchValue, true, false);
                                        searchWhereClause.iOR(BaseRolesTable.Role, BaseClasses.Data.BaseFilter.ComparisonOperator.Contains, (AutoTypeAheadWordSeparators + searchValue), true, false);
                                } else {
                                        searchWhereClause.iOR(BaseRolesTable.Role, BaseClasses.Data.BaseFilter.ComparisonOperator.Contains, searchValue, true, false);
                                }

                                wc.iAND(searchWhereClause);
                        }
                }

                // ---------------------------------------------------
                string strUserIDFilterValue = System.Convert.ToString(HttpContext.Current.Session[HttpContext.Current.Session.SessionID + strSessionId + "UserIDFilter_Ajax"]);
                // The user filter is taken from the same ajax session values, so the suggestions
                // follow the filters the user has already chosen.
                if (MiscUtils.IsValueSelected(strUserIDFilterValue)) {
                        wc.iAND(BaseRolesTable.UserId0, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, strUserIDFilterValue, false, false);
                }

                return wc;
        }

        // Get the autocompletion list for this page for field RolesSearchArea
        public virtual string[] GetAutoCompletionList_RolesSearchArea(string prefixText, int count) {
                // Collects up to count suggestions by scanning at most 5 pages of 100 records each
                // (500 records), in the unsorted order of the where clause above. Each record's
                // formatted Role must contain the prefix, ignoring case, before FormatSuggestions
                // builds a display string of up to 50 characters. Example: count 10 and a first
                // page with only 4 matches among 100 rows leads to a second page being fetched.
                int searchAgainCount = 0;
                ArrayList resultList = new ArrayList();
                ArrayList itemAlreadyAvailable = new ArrayList();
                int maximumSearchAttempts = 5;
                WhereClause wc = CreateWhereClause(prefixText, "RolesSearchArea", "WordsStartingWithSearchString", "[^a-zA-Z0-9]");

                for (searchAgainCount = 0; ((resultList.Count < count) && (searchAgainCount < maximumSearchAttempts)); searchAgainCount++) {
                        // The loop counter doubles as the page index, so each attempt reads the
                        // next block of 100 records. The null order means no sort is passed.
                        RolesRecord[] recordList = BaseRolesTable.GetRecords(wc, null, searchAgainCount, 100);
                        string formatedValue = "";
                        foreach (RolesRecord rec in recordList) {
                                // Stops inside a page as soon as enough suggestions have been
                                // collected. The loop condition then ends the outer loop as well.
                                if (resultList.Count >= count)
                                        break;

                                formatedValue = rec.Format(BaseRolesTable.Role);
                                if (StringUtils.InvariantUCase(formatedValue).Contains(StringUtils.InvariantUCase(prefixText))) {
                                        // FormatSuggestions adds to resultList only strings not
                                        // already in it, so several records with the same Role
                                        // give one suggestion.
                                        bool itemAdded = FormatSuggestions(prefixText, formatedValue, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList);
                                }
                        }
                        // A short page means the data has run out. Fetching the next page would
                        // return nothing.
                        if (recordList.Length < 100) {
                                // Record count returned is less than 100, so no need to search again.
                                break;
                        }
                }
                // Suggestions are sorted by ArrayList's default string comparison, not by database
                // order, and then copied into a string array.
                resultList.Sort();
                String[] result = new String[resultList.Count];
                System.Array.Copy(resultList.ToArray(), result, resultList.Count);
                return result;
        }

        // Format autocompletion list display
        public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, System.Collections.ArrayList resultList) {
                // Builds one display string for resultItem around where prefixText matches, cut to
                // columnLength characters with "..." where text was removed, and adds it to
                // resultList if it is new. Returns true only when something was added. The match
                // position starts as a case-insensitive IndexOf and may be moved by the
                // word-boundary regexes below.
                int index = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
                string autoCompleteValue = null;
                bool isIndexSet = false;
                bool itemAdded = false;

                // In words-starting mode a match that is not at the start must follow a separator
                // character. The regex finds that position, and isIndexSet records success.
                // Example: prefix "adm" in "Site-admin role" matches "-adm" at index 4.
                if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && index != 0) {
                        Regex regexp = new Regex((AutoTypeAheadWordSeparators + Regex.Escape(prefixText)), RegexOptions.IgnoreCase);
                        if (regexp.IsMatch(resultItem)) {
                                index = regexp.Match(resultItem).Index;
                                isIndexSet = true;
                        }
                        // If the character before the match is not a space, the match is widened
                        // back over the whole non-space run before the separator. In the example,
                        // "Site-adm" matches at 0, so the display starts at the beginning of the
                        // item. The index >= 0 guard avoids reading resultItem[-1] when nothing
                        // matched.
                        if (index >= 0 && resultItem[index].ToString() != " ") {
                                Regex regexp1 = new Regex(("\\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText)), RegexOptions.IgnoreCase);
                                if (regexp1.IsMatch(resultItem)) {
                                        index = regexp1.Match(resultItem).Index;
                                        isIndexSet = true;
                                }
                        }
                }

                // Only matches at the start of the item, matches found at a word start, or
                // anywhere-in-string mode produce a suggestion. Example: prefix "ad" in "Bad"
                // under words-starting mode leaves index 1 with no regex match, so nothing is
                // added and false is returned.
                if ((index == 0) || (isIndexSet) || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")) {
                        if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring")) {
                                // In anywhere mode the display start moves back to the beginning
                                // of the non-space run that contains the match, so a word is not
                                // cut in half.
                                Regex regexp = new Regex(("\\S*" + Regex.Escape(prefixText)), RegexOptions.IgnoreCase);
                                if ((StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")) && regexp.IsMatch(resultItem)) {
                                        index = regexp.Match(resultItem).Index;
                                        isIndexSet = true;
                                }
                                // The text from index to the end fits within columnLength: it is
                                // shown whole, with a leading "..." if the start was cut off.
                                // Otherwise it is truncated. Example with columnLength 50 and an
                                // 80-character item: index 0 gives 47 characters plus "..." (50).
                                // Index 10 gives "..." plus 44 characters plus "..." (50).
                                if ((resultItem.Length - index) <= columnLength) {
                                        if (index == 0) {
                                                autoCompleteValue = resultItem;
                                        } else {
                                                autoCompleteValue = ("..." + resultItem.Substring(index, (resultItem.Length - index)));
                                        }
                                } else {
                                        if (index == 0) {
                                                autoCompleteValue = (resultItem.Substring(index, (columnLength - 3)) + "...");
                                        } else {
                                                autoCompleteValue = ("..." + resultItem.Substring(index, (columnLength - 6)) + "...");
                                        }
                                }
                        } else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring")) {
                                // Centers the match in a window of columnLength characters (half
                                // is num, 25 for 50). Example: a 100-character item with the match
                                // at 60 takes the window starting at 35, shown as "..." plus 50
                                // characters plus "...". A match closer than 25 characters to the
                                // end shows the last 50 characters. A match within the first 25
                                // characters shows the first 50.
                                int num = (columnLength / 2);
                                if (resultItem.Length <= columnLength) {
                                        autoCompleteValue = resultItem;
                                } else {
                                        if ((index + prefixText.Length) == columnLength) {
                                                autoCompleteValue = (resultItem.Substring(0, columnLength) + "...");
                                        } else if ((resultItem.Length - index) < (columnLength - num)) {
                                                autoCompleteValue = ("..." + resultItem.Substring((resultItem.Length - columnLength), columnLength));
                                        } else if (index <= num) {
                                                autoCompleteValue = (resultItem.Substring(0, columnLength) + "...");
                                        } else {
                                                autoCompleteValue = ("..." + resultItem.Substring((index - num), columnLength) + "...");
                                        }
                                }
                        } else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring")) {
                                // Moves index forward to the first whitespace after the match, or
                                // to the end of the item, and shows the text up to that point.
                                // Example: "Regional admin team" with the match at 9 stops at
                                // index 14 and gives "Regional admin...". When the end is beyond
                                // columnLength, only the last columnLength-3 (or -6) characters
                                // before it are shown, led by "...".
                                Regex regexp = new Regex("\\s", RegexOptions.IgnoreCase);
                                if (regexp.IsMatch(resultItem, (index + 1))) {
                                        index = regexp.Match(resultItem, (index + 1)).Index;
                                } else {
                                        index = resultItem.Length;
                                }
                                if (index > resultItem.Length) {
                                        index = resultItem.Length;
                                }
                                if (index <= columnLength) {
                                        if (index == resultItem.Length) {
                                                autoCompleteValue = resultItem.Substring(0, index);
                                        } else {
                                                autoCompleteValue = (resultItem.Substring(0, index) + "...");
                                        }
                                } else {
                                        if (index == resultItem.Length) {
                                                autoCompleteValue = ("..." + resultItem.Substring((index - (columnLength - 3)), (columnLength - 3)));
                                        } else {
                                                autoCompleteValue = ("..." + resultItem.Substring((index - (columnLength - 6)), (columnLength - 6)) + "...");
                                        }
                                }
                        }

                        // Remove any new lines from the autocompletion
                        int matchedIndex = autoCompleteValue.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
                        if (matchedIndex < 0) {
                                matchedIndex = 0;
                        }
                        Regex newLineCharacters = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
                        int matchInNewLineSpot = -1;
                        // Cuts the display at the first line break after the match and keeps the
                        // trailing "..." marker if the display had one. A multi-line Role
                        // therefore gives a one-line suggestion.
                        if (newLineCharacters.IsMatch(autoCompleteValue, matchedIndex)) {
                                matchInNewLineSpot = newLineCharacters.Match(autoCompleteValue, matchedIndex).Index;
                        }
                        if (matchInNewLineSpot > -1) {
                                if (autoCompleteValue.EndsWith("...")) {
                                        autoCompleteValue = (autoCompleteValue.Substring(0, matchInNewLineSpot) + "...");
                                } else {
                                        autoCompleteValue = autoCompleteValue.Substring(0, matchInNewLineSpot);
                                }
                        }
                        // A right-to-left search from the match finds the last line break before
                        // it, and everything up to and including that break is dropped. Example:
                        // "...one\nadmin team" with the match at 7 finds "\n" at 6 and becomes
                        // "...admin team". The leading "..." marker is kept.
                        Regex newLineCharacters1 = new Regex("(\r\n|\n)", (RegexOptions.IgnoreCase | RegexOptions.RightToLeft));
                        int matchInNewLineSpotFirstPart = -1;
                        if (newLineCharacters1.IsMatch(autoCompleteValue, matchedIndex)) {
                                matchInNewLineSpotFirstPart = newLineCharacters1.Match(autoCompleteValue, matchedIndex).Index;
                        }
                        if (matchInNewLineSpotFirstPart > -1) {
                                if (autoCompleteValue.StartsWith("...")) {
                                        autoCompleteValue = ("..." + autoCompleteValue.Substring(((matchInNewLineSpotFirstPart + newLineCharacters1.Match(autoCompleteValue, matchedIndex).Length))));
                                } else {
                                        autoCompleteValue = autoCompleteValue.Substring(((matchInNewLineSpotFirstPart + newLineCharacters1.Match(autoCompleteValue, matchedIndex).Length)));
                                }
                        }
                        // ArrayList.Contains compares the strings, so a display string already in
                        // the list is not added twice and the method returns false for it.
                        if (autoCompleteValue != null && !resultList.Contains(autoCompleteValue)) {
                                resultList.Add(autoCompleteValue);
                                itemAdded = true;
                        }
                }
                return itemAdded;
        }


        protected virtual void GetPageSize() {
                # region "PageSize Validation Logic"
                if ((this.RolesPagination.PageSize.Text.Length > 0)) {
                }
                # endregion
        }

        protected virtual void AddNewRecords() {
                // Rebuilds the new, unsaved rows that are still shown, so their typed values
                // survive a reload, and prepends AddNewRecord blank records. The resulting order
                // is blank records first, then carried-over new rows, then the loaded data.
                // Example: AddNewRecord 2, one pending new row and 10 loaded records give 13
                // entries.
                ArrayList newRecordList = new ArrayList();

                // Loop though all the record controls and if the record control
                // does not have a record associated, then create a record
                // and add it to the list.
                if (!this.ResetData) {
                        System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(FindControl("RolesTableControlRepeater"));
                        foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items) {
                                RolesTableControlRow recControl = (RolesTableControlRow)repItem.FindControl("RolesTableControlRow");
                                if (recControl.Visible && recControl.IsNewRecord) {
                                        testing.Business.RolesRecord rec = new testing.Business.RolesRecord();
                                                // Only non-empty text boxes are parsed into the
                                                // record, so an untouched field stays unset instead
                                                // of being parsed from an empty string.
                                                if (recControl.Role.Text != "") {
                        rec.Parse(recControl.Role.Text, BaseRolesTable.Role);
                }
                        if (recControl.UserId1.Text != "") {
                        rec.Parse(recControl.UserId1.Text, BaseRolesTable.UserId0);
                }
                                        newRecordList.Add(rec);
                                }
                        }
                }

                // Add any new record to the list.
                for (int i = 1; i <= this.AddNewRecord; i++) {
                        // Each blank record is inserted at position 0, so requested rows appear
                        // above the carried-over new rows.
                        newRecordList.Insert(0, new testing.Business.RolesRecord());
                }
                // The request is consumed here, so the next reload does not add the same blank
                // rows again.
                this.AddNewRecord = 0;

                // Add the new records from the new record list to the data source.
                if (newRecordList.Count > 0) {
                        // Relies on DataSource already holding an array, which LoadData assigns in
                        // every branch before calling this method.
                        ArrayList finalList = new ArrayList(this.DataSource);
                        finalList.InsertRange(0, newRecordList);

                                this.DataSource = (RolesRecord[])(finalList.ToArray(Type.GetType("testing.Business.RolesRecord")));
                        }
        }

        /// <summary>
        /// Queues a row for deletion by SaveData in the form "[id1],[id2]". New rows have no
        /// database record and are not added. The same id can be appended twice.
        /// </summary>
        public void AddToDeletedRecordIds(RolesTableControlRow rec) {
                if (rec.IsNewRecord) {
                        return;
                }

                if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0) {
                        this.DeletedRecordIds += ",";
                }

                this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
        }

        private bool InDeletedRecordIds(RolesTableControlRow rec) {
                // A null or empty list means no row is pending deletion.
                if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0) {
                        return false;
                }

                // The square brackets keep one id from matching inside another. Example: "[1]" is
                // not found in "[12]".
                return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
        }

        /// <summary>
        /// Holds the pending-deletion list. It is kept across postbacks in view state and written
        /// to session by SaveControlsToSession.
        /// </summary>
        private string _DeletedRecordIds;
        public string DeletedRecordIds {
                get {
                        return _DeletedRecordIds;
                }
                set {
                        _DeletedRecordIds = value;
                }
        }

        // Fill the RoleFilter list.
        protected virtual void PopulateRoleFilter(string selectedValue, int maxItems) {

                // Lists Role values from the whole table (an empty where clause), sorted
                // ascending, up to maxItems of them.
                WhereClause wc = new WhereClause();
                OrderBy orderBy = new OrderBy(false, true);
                orderBy.Add(BaseRolesTable.Role, OrderByItem.OrderDir.Asc);
                string[] values = BaseRolesTable.GetValues(BaseRolesTable.Role, wc, orderBy, maxItems);

                this.RoleFilter.Items.Clear();

                foreach (string itemValue in values) {
                        string formattedValue;

                        // Boolean columns show the raw value. Other values go through the column's
                        // Format, while the raw value stays as the item value used for filtering.
                        if (BaseRolesTable.Role.IsColumnValueTypeBoolean()) {
                                formattedValue = itemValue;
                        } else {
                                formattedValue = BaseRolesTable.Role.Format(itemValue);
                        }
                        ListItem item = new ListItem(formattedValue, itemValue);
                        this.RoleFilter.Items.Add(item);
                }


                // The selection is applied before the "All" item is inserted, so it can only match
                // a real Role value.
                BaseClasses.Utils.MiscUtils.SetSelectedValue(this.RoleFilter, selectedValue);

                // The "All" entry goes at the top with value "--ANY--" and is added after every
                // rebuild because Items.Clear removes it.
                this.RoleFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "testing"), "--ANY--"));
        }

        // Fill the UserIDFilter list.
        protected virtual void PopulateUserIDFilter(string selectedValue, int maxItems) {

                // Loads up to maxItems users ordered by last name. Each item's value is the user
                // id and its text is the formatted last name.
                WhereClause wc = new WhereClause();
                OrderBy orderBy = new OrderBy(false, true);
                orderBy.Add(BaseUsersTable.LastName, OrderByItem.OrderDir.Asc);
                string noValueFormat = Page.GetResourceValue("Txt:Other", "testing");

                this.UserIDFilter.Items.Clear();

                foreach (UsersRecord itemValue in BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems)) {
                        string fkValue = null;
                        string fkDisplayText = noValueFormat;
                        // A user whose UserId0 is not specified gets a null value and the
                        // localized "Other" text.
                        if (itemValue.UserId0Specified) {
                                fkValue = itemValue.UserId0.ToString();
                                fkDisplayText = itemValue.Format(BaseUsersTable.LastName);
                        }
                        ListItem item = new ListItem(fkDisplayText, fkValue);
                        // ListItem equality compares both text and value, so only an exact repeat
                        // is skipped. Two users with the same last name but different ids are both
                        // listed.
                        if (this.UserIDFilter.Items.IndexOf(item) < 0) {
                                this.UserIDFilter.Items.Add(item);
                        }
                }

                BaseClasses.Utils.MiscUtils.SetSelectedValue(this.UserIDFilter, selectedValue);

                this.UserIDFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "testing"), "--ANY--"));
        }

        // Create WHERE clause for the filter RoleFilter.
        // This Where clause will be used when retrieving the list of values that
        // should be displayed for the filter RoleFilter
        public virtual WhereClause CreateWhereClause_RoleFilter() {
                // Builds the clause for the RoleFilter values, leaving out the role filter itself
                // and applying only the search text and the user filter. Like CreateWhereClause,
                // it strips "..." markers from the search box and writes the cleaned text back
                // into it.
                WhereClause wc = new WhereClause();
                // Compose the WHERE clause consiting of:
                // 1. Static clause defined at design time.
                // 2. User selected search criteria.

                // ---------------------------------------------------
                if (MiscUtils.IsValueSelected(this.RolesSearchArea)) {
                        if (this.RolesSearchArea.Text.StartsWith("...")) {
                                this.RolesSearchArea.Text = this.RolesSearchArea.Text.Substring(3, (this.RolesSearchArea.Text.Length - 3));
                        }
                        if (this.RolesSearchArea.Text.EndsWith("...")) {
                                this.RolesSearchArea.Text = this.RolesSearchArea.Text.Substring(0, (this.RolesSearchArea.Text.Length - 3));
                        }
                        if (MiscUtils.IsValueSelected(this.RolesSearchArea)) {
                                WhereClause searchWhereClause = new WhereClause();

                                searchWhereClause.iOR(BaseRolesTable.Role, BaseClasses.Data.BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.RolesSearchArea, this.GetFromSession(this.RolesSearchArea)), true, false);
                                wc.iAND(searchWhereClause);
                        }
                }

                // ---------------------------------------
                if (MiscUtils.IsValueSelected(this.UserIDFilter)) {
                        wc.iAND(BaseRolesTable.UserId0, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.UserIDFilter, this.GetFromSession(this.UserIDFilter)), false, false);
                }
                return wc;
        }

        // Create WHERE clause for the filter RolesSearchArea.
        // This Where clause will be used when retrieving the list of values that
        // should be displayed for the filter RolesSearchArea
        public virtual WhereClause CreateWhereClause_RolesSearchArea() {

                // Builds the clause for the search box's values from the two drop-down filters
                // only, leaving out the search text itself.
                WhereClause wc = new WhereClause();
                // Compose the WHERE clause consiting of:
                // 1. Static clause defined at design time.
                // 2. User selected search criteria.

                // ---------------------------------------
                if (MiscUtils.IsValueSelected(this.RoleFilter)) {
                        wc.iAND(BaseRolesTable.Role, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.RoleFilter, this.GetFromSession(this.RoleFilter)), false, false);
                }

                // ---------------------------------------
                if (MiscUtils.IsValueSelected(this.UserIDFilter)) {
                        wc.iAND(BaseRolesTable.UserId0, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.UserIDFilter, this.GetFromSession(this.UserIDFilter)), false, false);
                }
                return wc;
        }

        // Create WHERE clause for the filter UserIDFilter.
        // This Where clause will be used when retrieving the list of values that
        // should be displayed for the filter UserIDFilter
        public virtual WhereClause CreateWhereClause_UserIDFilter() {

                // Builds the clause for the user filter's values from the role filter and the
                // search text, leaving out the user filter itself.
                WhereClause wc = new WhereClause();
                // Compose the WHERE clause consiting of:
                // 1. Static clause defined at design time.
                // 2. User selected search criteria.

                // ---------------------------------------
                if (MiscUtils.IsValueSelected(this.RoleFilter)) {
                        wc.iAND(BaseRolesTable.Role, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.RoleFilter, this.GetFromSession(this.RoleFilter)), false, false);
                }

                // ---------------------------------------
                if (MiscUtils.IsValueSelected(this.RolesSearchArea)) {
                        if (this.RolesSearchArea.Text.StartsWith("...")) {
                                this.RolesSearchArea.Text = this.RolesSearchArea.Text.Substring(3, (this.RolesSearchArea.Text.Length - 3));
                        }
                        if (this.RolesSearchArea.Text.EndsWith("...")) {
                                this.RolesSearchArea.Text = this.RolesSearchArea.Text.Substring(0, (this.RolesSearchArea.Text.Length - 3));
                        }
                        if (MiscUtils.IsValueSelected(this.RolesSearchArea)) {
                                WhereClause searchWhereClause = new WhereClause();

                                searchWhereClause.iOR(BaseRolesTable.Role, BaseClasses.Data.BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.RolesSearchArea, this.GetFromSession(this.RolesSearchArea)), true, false);
                                wc.iAND(searchWhereClause);
                        }
                }
                return wc;
        }

        #endregion

        /// <summary>
        /// Runs after all postback event handlers, so the flags they set are final. Data is
        /// reloaded and rebound only when no handler reported an error and the request is a page
        /// refresh or a handler set DataChanged or ResetData. A load error is shown as a script
        /// alert, not thrown. EndTransaction in the finally block closes the transaction in both
        /// cases.
        /// </summary>
        private void Control_PreRender(object sender, System.EventArgs e) {
                try {
                        DbUtils.StartTransaction();

                        if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
                                this.LoadData();
                                this.DataBind();
                        }
                } catch (Exception ex) {
                        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                } finally {
                        DbUtils.EndTransaction();
                }
        }

        #region "Methods"

        /// <summary>
        /// Writes the filter values, search text, sort order (as XML), page index, page size and
        /// pending deletions to session. Control_Init reads them back on the first load after a
        /// redirect, using the same keys. The sort order is skipped when it is null.
        /// </summary>
        protected override void SaveControlsToSession()
        {
            // Call the base methods.
            base.SaveControlsToSession();

            // Save filter controls to values.
            this.SaveToSession(this.RoleFilter, this.RoleFilter.SelectedValue);
            this.SaveToSession(this.RolesSearchArea, this.RolesSearchArea.Text);
            this.SaveToSession(this.UserIDFilter, this.UserIDFilter.SelectedValue);

            // Save table control properties to the session.
            if (this.CurrentSortOrder != null) {
                this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
            }
            this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
            this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
            this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
        }

        //To save controls state in session during ajax calls
        protected void SaveControlsToSession_Ajax()
        {
            // Save filter controls to values.
            this.SaveToSession("RoleFilter_Ajax", this.RoleFilter.SelectedValue);
            // Saved on every Load, so the autocomplete request sees the latest filter values even
            // after an ajax update.
            this.SaveToSession("RolesSearchArea_Ajax", this.RolesSearchArea.Text);
            this.SaveToSession("UserIDFilter_Ajax", this.UserIDFilter.SelectedValue);

            // Stores the page's app-relative path under "AppRelatvieVirtualPath".
            // CreateWhereClause's autocomplete overload adds this value to its session keys.
            HttpContext.Current.Session["AppRelatvieVirtualPath"] = this.Page.AppRelativeVirtualPath;
        }

        /// <summary>
        /// Removes controls from the session.
        /// </summary>
        ///
        /// <remarks>
        /// Since the values are written to the session directly from the server
        /// control, the viewstate of the server control will not be updated.  To
        /// keep the viewstate in sync, the SaveControlsToValues method should be called at the
        /// end of the page load operation to re-sync the viewstate... or at least
        /// those controls on which SaveControlsToSession was called.
        /// </remarks>
        protected override void ClearControlsFromSession()
        {

            // Removes the same entries that SaveControlsToSession writes, using the same keys.
            // Control_Init calls this once it has restored the values.
            base.ClearControlsFromSession();
            // Clear filter controls values from the session.
            this.RemoveFromSession(this.RoleFilter);
            this.RemoveFromSession(this.RolesSearchArea);
            this.RemoveFromSession(this.UserIDFilter);

            // Clear table properties from the session.
            this.RemoveFromSession(this, "Order_By");
            this.RemoveFromSession(this, "Page_Index");
            this.RemoveFromSession(this, "Page_Size");
            this.RemoveFromSession(this, "DeletedRecordIds");
        }

        /// <summary>
        /// Loads the control state from the ViewState object.
        /// </summary>
        ///
        /// <remarks>
        /// Don't forget to call the base class method.
        /// </remarks>
        protected override void LoadViewState(object savedState)
        {
            // base.LoadViewState must run first so that ViewState holds the saved values. This
            // runs after Init on postbacks, so the sort order, page index and page size here
            // replace the values Control_Init read from session.
            base.LoadViewState(savedState);

            // Load view state for pagination control.
            string orderByStr = (string)ViewState["RolesTableControl_OrderBy"];
            // A missing or empty sort string gives a fresh OrderBy, so CurrentSortOrder is always
            // set before the sort handlers call Find on it.
            if (orderByStr != null && orderByStr.Length > 0)
            {
                this.CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
            }
            else
            {
                this.CurrentSortOrder = new OrderBy(true, true);
            }

            // Page index and size are stored as boxed ints by SaveViewState and are unboxed here
            // only when present.
            if (ViewState["Page_Index"] != null)
                this.PageIndex = (int)ViewState["Page_Index"];

            if (ViewState["Page_Size"] != null)
                this.PageSize = (int)ViewState["Page_Size"];

                // Load view state for deleted records list
                this.DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
        }

        /// <summary>
        /// Returns the object that represents the state of
        /// the user control.
        /// </summary>
        ///
        /// <remarks>
        /// This method basically stores the state of any variables
        /// that need to be stored between round-trips to the server.
        /// </remarks>
        protected override object SaveViewState()
        {

            // Save pagination state to view state.
            if ((this.CurrentSortOrder != null)) {
                // Set before base.SaveViewState so that these values are part of the state it
                // serializes. The sort order is stored as XML.
                ViewState["RolesTableControl_OrderBy"] = CurrentSortOrder.ToXmlString();
            }
            ViewState["Page_Index"] = this.PageIndex;
            ViewState["Page_Size"] = this.PageSize;
            ViewState["DeletedRecordIds"] = this.DeletedRecordIds;

            return (base.SaveViewState());
        }

        #region "Handlers for pagination events"

        /// <summary>
        /// Goes to the first page. The reload in PreRender uses the new index.
        /// </summary>
        public virtual void RolesPagination_FirstPage_Click(Object sender, ImageClickEventArgs args) {
                try {
                        this.PageIndex = 0;

                        this.DataChanged = true;
                } catch (Exception ex) {
                        this.Page.ErrorOnPage = true;

                        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                } finally {
                }
        }

        /// <summary>
        /// Only sets DisplayLastPage. The last index is known only after LoadData counts the
        /// records, and LoadData then sets PageIndex to TotalPages-1.
        /// </summary>
        public virtual void RolesPagination_LastPage_Click(Object sender, ImageClickEventArgs args) {
                try {
                        this.DisplayLastPage = true;

                        this.DataChanged = true;
                } catch (Exception ex) {
                        this.Page.ErrorOnPage = true;

                        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                } finally {
                }
        }

        /// <summary>
        /// Increments without a bound check. LoadData clamps the value. Example: on the last of 3
        /// pages, index 2 becomes 3 and is clamped back to 2.
        /// </summary>
        public virtual void RolesPagination_NextPage_Click(Object sender, ImageClickEventArgs args) {
                try {
                        this.PageIndex += 1;

                        this.DataChanged = true;
                } catch (Exception ex) {
                        this.Page.ErrorOnPage = true;

                        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                } finally {
                }
        }

        /// <summary>
        /// Reads the page size and the one-based page number typed into the pager. Example: "2"
        /// gives PageIndex 1. Non-numeric text makes Convert.ToInt32 throw. The catch block sets
        /// ErrorOnPage, so PreRender skips the reload.
        /// </summary>
        public virtual void RolesPagination_PageSizeButton_Click(Object sender, EventArgs args) {
                try {
                        this.DataChanged = true;

                        this.PageSize = System.Convert.ToInt32(this.RolesPagination.PageSize.Text);
                        this.PageIndex = (System.Convert.ToInt32(this.RolesPagination.CurrentPage.Text) - 1);
                } catch (Exception ex) {
                        this.Page.ErrorOnPage = true;

                        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                } finally {
                }
        }

        /// <summary>
        /// Already on the first page, nothing changes and DataChanged stays false, so this click
        /// alone causes no reload.
        /// </summary>
        public virtual void RolesPagination_PreviousPage_Click(Object sender, ImageClickEventArgs args) {
                try {
                        if (this.PageIndex > 0) {
                                this.PageIndex -= 1;

                                this.DataChanged = true;
                        }
                } catch (Exception ex) {
                        this.Page.ErrorOnPage = true;

                        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                } finally {
                }
        }

        #endregion

        #region "Handlers for sorting events"

        /// <summary>
        /// Clicking the column that is already sorted flips its direction. Any other click replaces
        /// the whole sort with Role ascending. Example: two clicks on this header go ascending,
        /// then descending. The page index is left unchanged.
        /// </summary>
        public virtual void RoleLabel1_Click(Object sender, EventArgs args) {

                // If sorting is set to something, then change it to ascending order.
                OrderByItem sd = this.CurrentSortOrder.Find(BaseRolesTable.Role);
                if ((sd != null)) {
                        sd.Reverse();
                } else {
                        this.CurrentSortOrder.Reset();
                        this.CurrentSortOrder.Add(BaseRolesTable.Role, OrderByItem.OrderDir.Asc);
                }

                // Just reset the current page index back to 0 and clear start value
                // to redisplay table from the top.
                this.DataChanged = true;
        }

        /// <summary>
        /// Same toggle logic as the Role header, applied to the user id column.
        /// </summary>
        public virtual void UserIDLabel1_Click(Object sender, EventArgs args) {

                // If sorting is set to something, then change it to ascending order.
                OrderByItem sd = this.CurrentSortOrder.Find(BaseRolesTable.UserId0);
                if ((sd != null)) {
                        sd.Reverse();
                } else {
                        this.CurrentSortOrder.Reset();
                        this.CurrentSortOrder.Add(BaseRolesTable.UserId0, OrderByItem.OrderDir.Asc);
                }

                // Just reset the current page index back to 0 and clear start value
                // to redisplay table from the top.
                this.DataChanged = true;
        }

        #endregion

        #region "Handlers for RolesCopy button"


        public virtual void RolesCopyButton_Click(Object sender, ImageClickEventArgs args) {
                // "{PK}" in the URL is replaced from the first checked row through
                // ModifyRedirectUrl. With no row checked, that call throws, the transaction is
                // rolled back, an alert is shown and shouldEndResponse stays false, so there is no
                // redirect.
                string navigateUrl = "../Roles/AddRolesPage.aspx?Roles={PK}";
                bool shouldEndResponse = true;
                string onOkScript = null;
                string onCancelScript = onOkScript;
                try {
                        DbUtils.StartTransaction();
                        navigateUrl = ModifyRedirectUrl(navigateUrl, "", false);
                        navigateUrl = Page.ModifyRedirectUrl(navigateUrl, "", false);
                        this.Page.CommitTransaction(sender);
                } catch (Exception ex) {
                        this.Page.RollBackTransaction(sender);
                        shouldEndResponse = false;
                        this.Page.ErrorOnPage = true;

                        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                } finally {
                        DbUtils.EndTransaction();
                }
                // The redirect happens after the finally block, so the transaction is closed
                // first. ShouldSaveControlsToSession is set so that the grid's filter and paging
                // state can be restored when the user returns.
                if(shouldEndResponse) {
                        Page.ShouldSaveControlsToSession = true;
                        Response.Redirect(navigateUrl);
                } else if (onCancelScript != null && !shouldEndResponse){
                        Page.ShouldSaveControlsToSession = true;
                        Page.CloseWindow(true);
                }


        }

        #endregion

        #region "Handlers for RolesDelete button"


        public virtual void RolesDeleteButton_Click(Object sender, ImageClickEventArgs args) {
                // Deletes the checked rows immediately (deferDeletion false) inside a transaction.
                // DeleteSelectedRecords throws when no row is checked, and the catch block rolls
                // back and shows the message.
                try {
                        DbUtils.StartTransaction();
                        // A page refresh resubmits the previous post, so the delete is skipped to
                        // avoid repeating it on the same selection.
                        if (!this.Page.IsPageRefresh) {
                                this.DeleteSelectedRecords(false);
                        }
                        this.Page.CommitTransaction(sender);
                } catch (Exception ex) {
                        this.Page.RollBackTransaction(sender);
                        this.Page.ErrorOnPage = true;

                        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                } finally {
                        DbUtils.EndTransaction();
                }

        }

        #endregion

        #region "Handlers for RolesEdit button"


        public virtual void RolesEditButton_Click(Object sender, ImageClickEventArgs args) {
                // Same flow as the copy button, but the redirect goes to the edit page with the
                // first checked row's key in place of "{PK}".
                string navigateUrl = "../Roles/EditRolesPage.aspx?Roles={PK}";
                bool shouldEndResponse = true;
                string onOkScript = null;
                string onCancelScript = onOkScript;
                try {
                        DbUtils.StartTransaction();
                        navigateUrl = ModifyRedirectUrl(navigateUrl, "", false);
                        navigateUrl = Page.ModifyRedirectUrl(navigateUrl, "", false);
                        this.Page.CommitTransaction(sender);
                } catch (Exception ex) {
                        this.Page.RollBackTransaction(sender);
                        shouldEndResponse = false;
                        this.Page.ErrorOnPage = true;

                        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                } finally {
                        DbUtils.EndTransaction();
                }
                if(shouldEndResponse) {
                        Page.ShouldSaveControlsToSession = true;
                        Response.Redirect(navigateUrl);
                } else if (onCancelScript != null && !shouldEndResponse){
                        Page.ShouldSaveControlsToSession = true;
                        Page.CloseWindow(true);
                }


        }

        #endregion

        #region "Handlers for RolesExport button"

        public virtual void RolesExportButton_Click(Object sender, ImageClickEventArgs args) {
                // Exports the records that match the grid's current filters and sort order. Only
                // the where clause and order are passed, not the page index or size. The CSV is
                // written directly to Response.
                try {
                        DbUtils.StartTransaction();

                        WhereClause wc = this.CreateWhereClause();
                        OrderBy orderBy = null;
                        orderBy = this.CreateOrderBy();

                        BaseColumn[] exportColumns = { BaseRolesTable.Role, BaseRolesTable.UserId0, null };
                        // The column list names Role and UserId0 for the export.
                        ExportData exportD = new ExportData(RolesTable.Instance, wc, orderBy, exportColumns);
                        exportD.ExportToCSV(Response);

                        this.Page.CommitTransaction(sender);
                } catch (Exception ex) {
                        Page.RollBackTransaction(sender);
                        this.Page.ErrorOnPage = true;
                        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                } finally {
                        BaseClasses.Utils.DbUtils.EndTransaction();
                }

        }

        #endregion

        #region "Handlers for RolesExportExcel button"

        public virtual void RolesExportExcelButton_Click(Object sender, ImageClickEventArgs args) {
                try {
                        DbUtils.StartTransaction();

                        WhereClause wc = this.CreateWhereClause();
                        OrderBy orderBy = null;
                        orderBy = this.CreateOrderBy();

                        // Builds the Excel export from the same filter and sort as the grid, with
                        // the Role and user id columns added in the "Default" format.
                        ExportData exportD = new ExportData(RolesTable.Instance, wc, orderBy);
                        exportD.AddColumn(new ExcelColumn(BaseRolesTable.Role, "Default"));
                        exportD.AddColumn(new ExcelColumn(BaseRolesTable.UserId0, "Default"));
                        exportD.ExportToExcel(Response);

                this.Page.CommitTransaction(sender);
                } catch (Exception ex) {
                        Page.RollBackTransaction(sender);
                        this.Page.ErrorOnPage = true;
                        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                } finally {
                        BaseClasses.Utils.DbUtils.EndTransaction();
                }

        }

        #endregion

        #region "Handlers for RolesImport button"

        public virtual void RolesImportButton_Click(Object sender, ImageClickEventArgs args) {
                // Opens the import page in a 700×500 popup instead of redirecting. The URL passes
                // through EncryptUrlParameter first. The window is centered from screen size.
                // Example: availHeight 900 gives top (900-500)/2 = 200.
                String navigateUrl = "../Shared/SelectFileToImport.aspx?TableName=Roles";
                try {
                        DbUtils.StartTransaction();
                        String script = "window.open('" + this.Page.EncryptUrlParameter(navigateUrl) + "','importWindow', 'width=700, height=500,top=' +(screen.availHeight-500)/2 + ',left=' + (screen.availWidth-700)/2+ ', resizable=yes, scrollbars=yes,modal=yes');";
                        // Registered through ScriptManager, so the script also runs after a
                        // partial postback inside the update panel.
                        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "OpenPopup", script, true);
                        this.Page.CommitTransaction(sender);
                } catch (Exception ex) {
                        Page.RollBackTransaction(sender);
                        this.Page.ErrorOnPage = true;

                        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                } finally {
                        DbUtils.EndTransaction();
                }
        }

        #endregion

        #region "Handlers for RolesNew button"


        public virtual void RolesNewButton_Click(Object sender, ImageClickEventArgs args) {
                // The URL has no "{...}" parameter, so ModifyRedirectUrl does not throw when no
                // row is checked, and a new record can be added without a selection.
                string navigateUrl = "../Roles/AddRolesPage.aspx";
                bool shouldEndResponse = true;
                string onOkScript = null;
                string onCancelScript = onOkScript;
                try {
                        DbUtils.StartTransaction();
                        navigateUrl = ModifyRedirectUrl(navigateUrl, "", false);
                        navigateUrl = Page.ModifyRedirectUrl(navigateUrl, "", false);
                        this.Page.CommitTransaction(sender);
                } catch (Exception ex) {
                        this.Page.RollBackTransaction(sender);
                        shouldEndResponse = false;
                        this.Page.ErrorOnPage = true;

                        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                } finally {
                        DbUtils.EndTransaction();
                }
                if(shouldEndResponse) {
                        Page.ShouldSaveControlsToSession = true;
                        Response.Redirect(navigateUrl);
                } else if (onCancelScript != null && !shouldEndResponse){
                        Page.ShouldSaveControlsToSession = true;
                        Page.CloseWindow(true);
                }


        }

        #endregion

        #region "Handlers for RolesPDF button"

        public virtual void RolesPDFButton_Click(Object sender, ImageClickEventArgs args) {
                try {
                        DbUtils.StartTransaction();

                        PDFReport rep = new PDFReport();
                        // The report layout is read from a file named after the page and button,
                        // resolved through Server.MapPath.
                        rep.SpecificReportFileName = Server.MapPath("ShowRolesTablePage." + "RolesPDFButton" + ".report");

                        rep.Title = "Roles";
                        rep.AddColumn(BaseRolesTable.Role.Name, ReportTools.Shared.ReportEnum.Align.NotSet, "${RolesTable.Role.Name}", ReportEnum.Align.NotSet, 20);
                        rep.AddColumn(BaseRolesTable.UserId0.Name, ReportTools.Shared.ReportEnum.Align.NotSet, "${RolesTable.UserId0.Name}", ReportEnum.Align.NotSet, 20);
                        WhereClause wc = this.CreateWhereClause();
                        OrderBy orderBy = this.CreateOrderBy();
                        // Records are read in pages of 1000 using the grid's filter and sort
                        // order. The loop stops once as many records as the initial count have
                        // been written. Example: 2500 matches are read as pages 0, 1 and 2 holding
                        // 1000, 1000 and 500 records.
                        int recordNumber = 1000;
                        int pageNumber = 0;

                        int itemsCount = 0;
                        int totalItems = BaseRolesTable.GetRecordCount(wc);

                        rep.Page = this.Page.GetResourceValue("Txt:Page", "testing");
                        rep.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);
                        BaseRolesTable.GetColumnList();
                        RolesRecord[] recordList = null;
                        do {
                                recordList = BaseRolesTable.GetRecords(wc, orderBy, pageNumber, recordNumber);
                                if (recordList != null && recordList.Length>0) {
                                        // Rows are written only when the where clause allows the
                                        // query. RunQuery false also ends the loop.
                                        if (wc.RunQuery) {
                                                foreach (RolesRecord itemx in recordList) {
                                                rep.AddData("${RolesTable.Role.Name}", itemx.Format(BaseRolesTable.Role), ReportTools.Shared.ReportEnum.Align.NotSet, 100);
                                                rep.AddData("${RolesTable.UserId0.Name}", itemx.Format(BaseRolesTable.UserId0), ReportTools.Shared.ReportEnum.Align.NotSet);
                                                        rep.WriteRow();
                                                }
                                                ++pageNumber;
                                                itemsCount +=recordList.Length;
                                        }
                                }
                        } while (recordList!=null && (itemsCount < totalItems && wc.RunQuery));
                        rep.Close();
                        // The finished PDF bytes are sent as an attachment named from the report
                        // title, which gives "Roles.pdf".
                        BaseClasses.Utils.NetUtils.WriteResponseBinaryAttachment(Response, rep.Title + ".pdf", rep.ReportInByteArray, 0, true);
                        this.Page.CommitTransaction(sender);
                } catch (Exception ex) {
                        Page.RollBackTransaction(sender);
                        this.Page.ErrorOnPage = true;
                        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                } finally {
                        BaseClasses.Utils.DbUtils.EndTransaction();
                }

        }

        #endregion

        #region "Handlers for RolesRefresh button"

        public virtual void RolesRefreshButton_Click(Object sender, ImageClickEventArgs args) {
                // The table control is located on the page by its id, and ResetData is set on it.
                // Its PreRender then reloads from the database, and any unsaved new rows are
                // discarded.
                try {
                        ((RolesTableControl)(Page.FindControlRecursively("RolesTableControl"))).ResetData = true;
                } catch (Exception ex) {
                        this.Page.ErrorOnPage = true;

                        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
        }

        #endregion

        #region "Handlers for RolesReset button"

        public virtual void RolesResetButton_Click(Object sender, ImageClickEventArgs args) {
                try {

                        // Clears both filters and the search text. The page index is left
                        // unchanged, and LoadData clamps it if fewer pages remain.
                        this.RoleFilter.ClearSelection();
                        this.UserIDFilter.ClearSelection();
                        this.RolesSearchArea.Text = "";

                        // The sort is cleared, then replaced by the order saved in session if
                        // there is one, otherwise by a fresh OrderBy.
                        this.CurrentSortOrder.Reset();
                        if (this.InSession(this, "Order_By")) {
                                this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
                        } else {
                                this.CurrentSortOrder = new OrderBy(true, true);
                        }

                        this.DataChanged = true;
                } catch (Exception ex) {
                        this.Page.ErrorOnPage = true;

                        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
        }

        #endregion

        #region "Handlers for RolesWord button"

        public virtual void RolesWordButton_Click(Object sender, ImageClickEventArgs args) {
                try {
                        DbUtils.StartTransaction();

                    WordReport rep = new WordReport();
                        // Same paged reading as the PDF export: 1000 records per page with the
                        // grid's filter and sort order. The document is then saved and sent as
                        // "Roles.doc".
                        rep.SpecificReportFileName = Server.MapPath("ShowRolesTablePage." + "RolesWordButton" + ".report");
                        rep.Title = "Roles";
                        rep.AddColumn(BaseRolesTable.Role.Name, ReportTools.Shared.ReportEnum.Align.NotSet, "${RolesTable.Role.Name}", ReportEnum.Align.NotSet, 20);
                        rep.AddColumn(BaseRolesTable.UserId0.Name, ReportTools.Shared.ReportEnum.Align.NotSet, "${RolesTable.UserId0.Name}", ReportEnum.Align.NotSet, 20);
                        WhereClause wc = this.CreateWhereClause();
                        OrderBy orderBy = this.CreateOrderBy();
                        int recordNumber = 1000;
                        int pageNumber = 0;

                        int itemsCount = 0;
                        int totalItems = BaseRolesTable.GetRecordCount(wc);

                        rep.Page = this.Page.GetResourceValue("Txt:Page", "testing");
                        rep.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);
                        BaseRolesTable.GetColumnList();
                        RolesRecord[] recordList = null;
                        do {
                                recordList = BaseRolesTable.GetRecords(wc, orderBy, pageNumber, recordNumber);
                                if (recordList != null && recordList.Length>0) {
                                        if (wc.RunQuery) {
                                                foreach (RolesRecord itemx in recordList) {
                                                rep.AddData("${RolesTable.Role.Name}", itemx.Format(BaseRolesTable.Role), ReportTools.Shared.ReportEnum.Align.NotSet, 100);
                                                rep.AddData("${RolesTable.UserId0.Name}", itemx.Format(BaseRolesTable.UserId0), ReportTools.Shared.ReportEnum.Align.NotSet);
                                                        rep.WriteRow();
                                                }
                                                ++pageNumber;
                                                itemsCount +=recordList.Length;
                                        }
                                }
                        } while (recordList!=null && (itemsCount < totalItems && wc.RunQuery));
                        rep.save();         
                            BaseClasses.Utils.NetUtils.WriteResponseBinaryAttachment(Response, rep.Title + ".doc", rep.ReportInByteArray, 0, true);

                        this.Page.CommitTransaction(sender);

                } catch (Exception ex) {
                        Page.RollBackTransaction(sender);
                        this.Page.ErrorOnPage = true;
                        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                } finally {
                        BaseClasses.Utils.DbUtils.EndTransaction();
                }

        }

        #endregion

        #region "Handlers for RolesSearch button"

        public virtual void RolesSearchButton_Click(Object sender, EventArgs args) {
                try {

                        // Only marks the data as changed. The search text is read from the text
                        // box by CreateWhereClause during PreRender.
                        this.DataChanged = true;

                } catch (Exception ex) {
                        this.Page.ErrorOnPage = true;

                        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
        }

        

        #endregion

        #region "Handlers for Filter events"

        protected virtual void RoleFilter_SelectedIndexChanged(Object sender, System.EventArgs args) {
                // The new selection is applied when PreRender reloads. The page index is kept and
                // clamped by LoadData if needed.
                this.DataChanged = true;
        }

        protected virtual void UserIDFilter_SelectedIndexChanged(Object sender, System.EventArgs args) {
                this.DataChanged = true;
        }

        #endregion

        #endregion

        #region "Helper properties"

        /// <summary>
        /// The number of rows per page. It is read from session in Init, from view state on
        /// postbacks, or from the pager's text box.
        /// </summary>
        public int PageSize {
                get {
                        return _PageSize;
                }
                set {
                        this._PageSize = value;
                }
        }
        private int _PageSize;

        /// <summary>
        /// The zero-based page being shown. Handlers may set it out of range, and LoadData clamps
        /// it to 0 through TotalPages-1.
        /// </summary>
        public int PageIndex {
                get {
                        return this._PageIndex;
                }
                set {
                        this._PageIndex = value;
                }
        }
        private int _PageIndex;

        public int TotalRecords {
                get {
                        return this._TotalRecords;
                }
                set {
                        // TotalPages is recomputed here by rounding up. Example: 23 records at 10
                        // per page give 3, 20 give 2, and 0 give 0. If PageSize is 0 or negative,
                        // TotalPages keeps its old value, which also avoids dividing by zero.
                        if (this.PageSize > 0) {
                                this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
            }
                        this._TotalRecords = value;
                }
        }
        private int _TotalRecords;

        public int TotalPages {
                get {
                        return this._TotalPages;
                }
                set {
                        this._TotalPages = value;
                }
        }
        private int _TotalPages;

        /// <summary>
        /// Set by the Last button. LoadData then moves PageIndex to the last page once the count is
        /// known.
        /// </summary>
        public bool DisplayLastPage {
                get {
                        return this._DisplayLastPage;
                }
                set {
                        this._DisplayLastPage = value;
                }
        }
        private bool _DisplayLastPage;

        /// <summary>
        /// Set by event handlers. Control_PreRender reads it to decide whether to reload and
        /// rebind.
        /// </summary>
        public bool DataChanged {
                get {
                        return this._DataChanged;
                }
                set {
                        this._DataChanged = value;
                }
        }
        private bool _DataChanged;

        /// <summary>
        /// Forces a reload in PreRender. AddNewRecords also checks it and stops carrying over new
        /// rows that are not yet saved.
        /// </summary>
        public bool ResetData {
                get {
                        return this._ResetData;
                }
                set {
                        this._ResetData = value;
                }
        }
        private bool _ResetData;

        /// <summary>
        /// The number of blank rows to add at the top on the next reload. AddNewRecords sets it
        /// back to 0.
        /// </summary>
        public int AddNewRecord {
                get {
                        return this._AddNewRecord;
                }
                set {
                        this._AddNewRecord = value;
                }
        }
        private int _AddNewRecord;

        public OrderBy CurrentSortOrder {
                get {
                        return this._CurrentSortOrder;
                }
                set {
                        this._CurrentSortOrder = value;
                }
        }
        private OrderBy _CurrentSortOrder;

        /// <summary>
        /// The records currently bound. Their order must match the repeater items, because DataBind
        /// pairs them by position.
        /// </summary>
        public testing.Business.RolesRecord[] DataSource {
                get {
                        return this._DataSource;
                }
                set {
                        this._DataSource = value;
                }
        }
        private testing.Business.RolesRecord[] _DataSource;


        /// <summary>
        /// Each control property searches the control tree recursively by id on every access and
        /// casts the result. Repeated access in a loop repeats the search, and a control of a
        /// different type makes the cast throw.
        /// </summary>
        public System.Web.UI.WebControls.DropDownList RoleFilter {
                get {
                        return ((System.Web.UI.WebControls.DropDownList)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RoleFilter")));
                }
        }

        public System.Web.UI.WebControls.Literal RoleLabel {
                get {
                        return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RoleLabel")));
                }
        }

        public System.Web.UI.WebControls.LinkButton RoleLabel1 {
                get {
                        return ((System.Web.UI.WebControls.LinkButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RoleLabel1")));
                }
        }

        public System.Web.UI.WebControls.ImageButton RolesCopyButton {
                get {
                        return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesCopyButton")));
                }
        }

        public System.Web.UI.WebControls.ImageButton RolesDeleteButton {
                get {
                        return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesDeleteButton")));
                }
        }

        public System.Web.UI.WebControls.ImageButton RolesEditButton {
                get {
                        return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesEditButton")));
                }
        }

        public System.Web.UI.WebControls.ImageButton RolesExportButton {
                get {
                        return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesExportButton")));
                }
        }

        public System.Web.UI.WebControls.ImageButton RolesExportExcelButton {
                get {
                        return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesExportExcelButton")));
                }
        }

        public System.Web.UI.WebControls.ImageButton RolesImportButton {
                get {
                        return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesImportButton")));
                }
        }

        public System.Web.UI.WebControls.ImageButton RolesNewButton {
                get {
                        return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesNewButton")));
                }
        }

        public IPagination RolesPagination {
                get {
                        return ((IPagination)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesPagination")));
                }
        }

        public System.Web.UI.WebControls.ImageButton RolesPDFButton {
                get {
                        return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesPDFButton")));
                }
        }

        public System.Web.UI.WebControls.ImageButton RolesRefreshButton {
                get {
                        return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesRefreshButton")));
                }
        }

        public System.Web.UI.WebControls.ImageButton RolesResetButton {
                get {
                        return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesResetButton")));
                }
        }

        public System.Web.UI.WebControls.TextBox RolesSearchArea {
                get {
                        return ((System.Web.UI.WebControls.TextBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesSearchArea")));
                }
        }

        /// <summary>
        /// Returns the themed button wrapper. Its inner Button is the control that raises Click.
        /// </summary>
        public IThemeButton RolesSearchButton {
                get {
                        return ((IThemeButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesSearchButton")));
                }
        }

        public System.Web.UI.WebControls.Literal RolesTitle {
                get {
                        return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesTitle")));
                }
        }

        public System.Web.UI.WebControls.CheckBox RolesToggleAll {
                get {
                        return ((System.Web.UI.WebControls.CheckBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesToggleAll")));
                }
        }

        public System.Web.UI.WebControls.Label RolesTotalItems {
                get {
                        return ((System.Web.UI.WebControls.Label)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesTotalItems")));
                }
        }

        public System.Web.UI.WebControls.ImageButton RolesWordButton {
                get {
                        return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesWordButton")));
                }
        }

        public System.Web.UI.WebControls.DropDownList UserIDFilter {
                get {
                        return ((System.Web.UI.WebControls.DropDownList)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UserIDFilter")));
                }
        }

        public System.Web.UI.WebControls.Literal UserIDLabel {
                get {
                        return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UserIDLabel")));
                }
        }

        public System.Web.UI.WebControls.LinkButton UserIDLabel1 {
                get {
                        return ((System.Web.UI.WebControls.LinkButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UserIDLabel1")));
                }
        }

        #endregion

        #region "Helper functions"

        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            // Only URLs with parameters meant for this control are processed. The first checked
            // row supplies the values. With no row checked and a "{" in the URL, the method throws
            // the localized "no record selected" error, which the button handlers turn into an
            // alert. Otherwise the four-argument overload is called, possibly with a null record.
            bool needToProcess = AreAnyUrlParametersForMe(url, arg);
            if (needToProcess)
            {
                RolesTableControlRow recControl = this.GetSelectedRecordControl();
                if (recControl == null && url.IndexOf("{") >= 0)
                {
                    // No record is selected, and there are parameters on the URL, so they
                    // cannot be substituted with values -- therefore, throw an exception.
                    throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));
                }

                RolesRecord rec = null;
                if (recControl != null) {
                    rec = recControl.GetRecord();
                }

                    return ModifyRedirectUrl(url, arg, rec, bEncrypt);
            }
            return url;
        }

        /// <summary>
        /// Returns the zero-based position of the first checked row in repeater order, or -1 if
        /// none is checked. Hidden rows are counted too.
        /// </summary>
        public int GetSelectedRecordIndex()
        {
            int counter = 0;
            foreach (RolesTableControlRow recControl in this.GetRecordControls())
            {
                if (recControl.RolesRecordRowSelection.Checked)
                {
                    return counter;
                }
                counter += 1;
            }
            return -1;
        }

        public RolesTableControlRow GetSelectedRecordControl()
        {
            // Only the first checked row in repeater order is returned. Other checked rows are
            // ignored by the single-record redirects.
            RolesTableControlRow[] selectedList = this.GetSelectedRecordControls();
            if (selectedList.Length == 0)
            {
                // No record selected
                return null;
            }

            return selectedList[0];
        }


        public RolesTableControlRow[] GetSelectedRecordControls()
        {

            // Gathers every checked row in repeater order. The capacity of 25 is only an initial
            // size, and the list grows as needed.
            ArrayList selectedList = new ArrayList(25);
            foreach (RolesTableControlRow recControl in this.GetRecordControls())
            {
                if (recControl.RolesRecordRowSelection.Checked)
                {
                    selectedList.Add(recControl);
                }
            }

                // The type name string must match this row class's full name. Type.GetType returns
                // null for an unknown name, and ToArray then throws.
                return (RolesTableControlRow[])(selectedList.ToArray(Type.GetType("testing.UI.Controls.ShowRolesTablePage.RolesTableControlRow")));
            }

        public virtual void DeleteSelectedRecords(bool deferDeletion)
        {
            // Throws when nothing is checked. With deferDeletion, each row is hidden and
            // unchecked, and its id is queued for SaveData (new rows are only hidden). Without it,
            // each row is deleted at once and both reload flags are set, so PreRender reloads from
            // the database.
            RolesTableControlRow[] recList = this.GetSelectedRecordControls();
            if (recList.Length == 0)
            {
                // No record selected
                throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));
            }
            foreach (RolesTableControlRow recControl in recList)
            {
                if (deferDeletion)
                {
                    if (!recControl.IsNewRecord) {
                        this.AddToDeletedRecordIds(recControl);
                    }
                    recControl.Visible = false;

                    recControl.RolesRecordRowSelection.Checked = false;
                }
                else
                {
                    recControl.Delete();

                    this.DataChanged = true;
                    this.ResetData = true;
                }
            }
        }

        public RolesTableControlRow[] GetRecordControls()
        {
            ArrayList recList = new ArrayList();
            // Collects the row control of every repeater item in order, including hidden ones.
            // GetSelectedRecordControls, SaveData and LoadData all iterate this list.
            System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(FindControl("RolesTableControlRepeater"));

            foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
            {
                RolesTableControlRow recControl = (RolesTableControlRow)repItem.FindControl("RolesTableControlRow");

                recList.Add(recControl);
            }

                return (RolesTableControlRow[])(recList.ToArray(Type.GetType("testing.UI.Controls.ShowRolesTablePage.RolesTableControlRow")));
            }

        /// <summary>
        /// Hides the base Page property with a cast to BaseApplicationPage. Hosting the control on
        /// any other page type makes this cast throw.
        /// </summary>
        public BaseApplicationPage Page {
        get {
                return ((BaseApplicationPage)base.Page);
            }
        }
        #endregion

}

#endregion

}
