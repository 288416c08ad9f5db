/*
 * Backs one editable row of the bugs summary grid. It loads a BugsSummaryRecord by a key kept in
 * view state, shows its fields in text boxes, a rich-text editor, an image and seven lookup
 * dropdowns, and on save reads them back into the record after a checksum test. Init wires the
 * click and selection handlers and builds popup URLs for the add-record links; PreRender reloads
 * and rebinds only when the page is refreshing or a flag asks for it. Row deletion from the grid
 * is queued in the parent BugsSummaryTableControl, while Delete removes the record at once.
 * IsNewRecord, CheckSum and RecordUniqueId persist across postbacks through view state; DataSource
 * does not and is rebuilt by LoadData.
 */
namespace velnelio.UI.Controls.EditBugsSummaryTablePage
{
#region Using directives

using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Net.Mail;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using velnelio.Business;

#endregion


/// <summary>
/// Each child control is reached through a property that searches this row by id and casts the
/// result directly, so the row markup must supply controls with exactly these ids and types.
/// </summary>
public class BaseBugsSummaryTableControlRow : BaseApplicationRecordControl
{        
        /// <summary>
        /// Subscribes the three lifecycle handlers; ASP.NET raises them in Init, Load, PreRender
        /// order for every request, postbacks included.
        /// </summary>
        public BaseBugsSummaryTableControlRow()
        {
            // Wiring in Init means the button and dropdown handlers are attached before postback
            // events are raised, which happens after Load.
            this.Init += new EventHandler(this.Control_Init);
            this.Load += new EventHandler(this.Control_Load);
            this.PreRender += new EventHandler(this.Control_PreRender);
        }

        /// <summary>
        /// Runs on every request, since handlers attached here are not persisted and must be
        /// re-added each time for postback events to reach them.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
          
            // Setup the pickers
            
            this.AssignedAddRecordLink.Attributes["RedirectUrl"] += "?Target=" + Assigned.UniqueID + "&DFKA=UserName";
            // The script opens the popup URL in a new 900 by 700 window and returns false, which
            // keeps the browser from submitting the form for that click.
            this.AssignedAddRecordLink.Attributes["onClick"] = "window.open('" + this.AssignedAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            // Server-side handler that sends the browser to the users add page when this button
            // does post back.
            this.AssignedAddRecordLink.Click += new ImageClickEventHandler(this.AssignedAddRecordLink_Click);
            // Delete does not remove the record here; the handler hides the row and queues its id
            // in the parent table control.
            this.BugsSummaryRowDeleteButton.Click += new ImageClickEventHandler(this.BugsSummaryRowDeleteButton_Click);
            // Edit and View both redirect to pages whose URLs carry a {PK} placeholder, so they
            // need a record for this row.
            this.BugsSummaryRowEditButton.Click += new ImageClickEventHandler(this.BugsSummaryRowEditButton_Click);
            // View goes to the read-only show page for the same record as Edit.
            this.BugsSummaryRowViewButton.Click += new ImageClickEventHandler(this.BugsSummaryRowViewButton_Click);
            
            // The appended query names the dropdown to update (its UniqueID) and the display field
            // of the new record; FixedBy, like Assigned and UserId1, is filled from the users
            // table by user name.
            this.FixedByAddRecordLink.Attributes["RedirectUrl"] += "?Target=" + FixedBy.UniqueID + "&DFKA=UserName";
            // Same popup behaviour as the Assigned link, aimed at the FixedBy dropdown.
            this.FixedByAddRecordLink.Attributes["onClick"] = "window.open('" + this.FixedByAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            this.FixedByAddRecordLink.Click += new ImageClickEventHandler(this.FixedByAddRecordLink_Click);
            
            // PriorityLevel matches the column PopulatePriorityIDDropDownList uses both to sort
            // and to label its items.
            this.PriorityIDAddRecordLink.Attributes["RedirectUrl"] += "?Target=" + PriorityID.UniqueID + "&DFKA=PriorityLevel";
            // Same popup behaviour, aimed at the PriorityID dropdown.
            this.PriorityIDAddRecordLink.Attributes["onClick"] = "window.open('" + this.PriorityIDAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            this.PriorityIDAddRecordLink.Click += new ImageClickEventHandler(this.PriorityIDAddRecordLink_Click);
            
            // Status matches the column used to sort and label the StatusID list.
            this.StatusIDAddRecordLink.Attributes["RedirectUrl"] += "?Target=" + StatusID.UniqueID + "&DFKA=Status";
            this.StatusIDAddRecordLink.Attributes["onClick"] = "window.open('" + this.StatusIDAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            this.StatusIDAddRecordLink.Click += new ImageClickEventHandler(this.StatusIDAddRecordLink_Click);
            
            // The task list is labelled and sorted by TaskID itself, so the display field passed
            // here is TaskID too.
            this.TaskIDAddRecordLink.Attributes["RedirectUrl"] += "?Target=" + TaskID.UniqueID + "&DFKA=TaskID";
            this.TaskIDAddRecordLink.Attributes["onClick"] = "window.open('" + this.TaskIDAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            this.TaskIDAddRecordLink.Click += new ImageClickEventHandler(this.TaskIDAddRecordLink_Click);
            
            // TestCaseName matches the column used to sort and label the TestCaseID list.
            this.TestCaseIDAddRecordLink.Attributes["RedirectUrl"] += "?Target=" + TestCaseID.UniqueID + "&DFKA=TestCaseName";
            this.TestCaseIDAddRecordLink.Attributes["onClick"] = "window.open('" + this.TestCaseIDAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            this.TestCaseIDAddRecordLink.Click += new ImageClickEventHandler(this.TestCaseIDAddRecordLink_Click);
            
            // UserId1 is bound to the UserId0 column but, like the other two user lists, displays
            // UserName.
            this.UserId1AddRecordLink.Attributes["RedirectUrl"] += "?Target=" + UserId1.UniqueID + "&DFKA=UserName";
            this.UserId1AddRecordLink.Attributes["onClick"] = "window.open('" + this.UserId1AddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            this.UserId1AddRecordLink.Click += new ImageClickEventHandler(this.UserId1AddRecordLink_Click);
            
            // These handlers fire on postback when a list's posted value differs from its saved
            // selection; each re-inserts a posted value the list no longer contains.
            this.Assigned.SelectedIndexChanged += new EventHandler(this.Assigned_SelectedIndexChanged);
            this.FixedBy.SelectedIndexChanged += new EventHandler(this.FixedBy_SelectedIndexChanged);
            this.PriorityID.SelectedIndexChanged += new EventHandler(this.PriorityID_SelectedIndexChanged);
            this.StatusID.SelectedIndexChanged += new EventHandler(this.StatusID_SelectedIndexChanged);
            this.TaskID.SelectedIndexChanged += new EventHandler(this.TaskID_SelectedIndexChanged);
            this.TestCaseID.SelectedIndexChanged += new EventHandler(this.TestCaseID_SelectedIndexChanged);
            this.UserId1.SelectedIndexChanged += new EventHandler(this.UserId1_SelectedIndexChanged);
        }

        /// <summary>
        /// Attaches the delete confirmation on every load, so the attribute is present whatever
        /// state the button arrived in.
        /// </summary>
        protected virtual void Control_Load(object sender, EventArgs e)
        {
          
            // If the user cancels the confirm dialog the script returns false, the form is not
            // submitted and BugsSummaryRowDeleteButton_Click never runs.
            this.BugsSummaryRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + this.Page.GetResourceValue("DeleteRecordConfirm", "velnelio") + "'));");
        }

        // To customize, override this method in BugsSummaryTableControlRow.
        public virtual void LoadData()
        {
          
            // RecordUniqueId comes from view state, so on a postback this fetches the same row
            // that DataBind recorded on the previous request.
            if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0) {
                // Reloads from the database by the XML key string; SaveData relies on this fresh
                // copy for its checksum test.
                this.DataSource = BaseBugsSummaryTable.GetRecord(this.RecordUniqueId, true);
                return;
            }

            // With no key a blank record is used, and DataBind treats a record whose IsCreated is
            // false as new, filling columns from their defaults.
            this.DataSource = new BugsSummaryRecord();
        }

        // Populate the UI controls using DataSource
        // To customize, override this method in BugsSummaryTableControlRow.
        public override void DataBind()
        {
            // Call the base class's DataBind method.
            base.DataBind();
            // A null DataSource leaves every control, IsNewRecord and RecordUniqueId as they were.
            if (this.DataSource == null)
                return;
				
            // The checksum is captured only when the row holds none, so rebinding does not replace
            // the value taken when the user first saw the row; SaveData sets it back to an empty
            // string after saving so the next bind captures afresh.
            if ((this.DataSource.GetCheckSumValue() != null)) {
                if (this.CheckSum == null || this.CheckSum.Trim().Length == 0) {
                    // GetCheckSumValue is null-checked above before Value is read here.
                    this.CheckSum = this.DataSource.GetCheckSumValue().Value;
                }
            }
            
            // Populate the dropdown lists
            
            if (DataSource.AssignedSpecified)
            {
                // Dropdowns follow three cases: a stored value is preselected; a record not yet
                // created gets the column default; a created record with no value passes null, so
                // no item is forced and the placeholder inserted first ends up selected.
                PopulateAssignedDropDownList(this.DataSource.Assigned.ToString(), 100);
            }
            else if (!this.DataSource.IsCreated)
                PopulateAssignedDropDownList(BaseBugsSummaryTable.Assigned.DefaultValue, 100);
            else
                PopulateAssignedDropDownList(null, 100);
            // Set date picker properties.
            
            this.Date1.Attributes.Add("onfocus", "toggleEnableDisableDateFormatter(this, '" + System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + "');");
            // The culture's ShortDatePattern is lowercased with single quotes stripped, so en-US
            // "M/d/yyyy" becomes "m/d/yyyy"; stripping quotes keeps the pattern from closing the
            // single-quoted script argument early.
            this.Date1.Attributes.Add("onblur", "presubmitDateValidation(this, '" + System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + "');");
            // Populate the UI controls
            
            if (this.DataSource.Date0Specified)
            {
                
                // Format applies the column's own display formatting, so the text box shows the
                // same form the column's Parse expects back in GetUIData.
                string formattedValue = this.DataSource.Format(BugsSummaryTable.Date0);
                // An unset date falls through to the column default, formatted the same way.
                this.Date1.Text = formattedValue;
            }
            else
                this.Date1.Text = BugsSummaryTable.Date0.Format(BugsSummaryTable.Date0.DefaultValue);
            
            // Text fields follow the same rule: stored value if specified, otherwise the column
            // default formatted.
            if (this.DataSource.DescriptionSpecified)
            {
                
                string formattedValue = this.DataSource.Format(BugsSummaryTable.Description);
                this.Description.Text = formattedValue;
            }
            else
                this.Description.Text = BugsSummaryTable.Description.Format(BugsSummaryTable.Description.DefaultValue);
            
            // Environment is bound like Description, from the record or from the column default.
            if (this.DataSource.EnvironmentSpecified)
            {
                
                string formattedValue = this.DataSource.Format(BugsSummaryTable.Environment);
                this.Environment.Text = formattedValue;
            }
            else
                this.Environment.Text = BugsSummaryTable.Environment.Format(BugsSummaryTable.Environment.DefaultValue);
            
            // Same three-case choice as Assigned, against the FixedBy column.
            if (DataSource.FixedBySpecified)
            {
                // The value becomes a string so it can be matched against the list items' string
                // values.
                PopulateFixedByDropDownList(this.DataSource.FixedBy.ToString(), 100);
            }
            else if (!this.DataSource.IsCreated)
                PopulateFixedByDropDownList(BaseBugsSummaryTable.FixedBy.DefaultValue, 100);
            else
                PopulateFixedByDropDownList(null, 100);
            
            // The image control is hidden when the record has no attachment, so no hover script or
            // URL is built in that case.
            if (this.DataSource.ImageAttachmentSpecified)
            {
                // Setup the tooltip for displaying images in this HoverMenu field. 
                this.ImageAttachment.Attributes.Add("OnClick", "gPersist=true;");
                // Moving off the thumbnail closes the popup; clicking sets gPersist, the client
                // flag used by the popup script.
                this.ImageAttachment.Attributes.Add("OnMouseOut", "detailRolloverPopupClose();");
                // The attribute holds script that passes another script string to
                // delayRolloverPopup, so quotes are escaped twice: \\\" in C# becomes \" in the
                // attribute, an escaped quote inside the outer script string. Table, record id and
                // column name are all encrypted by the page.
                this.ImageAttachment.Attributes.Add("OnMouseOver", "SaveMousePosition(event);delayRolloverPopup(\"PageMethods.GetImage(\\\"" + this.Page.Encrypt("BugsSummary") + "\\\", \\\"" + this.Page.Encrypt(this.DataSource.GetID().ToString()) + "\\\", \\\"" + this.Page.Encrypt("ImageAttachment") + "\\\", \\\"Image Attachment\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);");
                
                // The thumbnail URL uses the XML form of the key, while the hover call above uses
                // the id's ToString form.
                this.ImageAttachment.ImageUrl = this.DataSource.FormatImageUrl(BugsSummaryTable.ImageAttachment, Page.Encrypt("BugsSummary"), Page.Encrypt("ImageAttachment"), Page.Encrypt(this.DataSource.GetID().ToXmlString()), 20);
                
                // Visibility is set explicitly on both branches so a previous state is never
                // carried over.
                this.ImageAttachment.Visible = true;
            }
            else
                this.ImageAttachment.Visible = false;
            
            // Note is bound through the editor's Value rather than Text, and its language follows
            // the current UI culture, for example "en-US".
            if (this.DataSource.NoteSpecified)
            {
                // Formatted the same way as the other text fields before handing it to the editor.
                string formattedValue = this.DataSource.Format(BugsSummaryTable.Note);
                this.Note.Value = formattedValue;
                // Both branches set DefaultLanguage; only the order of the two assignments
                // differs.
                this.Note.DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
            }
            else
            {
                this.Note.DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
                this.Note.Value = BugsSummaryTable.Note.Format(BugsSummaryTable.Note.DefaultValue);
            }
            
            // Same three-case choice for the priority lookup.
            if (DataSource.PriorityIDSpecified)
            {
                PopulatePriorityIDDropDownList(this.DataSource.PriorityID.ToString(), 100);
            }
            else if (!this.DataSource.IsCreated)
                PopulatePriorityIDDropDownList(BaseBugsSummaryTable.PriorityID.DefaultValue, 100);
            else
                PopulatePriorityIDDropDownList(null, 100);
            
            // Same three-case choice for the status lookup.
            if (DataSource.StatusIDSpecified)
            {
                PopulateStatusIDDropDownList(this.DataSource.StatusID.ToString(), 100);
            }
            else if (!this.DataSource.IsCreated)
                PopulateStatusIDDropDownList(BaseBugsSummaryTable.StatusID.DefaultValue, 100);
            else
                PopulateStatusIDDropDownList(null, 100);
            
            // StepsToReproduce follows the text-field rule.
            if (this.DataSource.StepsToReproduceSpecified)
            {
                
                string formattedValue = this.DataSource.Format(BugsSummaryTable.StepsToReproduce);
                this.StepsToReproduce.Text = formattedValue;
            }
            else
                this.StepsToReproduce.Text = BugsSummaryTable.StepsToReproduce.Format(BugsSummaryTable.StepsToReproduce.DefaultValue);
            
            // Same three-case choice for the task lookup.
            if (DataSource.TaskIDSpecified)
            {
                PopulateTaskIDDropDownList(this.DataSource.TaskID.ToString(), 100);
            }
            else if (!this.DataSource.IsCreated)
                PopulateTaskIDDropDownList(BaseBugsSummaryTable.TaskID.DefaultValue, 100);
            else
                PopulateTaskIDDropDownList(null, 100);
            
            // Same three-case choice for the test case lookup.
            if (DataSource.TestCaseIDSpecified)
            {
                PopulateTestCaseIDDropDownList(this.DataSource.TestCaseID.ToString(), 100);
            }
            else if (!this.DataSource.IsCreated)
                PopulateTestCaseIDDropDownList(BaseBugsSummaryTable.TestCaseID.DefaultValue, 100);
            else
                PopulateTestCaseIDDropDownList(null, 100);
            
            // The UserId1 control is bound to the UserId0 column; the mismatch in names is
            // consistent across bind, parse and the change handler.
            if (DataSource.UserId0Specified)
            {
                PopulateUserId1DropDownList(this.DataSource.UserId0.ToString(), 100);
            }
            else if (!this.DataSource.IsCreated)
                PopulateUserId1DropDownList(BaseBugsSummaryTable.UserId0.DefaultValue, 100);
            else
                PopulateUserId1DropDownList(null, 100);
            
            // IsNewRecord is recomputed on each bind: true by default, false once the record
            // exists in the database.
            this.IsNewRecord = true;
            if (this.DataSource.IsCreated) {
                this.IsNewRecord = false;

                // Storing the key in view state is what lets LoadData find this record on the next
                // postback without holding the record itself.
                this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }
        }
    

        //  To customize, override this method in BugsSummaryTableControlRow.
        public virtual void SaveData()
        {
            // 1. Load the existing record from the database. Since we save the entire record, this ensures 
            // that fields that are not displayed also properly initialized.
            this.LoadData();
			
            // The checksum logic checks to see if another user changed the contents of this row since
            // the time we queried them, and throws up a concurrency violation exception if so.
      
            if ((this.DataSource.GetCheckSumValue() != null) && 
                this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value) {
                // The reload above gives the current database checksum; if it differs from the one
                // captured when the row was shown, the save stops here, before Validate and
                // GetUIData touch the record.
                throw (new Exception(this.Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio")));
            }
            
      
            // 2. Validate the data.  Override in BugsSummaryTableControlRow to add custom validation.
            this.Validate();
			
            // 3. Set the values in the record with data from UI controls.  Override in BugsSummaryTableControlRow to set additional fields.
            this.GetUIData();

            // 4. Save in the database.
            // We should not save the record if the data did not change. This
            // will save a database hit and avoid triggering any database triggers.
            if (this.DataSource.IsAnyValueChanged) {
                // Save record to database but do not commit.
                // Auto generated ids are available after saving for use by related records.
                this.DataSource.Save();
                ((BugsSummaryTableControl)MiscUtils.GetParentControlObject(this, "BugsSummaryTableControl")).DataChanged = true;
                ((BugsSummaryTableControl)MiscUtils.GetParentControlObject(this, "BugsSummaryTableControl")).ResetData = true;
            }  
            // Update ui-related variables in the row.
            this.DataChanged = true;
            // Setting both flags makes Control_PreRender reload and rebind this row even if no
            // value changed.
            this.ResetData = true;
            
            // 5. Clear the checksum.
            this.CheckSum = "";
        }

        //  To customize, override this method in BugsSummaryTableControlRow.
        public virtual void GetUIData()
        {

            
            
      
            // GetValueSelectedPageRequest gives the dropdown's posted value, which Parse converts
            // into the Assigned column's type on the record.
            this.DataSource.Parse((string)(MiscUtils.GetValueSelectedPageRequest(this.Assigned)), BugsSummaryTable.Assigned);
        
      
            // Date1 text is parsed with the Date0 column's rules, the same column used to format
            // it in DataBind.
            this.DataSource.Parse(this.Date1.Text, BugsSummaryTable.Date0);
        
      
            // Each Parse writes into DataSource, so after this method IsAnyValueChanged reflects
            // the user's edits against the freshly loaded record.
            this.DataSource.Parse(this.Description.Text, BugsSummaryTable.Description);
        
      
            // Environment text goes back into its column unchanged by this code.
            this.DataSource.Parse(this.Environment.Text, BugsSummaryTable.Environment);
        
      
            // FixedBy is read from the posted request, like every dropdown here.
            this.DataSource.Parse((string)(MiscUtils.GetValueSelectedPageRequest(this.FixedBy)), BugsSummaryTable.FixedBy);
        
      
            // The editor's Value holds the note as edited.
            this.DataSource.Parse(this.Note.Value, BugsSummaryTable.Note);
        
      
            // Posted priority value parsed into the PriorityID column.
            this.DataSource.Parse((string)(MiscUtils.GetValueSelectedPageRequest(this.PriorityID)), BugsSummaryTable.PriorityID);
        
      
            // Posted status value parsed into the StatusID column.
            this.DataSource.Parse((string)(MiscUtils.GetValueSelectedPageRequest(this.StatusID)), BugsSummaryTable.StatusID);
        
      
            // StepsToReproduce text parsed back into its column.
            this.DataSource.Parse(this.StepsToReproduce.Text, BugsSummaryTable.StepsToReproduce);
        
      
            // Posted task value parsed into the TaskID column.
            this.DataSource.Parse((string)(MiscUtils.GetValueSelectedPageRequest(this.TaskID)), BugsSummaryTable.TaskID);
        
      
            // Posted test case value parsed into the TestCaseID column.
            this.DataSource.Parse((string)(MiscUtils.GetValueSelectedPageRequest(this.TestCaseID)), BugsSummaryTable.TestCaseID);
        
      
            // UserId1's posted value goes into UserId0, matching the column bound in DataBind.
            this.DataSource.Parse((string)(MiscUtils.GetValueSelectedPageRequest(this.UserId1)), BugsSummaryTable.UserId0);
        

        }

        // Create a where clause for the filter on the DataSource selection.
        // To customize, override this method in BugsSummaryTableControlRow.
        public virtual WhereClause CreateWhereClause()
        {
          
            // Null means this row adds no filter of its own; overrides can return a clause.
            return null;
        }
    
        // Validate shoud be overridden in BugsSummaryTableControlRow to provide custom field and
        // row level valdiation as needed for this row of data.  This vaildation is 
        // called before the data is saved to the database.
        public virtual void Validate()
        {
        }
        
        // To customize, override this method in BugsSummaryTableControlRow.
        public virtual void Delete()
        {
          
            // A new row has no database record, so there is nothing to remove and the parent flags
            // stay untouched.
            if (this.IsNewRecord)
                return;

            // The key is rebuilt from the XML string DataBind stored in view state.
            KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
            // Deletion happens immediately; the parent is then flagged to requery and redraw its
            // rows.
            BaseBugsSummaryTable.DeleteRecord(pk);
            ((BugsSummaryTableControl)MiscUtils.GetParentControlObject(this, "BugsSummaryTableControl")).DataChanged = true;
            ((BugsSummaryTableControl)MiscUtils.GetParentControlObject(this, "BugsSummaryTableControl")).ResetData = true;
        }

        // This event handler is used in case the row is a data-bound row
        // in a datagrid or other bound control. It sets the properties of
        // controls in the row by calling the DataBind() method.
        // If you do not want this behaviour in your application, override
        // this event handler and eliminate the code or make your own changes
        // to the event handler.
    
        private void Control_PreRender(object sender, System.EventArgs e)
        {
            // Reloading runs inside a transaction that is always ended in the finally block,
            // including when the early return below is taken.
            try
            {
                // Opened before the skip test so the finally block always has a transaction to
                // end.
                DbUtils.StartTransaction();
      
                // After an error the row keeps the user's posted input instead of reloading;
                // otherwise a plain postback with neither flag set also skips the reload, so only
                // a page refresh or a flagged change triggers it.
                if (this.Page.ErrorOnPage || (!this.Page.IsPageRefresh && this.DataChanged == false && this.ResetData == false))
                    return;
          
                // LoadData must come first because DataSource is not kept between requests and
                // DataBind reads from it.
                this.LoadData();
                // Rebinding here also refreshes the checksum and RecordUniqueId when they were
                // cleared.
                this.DataBind();
      
            }
            catch (Exception ex)
            {
                // Failures become a browser alert under a fixed key rather than an error page.
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                // Runs on every exit path: return, success or caught exception.
                DbUtils.EndTransaction();
            }
        }
    
        /// <summary>
        /// Restores the values that SaveViewState wrote; base state must load first or ViewState
        /// would not yet hold them.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
          // Populates ViewState from the saved state, including RecordUniqueId, which lives there
          // directly.
          base.LoadViewState(savedState);
          // SaveViewState writes IsNewRecord with bool.ToString, giving "True" or "False", which
          // Boolean.Parse accepts.
          String isNewRecord = (String)ViewState["IsNewRecord"];
          if (isNewRecord != null && isNewRecord.Length > 0)
            this.IsNewRecord = Boolean.Parse(isNewRecord);
          // An empty stored checksum is ignored, so the field keeps whatever value it already had.
          String myCheckSum = (String)ViewState["CheckSum"];
          if (myCheckSum != null && myCheckSum.Length > 0)
            this.CheckSum = myCheckSum;
        }

        /// <summary>
        /// Writes the two values into ViewState before calling the base, so they are included in
        /// the state it returns.
        /// </summary>
        protected override object SaveViewState()
        {
          ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
          // CheckSum may be null or empty here; LoadViewState skips both on the way back.
          ViewState["CheckSum"] = this.CheckSum;
          return base.SaveViewState();
        }
        
        /// To customize, override this method in BugsSummaryTableControlRow.
        public virtual WhereClause CreateWhereClause_AssignedDropDownList()
        {
          
            // An empty clause places no condition on the users query; overrides can narrow the
            // list.
            WhereClause wc= new WhereClause();
            return wc;
        }
        

        // Fill the Assigned list.
        // To customize, override this method in BugsSummaryTableControlRow.
        protected virtual void PopulateAssignedDropDownList(string selectedValue, int maxItems)
        {
            // Setup the WHERE clause.
            WhereClause wc = CreateWhereClause_AssignedDropDownList();
      
            // Sorting rules are set on this OrderBy before it is passed to GetRecords below.
            OrderBy orderBy = new OrderBy(false, true);
  
            // Users appear in ascending user name order.
            orderBy.Add(BaseUsersTable.UserName0, OrderByItem.OrderDir.Asc);
  
            // Cleared before refilling, so repeated binds do not duplicate items.
            Assigned.Items.Clear();

            // maxItems is passed to GetRecords to bound the query; DataBind always passes 100.
            foreach (UsersRecord itemValue in BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
            {
                // Create the item and add to the list.
                string cvalue = null;
                string fvalue = null;
                // A user without an id yields an item built from two nulls, which the list shows
                // as empty text and value.
                if (itemValue.UserId0Specified) {
              
                    // The id is the item value, matching the string DataBind passes as
                    // selectedValue.
                    cvalue = itemValue.UserId0.ToString();
                    // The formatted user name is the visible text.
                    fvalue = itemValue.Format(BaseUsersTable.UserName0);
                }
                // Items are added in query order, after the Clear above.
                ListItem item = new ListItem(fvalue, cvalue);
                Assigned.Items.Add(item);
            }

            // If the value matches no item, neither raw nor in the column's formatted form, it is
            // inserted at the top and selected, so a current value outside the loaded users still
            // shows. For example a stored id 57 absent from the list becomes an item with value
            // "57" and text Format("57").
            if (selectedValue != null && selectedValue.Length > 0 && 
                !MiscUtils.SetSelectedValue(Assigned, selectedValue) &&
                !MiscUtils.SetSelectedValue(Assigned, BugsSummaryTable.Assigned.Format(selectedValue)))
            {
                // The column formatter gives the best text available without the user record.
                string fvalue = BugsSummaryTable.Assigned.Format(selectedValue);

                ListItem item = new ListItem(fvalue, selectedValue);
                item.Selected = true;
                // Inserted before the placeholder line below, so that placeholder ends up above
                // it.
                Assigned.Items.Insert(0, item);
            }
            // Inserted last at index 0, so the final order is the placeholder, then any forced
            // item, then the loaded users.
            Assigned.Items.Insert(0, new ListItem(this.Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
        }
        
        /// To customize, override this method in BugsSummaryTableControlRow.
        public virtual WhereClause CreateWhereClause_FixedByDropDownList()
        {
          
            // No condition on the users query for FixedBy unless overridden.
            WhereClause wc= new WhereClause();
            return wc;
        }
        

        // Fill the FixedBy list.
        // To customize, override this method in BugsSummaryTableControlRow.
        protected virtual void PopulateFixedByDropDownList(string selectedValue, int maxItems)
        {
            // Setup the WHERE clause.
            WhereClause wc = CreateWhereClause_FixedByDropDownList();
      
            // Same ordering setup as the Assigned list.
            OrderBy orderBy = new OrderBy(false, true);
  
            // Users listed by name, ascending.
            orderBy.Add(BaseUsersTable.UserName0, OrderByItem.OrderDir.Asc);
  
            // Emptied before refilling.
            FixedBy.Items.Clear();

            // Same query and limit as the Assigned list, with the FixedBy where clause.
            foreach (UsersRecord itemValue in BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
            {
                // Create the item and add to the list.
                string cvalue = null;
                string fvalue = null;
                // Users without an id give empty items here too.
                if (itemValue.UserId0Specified) {
              
                    // The value is the user id as a string.
                    cvalue = itemValue.UserId0.ToString();
                    // The visible text is the formatted user name.
                    fvalue = itemValue.Format(BaseUsersTable.UserName0);
                }
                // Added in query order.
                ListItem item = new ListItem(fvalue, cvalue);
                FixedBy.Items.Add(item);
            }

            // Forces the stored FixedBy value into the list when no item matches it.
            if (selectedValue != null && selectedValue.Length > 0 && 
                !MiscUtils.SetSelectedValue(FixedBy, selectedValue) &&
                !MiscUtils.SetSelectedValue(FixedBy, BugsSummaryTable.FixedBy.Format(selectedValue)))
            {
                // Text comes from the FixedBy column formatter.
                string fvalue = BugsSummaryTable.FixedBy.Format(selectedValue);

                // Value is the raw selected value so GetUIData parses it back unchanged.
                ListItem item = new ListItem(fvalue, selectedValue);
                item.Selected = true;
                // Placed at the top before the placeholder is added.
                FixedBy.Items.Insert(0, item);
            }
            // Placeholder always sits at index 0 with the value "--PLEASE_SELECT--".
            FixedBy.Items.Insert(0, new ListItem(this.Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
        }
        
                /// To customize, override this method in BugsSummaryTableControlRow.
        public virtual WhereClause CreateWhereClause_PriorityIDDropDownList()
        {
          
            // No condition on the priority query unless overridden.
            WhereClause wc= new WhereClause();
            return wc;
        }
        

        // Fill the PriorityID list.
        // To customize, override this method in BugsSummaryTableControlRow.
        protected virtual void PopulatePriorityIDDropDownList(string selectedValue, int maxItems)
        {
            // Setup the WHERE clause.
            WhereClause wc = CreateWhereClause_PriorityIDDropDownList();
      
            // Same ordering setup as the other lists.
            OrderBy orderBy = new OrderBy(false, true);
  
            // Priority levels listed ascending by their PriorityLevel text.
            orderBy.Add(BasePriorityLevelTable.PriorityLevel, OrderByItem.OrderDir.Asc);
  
            // Emptied before refilling.
            PriorityID.Items.Clear();

            // Priority levels come from their own table, limited by maxItems.
            foreach (PriorityLevelRecord itemValue in BasePriorityLevelTable.GetRecords(wc, orderBy, 0, maxItems))
            {
                // Create the item and add to the list.
                string cvalue = null;
                string fvalue = null;
                // Only levels with an id become selectable values.
                if (itemValue.PriorityIDSpecified) {
              
                    // Value is the priority id.
                    cvalue = itemValue.PriorityID.ToString();
                    // Text is the formatted PriorityLevel.
                    fvalue = itemValue.Format(BasePriorityLevelTable.PriorityLevel);
                }
                // Added in query order.
                ListItem item = new ListItem(fvalue, cvalue);
                PriorityID.Items.Add(item);
            }

            // Forces an unmatched stored priority into the list.
            if (selectedValue != null && selectedValue.Length > 0 && 
                !MiscUtils.SetSelectedValue(PriorityID, selectedValue) &&
                !MiscUtils.SetSelectedValue(PriorityID, BugsSummaryTable.PriorityID.Format(selectedValue)))
            {
                // Text comes from the PriorityID column formatter.
                string fvalue = BugsSummaryTable.PriorityID.Format(selectedValue);

                // Value kept raw.
                ListItem item = new ListItem(fvalue, selectedValue);
                item.Selected = true;
                // Placed at the top.
                PriorityID.Items.Insert(0, item);
            }
            // Placeholder added above everything.
            PriorityID.Items.Insert(0, new ListItem(this.Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
        }
        
                /// To customize, override this method in BugsSummaryTableControlRow.
        public virtual WhereClause CreateWhereClause_StatusIDDropDownList()
        {
          
            // No condition on the status query unless overridden.
            WhereClause wc= new WhereClause();
            return wc;
        }
        

        // Fill the StatusID list.
        // To customize, override this method in BugsSummaryTableControlRow.
        protected virtual void PopulateStatusIDDropDownList(string selectedValue, int maxItems)
        {
            // Setup the WHERE clause.
            WhereClause wc = CreateWhereClause_StatusIDDropDownList();
      
            // Same ordering setup.
            OrderBy orderBy = new OrderBy(false, true);
  
            // Statuses listed ascending by their Status text.
            orderBy.Add(BaseStatusTable.Status, OrderByItem.OrderDir.Asc);
  
            // Emptied before refilling.
            StatusID.Items.Clear();

            // Statuses come from their own table, limited by maxItems.
            foreach (StatusRecord itemValue in BaseStatusTable.GetRecords(wc, orderBy, 0, maxItems))
            {
                // Create the item and add to the list.
                string cvalue = null;
                string fvalue = null;
                // Only statuses with an id become selectable values.
                if (itemValue.StatusIDSpecified) {
              
                    // Value is the status id.
                    cvalue = itemValue.StatusID.ToString();
                    // Text is the formatted Status.
                    fvalue = itemValue.Format(BaseStatusTable.Status);
                }
                // Added in query order.
                ListItem item = new ListItem(fvalue, cvalue);
                StatusID.Items.Add(item);
            }

            // Forces an unmatched stored status into the list.
            if (selectedValue != null && selectedValue.Length > 0 && 
                !MiscUtils.SetSelectedValue(StatusID, selectedValue) &&
                !MiscUtils.SetSelectedValue(StatusID, BugsSummaryTable.StatusID.Format(selectedValue)))
            {
                // Text from the StatusID column formatter.
                string fvalue = BugsSummaryTable.StatusID.Format(selectedValue);

                // Value kept raw.
                ListItem item = new ListItem(fvalue, selectedValue);
                item.Selected = true;
                // Placed at the top.
                StatusID.Items.Insert(0, item);
            }
            // Placeholder added above everything.
            StatusID.Items.Insert(0, new ListItem(this.Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
        }
        
                /// To customize, override this method in BugsSummaryTableControlRow.
        public virtual WhereClause CreateWhereClause_TaskIDDropDownList()
        {
          
            // No condition on the task query unless overridden.
            WhereClause wc= new WhereClause();
            return wc;
        }
        

        // Fill the TaskID list.
        // To customize, override this method in BugsSummaryTableControlRow.
        protected virtual void PopulateTaskIDDropDownList(string selectedValue, int maxItems)
        {
            // Setup the WHERE clause.
            WhereClause wc = CreateWhereClause_TaskIDDropDownList();
      
            // Same ordering setup.
            OrderBy orderBy = new OrderBy(false, true);
  
            // Tasks have no separate label column here: they are sorted by TaskID.
            orderBy.Add(BaseTaskTable.TaskID, OrderByItem.OrderDir.Asc);
  
            // Emptied before refilling.
            TaskID.Items.Clear();

            // Tasks come from their own table, limited by maxItems.
            foreach (TaskRecord itemValue in BaseTaskTable.GetRecords(wc, orderBy, 0, maxItems))
            {
                // Create the item and add to the list.
                string cvalue = null;
                string fvalue = null;
                // Only tasks with an id become selectable values.
                if (itemValue.TaskIDSpecified) {
              
                    // Value is the task id.
                    cvalue = itemValue.TaskID.ToString();
                    // Text is the same TaskID, formatted by the task table's column.
                    fvalue = itemValue.Format(BaseTaskTable.TaskID);
                }
                // Added in query order.
                ListItem item = new ListItem(fvalue, cvalue);
                TaskID.Items.Add(item);
            }

            // Forces an unmatched stored task into the list.
            if (selectedValue != null && selectedValue.Length > 0 && 
                !MiscUtils.SetSelectedValue(TaskID, selectedValue) &&
                !MiscUtils.SetSelectedValue(TaskID, BugsSummaryTable.TaskID.Format(selectedValue)))
            {
                // Text from the TaskID column formatter of the bugs summary table.
                string fvalue = BugsSummaryTable.TaskID.Format(selectedValue);

                // Value kept raw.
                ListItem item = new ListItem(fvalue, selectedValue);
                item.Selected = true;
                // Placed at the top.
                TaskID.Items.Insert(0, item);
            }
            // Placeholder added above everything.
            TaskID.Items.Insert(0, new ListItem(this.Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
        }
        
                /// To customize, override this method in BugsSummaryTableControlRow.
        public virtual WhereClause CreateWhereClause_TestCaseIDDropDownList()
        {
          
            // No condition on the test case query unless overridden.
            WhereClause wc= new WhereClause();
            return wc;
        }
        

        // Fill the TestCaseID list.
        // To customize, override this method in BugsSummaryTableControlRow.
        protected virtual void PopulateTestCaseIDDropDownList(string selectedValue, int maxItems)
        {
            // Setup the WHERE clause.
            WhereClause wc = CreateWhereClause_TestCaseIDDropDownList();
      
            // Same ordering setup.
            OrderBy orderBy = new OrderBy(false, true);
  
            // Test cases listed ascending by name.
            orderBy.Add(BaseTestCasesTable.TestCaseName, OrderByItem.OrderDir.Asc);
  
            // Emptied before refilling.
            TestCaseID.Items.Clear();

            // Test cases come from their own table, limited by maxItems.
            foreach (TestCasesRecord itemValue in BaseTestCasesTable.GetRecords(wc, orderBy, 0, maxItems))
            {
                // Create the item and add to the list.
                string cvalue = null;
                string fvalue = null;
                // Only test cases with an id become selectable values.
                if (itemValue.TestCaseIDSpecified) {
              
                    // Value is the test case id.
                    cvalue = itemValue.TestCaseID.ToString();
                    // Text is the formatted TestCaseName.
                    fvalue = itemValue.Format(BaseTestCasesTable.TestCaseName);
                }
                // Added in query order.
                ListItem item = new ListItem(fvalue, cvalue);
                TestCaseID.Items.Add(item);
            }

            // Forces an unmatched stored test case into the list.
            if (selectedValue != null && selectedValue.Length > 0 && 
                !MiscUtils.SetSelectedValue(TestCaseID, selectedValue) &&
                !MiscUtils.SetSelectedValue(TestCaseID, BugsSummaryTable.TestCaseID.Format(selectedValue)))
            {
                // Text from the TestCaseID column formatter.
                string fvalue = BugsSummaryTable.TestCaseID.Format(selectedValue);

                // Value kept raw.
                ListItem item = new ListItem(fvalue, selectedValue);
                item.Selected = true;
                // Placed at the top.
                TestCaseID.Items.Insert(0, item);
            }
            // Placeholder added above everything.
            TestCaseID.Items.Insert(0, new ListItem(this.Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
        }
        
        /// To customize, override this method in BugsSummaryTableControlRow.
        public virtual WhereClause CreateWhereClause_UserId1DropDownList()
        {
          
            // No condition on the users query for UserId1 unless overridden.
            WhereClause wc= new WhereClause();
            return wc;
        }
        

        // Fill the UserId1 list.
        // To customize, override this method in BugsSummaryTableControlRow.
        protected virtual void PopulateUserId1DropDownList(string selectedValue, int maxItems)
        {
            // Setup the WHERE clause.
            WhereClause wc = CreateWhereClause_UserId1DropDownList();
      
            // Same ordering setup.
            OrderBy orderBy = new OrderBy(false, true);
  
            // Users listed by name, ascending, as in the other two user lists.
            orderBy.Add(BaseUsersTable.UserName0, OrderByItem.OrderDir.Asc);
  
            // Emptied before refilling.
            UserId1.Items.Clear();

            // Same users query as Assigned and FixedBy, with this list's where clause.
            foreach (UsersRecord itemValue in BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
            {
                // Create the item and add to the list.
                string cvalue = null;
                string fvalue = null;
                // Users without an id give empty items.
                if (itemValue.UserId0Specified) {
              
                    // Value is the user id.
                    cvalue = itemValue.UserId0.ToString();
                    // Text is the formatted user name.
                    fvalue = itemValue.Format(BaseUsersTable.UserName0);
                }
                // Added in query order.
                ListItem item = new ListItem(fvalue, cvalue);
                UserId1.Items.Add(item);
            }

            // The fallback is formatted with UserId0, the column this list is bound to.
            if (selectedValue != null && selectedValue.Length > 0 && 
                !MiscUtils.SetSelectedValue(UserId1, selectedValue) &&
                !MiscUtils.SetSelectedValue(UserId1, BugsSummaryTable.UserId0.Format(selectedValue)))
            {
                // Text from the UserId0 column formatter.
                string fvalue = BugsSummaryTable.UserId0.Format(selectedValue);

                // Value kept raw.
                ListItem item = new ListItem(fvalue, selectedValue);
                item.Selected = true;
                // Placed at the top.
                UserId1.Items.Insert(0, item);
            }
            // Placeholder added above everything.
            UserId1.Items.Insert(0, new ListItem(this.Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
        }
        
    
    /// <summary>
    /// Sends the browser to the users add page; the row's and the page's ModifyRedirectUrl both run
    /// inside a transaction before the redirect.
    /// </summary>
    public virtual void AssignedAddRecordLink_Click(object sender, ImageClickEventArgs args)
    {
            
            // The URL has no {..} placeholder, so ModifyRedirectUrl does not require a record for
            // this row.
            string url = "../Users/AddUsersPage.aspx";
            string argument = null;
            bool shouldTransfer;
            shouldTransfer = true;
            try
            {
                // Opened so the URL rewriting, which may read the record, runs inside a
                // transaction.
                DbUtils.StartTransaction();
      
                // The row adjusts the URL with its own record first, then the page adjusts the
                // result.
                url = this.ModifyRedirectUrl(url, "", false);
                url = this.Page.ModifyRedirectUrl(url, "", false);
                // Commit happens before the redirect, because the redirect ends the response.
                this.Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                // On failure the transaction is rolled back and the redirect is cancelled.
                this.Page.RollBackTransaction(sender);
                shouldTransfer = false;
                // ErrorOnPage makes Control_PreRender skip reloading, so the row keeps the user's
                // input.
                this.Page.ErrorOnPage = true;
                
                    // The exception text is shown as a browser alert.
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                // Ends the transaction whether the commit or the rollback ran.
                DbUtils.EndTransaction();
            }
            
            if (shouldTransfer) {
                // Sets the page's ShouldSaveControlsToSession flag before leaving the page.
                this.Page.ShouldSaveControlsToSession = true;
                // Response.Redirect with one argument ends the current response, so the return
                // after it is not reached in normal flow.
                this.Page.Response.Redirect(url);
                return;
            }
            if (argument != null && shouldTransfer == false) {
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.CloseWindow(true);
            }
    }
    

    
    
    /// <summary>
    /// Removes the row from view and queues its record for deletion by the parent table control;
    /// the record itself is not deleted here.
    /// </summary>
    public virtual void BugsSummaryRowDeleteButton_Click(object sender, ImageClickEventArgs args)
    {
            
            try
            {
                // Transaction opened for parity with the other handlers; it is ended in finally.
                DbUtils.StartTransaction();
      
                // A page refresh is ignored so the same row is not queued twice.
                if (!this.Page.IsPageRefresh) {
                    // Finds the table control this row lives in.
                    BugsSummaryTableControl tc = ((BugsSummaryTableControl)MiscUtils.GetParentControlObject(this, "BugsSummaryTableControl"));
          
                    if (tc != null) {
                        // New rows have no record to delete, so they are only hidden.
                        if (!this.IsNewRecord) {
                            // The cast requires this row to be an instance of the derived
                            // BugsSummaryTableControlRow.
                            tc.AddToDeletedRecordIds((BugsSummaryTableControlRow) this);
                        }
                        
                        // Hiding the row removes it from the rendered grid at once, before the
                        // parent acts on its queue.
                        this.Visible = false;
                    }
                }
                
                // Commits whatever the branch above did.
                this.Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                // On failure the rollback runs and ErrorOnPage stops the PreRender reload.
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;
                
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                // Always ends the transaction.
                DbUtils.EndTransaction();
            }
    }
    

    
    
    /// <summary>
    /// Opens the edit page for this row's record.
    /// </summary>
    public virtual void BugsSummaryRowEditButton_Click(object sender, ImageClickEventArgs args)
    {
            
            // {PK} is a placeholder, so ModifyRedirectUrl needs this row's record; if none can be
            // found it throws, the catch below shows the message and no redirect happens.
            string url = "../BugsSummary/EditBugsSummaryPage.aspx?BugsSummary={PK}";
            string argument = null;
            bool shouldTransfer;
            shouldTransfer = true;
            try
            {
                // Transaction covers the record lookup done by ModifyRedirectUrl.
                DbUtils.StartTransaction();
      
                // The row substitutes its record into the URL first.
                url = this.ModifyRedirectUrl(url, "", false);
                // The page then applies its own changes to the URL.
                url = this.Page.ModifyRedirectUrl(url, "", false);
                // Committed before redirecting.
                this.Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                // Rollback and cancelled redirect on failure.
                this.Page.RollBackTransaction(sender);
                shouldTransfer = false;
                // Prevents PreRender from rebinding over the user's input.
                this.Page.ErrorOnPage = true;
                
                    // Failure shown as an alert.
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                // Always ends the transaction.
                DbUtils.EndTransaction();
            }
            
            if (shouldTransfer) {
                // Page flag set before leaving.
                this.Page.ShouldSaveControlsToSession = true;
                // Navigates to the edit page with the key filled in.
                this.Page.Response.Redirect(url);
                return;
            }
            if (argument != null && shouldTransfer == false) {
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.CloseWindow(true);
            }
    }
    

    
    
    /// <summary>
    /// Opens the read-only show page for this row's record, with the same flow as the edit button.
    /// </summary>
    public virtual void BugsSummaryRowViewButton_Click(object sender, ImageClickEventArgs args)
    {
            
            // Same {PK} placeholder rule as the edit URL.
            string url = "../BugsSummary/ShowBugsSummaryPage.aspx?BugsSummary={PK}";
            string argument = null;
            bool shouldTransfer;
            shouldTransfer = true;
            try
            {
                // Transaction covers the record lookup.
                DbUtils.StartTransaction();
      
                // Row rewrites the URL first.
                url = this.ModifyRedirectUrl(url, "", false);
                // Page rewrites it next.
                url = this.Page.ModifyRedirectUrl(url, "", false);
                // Committed before redirecting.
                this.Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                // Rollback and cancelled redirect on failure.
                this.Page.RollBackTransaction(sender);
                shouldTransfer = false;
                // Prevents the PreRender rebind.
                this.Page.ErrorOnPage = true;
                
                    // Failure shown as an alert.
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                // Always ends the transaction.
                DbUtils.EndTransaction();
            }
            
            if (shouldTransfer) {
                // Page flag set before leaving.
                this.Page.ShouldSaveControlsToSession = true;
                // Navigates to the show page.
                this.Page.Response.Redirect(url);
                return;
            }
            if (argument != null && shouldTransfer == false) {
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.CloseWindow(true);
            }
    }
    

    
    
    /// <summary>
    /// Sends the browser to the users add page, same flow as AssignedAddRecordLink_Click.
    /// </summary>
    public virtual void FixedByAddRecordLink_Click(object sender, ImageClickEventArgs args)
    {
            
            // No placeholder, so no record is required.
            string url = "../Users/AddUsersPage.aspx";
            string argument = null;
            bool shouldTransfer;
            shouldTransfer = true;
            try
            {
                // Transaction around URL rewriting.
                DbUtils.StartTransaction();
      
                url = this.ModifyRedirectUrl(url, "", false);
                url = this.Page.ModifyRedirectUrl(url, "", false);
                // Committed before redirecting.
                this.Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                // Rollback and cancelled redirect on failure.
                this.Page.RollBackTransaction(sender);
                shouldTransfer = false;
                this.Page.ErrorOnPage = true;
                
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                // Always ends the transaction.
                DbUtils.EndTransaction();
            }
            
            if (shouldTransfer) {
                this.Page.ShouldSaveControlsToSession = true;
                // Navigates to the users add page.
                this.Page.Response.Redirect(url);
                return;
            }
            if (argument != null && shouldTransfer == false) {
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.CloseWindow(true);
            }
    }
    

    
    
    /// <summary>
    /// Sends the browser to the priority level add page.
    /// </summary>
    public virtual void PriorityIDAddRecordLink_Click(object sender, ImageClickEventArgs args)
    {
            
            // No placeholder, so no record is required.
            string url = "../PriorityLevel/AddPriorityLevelPage.aspx";
            string argument = null;
            bool shouldTransfer;
            shouldTransfer = true;
            try
            {
                // Transaction around URL rewriting.
                DbUtils.StartTransaction();
      
                url = this.ModifyRedirectUrl(url, "", false);
                url = this.Page.ModifyRedirectUrl(url, "", false);
                // Committed before redirecting.
                this.Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                // Rollback and cancelled redirect on failure.
                this.Page.RollBackTransaction(sender);
                shouldTransfer = false;
                this.Page.ErrorOnPage = true;
                
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                // Always ends the transaction.
                DbUtils.EndTransaction();
            }
            
            if (shouldTransfer) {
                this.Page.ShouldSaveControlsToSession = true;
                // Navigates to the priority level add page.
                this.Page.Response.Redirect(url);
                return;
            }
            if (argument != null && shouldTransfer == false) {
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.CloseWindow(true);
            }
    }
    

    
    
    /// <summary>
    /// Sends the browser to the status add page.
    /// </summary>
    public virtual void StatusIDAddRecordLink_Click(object sender, ImageClickEventArgs args)
    {
            
            // No placeholder, so no record is required.
            string url = "../Status/AddStatusPage.aspx";
            string argument = null;
            bool shouldTransfer;
            shouldTransfer = true;
            try
            {
                // Transaction around URL rewriting.
                DbUtils.StartTransaction();
      
                url = this.ModifyRedirectUrl(url, "", false);
                url = this.Page.ModifyRedirectUrl(url, "", false);
                // Committed before redirecting.
                this.Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                // Rollback and cancelled redirect on failure.
                this.Page.RollBackTransaction(sender);
                shouldTransfer = false;
                this.Page.ErrorOnPage = true;
                
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                // Always ends the transaction.
                DbUtils.EndTransaction();
            }
            
            if (shouldTransfer) {
                this.Page.ShouldSaveControlsToSession = true;
                // Navigates to the status add page.
                this.Page.Response.Redirect(url);
                return;
            }
            if (argument != null && shouldTransfer == false) {
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.CloseWindow(true);
            }
    }
    

    
    
    /// <summary>
    /// Sends the browser to the task add page.
    /// </summary>
    public virtual void TaskIDAddRecordLink_Click(object sender, ImageClickEventArgs args)
    {
            
            // No placeholder, so no record is required.
            string url = "../Task/AddTaskPage.aspx";
            string argument = null;
            bool shouldTransfer;
            shouldTransfer = true;
            try
            {
                // Transaction around URL rewriting.
                DbUtils.StartTransaction();
      
                url = this.ModifyRedirectUrl(url, "", false);
                url = this.Page.ModifyRedirectUrl(url, "", false);
                // Committed before redirecting.
                this.Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                // Rollback and cancelled redirect on failure.
                this.Page.RollBackTransaction(sender);
                shouldTransfer = false;
                this.Page.ErrorOnPage = true;
                
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                // Always ends the transaction.
                DbUtils.EndTransaction();
            }
            
            if (shouldTransfer) {
                this.Page.ShouldSaveControlsToSession = true;
                // Navigates to the task add page.
                this.Page.Response.Redirect(url);
                return;
            }
            if (argument != null && shouldTransfer == false) {
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.CloseWindow(true);
            }
    }
    

    
    
    /// <summary>
    /// Sends the browser to the test case add page.
    /// </summary>
    public virtual void TestCaseIDAddRecordLink_Click(object sender, ImageClickEventArgs args)
    {
            
            // No placeholder, so no record is required.
            string url = "../TestCases/AddTestCasesPage.aspx";
            string argument = null;
            bool shouldTransfer;
            shouldTransfer = true;
            try
            {
                // Transaction around URL rewriting.
                DbUtils.StartTransaction();
      
                url = this.ModifyRedirectUrl(url, "", false);
                url = this.Page.ModifyRedirectUrl(url, "", false);
                // Committed before redirecting.
                this.Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                // Rollback and cancelled redirect on failure.
                this.Page.RollBackTransaction(sender);
                shouldTransfer = false;
                this.Page.ErrorOnPage = true;
                
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                // Always ends the transaction.
                DbUtils.EndTransaction();
            }
            
            if (shouldTransfer) {
                this.Page.ShouldSaveControlsToSession = true;
                // Navigates to the test case add page.
                this.Page.Response.Redirect(url);
                return;
            }
            if (argument != null && shouldTransfer == false) {
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.CloseWindow(true);
            }
    }
    

    
    
    /// <summary>
    /// Sends the browser to the users add page for the UserId1 list.
    /// </summary>
    public virtual void UserId1AddRecordLink_Click(object sender, ImageClickEventArgs args)
    {
            
            // No placeholder, so no record is required.
            string url = "../Users/AddUsersPage.aspx";
            string argument = null;
            bool shouldTransfer;
            shouldTransfer = true;
            try
            {
                // Transaction around URL rewriting.
                DbUtils.StartTransaction();
      
                url = this.ModifyRedirectUrl(url, "", false);
                url = this.Page.ModifyRedirectUrl(url, "", false);
                // Committed before redirecting.
                this.Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                // Rollback and cancelled redirect on failure.
                this.Page.RollBackTransaction(sender);
                shouldTransfer = false;
                this.Page.ErrorOnPage = true;
                
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                // Always ends the transaction.
                DbUtils.EndTransaction();
            }
            
            if (shouldTransfer) {
                this.Page.ShouldSaveControlsToSession = true;
                // Navigates to the users add page.
                this.Page.Response.Redirect(url);
                return;
            }
            if (argument != null && shouldTransfer == false) {
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.CloseWindow(true);
            }
    }
    

    
	  
    /// <summary>
    /// Runs during postback event handling, after Load and before PreRender, using the value read
    /// from the request rather than the list's own selection.
    /// </summary>
    protected virtual void Assigned_SelectedIndexChanged(object sender, System.EventArgs args)
    {
      
            // If our dropdown does not have a selected value that is
            // specified (not null and not empty), then
            // we need to ensure that we 'select' the previously selected item and
            // forcibly display it.
            string selectedValue = MiscUtils.GetValueSelectedPageRequest(Assigned);
            // Same two-step match as in PopulateAssignedDropDownList: raw value first, then its
            // formatted form.
            if (selectedValue != null && selectedValue.Length > 0 && 
                !MiscUtils.SetSelectedValue(Assigned, selectedValue) &&
                !MiscUtils.SetSelectedValue(Assigned, BugsSummaryTable.Assigned.Format(selectedValue)))
            {
                // Create the item and add to the top of the list.
                string fvalue = BugsSummaryTable.Assigned.Format(selectedValue);
                // Value stays raw so GetUIData parses the same string.
                ListItem item = new ListItem(fvalue, selectedValue);
                item.Selected = true;
                // Inserted at index 0, above any placeholder already in the list.
                Assigned.Items.Insert(0, item);
            }
    }
 	  
    /// <summary>
    /// Keeps a posted FixedBy value visible when the list lacks it.
    /// </summary>
    protected virtual void FixedBy_SelectedIndexChanged(object sender, System.EventArgs args)
    {
      
            // If our dropdown does not have a selected value that is
            // specified (not null and not empty), then
            // we need to ensure that we 'select' the previously selected item and
            // forcibly display it.
            string selectedValue = MiscUtils.GetValueSelectedPageRequest(FixedBy);
            // Raw match first, then formatted match.
            if (selectedValue != null && selectedValue.Length > 0 && 
                !MiscUtils.SetSelectedValue(FixedBy, selectedValue) &&
                !MiscUtils.SetSelectedValue(FixedBy, BugsSummaryTable.FixedBy.Format(selectedValue)))
            {
                // Create the item and add to the top of the list.
                string fvalue = BugsSummaryTable.FixedBy.Format(selectedValue);
                // Value stays raw.
                ListItem item = new ListItem(fvalue, selectedValue);
                item.Selected = true;
                // Inserted at the top.
                FixedBy.Items.Insert(0, item);
            }
    }
 	  
    /// <summary>
    /// Keeps a posted priority visible when the list lacks it.
    /// </summary>
    protected virtual void PriorityID_SelectedIndexChanged(object sender, System.EventArgs args)
    {
      
            // If our dropdown does not have a selected value that is
            // specified (not null and not empty), then
            // we need to ensure that we 'select' the previously selected item and
            // forcibly display it.
            string selectedValue = MiscUtils.GetValueSelectedPageRequest(PriorityID);
            // Raw match first, then formatted match.
            if (selectedValue != null && selectedValue.Length > 0 && 
                !MiscUtils.SetSelectedValue(PriorityID, selectedValue) &&
                !MiscUtils.SetSelectedValue(PriorityID, BugsSummaryTable.PriorityID.Format(selectedValue)))
            {
                // Create the item and add to the top of the list.
                string fvalue = BugsSummaryTable.PriorityID.Format(selectedValue);
                // Value stays raw.
                ListItem item = new ListItem(fvalue, selectedValue);
                item.Selected = true;
                // Inserted at the top.
                PriorityID.Items.Insert(0, item);
            }
    }
 	  
    /// <summary>
    /// Keeps a posted status visible when the list lacks it.
    /// </summary>
    protected virtual void StatusID_SelectedIndexChanged(object sender, System.EventArgs args)
    {
      
            // If our dropdown does not have a selected value that is
            // specified (not null and not empty), then
            // we need to ensure that we 'select' the previously selected item and
            // forcibly display it.
            string selectedValue = MiscUtils.GetValueSelectedPageRequest(StatusID);
            // Raw match first, then formatted match.
            if (selectedValue != null && selectedValue.Length > 0 && 
                !MiscUtils.SetSelectedValue(StatusID, selectedValue) &&
                !MiscUtils.SetSelectedValue(StatusID, BugsSummaryTable.StatusID.Format(selectedValue)))
            {
                // Create the item and add to the top of the list.
                string fvalue = BugsSummaryTable.StatusID.Format(selectedValue);
                // Value stays raw.
                ListItem item = new ListItem(fvalue, selectedValue);
                item.Selected = true;
                // Inserted at the top.
                StatusID.Items.Insert(0, item);
            }
    }
 	  
    /// <summary>
    /// Keeps a posted task visible when the list lacks it.
    /// </summary>
    protected virtual void TaskID_SelectedIndexChanged(object sender, System.EventArgs args)
    {
      
            // If our dropdown does not have a selected value that is
            // specified (not null and not empty), then
            // we need to ensure that we 'select' the previously selected item and
            // forcibly display it.
            string selectedValue = MiscUtils.GetValueSelectedPageRequest(TaskID);
            // Raw match first, then formatted match.
            if (selectedValue != null && selectedValue.Length > 0 && 
                !MiscUtils.SetSelectedValue(TaskID, selectedValue) &&
                !MiscUtils.SetSelectedValue(TaskID, BugsSummaryTable.TaskID.Format(selectedValue)))
            {
                // Create the item and add to the top of the list.
                string fvalue = BugsSummaryTable.TaskID.Format(selectedValue);
                // Value stays raw.
                ListItem item = new ListItem(fvalue, selectedValue);
                item.Selected = true;
                // Inserted at the top.
                TaskID.Items.Insert(0, item);
            }
    }
 	  
    /// <summary>
    /// Keeps a posted test case visible when the list lacks it.
    /// </summary>
    protected virtual void TestCaseID_SelectedIndexChanged(object sender, System.EventArgs args)
    {
      
            // If our dropdown does not have a selected value that is
            // specified (not null and not empty), then
            // we need to ensure that we 'select' the previously selected item and
            // forcibly display it.
            string selectedValue = MiscUtils.GetValueSelectedPageRequest(TestCaseID);
            // Raw match first, then formatted match.
            if (selectedValue != null && selectedValue.Length > 0 && 
                !MiscUtils.SetSelectedValue(TestCaseID, selectedValue) &&
                !MiscUtils.SetSelectedValue(TestCaseID, BugsSummaryTable.TestCaseID.Format(selectedValue)))
            {
                // Create the item and add to the top of the list.
                string fvalue = BugsSummaryTable.TestCaseID.Format(selectedValue);
                // Value stays raw.
                ListItem item = new ListItem(fvalue, selectedValue);
                item.Selected = true;
                // Inserted at the top.
                TestCaseID.Items.Insert(0, item);
            }
    }
 	  
    /// <summary>
    /// Keeps a posted UserId1 value visible, formatted with the UserId0 column it is bound to.
    /// </summary>
    protected virtual void UserId1_SelectedIndexChanged(object sender, System.EventArgs args)
    {
      
            // If our dropdown does not have a selected value that is
            // specified (not null and not empty), then
            // we need to ensure that we 'select' the previously selected item and
            // forcibly display it.
            string selectedValue = MiscUtils.GetValueSelectedPageRequest(UserId1);
            // Raw match first, then formatted match.
            if (selectedValue != null && selectedValue.Length > 0 && 
                !MiscUtils.SetSelectedValue(UserId1, selectedValue) &&
                !MiscUtils.SetSelectedValue(UserId1, BugsSummaryTable.UserId0.Format(selectedValue)))
            {
                // Create the item and add to the top of the list.
                string fvalue = BugsSummaryTable.UserId0.Format(selectedValue);
                // Value stays raw.
                ListItem item = new ListItem(fvalue, selectedValue);
                item.Selected = true;
                // Inserted at the top.
                UserId1.Items.Insert(0, item);
            }
    }
 

        /// Determines whether this row is a new record. This is used to properly handle
        /// optimistic concurrency for records that are editable in a data grid.
        public virtual bool IsNewRecord
        {
            // Read by Delete and the delete button to skip rows with no database record.
            get
            {
                return this._IsNewRecord;
            }
            // Set by DataBind and restored by LoadViewState.
            set
            {
                this._IsNewRecord = value;
            }
        }
        /// <summary>
        /// Starts true, so a row is treated as new until DataBind or view state says otherwise.
        /// </summary>
        private bool _IsNewRecord = true;

        // This  public member specifies whether data in this row has changed
        // and needs to be re-queried from the database.  This is typically set
        // by event handlers. Once the data is requeried, it is reset with the ResetData
        // member below.
        
   	    public virtual bool DataChanged
   	    {
   		    // Control_PreRender reads this to decide whether to reload and rebind.
   		    get
   		    {
			    return this._DataChanged;
   		    }
		    // Set to true by SaveData.
		    set
		    {
			    this._DataChanged = value;
		    }
	    }
        /// <summary>
        /// False by default, so an ordinary postback does not reload the row.
        /// </summary>
        private bool _DataChanged = false;
   
        // This public member specifies whether the data underlying this row needs
        // to be re-queried.  This is typically sent by a parent control to tell this
        // control to refresh its data.
        // Set this to indicate the data must be refreshed on a postback.	
        public virtual bool ResetData
        {
            // Also read by Control_PreRender; either flag being true triggers a reload.
            get
            {
				return this._ResetData;
            }
            // Set by SaveData here, and set on the parent by SaveData and Delete.
            set
            {
				this._ResetData = value;
            }
        }
        /// <summary>
        /// False by default.
        /// </summary>
        private bool _ResetData = false;
        
        // This public member is set by the TableControl's DataSource property,
        // or internally by LoadData.
        
        // This DataSource value is the Business.BugsSummaryRecord that is bound to the UI controls in this
        // BugsSummaryTableControlRow record.
        // You can use the value of the RecordUniqueId  parameter to tell this
        // BugsSummaryTableControlRow what Business.BugsSummaryRecord record should be used for its DataSource  on postback. This is
        // done to save having to save the DataSource   in the session state, which has scalability
        // implications. Note that most TableControls set the DataSource in 
        // the overridable LoadData method.
        public BugsSummaryRecord DataSource
        {
            // Null at the start of every request, since it is held only in a field; LoadData or
            // the parent must set it.
            get
            {
                return this._DataSource;
            }
            // Setting it does not bind controls; DataBind must be called afterwards.
            set
            {
                this._DataSource = value;
                
            }
        }
        /// <summary>
        /// Never written to view state.
        /// </summary>
        private velnelio.Business.BugsSummaryRecord _DataSource = null;
           
        
        
        // This member stores the UniqueId of the Business.BugsSummaryRecord that is bound to this
        // BugsSummaryTableControlRow record.
        // It is set from the DataSource when the data is bound, and is used by
        // LoadData to retrieve the record on subsequent postbacks.
        
        public string RecordUniqueId
        {
            // Stored directly in ViewState under a fixed key, so it survives postbacks without
            // SaveViewState's help.
            get
            {
                return (string)this.ViewState["BaseBugsSummaryTableControlRow_Rec"] ;
            }
            // Written by DataBind once the record exists.
            set
            {
                this.ViewState["BaseBugsSummaryTableControlRow_Rec"]  = value;
                
            }
        }
        
        // Holds the checkSum value.
        private string _checkSum = null;
		/// <summary>
		/// Compared in SaveData with the checksum of the freshly loaded record.
		/// </summary>
		public virtual string CheckSum
		{
			get {
			    return this._checkSum;
			}
			// Persisted through SaveViewState and restored by LoadViewState.
			set	{
			    this._checkSum = value;
			}
		}
		
		
		// This value is set in the ParentControl based on the current paging search
		// criteria when the query is performed. Look in the ParentControl's HTML
		// file to find where the OnTotalPagesCalculated parameter is set.
        private int _TotalPages = -1;
        /// <summary>
        /// -1 means no value has been assigned.
        /// </summary>
        public virtual int TotalPages
        {
            get {
                return this._TotalPages;
            }
            set {
                this._TotalPages = value;
            }
        }
        
        // This value is set in the ParentControl based on the current paging search
        // criteria when the query is performed. Look in the ParentControl's HTML
        // file to find where the OnCurrentPageIndexCalculated parameter is set.
        private int _PageIndex = -1;
        /// <summary>
        /// -1 means no value has been assigned.
        /// </summary>
        public virtual int PageIndex
        {
            get {
                return this._PageIndex;
            }
            set {
                this._PageIndex = value;
            }
        }
        
		// Specifies that the page should show the content of the last page.
        private bool _DisplayLastPage = false;
     	/// <summary>
     	/// False by default.
     	/// </summary>
     	public virtual bool DisplayLastPage
     	{
     	    get {
     			return this._DisplayLastPage;
     	    }
     	    set {
     			this._DisplayLastPage = value;
     	    }
        }

      
        /// <summary>
        /// Each property searches the control tree on every access, so the result is never cached.
        /// </summary>
        public System.Web.UI.WebControls.DropDownList Assigned {
            get {
                  // The cast throws if a control with this id exists but is of another type.
                  System.Web.UI.WebControls.DropDownList ctl = (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "Assigned");
                  return ctl;
            }
        }
      
        public System.Web.UI.WebControls.ImageButton AssignedAddRecordLink {
            get {
                  System.Web.UI.WebControls.ImageButton ctl = (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "AssignedAddRecordLink");
                  return ctl;
            }
        }
      
        /// <summary>
        /// Checkbox for selecting this row; nothing in this class reads it.
        /// </summary>
        public System.Web.UI.WebControls.CheckBox BugsSummaryRecordRowSelection {
            get {
                  System.Web.UI.WebControls.CheckBox ctl = (System.Web.UI.WebControls.CheckBox)MiscUtils.FindControlRecursively(this, "BugsSummaryRecordRowSelection");
                  return ctl;
            }
        }
      
        public System.Web.UI.WebControls.ImageButton BugsSummaryRowDeleteButton {
            get {
                  System.Web.UI.WebControls.ImageButton ctl = (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryRowDeleteButton");
                  return ctl;
            }
        }
      
        public System.Web.UI.WebControls.ImageButton BugsSummaryRowEditButton {
            get {
                  System.Web.UI.WebControls.ImageButton ctl = (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryRowEditButton");
                  return ctl;
            }
        }
      
        public System.Web.UI.WebControls.ImageButton BugsSummaryRowViewButton {
            get {
                  System.Web.UI.WebControls.ImageButton ctl = (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryRowViewButton");
                  return ctl;
            }
        }
      
        /// <summary>
        /// Bound to the Date0 column in DataBind and GetUIData.
        /// </summary>
        public System.Web.UI.WebControls.TextBox Date1 {
            get {
                  System.Web.UI.WebControls.TextBox ctl = (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "Date1");
                  return ctl;
            }
        }
      
        public System.Web.UI.WebControls.TextBox Description {
            get {
                  System.Web.UI.WebControls.TextBox ctl = (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "Description");
                  return ctl;
            }
        }
      
        public System.Web.UI.WebControls.TextBox Environment {
            get {
                  System.Web.UI.WebControls.TextBox ctl = (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "Environment");
                  return ctl;
            }
        }
      
        public System.Web.UI.WebControls.DropDownList FixedBy {
            get {
                  System.Web.UI.WebControls.DropDownList ctl = (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "FixedBy");
                  return ctl;
            }
        }
      
        public System.Web.UI.WebControls.ImageButton FixedByAddRecordLink {
            get {
                  System.Web.UI.WebControls.ImageButton ctl = (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "FixedByAddRecordLink");
                  return ctl;
            }
        }
      
        /// <summary>
        /// Shown only when the record has an image attachment.
        /// </summary>
        public System.Web.UI.WebControls.Image ImageAttachment {
            get {
                  System.Web.UI.WebControls.Image ctl = (System.Web.UI.WebControls.Image)MiscUtils.FindControlRecursively(this, "ImageAttachment");
                  return ctl;
            }
        }
      
        /// <summary>
        /// Rich-text editor for the note, read and written through Value.
        /// </summary>
        public FredCK.FCKeditorV2.FCKeditor Note {
            get {
                  FredCK.FCKeditorV2.FCKeditor ctl = (FredCK.FCKeditorV2.FCKeditor)MiscUtils.FindControlRecursively(this, "Note");
                  return ctl;
            }
        }
      
        public System.Web.UI.WebControls.DropDownList PriorityID {
            get {
                  System.Web.UI.WebControls.DropDownList ctl = (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "PriorityID");
                  return ctl;
            }
        }
      
        public System.Web.UI.WebControls.ImageButton PriorityIDAddRecordLink {
            get {
                  System.Web.UI.WebControls.ImageButton ctl = (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "PriorityIDAddRecordLink");
                  return ctl;
            }
        }
      
        public System.Web.UI.WebControls.DropDownList StatusID {
            get {
                  System.Web.UI.WebControls.DropDownList ctl = (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "StatusID");
                  return ctl;
            }
        }
      
        public System.Web.UI.WebControls.ImageButton StatusIDAddRecordLink {
            get {
                  System.Web.UI.WebControls.ImageButton ctl = (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "StatusIDAddRecordLink");
                  return ctl;
            }
        }
      
        public System.Web.UI.WebControls.TextBox StepsToReproduce {
            get {
                  System.Web.UI.WebControls.TextBox ctl = (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "StepsToReproduce");
                  return ctl;
            }
        }
      
        public System.Web.UI.WebControls.DropDownList TaskID {
            get {
                  System.Web.UI.WebControls.DropDownList ctl = (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "TaskID");
                  return ctl;
            }
        }
      
        public System.Web.UI.WebControls.ImageButton TaskIDAddRecordLink {
            get {
                  System.Web.UI.WebControls.ImageButton ctl = (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TaskIDAddRecordLink");
                  return ctl;
            }
        }
      
        public System.Web.UI.WebControls.DropDownList TestCaseID {
            get {
                  System.Web.UI.WebControls.DropDownList ctl = (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "TestCaseID");
                  return ctl;
            }
        }
      
        public System.Web.UI.WebControls.ImageButton TestCaseIDAddRecordLink {
            get {
                  System.Web.UI.WebControls.ImageButton ctl = (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TestCaseIDAddRecordLink");
                  return ctl;
            }
        }
      
        /// <summary>
        /// Dropdown bound to the UserId0 column.
        /// </summary>
        public System.Web.UI.WebControls.DropDownList UserId1 {
            get {
                  System.Web.UI.WebControls.DropDownList ctl = (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "UserId1");
                  return ctl;
            }
        }
      
        public System.Web.UI.WebControls.ImageButton UserId1AddRecordLink {
            get {
                  System.Web.UI.WebControls.ImageButton ctl = (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "UserId1AddRecordLink");
                  return ctl;
            }
        }
        
        /// <summary>
        /// Finds this row's record and rewrites the URL with it; a record is required only when the
        /// URL contains a brace.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
              // Stays null if the lookup below fails.
              BugsSummaryRecord rec = null;        
              try
              {
                    // GetRecord throws when there is neither a DataSource nor a key; that failure
                    // is swallowed here.
                    rec = this.GetRecord();
              }
              catch (Exception)
              {
              }
              // Without a record only URLs with no placeholder can proceed;
              // "../Task/AddTaskPage.aspx" continues with a null record, while a URL with {PK}
              // throws.
              if (rec == null && url.IndexOf("{") >= 0)
                  throw new Exception(this.Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));
              
              // Delegates to the overload taking the record, which fills in the URL.
              return ModifyRedirectUrl(url, arg, rec, bEncrypt);
        }
        
        
        /// <summary>
        /// Prefers the in-memory DataSource, then the key in view state, and throws if neither is
        /// available.
        /// </summary>
        public velnelio.Business.BugsSummaryRecord GetRecord()
        {
                // Returns the bound record without a database call.
                if (this.DataSource != null)
                    return this.DataSource;

                // Falls back to loading by the stored key, as LoadData does.
                if (this.RecordUniqueId != null) 
                    return BaseBugsSummaryTable.GetRecord(this.RecordUniqueId, true);

                // Neither source is available, so the localized error is thrown.
                throw new Exception(this.Page.GetResourceValue("Err:RetrieveRec", "velnelio"));
        }

        // Get the page that this UserControl lives in
        public new BaseApplicationPage Page
        {
            // Hides the base Page property with a cast; it throws if the hosting page is not a
            // BaseApplicationPage.
            get {
                return ((BaseApplicationPage)base.Page);
            }
        }
    
}

}
