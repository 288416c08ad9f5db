/*
 * Shows one task record as a row of a table control and handles the commands on that row. LoadData
 * fetches the record by the key held in view state, or creates an empty TaskRecord. DataBind
 * writes the formatted fields into literals and stores the record key and checksum for later
 * postbacks. PreRender repeats load-then-bind inside a transaction whenever the page is refreshed
 * or the DataChanged or ResetData flag is set. SaveData and Delete change the database and set the
 * same flags on the parent TaskTableControl so the table re-renders, while the image and link
 * buttons fill in a target URL from the record and redirect.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BaseClasses.Web.UI.Validators;
using BaseClasses.Utils;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Data;
using velnelio.Business;
using velnelio.Data;
using BaseClasses;
using velnelio;
namespace velnelio.UI.Controls.ShowTaskTablePage
{
#region Section 1: Place your customizations here.

    using System.Data.Common;
    using BaseClasses.Data.SqlProvider;

    /// <summary>
    /// Row control for one TaskRecord; IsNewRecord, CheckSum and RecordUniqueId are carried across
    /// postbacks in view state, but DataSource is not and must be reloaded on each request.
    /// </summary>
    public class BaseTaskTableControlRow : BaseApplicationRecordControl
    {
        
        /// <summary>
        /// Set by SaveData; together with _ResetData it makes PreRender reload and rebind this row.
        /// </summary>
        private bool _DataChanged = false;
        private bool _ResetData = false;
        /// <summary>
        /// The record being shown; null on each new request until LoadData or a caller assigns it.
        /// </summary>
        private TaskRecord _DataSource = null;
        /// <summary>
        /// Checksum of the record as first bound; compared in SaveData to detect a change made by
        /// another user in between.
        /// </summary>
        private string _checkSum = null;

        /// <summary>
        /// Hooks the Init, Load and PreRender lifecycle events, which ASP.NET raises in that order.
        /// </summary>
        public BaseTaskTableControlRow() {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        } // Constructor

        protected virtual void Control_Init(object sender, System.EventArgs e) {
        
            // Child controls are looked up by ID on each property access, so they must already
            // exist in the row when Init runs.
            this.TaskRowCopyButton.Click += new System.Web.UI.ImageClickEventHandler(TaskRowCopyButton_Click);
            this.TaskRowDeleteButton.Click += new System.Web.UI.ImageClickEventHandler(TaskRowDeleteButton_Click);
            this.TaskRowEditButton.Click += new System.Web.UI.ImageClickEventHandler(TaskRowEditButton_Click);
            this.TaskRowViewButton.Click += new System.Web.UI.ImageClickEventHandler(TaskRowViewButton_Click);
            this.UserId1.Click += new System.EventHandler(UserId1_Click);
        } // Control_Init

        protected virtual void Control_Load(object sender, System.EventArgs e) 
        {
        
            // The delete button asks for confirmation in the browser with a localized message;
            // returning false from the confirm cancels the postback.
            this.TaskRowDeleteButton.Attributes.Add("onClick", "return (confirm('" 
                + this.Page.GetResourceValue("DeleteRecordConfirm", "velnelio") + "'));");
        } // Control_Load

        public virtual void LoadData() 
        {
            // A non-empty RecordUniqueId is the XML key written by DataBind, so the stored row is
            // re-read from the database; otherwise the row gets a blank, uncreated record.
            if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0) {
                this.DataSource = BaseTaskTable.GetRecord(this.RecordUniqueId, true);
                return;
            } // if
            
            this.DataSource = new TaskRecord();
        } // LoadData

        public override void DataBind() {
            // Since this is a row in the table, the data for this row is loaded by the 
            // LoadData method when the data source is bound to the containing rows collection.
            
            base.DataBind();

            // Make sure that the DataSource is initialized.
            if (this.DataSource == null) {
                return;
            } // if
            
            // The checksum is only taken when none is held yet, so the value captured on the first
            // bind stays fixed across postbacks (via view state) until SaveData clears it.
            if (this.DataSource.GetCheckSumValue() != null && ((CheckSum == null || CheckSum.Trim().Length == 0))) {
                CheckSum = this.DataSource.GetCheckSumValue().Value;
            }
                        
            if (this.DataSource.ExpectedEndDateSpecified) {
                
                // Formatting happens before encoding, so the length limit below counts encoded
                // characters; an ampersand, for example, counts as five.
                string formattedValue = this.DataSource.Format(velnelio.Business.BaseTaskTable.ExpectedEndDate);
                formattedValue = HttpUtility.HtmlEncode(formattedValue);
                if (formattedValue != null) {
                    int maxLength = formattedValue.Length;
                    if (maxLength > 100) {
                        maxLength = 100;
                    }
                    // Any value of 100 or more encoded characters is cut to its first 100 and
                    // followed by "..."; a 30-character date is shown unchanged.
                    if (maxLength == 100) {
                        formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
                        formattedValue = formattedValue + "...";
                    }
                }

        		this.ExpectedEndDate.Text = formattedValue;
            }
            else {
                // With no value set, the column's default value is formatted and shown instead.
                this.ExpectedEndDate.Text = velnelio.Business.BaseTaskTable.ExpectedEndDate.Format(velnelio.Business.BaseTaskTable.ExpectedEndDate.DefaultValue);
            } // if
            // Empty or whitespace-only text is replaced by a non-breaking space so the cell is not
            // left blank.
            if (this.ExpectedEndDate.Text == null || this.ExpectedEndDate.Text.Trim().Length == 0) {
                this.ExpectedEndDate.Text = "&nbsp;";
            }

            if (this.DataSource.StartedDateSpecified) {
                
                string formattedValue = this.DataSource.Format(velnelio.Business.BaseTaskTable.StartedDate);
                formattedValue = HttpUtility.HtmlEncode(formattedValue);
                if (formattedValue != null) {
                    int maxLength = formattedValue.Length;
                    if (maxLength > 100) {
                        maxLength = 100;
                    }
                    if (maxLength == 100) {
                        formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
                        formattedValue = formattedValue + "...";
                    }
                }

        		this.StartedDate.Text = formattedValue;
            }
            else {
                this.StartedDate.Text = velnelio.Business.BaseTaskTable.StartedDate.Format(velnelio.Business.BaseTaskTable.StartedDate.DefaultValue);
            } // if
            if (this.StartedDate.Text == null || this.StartedDate.Text.Trim().Length == 0) {
                this.StartedDate.Text = "&nbsp;";
            }

            if (this.DataSource.TaskDscriptionSpecified) {
                
                string formattedValue = this.DataSource.Format(velnelio.Business.BaseTaskTable.TaskDscription);
                formattedValue = HttpUtility.HtmlEncode(formattedValue);
                if (formattedValue != null) {
                    // Descriptions of 100 or more encoded characters get a rollover link that can
                    // show the full text; shorter ones are shown as they are.
                    int popupThreshold = 100;
                    int maxLength = formattedValue.Length;
                    if (maxLength > 100) {
                        maxLength = 100;
                    }
                    if (formattedValue.Length >= popupThreshold) {
                        // On mouse-over the browser waits 500 ms and then calls
                        // PageMethods.GetRecordFieldValue with this record's ID and the
                        // TaskDscription field, in a 200 by 300 popup. Each backslash in the ID
                        // becomes four because the ID sits inside a string that is itself inside a
                        // quoted script argument.
                        formattedValue = "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'OnMouseOver='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"velnelio.Business.TaskTable, App_Code\\\",\\\"" 
                            + this.DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") 
                            + "\\\", \\\"TaskDscription\\\", \\\"Task Dscription\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" 
                            + NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
                        if (maxLength == 100) {
                            formattedValue = formattedValue + "...</a>";
                        }
                        else {
                            formattedValue = formattedValue + "</a>";
                        }
                    }
                    else if (maxLength == 100) {
                        formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
                        formattedValue = formattedValue + "...";
                    }
                }

        		this.TaskDscription.Text = formattedValue;
            }
            else {
                this.TaskDscription.Text = velnelio.Business.BaseTaskTable.TaskDscription.Format(velnelio.Business.BaseTaskTable.TaskDscription.DefaultValue);
            } // if
            if (this.TaskDscription.Text == null || this.TaskDscription.Text.Trim().Length == 0) {
                this.TaskDscription.Text = "&nbsp;";
            }

            if (this.DataSource.UserId0Specified) {
                // The user value is shown as the text of a link button with no encoding or
                // truncation; clicking it runs UserId1_Click.
                string formattedValue = this.DataSource.Format(velnelio.Business.BaseTaskTable.UserId0);

                this.UserId1.Text = formattedValue;
            }
            else {
                this.UserId1.Text = velnelio.Business.BaseTaskTable.UserId0.Format(velnelio.Business.BaseTaskTable.UserId0.DefaultValue);
            } // if

            // A record counts as new until it has been created in the database; only then is its
            // key saved, and that key is what LoadData and Delete rely on.
            IsNewRecord = true;
            if (this.DataSource.IsCreated) {
                IsNewRecord = false;
                RecordUniqueId = this.DataSource.GetID().ToXmlString();
            } // if
        } // DataBind

        public virtual void SaveData() 
        {
            // Re-reads the current database copy first, so the checksum test compares the stored
            // value against what is in the table now.
            LoadData();
            // The test is skipped when either checksum is null, so a row whose checksum was never
            // taken saves without this check.
            if (((this.DataSource.GetCheckSumValue() != null) 
                        && (this.CheckSum != null) 
                        && (this.CheckSum != this.DataSource.GetCheckSumValue().Value))) {
                
                throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
            } // if

            // Validate and GetUIData are empty virtual hooks here; a subclass that overrides them
            // runs before the changed-value test below.
            Validate();
            GetUIData();
            
            // Save Record
            
            if (this.DataSource.IsAnyValueChanged) {
                // The save happens only when a field actually changed, and only then is the parent
                // table told to reload.
                this.DataSource.Save();
                TaskTableControl parentContainer = ((TaskTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "TaskTableControl")));
                parentContainer.DataChanged = true;
                parentContainer.ResetData = true;
            } // if
			
            DataChanged = true;
            ResetData = true;
			// Clearing the checksum lets the next DataBind capture the checksum of the newly saved
			// record.
			CheckSum = "";
		} // SaveData

        public virtual void GetUIData() {
        } // GetUIData

		/// <summary>
		/// Returns null; a row adds no filter of its own.
		/// </summary>
		public virtual WhereClause CreateWhereClause() {
			return null;
		} // CreateWhereClause

        /// <summary>
        /// TotalPages, PageIndex and DisplayLastPage are plain stored values; nothing in this class
        /// reads them.
        /// </summary>
        private int _TotalPages = 0;
        public virtual int TotalPages {
            get {
                return _TotalPages;
            }
            set {
                _TotalPages = value;
            }
        } // TotalPages
        
        private int _PageIndex = 0;
        public virtual int PageIndex {
            get {
                return _PageIndex;
            }
            set {
                _PageIndex = value;
            }
        } // PageIndex

        private bool _DisplayLastPage = false;
        public virtual bool DisplayLastPage {
            get {
                return _DisplayLastPage;
            }
            set {
                _DisplayLastPage = value;
            }
        } // DisplayLastPage

        public virtual void Validate() {
        } // Validate

        public virtual void Delete() {
            // A record never created has no key to delete, so nothing happens.
            if (this.IsNewRecord) {
                return;
            }

            // Turns the XML key stored by DataBind back into a KeyValue; the record is deleted
            // straight from the table without being loaded first.
            KeyValue pk = KeyValue.XmlToKey(RecordUniqueId);
            BaseTaskTable.DeleteRecord(pk);
            
            // The parent table's flags make it reload, so the deleted row disappears from the
            // list.
            TaskTableControl parentContainer = ((TaskTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "TaskTableControl")));
            parentContainer.DataChanged = true;
            parentContainer.ResetData = true;
        } // Delete

        private void Control_PreRender(object sender, System.EventArgs e)
        {
            try {
                DbUtils.StartTransaction();

                // Rebinding is skipped when a command handler has set ErrorOnPage, so the row
                // still shows what it showed before the failed action.
                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
                    LoadData();
                    DataBind();
                } // if
            } // try
            catch(Exception ex) {
                    // Load or bind errors are reported as a script alert instead of being thrown,
                    // and EndTransaction still runs.
                    BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } // catch
            finally {
                DbUtils.EndTransaction();
            } // finally
        } // Control_PreRender

        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            // Only non-empty values are restored; IsNewRecord was stored as "True" or "False" by
            // bool.ToString, which Boolean.Parse reads back.
            string isNewRecord = (string)ViewState["IsNewRecord"];
            if (isNewRecord != null && isNewRecord.Length > 0) {
                IsNewRecord = Boolean.Parse(isNewRecord);
            } // if
            string checkSum = (string)ViewState["CheckSum"];
            if (checkSum != null && checkSum.Length > 0) {
                CheckSum = checkSum;
            } // if
        } // LoadViewState

        protected override object SaveViewState()
        {
            // Values are written before base.SaveViewState so they are part of the state it
            // returns.
            ViewState["IsNewRecord"] = IsNewRecord.ToString();
            ViewState["CheckSum"] = CheckSum;
            return base.SaveViewState();
        } // SaveViewState

        public virtual void TaskRowCopyButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
            // {PK} is a placeholder in the URL template; ModifyRedirectUrl throws if no record is
            // available to fill it.
            string url = "../Task/AddTaskPage.aspx?Task={PK}";
            bool shouldRedirect = true;
            string navArgument = null;
            String navUrl = navArgument;
            try {
         
                DbUtils.StartTransaction();
                // The row-level ModifyRedirectUrl fills placeholders from this row's record, then
                // the page-level one gets a second pass at the URL.
                url = ModifyRedirectUrl(url, "", false);
                url = Page.ModifyRedirectUrl(url, "", false);
                // Command Button 'Copy' action: Copy to
                this.Page.CommitTransaction(sender);
        
            } // try
            catch (Exception ex) {
                // On failure the transaction is rolled back, the redirect is cancelled and
                // ErrorOnPage makes PreRender skip rebinding; the message is shown as a script
                // alert.
                this.Page.RollBackTransaction(sender);
                shouldRedirect = false;
                this.Page.ErrorOnPage = true;
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } // catch
            finally {
                DbUtils.EndTransaction();
            } // try

            if (shouldRedirect) {
                // Redirect to another page or postback if necessary 
                this.Page.ShouldSaveControlsToSession = true;
                // Controls are saved to session before leaving. Response.Redirect(string) also
                // ends the current response, so the redirect is placed after the finally block has
                // closed the transaction.
                this.Page.Response.Redirect(url);
            } else {
                // To Close Rollover or PopUp window after a page is submitted
                if (navUrl !=null && !shouldRedirect) {
                    this.Page.ShouldSaveControlsToSession = true;
                    this.Page.CloseWindow(true);
                } // if
            } // if
        
        } // TaskRowCopyButton_Click

        /// <summary>
        /// Runs inside a transaction that is committed only when Delete succeeds; a failure rolls
        /// back and shows an alert.
        /// </summary>
        public virtual void TaskRowDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
            try {
            
                DbUtils.StartTransaction();

                // Command Button 'Delete' action: 
                if (!Page.IsPageRefresh) {
                    // Delete is not run when the page reports a refresh, so reposting the same
                    // request does not delete again.
                    Delete();
                } // if
                this.Page.CommitTransaction(sender);
            } // try
            catch (Exception ex) {
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } // catch
            finally {
                DbUtils.EndTransaction();
            } // try
        } // TaskRowDeleteButton_Click

        public virtual void TaskRowEditButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
            // Same flow as the copy button, but the {PK} placeholder goes into the edit page URL.
            string url = "../Task/EditTaskPage.aspx?Task={PK}";
            bool shouldRedirect = true;
            string navArgument = null;
            String navUrl = navArgument;
            try {
         
                DbUtils.StartTransaction();
                url = ModifyRedirectUrl(url, "", false);
                url = Page.ModifyRedirectUrl(url, "", false);
                // Command Button 'Edit' action: Edit
                this.Page.CommitTransaction(sender);
        
            } // try
            catch (Exception ex) {
                this.Page.RollBackTransaction(sender);
                shouldRedirect = false;
                this.Page.ErrorOnPage = true;
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } // catch
            finally {
                DbUtils.EndTransaction();
            } // try

            if (shouldRedirect) {
                // Redirect to another page or postback if necessary 
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.Response.Redirect(url);
            } else {
                // To Close Rollover or PopUp window after a page is submitted
                if (navUrl !=null && !shouldRedirect) {
                    this.Page.ShouldSaveControlsToSession = true;
                    this.Page.CloseWindow(true);
                } // if
            } // if
        
        } // TaskRowEditButton_Click

        public virtual void TaskRowViewButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
            // Same flow as the copy button, aimed at the read-only page for this task.
            string url = "../Task/ShowTaskPage.aspx?Task={PK}";
            bool shouldRedirect = true;
            string navArgument = null;
            String navUrl = navArgument;
            try {
         
                DbUtils.StartTransaction();
                url = ModifyRedirectUrl(url, "", false);
                url = Page.ModifyRedirectUrl(url, "", false);
                // Command Button 'View' action: View
                this.Page.CommitTransaction(sender);
        
            } // try
            catch (Exception ex) {
                this.Page.RollBackTransaction(sender);
                shouldRedirect = false;
                this.Page.ErrorOnPage = true;
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } // catch
            finally {
                DbUtils.EndTransaction();
            } // try

            if (shouldRedirect) {
                // Redirect to another page or postback if necessary 
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.Response.Redirect(url);
            } else {
                // To Close Rollover or PopUp window after a page is submitted
                if (navUrl !=null && !shouldRedirect) {
                    this.Page.ShouldSaveControlsToSession = true;
                    this.Page.CloseWindow(true);
                } // if
            } // if
        
        } // TaskRowViewButton_Click

        public virtual void UserId1_Click(object sender, System.EventArgs args) {
            // The placeholder names this row and the FK_Task_UserID foreign key, so the target is
            // the user referred to by this task rather than the task itself.
            string url = "../Users/ShowUsersPage.aspx?Users={TaskTableControlRow:FK:FK_Task_UserID}";
            bool shouldRedirect = true;
            string navArgument = null;
            String navUrl = navArgument;
            try {
         
                DbUtils.StartTransaction();
                url = ModifyRedirectUrl(url, "", false);
                url = Page.ModifyRedirectUrl(url, "", false);
                // Navigate to action for foreign key link
                this.Page.CommitTransaction(sender);
        
            } // try
            catch (Exception ex) {
                this.Page.RollBackTransaction(sender);
                shouldRedirect = false;
                this.Page.ErrorOnPage = true;
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } // catch
            finally {
                DbUtils.EndTransaction();
            } // try

            if (shouldRedirect) {
                // Redirect to another page or postback if necessary 
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.Response.Redirect(url);
            } else {
                // To Close Rollover or PopUp window after a page is submitted
                if (navUrl !=null && !shouldRedirect) {
                    this.Page.ShouldSaveControlsToSession = true;
                    this.Page.CloseWindow(true);
                } // if
            } // if
        
        } // UserId1_Click

        #region "Helper Properties"
        
        public virtual bool IsNewRecord {
            get {
                return _IsNewRecord;
            }
            set {
                _IsNewRecord = value;
            }
        }
        /// <summary>
        /// Defaults to true, so a row counts as new until DataBind or view state says otherwise.
        /// </summary>
        private bool _IsNewRecord = true;

        public virtual bool DataChanged {
            get {
                return _DataChanged;
            }
            set {
                _DataChanged = value;
            }
        }
        
        public virtual bool ResetData {
            get {
                return _ResetData;
            }
            set {
                _ResetData = value;
            }
        }
        
        /// <summary>
        /// Each of these control properties searches the row's control tree by ID on every access
        /// and casts the result to the expected control type.
        /// </summary>
        public System.Web.UI.WebControls.Literal ExpectedEndDate {
            get {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "ExpectedEndDate")));
            }
        }
        
        public System.Web.UI.WebControls.Literal StartedDate {
            get {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StartedDate")));
            }
        }
        
        public System.Web.UI.WebControls.Literal TaskDscription {
            get {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TaskDscription")));
            }
        }
        
        public System.Web.UI.WebControls.CheckBox TaskRecordRowSelection {
            get {
                return ((System.Web.UI.WebControls.CheckBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TaskRecordRowSelection")));
            }
        }
        
        public System.Web.UI.WebControls.ImageButton TaskRowCopyButton {
            get {
                return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TaskRowCopyButton")));
            }
        }
        
        public System.Web.UI.WebControls.ImageButton TaskRowDeleteButton {
            get {
                return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TaskRowDeleteButton")));
            }
        }
        
        public System.Web.UI.WebControls.ImageButton TaskRowEditButton {
            get {
                return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TaskRowEditButton")));
            }
        }
        
        public System.Web.UI.WebControls.ImageButton TaskRowViewButton {
            get {
                return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TaskRowViewButton")));
            }
        }
        
        public System.Web.UI.WebControls.LinkButton UserId1 {
            get {
                return ((System.Web.UI.WebControls.LinkButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UserId1")));
            }
        }
        
        /// <summary>
        /// Kept in view state so the record key survives postbacks; it holds the XML form of the
        /// record key.
        /// </summary>
        public string RecordUniqueId {
            get {
                return (string)this.ViewState["BaseTaskTableControlRow_Rec"];
            }
            set {
                this.ViewState["BaseTaskTableControlRow_Rec"] = value;
            }
        }
        
        public TaskRecord DataSource {
            get {
                return (TaskRecord)this._DataSource;
            }
            set {
                this._DataSource = value;
            }
        }

        // To access "checkSum" of a control
        public virtual string CheckSum {
            get {
                return _checkSum;
            }
            set {
                _checkSum = value;
            }
        }
        
        #endregion
        
        #region "Helper Functions"
        
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt) {
            TaskRecord rec = null;

            // Errors while getting the record are ignored here; what matters is only whether a
            // record is needed.
            try {
                rec = GetRecord();
            } catch (Exception) { } // try-catch

            // Error - data source not set.
            if (rec == null && url.IndexOf("{") >= 0) {
                throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));
            }
            return ModifyRedirectUrl(url, arg, rec, bEncrypt);
          
        }
        
        /// <summary>
        /// The loaded DataSource is preferred; otherwise the record is read by the key in view
        /// state, and with neither available a localized error is thrown.
        /// </summary>
        public TaskRecord GetRecord() {
            if (this.DataSource != null) {
                return this.DataSource;
            }
            
            if (this.RecordUniqueId != null) {
                return BaseTaskTable.GetRecord(this.RecordUniqueId, true);
            }
            
            // Error, record could not be retrieved.
            throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "velnelio"));
        }
        
        /// <summary>
        /// Hides the base Page property with the application page type, so page members such as
        /// ErrorOnPage and GetResourceValue can be used without casts.
        /// </summary>
        public new BaseApplicationPage Page {
            get {
                return ((BaseApplicationPage)base.Page);
            }
        }
        
        #endregion

        
}
    
    /// <summary>
    /// Empty subclass; because the base members are virtual, custom behaviour for a row can be
    /// added here by overriding them.
    /// </summary>
    public class TaskTableControlRow : BaseTaskTableControlRow
    {
        // The BaseTaskTableControlRow implements code for a ROW within the
    // the TaskTableControl table. The BaseTaskTableControlRow implements the DataBind and SaveData methods.

        public TaskTableControlRow()
            : base()
        {
        }

    }
#endregion
}
