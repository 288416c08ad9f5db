/*
 * Shows one user record as a row of edit fields in the users table and writes edits back. LoadData
 * fetches the record named by RecordUniqueId, or makes a new one. DataBind copies each column into
 * its text box or the role list, and SaveData reads the boxes back through GetUIData and saves
 * only when a value changed. A checksum captured at bind time is compared with the database copy
 * before saving, so a record changed by someone else is rejected. IsNewRecord and CheckSum survive
 * postbacks in view state, and PreRender reloads and rebinds inside a transaction when
 * DataChanged, ResetData or a page refresh asks for it.
 */
#region "Imports"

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
using BaseClasses.Data.SqlProvider;
using buglog.Business;
using buglog.Data;

#endregion

namespace buglog.UI.Controls.EditUsersTablePage
{
#region "Section 1: Place your customizations here."

// Base class for the UsersTableControlRow control on the EditUsersPage page.
// Do not modify this class. Instead override any method in UsersTableControlRow.
public class BaseUsersTableControlRow : BaseApplicationRecordControl
{
        
  /// <summary>
  /// The handlers are wired here so the Init, Load and PreRender overrides in UsersTableControlRow
  /// run without being registered again.
  /// </summary>
  public BaseUsersTableControlRow()
  {
    this.Init += new EventHandler(Control_Init);
    this.Load += new EventHandler(Control_Load);
    this.PreRender += new EventHandler(Control_PreRender);
  }
  
//To customize, override this method in UsersTableControlRow.
  protected virtual void Control_Init(object sender, System.EventArgs e)
  {
    // Register the event handlers.
    
          this.UsersRowDeleteButton.Click += new ImageClickEventHandler(this.UsersRowDeleteButton_Click);
          // Each button property searches the child controls again, so these registrations need
          // the row's child controls to exist by Init.
          this.UsersRowEditButton.Click += new ImageClickEventHandler(this.UsersRowEditButton_Click);
          this.UsersRowViewButton.Click += new ImageClickEventHandler(this.UsersRowViewButton_Click);
          this.Role.SelectedIndexChanged += new EventHandler(this.Role_SelectedIndexChanged);
  }

  //To customize, override this method in UsersTableControlRow.
  protected virtual void Control_Load(object sender, System.EventArgs e)
  {
    // The browser shows a confirm dialog, and returning false from onClick cancels the postback,
    // so the delete handler only runs after the user accepts.
    this.UsersRowDeleteButton.Attributes.Add("onClick", 
      "return (confirm('"+Page.GetResourceValue("DeleteRecordConfirm", "buglog")+"'));");
  }

#endregion

  
  /// <summary>
  /// A non-empty RecordUniqueId means an existing row, fetched fresh from the table. Otherwise an
  /// empty UsersRecord stands in for a new row.
  /// </summary>
  public virtual void LoadData()
  {
    if(this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
    {
      this.DataSource = BaseUsersTable.GetRecord(this.RecordUniqueId, true);
      return;
    }
    this.DataSource = new UsersRecord();
  }

  /// <summary>
  /// Each column is shown from the record when it is specified, else from the column default.
  /// Afterwards the row is marked new or existing from whether the record is already created.
  /// </summary>
  public override void DataBind()
  {
    base.DataBind();

    // Make sure that the DataSource is initialized.
    if (this.DataSource == null)
      return;
    
    // You can treat the object returned from DataSource.GetCheckSumValue() as an integer, but if you need it you can access it
    //  using DataSource.GetCheckSumValue().Value.ToString()
    if(this.DataSource.GetCheckSumValue() != null && 
      (this.CheckSum == null || this.CheckSum.Trim().Length == 0))
    {
      // The checksum is taken only while none is held, so a value restored from view state on
      // postback is kept for SaveData to compare against.
      this.CheckSum = this.DataSource.GetCheckSumValue().Value;
    }
        if (this.DataSource.DataRegistrationSpecified) {
            string formattedValue = this.DataSource.Format(BaseUsersTable.DataRegistration);
            this.DataRegistration.Text = formattedValue;
        } else
            this.DataRegistration.Text = BaseUsersTable.DataRegistration.Format(BaseUsersTable.DataRegistration.DefaultValue);
        if (this.DataSource.FirstNameSpecified) {
            string formattedValue = this.DataSource.Format(BaseUsersTable.FirstName);
            this.FirstName.Text = formattedValue;
        } else
            this.FirstName.Text = BaseUsersTable.FirstName.Format(BaseUsersTable.FirstName.DefaultValue);
        if (this.DataSource.LastNameSpecified) {
            string formattedValue = this.DataSource.Format(BaseUsersTable.LastName);
            this.LastName.Text = formattedValue;
        } else
            this.LastName.Text = BaseUsersTable.LastName.Format(BaseUsersTable.LastName.DefaultValue);
        if (this.DataSource.PasswordSpecified) {
            string formattedValue = this.DataSource.Format(BaseUsersTable.Password);
            this.Password.Text = formattedValue;
        } else
            this.Password.Text = BaseUsersTable.Password.Format(BaseUsersTable.Password.DefaultValue);
        // An existing record with no role selects nothing, leaving only the please-select entry. A
        // not-yet-created record gets the column default instead.
        if (this.DataSource.RoleSpecified) {
            this.PopulateRoleDropDownList(this.DataSource.Role, 100);
        } else if (!this.DataSource.IsCreated) {
            this.PopulateRoleDropDownList(BaseUsersTable.Role.DefaultValue, 100);
        } else
            this.PopulateRoleDropDownList(null, 100);
        if (this.DataSource.TesterEMailSpecified) {
            string formattedValue = this.DataSource.Format(BaseUsersTable.TesterEMail);
            this.TesterEMail.Text = formattedValue;
        } else
            this.TesterEMail.Text = BaseUsersTable.TesterEMail.Format(BaseUsersTable.TesterEMail.DefaultValue);
        if (this.DataSource.UserName0Specified) {
            string formattedValue = this.DataSource.Format(BaseUsersTable.UserName0);
            this.UserName1.Text = formattedValue;
        } else
            this.UserName1.Text = BaseUsersTable.UserName0.Format(BaseUsersTable.UserName0.DefaultValue);
    
		// Storing the key as XML here is what lets a later LoadData, Delete or GetRecord find the
		// same row on the next postback.
		this.IsNewRecord = true;
		if (this.DataSource.IsCreated)
		{
			this.IsNewRecord = false;
			
			this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
		}
  }

  /// <summary>
  /// The order matters. LoadData reloads the database copy so its checksum is current, the checksum
  /// check runs before any UI value is parsed, and Save only runs if parsing changed something.
  /// </summary>
  public virtual void SaveData()
  {
    this.LoadData();

    //The checksum we got from the page should match the one we got from the database before we update
    if(this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && 
      this.CheckSum != this.DataSource.GetCheckSumValue().Value)
    {
      // For example, if the page kept checksum A but the row now yields B, the save is refused
      // with this message.
      throw new Exception(this.Page.GetResourceValue("Err:RecChangedByOtherUser", "buglog"));
    }

    this.Validate();

    this.GetUIData();

    if(this.DataSource.IsAnyValueChanged)
    {
      this.DataSource.Save();

      // The parent table is flagged so it reloads and rebinds all rows, not just this one.
      UsersTableControl parentControl = (UsersTableControl)MiscUtils.GetParentControlObject(this, "UsersTableControl");
      parentControl.DataChanged = true;
      parentControl.ResetData = true;

    }
    
    this.DataChanged = true;
    this.ResetData = true;
	// Clearing the checksum lets the next DataBind pick up the checksum of the just-saved row.
	this.CheckSum = "";
  }

  // To customize, override this method in UsersTableControlRow.
  public virtual void GetUIData()
  {
	// Each Parse writes a box's text into the record column. IsAnyValueChanged in SaveData depends
	// on these calls.
	this.DataSource.Parse(this.DataRegistration.Text, BaseUsersTable.DataRegistration);

	this.DataSource.Parse(this.FirstName.Text, BaseUsersTable.FirstName);

	this.DataSource.Parse(this.LastName.Text, BaseUsersTable.LastName);

	// Only update the password when the textbox is operating
	// in PASSWORD mode and the value is not empty
	if(this.Password.TextMode != TextBoxMode.Password || this.Password.Text.Trim() != "")
	{
		// If the user changed the value, update it in the dataobject
		string originalValue = this.DataSource.Format(BaseUsersTable.Password);
		// Parse only runs when the trimmed box text differs from the stored formatted value. A
		// blank box in password mode skips this block entirely, which keeps the stored password.
		if (this.Password.Text.Trim() != originalValue)
			this.DataSource.Parse(this.Password.Text, BaseUsersTable.Password);
	}

	// The role is read from the request, not from the list's own selection.
	this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.Role), BaseUsersTable.Role);
 
	this.DataSource.Parse(this.TesterEMail.Text, BaseUsersTable.TesterEMail);

	this.DataSource.Parse(this.UserName1.Text, BaseUsersTable.UserName0);

  }

  /// <summary>
  /// Returns no filter, so callers get no restriction from this row.
  /// </summary>
  public virtual WhereClause CreateWhereClause()
  {
    return null;
  }

  // To customize, override this method in UsersTableControlRow.
  public virtual void Validate()
  {
  }

  /// <summary>
  /// A row never saved has nothing to delete. Otherwise the XML key kept by DataBind is turned back
  /// into a key, and the parent is told to reload.
  /// </summary>
  public virtual void Delete()
  {
    if (this.IsNewRecord) {
        return;
    }

    KeyValue pk = KeyValue.XmlToKey(RecordUniqueId);
    BaseUsersTable.DeleteRecord(pk);

    UsersTableControl parentControl = (UsersTableControl)MiscUtils.GetParentControlObject(this, "UsersTableControl");
    parentControl.DataChanged = true;
    parentControl.ResetData = true;
  }

  /// <summary>
  /// A transaction wraps the reload. Any exception becomes a script alert instead of an error page,
  /// and the finally block ends the transaction even on the early return.
  /// </summary>
  private void Control_PreRender(object sender, System.EventArgs e)
  {
    try
    {
      DbUtils.StartTransaction();

  
      // When an earlier handler failed, rebinding is skipped so the values the user posted stay in
      // the boxes.
      if (this.Page.ErrorOnPage)
      {

        return;
      }
    

      if (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)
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

  /// <summary>
  /// Only non-empty view state strings are restored, so a missing entry leaves IsNewRecord at true
  /// and CheckSum unset.
  /// </summary>
  protected override void LoadViewState(object savedState)
  {
    base.LoadViewState(savedState);

    string isNewRecord = (string)this.ViewState["IsNewRecord"];
    if (isNewRecord != null && isNewRecord.Length > 0)
      this.IsNewRecord = Boolean.Parse(isNewRecord);
    
    string sCheckSum = (string)this.ViewState["CheckSum"];
    if (sCheckSum != null && sCheckSum.Length > 0)
    {      
        this.CheckSum = sCheckSum;
    }
  }

  /// <summary>
  /// These entries are written before base.SaveViewState so they are included in the state it
  /// returns.
  /// </summary>
  protected override object SaveViewState()
  {
    ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
    ViewState["CheckSum"] = this.CheckSum;

    return base.SaveViewState();
  }

  // To customize, override this method in UsersTableControlRow.
  public virtual WhereClause CreateWhereClause_RoleDropDownList()
  {
    // An empty clause puts no filter on the role list.
    WhereClause wc = new WhereClause();
    
    return wc;
  }

  public virtual bool IsNewRecord
  {
    get {
    
      return _IsNewRecord;
    }
    set {
        _IsNewRecord = value;
    }
  }
  /// <summary>
  /// Defaults to true until DataBind sees a created record or view state restores false.
  /// </summary>
  private bool _IsNewRecord = true;
  
  /// <summary>
  /// The four fixed roles are added first. selectedValue is matched raw, then in its formatted
  /// form. If neither matches, it is inserted at the top as a selected extra item. For example,
  /// "Manager" gives: please-select, Manager, Tester, Developer, Admin, Other.
  /// </summary>
  protected virtual void PopulateRoleDropDownList(string selectedValue, int maxItems)
  {
    this.Role.Items.Clear();
    
    //Populate the dropdown using the application template.
    // Tester
    this.Role.Items.Add(new ListItem("Tester", "Tester"));
    // Developer
    this.Role.Items.Add(new ListItem("Developer", "Developer"));
    // Admin
    this.Role.Items.Add(new ListItem("Admin", "Admin"));
    // Other
    this.Role.Items.Add(new ListItem("Other", "Other"));
     
    if (selectedValue != null && selectedValue.Length > 0) {
      bool valueExistsInList = MiscUtils.SetSelectedValue(this.Role, selectedValue);
      if (!valueExistsInList) {
        if (MiscUtils.SetSelectedValue(this.Role, BaseUsersTable.Role.Format(selectedValue))) {
          valueExistsInList = true;
        }
      }
      if (!valueExistsInList) {
        string displayText = BaseUsersTable.Role.Format(selectedValue);
        ListItem extraItem = new ListItem(displayText, selectedValue);
        extraItem.Selected = true;
        this.Role.Items.Insert(0, extraItem);
      }
    }
    
    //Add a --PLEASE_SELECT-- line at the top.
    this.Role.Items.Insert(0, new ListItem(this.Page.GetResourceValue("Txt:PleaseSelect", "buglog"), "--PLEASE_SELECT--"));
  }

  public virtual bool DataChanged
  {
    get {
      return _DataChanged;
    }
    set {
        _DataChanged = value;
    }
  }
    /// <summary>
    /// Not kept in view state, so this lasts only for the current request. SaveData sets it and
    /// PreRender reads it.
    /// </summary>
    private bool _DataChanged = false;

  public virtual bool ResetData
  {
    get {
      return _ResetData;
    }
    set {
        _ResetData = value;
    }
  }
    /// <summary>
    /// Also held only for the current request, with the same use as DataChanged.
    /// </summary>
    private bool _ResetData = false;

  public string RecordUniqueId
  {
    get
    {
        // Kept in view state under a key named for this class, so it survives postbacks without
        // any field.
        return (string)ViewState["BaseUsersTableControlRow_Rec"];
    }
    set
    {
        ViewState["BaseUsersTableControlRow_Rec"] = value;
    }
  }

  public UsersRecord DataSource
  {
    get
    {
        return _DataSource;
    }
    set
    {
        _DataSource = value;
    }
  }
    /// <summary>
    /// Not persisted; it is null on each postback until LoadData, or the caller, sets it.
    /// </summary>
    private UsersRecord _DataSource = null;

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

  /// <summary>
  /// Each of these looks up the child control by ID on every access. A missing control gives null.
  /// </summary>
  public TextBox DataRegistration {
    get {
      return (TextBox)MiscUtils.FindControlRecursively(this, "DataRegistration");
    }
  }

  public TextBox FirstName {
    get {
      return (TextBox)MiscUtils.FindControlRecursively(this, "FirstName");
    }
  }

  public TextBox LastName {
    get {
      return (TextBox)MiscUtils.FindControlRecursively(this, "LastName");
    }
  }

  public TextBox Password {
    get {
      return (TextBox)MiscUtils.FindControlRecursively(this, "Password");
    }
  }

  public DropDownList Role {
    get {
      return (DropDownList)MiscUtils.FindControlRecursively(this, "Role");
    }
  }

  public TextBox TesterEMail {
    get {
      return (TextBox)MiscUtils.FindControlRecursively(this, "TesterEMail");
    }
  }

  public TextBox UserName1 {
    get {
      return (TextBox)MiscUtils.FindControlRecursively(this, "UserName1");
    }
  }

  public CheckBox UsersRecordRowSelection {
    get {
      return (CheckBox)MiscUtils.FindControlRecursively(this, "UsersRecordRowSelection");
    }
  }

  public ImageButton UsersRowDeleteButton {
    get {
      return (ImageButton)MiscUtils.FindControlRecursively(this, "UsersRowDeleteButton");
    }
  }

  public ImageButton UsersRowEditButton {
    get {
      return (ImageButton)MiscUtils.FindControlRecursively(this, "UsersRowEditButton");
    }
  }

  public ImageButton UsersRowViewButton {
    get {
      return (ImageButton)MiscUtils.FindControlRecursively(this, "UsersRowViewButton");
    }
  }

  /// <summary>
  /// These three values live only in fields for the current request and are not written to view
  /// state.
  /// </summary>
  public virtual int TotalPages
  {
    get
    {
      return this._TotalPages;
    }
    set
    {
      this._TotalPages = value;
    }
  }
  private int _TotalPages;

  public virtual int PageIndex
  {
    get
    {
      return this._PageIndex;
    }
    set
    {
      this._PageIndex = value;
    }
  }
  private int _PageIndex;

  public virtual bool DisplayLastPage
  {
    get
    {
      return this._DisplayLastPage;
    }
    set
    {
      this._DisplayLastPage = value;
    }
  }
  private bool _DisplayLastPage;

  // To customize, override this method in UsersTableControlRow.
  public virtual void UsersRowDeleteButton_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
      DbUtils.StartTransaction();
		
	  // if this is a new record then we only need to hide the record.
	  // if we don't do that we will recieve a message that says someone else changed the record.
	  if(!this.Page.IsPageRefresh)
	  {
		UsersTableControl parentControl = (UsersTableControl)MiscUtils.GetParentControlObject(this, "UsersTableControl");
		if (parentControl != null)
		{
			if(!this.IsNewRecord)
			{
				// A saved row is handed to the parent's deleted list; the parent's own save step
				// handles it. A new row is only hidden, which avoids a spurious
				// changed-by-another-user error.
				parentControl.AddToDeletedRecordIds((UsersTableControlRow)this);
			}
			this.Visible = false;
		}
	  }

      this.Page.CommitTransaction(sender);
    }
    catch(Exception ex)
    {
      this.Page.RollBackTransaction(sender);
      // Setting ErrorOnPage makes PreRender skip rebinding, so the table keeps the user's current
      // input.
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  }

  // To customize, override this method in UsersTableControlRow.
  public virtual void UsersRowEditButton_Click(object sender, ImageClickEventArgs args)
  {
    string url = "";
    bool shouldRedirect = true;
    string errorMessage = null; // if present then this message will be shown in the pop-up window after closing window.
    

    // The {PK} placeholder needs a record. ModifyRedirectUrl throws when none is available, which
    // sends control to the catch block and cancels the redirect.
    url = "../Users/EditUsersPage.aspx?Users={PK}";
    try
    {
      DbUtils.StartTransaction();

      // 2. Apply Parameters
      url = this.ModifyRedirectUrl(url, "", false);
	  // The URL passes through the row's substitution first, then the page's.
	  url = this.Page.ModifyRedirectUrl(url, "", false);

      this.Page.CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      this.Page.RollBackTransaction(sender);
      shouldRedirect = false;
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    
    finally
    {
      DbUtils.EndTransaction();
    }

    if(shouldRedirect) 
    {
      // Controls are saved to the session before redirecting so their state is there on return.
      this.Page.ShouldSaveControlsToSession = true;
      this.Page.Response.Redirect(url);
    }
    else if(errorMessage != null && !shouldRedirect)
    {
      this.Page.ShouldSaveControlsToSession = true;
      this.Page.CloseWindow(true);
    }
  }

  // To customize, override this method in UsersTableControlRow.
  public virtual void UsersRowViewButton_Click(object sender, ImageClickEventArgs args)
  {
    string url = "";
    bool shouldRedirect = true;
    string errorMessage = null; // if present then this message will be shown in the pop-up window after closing window.
    

    // Same flow as the edit button, but it targets the show page.
    url = "../Users/ShowUsersPage.aspx?Users={PK}";
    try
    {
      DbUtils.StartTransaction();

      // 2. Apply Parameters
      url = this.ModifyRedirectUrl(url, "", false);
	  url = this.Page.ModifyRedirectUrl(url, "", false);

      this.Page.CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      this.Page.RollBackTransaction(sender);
      shouldRedirect = false;
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    
    finally
    {
      DbUtils.EndTransaction();
    }

    if(shouldRedirect) 
    {
      this.Page.ShouldSaveControlsToSession = true;
      this.Page.Response.Redirect(url);
    }
    else if(errorMessage != null && !shouldRedirect)
    {
      this.Page.ShouldSaveControlsToSession = true;
      this.Page.CloseWindow(true);
    }
  }

  // To customize, override this method in UsersTableControlRow.
  protected virtual void Role_SelectedIndexChanged(object sender, System.EventArgs args)
  {
    // Since there are more than one RoleDropDownList on the page, we need to take care of it.
    string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.Role);
    // The posted value is selected in the list if present, else tried in its formatted form, else
    // added at the top as a selected item.
    if (selectedValue != null && selectedValue.Length > 0) {
      bool valueExistsInList = MiscUtils.SetSelectedValue(this.Role, selectedValue);
      if (!valueExistsInList) {
        if (MiscUtils.SetSelectedValue(this.Role, BaseUsersTable.Role.Format(selectedValue))) {
          valueExistsInList = true;
        }
      }
      if (!valueExistsInList) {
        string displayText = BaseUsersTable.Role.Format(selectedValue);
        ListItem extraItem = new ListItem(displayText, selectedValue);
        extraItem.Selected = true;
        this.Role.Items.Insert(0, extraItem);
      }
    }
  }

	
	/// <summary>
	/// An error getting the record is ignored, because a URL without a brace placeholder needs no
	/// record. Otherwise a missing record throws, and the record is passed to the four-argument
	/// overload.
	/// </summary>
	public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
	{
		// 1. obtain dependent data source.
		UsersRecord rec = null;
		try
		{
			rec = this.GetRecord();
		}
		catch(Exception)
		{
			// ignore since we won't be using the record anyway.
		}
		if(rec == null && url.IndexOf("{") >=0 )
		{
			throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "buglog"));
		}

		return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
	}
	
	
	
	/// <summary>
	/// Uses the bound DataSource first, then fetches by RecordUniqueId. With neither set, it
	/// throws.
	/// </summary>
	public UsersRecord GetRecord()
	{
		if(this.DataSource != null)
		{
			return this.DataSource;
		}
		if(this.RecordUniqueId != null)
		{
			return BaseUsersTable.GetRecord(this.RecordUniqueId, true);
		}
		throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "buglog"));
	}
	
	
	/// <summary>
	/// Hides the base Page property so members of BaseApplicationPage such as ErrorOnPage and the
	/// transaction methods can be called without casting.
	/// </summary>
	public new BaseApplicationPage Page
	{
		get
		{
			return ((BaseApplicationPage)base.Page);
		}
	}
}

  
/// <summary>
/// An empty subclass that the parent table casts rows to; overrides of the virtual members go here.
/// </summary>
public class UsersTableControlRow : BaseUsersTableControlRow
{
        public UsersTableControlRow()
        {
        }
}

  
}
