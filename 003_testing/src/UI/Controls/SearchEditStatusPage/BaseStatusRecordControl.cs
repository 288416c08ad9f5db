/*
 * Shows one Status row at a time in an editable form and picks that row from a filtered, sorted
 * result set by a zero-based PageIndex, which the pager buttons move. Control_Init restores filter
 * values, sort order and page index from session on a first request and wires every button. Click
 * handlers mostly set the DataChanged or ResetData flags, and Control_PreRender then runs LoadData
 * and DataBind inside a transaction. LoadData builds a where clause from the filter controls and
 * DataBind pushes the record and its checksum into the form. SaveData reloads by RecordUniqueId,
 * compares checksums, copies the text boxes back and saves. A second CreateWhereClause overload
 * reads filter values that Control_Load stores in session so it can serve type-ahead suggestions,
 * which FormatSuggestions trims around the match.
 */
#region "Imports"

using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Collections;
using BaseClasses.Data;
using BaseClasses.Utils;
using BaseClasses.Web.UI.WebControls;

using testing.Business;

#endregion

namespace testing.UI.Controls.SearchEditStatusPage
{
/// <summary>
/// State is kept in two places. RecordUniqueId, CheckSum, IsNewRecord, PageIndex and
/// CurrentSortOrder go to ViewState. Filter values, sort order and page index also go to session,
/// so they can be restored on a later first request after leaving the page. Most handlers and query
/// builders are virtual so a subclass can replace them.
/// </summary>
public class BaseStatusRecordControl : BaseApplicationRecordControl
{
        #region "Event Handlers"


        /// <summary>
        /// The handlers are attached here so they follow the page lifecycle: Init restores state,
        /// Load records filter values, and PreRender reloads data after the postback event handlers
        /// have set their flags.
        /// </summary>
        public BaseStatusRecordControl()
        {
                this.Init += new EventHandler(Control_Init);
                this.Load += new EventHandler(Control_Load);
                this.PreRender += new EventHandler(Control_PreRender);
        }

        /// <summary>
        /// Saved values are restored only on a first request, because on a postback the controls
        /// already carry the posted values. Each session entry is read before
        /// ClearControlsFromSession runs at the end, so a saved filter is applied once and then
        /// dropped from session.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {

                // Setup the pagination events.
                StatusPagination.FirstPage.Click += new System.Web.UI.ImageClickEventHandler(this.StatusPagination_FirstPage_Click);
                StatusPagination.LastPage.Click += new System.Web.UI.ImageClickEventHandler(this.StatusPagination_LastPage_Click);
                StatusPagination.NextPage.Click += new System.Web.UI.ImageClickEventHandler(this.StatusPagination_NextPage_Click);
                StatusPagination.PageSizeButton.Click += new EventHandler(this.StatusPagination_PageSizeButton_Click);
                StatusPagination.PreviousPage.Click += new System.Web.UI.ImageClickEventHandler(this.StatusPagination_PreviousPage_Click);
        
        
                // Setup the filter and search events.
                StatusFilter.SelectedIndexChanged += new System.EventHandler(this.StatusFilter_SelectedIndexChanged);

                // The saved list value is a string built by SaveControlsToSession with a '$'
                // before each value. For example "$Open$Closed" splits into "", "Open" and
                // "Closed".
                if (!Page.IsPostBack && this.InSession(this.StatusFilter))
                {
                        string sOrigVal = this.GetFromSession(this.StatusFilter);
                        if(sOrigVal != null)
                        {

                                string[] arr = sOrigVal.Split('$');
                                int i = 0;
                                foreach(string s in arr)
                                {
                                        // Only an empty first piece is skipped. An empty piece
                                        // anywhere else is still added as a list item.
                                        if(i == 0 && s.ToString().Equals(""))
                                        {
                                                //skip the first item since it is empty
                                        }
                                        else
                                        {
                                                // Add each value in front so it doesn't get cleared out in the DataBind
                                                this.StatusFilter.Items.Add(s);
                                                // FindByValue returns the first item with that
                                                // value, so if a value already existed in the list
                                                // only its first copy is selected here. The loop
                                                // below then selects every item.
                                                this.StatusFilter.Items.FindByValue(s).Selected = true;
                                        }
                                        i++;
                                }


                                // This marks every item in the list as selected, including any
                                // items that were there before the restore. The whole restored set
                                // therefore counts as the current selection when DataBind rebuilds
                                // the list.
                                foreach (System.Web.UI.WebControls.ListItem li in this.StatusFilter.Items)
                                {
                                        li.Selected = true;
                                }
                        }
                }

                // The range boxes and the search box are restored in the same way, each from its
                // own session entry and only on a first request.
                if (!Page.IsPostBack && this.InSession(this.StatusIDFromFilter))
                        this.StatusIDFromFilter.Text = this.GetFromSession(this.StatusIDFromFilter);

                if (!Page.IsPostBack && this.InSession(this.StatusIDToFilter))
                        this.StatusIDToFilter.Text = this.GetFromSession(this.StatusIDToFilter);

                if (!Page.IsPostBack && this.InSession(this.StatusSearchArea))
                        this.StatusSearchArea.Text = this.GetFromSession(this.StatusSearchArea);




                // Setup the button events.
                this.StatusCopyButton.Click += new System.Web.UI.ImageClickEventHandler(this.StatusCopyButton_Click);
                this.StatusDeleteButton.Click += new System.Web.UI.ImageClickEventHandler(this.StatusDeleteButton_Click);
                this.StatusNewButton.Click += new System.Web.UI.ImageClickEventHandler(this.StatusNewButton_Click);
                this.StatusRefreshButton.Click += new System.Web.UI.ImageClickEventHandler(this.StatusRefreshButton_Click);
                this.StatusResetButton.Click += new System.Web.UI.ImageClickEventHandler(this.StatusResetButton_Click);
                this.StatusSaveButton.Click += new System.Web.UI.ImageClickEventHandler(this.StatusSaveButton_Click);
  
                
                // Both controls are looked up by id when this runs. The save button is registered
                // as a postback trigger for the update panel named StatusRecordControlUpdatePanel.
                this.Page.RegisterPostBackTrigger(
                        MiscUtils.FindControlRecursively(this, "StatusSaveButton")
                        ,MiscUtils.GetParentControlObject(this, "StatusRecordControlUpdatePanel"));
  
 
                // The filter and search buttons are IThemeButton wrappers, so their clicks are
                // attached to the inner Button that each one exposes.
                this.StatusFilterButton.Button.Click += new System.EventHandler(this.StatusFilterButton_Click);
                this.StatusSearchButton.Button.Click += new System.EventHandler(this.StatusSearchButton_Click);




                        // Setup the sort order.

                        if(InSession(this, "Order_By"))
                                this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
                        else
                                this.CurrentSortOrder = new OrderBy(true, true);
        
              
                // The page index defaults to "0" when session holds nothing, and Convert.ToInt32
                // throws on text that is not a number. It is read before ClearControlsFromSession
                // removes Page_Index. On a postback, LoadViewState runs after Init and replaces
                // PageIndex and CurrentSortOrder with their ViewState copies.
                this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));

                
                // Clear the controls from session.
                this.ClearControlsFromSession();
        }


        /// <summary>
        /// This runs on every request, both first loads and postbacks, before any click handler. So
        /// the _Ajax session entries always hold the filter values most recently posted, ready for
        /// the type-ahead requests that read them.
        /// </summary>
        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
                // Save the prev, curr, next keys to session to allow fast navigation as well as paging.
                this.SaveControlsToSession_Ajax();


                // Show confirmation message on Click
                this.StatusDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "testing") + "'));");

        }

        /// <summary>
        /// Picks the record to show. It counts the matches for the where clause, fetches one batch
        /// of matching records in the current sort order, clamps PageIndex into that batch and
        /// reloads the chosen row by its key. One pager "page" is one record, so TotalPages equals
        /// the record count. The panel named StatusRecordControlPanel is shown only when a record
        /// was found.
        /// </summary>
        public virtual void LoadData()
        {
                WhereClause wc = this.CreateWhereClause();
                // The panel is looked up across the whole page, not just inside this control. If
                // no panel is found, the visibility steps are skipped.
                Panel sourcePanel = (Panel)Page.FindControlRecursively("StatusRecordControlPanel");
                if (sourcePanel != null) sourcePanel.Visible = true;
                

                // If there is no where clause we will not run the query.
                if (wc == null || wc.RunQuery == false)
                {
                        // Initialize an empty record
                        this.DataSource = new StatusRecord();

                        // When no query runs, a new, unsaved StatusRecord becomes the DataSource
                        // so DataBind still has an object to format, and the form panel is hidden.
                        // RecordUniqueId is left as it was on this path.
                        if (sourcePanel != null) sourcePanel.Visible = false;
                        
                        return;
                }

                // Get the total number of records (without pagination logic) to be used in
                // pagination UI.
                this.TotalPages = StatusTable.GetRecordCount(wc);



                // If the control is set to display last page, then calculate the last page index.
                if (this.DisplayLastPage == true)
                        this.PageIndex = this.TotalPages - 1;
                

                // Create the order by clause.
                OrderBy orderByClause = this.CreateOrderBy();
                // Load the array of matching records.
                StatusRecord[] recordList = StatusTable.GetRecords(wc, orderByClause, StatusTable.MIN_PAGE_NUMBER, StatusTable.MAX_BATCH_SIZE);


                // If there are no records in the database display an empty record.
                if (recordList.Length == 0)
                {
                        //Done to prevent an exception being thrown in the pagination control
                        this.PageIndex = 0;        
                        
                    // An empty result also clears RecordUniqueId, so a later SaveData falls back
                    // to LoadData instead of reloading an old key.
                    this.DataSource = new StatusRecord();
                        this.RecordUniqueId = null;
                        
                        if (sourcePanel != null) sourcePanel.Visible = false;
                        return;
                }


                // PageIndex is 0-based and is used to loop through the records.
                if (this.PageIndex >= recordList.Length) {
                        // The clamp uses the length of the fetched batch, which holds at most
                        // StatusTable.MAX_BATCH_SIZE records starting at
                        // StatusTable.MIN_PAGE_NUMBER. For example, PageIndex 7 with 5 records in
                        // the batch becomes 4.
                        this.PageIndex = recordList.Length - 1;
                } else if (this.PageIndex < 0) {
                        // A negative index can come from the page-size box (typing 0 gives -1) and
                        // is raised to 0. The chosen row is then fetched again from the table by
                        // its key in XML form, not taken from the batch.
                        this.PageIndex = 0;
                }
                // Retrive current record from the data base.
                this.DataSource = StatusTable.GetRecord(
                        recordList[this.PageIndex].GetID().ToXmlString(), true);



        }
       

        /// <summary>
        /// Binds the record LoadData chose, after base.DataBind. It captures the checksum used by
        /// the concurrency check, refreshes the pager text, rebuilds the status list while keeping
        /// its selection, fills the two text boxes, and sets IsNewRecord and RecordUniqueId from
        /// the record's identity. A null DataSource stops it right after the base call.
        /// </summary>
        public override void DataBind()
        {
                base.DataBind();


  
                // If it is New then stop
                if (this.DataSource == null)
                        return;
  
    
                // Get the checksum value only when checksum is null.
                if (this.DataSource.IsCreated && this.DataSource.GetID().ToXmlString() != this.RecordUniqueId) this.CheckSum = ""; // another record is shown now
                // CheckSum is refilled only while it is empty. The line above empties it when a
                // stored record whose key differs from RecordUniqueId is now bound, so moving to
                // another record captures that record's checksum. Rebinding the same record keeps
                // the value first captured, which SaveData compares against.
                if (this.DataSource.GetCheckSumValue() != null)
                        if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
                                this.CheckSum = this.DataSource.GetCheckSumValue().Value;
    
      
                // The pager reads PageIndex and TotalPages, both set by LoadData earlier in the
                // same request.
                this.BindPaginationControls();
      

                // All the data manipulation is done, now bind the data objects to the UI.
                ArrayList al = null;
                // If the '$'-joined session value is still present, it is split into an ArrayList
                // that includes the empty first piece. That list is passed with the list box to
                // MiscUtils.GetSelectedValueList to work out which values to select again.
                string sOrigVal = this.GetFromSession(this.StatusFilter);

                if (sOrigVal != null)
                {
                        al = new ArrayList();
                        string[] arr = sOrigVal.Split('$');
                        foreach (string s in arr)
                        {
                                al.Add(s);
                        }
                }

                // The list is reloaded from the table on every bind, with at most 500 Status
                // values.
                this.PopulateStatusFilter(MiscUtils.GetSelectedValueList(this.StatusFilter, al), 500);



                // Setup the binding for the Status label.
                if (this.DataSource.StatusSpecified)
                {
                        // The Specified flag chooses between the record's own formatted value and
                        // the column's formatted default, so a new empty record shows the column
                        // default.
                        string formattedValue = this.DataSource.Format(StatusTable.Status);
                        this.Status.Text = formattedValue;
                }
                else
                        this.Status.Text = StatusTable.Status.Format(StatusTable.Status.DefaultValue);
                // Setup the binding for the StatusID label.
                if (this.DataSource.StatusIDSpecified)
                {
                        string formattedValue = this.DataSource.Format(StatusTable.StatusID);
                        this.StatusID.Text = formattedValue;
                }
                else
                        this.StatusID.Text = StatusTable.StatusID.Format(StatusTable.StatusID.DefaultValue);



                // If we do not have a record id then act like this is a new record.
                this.IsNewRecord = true;
                // IsCreated tells a row read from the database apart from a new in-memory
                // StatusRecord. DataBind sets RecordUniqueId only for created rows; otherwise
                // RecordUniqueId keeps whatever value it had before.
                if (this.DataSource.IsCreated)
                {
                        this.IsNewRecord = false;
                        this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
                }


        }


        /// <summary>
        /// First and Previous are enabled unless the index is 0, and Next and Last unless the index
        /// is the last one. Next and Last are also disabled when there are no pages. Example:
        /// PageIndex 2 with TotalPages 5 shows "3" of "5" with all four buttons enabled, while
        /// PageIndex 4 disables Next and Last.
        /// </summary>
        protected virtual void BindPaginationControls()
        {
                // Setup the pagination controls.
                StatusPagination.FirstPage.Enabled = !(this.PageIndex == 0);
                StatusPagination.LastPage.Enabled = !(this.PageIndex == (this.TotalPages - 1));
                if (this.TotalPages == 0)
                        StatusPagination.LastPage.Enabled = false;
        
                StatusPagination.NextPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
                if (this.TotalPages == 0)
                        StatusPagination.NextPage.Enabled = false;
        
                StatusPagination.PreviousPage.Enabled = !(this.PageIndex == 0);
    
    
                // Bind the buttons for StatusTableControl pagination.
                if (this.TotalPages > 0)
                        StatusPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
                else
                        StatusPagination.CurrentPage.Text = "0";

                        
                StatusPagination.TotalPages.Text = this.TotalPages.ToString();
        }


        /// <summary>
        /// Concurrency check. CheckSum holds the value DataBind captured when it was empty, and
        /// the record is read again below. If the two differ, the row changed in between and
        /// the save stops with an error before anything is written. The check is skipped when
        /// either side is null.
        /// </summary>
        public virtual void SaveData()
        {
                // 1. Load the existing record from the database. Since we save the record and not the table
                //    this will overwrite any changes that might have happened in the database since the last
                //    time the record was loaded.
                if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
                        this.DataSource = StatusTable.GetRecord(this.RecordUniqueId, true);
                else
                        this.LoadData();
          
                // 2. Validate the data.  Override in derived class to add custom validation.
                //    Throws an ApplicationException containing the first error message encountered
                //    if validation fails.      
                if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null
                                && this.CheckSum != this.DataSource.GetCheckSumValue().Value)
                        throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "testing"));
                        

                // Validate is an empty hook here. It runs after the checksum check and before
                // GetUIData, so an override sees the values just reloaded from the database, not
                // the user's edits.
                this.Validate();


                // 3. Set the values in the record with data from UI controls.  Override in derived class to set additional fields.
                this.GetUIData();

        
                // 4. Save in the database.
                //    We should not save the record if the data did not change. This
                //    will save a database hit and avoid triggering any database triggers.
                if (this.DataSource.IsAnyValueChanged)
                        // Save the record to the database.
                        this.DataSource.Save();
            
        
                // 5. Set DataChanged to true. This will force the data to be reloaded from the database when the 
                //    page goes into DataBinding stage. If we would not do this, the record we just saved would
                //    populate the controls and would give the end user the impression that we reverted the changes 
                //    we made to the record but didn't.
                this.DataChanged = true;
                // Setting ResetData as well as DataChanged makes Control_PreRender reload and
                // rebind the saved row in this request.
                this.ResetData = true;
      
                // Emptying CheckSum lets the next DataBind capture the checksum of the row as just
                // saved. A second save from the same form is then compared with that new value.
                this.CheckSum = "";

      
        
        }


        /// <summary>
        /// Only the two text boxes are copied back into DataSource; the filter controls never reach
        /// the record. DataSource must already be set, which SaveData ensures before calling this.
        /// </summary>
        public virtual void GetUIData()
        {
                this.DataSource.Parse(this.Status.Text, StatusTable.Status);
                this.DataSource.Parse(this.StatusID.Text, StatusTable.StatusID);
        }


        /// <summary>
        /// Returns CurrentSortOrder unchanged. That value comes from session in Control_Init or
        /// from ViewState, and otherwise is a new OrderBy(true, true) with no columns added here.
        /// </summary>
        public virtual OrderBy CreateOrderBy()
        {
                return this.CurrentSortOrder;
        }
        
        /// <summary>
        /// Builds the filter LoadData uses. It combines the list box (selected statuses joined with
        /// OR), the ID range boxes (inclusive bounds joined with AND) and the search text (a
        /// Contains match on Status). RunQuery is set false unless a status is selected or search
        /// text is entered, or one of them is still in session, so the range boxes alone never
        /// start a query.
        /// </summary>
        public virtual WhereClause CreateWhereClause()
        {
                // Clears any inner filter left on StatusTable.Instance by earlier use before this
                // clause is built.
                StatusTable.Instance.InnerFilter = null;
                WhereClause wc = new WhereClause();
            
                // Setup the where clause based on the user selections.

                if (MiscUtils.IsValueSelected(this.StatusFilter))
                        {
                                WhereClause tempWhereClause = new WhereClause(); // Temp clause for OR search
                                // i counts the selected items before any of them change, so a
                                // placeholder item is dropped only when at least one other item is
                                // also selected.
                                int i = 0;
                                foreach (ListItem li in this.StatusFilter.Items)
                                        if (li.Selected)
                                                i++;

                                foreach (ListItem li in this.StatusFilter.Items)
                                {
                                        if (li.Selected)
                                        {
                                                // Example: with "--ANY--" and "Open" selected, i is
                                                // 2, so "--ANY--" is deselected and the clause
                                                // becomes Status = 'Open'. Deselecting changes the
                                                // list box itself, so the rendered form loses the
                                                // placeholder selection as well.
                                                if (li.Value == "--ANY--" || li.Value == "--PLEASE_SELECT--")
                                                {
                                                        if (i > 1)
                                                                li.Selected = false;
                                                }
                                        }

                                        if (li.Selected)
                                                tempWhereClause.iOR(StatusTable.Status, BaseFilter.ComparisonOperator.EqualsTo, li.Value, false, false);
                                }


                                // Append the where to the main webquery search. 
                                wc.iAND(tempWhereClause);

                        }

                // From and To each add an inclusive bound on StatusID, and either can be set
                // without the other. Example: From 3 and To 7 match IDs 3 through 7.
                if (MiscUtils.IsValueSelected(this.StatusIDFromFilter))
                {
                        wc.iAND(StatusTable.StatusID, 
                                BaseFilter.ComparisonOperator.GreaterThanOrEqualsTo, 
                                MiscUtils.GetSelectedValue(this.StatusIDFromFilter, this.GetFromSession(this.StatusIDFromFilter)), false, false );
                }

                if (MiscUtils.IsValueSelected(this.StatusIDToFilter))
                {
                        wc.iAND(StatusTable.StatusID, 
                                BaseFilter.ComparisonOperator.LessThanOrEqualsTo, 
                                MiscUtils.GetSelectedValue(this.StatusIDToFilter, this.GetFromSession(this.StatusIDToFilter)), false, false );
                }

                // A leading and a trailing "..." are removed, so a suggestion such as
                // "...Closed..." picked from the type-ahead list searches for "Closed". The text
                // box itself is rewritten, so the user sees the trimmed text.
                if (MiscUtils.IsValueSelected(this.StatusSearchArea))
                {
                        // Strip off any leading or trailing ellipses ('...')
                        if (this.StatusSearchArea.Text.StartsWith("..."))
                                this.StatusSearchArea.Text = this.StatusSearchArea.Text.Substring(3, (this.StatusSearchArea.Text.Length - 3));
                        if (this.StatusSearchArea.Text.EndsWith("..."))
                                this.StatusSearchArea.Text = this.StatusSearchArea.Text.Substring(0, (this.StatusSearchArea.Text.Length - 3));

                        // This is checked again because trimming can leave nothing. For example,
                        // an entry of just "..." becomes "" after the first cut.
                        if (MiscUtils.IsValueSelected(this.StatusSearchArea))
                        {
                                WhereClause tempWhereClause = new WhereClause(); // Temp clause for OR search
                                tempWhereClause.iOR(StatusTable.Status, 
                                        BaseFilter.ComparisonOperator.Contains, 
                                        MiscUtils.GetSelectedValue(this.StatusSearchArea, this.GetFromSession(this.StatusSearchArea)), true, false);
                                        // Append the where to the main webquery search. 
                                        wc.iAND(tempWhereClause);
                        }
                }




                    
                // Do not run the query if there are no filter or search selections.
                bool runQuery = false;

                // Only the list box and the search box decide whether the query runs. InSession
                // lets a value still held in session count even when its control is empty.
                if (MiscUtils.IsValueSelected(this.StatusFilter) || this.InSession(this.StatusFilter))
                        runQuery = true;

                if (MiscUtils.IsValueSelected(this.StatusSearchArea) || this.InSession(this.StatusSearchArea))
                        runQuery = true;


                if (!runQuery)
                {
                        wc.RunQuery = false;

                        // When no filter is set, a non-empty Status value in the query string is
                        // stored in Session["SelectedID"] and limits the clause to that one
                        // StatusID. RunQuery stays false on this path, and LoadData treats false
                        // as "run no query".
                        if (Page.Request.QueryString["Status"] != null && Page.Request.QueryString["Status"].Length > 0)
                        {
                                HttpContext.Current.Session["SelectedID"] = Page.Request.QueryString["Status"];
                                // An XML key is decoded and its StatusID column value is used; any
                                // other text is compared with StatusID as it is.
                                if(BaseClasses.Data.KeyValue.IsXmlKey(Page.Request.QueryString["Status"]))
                                {
                                        BaseClasses.Data.KeyValue kv = BaseClasses.Data.KeyValue.XmlToKey(Page.Request.QueryString["Status"]);
                                        wc.iAND(StatusTable.StatusID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, kv.GetColumnValue(StatusTable.StatusID).ToString());
                                }
                                else
                                {
                                        wc.iAND(StatusTable.StatusID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, Page.Request.QueryString["Status"]);
                                }
                        
                                return wc;
                        }

                }


                return wc;
        }

        /// <summary>
        /// Used by the type-ahead list, which reads filter values from session instead of from
        /// controls. Each entry is keyed by the session id, the path held in
        /// Session["AppRelatvieVirtualPath"] (set by SaveControlsToSession_Ajax) and a control name
        /// ending in _Ajax. The status filter here is a single EqualsTo test on one value.
        /// </summary>
        public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {
                StatusTable.Instance.InnerFilter = null;
                WhereClause wc = new WhereClause();
            
                string relativePath = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];

                string  StatusFilter = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + relativePath + "StatusFilter_Ajax"];

                if (MiscUtils.IsValueSelected(StatusFilter))
                {
                        wc.iAND(StatusTable.Status, BaseFilter.ComparisonOperator.EqualsTo, StatusFilter, false, false );
                }
                string  StatusIDFromFilter = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + relativePath + "StatusIDFromFilter_Ajax"];

                if (MiscUtils.IsValueSelected(StatusIDFromFilter))
                {
                        wc.iAND(StatusTable.StatusID, BaseFilter.ComparisonOperator.GreaterThanOrEqualsTo, StatusIDFromFilter, false, false );
                }
                string  StatusIDToFilter = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + relativePath + "StatusIDToFilter_Ajax"];

                if (MiscUtils.IsValueSelected(StatusIDToFilter))
                {
                        wc.iAND(StatusTable.StatusID, BaseFilter.ComparisonOperator.LessThanOrEqualsTo, StatusIDToFilter, false, false );
                }



                // Search text is applied only when the caller names StatusSearchArea as the source
                // control.
                if (MiscUtils.IsValueSelected(searchText) && fromSearchControl == "StatusSearchArea" )
                {
                        string txtToSearch = searchText;
                        // Strip off any leading or trailing ellipses ('...')
                        if (searchText.StartsWith("..."))
                                txtToSearch = searchText.Substring(3, (searchText.Length - 3));
                        if (searchText.EndsWith("..."))
                                txtToSearch = searchText.Substring(0, (searchText.Length - 3));
                        // The trimmed text is what the search clauses use.
                        txtToSearch = txtToSearch.Trim();

                        if (MiscUtils.IsValueSelected(searchText))
                        {
                                WhereClause tempWhereClause = new WhereClause(); // Temp clause for OR search

                                // In words-starting mode two clauses are joined with OR: Status
                                // begins with the text, or Status contains the separator argument
                                // followed by the text. In any other mode a single Contains clause
                                // is used.
                                if (StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring"))
                                {
                                    tempWhereClause.iOR(StatusTable.Status,
                                            BaseFilter.ComparisonOperator.BeginsWith,
                                            txtToSearch, true, false);

                                    tempWhereClause.iOR(StatusTable.Status,
                                      BaseFilter.ComparisonOperator.Contains,
                                      AutoTypeAheadWordSeparators + txtToSearch, true, false);
                                }
                                else
                                {
                                    tempWhereClause.iOR(StatusTable.Status,
                                      BaseFilter.ComparisonOperator.Contains,
                                      txtToSearch, true, false);
                                }

                                // Append the where to the main webquery search. 
                                wc.iAND(tempWhereClause);
                        }
                }

                return wc;
        }

        /// <summary>
        /// Returns up to count suggestions for the search box. It pages through matching records
        /// 100 at a time, at most 5 pages (500 records), and keeps each value whose formatted
        /// Status contains the prefix. FormatSuggestions cuts each one to 50 characters and drops
        /// duplicates, and the result is sorted. Example: count 10 with 230 matches reads page 0,
        /// then 1, then 2, stopping early once 10 suggestions exist.
        /// </summary>
        public virtual string[] GetAutoCompletionList_StatusSearchArea(string prefixText, int count)
	    {
            ArrayList suggestionItems = new ArrayList();
            int j = 0;
       
            // The arguments pick words-starting matching with non-alphanumeric characters as word
            // separators, and the same strings are passed to FormatSuggestions below.
            WhereClause wc = CreateWhereClause(prefixText, "StatusSearchArea", "WordsStartingWithSearchString", "[^a-zA-Z0-9]" );

            while (suggestionItems.Count < count && j < 5)//j=pagenumber
            {
                // Query using the association.
                StatusRecord[] suggestionRecords = StatusTable.GetRecords(wc, null, j, 100);


                string resultItem = "";
                foreach (StatusRecord record in suggestionRecords)
                {
                    if (suggestionItems.Count >= count)
                        break;

                    // Get the value of each record and store it in an array.
                    resultItem = record.Format(StatusTable.Status); // Status

        
                     // The formatted value is checked again in memory, case-insensitively through
                     // invariant upper-casing, before it is trimmed. The bool returned by
                     // FormatSuggestions is not used.
                     if (BaseClasses.Utils.StringUtils.InvariantUCase(resultItem).Contains(BaseClasses.Utils.StringUtils.InvariantUCase(prefixText))) { 
                            bool foundItemAdded = FormatSuggestions(prefixText, resultItem, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", suggestionItems) ;

                     }

                }
                //No point in querying a second time if the DataReader returned less that 100 records 
                if (suggestionRecords.Length < 100)
                    break;

                j++;

            }

            // ArrayList.Sort uses the default string comparer, so suggestions come back in
            // alphabetical order rather than record order.
            suggestionItems.Sort();
            string[] suggestionItemsArray = new string[suggestionItems.Count];
            // Copy all the items to the array, so that a webservice can return it.
            Array.Copy(suggestionItems.ToArray(), suggestionItemsArray, suggestionItems.Count);
                
            return suggestionItemsArray;
    }

 /// <summary>
 /// Turns one matching value into display text and adds it to resultList when it is not already
 /// there, returning true only when it adds. First it finds offsetIndex, where the shown part
 /// starts; in words-starting mode a match not at position 0 must follow a separator. Then the
 /// display mode cuts the text to columnLength, with "..." marking each cut end, and any line break
 /// around the match is removed.
 /// </summary>
 public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, 
         string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
 {
                        
         // This is the case-insensitive position of the first occurrence of the prefix, or -1 when
         // it is absent.
         int offsetIndex = BaseClasses.Utils.StringUtils.InvariantLCase(resultItem).IndexOf(BaseClasses.Utils.StringUtils.InvariantLCase(prefixText));
         string addResultItem = null;
         bool addItem = false;
         bool nonZeroOffset = false;

        // The pattern is the separator class followed by the escaped prefix, ignoring case.
        // Example: prefix "cl" in "Not closed" matches " cl" at index 3, so offsetIndex becomes 3
        // and points at the separator.
        if (BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && offsetIndex != 0)
        {
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(
                AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            if (regex.IsMatch(resultItem))
            {
                offsetIndex = regex.Match(resultItem).Index;
                addItem = true;

            }

            // ADDED BECAUSE REGEX MATCH DOES NOT IDENTIFY END OF STRING LIKE BEGINS WITH
            if (offsetIndex >= 0 && (resultItem[offsetIndex]).ToString() != " ")
            {
                // See if the first regex id not found (i.e. case: Last 1 )
                System.Text.RegularExpressions.Regex regex2 = new System.Text.RegularExpressions.Regex(
                          @"\S*" + AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                // When the character at offsetIndex is not a space, a second pattern with \S*
                // before the separator moves offsetIndex back to the start of that non-space run.
                // Example: "Re-open" with prefix "op" first matches "-op" at 2, then "Re-op" at 0,
                // so offsetIndex becomes 0.
                if (regex2.IsMatch(resultItem))
                {
                    //retreive the new index
                    offsetIndex = regex2.Match(resultItem).Index;
                    addItem = true;
                }


            }

        }

         // If the curr string does not start with the search string OR We are not looking for beginning of matching string
        if (offsetIndex == 0 || addItem || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))        {

             // In this mode the text from offsetIndex onward is kept. With columnLength 50: a
             // 30-character value at offset 0 stays whole, and at offset 10 it becomes "..." plus
             // its last 20 characters. A 70-character value at offset 0 gives its first 47
             // characters plus "...", and at offset 10 it gives "..." plus 44 characters plus
             // "...". Either way at most 50 characters are shown.
             if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
             {
                     System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(
                               @"\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                     // In anywhere mode, offsetIndex moves back to the start of the word holding
                     // the first match. For example "los" in "Not closed" starts the shown text at
                     // "closed".
                     if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && regex.IsMatch(resultItem))
                     {
                         offsetIndex = regex.Match(resultItem).Index;
                         addItem = true;

                     }


                     if ((resultItem.Length - offsetIndex) <= columnLength)
                     {
                         if (offsetIndex == 0)
                             addResultItem = resultItem;
                         else
                             addResultItem = "..." + resultItem.Substring(offsetIndex, resultItem.Length - offsetIndex);
                             
                     }
                     else
                     {
                        if (offsetIndex == 0)
                            addResultItem = resultItem.Substring(offsetIndex, (columnLength - 3)) + "...";
                        else
                            addResultItem = "..." + resultItem.Substring(offsetIndex, columnLength - 6) + "...";
                     }

             }

             else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring") )
             {
                 // This mode keeps a window of columnLength characters; with columnLength 50,
                 // colLength2 is 25. A value of 50 characters or fewer is kept whole. If the match
                 // starts at or before 25, or ends exactly at 50, the first 50 characters are
                 // shown. If fewer than 25 characters remain from the match, the last 50 are
                 // shown. Otherwise the window starts 25 characters before the match.
                 int colLength2 = columnLength/2;

                 if (resultItem.Length <= columnLength)
                         addResultItem = resultItem;
                     else if ((offsetIndex + prefixText.Length) == columnLength)
                         addResultItem = resultItem.Substring(0, columnLength) + "...";
                     else if ((resultItem.Length - offsetIndex) < (columnLength - colLength2))
                         addResultItem = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
                     else if (offsetIndex <= colLength2)
                         addResultItem = resultItem.Substring(0, columnLength) + "...";
                     else
                         addResultItem = "..." + resultItem.Substring((offsetIndex - (colLength2)), columnLength) + "...";

             }
              else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring") )
              {
                  // This mode moves offsetIndex to the first whitespace after the match start, or
                  // to the end of the string, and shows the text up to there. Example: "Closed
                  // today" at offset 0 finds the space at 6 and gives "Closed...".
                  System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"\s", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                  if(regex.IsMatch(resultItem, (offsetIndex + 1)))
                      offsetIndex = regex.Match(resultItem, (offsetIndex + 1)).Index;
                  else
                      offsetIndex = resultItem.Length;



                  if (offsetIndex > resultItem.Length)
                        offsetIndex = resultItem.Length ;

                  // If the length of string is less then the column length then add it as
                  // is.
                  if (offsetIndex <= columnLength)
                  {
                      if (offsetIndex == resultItem.Length)
                            addResultItem = resultItem.Substring(0, offsetIndex);
                      else
                            addResultItem = resultItem.Substring(0, offsetIndex) + "...";
                  }
                  else
                  {
                      // A value longer than columnLength keeps the columnLength - 3 characters
                      // ending at offsetIndex, or columnLength - 6 when there is also a cut at the
                      // end, so the ellipses fit within the limit.
                      if (offsetIndex == resultItem.Length)
                        addResultItem = "..." + resultItem.Substring(offsetIndex - (columnLength - 3), columnLength - 3);
                      else
                        addResultItem = "..." + resultItem.Substring(offsetIndex - (columnLength - 6), columnLength - 6) + "...";
                  }
              }

                     
             // At this point we have the final result. However we need to make sure that 
             // it does not contain any new line characters. Because if it does, 
             // IE and other browsers treat the new line string as a delimiter and it 
             // strips out the text after the new line character.
             int searchPos = addResultItem.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
             // searchPos is where the prefix sits in the display text, or 0 if the cut removed it.
             // Both line-break searches below are anchored there.
             if (searchPos < 0) searchPos = 0;

             System.Text.RegularExpressions.Regex endLinePattern = new System.Text.RegularExpressions.Regex(@"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
             int stopPos = -1;


             // The first line break at or after the match ends the suggestion, and a trailing
             // "..." is kept.
             if (endLinePattern.IsMatch(addResultItem, searchPos))
                 stopPos = endLinePattern.Match(addResultItem, searchPos).Index;

             if (stopPos > -1)
            {

                if (addResultItem.EndsWith("..."))              
                    addResultItem = addResultItem.Substring(0, stopPos) + "...";
                else
                    addResultItem = addResultItem.Substring(0, stopPos);

            }
             
            // The right-to-left search from searchPos finds the nearest line break before the
            // match, and the text up to and including it is removed. Example: "Line one\nClosed"
            // with prefix "Clo" becomes "Closed". A leading "..." is kept.
            System.Text.RegularExpressions.Regex endLinePatternStart = new System.Text.RegularExpressions.Regex(@"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft);
            int startPos = -1;
             
             
            if (endLinePatternStart.IsMatch(addResultItem, searchPos))
                 startPos = endLinePatternStart.Match(addResultItem, searchPos).Index;

            if (startPos > -1)
            {

                if (addResultItem.StartsWith("..."))
                    addResultItem = "..." + addResultItem.Substring(startPos + endLinePatternStart.Match(addResultItem, searchPos).Length);
                else
                    addResultItem = addResultItem.Substring(startPos + endLinePatternStart.Match(addResultItem, searchPos).Length);

            }


             // ArrayList.Contains compares string values, so two records that give the same
             // display text produce one suggestion.
             if (addResultItem != null && !resultList.Contains(addResultItem))
             {
                resultList.Add(addResultItem);
                nonZeroOffset = true;
             }

        }

        return nonZeroOffset;
         }
         
         
        /// <summary>
        /// Rebuilds the list box from the table's Status values with no filter, sorted ascending by
        /// Status, up to maxItems. It then selects the values in selectedValue again and inserts
        /// the "--ANY--" item, labelled by the Txt:All resource, at the top. If nothing ends up
        /// selected, "--ANY--" is selected.
        /// </summary>
        protected virtual void PopulateStatusFilter(ArrayList selectedValue, int maxItems)
        {
                // Setup the WHERE and the ORDER BY clauses.

                WhereClause wc = new WhereClause();
                
                OrderBy orderBy = new OrderBy(false, true);
                orderBy.Add(StatusTable.Status, OrderByItem.OrderDir.Asc);


                // Get the values based on the WHERE and ORDER BY clauses.
                string[] result = StatusTable.GetValues(StatusTable.Status, wc, orderBy, maxItems);

                // Add to the list.
                this.StatusFilter.Items.Clear();
                foreach (string val in result)
                {
                        string displayValue;
                        // Boolean columns keep the raw value as their display text, while other
                        // columns go through the column's Format. The raw value is always the item
                        // value, and that is what the where clauses compare.
                        if (StatusTable.Status.IsColumnValueTypeBoolean())
                        {
                                displayValue = val;
                        }
                        else
                        {
                                displayValue = StatusTable.Status.Format(val);
                        }

                        ListItem li = new ListItem(displayValue, val);
                        this.StatusFilter.Items.Add(li);
                }

                MiscUtils.SetSelectedValue(this.StatusFilter, selectedValue);

                this.StatusFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "testing"), "--ANY--")); 

                if (this.StatusFilter.SelectedValue == null || this.StatusFilter.SelectedValue.Trim() == "") {
                        this.StatusFilter.SelectedValue = "--ANY--";
                }
        }

        /// <summary>
        /// Applies every filter except the status list itself: the ID range and the search text.
        /// The rules match CreateWhereClause, including rewriting the search box when the ellipses
        /// are trimmed, but RunQuery is never set here.
        /// </summary>
        public virtual BaseClasses.Data.WhereClause CreateWhereClause_StatusFilter()
        {
                WhereClause wc = new WhereClause();
     

                if (MiscUtils.IsValueSelected(this.StatusIDFromFilter))
                {
                        wc.iAND(StatusTable.StatusID, 
                                BaseFilter.ComparisonOperator.GreaterThanOrEqualsTo, 
                                MiscUtils.GetSelectedValue(this.StatusIDFromFilter, this.GetFromSession(this.StatusIDFromFilter)), false, false );
                }

                if (MiscUtils.IsValueSelected(this.StatusIDToFilter))
                {
                        wc.iAND(StatusTable.StatusID, 
                                BaseFilter.ComparisonOperator.LessThanOrEqualsTo, 
                                MiscUtils.GetSelectedValue(this.StatusIDToFilter, this.GetFromSession(this.StatusIDToFilter)), false, false );
                }

                if (MiscUtils.IsValueSelected(this.StatusSearchArea))
                {
                        // Strip off any leading or trailing ellipses ('...')
                        if (this.StatusSearchArea.Text.StartsWith("..."))
                                this.StatusSearchArea.Text = this.StatusSearchArea.Text.Substring(3, (this.StatusSearchArea.Text.Length - 3));
                        if (this.StatusSearchArea.Text.EndsWith("..."))
                                this.StatusSearchArea.Text = this.StatusSearchArea.Text.Substring(0, (this.StatusSearchArea.Text.Length - 3));

                        if (MiscUtils.IsValueSelected(this.StatusSearchArea))
                        {
                                WhereClause tempWhereClause = new WhereClause(); // Temp clause for OR search
                                tempWhereClause.iOR(StatusTable.Status, 
                                        BaseFilter.ComparisonOperator.Contains, 
                                        MiscUtils.GetSelectedValue(this.StatusSearchArea, this.GetFromSession(this.StatusSearchArea)), true, false);
                                        // Append the where to the main webquery search. 
                                        wc.iAND(tempWhereClause);
                        }
                }


                return wc;
        }
        /// <summary>
        /// Applies the status list and the ID range but leaves out the search text. As in
        /// CreateWhereClause, a selected placeholder is deselected in the list box when another
        /// item is also selected.
        /// </summary>
        public virtual BaseClasses.Data.WhereClause CreateWhereClause_StatusSearchArea()
        {
                WhereClause wc = new WhereClause();
     

                if (MiscUtils.IsValueSelected(this.StatusFilter))
                        {
                                WhereClause tempWhereClause = new WhereClause(); // Temp clause for OR search
                                int i = 0;
                                foreach (ListItem li in this.StatusFilter.Items)
                                        if (li.Selected)
                                                i++;

                                foreach (ListItem li in this.StatusFilter.Items)
                                {
                                        if (li.Selected)
                                        {
                                                if (li.Value == "--ANY--" || li.Value == "--PLEASE_SELECT--")
                                                {
                                                        if (i > 1)
                                                                li.Selected = false;
                                                }
                                        }

                                        if (li.Selected)
                                                tempWhereClause.iOR(StatusTable.Status, BaseFilter.ComparisonOperator.EqualsTo, li.Value, false, false);
                                }


                                // Append the where to the main webquery search. 
                                wc.iAND(tempWhereClause);

                        }

                if (MiscUtils.IsValueSelected(this.StatusIDFromFilter))
                {
                        wc.iAND(StatusTable.StatusID, 
                                BaseFilter.ComparisonOperator.GreaterThanOrEqualsTo, 
                                MiscUtils.GetSelectedValue(this.StatusIDFromFilter, this.GetFromSession(this.StatusIDFromFilter)), false, false );
                }

                if (MiscUtils.IsValueSelected(this.StatusIDToFilter))
                {
                        wc.iAND(StatusTable.StatusID, 
                                BaseFilter.ComparisonOperator.LessThanOrEqualsTo, 
                                MiscUtils.GetSelectedValue(this.StatusIDToFilter, this.GetFromSession(this.StatusIDToFilter)), false, false );
                }


                return wc;
        }


        
        /// <summary>
        /// Any exception thrown here stops SaveData before GetUIData and Save. The button handlers
        /// catch it, roll back and show its message.
        /// </summary>
        public virtual void Validate()
        {
                // Override in derived class to add validation logic.        
        }
        
        /// <summary>
        /// Does nothing for a new record; otherwise it deletes the row whose key is decoded from
        /// RecordUniqueId. DataBind sets IsNewRecord to false only after binding a created row,
        /// which also sets RecordUniqueId.
        /// </summary>
        public virtual void Delete()
        {
                if (this.IsNewRecord)
                        return;

                // Delete the current record.
                string keyValue = this.RecordUniqueId;
                KeyValue pkValue = KeyValue.XmlToKey(keyValue);
          


                StatusTable.DeleteRecord(pkValue);
        }

        /// <summary>
        /// Runs after all postback event handlers, so it sees the flags they set. It reloads and
        /// rebinds when no handler flagged an error and either the page is a refresh, data changed,
        /// or a reset was requested. An exception here is shown as an alert, and the transaction is
        /// only ended, not rolled back.
        /// </summary>
        private void Control_PreRender(object sender, System.EventArgs e)
        {
                // Reload and rebind the record when something has changed.
                try
                {
                        DbUtils.StartTransaction();

                        if (!Page.ErrorOnPage && (Page.IsPageRefresh || this.DataChanged || this.ResetData))
                        {
                                this.LoadData();
                                this.DataBind();
                        }
                }
                catch (Exception ex)
                {
                        // Show the error at the top of the page
                        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
                finally
                {
                        DbUtils.EndTransaction();
                }
        }
        #endregion
        


        #region "Helper Properties"

                /// <summary>
                /// Defaults to true. SaveViewState stores it in ViewState as text and LoadViewState
                /// parses it back.
                /// </summary>
                public virtual bool IsNewRecord
                {
                        get
                        {
                                return this._IsNewRecord;
                        }
                        set
                        {
                                this._IsNewRecord = value;
                        }
                }
                private bool _IsNewRecord = true;


                /// <summary>
                /// This flag lasts for one request and is not saved to ViewState. Handlers set it
                /// so Control_PreRender reloads the record before rendering.
                /// </summary>
                public virtual bool DataChanged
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
                private bool _DataChanged = false;
          

                /// <summary>
                /// This also lasts for one request. It is set by SaveData, by the delete handler,
                /// and by the refresh handler on the control found with id StatusRecordControl.
                /// </summary>
                public virtual bool ResetData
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
                private bool _ResetData = false;
                
                
                /// <summary>
                /// The bound record's key in XML form. It is kept in ViewState so SaveData, Delete
                /// and GetRecord find the same row on the next postback. It is null after a reset
                /// or an empty result.
                /// </summary>
                public string RecordUniqueId
                {
                        get
                        {
                                return (string)this.ViewState["BaseStatusRecordControl_Rec"];
                        }
                        set
                        {
                                this.ViewState["BaseStatusRecordControl_Rec"] = value;
                        }
                }
        


   
                /// <summary>
                /// Not saved between requests. LoadData, SaveData or GetRecord rebuild it each time
                /// it is needed.
                /// </summary>
                public StatusRecord DataSource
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
                private StatusRecord _DataSource = null;
                
                /// <summary>
                /// An empty string means the next DataBind should capture the checksum. The value
                /// travels between requests through SaveViewState and LoadViewState, and
                /// LoadViewState ignores an empty saved value.
                /// </summary>
                public virtual string CheckSum
                {
                        get
                        {
                                return this._checkSum;
                        }
                        set
                        {
                                this._checkSum = value;
                        }
                }
                private string _checkSum = "";
          


                /// <summary>
                /// The number of matching records from GetRecordCount. It is not saved between
                /// requests, so it stays 0 until LoadData runs in the current one.
                /// </summary>
                public virtual int TotalPages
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
                private int _TotalPages;
            
                /// <summary>
                /// Zero-based position of the shown record in the result set. It is saved to both
                /// ViewState and session.
                /// </summary>
                public virtual int PageIndex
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
                private int _PageIndex;
          

                /// <summary>
                /// Set by the Last button, after which LoadData sets PageIndex to TotalPages - 1.
                /// It is not saved between requests, so it applies only to the current one.
                /// </summary>
                public virtual bool DisplayLastPage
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
                private bool _DisplayLastPage = false;
                

                /// <summary>
                /// Saved to ViewState and session as XML, and restored from whichever one is read
                /// later in the lifecycle.
                /// </summary>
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
                private OrderBy _CurrentSortOrder;
        


            /// <summary>
            /// Writes the filter state and the table position to session so Control_Init can
            /// restore them on a later first request; the New and Copy handlers set
            /// ShouldSaveControlsToSession before redirecting. Each selected list value is preceded
            /// by '$', so Open and Closed give "$Open$Closed" and no selection gives "".
            /// </summary>
            protected override void SaveControlsToSession()
            {
                    base.SaveControlsToSession();

                    // Save filter controls to values to session.
                    ArrayList selectedValueFilterArr = MiscUtils.GetSelectedValueList(this.StatusFilter, null);
                    string sFilterValues = "";
                    if(selectedValueFilterArr != null)
                    {
                            foreach(string s in selectedValueFilterArr)
                            {
                                    sFilterValues += "$" + s;
                            }

                    }
                    this.SaveToSession(this.StatusFilter, sFilterValues);


                    this.SaveToSession(this.StatusIDFromFilter, this.StatusIDFromFilter.Text);
                    this.SaveToSession(this.StatusIDToFilter, this.StatusIDToFilter.Text);
                    this.SaveToSession(this.StatusSearchArea, this.StatusSearchArea.Text);
            
        
                    // Save table control properties to the session.
                    if (this.CurrentSortOrder != null)
                            this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());

                    
                    // Page_Index is stored as text, and Control_Init parses it back with
                    // Convert.ToInt32.
                    this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
            }

                /// <summary>
                /// Only the list box's SelectedValue, the first selected item, is saved, matching
                /// the single EqualsTo test in the type-ahead overload of CreateWhereClause. The
                /// page's app-relative path is stored as well for that overload to build its keys.
                /// </summary>
                protected void SaveControlsToSession_Ajax()
                {
                        // Save filter controls to values to session.
                        this.SaveToSession("StatusFilter_Ajax", this.StatusFilter.SelectedValue);
                        this.SaveToSession("StatusIDFromFilter_Ajax", this.StatusIDFromFilter.Text);
                        this.SaveToSession("StatusIDToFilter_Ajax", this.StatusIDToFilter.Text);
                        this.SaveToSession("StatusSearchArea_Ajax", this.StatusSearchArea.Text);

                        HttpContext.Current.Session["AppRelatvieVirtualPath"] = Page.AppRelativeVirtualPath;


                }

                /// <summary>
                /// Removes the filter entries and Page_Index but keeps Order_By, so the sort order
                /// carries over to later first requests.
                /// </summary>
                protected override void ClearControlsFromSession()
                {
                        base.ClearControlsFromSession();


                        // Clear filter controls values from the session.
                        this.RemoveFromSession(this.StatusFilter);
                        this.RemoveFromSession(this.StatusIDFromFilter);
                        this.RemoveFromSession(this.StatusIDToFilter);
                        this.RemoveFromSession(this.StatusSearchArea);

        
                        // Clear table properties from the session.
                        this.RemoveFromSession(this, "Page_Index");
                }
                


                /// <summary>
                /// Restores what SaveViewState wrote. A missing or empty CheckSum keeps the current
                /// value. A missing sort order becomes a new OrderBy(true, true), replacing
                /// whatever Control_Init set. Int32.Parse throws on a Page_Index that is not a
                /// number.
                /// </summary>
                protected override void LoadViewState(Object savedState)
                {
                        base.LoadViewState(savedState);
                        string checkSum = (string)this.ViewState["CheckSum"];
                        if (checkSum != null && checkSum.Length > 0) this.CheckSum = checkSum;

                        string isNewRecord = (string)this.ViewState["IsNewRecord"];
                        if (isNewRecord != null && isNewRecord.Length > 0)
                                this.IsNewRecord = Boolean.Parse(isNewRecord);
                        string orderBy = (string)this.ViewState["StatusRecordControl_OrderBy"];
                        if (orderBy != null && orderBy.Length > 0)
                                this.CurrentSortOrder = OrderBy.FromXmlString(orderBy);
                        else
                                this.CurrentSortOrder = new OrderBy(true, true);

                        string pageIndex = (string)this.ViewState["Page_Index"];
                        if (pageIndex != null)
                                PageIndex = Int32.Parse(pageIndex);
                }
  

                /// <summary>
                /// Values are written into ViewState before base.SaveViewState serializes it, so
                /// this order is required. CurrentSortOrder is skipped when it is null.
                /// </summary>
                protected override Object SaveViewState()
                {
                        this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();

                        this.ViewState["CheckSum"] = this.CheckSum;

                        this.ViewState["Page_Index"] = this.PageIndex.ToString();

                        if (this.CurrentSortOrder != null)
                                this.ViewState["StatusRecordControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();


                        return base.SaveViewState();
                }
          

                /// <summary>
                /// Saving is skipped whenever Page.IsPageRefresh is true. The pager, save and
                /// page-size handlers save the shown record through this before moving.
                /// </summary>
                public virtual void SaveDataOnPage()
                {
                        
                        if (!Page.IsPageRefresh)
                                this.SaveData();
                }

                /// <summary>
                /// Saves the shown record, then sets PageIndex to 0 and DataChanged so PreRender
                /// loads the first record. If the save fails, for example on a checksum mismatch,
                /// the index stays unchanged, the transaction rolls back, and ErrorOnPage stops
                /// PreRender from reloading.
                /// </summary>
                public virtual void StatusPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
                {
                        // Open a database trasaction.
                          try 
                          {
                             DbUtils.StartTransaction();
                             //save data displayed on page before going to first page
                             this.SaveDataOnPage();

                                // Set the record index to the first item.
                                this.PageIndex = 0;

                                this.DataChanged = true;
                  
                        // Commit all the changes to the database.
                        Page.CommitTransaction(sender);
                    }
                    catch (Exception ex) 
                    { 
                        Page.RollBackTransaction(sender); 

                        // Set the error state for the page.
                        Page.ErrorOnPage = true;

                        // Show the error at the top of the page
                        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);                
                    }
                    finally
                    { 
                        DbUtils.EndTransaction(); 
                    }


                }

                /// <summary>
                /// DisplayLastPage is set instead of an index because TotalPages is known only
                /// after LoadData counts the records.
                /// </summary>
                public virtual void StatusPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
                {
                        // Open a database trasaction.
                          try 
                          {
                             DbUtils.StartTransaction();
                             //save data displayed on page before going to last page
                             this.SaveDataOnPage();

                                this.DisplayLastPage = true;
                                this.DataChanged = true;
                  
                        // Commit all the changes to the database.
                        Page.CommitTransaction(sender);
                    }
                    catch (Exception ex) 
                    { 
                        Page.RollBackTransaction(sender); 

                        // Set the error state for the page.
                        Page.ErrorOnPage = true;

                        // Show the error at the top of the page
                        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);                
                    }
                    finally
                    { 
                        DbUtils.EndTransaction(); 
                    }


                }

                /// <summary>
                /// No upper bound is checked here, because LoadData clamps an index past the end
                /// back to the last record in the batch.
                /// </summary>
                public virtual void StatusPagination_NextPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
                {
                        // Open a database trasaction.
                          try 
                          {
                             DbUtils.StartTransaction();
                             //save data displayed on page before going to next page
                             this.SaveDataOnPage();

                                this.PageIndex += 1;

                                this.DataChanged = true;
                  
                        // Commit all the changes to the database.
                        Page.CommitTransaction(sender);
                    }
                    catch (Exception ex) 
                    { 
                        Page.RollBackTransaction(sender); 

                        // Set the error state for the page.
                        Page.ErrorOnPage = true;

                        // Show the error at the top of the page
                        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);                
                    }
                    finally
                    { 
                        DbUtils.EndTransaction(); 
                    }



                }

                /// <summary>
                /// Treats the pager's CurrentPage text as a 1-based record number, so "3" gives
                /// PageIndex 2. The record is saved first only when a key exists. Text that is not
                /// a number makes Convert.ToInt32 throw after DataChanged is already set, but
                /// ErrorOnPage then stops the reload.
                /// </summary>
                public virtual void StatusPagination_PageSizeButton_Click(object sender, System.EventArgs args) 
                {
                        // Open a database trasaction.
                          try 
                          {
                             DbUtils.StartTransaction();
                             //save data displayed on page before changing page
                                        if (this.RecordUniqueId != null)
                                                this.SaveDataOnPage();             

                                this.DataChanged = true;
                                this.PageIndex = System.Convert.ToInt32(StatusPagination.CurrentPage.Text) - 1;

                        Page.CommitTransaction(sender);
                    }
                    catch (Exception ex) 
                    { 
                        Page.RollBackTransaction(sender); 

                        // Set the error state for the page.
                        Page.ErrorOnPage = true;

                        // Show the error at the top of the page
                        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);                
                    }
                    finally
                    { 
                        DbUtils.EndTransaction(); 
                    }


                }

                /// <summary>
                /// At index 0 nothing changes and DataChanged stays unset, so no reload is forced,
                /// although the record is still saved.
                /// </summary>
                public virtual void StatusPagination_PreviousPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
                {
                        // Open a database trasaction.
                          try 
                          {
                             DbUtils.StartTransaction();
                             //save data displayed on page before going to previous page
                             this.SaveDataOnPage();

                                if (this.PageIndex > 0)
                                {
                                        this.PageIndex -= 1;
                                
                                        this.DataChanged = true;

                                }
                  
                        // Commit all the changes to the database.
                        Page.CommitTransaction(sender);
                    }
                    catch (Exception ex) 
                    { 
                        Page.RollBackTransaction(sender); 

                        // Set the error state for the page.
                        Page.ErrorOnPage = true;

                        // Show the error at the top of the page
                        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);                
                    }
                    finally
                    { 
                        DbUtils.EndTransaction(); 
                    }




                }

                /// <summary>
                /// Changing the list only sets the reload flag, and the where clause is rebuilt
                /// from the list box in PreRender.
                /// </summary>
                protected virtual void StatusFilter_SelectedIndexChanged(object sender, System.EventArgs args)
                {
                        // Set DataChanged to true. This will rebind the data when the form goes into PreRender.
                        this.DataChanged = true;
                }         


                /// <summary>
                /// Redirects to the add page with the current record's values filled into the {PK}
                /// placeholder by ModifyRedirectUrl. If no record is found, the placeholder makes
                /// ModifyRedirectUrl throw, redirected becomes false and the error is shown.
                /// </summary>
                public virtual void StatusCopyButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
                {
                        // Open a database transaction.
                        string url = @"../Status/AddStatusPage.aspx?Status={PK}";
                        bool redirected = true;
                        string argStr = null;
                        string strPageToBeRedirectedTo = argStr;
                          try 
                          {
                             DbUtils.StartTransaction();
                             url = ModifyRedirectUrl(url, "", false);
                            // The control's ModifyRedirectUrl fills in record fields first, and
                            // then the page's version processes the result.
                            url = Page.ModifyRedirectUrl(url, "", false);



                        // Commit all the changes to the database.
                        Page.CommitTransaction(sender);

                    }
                    catch (Exception ex) 
                    { 
                        Page.RollBackTransaction(sender); 
                        redirected = false;

                        // Set the error state for the page.
                        Page.ErrorOnPage = true;

                        // Show the error at the top of the page
                        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                    }
                    finally
                    { 
                        DbUtils.EndTransaction(); 
                    
                     }
                        // The redirect happens only after finally has ended the transaction. On
                        // failure strPageToBeRedirectedTo is null, so the empty branch runs and
                        // the page stays open.
                        if (redirected) {
                                Page.ShouldSaveControlsToSession = true;
                                Page.Response.Redirect(url);
                        } else if (strPageToBeRedirectedTo == null) {
                        
                        } else {
                                Page.ShouldSaveControlsToSession = true;
                                Page.CloseWindow(true);
                        }

                }
                
                /// <summary>
                /// GetRecord is used only to confirm a record exists. Delete works from
                /// RecordUniqueId and skips new records. ResetData and DataChanged make PreRender
                /// load whichever record now sits at PageIndex, which LoadData clamps into range.
                /// </summary>
                public virtual void StatusDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
                {
                        // Open a database transaction.
                           try 
                           {
                                        DbUtils.StartTransaction();

                                if (!Page.IsPageRefresh)
                                {
                                        // This can be a time taking operation, hence Refresh protection applies

                                    StatusRecord rec = this.GetRecord();
                                    if (rec == null)
                                    {
                                        throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));
                                    }

                                    this.Delete();

                                    this.DataChanged = true;
                                    this.ResetData = true;
                                }

                        // Commit all the changes to the database.
                        Page.CommitTransaction(sender);
                    }
                    catch (Exception ex) 
                    { 
                        Page.RollBackTransaction(sender); 

                        // Set the error state for the page.
                        Page.ErrorOnPage = true;

                        // Show the error at the top of the page
                        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);                
                    }
                    finally
                    { 
                        DbUtils.EndTransaction(); 
                    }
        
          
                }
                
                /// <summary>
                /// The URL has no '{', so ModifyRedirectUrl does not require a record to be
                /// selected here.
                /// </summary>
                public virtual void StatusNewButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
                {
                        // Open a database transaction.
                        string url = @"../Status/AddStatusPage.aspx";
                        bool redirected = true;
                        string argStr = null;
                        string strPageToBeRedirectedTo = argStr;
                          try 
                          {
                             DbUtils.StartTransaction();
                             url = ModifyRedirectUrl(url, "", false);
                            url = Page.ModifyRedirectUrl(url, "", false);



                        // Commit all the changes to the database.
                        Page.CommitTransaction(sender);

                    }
                    catch (Exception ex) 
                    { 
                        Page.RollBackTransaction(sender); 
                        redirected = false;

                        // Set the error state for the page.
                        Page.ErrorOnPage = true;

                        // Show the error at the top of the page
                        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                    }
                    finally
                    { 
                        DbUtils.EndTransaction(); 
                    
                     }
                        if (redirected) {
                                Page.ShouldSaveControlsToSession = true;
                                Page.Response.Redirect(url);
                        } else if (strPageToBeRedirectedTo == null) {
                        
                        } else {
                                Page.ShouldSaveControlsToSession = true;
                                Page.CloseWindow(true);
                        }
                }
                /// <summary>
                /// Sets ResetData on the control with id StatusRecordControl found on the page, not
                /// directly on this instance. If that control is of another type, the cast throws
                /// and the catch shows the error.
                /// </summary>
                public virtual void StatusRefreshButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
                {
                        // Reload the page
                        // Open a database transaction.
                          try 
                          {
                             DbUtils.StartTransaction();
                             ((StatusRecordControl)Page.FindControlRecursively("StatusRecordControl")).ResetData = true;

                                
                        // Commit all the changes to the database.
                        Page.CommitTransaction(sender);
                    }
                    catch (Exception ex) 
                    { 
                        Page.RollBackTransaction(sender); 

                        // Set the error state for the page.
                        Page.ErrorOnPage = true;

                        // Show the error at the top of the page
                        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);                
                    }
                    finally
                    { 
                        DbUtils.EndTransaction(); 
                    }
        

                }
                /// <summary>
                /// Clears the filter inputs and RecordUniqueId. With no list selection and no
                /// search text, CreateWhereClause sets RunQuery to false, so the form shows an
                /// empty record unless session still holds filter values.
                /// </summary>
                public virtual void StatusResetButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
                {
                        // Open a database transaction.
                          try 
                          {
                             DbUtils.StartTransaction();
                             this.StatusFilter.ClearSelection();
                                this.StatusIDFromFilter.Text = "";
                                this.StatusIDToFilter.Text = "";
                                this.StatusSearchArea.Text = "";
                                this.RecordUniqueId = null;
                                this.DataChanged = true;

                                
                        // Commit all the changes to the database.
                        Page.CommitTransaction(sender);
                    }
                    catch (Exception ex) 
                    { 
                        Page.RollBackTransaction(sender); 

                        // Set the error state for the page.
                        Page.ErrorOnPage = true;

                        // Show the error at the top of the page
                        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);                
                    }
                    finally
                    { 
                        DbUtils.EndTransaction(); 
                    }
          
                }
       
                /// <summary>
                /// All the work happens in SaveDataOnPage. A checksum mismatch, a validation error
                /// or a database error ends in the catch, which rolls back and shows an alert.
                /// </summary>
                public virtual void StatusSaveButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
                {
                        // Open a database transaction.
                          try 
                          {
                             DbUtils.StartTransaction();
                             //save data displayed on page
                                    this.SaveDataOnPage();
                                
                        // Commit all the changes to the database.
                        Page.CommitTransaction(sender);
                    }
                    catch (Exception ex) 
                    { 
                        Page.RollBackTransaction(sender); 

                        // Set the error state for the page.
                        Page.ErrorOnPage = true;

                        // Show the error at the top of the page
                        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);                
                    }
                    finally
                    { 
                        DbUtils.EndTransaction(); 
                    }
          
                }


                /// <summary>
                /// Only sets the reload flag; PreRender rebuilds the where clause from the current
                /// control values.
                /// </summary>
                public virtual void StatusFilterButton_Click(object sender, System.EventArgs args) 
                {
                        // Open a database transaction.
                          try 
                          {
                             DbUtils.StartTransaction();
                             this.DataChanged = true;

                                
                        // Commit all the changes to the database.
                        Page.CommitTransaction(sender);
                    }
                    catch (Exception ex) 
                    { 
                        Page.RollBackTransaction(sender); 

                        // Set the error state for the page.
                        Page.ErrorOnPage = true;

                        // Show the error at the top of the page
                        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);                
                    }
                    finally
                    { 
                        DbUtils.EndTransaction(); 
                    }

                }

                /// <summary>
                /// Same as the filter button: the search text is read from the search box when
                /// PreRender calls LoadData.
                /// </summary>
                public virtual void StatusSearchButton_Click(object sender, System.EventArgs args) 
                {
                        // Open a database transaction.
                          try 
                          {
                             DbUtils.StartTransaction();
                             this.DataChanged = true;

                                
                        // Commit all the changes to the database.
                        Page.CommitTransaction(sender);
                    }
                    catch (Exception ex) 
                    { 
                        Page.RollBackTransaction(sender); 

                        // Set the error state for the page.
                        Page.ErrorOnPage = true;

                        // Show the error at the top of the page
                        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);                
                    }
                    finally
                    { 
                        DbUtils.EndTransaction(); 
                    }

                }
                #endregion

                #region "Helper Functions"



        
                /// <summary>
                /// Each control accessor searches the control tree by id on every call and casts
                /// the result. A control of a different type throws InvalidCastException at its
                /// first use.
                /// </summary>
                public System.Web.UI.WebControls.TextBox Status
                {
                        get
                        {
                                return ((System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "Status")));
                        }
                }


                public System.Web.UI.WebControls.ImageButton StatusCopyButton
                {
                        get
                        {
                                return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "StatusCopyButton")));
                        }
                }






                public System.Web.UI.WebControls.ImageButton StatusDeleteButton
                {
                        get
                        {
                                return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "StatusDeleteButton")));
                        }
                }







                /// <summary>
                /// A ListBox whose items are read one by one in the where-clause builders and
                /// joined with '$' for session.
                /// </summary>
                public System.Web.UI.WebControls.ListBox StatusFilter
                {
                        get
                        {
                                return ((System.Web.UI.WebControls.ListBox)(MiscUtils.FindControlRecursively(this, "StatusFilter")));
                        }
                }


                /// <summary>
                /// Exposes the inner Button whose Click event Control_Init handles.
                /// </summary>
                public IThemeButton StatusFilterButton
                {
                        get
                        {
                                return ((IThemeButton)(MiscUtils.FindControlRecursively(this, "StatusFilterButton")));
                        }
                }







                /// <summary>
                /// The editable ID field, filled in DataBind and parsed back into the record by
                /// GetUIData.
                /// </summary>
                public System.Web.UI.WebControls.TextBox StatusID
                {
                        get
                        {
                                return ((System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "StatusID")));
                        }
                }


                public System.Web.UI.WebControls.TextBox StatusIDFromFilter
                {
                        get
                        {
                                return ((System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "StatusIDFromFilter")));
                        }
                }











                public System.Web.UI.WebControls.Literal StatusIDLabel
                {
                        get
                        {
                                return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "StatusIDLabel")));
                        }
                }



                public System.Web.UI.WebControls.Literal StatusIDLabel1
                {
                        get
                        {
                                return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "StatusIDLabel1")));
                        }
                }


                public System.Web.UI.WebControls.TextBox StatusIDToFilter
                {
                        get
                        {
                                return ((System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "StatusIDToFilter")));
                        }
                }










                public System.Web.UI.WebControls.Literal StatusLabel
                {
                        get
                        {
                                return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "StatusLabel")));
                        }
                }

                public System.Web.UI.WebControls.Literal StatusLabel1
                {
                        get
                        {
                                return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "StatusLabel1")));
                        }
                }






                public System.Web.UI.WebControls.ImageButton StatusNewButton
                {
                        get
                        {
                                return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "StatusNewButton")));
                        }
                }



                /// <summary>
                /// Supplies the FirstPage, PreviousPage, NextPage, LastPage, PageSizeButton,
                /// CurrentPage and TotalPages members used by BindPaginationControls and the pager
                /// handlers.
                /// </summary>
                public IPaginationShort StatusPagination
                {
                        get
                        {
                                return ((IPaginationShort)(MiscUtils.FindControlRecursively(this, "StatusPagination")));
                        }
                }

                public System.Web.UI.WebControls.ImageButton StatusRefreshButton
                {
                        get
                        {
                                return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "StatusRefreshButton")));
                        }
                }






                public System.Web.UI.WebControls.ImageButton StatusResetButton
                {
                        get
                        {
                                return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "StatusResetButton")));
                        }
                }



                public System.Web.UI.WebControls.ImageButton StatusSaveButton
                {
                        get
                        {
                                return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "StatusSaveButton")));
                        }
                }


                /// <summary>
                /// Its text is trimmed of ellipses by the where-clause builders, which write the
                /// trimmed value back into the box.
                /// </summary>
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


                public System.Web.UI.WebControls.Literal StatusTitle
                {
                        get
                        {
                                return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "StatusTitle")));
                        }
                }


                /// <summary>
                /// Gets the current record and ignores any exception raised while loading it. It
                /// throws the NoRecSelected message only when no record was found and the URL
                /// contains a '{' placeholder; otherwise it passes the record, possibly null, to
                /// the overload that takes one.
                /// </summary>
                public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
                {

                        StatusRecord rec = null;

                        try {
                            rec = this.GetRecord();
                        } catch(Exception ){}

                        //If a record was not found and the url contains a primary key parameter
                        if(rec == null && url.IndexOf("{") >= 0 )
                        {
                            throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));
                        }

                        return ModifyRedirectUrl(url, arg, rec, bEncrypt);

                }
              
                /// <summary>
                /// Returns the in-memory DataSource first, then a reload by RecordUniqueId,
                /// otherwise null. DataSource may be a new, unsaved StatusRecord, and it is
                /// returned as it is.
                /// </summary>
                public StatusRecord GetRecord()
                {
                        
                        if (this.DataSource != null)
                                return this.DataSource;
                        
                        if (this.RecordUniqueId != null)
                                return StatusTable.GetRecord(this.RecordUniqueId, true);
                        
                        return null;
                }
          
                /// <summary>
                /// Hides Control.Page with a cast to BaseApplicationPage so the handlers can reach
                /// members such as transactions, resources and ErrorOnPage. The cast throws if the
                /// control sits on a page of another type.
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
  
}
