using System;
using System.Web;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using buglog.Business;
using buglog.Data;
namespace buglog.UI.Controls.ShowUsersTablePage
{
#region "Section 1: Place your customizations here."

    
/// <summary>
/// Row control for one UsersRecord in the users table grid. RecordUniqueId, IsNewRecord and
/// CheckSum survive postbacks through view state; DataSource does not and is rebuilt by LoadData.
/// </summary>
public class BaseUsersTableControlRow : BaseApplicationRecordControl
{
        public BaseUsersTableControlRow()
        {
			
	        this.Init += new EventHandler(Control_Init);
	        this.Load += new EventHandler(Control_Load);
	        this.PreRender += new EventHandler(Control_PreRender);
        }

		// To customize, override this method in UsersTableControlRow.
		protected virtual void Control_Init(object sender, System.EventArgs e)
		{
			// Register the event handlers.
			
			this.UsersRowCopyButton.Click += new ImageClickEventHandler(this.UsersRowCopyButton_Click);
			// Handlers are wired at Init so the click events fire on the same postback.
			this.UsersRowDeleteButton.Click += new ImageClickEventHandler(this.UsersRowDeleteButton_Click);
			this.UsersRowEditButton.Click += new ImageClickEventHandler(this.UsersRowEditButton_Click);
			this.UsersRowViewButton.Click += new ImageClickEventHandler(this.UsersRowViewButton_Click);
		}

		// To customize, override this method in UsersTableControlRow.
		protected virtual void Control_Load(object sender, System.EventArgs e)
		{
			// Setup the javascript for the delete buttons.
			this.UsersRowDeleteButton.Attributes.Add("onClick","return (confirm('"+ Page.GetResourceValue("DeleteRecordConfirm", "buglog") +"'));");
		}

		// Read data from database. To customize, override this method in UsersTableControlRow.
		public virtual void LoadData() {
			// Without a stored id, the row gets a new, unsaved record.
			if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0) {
				this.DataSource = BaseUsersTable.GetRecord(this.RecordUniqueId, true);
				return;
			}
			this.DataSource = new UsersRecord();
		}

		// Populate the UI controls. To customize, override this method in UsersTableControlRow.
        public override void DataBind() {
            // With no DataSource, the controls keep whatever base.DataBind left.
            base.DataBind();
            if(this.DataSource == null) {
                return;
            }

			// To fill CheckSum, use the following code. Don't override this method unless there
			// is no alternative.
			if(this.DataSource.GetCheckSumValue() != null) {
				// CheckSum is filled only while empty, so the value taken at first display
				// survives postbacks and SaveData can compare it with the reloaded record.
				if(this.CheckSum == null || this.CheckSum.Trim().Length == 0) { 
					this.CheckSum = this.DataSource.GetCheckSumValue().Value;
				}
			}
			

        string tmpstr = null;
		if (this.DataSource.DataRegistrationSpecified) {
			 tmpstr = this.DataSource.Format(BaseUsersTable.DataRegistration);
			tmpstr = HttpUtility.HtmlEncode(tmpstr);

			if (tmpstr != null) {
				int maxLength = tmpstr.Length;
				if (maxLength > 100) maxLength = 100;
				// Truncation counts characters after HTML encoding, so "&" counts as 5. A
				// 150-character value shows its first 100 characters plus "..."; a value of
				// exactly 100 also gets "...".
				if (maxLength == 100) {
					tmpstr = NetUtils.EncodeStringForHtmlDisplay(tmpstr.Substring(0, maxLength));
					tmpstr += "...";
				}
			}
			this.DataRegistration.Text = tmpstr;
		} else {
			this.DataRegistration.Text = BaseUsersTable.DataRegistration.Format(BaseUsersTable.DataRegistration.DefaultValue);
		}
		// Blank text becomes a non-breaking space so the cell is not rendered empty. The same rule
		// follows each field below.
		if (this.DataRegistration.Text == null || this.DataRegistration.Text.Trim().Length == 0) this.DataRegistration.Text = "&nbsp;";
		if (this.DataSource.FirstNameSpecified) {
			 tmpstr = this.DataSource.Format(BaseUsersTable.FirstName);
			tmpstr = HttpUtility.HtmlEncode(tmpstr);

			if (tmpstr != null) {
				int maxLength = tmpstr.Length;
				if (maxLength > 100) maxLength = 100;
				if (maxLength == 100) {
					tmpstr = NetUtils.EncodeStringForHtmlDisplay(tmpstr.Substring(0, maxLength));
					tmpstr += "...";
				}
			}
			this.FirstName.Text = tmpstr;
		} else {
			this.FirstName.Text = BaseUsersTable.FirstName.Format(BaseUsersTable.FirstName.DefaultValue);
		}
		if (this.FirstName.Text == null || this.FirstName.Text.Trim().Length == 0) this.FirstName.Text = "&nbsp;";
		if (this.DataSource.LastNameSpecified) {
			 tmpstr = this.DataSource.Format(BaseUsersTable.LastName);
			tmpstr = HttpUtility.HtmlEncode(tmpstr);

			if (tmpstr != null) {
				int maxLength = tmpstr.Length;
				if (maxLength > 100) maxLength = 100;
				if (maxLength == 100) {
					tmpstr = NetUtils.EncodeStringForHtmlDisplay(tmpstr.Substring(0, maxLength));
					tmpstr += "...";
				}
			}
			this.LastName.Text = tmpstr;
		} else {
			this.LastName.Text = BaseUsersTable.LastName.Format(BaseUsersTable.LastName.DefaultValue);
		}
		if (this.LastName.Text == null || this.LastName.Text.Trim().Length == 0) this.LastName.Text = "&nbsp;";
		if (this.DataSource.PasswordSpecified) {
			// The stored password is never rendered; any set value shows the fixed mask.
			this.Password.Text = "********";
		} else {
			this.Password.Text = BaseUsersTable.Password.Format(BaseUsersTable.Password.DefaultValue);
		}
		if (this.Password.Text == null || this.Password.Text.Trim().Length == 0) this.Password.Text = "&nbsp;";
		if (this.DataSource.RoleSpecified) {
			 tmpstr = this.DataSource.Format(BaseUsersTable.Role);
			tmpstr = HttpUtility.HtmlEncode(tmpstr);

			if (tmpstr != null) {
				int maxLength = tmpstr.Length;
				if (maxLength > 100) maxLength = 100;
				if (maxLength == 100) {
					tmpstr = NetUtils.EncodeStringForHtmlDisplay(tmpstr.Substring(0, maxLength));
					tmpstr += "...";
				}
			}
			this.Role.Text = tmpstr;
		} else {
			this.Role.Text = BaseUsersTable.Role.Format(BaseUsersTable.Role.DefaultValue);
		}
		if (this.Role.Text == null || this.Role.Text.Trim().Length == 0) this.Role.Text = "&nbsp;";
		if (this.DataSource.TesterEMailSpecified) {
			 tmpstr = this.DataSource.Format(BaseUsersTable.TesterEMail);
			tmpstr = HttpUtility.HtmlEncode(tmpstr);

			if (tmpstr != null) {
				int maxLength = tmpstr.Length;
				if (maxLength > 100) maxLength = 100;
				if (maxLength == 100) {
					tmpstr = NetUtils.EncodeStringForHtmlDisplay(tmpstr.Substring(0, maxLength));
					tmpstr += "...";
				}
			}
			this.TesterEMail.Text = tmpstr;
		} else {
			this.TesterEMail.Text = BaseUsersTable.TesterEMail.Format(BaseUsersTable.TesterEMail.DefaultValue);
		}
		if (this.TesterEMail.Text == null || this.TesterEMail.Text.Trim().Length == 0) this.TesterEMail.Text = "&nbsp;";
		if (this.DataSource.UserName0Specified) {
			 tmpstr = this.DataSource.Format(BaseUsersTable.UserName0);
			tmpstr = HttpUtility.HtmlEncode(tmpstr);

			if (tmpstr != null) {
				int maxLength = tmpstr.Length;
				if (maxLength > 100) maxLength = 100;
				if (maxLength == 100) {
					tmpstr = NetUtils.EncodeStringForHtmlDisplay(tmpstr.Substring(0, maxLength));
					tmpstr += "...";
				}
			}
			this.UserName1.Text = tmpstr;
		} else {
			this.UserName1.Text = BaseUsersTable.UserName0.Format(BaseUsersTable.UserName0.DefaultValue);
		}
		if (this.UserName1.Text == null || this.UserName1.Text.Trim().Length == 0) this.UserName1.Text = "&nbsp;";
		// Recomputed on every bind. The key is kept as XML so Delete and LoadData can find the
		// record after a postback.
		this.IsNewRecord = true;
		if (this.DataSource.IsCreated) {
			this.IsNewRecord = false;
			this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
		}
			
        }
		// To customize, override this method in UsersTableControlRow.
		public virtual void SaveData()
		{
			// 1. Load the existing record from the database. Since we save the entire record, this ensures 
			// that fields that are not displayed are also properly initialized.
			this.LoadData();

			// Make sure the record was not changed by another user since it was displayed.
			if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value) {
				// A null CheckSum skips this check, so the save goes ahead without a concurrency
				// test.
				throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "buglog"));
			}
		
			// 2. Validate the data.  Override in UsersTableControlRow to add custom validation.
			this.Validate();
	
			// 3. Set the values in the record with data from UI controls.  Override in UsersTableControlRow to set additional fields.
			this.GetUIData();

			// The record is saved only when a field changed, and only then is the parent table
			// told to reload.
			if (DataSource.IsAnyValueChanged) {
				// 4. Save in the database.
				// We save the record instead of the table adapter to ensure that
				// the Saved event is generated.
				this.DataSource.Save();
				// Notify the master table to refresh its data as a result of the update.
				((UsersTableControl)MiscUtils.GetParentControlObject(this, "UsersTableControl")).DataChanged = true;
				((UsersTableControl)MiscUtils.GetParentControlObject(this, "UsersTableControl")).ResetData = true;
			}

			// Mark the master table as changed, so it will rebind.
			this.DataChanged = true;

			// Mark the row to reload its data upon rebind.
			this.ResetData = true;
			// Reset the checksum control.
			this.CheckSum = "";
		}

		public virtual void GetUIData()
		{
		}
		
		public virtual WhereClause CreateWhereClause()
		{
			return null;
		}

		// To customize, override this method in UsersTableControlRow.
		public virtual void Validate()
		{
		}

		// To customize, override this method in UsersTableControlRow.
		public virtual void Delete()
		{
			// An unsaved row has no key to delete.
			if (this.IsNewRecord) return;
			
			KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
			
			// Delete the record from database.
			BaseUsersTable.DeleteRecord(pk);

			// Notify the master table to refresh its data as a result of the update.
			((UsersTableControl)MiscUtils.GetParentControlObject(this, "UsersTableControl")).DataChanged = true;
			((UsersTableControl)MiscUtils.GetParentControlObject(this, "UsersTableControl")).ResetData = true;
		}

		private void Control_PreRender(object sender, System.EventArgs e)
		{
			try {
				DbUtils.StartTransaction();
				
				// No rebind when the page already flagged an error. Otherwise the row reloads from
				// the database on refresh or after a change.
				if (!Page.ErrorOnPage && (Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
					this.LoadData();
					this.DataBind();

				}
			} catch (Exception ex) {
				// Errors become a browser alert instead of propagating; the finally still ends the
				// transaction.
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			} finally {
				DbUtils.EndTransaction();
			}
		}



		protected override void LoadViewState(object savedState)
		{
			base.LoadViewState(savedState);
			string isNewRecord = (string)ViewState["IsNewRecord"];
			// A missing or empty entry keeps the current value.
			if(isNewRecord != null && isNewRecord.Length > 0) {
				this.IsNewRecord = Boolean.Parse(isNewRecord);
			}
			string checkSum = (string)ViewState["CheckSum"];
			if(checkSum != null && checkSum.Length > 0) {
				this.CheckSum = checkSum;
			}
		}
		
		protected override object SaveViewState()
		{
			// Written before base.SaveViewState so they are part of the saved state. IsNewRecord
			// is stored as "True"/"False" and parsed back in LoadViewState.
			ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
			ViewState["CheckSum"] = this.CheckSum;
			return base.SaveViewState();
		}

		public virtual void UsersRowCopyButton_Click(object sender, ImageClickEventArgs args)
		{
			// {PK} is replaced with this row's key by ModifyRedirectUrl, which throws when no
			// record is available.
			string url = "../Users/AddUsersPage.aspx?Users={PK}";
			bool error = false;
			string errorMessage = null;
			string successMessage = errorMessage;

			// Call actual event handler
			try {
				DbUtils.StartTransaction();
				
				// Row-level substitution runs first, then the page-level one.
				url = ModifyRedirectUrl(url, "", false);
				
				// Page Level Code for the event
				url = Page.ModifyRedirectUrl(url, "", false);
				
				Page.CommitTransaction(sender);
			} catch (Exception ex) {
				Page.RollBackTransaction(sender);
				error = true;
				Page.ErrorOnPage = true;
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			} finally {
				DbUtils.EndTransaction();
			}

			// The redirect stays outside the try. Response.Redirect ends the response with a
			// ThreadAbortException, which the catch would otherwise turn into an alert.
			if (!error) {
				Page.ShouldSaveControlsToSession = true;
				Page.Response.Redirect(url);
				return;
			}
			
			if(successMessage != null && error) {
				Page.ShouldSaveControlsToSession = true;
				Page.CloseWindow(true);
			}
		}

		public virtual void UsersRowDeleteButton_Click(object sender, ImageClickEventArgs args)
		{
			try {
				DbUtils.StartTransaction();
						
				// A refreshed postback must not repeat the delete.
				if (!Page.IsPageRefresh) {
				  // delete was confirmed by the user. Perform the necessary action.
				  Delete();
				}
				
				Page.CommitTransaction(sender);
			} catch (Exception ex) {
				Page.RollBackTransaction(sender);
				Page.ErrorOnPage = true;
                
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			} finally {
				DbUtils.EndTransaction();
			}
		}

		public virtual void UsersRowEditButton_Click(object sender, ImageClickEventArgs args)
		{
			string url = "../Users/EditUsersPage.aspx?Users={PK}";
			bool error = false;
			string errorMessage = null;
			string successMessage = errorMessage;

			// Call actual event handler
			try {
				DbUtils.StartTransaction();
				
				url = ModifyRedirectUrl(url, "", false);
				
				// Page Level Code for the event
				url = Page.ModifyRedirectUrl(url, "", false);
				
				Page.CommitTransaction(sender);
			} catch (Exception ex) {
				Page.RollBackTransaction(sender);
				error = true;
				Page.ErrorOnPage = true;
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			} finally {
				DbUtils.EndTransaction();
			}

			if (!error) {
				Page.ShouldSaveControlsToSession = true;
				Page.Response.Redirect(url);
				return;
			}
			
			if(successMessage != null && error) {
				Page.ShouldSaveControlsToSession = true;
				Page.CloseWindow(true);
			}
		}

		public virtual void UsersRowViewButton_Click(object sender, ImageClickEventArgs args)
		{
			string url = "../Users/ShowUsersPage.aspx?Users={PK}";
			bool error = false;
			string errorMessage = null;
			string successMessage = errorMessage;

			// Call actual event handler
			try {
				DbUtils.StartTransaction();
				
				url = ModifyRedirectUrl(url, "", false);
				
				// Page Level Code for the event
				url = Page.ModifyRedirectUrl(url, "", false);
				
				Page.CommitTransaction(sender);
			} catch (Exception ex) {
				Page.RollBackTransaction(sender);
				error = true;
				Page.ErrorOnPage = true;
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			} finally {
				DbUtils.EndTransaction();
			}

			if (!error) {
				Page.ShouldSaveControlsToSession = true;
				Page.Response.Redirect(url);
				return;
			}
			
			if(successMessage != null && error) {
				Page.ShouldSaveControlsToSession = true;
				Page.CloseWindow(true);
			}
		}



		// Custom properties accessible from the aspx page.
		
		private bool _IsNewRecord = true;		
		public virtual bool IsNewRecord {
			get { return this._IsNewRecord; }
			set { this._IsNewRecord = value; }
		}

		private bool _DataChanged = false;
		public virtual bool DataChanged {
			get { return this._DataChanged; }
			set { this._DataChanged = value; }
		}

		private bool _ResetData = false;
		public virtual bool ResetData {
			get { return this._ResetData; }
			set { this._ResetData = value; }
		}

		/// <summary>
		/// Kept in view state under a fixed key; null or empty means the row has no stored record.
		/// </summary>
		public string RecordUniqueId {
			get { 
				return (string)this.ViewState["BaseUsersTableControlRow_Rec"];
			}
			set { 
				this.ViewState["BaseUsersTableControlRow_Rec"] = value; 
			}
}

		private UsersRecord _DataSource;
		public UsersRecord DataSource {
			get { return _DataSource; }
			set { _DataSource = value; }
		}

		private string _checkSum;
		public virtual string CheckSum {
			get { return this._checkSum; }
			set { this._checkSum = value; }
		}


		int _TotalPages = 0;
		public virtual int TotalPages {
			get { return this._TotalPages; }
			set { this._TotalPages = value; }
		}

		int _PageIndex = 0;
		public virtual int PageIndex {
			get { return this._PageIndex; }
			set { this._PageIndex = value; }
		}

		private bool _DisplayLastPage = false;
		public virtual bool DisplayLastPage {
			get { return this._DisplayLastPage; }
			set { this._DisplayLastPage = value; }
		}
				// Generate properties to access the UI controls on the page.
		
		
		public Literal DataRegistration { get { return (Literal) 
			MiscUtils.FindControlRecursively(this, "DataRegistration"); } }
		public Literal FirstName { get { return (Literal) 
			MiscUtils.FindControlRecursively(this, "FirstName"); } }
		public Literal LastName { get { return (Literal) 
			MiscUtils.FindControlRecursively(this, "LastName"); } }
		public Literal Password { get { return (Literal) 
			MiscUtils.FindControlRecursively(this, "Password"); } }
		public Literal Role { get { return (Literal) 
			MiscUtils.FindControlRecursively(this, "Role"); } }
		public Literal TesterEMail { get { return (Literal) 
			MiscUtils.FindControlRecursively(this, "TesterEMail"); } }
		public Literal UserName1 { get { return (Literal) 
			MiscUtils.FindControlRecursively(this, "UserName1"); } }
		public CheckBox UsersRecordRowSelection { get { return (CheckBox)
				MiscUtils.FindControlRecursively(this, "UsersRecordRowSelection"); } }
		public ImageButton UsersRowCopyButton { get { return (ImageButton) 
			MiscUtils.FindControlRecursively(this, "UsersRowCopyButton"); } }
		public ImageButton UsersRowDeleteButton { get { return (ImageButton) 
			MiscUtils.FindControlRecursively(this, "UsersRowDeleteButton"); } }
		public ImageButton UsersRowEditButton { get { return (ImageButton) 
			MiscUtils.FindControlRecursively(this, "UsersRowEditButton"); } }
		public ImageButton UsersRowViewButton { get { return (ImageButton) 
			MiscUtils.FindControlRecursively(this, "UsersRowViewButton"); } }

		#region ModifyRedirectUrl Method
		// Modify the redirect url to include the PK of the record identified by the 
		// urlRowIndex passed in. This function is used to auto-fill column values
		// in the grid with PK of the current record when a link is clicked.
		public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
		{
			UsersRecord rec = null;

			try {
				rec = this.GetRecord();
			} catch (Exception ) {
			}

			// A record is needed only when the URL holds a placeholder. Load errors above are
			// swallowed, so a URL without "{" passes even when no record can be read.
			if (rec == null && url.IndexOf("{") >= 0) {
				throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "buglog"));
			}

			return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
		}

		#endregion

		#region GetRecord Method
		public UsersRecord GetRecord()
		{

			// The in-memory record wins; the database is read only when none is bound.
			if (this.DataSource != null) {
				return this.DataSource;
			}
			
			if (this.RecordUniqueId != null) {
				return BaseUsersTable.GetRecord(this.RecordUniqueId, true);
			}

			// Error: neither the record is initialized nor is there a unique record id
			// to load from database. Probably the event was wired to a incorrect handler.
			throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "buglog"));
		}
		#endregion

        /// <summary>
        /// Typed access to the hosting page; the cast throws when the row is placed on any other
        /// page type.
        /// </summary>
        public new BaseApplicationPage Page{
			get { 
				return ((BaseApplicationPage)base.Page);
			}
		}
}
	

#endregion

	
  
/// <summary>
/// Customizations go in this class; the base class holds the default behavior.
/// </summary>
public class UsersTableControlRow : BaseUsersTableControlRow
{
	// To customize, override methods of BaseUsersTableControlRow here.
	public UsersTableControlRow()
	{
	}
}

    
}
