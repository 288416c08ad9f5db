/*
 * Drives a single-record edit panel for task rows that also carries filter and search inputs. The
 * filters build a where clause, the matching tasks are counted and fetched, and PageIndex picks
 * which one of them is loaded into the edit fields. Button and pager handlers mostly change state
 * flags (DataChanged, ResetData, PageIndex, DisplayLastPage) inside a database transaction, and
 * Control_PreRender then runs LoadData followed by DataBind, so the record is read after the click
 * handlers have run. Saving reloads the record and compares its checksum with the one kept in view
 * state before parsing the edit fields back into it. Filter values, sort order and page index
 * travel between requests through session, which Control_Init restores once and clears, and
 * through view state, while SaveControlsToSession_Ajax copies the filter values under separate
 * keys for the autocompletion where clause.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Configuration;
using BaseClasses.Web.UI;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;

using velnelio.Business;

namespace velnelio.UI.Controls.SelectEditTaskPage
{
//  
// This is the Base "code-behind" class for the TaskRecordControl Record control on the SelectEditTaskPage page.
// It is responsible to display data of a single existing record from the table into user interface.  
// This control is capable of performing the Edit, Delete and Copy record operations.
// 
  

public class BaseTaskRecordControl : BaseApplicationRecordControl
{
        /// <summary>
        /// Hooks the three life-cycle handlers. Control_Init has to run first because it wires
        /// every button and pager event and restores the sort and paging state that LoadData reads
        /// in PreRender.
        /// </summary>
        public BaseTaskRecordControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

  
        // To customize, override this method in SelectEditTaskPage.aspx.cs
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // Setup the pagination events
            this.TaskPagination.FirstPage.Click += new ImageClickEventHandler(TaskPagination_FirstPage_Click);
            this.TaskPagination.LastPage.Click += new ImageClickEventHandler(TaskPagination_LastPage_Click);
            this.TaskPagination.NextPage.Click += new ImageClickEventHandler(TaskPagination_NextPage_Click);
            this.TaskPagination.PageSizeButton.Click += new EventHandler(TaskPagination_PageSizeButton_Click);
            this.TaskPagination.PreviousPage.Click += new ImageClickEventHandler(TaskPagination_PreviousPage_Click);
    
                // A change in the user filter only sets DataChanged, so the new selection takes
                // effect when PreRender reloads the data.
                this.UserIDFilter.SelectedIndexChanged += new EventHandler(this.UserIDFilter_SelectedIndexChanged);

            // Restore state from Session
            if (!Page.IsPostBack && this.InSession(this.StartedDateFromFilter))
                this.StartedDateFromFilter.Text = this.GetFromSession(this.StartedDateFromFilter);

            // Like the from-date restore above, each restore runs only on the first, non-postback
            // request. On postbacks the controls keep their posted values.
            if (!Page.IsPostBack && this.InSession(this.StartedDateToFilter))
                this.StartedDateToFilter.Text = this.GetFromSession(this.StartedDateToFilter);

            if (!Page.IsPostBack && this.InSession(this.TaskSearchArea))
                this.TaskSearchArea.Text = this.GetFromSession(this.TaskSearchArea);

            if (!Page.IsPostBack && this.InSession(this.UserIDFilter))
            {
                // The session entry for the user list box is read back here and again in DataBind,
                // before ClearControlsFromSession at the end of this method removes it.
                string listString = this.GetFromSession(this.UserIDFilter);
                if (listString != null)
                {
                    // SaveControlsToSession writes every selected value prefixed with '$'. For
                    // example, the values 3 and 7 are stored as "$3$7" and split here into "", "3"
                    // and "7".
                    string[] itemList = listString.Split(new char[]{'$'});
                    int i = 0;
                    foreach(string listItem in itemList)
                    {
                        // Only an empty first element is skipped, which is the empty piece
                        // produced by the leading '$'. An empty value in a later position is still
                        // added.
                        if ((i != 0) || (!listItem.ToString().Equals("")))
                        {
                            // Items.Add with a string creates an item whose text and value are
                            // both that string, so FindByValue on the next line finds the item
                            // just added.
                            this.UserIDFilter.Items.Add(listItem);
                            this.UserIDFilter.Items.FindByValue(listItem).Selected = true;
                        }
                        i++;
                    }
                    // After the loop every item in the list is marked selected, including any
                    // items the list held before the restored ones were added.
                    foreach(ListItem item in this.UserIDFilter.Items)
                    {
                       item.Selected = true;
                    }
                    
                }
            }

            // Setup the button events.
            this.TaskCopyButton.Click += new ImageClickEventHandler(TaskCopyButton_Click);
            this.TaskDeleteButton.Click += new ImageClickEventHandler(TaskDeleteButton_Click);
            this.TaskNewButton.Click += new ImageClickEventHandler(TaskNewButton_Click);
            this.TaskRefreshButton.Click += new ImageClickEventHandler(TaskRefreshButton_Click);
            this.TaskResetButton.Click += new ImageClickEventHandler(TaskResetButton_Click);
            this.TaskSaveButton.Click += new ImageClickEventHandler(TaskSaveButton_Click);
    // The save button is found by ID and registered with the parent control named
    // TaskRecordControlUpdatePanel through the page's RegisterPostBackTrigger. If either ID
    // changes in the markup, these lookups no longer find it.
    Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "TaskSaveButton"),  
      MiscUtils.GetParentControlObject(this, "TaskRecordControlUpdatePanel")  );
              

            // Appends Target (the UniqueID of the UserId1 drop-down) and DFKA=UserName to the
            // add-user link's RedirectUrl attribute. The attribute is appended to on each Init,
            // and the page opened from the link receives both values in its query string.
            this.UserId1AddRecordLink.Attributes["RedirectUrl"] = this.UserId1AddRecordLink.Attributes["RedirectUrl"] + "?" + "Target=" + this.UserId1.UniqueID + "&" + "DFKA=UserName";
            // The client-side click opens the redirect URL in a new 900 by 700 window and returns
            // false, which cancels the image button's own postback in the browser. The server
            // Click handler below only runs if a postback happens anyway.
            this.UserId1AddRecordLink.Attributes["onClick"] = "window.open('" + this.UserId1AddRecordLink.Attributes["RedirectUrl"] +"','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";

            // The server-side handler for the add-user link redirects the current window to the
            // add-users page. It is wired in addition to the client-side window.open above.
            UserId1AddRecordLink.Click += new System.Web.UI.ImageClickEventHandler(this.UserId1AddRecordLink_Click);
            this.TaskFilterButton.Button.Click += new EventHandler(this.TaskFilterButton_Click);
            this.TaskSearchButton.Button.Click += new EventHandler(this.TaskSearchButton_Click);
            this.UserId1.SelectedIndexChanged += new EventHandler(this.UserId1_SelectedIndexChanged);

            
            // The sort order comes from session when an Order_By entry exists, otherwise it starts
            // as a new OrderBy(true, true). LoadViewState, which runs after Init on postbacks,
            // replaces it with the view-state copy.
            if (this.InSession(this, "Order_By"))
                this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
            else
                this.CurrentSortOrder = new OrderBy(true, true);
            // Missing Page_Index defaults to "0". Both values must be read before
            // ClearControlsFromSession below, which removes the filter entries and Page_Index but
            // not Order_By. On postbacks LoadViewState later overwrites PageIndex with the
            // view-state copy.
            this.PageIndex = Convert.ToInt32(GetFromSession(this, "Page_Index", "0"));
            

            // Clear controls from Session.
            this.ClearControlsFromSession();
        }
        
        // To customize, override this method in SelectEditTaskPage.aspx.cs
        protected virtual void Control_Load(object sender, EventArgs e)
        {

            // Save filter values for the AJAX auto-completion.
            this.SaveControlsToSession_Ajax();

            // The delete button's onClick returns the result of confirm(), so choosing Cancel
            // stops the postback. The resource text is placed between single quotes as it stands.
            this.TaskDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "velnelio") + "'));");
        }
  

        // To customize, override this method in SelectEditTaskPage.aspx.cs
        public virtual void LoadData()
        {
      // The filter is built first because a null clause or one with RunQuery false hides the panel
      // and leaves an empty TaskRecord as DataSource without querying. The panel is looked up on
      // the whole page and every step tolerates it being absent.
      WhereClause wc = this.CreateWhereClause();
      Panel panel = (Panel) Page.FindControlRecursively("TaskRecordControlPanel");
      if(panel != null)
        panel.Visible = true;


            // Create filter for search parameters 
            if (wc == null || !wc.RunQuery) {
                  // Search parameters did not pass validation.
                  this.DataSource = new TaskRecord();
                  // The failed-validation path returns before TotalPages is recomputed, so the
                  // pager binds against the previous request's count.
                  if(panel != null)
                    panel.Visible = false;
                  
                  return;
            } 
            // TotalPages is the number of matching tasks, because the control shows one record per
            // page. For example, 5 matching tasks give 5 pages and PageIndex values from 0 to 4.
            TotalPages = BaseTaskTable.GetRecordCount(wc);
            // Set by the Last button; jumps to the final record before the index is range-checked
            // below.
            if (DisplayLastPage)
                PageIndex = TotalPages - 1; // display last page            
            OrderBy orderBy = CreateOrderBy();
            // Fetches the matching tasks in the current sort order as one batch, from the first
            // page number up to the maximum batch size defined on BaseTable. Each array element
            // stands for one page of this control.
            TaskRecord[] rds = BaseTaskTable.GetRecords(wc, orderBy, BaseClasses.Data.BaseTable.MIN_PAGE_NUMBER, BaseClasses.Data.BaseTable.MAX_BATCH_SIZE);
            // With no matching tasks the index is reset, RecordUniqueId is cleared and the panel
            // is hidden. DataSource becomes a blank, uncreated TaskRecord rather than null, so
            // DataBind still runs and shows the column defaults.
            if (rds.Length == 0)
            {
                PageIndex = 0;
                this.DataSource = new TaskRecord();
        this.RecordUniqueId = null;
        if(panel != null)
          panel.Visible = false;
                
                return;
            }
            else
            {
                // Keeps PageIndex inside the fetched array. For example, Next clicked on the last
                // of 5 records raises PageIndex to 5, which is pulled back to 4. A negative index,
                // for example from the page-size box, becomes 0.
                if (PageIndex >= rds.Length)
                {                    
                    PageIndex = rds.Length - 1;
                }
                else if (PageIndex < 0)
                    PageIndex = 0;
            }                
            // The selected row is fetched again by its primary key in XML form, and that full
            // record becomes DataSource. Delete and ModifyRedirectUrl later work on the ID
            // recorded from it in DataBind.
            this.DataSource = BaseTaskTable.GetRecord(rds[PageIndex].GetID().ToXmlString(), true);
        }
        
        // To customize, override this method in SelectEditTaskPage.aspx.cs
        public override void DataBind()
        {
      // Nothing below runs without a DataSource, which LoadData sets on every path it takes.
      base.DataBind();

            // Make sure that the DataSource is initialized.
            if (this.DataSource == null) {
              return;
            }

            // When a different record from the one last shown is bound, the stored checksum is
            // discarded so the next line captures the new record's value.
            if (this.DataSource.IsCreated && this.DataSource.GetID().ToXmlString() != this.RecordUniqueId) this.CheckSum = ""; // another record is shown now
            if (this.DataSource.GetCheckSumValue() != null) {
                // The checksum is taken only when none is stored. On later postbacks the value
                // restored from view state, which is the one read when the user first saw the
                // record, is kept for the comparison in SaveData.
                if (CheckSum == null || CheckSum.Trim().Length == 0)
                {
                    // Backup Checksum value in a hidden field, this will be later used for optimistic locking.
                    CheckSum = this.DataSource.GetCheckSumValue().Value;

                }
            }
            // The pager is bound before the fields, using the PageIndex and TotalPages that
            // LoadData has just clamped and counted.
            this.BindPaginationControls();

            // For each field, check to see if a value is specified.  If a value is specified,
            // then format the value for display.  If no value is specified, then check to
            // see if the control has a DefaultValue specified. (If so, then format that value
            // for display.)  Otherwise, do nothing; the control will remain in it's initial state.

            ArrayList selectedUserIDFilterValues = null;
            // The stored list string yields an ArrayList that includes the empty first element
            // from the leading '$'. It is passed as the fallback selection to
            // GetSelectedValueList.
            string userIDFilterListString = this.GetFromSession(this.UserIDFilter);
            if (userIDFilterListString != null)
            {
                selectedUserIDFilterValues = new ArrayList();
                string[] itemList = userIDFilterListString.Split(new char[]{'$'});
                foreach(string listItem in itemList)
                {
                    selectedUserIDFilterValues.Add(listItem);
                }
            }
            // Rebuilds the user filter list box from at most 500 users and keeps the chosen values
            // selected.
            this.PopulateUserIDFilter(
        MiscUtils.GetSelectedValueList(this.UserIDFilter, selectedUserIDFilterValues), 500);

            // Passes the culture's short date pattern to the client date helpers with single
            // quotes removed and in lower case. For example, "M/d/yyyy" is sent as "m/d/yyyy". The
            // same pair of attributes is added to StartedDate below.
            this.ExpectedEndDate.Attributes.Add("onfocus", "toggleEnableDisableDateFormatter(this, '" + CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + "');");
            this.ExpectedEndDate.Attributes.Add("onblur", "presubmitDateValidation(this, '" + CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + "');");

            // A stored value is formatted from the record. Otherwise the column's default value is
            // formatted, so an unset date shows the column default rather than keeping the
            // previous text. StartedDate and TaskDscription follow the same pattern.
            if (this.DataSource.ExpectedEndDateSpecified)
            {
                
                        string formattedValue = this.DataSource.Format(TaskTable.ExpectedEndDate);
                        this.ExpectedEndDate.Text = formattedValue;
            }
            else
                this.ExpectedEndDate.Text = TaskTable.ExpectedEndDate.Format(TaskTable.ExpectedEndDate.DefaultValue);
            this.StartedDate.Attributes.Add("onfocus", "toggleEnableDisableDateFormatter(this, '" + CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + "');");
            this.StartedDate.Attributes.Add("onblur", "presubmitDateValidation(this, '" + CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + "');");

            if (this.DataSource.StartedDateSpecified)
            {
                
                        string formattedValue = this.DataSource.Format(TaskTable.StartedDate);
                        this.StartedDate.Text = formattedValue;
            }
            else
                this.StartedDate.Text = TaskTable.StartedDate.Format(TaskTable.StartedDate.DefaultValue);
            if (this.DataSource.TaskDscriptionSpecified)
            {
                
                        string formattedValue = this.DataSource.Format(TaskTable.TaskDscription);
                        this.TaskDscription.Text = formattedValue;
            }
            else
                this.TaskDscription.Text = TaskTable.TaskDscription.Format(TaskTable.TaskDscription.DefaultValue);
            // The user drop-down is filled with at most 100 users, with the task's own user
            // preselected when the record has one.
            if (this.DataSource.UserId0Specified) {
                    this.PopulateUserId1DropDownList(this.DataSource.UserId0.ToString(), 100);
            }
            else {
                // A new (uncreated) record preselects the column default, while a saved record
                // with no user gets no preselection and shows the Please Select entry.
                if (!this.DataSource.IsCreated)
                    this.PopulateUserId1DropDownList(TaskTable.UserId0.DefaultValue, 100);
                else
                    this.PopulateUserId1DropDownList(null, 100);
            }

            // IsNewRecord stays true only for an uncreated DataSource, such as the blank record
            // used when nothing matches. Delete checks this flag, and a created record also
            // records its key in RecordUniqueId for Delete and GetRecord on later postbacks.
            this.IsNewRecord = true;
            if (this.DataSource.IsCreated) {
                this.IsNewRecord = false;
                
                this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }
        }
  
        // To customize, override this method in SelectEditTaskPage.aspx.cs
        protected virtual void BindPaginationControls()
        {
            // Setup the pagination controls.

            // Bind the buttons for TaskTableControlRepeater pagination.
            this.TaskPagination.FirstPage.Enabled = (PageIndex != 0);
            // Each pager button is disabled at its own end of the range. For example, with 5
            // records and PageIndex 4, Last and Next are disabled while First and Previous stay
            // enabled.
            this.TaskPagination.LastPage.Enabled =  (PageIndex != (TotalPages - 1));
            // With no records TotalPages - 1 is -1, which never equals PageIndex, so Last and Next
            // are disabled here explicitly. First and Previous are disabled because LoadData reset
            // PageIndex to 0.
            if (this.TotalPages == 0)
                this.TaskPagination.LastPage.Enabled = false;
            this.TaskPagination.NextPage.Enabled = (PageIndex != (TotalPages - 1));
            if (TotalPages == 0)
                this.TaskPagination.NextPage.Enabled = false;
            this.TaskPagination.PreviousPage.Enabled = (PageIndex != 0);

            // The pager shows 1-based numbers. PageIndex 4 of 5 displays "5" of "5", and an empty
            // result shows "0" of "0".
            if (this.TotalPages > 0) {
                this.TaskPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
            }
            else {
               this.TaskPagination.CurrentPage.Text = "0";
            }
            this.TaskPagination.TotalPages.Text = this.TotalPages.ToString();

        }
  
        // To customize, override this method in SelectEditTaskPage.aspx.cs
        public virtual void SaveData()
        {
            // Reloads the record for the current filters and PageIndex, so the checksum compared
            // below is the one now in the database and the edits are applied to a fresh copy.
            this.LoadData();

            // Check if Datasource has been modified since user started modifing the same record.
            if (this.DataSource.GetCheckSumValue() != null &&
                this.CheckSum != null &&
                CheckSum != this.DataSource.GetCheckSumValue().Value) {
                // The record's current checksum no longer matches the one taken when it was first
                // displayed, so the save is refused. The exception reaches the calling click
                // handler, which rolls back and shows the message.
                throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
            }

      // Validate is an empty hook here. Overrides can throw from it to stop the save before any
      // field is parsed.
      this.Validate();
      // The field values are parsed into the reloaded record, and Save is called only when at
      // least one value differs.
      this.GetUIData();
            if (this.DataSource.IsAnyValueChanged)
                this.DataSource.Save();


            // Both flags make PreRender reload and rebind, and clearing CheckSum lets DataBind
            // store the checksum of the saved record.
            this.DataChanged = true;
            this.ResetData = true;
            this.CheckSum = "";
        }
  
        // To customize, override this method in SelectEditTaskPage.aspx.cs
        public virtual void GetUIData()
        {
            // Parses each edit field into its column using the column's own format. The user
            // column takes the value posted for UserId1 in the request rather than the control's
            // SelectedValue.
            this.DataSource.Parse(this.ExpectedEndDate.Text, TaskTable.ExpectedEndDate);
            this.DataSource.Parse(this.StartedDate.Text, TaskTable.StartedDate);
            this.DataSource.Parse(this.TaskDscription.Text, TaskTable.TaskDscription);
            this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.UserId1), TaskTable.UserId0);
        }

        public virtual OrderBy CreateOrderBy()
        {
           // Returns the sort order restored in Init or LoadViewState. It is not changed anywhere
           // else in this class.
           return this.CurrentSortOrder;
        }

        public virtual WhereClause CreateWhereClause()
        {
            // Clears any inner filter left on the shared table instance before this clause is
            // built.
            TaskTable.Instance.InnerFilter = null;

      WhereClause wc = new WhereClause();

                // Each date filter value is taken from the text box, with the session copy as
                // fallback, and parsed with the "G" pattern. The "from" bound becomes the short
                // date followed by 00:00:00, so the comparison starts at the beginning of that
                // day.
                if (MiscUtils.IsValueSelected(this.StartedDateFromFilter)) 
                {

                    string startedDateFromFilterValue = MiscUtils.GetSelectedValue(StartedDateFromFilter, GetFromSession(this.StartedDateFromFilter));
                    DateTime startedDateFromFilterDate = BaseClasses.Data.DateParser.ParseDate(startedDateFromFilterValue, "G");
                    startedDateFromFilterValue = startedDateFromFilterDate.ToShortDateString() + " 00:00:00";
                    wc.iAND(TaskTable.StartedDate, BaseFilter.ComparisonOperator.EqualsOrGreaterThan, startedDateFromFilterValue);
                }
                if (MiscUtils.IsValueSelected(this.StartedDateToFilter)) 
                {

                    string startedDateToFilterValue = MiscUtils.GetSelectedValue(StartedDateToFilter, GetFromSession(this.StartedDateToFilter));
                    DateTime startedDateToFilterDate = BaseClasses.Data.DateParser.ParseDate(startedDateToFilterValue, "G");
                    // The "to" bound uses 23:59:59 of the chosen day with a less-or-equal test, so
                    // tasks started at any time on that day still match.
                    startedDateToFilterValue = startedDateToFilterDate.ToShortDateString() + " 23:59:59";
                    wc.iAND(TaskTable.StartedDate, BaseFilter.ComparisonOperator.EqualsOrLessThan, startedDateToFilterValue);
                }
                if (MiscUtils.IsValueSelected(this.TaskSearchArea)) 
                {
                  // Suggestions from the autocompletion list can begin or end with "..." (see
                  // FormatSuggestions). Those three characters are removed from the box text
                  // itself before it is used.
                  if (TaskSearchArea.Text.StartsWith("..."))
                    TaskSearchArea.Text = TaskSearchArea.Text.Substring(3, TaskSearchArea.Text.Length - 3);
                  if (TaskSearchArea.Text.EndsWith("..."))
                    TaskSearchArea.Text = TaskSearchArea.Text.Substring(0, TaskSearchArea.Text.Length - 3);

                  // The check is repeated because the text may be empty once the "..." has been
                  // removed.
                  if (MiscUtils.IsValueSelected(this.TaskSearchArea)) {
                    WhereClause search = new WhereClause();

                    search.iOR(TaskTable.TaskDscription, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(TaskSearchArea, GetFromSession(TaskSearchArea)), true, false);
               
                    wc.iAND(search);
                  }
                }
                // Combines the selected users with OR into one nested clause, which is then ANDed
                // with the date and text conditions.
                if (MiscUtils.IsValueSelected(this.UserIDFilter)) 
                {


                    WhereClause multiple = new WhereClause(); // Multiple column predicate

                    // The count is needed before the next loop so that the All or Please Select
                    // entries can be dropped when other users are also selected.
                    int selectedCountUserIDFilter = 0;
                    foreach (ListItem li in this.UserIDFilter.Items)
                    {
                        if (li.Selected)
                            selectedCountUserIDFilter++;
                    }
                    foreach (ListItem listItem in this.UserIDFilter.Items) 
                    {
                        if (listItem.Selected)
                        {
                            // If All or Please Select is selected together with one or more users,
                            // it is deselected and left out of the OR list. When it is the only
                            // selection it stays selected and is passed on as a value like any
                            // other.
                            if (listItem.Value == "--ANY--" || listItem.Value == "--PLEASE_SELECT--" )
                            {
                                if (selectedCountUserIDFilter > 1)
                                {
                                    listItem.Selected = false;
                                }
                            }
                        }
                        if (listItem.Selected)
                        {
                            multiple.iOR(TaskTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, listItem.Value);
                        }
                    }
                    wc.iAND(multiple);

                }


      // The Task query-string value is used only when neither the search box nor the user filter
      // has a value, either in the control or in session.
      if(!MiscUtils.IsValueSelected(this.TaskSearchArea) && !this.InSession(this.TaskSearchArea) &&
        !MiscUtils.IsValueSelected(this.UserIDFilter) && !this.InSession(this.UserIDFilter)) 
      {

                    // The raw query-string value is also kept in session under SelectedID.
                    string formUserIDValue = Page.Request.QueryString["Task"];
                    if (formUserIDValue != null && formUserIDValue.Length > 0) 
                    {
                        System.Web.HttpContext.Current.Session["SelectedID"] = formUserIDValue;
                        // An XML-form key is decoded and its TaskID column value compared. Any
                        // other value is compared to TaskID as it stands.
                        if (KeyValue.IsXmlKey(formUserIDValue)) 
                        {
                            KeyValue pkValue = KeyValue.XmlToKey(formUserIDValue);
                            wc.iAND(TaskTable.TaskID, BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(TaskTable.TaskID).ToString());
                        } else {
                            wc.iAND(TaskTable.TaskID, BaseFilter.ComparisonOperator.EqualsTo, formUserIDValue);
                        }
                    // Returns right after adding the key condition. It holds the same clause as
                    // the final return.
                    return wc;

                    }
      }
      return wc;
        }

        /// <summary>
        /// Builds the clause for the autocompletion request. It does not read the page's controls
        /// but reads the filter values that SaveControlsToSession_Ajax stored during Control_Load.
        /// </summary>
        public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {
            TaskTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();

            // The page path saved by SaveControlsToSession_Ajax is combined with the session ID
            // and the filter name plus "_Ajax" to form each session key read below.
            string currentPagePath = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];


                // Retrieve the values for the clause's search parameters
                string startedDateFromFilterValue = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + currentPagePath + "StartedDateFromFilter_Ajax"];
                
                if (MiscUtils.IsValueSelected(startedDateFromFilterValue)) 
                {
                    DateTime startedDateFromFilterDate = BaseClasses.Data.DateParser.ParseDate(startedDateFromFilterValue, "G");
                    startedDateFromFilterValue = startedDateFromFilterDate.ToShortDateString() + " 00:00:00";
                    wc.iAND(TaskTable.StartedDate, BaseFilter.ComparisonOperator.EqualsOrGreaterThan, startedDateFromFilterValue);
                }
                // Retrieve the values for the clause's search parameters
                string startedDateToFilterValue = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + currentPagePath + "StartedDateToFilter_Ajax"];
                
                if (MiscUtils.IsValueSelected(startedDateToFilterValue)) 
                {
                    DateTime startedDateToFilterDate = BaseClasses.Data.DateParser.ParseDate(startedDateToFilterValue, "G");
                    startedDateToFilterValue = startedDateToFilterDate.ToShortDateString() + " 23:59:59";
                    wc.iAND(TaskTable.StartedDate, BaseFilter.ComparisonOperator.EqualsOrLessThan, startedDateToFilterValue);
                }
            // The search-text condition is added only when the request comes from the
            // TaskSearchArea control.
            if (MiscUtils.IsValueSelected(searchText) && fromSearchControl == "TaskSearchArea")
            {
                string tmp = searchText;
                if (searchText.StartsWith("..."))
                    tmp = searchText.Substring(3, searchText.Length - 3);
                if (searchText.EndsWith("..."))
                    tmp = searchText.Substring(0, searchText.Length - 3);
                // tmp is the search text without a leading or trailing "..." and without
                // surrounding spaces, and it is the value placed in the conditions below.
                tmp = tmp.Trim();

                if (MiscUtils.IsValueSelected(searchText))
                {
                    WhereClause search = new WhereClause();

                    // In the words-starting mode a description matches when it begins with the
                    // text, or when it contains the separator string followed immediately by the
                    // text. Any other mode uses a plain contains test.
                    if (StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring"))
                    {
                        search.iOR(TaskTable.TaskDscription, BaseFilter.ComparisonOperator.BeginsWith, tmp, true, false);
                        search.iOR(TaskTable.TaskDscription, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + tmp, true, false);

                    }
                    else
                    {
                        search.iOR(TaskTable.TaskDscription, BaseFilter.ComparisonOperator.Contains, tmp, true, false);
                    }

                    wc.iAND(search);
                }
            }


            
                // Retrieve the values for the clause's search parameters
                string userIDFilterValue = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + currentPagePath + "UserIDFilter_Ajax"];
                
                // Unlike the main CreateWhereClause, the stored user filter is a single value
                // compared with EqualsTo, and there is no handling of the All entry here.
                if (MiscUtils.IsValueSelected(userIDFilterValue)) {
                    wc.iAND(TaskTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, userIDFilterValue);
                }
            return wc;
        }

        /// <summary>
        /// Collects up to count suggestions from task descriptions that match the typed prefix
        /// under the current AJAX filters.
        /// </summary>
        public virtual string[] GetAutoCompletionList_TaskSearchArea(string prefixText, int count)
        {
            ArrayList resultList = new ArrayList();

            int iCurrent = 0;
            // Word-start matching is requested with the separator set given as the regex character
            // class [^a-zA-Z0-9].
            WhereClause wc = this.CreateWhereClause(prefixText, "TaskSearchArea", "WordsStartingWithSearchString", "[^a-zA-Z0-9]");

            // Reads batches of 100 records and stops after five batches, after 500 records at
            // most, or earlier when enough suggestions are found.
            while (resultList.Count < count && iCurrent < 5)
            {

                // iCurrent is passed as the page number with a page size of 100, so each loop pass
                // reads the next 100 matching records.
                TaskRecord[] rsa = BaseTaskTable.GetRecords(wc, null, iCurrent, 100);
                string resultItem = "";

                foreach (TaskRecord rec in rsa)
                {
                    if (resultList.Count >= count)
                        break;
                    resultItem = rec.Format(TaskTable.TaskDscription);
                    // The formatted description must contain the prefix, ignoring case, before it
                    // is shaped into a suggestion of at most 50 characters that starts at the
                    // matched word.
                    if (StringUtils.InvariantUCase(resultItem).Contains(StringUtils.InvariantUCase(prefixText)))
                    {
                        bool resultFormatted = FormatSuggestions(prefixText, resultItem, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList);
                    }


                }
                // A batch shorter than 100 means there are no further records to read.
                if (rsa.Length < 100)
                    break;

                iCurrent++;
            }
            // Suggestions are returned in sorted order. FormatSuggestions has already kept
            // duplicates out of the list.
            resultList.Sort();

            string[] returnList = new string[resultList.Count];
            Array.Copy(resultList.ToArray(), returnList, resultList.Count);
            return returnList;
        }
        public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
        {

            // matchIndex starts as the first case-insensitive position of the prefix in the item,
            // or -1 when it is absent.
            int matchIndex = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
            string formattedSuggestion = null;
            bool matchFound = false;
            bool itemAdded = false;

            // In word-start mode, when the item does not begin with the prefix, the match is moved
            // to the start of the word that holds it.
            if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && matchIndex != 0)
            {
                // The separator pattern is followed by the escaped prefix, so the match index
                // lands on the separator just before the prefix.
                Regex searchWordSeparators = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);

                if (searchWordSeparators.IsMatch(resultItem))
                {
                    matchIndex = searchWordSeparators.Match(resultItem).Index;
                    matchFound = true;
                }

                // When that separator is not a space, the pattern below moves back over the whole
                // non-space run. For example, in "Fix build-server" with prefix "server", indexOf
                // gives 10, the separator match gives 9 (the '-'), and this step gives 4, the
                // start of "build-server".
                if (matchIndex >= 0 && resultItem[matchIndex].ToString() != " ")
                {

                    Regex searchWordSeparators1 = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);

                    if (searchWordSeparators1.IsMatch(resultItem))
                    {
                        matchIndex = searchWordSeparators1.Match(resultItem).Index;
                        matchFound = true;
                    }

                }
            }

            // An item is formatted only if it starts with the prefix, a word-start match was
            // found, or the mode is anywhere-in-string. Otherwise nothing is added and the method
            // returns false.
            if (matchIndex == 0 || matchFound || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
            {
                if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
                {
                    // In anywhere-in-string mode the match start is moved back over the non-space
                    // characters before the prefix, so the suggestion starts at the beginning of
                    // that word.
                    Regex searchSpaces = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                    if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
                    {
                        if (searchSpaces.IsMatch(resultItem))
                        {
                            matchIndex = searchSpaces.Match(resultItem).Index;
                            matchFound = true;
                        }
                    }
                    // The text from matchIndex onward is kept when it fits in columnLength, with
                    // "..." in front unless it starts the item. With the "Fix build-server"
                    // example, 16 - 4 = 12 fits in 50 and the suggestion is "...build-server".
                    if (resultItem.Length - matchIndex <= columnLength)
                    {
                        if (matchIndex == 0)
                            formattedSuggestion = resultItem;
                        else
                            formattedSuggestion = "..." + resultItem.Substring(matchIndex, resultItem.Length - matchIndex);
                    }

                    else
                    {
                        // Longer text is cut so the result, "..." marks included, is exactly
                        // columnLength characters. With a length of 50, a match at 0 keeps 47
                        // characters plus "...", and any other match gives "..." plus 44
                        // characters plus "...".
                        if (matchIndex == 0)
                            formattedSuggestion = resultItem.Substring(matchIndex, columnLength - 3) + "...";
                        else
                            formattedSuggestion = "..." + resultItem.Substring(matchIndex, columnLength - 6) + "...";
                    }
                }
                else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
                {

                    // Middle mode centres a window of columnLength characters on the match when
                    // the item is too long. With a length of 50 the half width is 25, so a match
                    // at index 100 shows characters 75 through 124 between "..." marks.
                    int lengthSuggestionDiv2 = columnLength / 2;
                    if (resultItem.Length <= columnLength)
                    {
                        formattedSuggestion = resultItem;
                    }
                    else if (matchIndex + prefixText.Length == columnLength)
                    {
                        formattedSuggestion = resultItem.Substring(0, columnLength) + "...";
                    }

                    else if (resultItem.Length - matchIndex < (columnLength - lengthSuggestionDiv2))
                        formattedSuggestion = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
                    else if (matchIndex <= lengthSuggestionDiv2)
                    {
                        formattedSuggestion = resultItem.Substring(0, columnLength) + "...";
                    }
                    else
                    {
                        formattedSuggestion = "..." + resultItem.Substring(matchIndex - lengthSuggestionDiv2, columnLength) + "...";
                    }
                }
                else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
                {
                    // End mode finds the first whitespace after the first character of the match
                    // and treats it as the end of the matched word. When none follows, the end of
                    // the item is used.
                    Regex searchSpaces = new Regex(@"\s", RegexOptions.IgnoreCase);

                    if (searchSpaces.IsMatch(resultItem, matchIndex + 1))
                        matchIndex = searchSpaces.Match(resultItem, matchIndex + 1).Index;
                    else
                        matchIndex = resultItem.Length;


                    if (matchIndex > resultItem.Length)
                        matchIndex = resultItem.Length;

                    // The text up to the end of the word is kept when it fits, with "..." added
                    // when more text follows. Otherwise the columnLength - 3 or columnLength - 6
                    // characters just before the end of the word are kept, so the result is
                    // exactly columnLength long.
                    if (matchIndex <= columnLength)
                    {
                        if (matchIndex == resultItem.Length)
                            formattedSuggestion = resultItem.Substring(0, matchIndex);
                        else
                            formattedSuggestion = resultItem.Substring(0, matchIndex) + "...";
                    }


                    else
                    {
                        if (matchIndex == resultItem.Length)
                            formattedSuggestion = "..." + resultItem.Substring(matchIndex - (columnLength - 3), columnLength - 3);
                        else
                            formattedSuggestion = "..." + resultItem.Substring(matchIndex - (columnLength - 6), columnLength - 6) + "...";
                    }
                }


                // Finds the prefix inside the shortened suggestion, using 0 when it is not there,
                // as the anchor for the line-break cuts below.
                int matchPrefix = formattedSuggestion.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
                if (matchPrefix < 0) matchPrefix = 0;
                // Cuts the suggestion at the first line break at or after the anchor, so text from
                // following lines is dropped. A trailing "..." is kept when the suggestion had
                // one.
                Regex searchEOL = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
                int suggestionEOL = -1;
                if (searchEOL.IsMatch(formattedSuggestion, matchPrefix))
                {
                    suggestionEOL = searchEOL.Match(formattedSuggestion, matchPrefix).Index;
                }
                if (suggestionEOL > -1)
                {
                    if (formattedSuggestion.EndsWith("..."))
                        formattedSuggestion = formattedSuggestion.Substring(0, suggestionEOL) + "...";
                    else
                        formattedSuggestion = formattedSuggestion.Substring(0, suggestionEOL);
                }
                // A right-to-left search from the anchor finds the last line break before the
                // prefix. Everything up to and including it is dropped, so only the line that
                // holds the match remains, with a leading "..." kept when there was one.
                Regex searchEOLRTL = new Regex("(\r\n|\n)", (RegexOptions.IgnoreCase | RegexOptions.RightToLeft));
                int suggestionEOLRTL = -1;
                if (searchEOLRTL.IsMatch(formattedSuggestion, matchPrefix))
                {
                    suggestionEOLRTL = searchEOLRTL.Match(formattedSuggestion, matchPrefix).Index;
                }

                if (suggestionEOLRTL > -1)
                {
                    if (formattedSuggestion.StartsWith("..."))
                        formattedSuggestion = "..." + formattedSuggestion.Substring(suggestionEOLRTL + searchEOLRTL.Match(formattedSuggestion, matchPrefix).Length);
                    else
                        formattedSuggestion = formattedSuggestion.Substring(suggestionEOLRTL + searchEOLRTL.Match(formattedSuggestion, matchPrefix).Length);

                }
                // Adds the suggestion only if it is not already in the list. The return value
                // reports whether it was added.
                if (formattedSuggestion != null && !resultList.Contains(formattedSuggestion))
                {
                    resultList.Add(formattedSuggestion);
                    itemAdded = true;
                }
            }
            return itemAdded;
        }

        protected virtual void PopulateUserIDFilter(ArrayList selectedValue, int maxItems)
        {
            // Lists users without any condition, ordered by user name ascending, and capped at
            // maxItems records.
            WhereClause wc = new WhereClause();
            OrderBy orderBy = new OrderBy(false, true);
            orderBy.Add(UsersTable.UserName0, OrderByItem.OrderDir.Asc);
            string listValue;
            // The "Other" resource text labels any user record without a user ID. Such an item has
            // a null value.
            string listText = Page.GetResourceValue("Txt:Other", "velnelio");
            this.UserIDFilter.Items.Clear();
            UsersRecord[] recordArray = UsersTable.GetRecords(wc, orderBy, 0, maxItems);
            foreach (UsersRecord itemRecord in recordArray)
            {
              listValue = null;
              listText = Page.GetResourceValue("Txt:Other", "velnelio");
              if(itemRecord.UserId0Specified) {
                listValue = itemRecord.UserId0.ToString();
                listText = itemRecord.Format(UsersTable.UserName0);
              }
              ListItem item = new ListItem(listText, listValue);
              // An item equal to one already in the list is not added twice.
              if (UserIDFilter.Items.IndexOf(item) < 0)
              {
                  UserIDFilter.Items.Add(item);
              }
            }
            // The previous selection is applied before the All entry is inserted at the top.
            MiscUtils.SetSelectedValue(UserIDFilter, selectedValue);
            UserIDFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "velnelio"), "--ANY--"));
            // When no user ended up selected, the All entry with value --ANY-- is selected, which
            // is the value the where-clause builders treat specially.
            if (this.UserIDFilter.SelectedValue == null || this.UserIDFilter.SelectedValue.Trim() == "")
                this.UserIDFilter.SelectedValue = "--ANY--";
        }
	    
        // Create a where clause for the Search Panel and Column Panel Filter.
        // This function is used to create WHERE clause for record population and record count functions.
        public virtual WhereClause CreateWhereClause_TaskSearchArea() 
        {
            // Applies the date range and user filters like CreateWhereClause, but leaves out the
            // search text and the Task query-string key.
            WhereClause wc = new WhereClause();
                // Retrieve the values for the clause's search parameters, validate and create where clause for populating the TaskTable.
                
                if (MiscUtils.IsValueSelected(this.StartedDateFromFilter)) 
                {
                    string startedDateFromFilterValue = MiscUtils.GetSelectedValue(StartedDateFromFilter, GetFromSession(this.StartedDateFromFilter));
                    DateTime startedDateFromFilterDate = BaseClasses.Data.DateParser.ParseDate(startedDateFromFilterValue, "G");
                    startedDateFromFilterValue = startedDateFromFilterDate.ToShortDateString() + " 00:00:00";
                    wc.iAND(TaskTable.StartedDate, BaseFilter.ComparisonOperator.EqualsOrGreaterThan, startedDateFromFilterValue);
                }
                if (MiscUtils.IsValueSelected(this.StartedDateToFilter)) 
                {
                    string startedDateToFilterValue = MiscUtils.GetSelectedValue(StartedDateToFilter, GetFromSession(this.StartedDateToFilter));
                    DateTime startedDateToFilterDate = BaseClasses.Data.DateParser.ParseDate(startedDateToFilterValue, "G");
                    startedDateToFilterValue = startedDateToFilterDate.ToShortDateString() + " 23:59:59";
                    wc.iAND(TaskTable.StartedDate, BaseFilter.ComparisonOperator.EqualsOrLessThan, startedDateToFilterValue);
                }
                if (MiscUtils.IsValueSelected(this.UserIDFilter)) 
                {

                    WhereClause multiple = new WhereClause(); // Multiple column predicate
                    int selectedCountUserIDFilter = 0;
                    foreach (ListItem li in this.UserIDFilter.Items)
                    {
                        if (li.Selected)
                            selectedCountUserIDFilter++;
                    }
                    foreach (ListItem listItem in this.UserIDFilter.Items) 
                    {
                        if (listItem.Selected)
                        {
                            if (listItem.Value == "--ANY--" || listItem.Value == "--PLEASE_SELECT--" )
                            {
                                if (selectedCountUserIDFilter > 1)
                                {
                                    listItem.Selected = false;
                                }
                            }
                        }
                        if (listItem.Selected)
                        {
                            multiple.iOR(TaskTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, listItem.Value);
                        }
                    }
                    wc.iAND(multiple);

                }
            return wc;
        }	    
	    
        // Create a where clause for the Filter Panel Filter.
        // This function is used to create WHERE clause for record population and record count functions.
        public virtual WhereClause CreateWhereClause_UserIDFilter() 
        {
            // Applies the date range and search-text filters like CreateWhereClause, but leaves
            // out the user filter and the Task query-string key.
            WhereClause wc = new WhereClause();
                // Retrieve the values for the clause's search parameters, validate and create where clause for populating the TaskTable.
                
                if (MiscUtils.IsValueSelected(this.StartedDateFromFilter)) 
                {
                    string startedDateFromFilterValue = MiscUtils.GetSelectedValue(StartedDateFromFilter, GetFromSession(this.StartedDateFromFilter));
                    DateTime startedDateFromFilterDate = BaseClasses.Data.DateParser.ParseDate(startedDateFromFilterValue, "G");
                    startedDateFromFilterValue = startedDateFromFilterDate.ToShortDateString() + " 00:00:00";
                    wc.iAND(TaskTable.StartedDate, BaseFilter.ComparisonOperator.EqualsOrGreaterThan, startedDateFromFilterValue);
                }
                if (MiscUtils.IsValueSelected(this.StartedDateToFilter)) 
                {
                    string startedDateToFilterValue = MiscUtils.GetSelectedValue(StartedDateToFilter, GetFromSession(this.StartedDateToFilter));
                    DateTime startedDateToFilterDate = BaseClasses.Data.DateParser.ParseDate(startedDateToFilterValue, "G");
                    startedDateToFilterValue = startedDateToFilterDate.ToShortDateString() + " 23:59:59";
                    wc.iAND(TaskTable.StartedDate, BaseFilter.ComparisonOperator.EqualsOrLessThan, startedDateToFilterValue);
                }
                if (MiscUtils.IsValueSelected(this.TaskSearchArea)) {
                    // As in CreateWhereClause, "..." is removed from the search box text itself,
                    // so the control's text changes as a side effect of building this clause.
                    if (TaskSearchArea.Text.StartsWith("..."))
                        TaskSearchArea.Text = TaskSearchArea.Text.Substring(3, TaskSearchArea.Text.Length - 3);
                    if (TaskSearchArea.Text.EndsWith("..."))
                        TaskSearchArea.Text = TaskSearchArea.Text.Substring(0, TaskSearchArea.Text.Length - 3);

                    if (MiscUtils.IsValueSelected(this.TaskSearchArea)) {
                        WhereClause search = new WhereClause();

                        search.iOR(TaskTable.TaskDscription, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(TaskSearchArea, GetFromSession(TaskSearchArea)), true, false);
               
                        wc.iAND(search);
                    }
                }
            return wc;
        }

        // To customize, override this method in SelectEditTaskPage.aspx.cs
        public virtual void Validate()
        {
        }

        // To customize, override this method in SelectEditTaskPage.aspx.cs
        public virtual void Delete()
        {
            // A record that was never saved has no key to delete. Otherwise the key kept in
            // RecordUniqueId is decoded from XML and its row is deleted within the caller's
            // transaction.
            if (this.IsNewRecord) {
                // Cannot delete a new record, so just return.
                return;
            }

            // Delete the record from the datasource.
            KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
            BaseTaskTable.DeleteRecord(pk);
        }

  
        /// <summary>
        /// Reloads and rebinds once per request, after the event handlers have run, when the page
        /// is refreshed or a handler set DataChanged or ResetData. Nothing is reloaded when a
        /// handler has already flagged an error, so the screen keeps what the user entered.
        /// </summary>
        private void Control_PreRender(object sender, EventArgs e)
        {
            // Read data from datasource and populate UI.
            
      try {
        // Step 1: Try to acquire a transaction object.
        DbUtils.StartTransaction();

        // Step 2: try to perform all the database operations in one transaction
        if (! this.Page.ErrorOnPage && 
            (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
          // LoadData must come before DataBind because DataBind reads the DataSource, PageIndex
          // and TotalPages that LoadData sets.
          this.LoadData();
          this.DataBind();
        }
      }
      catch(Exception ex) {
        // Load or bind failures are shown as a browser alert rather than raised, and the
        // transaction is still ended in the finally block.
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally {            
        // Step 3: release the transaction object
        DbUtils.EndTransaction();
      }         
        }        
        
        // To customize, override this method in SelectEditTaskPage.aspx.cs
        protected override void SaveControlsToSession()
        {
            // Call the base class's method 
            base.SaveControlsToSession();

            // Save filter controls values.

            this.SaveToSession(this.StartedDateFromFilter, this.StartedDateFromFilter.Text);
            // Each filter's text is stored under that control's session entry, which Control_Init
            // reads on the next first-time request to this control.
            this.SaveToSession(this.StartedDateToFilter, this.StartedDateToFilter.Text);
            this.SaveToSession(this.TaskSearchArea, this.TaskSearchArea.Text);
            // The selected user values are joined with a leading '$' before each, which matches
            // the split and empty-first-element skip in Control_Init and DataBind. With nothing
            // selected the stored string is empty.
            ArrayList userIDFilterListString = MiscUtils.GetSelectedValueList(UserIDFilter, null);
            string sList = "";
            if (userIDFilterListString != null)
            {
                foreach(string listString in userIDFilterListString)
                {
                    sList = sList + '$' + listString;
                }
            }
            this.SaveToSession(this.UserIDFilter, sList);
            // Unlike the filter entries, Order_By is not removed by ClearControlsFromSession, so
            // the sort order carries over between visits.
            if (this.CurrentSortOrder != null)
                this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
            // PageIndex is stored as a decimal string and read back with Convert.ToInt32 in
            // Control_Init.
            this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());

        }

        /// <summary>
        /// Runs on every Load, so the session holds the current filter values for the
        /// autocompletion requests that the four-argument CreateWhereClause serves.
        /// </summary>
        protected void SaveControlsToSession_Ajax()
        {

            // Save filter controls values.

            this.SaveToSession("StartedDateFromFilter_Ajax", this.StartedDateFromFilter.Text);
            this.SaveToSession("StartedDateToFilter_Ajax", this.StartedDateToFilter.Text);
            this.SaveToSession("TaskSearchArea_Ajax", this.TaskSearchArea.Text);
            // Only the list box's first selected value is stored, which is why the AJAX where
            // clause compares a single user ID.
            this.SaveToSession("UserIDFilter_Ajax", this.UserIDFilter.SelectedValue);

            // The page path is stored under AppRelatvieVirtualPath, the same session key that the
            // AJAX where clause reads to build its filter keys.
            HttpContext.Current.Session["AppRelatvieVirtualPath"]= Page.AppRelativeVirtualPath; 
        }
  
        // To customize, override this method in SelectEditTaskPage.aspx.cs
        protected override void ClearControlsFromSession() 
        {
            // Call the base class's method 
            base.ClearControlsFromSession();

            // Clear filter controls values.

            this.RemoveFromSession(this.StartedDateFromFilter);
            // Removes the filter entries and Page_Index. The Order_By entry saved by
            // SaveControlsToSession is left in place.
            this.RemoveFromSession(this.StartedDateToFilter);
            this.RemoveFromSession(this.TaskSearchArea);
            this.RemoveFromSession(this.UserIDFilter);

            this.RemoveFromSession(this, "Page_Index");
            
        }

  
        // To customize, override this method in SelectEditTaskPage.aspx.cs
        protected override void LoadViewState(object savedState)
        {
            // Runs after Init on postbacks, so the values read here replace the page index and
            // sort order restored from session in Control_Init.
            base.LoadViewState(savedState);

            // Empty or missing values leave the defaults, so IsNewRecord stays true and CheckSum
            // stays null.
            string IsNewRecord = (string)ViewState["IsNewRecord"];
            if (IsNewRecord != null && IsNewRecord.Length > 0)
                this.IsNewRecord = Boolean.Parse(IsNewRecord);

            string checkSum = (string)ViewState["CheckSum"];
            if (checkSum != null && checkSum.Length > 0)
                this.CheckSum = checkSum;

            // A present but non-numeric Page_Index makes int.Parse throw.
            string pageIndex = (string)ViewState["Page_Index"];
            if (pageIndex != null)
                PageIndex = int.Parse(pageIndex);

            // An empty or missing sort string gives a new OrderBy(true, true), the same default
            // that Control_Init uses.
            string orderBy = (string)ViewState["TaskRecordControl_OrderBy"];
            if (orderBy != null && orderBy.Length > 0) {
                // Parse the string and populate the column, direction pairs.
                this.CurrentSortOrder = OrderBy.FromXmlString(orderBy);
            } else {
                this.CurrentSortOrder = new OrderBy(true, true);
            }
    }

        // To customize, override this method in SelectEditTaskPage.aspx.cs
        protected override object SaveViewState()
        {
            // IsNewRecord can only be true if the user has navigated into the page.
            ViewState["IsNewRecord"] = this.IsNewRecord.ToString();

            // Keeping the checksum in view state is what lets SaveData detect a change made by
            // someone else between displaying the record and saving it.
            ViewState["CheckSum"] = this.CheckSum;
            ViewState["Page_Index"] = this.PageIndex.ToString();

            if (this.CurrentSortOrder != null) {
                ViewState["TaskRecordControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
            }

            // Call the base class's method 
            return (base.SaveViewState());
        }

        // Generate the event handling functions for pagination events.
        // Generate the event handling functions for sorting events.
        
        public virtual void SaveDataOnPage() {
              // A refreshed request skips the save, so resending a request does not save the same
              // edits again.
              if (this.Page.IsPageRefresh == false) {
                    this.SaveData();
              }              
        }

        // event handler for ImageButton
        public virtual void TaskPagination_FirstPage_Click(object sender, ImageClickEventArgs args)
        {

            // Step 1: Acquire a transaction object.
            try { 
                // Every pager handler first saves the record being edited and only then moves. A
                // failed save, such as the changed-by-another-user check, rolls back, leaves the
                // page where it was and shows the message.
                DbUtils.StartTransaction(); 

                // Step 2. Write event handler code in transacted manner.

                // If datasource has been modified since the user started modifying the record, throw an error.
                    
                this.SaveDataOnPage();

                // DataChanged makes PreRender load and bind the record at the new index.
                this.PageIndex = 0;
                this.DataChanged = true;
    
                // Step 3. Commit the transaction.
                this.Page.CommitTransaction(sender);
            } catch (Exception ex) {            
              
                // Step 4. Handle Exception.                    
                
                this.Page.RollBackTransaction(sender);
                // ErrorOnPage stops PreRender from reloading, so the user's unsaved input stays on
                // screen next to the alert.
                this.Page.ErrorOnPage = true;
                
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                DbUtils.EndTransaction();
            }           
        }

        // event handler for ImageButton
        public virtual void TaskPagination_LastPage_Click(object sender, ImageClickEventArgs args)
        {

            // Step 1: Acquire a transaction object.
            try { 
                DbUtils.StartTransaction(); 

                // Step 2. Write event handler code in transacted manner.

                // If datasource has been modified since the user started modifying the record, throw an error.
                    
                this.SaveDataOnPage();

                // LoadData turns this flag into PageIndex = TotalPages - 1 before clamping.
                this.DisplayLastPage = true;
                this.DataChanged = true;
    
                // Step 3. Commit the transaction.
                this.Page.CommitTransaction(sender);
            } catch (Exception ex) {            
              
                // Step 4. Handle Exception.                    
                
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;
                
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                DbUtils.EndTransaction();
            }           
        }

        // event handler for ImageButton
        public virtual void TaskPagination_NextPage_Click(object sender, ImageClickEventArgs args)
        {

            // Step 1: Acquire a transaction object.
            try { 
                DbUtils.StartTransaction(); 

                // Step 2. Write event handler code in transacted manner.

                // If datasource has been modified since the user started modifying the record, throw an error.
                    
                this.SaveDataOnPage();

                // No upper bound is checked here. LoadData clamps an index past the last record
                // back to the last one.
                this.PageIndex += 1;
                this.DataChanged = true;
    
                // Step 3. Commit the transaction.
                this.Page.CommitTransaction(sender);
            } catch (Exception ex) {            
              
                // Step 4. Handle Exception.                    
                
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;
                
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                DbUtils.EndTransaction();
            }           
        }

        /// <summary>
        /// Saves only when a record is shown, then jumps to the page number typed in the pager. A
        /// non-numeric entry makes Convert.ToInt32 throw, which is shown as an alert.
        /// </summary>
        public virtual void TaskPagination_PageSizeButton_Click(object sender, EventArgs args)
        {

            // Step 1: Acquire a transaction object.
            try { 
                DbUtils.StartTransaction(); 

                // Step 2. Write event handler code in transacted manner.

          if (this.RecordUniqueId != null)
              this.SaveDataOnPage();

                this.DataChanged = true;
                // The box holds a 1-based number, so typing 3 sets PageIndex 2. Values out of
                // range are clamped in LoadData.
                this.PageIndex = Convert.ToInt32(this.TaskPagination.CurrentPage.Text) - 1;
    
                // Step 3. Commit the transaction.
                this.Page.CommitTransaction(sender);
            } catch (Exception ex) {            
              
                // Step 4. Handle Exception.                    
                
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;
                
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                DbUtils.EndTransaction();
            }           
        }

        // event handler for ImageButton
        public virtual void TaskPagination_PreviousPage_Click(object sender, ImageClickEventArgs args)
        {

            // Step 1: Acquire a transaction object.
            try { 
                DbUtils.StartTransaction(); 

                // Step 2. Write event handler code in transacted manner.

                // If datasource has been modified since the user started modifying the record, throw an error.
                    
                this.SaveDataOnPage();

                // On the first record nothing changes and DataChanged stays false, so no reload is
                // triggered by this click.
                if (this.PageIndex > 0) {
                    this.PageIndex -= 1;
                    this.DataChanged = true;
                }
    
                // Step 3. Commit the transaction.
                this.Page.CommitTransaction(sender);
            } catch (Exception ex) {            
              
                // Step 4. Handle Exception.                    
                
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;
                
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                DbUtils.EndTransaction();
            }           
        }


        // Event Handler Code for SelectedIndexChanged event for UserIDFilter control.

         protected virtual void UserIDFilter_SelectedIndexChanged(object sender, System.EventArgs args)
         {
              // Only flags a reload. CreateWhereClause reads the new selection during PreRender.
              this.DataChanged = true;
         }

        // Build the WhereClause for the UserId1FKWhereClause Filter.
         public virtual WhereClause CreateWhereClause_UserId1DropDownList()
         {
             // Returns an empty clause, so the user drop-down lists users without any condition.
             WhereClause wc = new WhereClause();

             return wc;
         }

        // 'Populate the drop-down list filter for the ForeignKey field Id (aliased as "UserId1").'
        protected virtual void PopulateUserId1DropDownList(string selectedValue, int maxItems)
        {
            WhereClause whereClause = CreateWhereClause_UserId1DropDownList();
            OrderBy orderBy = new OrderBy(false, true);
            orderBy.Add(UsersTable.UserName0, OrderByItem.OrderDir.Asc);
              
            this.UserId1.Items.Clear();

            // Users are read in name order, capped at maxItems. A user without an ID gets an item
            // with null text and value.
            UsersRecord[] itemValues = UsersTable.GetRecords(whereClause, orderBy, 0, maxItems);
            foreach (UsersRecord itemValue in itemValues)
            {
                string value = null;
                string text = null;
                if (itemValue.UserId0Specified) {
                  value = itemValue.UserId0.ToString();
                  text = itemValue.Format(UsersTable.UserName0);
                } 
                ListItem newItem = new ListItem(text, value);
                this.UserId1.Items.Add(newItem);
            }
          
            bool valueExistsInList = false;
            if (selectedValue != null && selectedValue.Length > 0) {
                // The selected value is matched as given and then in its formatted form, so either
                // representation finds the existing item.
                if (MiscUtils.SetSelectedValue(this.UserId1, selectedValue)  ||
                    MiscUtils.SetSelectedValue(this.UserId1, TaskTable.UserId0.Format(selectedValue))) {
                  valueExistsInList = true;
                }
            }
            // A value not found among the loaded users, for example one beyond the 100-item cap,
            // is inserted at the top and selected so the record's user is still shown.
            if (!valueExistsInList && selectedValue != null && selectedValue.Length > 0) {
                string selectedText = TaskTable.UserId0.Format(selectedValue);

                ListItem newItem = new ListItem(selectedText, selectedValue);
                newItem.Selected = true;
                this.UserId1.Items.Insert(0, newItem);
            }
    
            // The Please Select entry is inserted last, so it always ends up first in the list.
            this.UserId1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
        }

        // 'event handler for ImageButton'
        public virtual void TaskCopyButton_Click(object sender, ImageClickEventArgs args)
        {
        
            // Create a string to hold the redirect url to be specified in location header.
            string redirectUrl = "../Task/AddTaskPage.aspx" + "?" + "Task" + "=" + "{PK}";


            bool codeExecuted = true;
        
            string exceptionMessage = null;
            
            // Step 1: Acquire a transaction object.
            try { 
              // Start a database transaction
                  DbUtils.StartTransaction();
                  // The {PK} placeholder in the URL requires a current record. The
                  // ModifyRedirectUrl override below throws when there is none, and that is
                  // reported through the alert in the catch block.
                  redirectUrl = this.ModifyRedirectUrl(redirectUrl, "",  false);
                  redirectUrl = Page.ModifyRedirectUrl(redirectUrl, "",  false);
              // End the database transaction
              Page.CommitTransaction(sender);

            } catch (Exception ex) {
              // 'RollBack Transaction'
              Page.RollBackTransaction(sender);
              // codeExecuted stays false only after a failure, which prevents the redirect below.
              codeExecuted = false;
              Page.ErrorOnPage = true;
              MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                DbUtils.EndTransaction();
            }
        
            // Step 4. Commit the transaction and Handle 'Navigation' 'or' handle the exception.
            //          If the code is successfully executed then navigate to the 'Redirect Url'.
            if (codeExecuted) {
                // The redirect runs after the try block, so it is not caught by the handler above.
                // ShouldSaveControlsToSession is set before leaving the page.
                Page.ShouldSaveControlsToSession = true;
                Page.Response.Redirect(redirectUrl);
            }
            //          if exception has occured then inform the user through the 'UI'.
            /*Handle Failure*/ 
            else if (exceptionMessage != null && !codeExecuted)  {
                Page.ShouldSaveControlsToSession = true; 
                Page.CloseWindow(!codeExecuted);
            }

        }

        
        // 'event handler for ImageButton'
        public virtual void TaskDeleteButton_Click(object sender, ImageClickEventArgs args)
        {

            // Step 1: Acquire a transaction object.
            try { 
              // Start a database transaction
                DbUtils.StartTransaction();
                // On a refreshed request nothing is deleted, so resending the request does not
                // delete a second record.
                if (this.Page.IsPageRefresh == false) {
                    // GetRecord returns the loaded DataSource, or the record fetched by
                    // RecordUniqueId, or null, and null is reported as no record selected.
                    if (this.GetRecord() == null) 
                      throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
                    this.Delete();
                    // ResetData and DataChanged make PreRender reload. LoadData then clamps
                    // PageIndex if the deleted record was the last one.
                    this.DataChanged = true;
                    this.ResetData = true;
                }
              // End the database transaction
              Page.CommitTransaction(sender);
            } catch (Exception ex) {
              // 'RollBack Transaction'
              Page.RollBackTransaction(sender);
              Page.ErrorOnPage = true;
              MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                DbUtils.EndTransaction();
            }
            
        }

        // event handler for ImageButton
        public virtual void TaskNewButton_Click(object sender, ImageClickEventArgs args)
        {
        
            // Create a string to hold the redirect url to be specified in location header.
            string redirectUrl = "../Task/AddTaskPage.aspx";


            bool codeExecuted = true;
        
            string exceptionMessage = null;
            
            // Step 1: Acquire a transaction object.
            try { 
              // Start a database transaction
                  DbUtils.StartTransaction();
                  // The add-task URL has no placeholder, so the ModifyRedirectUrl override does
                  // not need a current record here.
                  redirectUrl = this.ModifyRedirectUrl(redirectUrl, "",  false);
                  redirectUrl = Page.ModifyRedirectUrl(redirectUrl, "",  false);
              // End the database transaction
              Page.CommitTransaction(sender);

            } catch (Exception ex) {
              // 'RollBack Transaction'
              Page.RollBackTransaction(sender);
              codeExecuted = false;
              Page.ErrorOnPage = true;
              MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                DbUtils.EndTransaction();
            }
            
            // Step 4. Commit the transaction and Handle 'Navigation' 'or' handle the exception.
            //          If the code is successfully executed then navigate to the 'Redirect Url'.
            if (codeExecuted) {
                Page.ShouldSaveControlsToSession = true;
                Page.Response.Redirect(redirectUrl);
            }
            //          if exception has occured then inform the user through the 'UI'.
            /*Handle Failure*/ 
            else if (exceptionMessage != null && !codeExecuted)  {
                Page.ShouldSaveControlsToSession = true; 
                Page.CloseWindow(!codeExecuted);
            }

        }

        // event handler for ImageButton
        public virtual void TaskRefreshButton_Click(object sender, ImageClickEventArgs args)
        {

            // Step 1: Acquire a transaction object.
            try { 
              // Start a database transaction
                DbUtils.StartTransaction();
                // Looks up the control with ID TaskRecordControl anywhere on the page and sets
                // ResetData on it, so that control reloads in its PreRender.
                TaskRecordControl ctrlTaskRecordControl =  (TaskRecordControl) Page.FindControlRecursively("TaskRecordControl");
                ctrlTaskRecordControl.ResetData = true;
              // End the database transaction
              Page.CommitTransaction(sender);
            } catch (Exception ex) {
              // 'RollBack Transaction'
              Page.RollBackTransaction(sender);
              Page.ErrorOnPage = true;
              MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                DbUtils.EndTransaction();
            }
            
        }

        // event handler for ImageButton
        public virtual void TaskResetButton_Click(object sender, ImageClickEventArgs args)
        {

            // Step 1: Acquire a transaction object.
            try { 
              // Start a database transaction
                DbUtils.StartTransaction();
                  // UI Changes
                this.UserIDFilter.ClearSelection();
                // Clearing the filter boxes, the list selection and RecordUniqueId, then setting
                // DataChanged, makes PreRender reload from the unfiltered set.
                this.StartedDateFromFilter.Text = "";
                this.StartedDateToFilter.Text = "";
                this.TaskSearchArea.Text = "";
                  this.RecordUniqueId = null;
                  this.DataChanged = true;
              // End the database transaction
              Page.CommitTransaction(sender);
            } catch (Exception ex) {
              // 'RollBack Transaction'
              Page.RollBackTransaction(sender);
              Page.ErrorOnPage = true;
              MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                DbUtils.EndTransaction();
            }
                        
        }

        // event handler for ImageButton
        public virtual void TaskSaveButton_Click(object sender, ImageClickEventArgs args)
        {

            // Step 1: Acquire a transaction object.
            try { 
              // Start a database transaction
                  DbUtils.StartTransaction();
                  // Saves through SaveDataOnPage, so the checksum test and the refresh check both
                  // apply. A failure rolls back and is shown as an alert.
                  this.SaveDataOnPage();
              // End the database transaction
              Page.CommitTransaction(sender);
            } catch (Exception ex) {
              // 'RollBack Transaction'
              Page.RollBackTransaction(sender);
              Page.ErrorOnPage = true;
              MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                DbUtils.EndTransaction();
            }
            
        }

        // event handler for ImageButton
        public virtual void UserId1AddRecordLink_Click(object sender, ImageClickEventArgs args)
        {
        
            // Create a string to hold the redirect url to be specified in location header.
            string redirectUrl = "../Users/AddUsersPage.aspx";


            bool codeExecuted = true;
        
            string exceptionMessage = null;
            
            // Step 1: Acquire a transaction object.
            try { 
              // Start a database transaction
                  DbUtils.StartTransaction();
                  // Server-side path of the add-user link. The Target and DFKA parameters added to
                  // the RedirectUrl attribute in Control_Init are not part of this URL.
                  redirectUrl = this.ModifyRedirectUrl(redirectUrl, "",  false);
                  redirectUrl = Page.ModifyRedirectUrl(redirectUrl, "",  false);
              // End the database transaction
              Page.CommitTransaction(sender);

            } catch (Exception ex) {
              // 'RollBack Transaction'
              Page.RollBackTransaction(sender);
              codeExecuted = false;
              Page.ErrorOnPage = true;
              MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                DbUtils.EndTransaction();
            }
        
            // Step 4. Commit the transaction and Handle 'Navigation' 'or' handle the exception.
            //          If the code is successfully executed then navigate to the 'Redirect Url'.
            if (codeExecuted) {
                Page.ShouldSaveControlsToSession = true;
                Page.Response.Redirect(redirectUrl);
            }
            //          if exception has occured then inform the user through the 'UI'.
            /*Handle Failure*/ 
            else if (exceptionMessage != null && !codeExecuted)  {
                Page.ShouldSaveControlsToSession = true; 
                Page.CloseWindow(!codeExecuted);
            }

        }


        // event handler for ImageButton
        public virtual void TaskFilterButton_Click(object sender, System.EventArgs args)
        {
            // Step 1: Acquire a transaction object.
            try { 
                DbUtils.StartTransaction(); 
                // The filter values are read during PreRender, so the handler only needs to flag a
                // reload.
                this.DataChanged = true;
                // End the database transaction
                this.Page.CommitTransaction(sender);
            } catch (Exception ex) {
                // RollBack Transaction
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                DbUtils.EndTransaction();
            }        
        }

        // event handler for ImageButton
        public virtual void TaskSearchButton_Click(object sender, System.EventArgs args)
        {
            // Step 1: Acquire a transaction object.
            try { 
                DbUtils.StartTransaction(); 
                // Same as the filter button: the search text is applied when PreRender rebuilds
                // the where clause.
                this.DataChanged = true;
                // End the database transaction
                this.Page.CommitTransaction(sender);
            } catch (Exception ex) {
                // RollBack Transaction
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                DbUtils.EndTransaction();
            }        
        }


        // Event Handler Code for SelectedIndexChanged event for UserId1 control.

         protected virtual void UserId1_SelectedIndexChanged(object sender, System.EventArgs args)
         {
              // Takes the value posted for UserId1 from the request. When neither the raw nor the
              // formatted value is in the list, it is inserted at the top and selected so the
              // choice is kept.
              string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.UserId1);
              if (selectedValue != null && selectedValue.Length > 0) {
                  if (!MiscUtils.SetSelectedValue(this.UserId1, selectedValue) &&
                      !MiscUtils.SetSelectedValue(this.UserId1, TaskTable.UserId0.Format(selectedValue))) {
                      string selectedDisplayValue = TaskTable.UserId0.Format(selectedValue);
                      ListItem newItem = new ListItem(selectedDisplayValue, selectedValue);
                      newItem.Selected = true;
                      this.UserId1.Items.Insert(0, newItem);
                  }
              }
            
         }

  
        /// <summary>
        /// True until DataBind binds a created record. Kept across postbacks through view state.
        /// </summary>
        public virtual bool IsNewRecord { 
            get {
                return this._IsNewRecord;
            }
            set {
                this._IsNewRecord = value;
            }
        }
        /// <summary>
        /// Set by event handlers to ask PreRender for a reload. It is not kept in view state, so it
        /// starts as false on each request.
        /// </summary>
        public virtual bool DataChanged { 
            get {
                return this._DataChanged;
            }
            set {
                this._DataChanged = value;
            }
        }
        /// <summary>
        /// Also read by PreRender. Set after saves and deletes and by the refresh button.
        /// </summary>
        public virtual bool ResetData { 
            get {
                return this._ResetData;
            }
            set {
                this._ResetData = value;
            }
        }

    /// <summary>
    /// The XML primary key of the bound record, kept in view state. Delete and GetRecord use it
    /// when DataSource has not been loaded in the current request.
    /// </summary>
    public string RecordUniqueId {
            get {
                return (string)ViewState["BaseTaskRecordControl_Rec"];
            }
            set {
                ViewState["BaseTaskRecordControl_Rec"] = value;
            }
        }

        /// <summary>
        /// Defaults used on each new request before view state is restored.
        /// </summary>
        private bool _IsNewRecord  = true;
        private bool _DataChanged = false;
        private bool _ResetData = false;
        

    /// <summary>
    /// Not persisted. LoadData rebuilds it on every reload.
    /// </summary>
    private velnelio.Business.TaskRecord _DataSource;
    public velnelio.Business.TaskRecord DataSource {
      get {
        return this._DataSource;
      }
      set {
        this._DataSource = value;
      }
    }
    
    /// <summary>
    /// The checksum taken when the record was first displayed, restored from view state on postback
    /// and compared in SaveData.
    /// </summary>
    private string _checkSum = null;
    public virtual string CheckSum {
      get {
        return this._checkSum;
      }
      set {
        this._checkSum = value;
      }
    }


    /// <summary>
    /// Not persisted. LoadData sets it to the count of matching records, and BindPaginationControls
    /// reads it.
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
    /// Zero-based position of the shown record within the matching records. Kept in both session
    /// and view state.
    /// </summary>
    private int _PageIndex; // index value used for pagination.
    public virtual int PageIndex {
      get {
        return this._PageIndex;
      }
      set {
        this._PageIndex = value;
      }
    }

    /// <summary>
    /// Read by LoadData to jump to the final record. The Last button sets it.
    /// </summary>
    private bool _DisplayLastPage;
      
    public virtual bool DisplayLastPage {
      get {
        return this._DisplayLastPage;
      }
      set {
        this._DisplayLastPage = value;
      }
    }

    // 'Current SortOrder' contains the current sort order.  
    //  It is an arraylist of 'ColumnName, OrderByItem' pairs.
    // It is used by the 'OrderByclause' to create the sort clause.
    private OrderBy _CurrentSortOrder;
    
    /// <summary>
    /// Stored as XML in both session and view state and passed to GetRecords by LoadData.
    /// </summary>
    public OrderBy CurrentSortOrder {
      get {
        return this._CurrentSortOrder;
      }
      set {
        this._CurrentSortOrder = value;
      }
    }
    

    
    // Following properties are helper functions to make it easier to reference
    // controls in the markup for the current UI.
    public System.Web.UI.WebControls.TextBox ExpectedEndDate {
      get {
        // Each accessor searches the control tree by ID on every access and casts the result. A
        // control with that ID but of a different type makes the cast throw.
        return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "ExpectedEndDate");
      }
    }
        
    public System.Web.UI.WebControls.Literal ExpectedEndDateLabel {
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "ExpectedEndDateLabel");
      }
    }
        
    public System.Web.UI.WebControls.TextBox StartedDate {
      get {
        return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "StartedDate");
      }
    }
        
    public System.Web.UI.WebControls.TextBox StartedDateFromFilter {
      get {
        return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "StartedDateFromFilter");
      }
    }
        
    public System.Web.UI.WebControls.Literal StartedDateLabel {
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "StartedDateLabel");
      }
    }
        
    public System.Web.UI.WebControls.Literal StartedDateLabel1 {
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "StartedDateLabel1");
      }
    }
        
    public System.Web.UI.WebControls.TextBox StartedDateToFilter {
      get {
        return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "StartedDateToFilter");
      }
    }
        
    public System.Web.UI.WebControls.ImageButton TaskCopyButton {
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TaskCopyButton");
      }
    }
        
    public System.Web.UI.WebControls.ImageButton TaskDeleteButton {
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TaskDeleteButton");
      }
    }
        
    public System.Web.UI.WebControls.TextBox TaskDscription {
      get {
        return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "TaskDscription");
      }
    }
        
    public System.Web.UI.WebControls.Literal TaskDscriptionLabel {
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "TaskDscriptionLabel");
      }
    }
        
    public IThemeButton TaskFilterButton {
      get {
        return (IThemeButton)MiscUtils.FindControlRecursively(this, "TaskFilterButton");
      }
    }
        
    public System.Web.UI.WebControls.ImageButton TaskNewButton {
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TaskNewButton");
      }
    }
        
    public IPaginationShort TaskPagination {
      get {
        return (IPaginationShort)MiscUtils.FindControlRecursively(this, "TaskPagination");
      }
    }
        
    public System.Web.UI.WebControls.ImageButton TaskRefreshButton {
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TaskRefreshButton");
      }
    }
        
    public System.Web.UI.WebControls.ImageButton TaskResetButton {
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TaskResetButton");
      }
    }
        
    public System.Web.UI.WebControls.ImageButton TaskSaveButton {
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TaskSaveButton");
      }
    }
        
    public System.Web.UI.WebControls.TextBox TaskSearchArea {
      get {
        return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "TaskSearchArea");
      }
    }
        
    public IThemeButton TaskSearchButton {
      get {
        return (IThemeButton)MiscUtils.FindControlRecursively(this, "TaskSearchButton");
      }
    }
        
    public System.Web.UI.WebControls.Literal TaskTitle {
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "TaskTitle");
      }
    }
        
    public System.Web.UI.WebControls.DropDownList UserId1 {
      get {
        return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "UserId1");
      }
    }
        
    public System.Web.UI.WebControls.ImageButton UserId1AddRecordLink {
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "UserId1AddRecordLink");
      }
    }
        
    public System.Web.UI.WebControls.ListBox UserIDFilter {
      get {
        return (System.Web.UI.WebControls.ListBox)MiscUtils.FindControlRecursively(this, "UserIDFilter");
      }
    }
        
    public System.Web.UI.WebControls.Literal UserIDLabel {
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "UserIDLabel");
      }
    }
        
    public System.Web.UI.WebControls.Literal UserIDLabel1 {
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "UserIDLabel1");
      }
    }

    /// <summary>
    /// Hides the base Page property and casts it, so the handlers can reach the transaction,
    /// resource and error members of BaseApplicationPage.
    /// </summary>
    public BaseApplicationPage Page { 
      get {
        return ((BaseApplicationPage)base.Page);
      }
    }

    // To customize, override this method in SelectEditTaskPage.aspx.cs
    public TaskRecord GetRecord() {
      // Prefers the DataSource loaded in this request. Otherwise it fetches by the stored key, and
      // it returns null when neither is available.
      TaskRecord rec = null;

      if (this.DataSource != null) {
        return this.DataSource;
      }
      
      if (this.RecordUniqueId != null)
        rec = BaseTaskTable.GetRecord(this.RecordUniqueId, true);
      return rec;  
    }        

    // To customize, override this method in SelectEditTaskPage.aspx.cs
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
      // Any error while getting the record is swallowed, so a failed lookup is treated like a
      // missing record.
      TaskRecord rec = null;
      try {
        rec = this.GetRecord();
      } catch (Exception) {
      }

      // URLs containing a placeholder brace, such as the copy button's {PK}, need a record.
      // Without one the NoRecSelected error is raised.
      if (rec == null && url.IndexOf("{") >= 0) 
        throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
    
      // Passes the record, which may be null for URLs without placeholders, to the four-argument
      // overload that builds the final URL.
      return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
    }
}

}
