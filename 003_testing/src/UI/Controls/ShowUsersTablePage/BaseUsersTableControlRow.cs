// This file implements the TableControlRow for the Users and Users tables.
namespace testing.UI.Controls.ShowUsersTablePage
{
#region Using directives

using System;
using System.Web;
using System.Security.Cryptography;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using BaseClasses;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Utils;
using BaseClasses.Data;
    
using testing;
using testing.Business;
    
#endregion

/// <summary>
/// Base class for the UsersTableControlRow control on the ShowUsersPage page.
/// Do not modify this class. Instead override any method in UsersTableControlRow.
/// </summary>
public class BaseUsersTableControlRow : BaseApplicationRecordControl
{
        #region Constructor

        /// <summary>
        /// Subscribes the row's own handlers to its Init, Load and PreRender events: click handlers
        /// are wired at Init, the delete confirmation is added at Load, and data is reloaded and
        /// bound at PreRender.
        /// </summary>
        public BaseUsersTableControlRow()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }


        // To customize, override this method in UsersTableControlRow. 
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // Handlers are attached during Init so they are already registered when ASP.NET raises
            // postback events, which happens after Load. Each button is found by ID through the
            // lookup properties further down.
            UsersRowCopyButton.Click += 
                new ImageClickEventHandler(UsersRowCopyButton_Click);
            UsersRowDeleteButton.Click += 
                new ImageClickEventHandler(UsersRowDeleteButton_Click);
            UsersRowEditButton.Click += 
                new ImageClickEventHandler(UsersRowEditButton_Click);
            UsersRowViewButton.Click += 
                new ImageClickEventHandler(UsersRowViewButton_Click);
        }

        // To customize, override this method in UsersTableControlRow. 
        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
            // Adds a client-side confirm dialog with the localized DeleteRecordConfirm text.
            // Returning false from onClick cancels the click in the browser, so no postback
            // reaches UsersRowDeleteButton_Click when the user declines.
            UsersRowDeleteButton.Attributes.Add("onClick", 
                "return (confirm('" + Page.GetResourceValue("DeleteRecordConfirm", "testing") + "'));");
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Rebuilds DataSource from RecordUniqueId, which survives postbacks in view state while
        /// the DataSource field does not. An empty or missing id yields a fresh, unsaved
        /// UsersRecord, which DataBind then leaves marked as a new record.
        /// </summary>
        public virtual void LoadData()
        {
          if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
                this.DataSource = UsersTable.GetRecord(this.RecordUniqueId, true);
          else
                this.DataSource = new UsersRecord();
           
        }


        public override void DataBind()
        {
            // Base binding runs before the null check, so it happens even when there is no record
            // to display.
            base.DataBind();

            // Since this BaseDataBindNUpdateRecordControl has no data store UI elements,
            // we can return if the DataSource == null.
            if (this.DataSource == null)
            {
                return;
            }

          
            // Session and label formatting logic for Check Sum.
            if (this.DataSource.GetCheckSumValue() != null)
            {
              // The checksum is taken from the record only when none is held yet. Because CheckSum
              // is restored from view state on postback, the value from the first load is kept,
              // and SaveData can compare it against the record as reloaded later.
              if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
                {
                   this.CheckSum = this.DataSource.GetCheckSumValue().Value;
                }
            }

            // Session and label formatting logic for EmailAddress.
            if (this.DataSource.EmailAddressSpecified)
            {
                // Each field follows the same path: format the column value, HTML-encode it, cap
                // it at 100 characters, fall back to the column's formatted default when the value
                // is not specified, and use a non-breaking space when the result is blank.
                string formattedValue = this.DataSource.Format(UsersTable.EmailAddress);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
             
                if (formattedValue != null)
                {
                    int maxLength = formattedValue.Length;

                    // Worked example: a 150-character encoded value gives maxLength 100. The first
                    // 100 characters are passed through NetUtils.EncodeStringForHtmlDisplay and
                    // "..." is appended. A value of exactly 100 characters also takes this branch,
                    // while one of 99 keeps its length and is left as is.
                    if (maxLength > 100)
                        maxLength = 100;

                    if (maxLength == 100)
                    {
                        // Truncate the remaining string and add elipses.
                        string elipses = "...";
                        formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
                        formattedValue += elipses;
                    }
                }

                this.EmailAddress.Text = formattedValue;
            }
            else {
              this.EmailAddress.Text = UsersTable.EmailAddress.Format(
                UsersTable.EmailAddress.DefaultValue);
            }
            // A blank result is replaced with &nbsp; so the Literal emits a non-breaking space
            // instead of nothing.
            if (this.EmailAddress.Text == null || 
                this.EmailAddress.Text.Trim().Length == 0)
                this.EmailAddress.Text = "&nbsp;";

            // Session and label formatting logic for FirstName.
            if (this.DataSource.FirstNameSpecified)
            {
                string formattedValue = this.DataSource.Format(UsersTable.FirstName);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
             
                if (formattedValue != null)
                {
                    int maxLength = formattedValue.Length;

                    if (maxLength > 100)
                        maxLength = 100;

                    if (maxLength == 100)
                    {
                        // Truncate the remaining string and add elipses.
                        string elipses = "...";
                        formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
                        formattedValue += elipses;
                    }
                }

                this.FirstName.Text = formattedValue;
            }
            else {
              this.FirstName.Text = UsersTable.FirstName.Format(
                UsersTable.FirstName.DefaultValue);
            }
            if (this.FirstName.Text == null || 
                this.FirstName.Text.Trim().Length == 0)
                this.FirstName.Text = "&nbsp;";

            // Session and label formatting logic for LastName.
            if (this.DataSource.LastNameSpecified)
            {
                string formattedValue = this.DataSource.Format(UsersTable.LastName);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
             
                if (formattedValue != null)
                {
                    int maxLength = formattedValue.Length;

                    if (maxLength > 100)
                        maxLength = 100;

                    if (maxLength == 100)
                    {
                        // Truncate the remaining string and add elipses.
                        string elipses = "...";
                        formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
                        formattedValue += elipses;
                    }
                }

                this.LastName.Text = formattedValue;
            }
            else {
              this.LastName.Text = UsersTable.LastName.Format(
                UsersTable.LastName.DefaultValue);
            }
            if (this.LastName.Text == null || 
                this.LastName.Text.Trim().Length == 0)
                this.LastName.Text = "&nbsp;";

            // Session and label formatting logic for Password.
            if (this.DataSource.PasswordSpecified)
            {
                // When a password is present, only a fixed mask of eight asterisks is shown; the
                // stored value is never formatted or written into the page.
                this.Password.Text = "********";
            }
            else {
              this.Password.Text = UsersTable.Password.Format(
                UsersTable.Password.DefaultValue);
            }
            if (this.Password.Text == null || 
                this.Password.Text.Trim().Length == 0)
                this.Password.Text = "&nbsp;";

            // Session and label formatting logic for RegistrationDate.
            if (this.DataSource.RegistrationDateSpecified)
            {
                string formattedValue = this.DataSource.Format(UsersTable.RegistrationDate);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
             
                if (formattedValue != null)
                {
                    int maxLength = formattedValue.Length;

                    if (maxLength > 100)
                        maxLength = 100;

                    if (maxLength == 100)
                    {
                        // Truncate the remaining string and add elipses.
                        string elipses = "...";
                        formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
                        formattedValue += elipses;
                    }
                }

                this.RegistrationDate.Text = formattedValue;
            }
            else {
              this.RegistrationDate.Text = UsersTable.RegistrationDate.Format(
                UsersTable.RegistrationDate.DefaultValue);
            }
            if (this.RegistrationDate.Text == null || 
                this.RegistrationDate.Text.Trim().Length == 0)
                this.RegistrationDate.Text = "&nbsp;";

            // Session and label formatting logic for Role.
            if (this.DataSource.RoleSpecified)
            {
                string formattedValue = this.DataSource.Format(UsersTable.Role);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
             
                if (formattedValue != null)
                {
                    int maxLength = formattedValue.Length;

                    if (maxLength > 100)
                        maxLength = 100;

                    if (maxLength == 100)
                    {
                        // Truncate the remaining string and add elipses.
                        string elipses = "...";
                        formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
                        formattedValue += elipses;
                    }
                }

                this.Role.Text = formattedValue;
            }
            else {
              this.Role.Text = UsersTable.Role.Format(
                UsersTable.Role.DefaultValue);
            }
            if (this.Role.Text == null || 
                this.Role.Text.Trim().Length == 0)
                this.Role.Text = "&nbsp;";

            // Session and label formatting logic for UserName.
            if (this.DataSource.UserName0Specified)
            {
                // The UserName0 column is bound to the Literal named UserName1.
                string formattedValue = this.DataSource.Format(UsersTable.UserName0);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
             
                if (formattedValue != null)
                {
                    int maxLength = formattedValue.Length;

                    if (maxLength > 100)
                        maxLength = 100;

                    if (maxLength == 100)
                    {
                        // Truncate the remaining string and add elipses.
                        string elipses = "...";
                        formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
                        formattedValue += elipses;
                    }
                }

                this.UserName1.Text = formattedValue;
            }
            else {
              this.UserName1.Text = UsersTable.UserName0.Format(
                UsersTable.UserName0.DefaultValue);
            }
            if (this.UserName1.Text == null || 
                this.UserName1.Text.Trim().Length == 0)
                this.UserName1.Text = "&nbsp;";

            // Set IsNewRecord
                this.IsNewRecord = true;

                // A record counts as existing only when DataSource.IsCreated is true. Its key is
                // then serialized with ToXmlString into RecordUniqueId, the form that LoadData,
                // GetRecord and Delete later turn back into a record or key.
                if (this.DataSource.IsCreated)
                {
                    this.IsNewRecord = false;
               
                    this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
                }
        }

        public virtual void SaveData()
        {
            // Reloads the record from storage first, so the checksum comparison below uses the
            // record's current state rather than what was bound earlier.
            this.LoadData();

            // Check the checksum.
            if ( this.DataSource.GetCheckSumValue() != null && this.CheckSum != null &&
                 this.CheckSum != this.DataSource.GetCheckSumValue().Value )
            {
                // Throws the localized Err:RecChangedByOtherUser message when the checksum kept
                // from the first bind differs from the reloaded record's. A null held CheckSum, or
                // a record without a checksum, skips the check. The exception is left to the
                // caller.
                throw new Exception( Page.GetResourceValue("Err:RecChangedByOtherUser", "testing") );
            }

            // Perform on page validation.
            Validate();
            //This code is here to support self joins. For example,
	    // one could have a "Reports To" field and get different
	    // records in the drop down box. But, if "Reports To" hasn't
	    // been filled, and it's required, the validation should fail
	    // and UI should get reset. Do the update only on a valid page.
	   
           
            GetUIData();

            // GetUIData, empty here, is the hook that copies control values into DataSource. The
            // record is saved only when it reports a changed value, and then the parent
            // UsersTableControl, found by name, is flagged to reload.
            if (this.DataSource.IsAnyValueChanged)
            {
                this.DataSource.Save();
                ((UsersTableControl) (MiscUtils.GetParentControlObject(this,
                     "UsersTableControl"))).DataChanged = true;
                ((UsersTableControl) (MiscUtils.GetParentControlObject(this, 
                    "UsersTableControl"))).ResetData = true;
            }

            // These flags are set even when nothing was saved, so PreRender reloads and rebinds
            // this row. Clearing CheckSum lets that DataBind take the fresh record's checksum,
            // since an empty value counts as none held.
            this.DataChanged = true;
            this.ResetData = true;
            this.CheckSum = "";
        }

        // To customize, override this method in UsersTableControlRow.
        public virtual void GetUIData()
        {
        }

        // To customize, override this method in UsersTableControlRow.
        public virtual WhereClause CreateWhereClause()
        {
            // The default supplies no filter; a subclass may override this to return one.
            return null;
        }

        // To customize, override this method in UsersTableControlRow.
        public virtual void Validate()
        {
        }


        public virtual void Delete()
        {
            // A row whose record was never created has no stored key, so there is nothing to
            // delete.
            if (this.IsNewRecord)
                return;
            // RecordUniqueId holds the key in the XML form written by DataBind. KeyValue.XmlToKey
            // turns it back into the primary key, and the parent UsersTableControl is then flagged
            // so the table reloads without the deleted row.
            KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
            UsersTable.DeleteRecord(pk);
            ((UsersTableControl) (MiscUtils.GetParentControlObject(this, 
                "UsersTableControl"))).DataChanged = true;
            ((UsersTableControl) (MiscUtils.GetParentControlObject(this, 
                "UsersTableControl"))).ResetData = true;
        }

        // Event handler for the PreRender event. To customize, override the
        // Control_PreRender method in UsersTableControlRow.cs.
        private void Control_PreRender(object sender, System.EventArgs e)
        {
            // Runs inside its own transaction. The finally block ends it on every path, including
            // the early return when the page already has an error.
            try
            {
                DbUtils.StartTransaction();

                if (Page.ErrorOnPage)
                    return;

            
                // Reloads and rebinds only when the page reports a refresh or this row was flagged
                // by SaveData; otherwise no data is loaded in this phase. Any exception becomes a
                // JavaScript alert instead of failing the request.
                if (Page.IsPageRefresh || DataChanged || ResetData)
                {
                    // Important to provide ability in Control_Init overridable method.
                    // Developers can override the DataSource.
                    this.LoadData();
                    this.DataBind();
                }
           }
            catch(Exception ex)
            {
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

        #endregion

        #region Methods to load/save view state

        /// <summary>
        /// Restores the two values this row keeps across postbacks. IsNewRecord is stored as the
        /// string form of a bool ("True" or "False") and parsed back; an empty or missing entry
        /// leaves the default of true.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);

            string IsNewRecord = (string)ViewState["IsNewRecord"];
                if (IsNewRecord != null && IsNewRecord.Length > 0)
                    this.IsNewRecord = Boolean.Parse(IsNewRecord);
            string orCheckSum = (string)(this.ViewState["CheckSum"]);
            // An empty stored checksum is ignored, so CheckSum stays null and the next DataBind
            // reads the checksum from the record.
            if (orCheckSum != null && orCheckSum.Length > 0)
            {
                this.CheckSum = orCheckSum;
            }


        }

        protected override object SaveViewState()
        {
                // Writes both values into ViewState before calling the base method, which
                // serializes ViewState, so these entries are part of the saved state.
                ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
            ViewState["CheckSum"] = this.CheckSum;
            return base.SaveViewState();    

        }

        #endregion

        #region CheckBoxLists Support Functions
        #endregion

        #region Event Handlers

        // To customize, override this method in UsersTableControlRow.
        
        public virtual void UsersRowCopyButton_Click(object sender,
                System.Web.UI.ImageClickEventArgs args)
        {
            // The {PK} placeholder is filled in by ModifyRedirectUrl from this row's record. If no
            // record can be obtained, that override throws and the catch block shows the message
            // instead of redirecting.
            string appRelativeVirtualPath = "../Users/AddUsersPage.aspx?Users={PK}";
            bool useRedirect = true;
            string additionalArgumentToPass = null;
            

            // Page Redirect
            try
            {
                DbUtils.StartTransaction();

                // Both URL steps run inside the transaction. A failure rolls it back and sets
                // Page.ErrorOnPage, which also makes PreRender skip reloading.
                appRelativeVirtualPath = ModifyRedirectUrl(appRelativeVirtualPath, 
                    "", false);
                  // handle special tags.
                  appRelativeVirtualPath = Page.ModifyRedirectUrl(
                    appRelativeVirtualPath, "", false);
                Page.CommitTransaction(sender);
            }
            catch(Exception ex)
            {
                Page.RollBackTransaction(sender);
                useRedirect = false;
                Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
            
            if (useRedirect)
            {
                    Page.ShouldSaveControlsToSession = true;
                
                   
                    // The redirect happens after the finally block, so the transaction has already
                    // ended. Response.Redirect(string) ends the current response, so nothing after
                    // it runs.
                    Page.Response.Redirect(appRelativeVirtualPath);
            }
            else if (additionalArgumentToPass != null && !useRedirect)
            {
                    Page.ShouldSaveControlsToSession = true;
                                
                Page.CloseWindow(true);
            }
        }
        
        // To customize, override this method in UsersTableControlRow.
        
        public virtual void UsersRowDeleteButton_Click(object sender,
                System.Web.UI.ImageClickEventArgs args)
        {

            try
            {
                DbUtils.StartTransaction();

                // Delete runs only when Page.IsPageRefresh is false; the commit happens either
                // way.
                if (!Page.IsPageRefresh)
                {
                    Delete();
                }

                Page.CommitTransaction(sender);
            
            }
            catch(Exception ex)
            {
                // On failure the delete is rolled back, ErrorOnPage stops PreRender from
                // rebinding, and the message is shown through a JavaScript alert registered under
                // the BUTTON_CLICK_MESSAGE key.
                Page.RollBackTransaction(sender);
                Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }
        
        // To customize, override this method in UsersTableControlRow.
        
        public virtual void UsersRowEditButton_Click(object sender,
                System.Web.UI.ImageClickEventArgs args)
        {
            // Same flow as the copy button, targeting the edit page. A failure to resolve {PK}
            // leaves the user on this page with an alert.
            string appRelativeVirtualPath = "../Users/EditUsersPage.aspx?Users={PK}";
            bool useRedirect = true;
            string additionalArgumentToPass = null;
            

            // Page Redirect
            try
            {
                DbUtils.StartTransaction();

                appRelativeVirtualPath = ModifyRedirectUrl(appRelativeVirtualPath, 
                    "", false);
                  // handle special tags.
                  appRelativeVirtualPath = Page.ModifyRedirectUrl(
                    appRelativeVirtualPath, "", false);
                Page.CommitTransaction(sender);
            }
            catch(Exception ex)
            {
                Page.RollBackTransaction(sender);
                useRedirect = false;
                Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
            
            if (useRedirect)
            {
                    Page.ShouldSaveControlsToSession = true;
                
                   
                    Page.Response.Redirect(appRelativeVirtualPath);
            }
            else if (additionalArgumentToPass != null && !useRedirect)
            {
                    Page.ShouldSaveControlsToSession = true;
                                
                Page.CloseWindow(true);
            }
        }
        
        // To customize, override this method in UsersTableControlRow.
        
        public virtual void UsersRowViewButton_Click(object sender,
                System.Web.UI.ImageClickEventArgs args)
        {
            // Same flow again for the show page: resolve {PK}, commit, then redirect outside the
            // transaction.
            string appRelativeVirtualPath = "../Users/ShowUsersPage.aspx?Users={PK}";
            bool useRedirect = true;
            string additionalArgumentToPass = null;
            

            // Page Redirect
            try
            {
                DbUtils.StartTransaction();

                appRelativeVirtualPath = ModifyRedirectUrl(appRelativeVirtualPath, 
                    "", false);
                  // handle special tags.
                  appRelativeVirtualPath = Page.ModifyRedirectUrl(
                    appRelativeVirtualPath, "", false);
                Page.CommitTransaction(sender);
            }
            catch(Exception ex)
            {
                Page.RollBackTransaction(sender);
                useRedirect = false;
                Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
            
            if (useRedirect)
            {
                    Page.ShouldSaveControlsToSession = true;
                
                   
                    Page.Response.Redirect(appRelativeVirtualPath);
            }
            else if (additionalArgumentToPass != null && !useRedirect)
            {
                    Page.ShouldSaveControlsToSession = true;
                                
                Page.CloseWindow(true);
            }
        }
        
        #endregion

        #region Helper Properties

            /// <summary>
            /// Defaults to true and is cleared only by DataBind when the bound record IsCreated.
            /// View state carries it between requests, so Delete can skip unsaved rows on postback.
            /// </summary>
            public virtual bool IsNewRecord
            {
                get { return this._IsNewRecord; }
                set { this._IsNewRecord = value; }
            }
            private bool _IsNewRecord = true;
        /// <summary>
        /// Set by SaveData; together with ResetData it makes PreRender reload and rebind this row.
        /// It is not kept in view state, so it starts as false on every request.
        /// </summary>
        public virtual bool DataChanged
        {
            get { return this._DataChanged; }
            set { this._DataChanged = value; }
        }
        private bool _DataChanged = false;

        public virtual bool ResetData
        {
            get { return this._ResetData; }
            set { this._ResetData = value; }
        }
        private bool _ResetData = false;

        /// <summary>
        /// Stored in ViewState under BaseUsersTableControlRow_Rec, so the record key written by
        /// DataBind survives postbacks while the DataSource field does not.
        /// </summary>
        public string RecordUniqueId
        {
            get
            {
                return (string)this.ViewState["BaseUsersTableControlRow_Rec"];
            }
            set
            {
                this.ViewState["BaseUsersTableControlRow_Rec"] = value;
            }
        }

        /// <summary>
        /// A plain field rebuilt on each request by LoadData. DataBind and SaveData dereference it,
        /// while GetRecord falls back to RecordUniqueId when it is null.
        /// </summary>
        public testing.Business.UsersRecord DataSource
        {
            get
            {
                return (testing.Business.UsersRecord)this._DataSource;
            }
            set
            {
                this._DataSource = value;
            }
        }
        private testing.Business.UsersRecord _DataSource = null;
        
        /// <summary>
        /// Holds the record's checksum from the first bind. It is restored from view state on
        /// postback and compared in SaveData to detect a change made to the record since then.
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
        private string _checkSum;
        
        public virtual int TotalPages
        {
            get { return this._TotalPages; }
            set { this._TotalPages = value; }
        }
        private int _TotalPages = 0;

        public virtual int PageIndex
        {
            get { return this._PageIndex; }
            set { this._PageIndex = value; }
        }
        private int _PageIndex = 0;

        public virtual bool DisplayLastPage
        {
            get { return this._DisplayLastPage; }
            set { this._DisplayLastPage = value; }
        }
        private bool _DisplayLastPage = false;
        
        #endregion

        #region Helper Functions

        
        /// <summary>
        /// Any exception from GetRecord is swallowed, leaving rec null, which is an error only when
        /// the URL contains a { placeholder needing record values. Example:
        /// "../Users/EditUsersPage.aspx?Users={PK}" with no DataSource and no RecordUniqueId throws
        /// Err:RecDataSrcNotInitialized. A URL without braces is passed on with a null record to
        /// the four-argument overload.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
          {
            Business.UsersRecord rec = null;
            
            {
                try
                {
                    rec = this.GetRecord();
            }
            catch (Exception) {}
            if (rec == null && url.IndexOf("{") >= 0) {
                // Localization.
                throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "testing"));
            }
            }
            return ModifyRedirectUrl(url, arg, rec, bEncrypt);
          }
          
        
        /// <summary>
        /// Prefers the in-memory DataSource, then fetches by RecordUniqueId; when both are null it
        /// throws the localized Err:RetrieveRec message. An empty RecordUniqueId is not null, so it
        /// is still passed to UsersTable.GetRecord.
        /// </summary>
        public testing.Business.UsersRecord GetRecord()
        {
            if (this.DataSource != null)
            {
                return (testing.Business.UsersRecord)this.DataSource;
            }
            
            if (this.RecordUniqueId != null)
            {
                return UsersTable.GetRecord(this.RecordUniqueId, true);
            }
            
            // Localization.
            throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "testing"));
            
        }

        /// <summary>
        /// Each control property searches the row's control tree by ID on every access rather than
        /// caching the result, and casts the match to the expected control type.
        /// </summary>
        public System.Web.UI.WebControls.Literal EmailAddress
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "EmailAddress");
            }
        }

        public System.Web.UI.WebControls.Literal FirstName
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "FirstName");
            }
        }

        public System.Web.UI.WebControls.Literal LastName
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "LastName");
            }
        }

        public System.Web.UI.WebControls.Literal Password
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "Password");
            }
        }

        public System.Web.UI.WebControls.Literal RegistrationDate
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "RegistrationDate");
            }
        }

        public System.Web.UI.WebControls.Literal Role
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "Role");
            }
        }

        public System.Web.UI.WebControls.Literal UserName1
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "UserName1");
            }
        }

        public System.Web.UI.WebControls.CheckBox UsersRecordRowSelection
        {
            get
            {
                return (System.Web.UI.WebControls.CheckBox)MiscUtils.FindControlRecursively(this, "UsersRecordRowSelection");
            }
        }

        public System.Web.UI.WebControls.ImageButton UsersRowCopyButton
        {
            get
            {
                return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "UsersRowCopyButton");
            }
        }

        public System.Web.UI.WebControls.ImageButton UsersRowDeleteButton
        {
            get
            {
                return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "UsersRowDeleteButton");
            }
        }

        public System.Web.UI.WebControls.ImageButton UsersRowEditButton
        {
            get
            {
                return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "UsersRowEditButton");
            }
        }

        public System.Web.UI.WebControls.ImageButton UsersRowViewButton
        {
            get
            {
                return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "UsersRowViewButton");
            }
        }

        #endregion

  
        #region Helper Properties
        
            /// <summary>
            /// Hides Control.Page with a typed view, so members such as GetResourceValue,
            /// ErrorOnPage and the transaction methods can be called directly. The cast fails if
            /// the hosting page is not a BaseApplicationPage.
            /// </summary>
            public new BaseApplicationPage Page
            {
                get
                {
                    return ((BaseApplicationPage)base.Page);
                }
            }
        #endregion
}

}
