namespace buglog.UI.Controls.UsersWebReport
{
#region Using directives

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

using buglog.Business;
using buglog.Data;

#endregion

  
/// <summary>
/// Base class for the UsersTableControlRow control.
/// Do not modify this class. Instead override any method in UsersTableControlRow.
/// </summary>
public class BaseUsersTableControlRow : BaseApplicationRecordControl
{
        public BaseUsersTableControlRow()
        {
			this.Init += new EventHandler(Control_Init);
			this.Load += new EventHandler(Control_Load);
			this.PreRender += new EventHandler(Control_PreRender);
		}

		protected virtual void Control_Init(object sender, System.EventArgs e)
		{
		}

		protected virtual void Control_Load(object sender, System.EventArgs e)
		{
		}

		#region Public Properties

		public virtual bool IsNewRecord {
            get { return this._IsNewRecord; }
            set { this._IsNewRecord = value; }
        }

        /// <summary>
        /// Rows start as new until DataBind finds a created record.
        /// </summary>
        protected bool _IsNewRecord = true;
		
        public virtual bool DataChanged {
            get { return _DataChanged; }
            set { _DataChanged = value; }
        }
        private bool _DataChanged = false;

        public virtual bool ResetData {
            get { return _ResetData; }
            set { _ResetData = value; }
        }
        private bool _ResetData = false;

        /// <summary>
        /// Kept in ViewState under a class-specific key, so the row's record key survives
        /// postbacks.
        /// </summary>
        public string RecordUniqueId {
            get { return (string)this.ViewState["BaseUsersTableControlRow_Rec"]; }
            set { this.ViewState["BaseUsersTableControlRow_Rec"] = value; }
        }

		public UsersRecord DataSource {
			get { return (UsersRecord)this._DataSource; }
			set { this._DataSource = value; }
		}

		protected UsersRecord _DataSource = null;
		public virtual string CheckSum {
            get { return this._checkSum; }
            set { this._checkSum = value; }
        }

		protected string _checkSum;

		public virtual int TotalPages {
            get { return _TotalPages; }
            set { _TotalPages = value; }
        }
        private int _TotalPages = 1;
        
		public virtual int PageIndex {
            get { return _PageIndex; }
            set { _PageIndex = value; }
        }
        private int _PageIndex = 0;

        public virtual bool DisplayLastPage
        {
            get { return _DisplayLastPage; }
            set { _DisplayLastPage = value; }
        }
        private bool _DisplayLastPage = false;

		#endregion

		#region Public Methods

		public virtual void LoadData()
		{
			// With no stored key, the row binds to a new blank record.
			if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
				this.DataSource = UsersTable.GetRecord(this.RecordUniqueId, true);
			else
				this.DataSource = new UsersRecord();
		}

		public override void DataBind()
		{
			base.DataBind();
			
			// Make sure that the DataSource is initialized.
			if (this.DataSource == null)
				return;

			// Check the CheckSum value.
			if (this.DataSource.GetCheckSumValue() != null
					&& (this.CheckSum == null || this.CheckSum.Trim().Length == 0))
				this.CheckSum = this.DataSource.GetCheckSumValue().Value;

			// Set the Field controls data binding
			string str = null;

			if (this.DataSource.DataRegistrationSpecified) {
				// HtmlEncode runs before truncating, so the 100-character limit counts encoded
				// characters. For example, a 250-character result keeps its first 100 characters
				// plus "..." (103 in all). A result of exactly 100 characters also gets "...". The
				// same limit applies to every text field below.
				str = this.DataSource.Format(UsersTable.DataRegistration);
				str = System.Web.HttpUtility.HtmlEncode(str);
				if (str != null) {
					int maxLength = str.Length;
					if (maxLength > 100)
						maxLength = 100;
					if (maxLength == 100) {
						str = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(str.Substring(0, maxLength));
						str += "...";
					}
				}
				this.DataRegistration.Text = str;
			} else
				this.DataRegistration.Text = UsersTable.DataRegistration.Format(UsersTable.DataRegistration.DefaultValue);
			// Literal writes its text unencoded, so an empty field renders as a non-breaking space
			// instead of nothing.
			if (this.DataRegistration.Text == null || this.DataRegistration.Text.Trim().Length == 0)
				this.DataRegistration.Text = "&nbsp;";

			if (this.DataSource.FirstNameSpecified) {
				str = this.DataSource.Format(UsersTable.FirstName);
				str = System.Web.HttpUtility.HtmlEncode(str);
				if (str != null) {
					int maxLength = str.Length;
					if (maxLength > 100)
						maxLength = 100;
					if (maxLength == 100) {
						str = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(str.Substring(0, maxLength));
						str += "...";
					}
				}
				this.FirstName.Text = str;
			} else
				this.FirstName.Text = UsersTable.FirstName.Format(UsersTable.FirstName.DefaultValue);
			if (this.FirstName.Text == null || this.FirstName.Text.Trim().Length == 0)
				this.FirstName.Text = "&nbsp;";

			if (this.DataSource.LastNameSpecified) {
				str = this.DataSource.Format(UsersTable.LastName);
				str = System.Web.HttpUtility.HtmlEncode(str);
				if (str != null) {
					int maxLength = str.Length;
					if (maxLength > 100)
						maxLength = 100;
					if (maxLength == 100) {
						str = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(str.Substring(0, maxLength));
						str += "...";
					}
				}
				this.LastName.Text = str;
			} else
				this.LastName.Text = UsersTable.LastName.Format(UsersTable.LastName.DefaultValue);
			if (this.LastName.Text == null || this.LastName.Text.Trim().Length == 0)
				this.LastName.Text = "&nbsp;";

			if (this.DataSource.PasswordSpecified) {
				// The stored password is never written to the page. Any specified value shows the
				// fixed mask.
				this.Password.Text = "********";
			} else
				this.Password.Text = UsersTable.Password.Format(UsersTable.Password.DefaultValue);
			if (this.Password.Text == null || this.Password.Text.Trim().Length == 0)
				this.Password.Text = "&nbsp;";

			if (this.DataSource.RoleSpecified) {
				str = this.DataSource.Format(UsersTable.Role);
				str = System.Web.HttpUtility.HtmlEncode(str);
				if (str != null) {
					int maxLength = str.Length;
					if (maxLength > 100)
						maxLength = 100;
					if (maxLength == 100) {
						str = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(str.Substring(0, maxLength));
						str += "...";
					}
				}
				this.Role.Text = str;
			} else
				this.Role.Text = UsersTable.Role.Format(UsersTable.Role.DefaultValue);
			if (this.Role.Text == null || this.Role.Text.Trim().Length == 0)
				this.Role.Text = "&nbsp;";

			if (this.DataSource.TesterEMailSpecified) {
				str = this.DataSource.Format(UsersTable.TesterEMail);
				str = System.Web.HttpUtility.HtmlEncode(str);
				if (str != null) {
					int maxLength = str.Length;
					if (maxLength > 100)
						maxLength = 100;
					if (maxLength == 100) {
						str = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(str.Substring(0, maxLength));
						str += "...";
					}
				}
				this.TesterEMail.Text = str;
			} else
				this.TesterEMail.Text = UsersTable.TesterEMail.Format(UsersTable.TesterEMail.DefaultValue);
			if (this.TesterEMail.Text == null || this.TesterEMail.Text.Trim().Length == 0)
				this.TesterEMail.Text = "&nbsp;";

			if (this.DataSource.UserName0Specified) {
				str = this.DataSource.Format(UsersTable.UserName0);
				str = System.Web.HttpUtility.HtmlEncode(str);
				if (str != null) {
					int maxLength = str.Length;
					if (maxLength > 100)
						maxLength = 100;
					if (maxLength == 100) {
						str = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(str.Substring(0, maxLength));
						str += "...";
					}
				}
				this.UserName1.Text = str;
			} else
				this.UserName1.Text = UsersTable.UserName0.Format(UsersTable.UserName0.DefaultValue);
			if (this.UserName1.Text == null || this.UserName1.Text.Trim().Length == 0)
				this.UserName1.Text = "&nbsp;";

			// A row counts as existing only once its record is created. Only then is its key
			// stored as XML in RecordUniqueId, which Delete parses back.
			this.IsNewRecord = true;
			if (this.DataSource.IsCreated) {
				this.IsNewRecord = false;
				this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
                    }
		}

		public virtual void SaveData()
		{
			// 1. Load the existing record from the database. Since we save the entire record, this ensures 
			// that fields that are not displayed also properly initialized.
			this.LoadData();
			
			// 2. Validate the data. Override in UsersTableControlRow to add custom validation.
			if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null
					&& this.CheckSum != this.DataSource.GetCheckSumValue().Value)
				throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "buglog"));
			this.Validate();

			// 3. Set the values in the record with data from UI controls. Override in UsersTableControlRow to set additional fields.
			this.GetUIData();

			// 4. Save in the database.
			// We should not save the record if the data did not change. This
			// will save a database hit and avoid triggering any database triggers.
			if (this.DataSource.IsAnyValueChanged) {
				// Save record to database but do not commit.
				// Auto generated ID is available after saving for use by child (dependent) records.
				this.DataSource.Save();
				((UsersTableControl)MiscUtils.GetParentControlObject(this, "UsersTableControl")).DataChanged = true;
				((UsersTableControl)MiscUtils.GetParentControlObject(this, "UsersTableControl")).ResetData = true;
			}
			// Set even when nothing changed, so PreRender always reloads and rebinds after a save
			// attempt.
			this.DataChanged = true;
			this.ResetData = true;
			// 5. Clean up the cached CheckSum value
			this.CheckSum = "";
		}		public virtual void GetUIData() {
		}

		public virtual WhereClause CreateWhereClause()
		{
			return null;
		}


		public virtual void Validate()
		{
			//		Perform custom field, row or form level validations. This method
			//		is called both when new records are being added or an existing record
			//		is being edited.
			//		In case of validation errors, throw exceptions. Do not save the changes,
			//		since this method is called after the fields are parsed but before
			//		any modifications are saved to the database.

		}

		public virtual void Delete()
		{
			// Unsaved rows have no key to delete.
			if (this.IsNewRecord)
				return;
			
			KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
			UsersTable.DeleteRecord(pk);

			((UsersTableControl)MiscUtils.GetParentControlObject(this, "UsersTableControl")).DataChanged = true;
			((UsersTableControl)MiscUtils.GetParentControlObject(this, "UsersTableControl")).ResetData = true;
		}



		#endregion

		#region Event Handlers

		private void Control_PreRender(object sender, System.EventArgs e)
		{
            // Since any dependent database changes that could change the
            // appearance of the row must be made before the PreRender event,
            // we "re-set" the data and "re-bind" the data in case it has changed.

			#region PreRender Event - Reload and Rebind - Required
			try {
				DbUtils.StartTransaction();

				// Skipped when the page has errors. Otherwise it rebinds after a refresh, a save
				// or a reset, so trigger-made changes in the database show up.
				if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
					// Reload the data from the database and DataBind
					// in case related database changes (triggers) made changes that should be shown.
					this.LoadData();
					this.DataBind();
                }
			} catch (Exception ex) {
				// Load or bind failures are shown as a script alert instead of propagating.
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE",
				                           ex.Message);
			} finally {
				// Runs even after an exception, so the transaction begun above is always ended.
				DbUtils.EndTransaction();
            }
			#endregion

		}



		#endregion
		
		#region ViewState

		protected override void LoadViewState(object savedState)
		{
			// Base must restore ViewState before these entries can be read.
			base.LoadViewState(savedState);
			string isNewRecord = (string)this.ViewState["IsNewRecord"];
			// Empty or missing entries keep the current values. IsNewRecord is stored via
			// bool.ToString, which Boolean.Parse reads back.
			if (isNewRecord != null && isNewRecord.Length > 0)
				this.IsNewRecord = Boolean.Parse(isNewRecord);
			string checkSum = (string)this.ViewState["CheckSum"];
			if (checkSum != null && checkSum.Length > 0)
				this.CheckSum = checkSum;
		}

		protected override object SaveViewState()
		{
			// Written before base.SaveViewState, which serializes ViewState, so these values are
			// included.
			this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
			this.ViewState["CheckSum"] = this.CheckSum;
			return base.SaveViewState();
			}
		#endregion

		#region Helper Properties

		/// <summary>
		/// Looked up on each access rather than cached.
		/// </summary>
		public global::System.Web.UI.WebControls.Literal DataRegistration {
			get {
				return (global::System.Web.UI.WebControls.Literal)this.FindControlRecursively("DataRegistration");
			}
		}

		public global::System.Web.UI.WebControls.Literal FirstName {
			get {
				return (global::System.Web.UI.WebControls.Literal)this.FindControlRecursively("FirstName");
			}
		}

		public global::System.Web.UI.WebControls.Literal LastName {
			get {
				return (global::System.Web.UI.WebControls.Literal)this.FindControlRecursively("LastName");
			}
		}

		public global::System.Web.UI.WebControls.Literal Password {
			get {
				return (global::System.Web.UI.WebControls.Literal)this.FindControlRecursively("Password");
			}
		}

		public global::System.Web.UI.WebControls.Literal Role {
			get {
				return (global::System.Web.UI.WebControls.Literal)this.FindControlRecursively("Role");
			}
		}

		public global::System.Web.UI.WebControls.Literal TesterEMail {
			get {
				return (global::System.Web.UI.WebControls.Literal)this.FindControlRecursively("TesterEMail");
			}
		}

		public global::System.Web.UI.WebControls.Literal UserName1 {
			get {
				return (global::System.Web.UI.WebControls.Literal)this.FindControlRecursively("UserName1");
			}
		}

		#endregion

		#region Helper Functions

		public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
		{
			UsersRecord rec = null;
			// A failed lookup is ignored here and handled by the check below.
			try {
				rec = this.GetRecord();
			} catch (Exception) { }

			// Only URLs containing "{" need record values substituted. Without a record those
			// fail, while other URLs pass through with a null record.
			if (rec == null && url.IndexOf("{") >= 0)
				// Replacement doesn't apply
				throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "buglog"));;

			return base.ModifyRedirectUrl(url, arg, rec, bEncrypt);
		}

		public UsersRecord GetRecord()
		{
			// Prefers the bound record. Otherwise it reloads by key, and it throws when neither is
			// available.
			if (DataSource != null)
				return this.DataSource;

			if (this.RecordUniqueId != null) {
				return UsersTable.GetRecord(this.RecordUniqueId, true);
			}
			throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "buglog"));
		}

		#endregion

		#region Helper Functions - Required

        /// <summary>
        /// Hides the base Page with the application page type, which provides GetResourceValue and
        /// ErrorOnPage.
        /// </summary>
        public BaseApplicationPage Page {
			get {
				return ((BaseApplicationPage)base.Page);
            }
		}

		#endregion


	}

  

}
