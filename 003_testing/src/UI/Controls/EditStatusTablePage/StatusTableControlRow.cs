using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using BaseClasses;
using BaseClasses.Utils;
using testing.Business;
using testing.UI;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Data;

namespace testing.UI.Controls.EditStatusTablePage
{
  /// <summary>
  /// One editable row of the status grid. It keeps its record key and checksum across postbacks, so
  /// a save can detect a record another user changed in the meantime.
  /// </summary>
  public class BaseStatusTableControlRow : BaseApplicationRecordControl
  {
        //  The BaseStatusTableControlRow implements the row level functionality for a repeated row in a editable table.
        //  The functionality includes event handling for show details and delete a row.   

        public BaseStatusTableControlRow()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }
		
		#region Event Handler

                protected virtual void Control_Init(object sender, System.EventArgs e)
                {

		        this.StatusRowDeleteButton.Click += 
			        new System.Web.UI.ImageClickEventHandler(StatusRowDeleteButton_Click);
		        this.StatusRowEditButton.Click += 
			        new System.Web.UI.ImageClickEventHandler(StatusRowEditButton_Click);
		        this.StatusRowViewButton.Click += 
			        new System.Web.UI.ImageClickEventHandler(StatusRowViewButton_Click);
                }

		protected virtual void Control_Load(object sender, EventArgs e) 
		{
		        // If the user cancels the confirm box, the script returns false and the postback
		        // is cancelled, so the server Click handler runs only after confirmation.
		        this.StatusRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + this.Page.GetResourceValue("DeleteRecordConfirm", "testing") + "'));");
		}
		
		#endregion
		
		#region Set Data
		
		/// <summary>
		/// With no stored key the row gets a new, unsaved StatusRecord, and DataBind then marks it
		/// as a new record.
		/// </summary>
		public virtual void LoadData() {
			if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0) {
				DataSource = BaseStatusTable.GetRecord(this.RecordUniqueId, true);
			} else {
				DataSource = new StatusRecord();
			}
		}
		
		public override void DataBind() {
			base.DataBind();
			
			if (DataSource == null) 
				return;
							
			// The checksum is captured only while it is blank, so the value from the first load
			// survives postbacks through view state and SaveData can compare it with the current
			// database value.
			if ((this.DataSource.GetCheckSumValue() != null) && (this.CheckSum == null || this.CheckSum.Trim().Length == 0))
            {
				this.CheckSum = this.DataSource.GetCheckSumValue().Value;
            }

			if (this.DataSource.StatusSpecified) {
				string formattedValue = this.DataSource.Format(StatusTable.Status);
				this.Status.Text = formattedValue;
			} else {
				// A field with no value is shown as the column default, formatted the same way as
				// stored values.
				this.Status.Text = StatusTable.Status.Format(StatusTable.Status.DefaultValue);
			}
				
			if (this.DataSource.StatusIDSpecified) {
				string formattedValue = this.DataSource.Format(StatusTable.StatusID);
				this.StatusID.Text = formattedValue;
			} else {
				this.StatusID.Text = StatusTable.StatusID.Format(StatusTable.StatusID.DefaultValue);
			}

			// The key is stored only for records that already exist in the database; Delete and
			// LoadData rely on it after a postback.
			this.IsNewRecord = true;
			if (this.DataSource.IsCreated) {
				this.IsNewRecord = false;
			
				this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
			}
			
		}
		
		#endregion
		
		#region Get Data Methods

		/// <summary>
		/// Order matters. The record is reloaded first so fields not shown on the page keep their
		/// stored values. The checksum is then compared before the UI values are copied onto that
		/// fresh record.
		/// </summary>
		public virtual void SaveData()
		{
			// 1. Load the existing record from the database. Since we save the entire record, this ensures 
			// that fields that are not displayed also properly initialized.
			this.LoadData();
			
			// The checksum logic is executed only when the record is loaded from the database and 
			// the "previous" checksum is not the same as the current one.
			// This means that the record has been modified since the last time it was loaded.
			if ((this.DataSource.GetCheckSumValue() != null) && this.CheckSum != null && this.CheckSum.Trim().Length > 0 && this.CheckSum != this.DataSource.GetCheckSumValue().Value) {
				// The stored checksum differs from the one just loaded, so the record was changed
				// after this page read it; saving stops here.
				throw new Exception(this.Page.GetResourceValue("Err:RecChangedByOtherUser", "testing"));
			}
			
						
			// 2. Validate the data.  Override in Extended class to add validation.
			Validate();
			
			// 3. Set the values in the record with data from UI controls.  Override in Extended class to add additional fields. 
			GetUIData();

			
			// 4. Save in the database.
			// We should not save the record if the data did not change. This 
			// will save a trip to the database. Also, in some cases the TS field will   
			// not be set or it is hard to set it.  Many UPDATE triggers and businiess rules also 
			// depend on whether the record has actually changed.
			if (this.DataSource.IsAnyValueChanged) 
            { 
				// Setting the flags on the parent table as well makes the whole grid rebind, not
				// just this row.
				this.DataSource.Save();
       	        ((StatusTableControl)MiscUtils.GetParentControlObject(this, "StatusTableControl")).DataChanged = true;
				((StatusTableControl)MiscUtils.GetParentControlObject(this, "StatusTableControl")).ResetData = true;
   			}
			
			// 5. Cleanup. 
			this.DataChanged = true;
			this.ResetData = true;
			// Clearing the checksum lets the next DataBind capture the checksum of the record as
			// it was just saved.
			this.CheckSum = "";

		}

		public virtual void GetUIData()
		{
		        this.DataSource.Parse(this.Status.Text, StatusTable.Status);
		        this.DataSource.Parse(this.StatusID.Text, StatusTable.StatusID);
		}
		
		public virtual WhereClause CreateWhereClause()
        {
			return null;
        }
	
		#endregion
		
		#region Validate

		// Override this function in the extended class to provide any validation that is not specified in the 
		// Validation Builder. This method does not return a value. 
		// You can call Page.IsValid to check for errors in the Page.
		public virtual void Validate()
		{
		}
		#endregion

        #region Delete Methods

		public virtual void Delete()
		{
			// A new record was never saved, so there is nothing in the database to delete.
			if (this.IsNewRecord)
				return;

			// RecordUniqueId holds the key as XML, written by DataBind.
			KeyValue pkValue = KeyValue.XmlToKey(this.RecordUniqueId);

			testing.Business.StatusTable.DeleteRecord(pkValue);

			((StatusTableControl)MiscUtils.GetParentControlObject(this, "StatusTableControl")).DataChanged = true;
			((StatusTableControl)MiscUtils.GetParentControlObject(this, "StatusTableControl")).ResetData = true;
		}
		#endregion
       
        private void Control_PreRender(object sender, System.EventArgs e)
        {
			//Bind data only if there is no error on the page
			try 
			{
				DbUtils.StartTransaction();
				// The row is rebound only after a refresh or a data change. Skipping the rebind
				// when the page has an error keeps the user's typed values on screen.
				if (this.Page.ErrorOnPage || (!this.Page.IsPageRefresh && this.DataChanged == false && this.ResetData == false)) {
					return;
				}
				
	            this.LoadData();
	            this.DataBind();
			}			
			catch(Exception ex) 
			{
				// Errors appear as a browser alert instead of failing the whole page.
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
			finally
			{
				DbUtils.EndTransaction();
			}
        }
        
    #region Overriden ViewState Methods
    
	protected override void LoadViewState(object savedState)
	{
			base.LoadViewState(savedState);
			// Empty or missing entries leave the defaults in place, which are a new record and a
			// blank checksum.
			string isNewRecord = (string)ViewState["IsNewRecord"];
			if((isNewRecord != null) && (isNewRecord.Length > 0))
			{ this.IsNewRecord = Boolean.Parse(isNewRecord); }

			string orCheckSum = (string)ViewState["CheckSum"];
			if((orCheckSum != null) && (orCheckSum.Length > 0))
			{ this.CheckSum = orCheckSum; }
	    }

	    protected override object SaveViewState()
		{
		    // Values must go into ViewState before base.SaveViewState runs, or they are not
		    // persisted.
		    ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
			ViewState["CheckSum"] = this.CheckSum;
		
        return base.SaveViewState();
		}    
	#endregion
		
        
        #region Event Handling Methods

		public virtual void StatusRowDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
		{
			try {
				DbUtils.StartTransaction();
				// A refreshed post does not queue the deletion a second time.
				if (!this.Page.IsPageRefresh) {
					StatusTableControl parentCtl = (StatusTableControl)MiscUtils.GetParentControlObject(this, "StatusTableControl");
					if (parentCtl != null) { 
						// Only saved records are queued on the parent, and Delete is not called
						// here. A new row is just hidden.
						if (!this.IsNewRecord) {
							parentCtl.AddToDeletedRecordIds((StatusTableControlRow)this);
						}
						this.Visible = false;
					}
				}
				this.Page.CommitTransaction(sender);
			}
			catch(Exception ex) {
				this.Page.RollBackTransaction(sender);
				this.Page.ErrorOnPage = true;
			
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
			finally {
				DbUtils.EndTransaction();
			}
		}
		
			public virtual void StatusRowEditButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
			{
			// {PK} is filled in by ModifyRedirectUrl from this row's record. If no record can be
			// found it throws, and an alert is shown instead of a redirect.
			string url = "../Status/EditStatusPage.aspx?Status={PK}";
			bool errorOccured = false;
			string argument = null;

			try {
				DbUtils.StartTransaction();
					url = this.ModifyRedirectUrl(url, "", false);
					url = this.Page.ModifyRedirectUrl(url, "", false);
				this.Page.CommitTransaction(sender);
			}
			catch(Exception ex) {
				this.Page.RollBackTransaction(sender);
				errorOccured = true;
				this.Page.ErrorOnPage = true;
			
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
			finally {
				DbUtils.EndTransaction();
			}

			// The redirect stays outside the try block because Response.Redirect(url) ends the
			// response by throwing ThreadAbortException, which the catch would otherwise treat as
			// an error.
			if (errorOccured == false) {
				this.Page.ShouldSaveControlsToSession = true;
				this.Page.Response.Redirect(url);
			} else {
				if (argument != null && errorOccured == false) {
					this.Page.ShouldSaveControlsToSession = true;
								this.Page.CloseWindow(true);
				}
			}
		}


			public virtual void StatusRowViewButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
			{
			// Same flow as the edit button, but it targets the detail page.
			string url = "../Status/ShowStatusPage.aspx?Status={PK}";
			bool errorOccured = false;
			string argument = null;

			try {
				DbUtils.StartTransaction();
					url = this.ModifyRedirectUrl(url, "", false);
					url = this.Page.ModifyRedirectUrl(url, "", false);
				this.Page.CommitTransaction(sender);
			}
			catch(Exception ex) {
				this.Page.RollBackTransaction(sender);
				errorOccured = true;
				this.Page.ErrorOnPage = true;
			
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
			finally {
				DbUtils.EndTransaction();
			}

			if (errorOccured == false) {
				this.Page.ShouldSaveControlsToSession = true;
				this.Page.Response.Redirect(url);
			} else {
				if (argument != null && errorOccured == false) {
					this.Page.ShouldSaveControlsToSession = true;
								this.Page.CloseWindow(true);
				}
			}
		}

        #endregion
        
	#region Public Properties
       
		public virtual bool IsNewRecord 
		{
			get {
				return this._IsNewRecord;
			}
			set {
				this._IsNewRecord = value;
			}
		}
        private bool _IsNewRecord = true;
		
		public virtual bool DataChanged
		{
			get {
				return this._DataChanged;
			}

			set {
				this._DataChanged = value;
			}
		
		}
		private bool _DataChanged=false;
		
		public virtual bool ResetData 
		{
			get {
				return this._ResetData;
			}

			set {
				this._ResetData = value;
			}
		}
		private bool _ResetData=false;
		

		public string RecordUniqueId
		{
			get {
				// The key lives in ViewState so it survives postbacks. DataSource does not, and it
				// is null after a postback until LoadData runs.
				return (string)this.ViewState["BaseStatusTableControlRow_Rec"];
			}
			
			set {
				this.ViewState["BaseStatusTableControlRow_Rec"] = value;
			}
		}
        public testing.Business.StatusRecord DataSource
        {
			get {
				return (testing.Business.StatusRecord)this._DataSource;
			}
			
			set {
				this._DataSource = value;
			}
        }
        private testing.Business.StatusRecord _DataSource = null;
        
        
		public virtual string CheckSum
		{
			get {
				return this._checkSum;
			}
			
			set {
				this._checkSum = value;
			}
		}
		/// <summary>
		/// The blank default means the first DataBind captures the checksum.
		/// </summary>
		private string _checkSum = "";

		public virtual int TotalPages
		{
			get {
				return this._TotalPages;
			}
			
			set {
				this._TotalPages = value;
			}
		}
		private int _TotalPages = 1;

		public virtual int PageIndex
		{
			get {
				return this._PageIndex;
			}
			set {
				this._PageIndex = value;
			}
		}
		private int _PageIndex = 0;

		public virtual bool DisplayLastPage 
		{
			get {
				return this._DisplayLastPage;
			}
			set {
				this._DisplayLastPage = value;
			}
		}
		private bool _DisplayLastPage = false;

	#endregion	
	#region Footer and Header properties
	
	#endregion
	
	#region Helper Properties
	
		public System.Web.UI.WebControls.TextBox Status {
			get {
				// Each access searches the control tree again by ID.
				return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "Status");
			}
		}

		public System.Web.UI.WebControls.TextBox StatusID {
			get {
				return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "StatusID");
			}
		}

		public System.Web.UI.WebControls.CheckBox StatusRecordRowSelection {
			get {
				return (System.Web.UI.WebControls.CheckBox)MiscUtils.FindControlRecursively(this, "StatusRecordRowSelection");
			}
		}

		public System.Web.UI.WebControls.ImageButton StatusRowDeleteButton {
			get {
				return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "StatusRowDeleteButton");
			}
		}

		public System.Web.UI.WebControls.ImageButton StatusRowEditButton {
			get {
				return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "StatusRowEditButton");
			}
		}

		public System.Web.UI.WebControls.ImageButton StatusRowViewButton {
			get {
				return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "StatusRowViewButton");
			}
		}
	
		/// <summary>
		/// Hides Control.Page. It throws InvalidCastException if the row is hosted on a page that
		/// is not a BaseApplicationPage.
		/// </summary>
		public BaseApplicationPage Page {
			get {
				return ((BaseApplicationPage)base.Page);
			} 
		}
	#endregion

    #region Redirection Methods
    // Methods on this function should not be overriden. Instead modify the methods these are calling

    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
	    testing.Business.StatusRecord rec = null;
	    // A failed lookup is ignored here. It only matters when the URL contains a placeholder
	    // that needs the record.
	    try {
            rec = GetRecord();
	    } catch (Exception) { }	
	    
	    if (rec == null && url.IndexOf("{") >= 0)
        {
		    // Localization.
		    throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "testing"));
	    }
	    return ModifyRedirectUrl(url, arg, rec, bEncrypt);
    }

    public testing.Business.StatusRecord GetRecord()
    {
        // The loaded DataSource is preferred. Otherwise the record is read by key, and with
        // neither available the method throws.
        if(this.DataSource != null) {
	        // If the data record object was externally provided, then use it.
	        return this.DataSource;
	    }

	    if(this.RecordUniqueId != null) {
		    return testing.Business.StatusTable.GetRecord(this.RecordUniqueId, true);
	    }

	    throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "testing"));
    }
    #endregion

	}
  
  // Base class for the StatusTableControlRow control on the EditStatusTablePage page.
  // This class is responsible for the database communication, and low-level event-handling.
  // Do not modify this class. Any custom code should be placed in the extended class, StatusTableControlRow.
  public class StatusTableControlRow : BaseStatusTableControlRow
  {
        // The BaseStatusTableControlRow implements the code for the UI controls, which include displaying data within theaspx file,
        // as well as Update, Add, Delete, and Cancel buttons.
        // To customize the control's look and feel, change the html template within StatusTableControlRow.ascx

	public StatusTableControlRow() { }
  }

}
