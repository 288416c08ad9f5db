/*
 * Renders one test case record as a row of a table control and handles that row's delete and
 * navigation buttons. Across postbacks the row keeps only the record's key (RecordUniqueId) and,
 * through view state, IsNewRecord and CheckSum. LoadData rebuilds the record object in DataSource
 * whenever it is needed. In PreRender, inside a transaction, LoadData and DataBind run when the
 * page reports a refresh or when DataChanged or ResetData is set, so the row shows current data
 * after a save or delete. DataBind formats each field into its control and shortens long text to
 * 100 characters behind a rollover popup link. Delete and SaveData act on the record by key and
 * also set DataChanged and ResetData on the enclosing TestCasesTableControl.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;
using velnelio.Business;

namespace velnelio.UI.Controls.ShowTestCasesTablePage
{
#pragma warning disable 1591

    /// <summary>
    /// Holds all the row's behaviour. Every member is virtual or public, so the concrete row class
    /// at the end, or any other subclass, can override single steps such as Validate, GetUIData or
    /// a button handler.
    /// </summary>
    public class BaseTestCasesTableControlRow : BaseApplicationRecordControl
    {
        /// <summary>
        /// The handlers are hooked in the constructor, so they are attached before the control's
        /// own Init fires. The Init handler then wires the child buttons.
        /// </summary>
        public BaseTestCasesTableControlRow()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        /// <summary>
        /// Each child control property performs a recursive lookup by ID, so the child controls
        /// must already exist at Init. The copy, delete, edit and view image buttons and the three
        /// link buttons each go to their own handler below.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            this.TestCasesRowCopyButton.Click += new ImageClickEventHandler(TestCasesRowCopyButton_Click);
            this.TestCasesRowDeleteButton.Click += new ImageClickEventHandler(TestCasesRowDeleteButton_Click);
            this.TestCasesRowEditButton.Click += new ImageClickEventHandler(TestCasesRowEditButton_Click);
            this.TestCasesRowViewButton.Click += new ImageClickEventHandler(TestCasesRowViewButton_Click);
            this.taskID.Click += new EventHandler(this.taskID_Click);
            this.TestResult.Click += new EventHandler(this.TestResult_Click);
            this.UserId1.Click += new EventHandler(this.UserId1_Click);
        }

        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
            // The result of confirm() is returned from the client click handler. Choosing Cancel
            // in the browser dialog therefore stops the postback, and
            // TestCasesRowDeleteButton_Click never runs. The dialog text comes from the
            // DeleteRecordConfirm resource.
            TestCasesRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteRecordConfirm", "velnelio") + "'));");
        }

        /// <summary>
        /// DataSource is a plain field, not view state, so it is null at the start of every request
        /// and must be filled here before DataBind or SaveData use it. With a non-empty key the
        /// stored record is fetched. With a null or empty key a blank TestCasesRecord is used
        /// instead, and DataBind leaves IsNewRecord true unless that record reports IsCreated.
        /// </summary>
        public virtual void LoadData()
        {
            if(this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
            {
                this.DataSource = TestCasesTable.GetRecord(this.RecordUniqueId, true);
                return;
            }
            this.DataSource = new velnelio.Business.TestCasesRecord();
        }

        public override void DataBind()
        {
            // The base bind runs first, and the assignments below then overwrite the control texts
            // with values taken from DataSource.
            base.DataBind();

            // Since this is a row in the table, the data for this row is stored in the DataSource property.
            // DataBind() method shouldn't execute if DataSource property is null.

            if(this.DataSource == null)
            {
                // Without a record there is nothing to show, and the controls keep whatever text
                // they already had.
                return;
            }

            //
            // Load data for each record and table UI control.
            // Ordering is important because child controls get 
            // their parent ids from their parent UI controls.
            //
            
            if((this.DataSource.GetCheckSumValue() != null))
            {
                // A checksum is captured only when none is held, so the value taken at the first
                // bind and carried in view state survives later rebinds. SaveData compares against
                // that value and then clears it, so the next bind captures the checksum of the
                // saved record.
                if((this.CheckSum == null || this.CheckSum.Trim().Length == 0))
                {
                    this.CheckSum = this.DataSource.GetCheckSumValue().Value;
                }
            }

            
            // ExpectedResult

            
            if((this.DataSource.ExpectedResultSpecified))
            {
                // The text is HTML-encoded before its length is measured, so escapes count toward
                // the limit. For example, 96 characters containing one '&' become 100 characters
                // and are shortened.
                string formattedValue = this.DataSource.Format(TestCasesTable.ExpectedResult);
                formattedValue = HttpUtility.HtmlEncode(formattedValue);
                if(formattedValue != null)
                {
                    // The limit is 100 characters. With 150 encoded characters,
                    // charactersToDisplay becomes 100 and the first branch builds a popup link
                    // around the first 100 characters, then appends '...</a>'. Text of exactly 100
                    // characters takes the same branch and also ends in '...'. Text under 100
                    // characters skips both branches and is shown as it is.
                    int fixedTextDisplayLength = 100 - 0;
                    int charactersToDisplay = formattedValue.Length;
                    if(charactersToDisplay > fixedTextDisplayLength)
                    {
                        charactersToDisplay = fixedTextDisplayLength;
                    }
                    if(formattedValue.Length >= fixedTextDisplayLength)
                    {
                        // The mouse-over script passes delayRolloverPopup a call to
                        // PageMethods.GetRecordFieldValue that names the table type, this record's
                        // id and the field; clicking sets gPersist. The id sits in a JavaScript
                        // string nested in another string inside an HTML attribute, so each
                        // backslash in it is replaced by four.
                        formattedValue = "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'OnMouseOver='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"velnelio.Business.TestCasesTable, App_Code\\\",\\\"" + DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + "\\\", \\\"ExpectedResult\\\", \\\"Expected Result\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, charactersToDisplay));
                        if (charactersToDisplay == fixedTextDisplayLength)
                        {
                            formattedValue += "...</a>";
                        }
                        else
                        {
                            formattedValue += "</a>";
                        }
                    }
                    else if(charactersToDisplay == fixedTextDisplayLength)
                    {
                        formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, charactersToDisplay));
                        formattedValue += "...";
                    }
                }
                // A null from Format stays null through HtmlEncode and is replaced by &nbsp;
                // below.
                this.ExpectedResult.Text = formattedValue;
            }
            else
            {
                // When no value is stored, the column's default value is formatted instead.
                this.ExpectedResult.Text = TestCasesTable.ExpectedResult.Format(TestCasesTable.ExpectedResult.DefaultValue);
            }
            // A blank result becomes a non-breaking space, so the table cell still renders
            // content.
            if (this.ExpectedResult.Text == null || this.ExpectedResult.Text.Trim().Length == 0)
                this.ExpectedResult.Text = "&nbsp;";

            
            // Prerequisite

            
            if((this.DataSource.PrerequisiteSpecified))
            {
                // Uses the same encoding and 100-character popup shortening as ExpectedResult,
                // with Prerequisite as the popup field.
                string formattedValue = this.DataSource.Format(TestCasesTable.Prerequisite);
                formattedValue = HttpUtility.HtmlEncode(formattedValue);
                if(formattedValue != null)
                {
                    int fixedTextDisplayLength = 100 - 0;
                    int charactersToDisplay = formattedValue.Length;
                    if(charactersToDisplay > fixedTextDisplayLength)
                    {
                        charactersToDisplay = fixedTextDisplayLength;
                    }
                    if(formattedValue.Length >= fixedTextDisplayLength)
                    {
                        formattedValue = "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'OnMouseOver='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"velnelio.Business.TestCasesTable, App_Code\\\",\\\"" + DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + "\\\", \\\"Prerequisite\\\", \\\"Prerequisite\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, charactersToDisplay));
                        if (charactersToDisplay == fixedTextDisplayLength)
                        {
                            formattedValue += "...</a>";
                        }
                        else
                        {
                            formattedValue += "</a>";
                        }
                    }
                    else if(charactersToDisplay == fixedTextDisplayLength)
                    {
                        formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, charactersToDisplay));
                        formattedValue += "...";
                    }
                }
                this.Prerequisite.Text = formattedValue;
            }
            else
            {
                this.Prerequisite.Text = TestCasesTable.Prerequisite.Format(TestCasesTable.Prerequisite.DefaultValue);
            }
            if (this.Prerequisite.Text == null || this.Prerequisite.Text.Trim().Length == 0)
                this.Prerequisite.Text = "&nbsp;";

            
            // ReprSteps

            
            if((this.DataSource.ReprStepsSpecified))
            {
            
                // Unlike the other text fields, ReprSteps is not encoded up front. HtmlEncode runs
                // only inside the next branch, for text longer than 100 characters. Shorter text
                // is wrapped in a one-cell table further down.
                string formattedValue = this.DataSource.Format(TestCasesTable.ReprSteps);
                if(formattedValue != null)
                {
                    int fixedTextDisplayLength = 100 - 0;
                    int charactersToDisplay = formattedValue.Length;
                    if(charactersToDisplay > fixedTextDisplayLength)
                    {
                        charactersToDisplay = fixedTextDisplayLength;
                        // Encoding happens after the length test, so the 100-character cut below
                        // is taken from the encoded text.
                        formattedValue = HttpUtility.HtmlEncode(formattedValue);
                    }
                    // Text of exactly 100 characters reaches this branch unencoded and ends in
                    // '...</a>' without the table wrapper. Longer text is encoded first and then
                    // cut the same way.
                    if(formattedValue.Length >= fixedTextDisplayLength)
                    {
                        formattedValue = "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'OnMouseOver='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"velnelio.Business.TestCasesTable, App_Code\\\",\\\"" + DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + "\\\", \\\"ReprSteps\\\", \\\"Repr Steps\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, charactersToDisplay));
                        if (charactersToDisplay == fixedTextDisplayLength)
                        {
                            formattedValue += "...</a>";
                        }
                        else
                        {
                            formattedValue += "</a>";
                            formattedValue = "<table><tr><td>" + formattedValue + 
                                "</td></tr></table>";
                        }
                    }
                    else if(charactersToDisplay == fixedTextDisplayLength)
                    {
                        formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, charactersToDisplay));
                        formattedValue += "...";
                    }
                    else
                    {
                            // Text under 100 characters is placed as it is inside a single-cell
                            // table.
                            formattedValue = "<table><tr><td>" + formattedValue + 
                                "</td></tr></table>";
                    }
                }
                this.ReprSteps.Text = formattedValue;
            }
            else
            {
                this.ReprSteps.Text = TestCasesTable.ReprSteps.Format(TestCasesTable.ReprSteps.DefaultValue);
            }
            if (this.ReprSteps.Text == null || this.ReprSteps.Text.Trim().Length == 0)
                this.ReprSteps.Text = "&nbsp;";

            
            // Requirements

            
            if((this.DataSource.RequirementsSpecified))
            {
                // Uses the same encoding and 100-character popup shortening as ExpectedResult,
                // with Requirements as the popup field.
                string formattedValue = this.DataSource.Format(TestCasesTable.Requirements);
                formattedValue = HttpUtility.HtmlEncode(formattedValue);
                if(formattedValue != null)
                {
                    int fixedTextDisplayLength = 100 - 0;
                    int charactersToDisplay = formattedValue.Length;
                    if(charactersToDisplay > fixedTextDisplayLength)
                    {
                        charactersToDisplay = fixedTextDisplayLength;
                    }
                    if(formattedValue.Length >= fixedTextDisplayLength)
                    {
                        formattedValue = "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'OnMouseOver='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"velnelio.Business.TestCasesTable, App_Code\\\",\\\"" + DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + "\\\", \\\"Requirements\\\", \\\"Requirements\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, charactersToDisplay));
                        if (charactersToDisplay == fixedTextDisplayLength)
                        {
                            formattedValue += "...</a>";
                        }
                        else
                        {
                            formattedValue += "</a>";
                        }
                    }
                    else if(charactersToDisplay == fixedTextDisplayLength)
                    {
                        formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, charactersToDisplay));
                        formattedValue += "...";
                    }
                }
                this.Requirements.Text = formattedValue;
            }
            else
            {
                this.Requirements.Text = TestCasesTable.Requirements.Format(TestCasesTable.Requirements.DefaultValue);
            }
            if (this.Requirements.Text == null || this.Requirements.Text.Trim().Length == 0)
                this.Requirements.Text = "&nbsp;";

            
            // taskID

            
            if((this.DataSource.taskIDSpecified))
            {
            
                // The link button texts (taskID, TestResult, UserId1) take the formatted value
                // directly. They get no encoding, no length limit and no &nbsp; fallback.
                string formattedValue = this.DataSource.Format(TestCasesTable.taskID);
                this.taskID.Text = formattedValue;
            }
            else
            {
                this.taskID.Text = TestCasesTable.taskID.Format(TestCasesTable.taskID.DefaultValue);
            }
            
            // TestCaseName

            
            if((this.DataSource.TestCaseNameSpecified))
            {
                // TestCaseName is encoded and cut to 100 characters plus '...' with no popup link,
                // so text of 100 characters or more loses its tail on this page.
                string formattedValue = this.DataSource.Format(TestCasesTable.TestCaseName);
                formattedValue = HttpUtility.HtmlEncode(formattedValue);
                if(formattedValue != null)
                {
                    int fixedTextDisplayLength = 100 - 0;
                    int charactersToDisplay = formattedValue.Length;
                    if(charactersToDisplay > fixedTextDisplayLength)
                    {
                        charactersToDisplay = fixedTextDisplayLength;
                    }
                    // Without a popup, text of exactly 100 characters also gets '...', even though
                    // nothing was removed.
                    if(formattedValue.Length >= fixedTextDisplayLength)
                    {
                        formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, charactersToDisplay));
                        formattedValue += "...";
                    }
                }
                this.TestCaseName.Text = formattedValue;
            }
            else
            {
                this.TestCaseName.Text = TestCasesTable.TestCaseName.Format(TestCasesTable.TestCaseName.DefaultValue);
            }
            if (this.TestCaseName.Text == null || this.TestCaseName.Text.Trim().Length == 0)
                this.TestCaseName.Text = "&nbsp;";

            
            // TestResult

            
            if((this.DataSource.TestResultSpecified))
            {
            
                string formattedValue = this.DataSource.Format(TestCasesTable.TestResult);
                this.TestResult.Text = formattedValue;
            }
            else
            {
                this.TestResult.Text = TestCasesTable.TestResult.Format(TestCasesTable.TestResult.DefaultValue);
            }
            
            // UserId0

            
            if((this.DataSource.UserId0Specified))
            {
            
                // The UserId0 field is shown in the control named UserId1.
                string formattedValue = this.DataSource.Format(TestCasesTable.UserId0);
                this.UserId1.Text = formattedValue;
            }
            else
            {
                this.UserId1.Text = TestCasesTable.UserId0.Format(TestCasesTable.UserId0.DefaultValue);
            }
            
            // Every bind resets IsNewRecord, and only a record that reports IsCreated clears it
            // and stores its key. Delete relies on this flag to skip rows that have no stored
            // record.
            this.IsNewRecord = true;

            if((this.DataSource.IsCreated))
            {
                this.IsNewRecord = false;
            
                // The key is kept as XML in view state. On a later postback Delete rebuilds it
                // through KeyValue.XmlToKey, and LoadData and GetRecord fetch by it through
                // TestCasesTable.GetRecord.
                this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }
        }
        

        /// <summary>
        /// Reloads the stored record and refuses the save if its checksum differs from the one
        /// captured at the first bind. It then validates, copies the UI values in and saves only if
        /// a value changed. Validate and GetUIData are virtual and empty here, so in this class
        /// nothing is copied from the controls.
        /// </summary>
        public virtual void SaveData()
        {
            // 1. Load the existing record from the database. Since we save the entire record, this ensures 
            // that fields that are not displayed are also properly initialized.
            this.LoadData();

            // The checksum is used to ensure the record was not changed by another user.
            if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value)
            {
                // For example, CheckSum 'A' was captured when the row was first shown, and another
                // user's save changed the stored checksum to 'B'. The reload then yields 'B' and
                // this throws the Err:RecChangedByOtherUser message. A null CheckSum or a record
                // without a checksum skips the test.
                throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
            }
            
            // 2. Validate the data.
            this.Validate();

            // 3. Set the values in the record with data from UI controls.
            this.GetUIData();

            // 4. Save in the database.
            // We do not save the record if no values are set
            if (((BaseClasses.Data.BaseRecord)this.DataSource).IsAnyValueChanged) {
                ((BaseClasses.Data.BaseRecord)this.DataSource).Save();
                ((TestCasesTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "TestCasesTableControl"))).DataChanged = true;
                ((TestCasesTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "TestCasesTableControl"))).ResetData = true;
            }
            // These flags are set even when nothing was saved, so PreRender still reloads and
            // rebinds the row. Clearing CheckSum lets that rebind capture the current checksum.
            this.DataChanged = true;
            this.ResetData = true;
            this.CheckSum = "";
        }

        /// <summary>
        /// SaveData calls this after Validate and before testing IsAnyValueChanged. It does nothing
        /// here.
        /// </summary>
        public virtual void GetUIData()
        {
        }        

        /// <summary>
        /// Returns null, so the row adds no filter of its own.
        /// </summary>
        public virtual BaseClasses.Data.WhereClause CreateWhereClause()
        {
            return null;
        }

        /// <summary>
        /// SaveData calls this before GetUIData, and an exception thrown from an override stops the
        /// save before anything is written.
        /// </summary>
        public virtual void Validate()
        {
        }

        public virtual void Delete()
        {
        
            // A row bound to an unsaved record has no key to delete. IsNewRecord comes from
            // DataBind or, after a postback, from view state.
            if(this.IsNewRecord == true)
            {
                return;
            }
        
            // RecordUniqueId holds the XML key written by DataBind.
            KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
            TestCasesTable.DeleteRecord(pk);
            ((TestCasesTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "TestCasesTableControl"))).DataChanged = true;
            ((TestCasesTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "TestCasesTableControl"))).ResetData = true;
        }

        private void Control_PreRender(object sender, System.EventArgs e)
        {

            try
            {
              
                // The reload's database read and the bind run inside this transaction.
                // EndTransaction in the finally block runs whether or not they fail.
                DbUtils.StartTransaction();
                // The reload is skipped when a handler has set ErrorOnPage, so the row keeps its
                // posted state. Otherwise it reloads after a page refresh or after a save or
                // delete has set a flag.
                if(!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
                {
                    this.LoadData();
                    this.DataBind();
                }
                

            }
            catch(Exception ex)
            {
                // Failures are shown as a browser alert instead of failing the page.
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            // SaveViewState writes the flag as 'True' or 'False', which bool.Parse reads back. A
            // missing or empty entry leaves the field default of true.
            string isNewRecord = (string)this.ViewState["IsNewRecord"];
            if(isNewRecord != null && isNewRecord.Length > 0)
            {
                this.IsNewRecord = bool.Parse(isNewRecord);
            }
            // An empty stored checksum is not restored, so CheckSum stays null and the next
            // DataBind captures a fresh one.
            string myCheckSum = (string)this.ViewState["CheckSum"];
            if(myCheckSum != null && myCheckSum.Length > 0)
            {
                this.CheckSum = myCheckSum;
            }
        }

        protected override object SaveViewState()
        {
            // Both entries are written before base.SaveViewState, so they are part of the state it
            // returns.
            this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
            this.ViewState["CheckSum"] = this.CheckSum;
            return base.SaveViewState();
        }

        
        public virtual void TestCasesRowCopyButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {

            // The braced token is resolved by passing the URL through this row's
            // ModifyRedirectUrl, which needs a record whenever the URL contains '{', and then
            // through the page's ModifyRedirectUrl.
            string url = "../TestCases/AddTestCasesPage.aspx?TestCases={PK}";
            bool validateUrl = true;
            string originalUrl = null;
        
        try
        {
            DbUtils.StartTransaction();
            
            url = this.ModifyRedirectUrl(url, "", false);
            url = Page.ModifyRedirectUrl(url, "", false);
            this.Page.CommitTransaction(sender);
            
        }catch(Exception ex)
        {
            // On failure the transaction is rolled back, ErrorOnPage stops PreRender from
            // rebinding, and validateUrl set to false prevents the redirect.
            this.Page.RollBackTransaction(sender);
            validateUrl = false;
            this.Page.ErrorOnPage = true;
            BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            DbUtils.EndTransaction();
        }
        // The redirect sits outside the try block, after EndTransaction. The ThreadAbortException
        // that Response.Redirect(url) raises to end the request is therefore not caught and shown
        // as an alert above.
        if(validateUrl) {
            // ShouldSaveControlsToSession is set before the request leaves the page.
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(url);
        }
        else if(originalUrl != null && !validateUrl) {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.CloseWindow(true);
          }
        }
        
        /// <summary>
        /// Reached only after the user accepts the client confirm dialog added in Control_Load.
        /// </summary>
        public virtual void TestCasesRowDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {

        try
        {
            DbUtils.StartTransaction();
            
            // The delete is skipped when the page reports IsPageRefresh. The commit runs either
            // way.
            if (!this.Page.IsPageRefresh)
            {
            this.Delete();
            }
            this.Page.CommitTransaction(sender);
            
        }catch(Exception ex)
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
        
        public virtual void TestCasesRowEditButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {

            // Follows the same flow as the copy button but targets the edit page.
            string url = "../TestCases/EditTestCasesPage.aspx?TestCases={PK}";
            bool validateUrl = true;
            string originalUrl = null;
        
        try
        {
            DbUtils.StartTransaction();
            
            url = this.ModifyRedirectUrl(url, "", false);
            url = Page.ModifyRedirectUrl(url, "", false);
            this.Page.CommitTransaction(sender);
            
        }catch(Exception ex)
        {
            this.Page.RollBackTransaction(sender);
            validateUrl = false;
            this.Page.ErrorOnPage = true;
            BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            DbUtils.EndTransaction();
        }
        if(validateUrl) {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(url);
        }
        else if(originalUrl != null && !validateUrl) {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.CloseWindow(true);
          }
        }
        
        public virtual void TestCasesRowViewButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {

            // Follows the same flow as the copy button but targets the show page.
            string url = "../TestCases/ShowTestCasesPage.aspx?TestCases={PK}";
            bool validateUrl = true;
            string originalUrl = null;
        
        try
        {
            DbUtils.StartTransaction();
            
            url = this.ModifyRedirectUrl(url, "", false);
            url = Page.ModifyRedirectUrl(url, "", false);
            this.Page.CommitTransaction(sender);
            
        }catch(Exception ex)
        {
            this.Page.RollBackTransaction(sender);
            validateUrl = false;
            this.Page.ErrorOnPage = true;
            BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            DbUtils.EndTransaction();
        }
        if(validateUrl) {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(url);
        }
        else if(originalUrl != null && !validateUrl) {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.CloseWindow(true);
          }
        }
        
        public virtual void taskID_Click(object sender, System.EventArgs args)
        {

            // The token refers to this row's FK_TestCases_TaskID foreign key instead of its own
            // primary key.
            string url = "../Task/ShowTaskPage.aspx?Task={TestCasesTableControlRow:FK:FK_TestCases_TaskID}";
            bool validateUrl = true;
            string originalUrl = null;
        
        try
        {
            DbUtils.StartTransaction();
            
            url = this.ModifyRedirectUrl(url, "", false);
            url = Page.ModifyRedirectUrl(url, "", false);
            this.Page.CommitTransaction(sender);
            
        }catch(Exception ex)
        {
            this.Page.RollBackTransaction(sender);
            validateUrl = false;
            this.Page.ErrorOnPage = true;
            BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            DbUtils.EndTransaction();
        }
        if(validateUrl) {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(url);
        }
        else if(originalUrl != null && !validateUrl) {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.CloseWindow(true);
          }
        }
        

        public virtual void TestResult_Click(object sender, System.EventArgs args)
        {

            // The token refers to this row's FK_TestCases_TestResult foreign key.
            string url = "../TestResults/ShowTestResultsPage.aspx?TestResults={TestCasesTableControlRow:FK:FK_TestCases_TestResult}";
            bool validateUrl = true;
            string originalUrl = null;
        
        try
        {
            DbUtils.StartTransaction();
            
            url = this.ModifyRedirectUrl(url, "", false);
            url = Page.ModifyRedirectUrl(url, "", false);
            this.Page.CommitTransaction(sender);
            
        }catch(Exception ex)
        {
            this.Page.RollBackTransaction(sender);
            validateUrl = false;
            this.Page.ErrorOnPage = true;
            BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            DbUtils.EndTransaction();
        }
        if(validateUrl) {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(url);
        }
        else if(originalUrl != null && !validateUrl) {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.CloseWindow(true);
          }
        }
        public virtual void UserId1_Click(object sender, System.EventArgs args)
        {

            // The token refers to this row's FK_TestCases_UserID foreign key.
            string url = "../Users/ShowUsersPage.aspx?Users={TestCasesTableControlRow:FK:FK_TestCases_UserID}";
            bool validateUrl = true;
            string originalUrl = null;
        
        try
        {
            DbUtils.StartTransaction();
            
            url = this.ModifyRedirectUrl(url, "", false);
            url = Page.ModifyRedirectUrl(url, "", false);
            this.Page.CommitTransaction(sender);
            
        }catch(Exception ex)
        {
            this.Page.RollBackTransaction(sender);
            validateUrl = false;
            this.Page.ErrorOnPage = true;
            BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            DbUtils.EndTransaction();
        }
        if(validateUrl) {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(url);
        }
        else if(originalUrl != null && !validateUrl) {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.CloseWindow(true);
          }
        }
        

        /// <summary>
        /// Starts true. DataBind sets it from DataSource.IsCreated, and view state carries it
        /// between requests.
        /// </summary>
        private bool _IsNewRecord = true;

        public virtual bool IsNewRecord
        {
            get {
                return this._IsNewRecord;
            }
            set {
                this._IsNewRecord = value;
            }
        }
    

        /// <summary>
        /// DataChanged and ResetData are plain fields, so both start false on each request.
        /// SaveData and Delete set them, and PreRender reloads when either one is set.
        /// </summary>
        private bool _DataChanged = false;

        public virtual bool DataChanged
        {
            get {
                return this._DataChanged;
            }
            set {
                this._DataChanged = value;
            }
        }
    

        private bool _ResetData = false;

        public virtual bool ResetData
        {
            get {
                return this._ResetData;
            }
            set {
                this._ResetData = value;
            }
        }
    

        
        /// <summary>
        /// Stored in view state, unlike DataSource, so the row can fetch its record again on any
        /// postback. A null or empty value means the row has no stored record.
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
        /// Not persisted. LoadData rebuilds it on each request that needs it, and GetRecord prefers
        /// it over a fetch.
        /// </summary>
        private velnelio.Business.TestCasesRecord _DataSource = null;
        public velnelio.Business.TestCasesRecord DataSource
        {
            get {
                return this._DataSource;
            }
            set {
                this._DataSource = value;
            }
        }
        
        /// <summary>
        /// Holds the checksum captured at the first bind. It travels through SaveViewState and
        /// LoadViewState for the conflict test in SaveData.
        /// </summary>
        private string _checkSum;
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
        
        private int _TotalPages = 1;

        public virtual int TotalPages {
            get
            {
                return this._TotalPages;
            }
            set
            {
                this._TotalPages = value;
            }
        }

        private int _PageIndex = 0;
        public virtual int PageIndex {
            get
            {
                return this._PageIndex;
            }
            set
            {
                this._PageIndex = value;
            }
        }

        private bool _DisplayLastPage = true;
        public virtual bool DisplayLastPage {
            get
            {
                return this._DisplayLastPage;
            }
            set
            {
                this._DisplayLastPage = value;
            }
        }


        // Controls
        
        public System.Web.UI.WebControls.Literal ExpectedResult
        {
            // Every access repeats the recursive search by ID, so code that touches a control many
            // times pays for each lookup. A control of another type makes the explicit cast throw.
            get
            {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "ExpectedResult")));
            }
        }

        public System.Web.UI.WebControls.Literal Prerequisite
        {
            get
            {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Prerequisite")));
            }
        }

        public System.Web.UI.WebControls.Literal ReprSteps
        {
            get
            {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "ReprSteps")));
            }
        }

        public System.Web.UI.WebControls.Literal Requirements
        {
            get
            {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Requirements")));
            }
        }

        public System.Web.UI.WebControls.LinkButton taskID
        {
            get
            {
                return ((System.Web.UI.WebControls.LinkButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "taskID")));
            }
        }

        public System.Web.UI.WebControls.Literal TestCaseName
        {
            get
            {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TestCaseName")));
            }
        }

        public System.Web.UI.WebControls.CheckBox TestCasesRecordRowSelection
        {
            get
            {
                return ((System.Web.UI.WebControls.CheckBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TestCasesRecordRowSelection")));
            }
        }

        public System.Web.UI.WebControls.ImageButton TestCasesRowCopyButton
        {
            get
            {
                return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TestCasesRowCopyButton")));
            }
        }

        public System.Web.UI.WebControls.ImageButton TestCasesRowDeleteButton
        {
            get
            {
                return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TestCasesRowDeleteButton")));
            }
        }

        public System.Web.UI.WebControls.ImageButton TestCasesRowEditButton
        {
            get
            {
                return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TestCasesRowEditButton")));
            }
        }

        public System.Web.UI.WebControls.ImageButton TestCasesRowViewButton
        {
            get
            {
                return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TestCasesRowViewButton")));
            }
        }

        public System.Web.UI.WebControls.LinkButton TestResult
        {
            get
            {
                return ((System.Web.UI.WebControls.LinkButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TestResult")));
            }
        }

        public System.Web.UI.WebControls.LinkButton UserId1
        {
            get
            {
                return ((System.Web.UI.WebControls.LinkButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UserId1")));
            }
        }
        
        /// <summary>
        /// Exceptions from the record lookup are swallowed. A URL without '{' is passed on with a
        /// null record, while one containing '{' throws Err:RecDataSrcNotInitialized. For example,
        /// '../TestCases/EditTestCasesPage.aspx?TestCases={PK}' with no DataSource and no
        /// RecordUniqueId makes GetRecord throw, rec stays null, and this throws.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            velnelio.Business.TestCasesRecord rec = null;
            try { rec = this.GetRecord(); }catch(Exception) {}
            if(rec == null && url.IndexOf("{") >= 0)
            {
                throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));
            }
            return ModifyRedirectUrl(url, arg, rec, bEncrypt);
        }

        /// <summary>
        /// Returns the bound DataSource when there is one. Otherwise it fetches by RecordUniqueId
        /// without storing the result in DataSource. If neither is available it throws
        /// Err:RetrieveRec. Only a null key skips the fetch.
        /// </summary>
        public velnelio.Business.TestCasesRecord GetRecord()
        {

            if(this.DataSource != null)
            {
                return this.DataSource;
            }
            
            if(this.RecordUniqueId != null)
            {
                return velnelio.Business.TestCasesTable.GetRecord(this.RecordUniqueId, true);
            }
            
            throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "velnelio"));
        }

        /// <summary>
        /// Hides Control.Page with a cast to BaseApplicationPage, which supplies GetResourceValue,
        /// ErrorOnPage, the transaction calls and the redirect helpers used above. Hosting the row
        /// on another page type makes the cast throw.
        /// </summary>
        public new velnelio.UI.BaseApplicationPage Page
        {
            get {
                return ((velnelio.UI.BaseApplicationPage)base.Page);
            }
        }
    }

    /// <summary>
    /// Adds no members, so every behaviour of BaseTestCasesTableControlRow applies to it unchanged.
    /// </summary>
    public class TestCasesTableControlRow : BaseTestCasesTableControlRow
    {
        // The BaseTestCasesTableControlRow implements code for a ROW within the
        // the TestCasesTableControl table control.
    }

#pragma warning restore 1591
}
