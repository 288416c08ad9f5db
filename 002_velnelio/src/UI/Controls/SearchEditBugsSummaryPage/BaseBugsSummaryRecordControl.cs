/*
 * Shows and edits one BugsSummary record at a time, picked by a page index from the records that
 * match a search box and two multi-select filter lists. It also builds autocomplete suggestions
 * for that search box. Control_Init wires every event and restores the search text, selections,
 * sort order and page index from session. Click and selection handlers only save data or set
 * PageIndex, DataChanged or ResetData; Control_PreRender then calls LoadData and DataBind to
 * reload and show the record. Saves go through SaveDataOnPage, SaveData and GetUIData, guarded by
 * a checksum kept in view state, and each handler's database work sits inside a DbUtils
 * transaction.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Net.Mail;
using BaseClasses;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses.Utils;
using velnelio.Business;
using velnelio.UI;

namespace velnelio.UI.Controls.SearchEditBugsSummaryPage
{
/// <summary>
/// Most members are virtual, so a derived control can change queries, list filling and handlers.
/// Per-request flags live in plain fields. IsNewRecord, CheckSum, PageIndex, the sort order and
/// RecordUniqueId survive postbacks through view state. Every child control is reached through a
/// lookup property that searches the control tree by ID each time it is read.
/// </summary>
public class BaseBugsSummaryRecordControl : BaseApplicationRecordControl
{
        /// <summary>
        /// Attaches only the three lifecycle handlers. Init wires events and restores state. Load
        /// copies filter values to session for the autocomplete where clause. PreRender reloads and
        /// binds the record, and it runs after all postback click and change handlers have fired.
        /// </summary>
        public BaseBugsSummaryRecordControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        
        }

        /// <summary>
        /// Runs on every request. Events must be wired here, before ASP.NET raises postback events,
        /// or the handlers below never run. Session values are restored into the controls only on
        /// the first request. Sort order and page index are read from session every time. On a
        /// postback, LoadViewState runs after Init and overwrites both with the copies kept in view
        /// state.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // Setup the pagination events.
            
		        this.BugsSummaryPagination.FirstPage.Click += new ImageClickEventHandler(BugsSummaryPagination_FirstPage_Click);
            
		        this.BugsSummaryPagination.LastPage.Click += new ImageClickEventHandler(BugsSummaryPagination_LastPage_Click);
            
		        this.BugsSummaryPagination.NextPage.Click += new ImageClickEventHandler(BugsSummaryPagination_NextPage_Click);
            
		        this.BugsSummaryPagination.PageSizeButton.Click += new EventHandler(BugsSummaryPagination_PageSizeButton_Click);
            
		        this.BugsSummaryPagination.PreviousPage.Click += new ImageClickEventHandler(BugsSummaryPagination_PreviousPage_Click);
            

        
          // Setup the filter and search events.
            this.PriorityIDFilter.SelectedIndexChanged += new EventHandler(PriorityIDFilter_SelectedIndexChanged);
            // Both filter lists only set DataChanged when their selection changes. PreRender then
            // rebuilds the where clause from the new selection.
            this.userIDFilter.SelectedIndexChanged += new EventHandler(userIDFilter_SelectedIndexChanged);
            

        
          // The search text is restored only on a first GET. On a postback the text the user
          // posted must stay, so the session copy is ignored.
          if (!this.Page.IsPostBack && InSession(this.BugsSummarySearchArea))
          {
            this.BugsSummarySearchArea.Text = GetFromSession(this.BugsSummarySearchArea);
          }
          if (!this.Page.IsPostBack && InSession(this.PriorityIDFilter))
          {
            // SaveControlsToSession stores the selection with a '$' before each value, so '$3$5'
            // splits into an empty first element, '3' and '5'. The empty first element is skipped,
            // and each other element is added as an item whose text and value are both the stored
            // value, then selected. DataBind later clears and refills the list from the database
            // through PopulatePriorityIDFilter.
            string selectedValues = GetFromSession(this.PriorityIDFilter);
            if (selectedValues != null)
            {
              int i = 0;
              foreach (string value in selectedValues.Split('$'))
              {
                // i counts elements, so only an empty string in the first position is skipped.
                // value.ToString() is the string itself.
                if (i != 0 || !value.ToString().Equals(""))
                {
                  this.PriorityIDFilter.Items.Add(value);
                  this.PriorityIDFilter.Items.FindByValue(value).Selected = true;
                }
                i += 1;
              }
              // After the values are added, every item in the list is marked selected, including
              // any item that was in the list before this loop.
              foreach (ListItem item in this.PriorityIDFilter.Items)
              {
                item.Selected = true;
              }
            }
          }
          if (!this.Page.IsPostBack && InSession(this.userIDFilter))
          {
            // Same restore as for PriorityIDFilter, using the userIDFilter session entry and the
            // same '$'-separated format.
            string selectedValues = GetFromSession(this.userIDFilter);
            if (selectedValues != null)
            {
              int i = 0;
              foreach (string value in selectedValues.Split('$'))
              {
                if (i != 0 || !value.ToString().Equals(""))
                {
                  this.userIDFilter.Items.Add(value);
                  this.userIDFilter.Items.FindByValue(value).Selected = true;
                }
                i += 1;
              }
              foreach (ListItem item in this.userIDFilter.Items)
              {
                item.Selected = true;
              }
            }
          }
          // Adds a query with the target drop-down's UniqueID and a column name after the
          // RedirectUrl set on the link, giving
          // '<RedirectUrl>?Target=<Assigned.UniqueID>&DFKA=UserName'.
          this.AssignedAddRecordLink
.Attributes["RedirectUrl"] += "?Target=" + Assigned.UniqueID + "&DFKA=" + "UserName";
// The client click opens that URL in a new 900 by 700 window and returns false, which cancels the
// image button's own submit in the browser. AssignedAddRecordLink_Click still handles any click
// that does post back.
this.AssignedAddRecordLink
.Attributes["onClick"] = "window.open('" + this.AssignedAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
                this.AssignedAddRecordLink
.Click += new ImageClickEventHandler(AssignedAddRecordLink_Click);
            
                // Copy, Delete, New, Refresh, Reset and Save each get their handler here. Delete
                // also gets a confirm script in Control_Load.
                this.BugsSummaryCopyButton.Click += new ImageClickEventHandler(BugsSummaryCopyButton_Click);
                
                this.BugsSummaryDeleteButton.Click += new ImageClickEventHandler(BugsSummaryDeleteButton_Click);
                
                this.BugsSummaryNewButton.Click += new ImageClickEventHandler(BugsSummaryNewButton_Click);
                
                this.BugsSummaryRefreshButton.Click += new ImageClickEventHandler(BugsSummaryRefreshButton_Click);
                
                this.BugsSummaryResetButton.Click += new ImageClickEventHandler(BugsSummaryResetButton_Click);
                
                this.BugsSummarySaveButton.Click += new ImageClickEventHandler(BugsSummarySaveButton_Click);
                // Finds the Save button and the panel named BugsSummaryRecordControlUpdatePanel by
                // ID and registers the button with the page as a postback trigger for that panel.
                // A save posts the ImageAttachment file that GetUIData reads.
                Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "BugsSummarySaveButton"), MiscUtils.GetParentControlObject(this, "BugsSummaryRecordControlUpdatePanel"));
              
          // The remaining add-record links repeat the Assigned pattern and differ only in the
          // target drop-down and the DFKA column. FixedBy and UserId1 use UserName; PriorityID,
          // StatusID, TaskID and TestCaseID use PriorityLevel, Status, TaskID and TestCaseName.
          this.FixedByAddRecordLink
.Attributes["RedirectUrl"] += "?Target=" + FixedBy.UniqueID + "&DFKA=" + "UserName";
this.FixedByAddRecordLink
.Attributes["onClick"] = "window.open('" + this.FixedByAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
                this.FixedByAddRecordLink
.Click += new ImageClickEventHandler(FixedByAddRecordLink_Click);
          this.PriorityIDAddRecordLink
.Attributes["RedirectUrl"] += "?Target=" + PriorityID.UniqueID + "&DFKA=" + "PriorityLevel";
this.PriorityIDAddRecordLink
.Attributes["onClick"] = "window.open('" + this.PriorityIDAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
                this.PriorityIDAddRecordLink
.Click += new ImageClickEventHandler(PriorityIDAddRecordLink_Click);
          this.StatusIDAddRecordLink
.Attributes["RedirectUrl"] += "?Target=" + StatusID.UniqueID + "&DFKA=" + "Status";
this.StatusIDAddRecordLink
.Attributes["onClick"] = "window.open('" + this.StatusIDAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
                this.StatusIDAddRecordLink
.Click += new ImageClickEventHandler(StatusIDAddRecordLink_Click);
          this.TaskIDAddRecordLink
.Attributes["RedirectUrl"] += "?Target=" + TaskID.UniqueID + "&DFKA=" + "TaskID";
this.TaskIDAddRecordLink
.Attributes["onClick"] = "window.open('" + this.TaskIDAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
                this.TaskIDAddRecordLink
.Click += new ImageClickEventHandler(TaskIDAddRecordLink_Click);
          this.TestCaseIDAddRecordLink
.Attributes["RedirectUrl"] += "?Target=" + TestCaseID.UniqueID + "&DFKA=" + "TestCaseName";
this.TestCaseIDAddRecordLink
.Attributes["onClick"] = "window.open('" + this.TestCaseIDAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
                this.TestCaseIDAddRecordLink
.Click += new ImageClickEventHandler(TestCaseIDAddRecordLink_Click);
          this.UserId1AddRecordLink
.Attributes["RedirectUrl"] += "?Target=" + UserId1.UniqueID + "&DFKA=" + "UserName";
this.UserId1AddRecordLink
.Attributes["onClick"] = "window.open('" + this.UserId1AddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
                this.UserId1AddRecordLink
.Click += new ImageClickEventHandler(UserId1AddRecordLink_Click);
                
                // The filter and search buttons are IThemeButton wrappers, so the handler goes on
                // the Button they expose.
                this.BugsSummaryFilterButton.Button.Click += new System.EventHandler(BugsSummaryFilterButton_Click);
                
                this.BugsSummarySearchButton.Button.Click += new System.EventHandler(BugsSummarySearchButton_Click);
                

          // setup the onSelect events of the combo boxes as needed to fix up the data.
            this.Assigned.SelectedIndexChanged += new EventHandler(Assigned_SelectedIndexChanged);
            // Each record drop-down gets a handler that reselects the posted value. If the loaded
            // items lack that value, the handler inserts it as a new first item.
            this.FixedBy.SelectedIndexChanged += new EventHandler(FixedBy_SelectedIndexChanged);
            this.PriorityID.SelectedIndexChanged += new EventHandler(PriorityID_SelectedIndexChanged);
            this.StatusID.SelectedIndexChanged += new EventHandler(StatusID_SelectedIndexChanged);
            this.TaskID.SelectedIndexChanged += new EventHandler(TaskID_SelectedIndexChanged);
            this.TestCaseID.SelectedIndexChanged += new EventHandler(TestCaseID_SelectedIndexChanged);
            this.UserId1.SelectedIndexChanged += new EventHandler(UserId1_SelectedIndexChanged);
            
          // The Order_By session entry holds the sort as XML for OrderBy.FromXmlString. Without it
          // a new OrderBy(true, true) is used. CreateOrderBy hands this same object to LoadData.
          if (this.InSession(this, "Order_By"))
          {
            this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
          }
          else
          {
            this.CurrentSortOrder = new OrderBy(true, true);
          }
          // Page_Index defaults to "0" when absent. Convert.ToInt32 throws on stored text that is
          // not a number, which fails Init.
          this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
          // Removes the search, filter and Page_Index session entries just read, so each saved
          // copy reaches only one request. Order_By is not among the keys this class removes.
          ClearControlsFromSession();
        }

        /// <summary>
        /// Runs on every request, before postback events. It copies the current filter values to
        /// the _Ajax session keys that the four-argument CreateWhereClause reads, then attaches the
        /// delete confirmation.
        /// </summary>
        protected virtual void Control_Load(object sender, EventArgs e)
        {
          SaveControlsToSession_Ajax();
          
          // The localized DeleteConfirm text goes unchanged inside a single-quoted script string.
          // Returning the confirm result lets the browser drop the delete postback when the user
          // declines.
          this.BugsSummaryDeleteButton.Attributes.Add("onClick", "return (confirm('" + ((BaseApplicationPage)this.Page).GetResourceValue("DeleteConfirm", "velnelio") + "'));");
        }

        /// <summary>
        /// Builds the where clause and counts matches into TotalPages, one record per page. It then
        /// fetches a batch in CurrentSortOrder, clamps PageIndex to that batch and loads the chosen
        /// record by key into DataSource. Example: 7 matches and PageIndex 9 give a 7-record batch,
        /// so PageIndex becomes 6 and rec[6] is shown. If the clause says not to run, or nothing
        /// matches, DataSource becomes a new empty BugsSummaryRecord and the panel is hidden.
        /// </summary>
        public virtual void LoadData()
        {
          WhereClause wc = CreateWhereClause();
          // The panel is looked up by ID anywhere on the page and may be null. It is made visible
          // first, so only the two no-record paths below hide it.
          Panel recordControlPanel = (Panel) this.Page.FindControlRecursively("BugsSummaryRecordControlPanel");
          if (recordControlPanel != null)
          {
            recordControlPanel.Visible = true;
          }
          // RunQuery is false when CreateWhereClause found no filter in the controls or in
          // session. Nothing is queried, and PageIndex and TotalPages keep their values.
          if (wc == null || wc.RunQuery == false)
          {
            this.DataSource = new BugsSummaryRecord();
            if (recordControlPanel != null)
            {
              recordControlPanel.Visible = false;
            }
            return;
          }
          this.TotalPages = BugsSummaryTable.GetRecordCount(wc);
          
          // Only the Last page click sets this. PageIndex becomes TotalPages - 1, so 12 matches
          // give 11, and the clamp below still applies.
          if (this.DisplayLastPage)
          {
            this.PageIndex = this.TotalPages - 1;
          }
          OrderBy orderBy = CreateOrderBy();
          // Fetches from BaseTable.MIN_PAGE_NUMBER with at most BaseTable.MAX_BATCH_SIZE records.
          // The clamp below compares PageIndex with this array's length, not with TotalPages.
          BugsSummaryRecord[] rec = BugsSummaryTable.GetRecords(wc, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
                    
          // With no matches, PageIndex resets to 0 and RecordUniqueId to null, so no earlier
          // record key stays in view state for Delete or the pager.
          if (rec.Length == 0)
          {
            this.PageIndex = 0;
            this.DataSource = new BugsSummaryRecord();
            this.RecordUniqueId = null;
            if (recordControlPanel != null)
            {
              recordControlPanel.Visible = false;
            }
            return;
          }
          // An index past the batch moves to its last record. A negative index, such as one from
          // page number 0 typed into the pager, becomes 0.
          if (this.PageIndex >= rec.Length)
          {
            this.PageIndex = rec.Length - 1;
          }
          else if (this.PageIndex < 0)
          {
            this.PageIndex = 0;
          }
          // Reads the chosen record again by its XML key, passing true, instead of binding the
          // batch entry directly.
          this.DataSource = BugsSummaryTable.GetRecord(rec[this.PageIndex].GetID().ToXmlString(), true);
        }
        
        /// <summary>
        /// Fills every field from DataSource, which LoadData must set first; with a null DataSource
        /// only base.DataBind runs. It keeps the concurrency checksum, refreshes the pager and both
        /// filter lists, then shows each column. Last, it records IsNewRecord and, for a created
        /// record, RecordUniqueId.
        /// </summary>
        public override void DataBind()
        {
          base.DataBind();
          // Make sure that the DataSource is initialized.
          if (this.DataSource == null)
          {
            return;
          }
          // Validate the version information with the page
          if (this.DataSource.IsCreated && this.DataSource.GetID().ToXmlString() != this.RecordUniqueId) this.CheckSum = ""; // another record is shown now
          // The line above clears CheckSum when a different record than RecordUniqueId is shown.
          // CheckSum is filled from the record only while empty, so the value captured when this
          // record was first shown survives postbacks. SaveData compares that value with a fresh
          // read.
          if (this.DataSource.GetCheckSumValue() != null)
          {
            if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
            {
              this.CheckSum = this.DataSource.GetCheckSumValue().Value;
            }
          }

          // Setup the pagination controls.
          BindPaginationControls();
          // Turns a '$'-joined session entry back into a list, with an empty first element. That
          // list and the list box go to MiscUtils.GetSelectedValueList, and
          // PopulatePriorityIDFilter reloads up to 500 priority levels and reselects the result.
          ArrayList selectedValues = null;
          string selectedValuesString = GetFromSession(this.PriorityIDFilter);
          if (selectedValuesString != null)
          {
            selectedValues = new ArrayList();
            foreach (string value in selectedValuesString.Split('$'))
            {
              selectedValues.Add(value);
            }
          }
          this.PopulatePriorityIDFilter(MiscUtils.GetSelectedValueList(this.PriorityIDFilter, selectedValues), 500);
          selectedValues = null;
          {
            // Same for userIDFilter. selectedValues was reset to null above, so a missing session
            // entry passes null here instead of the priority values.
            selectedValuesString = GetFromSession(this.userIDFilter);
            if (selectedValuesString != null)
            {
              selectedValues = new ArrayList();
              foreach (string value in selectedValuesString.Split('$'))
              {
                selectedValues.Add(value);
              }
            }
            this.PopulateuserIDFilter(MiscUtils.GetSelectedValueList(this.userIDFilter, selectedValues), 500);
            
            // Picks the value to select: the record's own value when specified, the column default
            // when the record is not yet created, otherwise null. With null only the Please Select
            // item is added ahead of the users, so the list opens on it. Each list loads at most
            // 100 rows.
            if (this.DataSource.AssignedSpecified)
            {
              this.PopulateAssignedDropDownList(this.DataSource.Assigned.ToString(), 100);
            }
            else if (this.DataSource.IsCreated == false)
            {
              this.PopulateAssignedDropDownList(BugsSummaryTable.Assigned.DefaultValue, 100);
            }
            else
            {
              this.PopulateAssignedDropDownList(null, 100);
            }
            // Passes the current culture's short date pattern to the client scripts, with
            // apostrophes removed so it fits in the single-quoted script string, and lowercased.
            // For example 'M/d/yyyy' becomes 'm/d/yyyy'.
            this.Date1.Attributes.Add("onfocus", "toggleEnableDisableDateFormatter(this, '" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + "');");
            this.Date1.Attributes.Add("onblur", "presubmitDateValidation(this, '" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + "');");
            
            // The record column Date0 appears in the Date1 text box. When the value is not
            // specified, the column formats its own default. GetUIData parses Date1 back into
            // Date0.
            if (DataSource.Date0Specified)
            {
              string formattedValue = this.DataSource.Format(BugsSummaryTable.Date0);
              this.Date1.Text = formattedValue;
            }
            else
            {
              this.Date1.Text = BugsSummaryTable.Date0.Format(BugsSummaryTable.Date0.DefaultValue);
            }
            
            // Description, Environment and StepsToReproduce follow the same pattern. They show the
            // formatted record value, or the formatted column default when the value is not
            // specified.
            if (DataSource.DescriptionSpecified)
            {
              string formattedValue = this.DataSource.Format(BugsSummaryTable.Description);
              this.Description.Text = formattedValue;
            }
            else
            {
              this.Description.Text = BugsSummaryTable.Description.Format(BugsSummaryTable.Description.DefaultValue);
            }
            
            if (DataSource.EnvironmentSpecified)
            {
              string formattedValue = this.DataSource.Format(BugsSummaryTable.Environment);
              this.Environment.Text = formattedValue;
            }
            else
            {
              this.Environment.Text = BugsSummaryTable.Environment.Format(BugsSummaryTable.Environment.DefaultValue);
            }
            if (this.DataSource.FixedBySpecified)
            {
              this.PopulateFixedByDropDownList(this.DataSource.FixedBy.ToString(), 100);
            }
            else if (this.DataSource.IsCreated == false)
            {
              this.PopulateFixedByDropDownList(BugsSummaryTable.FixedBy.DefaultValue, 100);
            }
            else
            {
              this.PopulateFixedByDropDownList(null, 100);
            }
            
            // Note is a rich-text editor control. Both branches set DefaultLanguage to the current
            // UI culture's name, such as 'en-US'; only the order relative to Value differs.
            if (DataSource.NoteSpecified)
            {
              string formattedValue = this.DataSource.Format(BugsSummaryTable.Note);
              this.Note.Value = formattedValue;
              this.Note.DefaultLanguage=System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
            }
            else
            {
              this.Note.DefaultLanguage=System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
              this.Note.Value = BugsSummaryTable.Note.Format(BugsSummaryTable.Note.DefaultValue);
            }
            // PriorityID, StatusID, TaskID and TestCaseID repeat the three-way choice used for
            // Assigned, each with at most 100 items.
            if (this.DataSource.PriorityIDSpecified)
            {
              this.PopulatePriorityIDDropDownList(this.DataSource.PriorityID.ToString(), 100);
            }
            else if (this.DataSource.IsCreated == false)
            {
              this.PopulatePriorityIDDropDownList(BugsSummaryTable.PriorityID.DefaultValue, 100);
            }
            else
            {
              this.PopulatePriorityIDDropDownList(null, 100);
            }
            if (this.DataSource.StatusIDSpecified)
            {
              this.PopulateStatusIDDropDownList(this.DataSource.StatusID.ToString(), 100);
            }
            else if (this.DataSource.IsCreated == false)
            {
              this.PopulateStatusIDDropDownList(BugsSummaryTable.StatusID.DefaultValue, 100);
            }
            else
            {
              this.PopulateStatusIDDropDownList(null, 100);
            }
            
            if (DataSource.StepsToReproduceSpecified)
            {
              string formattedValue = this.DataSource.Format(BugsSummaryTable.StepsToReproduce);
              this.StepsToReproduce.Text = formattedValue;
            }
            else
            {
              this.StepsToReproduce.Text = BugsSummaryTable.StepsToReproduce.Format(BugsSummaryTable.StepsToReproduce.DefaultValue);
            }
            if (this.DataSource.TaskIDSpecified)
            {
              this.PopulateTaskIDDropDownList(this.DataSource.TaskID.ToString(), 100);
            }
            else if (this.DataSource.IsCreated == false)
            {
              this.PopulateTaskIDDropDownList(BugsSummaryTable.TaskID.DefaultValue, 100);
            }
            else
            {
              this.PopulateTaskIDDropDownList(null, 100);
            }
            if (this.DataSource.TestCaseIDSpecified)
            {
              this.PopulateTestCaseIDDropDownList(this.DataSource.TestCaseID.ToString(), 100);
            }
            else if (this.DataSource.IsCreated == false)
            {
              this.PopulateTestCaseIDDropDownList(BugsSummaryTable.TestCaseID.DefaultValue, 100);
            }
            else
            {
              this.PopulateTestCaseIDDropDownList(null, 100);
            }
            // The record column UserId0 feeds the UserId1 drop-down, and GetUIData parses UserId1
            // back into UserId0.
            if (this.DataSource.UserId0Specified)
            {
              this.PopulateUserId1DropDownList(this.DataSource.UserId0.ToString(), 100);
            }
            else if (this.DataSource.IsCreated == false)
            {
              this.PopulateUserId1DropDownList(BugsSummaryTable.UserId0.DefaultValue, 100);
            }
            else
            {
              this.PopulateUserId1DropDownList(null, 100);
            }
            
            // A record counts as new unless it is created. Only a created record replaces
            // RecordUniqueId, so a blank record keeps the key set earlier, which is null after
            // LoadData finds no match.
            this.IsNewRecord = true;

            if (this.DataSource.IsCreated)
            {
              this.IsNewRecord = false;
              this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }
          }
        }
        
        /// <summary>
        /// Example: TotalPages 5 and PageIndex 4 enable First and Previous, disable Next and Last,
        /// and show page 5 of 5. PageIndex 0 disables First and Previous.
        /// </summary>
        protected virtual void BindPaginationControls()
        {
          // Setup the pagination buttons
          this.BugsSummaryPagination.FirstPage.Enabled = !(this.PageIndex == 0);
  		    this.BugsSummaryPagination.LastPage.Enabled = !(this.PageIndex == (this.TotalPages - 1));
          // With TotalPages 0, PageIndex 0 fails the equality test against -1, so Last and Next
          // would stay enabled without these explicit checks.
          if (this.TotalPages == 0)
          {
            this.BugsSummaryPagination.LastPage.Enabled = false;
          }
  		    this.BugsSummaryPagination.NextPage.Enabled = !(this.PageIndex == (this.TotalPages - 1));
          if (this.TotalPages == 0)
          {
            this.BugsSummaryPagination.NextPage.Enabled = false;
          }
  		    this.BugsSummaryPagination.PreviousPage.Enabled = !(this.PageIndex == 0);
          // CurrentPage is 1-based, so PageIndex 0 shows '1', and no pages shows '0'.
          // PageSizeButton_Click subtracts 1 when it reads the text back.
          if (this.TotalPages > 0)
          {
            this.BugsSummaryPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
          }
          else
          {
            this.BugsSummaryPagination.CurrentPage.Text = "0";
          }
          this.BugsSummaryPagination.TotalPages.Text = this.TotalPages.ToString();
        }

        /// <summary>
        /// The order is fixed: reload the current record, compare checksums, validate, copy form
        /// values into it, save. Any exception goes to the calling click handler, which rolls back
        /// the transaction and shows the message in a script alert.
        /// </summary>
        public virtual void SaveData()
        {
          // Re-runs the query with the current filters and PageIndex, so DataSource becomes a
          // fresh database copy of the record on the current page, not the one bound earlier.
          this.LoadData();
          // Validate the version information with the page
          if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null
                    && this.CheckSum != this.DataSource.GetCheckSumValue().Value)
          {
            // Thrown when the checksum read now differs from the one captured at DataBind, meaning
            // the stored record changed after it was shown. A null CheckSum or a null record
            // checksum skips the check.
            throw new Exception(this.Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
          }
          // Validate is an empty hook here. An override can throw to stop the save before any form
          // value is copied.
          this.Validate();
          this.GetUIData();
          // Save runs only when parsing changed a value. The flags below are set either way, so
          // PreRender reloads and rebinds.
          if (this.DataSource.IsAnyValueChanged)
          {
            this.DataSource.Save();
          }
          this.DataChanged = true;
          this.ResetData = true;
			    // Clearing CheckSum lets the next DataBind take the checksum of the row as saved.
			    this.CheckSum = "";
        }

        /// <summary>
        /// Copies each input into DataSource through the matching column's Parse. Drop-down values
        /// are read from the request with MiscUtils.GetValueSelectedPageRequest, text boxes through
        /// Text, and the editor through Value.
        /// </summary>
        public virtual void GetUIData()
        {
          
          this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.Assigned), BugsSummaryTable.Assigned);
          this.DataSource.Parse(this.Date1.Text, BugsSummaryTable.Date0);
          this.DataSource.Parse(this.Description.Text, BugsSummaryTable.Description);
          this.DataSource.Parse(this.Environment.Text, BugsSummaryTable.Environment);
          this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.FixedBy), BugsSummaryTable.FixedBy);
          // Parses an upload only when a file with a name and a non-zero length was posted. A save
          // without a chosen file leaves the stored attachment as it was.
          if (this.ImageAttachment.PostedFile != null && this.ImageAttachment.PostedFile.FileName.Length > 0 && this.ImageAttachment.PostedFile.ContentLength > 0)
          {
            this.DataSource.Parse(MiscUtils.GetFileContent(this.ImageAttachment.PostedFile), BugsSummaryTable.ImageAttachment);
          }
          this.DataSource.Parse(this.Note.Value, BugsSummaryTable.Note);
          this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.PriorityID), BugsSummaryTable.PriorityID);
          this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.StatusID), BugsSummaryTable.StatusID);
          this.DataSource.Parse(this.StepsToReproduce.Text, BugsSummaryTable.StepsToReproduce);
          this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.TaskID), BugsSummaryTable.TaskID);
          this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.TestCaseID), BugsSummaryTable.TestCaseID);
          this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.UserId1), BugsSummaryTable.UserId0);
        }

        /// <summary>
        /// Returns the CurrentSortOrder object itself, not a copy. Control_Init or LoadViewState
        /// sets it.
        /// </summary>
        public virtual OrderBy CreateOrderBy()
        {
          return this.CurrentSortOrder;
        }

        /// <summary>
        /// Builds the main query from the search text and both filter lists, all ANDed. It also
        /// decides whether LoadData may run a query at all. Along the way it edits the controls: it
        /// strips '...' from the search text and deselects All or Please Select items mixed with
        /// real values.
        /// </summary>
        public virtual WhereClause CreateWhereClause()
        {
        // Clears InnerFilter on the shared BugsSummaryTable instance before building.
        velnelio.Business.BugsSummaryTable.Instance.InnerFilter = null;
        WhereClause wc = new WhereClause();
        if (MiscUtils.IsValueSelected(this.BugsSummarySearchArea))
        {
          // Strips the '...' that suggestions carry. '...login fails' becomes 'login fails', and
          // 'crash when...' becomes 'crash when'. The result is written back into the text box.
          if (this.BugsSummarySearchArea.Text.StartsWith("..."))
          {
              this.BugsSummarySearchArea.Text = this.BugsSummarySearchArea.Text.Substring(3,this.BugsSummarySearchArea.Text.Length - 3);
          }
          if (this.BugsSummarySearchArea.Text.EndsWith("..."))
          {
              this.BugsSummarySearchArea.Text = this.BugsSummarySearchArea.Text.Substring(0, this.BugsSummarySearchArea.Text.Length - 3);
          }
          // Checked again because stripping can leave nothing, as with a search text of exactly
          // '...'.
          if (MiscUtils.IsValueSelected(this.BugsSummarySearchArea))
          {
            WhereClause SearchAreaClause = new WhereClause();
            
              // Matches records whose Description or Environment contains the value that
              // MiscUtils.GetSelectedValue picks from the text box and its session copy. The two
              // conditions are ORed, and the group is ANDed with the filters.
              SearchAreaClause.iOR(BugsSummaryTable.Description, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.BugsSummarySearchArea, GetFromSession(this.BugsSummarySearchArea)), true, false);
              SearchAreaClause.iOR(BugsSummaryTable.Environment, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.BugsSummarySearchArea, GetFromSession(this.BugsSummarySearchArea)), true, false);
            wc.iAND(SearchAreaClause);
          }
        }
        
        if (MiscUtils.IsValueSelected(PriorityIDFilter))
        {
          WhereClause PriorityIDFilterWhereClause = new WhereClause();

          // First counts the selected items, so the loop below knows whether All or Please Select
          // was picked together with real values.
          int i = 0;
          foreach (ListItem item in PriorityIDFilter.Items)
          {
            if (item.Selected)
            {
              i += 1;
            }
          }
          foreach (ListItem item in PriorityIDFilter.Items)
          {
            if (item.Selected)
            {
					    // An All or Please Select item picked alongside real values is deselected
					    // on the list itself, which removes it from this query and from later
					    // reads of the selection. Example: {--ANY--, 3} gives i = 2, so --ANY-- is
					    // deselected.
					    if (item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--")
					    {
						    if (i > 1)
						    {
							    item.Selected = false;
						    }
					    }
				    }
				    if (item.Selected)
				    {
				      // Each selected value still left becomes an EqualsTo condition ORed with the
				      // others. Selecting 3 and 5 gives PriorityID = 3 OR PriorityID = 5.
				      PriorityIDFilterWhereClause.iOR(BugsSummaryTable.PriorityID, BaseFilter.ComparisonOperator.EqualsTo, item.Value, false, false);
				    }
				  }        
          wc.iAND(PriorityIDFilterWhereClause);
        }
        
        // userIDFilter repeats the same steps against the UserId0 column.
        if (MiscUtils.IsValueSelected(userIDFilter))
        {
          WhereClause userIDFilterWhereClause = new WhereClause();

          int i = 0;
          foreach (ListItem item in userIDFilter.Items)
          {
            if (item.Selected)
            {
              i += 1;
            }
          }
          foreach (ListItem item in userIDFilter.Items)
          {
            if (item.Selected)
            {
					    if (item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--")
					    {
						    if (i > 1)
						    {
							    item.Selected = false;
						    }
					    }
				    }
				    if (item.Selected)
				    {
				      userIDFilterWhereClause.iOR(BugsSummaryTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, item.Value, false, false);
				    }
				  }        
          wc.iAND(userIDFilterWhereClause);
        }
        {
          // A query runs when any filter has a value in its control or an entry in session, even
          // if that entry added no condition.
          bool filterIsSet = false;
          if (MiscUtils.IsValueSelected(this.BugsSummarySearchArea) || this.InSession(this.BugsSummarySearchArea))
          {
            filterIsSet = true;
          }
          if (MiscUtils.IsValueSelected(PriorityIDFilter) || this.InSession(this.PriorityIDFilter))
          {
            filterIsSet = true;
          }
          if (MiscUtils.IsValueSelected(userIDFilter) || this.InSession(this.userIDFilter))
          {
            filterIsSet = true;
          }
          if (filterIsSet)
          {
            return wc;
          }
          // With no filter set, RunQuery is set to false before the query string is checked.
          wc.RunQuery = false;

          // Check for a query string value for this table.
          string filterOnPK = ((BaseApplicationPage)this.Page).Request.QueryString["BugsSummary"];
          // A non-empty BugsSummary query-string value is stored in Session["SelectedID"] and
          // becomes a BugId condition. An XML key gives its BugId column value; any other text is
          // compared with BugId as written.
          if (filterOnPK != null && filterOnPK.Length > 0)
          {
            // A query string value for this table was specified in the current request, so use that value to filter
            // the records in this table.
            
          System.Web.HttpContext.Current.Session["SelectedID"] = filterOnPK;
          
            if (KeyValue.IsXmlKey(filterOnPK))
            {
              // The current query string value is a encoded Xml key value, which can contain a filter on multiple
              // columns.
              KeyValue pkValue = KeyValue.XmlToKey(filterOnPK);
              wc.iAND(BugsSummaryTable.BugId, BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(BugsSummaryTable.BugId).ToString());
            }
            else
            {
              // The current query string value is a simple string value, so use that value to filter the records in
              // this table.
              wc.iAND(BugsSummaryTable.BugId, BaseFilter.ComparisonOperator.EqualsTo, filterOnPK);
            }
            return wc;
          }
          return wc;
        }
        }
        /// <summary>
        /// Builds the query for search-box suggestions without reading the filter controls. The
        /// search text comes as a parameter, and the filters come from the _Ajax session entries
        /// that Control_Load writes. AutoTypeAheadSearch selects plain containment or a
        /// words-starting match.
        /// </summary>
        public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {
        velnelio.Business.BugsSummaryTable.Instance.InnerFilter = null;
        WhereClause wc = new WhereClause();
        string AppRelativeVirtualPath = (string)System.Web.HttpContext.Current.Session["AppRelatvieVirtualPath"];
        // Only text from the BugsSummarySearchArea control adds a search condition. Any other
        // fromSearchControl value leaves just the filter conditions.
        if (MiscUtils.IsValueSelected(searchText) && fromSearchControl == "BugsSummarySearchArea")
        {
          string theValue = searchText;
          // Example: '...crash on save' becomes 'crash on save', then Trim removes surrounding
          // spaces. The text box is not touched here.
          if (searchText.StartsWith("..."))
          {
            theValue = searchText.Substring(3, searchText.Length - 3);
          }
          if (searchText.EndsWith("..."))
          {
            theValue = searchText.Substring(0, searchText.Length - 3);
          }
          theValue = theValue.Trim();
          if (MiscUtils.IsValueSelected(searchText))
          {
            WhereClause SearchAreaClause = new WhereClause();
            
            // In words-starting mode, each column matches when it starts with the value, or
            // contains the separator string followed directly by the value. For 'page' with
            // '[^a-zA-Z0-9]', that means Starts_With 'page' or Contains '[^a-zA-Z0-9]page'.
            if (StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring"))
            {
              SearchAreaClause.iOR(BugsSummaryTable.Description, BaseFilter.ComparisonOperator.Starts_With, theValue, true, false);
              SearchAreaClause.iOR(BugsSummaryTable.Description, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + theValue, true, false);
              SearchAreaClause.iOR(BugsSummaryTable.Environment, BaseFilter.ComparisonOperator.Starts_With, theValue, true, false);
              SearchAreaClause.iOR(BugsSummaryTable.Environment, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + theValue, true, false);
            }
            else
            {
              SearchAreaClause.iOR(BugsSummaryTable.Description, BaseFilter.ComparisonOperator.Contains, theValue, true, false);
              SearchAreaClause.iOR(BugsSummaryTable.Environment, BaseFilter.ComparisonOperator.Contains, theValue, true, false);
            }
            wc.iAND(SearchAreaClause);
          }
        }
        
        // Each filter key joins the session ID, the path stored under AppRelatvieVirtualPath and
        // the control name plus _Ajax. Each filter adds at most one EqualsTo condition, because
        // only one value per list is stored.
        string val1 = (string)System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + AppRelativeVirtualPath + "PriorityIDFilter_Ajax"];
        if (MiscUtils.IsValueSelected(val1))
        {
          wc.iAND(BugsSummaryTable.PriorityID, BaseFilter.ComparisonOperator.EqualsTo, val1, false, false);
        }
        
        val1 = (string)System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + AppRelativeVirtualPath + "userIDFilter_Ajax"];
        if (MiscUtils.IsValueSelected(val1))
        {
          wc.iAND(BugsSummaryTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, val1, false, false);
        }
        return wc;
        }
        /// <summary>
        /// Returns up to count suggestions for the search box, drawn from Description and
        /// Environment of matching records. It reads pages 0 to 4 of 100 records, so at most 500
        /// records are examined. It stops early once count suggestions exist or a page comes back
        /// short. FormatSuggestions drops duplicate suggestions, which is why more records than
        /// count may be read.
        /// </summary>
        public virtual string[] GetAutoCompletionList_BugsSummarySearchArea(string prefixText, int count)
        {
          ArrayList resultList = new ArrayList();
          int startIdx;
          
          // Create where clause with the passed in parameters.
          WhereClause wc = CreateWhereClause(prefixText, "BugsSummarySearchArea","WordsStartingWithSearchString","[^a-zA-Z0-9]");
          
          // Get the results only up to the count amount.  Since records might yield duplicates, further batches
          // are read until enough results are found or no more records remain.
          for (startIdx = 0; ((resultList.Count < count)&&(startIdx<5)); startIdx++)
          {
            // Get the next batch of up to 100 records.
            BugsSummaryRecord[] recList = BugsSummaryTable.GetRecords(wc,null,startIdx,100);
            string resultItem = "";
            foreach (BugsSummaryRecord rec in recList)
            {
              // Stops mid-batch once enough suggestions are collected; the outer loop then ends on
              // its own condition.
              if (resultList.Count >= count)
              {
                break;
              }
              resultItem = rec.Format(BugsSummaryTable.Description);
              // Tests Description for the prefix, ignoring case through invariant uppercase. When
              // FormatSuggestions adds a new suggestion, continue skips this record's Environment.
              if (StringUtils.InvariantUCase(resultItem).Contains(StringUtils.InvariantUCase(prefixText)))
              {
                if (FormatSuggestions(prefixText,
                                      resultItem,
                                      50,
                                      "AtBeginningOfMatchedString",
                                      "WordsStartingWithSearchString",
                                      "[^a-zA-Z0-9]",
                                      resultList) == true)
                {
                  continue;
                }
              }
              
              // Environment is tried when Description lacked the prefix or gave no new suggestion.
              // It matters only through what FormatSuggestions adds to resultList.
              resultItem = rec.Format(BugsSummaryTable.Environment);
              if (StringUtils.InvariantUCase(resultItem).Contains(StringUtils.InvariantUCase(prefixText)))
              {
                bool hasKeywordMatches = FormatSuggestions(prefixText,
                                      resultItem,
                                      50,
                                      "AtBeginningOfMatchedString",
                                      "WordsStartingWithSearchString",
                                      "[^a-zA-Z0-9]",
                                      resultList);
              }
            }
            
            // A batch shorter than 100 means no further matching records exist.
            if (recList.Length < 100)
            {
              break; // we have no more results
            }
          }
          // Suggestions are sorted with ArrayList.Sort's default comparer and copied into a string
          // array. A count of 0 or less returns an empty array without any query.
          resultList.Sort();
          string[] returnList = new string[resultList.Count];
          Array.Copy(resultList.ToArray(), returnList, resultList.Count);
          return returnList;
        }
        /// <summary>
        /// Turns one matching column value into a display suggestion of at most columnLength
        /// characters. The value is cut around the match and marked with '...' where text was
        /// dropped, then trimmed to the line holding the prefix. The suggestion is added to
        /// resultList only when not already present, and true is returned only then.
        /// </summary>
        public virtual   bool FormatSuggestions(string prefixText,
                                        string resultItem,
                                        int columnLength,
                                        string AutoTypeAheadDisplayFoundText,
                                        string autoTypeAheadSearch,
                                        string AutoTypeAheadWordSeparators,
                                        System.Collections.ArrayList resultList)
        {
          // Determine where they keyword occurs in the result item so that we
          // will start searching from this point, instead of the beginning
          // of the string.
          int indexOfMatchingPrefix = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
          // newResultItem stays null when no display mode matches, and the null check near the end
          // then adds nothing.
          string newResultItem = null;
          bool fromPrefixTest = false;
          bool retVal = false;
          
          // If the search started at WordsStartingWithSearchString and the match
          // is not at the beginning (index of 0), then we know the search string
          // is somewhere in the middle of a word.  This needs to be done done so
          // that we can go to the beginning of the correct matching occurance.
          // IE: search='EAS', this is needed to match start of "EAS" in string
          // "Search CEASE", instead of the "EAS" in "CEASE", for the for loop 
          // below this if statement.
          if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals(
              "wordsstartingwithsearchstring") &&
              indexOfMatchingPrefix != 0)
          {
            // Looks for the prefix right after a separator character; the match Index is the
            // separator's position. Example: 'Login-page error' with 'page' matches '-page' at 5.
            Regex regEx = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
            if (regEx.IsMatch(resultItem))
            {
              indexOfMatchingPrefix = regEx.Match(resultItem).Index;
              fromPrefixTest = true;
            }
            // When that character is not a space, the second pattern backs up over the non-space
            // run before it. '\S*[^a-zA-Z0-9]page' matches 'Login-page' at 0, so the suggestion
            // starts at the token. If neither pattern matches, as for 'EAS' inside 'CEASE', the
            // index stays 1 and no suggestion is made.
            if (indexOfMatchingPrefix >= 0 && resultItem[indexOfMatchingPrefix].ToString() != " ")
            {
              regEx = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
              if (regEx.IsMatch(resultItem))
              {
                indexOfMatchingPrefix = regEx.Match(resultItem).Index;
                fromPrefixTest = true;
              }
            }
          }
          // A suggestion is built only when the match is at the start, was found by the word-start
          // patterns, or the mode is AnywhereInString.
          if (indexOfMatchingPrefix == 0 || fromPrefixTest == true || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals(
              "anywhereinstring"))
          {
            // Both callers in this class pass AtBeginningOfMatchedString, 50 and the
            // words-starting mode, so this branch is the one they reach.
            if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals(
              "atbeginningofmatchedstring"))
            {
              // In AnywhereInString mode, the start moves back to the beginning of the non-space
              // run that holds the prefix.
              Regex regEx = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
              if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals(
                  "anywhereinstring") && regEx.IsMatch(resultItem))
              {
                indexOfMatchingPrefix = regEx.Match(resultItem).Index;
                fromPrefixTest = true;
              }
              // With columnLength 50: in an 80-character value, a match at 0 gives the first 47
              // characters plus '...'. A match at 40 leaves 40 characters, so '...' plus the rest.
              // A match at 20 leaves 60, so '...', 44 characters from 20, then '...'; both cut
              // results are exactly 50 long.
              if (resultItem.Length - indexOfMatchingPrefix <= columnLength)
              {
                if (indexOfMatchingPrefix == 0)
                {
                  newResultItem = resultItem;
                }
                else
                {
                  newResultItem = "..." + resultItem.Substring(
                      indexOfMatchingPrefix,
                      resultItem.Length - indexOfMatchingPrefix);
                }
              }
              else
              {
                if (indexOfMatchingPrefix == 0)
                {
                  newResultItem = resultItem.Substring(
                      indexOfMatchingPrefix,
                      columnLength - 3) + "...";
                }
                else
                {
                  newResultItem = "..." + resultItem.Substring(
                    indexOfMatchingPrefix,
                    columnLength - 6) + "...";
                }
              }
            }
            else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals(
              "inmiddleofmatchedstring"))
            {
              // Tries to center the match. Example with 50 and a half of 25: a 120-character value
              // with a 4-character prefix at 60 falls to the last case, '...' plus 50 characters
              // from 35 plus '...'. Values of 50 or fewer characters are kept whole.
              int columnLengthHalf = columnLength/2;
              if (resultItem.Length <= columnLength)
              {
                newResultItem = resultItem;
              }
              else if (indexOfMatchingPrefix + prefixText.Length == columnLength)
              {
                newResultItem = resultItem.Substring(
                    0, columnLength) + "...";
              }
              else if (resultItem.Length - indexOfMatchingPrefix < (columnLength - columnLengthHalf))
              {
                newResultItem = "..." + resultItem.Substring(
                    resultItem.Length - columnLength, columnLength);
              }
              else if (indexOfMatchingPrefix <= columnLengthHalf)
              {
                newResultItem = resultItem.Substring(
                    0, columnLength) + "...";
              }
              else
              {
                newResultItem = "..." + resultItem.Substring(
                    indexOfMatchingPrefix - columnLengthHalf, columnLength) + "...";
              }
            }
            else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals(
              "atendofmatchedstring"))
            {
              // Ends the suggestion at the first whitespace after the match start. 'Crash when
              // saving record' with 'when' at 6 finds a space at 10, so it becomes 'Crash
              // when...'. With no later whitespace the cut point is the value's end.
              Regex regEx = new Regex(@"\s", RegexOptions.IgnoreCase);
              if (regEx.IsMatch(resultItem, (indexOfMatchingPrefix+1)))
              {
                indexOfMatchingPrefix = regEx.Match(
                  resultItem, (indexOfMatchingPrefix+1)).Index;
              }
              else
              {
                indexOfMatchingPrefix = resultItem.Length;
              }
              
              if (indexOfMatchingPrefix > resultItem.Length)
              {
                indexOfMatchingPrefix = resultItem.Length;
              }
              if (indexOfMatchingPrefix <= columnLength)
              {
                if (indexOfMatchingPrefix == resultItem.Length)
                {
                  newResultItem = resultItem.Substring(
                    0, indexOfMatchingPrefix);
                }
                else
                {
                  newResultItem = resultItem.Substring(
                    0, indexOfMatchingPrefix) + "...";
                }
              }
              else
              {
                // A cut point past columnLength keeps only the text just before it: '...' plus the
                // last columnLength - 3 characters, or columnLength - 6 when more text follows,
                // closed with '...'.
                if (indexOfMatchingPrefix == resultItem.Length)
                {
                  newResultItem = "..." + resultItem.Substring(
                      indexOfMatchingPrefix - (columnLength - 3),
                      columnLength - 3);
                }
                else
                {
                  newResultItem = "..." + resultItem.Substring(
                      indexOfMatchingPrefix - (columnLength - 6),
                      columnLength - 6) + "...";
                }
              }
            }
            // Keeps only the line holding the prefix. The prefix position, or 0 when absent, is
            // the anchor for both newline searches.
            int nlPriorityIDIdx = newResultItem.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
            if (nlPriorityIDIdx < 0) nlPriorityIDIdx = 0;
            Regex nl = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
            int newLineIdx = -1;
            // Cuts at the first newline at or after the prefix, keeping a trailing '...' if the
            // suggestion had one.
            if (nl.IsMatch(newResultItem, nlPriorityIDIdx))
            {
              newLineIdx = nl.Match(newResultItem, nlPriorityIDIdx).Index;
            }
            if (newLineIdx>-1)
            {
              if (newResultItem.EndsWith("..."))
              {
                newResultItem = newResultItem.Substring(
                  0, newLineIdx) + "...";
              }
              else
              {
                newResultItem = newResultItem.Substring(
                  0, newLineIdx);
              }
            }
            // Searches right to left from the prefix for the last newline before it and keeps what
            // follows. 'Steps\r\nlogin fails' with 'login' at 7 finds '\r\n' at 5, length 2,
            // giving 'login fails'.
            Regex rnl = new Regex(@"(\r\n|\n)", (RegexOptions.IgnoreCase | RegexOptions.RightToLeft));
            int reverseNewLineIdx = -1;
            if (rnl.IsMatch(newResultItem, nlPriorityIDIdx))
            {
              reverseNewLineIdx = rnl.Match(newResultItem, nlPriorityIDIdx).Index;
            }
            if (reverseNewLineIdx > -1)
            {
              if (newResultItem.StartsWith("..."))
              {
                newResultItem = "..." + newResultItem.Substring(
                  reverseNewLineIdx +rnl.Match(newResultItem, nlPriorityIDIdx).Length);
              }
              else
              {
                newResultItem = newResultItem.Substring(
                  reverseNewLineIdx + rnl.Match(newResultItem, nlPriorityIDIdx).Length);
              }
            }
            // Duplicates are dropped, so retVal is true only when the list actually grew.
            if (newResultItem != null && !(resultList.Contains(newResultItem)))
            {
              resultList.Add(newResultItem);
              retVal = true;
            }
          }
          return retVal;

        }

        /// <summary>
        /// Rebuilds the priority filter from up to maxItems priority levels ordered by
        /// PriorityLevel ascending. A row without PriorityID shows the Txt:Other text with a null
        /// value. The list then gets an All item, and All is selected when nothing else is.
        /// </summary>
        protected virtual void PopulatePriorityIDFilter(ArrayList selectedValue, int maxItems)
        {
          WhereClause wc = new WhereClause();
          OrderBy orderBy = new OrderBy(false, true);
          orderBy.Add(BasePriorityLevelTable.PriorityLevel, OrderByItem.OrderDir.Asc);

          string firstItemText = this.Page.GetResourceValue("Txt:Other", "velnelio");

          this.PriorityIDFilter.Items.Clear();
          foreach (PriorityLevelRecord itemValue in BasePriorityLevelTable.GetRecords(wc, orderBy, 0, maxItems))
          {
            // Create the item and add to the list.
            string value = null;
            string fieldValue = firstItemText;
            if (itemValue.PriorityIDSpecified)
            {
              value = itemValue.PriorityID.ToString();
              fieldValue = itemValue.Format(BasePriorityLevelTable.PriorityLevel);
            }
            ListItem item = new ListItem(fieldValue, value);
            // ListItem equality compares text and value, so a row identical to one already listed
            // is skipped.
            if (this.PriorityIDFilter.Items.IndexOf(item) < 0)
            {
              this.PriorityIDFilter.Items.Add(item);
            }
          }
          // Selection is restored before the All item is inserted, so a stored '--ANY--' matches
          // no item here. The check below then selects All when nothing else is selected.
          MiscUtils.SetSelectedValue(this.PriorityIDFilter, selectedValue);
          this.PriorityIDFilter.Items.Insert(0, new ListItem(this.Page.GetResourceValue("Txt:All", "velnelio"), "--ANY--"));
          // A ListBox with no selection reports an empty SelectedValue, which falls into this
          // case.
          if (this.PriorityIDFilter.SelectedValue == null || this.PriorityIDFilter.SelectedValue.Trim() == "")
          {
            this.PriorityIDFilter.SelectedValue = "--ANY--";
          }
        }
        /// <summary>
        /// Same rebuild for the user filter: users ordered by UserName0, showing UserName0 with
        /// UserId0 as the value, and Txt:Other for rows without UserId0.
        /// </summary>
        protected virtual void PopulateuserIDFilter(ArrayList selectedValue, int maxItems)
        {
          WhereClause wc = new WhereClause();
          OrderBy orderBy = new OrderBy(false, true);
          orderBy.Add(BaseUsersTable.UserName0, OrderByItem.OrderDir.Asc);

          string firstItemText = this.Page.GetResourceValue("Txt:Other", "velnelio");

          this.userIDFilter.Items.Clear();
          foreach (UsersRecord itemValue in BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
          {
            // Create the item and add to the list.
            string value = null;
            string fieldValue = firstItemText;
            if (itemValue.UserId0Specified)
            {
              value = itemValue.UserId0.ToString();
              fieldValue = itemValue.Format(BaseUsersTable.UserName0);
            }
            ListItem item = new ListItem(fieldValue, value);
            if (this.userIDFilter.Items.IndexOf(item) < 0)
            {
              this.userIDFilter.Items.Add(item);
            }
          }
          MiscUtils.SetSelectedValue(this.userIDFilter, selectedValue);
          this.userIDFilter.Items.Insert(0, new ListItem(this.Page.GetResourceValue("Txt:All", "velnelio"), "--ANY--"));
          if (this.userIDFilter.SelectedValue == null || this.userIDFilter.SelectedValue.Trim() == "")
          {
            this.userIDFilter.SelectedValue = "--ANY--";
          }
        }

  // WhereClause CreateWhereClause_X method for the AutoComplete control.
  public virtual WhereClause CreateWhereClause_BugsSummarySearchArea()
  {
    // Combines only the two filter lists and leaves the search text out. It uses the same All and
    // Please Select handling as CreateWhereClause, which also deselects those items on the lists.
    WhereClause wc = new WhereClause();

    if (MiscUtils.IsValueSelected(PriorityIDFilter))
    {
      WhereClause PriorityIDFilterWhereClause = new WhereClause();

      int i = 0;
      foreach (ListItem item in PriorityIDFilter.Items)
      {
        if (item.Selected)
        {
          i += 1;
        }
      }
      foreach (ListItem item in PriorityIDFilter.Items)
      {
        if (item.Selected)
        {
					if (item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--")
					{
						if (i > 1)
						{
							item.Selected = false;
						}
					}
				}
				if (item.Selected)
				{
				  PriorityIDFilterWhereClause.iOR(BugsSummaryTable.PriorityID, BaseFilter.ComparisonOperator.EqualsTo, item.Value, false, false);
				}
      }        
      wc.iAND(PriorityIDFilterWhereClause);
    }
      if (MiscUtils.IsValueSelected(this.userIDFilter))
      {
        WhereClause userIDFilterWhereClause = new WhereClause();
        int i = 0;
        foreach (ListItem item in userIDFilter.Items)
        {
          if (item.Selected)
          {
            i += 1;
          }
        }
        foreach (ListItem item in userIDFilter.Items)
        {
          if (item.Selected)
          {
				    if (item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--")
				    {
					    if (i > 1)
					    {
						    item.Selected = false;
					    }
				    }
			    }
			    if (item.Selected)
			    {
			      userIDFilterWhereClause.iOR(BugsSummaryTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, item.Value, false, false);
			    }
			  }        
        wc.iAND(userIDFilterWhereClause);
      }
      return wc;
  }

  public virtual WhereClause CreateWhereClause_PriorityIDFilter()
  {
    // Combines the search text and userIDFilter and leaves PriorityIDFilter out. Like
    // CreateWhereClause, it strips '...' from the search text box and writes the result back.
    WhereClause wc = new WhereClause();

    if (MiscUtils.IsValueSelected(BugsSummarySearchArea))
    {
      if (this.BugsSummarySearchArea.Text.StartsWith("..."))
      {
          this.BugsSummarySearchArea.Text = this.BugsSummarySearchArea.Text.Substring(3,this.BugsSummarySearchArea.Text.Length - 3);
      }
      if (this.BugsSummarySearchArea.Text.EndsWith("..."))
      {
          this.BugsSummarySearchArea.Text = this.BugsSummarySearchArea.Text.Substring(0, this.BugsSummarySearchArea.Text.Length - 3);
      }
      if (MiscUtils.IsValueSelected(this.BugsSummarySearchArea))
      {
        WhereClause SearchAreaClause = new WhereClause();
        
          SearchAreaClause.iOR(BugsSummaryTable.Description, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.BugsSummarySearchArea, GetFromSession(this.BugsSummarySearchArea)), true, false);
          SearchAreaClause.iOR(BugsSummaryTable.Environment, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.BugsSummarySearchArea, GetFromSession(this.BugsSummarySearchArea)), true, false);
        wc.iAND(SearchAreaClause);
      }
    }
        
      if (MiscUtils.IsValueSelected(userIDFilter))
      {
        WhereClause userIDFilterWhereClause = new WhereClause();
        int i = 0;
        foreach (ListItem item in userIDFilter.Items)
        {
          if (item.Selected)
          {
            i += 1;
          }
        }
        foreach (ListItem item in userIDFilter.Items)
        {
          if (item.Selected)
          {
				    if (item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--")
				    {
					    if (i > 1)
					    {
						    item.Selected = false;
					    }
				    }
			    }
			    if (item.Selected)
			    {
			      userIDFilterWhereClause.iOR(BugsSummaryTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, item.Value, false, false);
			    }
			  }        
        wc.iAND(userIDFilterWhereClause);
      }
    return wc;
  }

  public virtual WhereClause CreateWhereClause_userIDFilter()
  {
    // Combines the search text and PriorityIDFilter and leaves userIDFilter out, with the same
    // '...' stripping and All handling.
    WhereClause wc = new WhereClause();

    if (MiscUtils.IsValueSelected(BugsSummarySearchArea))
    {
      if (this.BugsSummarySearchArea.Text.StartsWith("..."))
      {
          this.BugsSummarySearchArea.Text = this.BugsSummarySearchArea.Text.Substring(3,this.BugsSummarySearchArea.Text.Length - 3);
      }
      if (this.BugsSummarySearchArea.Text.EndsWith("..."))
      {
          this.BugsSummarySearchArea.Text = this.BugsSummarySearchArea.Text.Substring(0, this.BugsSummarySearchArea.Text.Length - 3);
      }
      if (MiscUtils.IsValueSelected(this.BugsSummarySearchArea))
      {
        WhereClause SearchAreaClause = new WhereClause();
        
          SearchAreaClause.iOR(BugsSummaryTable.Description, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.BugsSummarySearchArea, GetFromSession(this.BugsSummarySearchArea)), true, false);
          SearchAreaClause.iOR(BugsSummaryTable.Environment, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.BugsSummarySearchArea, GetFromSession(this.BugsSummarySearchArea)), true, false);
        wc.iAND(SearchAreaClause);
      }
    }
        
      if (MiscUtils.IsValueSelected(PriorityIDFilter))
      {
        WhereClause PriorityIDFilterWhereClause = new WhereClause();
        int i = 0;
        foreach (ListItem item in PriorityIDFilter.Items)
        {
          if (item.Selected)
          {
            i += 1;
          }
        }
        foreach (ListItem item in PriorityIDFilter.Items)
        {
          if (item.Selected)
          {
				    if (item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--")
				    {
					    if (i > 1)
					    {
						    item.Selected = false;
					    }
				    }
			    }
			    if (item.Selected)
			    {
			      PriorityIDFilterWhereClause.iOR(BugsSummaryTable.PriorityID, BaseFilter.ComparisonOperator.EqualsTo, item.Value, false, false);
			    }
			  }        
        wc.iAND(PriorityIDFilterWhereClause);
      }
    return wc;
  }

        /// <summary>
        /// Called by SaveData after the checksum test and before GetUIData. An exception thrown
        /// here stops the save, and the click handler reports it.
        /// </summary>
        public virtual void Validate()
        {
        }

        /// <summary>
        /// Does nothing for a new record. Otherwise it parses RecordUniqueId as an XML key and
        /// deletes that row. BugsSummaryDeleteButton_Click calls it inside its transaction.
        /// </summary>
        public virtual void Delete()
        {
          if (this.IsNewRecord)
          {
            return;
          }
          KeyValue pkValue = KeyValue.XmlToKey(this.RecordUniqueId);
          BugsSummaryTable.DeleteRecord(pkValue);
        }

        /// <summary>
        /// Reloads and rebinds only when no handler flagged an error and something asks for it: a
        /// page refresh, DataChanged or ResetData. After an error the posted values stay on screen.
        /// Exceptions become a script alert, and EndTransaction always runs.
        /// </summary>
        private void Control_PreRender(object sender, System.EventArgs e)
        {
          try
          {
            DbUtils.StartTransaction();
            if (!this.Page.ErrorOnPage)
            {
              if (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)
              {
                this.LoadData();
                this.DataBind();
              }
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


// WhereClause CreateWhereClause_x method for each DropDownList control.
  public virtual WhereClause CreateWhereClause_AssignedDropDownList()
  {
    // Each drop-down's where clause is empty here, so every row up to maxItems is offered. A
    // derived class can override one to narrow a list.
    WhereClause wc = new WhereClause();
    return wc;
  }
  public virtual WhereClause CreateWhereClause_FixedByDropDownList()
  {
    WhereClause wc = new WhereClause();
    return wc;
  }
  public virtual WhereClause CreateWhereClause_PriorityIDDropDownList()
  {
    WhereClause wc = new WhereClause();
    return wc;
  }
  public virtual WhereClause CreateWhereClause_StatusIDDropDownList()
  {
    WhereClause wc = new WhereClause();
    return wc;
  }
  public virtual WhereClause CreateWhereClause_TaskIDDropDownList()
  {
    WhereClause wc = new WhereClause();
    return wc;
  }
  public virtual WhereClause CreateWhereClause_TestCaseIDDropDownList()
  {
    WhereClause wc = new WhereClause();
    return wc;
  }
  public virtual WhereClause CreateWhereClause_UserId1DropDownList()
  {
    WhereClause wc = new WhereClause();
    return wc;
  }

    /// <summary>
    /// Rebuilds Assigned from up to maxItems users ordered by UserName0, showing the formatted
    /// UserName0 with UserId0 as the value. A user without UserId0 still gets an item, built from
    /// null text and value.
    /// </summary>
    protected virtual void PopulateAssignedDropDownList(string selectedValue, int maxItems)
    {
      WhereClause wc = CreateWhereClause_AssignedDropDownList();
      OrderBy orderBy = new OrderBy(false, true);
      orderBy.Add(BaseUsersTable.UserName0, OrderByItem.OrderDir.Asc);

      this.Assigned.Items.Clear();
      foreach (UsersRecord itemValue in BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
      {
        // Create the item and add to the list
        string value = null;
        string fieldValue = null;
        if (itemValue.UserId0Specified)
        {
          value = itemValue.UserId0.ToString();
          fieldValue = itemValue.Format(BaseUsersTable.UserName0);
        }

        {
          ListItem item = new ListItem(fieldValue, value);
          this.Assigned.Items.Add(item);
        }
      }
      // When neither the raw nor the formatted value can be selected, an item for it is inserted
      // at the top and selected. With selectedValue '250' missing from the first 100 users, the
      // list becomes Please Select, then the formatted 250 item, then the users.
      if (selectedValue != null &&
        selectedValue.Length > 0)
      {
        // Set the selectedValue for the dropdown.
        if (!MiscUtils.SetSelectedValue(this.Assigned, selectedValue) && !MiscUtils.SetSelectedValue(this.Assigned, BugsSummaryTable.Assigned.Format(selectedValue)))
        {
          string cfValue = BugsSummaryTable.Assigned.Format(selectedValue);
          ListItem item = new ListItem(cfValue, selectedValue);
          {
            item.Selected = true;
            this.Assigned.Items.Insert(0, item);
          }
        }
      }
      // The Please Select item with value '--PLEASE_SELECT--' is always inserted last at index 0,
      // so it sits above any inserted item.
      this.Assigned.Items.Insert(0, new ListItem(this.Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
    }
    /// <summary>
    /// Same as PopulateAssignedDropDownList for FixedBy. The fallback text is formatted by the
    /// FixedBy column.
    /// </summary>
    protected virtual void PopulateFixedByDropDownList(string selectedValue, int maxItems)
    {
      WhereClause wc = CreateWhereClause_FixedByDropDownList();
      OrderBy orderBy = new OrderBy(false, true);
      orderBy.Add(BaseUsersTable.UserName0, OrderByItem.OrderDir.Asc);

      this.FixedBy.Items.Clear();
      foreach (UsersRecord itemValue in BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
      {
        // Create the item and add to the list
        string value = null;
        string fieldValue = null;
        if (itemValue.UserId0Specified)
        {
          value = itemValue.UserId0.ToString();
          fieldValue = itemValue.Format(BaseUsersTable.UserName0);
        }

        {
          ListItem item = new ListItem(fieldValue, value);
          this.FixedBy.Items.Add(item);
        }
      }
      if (selectedValue != null &&
        selectedValue.Length > 0)
      {
        // Set the selectedValue for the dropdown.
        if (!MiscUtils.SetSelectedValue(this.FixedBy, selectedValue) && !MiscUtils.SetSelectedValue(this.FixedBy, BugsSummaryTable.FixedBy.Format(selectedValue)))
        {
          string cfValue = BugsSummaryTable.FixedBy.Format(selectedValue);
          ListItem item = new ListItem(cfValue, selectedValue);
          {
            item.Selected = true;
            this.FixedBy.Items.Insert(0, item);
          }
        }
      }
      this.FixedBy.Items.Insert(0, new ListItem(this.Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
    }
    /// <summary>
    /// Same pattern over priority levels ordered by PriorityLevel, with PriorityID as the value.
    /// </summary>
    protected virtual void PopulatePriorityIDDropDownList(string selectedValue, int maxItems)
    {
      WhereClause wc = CreateWhereClause_PriorityIDDropDownList();
      OrderBy orderBy = new OrderBy(false, true);
      orderBy.Add(BasePriorityLevelTable.PriorityLevel, OrderByItem.OrderDir.Asc);

      this.PriorityID.Items.Clear();
      foreach (PriorityLevelRecord itemValue in BasePriorityLevelTable.GetRecords(wc, orderBy, 0, maxItems))
      {
        // Create the item and add to the list
        string value = null;
        string fieldValue = null;
        if (itemValue.PriorityIDSpecified)
        {
          value = itemValue.PriorityID.ToString();
          fieldValue = itemValue.Format(BasePriorityLevelTable.PriorityLevel);
        }

        {
          ListItem item = new ListItem(fieldValue, value);
          this.PriorityID.Items.Add(item);
        }
      }
      if (selectedValue != null &&
        selectedValue.Length > 0)
      {
        // Set the selectedValue for the dropdown.
        if (!MiscUtils.SetSelectedValue(this.PriorityID, selectedValue) && !MiscUtils.SetSelectedValue(this.PriorityID, BugsSummaryTable.PriorityID.Format(selectedValue)))
        {
          string cfValue = BugsSummaryTable.PriorityID.Format(selectedValue);
          ListItem item = new ListItem(cfValue, selectedValue);
          {
            item.Selected = true;
            this.PriorityID.Items.Insert(0, item);
          }
        }
      }
      this.PriorityID.Items.Insert(0, new ListItem(this.Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
    }
    /// <summary>
    /// Same pattern over statuses ordered by Status, with StatusID as the value.
    /// </summary>
    protected virtual void PopulateStatusIDDropDownList(string selectedValue, int maxItems)
    {
      WhereClause wc = CreateWhereClause_StatusIDDropDownList();
      OrderBy orderBy = new OrderBy(false, true);
      orderBy.Add(BaseStatusTable.Status, OrderByItem.OrderDir.Asc);

      this.StatusID.Items.Clear();
      foreach (StatusRecord itemValue in BaseStatusTable.GetRecords(wc, orderBy, 0, maxItems))
      {
        // Create the item and add to the list
        string value = null;
        string fieldValue = null;
        if (itemValue.StatusIDSpecified)
        {
          value = itemValue.StatusID.ToString();
          fieldValue = itemValue.Format(BaseStatusTable.Status);
        }

        {
          ListItem item = new ListItem(fieldValue, value);
          this.StatusID.Items.Add(item);
        }
      }
      if (selectedValue != null &&
        selectedValue.Length > 0)
      {
        // Set the selectedValue for the dropdown.
        if (!MiscUtils.SetSelectedValue(this.StatusID, selectedValue) && !MiscUtils.SetSelectedValue(this.StatusID, BugsSummaryTable.StatusID.Format(selectedValue)))
        {
          string cfValue = BugsSummaryTable.StatusID.Format(selectedValue);
          ListItem item = new ListItem(cfValue, selectedValue);
          {
            item.Selected = true;
            this.StatusID.Items.Insert(0, item);
          }
        }
      }
      this.StatusID.Items.Insert(0, new ListItem(this.Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
    }
    /// <summary>
    /// Same pattern over tasks. The TaskID column serves as sort key, display text and value.
    /// </summary>
    protected virtual void PopulateTaskIDDropDownList(string selectedValue, int maxItems)
    {
      WhereClause wc = CreateWhereClause_TaskIDDropDownList();
      OrderBy orderBy = new OrderBy(false, true);
      orderBy.Add(BaseTaskTable.TaskID, OrderByItem.OrderDir.Asc);

      this.TaskID.Items.Clear();
      foreach (TaskRecord itemValue in BaseTaskTable.GetRecords(wc, orderBy, 0, maxItems))
      {
        // Create the item and add to the list
        string value = null;
        string fieldValue = null;
        if (itemValue.TaskIDSpecified)
        {
          value = itemValue.TaskID.ToString();
          fieldValue = itemValue.Format(BaseTaskTable.TaskID);
        }

        {
          ListItem item = new ListItem(fieldValue, value);
          this.TaskID.Items.Add(item);
        }
      }
      if (selectedValue != null &&
        selectedValue.Length > 0)
      {
        // Set the selectedValue for the dropdown.
        if (!MiscUtils.SetSelectedValue(this.TaskID, selectedValue) && !MiscUtils.SetSelectedValue(this.TaskID, BugsSummaryTable.TaskID.Format(selectedValue)))
        {
          string cfValue = BugsSummaryTable.TaskID.Format(selectedValue);
          ListItem item = new ListItem(cfValue, selectedValue);
          {
            item.Selected = true;
            this.TaskID.Items.Insert(0, item);
          }
        }
      }
      this.TaskID.Items.Insert(0, new ListItem(this.Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
    }
    /// <summary>
    /// Same pattern over test cases ordered by TestCaseName, with TestCaseID as the value.
    /// </summary>
    protected virtual void PopulateTestCaseIDDropDownList(string selectedValue, int maxItems)
    {
      WhereClause wc = CreateWhereClause_TestCaseIDDropDownList();
      OrderBy orderBy = new OrderBy(false, true);
      orderBy.Add(BaseTestCasesTable.TestCaseName, OrderByItem.OrderDir.Asc);

      this.TestCaseID.Items.Clear();
      foreach (TestCasesRecord itemValue in BaseTestCasesTable.GetRecords(wc, orderBy, 0, maxItems))
      {
        // Create the item and add to the list
        string value = null;
        string fieldValue = null;
        if (itemValue.TestCaseIDSpecified)
        {
          value = itemValue.TestCaseID.ToString();
          fieldValue = itemValue.Format(BaseTestCasesTable.TestCaseName);
        }

        {
          ListItem item = new ListItem(fieldValue, value);
          this.TestCaseID.Items.Add(item);
        }
      }
      if (selectedValue != null &&
        selectedValue.Length > 0)
      {
        // Set the selectedValue for the dropdown.
        if (!MiscUtils.SetSelectedValue(this.TestCaseID, selectedValue) && !MiscUtils.SetSelectedValue(this.TestCaseID, BugsSummaryTable.TestCaseID.Format(selectedValue)))
        {
          string cfValue = BugsSummaryTable.TestCaseID.Format(selectedValue);
          ListItem item = new ListItem(cfValue, selectedValue);
          {
            item.Selected = true;
            this.TestCaseID.Items.Insert(0, item);
          }
        }
      }
      this.TestCaseID.Items.Insert(0, new ListItem(this.Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
    }
    /// <summary>
    /// Same pattern over users for UserId1. Missing values are formatted through the record's
    /// UserId0 column.
    /// </summary>
    protected virtual void PopulateUserId1DropDownList(string selectedValue, int maxItems)
    {
      WhereClause wc = CreateWhereClause_UserId1DropDownList();
      OrderBy orderBy = new OrderBy(false, true);
      orderBy.Add(BaseUsersTable.UserName0, OrderByItem.OrderDir.Asc);

      this.UserId1.Items.Clear();
      foreach (UsersRecord itemValue in BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
      {
        // Create the item and add to the list
        string value = null;
        string fieldValue = null;
        if (itemValue.UserId0Specified)
        {
          value = itemValue.UserId0.ToString();
          fieldValue = itemValue.Format(BaseUsersTable.UserName0);
        }

        {
          ListItem item = new ListItem(fieldValue, value);
          this.UserId1.Items.Add(item);
        }
      }
      if (selectedValue != null &&
        selectedValue.Length > 0)
      {
        // Set the selectedValue for the dropdown.
        if (!MiscUtils.SetSelectedValue(this.UserId1, selectedValue) && !MiscUtils.SetSelectedValue(this.UserId1, BugsSummaryTable.UserId0.Format(selectedValue)))
        {
          string cfValue = BugsSummaryTable.UserId0.Format(selectedValue);
          ListItem item = new ListItem(cfValue, selectedValue);
          {
            item.Selected = true;
            this.UserId1.Items.Insert(0, item);
          }
        }
      }
      this.UserId1.Items.Insert(0, new ListItem(this.Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
    }

        /// <summary>
        /// Saves the current record before moving. If the save throws, as on a checksum mismatch,
        /// PageIndex is left unchanged, the transaction rolls back and ErrorOnPage stops the
        /// PreRender reload.
        /// </summary>
        public virtual void BugsSummaryPagination_FirstPage_Click(object sender, ImageClickEventArgs args)
        {
          try
          {
            DbUtils.StartTransaction();
            SaveDataOnPage();            
            
            this.PageIndex = 0;

            this.DataChanged = true;
            this.Page.CommitTransaction(sender);
          }
          catch (Exception ex)
          {
            this.Page.RollBackTransaction(sender);
            this.Page.ErrorOnPage = true;
					  
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
          finally
          {
            DbUtils.EndTransaction();
          }
        }
        /// <summary>
        /// Sets DisplayLastPage instead of an index, because TotalPages is only known once LoadData
        /// counts the matches.
        /// </summary>
        public virtual void BugsSummaryPagination_LastPage_Click(object sender, ImageClickEventArgs args)
        {
          try
          {
            DbUtils.StartTransaction();
            SaveDataOnPage();            
            
            this.DisplayLastPage = true;

            this.DataChanged = true;
            this.Page.CommitTransaction(sender);
          }
          catch (Exception ex)
          {
            this.Page.RollBackTransaction(sender);
            this.Page.ErrorOnPage = true;
					  
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
          finally
          {
            DbUtils.EndTransaction();
          }
        }
        /// <summary>
        /// The index can pass the end; LoadData clamps it. With 3 records on index 2, Next gives 3,
        /// which becomes 2 again.
        /// </summary>
        public virtual void BugsSummaryPagination_NextPage_Click(object sender, ImageClickEventArgs args)
        {
          try
          {
            DbUtils.StartTransaction();
            SaveDataOnPage();            
            
            this.PageIndex += 1;

            this.DataChanged = true;
            this.Page.CommitTransaction(sender);
          }
          catch (Exception ex)
          {
            this.Page.RollBackTransaction(sender);
            this.Page.ErrorOnPage = true;
					  
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
          finally
          {
            DbUtils.EndTransaction();
          }
        }
        /// <summary>
        /// Saves only when a record is shown. The typed page number is 1-based, so '4' gives
        /// PageIndex 3. Text that is not a number makes Convert.ToInt32 throw, which is reported as
        /// an alert.
        /// </summary>
        public virtual void BugsSummaryPagination_PageSizeButton_Click(object sender, EventArgs args)
        {
          try
          {
            DbUtils.StartTransaction();
            if (this.RecordUniqueId != null)
            {
              SaveDataOnPage();
            }
            
            this.DataChanged = true;

            this.PageIndex = Convert.ToInt32(this.BugsSummaryPagination.CurrentPage.Text) - 1;
            this.Page.CommitTransaction(sender);
          }
          catch (Exception ex)
          {
            this.Page.RollBackTransaction(sender);
            this.Page.ErrorOnPage = true;
					  
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
          finally
          {
            DbUtils.EndTransaction();
          }
        }
        /// <summary>
        /// Moves and flags a reload only when not already on the first record.
        /// </summary>
        public virtual void BugsSummaryPagination_PreviousPage_Click(object sender, ImageClickEventArgs args)
        {
          try
          {
            DbUtils.StartTransaction();
            SaveDataOnPage(); 

            if (this.PageIndex > 0)
            {
              this.PageIndex -= 1;
              this.DataChanged = true;
            }

            this.Page.CommitTransaction(sender);
          }
          catch (Exception ex)
          {
            this.Page.RollBackTransaction(sender);
            this.Page.ErrorOnPage = true;
					  
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
          finally
          {
            DbUtils.EndTransaction();
          }
        }
        /// <summary>
        /// Builds the add-user URL through this control's ModifyRedirectUrl and then the page's,
        /// inside a transaction.
        /// </summary>
        public virtual void AssignedAddRecordLink_Click(object sender, ImageClickEventArgs args)
        {
          
          string url = "../Users/AddUsersPage.aspx";
          bool redirected = true;
          string argument = null;
          string formattedString = argument;
          try
          {
            DbUtils.StartTransaction();
            
            url = this.ModifyRedirectUrl(url, "", false);
            url = this.Page.ModifyRedirectUrl(url, "", false);
            this.Page.CommitTransaction(sender);
          }
          catch (Exception ex)
          {
            this.Page.RollBackTransaction(sender);
            redirected = false;
            this.Page.ErrorOnPage = true;
					  
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
          finally
          {
            DbUtils.EndTransaction();
          }
          // The redirect runs after the finally block, so the transaction has ended before the
          // response is redirected. ShouldSaveControlsToSession is set on the page first.
          if (redirected)
          {
          this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(url);
          }
          else
          {
            // formattedString stays null in this method, so a failed URL build only leaves the
            // alert registered above.
            if (formattedString != null && !redirected)
            {
          this.Page.ShouldSaveControlsToSession = true;
          
              this.Page.CloseWindow(true);
            }
          }
        }
        public virtual void BugsSummaryCopyButton_Click(object sender, ImageClickEventArgs args)
        {
          // The {PK} token makes ModifyRedirectUrl require a record. Without one it throws
          // Err:NoRecSelected and no redirect happens.
          string url = "../BugsSummary/AddBugsSummaryPage.aspx?BugsSummary={PK}";
          bool redirected = true;
          string argument = null;
          string formattedString = argument;
          try
          {
            DbUtils.StartTransaction();
            
            url = this.ModifyRedirectUrl(url, "", false);
            url = this.Page.ModifyRedirectUrl(url, "", false);
            this.Page.CommitTransaction(sender);
          }
          catch (Exception ex)
          {
            this.Page.RollBackTransaction(sender);
            redirected = false;
            this.Page.ErrorOnPage = true;
					  
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
          finally
          {
            DbUtils.EndTransaction();
          }
          if (redirected)
          {
            
          this.Page.ShouldSaveControlsToSession = true;
          
            this.Page.Response.Redirect(url);
          }
          else
          {
            if (formattedString != null && !redirected)
            {
          this.Page.ShouldSaveControlsToSession = true;
          
              this.Page.CloseWindow(true);
            }
          }
        }

        public virtual void BugsSummaryDeleteButton_Click(object sender, ImageClickEventArgs args)
        {
          
          try
          {
            DbUtils.StartTransaction();
            // A page refresh skips the delete, so resending the same postback does not delete
            // again.
            if (this.Page.IsPageRefresh == false)
            {
              if (this.GetRecord() == null)
              {
                throw new Exception(this.Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
              }
              this.Delete();
              this.DataChanged = true;
              this.ResetData = true;
            }
            this.Page.CommitTransaction(sender);
          }
          catch (Exception ex)
          {
            this.Page.RollBackTransaction(sender);
            
            this.Page.ErrorOnPage = true;
					  
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
          finally
          {
            DbUtils.EndTransaction();
          }
        }
        public virtual void BugsSummaryNewButton_Click(object sender, ImageClickEventArgs args)
        {
          
          // Same flow as the add-record links, to the add page without a key.
          string url = "../BugsSummary/AddBugsSummaryPage.aspx";
          bool redirected = true;
          string argument = null;
          string formattedString = argument;
          try
          {
            DbUtils.StartTransaction();
            
            url = this.ModifyRedirectUrl(url, "", false);
            url = this.Page.ModifyRedirectUrl(url, "", false);
            this.Page.CommitTransaction(sender);
          }
          catch (Exception ex)
          {
            this.Page.RollBackTransaction(sender);
            redirected = false;
            this.Page.ErrorOnPage = true;
					  
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
          finally
          {
            DbUtils.EndTransaction();
          }
          if (redirected)
          {
          this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(url);
          }
          else
          {
            if (formattedString != null && !redirected)
            {
          this.Page.ShouldSaveControlsToSession = true;
          
              this.Page.CloseWindow(true);
            }
          }
        }
        /// <summary>
        /// Sets ResetData on the control found by ID on the page. Its PreRender then reloads from
        /// the database, which drops any unsaved edits.
        /// </summary>
        public virtual void BugsSummaryRefreshButton_Click(object sender, ImageClickEventArgs args)
        {
          try
          {
            DbUtils.StartTransaction();
            
            ((BugsSummaryRecordControl)this.Page.FindControlRecursively("BugsSummaryRecordControl")).ResetData = true;
            this.Page.CommitTransaction(sender);
          }
          catch (Exception ex)
          {
            this.Page.RollBackTransaction(sender);
            this.Page.ErrorOnPage = true;
					  
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
          finally
          {
            DbUtils.EndTransaction();
          }
        }
        /// <summary>
        /// Clears both filter selections, the search text and RecordUniqueId. DataChanged makes
        /// PreRender rebuild the query from the cleared controls.
        /// </summary>
        public virtual void BugsSummaryResetButton_Click(object sender, ImageClickEventArgs args)
        {
          try
          {
            DbUtils.StartTransaction();
            
            this.PriorityIDFilter.ClearSelection();
            this.userIDFilter.ClearSelection();
            this.BugsSummarySearchArea.Text = "";
            this.RecordUniqueId = null;
            this.DataChanged = true;
            this.Page.CommitTransaction(sender);
          }
          catch (Exception ex)
          {
            this.Page.RollBackTransaction(sender);
            this.Page.ErrorOnPage = true;
					  
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
          finally
          {
            DbUtils.EndTransaction();
          }
        }
        /// <summary>
        /// Saves through SaveDataOnPage, so a page refresh does not save twice. SaveData's flags
        /// make PreRender reload the saved record.
        /// </summary>
        public virtual void BugsSummarySaveButton_Click(object sender, ImageClickEventArgs args)
        {
          
          try
          {
            DbUtils.StartTransaction();
            SaveDataOnPage();            
            
            this.Page.CommitTransaction(sender);
          }
          catch (Exception ex)
          {
            this.Page.RollBackTransaction(sender);
            this.Page.ErrorOnPage = true;
					  
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
          finally
          {
            DbUtils.EndTransaction();
          }
        }
        /// <summary>
        /// FixedBy, priority, status, task, test case and UserId1 links repeat
        /// AssignedAddRecordLink_Click, each with its own add page.
        /// </summary>
        public virtual void FixedByAddRecordLink_Click(object sender, ImageClickEventArgs args)
        {
          
          string url = "../Users/AddUsersPage.aspx";
          bool redirected = true;
          string argument = null;
          string formattedString = argument;
          try
          {
            DbUtils.StartTransaction();
            
            url = this.ModifyRedirectUrl(url, "", false);
            url = this.Page.ModifyRedirectUrl(url, "", false);
            this.Page.CommitTransaction(sender);
          }
          catch (Exception ex)
          {
            this.Page.RollBackTransaction(sender);
            redirected = false;
            this.Page.ErrorOnPage = true;
					  
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
          finally
          {
            DbUtils.EndTransaction();
          }
          if (redirected)
          {
          this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(url);
          }
          else
          {
            if (formattedString != null && !redirected)
            {
          this.Page.ShouldSaveControlsToSession = true;
          
              this.Page.CloseWindow(true);
            }
          }
        }
        public virtual void PriorityIDAddRecordLink_Click(object sender, ImageClickEventArgs args)
        {
          
          string url = "../PriorityLevel/AddPriorityLevelPage.aspx";
          bool redirected = true;
          string argument = null;
          string formattedString = argument;
          try
          {
            DbUtils.StartTransaction();
            
            url = this.ModifyRedirectUrl(url, "", false);
            url = this.Page.ModifyRedirectUrl(url, "", false);
            this.Page.CommitTransaction(sender);
          }
          catch (Exception ex)
          {
            this.Page.RollBackTransaction(sender);
            redirected = false;
            this.Page.ErrorOnPage = true;
					  
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
          finally
          {
            DbUtils.EndTransaction();
          }
          if (redirected)
          {
          this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(url);
          }
          else
          {
            if (formattedString != null && !redirected)
            {
          this.Page.ShouldSaveControlsToSession = true;
          
              this.Page.CloseWindow(true);
            }
          }
        }
        public virtual void StatusIDAddRecordLink_Click(object sender, ImageClickEventArgs args)
        {
          
          string url = "../Status/AddStatusPage.aspx";
          bool redirected = true;
          string argument = null;
          string formattedString = argument;
          try
          {
            DbUtils.StartTransaction();
            
            url = this.ModifyRedirectUrl(url, "", false);
            url = this.Page.ModifyRedirectUrl(url, "", false);
            this.Page.CommitTransaction(sender);
          }
          catch (Exception ex)
          {
            this.Page.RollBackTransaction(sender);
            redirected = false;
            this.Page.ErrorOnPage = true;
					  
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
          finally
          {
            DbUtils.EndTransaction();
          }
          if (redirected)
          {
          this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(url);
          }
          else
          {
            if (formattedString != null && !redirected)
            {
          this.Page.ShouldSaveControlsToSession = true;
          
              this.Page.CloseWindow(true);
            }
          }
        }
        public virtual void TaskIDAddRecordLink_Click(object sender, ImageClickEventArgs args)
        {
          
          string url = "../Task/AddTaskPage.aspx";
          bool redirected = true;
          string argument = null;
          string formattedString = argument;
          try
          {
            DbUtils.StartTransaction();
            
            url = this.ModifyRedirectUrl(url, "", false);
            url = this.Page.ModifyRedirectUrl(url, "", false);
            this.Page.CommitTransaction(sender);
          }
          catch (Exception ex)
          {
            this.Page.RollBackTransaction(sender);
            redirected = false;
            this.Page.ErrorOnPage = true;
					  
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
          finally
          {
            DbUtils.EndTransaction();
          }
          if (redirected)
          {
          this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(url);
          }
          else
          {
            if (formattedString != null && !redirected)
            {
          this.Page.ShouldSaveControlsToSession = true;
          
              this.Page.CloseWindow(true);
            }
          }
        }
        public virtual void TestCaseIDAddRecordLink_Click(object sender, ImageClickEventArgs args)
        {
          
          string url = "../TestCases/AddTestCasesPage.aspx";
          bool redirected = true;
          string argument = null;
          string formattedString = argument;
          try
          {
            DbUtils.StartTransaction();
            
            url = this.ModifyRedirectUrl(url, "", false);
            url = this.Page.ModifyRedirectUrl(url, "", false);
            this.Page.CommitTransaction(sender);
          }
          catch (Exception ex)
          {
            this.Page.RollBackTransaction(sender);
            redirected = false;
            this.Page.ErrorOnPage = true;
					  
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
          finally
          {
            DbUtils.EndTransaction();
          }
          if (redirected)
          {
          this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(url);
          }
          else
          {
            if (formattedString != null && !redirected)
            {
          this.Page.ShouldSaveControlsToSession = true;
          
              this.Page.CloseWindow(true);
            }
          }
        }
        public virtual void UserId1AddRecordLink_Click(object sender, ImageClickEventArgs args)
        {
          
          string url = "../Users/AddUsersPage.aspx";
          bool redirected = true;
          string argument = null;
          string formattedString = argument;
          try
          {
            DbUtils.StartTransaction();
            
            url = this.ModifyRedirectUrl(url, "", false);
            url = this.Page.ModifyRedirectUrl(url, "", false);
            this.Page.CommitTransaction(sender);
          }
          catch (Exception ex)
          {
            this.Page.RollBackTransaction(sender);
            redirected = false;
            this.Page.ErrorOnPage = true;
					  
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
          finally
          {
            DbUtils.EndTransaction();
          }
          if (redirected)
          {
          this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(url);
          }
          else
          {
            if (formattedString != null && !redirected)
            {
          this.Page.ShouldSaveControlsToSession = true;
          
              this.Page.CloseWindow(true);
            }
          }
        }
        /// <summary>
        /// Only flags a reload. CreateWhereClause reads the filter lists during PreRender.
        /// </summary>
        public virtual void BugsSummaryFilterButton_Click(object sender, EventArgs args)
        {
          
          try
          {
            DbUtils.StartTransaction();
            
            
            this.DataChanged = true;
            this.Page.CommitTransaction(sender);
          }
          catch (Exception ex)
          {
            this.Page.RollBackTransaction(sender);
            
            this.Page.ErrorOnPage = true;
					  
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
          finally
          {
            DbUtils.EndTransaction();
          }
        }
        /// <summary>
        /// Same as the filter button. The search text is read from the text box when the query is
        /// rebuilt.
        /// </summary>
        public virtual void BugsSummarySearchButton_Click(object sender, EventArgs args)
        {
          
          try
          {
            DbUtils.StartTransaction();
            
            
            this.DataChanged = true;
            this.Page.CommitTransaction(sender);
          }
          catch (Exception ex)
          {
            this.Page.RollBackTransaction(sender);
            
            this.Page.ErrorOnPage = true;
					  
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
          finally
          {
            DbUtils.EndTransaction();
          }
        }

        /// <summary>
        /// Saves the search text, each filter's selection, Order_By and Page_Index to session for
        /// Control_Init to restore.
        /// </summary>
        protected override void SaveControlsToSession()
        {
          // Call the base class method.
          base.SaveControlsToSession();
          
          // Save filter controls to values to session.
          this.SaveToSession(this.BugsSummarySearchArea, this.BugsSummarySearchArea.Text);
          ArrayList PriorityIDFilterSelectedValues = MiscUtils.GetSelectedValueList(this.PriorityIDFilter, null);
          string PriorityIDFilterSelectedValuesString = "";
          if (PriorityIDFilterSelectedValues != null)
          {
            foreach (string value in PriorityIDFilterSelectedValues)
            {
              // Puts '$' before each value, so selections 3 and 5 give '$3$5' and no selection
              // gives ''. Control_Init and DataBind rely on this leading separator when they skip
              // the empty first element.
              PriorityIDFilterSelectedValuesString += "$" + value;
            }
          }
          this.SaveToSession(this.PriorityIDFilter, PriorityIDFilterSelectedValuesString);
          ArrayList userIDFilterSelectedValues = MiscUtils.GetSelectedValueList(this.userIDFilter, null);
          {
            string userIDFilterSelectedValuesString = "";
            if (userIDFilterSelectedValues != null)
            {
              foreach (string value in userIDFilterSelectedValues)
              {
                userIDFilterSelectedValuesString += "$" + value;
              }
            }
            this.SaveToSession(this.userIDFilter, userIDFilterSelectedValuesString);
            
            if (this.CurrentSortOrder != null)
            {
              this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
            }
            this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
          }
        }
        /// <summary>
        /// Runs on every Load, before handlers. The path stored under AppRelatvieVirtualPath is
        /// read back when the four-argument CreateWhereClause forms its session keys.
        /// </summary>
        protected void SaveControlsToSession_Ajax()
        {
          this.SaveToSession("BugsSummarySearchArea_Ajax", this.BugsSummarySearchArea.Text);
          // ListBox.SelectedValue returns only the first selected value, so the autocomplete query
          // sees one value per filter.
          this.SaveToSession("PriorityIDFilter_Ajax", this.PriorityIDFilter.SelectedValue);
          this.SaveToSession("userIDFilter_Ajax", this.userIDFilter.SelectedValue);
          System.Web.HttpContext.Current.Session["AppRelatvieVirtualPath"] = this.Page.AppRelativeVirtualPath;
        }

        /// <summary>
        /// Removes the keys Control_Init restored, except Order_By, right after reading them.
        /// </summary>
        protected override void ClearControlsFromSession()
        {
          // Call the base class method.
          base.ClearControlsFromSession();
          
          // Clear filter controls values from session.
          this.RemoveFromSession(this.BugsSummarySearchArea);
          this.RemoveFromSession(this.PriorityIDFilter);
          this.RemoveFromSession(this.userIDFilter);
          
          // Clear pagination values from session.
          this.RemoveFromSession(this, "Page_Index");
        }
        
        // This is used to restore the state after a postback.
        protected override void LoadViewState(object savedState)
        {
          // Restores the values SaveViewState wrote. An empty sort entry falls back to a new
          // OrderBy(true, true), matching Control_Init.
          base.LoadViewState(savedState);
          string isNewRecord = (string)ViewState["IsNewRecord"];
          if (isNewRecord != null && isNewRecord.Length > 0)
          {
            this.IsNewRecord = Boolean.Parse(isNewRecord);
          }
          this.CheckSum = (string)ViewState["CheckSum"];
          string indexValue = (string)ViewState["Page_Index"];
          if (indexValue != null)
          {
            this.PageIndex = int.Parse(indexValue);
          }
          string sortExpression = (string)ViewState["BugsSummaryRecordControl_OrderBy"];
          if (sortExpression != null && sortExpression.Length > 0)
          {
            this.CurrentSortOrder = OrderBy.FromXmlString(sortExpression);
          }
          else
          {
            this.CurrentSortOrder = new OrderBy(true, true);
          }
        }
        protected override object SaveViewState()
        {
          // Writes to ViewState before base.SaveViewState runs, so these entries are part of the
          // state it returns.
          ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
          ViewState["CheckSum"] = this.CheckSum;
          ViewState["Page_Index"] = this.PageIndex.ToString();
          if (this.CurrentSortOrder != null)
          {
            ViewState["BugsSummaryRecordControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
          }
          return (base.SaveViewState());
        }
        /// <summary>
        /// Skips saving when the page reports a refresh, so a resent postback does not write the
        /// same data twice.
        /// </summary>
        public virtual void SaveDataOnPage()
        {
          if (!this.Page.IsPageRefresh)
          {
            this.SaveData();
          }
        }

  // Event handler for SelectedIndexChanged events.
  protected virtual void PriorityIDFilter_SelectedIndexChanged(object sender, EventArgs args)
  {
    
    // Flags a reload so PreRender rebuilds the query from the new selection.
    this.DataChanged = true;
  }
  protected virtual void userIDFilter_SelectedIndexChanged(object sender, EventArgs args)
  {
    
    this.DataChanged = true;
  }
  // Event handlers for SelectedIndexChanged events of the drop-down lists.
  protected virtual void Assigned_SelectedIndexChanged(object sender, EventArgs args)
  {
    // Reselects the posted value on Assigned. When neither the raw nor the formatted value exists,
    // it inserts an item for it at the top, selected, so GetUIData still reads it.
    string postbackvalue = MiscUtils.GetValueSelectedPageRequest(this.Assigned);
    if (postbackvalue != null &&
      postbackvalue.Length > 0)
    {
      // Set the selectedValue for the dropdown.
      if (!MiscUtils.SetSelectedValue(this.Assigned, postbackvalue) && !MiscUtils.SetSelectedValue(this.Assigned, BugsSummaryTable.Assigned.Format(postbackvalue)))
      {
        string cfValue = BugsSummaryTable.Assigned.Format(postbackvalue);
        ListItem item = new ListItem(cfValue, postbackvalue);
        {
          item.Selected = true;
          this.Assigned.Items.Insert(0, item);
        }
      }
    }
  }
  protected virtual void FixedBy_SelectedIndexChanged(object sender, EventArgs args)
  {
    // Same for FixedBy. The other drop-down handlers below repeat this with their own columns, and
    // UserId1 uses the UserId0 column.
    string postbackvalue = MiscUtils.GetValueSelectedPageRequest(this.FixedBy);
    if (postbackvalue != null &&
      postbackvalue.Length > 0)
    {
      // Set the selectedValue for the dropdown.
      if (!MiscUtils.SetSelectedValue(this.FixedBy, postbackvalue) && !MiscUtils.SetSelectedValue(this.FixedBy, BugsSummaryTable.FixedBy.Format(postbackvalue)))
      {
        string cfValue = BugsSummaryTable.FixedBy.Format(postbackvalue);
        ListItem item = new ListItem(cfValue, postbackvalue);
        {
          item.Selected = true;
          this.FixedBy.Items.Insert(0, item);
        }
      }
    }
  }
  protected virtual void PriorityID_SelectedIndexChanged(object sender, EventArgs args)
  {
    string postbackvalue = MiscUtils.GetValueSelectedPageRequest(this.PriorityID);
    if (postbackvalue != null &&
      postbackvalue.Length > 0)
    {
      // Set the selectedValue for the dropdown.
      if (!MiscUtils.SetSelectedValue(this.PriorityID, postbackvalue) && !MiscUtils.SetSelectedValue(this.PriorityID, BugsSummaryTable.PriorityID.Format(postbackvalue)))
      {
        string cfValue = BugsSummaryTable.PriorityID.Format(postbackvalue);
        ListItem item = new ListItem(cfValue, postbackvalue);
        {
          item.Selected = true;
          this.PriorityID.Items.Insert(0, item);
        }
      }
    }
  }
  protected virtual void StatusID_SelectedIndexChanged(object sender, EventArgs args)
  {
    string postbackvalue = MiscUtils.GetValueSelectedPageRequest(this.StatusID);
    if (postbackvalue != null &&
      postbackvalue.Length > 0)
    {
      // Set the selectedValue for the dropdown.
      if (!MiscUtils.SetSelectedValue(this.StatusID, postbackvalue) && !MiscUtils.SetSelectedValue(this.StatusID, BugsSummaryTable.StatusID.Format(postbackvalue)))
      {
        string cfValue = BugsSummaryTable.StatusID.Format(postbackvalue);
        ListItem item = new ListItem(cfValue, postbackvalue);
        {
          item.Selected = true;
          this.StatusID.Items.Insert(0, item);
        }
      }
    }
  }
  protected virtual void TaskID_SelectedIndexChanged(object sender, EventArgs args)
  {
    string postbackvalue = MiscUtils.GetValueSelectedPageRequest(this.TaskID);
    if (postbackvalue != null &&
      postbackvalue.Length > 0)
    {
      // Set the selectedValue for the dropdown.
      if (!MiscUtils.SetSelectedValue(this.TaskID, postbackvalue) && !MiscUtils.SetSelectedValue(this.TaskID, BugsSummaryTable.TaskID.Format(postbackvalue)))
      {
        string cfValue = BugsSummaryTable.TaskID.Format(postbackvalue);
        ListItem item = new ListItem(cfValue, postbackvalue);
        {
          item.Selected = true;
          this.TaskID.Items.Insert(0, item);
        }
      }
    }
  }
  protected virtual void TestCaseID_SelectedIndexChanged(object sender, EventArgs args)
  {
    string postbackvalue = MiscUtils.GetValueSelectedPageRequest(this.TestCaseID);
    if (postbackvalue != null &&
      postbackvalue.Length > 0)
    {
      // Set the selectedValue for the dropdown.
      if (!MiscUtils.SetSelectedValue(this.TestCaseID, postbackvalue) && !MiscUtils.SetSelectedValue(this.TestCaseID, BugsSummaryTable.TestCaseID.Format(postbackvalue)))
      {
        string cfValue = BugsSummaryTable.TestCaseID.Format(postbackvalue);
        ListItem item = new ListItem(cfValue, postbackvalue);
        {
          item.Selected = true;
          this.TestCaseID.Items.Insert(0, item);
        }
      }
    }
  }
  protected virtual void UserId1_SelectedIndexChanged(object sender, EventArgs args)
  {
    string postbackvalue = MiscUtils.GetValueSelectedPageRequest(this.UserId1);
    if (postbackvalue != null &&
      postbackvalue.Length > 0)
    {
      // Set the selectedValue for the dropdown.
      if (!MiscUtils.SetSelectedValue(this.UserId1, postbackvalue) && !MiscUtils.SetSelectedValue(this.UserId1, BugsSummaryTable.UserId0.Format(postbackvalue)))
      {
        string cfValue = BugsSummaryTable.UserId0.Format(postbackvalue);
        ListItem item = new ListItem(cfValue, postbackvalue);
        {
          item.Selected = true;
          this.UserId1.Items.Insert(0, item);
        }
      }
    }
  }
	
		/// <summary>
		/// Set by DataBind and LoadViewState, carried across postbacks through SaveViewState.
		/// Delete does nothing while it is true.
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
		
		/// <summary>
		/// A per-request flag, not kept in view state. Handlers set it, and PreRender reloads when
		/// it is true.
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
		
		/// <summary>
		/// Another per-request flag. SaveData, Delete and the Refresh button set it to force a
		/// reload in PreRender.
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

		/// <summary>
		/// XML key of the record last bound, stored directly in ViewState. Null means no stored
		/// record is shown.
		/// </summary>
		public string RecordUniqueId
		{
		  get
		  {
		    return (string)ViewState["BaseBugsSummaryRecordControl_Rec"];
		  }
		  set
		  {
		    ViewState["BaseBugsSummaryRecordControl_Rec"] = value;
		  }
		}

		/// <summary>
		/// The record bound to the form. LoadData sets it and SaveData and GetUIData change it; it
		/// is not kept across postbacks.
		/// </summary>
		public BugsSummaryRecord DataSource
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
		/// <summary>
		/// Fresh defaults each request: both flags false, no record, and a record counted as new
		/// until DataBind or LoadViewState says otherwise.
		/// </summary>
		private bool _DataChanged = false;
		private bool _ResetData = false;
		private BugsSummaryRecord _DataSource = null;
		private bool _IsNewRecord = true;
    
    // Get the checksum
    private string _checkSum;
    /// <summary>
    /// Checksum of the record as first shown, carried in view state. Empty or null means not yet
    /// captured.
    /// </summary>
    public virtual string CheckSum
    {
      get
      {
        return (_checkSum);
      }
      set
      {
        _checkSum = value;
      }
    }
    
    // Pagination State
    private int _TotalPages = 0;
    /// <summary>
    /// Number of matching records, set only by LoadData and not kept across postbacks.
    /// BindPaginationControls reads it.
    /// </summary>
    public virtual int TotalPages
    {
      get
      {
        return (this._TotalPages);
      }
      set
      {
        this._TotalPages = value;
      }
    }
    private int _PageIndex = 0;
    /// <summary>
    /// Zero-based position of the shown record among the matches. It is kept in view state and
    /// session, and LoadData clamps it.
    /// </summary>
    public virtual int PageIndex
    {
      get
      {
        return (this._PageIndex);
      }
      set
      {
        this._PageIndex = value;
      }
    }
    private bool _DisplayLastPage = false;
    /// <summary>
    /// Per-request request from the Last button. LoadData turns it into PageIndex = TotalPages - 1.
    /// </summary>
    public virtual bool DisplayLastPage
    {
      get
      {
        return (this._DisplayLastPage);
      }
      set
      {
        this._DisplayLastPage = value;
      }
    }
    
    private OrderBy _CurrentSortOrder = null;
    /// <summary>
    /// Sort used by LoadData. It is stored as XML in view state and session, and set to a new
    /// OrderBy(true, true) when neither has one.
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
		/// <summary>
		/// Each lookup property searches this control's tree by ID on every read and casts the
		/// result. A control of another type makes the cast throw.
		/// </summary>
		public DropDownList Assigned
		{
		  get
		  { 
        return (DropDownList)MiscUtils.FindControlRecursively(this, "Assigned");
      }
		}
		
		public ImageButton AssignedAddRecordLink
		{
		  get
		  { 
        return (ImageButton)MiscUtils.FindControlRecursively(this, "AssignedAddRecordLink");
      }
		}
		
		public Literal AssignedLabel
		{
		  get
		  { 
        return (Literal)MiscUtils.FindControlRecursively(this, "AssignedLabel");
      }
		}
		
		public ImageButton BugsSummaryCopyButton
		{
		  get
		  { 
        return (ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryCopyButton");
      }
		}
		
		public ImageButton BugsSummaryDeleteButton
		{
		  get
		  { 
        return (ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryDeleteButton");
      }
		}
		
		/// <summary>
		/// The theme button wrapper. Handlers attach to its inner Button.
		/// </summary>
		public IThemeButton BugsSummaryFilterButton
		{
		  get
		  { 
        return (IThemeButton)MiscUtils.FindControlRecursively(this, "BugsSummaryFilterButton");
      }
		}
		
		public ImageButton BugsSummaryNewButton
		{
		  get
		  { 
        return (ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryNewButton");
      }
		}
		
		/// <summary>
		/// The pager, reached through IPaginationShort. Its buttons are wired in Control_Init, and
		/// its CurrentPage and TotalPages texts are filled by BindPaginationControls.
		/// </summary>
		public IPaginationShort BugsSummaryPagination
		{
		  get
		  { 
        return (IPaginationShort)MiscUtils.FindControlRecursively(this, "BugsSummaryPagination");
      }
		}
		
		public ImageButton BugsSummaryRefreshButton
		{
		  get
		  { 
        return (ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryRefreshButton");
      }
		}
		
		public ImageButton BugsSummaryResetButton
		{
		  get
		  { 
        return (ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryResetButton");
      }
		}
		
		public ImageButton BugsSummarySaveButton
		{
		  get
		  { 
        return (ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummarySaveButton");
      }
		}
		
		public TextBox BugsSummarySearchArea
		{
		  get
		  { 
        return (TextBox)MiscUtils.FindControlRecursively(this, "BugsSummarySearchArea");
      }
		}
		
		public IThemeButton BugsSummarySearchButton
		{
		  get
		  { 
        return (IThemeButton)MiscUtils.FindControlRecursively(this, "BugsSummarySearchButton");
      }
		}
		
		public Literal BugsSummaryTitle
		{
		  get
		  { 
        return (Literal)MiscUtils.FindControlRecursively(this, "BugsSummaryTitle");
      }
		}
		
		/// <summary>
		/// Shows and accepts the record's Date0 column.
		/// </summary>
		public TextBox Date1
		{
		  get
		  { 
        return (TextBox)MiscUtils.FindControlRecursively(this, "Date1");
      }
		}
		
		public Literal DateLabel
		{
		  get
		  { 
        return (Literal)MiscUtils.FindControlRecursively(this, "DateLabel");
      }
		}
		
		public TextBox Description
		{
		  get
		  { 
        return (TextBox)MiscUtils.FindControlRecursively(this, "Description");
      }
		}
		
		public Literal DescriptionLabel
		{
		  get
		  { 
        return (Literal)MiscUtils.FindControlRecursively(this, "DescriptionLabel");
      }
		}
		
		public TextBox Environment
		{
		  get
		  { 
        return (TextBox)MiscUtils.FindControlRecursively(this, "Environment");
      }
		}
		
		public Literal EnvironmentLabel
		{
		  get
		  { 
        return (Literal)MiscUtils.FindControlRecursively(this, "EnvironmentLabel");
      }
		}
		
		public DropDownList FixedBy
		{
		  get
		  { 
        return (DropDownList)MiscUtils.FindControlRecursively(this, "FixedBy");
      }
		}
		
		public ImageButton FixedByAddRecordLink
		{
		  get
		  { 
        return (ImageButton)MiscUtils.FindControlRecursively(this, "FixedByAddRecordLink");
      }
		}
		
		public Literal FixedByLabel
		{
		  get
		  { 
        return (Literal)MiscUtils.FindControlRecursively(this, "FixedByLabel");
      }
		}
		
		public FileUpload ImageAttachment
		{
		  get
		  { 
        return (FileUpload)MiscUtils.FindControlRecursively(this, "ImageAttachment");
      }
		}
		
		public Literal ImageAttachmentLabel
		{
		  get
		  { 
        return (Literal)MiscUtils.FindControlRecursively(this, "ImageAttachmentLabel");
      }
		}

		/// <summary>
		/// The rich-text editor for Note. It is read and written through Value, not Text.
		/// </summary>
		public FredCK.FCKeditorV2.FCKeditor Note
		{
		  get
		  { 
        return (FredCK.FCKeditorV2.FCKeditor)MiscUtils.FindControlRecursively(this, "Note");
      }
		}
		
		public Literal NoteLabel
		{
		  get
		  { 
        return (Literal)MiscUtils.FindControlRecursively(this, "NoteLabel");
      }
		}
		
		public DropDownList PriorityID
		{
		  get
		  { 
        return (DropDownList)MiscUtils.FindControlRecursively(this, "PriorityID");
      }
		}
		
		public ImageButton PriorityIDAddRecordLink
		{
		  get
		  { 
        return (ImageButton)MiscUtils.FindControlRecursively(this, "PriorityIDAddRecordLink");
      }
		}
		
		/// <summary>
		/// A list box, so several priorities can be selected; CreateWhereClause ORs them.
		/// </summary>
		public ListBox PriorityIDFilter
		{
		  get
		  { 
        return (ListBox)MiscUtils.FindControlRecursively(this, "PriorityIDFilter");
      }
		}
		
		public Literal PriorityIDLabel
		{
		  get
		  { 
        return (Literal)MiscUtils.FindControlRecursively(this, "PriorityIDLabel");
      }
		}
		
		public Literal PriorityIDLabel1
		{
		  get
		  { 
        return (Literal)MiscUtils.FindControlRecursively(this, "PriorityIDLabel1");
      }
		}
		
		public DropDownList StatusID
		{
		  get
		  { 
        return (DropDownList)MiscUtils.FindControlRecursively(this, "StatusID");
      }
		}
		
		public ImageButton StatusIDAddRecordLink
		{
		  get
		  { 
        return (ImageButton)MiscUtils.FindControlRecursively(this, "StatusIDAddRecordLink");
      }
		}
		
		public Literal StatusIDLabel
		{
		  get
		  { 
        return (Literal)MiscUtils.FindControlRecursively(this, "StatusIDLabel");
      }
		}
		
		public TextBox StepsToReproduce
		{
		  get
		  { 
        return (TextBox)MiscUtils.FindControlRecursively(this, "StepsToReproduce");
      }
		}
		
		public Literal StepsToReproduceLabel
		{
		  get
		  { 
        return (Literal)MiscUtils.FindControlRecursively(this, "StepsToReproduceLabel");
      }
		}
		
		public DropDownList TaskID
		{
		  get
		  { 
        return (DropDownList)MiscUtils.FindControlRecursively(this, "TaskID");
      }
		}
		
		public ImageButton TaskIDAddRecordLink
		{
		  get
		  { 
        return (ImageButton)MiscUtils.FindControlRecursively(this, "TaskIDAddRecordLink");
      }
		}
		
		public Literal TaskIDLabel
		{
		  get
		  { 
        return (Literal)MiscUtils.FindControlRecursively(this, "TaskIDLabel");
      }
		}
		
		public DropDownList TestCaseID
		{
		  get
		  { 
        return (DropDownList)MiscUtils.FindControlRecursively(this, "TestCaseID");
      }
		}
		
		public ImageButton TestCaseIDAddRecordLink
		{
		  get
		  { 
        return (ImageButton)MiscUtils.FindControlRecursively(this, "TestCaseIDAddRecordLink");
      }
		}
		
		public Literal TestCaseIDLabel
		{
		  get
		  { 
        return (Literal)MiscUtils.FindControlRecursively(this, "TestCaseIDLabel");
      }
		}
		
		/// <summary>
		/// Holds the record's UserId0 column.
		/// </summary>
		public DropDownList UserId1
		{
		  get
		  { 
        return (DropDownList)MiscUtils.FindControlRecursively(this, "UserId1");
      }
		}
		
		public ImageButton UserId1AddRecordLink
		{
		  get
		  { 
        return (ImageButton)MiscUtils.FindControlRecursively(this, "UserId1AddRecordLink");
      }
		}
		
		public ListBox userIDFilter
		{
		  get
		  { 
        return (ListBox)MiscUtils.FindControlRecursively(this, "userIDFilter");
      }
		}
		
		public Literal userIDLabel
		{
		  get
		  { 
        return (Literal)MiscUtils.FindControlRecursively(this, "userIDLabel");
      }
		}
		
		public Literal userIDLabel1
		{
		  get
		  { 
        return (Literal)MiscUtils.FindControlRecursively(this, "userIDLabel1");
      }
		}
		
    /// <summary>
    /// Gets the current record for token substitution, ignoring any exception from GetRecord. A URL
    /// with a '{' token and no record throws Err:NoRecSelected; otherwise the four-argument
    /// overload builds the URL with the record, which may be null.
    /// </summary>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
      BugsSummaryRecord rec = null;
      try
      {
        rec = this.GetRecord();
      }
      catch (Exception)
      {
        // In the case where the URL is for an add record page,
        // we don't care if there is no record.
      }
      if (rec == null && url.IndexOf("{") >= 0)
      {
        throw new Exception(this.Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
      }
      return (this.ModifyRedirectUrl(url, arg, rec, bEncrypt));
    }

    /// <summary>
    /// Prefers the bound DataSource, then a fresh read by RecordUniqueId, and returns null when
    /// neither exists.
    /// </summary>
    public BugsSummaryRecord GetRecord()
    {
      if (this.DataSource != null)
      {
        return this.DataSource;
      }
      if (this.RecordUniqueId != null)
      {
        return BugsSummaryTable.GetRecord(this.RecordUniqueId, true);
      }
      return null;
    }

    /// <summary>
    /// Hides Control.Page with a cast to BaseApplicationPage, which throws if the hosting page is
    /// of another type.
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
