using System;
using System.Data;
using System.Data.Common;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using buglog;
using buglog.Business;
using buglog.UI;
using buglog.UI.Controls.SearchEditBugsTracePage;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;
using KeyValue = BaseClasses.Data.KeyValue;
using DataException = BaseClasses.Data.DataException;
using ValidationException = BaseClasses.Data.ValidationException;
using RoleInfo = BaseClasses.Security.RoleInfo;
using PermissionSet = BaseClasses.Security.PermissionSet;
using AuthenticationModule = BaseClasses.Security.AuthenticationModule;
using ApplicationExceptions = BaseClasses.Utils.ApplicationExceptions;
namespace buglog.UI.Controls.SearchEditBugsTracePage
{
public class BaseBugsTraceRecordControl1 : BaseApplicationRecordControl
{
        /// <summary>
        /// Hooks the three page-lifecycle stages to this control's handlers. Control_PreRender is
        /// private, so unlike Control_Init and Control_Load it cannot be overridden; only the
        /// methods it calls can.
        /// </summary>
        public BaseBugsTraceRecordControl1()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        /// <summary>
        /// Runs on every request before view state is loaded, so on a postback LoadViewState
        /// overwrites the sort order and page index restored here from session. Handlers must be
        /// attached here because ASP.NET raises postback change and click events after Init and
        /// Load, and attaching them later would miss those events.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // Setup the pagination events.
            BugsTracePagination1.FirstPage.Click += new System.Web.UI.ImageClickEventHandler(BugsTracePagination1_FirstPage_Click);
            this.BugsTracePagination1.LastPage.Click += new System.Web.UI.ImageClickEventHandler(this.BugsTracePagination1_LastPage_Click);
            this.BugsTracePagination1.NextPage.Click += new System.Web.UI.ImageClickEventHandler(this.BugsTracePagination1_NextPage_Click);
            this.BugsTracePagination1.PageSizeButton.Click += new System.EventHandler(this.BugsTracePagination1_PageSizeButton_Click);
            this.BugsTracePagination1.PreviousPage.Click += new System.Web.UI.ImageClickEventHandler(this.BugsTracePagination1_PreviousPage_Click);

            // Setup the filter and search events.
            this.AssignedToFilter1.SelectedIndexChanged += new EventHandler(AssignedToFilter1_SelectedIndexChanged);
            // Both filter lists only flag a reload; the query itself is rebuilt from their
            // selection when PreRender calls LoadData.
            this.FixedByFilter1.SelectedIndexChanged += new EventHandler(FixedByFilter1_SelectedIndexChanged);

            // Restore the filter selections from the session.

            if (!((System.Web.UI.Page)Page).IsPostBack && InSession(AssignedToFilter1)) { 
               string savedItems = GetFromSession(AssignedToFilter1);
  
               if (savedItems != null)
               { 
                   // Worked example: a saved value of "$3$7" splits into "", "3" and "7". The
                   // empty first element is skipped by the i != 0 test, and "3" and "7" are each
                   // added as an item whose text and value are the raw string, then selected.
                   string[] arrItem = savedItems.Split('$');
                   int i = 0;

                    foreach (string sitem in arrItem)
                    {
                        if (i != 0 || !sitem.ToString().Equals(""))
                        {
                              AssignedToFilter1.Items.Add(sitem);
                             // FindByValue returns the first item with that value, so if the list
                             // already held an item with the same value, that earlier item is the
                             // one selected.
                             AssignedToFilter1.Items.FindByValue(sitem).Selected = true;
                              
                         }
                        i++;
                    }
                    // Selects every item in the list, including any present before the restore, so
                    // the selection DataBind reads back through GetSelectedValueList covers them
                    // all; PopulateAssignedToFilter1 later replaces these raw-value items with
                    // user names.
                    foreach (ListItem item in AssignedToFilter1.Items)
                    {
                        item.Selected = true;
                    }
                }
           }

            // Same restore as above for FixedByFilter1, with the same "$" format and first-element
            // rule.
            if (!((System.Web.UI.Page)Page).IsPostBack && InSession(FixedByFilter1)) { 
               string savedItems = GetFromSession(FixedByFilter1);
  
               if (savedItems != null)
               { 
                   string[] arrItem = savedItems.Split('$');
                   int i = 0;

                    foreach (string sitem in arrItem)
                    {
                        if (i != 0 || !sitem.ToString().Equals(""))
                        {
                              FixedByFilter1.Items.Add(sitem);
                             FixedByFilter1.Items.FindByValue(sitem).Selected = true;
                              
                         }
                        i++;
                    }
                    foreach (ListItem item in FixedByFilter1.Items)
                    {
                        item.Selected = true;
                    }
                }
           }

            // Appends Target (the drop-down's UniqueID) and DFKA=LastName to whatever RedirectUrl
            // the markup set on the link; because of the +=, the markup value is the base URL and
            // this query string follows it.
            this.AssignedTo1AddRecordLink.Attributes["RedirectUrl"] += "?Target=" + this.AssignedTo1.UniqueID + "&DFKA=LastName";
            // The client onClick opens that URL in a new 900x700 window and returns false, which
            // cancels the image button's own form submission in the browser, so the server Click
            // handler wired next is not reached from a normal scripted click.
            this.AssignedTo1AddRecordLink.Attributes["onClick"] = "window.open('" + this.AssignedTo1AddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            this.AssignedTo1AddRecordLink.Click += new ImageClickEventHandler(this.AssignedTo1AddRecordLink_Click);
            // Copy, new and the add-user links redirect to other pages, while delete, refresh,
            // reset and save only set flags or save data for PreRender to act on.
            this.BugsTraceCopyButton1.Click += new ImageClickEventHandler(this.BugsTraceCopyButton1_Click);
            this.BugsTraceDeleteButton1.Click += new ImageClickEventHandler(this.BugsTraceDeleteButton1_Click);
            this.BugsTraceNewButton1.Click += new ImageClickEventHandler(this.BugsTraceNewButton1_Click);
            this.BugsTraceRefreshButton1.Click += new ImageClickEventHandler(this.BugsTraceRefreshButton1_Click);
            this.BugsTraceResetButton1.Click += new ImageClickEventHandler(this.BugsTraceResetButton1_Click);
            this.BugsTraceSaveButton1.Click += new ImageClickEventHandler(this.BugsTraceSaveButton1_Click);
    // Looks up the save button below this control and the BugsTraceRecordControl1UpdatePanel among
    // its parents, and passes both to the page's RegisterPostBackTrigger.
    Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "BugsTraceSaveButton1"), MiscUtils.GetParentControlObject(this, "BugsTraceRecordControl1UpdatePanel"));
            // Same Target and DFKA query string and popup script as AssignedTo1AddRecordLink,
            // aimed at the FixedBy1 drop-down.
            this.FixedBy1AddRecordLink.Attributes["RedirectUrl"] += "?Target=" + this.FixedBy1.UniqueID + "&DFKA=LastName";
            this.FixedBy1AddRecordLink.Attributes["onClick"] = "window.open('" + this.FixedBy1AddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            this.FixedBy1AddRecordLink.Click += new ImageClickEventHandler(this.FixedBy1AddRecordLink_Click);
            // Same again, aimed at the UserId2 drop-down.
            this.UserId2AddRecordLink.Attributes["RedirectUrl"] += "?Target=" + this.UserId2.UniqueID + "&DFKA=LastName";
            this.UserId2AddRecordLink.Attributes["onClick"] = "window.open('" + this.UserId2AddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            this.UserId2AddRecordLink.Click += new ImageClickEventHandler(this.UserId2AddRecordLink_Click);
            // BugsTraceFilterButton1 is an IThemeButton wrapper, so its click is taken from the
            // inner Button.
            this.BugsTraceFilterButton1.Button.Click += new EventHandler(this.BugsTraceFilterButton1_Click);
            // The edit drop-downs get SelectedIndexChanged handlers that keep a posted value
            // selectable even when it is not among the items; see
            // AssignedTo1_SelectedIndexChanged.
            this.AssignedTo1.SelectedIndexChanged += new EventHandler(this.AssignedTo1_SelectedIndexChanged);
            this.FixedBy1.SelectedIndexChanged += new EventHandler(this.FixedBy1_SelectedIndexChanged);
            this.Priority1.SelectedIndexChanged += new EventHandler(this.Priority1_SelectedIndexChanged);
            this.Status1.SelectedIndexChanged += new EventHandler(this.Status1_SelectedIndexChanged);
            this.UserId2.SelectedIndexChanged += new EventHandler(this.UserId2_SelectedIndexChanged);

            // Restore the page properties: Sort Order and Page Index.
            if (this.InSession(this, "Order_By"))
            {
                // A sort order saved under "Order_By" is rebuilt from its XML form. The removals
                // listed in ClearControlsFromSession do not include this key, so it still applies
                // on later requests.
                this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
            }
            else
            {
                // Without a saved order, a new OrderBy(true, true) is used, the same default
                // LoadViewState falls back to.
                this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);
            }
            
            // Page_Index is stored as a decimal string. A missing entry gives "0", and a
            // non-numeric one makes Convert.ToInt32 throw during Init.
            this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
            // Removes the filter and page-index entries just read. After this, the InSession and
            // GetFromSession checks in CreateWhereClause and DataBind find those entries only if
            // something writes them again during this request.
            this.ClearControlsFromSession();
        }

        /// <summary>
        /// Runs on every request after posted data has been loaded into the controls, so the values
        /// it records reflect the user's current selection.
        /// </summary>
        protected virtual void Control_Load(object sender, EventArgs e)
        {
            // Stores the first selected value of each filter list and the page's app-relative path
            // in session; the autosuggest overload of CreateWhereClause reads them back from
            // there.
            SaveControlsToSession_Ajax();
            // The browser's confirm returns false when the user cancels, which stops the delete
            // postback before the server handler runs; the prompt text comes from the
            // "DeleteConfirm" resource.
            this.BugsTraceDeleteButton1.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "buglog")  + "'));");
        }

        /// <summary>
        /// Chooses the record to show. It builds the filter and counts matches into TotalPages;
        /// with one record per page, the count is the page count. It then fetches a batch sorted by
        /// CreateOrderBy, clamps PageIndex into that batch and reloads the chosen row by its key.
        /// It sets only DataSource, PageIndex, TotalPages, RecordUniqueId and the panel's
        /// visibility, and leaves all control work to DataBind.
        /// </summary>
        public virtual void LoadData()
        {
            WhereClause wc = CreateWhereClause();

            // Initialize the header.
            Panel panel = (Panel)Page.FindControlRecursively("BugsTraceRecordControl1Panel");

            // The panel is made visible here and hidden again on both early exits below, so it
            // stays visible only when a record was found.
            if (panel != null)
            {
                panel.Visible = true;
            }
            
            // For the base CreateWhereClause, a clause with RunQuery == false means neither filter
            // list has a selection in the control or in session. The database is then not queried
            // at all.
            if (wc == null || wc.RunQuery == false)
            {
                // The placeholder record is not created in the database, so DataBind fills the
                // fields with column defaults and leaves IsNewRecord true.
                DataSource = new buglog.Business.BugsTraceRecord();

                if (panel != null)
                {
                    panel.Visible = false;
                }

                return;
            }
            // TotalPages comes from the full match count, before any batch limit is applied.
            TotalPages = BaseBugsTraceTable.GetRecordCount(wc);
        
            // The last-page button sets DisplayLastPage. The index it produces is clamped below
            // like any other.
            if (this.DisplayLastPage)
            {
                // Display the last page of records
                this.PageIndex = TotalPages - 1;
            }

            BaseClasses.Data.OrderBy orderBy = CreateOrderBy();

            // Fetches from MIN_PAGE_NUMBER with at most MAX_BATCH_SIZE rows. The clamp below works
            // against the number of rows actually returned, which is smaller than TotalPages when
            // the match count exceeds that batch size.
            BugsTraceRecord[] bugsTraceRecords = BaseBugsTraceTable.GetRecords(wc, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
            if (bugsTraceRecords.Length == 0)
            {
                this.PageIndex = 0;
                DataSource = new BugsTraceRecord();
                // Clearing the key means GetRecord cannot fall back to a record that is no longer
                // among the matches; pagination and fields then show a blank form.
                RecordUniqueId = null;

                if (panel != null)
                {
                    panel.Visible = false;
                }

                return;
            }

            // Clamp example: with 5 rows fetched, PageIndex 7 becomes 4, and -1 (for example from
            // a typed page number of 0) becomes 0.
            if (this.PageIndex >= bugsTraceRecords.Length)
            {
                this.PageIndex = bugsTraceRecords.Length - 1;
            }
            else if (this.PageIndex < 0)
            {
                this.PageIndex = 0;
            }

            // Rather than using the array element, the record is read again by its key's XML form,
            // so DataSource is a single freshly read record; SaveData relies on this fresh copy
            // for its checksum test.
            DataSource = buglog.Business.BaseBugsTraceTable.GetRecord(bugsTraceRecords[this.PageIndex].GetID().ToXmlString(), true);
        }

        /// <summary>
        /// Pushes DataSource into the controls. It captures the checksum, binds pagination,
        /// rebuilds both filter lists, and fills each field from the record, from the column
        /// default for a new record, or with nothing. It ends by recording whether the record is
        /// new and what its key is, which the next DataBind, Delete and GetRecord depend on.
        /// </summary>
        public override void DataBind()
        {
            base.DataBind();

            // Make sure that the DataSource is initialized.
            if (DataSource == null)
            {
                // When LoadData has not run on this request, DataSource is null and nothing is
                // bound, so the controls keep the state that view state and posted data gave them.
                return;
            }

            // Setup the CheckSum value on the first time through.

            if (DataSource.IsCreated && DataSource.GetID().ToXmlString() != this.RecordUniqueId) CheckSum = ""; // another record is shown now
            // CheckSum keeps the value captured when a record was first shown and is refilled only
            // when empty. The statement just above empties it when DataSource is a different saved
            // record than RecordUniqueId, which still holds the previous key at this point. Moving
            // from record A to record B therefore replaces A's checksum with B's, and SaveData
            // later compares this value with a fresh read.
            if (DataSource.GetCheckSumValue() != null && (CheckSum == null || CheckSum.Trim().Length == 0))
            {
                CheckSum = DataSource.GetCheckSumValue().Value;
            }

            // Pagination is bound from the PageIndex and TotalPages that LoadData set on this
            // request.
            this.BindPaginationControls();
            ArrayList defaultValues = null; 
            // The session value is the "$"-joined string from SaveControlsToSession. Splitting
            // "$3$7" gives "", "3" and "7", and all three, including the leading empty string, go
            // into defaultValues.
            String savedItemValue = GetFromSession(AssignedToFilter1);
            if (savedItemValue  != null) { 
                    defaultValues = new ArrayList();
                    string[] items = savedItemValue.Split('$');
                    foreach ( string item in items)
                    {
                        defaultValues.Add(item);
                    }
                }

            // GetSelectedValueList receives the list's current selection together with these saved
            // values. Its result is the selection PopulateAssignedToFilter1 reapplies after
            // reloading at most 500 users.
            this.PopulateAssignedToFilter1(MiscUtils.GetSelectedValueList(this.AssignedToFilter1, defaultValues), 500);
            defaultValues = null; 
            savedItemValue = GetFromSession(FixedByFilter1);
            if (savedItemValue  != null) { 
                    defaultValues = new ArrayList();
                    string[] items = savedItemValue.Split('$');
                    foreach ( string item in items)
                    {
                        defaultValues.Add(item);
                    }
                }

            this.PopulateFixedByFilter1(MiscUtils.GetSelectedValueList(this.FixedByFilter1, defaultValues), 500);
            // Each lookup drop-down follows one pattern. A value stored on the record is selected,
            // and a record not yet created gets the column default.
            if (DataSource.AssignedToSpecified) {
              
                
                // At most 100 users are loaded into the list. A stored id outside those is added
                // by PopulateAssignedTo1DropDownList itself.
                PopulateAssignedTo1DropDownList(DataSource.AssignedTo.ToString(),100);
            }
            else if (!DataSource.IsCreated)
            {
                
                PopulateAssignedTo1DropDownList(buglog.Business.BugsTraceTable.AssignedTo.DefaultValue, 100);
            }
            else
            {
                // A saved record with no assignee passes null, so nothing is selected explicitly
                // and the drop-down shows its first entry, "--PLEASE_SELECT--".
                PopulateAssignedTo1DropDownList(null, 100);
            }

            // Text fields use the record's formatted value when the column is set and otherwise
            // the column's formatted default. This applies to saved and new records alike, unlike
            // the drop-downs, which pass null for a saved record with no value.
            if (DataSource.BugDescriptionSpecified)
            {
              
                string bugDescriptionValue = null;
                bugDescriptionValue = DataSource.Format(buglog.Business.BugsTraceTable.BugDescription);

                this.BugDescription1.Text = bugDescriptionValue;
            }
            else 
            {
                this.BugDescription1.Text = buglog.Business.BugsTraceTable.BugDescription.Format(buglog.Business.BugsTraceTable.BugDescription.DefaultValue);
            }

            // The record's Data0 column is shown in the Data2 text box, and GetUIData parses it
            // back from that same box.
            if (DataSource.Data0Specified)
            {
              
                string data0Value = null;
                data0Value = DataSource.Format(buglog.Business.BugsTraceTable.Data0);

                this.Data2.Text = data0Value;
            }
            else 
            {
                this.Data2.Text = buglog.Business.BugsTraceTable.Data0.Format(buglog.Business.BugsTraceTable.Data0.DefaultValue);
            }

            if (DataSource.EnviromentSpecified)
            {
              
                string enviromentValue = null;
                enviromentValue = DataSource.Format(buglog.Business.BugsTraceTable.Enviroment);

                this.Enviroment1.Text = enviromentValue;
            }
            else 
            {
                this.Enviroment1.Text = buglog.Business.BugsTraceTable.Enviroment.Format(buglog.Business.BugsTraceTable.Enviroment.DefaultValue);
            }

            if (DataSource.FixedBySpecified) {
              
                
                PopulateFixedBy1DropDownList(DataSource.FixedBy.ToString(),100);
            }
            else if (!DataSource.IsCreated)
            {
                
                PopulateFixedBy1DropDownList(buglog.Business.BugsTraceTable.FixedBy.DefaultValue, 100);
            }
            else
            {
                PopulateFixedBy1DropDownList(null, 100);
            }

            if (DataSource.NoteSpecified)
            {
              
                string noteValue = null;
                noteValue = DataSource.Format(buglog.Business.BugsTraceTable.Note);

                this.Note1.Text = noteValue;
            }
            else 
            {
                this.Note1.Text = buglog.Business.BugsTraceTable.Note.Format(buglog.Business.BugsTraceTable.Note.DefaultValue);
            }

            // Priority and Status offer hard-coded items; a stored value not among them is
            // inserted by the populate method.
            if (DataSource.PrioritySpecified)
            {

                PopulatePriority1DropDownList(DataSource.Priority, 100);
            }
            else if (!DataSource.IsCreated)
            {

                PopulatePriority1DropDownList(buglog.Business.BugsTraceTable.Priority.DefaultValue, 100);
            }
            else 
            {

                PopulatePriority1DropDownList(null, 100);
            }

            if (DataSource.StatusSpecified)
            {

                PopulateStatus1DropDownList(DataSource.Status, 100);
            }
            else if (!DataSource.IsCreated)
            {

                PopulateStatus1DropDownList(buglog.Business.BugsTraceTable.Status.DefaultValue, 100);
            }
            else 
            {

                PopulateStatus1DropDownList(null, 100);
            }

            if (DataSource.StepsToReproduceSpecified)
            {
              
                string stepsToReproduceValue = null;
                stepsToReproduceValue = DataSource.Format(buglog.Business.BugsTraceTable.StepsToReproduce);

                this.StepsToReproduce1.Text = stepsToReproduceValue;
            }
            else 
            {
                this.StepsToReproduce1.Text = buglog.Business.BugsTraceTable.StepsToReproduce.Format(buglog.Business.BugsTraceTable.StepsToReproduce.DefaultValue);
            }

            // The UserId0 column is bound to the UserId2 drop-down, and GetUIData reads it back
            // from the same control.
            if (DataSource.UserId0Specified) {
              
                
                PopulateUserId2DropDownList(DataSource.UserId0.ToString(),100);
            }
            else if (!DataSource.IsCreated)
            {
                
                PopulateUserId2DropDownList(buglog.Business.BugsTraceTable.UserId0.DefaultValue, 100);
            }
            else
            {
                PopulateUserId2DropDownList(null, 100);
            }

            // IsNewRecord is set to true here and cleared only if the record exists in the
            // database. Delete returns early for a new record, and SaveViewState carries the flag
            // to the next postback.
            this.IsNewRecord = true;

            if (DataSource.IsCreated)
            {
                this.IsNewRecord = false;

                // RecordUniqueId holds the key as XML in view state. The next DataBind compares
                // against it for the checksum reset, and Delete and GetRecord rebuild the key from
                // it.
                this.RecordUniqueId = DataSource.GetID().ToXmlString();
            }
        }
        
        /// <summary>
        /// Enables the pager buttons and labels from PageIndex (zero-based) and TotalPages. With 5
        /// pages and PageIndex 0, First and Previous are disabled, Next and Last are enabled, and
        /// the labels read "1" and "5"; with PageIndex 4 it is the reverse. With 0 pages, PageIndex
        /// == TotalPages - 1 would compare 0 with -1, so Next and Last are switched off explicitly
        /// and the current-page label shows "0".
        /// </summary>
        protected virtual void BindPaginationControls()
        {
            // Setup the pagination controls.
      
        // Bind the buttons for BugsTracePagination1 pagination.
        this.BugsTracePagination1.FirstPage.Enabled = !(this.PageIndex == 0);
        this.BugsTracePagination1.LastPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
        if (this.TotalPages == 0)
        {
            this.BugsTracePagination1.LastPage.Enabled = false;
        }
        this.BugsTracePagination1.NextPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
        if (this.TotalPages == 0)
        {
            this.BugsTracePagination1.NextPage.Enabled = false;
        }
        this.BugsTracePagination1.PreviousPage.Enabled = !(this.PageIndex == 0);

        // Bind the pagination labels.
        if (this.TotalPages > 0)
        {
            // The label is one-based, so PageIndex 2 shows "3". The page-size button handler
            // subtracts 1 when reading it back.
            this.BugsTracePagination1.CurrentPage.Text = (this.PageIndex + 1).ToString();
        }
        else
        {
            this.BugsTracePagination1.CurrentPage.Text = "0";
        }
        this.BugsTracePagination1.TotalPages.Text = this.TotalPages.ToString();
    }

        

        /// <summary>
        /// Saves the edited record with an optimistic-concurrency check. It reloads the current
        /// record and refuses to save if the checksum differs from the one captured when the user
        /// loaded it. It then validates, copies the control values in and saves only when something
        /// changed. Because LoadData uses the current filters and PageIndex, callers must call this
        /// before changing PageIndex, or the edits would be applied to a different record.
        /// </summary>
        public virtual void SaveData()
        {
            
                    
// The LoadData method will reload the DataSource as it was when it was last Databound.  If the
// DataSource was not previously bound, this is a no-op.  We do this so that we are modifying
// a fresh copy of the data.  Otherwise, if we had two users modifying the same record at different
// times each time they could overwrite the change made by the other.  This way, the second user
// will cause a ValidationException to be thrown because the CheckSum values won't match.
// A neat side-effect of calling LoadData is that the RecordControl DataSource property will always
// be populated even if a user never pressed a navigation button like ShowNext or ShowPrevious.
LoadData();
// Example: the user opened a record with checksum X, someone else saved it meanwhile so it now has
// checksum Y, and the reload returns Y, so the save is refused with the
// "Err:RecChangedByOtherUser" message. A null CheckSum, or a record with no checksum value, skips
// the test.
if (DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != DataSource.GetCheckSumValue().Value)
{
    throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "buglog"));
}

// Validate does nothing in this class. It runs after the checksum test and before any control
// values are copied in.
Validate();
GetUIData();
// IsAnyValueChanged keeps an unmodified record from being written. When nothing changed there is
// no Save call, but the flags below are still set.
if (DataSource.IsAnyValueChanged)
{
    DataSource.Save();
}

// These flags make PreRender reload and rebind. Clearing CheckSum lets that DataBind capture the
// checksum of the record as now saved, so a second save in a row is not refused against the old
// value.
this.DataChanged = true;
this.ResetData = true;
this.CheckSum = "";
        }
        
        /// <summary>
        /// Copies every editable control into DataSource by handing each value, with its column, to
        /// DataSource.Parse. Drop-downs are read through GetValueSelectedPageRequest and text boxes
        /// through Text. It must run after LoadData has set DataSource, as SaveData arranges.
        /// </summary>
        public virtual void GetUIData()
        {
            
      
            
            DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.AssignedTo1), buglog.Business.BugsTraceTable.AssignedTo);
            
            DataSource.Parse(this.BugDescription1.Text, buglog.Business.BugsTraceTable.BugDescription);
            
            // Data2 feeds the Data0 column, matching the pairing in DataBind.
            DataSource.Parse(this.Data2.Text, buglog.Business.BugsTraceTable.Data0);
            
            DataSource.Parse(this.Enviroment1.Text, buglog.Business.BugsTraceTable.Enviroment);
            
            DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.FixedBy1), buglog.Business.BugsTraceTable.FixedBy);
            
            DataSource.Parse(this.Note1.Text, buglog.Business.BugsTraceTable.Note);
            
            DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.Priority1), buglog.Business.BugsTraceTable.Priority);
            
            DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.Status1), buglog.Business.BugsTraceTable.Status);
            
            DataSource.Parse(this.StepsToReproduce1.Text, buglog.Business.BugsTraceTable.StepsToReproduce);
            
            // UserId2 feeds the UserId0 column, matching the pairing in DataBind.
            DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.UserId2), buglog.Business.BugsTraceTable.UserId0);
            
        }

        // 'CreateOrderBy' creates a BaseClasses.Data.OrderBy object that is used to sort
        // the records retrieved from the database by the 'LoadData' method.  (This is used
        // by the PageSize edit control.)  If this method is overriden to return 'null' then
        // the sorting order will be the default as it is defined in the database.  Note
        // that the base 'CreateOrderBy' method is marked 'virtual' (Overridable in VB) so
        // that it may be extended to create a customized order by clause.

        public virtual BaseClasses.Data.OrderBy CreateOrderBy()
        { 
            // Returns the order restored in Control_Init from session or in LoadViewState from
            // view state; on a postback the view-state value wins because LoadViewState runs after
            // Init.
            return this.CurrentSortOrder;
        }
        
        // 'CreateWhereClause' creates a BaseClasses.Data.WhereClause object that is used to filter
        // records shown on the page from the 'LoadData' method.  If there is an error when this method runs (for example, bad search criteria), the 'WhereClause' object can set the
        // WhereClause.RunQuery = false, and to abort execution of the query and the record will not display.  Note
        // that the base 'CreateWhereClause' method is marked 'virtual' (Overridable in VB) so
        // that it may be extended to create a customized Where clause.

        public virtual WhereClause CreateWhereClause()
        {
            // Builds the record filter from the two multi-select lists, after setting InnerFilter
            // on BugsTraceTable.Instance to null. Each list contributes an OR of its selected user
            // ids, and the two groups are ANDed. When neither list has a selection in the control
            // or in session, RunQuery is set to false.
            buglog.Business.BugsTraceTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();      
            
            
            
            // If a value was selected for the AssignedToFilter list then
            // filter the records based on this selection.
             
            if (MiscUtils.IsValueSelected(this.AssignedToFilter1))
            {
                    WhereClause wcAssignedToFilter = new WhereClause();
                    
                    // Counting the selected items first lets the loop below tell a lone "--ANY--"
                    // or "--PLEASE_SELECT--" apart from one chosen alongside real users.
                    int count = 0;

                    foreach (ListItem selection in this.AssignedToFilter1.Items)
                    {
                            if (selection.Selected == true) {count++;}
                    }

                    foreach (ListItem selection in this.AssignedToFilter1.Items)
                    {
                        if (selection.Selected == true){
                            // Example: with "--ANY--", 3 and 7 selected, count is 3, so "--ANY--"
                            // is deselected and the clause becomes AssignedTo = 3 OR AssignedTo =
                            // 7. When one of those markers is the only selection, count is 1 and
                            // it stays selected.
                            if (selection.Value == "--ANY--" || selection.Value == "--PLEASE_SELECT--")
                            {
                                if (count > 1)
                                {
                                    // Deselecting changes the list control itself, so later reads
                                    // of its selection, including those in DataBind, see the
                                    // pruned set.
                                    selection.Selected = false;
                                }
                            }
                        }
                        if (selection.Selected == true){
                            wcAssignedToFilter.iOR(buglog.Business.BugsTraceTable.AssignedTo, BaseFilter.ComparisonOperator.EqualsTo, selection.Value, false, false); 
                        }
                    }

                // The OR group joins the outer clause with AND, so selecting users in both lists
                // narrows the matches to records with one of the chosen assignees and one of the
                // chosen fixers.
                wc.iAND(wcAssignedToFilter);
            }
            
            
            // If a value was selected for the FixedByFilter list then
            // filter the records based on this selection.
             
            if (MiscUtils.IsValueSelected(this.FixedByFilter1))
            {
                    // Same marker pruning and OR of selections, for FixedByFilter1 and the FixedBy
                    // column.
                    WhereClause wcFixedByFilter = new WhereClause();
                    
                    int count = 0;

                    foreach (ListItem selection in this.FixedByFilter1.Items)
                    {
                            if (selection.Selected == true) {count++;}
                    }

                    foreach (ListItem selection in this.FixedByFilter1.Items)
                    {
                        if (selection.Selected == true){
                            if (selection.Value == "--ANY--" || selection.Value == "--PLEASE_SELECT--")
                            {
                                if (count > 1)
                                {
                                    selection.Selected = false;
                                }
                            }
                        }
                        if (selection.Selected == true){
                            wcFixedByFilter.iOR(buglog.Business.BugsTraceTable.FixedBy, BaseFilter.ComparisonOperator.EqualsTo, selection.Value, false, false); 
                        }
                    }

                wc.iAND(wcFixedByFilter);
            }
            
            // If no filter is selected for the page, don't execute the query
            if (!MiscUtils.IsValueSelected(this.AssignedToFilter1) && !InSession(AssignedToFilter1) &&
        !MiscUtils.IsValueSelected(this.FixedByFilter1) && !InSession(FixedByFilter1))
            {
                // With no selection in either list and neither filter in session, the clause is
                // flagged not to run; LoadData then binds an empty record and hides the panel.
                wc.RunQuery = false;
            }
            else
            {
                // With any filter active, the clause is returned here.
                return wc;
            }

            // If the Page is Shown in the Visual Studio Integrated Mode then modify the Where Clause
            // according to the query string parameter that is passed in.

            if (Page.Request.QueryString["BugsTrace"] != null && Page.Request.QueryString["BugsTrace"].Length > 0)
            {
                // The raw query-string value is stored in session under "SelectedID".
                System.Web.HttpContext.Current.Session["SelectedID"] = Page.Request.QueryString["BugsTrace"];

                // IsXmlKey tells a full key in XML form apart from a plain BugID. In the XML case
                // the BugID column is read out of the parsed key; either way, a BugID equality is
                // ANDed onto the clause.
                if (BaseClasses.Data.KeyValue.IsXmlKey(Page.Request.QueryString["BugsTrace"]))
                {
                    // The visual studio integrated mode passes in the record in the Xml format already.
                    KeyValue pkValue = KeyValue.XmlToKey(Page.Request.QueryString["BugsTrace"]);

                    wc.iAND(buglog.Business.BugsTraceTable.BugID, BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(buglog.Business.BugsTraceTable.BugID).ToString());
                }
                else
                {
                    // The visual studio integrated mode passes in the BugID only.
                    wc.iAND(buglog.Business.BugsTraceTable.BugID, BaseFilter.ComparisonOperator.EqualsTo, Page.Request.QueryString["BugsTrace"]);
                }

                return wc;
            }

            return wc;
        }
        // 'CreateWhereClause' creates a BaseClasses.Data.WhereClause object that is used to filter
        // records shown on the page from the 'LoadAutoSuggestData' method.  This method returns null if there is an error such as unable to convert the search string to expected parameter type.
        // Note that the base 'CreateWhereClause' method is marked 'virtual' (Overridable in VB) so
        // that it may be extended to create a customized Where clause.

        public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {
            // Builds the clause for the autosuggest search. It reads the first selected value of
            // each filter list from the session entries that SaveControlsToSession_Ajax writes on
            // every Load. For each one that is set, it ANDs an equality on AssignedTo or FixedBy.
            // Unlike the parameterless overload, it ORs nothing and does not set RunQuery to
            // false.
            buglog.Business.BugsTraceTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();      
            
            
            // Retrieve the filter from ajax search field and apply it anyway .
            String appRelativeVirtualPath = (String) HttpContext.Current.Session["AppRelatvieVirtualPath"];
            // The key is built from the session id, the page path stored under
            // "AppRelatvieVirtualPath", and the control name plus "_Ajax". The lookup finds a
            // value only if this composition matches the key SaveToSession used when the value was
            // written.
            String ajaxAssignedToFilter = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + appRelativeVirtualPath + "AssignedToFilter1_Ajax"   ];
            
            if (MiscUtils.IsValueSelected(ajaxAssignedToFilter))
            {
              wc.iAND(buglog.Business.BugsTraceTable.AssignedTo, BaseFilter.ComparisonOperator.EqualsTo, ajaxAssignedToFilter, false, false);      
            }

            // Retrieve the filter from ajax search field and apply it anyway .
            String ajaxFixedByFilter = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + appRelativeVirtualPath + "FixedByFilter1_Ajax"   ];
            
            if (MiscUtils.IsValueSelected(ajaxFixedByFilter))
            {
              wc.iAND(buglog.Business.BugsTraceTable.FixedBy, BaseFilter.ComparisonOperator.EqualsTo, ajaxFixedByFilter, false, false);      
            }
            return wc;
        }

        /// <summary>
        /// Turns one matching lookup value into a display string of about columnLength characters
        /// for the autosuggest list and adds it to resultList if it is new. autoTypeAheadSearch
        /// decides whether a match must start a word ("wordsstartingwithsearchstring") or may sit
        /// anywhere ("anywhereinstring"). AutoTypeAheadDisplayFoundText decides whether the cut
        /// keeps the match at the start, middle or end of the window. Mode names are compared in
        /// lower case, so their case does not matter. Returns true only when a new string was
        /// added.
        /// </summary>
        public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, 
            string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
        {
            // indexof is the case-insensitive position of the typed text in the item, or -1 when
            // it is absent; for example, "Fail" in "Login fails" gives 6.
            int indexof = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
            string resultItemto = null;
            bool isMatched = false;
            bool isItemExist = false;
              
              if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring"))
              {
                // Word-start mode accepts a match at position 0 directly; any other match must
                // come right after a separator pattern.
                if (indexof != 0)
                { 
                  // For word-start matching, the typed text must follow a separator.
                  // AutoTypeAheadWordSeparators is used as regex pattern text, and prefixText is matched literally.
                  Regex regularized = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);

                  // Example: with separators "[ -]", typed "pa" and the item "Login page", the
                  // match is " pa" at index 5, the separator's position, and isMatched becomes
                  // true. A separator string that is not valid pattern text makes the Regex
                  // constructor throw.
                  if (regularized.IsMatch(resultItem))
                  {
                    indexof = regularized.Match(resultItem).Index;
                    isMatched = true;
                  } 
                  // When the separator found is not a space, indexof moves back to the start of
                  // the non-space run that holds it. For "re-open" with separators "[-]" and typed
                  // "op", "[-]op" first matches at 2, then "\S*[-]op" matches from 0, so the whole
                  // word is kept. If the separator pattern did not match, indexof still holds the
                  // original position, and the second pattern decides.
                  if (indexof >= 0 && resultItem[indexof].ToString() != " ")
                  {
                    Regex regularized1 = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                    if (regularized1.IsMatch(resultItem))
                    {
                      indexof = regularized1.Match(resultItem).Index;
                      isMatched = true;
                    }      
                  }
                }
              }

              // Only items matched at position 0, matched after a separator, or searched in
              // anywhere mode go on to be formatted; anything else returns false without touching
              // resultList.
              if (indexof == 0 || isMatched == true 
                  || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
              {
                // Keeps the match near the start of the window. In anywhere mode, indexof first
                // moves back to the start of the word that holds the match. A tail that fits is
                // shown whole, with "..." in front when it does not start at 0; a longer tail is
                // cut to columnLength characters in total, counting the dots. Example with
                // columnLength 20 and a 30-character item: from index 0 the result is 17
                // characters plus "...", and from index 5 it is "...", 14 characters and "...".
                if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
                {
                  Regex regularized = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                  if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && 
                    regularized.IsMatch(resultItem))
                  {
                    indexof = regularized.Match(resultItem).Index;
                    isMatched = true;
                  } 
                  if ((resultItem.Length - indexof) <= columnLength)
                  {
                    if (indexof == 0)
                    {
                      resultItemto = resultItem;
                    }
                    else {resultItemto = "..." +  (resultItem.Substring(indexof, resultItem.Length - indexof));}                       
                  }
                  else
                  {
                    if (indexof == 0)    
                    {
                      resultItemto = resultItem.Substring(indexof, (columnLength -3)) + "...";
                    } 
                    else {resultItemto = "..." + resultItem.Substring(indexof, (columnLength - 6)) + "...";}
                  }
               }
               else if  (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
               {
                 // Centres the match using halfSize = columnLength / 2 with integer division.
                 // Example with columnLength 10 (halfSize 5), a 30-character item and a
                 // 2-character prefix: a match at 8 ends exactly at 10 and gives the first 10
                 // characters plus "...". A match at 26 leaves fewer than 5 characters, giving
                 // "..." plus the last 10 characters. A match at 3 lies in the first half, giving
                 // the first 10 characters plus "...". A match at 12 gives "...", characters 7 to
                 // 16, and "...".
                 int halfSize = (columnLength / 2);
                 // Items no longer than columnLength are shown whole, wherever the match is.
                 if  (resultItem.Length <= columnLength )
                 {
                   resultItemto = resultItem;
                 }
                 else if((indexof + prefixText.Length) == columnLength)
                 { 
                   resultItemto = resultItem.Substring(0, columnLength) + "...";
                 }   
                 else if ((resultItem.Length - indexof) < (columnLength - halfSize))
                 { 
                   resultItemto = "..." +  resultItem.Substring((resultItem.Length - columnLength), columnLength);
                 }         
                 else if (indexof <= halfSize)
                 {
                   resultItemto = resultItem.Substring(0, columnLength) + "...";
                 }  
                 else { resultItemto = "..." + resultItem.Substring((indexof - halfSize), columnLength) + "...";}
               }
               else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
               {
                 // Keeps the end of the matched word in view: indexof moves to the first
                 // whitespace after the match start, or to the item's length if there is none.
                 // Example with columnLength 10, the item "app crash on save dialog" and typed
                 // "cr": the match at 4 ends at the space at 9, which fits, so the result is "app
                 // crash...". When that end lies beyond columnLength, the window ends there
                 // instead and is filled backwards to columnLength characters, including the dots.
                 Regex regularized1 = new Regex(@"\s", RegexOptions.IgnoreCase);
                 if (regularized1.IsMatch(resultItem, indexof+1))
                 {
                   indexof = regularized1.Match(resultItem,indexof+1).Index;
                 }   
                 else { indexof = resultItem.Length; }
                 if (indexof > resultItem.Length ) { indexof = resultItem.Length; }
                 if ( indexof <= columnLength)
                 {
                   if (indexof == resultItem.Length)
                   { 
                     resultItemto = resultItem.Substring(0, indexof);
                   }
                   else
                   {
                     resultItemto = resultItem.Substring(0, indexof) + "...";
                   }
                 }
                 else if (indexof == resultItem.Length)
                 {
                   resultItemto = "..." + resultItem.Substring(indexof - (columnLength - 3), columnLength - 3);
                 }
                 else
                 {
                   resultItemto = "..." + resultItem.Substring(indexof - (columnLength - 6), columnLength - 6) + "...";
                 }
               }  
               
               // Trim the strings before and after Line Feed strings.

              int startPosition = resultItemto.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
              // IndexOf returns -1 when shortening dropped the typed text, and the line-break
              // trimming is then anchored at position 0.
              if (startPosition < 0) startPosition = 0;

              // Cuts the text at the first line break at or after the match and keeps a trailing
              // "..." if the window already had one. Together with the backward trim below, this
              // leaves only the line that holds the match.
              Regex regularized2 = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
              int i1 = -1;
              if (regularized2.IsMatch(resultItemto, startPosition))
              {
                i1 = regularized2.Match(resultItemto, startPosition).Index;
              }
              if (i1 > -1)
              {
                if (resultItemto.EndsWith("..."))
                {
                    resultItemto = resultItemto.Substring(0, i1) + "...";
                }
                else
                {
                    resultItemto = resultItemto.Substring(0, i1);
                }
              }
              // RightToLeft makes Match(resultItemto, startPosition) search leftward from the
              // match start, so this finds the last line break before the match; the text up to
              // and including that break is dropped, and a leading "..." is kept. Example:
              // "Title\nCrash on save" with "crash" anchors at 6, finds "\n" at 5 and leaves
              // "Crash on save".
              Regex regularized3 = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
              int i2 = -1;
              if (regularized3.IsMatch(resultItemto, startPosition))
              {
                i2 = regularized3.Match(resultItemto, startPosition).Index;
              }
              if (i2 > -1)
              {

                if (resultItemto.StartsWith( "..."))
                {
                    // Adding the match Length skips both characters of a "\r\n" pair, not just the
                    // "\n".
                    resultItemto = "..." + resultItemto.Substring(i2 + regularized3.Match(resultItemto, startPosition).Length);
                }
                else
                {
                    resultItemto = resultItemto.Substring(i2 + regularized3.Match(resultItemto, startPosition).Length);
                }
              }

                // Contains checks resultList for an equal string, so two items that shorten to the
                // same text are listed once, and the call for the second one returns false.
                if (resultItemto != null && !resultList.Contains(resultItemto)) 
                   {
                       resultList.Add(resultItemto);
                       isItemExist = true; 
                   }
              }
            return isItemExist;  
        }

        /// <summary>
        /// Rebuilds AssignedToFilter1 from the users table: at most maxItems users ordered by
        /// LastName ascending, each shown by its formatted LastName with UserId0 as the value. The
        /// given selection is reapplied, then "--ANY--" (shown with the "Txt:All" resource text) is
        /// inserted at the top and selected if no user ended up selected.
        /// </summary>
        protected virtual void PopulateAssignedToFilter1(System.Collections.ArrayList selectedValue, int maxItems)
        {
            WhereClause wc = new WhereClause();
            OrderBy orderBy = new OrderBy(false, true);
            orderBy.Add(buglog.Business.UsersTable.LastName, OrderByItem.OrderDir.Asc);
            string noValueFoundString = Page.GetResourceValue("Txt:Other", "buglog");
            
            // Setup the AssignedToFilter control.
            this.AssignedToFilter1.Items.Clear();
            
            foreach (UsersRecord itemValue in buglog.Business.BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
            {
                // Create the item and add it to the list.
                string cvalue = null;
                // A user without UserId0 gets the "Txt:Other" resource text and a null value.
                string cvalueField = noValueFoundString;
                if (itemValue.UserId0Specified) 
                {
                  
                    cvalue = itemValue.UserId0.ToString();
                    cvalueField = itemValue.Format(buglog.Business.UsersTable.LastName);
                }
                ListItem newItem = new ListItem(cvalueField, cvalue);
                
                // ListItem equality compares text and value, so an item identical to one already
                // added is skipped rather than listed twice.
                if (this.AssignedToFilter1.Items.IndexOf(newItem) < 0)
                {
                    this.AssignedToFilter1.Items.Add(newItem);
                }
            }

            // The selection is applied before the "--ANY--" item exists, so a saved "--ANY--"
            // value finds nothing to select here; the check below selects "--ANY--" whenever no
            // user is selected.
            MiscUtils.SetSelectedValue(this.AssignedToFilter1, selectedValue);

            // Setup the special items.
            this.AssignedToFilter1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "buglog"), "--ANY--"));
            
            // A ListBox reports an empty SelectedValue when nothing is selected, which is the case
            // this test catches.
            if (this.AssignedToFilter1.SelectedValue == null || this.AssignedToFilter1.SelectedValue.Trim() == "")
            {
                this.AssignedToFilter1.SelectedValue = "--ANY--";
            }
        }
        
        /// <summary>
        /// Same build as PopulateAssignedToFilter1, for FixedByFilter1.
        /// </summary>
        protected virtual void PopulateFixedByFilter1(System.Collections.ArrayList selectedValue, int maxItems)
        {
            WhereClause wc = new WhereClause();
            OrderBy orderBy = new OrderBy(false, true);
            orderBy.Add(buglog.Business.UsersTable.LastName, OrderByItem.OrderDir.Asc);
            string noValueFoundString = Page.GetResourceValue("Txt:Other", "buglog");
            
            // Setup the FixedByFilter control.
            this.FixedByFilter1.Items.Clear();
            
            foreach (UsersRecord itemValue in buglog.Business.BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
            {
                // Create the item and add it to the list.
                string cvalue = null;
                string cvalueField = noValueFoundString;
                if (itemValue.UserId0Specified) 
                {
                  
                    cvalue = itemValue.UserId0.ToString();
                    cvalueField = itemValue.Format(buglog.Business.UsersTable.LastName);
                }
                ListItem newItem = new ListItem(cvalueField, cvalue);
                
                if (this.FixedByFilter1.Items.IndexOf(newItem) < 0)
                {
                    this.FixedByFilter1.Items.Add(newItem);
                }
            }

            MiscUtils.SetSelectedValue(this.FixedByFilter1, selectedValue);

            // Setup the special items.
            this.FixedByFilter1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "buglog"), "--ANY--"));
            
            if (this.FixedByFilter1.SelectedValue == null || this.FixedByFilter1.SelectedValue.Trim() == "")
            {
                this.FixedByFilter1.SelectedValue = "--ANY--";
            }
        }
        /// <summary>
        /// Returns a clause built from FixedByFilter1 only, with the same marker pruning and OR of
        /// selected ids as CreateWhereClause; AssignedToFilter1's own selection plays no part. Like
        /// that method, it deselects a marker in FixedByFilter1 that was chosen alongside real
        /// users.
        /// </summary>
        public virtual BaseClasses.Data.WhereClause CreateWhereClause_AssignedToFilter1()
        {
            WhereClause wc = new WhereClause();
            
              
          if (MiscUtils.IsValueSelected(this.FixedByFilter1))
          {
                    WhereClause wcFixedByFilter = new WhereClause();
  
                    int count = 0;
                    
                    foreach (ListItem selection in this.FixedByFilter1.Items)
                    {
                            if (selection.Selected == true) {count++;}
                    }

                    foreach (ListItem selection in this.FixedByFilter1.Items)
                    {
                        if (selection.Selected == true){
                            if (selection.Value == "--ANY--" || selection.Value == "--PLEASE_SELECT--")
                            {
                                if (count > 1)
                                {
                                    selection.Selected = false;
                                }
                            }
                        }
                        if (selection.Selected == true){
                            wcFixedByFilter.iOR(buglog.Business.BugsTraceTable.FixedBy, BaseFilter.ComparisonOperator.EqualsTo, selection.Value, false, false); 
                        }
                    }
                wc.iAND(wcFixedByFilter);
                
            }
            
            return wc;
        }
        /// <summary>
        /// Mirror of CreateWhereClause_AssignedToFilter1: the clause comes from AssignedToFilter1
        /// only, and that list's markers are pruned in the same way.
        /// </summary>
        public virtual BaseClasses.Data.WhereClause CreateWhereClause_FixedByFilter1()
        {
            WhereClause wc = new WhereClause();
            
              
          if (MiscUtils.IsValueSelected(this.AssignedToFilter1))
          {
                    WhereClause wcAssignedToFilter = new WhereClause();
  
                    int count = 0;
                    
                    foreach (ListItem selection in this.AssignedToFilter1.Items)
                    {
                            if (selection.Selected == true) {count++;}
                    }

                    foreach (ListItem selection in this.AssignedToFilter1.Items)
                    {
                        if (selection.Selected == true){
                            if (selection.Value == "--ANY--" || selection.Value == "--PLEASE_SELECT--")
                            {
                                if (count > 1)
                                {
                                    selection.Selected = false;
                                }
                            }
                        }
                        if (selection.Selected == true){
                            wcAssignedToFilter.iOR(buglog.Business.BugsTraceTable.AssignedTo, BaseFilter.ComparisonOperator.EqualsTo, selection.Value, false, false); 
                        }
                    }
                wc.iAND(wcAssignedToFilter);
                
            }
            
            return wc;
        }
        /// <summary>
        /// Hook for field validation, called by SaveData after the checksum test and before
        /// GetUIData. Here it returns at once, so a save proceeds straight to parsing.
        /// </summary>
        public virtual void Validate()
        {
            
      return;
        }

        /// <summary>
        /// Deletes the record last bound by rebuilding its key from the XML in RecordUniqueId. For
        /// a record that was never saved (IsNewRecord, restored from view state), the call returns
        /// without deleting anything.
        /// </summary>
        public virtual void Delete()
        {
            if (this.IsNewRecord)
            {
                return;
            }

            KeyValue pk = KeyValue.XmlToKey(RecordUniqueId);
            // The delete goes to the table by key alone; DataSource is not consulted.
            buglog.Business.BaseBugsTraceTable.DeleteRecord(pk);
        }
        
        /// <summary>
        /// Reloads and rebinds only when no earlier handler flagged an error and IsPageRefresh,
        /// DataChanged or ResetData asks for it. Skipping the reload after an error leaves the
        /// values the user entered on screen rather than replacing them with the stored record.
        /// </summary>
        private void Control_PreRender(object sender, System.EventArgs e)
        {
              try
            {
                // The reads for the reload run inside one transaction, which is ended in finally
                // even when LoadData or DataBind throws; such errors are shown as a script alert.
                DbUtils.StartTransaction();

                if(!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
                {
                    LoadData();
                    DataBind();
                }
            }
            catch (Exception ex)
            {
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

         /// <summary>
         /// Writes the filter selections, sort order and page index to session. Each list becomes
         /// one string of its selected values, each preceded by "$": ids 3 and 7 give "$3$7". No
         /// selection gives "", which Control_Init reads back as nothing selected.
         /// </summary>
         protected override void SaveControlsToSession()
        {
            //  Save filter controls to the session.
            base.SaveControlsToSession();
  
            
           ArrayList savedItems = MiscUtils.GetSelectedValueList(AssignedToFilter1, null);
    
           string itemValues = "";
           
           if (savedItems != null) {
               foreach (string item in savedItems) {
                   itemValues  = itemValues  + "$" + item;
               }
           }   
            // The entry is keyed by the list control, the same argument InSession, GetFromSession
            // and RemoveFromSession take.
            SaveToSession(this.AssignedToFilter1, itemValues);
            
          savedItems = MiscUtils.GetSelectedValueList(FixedByFilter1, null);
    
           itemValues = "";
           
           if (savedItems != null) {
               foreach (string item in savedItems) {
                   itemValues  = itemValues  + "$" + item;
               }
           }   
            SaveToSession(this.FixedByFilter1, itemValues);
            

            // Save the sort order and page index to the session.
            if (this.CurrentSortOrder != null)
            {
                // The sort order is saved as XML only when it is set; Page_Index is saved every
                // time as a decimal string.
                this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
            }

            this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());

        }
        
        // Save Control Value to the Session .
        protected void SaveControlsToSession_Ajax()
        {
            
            // for ajax search
            SaveToSession("AssignedToFilter1_Ajax",AssignedToFilter1.SelectedValue ); 
            
            // for ajax search
            SaveToSession("FixedByFilter1_Ajax",FixedByFilter1.SelectedValue ); 
            
            // for ajax search
            HttpContext.Current.Session["AppRelatvieVirtualPath"] = this.Page.AppRelativeVirtualPath;
        }
        
        /// <summary>
        /// Removes the two filter entries and Page_Index after the base removals; "Order_By" is not
        /// among the keys removed here.
        /// </summary>
        protected override void ClearControlsFromSession()
        {
            base.ClearControlsFromSession();
            
            // Clear filter controls values from the session.
            RemoveFromSession(AssignedToFilter1);
            RemoveFromSession(FixedByFilter1);
            
            // Clear the page index from the session.
            this.RemoveFromSession(this, "Page_Index");
        }

        /// <summary>
        /// On a postback this runs after Control_Init, so the view-state values read here replace
        /// the sort order and page index that Init restored from session.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            
            // IsNewRecord was saved with bool.ToString, so Boolean.Parse reads "True" or "False";
            // an empty or missing entry leaves the initial value of true.
            string isNewRecord = (string)ViewState["IsNewRecord"];

            if (isNewRecord != null && isNewRecord.Length > 0)
            {
                this.IsNewRecord = Boolean.Parse(isNewRecord);
            }
            string myCheckSum = (string)ViewState["CheckSum"];
            // An empty or missing checksum leaves CheckSum null, and DataBind then captures a
            // fresh one from the record it binds.
            if (myCheckSum != null && myCheckSum.Length > 0)
            {
                this.CheckSum = myCheckSum;
            }
            string orderByStr = (string)ViewState["BugsTraceRecordControl1_OrderBy"];

            string pageIndex = (string)ViewState["Page_Index"];

            // int.Parse throws on a malformed value. SaveViewState writes Page_Index
            // unconditionally, so a normal postback has a number here.
            if (pageIndex != null)
            {
                PageIndex = int.Parse(pageIndex);
            }

            // A missing order falls back to OrderBy(true, true), replacing any order Init read
            // from session.
            if (orderByStr != null && orderByStr.Length > 0)
            {
                this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
            }
            else
            {
                this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);
            }
        }

        /// <summary>
        /// Stores the record flag, checksum, page index and sort order in ViewState before
        /// base.SaveViewState serializes it, so LoadViewState gets them back on the next postback.
        /// DataChanged, ResetData, TotalPages and DisplayLastPage are not saved and start fresh on
        /// every request.
        /// </summary>
        protected override object SaveViewState()
        {
            ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
            
            // A null CheckSum is stored as it is; LoadViewState ignores null and empty values.
            ViewState["CheckSum"] = this.CheckSum;
            
            // Save the page index.       
            ViewState["Page_Index"] = this.PageIndex.ToString();
  
            // Save the sort order.


            if (this.CurrentSortOrder != null)
            {
                // When CurrentSortOrder is null, this key keeps whatever value ViewState already
                // held.
                ViewState["BugsTraceRecordControl1_OrderBy"] = this.CurrentSortOrder.ToXmlString();
            }
            return base.SaveViewState();
        }
        
        // 'SaveDataOnPage' method is added in the page lifecycle that calls SaveData to save
        // the record if save button is not pressed
        public virtual void SaveDataOnPage()
        {
            // The save is skipped when the page reports IsPageRefresh, so the pager and save
            // handlers write nothing on such a request.
            if (!(this.Page.IsPageRefresh))
            {
                 SaveData();
            }
        }
        
        /// <summary>
        /// Each pager handler saves the shown record first and only then moves PageIndex, because
        /// SaveData reloads the record at the current index. A failing save leaves the index
        /// unchanged, rolls back, sets ErrorOnPage so PreRender does not reload, and shows the
        /// message as a script alert.
        /// </summary>
        public virtual void BugsTracePagination1_FirstPage_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();

  SaveDataOnPage();
  this.PageIndex = 0;
  this.DataChanged = true;
                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }
  
        /// <summary>
        /// Leaves the target index to LoadData, which knows the match count only after it has
        /// counted.
        /// </summary>
        public virtual void BugsTracePagination1_LastPage_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();

  SaveDataOnPage();
  this.DisplayLastPage = true;
  this.DataChanged = true;
                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }
  
        public virtual void BugsTracePagination1_NextPage_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();

  SaveDataOnPage();
  // The index may run past the last record, and LoadData clamps it: Next on the last of 5 records
  // (index 4) gives 5, which becomes 4 again.
  this.PageIndex += 1;
  this.DataChanged = true;
                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }
  
        /// <summary>
        /// Goes to the page number typed into the pager. A save happens first only when a record is
        /// shown, that is, when RecordUniqueId is set.
        /// </summary>
        public virtual void BugsTracePagination1_PageSizeButton_Click(object sender, EventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();

  if ((this.RecordUniqueId != null)) 
  {
      SaveDataOnPage();
  }
  this.DataChanged = true;
  // The box is one-based: "3" gives PageIndex 2, and "0" gives -1, which LoadData raises to 0.
  // Text that is not a number makes Convert.ToInt32 throw, and the catch below shows the message.
  this.PageIndex = Convert.ToInt32(this.BugsTracePagination1.CurrentPage.Text) - 1;
                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }
  
        /// <summary>
        /// At index 0 nothing changes and DataChanged stays unset, so this handler requests no
        /// reload; the save before it still runs.
        /// </summary>
        public virtual void BugsTracePagination1_PreviousPage_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();

  SaveDataOnPage();
  // Decrement the page index and reloads the grid.
  if ((this.PageIndex > 0)) 
  {
      this.PageIndex -= 1;
      this.DataChanged = true;
  }
                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }
  
        /// <summary>
        /// Changing either filter list only flags a reload; PreRender then rebuilds the clause from
        /// the new selection.
        /// </summary>
        protected virtual void AssignedToFilter1_SelectedIndexChanged(object sender, System.EventArgs args)
        {
            this.DataChanged = true;
        }

  
        protected virtual void FixedByFilter1_SelectedIndexChanged(object sender, System.EventArgs args)
        {
            this.DataChanged = true;
        }

        /// <summary>
        /// Hooks for restricting the users offered in each edit drop-down. Each returns an empty
        /// clause, so every user up to the populate method's limit is loaded. The Priority and
        /// Status populate methods use hard-coded items and do not call their hooks.
        /// </summary>
        public virtual BaseClasses.Data.WhereClause CreateWhereClause_AssignedTo1DropDownList()
        {
            return new WhereClause();
        }
  
        public virtual BaseClasses.Data.WhereClause CreateWhereClause_FixedBy1DropDownList()
        {
            return new WhereClause();
        }
  
        public virtual BaseClasses.Data.WhereClause CreateWhereClause_Priority1DropDownList()
        {
            return new WhereClause();
        }
  
        public virtual BaseClasses.Data.WhereClause CreateWhereClause_Status1DropDownList()
        {
            return new WhereClause();
        }
  
        public virtual BaseClasses.Data.WhereClause CreateWhereClause_UserId2DropDownList()
        {
            return new WhereClause();
        }
        
        /// <summary>
        /// Fills AssignedTo1 with at most maxItems users ordered by LastName, then selects
        /// selectedValue. SetSelectedValue is tried with the raw id and, only if that fails, with
        /// the column-formatted id. When both fail, an item for the value is inserted at the top
        /// and selected, so a record pointing at a user outside the loaded set still shows its
        /// value. "--PLEASE_SELECT--" is inserted last, above everything else.
        /// </summary>
        protected virtual void PopulateAssignedTo1DropDownList(string selectedValue, int maxItems)
        {
            WhereClause wc = CreateWhereClause_AssignedTo1DropDownList();
            OrderBy orderBy = new OrderBy(false, true);
            orderBy.Add(buglog.Business.UsersTable.LastName, OrderByItem.OrderDir.Asc);
          
            this.AssignedTo1.Items.Clear();
            buglog.Business.UsersRecord[] recordList = buglog.Business.BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems);
            string dvalue = null;
            string dvalueField = null;
            foreach (buglog.Business.UsersRecord itemValue in recordList)
            {
                // Create the item and add to the list.
                 dvalue = null;
                 dvalueField = null;
                // A user without UserId0 produces an item with null text and value.
                if (itemValue.UserId0Specified) 
                { 
                    dvalue = itemValue.UserId0.ToString();
                    dvalueField = itemValue.Format(buglog.Business.UsersTable.LastName);
                }
                ListItem newItem = new ListItem(dvalueField, dvalue);
                this.AssignedTo1.Items.Add(newItem);
            }
            // Example: with 100 users loaded and the record's AssignedTo being a user outside
            // them, both lookups fail, so a selected item carrying that id and its formatted text
            // is inserted at index 0, just below the "--PLEASE_SELECT--" entry added next.
            if (selectedValue != null && selectedValue.Length > 0 && (!MiscUtils.SetSelectedValue(this.AssignedTo1, selectedValue)) && (!MiscUtils.SetSelectedValue(AssignedTo1, buglog.Business.BugsTraceTable.AssignedTo.Format(selectedValue))))
            {
                // The selected value was not found in the list.  Add it to the list.
                string displayValue = buglog.Business.BugsTraceTable.AssignedTo.Format(selectedValue);
                ListItem newItem = new ListItem(displayValue, selectedValue);
                newItem.Selected = true;
                this.AssignedTo1.Items.Insert(0, newItem);

            }

            // Setup the special items.
            this.AssignedTo1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "buglog") , "--PLEASE_SELECT--"));
        }
  
        /// <summary>
        /// Same as PopulateAssignedTo1DropDownList, for FixedBy1 and the FixedBy column.
        /// </summary>
        protected virtual void PopulateFixedBy1DropDownList(string selectedValue, int maxItems)
        {
            WhereClause wc = CreateWhereClause_FixedBy1DropDownList();
            OrderBy orderBy = new OrderBy(false, true);
            orderBy.Add(buglog.Business.UsersTable.LastName, OrderByItem.OrderDir.Asc);
          
            this.FixedBy1.Items.Clear();
            buglog.Business.UsersRecord[] recordList = buglog.Business.BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems);
            string dvalue = null;
            string dvalueField = null;
            foreach (buglog.Business.UsersRecord itemValue in recordList)
            {
                // Create the item and add to the list.
                 dvalue = null;
                 dvalueField = null;
                if (itemValue.UserId0Specified) 
                { 
                    dvalue = itemValue.UserId0.ToString();
                    dvalueField = itemValue.Format(buglog.Business.UsersTable.LastName);
                }
                ListItem newItem = new ListItem(dvalueField, dvalue);
                this.FixedBy1.Items.Add(newItem);
            }
            if (selectedValue != null && selectedValue.Length > 0 && (!MiscUtils.SetSelectedValue(this.FixedBy1, selectedValue)) && (!MiscUtils.SetSelectedValue(FixedBy1, buglog.Business.BugsTraceTable.FixedBy.Format(selectedValue))))
            {
                // The selected value was not found in the list.  Add it to the list.
                string displayValue = buglog.Business.BugsTraceTable.FixedBy.Format(selectedValue);
                ListItem newItem = new ListItem(displayValue, selectedValue);
                newItem.Selected = true;
                this.FixedBy1.Items.Insert(0, newItem);

            }

            // Setup the special items.
            this.FixedBy1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "buglog") , "--PLEASE_SELECT--"));
        }
  
        /// <summary>
        /// Offers four hard-coded priority values; any other non-empty value is inserted at the top
        /// and selected by the same fallback the user drop-downs use.
        /// </summary>
        protected virtual void PopulatePriority1DropDownList(string selectedValue, int maxItems)
        {
            this.Priority1.Items.Clear();
            this.Priority1.Items.Add(new ListItem("Critical", "Critical"));
            this.Priority1.Items.Add(new ListItem("High", "High"));
            this.Priority1.Items.Add(new ListItem("Medum", "Medum"));
            this.Priority1.Items.Add(new ListItem("Low", "Low"));
            if (selectedValue != null && selectedValue.Length > 0 && (!MiscUtils.SetSelectedValue(this.Priority1, selectedValue)) && (!MiscUtils.SetSelectedValue(Priority1, buglog.Business.BugsTraceTable.Priority.Format(selectedValue))))
            {
                // The selected value was not found in the list.  Add it to the list.
                string displayValue = buglog.Business.BugsTraceTable.Priority.Format(selectedValue);
                ListItem newItem = new ListItem(displayValue, selectedValue);
                newItem.Selected = true;
                this.Priority1.Items.Insert(0, newItem);

            }

            // Setup the special items.
            this.Priority1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "buglog") , "--PLEASE_SELECT--"));
        }
  
        /// <summary>
        /// Same pattern for Status1, with three hard-coded values.
        /// </summary>
        protected virtual void PopulateStatus1DropDownList(string selectedValue, int maxItems)
        {
            this.Status1.Items.Clear();
            this.Status1.Items.Add(new ListItem("Open", "Open"));
            this.Status1.Items.Add(new ListItem("Fixed", "Fixed"));
            this.Status1.Items.Add(new ListItem("Closed", "Closed"));
            if (selectedValue != null && selectedValue.Length > 0 && (!MiscUtils.SetSelectedValue(this.Status1, selectedValue)) && (!MiscUtils.SetSelectedValue(Status1, buglog.Business.BugsTraceTable.Status.Format(selectedValue))))
            {
                // The selected value was not found in the list.  Add it to the list.
                string displayValue = buglog.Business.BugsTraceTable.Status.Format(selectedValue);
                ListItem newItem = new ListItem(displayValue, selectedValue);
                newItem.Selected = true;
                this.Status1.Items.Insert(0, newItem);

            }

            // Setup the special items.
            this.Status1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "buglog") , "--PLEASE_SELECT--"));
        }
  
        /// <summary>
        /// Same as PopulateAssignedTo1DropDownList, for UserId2 and the UserId0 column.
        /// </summary>
        protected virtual void PopulateUserId2DropDownList(string selectedValue, int maxItems)
        {
            WhereClause wc = CreateWhereClause_UserId2DropDownList();
            OrderBy orderBy = new OrderBy(false, true);
            orderBy.Add(buglog.Business.UsersTable.LastName, OrderByItem.OrderDir.Asc);
          
            this.UserId2.Items.Clear();
            buglog.Business.UsersRecord[] recordList = buglog.Business.BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems);
            string dvalue = null;
            string dvalueField = null;
            foreach (buglog.Business.UsersRecord itemValue in recordList)
            {
                // Create the item and add to the list.
                 dvalue = null;
                 dvalueField = null;
                if (itemValue.UserId0Specified) 
                { 
                    dvalue = itemValue.UserId0.ToString();
                    dvalueField = itemValue.Format(buglog.Business.UsersTable.LastName);
                }
                ListItem newItem = new ListItem(dvalueField, dvalue);
                this.UserId2.Items.Add(newItem);
            }
            if (selectedValue != null && selectedValue.Length > 0 && (!MiscUtils.SetSelectedValue(this.UserId2, selectedValue)) && (!MiscUtils.SetSelectedValue(UserId2, buglog.Business.BugsTraceTable.UserId0.Format(selectedValue))))
            {
                // The selected value was not found in the list.  Add it to the list.
                string displayValue = buglog.Business.BugsTraceTable.UserId0.Format(selectedValue);
                ListItem newItem = new ListItem(displayValue, selectedValue);
                newItem.Selected = true;
                this.UserId2.Items.Insert(0, newItem);

            }

            // Setup the special items.
            this.UserId2.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "buglog") , "--PLEASE_SELECT--"));
        }
  
        /// <summary>
        /// Server-side route to the add-user page for when the client onClick script does not
        /// cancel the postback. The URL passes through this control's ModifyRedirectUrl and then
        /// the page's; if either throws, the error is shown and no redirect happens.
        /// Response.Redirect is called outside the try, so the thread abort it raises to end the
        /// request is not caught and turned into an alert.
        /// </summary>
        public virtual void AssignedTo1AddRecordLink_Click(object sender, ImageClickEventArgs args)
        {
            string pageUrl = "../Users/AddUsersPage.aspx";

            bool shouldRedirect = true;
            string errMsg = null;
            string navigateUrl = null;

            
            try
            {
                DbUtils.StartTransaction();

  // This URL has no "{" placeholder, so ModifyRedirectUrl does not require a current record here.
  pageUrl = this.ModifyRedirectUrl(pageUrl, "", false);
  pageUrl = Page.ModifyRedirectUrl(pageUrl, "", false);
                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);
                shouldRedirect = false;
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }

            // Redirect to another page if necessary.
            if (shouldRedirect)
            {
                this.Page.ShouldSaveControlsToSession = true;

                Page.Response.Redirect(pageUrl);
            }
            else
            {
                if ((navigateUrl != null) && (!shouldRedirect))
                {
                    this.Page.ShouldSaveControlsToSession = true;

                    this.Page.CloseWindow(true);
                }
                
            }
        }
  
        /// <summary>
        /// Redirects to the add page, passing the URL with its {PK} token through ModifyRedirectUrl
        /// together with the current record. Because the URL contains "{", ModifyRedirectUrl throws
        /// "Err:NoRecSelected" when no record can be found, and the catch then shows that message
        /// instead of redirecting.
        /// </summary>
        public virtual void BugsTraceCopyButton1_Click(object sender, ImageClickEventArgs args)
        {
            string pageUrl = "../bugsTrace/AddBugsTracePage.aspx?BugsTrace={PK}";

            bool shouldRedirect = true;
            string errMsg = null;
            string navigateUrl = null;

            
            try
            {
                DbUtils.StartTransaction();

  pageUrl = this.ModifyRedirectUrl(pageUrl, "", false);
  pageUrl = Page.ModifyRedirectUrl(pageUrl, "", false);
                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);
                shouldRedirect = false;
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }

            // Redirect to another page if necessary.
            if (shouldRedirect)
            {
                this.Page.ShouldSaveControlsToSession = true;

                Page.Response.Redirect(pageUrl);
            }
            else
            {
                if ((navigateUrl != null) && (!shouldRedirect))
                {
                    this.Page.ShouldSaveControlsToSession = true;

                    this.Page.CloseWindow(true);
                }
                
            }
        }
  
        /// <summary>
        /// Deletes the record currently shown, unless IsPageRefresh is set. DataSource is normally
        /// still null during a click handler, since LoadData runs later in PreRender, so GetRecord
        /// loads the record by RecordUniqueId; if there is neither, "Err:NoRecSelected" is thrown
        /// and shown as an alert. PageIndex is left as it was: deleting index 4 of 5 leaves 4
        /// matches, and LoadData clamps the index to 3.
        /// </summary>
        public virtual void BugsTraceDeleteButton1_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();

  if (!(this.Page.IsPageRefresh))
  {
      if ((this.GetRecord() == null))
      {
          throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "buglog"));
      }
// Delete returns without deleting when IsNewRecord is set, yet the flags below still trigger a
// reload.
this.Delete();

      this.DataChanged = true;
      this.ResetData = true;
  }
                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }
  
        /// <summary>
        /// Opens the add page for a new bug-trace record; the URL has no placeholder, so this works
        /// with no record shown.
        /// </summary>
        public virtual void BugsTraceNewButton1_Click(object sender, ImageClickEventArgs args)
        {
            string pageUrl = "../bugsTrace/AddBugsTracePage.aspx";

            bool shouldRedirect = true;
            string errMsg = null;
            string navigateUrl = null;

            
            try
            {
                DbUtils.StartTransaction();

  pageUrl = this.ModifyRedirectUrl(pageUrl, "", false);
  pageUrl = Page.ModifyRedirectUrl(pageUrl, "", false);
                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);
                shouldRedirect = false;
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }

            // Redirect to another page if necessary.
            if (shouldRedirect)
            {
                this.Page.ShouldSaveControlsToSession = true;

                Page.Response.Redirect(pageUrl);
            }
            else
            {
                if ((navigateUrl != null) && (!shouldRedirect))
                {
                    this.Page.ShouldSaveControlsToSession = true;

                    this.Page.CloseWindow(true);
                }
                
            }
        }
  
        /// <summary>
        /// Sets ResetData on the control found under the ID "BugsTraceRecordControl1", cast to the
        /// BugsTraceRecordControl1 class, so PreRender rereads the record and rebinds the fields
        /// over any unsaved edits. If the lookup finds nothing, setting the property throws and the
        /// catch shows the message.
        /// </summary>
        public virtual void BugsTraceRefreshButton1_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();

  ((buglog.UI.Controls.SearchEditBugsTracePage.BugsTraceRecordControl1)(this.Page.FindControlRecursively("BugsTraceRecordControl1"))).ResetData = true;
                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }
  
        /// <summary>
        /// Clears both filter lists, forgets the current record key and flags a reload. With no
        /// selection left, CreateWhereClause marks the query not to run unless a filter entry is
        /// still in session, and an empty record is bound.
        /// </summary>
        public virtual void BugsTraceResetButton1_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();

  AssignedToFilter1.ClearSelection();
  FixedByFilter1.ClearSelection();
  this.RecordUniqueId = null;
  this.DataChanged = true;
                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }
  
        /// <summary>
        /// Saves the shown record through SaveDataOnPage. A refused or failing save is rolled back
        /// and reported; otherwise SaveData's flags make PreRender rebind the saved values.
        /// </summary>
        public virtual void BugsTraceSaveButton1_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();

  SaveDataOnPage();
                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }
  
        public virtual void FixedBy1AddRecordLink_Click(object sender, ImageClickEventArgs args)
        {
            string pageUrl = "../Users/AddUsersPage.aspx";

            bool shouldRedirect = true;
            string errMsg = null;
            string navigateUrl = null;

            
            try
            {
                DbUtils.StartTransaction();

  pageUrl = this.ModifyRedirectUrl(pageUrl, "", false);
  pageUrl = Page.ModifyRedirectUrl(pageUrl, "", false);
                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);
                shouldRedirect = false;
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }

            // Redirect to another page if necessary.
            if (shouldRedirect)
            {
                this.Page.ShouldSaveControlsToSession = true;

                Page.Response.Redirect(pageUrl);
            }
            else
            {
                if ((navigateUrl != null) && (!shouldRedirect))
                {
                    this.Page.ShouldSaveControlsToSession = true;

                    this.Page.CloseWindow(true);
                }
                
            }
        }
  
        public virtual void UserId2AddRecordLink_Click(object sender, ImageClickEventArgs args)
        {
            string pageUrl = "../Users/AddUsersPage.aspx";

            bool shouldRedirect = true;
            string errMsg = null;
            string navigateUrl = null;

            
            try
            {
                DbUtils.StartTransaction();

  pageUrl = this.ModifyRedirectUrl(pageUrl, "", false);
  pageUrl = Page.ModifyRedirectUrl(pageUrl, "", false);
                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);
                shouldRedirect = false;
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }

            // Redirect to another page if necessary.
            if (shouldRedirect)
            {
                this.Page.ShouldSaveControlsToSession = true;

                Page.Response.Redirect(pageUrl);
            }
            else
            {
                if ((navigateUrl != null) && (!shouldRedirect))
                {
                    this.Page.ShouldSaveControlsToSession = true;

                    this.Page.CloseWindow(true);
                }
                
            }
        }
  
        // this event handler method is called when the FilterButton is clicked.

        public virtual void BugsTraceFilterButton1_Click(object sender, System.EventArgs args)
        {
            // PageIndex is not reset, so after filtering LoadData shows the record at the same
            // index in the new match set, clamped to its size.
            try
            {
                DbUtils.StartTransaction();

  // Set the global variable to true so that the data gets reloaded.
  this.DataChanged = true;
                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

  
        /// <summary>
        /// Reads the value posted for AssignedTo1. When that value is not among the current items
        /// in either its raw or formatted form, an item for it is inserted at the top and selected,
        /// so the control keeps showing a value the user posted even if the list no longer offers
        /// it.
        /// </summary>
        protected virtual void AssignedTo1_SelectedIndexChanged(object sender, System.EventArgs args)
        {
            string selectedValue = MiscUtils.GetValueSelectedPageRequest(AssignedTo1);
            if (selectedValue !=  null && selectedValue.Length > 0 &&  (!MiscUtils.SetSelectedValue(this.AssignedTo1, selectedValue)) && (!MiscUtils.SetSelectedValue(AssignedTo1, buglog.Business.BugsTraceTable.AssignedTo.Format(selectedValue))))
            {
                // The selected value was not found in the list.  Add it to the list.
                string displayValue = buglog.Business.BugsTraceTable.AssignedTo.Format(selectedValue);
                ListItem newItem = new ListItem(displayValue, selectedValue);
                newItem.Selected = true;
                this.AssignedTo1.Items.Insert(0, newItem);

            }
        }

  
        /// <summary>
        /// Same handling as AssignedTo1_SelectedIndexChanged, for FixedBy1 and the FixedBy column.
        /// </summary>
        protected virtual void FixedBy1_SelectedIndexChanged(object sender, System.EventArgs args)
        {
            string selectedValue = MiscUtils.GetValueSelectedPageRequest(FixedBy1);
            if (selectedValue !=  null && selectedValue.Length > 0 &&  (!MiscUtils.SetSelectedValue(this.FixedBy1, selectedValue)) && (!MiscUtils.SetSelectedValue(FixedBy1, buglog.Business.BugsTraceTable.FixedBy.Format(selectedValue))))
            {
                // The selected value was not found in the list.  Add it to the list.
                string displayValue = buglog.Business.BugsTraceTable.FixedBy.Format(selectedValue);
                ListItem newItem = new ListItem(displayValue, selectedValue);
                newItem.Selected = true;
                this.FixedBy1.Items.Insert(0, newItem);

            }
        }

  
        /// <summary>
        /// Same handling as AssignedTo1_SelectedIndexChanged, for Priority1.
        /// </summary>
        protected virtual void Priority1_SelectedIndexChanged(object sender, System.EventArgs args)
        {
            string selectedValue = MiscUtils.GetValueSelectedPageRequest(Priority1);
            if (selectedValue !=  null && selectedValue.Length > 0 &&  (!MiscUtils.SetSelectedValue(this.Priority1, selectedValue)) && (!MiscUtils.SetSelectedValue(Priority1, buglog.Business.BugsTraceTable.Priority.Format(selectedValue))))
            {
                // The selected value was not found in the list.  Add it to the list.
                string displayValue = buglog.Business.BugsTraceTable.Priority.Format(selectedValue);
                ListItem newItem = new ListItem(displayValue, selectedValue);
                newItem.Selected = true;
                this.Priority1.Items.Insert(0, newItem);

            }
        }

  
        /// <summary>
        /// Same handling as AssignedTo1_SelectedIndexChanged, for Status1.
        /// </summary>
        protected virtual void Status1_SelectedIndexChanged(object sender, System.EventArgs args)
        {
            string selectedValue = MiscUtils.GetValueSelectedPageRequest(Status1);
            if (selectedValue !=  null && selectedValue.Length > 0 &&  (!MiscUtils.SetSelectedValue(this.Status1, selectedValue)) && (!MiscUtils.SetSelectedValue(Status1, buglog.Business.BugsTraceTable.Status.Format(selectedValue))))
            {
                // The selected value was not found in the list.  Add it to the list.
                string displayValue = buglog.Business.BugsTraceTable.Status.Format(selectedValue);
                ListItem newItem = new ListItem(displayValue, selectedValue);
                newItem.Selected = true;
                this.Status1.Items.Insert(0, newItem);

            }
        }

  
        /// <summary>
        /// Same handling as AssignedTo1_SelectedIndexChanged, for UserId2 and the UserId0 column.
        /// </summary>
        protected virtual void UserId2_SelectedIndexChanged(object sender, System.EventArgs args)
        {
            string selectedValue = MiscUtils.GetValueSelectedPageRequest(UserId2);
            if (selectedValue !=  null && selectedValue.Length > 0 &&  (!MiscUtils.SetSelectedValue(this.UserId2, selectedValue)) && (!MiscUtils.SetSelectedValue(UserId2, buglog.Business.BugsTraceTable.UserId0.Format(selectedValue))))
            {
                // The selected value was not found in the list.  Add it to the list.
                string displayValue = buglog.Business.BugsTraceTable.UserId0.Format(selectedValue);
                ListItem newItem = new ListItem(displayValue, selectedValue);
                newItem.Selected = true;
                this.UserId2.Items.Insert(0, newItem);

            }
        }

        // Tracks if the record is a new record or an existing record.
        public virtual bool IsNewRecord
        {
            // Starts true and is cleared by DataBind once a saved record is bound; SaveViewState
            // and LoadViewState carry it across postbacks.
            get
            {
                return _IsNewRecord;
            }

            set
            {
                _IsNewRecord = value;
            }
        }
        private bool _IsNewRecord = true;
        
        // Tracks if the data need to be refreshed.
        public virtual bool DataChanged
        {
            // Set by handlers during a request and read by Control_PreRender to decide whether to
            // reload; it is not kept in view state, so it starts false on each request.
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
        
        // Tracks if the data need to be reset.
        public virtual bool ResetData
        {
            // Same per-request lifetime as DataChanged; SaveData, the delete button and the
            // refresh button set it.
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
        
        // Represents the Primary Key for the record displayed in this record control.
        public string RecordUniqueId
        {
            get
            {
                // Kept directly in ViewState rather than in a field, so the key of the record last
                // bound survives postbacks without help from the SaveViewState override.
                return (string)ViewState["BaseBugsTraceRecordControl1_Rec"];
            }

            set
            {
                ViewState["BaseBugsTraceRecordControl1_Rec"] = value;
            }
        }
        
        // Holds the data source object.
        public buglog.Business.BugsTraceRecord DataSource
        {
            // Null until LoadData runs in this request. While it is null, DataBind returns early
            // and GetRecord falls back to RecordUniqueId.
            get
            {
                return _DataSource;
            }

            set
            {
                _DataSource = value;
            }
        }
        private buglog.Business.BugsTraceRecord _DataSource;
        
        // Holds the checksum value for the data source.
        public virtual string CheckSum
        {
            // Checksum of the record as first shown, kept across postbacks in view state. SaveData
            // compares it with a fresh read, and DataBind refills it whenever it is empty.
            get
            {
                return _checkSum;
            }

            set
            {
                _checkSum = value;
            }
        }
        private string _checkSum;
        
        /// <summary>
        /// Number of matching records, and therefore of pages, set by LoadData; it is 0 until
        /// LoadData runs in the request.
        /// </summary>
        public virtual int TotalPages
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
        /// Zero-based index of the shown record among the sorted matches. It is restored from
        /// session in Init and from view state on postbacks, changed by the pager handlers and
        /// clamped by LoadData.
        /// </summary>
        public virtual int PageIndex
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
        /// Per-request flag set by the last-page button; LoadData turns it into PageIndex =
        /// TotalPages - 1.
        /// </summary>
        public virtual bool DisplayLastPage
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
        /// Sort order that CreateOrderBy hands to the record fetch; it is restored in Init and
        /// LoadViewState and saved to session and view state.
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
    
        
        // Handlers for web controls    

// Event handler for db based fields
  

        public System.Web.UI.WebControls.DropDownList AssignedTo1
        {
            // Each control accessor searches this control's subtree by ID on every access, so
            // repeated use in loops repeats the search. A control of another type under that ID
            // makes the cast throw.
            get
            {
                return (System.Web.UI.WebControls.DropDownList) MiscUtils.FindControlRecursively(this, "AssignedTo1");
            }
        }
        
        public System.Web.UI.WebControls.ImageButton AssignedTo1AddRecordLink
        {
            get
            {
                return (System.Web.UI.WebControls.ImageButton) MiscUtils.FindControlRecursively(this, "AssignedTo1AddRecordLink");
            }
        }
        
        /// <summary>
        /// The filter lists are ListBox controls, and the code reads and sets several selected
        /// items on them; the edit fields are single-choice DropDownLists.
        /// </summary>
        public System.Web.UI.WebControls.ListBox AssignedToFilter1
        {
            get
            {
                return (System.Web.UI.WebControls.ListBox) MiscUtils.FindControlRecursively(this, "AssignedToFilter1");
            }
        }
        
        public System.Web.UI.WebControls.Literal AssignedToLabel2
        {
            get
            {
                return (System.Web.UI.WebControls.Literal) MiscUtils.FindControlRecursively(this, "AssignedToLabel2");
            }
        }
        
        public System.Web.UI.WebControls.Literal AssignedToLabel3
        {
            get
            {
                return (System.Web.UI.WebControls.Literal) MiscUtils.FindControlRecursively(this, "AssignedToLabel3");
            }
        }
        
        public System.Web.UI.WebControls.TextBox BugDescription1
        {
            get
            {
                return (System.Web.UI.WebControls.TextBox) MiscUtils.FindControlRecursively(this, "BugDescription1");
            }
        }
        
        public System.Web.UI.WebControls.Literal BugDescriptionLabel1
        {
            get
            {
                return (System.Web.UI.WebControls.Literal) MiscUtils.FindControlRecursively(this, "BugDescriptionLabel1");
            }
        }
        
        public System.Web.UI.WebControls.ImageButton BugsTraceCopyButton1
        {
            get
            {
                return (System.Web.UI.WebControls.ImageButton) MiscUtils.FindControlRecursively(this, "BugsTraceCopyButton1");
            }
        }
        
        public System.Web.UI.WebControls.ImageButton BugsTraceDeleteButton1
        {
            get
            {
                return (System.Web.UI.WebControls.ImageButton) MiscUtils.FindControlRecursively(this, "BugsTraceDeleteButton1");
            }
        }
        
        /// <summary>
        /// Typed as IThemeButton; Control_Init takes the click from its Button property.
        /// </summary>
        public IThemeButton BugsTraceFilterButton1
        {
            get
            {
                return (IThemeButton) MiscUtils.FindControlRecursively(this, "BugsTraceFilterButton1");
            }
        }
        
        public System.Web.UI.WebControls.ImageButton BugsTraceNewButton1
        {
            get
            {
                return (System.Web.UI.WebControls.ImageButton) MiscUtils.FindControlRecursively(this, "BugsTraceNewButton1");
            }
        }
        
        /// <summary>
        /// Typed as IPaginationShort. Control_Init wires its FirstPage, PreviousPage, NextPage,
        /// LastPage and PageSizeButton members, and BindPaginationControls sets them together with
        /// CurrentPage and TotalPages.
        /// </summary>
        public IPaginationShort BugsTracePagination1
        {
            get
            {
                return (IPaginationShort) MiscUtils.FindControlRecursively(this, "BugsTracePagination1");
            }
        }
        
        public System.Web.UI.WebControls.ImageButton BugsTraceRefreshButton1
        {
            get
            {
                return (System.Web.UI.WebControls.ImageButton) MiscUtils.FindControlRecursively(this, "BugsTraceRefreshButton1");
            }
        }
        
        public System.Web.UI.WebControls.ImageButton BugsTraceResetButton1
        {
            get
            {
                return (System.Web.UI.WebControls.ImageButton) MiscUtils.FindControlRecursively(this, "BugsTraceResetButton1");
            }
        }
        
        public System.Web.UI.WebControls.ImageButton BugsTraceSaveButton1
        {
            get
            {
                return (System.Web.UI.WebControls.ImageButton) MiscUtils.FindControlRecursively(this, "BugsTraceSaveButton1");
            }
        }
        
        public System.Web.UI.WebControls.Literal BugsTraceTitle1
        {
            get
            {
                return (System.Web.UI.WebControls.Literal) MiscUtils.FindControlRecursively(this, "BugsTraceTitle1");
            }
        }
        
        public System.Web.UI.WebControls.TextBox Data2
        {
            get
            {
                return (System.Web.UI.WebControls.TextBox) MiscUtils.FindControlRecursively(this, "Data2");
            }
        }
        
        public System.Web.UI.WebControls.Literal DataLabel1
        {
            get
            {
                return (System.Web.UI.WebControls.Literal) MiscUtils.FindControlRecursively(this, "DataLabel1");
            }
        }
        
        public System.Web.UI.WebControls.TextBox Enviroment1
        {
            get
            {
                return (System.Web.UI.WebControls.TextBox) MiscUtils.FindControlRecursively(this, "Enviroment1");
            }
        }
        
        public System.Web.UI.WebControls.Literal EnviromentLabel1
        {
            get
            {
                return (System.Web.UI.WebControls.Literal) MiscUtils.FindControlRecursively(this, "EnviromentLabel1");
            }
        }
        
        public System.Web.UI.WebControls.DropDownList FixedBy1
        {
            get
            {
                return (System.Web.UI.WebControls.DropDownList) MiscUtils.FindControlRecursively(this, "FixedBy1");
            }
        }
        
        public System.Web.UI.WebControls.ImageButton FixedBy1AddRecordLink
        {
            get
            {
                return (System.Web.UI.WebControls.ImageButton) MiscUtils.FindControlRecursively(this, "FixedBy1AddRecordLink");
            }
        }
        
        public System.Web.UI.WebControls.ListBox FixedByFilter1
        {
            get
            {
                return (System.Web.UI.WebControls.ListBox) MiscUtils.FindControlRecursively(this, "FixedByFilter1");
            }
        }
        
        public System.Web.UI.WebControls.Literal FixedByLabel2
        {
            get
            {
                return (System.Web.UI.WebControls.Literal) MiscUtils.FindControlRecursively(this, "FixedByLabel2");
            }
        }
        
        public System.Web.UI.WebControls.Literal FixedByLabel3
        {
            get
            {
                return (System.Web.UI.WebControls.Literal) MiscUtils.FindControlRecursively(this, "FixedByLabel3");
            }
        }
        
        public System.Web.UI.WebControls.TextBox Note1
        {
            get
            {
                return (System.Web.UI.WebControls.TextBox) MiscUtils.FindControlRecursively(this, "Note1");
            }
        }
        
        public System.Web.UI.WebControls.Literal NoteLabel1
        {
            get
            {
                return (System.Web.UI.WebControls.Literal) MiscUtils.FindControlRecursively(this, "NoteLabel1");
            }
        }
        
        public System.Web.UI.WebControls.DropDownList Priority1
        {
            get
            {
                return (System.Web.UI.WebControls.DropDownList) MiscUtils.FindControlRecursively(this, "Priority1");
            }
        }
        
        public System.Web.UI.WebControls.Literal PriorityLabel1
        {
            get
            {
                return (System.Web.UI.WebControls.Literal) MiscUtils.FindControlRecursively(this, "PriorityLabel1");
            }
        }
        
        public System.Web.UI.WebControls.DropDownList Status1
        {
            get
            {
                return (System.Web.UI.WebControls.DropDownList) MiscUtils.FindControlRecursively(this, "Status1");
            }
        }
        
        public System.Web.UI.WebControls.Literal StatusLabel1
        {
            get
            {
                return (System.Web.UI.WebControls.Literal) MiscUtils.FindControlRecursively(this, "StatusLabel1");
            }
        }
        
        public System.Web.UI.WebControls.TextBox StepsToReproduce1
        {
            get
            {
                return (System.Web.UI.WebControls.TextBox) MiscUtils.FindControlRecursively(this, "StepsToReproduce1");
            }
        }
        
        public System.Web.UI.WebControls.Literal StepsToReproduceLabel1
        {
            get
            {
                return (System.Web.UI.WebControls.Literal) MiscUtils.FindControlRecursively(this, "StepsToReproduceLabel1");
            }
        }
        
        public System.Web.UI.WebControls.DropDownList UserId2
        {
            get
            {
                return (System.Web.UI.WebControls.DropDownList) MiscUtils.FindControlRecursively(this, "UserId2");
            }
        }
        
        public System.Web.UI.WebControls.ImageButton UserId2AddRecordLink
        {
            get
            {
                return (System.Web.UI.WebControls.ImageButton) MiscUtils.FindControlRecursively(this, "UserId2AddRecordLink");
            }
        }
        
        public System.Web.UI.WebControls.Literal UserIDLabel1
        {
            get
            {
                return (System.Web.UI.WebControls.Literal) MiscUtils.FindControlRecursively(this, "UserIDLabel1");
            }
        }
        


        // Update the supplied URL with the values in the record.
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            // Any exception from GetRecord is swallowed and treated as no record. Only a URL
            // containing "{" then needs a record; any other URL is passed on with a null record.
            buglog.Business.BugsTraceRecord rec = null;

            try
            {
                rec =  this.GetRecord();
            }
            catch (Exception)
            {
            }

            // Example: "../bugsTrace/AddBugsTracePage.aspx?BugsTrace={PK}" with nothing shown
            // throws "Err:NoRecSelected", while "../Users/AddUsersPage.aspx" passes this check.
            if (rec == null && url.IndexOf("{") >= 0)
            {
                // There is no current record to populate the parameters.  Abort the redirect.
                throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "buglog"));
            }

            return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
        }

        /// <summary>
        /// Returns the record bound on this request if LoadData has run. Otherwise it reads the
        /// record again by the key saved in view state, and otherwise returns null. Click handlers
        /// rely on the second path, since LoadData normally runs only later, in PreRender.
        /// </summary>
        public buglog.Business.BugsTraceRecord GetRecord()
        {
            if (DataSource != null)
            {
                return DataSource;
            }

            if (RecordUniqueId != null)
            {
                return BaseBugsTraceTable.GetRecord(this.RecordUniqueId, true);
            }

            return null;
        }
        
        /// <summary>
        /// Hides Control.Page behind the application page type so its helpers for transactions,
        /// resources and redirects can be reached; the direct cast throws if this control sits on a
        /// page of another type.
        /// </summary>
        public new BaseApplicationPage Page
        {
            get
            {
                return ((BaseApplicationPage)base.Page);
            }
        }
        
}

}
