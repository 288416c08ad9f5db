/*
 * Shows the user records as a paged, sortable table with date-range, user-name and text-search
 * filters, plus export, report and navigation buttons. Control_Init wires the events and, on a
 * first request, restores the filters, sort and paging left in the session; LoadViewState then
 * supplies sort and paging on postbacks. Most handlers only change state and raise DataChanged or
 * ResetData, and Control_PreRender performs the one reload through LoadData and DataBind. Exports
 * and reports reuse CreateWhereClause and CreateOrderBy, while the two-argument CreateWhereClause
 * rebuilds the filters from session keys written in Control_Load to serve the search box
 * suggestions.
 */
#region "Imports"

using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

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

namespace buglog.UI.Controls.ShowUsersTablePage
{
  #region "Class BaseUsersTableControl"

/// <summary>
/// Table control of the user list. It keeps the paging, sort and filters (search box,
/// registration date range, user name). Handlers only set flags, and PreRender
/// does the loading.
/// </summary>
public class BaseUsersTableControl : BaseApplicationTableControl
{
        /// <summary>
        /// Hooks the control into three page life-cycle stages. Control_Init and Control_Load are
        /// protected virtual, so a subclass changes their behaviour by overriding them;
        /// Control_PreRender is private and cannot be overridden, so the load-on-flag rule it
        /// applies holds for every subclass.
        /// </summary>
        public BaseUsersTableControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        /// <summary>
        /// Runs during Init. Handlers must be attached here, before the postback events of this
        /// request are raised, or clicks on the pager, headers and toolbar would be lost for the
        /// current postback.
        /// </summary>
        protected virtual void Control_Init(System.Object sender, System.EventArgs e)
        {
            // Register the event handlers.
            this.UsersPagination.FirstPage.Click += new ImageClickEventHandler(this.UsersPagination_FirstPage_Click);
            this.UsersPagination.LastPage.Click += new ImageClickEventHandler(this.UsersPagination_LastPage_Click);
            this.UsersPagination.NextPage.Click += new ImageClickEventHandler(this.UsersPagination_NextPage_Click);
            this.UsersPagination.PageSizeButton.Click += new EventHandler(this.UsersPagination_PageSizeButton_Click);
            this.UsersPagination.PreviousPage.Click += new ImageClickEventHandler(this.UsersPagination_PreviousPage_Click);
            // Each sortable column header is a link button whose handler passes its own column to
            // SortBy.
            this.DataRegistrationLabel1.Click += new EventHandler(this.DataRegistrationLabel1_Click);
            this.UserNameLabel1.Click += new EventHandler(this.UserNameLabel1_Click);
            this.FirstNameLabel.Click += new EventHandler(this.FirstNameLabel_Click);
            this.LastNameLabel.Click += new EventHandler(this.LastNameLabel_Click);
            this.RoleLabel.Click += new EventHandler(this.RoleLabel_Click);
            this.TesterEMailLabel.Click += new EventHandler(this.TesterEMailLabel_Click);
            // The toolbar buttons: the redirect, delete, export, import, report, refresh and reset
            // handlers each open a DbUtils transaction and show any exception as a browser alert.
            this.UsersCopyButton.Click += new ImageClickEventHandler(this.UsersCopyButton_Click);
            this.UsersDeleteButton.Click += new ImageClickEventHandler(this.UsersDeleteButton_Click);
            this.UsersEditButton.Click += new ImageClickEventHandler(this.UsersEditButton_Click);
            this.UsersExportButton.Click += new ImageClickEventHandler(this.UsersExportButton_Click);
            // Download buttons are full postback triggers: a file cannot come back through the
            // UpdatePanel's partial postback.
            Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "UsersExportButton"), MiscUtils.GetParentControlObject(this, "UsersTableControlUpdatePanel"));
            this.UsersExportExcelButton.Click += new ImageClickEventHandler(this.UsersExportExcelButton_Click);
            // Download buttons are full postback triggers: a file cannot come back through the
            // UpdatePanel's partial postback.
            Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "UsersExportExcelButton"), MiscUtils.GetParentControlObject(this, "UsersTableControlUpdatePanel"));
            this.UsersImportButton.Click += new ImageClickEventHandler(this.UsersImportButton_Click);
            this.UsersNewButton.Click += new ImageClickEventHandler(this.UsersNewButton_Click);
            this.UsersPDFButton.Click += new ImageClickEventHandler(this.UsersPDFButton_Click);
            // Download buttons are full postback triggers: a file cannot come back through the
            // UpdatePanel's partial postback.
            Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "UsersPDFButton"), MiscUtils.GetParentControlObject(this, "UsersTableControlUpdatePanel"));
            this.UsersRefreshButton.Click += new ImageClickEventHandler(this.UsersRefreshButton_Click);
            this.UsersResetButton.Click += new ImageClickEventHandler(this.UsersResetButton_Click);
            this.UsersWordButton.Click += new ImageClickEventHandler(this.UsersWordButton_Click);
            // Download buttons are full postback triggers: a file cannot come back through the
            // UpdatePanel's partial postback.
            Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "UsersWordButton"), MiscUtils.GetParentControlObject(this, "UsersTableControlUpdatePanel"));
            // The search and filter buttons are theme wrappers, so the handler goes on the inner
            // Button that actually raises Click.
            this.UsersSearchButton.Button.Click += new EventHandler(this.UsersSearchButton_Click);
            this.UsersFilterButton.Button.Click += new EventHandler(this.UsersFilterButton_Click);
            this.UserNameFilter.SelectedIndexChanged += new EventHandler(this.UserNameFilter_SelectedIndexChanged);
            // Only on a first request: the filter values in the session are the ones saved before
            // the user left the page. On a postback the controls already carry the posted values,
            // and restoring would overwrite them.
            if (!Page.IsPostBack && this.InSession(this.UsersSearchArea))
            {
                this.UsersSearchArea.Text = this.GetFromSession(this.UsersSearchArea);
            }
            if (!Page.IsPostBack && this.InSession(this.DataRegistrationFromFilter))
            {
                this.DataRegistrationFromFilter.Text = this.GetFromSession(this.DataRegistrationFromFilter);
            }
            if (!Page.IsPostBack && this.InSession(this.DataRegistrationToFilter))
            {
                this.DataRegistrationToFilter.Text = this.GetFromSession(this.DataRegistrationToFilter);
            }
            if (!Page.IsPostBack && this.InSession(this.UserNameFilter))
            {
                // One item carrying the stored value lets SelectedValue select it; DataBind reloads
                // the list and reselects the value through the session fallback.
                this.UserNameFilter.Items.Add(new ListItem(this.GetFromSession(this.UserNameFilter), this.GetFromSession(this.UserNameFilter)));
                this.UserNameFilter.SelectedValue = this.GetFromSession(this.UserNameFilter);
            }
            // With no Order_By entry in the session the sort starts as a fresh OrderBy(true,
            // true).
            if (this.InSession(this, "Order_By"))
                this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
            else
                this.CurrentSortOrder = new OrderBy(true, true);
            // Falls back to 10 rows per page and page index 0 when the session holds nothing;
            // Convert.ToInt32 throws on a stored string that is not a number.
            this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));
            this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));

            // The restored values are used once and then removed, so a later fresh visit starts
            // from the defaults unless they are saved again in the meantime.
            ClearControlsFromSession();
        }

        /// <summary>
        /// Runs on every load. It copies the filter and search values under the _Ajax keys and
        /// records the page path, so CreateWhereClause(string, ...) can rebuild the filter from the
        /// session for the search box suggestions.
        /// </summary>
        protected virtual void Control_Load(System.Object sender, System.EventArgs e)
        {
            // This runs on postbacks as well, so the _Ajax copies follow the values the user
            // posted last, not only the ones restored in Init.
            SaveControlsToSession_Ajax();

            // Show confirmation message on Click
            this.UsersDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "buglog") + "'));");
        }

        // To customize, override this method in UsersTableControl.
        public virtual void LoadData()
        {
            // The same clause feeds the exports and reports, so changing how the filters are built
            // here changes what those buttons return as well.
            WhereClause wc = this.CreateWhereClause();
            // The where clause can say the query should not run; the table then shows no rows
            // apart from new ones.
            if (wc != null && !wc.RunQuery)
            {
                // An empty array rather than null lets DataBind go on to show the pager with zero
                // records instead of stopping early.
                this.DataSource = new UsersRecord[0];
                return;
            }

            // The count must be taken before the page fetch: setting TotalRecords recomputes
            // TotalPages, which the clamp that follows relies on. Example: 23 records at page size
            // 10 give 3 pages; a PageIndex of 5 left from a larger result, or a Last click,
            // becomes 2, and an empty result brings it back to 0.
            OrderBy orderBy = this.CreateOrderBy();

            // Get the total number of records in Users table.
            this.TotalRecords = BaseUsersTable.GetRecordCount(wc);
            // Keeps PageIndex inside 0 to TotalPages - 1 after the count changes.
            if (this.TotalPages <= 0 || this.PageIndex < 0)
                this.PageIndex = 0;
            else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages)
                this.PageIndex = this.TotalPages - 1;

            // With no matching records the fetch is skipped and the table shows no rows.
            if (this.TotalRecords <= 0)
            {
                this.DataSource = new UsersRecord[0];
            }
            else
            {
                // PageIndex is passed as a page number together with PageSize; with index 2 and
                // size 10 the call asks for the third block of ten rows in the chosen sort.
                this.DataSource = BaseUsersTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
            }
        }

        /// <summary>
        /// Binds the pagination, the user name filter (up to 500 names) and one row per record.
        /// </summary>
        public override void DataBind()
        {
            // base.DataBind runs first; the method then stops if LoadData has not set a data
            // source yet, leaving the pager and rows as they are.
            base.DataBind();

            if (this.DataSource == null)
                return;

            // The pager is filled before the rows, from the PageIndex and totals LoadData just
            // settled.
            this.BindPaginationControls();

            // The current choice is taken from the posted list or, when nothing is selected there,
            // from the session value, so the choice survives the list being cleared and refilled.
            this.PopulateUserNameFilter(MiscUtils.GetSelectedValue(this.UserNameFilter, this.GetFromSession(this.UserNameFilter)), 500);

            // The repeater creates one item per record; the row control inside each item is then
            // bound separately below.
            System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(this.FindControl("UsersTableControlRepeater"));
            rep.DataSource = this.DataSource;
            rep.DataBind();

            // Row controls are matched to DataSource by position.
            int i = 0;
            foreach (RepeaterItem repItem in rep.Items)
            {
                // Each repeater item holds a row control with this id; the index i walks
                // DataSource in step with rep.Items, so the first item gets the first record and
                // so on.
                UsersTableControlRow recControl = (UsersTableControlRow)(repItem.FindControl("UsersTableControlRow"));
                recControl.DataSource = this.DataSource[i];
                recControl.DataBind();
                i++;
            }
        }

        /// <summary>
        /// First and Previous turn off on page 0; Next and Last turn off on the final page and also
        /// when there are no pages at all. Example: TotalPages 3 with PageIndex 2 disables Next and
        /// Last; TotalPages 0 disables them too, since PageIndex 0 then equals neither 0 - 1 nor a
        /// real page.
        /// </summary>
        protected virtual void BindPaginationControls()
        {
            this.UsersPagination.FirstPage.Enabled = !(this.PageIndex == 0);
            this.UsersPagination.LastPage.Enabled = !(this.PageIndex == this.TotalPages - 1) && this.TotalPages > 0;
            this.UsersPagination.NextPage.Enabled = !(this.PageIndex == this.TotalPages - 1) && this.TotalPages > 0;
            this.UsersPagination.PreviousPage.Enabled = !(this.PageIndex == 0);

            // The pager shows a 1-based page number, or 0 when the result has no pages.
            if (this.TotalPages > 0)
                this.UsersPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
            else
                this.UsersPagination.CurrentPage.Text = "0";
            this.UsersPagination.PageSize.Text = this.PageSize.ToString();
            this.UsersTotalItems.Text = this.TotalRecords.ToString();
            this.UsersPagination.TotalItems.Text = this.TotalRecords.ToString();
            this.UsersPagination.TotalPages.Text = this.TotalPages.ToString();
        }

        // To customize, override this method in UsersTableControl.
        public virtual OrderBy CreateOrderBy()
        {
            // Page loads, exports and reports all take their sort from here, so an override
            // changes all of them together.
            return this.CurrentSortOrder;
        }

        // To customize, override this method in UsersTableControl.
        public virtual WhereClause CreateWhereClause()
        {
            // Clears InnerFilter on the shared UsersTable instance before the clause is built.
            UsersTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();

            // Compose the WHERE clause consisting of:
            // 1. User selected filter criteria.
            // 2. User selected search criteria.
            if (MiscUtils.IsValueSelected(this.DataRegistrationFromFilter))
            {
                // Both date bounds are inclusive (greater than or equal to the from value, less
                // than or equal to the to value), and either may be filled alone to give an
                // open-ended range.
                wc.iAND(BaseUsersTable.DataRegistration, BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, MiscUtils.GetSelectedValue(this.DataRegistrationFromFilter, this.GetFromSession(this.DataRegistrationFromFilter)), false, false);
            }
            if (MiscUtils.IsValueSelected(this.DataRegistrationToFilter))
            {
                wc.iAND(BaseUsersTable.DataRegistration, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, MiscUtils.GetSelectedValue(this.DataRegistrationToFilter, this.GetFromSession(this.DataRegistrationToFilter)), false, false);
            }
            if (MiscUtils.IsValueSelected(this.UserNameFilter))
            {
                // An exact match on the chosen user name, unlike the search box, which matches
                // parts of four columns.
                wc.iAND(BaseUsersTable.UserName0, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.UserNameFilter, this.GetFromSession(this.UserNameFilter)), false, false);
            }
            if (MiscUtils.IsValueSelected(this.UsersSearchArea))
            {
                // Remove the "..." that a picked suggestion may carry at either end.
                if (this.UsersSearchArea.Text.StartsWith("..."))
                {
                    // Example: "...smith..." loses the leading dots here and the trailing ones
                    // next, ending as "smith". The box text itself is rewritten, so the trimmed
                    // value is what the user sees after the postback.
                    this.UsersSearchArea.Text = this.UsersSearchArea.Text.Substring(3);
                }
                if (this.UsersSearchArea.Text.EndsWith("..."))
                {
                    this.UsersSearchArea.Text = this.UsersSearchArea.Text.Substring(0, this.UsersSearchArea.Text.Length - 3);
                }
                // Checked again because a box that held only "..." is empty after trimming and
                // must add no search clause.
                if (MiscUtils.IsValueSelected(this.UsersSearchArea))
                {
                    wc.iAND(this.CreateSearchClause(MiscUtils.GetSelectedValue(this.UsersSearchArea, this.GetFromSession(this.UsersSearchArea))));
                }
            }
            return wc;
        }

        /// <summary>
        /// The search box matches user name, first name, last name or e-mail containing the text.
        /// </summary>
        protected virtual WhereClause CreateSearchClause(string searchText)
        {
            // The four conditions are ORed, so a record matches when any one of the columns
            // contains the text; the caller ANDs this whole group with the filters.
            WhereClause searchWhereClause = new WhereClause();
            searchWhereClause.iOR(BaseUsersTable.UserName0, BaseFilter.ComparisonOperator.Contains, searchText, true, false);
            searchWhereClause.iOR(BaseUsersTable.FirstName, BaseFilter.ComparisonOperator.Contains, searchText, true, false);
            searchWhereClause.iOR(BaseUsersTable.LastName, BaseFilter.ComparisonOperator.Contains, searchText, true, false);
            searchWhereClause.iOR(BaseUsersTable.TesterEMail, BaseFilter.ComparisonOperator.Contains, searchText, true, false);
            return searchWhereClause;
        }

        /// <summary>
        /// This overload serves the suggestion list: filter values come from the session (saved by
        /// Control_Load under the _Ajax keys), the search text from the argument.
        /// </summary>
        public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl)
        {
            // The filters here come only from session keys written by Control_Load, so on a
            // session where that has not run yet only the search text applies.
            UsersTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            // Keys are read as session id plus this page path plus the control name with _Ajax;
            // this layout has to agree with how SaveControlsToSession_Ajax stores the values, or
            // every filter reads as absent.
            string _AppRelativeVirtualPath = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];
            string keyPrefix = HttpContext.Current.Session.SessionID + _AppRelativeVirtualPath;

            // The same inclusive date bounds and exact user-name match as the page-load overload,
            // but taken from the saved strings instead of the controls.
            string fromValue = (string)HttpContext.Current.Session[keyPrefix + "DataRegistrationFromFilter_Ajax"];
            if (MiscUtils.IsValueSelected(fromValue))
            {
                wc.iAND(BaseUsersTable.DataRegistration, BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, fromValue, false, false);
            }
            string toValue = (string)HttpContext.Current.Session[keyPrefix + "DataRegistrationToFilter_Ajax"];
            if (MiscUtils.IsValueSelected(toValue))
            {
                wc.iAND(BaseUsersTable.DataRegistration, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, toValue, false, false);
            }
            string userNameValue = (string)HttpContext.Current.Session[keyPrefix + "UserNameFilter_Ajax"];
            if (MiscUtils.IsValueSelected(userNameValue))
            {
                wc.iAND(BaseUsersTable.UserName0, BaseFilter.ComparisonOperator.EqualsTo, userNameValue, false, false);
            }
            // The search text is applied only when the caller names the UsersSearchArea box; any
            // other source string gets the filters alone.
            if (MiscUtils.IsValueSelected(searchText) && fromSearchControl == "UsersSearchArea")
            {
                string searchTextTemp = searchText;
                if (searchTextTemp.StartsWith("..."))
                {
                    searchTextTemp = searchTextTemp.Substring(3);
                }
                if (searchTextTemp.EndsWith("..."))
                {
                    searchTextTemp = searchTextTemp.Substring(0, searchTextTemp.Length - 3);
                }
                // Unlike the page-load overload, this one also trims spaces. Example: "... jo ..."
                // loses the leading dots to give " jo ...", then the trailing dots to give " jo ",
                // and Trim leaves "jo".
                searchTextTemp = searchTextTemp.Trim();
                if (MiscUtils.IsValueSelected(searchTextTemp))
                {
                    wc.iAND(this.CreateSearchClause(searchTextTemp));
                }
            }
            return wc;
        }

        /// <summary>
        /// The suggestions of the search box: the distinct user names, first names, last names and
        /// e-mails (of up to 500 matching records) that contain the typed text, sorted, at most
        /// count of them.
        /// </summary>
        public virtual string[] GetAutoCompletionList_UsersSearchArea(string prefixText, int count)
        {
            // Suggestions use the saved filters and the typed prefix together, so they only offer
            // values from records the table would currently show.
            ArrayList resultList = new ArrayList();
            WhereClause wc = CreateWhereClause(prefixText, "UsersSearchArea");
            BaseColumn[] searchColumns = new BaseColumn[] { BaseUsersTable.UserName0, BaseUsersTable.FirstName, BaseUsersTable.LastName, BaseUsersTable.TesterEMail };
            // startAt counts blocks of 100 records, so at most five blocks, 500 records, are
            // scanned.
            int startAt = 0;
            // The scan ends once count suggestions are collected or after block 4, whichever comes
            // first.
            while (resultList.Count < count && startAt < 5)
            {
                // No sort order is given for the fetch; the final Sort puts the suggestions in
                // order.
                UsersRecord[] recordList = BaseUsersTable.GetRecords(wc, null, startAt, 100);
                foreach (UsersRecord rec in recordList)
                {
                    foreach (BaseColumn col in searchColumns)
                    {
                        // Format gives the display text of each column, so suggestions read as the
                        // values do on the page.
                        string resultItem = rec.Format(col);
                        // The match ignores case through invariant upper-casing, and duplicates
                        // across columns or records are dropped. Example: prefix "ann" matches
                        // first name "Anna" and last name "Hannah"; a second record with first
                        // name "Anna" adds nothing new.
                        if (resultList.Count < count && resultItem != null && StringUtils.InvariantUCase(resultItem).Contains(StringUtils.InvariantUCase(prefixText)) && !resultList.Contains(resultItem))
                        {
                            resultList.Add(resultItem);
                        }
                    }
                }
                // A block shorter than 100 means there are no more records, so the scan ends
                // early.
                if (recordList.Length < 100)
                    break;
                startAt++;
            }
            // ArrayList.Sort uses the default comparer, which orders strings by the current
            // culture.
            resultList.Sort();
            return (string[])resultList.ToArray(typeof(string));
        }

        // To customize, override this method in UsersTableControl.
        protected virtual void PopulateUserNameFilter(string selectedValue, int maxItems)
        {
            // Lists the stored user names, up to maxItems, in ascending order. "All" with "--ANY--"
            // always comes first.
            WhereClause wc = new WhereClause();
            OrderBy orderBy = new OrderBy(false, true);
            // Sorting by user name first means the maxItems limit keeps the alphabetically first
            // names.
            orderBy.Add(BaseUsersTable.UserName0, OrderByItem.OrderDir.Asc);
            // Cleared first so the single placeholder item added in Control_Init, or items from an
            // earlier bind, do not stay beside the fresh names.
            this.UserNameFilter.Items.Clear();
            foreach (UsersRecord rec in BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
            {
                // The raw stored value becomes the item value and the formatted text its label, so
                // the filter compares on the stored value.
                string value = rec.GetValue(BaseUsersTable.UserName0).ToString();
                ListItem item = new ListItem(rec.Format(BaseUsersTable.UserName0), value);
                // ListItem equality compares both text and value, so a name that comes back twice
                // is listed once.
                if (this.UserNameFilter.Items.IndexOf(item) < 0)
                    this.UserNameFilter.Items.Add(item);
            }
            // The selection is set before "All" is inserted at index 0; the selected flag belongs
            // to the item, so inserting ahead of it keeps the same item selected.
            MiscUtils.SetSelectedValue(this.UserNameFilter, selectedValue);
            this.UserNameFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "buglog"), "--ANY--"));
        }

        /// <summary>
        /// Event handlers run before PreRender and only set flags. The single reload and rebind
        /// happens here, unless a handler flagged an error.
        /// </summary>
        private void Control_PreRender(object sender, EventArgs e)
        {
            // Reloads only when something asked for it in this request: a page refresh, or a
            // handler that raised DataChanged or ResetData. ErrorOnPage, set by a failing handler,
            // skips the reload.
            try
            {
                // Reading runs inside a transaction that the finally block ends even when LoadData
                // or DataBind throws.
                DbUtils.StartTransaction();
                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
                {
                    this.LoadData();
                    this.DataBind();
                }
            }
            catch (Exception ex)
            {
                // A failure turns into a JavaScript alert carrying the exception message, and the
                // page still renders.
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

        // Generate the event handling functions for pagination events.

        public virtual void UsersPagination_FirstPage_Click(Object sender, ImageClickEventArgs args)
        {
            // Only sets the index; LoadData fetches page 0 during PreRender.
            this.PageIndex = 0;
            this.DataChanged = true;
        }

        public virtual void UsersPagination_LastPage_Click(Object sender, ImageClickEventArgs args)
        {
            // The last page index is unknown until LoadData counts the records, so a flag is set
            // here and LoadData moves PageIndex to TotalPages - 1.
            this.DisplayLastPage = true;
            this.DataChanged = true;
        }

        public virtual void UsersPagination_NextPage_Click(Object sender, ImageClickEventArgs args)
        {
            // No upper check here: LoadData clamps an index past the end back to the last page.
            // Example: at index 2 of 3 pages, Next gives 3, which LoadData turns back into 2.
            this.PageIndex++;
            this.DataChanged = true;
        }

        public virtual void UsersPagination_PageSizeButton_Click(Object sender, EventArgs args)
        {
            try
            {
                // DataChanged is raised first, but if either box fails to parse the handler sets
                // ErrorOnPage, which makes PreRender skip the reload.
                this.DataChanged = true;
                // Example: page size box "20" and current page box "3" give PageSize 20 and
                // PageIndex 2; an index beyond the new page count is pulled back by LoadData.
                this.PageSize = Convert.ToInt32(this.UsersPagination.PageSize.Text);
                // CurrentPage text is 1-based.
                this.PageIndex = Convert.ToInt32(this.UsersPagination.CurrentPage.Text) - 1;
            }
            catch (Exception ex)
            {
                Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }

        public virtual void UsersPagination_PreviousPage_Click(Object sender, ImageClickEventArgs args)
        {
            // Guarded so this button never takes PageIndex below 0, and on page 0 it asks for no
            // reload.
            if (this.PageIndex > 0)
            {
                this.PageIndex--;
                this.DataChanged = true;
            }
        }

        // Generate the event handling functions for sorting events.
        // Clicking the column already in the sort reverses its direction; clicking another column
        // replaces the sort with that column ascending.

        public virtual void DataRegistrationLabel1_Click(Object sender, EventArgs args)
        {
            this.SortBy(BaseUsersTable.DataRegistration);
        }

        public virtual void UserNameLabel1_Click(Object sender, EventArgs args)
        {
            this.SortBy(BaseUsersTable.UserName0);
        }

        public virtual void FirstNameLabel_Click(Object sender, EventArgs args)
        {
            this.SortBy(BaseUsersTable.FirstName);
        }

        public virtual void LastNameLabel_Click(Object sender, EventArgs args)
        {
            this.SortBy(BaseUsersTable.LastName);
        }

        public virtual void RoleLabel_Click(Object sender, EventArgs args)
        {
            this.SortBy(BaseUsersTable.Role);
        }

        public virtual void TesterEMailLabel_Click(Object sender, EventArgs args)
        {
            this.SortBy(BaseUsersTable.TesterEMail);
        }

        protected void SortBy(BaseColumn col)
        {
            // Find looks up this column in the current sort; a hit means the column is already
            // sorted and only its direction changes.
            OrderByItem sd = this.CurrentSortOrder.Find(col);
            if (sd != null)
            {
                sd.Reverse();
            }
            else
            {
                // Reset empties the sort first, so it ends with this one column even if it held
                // several before.
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(col, OrderByItem.OrderDir.Asc);
            }
            // The new sort reaches the query through CreateOrderBy during PreRender and is kept by
            // SaveViewState for later postbacks.
            this.DataChanged = true;
        }

        // Generate the event handling functions for button events.

        public virtual void UsersCopyButton_Click(Object sender, ImageClickEventArgs args)
        {
            // The braces in the URL make ModifyRedirectUrl below demand a checked row; with none
            // checked it throws and the alert appears instead of a redirect.
            string url = "../Users/AddUsersPage.aspx?Users={PK}";
            bool success = true;
            try
            {
                // The transaction wraps only the URL building, which may read the checked row's
                // record.
                DbUtils.StartTransaction();
                url = ModifyRedirectUrl(url, "", false);
                // The page then applies its own substitutions to the URL this control returned.
                url = Page.ModifyRedirectUrl(url, "", false);
                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);
                success = false;
                Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
            // The redirect sits outside the try: Response.Redirect ends the response by throwing
            // ThreadAbortException.
            if (success)
            {
                // Raising ShouldSaveControlsToSession asks the page to keep the filter, sort and
                // paging values, the ones SaveControlsToSession writes and Control_Init reads back
                // when the user returns.
                Page.ShouldSaveControlsToSession = true;
                Page.Response.Redirect(url);
            }
        }

        // Deletes the selected rows at once.
        public virtual void UsersDeleteButton_Click(Object sender, ImageClickEventArgs args)
        {
            try
            {
                // A throw from the no-selection check or from any row delete calls
                // RollBackTransaction and shows the message as an alert.
                DbUtils.StartTransaction();
                // A browser refresh resubmits the last postback; this keeps it from deleting again.
                if (!this.Page.IsPageRefresh)
                {
                    // false means immediate deletion; DeleteSelectedRecords then raises
                    // DataChanged and ResetData so PreRender reloads the smaller result.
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

        public virtual void UsersEditButton_Click(Object sender, ImageClickEventArgs args)
        {
            // The same flow as the copy button, but toward the edit page; the checked row supplies
            // the record.
            string url = "../Users/EditUsersPage.aspx?Users={PK}";
            bool success = true;
            try
            {
                DbUtils.StartTransaction();
                url = ModifyRedirectUrl(url, "", false);
                url = Page.ModifyRedirectUrl(url, "", false);
                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);
                success = false;
                Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
            // The redirect sits outside the try: Response.Redirect ends the response by throwing
            // ThreadAbortException.
            if (success)
            {
                Page.ShouldSaveControlsToSession = true;
                Page.Response.Redirect(url);
            }
        }

        // Sends the users that the filters select as a CSV file.
        public virtual void UsersExportButton_Click(Object sender, ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();
                // No page index or size is passed, so the export covers every record the filters
                // match, in the sort shown on screen.
                WhereClause wc = this.CreateWhereClause();
                OrderBy orderBy = this.CreateOrderBy();
                BaseColumn[] relColumns = {
                    BaseUsersTable.DataRegistration,
                    BaseUsersTable.UserName0,
                    BaseUsersTable.Password,
                    BaseUsersTable.FirstName,
                    BaseUsersTable.LastName,
                    BaseUsersTable.Role,
                    BaseUsersTable.TesterEMail,
                    null};
                ExportData exportData = new ExportData(UsersTable.Instance, wc, orderBy, relColumns);
                // The CSV goes straight into Page.Response during this postback.
                exportData.ExportToCSV(Page.Response);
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

        // Sends the users that the filters select as an Excel file.
        public virtual void UsersExportExcelButton_Click(Object sender, ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();
                WhereClause wc = this.CreateWhereClause();
                OrderBy orderBy = this.CreateOrderBy();
                // Each ExcelColumn pairs a column with a display format: the registration date
                // uses "Short Date" and the other six use "Default".
                ExportData exportData = new ExportData(UsersTable.Instance, wc, orderBy);
                exportData.AddColumn(new ExcelColumn(BaseUsersTable.DataRegistration, "Short Date"));
                exportData.AddColumn(new ExcelColumn(BaseUsersTable.UserName0, "Default"));
                exportData.AddColumn(new ExcelColumn(BaseUsersTable.Password, "Default"));
                exportData.AddColumn(new ExcelColumn(BaseUsersTable.FirstName, "Default"));
                exportData.AddColumn(new ExcelColumn(BaseUsersTable.LastName, "Default"));
                exportData.AddColumn(new ExcelColumn(BaseUsersTable.Role, "Default"));
                exportData.AddColumn(new ExcelColumn(BaseUsersTable.TesterEMail, "Default"));
                exportData.ExportToExcel(Page.Response);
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

        // Opens the import page for the Users table.
        public virtual void UsersImportButton_Click(Object sender, ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();
                // The URL goes through EncryptUrlParameter before it is placed in the pop-up
                // script.
                string url = "../Shared/SelectFileToImport.aspx?TableName=Users";
                // Opens the import page in a 700 by 500 pop-up centered on the screen.
                string popupScript = "window.open('" + Page.EncryptUrlParameter(url) + "','importWindow', 'width=700, height=500,top=' +(screen.availHeight-500)/2 + ',left=' + (screen.availWidth-700)/2+ ', resizable=yes, scrollbars=yes,modal=yes');";
                // Registering through ScriptManager makes the startup script run after partial
                // postbacks as well, so the pop-up opens even when the click came through the
                // UpdatePanel.
                ScriptManager.RegisterStartupScript(Page, Page.GetType(), "OpenPopup", popupScript, true);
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

        public virtual void UsersNewButton_Click(Object sender, ImageClickEventArgs args)
        {
            // This URL has no braces, so no row has to be checked; ModifyRedirectUrl still runs
            // its parameter check.
            string url = "../Users/AddUsersPage.aspx";
            bool success = true;
            try
            {
                DbUtils.StartTransaction();
                url = ModifyRedirectUrl(url, "", false);
                url = Page.ModifyRedirectUrl(url, "", false);
                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);
                success = false;
                Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
            // The redirect sits outside the try: Response.Redirect ends the response by throwing
            // ThreadAbortException.
            if (success)
            {
                Page.ShouldSaveControlsToSession = true;
                Page.Response.Redirect(url);
            }
        }

        // Sends the users that the filters select as a PDF report.
        public virtual void UsersPDFButton_Click(Object sender, ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();
                // The report is built on a template file beside the page and then filled row by
                // row from the filtered, sorted records.
                PDFReport report = new PDFReport();
                report.SpecificReportFileName = Page.Server.MapPath("ShowUsersTablePage.UsersPDFButton.report");
                report.Title = "Users";
                // Each AddColumn ties a header text to a ${...} key; the AddData calls below fill
                // the same keys, so both lists must use identical key strings.
                report.AddColumn(BaseUsersTable.DataRegistration.Name, ReportEnum.Align.LEFT, "${UsersTable.DataRegistration.Name}", ReportEnum.Align.LEFT, 20);
                report.AddColumn(BaseUsersTable.UserName0.Name, ReportEnum.Align.LEFT, "${UsersTable.UserName0.Name}", ReportEnum.Align.LEFT, 25);
                report.AddColumn(BaseUsersTable.FirstName.Name, ReportEnum.Align.LEFT, "${UsersTable.FirstName.Name}", ReportEnum.Align.LEFT, 25);
                report.AddColumn(BaseUsersTable.LastName.Name, ReportEnum.Align.LEFT, "${UsersTable.LastName.Name}", ReportEnum.Align.LEFT, 25);
                report.AddColumn(BaseUsersTable.Role.Name, ReportEnum.Align.LEFT, "${UsersTable.Role.Name}", ReportEnum.Align.LEFT, 20);
                report.AddColumn(BaseUsersTable.TesterEMail.Name, ReportEnum.Align.LEFT, "${UsersTable.TesterEMail.Name}", ReportEnum.Align.LEFT, 30);

                WhereClause wc = this.CreateWhereClause();
                OrderBy orderBy = this.CreateOrderBy();
                // Records are fetched 1000 at a time; currentIndex counts these blocks, and the
                // loop ends once recordCount reaches the count from GetRecordCount or a block
                // comes back empty. Example: 2300 records take blocks 0, 1 and 2 holding 1000,
                // 1000 and 300.
                int pagesize = 1000;
                int currentIndex = 0;
                int recordCount = 0;
                int totalRecords = BaseUsersTable.GetRecordCount(wc);

                report.Page = Page.GetResourceValue("Txt:Page", "buglog");
                report.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);
                UsersRecord[] recordList = null;
                do
                {
                    recordList = BaseUsersTable.GetRecords(wc, orderBy, currentIndex, pagesize);
                    // A clause with RunQuery false adds no rows, so the report then carries
                    // headers only.
                    if (recordList != null && recordList.Length > 0 && wc.RunQuery)
                    {
                        foreach (UsersRecord rec in recordList)
                        {
                            report.AddData("${UsersTable.DataRegistration.Name}", rec.Format(BaseUsersTable.DataRegistration), ReportEnum.Align.LEFT, 100);
                            report.AddData("${UsersTable.UserName0.Name}", rec.Format(BaseUsersTable.UserName0), ReportEnum.Align.LEFT, 100);
                            report.AddData("${UsersTable.FirstName.Name}", rec.Format(BaseUsersTable.FirstName), ReportEnum.Align.LEFT, 100);
                            report.AddData("${UsersTable.LastName.Name}", rec.Format(BaseUsersTable.LastName), ReportEnum.Align.LEFT, 100);
                            report.AddData("${UsersTable.Role.Name}", rec.Format(BaseUsersTable.Role), ReportEnum.Align.LEFT, 100);
                            report.AddData("${UsersTable.TesterEMail.Name}", rec.Format(BaseUsersTable.TesterEMail), ReportEnum.Align.LEFT, 100);
                            // WriteRow turns the six AddData values just given into one report
                            // row.
                            report.WriteRow();
                        }
                        currentIndex += 1;
                        recordCount += recordList.Length;
                    }
                }
                while (recordList != null && recordList.Length > 0 && recordCount < totalRecords && wc.RunQuery);
                // Close finishes the document before its bytes are read from ReportInByteArray.
                report.Close();
                // Sent as an attachment named after the title, which gives "Users.pdf".
                NetUtils.WriteResponseBinaryAttachment(Page.Response, report.Title + ".pdf", report.ReportInByteArray, 0, true);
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

        // Reloads the rows from the database.
        public virtual void UsersRefreshButton_Click(Object sender, ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();
                // ResetData together with DataChanged makes PreRender reload from the database
                // with the current filters, sort and page.
                this.DataChanged = true;
                this.ResetData = true;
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

        // Resets the filters, the search and the sort.
        public virtual void UsersResetButton_Click(Object sender, ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();
                // Clears every filter, the search and the sort, and goes back to the first page.
                this.DataRegistrationFromFilter.Text = "";
                this.DataRegistrationToFilter.Text = "";
                // ClearSelection unselects every item; DataBind later rebuilds the list.
                this.UserNameFilter.ClearSelection();
                this.UsersSearchArea.Text = "";
                // Control_Init removes Order_By from the session after reading it, so unless it
                // was stored again since, the sort ends as a fresh OrderBy(true, true).
                this.CurrentSortOrder.Reset();
                if (this.InSession(this, "Order_By"))
                    this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
                else
                    this.CurrentSortOrder = new OrderBy(true, true);
                this.PageIndex = 0;
                this.DataChanged = true;
                this.ResetData = true;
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

        // Sends the users that the filters select as a Word report.
        public virtual void UsersWordButton_Click(Object sender, ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();
                // The same steps as the PDF report, but with WordReport, save instead of Close,
                // and a .doc file name.
                WordReport report = new WordReport();
                report.SpecificReportFileName = Page.Server.MapPath("ShowUsersTablePage.UsersWordButton.report");
                report.Title = "Users";
                report.AddColumn(BaseUsersTable.DataRegistration.Name, ReportEnum.Align.LEFT, "${UsersTable.DataRegistration.Name}", ReportEnum.Align.LEFT, 20);
                report.AddColumn(BaseUsersTable.UserName0.Name, ReportEnum.Align.LEFT, "${UsersTable.UserName0.Name}", ReportEnum.Align.LEFT, 25);
                report.AddColumn(BaseUsersTable.FirstName.Name, ReportEnum.Align.LEFT, "${UsersTable.FirstName.Name}", ReportEnum.Align.LEFT, 25);
                report.AddColumn(BaseUsersTable.LastName.Name, ReportEnum.Align.LEFT, "${UsersTable.LastName.Name}", ReportEnum.Align.LEFT, 25);
                report.AddColumn(BaseUsersTable.Role.Name, ReportEnum.Align.LEFT, "${UsersTable.Role.Name}", ReportEnum.Align.LEFT, 20);
                report.AddColumn(BaseUsersTable.TesterEMail.Name, ReportEnum.Align.LEFT, "${UsersTable.TesterEMail.Name}", ReportEnum.Align.LEFT, 30);

                WhereClause wc = this.CreateWhereClause();
                OrderBy orderBy = this.CreateOrderBy();
                int pagesize = 1000;
                int currentIndex = 0;
                int recordCount = 0;
                int totalRecords = BaseUsersTable.GetRecordCount(wc);

                report.Page = Page.GetResourceValue("Txt:Page", "buglog");
                report.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);
                UsersRecord[] recordList = null;
                do
                {
                    recordList = BaseUsersTable.GetRecords(wc, orderBy, currentIndex, pagesize);
                    if (recordList != null && recordList.Length > 0 && wc.RunQuery)
                    {
                        foreach (UsersRecord rec in recordList)
                        {
                            report.AddData("${UsersTable.DataRegistration.Name}", rec.Format(BaseUsersTable.DataRegistration), ReportEnum.Align.LEFT, 100);
                            report.AddData("${UsersTable.UserName0.Name}", rec.Format(BaseUsersTable.UserName0), ReportEnum.Align.LEFT, 100);
                            report.AddData("${UsersTable.FirstName.Name}", rec.Format(BaseUsersTable.FirstName), ReportEnum.Align.LEFT, 100);
                            report.AddData("${UsersTable.LastName.Name}", rec.Format(BaseUsersTable.LastName), ReportEnum.Align.LEFT, 100);
                            report.AddData("${UsersTable.Role.Name}", rec.Format(BaseUsersTable.Role), ReportEnum.Align.LEFT, 100);
                            report.AddData("${UsersTable.TesterEMail.Name}", rec.Format(BaseUsersTable.TesterEMail), ReportEnum.Align.LEFT, 100);
                            report.WriteRow();
                        }
                        currentIndex += 1;
                        recordCount += recordList.Length;
                    }
                }
                while (recordList != null && recordList.Length > 0 && recordCount < totalRecords && wc.RunQuery);
                // save must run before ReportInByteArray is read for the attachment.
                report.save();
                NetUtils.WriteResponseBinaryAttachment(Page.Response, report.Title + ".doc", report.ReportInByteArray, 0, true);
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

        public virtual void UsersSearchButton_Click(Object sender, EventArgs args)
        {
            // Search only flags a reload; CreateWhereClause reads the box text during PreRender.
            this.DataChanged = true;
        }

        public virtual void UsersFilterButton_Click(Object sender, EventArgs args)
        {
            // Like the user name list, the filter button only requests a reload; CreateWhereClause
            // reads the date boxes and the list during PreRender.
            this.DataChanged = true;
        }

        // Generate the event handling functions for filter and search events.
        protected virtual void UserNameFilter_SelectedIndexChanged(Object sender, EventArgs args)
        {
            this.DataChanged = true;
        }

        /// <summary>
        /// Only URLs with parameters meant for this control are processed; they need the checked
        /// row's record, and with no row checked the resource error message is thrown.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            // AreAnyUrlParametersForMe decides whether the URL carries parameters for this
            // control; when it does not, the URL comes back unchanged.
            bool needToProcess = AreAnyUrlParametersForMe(url, arg);
            if (needToProcess)
            {
                UsersTableControlRow recCtl = this.GetSelectedRecordControl();
                // Only a URL holding a "{" placeholder demands a record; others pass through with
                // a null record.
                if (recCtl == null && url.IndexOf("{") >= 0)
                {
                    // No record is selected, and a record is needed.
                    throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "buglog"));
                }
                UsersRecord rec = null;
                if (recCtl != null)
                    rec = recCtl.GetRecord();
                // The four-argument overload does the substitution, with the checked row's record
                // or null when no row is checked.
                return ModifyRedirectUrl(url, arg, rec, bEncrypt);
            }
            return url;
        }

        // Returns the selected record control. Returns null if none is selected.
        public UsersTableControlRow GetSelectedRecordControl()
        {
            // When several rows are checked, the first in repeater order is used and the rest are
            // ignored by the copy and edit buttons.
            UsersTableControlRow[] selectedRecordControl = this.GetSelectedRecordControls();
            if (selectedRecordControl.Length == 0)
                return null;
            return selectedRecordControl[0];
        }

        // Returns a list of the selected record controls.
        public UsersTableControlRow[] GetSelectedRecordControls()
        {
            // 25 is only the starting capacity; the list grows for any number of checked rows.
            ArrayList selectedList = new ArrayList(25);
            foreach (UsersTableControlRow recCtl in this.GetRecordControls())
            {
                // A row counts as selected when its selection check box is ticked.
                if (recCtl.UsersRecordRowSelection.Checked)
                {
                    selectedList.Add(recCtl);
                }
            }
            return (UsersTableControlRow[])(selectedList.ToArray(typeof(UsersTableControlRow)));
        }

        /// <summary>
        /// Throws a user-facing error when no row is checked. Deferred mode hides each row,
        /// unchecks it and queues its id; immediate mode deletes each row at once.
        /// </summary>
        public virtual void DeleteSelectedRecords(bool deferDeletion)
        {
            // Example: three checked rows with deferDeletion false give three Delete calls in
            // repeater order, and a throw from any of them stops the loop there.
            UsersTableControlRow[] recList = this.GetSelectedRecordControls();
            if (recList.Length == 0)
            {
                throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "buglog"));
            }
            foreach (UsersTableControlRow recCtl in recList)
            {
                if (deferDeletion)
                {
                    // Unchecked, the row drops out of later GetSelectedRecordControls calls, while
                    // GetRecordControls still returns it.
                    recCtl.Visible = false;
                    recCtl.UsersRecordRowSelection.Checked = false;
                }
                else
                {
                    // DataChanged and ResetData are raised so PreRender reloads the table without
                    // the deleted rows.
                    recCtl.Delete();
                    this.DataChanged = true;
                    this.ResetData = true;
                }
            }
        }

        // The rows in repeater order, hidden rows included.
        public UsersTableControlRow[] GetRecordControls()
        {
            ArrayList recList = new ArrayList();
            // Rows are read from the repeater items, so they match the order DataBind gave them.
            System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(this.FindControl("UsersTableControlRepeater"));
            foreach (RepeaterItem repItem in rep.Items)
            {
                recList.Add(repItem.FindControl("UsersTableControlRow"));
            }
            return (UsersTableControlRow[])(recList.ToArray(typeof(UsersTableControlRow)));
        }

        /// <summary>
        /// Stores filter, sort, paging and pending-deletion state for the round trip that
        /// Control_Init restores.
        /// </summary>
        protected override void SaveControlsToSession()
        {
            // The key set written here must match what Control_Init reads and
            // ClearControlsFromSession removes; a value added to one of the three needs adding to
            // the other two.
            base.SaveControlsToSession();
            this.SaveToSession(this.DataRegistrationFromFilter, this.DataRegistrationFromFilter.Text);
            this.SaveToSession(this.DataRegistrationToFilter, this.DataRegistrationToFilter.Text);
            this.SaveToSession(this.UserNameFilter, this.UserNameFilter.SelectedValue);
            this.SaveToSession(this.UsersSearchArea, this.UsersSearchArea.Text);
            if (this.CurrentSortOrder != null)
                this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
            this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
            this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
            this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
        }

        protected void SaveControlsToSession_Ajax()
        {
            // These keys use plain string names, apart from the per-control keys that
            // ClearControlsFromSession removes, so they remain in the session across requests for
            // the suggestion overload.
            this.SaveToSession("DataRegistrationFromFilter_Ajax", this.DataRegistrationFromFilter.Text);
            this.SaveToSession("DataRegistrationToFilter_Ajax", this.DataRegistrationToFilter.Text);
            this.SaveToSession("UserNameFilter_Ajax", this.UserNameFilter.SelectedValue);
            this.SaveToSession("UsersSearchArea_Ajax", this.UsersSearchArea.Text);
            // This key name must match, letter for letter, the one read in
            // CreateWhereClause(string, string).
            HttpContext.Current.Session["AppRelatvieVirtualPath"] = Page.AppRelativeVirtualPath;
        }

        protected override void ClearControlsFromSession()
        {
            // Removes the same keys SaveControlsToSession writes, but not the _Ajax ones.
            base.ClearControlsFromSession();
            this.RemoveFromSession(this.DataRegistrationFromFilter);
            this.RemoveFromSession(this.DataRegistrationToFilter);
            this.RemoveFromSession(this.UserNameFilter);
            this.RemoveFromSession(this.UsersSearchArea);
            this.RemoveFromSession(this, "Order_By");
            this.RemoveFromSession(this, "Page_Index");
            this.RemoveFromSession(this, "Page_Size");
            this.RemoveFromSession(this, "DeletedRecordIds");
        }

        protected override void LoadViewState(Object savedState)
        {
            // On postback this runs after Control_Init: sort, page and pending deletions from the
            // view state replace what Init read from the session.
            base.LoadViewState(savedState);

            // The sort key carries a UsersTableControl_ prefix while the paging keys do not;
            // SaveViewState writes the same names.
            string orderByStr = (string)ViewState["UsersTableControl_OrderBy"];
            if (orderByStr != null && orderByStr.Length > 0)
                this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
            else
                this.CurrentSortOrder = new OrderBy(true, true);

            // Paging values are read only when present, so a missing entry keeps the value set in
            // Control_Init.
            if (ViewState["Page_Index"] != null)
                this.PageIndex = (int)ViewState["Page_Index"];
            if (ViewState["Page_Size"] != null)
                this.PageSize = (int)ViewState["Page_Size"];
            // DeletedRecordIds is replaced in every case, becoming null when the entry is absent.
            this.DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
        }

        protected override Object SaveViewState()
        {
            // The values are written before base.SaveViewState so they are part of the state it
            // returns.
            if (this.CurrentSortOrder != null)
                ViewState["UsersTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
            ViewState["Page_Index"] = this.PageIndex;
            ViewState["Page_Size"] = this.PageSize;
            ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
            return base.SaveViewState();
        }

        #region "Properties"

        /// <summary>
        /// Rows per page; 10 unless the session or view state says otherwise.
        /// </summary>
        public int PageSize { get; set; }

        /// <summary>
        /// Zero-based page number; LoadData brings it back into range after each count.
        /// </summary>
        public int PageIndex { get; set; }

        private int _TotalRecords;
        // Always assign TotalRecords after PageSize: TotalPages is worked out here, rounded up.
        public int TotalRecords
        {
            get { return this._TotalRecords; }
            set
            {
                // With PageSize 0 or less TotalPages keeps its old value. Example: 23 records at
                // size 10 give 23 / 10 = 2.3, rounded up to 3 pages.
                if (this.PageSize > 0)
                    this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
                this._TotalRecords = value;
            }
        }

        /// <summary>
        /// Set only through the TotalRecords setter; read by LoadData and BindPaginationControls.
        /// </summary>
        public int TotalPages { get; set; }

        /// <summary>
        /// Set by the Last button and read by LoadData; it is not kept in view state or session, so
        /// it lasts one request.
        /// </summary>
        public bool DisplayLastPage { get; set; }

        /// <summary>
        /// Raised by handlers during this request; Control_PreRender reloads when it is set, and
        /// like DisplayLastPage it is not carried to the next request.
        /// </summary>
        public bool DataChanged { get; set; }

        // Store reseting data in current page.
        public bool ResetData { get; set; }

        // Holds the ids of the records the user deleted, deleted from the database on Save.
        public string DeletedRecordIds { get; set; }

        // Records to be inserted on postback.
        public int AddNewRecord { get; set; }

        /// <summary>
        /// Carried in session and view state as XML; SortBy changes it in place.
        /// </summary>
        public OrderBy CurrentSortOrder { get; set; }

        // Use this property to get or set the data source of this table control.
        public UsersRecord[] DataSource { get; set; }

        /// <summary>
        /// Narrows Page to BaseApplicationPage so members such as ErrorOnPage and ModifyRedirectUrl
        /// are reachable; the cast throws if the control sits on another page type.
        /// </summary>
        public new BaseApplicationPage Page
        {
            get { return (BaseApplicationPage)base.Page; }
        }

        #endregion

        #region "Controls"

        /// <summary>
        /// This getter, like the other control properties, repeats the lookup by id on each access;
        /// nothing is cached, and the cast throws if the found control has another type.
        /// </summary>
        public System.Web.UI.WebControls.TextBox DataRegistrationFromFilter
        {
            get { return (System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "DataRegistrationFromFilter")); }
        }

        public System.Web.UI.WebControls.TextBox DataRegistrationToFilter
        {
            get { return (System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "DataRegistrationToFilter")); }
        }

        /// <summary>
        /// Holds the user names from PopulateUserNameFilter, with "--ANY--" as the first item's
        /// value.
        /// </summary>
        public System.Web.UI.WebControls.DropDownList UserNameFilter
        {
            get { return (System.Web.UI.WebControls.DropDownList)(MiscUtils.FindControlRecursively(this, "UserNameFilter")); }
        }

        public System.Web.UI.WebControls.TextBox UsersSearchArea
        {
            get { return (System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "UsersSearchArea")); }
        }

        public System.Web.UI.WebControls.Label UsersTotalItems
        {
            get { return (System.Web.UI.WebControls.Label)(MiscUtils.FindControlRecursively(this, "UsersTotalItems")); }
        }

        public System.Web.UI.WebControls.Literal UsersTitle
        {
            get { return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "UsersTitle")); }
        }

        public System.Web.UI.WebControls.CheckBox UsersToggleAll
        {
            get { return (System.Web.UI.WebControls.CheckBox)(MiscUtils.FindControlRecursively(this, "UsersToggleAll")); }
        }

        public System.Web.UI.WebControls.Label DataRegistrationRangeFilterText
        {
            get { return (System.Web.UI.WebControls.Label)(MiscUtils.FindControlRecursively(this, "DataRegistrationRangeFilterText")); }
        }

        public System.Web.UI.WebControls.LinkButton DataRegistrationLabel1
        {
            get { return (System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "DataRegistrationLabel1")); }
        }

        public System.Web.UI.WebControls.LinkButton UserNameLabel1
        {
            get { return (System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "UserNameLabel1")); }
        }

        public System.Web.UI.WebControls.LinkButton FirstNameLabel
        {
            get { return (System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "FirstNameLabel")); }
        }

        public System.Web.UI.WebControls.LinkButton LastNameLabel
        {
            get { return (System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "LastNameLabel")); }
        }

        public System.Web.UI.WebControls.LinkButton RoleLabel
        {
            get { return (System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "RoleLabel")); }
        }

        public System.Web.UI.WebControls.LinkButton TesterEMailLabel
        {
            get { return (System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "TesterEMailLabel")); }
        }

        public System.Web.UI.WebControls.ImageButton UsersCopyButton
        {
            get { return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "UsersCopyButton")); }
        }

        /// <summary>
        /// Control_Load adds the confirm script to this button's onClick attribute.
        /// </summary>
        public System.Web.UI.WebControls.ImageButton UsersDeleteButton
        {
            get { return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "UsersDeleteButton")); }
        }

        public System.Web.UI.WebControls.ImageButton UsersEditButton
        {
            get { return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "UsersEditButton")); }
        }

        /// <summary>
        /// This button and the Excel, PDF and Word buttons are registered in Control_Init as full
        /// postback triggers.
        /// </summary>
        public System.Web.UI.WebControls.ImageButton UsersExportButton
        {
            get { return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "UsersExportButton")); }
        }

        public System.Web.UI.WebControls.ImageButton UsersExportExcelButton
        {
            get { return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "UsersExportExcelButton")); }
        }

        public System.Web.UI.WebControls.ImageButton UsersImportButton
        {
            get { return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "UsersImportButton")); }
        }

        public System.Web.UI.WebControls.ImageButton UsersNewButton
        {
            get { return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "UsersNewButton")); }
        }

        public System.Web.UI.WebControls.ImageButton UsersPDFButton
        {
            get { return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "UsersPDFButton")); }
        }

        public System.Web.UI.WebControls.ImageButton UsersRefreshButton
        {
            get { return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "UsersRefreshButton")); }
        }

        public System.Web.UI.WebControls.ImageButton UsersResetButton
        {
            get { return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "UsersResetButton")); }
        }

        public System.Web.UI.WebControls.ImageButton UsersWordButton
        {
            get { return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "UsersWordButton")); }
        }

        /// <summary>
        /// The wrapper exposes an inner Button, whose Click Control_Init wires.
        /// </summary>
        public IThemeButton UsersSearchButton
        {
            get { return (IThemeButton)(MiscUtils.FindControlRecursively(this, "UsersSearchButton")); }
        }

        public IThemeButton UsersFilterButton
        {
            get { return (IThemeButton)(MiscUtils.FindControlRecursively(this, "UsersFilterButton")); }
        }

        /// <summary>
        /// The pager supplies the first, previous, next and last buttons plus the page size and
        /// current page boxes that the page size handler reads.
        /// </summary>
        public IPagination UsersPagination
        {
            get { return (IPagination)(MiscUtils.FindControlRecursively(this, "UsersPagination")); }
        }

        #endregion
}

  #endregion

}
