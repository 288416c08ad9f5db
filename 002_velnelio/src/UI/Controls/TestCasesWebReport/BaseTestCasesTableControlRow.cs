/*
 * Shows one database record as a read-only row of literals in a table, and handles reloading,
 * saving and deleting that record across postbacks. LoadData fetches the record named by the
 * view-state key RecordUniqueId (or creates a blank one), and DataBind copies its fields into the
 * literals. Long text is truncated, and some columns get a hover popup. PreRender repeats that
 * pair inside a transaction whenever the page or the flags ask for fresh data. SaveData and Delete
 * change the record, then raise DataChanged and ResetData on themselves or on the parent
 * TestCasesTableControl so the table rebinds. A checksum kept in view state between requests lets
 * SaveData detect that another user changed the row.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using velnelio.Business;

namespace velnelio.UI.Controls.TestCasesWebReport
{
  /// <summary>
  /// Holds the row's behaviour; the empty TestCasesTableControlRow below derives from it and is the
  /// type meant to carry overrides.
  /// </summary>
  public class BaseTestCasesTableControlRow : BaseApplicationRecordControl
  {
        /// <summary>
        /// The handlers are bound to virtual methods, so overrides of Control_Init and Control_Load
        /// in a subclass run on these events without being wired again.
        /// </summary>
        public BaseTestCasesTableControlRow()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        // To customize, override this method in TestCasesTableControlRow.
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
        }

        // To customize, override this method in TestCasesTableControlRow.
        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// A non-empty RecordUniqueId loads the stored record; a null or empty key gives a new,
        /// unsaved TestCasesRecord, so DataSource is never null after this call.
        /// </summary>
        public virtual void LoadData()
        {
            if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0) {
                this.DataSource = BaseTestCasesTable.GetRecord(this.RecordUniqueId, true);
            } else {
                this.DataSource = new velnelio.Business.TestCasesRecord();
            }
        }

        /// <summary>
        /// Each field follows the same pattern: it formats the value if the record has it, or the
        /// column's formatted default if not, then limits the length and falls back to a
        /// non-breaking space. Call LoadData first, because DataSource is not kept in view state.
        /// </summary>
        public override void DataBind()
        {
            // The base binding runs first so this method's Text assignments are not overwritten by
            // it.
            base.DataBind();

            // Make sure that the DataSource is initialized.
            if (this.DataSource == null) {
                // With no record, the literals keep whatever text they already had.
                return;
            }

            // Initialize the controls.

            if (this.DataSource.GetCheckSumValue() != null) {
                // The checksum is taken only when none is held, so the value captured on the first
                // render, restored from view state, survives later rebinds and SaveData can
                // compare it.
                if (this.CheckSum == null || this.CheckSum.Trim().Length == 0) {
                    this.CheckSum = this.DataSource.GetCheckSumValue().Value;
                }
            }

            // taskID
            if (this.DataSource.taskIDSpecified) {
                // The length test below counts characters after HTML encoding, so a 99-character
                // name containing one '&' becomes 103 characters and is truncated.
                string taskIDValue = this.DataSource.Format(BaseTestCasesTable.taskID);
                taskIDValue = System.Web.HttpUtility.HtmlEncode(taskIDValue);
                if (taskIDValue != null) {
                    int origLength = taskIDValue.Length;
                    // Clamping makes origLength equal 100 exactly when the encoded text is 100
                    // characters or longer, so the next test also truncates a value of exactly 100
                    // and appends "...".
                    if (origLength > 100) {
                        origLength = 100;
                    }
                    if (origLength == 100) {
                        taskIDValue = NetUtils.EncodeStringForHtmlDisplay(taskIDValue.Substring(0, origLength));
                        taskIDValue += "...";
                    }
                }
                taskID.Text = taskIDValue;
            } else {
                // A record without this field shows the column's default, formatted the same way
                // as a real value.
                this.taskID.Text = BaseTestCasesTable.taskID.Format(BaseTestCasesTable.taskID.DefaultValue);
            }
            if (this.taskID.Text == null || this.taskID.Text.Trim().Length == 0) {
                // Blank or whitespace-only text is replaced so the cell shows a non-breaking space
                // instead of nothing.
                this.taskID.Text = "&nbsp;";
            }

            // TestCaseName
            if (this.DataSource.TestCaseNameSpecified) {
                string TestCaseNameValue = this.DataSource.Format(BaseTestCasesTable.TestCaseName);
                TestCaseNameValue = System.Web.HttpUtility.HtmlEncode(TestCaseNameValue);
                if (TestCaseNameValue != null) {
                    int origLength = TestCaseNameValue.Length;
                    if (origLength > 100) {
                        origLength = 100;
                    }
                    if (origLength == 100) {
                        TestCaseNameValue = NetUtils.EncodeStringForHtmlDisplay(TestCaseNameValue.Substring(0, origLength));
                        TestCaseNameValue += "...";
                    }
                }
                TestCaseName.Text = TestCaseNameValue;
            } else {
                this.TestCaseName.Text = BaseTestCasesTable.TestCaseName.Format(BaseTestCasesTable.TestCaseName.DefaultValue);
            }
            if (this.TestCaseName.Text == null || this.TestCaseName.Text.Trim().Length == 0) {
                this.TestCaseName.Text = "&nbsp;";
            }

            // Requirements
            if (this.DataSource.RequirementsSpecified) {
                string RequirementsValue = this.DataSource.Format(BaseTestCasesTable.Requirements);
                RequirementsValue = System.Web.HttpUtility.HtmlEncode(RequirementsValue);
                if (RequirementsValue != null) {
                    // At or above this many encoded characters, the shortened text is wrapped in a
                    // link that loads the full value in a popup.
                    const int rolloverCutoff = 100;
                    int origLength = RequirementsValue.Length;
                    if (origLength > 100) {
                        origLength = 100;
                    }
                    // Example: 250 encoded characters gives origLength 100, so the link shows the
                    // first 100 characters followed by "...".
                    if (RequirementsValue.Length >= rolloverCutoff) {
                        // On hover, the anchor records the mouse position and calls
                        // delayRolloverPopup with a 500 delay. That call asks the page method
                        // GetRecordFieldValue for this record's full Requirements value, giving
                        // the business table type, the record ID, the field name and the label. A
                        // click sets gPersist and mouse-out closes the popup. Each backslash in
                        // the ID is written as four because the ID sits inside two nested levels
                        // of script string literals.
                        RequirementsValue = "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'OnMouseOver='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"velnelio.Business.TestCasesTable, App_Code\\\",\\\"" + this.DataSource.GetID().ToString().Replace(@"\", @"\\\\") + "\\\", \\\"Requirements\\\", \\\"Requirements\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + 
                        NetUtils.EncodeStringForHtmlDisplay(RequirementsValue.Substring(0, origLength));
                        if (origLength == 100) {
                            RequirementsValue += "...</a>";
                        } else {
                            RequirementsValue += "</a>";
                        }
                    } else if (origLength == 100) {
                        RequirementsValue = NetUtils.EncodeStringForHtmlDisplay(RequirementsValue.Substring(0, origLength));
                        RequirementsValue += "...";
                    }
                }
                Requirements.Text = RequirementsValue;
            } else {
                this.Requirements.Text = BaseTestCasesTable.Requirements.Format(BaseTestCasesTable.Requirements.DefaultValue);
            }
            if (this.Requirements.Text == null || this.Requirements.Text.Trim().Length == 0) {
                this.Requirements.Text = "&nbsp;";
            }

            // Prerequisite
            if (this.DataSource.PrerequisiteSpecified) {
                string PrerequisiteValue = this.DataSource.Format(BaseTestCasesTable.Prerequisite);
                PrerequisiteValue = System.Web.HttpUtility.HtmlEncode(PrerequisiteValue);
                if (PrerequisiteValue != null) {
                    const int rolloverCutoff = 100;
                    int origLength = PrerequisiteValue.Length;
                    if (origLength > 100) {
                        origLength = 100;
                    }
                    if (PrerequisiteValue.Length >= rolloverCutoff) {
                        // Same popup markup as for Requirements, passing the Prerequisite field
                        // name and label for this record.
                        PrerequisiteValue = "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'OnMouseOver='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"velnelio.Business.TestCasesTable, App_Code\\\",\\\"" + this.DataSource.GetID().ToString().Replace(@"\", @"\\\\") + "\\\", \\\"Prerequisite\\\", \\\"Prerequisite\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + 
                        NetUtils.EncodeStringForHtmlDisplay(PrerequisiteValue.Substring(0, origLength));
                        if (origLength == 100) {
                            PrerequisiteValue += "...</a>";
                        } else {
                            PrerequisiteValue += "</a>";
                        }
                    } else if (origLength == 100) {
                        PrerequisiteValue = NetUtils.EncodeStringForHtmlDisplay(PrerequisiteValue.Substring(0, origLength));
                        PrerequisiteValue += "...";
                    }
                }
                Prerequisite.Text = PrerequisiteValue;
            } else {
                this.Prerequisite.Text = BaseTestCasesTable.Prerequisite.Format(BaseTestCasesTable.Prerequisite.DefaultValue);
            }
            if (this.Prerequisite.Text == null || this.Prerequisite.Text.Trim().Length == 0) {
                this.Prerequisite.Text = "&nbsp;";
            }

            // ReprSteps
            if (this.DataSource.ReprStepsSpecified) {
                // ReprSteps follows a different order from the other long fields: encoding happens
                // inside the length clamp instead of before it, and short values get a table
                // wrapper.
                string ReprStepsValue = this.DataSource.Format(BaseTestCasesTable.ReprSteps);
                if (ReprStepsValue != null) {
                    const int rolloverCutoff = 100;
                    int origLength = ReprStepsValue.Length;
                    if (origLength > 100) {
                        origLength = 100;
                        ReprStepsValue = System.Web.HttpUtility.HtmlEncode(ReprStepsValue);
                    }
                    if (ReprStepsValue.Length >= rolloverCutoff) {
                        // Same popup markup as the other long fields, asking for the ReprSteps
                        // field with the label "Repr Steps".
                        ReprStepsValue = "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'OnMouseOver='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"velnelio.Business.TestCasesTable, App_Code\\\",\\\"" + this.DataSource.GetID().ToString().Replace(@"\", @"\\\\") + "\\\", \\\"ReprSteps\\\", \\\"Repr Steps\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + 
                        NetUtils.EncodeStringForHtmlDisplay(ReprStepsValue.Substring(0, origLength));
                        if (origLength == 100) {
                            ReprStepsValue += "...</a>";
                        } else {
                            ReprStepsValue += "</a>";
                            ReprStepsValue = "<table><tr><td>" + ReprStepsValue + "</td></tr></table>";
                        }
                    } else if (origLength == 100) {
                        ReprStepsValue = NetUtils.EncodeStringForHtmlDisplay(ReprStepsValue.Substring(0, origLength));
                        ReprStepsValue += "...";
                    } else {
                        // Values under 100 characters are placed in a one-cell table before being
                        // assigned to the literal.
                        ReprStepsValue = "<table><tr><td>" + ReprStepsValue + "</td></tr></table>";
                    }
                }
                ReprSteps.Text = ReprStepsValue;
            } else {
                this.ReprSteps.Text = BaseTestCasesTable.ReprSteps.Format(BaseTestCasesTable.ReprSteps.DefaultValue);
            }
            if (this.ReprSteps.Text == null || this.ReprSteps.Text.Trim().Length == 0) {
                this.ReprSteps.Text = "&nbsp;";
            }

            // ExpectedResult
            if (this.DataSource.ExpectedResultSpecified) {
                string ExpectedResultValue = this.DataSource.Format(BaseTestCasesTable.ExpectedResult);
                ExpectedResultValue = System.Web.HttpUtility.HtmlEncode(ExpectedResultValue);
                if (ExpectedResultValue != null) {
                    const int rolloverCutoff = 100;
                    int origLength = ExpectedResultValue.Length;
                    if (origLength > 100) {
                        origLength = 100;
                    }
                    if (ExpectedResultValue.Length >= rolloverCutoff) {
                        // Same popup markup, passing the ExpectedResult field and the label
                        // "Expected Result".
                        ExpectedResultValue = "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'OnMouseOver='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"velnelio.Business.TestCasesTable, App_Code\\\",\\\"" + this.DataSource.GetID().ToString().Replace(@"\", @"\\\\") + "\\\", \\\"ExpectedResult\\\", \\\"Expected Result\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + 
                        NetUtils.EncodeStringForHtmlDisplay(ExpectedResultValue.Substring(0, origLength));
                        if (origLength == 100) {
                            ExpectedResultValue += "...</a>";
                        } else {
                            ExpectedResultValue += "</a>";
                        }
                    } else if (origLength == 100) {
                        ExpectedResultValue = NetUtils.EncodeStringForHtmlDisplay(ExpectedResultValue.Substring(0, origLength));
                        ExpectedResultValue += "...";
                    }
                }
                ExpectedResult.Text = ExpectedResultValue;
            } else {
                this.ExpectedResult.Text = BaseTestCasesTable.ExpectedResult.Format(BaseTestCasesTable.ExpectedResult.DefaultValue);
            }
            if (this.ExpectedResult.Text == null || this.ExpectedResult.Text.Trim().Length == 0) {
                this.ExpectedResult.Text = "&nbsp;";
            }

            // TestResult
            if (this.DataSource.TestResultSpecified) {
                string TestResultValue = this.DataSource.Format(BaseTestCasesTable.TestResult);
                TestResultValue = System.Web.HttpUtility.HtmlEncode(TestResultValue);
                if (TestResultValue != null) {
                    int origLength = TestResultValue.Length;
                    if (origLength > 100) {
                        origLength = 100;
                    }
                    if (origLength == 100) {
                        TestResultValue = NetUtils.EncodeStringForHtmlDisplay(TestResultValue.Substring(0, origLength));
                        TestResultValue += "...";
                    }
                }
                TestResult.Text = TestResultValue;
            } else {
                this.TestResult.Text = BaseTestCasesTable.TestResult.Format(BaseTestCasesTable.TestResult.DefaultValue);
            }
            if (this.TestResult.Text == null || this.TestResult.Text.Trim().Length == 0) {
                this.TestResult.Text = "&nbsp;";
            }

            // UserId1
            if (this.DataSource.UserId0Specified) {
                // The UserId1 literal displays the UserId0 column of the record.
                string UserId1Value = this.DataSource.Format(BaseTestCasesTable.UserId0);
                UserId1Value = System.Web.HttpUtility.HtmlEncode(UserId1Value);
                if (UserId1Value != null) {
                    int origLength = UserId1Value.Length;
                    if (origLength > 100) {
                        origLength = 100;
                    }
                    if (origLength == 100) {
                        UserId1Value = NetUtils.EncodeStringForHtmlDisplay(UserId1Value.Substring(0, origLength));
                        UserId1Value += "...";
                    }
                }
                UserId1.Text = UserId1Value;
            } else {
                this.UserId1.Text = BaseTestCasesTable.UserId0.Format(BaseTestCasesTable.UserId0.DefaultValue);
            }
            if (this.UserId1.Text == null || this.UserId1.Text.Trim().Length == 0) {
                this.UserId1.Text = "&nbsp;";
            }

            // Only a record that reports IsCreated counts as existing; its ID is then stored as
            // XML in RecordUniqueId, which Delete later parses back into a key.
            this.IsNewRecord = true;
            if (this.DataSource.IsCreated)
            {
                this.IsNewRecord = false;
                RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }
        }

        /// <summary>
        /// Order matters: reload, compare the checksum, validate, read the UI, then save only if
        /// something changed.
        /// </summary>
        public virtual void SaveData()
        {
            // Reloads the current stored row so its checksum can be compared with the one captured
            // when the row was first shown.
            this.LoadData();
            // A mismatch means the stored row changed since it was displayed, and a localized
            // error is raised before anything is written. No check happens when either checksum is
            // missing.
            if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value) {
                throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
            }
            this.Validate();
            this.GetUIData();
            if (this.DataSource.IsAnyValueChanged) {
                // The parent table is flagged as well so its PreRender reloads every row, not just
                // this one.
                this.DataSource.Save();
                ((TestCasesTableControl)MiscUtils.GetParentControlObject(this, "TestCasesTableControl")).DataChanged = true;
                ((TestCasesTableControl)MiscUtils.GetParentControlObject(this, "TestCasesTableControl")).ResetData = true;
            }
            this.DataChanged = true;
            this.ResetData = true;
            // Clearing the checksum lets the next DataBind capture the saved row's new checksum;
            // an empty value is also not restored by LoadViewState.
            this.CheckSum = "";
        }

        /// <summary>
        /// Left empty here, so SaveData copies no user input into the record unless a subclass
        /// overrides this.
        /// </summary>
        public virtual void GetUIData()
        {
        }

        /// <summary>
        /// Returns no filter; a single row selects its record by RecordUniqueId instead.
        /// </summary>
        public virtual WhereClause CreateWhereClause()
        {
            return null;
        }

        public virtual void Validate()
        {
        }
        /// <summary>
        /// A row whose record was never stored has nothing to delete and returns quietly.
        /// </summary>
        public virtual void Delete()
        {
            if (this.IsNewRecord) {
                return;
            }

            // RecordUniqueId holds the XML key written by DataBind for stored records.
            KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
            
            // After the delete, the parent table is flagged so it reloads without the removed row.
            velnelio.Business.BaseTestCasesTable.DeleteRecord(pk);
            ((TestCasesTableControl)MiscUtils.GetParentControlObject(this, "TestCasesTableControl")).DataChanged = true;
            ((TestCasesTableControl)MiscUtils.GetParentControlObject(this, "TestCasesTableControl")).ResetData = true;
        }

        /// <summary>
        /// Rebinds late in the page cycle so changes made by event handlers on this request are
        /// shown.
        /// </summary>
        private void Control_PreRender(object sender, System.EventArgs e)
        {
            try {
                // The reload runs inside a transaction that the finally block always ends, even
                // when loading throws.
                DbUtils.StartTransaction();

                // A page already showing an error keeps its current display; otherwise a refresh
                // or either flag triggers a reload.
                if(!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
                    this.LoadData();
                    this.DataBind();
                }

            } catch (Exception ex) {
                // Failures reach the user as a script alert instead of an error page.
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                DbUtils.EndTransaction();
            }
        }

        /// <summary>
        /// Restores the two values that SaveViewState stored as strings. Missing or empty entries
        /// leave the current values in place.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            string isNewRecord = (string)ViewState["IsNewRecord"];
            if (isNewRecord != null && isNewRecord.Length > 0) {
                // Boolean.Parse accepts the "True"/"False" text written by SaveViewState.
                this.IsNewRecord = Boolean.Parse(isNewRecord);
            }
            string orgCS = (string)ViewState["CheckSum"];
            
            if (orgCS != null && orgCS.Length > 0) {
                this.CheckSum = orgCS;
            }
        }

        protected override object SaveViewState()
        {
            // Written before the base call so the entries are included in the state the base class
            // returns.
            ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
            ViewState["CheckSum"] = this.CheckSum;
            return (base.SaveViewState());
        }

        /// <summary>
        /// Starts true and becomes false only when DataBind sees a stored record or view state
        /// restores "False".
        /// </summary>
        private bool _IsNewRecord = true;
        public virtual bool IsNewRecord
        {
            get { return this._IsNewRecord; }
            set { this._IsNewRecord = value; }
        }

        /// <summary>
        /// Set by SaveData, or by outside code, to make PreRender reload and rebind this row.
        /// </summary>
        private bool _DataChanged = false;
        public virtual bool DataChanged
        {
            get { return this._DataChanged; }
            set { this._DataChanged = value; }
        }

        /// <summary>
        /// Like DataChanged, this flag asks PreRender to reload; SaveData sets both.
        /// </summary>
        private bool _ResetData = false;
        public virtual bool ResetData
        {
            get { return this._ResetData; }
            set { this._ResetData = value; }
        }

        /// <summary>
        /// Kept in view state, unlike DataSource, so the record key survives postbacks and LoadData
        /// can fetch the record again.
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
        /// Not persisted between requests; it is null on each postback until LoadData or a caller
        /// sets it.
        /// </summary>
        private TestCasesRecord _DataSource = null;
        public TestCasesRecord DataSource
        {
            get { return this._DataSource; }
            set { this._DataSource = value; }
        }

        /// <summary>
        /// The record checksum seen when the row was first rendered, carried between requests by
        /// view state.
        /// </summary>
        private string _checkSum;
        public virtual string CheckSum
        {
            get { return this._checkSum; }
            set { this._checkSum = value;}
        }

        private int _TotalPages = -1;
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

        private int _PageIndex = -1;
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

        private bool _DisplayLastPage = false;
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

        /// <summary>
        /// Searches this control's descendants by ID on every access. The result is null if no
        /// child has that ID, and the cast fails if the control found is not a Literal.
        /// </summary>
        public Literal taskID
        {
            get
            {
                return (Literal)MiscUtils.FindControlRecursively(this, "taskID");
            }
        }

        public Literal TestCaseName
        {
            get
            {
                return (Literal)MiscUtils.FindControlRecursively(this, "TestCaseName");
            }
        }

        public Literal Requirements
        {
            get
            {
                return (Literal)MiscUtils.FindControlRecursively(this, "Requirements");
            }
        }

        public Literal Prerequisite
        {
            get
            {
                return (Literal)MiscUtils.FindControlRecursively(this, "Prerequisite");
            }
        }

        public Literal ReprSteps
        {
            get
            {
                return (Literal)MiscUtils.FindControlRecursively(this, "ReprSteps");
            }
        }

        public Literal ExpectedResult
        {
            get
            {
                return (Literal)MiscUtils.FindControlRecursively(this, "ExpectedResult");
            }
        }

        public Literal TestResult
        {
            get
            {
                return (Literal)MiscUtils.FindControlRecursively(this, "TestResult");
            }
        }

        public Literal UserId1
        {
            get
            {
                return (Literal)MiscUtils.FindControlRecursively(this, "UserId1");
            }
        }

        /// <summary>
        /// A record is only needed when the URL has "{" placeholders; otherwise the URL is passed
        /// on even if no record could be found.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            TestCasesRecord rec = null;

            try {
                // Failures to get the record are ignored here so that URLs without placeholders
                // still work.
                rec = this.GetRecord();
            } catch (Exception) {
                ; // do nothing.
            }

            if (rec == null && url.IndexOf("{") >= 0) {
                // Localization.
                throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));
            }

            return ModifyRedirectUrl(url, arg, rec, bEncrypt);
        }

        /// <summary>
        /// Prefers the record already loaded. Otherwise it fetches by RecordUniqueId, where an
        /// empty key still counts as present, and it throws a localized error only when the key is
        /// null.
        /// </summary>
        public TestCasesRecord GetRecord()
        {

            if (this.DataSource != null) {
                return this.DataSource;
            }

            if (this.RecordUniqueId != null) {
                return BaseTestCasesTable.GetRecord(this.RecordUniqueId, true);
            }

            // Localization.
            throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "velnelio"));
        }

        /// <summary>
        /// Hides the base Page property with a cast to the application page type, which supplies
        /// GetResourceValue, ErrorOnPage and IsPageRefresh used above.
        /// </summary>
        public new velnelio.UI.BaseApplicationPage Page
        {
            get
            {
                return ((velnelio.UI.BaseApplicationPage)base.Page);
            }
        }
    }

  
/// <summary>
/// Empty subclass that inherits all row behaviour, and the place where the customization comments
/// above direct overrides.
/// </summary>
public class TestCasesTableControlRow : BaseTestCasesTableControlRow
{
}

}
