namespace testing.UI.Controls.StatusWebReport
{
#region Using Directives

using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Xml.Serialization;
    using BaseClasses;    
    using BaseClasses.Data;
    using BaseClasses.Utils;
    using Business;

#endregion

/// <summary>
/// The "Row" UserControl class for the StatusTable data entry screen.
/// </summary>
public class BaseStatusTableControlRow : BaseApplicationRecordControl
{
    //  To customize, override this method in StatusTableControlRow.
	public BaseStatusTableControlRow()
	{
		this.Init += new EventHandler(Control_Init);
		this.Load += new EventHandler(Control_Load);
		this.PreRender += new EventHandler(Control_PreRender);
	}

    //  To customize, override this method in StatusTableControlRow.
	protected virtual void Control_Init(object sender, System.EventArgs e)
	{
	}

    //  To customize, override this method in StatusTableControlRow.
	protected virtual void Control_Load(object sender, System.EventArgs e)
	{
	}

/// <summary>
/// Read all data from database and fill the UI.  
/// </summary>
/// <remarks>
/// To customize, override this method in StatusTableControlRow.
/// </remarks>
	public virtual void LoadData()
	{
        // Load the Record based on PK or FK.
        if(this.RecordUniqueId != null && this.RecordUniqueId.Length > 0) {
            this.DataSource = BaseStatusTable.GetRecord(this.RecordUniqueId, true);
            return;
        }

        this.DataSource = new StatusRecord();

       
	}



/// <summary>
/// Populates the UI controls with the DataSource.
/// </summary>
/// <remarks>
/// This method should be overriden by the inheriting class
/// to set the UI controls to the desired values.
/// </remarks>
	public override void DataBind()
	{
		base.DataBind();

        // Make sure that the DataSource is initialized.
        if (this.DataSource == null) {
            return;
        }

        // Update the UI.
        if (this.DataSource.GetCheckSumValue() != null) {
            if (this.CheckSum == null || this.CheckSum.Trim().Length == 0) {
                this.CheckSum = this.DataSource.GetCheckSumValue().Value;
            }
        }

		// Status
	    if (this.DataSource.StatusSpecified) {
			string formattedValue = this.DataSource.Format(BaseStatusTable.Status);
					// The length is measured after HTML encoding, so "&" counts as five
					// characters. A 150-character value is cut to its first 100 characters and
					// gets "..." appended; shorter values are shown whole.
					formattedValue = Server.HtmlEncode(formattedValue);
					if (formattedValue != null) {
			            int magicLength = formattedValue.Length;
			            if (magicLength > 100) {
			                magicLength = 100;
			            }
			            if(magicLength == 100) {
			                formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0,magicLength));
			                formattedValue += "...";
			            }
			        }
					this.Status.Text = formattedValue;
		} else {
				this.Status.Text = BaseStatusTable.Status.Format(BaseStatusTable.Status.DefaultValue);
		}
		// This hack is to overcome the first row/column bug. 
		if ((this.Status.Text == null) || (this.Status.Text.Trim().Length == 0))
			this.Status.Text="&nbsp;";

		// StatusID
	    if (this.DataSource.StatusIDSpecified) {
			string formattedValue = this.DataSource.Format(BaseStatusTable.StatusID);
					// Same 100-character cut as Status, applied to the encoded ID text.
					formattedValue = Server.HtmlEncode(formattedValue);
					if (formattedValue != null) {
			            int magicLength = formattedValue.Length;
			            if (magicLength > 100) {
			                magicLength = 100;
			            }
			            if(magicLength == 100) {
			                formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0,magicLength));
			                formattedValue += "...";
			            }
			        }
					this.StatusID.Text = formattedValue;
		} else {
				this.StatusID.Text = BaseStatusTable.StatusID.Format(BaseStatusTable.StatusID.DefaultValue);
		}
		// This hack is to overcome the first row/column bug. 
		if ((this.StatusID.Text == null) || (this.StatusID.Text.Trim().Length == 0))
			this.StatusID.Text="&nbsp;";

        // Setup the control to generate new record after the previous one was saved.

        this.IsNewRecord = true;
        if (this.DataSource.IsCreated) {
            this.IsNewRecord = false;
            this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
        }
	}

/// <summary>
/// Saves the data from the UI to the DataSource and to the Database (if appropriate).
/// </summary>
/// <remarks>
/// This method should be overriden by the inheriting class
/// to read the values of the UI controls.
/// </remarks>
	public virtual void SaveData()
	{
		this.LoadData();		
        
        // Record level validation.  
        // In case of concurrency issue because someone deleted the record after the page was rendered, this.DataSource will be null.
        if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value) {
            throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "testing"));
        }

		this.Validate();

		this.GetUIData();

        // The parent table is flagged only when something was written, so it rebinds and shows the
        // change.
        if (this.DataSource.IsAnyValueChanged) {
            this.DataSource.Save();
			((StatusTableControl)MiscUtils.GetParentControlObject(this, "StatusTableControl")).DataChanged = true;
			((StatusTableControl)MiscUtils.GetParentControlObject(this, "StatusTableControl")).ResetData = true;
		}

        this.DataChanged = true;
        this.ResetData = true;
        this.CheckSum = "";
	}

/// <summary>
/// Gets the data from the UI and puts it into the DataSource in preparation
/// for saving to the database.
/// </summary>
/// <remarks>
/// This method should be overriden by the inheriting class
/// to set the values in the DataSource from the UI controls.
/// </remarks>
	public virtual void GetUIData()
	{
    
    
	}

/// <summary>
/// Creates filter and/or sort expression to filter/sort the records displayed by DataList or DataGrid.
/// </summary>
/// <remarks>
/// Override this method in StatusTableControlRow to customize the logic.
/// </remarks>
	public virtual WhereClause CreateWhereClause()
	{    
        // A null clause means no filtering by this row.
        return null;
	}

    //  To customize, override this method in StatusTableControlRow.
	public virtual void Validate()
	{
	}

/// <summary>
/// Delete the current record in the DataSource from the database.
/// </summary>
/// <remarks>
/// This method should be overriden by the inheriting class
/// to delete the record to from the database.
/// </remarks>
	public virtual void Delete()
	{
        if (this.IsNewRecord == true) {
            return;
        }

        // The parent table is flagged so it reloads without the deleted row.
        KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
		BaseStatusTable.DeleteRecord(pk);
		((StatusTableControl)MiscUtils.GetParentControlObject(this, "StatusTableControl")).DataChanged = true;
		((StatusTableControl)MiscUtils.GetParentControlObject(this, "StatusTableControl")).ResetData = true;
	}

	private void Control_PreRender(object sender, System.EventArgs e)
	{
        try {		
            DbUtils.StartTransaction();
            // The reload rules match the edit screen: skipped after a page error and otherwise
            // only on refresh or after changes. The transaction is always closed in finally.
            if (this.Page.ErrorOnPage || (! this.Page.IsPageRefresh && ! this.DataChanged && ! this.ResetData) ) {
                return;
            }

            this.LoadData();
            this.DataBind();
        } catch (Exception ex) {
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        } finally {
            DbUtils.EndTransaction();
        }
	}

	protected override void LoadViewState(object savedState)
	{
		base.LoadViewState(savedState);
		// Empty entries leave the defaults in place, so a first-time load keeps IsNewRecord true.
		string isNewRecord = (string)ViewState["IsNewRecord"];
		if (isNewRecord != null && isNewRecord.Length > 0) 
		   this.IsNewRecord = Boolean.Parse(isNewRecord);

		string checkSum = (string)ViewState["CheckSum"];
		if (checkSum != null && checkSum.Length > 0) {
			this.CheckSum = checkSum;
		}

	}

	protected override object SaveViewState()
	{
		ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
		ViewState["CheckSum"] = this.CheckSum;
        return base.SaveViewState();
	}

	public virtual bool IsNewRecord
	{
		get { return _IsNewRecord; }
		set { _IsNewRecord = value; }
	}
	private bool _IsNewRecord = true;

// To customize, override this property in StatusTableControlRow.
public virtual bool DataChanged
	{
		get { return _DataChanged; }
		set { _DataChanged = value; }
	}
	private bool _DataChanged = false;

    // To customize, override this property in StatusTableControlRow.
	public virtual bool ResetData
	{
		get { return this._ResetData; }
		set { this._ResetData = value; }
	}
	private bool _ResetData = false;
	/// <summary>
	/// Stored in view state so a posted-back row can reload the same record by ID.
	/// </summary>
	public string RecordUniqueId
	{
		get
		{
		    return (string)this.ViewState["BaseStatusTableControlRow_Rec"];
		}
		set
		{
			this.ViewState["BaseStatusTableControlRow_Rec"] = value;
		}
	}
	public StatusRecord DataSource
	{
		get { return (StatusRecord)this._DataSource; }
		set { this._DataSource = value; }
	}
	private StatusRecord _DataSource = null;
	public virtual string CheckSum
	{
		get { return _checkSum; }
		set { _checkSum = value; }
	}
	private string _checkSum = "";

	// Code for pagination.
	public virtual int TotalPages
	{
		get{ return _TotalPages;}
		set{ _TotalPages = value;}
	}
	private int _TotalPages = 1;

	public virtual int PageIndex
	{
		get{ return _PageIndex;}
		set{ _PageIndex = value;}
	}
	private int _PageIndex = 0;

	public virtual bool DisplayLastPage
	{
		get{ return this._DisplayLastPage; }
		set{ this._DisplayLastPage = value; }
	}
	private bool _DisplayLastPage = true;

    public Literal Status {
        get {
            return (Literal)(MiscUtils.FindControlRecursively(this, "Status"));
        }
    }
    public Literal StatusID {
        get {
            return (Literal)(MiscUtils.FindControlRecursively(this, "StatusID"));
        }
    }




	public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
	{
        StatusRecord rec = null;
        
        try {
            rec = this.GetRecord();
        } catch (Exception) {}
        
		// A lookup failure matters only when the URL contains a "{" placeholder to fill from the
		// record.
		if (rec == null && url.IndexOf("{") >= 0)
		    // Localization.
		    throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "testing"));
		
		return ModifyRedirectUrl(url, arg, rec, bEncrypt);
	}

    public StatusRecord GetRecord()
    {
        
        if (this.DataSource != null)
            return this.DataSource;
            
        if (this.RecordUniqueId != null)
            return BaseStatusTable.GetRecord(this.RecordUniqueId, true);
         
        // Localization.
        throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "testing"));
    }

	public BaseApplicationPage Page
	{
		get { return ((BaseApplicationPage)base.Page); }
	}
}

    /// <summary>
  /// Strongly typed "Row" user control class for the StatusTable record.
  /// </summary>
  /// <remarks>
  /// To customize, add your changes to StatusTableControlRow class.
  /// </remarks>
  public  class StatusTableControlRow : BaseStatusTableControlRow
  {
	public StatusTableControlRow()
	{
    } 
  }
}
