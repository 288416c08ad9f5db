/*
 * A table-row web control that shows one Roles record and carries out that row's buttons and its
 * user link. The record is found through a key string kept in view state, or is a new empty record
 * when no key is stored. Init attaches the click handlers and Load adds a confirmation prompt to
 * delete. PreRender reloads and rebinds the row after a page refresh, an error-free change or a
 * reset request. The copy, edit and view buttons and the user link fill URL placeholders from the
 * current record inside a transaction and then redirect. The delete button removes the record and
 * flags the parent RolesTableControl. A checksum captured at bind time lets SaveData refuse a
 * record that changed in the meantime.
 */
namespace testing.UI.Controls.ShowRolesTablePage
{
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using testing.Business;

/// <summary>
///   The BaseRolesTableControlRow class is an User Interface (UI) class used to display a row 
///   from the Roles table.
///   
/// </summary>
public class BaseRolesTableControlRow : BaseApplicationRecordControl
{
        /// <summary>
        /// Runs on Init, registered in the constructor. Each button property searches the control
        /// tree on every access, so these child controls must already exist when Init fires.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // Setup OnClick event handler
            RolesRowCopyButton.Click += new ImageClickEventHandler(RolesRowCopyButton_Click);
            RolesRowDeleteButton.Click += new ImageClickEventHandler(RolesRowDeleteButton_Click);
            RolesRowEditButton.Click += new ImageClickEventHandler(RolesRowEditButton_Click);
            RolesRowViewButton.Click += new ImageClickEventHandler(RolesRowViewButton_Click);
            UserId1.Click += new EventHandler(UserId1_Click);
        }

        /// <summary>
        /// The delete button's onClick returns the result of confirm(), so choosing Cancel returns
        /// false and the postback, and with it RolesRowDeleteButton_Click, does not happen.
        /// </summary>
        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
            // Setup the client-side javascript event handlers
            RolesRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteRecordConfirm", "testing") + "'));");
        }

        /// <summary>
        /// A non-empty RecordUniqueId means an existing row, which is fetched by that key.
        /// Otherwise the row binds to a fresh RolesRecord.
        /// </summary>
        public virtual void LoadData()
        {
            if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
            {
                this.DataSource = BaseRolesTable.GetRecord(this.RecordUniqueId, true);
                return ;
            }
            
            this.DataSource = new RolesRecord();
        }

        /// <summary>
        /// The base class is bound first. Nothing more is done when no data source has been set,
        /// for example when LoadData was never called.
        /// </summary>
        public override void DataBind()
        {
            base.DataBind();
            
            // Make sure that the DataSource is initialized.
            if (this.DataSource == null) {
                return ;
            }
            
            // The checksum is only taken when none is held yet, so the value from the first bind
            // survives later binds through view state and is what SaveData compares against.
            if (this.DataSource.GetCheckSumValue() != null) {
                if (this.CheckSum == null || this.CheckSum.Trim().Length == 0) {
                    this.CheckSum = this.DataSource.GetCheckSumValue().Value;
                }
            }

            // For the Literal we should call its data format function
            // to fill it up.
            if (this.DataSource.RoleSpecified) {
                // The value is HTML-encoded and then capped. A 150-character result has its first
                // 100 characters kept, passed through EncodeStringForHtmlDisplay and given "..."
                // at the end; a 40-character result is kept as it is. Because the test is ==100, a
                // value of exactly 100 characters also gets "...".
                string formattedValue = this.DataSource.Format(BaseRolesTable.Role);
                formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
                if (null != formattedValue) { 
                    int maxStringLength = formattedValue.Length;
                    if (maxStringLength > 100) {
                        maxStringLength = 100;
                    }
                    if (maxStringLength == 100) {// perform custom truncation
                        formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring (0, maxStringLength));
                        formattedValue += "...";
                    }
                }
                this.Role.Text = formattedValue;
            } else {
                // When the record has no Role value, the column's default value is formatted
                // instead.
                this.Role.Text = BaseRolesTable.Role.Format(BaseRolesTable.Role.DefaultValue);
            }
            // An empty or blank cell gets a non-breaking space so the table cell still renders.
            if (this.Role.Text == null || this.Role.Text.Trim().Length == 0) { this.Role.Text = "&nbsp;"; };

            // For the LinkButton we should call its data format function
            // to fill it up.
            if (this.DataSource.UserId0Specified) {
                // The user id is shown as the link text. UserId1_Click resolves the linked user
                // from the record, not from this text.
                string formattedValue = this.DataSource.Format(BaseRolesTable.UserId0);
                this.UserId1.Text = formattedValue;
            } else {
                this.UserId1.Text = BaseRolesTable.UserId0.Format(BaseRolesTable.UserId0.DefaultValue);
            }

            // IsNewRecord is recomputed on every bind. Only a record that already exists in the
            // store gets its key written back to RecordUniqueId as XML, and that key is what
            // Delete and LoadData later use.
            this.IsNewRecord = true;
            if (this.DataSource.IsCreated)
            {
                this.IsNewRecord = false;
                this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }
        }

        /// <summary>
        /// The record is reloaded from its key before saving, so any unsaved in-memory DataSource
        /// is replaced. The checksum is then checked, Validate and GetUIData run, and the record is
        /// written only if a value changed.
        /// </summary>
        public virtual void SaveData()
        {
            
            LoadData();

            // A stored checksum that differs from the reloaded record's checksum means the record
            // changed after this row was bound. A localized error is thrown and nothing is saved.
            if(this.DataSource.GetCheckSumValue() != null && this.CheckSum != null &&
                this.CheckSum != this.DataSource.GetCheckSumValue().Value) {
                throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "testing"));
            }

            Validate();
            GetUIData();
            if (this.DataSource.IsAnyValueChanged){
                this.DataSource.Save();
                ((RolesTableControl)MiscUtils.GetParentControlObject(this, "RolesTableControl")).DataChanged = true;
                ((RolesTableControl)MiscUtils.GetParentControlObject(this, "RolesTableControl")).ResetData = true;
            }
            // These flags are set even when nothing was saved, so PreRender reloads and rebinds
            // the row. The checksum is cleared so that bind captures a fresh one.
            this.DataChanged = true;
            this.ResetData = true;
            this.CheckSum = "";
        }

        /// <summary>
        /// Does nothing in this class. SaveData calls it after Validate, so input values must be
        /// copied into DataSource here for IsAnyValueChanged to see them.
        /// </summary>
        public virtual void GetUIData()
        {
        }

        /// <summary>
        /// Returns null here, meaning no filter is supplied by this row.
        /// </summary>
        public virtual WhereClause CreateWhereClause()
        {
            return null;
        }

        /// <summary>
        /// Does nothing in this class. An exception thrown from an override stops SaveData before
        /// anything is saved.
        /// </summary>
        public virtual void Validate()
        {
        }

        // To customize, override this method in RolesTableControlRow.
        public virtual void Delete()
        {
            // A new record has no stored row and no key, so there is nothing to delete.
            if (this.IsNewRecord == true)
            {
                return;
            }

            // The primary key is rebuilt from the XML string that DataBind stored in
            // RecordUniqueId.
            KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
            BaseRolesTable.DeleteRecord(pk);

            ((RolesTableControl)MiscUtils.GetParentControlObject(this, "RolesTableControl")).DataChanged = true;
            ((RolesTableControl)MiscUtils.GetParentControlObject(this, "RolesTableControl")).ResetData = true;
        }

        /// <summary>
        /// These flags ask PreRender to reload and rebind the row. They live only for one request,
        /// because they are not written to view state.
        /// </summary>
        private bool _DataChanged = false;
        private bool _ResetData = false;

        public virtual void RolesRowCopyButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            // {PK} is filled with the current record's key by ModifyRedirectUrl, and the
            // page-level call then applies its own substitutions.
            string url = "../Roles/AddRolesPage.aspx" + "?" + "Roles={PK}";

            bool shouldRedirect = true;
            string exceptionMessage = null;

            // The URL lookups run inside a transaction. On any exception the transaction is rolled
            // back, the page is marked in error, the message is shown as a script alert and no
            // redirect happens.
            try {
                DbUtils.StartTransaction();

                url = ModifyRedirectUrl(url, "", false);
                url = Page.ModifyRedirectUrl(url, "", false);
            
                Page.CommitTransaction(sender);
            }
            catch (Exception ex) {
                Page.RollBackTransaction(sender);
                shouldRedirect = false;  
                Page.ErrorOnPage = true;
            
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally  {
                DbUtils.EndTransaction();
            }

            if (shouldRedirect) {
                Page.ShouldSaveControlsToSession    = true;
                // The redirect is issued only after the finally block has ended the transaction.
                // Response.Redirect(url) also ends the response by default, so nothing after it
                // runs.
                Page.Response.Redirect(url);
            } else if(exceptionMessage != null && !shouldRedirect) {
                Page.ShouldSaveControlsToSession = true;
                Page.CloseWindow(true);
            }
        }

        /// <summary>
        /// No redirect follows. The row is reloaded through the DataChanged and ResetData flags
        /// that Delete sets on the parent table control.
        /// </summary>
        public virtual void RolesRowDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try {
                DbUtils.StartTransaction();

                // IsPageRefresh skips the delete when a browser refresh resubmits the same
                // postback, so the same key is not deleted twice.
                if (!Page.IsPageRefresh) {
                    this.Delete();
                }
            
                Page.CommitTransaction(sender);
            }
            catch (Exception ex) {
                Page.RollBackTransaction(sender);                
                Page.ErrorOnPage = true;
            
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally  {
                DbUtils.EndTransaction();
            }
        }

        /// <summary>
        /// Follows the same sequence as the copy button but goes to the edit page with the row's
        /// key.
        /// </summary>
        public virtual void RolesRowEditButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            string url = "../Roles/EditRolesPage.aspx" + "?" + "Roles={PK}";

            bool shouldRedirect = true;
            string exceptionMessage = null;

            try {
                DbUtils.StartTransaction();

                url = ModifyRedirectUrl(url, "", false);
                url = Page.ModifyRedirectUrl(url, "", false);
            
                Page.CommitTransaction(sender);
            }
            catch (Exception ex) {
                Page.RollBackTransaction(sender);
                shouldRedirect = false;  
                Page.ErrorOnPage = true;
            
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally  {
                DbUtils.EndTransaction();
            }

            if (shouldRedirect) {
                Page.ShouldSaveControlsToSession    = true;
                Page.Response.Redirect(url);
            } else if(exceptionMessage != null && !shouldRedirect) {
                Page.ShouldSaveControlsToSession = true;
                Page.CloseWindow(true);
            }
        }

        /// <summary>
        /// Follows the same sequence as the copy button but goes to the details page for this role.
        /// </summary>
        public virtual void RolesRowViewButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            string url = "../Roles/ShowRolesPage.aspx" + "?" + "Roles={PK}";

            bool shouldRedirect = true;
            string exceptionMessage = null;

            try {
                DbUtils.StartTransaction();

                url = ModifyRedirectUrl(url, "", false);
                url = Page.ModifyRedirectUrl(url, "", false);
            
                Page.CommitTransaction(sender);
            }
            catch (Exception ex) {
                Page.RollBackTransaction(sender);
                shouldRedirect = false;  
                Page.ErrorOnPage = true;
            
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally  {
                DbUtils.EndTransaction();
            }

            if (shouldRedirect) {
                Page.ShouldSaveControlsToSession    = true;
                Page.Response.Redirect(url);
            } else if(exceptionMessage != null && !shouldRedirect) {
                Page.ShouldSaveControlsToSession = true;
                Page.CloseWindow(true);
            }
        }

        public virtual void UserId1_Click(object sender, System.EventArgs args)
        {
            // This placeholder names the FK_Roles_Users foreign key of this row, so substitution
            // puts the related user's key into the query string, not this role's key.
            string url = "../Users/ShowUsersPage.aspx" +
                "?" + "Users={RolesTableControlRow:FK:FK_Roles_Users}";

            bool shouldRedirect = true;
            string exceptionMessage = null;

            try {
                DbUtils.StartTransaction();

                url = ModifyRedirectUrl(url, "", false);
                url = Page.ModifyRedirectUrl(url, "", false);
            
                Page.CommitTransaction(sender);
            }
            catch (Exception ex) {
                Page.RollBackTransaction(sender);
                shouldRedirect = false;  
                Page.ErrorOnPage = true;
            
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally  {
                DbUtils.EndTransaction();
            }

            if (shouldRedirect) {
                Page.ShouldSaveControlsToSession    = true;
                Page.Response.Redirect(url);
            } else if(exceptionMessage != null && !shouldRedirect) {
                Page.ShouldSaveControlsToSession = true;
                Page.CloseWindow(true);
            }
        }


    #region Helper Properties
    
        /// <summary>
        /// Defaults to true and is carried across postbacks as a string through SaveViewState and
        /// LoadViewState.
        /// </summary>
        public virtual bool IsNewRecord {
            get {
                return this._IsNewRecord;
            }
            set {
                this._IsNewRecord = value;
            }
        }
        
        public virtual bool DataChanged {
            get {
                return this._DataChanged; 
            }
            set {
                this._DataChanged = value; 
            }
        }
        
        public virtual bool ResetData {
            get {
                return this._ResetData; 
            }
            set {
                this._ResetData = value; 
            }
        }
        
        /// <summary>
        /// Holds the record's primary key as XML. Because it lives in view state under a fixed key,
        /// it survives postbacks while DataSource does not.
        /// </summary>
        public string RecordUniqueId {
            get {
                return (string)this.ViewState["BaseRolesTableControlRow_Rec"];
            }
            set {
                this.ViewState["BaseRolesTableControlRow_Rec"] = value;
            }
        }
        
        /// <summary>
        /// Returns the field cast to RolesRecord; it is null until LoadData or a caller sets it.
        /// </summary>
        public testing.Business.RolesRecord DataSource {
            get {
                return (testing.Business.RolesRecord)this._DataSource;
            }
            set {
                this._DataSource = value;
            }
        }
        
        private bool _IsNewRecord = true;
        private testing.Business.RolesRecord _DataSource = null;
        
        /// <summary>
        /// Empty or null means no checksum is held, and then DataBind will capture one.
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
        
        public virtual int PageIndex {
            get {
                return this._PageIndex;
            }
            set {
                this._PageIndex = value;
            }
        }
        
        public virtual bool DisplayLastPage {
            get {
                return this._DisplayLastPage;
            }
            set {
                this._DisplayLastPage = value;
            }
        }
        
        private int _TotalPages = 0;
        private int _PageIndex = 0;
        private bool _DisplayLastPage = false;
    

    #endregion
    
    #region Helper Functions
                          
        /// <summary>
        /// A failure from GetRecord is ignored here. The localized error is raised only when there
        /// is no record and the URL still has a "{" placeholder to fill; a URL without braces goes
        /// on with a null record.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            testing.Business.RolesRecord rec = null;
            
            try {
                rec = this.GetRecord();
            } catch (Exception) {}
            
            if (rec == null && url.IndexOf("{") >= 0) {
                // Localization.
                throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "testing"));
            }

            return ModifyRedirectUrl(url, arg, rec, bEncrypt);
        }
        
        /// <summary>
        /// The in-memory DataSource is preferred, then a fetch by the stored key. When neither is
        /// available a localized error is thrown, and ModifyRedirectUrl swallows that error.
        /// </summary>
        public testing.Business.RolesRecord GetRecord()
        {

            if (this.DataSource != null) {
                return this.DataSource;
            }
            
            if (this.RecordUniqueId != null) {
                return BaseRolesTable.GetRecord(this.RecordUniqueId, true);
            }
        
            // Localization.
            throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "testing"));
        }
        
    #endregion

    #region Helper Properties

        /// <summary>
        /// Each property searches this control's subtree by ID on every access and does not cache
        /// the result. The cast throws if a control with that ID has a different type.
        /// </summary>
        public System.Web.UI.WebControls.Literal Role {
            get {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "Role");
            }
        }
        
        public System.Web.UI.WebControls.CheckBox RolesRecordRowSelection {
            get {
                return (System.Web.UI.WebControls.CheckBox)MiscUtils.FindControlRecursively(this, "RolesRecordRowSelection");
            }
        }
        
        public System.Web.UI.WebControls.ImageButton RolesRowCopyButton {
            get {
                return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "RolesRowCopyButton");
            }
        }
        
        public System.Web.UI.WebControls.ImageButton RolesRowDeleteButton {
            get {
                return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "RolesRowDeleteButton");
            }
        }
        
        public System.Web.UI.WebControls.ImageButton RolesRowEditButton {
            get {
                return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "RolesRowEditButton");
            }
        }
        
        public System.Web.UI.WebControls.ImageButton RolesRowViewButton {
            get {
                return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "RolesRowViewButton");
            }
        }
        
        public System.Web.UI.WebControls.LinkButton UserId1 {
            get {
                return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "UserId1");
            }
        }

    #endregion
    
    #region "Default event handlers for pre/post-render and load/unload"
    
        /// <summary>
        /// The Init, Load and PreRender handlers are attached here, so they run for every instance,
        /// including subclasses.
        /// </summary>
        public BaseRolesTableControlRow()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }
    
        /// <summary>
        /// Hides the base Page with a cast to BaseApplicationPage. Hosting this row on any other
        /// page type makes every Page access throw InvalidCastException.
        /// </summary>
        public BaseApplicationPage Page {
            get {
                return ((BaseApplicationPage)base.Page);
            }
        }

        /// <summary>
        /// The row is rebound only when no error is flagged on the page and a refresh, a data
        /// change or a reset was signalled. Otherwise the posted state is kept. Errors here become
        /// a script alert instead of failing the request.
        /// </summary>
        private void Control_PreRender(object sender, EventArgs e)
        {            
            try {
                DbUtils.StartTransaction();
                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
                    LoadData();
                    this.DataBind();
                }
            }

            catch (Exception ex) {
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally {
                DbUtils.EndTransaction();
            }
        }
        
        /// <summary>
        /// Missing or empty saved values leave the defaults in place: IsNewRecord stays true and
        /// CheckSum stays null.
        /// </summary>
        protected override void LoadViewState(object savedState) {
            base.LoadViewState(savedState);
            string isNewRecord = (string)ViewState["IsNewRecord"];
            if (isNewRecord != null && isNewRecord.Length > 0) { this.IsNewRecord = Boolean.Parse(isNewRecord); }
            string orgChkSum = (string)ViewState["CheckSum"];
            if (orgChkSum != null && orgChkSum.Length > 0) { this.CheckSum = orgChkSum; }
        }
        
        /// <summary>
        /// The values are written before base.SaveViewState runs so they are part of the state it
        /// returns. IsNewRecord is stored as "True" or "False", which Boolean.Parse reads back.
        /// </summary>
        protected override object SaveViewState() {
            ViewState["IsNewRecord"] = this.IsNewRecord.ToString();;
            ViewState["CheckSum"] = this.CheckSum;
            return base.SaveViewState();
        }
    
    #endregion
    
}
  
/// <summary>
/// Adds nothing to the base row. Delete and the other virtual members can be overridden here.
/// </summary>
public class RolesTableControlRow : BaseRolesTableControlRow
{
        public RolesTableControlRow()
        {
        }
}

}
