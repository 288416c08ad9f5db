/*
 * Binds one RolesRecord to a table row, shows Role and UserId0 as HTML-encoded text capped at 100
 * characters, and saves or deletes the record. RecordUniqueId, IsNewRecord and CheckSum travel in
 * view state so a postback can find the record again. SaveData reloads the record by id and
 * rejects the change if its checksum differs from the one captured at first bind; it then saves
 * only changed values. Saves and deletes set DataChanged and ResetData on the parent
 * RolesTableControl so it reloads at PreRender.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses.Utils;
using testing.Business;

namespace testing.UI.Controls.RolesWebReport
{
#pragma warning disable 1591

	public class BaseRolesTableControlRow : BaseApplicationRecordControl
	{
		public BaseRolesTableControlRow()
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

		public virtual void LoadData()
		{

				// A stored id means a persisted row, which is reread from the database; without
				// one, the row starts as an empty new RolesRecord.
				if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
				{
					this.DataSource = BaseRolesTable.GetRecord(this.RecordUniqueId, true);
					return;
				}

				this.DataSource = new RolesRecord();
		}

		public override void DataBind()
		{
			base.DataBind();

			if (this.DataSource == null)
				return;

			// The checksum is captured only while empty, so the value from the first bind, carried
			// in view state, is what SaveData compares against. SaveData clears it so the next
			// bind records a fresh one.
			if (this.DataSource.GetCheckSumValue() != null)
			{
				if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
					this.CheckSum = this.DataSource.GetCheckSumValue().Value;
			}

			if (this.DataSource.RoleSpecified)
			{
								// Text is HTML-encoded first. An encoded string of 100 or more
								// characters is cut to 100, passed through
								// EncodeStringForHtmlDisplay and given "...". Example: 150 encoded
								// characters become the first 100 plus "...".
								string tmpStr = this.DataSource.Format(RolesTable.Role);
								tmpStr = HttpUtility.HtmlEncode(tmpStr);
								
				if(tmpStr != null)
				{
					int strLength = tmpStr.Length;
					if (strLength > 100)
						strLength = 100;

					if (strLength == 100)
					{
						tmpStr = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(tmpStr.Substring(0, strLength));
						tmpStr = tmpStr + "...";
					}
				}
				
				this.Role.Text = tmpStr;
			}
			else
				this.Role.Text = RolesTable.Role.Format(RolesTable.Role.DefaultValue);
			
			// Empty text is replaced by a non-breaking space entity so the cell still renders
			// content.
			if (this.Role.Text == null || this.Role.Text.Trim().Length == 0)
				this.Role.Text = "&nbsp;";

			if (this.DataSource.UserId0Specified)
			{
								string tmpStr = this.DataSource.Format(RolesTable.UserId0);
								tmpStr = HttpUtility.HtmlEncode(tmpStr);
								
				if(tmpStr != null)
				{
					int strLength = tmpStr.Length;
					if (strLength > 100)
						strLength = 100;

					if (strLength == 100)
					{
						tmpStr = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(tmpStr.Substring(0, strLength));
						tmpStr = tmpStr + "...";
					}
				}
				
				this.UserId1.Text = tmpStr;
			}
			else
				this.UserId1.Text = RolesTable.UserId0.Format(RolesTable.UserId0.DefaultValue);
			
			if (this.UserId1.Text == null || this.UserId1.Text.Trim().Length == 0)
				this.UserId1.Text = "&nbsp;";

			// A record counts as new until IsCreated is true. Only then does it get a
			// RecordUniqueId, which Delete and the parent's deleted-id list depend on.
			this.IsNewRecord = true;
			if (this.DataSource.IsCreated)
			{
				this.IsNewRecord = false;
		 
						this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
		 
			}
		}

		public virtual void SaveData()
		{
							// LoadData replaces DataSource with a fresh copy from the database
							// before the checksum test, so the comparison is against current
							// stored data.
							this.LoadData();
							if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null)
							{
								if (this.CheckSum
											!= this.DataSource.GetCheckSumValue().Value)
								{
									throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "testing"));
								}
							}
							this.Validate();
							this.GetUIData();
							// The record is saved and the parent told to reload only when a value
							// changed; the row's own flags and checksum are reset in every case.
							if (this.DataSource.IsAnyValueChanged)
							{
								this.DataSource.Save();
								((RolesTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "RolesTableControl")).DataChanged = true;
								((RolesTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "RolesTableControl")).ResetData = true;
							}
					
							this.DataChanged = true;
							this.ResetData = true;
							this.CheckSum = "";
		
		}

		public virtual void GetUIData()
		{
		}

		public virtual BaseClasses.Data.WhereClause CreateWhereClause()
		{
			return null;
		}

		public virtual void Validate()
		{
		}

		public virtual void Delete()
		{
			// New rows never reached the database, so nothing is deleted and the parent is not
			// flagged.
			if (IsNewRecord)
				// this is a new record so just return, we don't need to delete it
				return;
			
						// The key is rebuilt from the XML form that DataBind stored in
						// RecordUniqueId.
						KeyValue pkValue = KeyValue.XmlToKey(this.RecordUniqueId);
						RolesTable.DeleteRecord(pkValue);
				 
							((RolesTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "RolesTableControl")).DataChanged = true;
							((RolesTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "RolesTableControl")).ResetData = true;
		 
		
		}

		private void Control_PreRender(object sender, System.EventArgs e)
		{
			try
			{
				// Same pattern as the table. The transaction is opened first and ended in finally,
				// and errors become a script alert. The row reloads only on page refresh or when
				// its own DataChanged or ResetData is set.
				DbUtils.StartTransaction();

			if (Page.ErrorOnPage)
				return;

			if (!this.Page.IsPageRefresh && !this.DataChanged && !ResetData)
			{
			}
			else
			{
					LoadData();
					DataBind();
			}
				
			}
			catch (Exception ex)
			{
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

			// IsNewRecord is kept as "True" or "False" text and parsed back; an absent value
			// leaves the default of true.
			string isNewRecord = (string)this.ViewState["IsNewRecord"];
			if (isNewRecord != null && isNewRecord.Length > 0)
				this.IsNewRecord = Boolean.Parse(isNewRecord);
		
			string myCheckSum = (string)ViewState["CheckSum"];
			if (myCheckSum != null && myCheckSum.Length > 0)
				this.CheckSum = myCheckSum;
		}

		protected override object SaveViewState()
		{
			ViewState["IsNewRecord"] = this.IsNewRecord.ToString();

				ViewState["CheckSum"] = this.CheckSum;
					return(base.SaveViewState());
		}

		public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
		{
			RolesRecord rec = null;

			// Errors from GetRecord are swallowed, so URLs without placeholders still resolve with
			// a null record.
			try { rec = this.GetRecord(); }
			catch (Exception) {}

			if (rec == null && url.IndexOf("{") >= 0)
			{
					// Localization.
						throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "testing"));
		}

			return ModifyRedirectUrl(url, arg, rec, bEncrypt);
		}

		public RolesRecord GetRecord()
		{

			// Prefers the bound record, then a database read by id; a row with neither throws the
			// localized retrieval error.
			if (this.DataSource != null)
				return this.DataSource;
					
			if (this.RecordUniqueId != null)
				return RolesTable.GetRecord(this.RecordUniqueId, true);
			
				// Localization.
						throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "testing"));
		}

					public virtual bool IsNewRecord {
						get { return this._IsNewRecord; }
						set { this._IsNewRecord = value; }
					}
		
		public virtual bool DataChanged {
			get { return this._DataChanged; }
			set { this._DataChanged = value; }
		}
		
		public virtual bool ResetData {
			get { return this._ResetData; }
			set { this._ResetData = value; }
		}
		
		public string RecordUniqueId {
			// Stored directly in view state, so the id survives postbacks without any help from
			// SaveViewState.
			get { return (string)this.ViewState["BaseRolesTableControlRow_Rec"]; }
			set { this.ViewState["BaseRolesTableControlRow_Rec"] = value; }
		}
		
		public RolesRecord DataSource {
			get { return this._DataSource; }
			set { this._DataSource = value; }
		}
		
		public virtual string CheckSum {
			get { return this._checkSum; }
			set { this._checkSum = value; }
		}

		public virtual int TotalPages
		{
			get { return this._TotalPages; }
			set { this._TotalPages = value; }
		}
		
		public virtual int PageIndex
		{
			get { return this._PageIndex; }
			set { this._PageIndex = value; }
		}
		
		public virtual bool DisplayLastPage
		{
			get { return this._DisplayLastPage; }
			set { this._DisplayLastPage = value; }
		}

		private bool _DataChanged = false;
		private bool _ResetData = false;
		private RolesRecord _DataSource = null;
		private bool _IsNewRecord = true;
		private string _checkSum;
		private int _TotalPages = 0;
		private int _PageIndex = 0;
		private bool _DisplayLastPage = false;

		// Control Properties

		public System.Web.UI.WebControls.Literal Role {
			get {
				return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Role")));
			}
		}

		public System.Web.UI.WebControls.Literal UserId1 {
			get {
				return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UserId1")));
			}
		}

		public new BaseApplicationPage Page {
			get {
				return ((BaseApplicationPage)base.Page);
			}
		}
	#pragma warning restore 1591
	}
}
