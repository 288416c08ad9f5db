/*
 * Displays one status record as a row of a status table and handles that row's copy, delete, edit
 * and view buttons. LoadData picks the record: either the one named by the key saved from an
 * earlier bind, or a new unsaved StatusRecord. DataBind writes StatusID and Status into literals
 * and records IsNewRecord, the key and the checksum. PreRender repeats LoadData and DataBind when
 * a refresh or a data-change flag asks for it, and Delete and SaveData flag the enclosing
 * StatusTableControl so the table reloads too.
 */
#region "Using statements"    

using System;
using System.Data.Common;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using BaseClasses.Web.UI.WebControls;

using velnelio.Business;
using velnelio.Data;

#endregion

namespace velnelio.UI.Controls.ShowStatusTablePage
{
/// <summary>
/// Row control for one status record. Its record key and checksum are kept in ViewState
/// across postbacks, while DataSource is rebuilt on each request.
/// </summary>
public class BaseStatusTableControlRow : BaseApplicationRecordControl
{
        #region "Event Handlers"

        public BaseStatusTableControlRow()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        #region "Event Handler Wrappers"

               
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // Click handlers are attached at Init, which runs before postback events are raised,
            // so a posted click reaches these methods on the same request.
            this.StatusRowCopyButton.Click += new ImageClickEventHandler(this.StatusRowCopyButton_Click);
            this.StatusRowDeleteButton.Click += new ImageClickEventHandler(this.StatusRowDeleteButton_Click);
            this.StatusRowEditButton.Click += new ImageClickEventHandler(this.StatusRowEditButton_Click);
            this.StatusRowViewButton.Click += new ImageClickEventHandler(this.StatusRowViewButton_Click);
        }
        
        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
            // The client-side confirm uses the "DeleteRecordConfirm" resource text. If the user
            // cancels, onClick returns false and no postback occurs, so
            // StatusRowDeleteButton_Click does not run.
            this.StatusRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteRecordConfirm", "velnelio") + "'));");
        }
        #endregion
        #endregion

        public virtual void LoadData()
        {
            // A key saved by an earlier DataBind reloads that record. With no key the row gets a
            // new, unsaved StatusRecord, which DataBind then shows with column defaults.
            if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
            {
                this.DataSource = BaseStatusTable.GetRecord(this.RecordUniqueId, true);
                return;
            }

            this.DataSource = new StatusRecord();
        
        }

        public override void DataBind()        {
            base.DataBind();

            // With no DataSource, because LoadData has not run, nothing is bound.
            if(this.DataSource == null) {
                return;
            } 

			
			// The checksum is taken only while CheckSum is empty. On postbacks the value restored
			// from view state, read when the record was first shown, is kept, and SaveData
			// compares it with the freshly loaded record.
			if (this.DataSource.GetCheckSumValue() != null)
			{
				if (this.CheckSum == null || this.CheckSum.Trim().Length == 0) 
				{
					this.CheckSum = this.DataSource.GetCheckSumValue().Value;
				}
			}

			if(this.DataSource.StatusIDSpecified) {
				
				this.StatusID.Text = this.DataSource.Format(BaseStatusTable.StatusID);
				this.StatusID.Text = System.Web.HttpUtility.HtmlEncode(this.StatusID.Text);


				if (this.StatusID.Text != null)
				{
					// Text is cut once its encoded length reaches 100. For example, 150 characters
					// become the first 100, passed through EncodeStringForHtmlDisplay, plus "...";
					// exactly 100 also gets "..."; 99 stays unchanged.
					int maxDisplayLength = this.StatusID.Text.Length;
					
					if (maxDisplayLength > 100)
						maxDisplayLength = 100;

					if (maxDisplayLength == 100)
					{
						this.StatusID.Text = NetUtils.EncodeStringForHtmlDisplay(this.StatusID.Text.Substring(0, maxDisplayLength));
						this.StatusID.Text += "...";
					}
				}
			} else {
			
				// Without a stored value the column default is formatted and shown, without the
				// encoding and cutting applied above.
				this.StatusID.Text = BaseStatusTable.StatusID.Format(BaseStatusTable.StatusID.DefaultValue);
			}

			// Blank text becomes "&nbsp;" so the cell is not rendered empty.
			if(this.StatusID.Text == null || this.StatusID.Text.Trim().Length == 0) {
                this.StatusID.Text = "&nbsp;";
			}

			// Status is bound by the same steps as StatusID: format, encode, cut at 100 with
			// "...", use the default when unset, and use "&nbsp;" when blank.
			if(this.DataSource.StatusSpecified) {
				
				this.Status.Text = this.DataSource.Format(BaseStatusTable.Status);
				this.Status.Text = System.Web.HttpUtility.HtmlEncode(this.Status.Text);


				if (this.Status.Text != null)
				{
					int maxDisplayLength = this.Status.Text.Length;
					
					if (maxDisplayLength > 100)
						maxDisplayLength = 100;

					if (maxDisplayLength == 100)
					{
						this.Status.Text = NetUtils.EncodeStringForHtmlDisplay(this.Status.Text.Substring(0, maxDisplayLength));
						this.Status.Text += "...";
					}
				}
			} else {
			
				this.Status.Text = BaseStatusTable.Status.Format(BaseStatusTable.Status.DefaultValue);
			}

			if(this.Status.Text == null || this.Status.Text.Trim().Length == 0) {
                this.Status.Text = "&nbsp;";
			}

			// IsNewRecord is cleared, and the key saved as XML, only for a record that already
			// exists in the table. Delete and later LoadData calls depend on that key.
			this.IsNewRecord = true;
			if(this.DataSource.IsCreated) {
				this.IsNewRecord = false;
				this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
			}
        }

        /// <summary>
        /// Reloads the record, checks it against the stored checksum, and runs the Validate and
        /// GetUIData hooks in that order. It saves only when a value changed, and then flags this
        /// row and, after a save, the enclosing table to reload.
        /// </summary>
        public virtual void SaveData()
        {
            this.LoadData();
			
			// A checksum that differs from the one captured at display time throws with the
			// "Err:RecChangedByOtherUser" text before anything is validated or saved.
			if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null)
			{
				if (this.CheckSum != this.DataSource.GetCheckSumValue().Value)
				{
					throw (new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio")));
				}
			}
         
			this.Validate();
            
            this.GetUIData();
            
            // After a save, the enclosing StatusTableControl is found by that name and flagged so
            // it reloads and rebinds as well.
            if(this.DataSource.IsAnyValueChanged) {
                this.DataSource.Save();
                ((StatusTableControl)(MiscUtils.GetParentControlObject(this, "StatusTableControl"))).DataChanged = true;
                ((StatusTableControl)(MiscUtils.GetParentControlObject(this, "StatusTableControl"))).ResetData = true;
            }
            
            // These flags make this row's PreRender reload and rebind. The emptied CheckSum lets
            // that DataBind capture the record's new checksum.
            this.DataChanged = true;
            this.ResetData = true;
            this.CheckSum = "";
        }
        	
        
        /// <summary>
        /// Left empty, so no control value is copied into DataSource before SaveData checks
        /// IsAnyValueChanged.
        /// </summary>
        public virtual void GetUIData()
        {
        }

		

        /// <summary>
        /// Returns null, and LoadData here does not call it; a row is located by RecordUniqueId
        /// alone.
        /// </summary>
        public virtual WhereClause CreateWhereClause()        {
            return null;
        }

        public virtual void Validate()
        {
        }
		
        public virtual void Delete()
        {
            // A new record has no saved key, so there is nothing to delete.
            if(this.IsNewRecord) {
                return;
            }
                    
            // The XML key saved by DataBind is turned back into a KeyValue to delete that record,
            // and the table is then flagged to reload without it.
            KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);

            BaseStatusTable.DeleteRecord(pk);
            ((StatusTableControl)(MiscUtils.GetParentControlObject(this, "StatusTableControl"))).DataChanged = true;
            ((StatusTableControl)(MiscUtils.GetParentControlObject(this, "StatusTableControl"))).ResetData = true;

        }

        /// <summary>
        /// In one transaction, reloads and rebinds the row only when no error was flagged on the
        /// page and a page refresh, DataChanged or ResetData calls for it. A failure shows as a
        /// script alert, and EndTransaction runs in every case.
        /// </summary>
        private void Control_PreRender(object sender, System.EventArgs e)
        {
            try
            {
                DbUtils.StartTransaction();
                if (!Page.ErrorOnPage && (Page.IsPageRefresh || this.DataChanged || this.ResetData))
                {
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
        
     
        protected override void LoadViewState(object savedState) 
		{
            base.LoadViewState(savedState);
         
            // bool.ToString wrote "True" or "False", which Boolean.Parse reads back. A missing or
            // empty entry keeps the default of true.
            string isNewRecord = (string)ViewState["IsNewRecord"];
            if(isNewRecord != null && isNewRecord.Length > 0) {
                this.IsNewRecord = Boolean.Parse(isNewRecord);
			}

			string sCheckSum = (string)this.ViewState["CheckSum"];
			// An empty saved checksum is not copied, so CheckSum stays "" and the next DataBind
			// captures one.
			if (sCheckSum != null && sCheckSum.Length > 0)
			{					
				this.CheckSum = sCheckSum;
			}

		}

		protected override object SaveViewState() 
		{
            // Both values go into ViewState before base.SaveViewState runs, so they are part of
            // the state it returns.
            ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
			ViewState["CheckSum"] = this.CheckSum;
            
			return base.SaveViewState();
        }

        public virtual bool IsNewRecord {
            get {
                return this._IsNewRecord;
            }

            set {
                this._IsNewRecord = value;
            }
        }
        private bool _IsNewRecord = true;
		
        /// <summary>
        /// DataChanged and ResetData are not kept in view state. Each request starts with both
        /// false until SaveData sets them or they are set from outside the row.
        /// </summary>
        public virtual bool DataChanged {
            get {
                return this._DataChanged;
            }

            set {
                this._DataChanged = value;
            }
        }
        private bool _DataChanged = false;

        public virtual bool ResetData {
            get {
                return this._ResetData;
            }

            set {
                this._ResetData = value;
            }
        }
        private bool _ResetData = false;

        /// <summary>
        /// Kept in ViewState under its own key so it survives postbacks. It stays null until
        /// DataBind binds a record that exists.
        /// </summary>
        public string RecordUniqueId {
            get {
                return (string)this.ViewState["BaseStatusTableControlRow_Rec"];
            }

            set {
                this.ViewState["BaseStatusTableControlRow_Rec"] = value;
            }
        }
        
        public StatusRecord DataSource {
            get {
                return (StatusRecord)this._DataSource;
            }
            
            set {
                this._DataSource = value;
            }
        }
        /// <summary>
        /// Held only in a field, so it is null at the start of each request until LoadData or
        /// another caller sets it.
        /// </summary>
        private StatusRecord _DataSource = null;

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
		/// <summary>
		/// "" means no checksum has been captured yet. DataBind fills it, SaveData compares against
		/// it and clears it after saving.
		/// </summary>
		private string _checkSum = "";
        



        #region "Helper Properties"
        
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
        #endregion
        


        
        #region "Helper Functions"
        
		public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
		{
			StatusRecord rec = null;

			// A failed lookup is ignored here. It matters only when the URL has a "{" placeholder,
			// which then throws the "Err:RecDataSrcNotInitialized" text.
			try
			{
				rec = this.GetRecord();
			}
			catch(Exception)
			{
			}

			if (rec == null && url.IndexOf("{") >= 0) {
				// Localization.
				throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));
			}

			// With a record, the overload receiving it fills placeholders such as {PK}. A URL
			// without braces goes through with a null record.
			return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
		}

		public StatusRecord GetRecord()
		{
			
			// Prefers the loaded record, then fetches by the saved key, and throws the
			// "Err:RetrieveRec" text when neither exists.
			if(this.DataSource != null) {
				return this.DataSource;
			}

			if(this.RecordUniqueId != null) {
				return BaseStatusTable.GetRecord(this.RecordUniqueId, true);
			}

			// Localization.
			throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "velnelio"));
		}

               #endregion

      
        #region "Properties"
        
        public Literal StatusID {
            get {
                // Child controls are found by ID with a recursive search each time a property is
                // read; nothing is cached.
                return (Literal)MiscUtils.FindControlRecursively(this, "StatusID");
            }
        }

        public Literal Status {
            get {
                return (Literal)MiscUtils.FindControlRecursively(this, "Status");
            }
        }

        public CheckBox StatusRecordRowSelection {
            get {
                return (CheckBox)MiscUtils.FindControlRecursively(this, "StatusRecordRowSelection");
            }
        }

        public ImageButton StatusRowCopyButton {
            get {
                return (ImageButton)MiscUtils.FindControlRecursively(this, "StatusRowCopyButton");
            }
        }

        public ImageButton StatusRowDeleteButton {
            get {
                return (ImageButton)MiscUtils.FindControlRecursively(this, "StatusRowDeleteButton");
            }
        }

        public ImageButton StatusRowEditButton {
            get {
                return (ImageButton)MiscUtils.FindControlRecursively(this, "StatusRowEditButton");
            }
        }

        public ImageButton StatusRowViewButton {
            get {
                return (ImageButton)MiscUtils.FindControlRecursively(this, "StatusRowViewButton");
            }
        }


		public BaseApplicationPage Page {
			get {
				// Hides Control.Page with the application page type so its resource, transaction
				// and error members can be reached.
				return ((BaseApplicationPage)base.Page);
			}
		}

        
        #endregion
        

	
		#region "Event Handler Delegates"
		
		
        public virtual void StatusRowCopyButton_Click(object sender, ImageClickEventArgs args)
        {
					
			string url = "../Status/AddStatusPage.aspx?Status={PK}";
			bool success = true;
			string redirectArgument = null;
			try
			{
				DbUtils.StartTransaction();

                // {PK} is filled from this row's record first, then the page makes its own pass
                // over the URL.
                url = this.ModifyRedirectUrl(url, "", false);
				url = Page.ModifyRedirectUrl(url, "", false);
				// On success the transaction commits. On failure it rolls back, ErrorOnPage is
				// set, which also stops PreRender from rebinding, and the message is shown as an
				// alert.
				Page.CommitTransaction(sender);
			}
			catch(Exception ex)
			{
				Page.RollBackTransaction(sender);
				success = false;
				Page.ErrorOnPage = true;
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
			finally
			{
				DbUtils.EndTransaction();
			}

			if(success)
			{
				Page.ShouldSaveControlsToSession = true;
				// The redirect comes after the finally block, so the transaction has already ended
				// and the response ending inside Response.Redirect does not pass through the catch
				// above.
				Page.Response.Redirect(url);
			} 
			else {
				if (redirectArgument!= null && !success) {
					Page.ShouldSaveControlsToSession = true;
					Page.CloseWindow(true);
				}
			}
		}		
        
        public virtual void StatusRowDeleteButton_Click(object sender, ImageClickEventArgs args)
        {
			try
			{
				DbUtils.StartTransaction();
				
				// On a page refresh the delete is skipped, so a resubmitted post does not delete
				// again, while the transaction still commits.
				if(!Page.IsPageRefresh) {
				this.Delete();
				
				}

				Page.CommitTransaction(sender);
			}
			catch(Exception ex)
			{
				Page.RollBackTransaction(sender);
				Page.ErrorOnPage = true;

				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
			finally
			{
				DbUtils.EndTransaction();
			}
			
        }
        
        /// <summary>
        /// Follows the same steps as the copy button, with the edit page as the target.
        /// </summary>
        public virtual void StatusRowEditButton_Click(object sender, ImageClickEventArgs args)
        {
					
			string url = "../Status/EditStatusPage.aspx?Status={PK}";
			bool success = true;
			string redirectArgument = null;
			try
			{
				DbUtils.StartTransaction();

                url = this.ModifyRedirectUrl(url, "", false);
				url = Page.ModifyRedirectUrl(url, "", false);
				Page.CommitTransaction(sender);
			}
			catch(Exception ex)
			{
				Page.RollBackTransaction(sender);
				success = false;
				Page.ErrorOnPage = true;
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
			finally
			{
				DbUtils.EndTransaction();
			}

			if(success)
			{
				Page.ShouldSaveControlsToSession = true;
				Page.Response.Redirect(url);
			} 
			else {
				if (redirectArgument!= null && !success) {
					Page.ShouldSaveControlsToSession = true;
					Page.CloseWindow(true);
				}
			}
		}		
        
        /// <summary>
        /// Follows the same steps as the copy button, with the show page as the target.
        /// </summary>
        public virtual void StatusRowViewButton_Click(object sender, ImageClickEventArgs args)
        {
					
			string url = "../Status/ShowStatusPage.aspx?Status={PK}";
			bool success = true;
			string redirectArgument = null;
			try
			{
				DbUtils.StartTransaction();

                url = this.ModifyRedirectUrl(url, "", false);
				url = Page.ModifyRedirectUrl(url, "", false);
				Page.CommitTransaction(sender);
			}
			catch(Exception ex)
			{
				Page.RollBackTransaction(sender);
				success = false;
				Page.ErrorOnPage = true;
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
			finally
			{
				DbUtils.EndTransaction();
			}

			if(success)
			{
				Page.ShouldSaveControlsToSession = true;
				Page.Response.Redirect(url);
			} 
			else {
				if (redirectArgument!= null && !success) {
					Page.ShouldSaveControlsToSession = true;
					Page.CloseWindow(true);
				}
			}
		}		

		#endregion
	}
  

/// <summary>
/// Adds nothing to BaseStatusTableControlRow. Overrides placed here replace the base row's
/// virtual members.
/// </summary>
public class StatusTableControlRow : BaseStatusTableControlRow
{
        
}

}
