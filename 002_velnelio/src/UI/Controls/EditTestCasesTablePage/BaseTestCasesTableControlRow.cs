/*
 * Edits one test case record as a row inside an enclosing TestCasesTableControl, binding its
 * fields to text boxes, a rich-text editor and three lookup drop-downs. Control_Init wires the
 * button and drop-down events, and LoadData picks the record by the key kept in view state, or
 * creates a new record when there is no key. DataBind then fills the controls and records the
 * checksum and key. SaveData reloads the record and rejects the save if its checksum differs from
 * the one captured at bind time, then copies control values back and saves only changed records.
 * Control_PreRender reloads and rebinds inside a transaction whenever the row or page asks for it.
 * IsNewRecord, CheckSum and RecordUniqueId survive postbacks through view state, while
 * DataChanged, ResetData and DataSource start fresh on each request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses.Utils;
using velnelio.Business;
using velnelio.Data;
using velnelio.UI;

namespace velnelio.UI.Controls.EditTestCasesTablePage
{
#region "Section 1: Place your customizations here."

    
/// <summary>
/// Row members are virtual so that TestCasesTableControlRow, which Delete and the delete button
/// cast this instance to, can override them.
/// </summary>
public class BaseTestCasesTableControlRow : BaseApplicationRecordControl
{
        /// <summary>
        /// Init runs before Load and PreRender, so the handlers attached in Control_Init are in
        /// place before postback click and selection events are raised.
        /// </summary>
        public BaseTestCasesTableControlRow()
        {
            // Subscribing here in the constructor means every instance gets the same lifecycle
            // wiring, whatever markup hosts it.
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        /// <summary>
        /// Attaches the server click handlers and prepares the three add-record links so that the
        /// browser opens them as popups.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {

            this.TestCasesRowViewButton.Click += new ImageClickEventHandler(TestCasesRowViewButton_Click);
            this.TestCasesRowEditButton.Click += new ImageClickEventHandler(TestCasesRowEditButton_Click);
            this.TestCasesRowDeleteButton.Click += new ImageClickEventHandler(TestCasesRowDeleteButton_Click);
            // Appends a query string to whatever RedirectUrl the markup gave the link, passing the
            // drop-down's UniqueID as Target and a column name as DFKA; if the attribute is unset,
            // the result is just the query string, because concatenating a null string yields the
            // other operand.
            this.taskIDAddRecordLink.Attributes["RedirectUrl"] += "?Target=" + taskID.UniqueID + "&DFKA=TaskID";
            // The onClick script opens the URL in a new 900 by 700 window and returns false, which
            // cancels the postback, so the server Click handler runs only when the script does
            // not.
            this.taskIDAddRecordLink.Attributes["onClick"] = "window.open('" + this.taskIDAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            this.taskIDAddRecordLink.Click += new ImageClickEventHandler(taskIDAddRecordLink_Click);
            // Same popup setup as the task link, pointed at the TestResult drop-down.
            this.TestResultAddRecordLink.Attributes["RedirectUrl"] += "?Target=" + TestResult.UniqueID + "&DFKA=TestResult";
            this.TestResultAddRecordLink.Attributes["onClick"] = "window.open('" + this.TestResultAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            this.TestResultAddRecordLink.Click += new ImageClickEventHandler(TestResultAddRecordLink_Click);
            // Same popup setup for the user drop-down; the drop-down is UserId1 while the DFKA
            // name passed is UserName.
            this.UserId1AddRecordLink.Attributes["RedirectUrl"] += "?Target=" + UserId1.UniqueID + "&DFKA=UserName";
            this.UserId1AddRecordLink.Attributes["onClick"] = "window.open('" + this.UserId1AddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            this.UserId1AddRecordLink.Click += new ImageClickEventHandler(UserId1AddRecordLink_Click);
            // These handlers keep a posted drop-down value selectable even when it is not among
            // the items the server built.
            this.taskID.SelectedIndexChanged += new System.EventHandler(this.taskID_SelectedIndexChanged);
            this.TestResult.SelectedIndexChanged += new System.EventHandler(this.TestResult_SelectedIndexChanged);
            this.UserId1.SelectedIndexChanged += new System.EventHandler(this.UserId1_SelectedIndexChanged);

        }

        /// <summary>
        /// Adds the delete confirmation on every load, so it is present each time the row renders.
        /// </summary>
        protected virtual void Control_Load(object sender, EventArgs e)
        {

            // When the user cancels the confirm dialog, the script returns false and no postback
            // occurs, so TestCasesRowDeleteButton_Click runs only after confirmation.
            this.TestCasesRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteRecordConfirm", "velnelio") + "'));");

        }

        
        /// <summary>
        /// Replaces DataSource on every call, so any values already parsed into the previous record
        /// object are discarded.
        /// </summary>
        public virtual void LoadData()
        {
        
            // A null key and an empty key are both treated as no key, so the row falls through to
            // creating a new unsaved record.
            if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
            {
                this.DataSource = BaseTestCasesTable.GetRecord(this.RecordUniqueId, true);
                return;
            }

        
            // A new TestCasesRecord has IsCreated false, which DataBind uses to choose column
            // defaults and to keep IsNewRecord true.
            this.DataSource = new TestCasesRecord();

        }

        /// <summary>
        /// Pushes DataSource values into the controls and records the tracking state that SaveData
        /// and Delete depend on.
        /// </summary>
        public override void DataBind()
        {
        
            base.DataBind();

            // A null DataSource leaves the controls as base.DataBind left them and skips all
            // tracking updates.
            if (this.DataSource == null)
                return;

        
            // Set the values being tracked for record updates.
            if (this.DataSource.GetCheckSumValue() != null)
            {
                // The checksum is captured only while CheckSum is empty. On later binds, the value
                // restored from view state stays the reference point for the concurrency check in
                // SaveData. SaveData clears it so that the next bind takes the fresh value.
                if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
                {
                    this.CheckSum = this.DataSource.GetCheckSumValue().Value;
                }
            }
        
            // Each drop-down uses a three-way choice. A specified field is selected as stored, a
            // record not yet created gets the column default, and a created record without the
            // field gets no preselected value. Each list loads at most 100 rows.
            if (this.DataSource.taskIDSpecified)
            {
                this.PopulatetaskIDDropDownList(this.DataSource.taskID.ToString(), 100);
            }
            else if (!this.DataSource.IsCreated)
            {
                // Set the default value.
                this.PopulatetaskIDDropDownList(BaseTestCasesTable.taskID.DefaultValue, 100);
            }
            else
            {
                this.PopulatetaskIDDropDownList(null, 100);
            }
        
            // Text fields go through the record's Format when the value is set, and through the
            // column's Format applied to its default value otherwise, so new and blank rows show
            // the same formatting as stored ones.
            if (this.DataSource.TestCaseNameSpecified)
            {
                string formattedValue = this.DataSource.Format(BaseTestCasesTable.TestCaseName);
                this.TestCaseName.Text = formattedValue;
            }
            else
            {
                this.TestCaseName.Text = ((BaseColumn)BaseTestCasesTable.TestCaseName).Format(BaseTestCasesTable.TestCaseName.DefaultValue);
            }
        
            if (this.DataSource.RequirementsSpecified)
            {
                string formattedValue = this.DataSource.Format(BaseTestCasesTable.Requirements);
                this.Requirements.Text = formattedValue;
            }
            else
            {
                this.Requirements.Text = ((BaseColumn)BaseTestCasesTable.Requirements).Format(BaseTestCasesTable.Requirements.DefaultValue);
            }
        
            if (this.DataSource.PrerequisiteSpecified)
            {
                string formattedValue = this.DataSource.Format(BaseTestCasesTable.Prerequisite);
                this.Prerequisite.Text = formattedValue;
            }
            else
            {
                this.Prerequisite.Text = ((BaseColumn)BaseTestCasesTable.Prerequisite).Format(BaseTestCasesTable.Prerequisite.DefaultValue);
            }
        
            if (this.DataSource.ReprStepsSpecified)
            {
                string formattedValue = this.DataSource.Format(BaseTestCasesTable.ReprSteps);
                this.ReprSteps.Value = formattedValue;
                // The editor's language follows the current UI culture name, for example "en-US",
                // on both branches.
                this.ReprSteps.DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
            }
            else
            {
                this.ReprSteps.DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
                this.ReprSteps.Value = ((BaseColumn)BaseTestCasesTable.ReprSteps).Format(BaseTestCasesTable.ReprSteps.DefaultValue);
            }
        
            if (this.DataSource.ExpectedResultSpecified)
            {
                string formattedValue = this.DataSource.Format(BaseTestCasesTable.ExpectedResult);
                this.ExpectedResult.Text = formattedValue;
            }
            else
            {
                this.ExpectedResult.Text = ((BaseColumn)BaseTestCasesTable.ExpectedResult).Format(BaseTestCasesTable.ExpectedResult.DefaultValue);
            }
        
            if (this.DataSource.TestResultSpecified)
            {
                this.PopulateTestResultDropDownList(this.DataSource.TestResult.ToString(), 100);
            }
            else if (!this.DataSource.IsCreated)
            {
                // Set the default value.
                this.PopulateTestResultDropDownList(BaseTestCasesTable.TestResult.DefaultValue, 100);
            }
            else
            {
                this.PopulateTestResultDropDownList(null, 100);
            }
        
            // The record column is UserId0 while the drop-down control is named UserId1; both
            // names are used as they stand.
            if (this.DataSource.UserId0Specified)
            {
                this.PopulateUserId1DropDownList(this.DataSource.UserId0.ToString(), 100);
            }
            else if (!this.DataSource.IsCreated)
            {
                // Set the default value.
                this.PopulateUserId1DropDownList(BaseTestCasesTable.UserId0.DefaultValue, 100);
            }
            else
            {
                this.PopulateUserId1DropDownList(null, 100);
            }

        
            // IsNewRecord is reset on every bind, so it tracks whether the current DataSource
            // already exists in the table.
            this.IsNewRecord = true;
            if (this.DataSource.IsCreated)
            {
                this.IsNewRecord = false;
                // The key is stored as an XML string that LoadData and GetRecord pass to
                // BaseTestCasesTable.GetRecord, and that Delete turns back into a KeyValue with
                // KeyValue.XmlToKey.
                this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }

        }

        
        /// <summary>
        /// Reloads the stored record, checks the checksum, parses the controls into the record and
        /// saves it only if a value changed. Exceptions are not caught here, so callers see the
        /// checksum and validation failures.
        /// </summary>
        public virtual void SaveData()
        {
        
            // Reloading first gives a fresh copy of the stored record to compare against. User
            // input is then re-applied by GetUIData, so nothing typed is lost.
            this.LoadData();
            // Example: the row was bound when the checksum was "A", and another user has since
            // saved, making the stored checksum "B". The comparison fails and the localized error
            // is thrown before any value is written. The check is skipped when either checksum is
            // null.
            if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value) {
                throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
            }
        
            // Validate runs before GetUIData and Save, so an override that throws stops the save
            // with the record unchanged.
            this.Validate();
            // GetUIData needs a DataSource, which LoadData has just set.
            this.GetUIData();

        
            // Unchanged records are not written, but the row's own flags below are still set, so
            // the row rebinds in PreRender either way.
            if (this.DataSource.IsAnyValueChanged)
            {
                // After a real save, both flags are also set on the enclosing
                // TestCasesTableControl, found by name, so that the table itself is marked as
                // changed and due for a reset.
                this.DataSource.Save();

                    ((TestCasesTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "TestCasesTableControl")).DataChanged = true;
                    ((TestCasesTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "TestCasesTableControl")).ResetData = true;
            }

            // These flags make Control_PreRender reload and rebind this row on the same request.
            this.DataChanged = true;
            this.ResetData = true;
            // Clearing CheckSum lets the next DataBind capture the checksum of the record just
            // saved, instead of keeping the pre-save value.
            this.CheckSum = "";
        }

        
        /// <summary>
        /// Copies every bound control back into DataSource, using Parse to convert each string to
        /// its column's type.
        /// </summary>
        public virtual void GetUIData()
        {
        
            // Drop-downs are read with GetValueSelectedPageRequest on the control rather than
            // through the control's SelectedValue.
            this.DataSource.Parse(BaseClasses.Utils.MiscUtils.GetValueSelectedPageRequest(this.taskID), BaseTestCasesTable.taskID);
            this.DataSource.Parse(this.TestCaseName.Text, BaseTestCasesTable.TestCaseName);
            this.DataSource.Parse(this.Requirements.Text, BaseTestCasesTable.Requirements);
            this.DataSource.Parse(this.Prerequisite.Text, BaseTestCasesTable.Prerequisite);
            // The editor's Value property holds its content, where the other text fields use Text.
            this.DataSource.Parse(this.ReprSteps.Value, BaseTestCasesTable.ReprSteps);
            this.DataSource.Parse(this.ExpectedResult.Text, BaseTestCasesTable.ExpectedResult);
            this.DataSource.Parse(BaseClasses.Utils.MiscUtils.GetValueSelectedPageRequest(this.TestResult), BaseTestCasesTable.TestResult);
            // The UserId1 control writes to the UserId0 column, mirroring DataBind.
            this.DataSource.Parse(BaseClasses.Utils.MiscUtils.GetValueSelectedPageRequest(this.UserId1), BaseTestCasesTable.UserId0);

        }

        
        /// <summary>
        /// Returns null; a subclass can override it to supply a filter.
        /// </summary>
        public virtual WhereClause CreateWhereClause()
        {

            return null;

        }
        

        
        /// <summary>
        /// Empty hook called by SaveData between the checksum check and GetUIData; an override that
        /// throws aborts the save before the record is written.
        /// </summary>
        public virtual void Validate()
        {
        }

        /// <summary>
        /// Deletes the stored record immediately and flags the enclosing table; rows that were
        /// never saved have nothing to delete.
        /// </summary>
        public virtual void Delete()
        {

            // IsNewRecord comes from view state on postback, so this check still holds after the
            // page round trip.
            if (this.IsNewRecord)
                return;

            // Requires RecordUniqueId to hold the XML key string that DataBind wrote for a created
            // record.
            KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
            BaseTestCasesTable.DeleteRecord(pk);

                    ((TestCasesTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "TestCasesTableControl")).DataChanged = true;
                    ((TestCasesTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "TestCasesTableControl")).ResetData = true;
        }

        
        /// <summary>
        /// Reloads and rebinds the row inside a transaction just before rendering, so the output
        /// reflects saves and deletes made during this request.
        /// </summary>
        private void Control_PreRender(object sender, System.EventArgs e)
        {

            try
            {
                DbUtils.StartTransaction();

                
                // When ErrorOnPage is set, the rebind is skipped so the user's posted input stays
                // in the controls. Otherwise a rebind happens on page refresh, or when DataChanged
                // or ResetData was set by SaveData or other code.
                if(!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
                {
                    this.LoadData();
                    this.DataBind();
                }

            }
            catch(Exception ex)
            {
                // Failures are shown as a script alert under the key BUTTON_CLICK_MESSAGE, not
                // rethrown, so the page still renders.
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                // The finally block ends the transaction on both success and failure.
                DbUtils.EndTransaction();
            }

        }

        
        /// <summary>
        /// Restores the two tracked values that SaveViewState wrote; a missing or empty entry
        /// leaves the field at its default (IsNewRecord true, CheckSum null).
        /// </summary>
        protected override void LoadViewState(Object savedState)
        {
            base.LoadViewState(savedState);
            string isNewRecord = (string)ViewState["IsNewRecord"];
            if (isNewRecord != null && isNewRecord.Length > 0) {
                // Boolean.Parse accepts the "True" or "False" text that bool.ToString wrote in
                // SaveViewState.
                this.IsNewRecord = Boolean.Parse(isNewRecord);
            }
            string myCheckSum = (string)ViewState["CheckSum"];
            if (myCheckSum != null && myCheckSum.Length > 0) {
                this.CheckSum = myCheckSum;
            }
        }

        
        /// <summary>
        /// The entries are written before base.SaveViewState is called, so they are included in the
        /// state that method returns.
        /// </summary>
        protected override Object SaveViewState()
        {
            // CheckSum may be null or empty here; LoadViewState ignores both, so an empty checksum
            // round-trips as unset.
            ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
            ViewState["CheckSum"] = this.CheckSum;
            return (base.SaveViewState());
        }

        /// <summary>
        /// These two flags are not persisted across requests; each request starts them false until
        /// SaveData, Delete or other code sets them, and Control_PreRender reads them.
        /// </summary>
        private bool _DataChanged = false;
        private bool _ResetData = false;
        
        /// <summary>
        /// Stays true until DataBind sees a created record; round-trips through view state so that
        /// Delete and the delete button can rely on it on postback.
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
        /// Stored directly in view state under the key "BaseTestCasesTableControlRow_Rec", so it
        /// survives postbacks without LoadViewState handling it.
        /// </summary>
        public string RecordUniqueId
        {
            get
            {
                return (string)this.ViewState["BaseTestCasesTableControlRow_Rec"];
            }
            set
            {
                this.ViewState["BaseTestCasesTableControlRow_Rec"] = value;
            }
        }
        

        /// <summary>
        /// Lives only for the current request; it is null until LoadData or other code assigns it,
        /// and GetRecord falls back to the key when it is null.
        /// </summary>
        public TestCasesRecord DataSource
        {
            get
            {
                return (TestCasesRecord)this._DataSource;
            }
            set
            {
                this._DataSource = value;
            }
        }
        private TestCasesRecord _DataSource = null;

        
        /// <summary>
        /// Holds the checksum captured at bind time; SaveData compares it with the freshly loaded
        /// record to detect edits by another user.
        /// </summary>
        public virtual string CheckSum {
            get {
                return this._checkSum;
            }
            set {
                this._checkSum = value;
            }
        }

        private string _checkSum;

        public virtual int TotalPages {
            get {
                return this._TotalPages;
            }
            set {
                this._TotalPages = value;
            }
        }

        private int _TotalPages = 0;
        public virtual int PageIndex {
            get {
                return this._PageIndex;
            }
            set {
                this._PageIndex = value;
            }
        }

        private int _PageIndex = 0;
        public virtual bool DisplayLastPage {
            get {
                return this._DisplayLastPage;
            }
            set {
                this._DisplayLastPage = value;
            }
        }

        private bool _DisplayLastPage = false;
        
        
        // To customize, override this method in TestCasesTableControlRow.
        public virtual WhereClause CreateWhereClause_taskIDDropDownList()
        {

            // Returns a new, empty WhereClause; overriding this in TestCasesTableControlRow
            // changes which tasks the drop-down lists.
            WhereClause wc = new WhereClause();

            return wc;
        }

        // To customize, override this method in TestCasesTableControlRow.
        public virtual WhereClause CreateWhereClause_TestResultDropDownList()
        {

            WhereClause wc = new WhereClause();

            return wc;
        }

        // To customize, override this method in TestCasesTableControlRow.
        public virtual WhereClause CreateWhereClause_UserId1DropDownList()
        {

            WhereClause wc = new WhereClause();

            return wc;
        }
        

        // event handler for ImageButton
        
        public virtual void TestCasesRowViewButton_Click(object sender, ImageClickEventArgs args)
        {

            // The URL carries a {PK} placeholder, so the row's ModifyRedirectUrl needs a record
            // and throws when none can be found.
            string url = "../TestCases/ShowTestCasesPage.aspx?TestCases={PK}";
            bool shouldRedirect = true;

            try
            {
                DbUtils.StartTransaction();

                // The row's ModifyRedirectUrl is applied first, then the page's, each receiving
                // the other's output.
                url = this.ModifyRedirectUrl(url, "", false);
                url = this.Page.ModifyRedirectUrl(url, "", false);

                // The commit comes only after both URL steps succeed; any exception jumps to the
                // rollback instead.
                this.Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                // Rolling back, cancelling the redirect and setting ErrorOnPage together make
                // Control_PreRender skip its rebind and leave the posted values shown.
                this.Page.RollBackTransaction(sender);
                shouldRedirect = false;
                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }

            // Redirecting only after the finally block has ended the transaction keeps
            // Response.Redirect, which ends the response with a ThreadAbortException, out of the
            // catch block.
            if (shouldRedirect)
            {
                this.Page.ShouldSaveControlsToSession = true;
                // ShouldSaveControlsToSession is set just before leaving so the page can store
                // control state for when the user returns.
                this.Page.Response.Redirect(url);
            }

        }
        

        // event handler for ImageButton
        
        public virtual void TestCasesRowEditButton_Click(object sender, ImageClickEventArgs args)
        {

            // Same flow as the view button, targeting the edit page with the {PK} placeholder.
            string url = "../TestCases/EditTestCasesPage.aspx?TestCases={PK}";
            bool shouldRedirect = true;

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
                shouldRedirect = false;
                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }

            if (shouldRedirect)
            {
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.Response.Redirect(url);
            }

        }
        

        // event handler for ImageButton
        
        public virtual void TestCasesRowDeleteButton_Click(object sender, ImageClickEventArgs args)
        {

            // Does not delete the record here: it hides the row and, for stored records, hands the
            // row to the enclosing table's deleted-ID list.
            try
            {
                DbUtils.StartTransaction();

                // Skipping page refreshes stops a resubmitted request from adding the same row to
                // the deleted list again.
                if(!this.Page.IsPageRefresh) {
                    TestCasesTableControl parentCtl = (TestCasesTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "TestCasesTableControl");
                    if (parentCtl != null) {
                        if (!this.IsNewRecord) {
                            // New rows are only hidden, because they have no stored key to delete.
                            parentCtl.AddToDeletedRecordIds((TestCasesTableControlRow)this);
                        }
                        // Hiding happens only when a parent table control is found; otherwise the
                        // row stays visible and nothing is recorded.
                        this.Visible = false;
                    }
                }

                this.Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;
            
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }
        

        // event handler for ImageButton
        
        public virtual void taskIDAddRecordLink_Click(object sender, ImageClickEventArgs args)
        {

            // Server-side fallback for the task add link, used only if its onClick script does not
            // cancel the postback.
            string url = "../Task/AddTaskPage.aspx";
            bool shouldRedirect = true;

            try
            {
                DbUtils.StartTransaction();

                // The URL has no "{", so ModifyRedirectUrl does not throw even when the row has no
                // record.
                url = this.ModifyRedirectUrl(url, "", false);
                url = this.Page.ModifyRedirectUrl(url, "", false);

                this.Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                this.Page.RollBackTransaction(sender);
                shouldRedirect = false;
                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }

            if (shouldRedirect)
            {
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.Response.Redirect(url);
            }

        }
        

        // event handler for ImageButton
        
        public virtual void TestResultAddRecordLink_Click(object sender, ImageClickEventArgs args)
        {

            // Same fallback pattern for the TestResult add link; the URL has no placeholder.
            string url = "../TestResults/AddTestResultsPage.aspx";
            bool shouldRedirect = true;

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
                shouldRedirect = false;
                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }

            if (shouldRedirect)
            {
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.Response.Redirect(url);
            }

        }
        

        // event handler for ImageButton
        
        public virtual void UserId1AddRecordLink_Click(object sender, ImageClickEventArgs args)
        {

            // Same fallback pattern for the user add link; the URL has no placeholder.
            string url = "../Users/AddUsersPage.aspx";
            bool shouldRedirect = true;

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
                shouldRedirect = false;
                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }

            if (shouldRedirect)
            {
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.Response.Redirect(url);
            }

        }
        
  

        // Populate the drop downs
        
        protected virtual void PopulatetaskIDDropDownList(string selectedValue, int maxItems)
        {

            // Rebuilds the task list from up to maxItems rows, then makes sure the stored value is
            // selectable and adds a "please select" entry at the top.
            WhereClause wc = CreateWhereClause_taskIDDropDownList();

            // Create the OrderBy clause to order the generated list.
            OrderBy orderBy = new OrderBy(false, true);
            // Items are sorted by TaskID in ascending order, the same column that supplies both
            // value and text.
            orderBy.Add(BaseTaskTable.TaskID, OrderByItem.OrderDir.Asc);

            this.taskID.Items.Clear();
            // Rows are fetched from offset 0 up to maxItems, so with 100 rows requested, any task
            // beyond the first 100 is missing from the list.
            foreach (TaskRecord itemValue in BaseTaskTable.GetRecords(wc, orderBy, 0, maxItems))
            {
                string fieldValue = null;
                // Create the item text by using the Format method of the associated column.
                string fieldText = null;
                
                // A row without TaskID still adds an item, with null text and value.
                if (itemValue.TaskIDSpecified) {
                    fieldValue = itemValue.TaskID.ToString();
                    fieldText = itemValue.Format(BaseTaskTable.TaskID);
                }
                
                ListItem item = new ListItem(fieldText, fieldValue);
                this.taskID.Items.Add(item);
            }

            // If the stored value matches no item, first as raw text and then formatted, it is
            // inserted at index 0 and selected. Example: with 100 tasks loaded and a stored value
            // of 250, the list becomes the placeholder, 250, and then the 100 loaded tasks.
            if (selectedValue != null && selectedValue.Length > 0 && !MiscUtils.SetSelectedValue(this.taskID, selectedValue) && !MiscUtils.SetSelectedValue(this.taskID, BaseTestCasesTable.taskID.Format(selectedValue))) {
                string fieldText = BaseTestCasesTable.taskID.Format(selectedValue);
                ListItem item = new ListItem(fieldText, selectedValue);
                item.Selected = true;
                this.taskID.Items.Insert(0, item);
            }
            
            
            // The placeholder goes in last at index 0, so it stays first even above an inserted
            // stored value; its value is "--PLEASE_SELECT--".
            this.taskID.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));

        }

        // Populate the drop downs
        
        protected virtual void PopulateTestResultDropDownList(string selectedValue, int maxItems)
        {

            // Same list-building scheme as the task list, reading the TestResults table.
            WhereClause wc = CreateWhereClause_TestResultDropDownList();

            // Create the OrderBy clause to order the generated list.
            OrderBy orderBy = new OrderBy(false, true);
            orderBy.Add(BaseTestResultsTable.TestResult, OrderByItem.OrderDir.Asc);

            this.TestResult.Items.Clear();
            foreach (TestResultsRecord itemValue in BaseTestResultsTable.GetRecords(wc, orderBy, 0, maxItems))
            {
                string fieldValue = null;
                // Create the item text by using the Format method of the associated column.
                string fieldText = null;
                
                // The item value is TestResultID, but the shown text and the sort order come from
                // the TestResult column.
                if (itemValue.TestResultIDSpecified) {
                    fieldValue = itemValue.TestResultID.ToString();
                    fieldText = itemValue.Format(BaseTestResultsTable.TestResult);
                }
                
                ListItem item = new ListItem(fieldText, fieldValue);
                this.TestResult.Items.Add(item);
            }

            if (selectedValue != null && selectedValue.Length > 0 && !MiscUtils.SetSelectedValue(this.TestResult, selectedValue) && !MiscUtils.SetSelectedValue(this.TestResult, BaseTestCasesTable.TestResult.Format(selectedValue))) {
                string fieldText = BaseTestCasesTable.TestResult.Format(selectedValue);
                ListItem item = new ListItem(fieldText, selectedValue);
                item.Selected = true;
                this.TestResult.Items.Insert(0, item);
            }
            
            
            this.TestResult.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));

        }

        // Populate the drop downs
        
        protected virtual void PopulateUserId1DropDownList(string selectedValue, int maxItems)
        {

            // Same list-building scheme, reading the Users table.
            WhereClause wc = CreateWhereClause_UserId1DropDownList();

            // Create the OrderBy clause to order the generated list.
            OrderBy orderBy = new OrderBy(false, true);
            // Users are sorted and shown by UserName0, while the item value is UserId0.
            orderBy.Add(BaseUsersTable.UserName0, OrderByItem.OrderDir.Asc);

            this.UserId1.Items.Clear();
            foreach (UsersRecord itemValue in BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
            {
                string fieldValue = null;
                // Create the item text by using the Format method of the associated column.
                string fieldText = null;
                
                if (itemValue.UserId0Specified) {
                    fieldValue = itemValue.UserId0.ToString();
                    fieldText = itemValue.Format(BaseUsersTable.UserName0);
                }
                
                ListItem item = new ListItem(fieldText, fieldValue);
                this.UserId1.Items.Add(item);
            }

            if (selectedValue != null && selectedValue.Length > 0 && !MiscUtils.SetSelectedValue(this.UserId1, selectedValue) && !MiscUtils.SetSelectedValue(this.UserId1, BaseTestCasesTable.UserId0.Format(selectedValue))) {
                string fieldText = BaseTestCasesTable.UserId0.Format(selectedValue);
                ListItem item = new ListItem(fieldText, selectedValue);
                item.Selected = true;
                this.UserId1.Items.Insert(0, item);
            }
            
            
            this.UserId1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));

        }

        // Control Page of this DBEC
        
        public BaseApplicationPage Page
        {
            // Hides the base Page property with a cast to BaseApplicationPage; hosting the row on
            // any other page type makes the cast throw InvalidCastException.
            get
            {
                return ((BaseApplicationPage)base.Page);
            }
        }

        
        // Control Record ImageButton
        
        public ImageButton TestCasesRowViewButton
        {
            // Every accessor below searches the row's control tree by ID on each access and does
            // not cache the result, so repeated uses repeat the search.
            get
            {
                return ((ImageButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TestCasesRowViewButton"));
            }
        }

        public ImageButton TestCasesRowEditButton
        {
            get
            {
                return ((ImageButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TestCasesRowEditButton"));
            }
        }

        public ImageButton TestCasesRowDeleteButton
        {
            get
            {
                return ((ImageButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TestCasesRowDeleteButton"));
            }
        }

        public CheckBox TestCasesRecordRowSelection
        {
            get
            {
                return ((CheckBox)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TestCasesRecordRowSelection"));
            }
        }
        

        // Control taskID 'dropdown'
        
        // Input controls
        public DropDownList taskID
        {
            // The SelectedIndexChanged handlers and GetUIData both reach this drop-down through
            // this lookup.
            get
            {
                return ((DropDownList)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "taskID"));
            }
        }


        public ImageButton taskIDAddRecordLink
        {
            get
            {
                return ((ImageButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "taskIDAddRecordLink"));
            }
        }
        

        public TextBox TestCaseName
        {
            get
            {
                return ((TextBox)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TestCaseName"));
            }

        }

        public TextBox Requirements
        {
            get
            {
                return ((TextBox)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Requirements"));
            }

        }

        public TextBox Prerequisite
        {
            get
            {
                return ((TextBox)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Prerequisite"));
            }

        }

        /// <summary>
        /// Rich-text editor control whose Value holds the repro steps.
        /// </summary>
        public FredCK.FCKeditorV2.FCKeditor ReprSteps
        {
            get
            {
                return ((FredCK.FCKeditorV2.FCKeditor)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "ReprSteps"));
            }

        }

        public TextBox ExpectedResult
        {
            get
            {
                return ((TextBox)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "ExpectedResult"));
            }

        }
        

        // Control TestResult 'dropdown'
        
        public DropDownList TestResult
        {
            get
            {
                return ((DropDownList)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TestResult"));
            }
        }


        public ImageButton TestResultAddRecordLink
        {
            get
            {
                return ((ImageButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TestResultAddRecordLink"));
            }
        }
        

        // Control UserId1 'dropdown'
        
        public DropDownList UserId1
        {
            get
            {
                return ((DropDownList)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UserId1"));
            }
        }


        public ImageButton UserId1AddRecordLink
        {
            get
            {
                return ((ImageButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UserId1AddRecordLink"));
            }
        }
        
        
        /// <summary>
        /// Looks up the row's record when it can, then passes it to the four-argument overload;
        /// only URLs containing "{" require a record.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt) {
            TestCasesRecord rec = null;
            
            try {
                // Any exception from GetRecord is swallowed, so a missing key simply leaves rec
                // null.
                rec = this.GetRecord();
            } catch (Exception) {
            }
            
            // Example: "../TestCases/ShowTestCasesPage.aspx?TestCases={PK}" with no record throws
            // the localized error, while "../Task/AddTaskPage.aspx" passes a null record on.
            if (rec == null && url.IndexOf("{") >= 0) {
                // Localization.
                throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));
            }
            

            // Calls the four-argument overload with the record, which may be null for URLs without
            // a brace.
            return ModifyRedirectUrl(url, arg, rec, bEncrypt);
        }

        /// <summary>
        /// Returns the in-memory record if there is one, otherwise loads it by key, and throws a
        /// localized error when neither is available.
        /// </summary>
        public TestCasesRecord GetRecord()
        {

            // Prefers DataSource so that values already parsed from the controls are used.
            if (this.DataSource != null)
            {
                return this.DataSource;
            }

            // Only null counts as missing here, so an empty key still reaches
            // BaseTestCasesTable.GetRecord.
            if (this.RecordUniqueId != null)
            {
                return BaseTestCasesTable.GetRecord(this.RecordUniqueId, true);
            }

            // Localization.
            throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "velnelio"));

        }    

        // Event Handler for OnSelectedIndexChanged
      
        protected virtual void taskID_SelectedIndexChanged(object sender, System.EventArgs args)
        {
            // If the selected value is not one of those selected through the web interface, add it
            string value = BaseClasses.Utils.MiscUtils.GetValueSelectedPageRequest(taskID);
            // If the posted value matches no item, first as raw text and then formatted, a
            // selected item for it is inserted at the top, so a value outside the loaded items
            // stays selected instead of being lost.
            if (value != null && value.Length > 0 && !BaseClasses.Utils.MiscUtils.SetSelectedValue(taskID, value) && !BaseClasses.Utils.MiscUtils.SetSelectedValue(taskID, BaseTestCasesTable.taskID.Format(value))) {
                string text = BaseTestCasesTable.taskID.Format(value);
                ListItem newItem = new ListItem(text, value);
                newItem.Selected = true;
                this.taskID.Items.Insert(0, newItem);
            }
        }
        // Event Handler for OnSelectedIndexChanged
      
        protected virtual void TestResult_SelectedIndexChanged(object sender, System.EventArgs args)
        {
            // If the selected value is not one of those selected through the web interface, add it
            string value = BaseClasses.Utils.MiscUtils.GetValueSelectedPageRequest(TestResult);
            // Same check-and-insert logic for TestResult, formatting through the TestResult column
            // of the test cases table.
            if (value != null && value.Length > 0 && !BaseClasses.Utils.MiscUtils.SetSelectedValue(TestResult, value) && !BaseClasses.Utils.MiscUtils.SetSelectedValue(TestResult, BaseTestCasesTable.TestResult.Format(value))) {
                string text = BaseTestCasesTable.TestResult.Format(value);
                ListItem newItem = new ListItem(text, value);
                newItem.Selected = true;
                this.TestResult.Items.Insert(0, newItem);
            }
        }
        // Event Handler for OnSelectedIndexChanged
      
        protected virtual void UserId1_SelectedIndexChanged(object sender, System.EventArgs args)
        {
            // If the selected value is not one of those selected through the web interface, add it
            string value = BaseClasses.Utils.MiscUtils.GetValueSelectedPageRequest(UserId1);
            // Same check-and-insert logic for UserId1, formatting through the UserId0 column.
            if (value != null && value.Length > 0 && !BaseClasses.Utils.MiscUtils.SetSelectedValue(UserId1, value) && !BaseClasses.Utils.MiscUtils.SetSelectedValue(UserId1, BaseTestCasesTable.UserId0.Format(value))) {
                string text = BaseTestCasesTable.UserId0.Format(value);
                ListItem newItem = new ListItem(text, value);
                newItem.Selected = true;
                this.UserId1.Items.Insert(0, newItem);
            }
        }

}
  
#endregion

  
}
