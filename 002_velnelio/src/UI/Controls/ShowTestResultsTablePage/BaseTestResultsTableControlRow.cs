/*
 * Displays one TestResults record as a table row and handles that row's buttons. The constructor
 * hooks Init, Load and PreRender: Init attaches the copy, delete, edit and view click handlers,
 * Load adds a client-side delete confirmation, and PreRender reloads and rebinds the record when
 * the page is refreshed or its data changed. The record is found through RecordUniqueId, an XML
 * key string kept in ViewState. The checksum captured at binding is compared in SaveData to catch
 * edits made by another user. Saves and deletes mark both this row and the parent
 * TestResultsTableControl as changed so that both rebind.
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
using BaseClasses.Web.UI.WebControls;

using velnelio.Business;

using velnelio.UI;


namespace velnelio.UI.Controls.ShowTestResultsTablePage
{
#region "BaseTestResultsTableControlRow Class"

/// <summary>
///  Base class that is tied to the TestResultsTableControlRow control
/// </summary>
public class BaseTestResultsTableControlRow : BaseApplicationRecordControl
{
	public BaseTestResultsTableControlRow()
		: base()
	{
		this.Init += new EventHandler(Control_Init);
		this.Load += new System.EventHandler(Control_Load);
		this.PreRender += new System.EventHandler(Control_PreRender);
	}
	
	protected virtual void Control_Init(object sender, System.EventArgs e)
	{
		// Setup event handler for the Button/LinkButton Controls TestResultsRowCopyButton, TestResultsRowDeleteButton, TestResultsRowEditButton and TestResultsRowViewButton
		this.TestResultsRowCopyButton.Click += new ImageClickEventHandler(this.TestResultsRowCopyButton_Click);
			
		this.TestResultsRowDeleteButton.Click += new ImageClickEventHandler(this.TestResultsRowDeleteButton_Click);
			
		this.TestResultsRowEditButton.Click += new ImageClickEventHandler(this.TestResultsRowEditButton_Click);
			
		this.TestResultsRowViewButton.Click += new ImageClickEventHandler(this.TestResultsRowViewButton_Click);
			
	}


	
	/// <summary>
	/// The confirm result is returned from the client handler, so declining the dialog cancels the
	/// postback and the server click handler never runs.
	/// </summary>
	protected virtual void Control_Load(object sender, System.EventArgs e)
	{
			// This confirmation message will be displayed to the user before deleting the record
	        this.TestResultsRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteRecordConfirm", "velnelio") + "'));");

	
	}

	/// <summary>
	/// Reads the record by its XML key string when RecordUniqueId is set; otherwise it binds a new,
	/// unsaved TestResultsRecord so that DataBind still has a source.
	/// </summary>
	public virtual void LoadData()
	{
	  if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
		{
		  this.DataSource = BaseTestResultsTable.GetRecord(this.RecordUniqueId, true);
		  return;
		}
		DataSource = new TestResultsRecord();
	}
	
	public override void DataBind()
	{
		base.DataBind();
		
		if (DataSource == null)
			return;
		
				
		//Database field that is tied to the control. The checksum is used to prevent users from overriding each other's data
		if (this.DataSource.GetCheckSumValue() != null)
		{
			// Only an empty CheckSum is filled. The value captured on first display is carried
			// across postbacks in ViewState, and SaveData compares it against the freshly loaded
			// record.
			if(this.CheckSum == null || this.CheckSum.Trim().Length == 0)
				this.CheckSum = this.DataSource.GetCheckSumValue().Value;
		}
		
		if (this.DataSource.TestResultSpecified)
		{
		  // The text is HTML-encoded before it is measured, so entities count toward the limit. A
		  // 250-character result is cut to its first 100 encoded characters plus "...", and a
		  // 99-character one is shown whole. A value of exactly 100 characters also gets the
		  // ellipsis.
		  string formattedValue = this.DataSource.Format(BaseTestResultsTable.TestResult);
			formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
			if(formattedValue != null)
			{
				int LabelLength = formattedValue.Length;
				
				if(LabelLength > 100)
					LabelLength = 100;
			
				if(LabelLength == 100)
				{
					formattedValue =  NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, LabelLength));
					formattedValue = formattedValue + "...";
				}
				
				
			}
			this.TestResult.Text = formattedValue;
			
			
		}
		else
			this.TestResult.Text = BaseTestResultsTable.TestResult.Format(BaseTestResultsTable.TestResult.DefaultValue);

		// A blank value is replaced with a non-breaking space so the cell is not left empty.
		if (this.TestResult.Text == null || this.TestResult.Text.Trim().Length == 0)
				this.TestResult.Text = "&nbsp;";
				
				
		// A record counts as new until the data layer reports it created. At that point
		// RecordUniqueId is refreshed from its key, so later postbacks reload the same row.
		IsNewRecord = true;
		if(this.DataSource.IsCreated)
		{
	  		IsNewRecord = false;
	  		this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
		}
		

		
	}


	/// <summary>
	/// Reloads the stored record first, so the concurrency check compares the checksum the user saw
	/// with the current database value. A mismatch throws before any UI data is copied in.
	/// </summary>
	public virtual void SaveData()	{
	
		this.LoadData();
		
		
		//the checksum is used to prevent users from overriding each others data.
		if (this.DataSource.GetCheckSumValue() != null && CheckSum != null && CheckSum != DataSource.GetCheckSumValue().Value)
		{
			throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
		}

		
		Validate(); // This method calls the Validate method of the Business Record object
		
		GetUIData(); // This method populates the Business Record Object with UI Data

		
		// Save the record if one of the field's values were changed by the user
		if (this.DataSource.IsAnyValueChanged)
		{
			// Saving happens only when some field changed, and only then is the parent table
			// flagged to reload. This row is flagged either way.
			this.DataSource.Save();

			((TestResultsTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "TestResultsTableControl")).DataChanged = true;
			((TestResultsTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "TestResultsTableControl")).ResetData = true;
		}
		this.DataChanged = true;
		this.ResetData = true;
		
		// Clearing the checksum lets the next DataBind capture the newly saved value instead of
		// keeping the old one.
		this.CheckSum = "";
	}
	
	// Read all of the values from the UI and update the Business object

	public virtual void GetUIData()
	{
		
	}
	
	/// <returns>a populated instance of BaseClasses.Data.WhereClause</returns>
	public virtual WhereClause CreateWhereClause()
	{
	
		return null;
	
	}



	/// <summary>
	/// Empty here. SaveData calls it before GetUIData, so an override that throws stops the save.
	/// </summary>
	public virtual void Validate()
	{

	}

	/// <summary>
	/// A row that was never saved has nothing to remove. Otherwise the XML key in RecordUniqueId is
	/// turned back into a key value and deleted, and the parent table is flagged to reload.
	/// </summary>
	public virtual void Delete()
	{
	        // When the record is new, ignore the delete
	        if (IsNewRecord)
	        		return;
		KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
		BaseTestResultsTable.DeleteRecord(pk);

		((TestResultsTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "TestResultsTableControl")).DataChanged = true;
		((TestResultsTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "TestResultsTableControl")).ResetData = true;
	}

	/// <summary>
	/// Wraps the reload in a transaction that is always ended in finally. The reload runs only when
	/// the page has no error and a refresh, change or reset was requested. Any failure is shown as
	/// a browser alert instead of propagating.
	/// </summary>
	private void Control_PreRender(object sender, System.EventArgs e)
	{
		try
		{
			DbUtils.StartTransaction();
			

			if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData) )
			{
			
			  this.LoadData();
				this.DataBind();
						
			}
						
		}
		catch(Exception ex)
		{			
			BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
		}
		finally
		{
			DbUtils.EndTransaction();
		}
	}


	
	/// <summary>
	/// Restores the flags written by SaveViewState. IsNewRecord is stored as "True" or "False" and
	/// parsed back, and an empty checksum is not restored, which leaves the current field value in
	/// place.
	/// </summary>
	protected override void LoadViewState(object savedState)
	{
		base.LoadViewState(savedState);
		string isNewRecord = (string)ViewState["IsNewRecord"];
		if (isNewRecord != null && isNewRecord.Length > 0)
			this.IsNewRecord = Boolean.Parse(isNewRecord);
		string orCheckSum = (string)ViewState["CheckSum"];
		if (orCheckSum != null && orCheckSum.Length > 0)
			this.CheckSum = orCheckSum;
			
	}

	/// <summary>
	/// The entries are written before the base method is called so that they are included in the
	/// state it serializes.
	/// </summary>
	protected override object SaveViewState()
	{
		ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
		ViewState["CheckSum"] = this.CheckSum;
		return base.SaveViewState();
	}

	
public virtual bool IsNewRecord {
	get {
		return _IsNewRecord;
	}
	set {
		_IsNewRecord = value;
	}
}
private bool _IsNewRecord = true;

public virtual bool DataChanged {
	get {
		return _DataChanged;
	}
	set {
		_DataChanged = value;
	}
}
private bool _DataChanged = false;

public virtual bool ResetData {
	get {
		return _ResetData;
	}
	set {
		_ResetData = value;
	}
}
private bool _ResetData = false;
/// <summary>
/// Stored in ViewState so the row can find its record again on postback without rebinding.
/// </summary>
public String RecordUniqueId
{
	get {
		return (string)this.ViewState["BaseTestResultsTableControlRow_Rec"];
	}
	set {
		this.ViewState["BaseTestResultsTableControlRow_Rec"] = value;
	}
}

#region "Properties"

	private TestResultsRecord _DataSource = null;
	public TestResultsRecord DataSource
	{
		get{ return (TestResultsRecord)this._DataSource; }
		set{ this._DataSource = value; }
	}
	
	private string _checkSum;
	public virtual string CheckSum
	{
		get { return this._checkSum;}
		set { this._checkSum = value;}
	}	
	
	private int _TotalPages;
	public virtual int TotalPages
	{
		get { return this._TotalPages; }
		set { this._TotalPages = value; }
	}

	private int _PageIndex;
	public virtual int PageIndex
	{
		get { return this._PageIndex; }
		set { this._PageIndex = value; }
	}

	private bool _DisplayLastPage;
	public virtual bool DisplayLastPage
	{
		get { return this._DisplayLastPage; }
		set { this._DisplayLastPage = value; }
	}





  /// <summary>
  /// Each control accessor searches the child tree by ID on every access; nothing is cached.
  /// </summary>
  public System.Web.UI.WebControls.Literal TestResult
  {
    get {
      return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TestResult")));
    }
  }

  public System.Web.UI.WebControls.CheckBox TestResultsRecordRowSelection
  {
    get {
      return ((System.Web.UI.WebControls.CheckBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TestResultsRecordRowSelection")));
    }
  }

  public System.Web.UI.WebControls.ImageButton TestResultsRowCopyButton
  {
    get {
      return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TestResultsRowCopyButton")));
    }
  }

  public System.Web.UI.WebControls.ImageButton TestResultsRowDeleteButton
  {
    get {
      return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TestResultsRowDeleteButton")));
    }
  }

  public System.Web.UI.WebControls.ImageButton TestResultsRowEditButton
  {
    get {
      return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TestResultsRowEditButton")));
    }
  }

  public System.Web.UI.WebControls.ImageButton TestResultsRowViewButton
  {
    get {
      return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TestResultsRowViewButton")));
    }
  }


  /// <summary>
  /// To customize, override this method in TestResultsTableControlRow.
  /// </summary>
  public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
  {
    // A failure to fetch the record is swallowed. It only matters when the URL contains a brace
    // placeholder such as {PK}, which needs record data to fill.
    TestResultsRecord rec = null;
    try { rec = this.GetRecord(); } catch {}
    if (rec == null && url.IndexOf("{") >= 0)
    {
      // Localization.
      throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));
    }

    return ModifyRedirectUrl(url, arg, rec, bEncrypt);
  }

  /// <summary>
  /// Retrieves the selected record.
  /// </summary>
  /// <returns>Record of TestResults</returns>
  public TestResultsRecord GetRecord()
  {
    // Prefers the bound record and falls back to reading by RecordUniqueId. When neither is
    // available it throws a localized error.
    if (this.DataSource != null)
      return this.DataSource;

    if (this.RecordUniqueId != null)
      return BaseTestResultsTable.GetRecord(this.RecordUniqueId, true);

    // Localization.
    throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "velnelio"));
  }

#endregion

#region "Helper Properties"
  
/// <summary>
/// Hides the base Page property behind a cast, so the resource lookup, transaction and redirect
/// helpers can be reached without casting at each call.
/// </summary>
public new BaseApplicationPage Page {
	get {
		return ((BaseApplicationPage)base.Page);
	}
}

#endregion

	public virtual void TestResultsRowCopyButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
	{
		// This control's ModifyRedirectUrl fills the {PK} placeholder from the row's record, and
		// then the page gets a chance to adjust the URL.
		string url = ("../TestResults/AddTestResultsPage.aspx?TestResults={PK}");
		bool error = false;
		string errorMessage = null;
		bool navigate = true;

		try
		{
			DbUtils.StartTransaction();
			url = this.ModifyRedirectUrl(url, "", false);
			url = this.Page.ModifyRedirectUrl(url, "", false);
			this.Page.CommitTransaction(sender);
		}
		catch (Exception e)
		{
			this.Page.RollBackTransaction(sender);
			error = true;
			this.Page.ErrorOnPage = true;
			BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", e.Message);
		}
		finally
		{
			DbUtils.EndTransaction();
		}

		// The redirect happens only after the transaction has ended and only when no error was
		// caught.
		if(!error && navigate)
		{
			this.Page.ShouldSaveControlsToSession = true;
			this.Page.Response.Redirect(url);
		}
		else if(errorMessage != null && !navigate)
		{
			this.Page.ShouldSaveControlsToSession = true;
			this.Page.CloseWindow(true);
		}
	}

	public virtual void TestResultsRowDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
	{
    
		try
		{
			DbUtils.StartTransaction();

			// A page refresh resubmits the same click, so the delete is skipped then to avoid
			// running it twice. The transaction is still committed.
			if(!this.Page.IsPageRefresh)
			{
				this.Delete();
				
			}

			this.Page.CommitTransaction(sender);
		}
		catch (Exception ex)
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

	/// <summary>
	/// Same flow as the copy button, but it opens the edit page for this row's key.
	/// </summary>
	public virtual void TestResultsRowEditButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
	{
		string url = ("../TestResults/EditTestResultsPage.aspx?TestResults={PK}");
		bool error = false;
		string errorMessage = null;
		bool navigate = true;

		try
		{
			DbUtils.StartTransaction();
			url = this.ModifyRedirectUrl(url, "", false);
			url = this.Page.ModifyRedirectUrl(url, "", false);
			this.Page.CommitTransaction(sender);
		}
		catch (Exception e)
		{
			this.Page.RollBackTransaction(sender);
			error = true;
			this.Page.ErrorOnPage = true;
			BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", e.Message);
		}
		finally
		{
			DbUtils.EndTransaction();
		}

		if(!error && navigate)
		{
			this.Page.ShouldSaveControlsToSession = true;
			this.Page.Response.Redirect(url);
		}
		else if(errorMessage != null && !navigate)
		{
			this.Page.ShouldSaveControlsToSession = true;
			this.Page.CloseWindow(true);
		}
	}

	/// <summary>
	/// Same flow as the copy button, but it opens the show page for this row's key.
	/// </summary>
	public virtual void TestResultsRowViewButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
	{
		string url = ("../TestResults/ShowTestResultsPage.aspx?TestResults={PK}");
		bool error = false;
		string errorMessage = null;
		bool navigate = true;

		try
		{
			DbUtils.StartTransaction();
			url = this.ModifyRedirectUrl(url, "", false);
			url = this.Page.ModifyRedirectUrl(url, "", false);
			this.Page.CommitTransaction(sender);
		}
		catch (Exception e)
		{
			this.Page.RollBackTransaction(sender);
			error = true;
			this.Page.ErrorOnPage = true;
			BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", e.Message);
		}
		finally
		{
			DbUtils.EndTransaction();
		}

		if(!error && navigate)
		{
			this.Page.ShouldSaveControlsToSession = true;
			this.Page.Response.Redirect(url);
		}
		else if(errorMessage != null && !navigate)
		{
			this.Page.ShouldSaveControlsToSession = true;
			this.Page.CloseWindow(true);
		}
	}

}

#endregion

}
