#region Using directives

using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BaseClasses;
using BaseClasses.Utils;
using Utils = BaseClasses.Utils;

using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

using testing.Business;
using testing.Data;

#endregion

namespace testing.UI.Controls.EditUsersTablePage
{
#region "Helper Functions"




#endregion

  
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
    this.UsersRowDeleteButton.Click += new ImageClickEventHandler(UsersRowDeleteButton_Click);
    this.UsersRowEditButton.Click += new ImageClickEventHandler(UsersRowEditButton_Click);
    this.UsersRowViewButton.Click += new ImageClickEventHandler(UsersRowViewButton_Click);

  }
  
  
  // To customize, override this method in UsersTableControlRow.
  protected virtual void Control_Load(object sender, System.EventArgs e)
  {
    // Ask for confirmation before deleting the row.
    this.UsersRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteRecordConfirm", "testing") + "'));");
  }
  
  public virtual void LoadData()
  {
    // With no stored id, a blank record is used. DataBind then leaves IsNewRecord true.
    if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
      this.DataSource = BaseUsersTable.GetRecord(this.RecordUniqueId, true);
    else
      this.DataSource = new UsersRecord();
  }

  public override void DataBind()
  {
    base.DataBind();

    if (DataSource == null)
      return;
    
    // Setup the hidden fields.
    if (DataSource.GetCheckSumValue() != null)
    {
      // The checksum is set only when empty. A postback that rebinds the row therefore keeps the
      // checksum from when editing started, which SaveData compares against.
      if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
        this.CheckSum = DataSource.GetCheckSumValue().Value;
    }

    // Setup the editable controls.
    if (DataSource.EmailAddressSpecified)
    {
      string formattedValue = this.DataSource.Format(UsersTable.EmailAddress);
      this.EmailAddress.Text = formattedValue;
    }
    else
      this.EmailAddress.Text = UsersTable.EmailAddress.Format(UsersTable.EmailAddress.DefaultValue);
    if (DataSource.FirstNameSpecified)
    {
      string formattedValue = this.DataSource.Format(UsersTable.FirstName);
      this.FirstName.Text = formattedValue;
    }
    else
      this.FirstName.Text = UsersTable.FirstName.Format(UsersTable.FirstName.DefaultValue);
    if (DataSource.LastNameSpecified)
    {
      string formattedValue = this.DataSource.Format(UsersTable.LastName);
      this.LastName.Text = formattedValue;
    }
    else
      this.LastName.Text = UsersTable.LastName.Format(UsersTable.LastName.DefaultValue);
    if (DataSource.PasswordSpecified)
    {
      string formattedValue = this.DataSource.Format(UsersTable.Password);
      this.Password.Text = formattedValue;
    }
    else
      this.Password.Text = UsersTable.Password.Format(UsersTable.Password.DefaultValue);
    // Single quotes are stripped because the pattern is embedded in a single-quoted script string.
    // For example, "M/d/yyyy" becomes "m/d/yyyy".
    RegistrationDate.Attributes.Add("onfocus", "toggleEnableDisableDateFormatter(this, '" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + "');");
    RegistrationDate.Attributes.Add("onblur", "presubmitDateValidation(this, '" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + "');");
    if (DataSource.RegistrationDateSpecified)
    {
      string formattedValue = this.DataSource.Format(UsersTable.RegistrationDate);
      this.RegistrationDate.Text = formattedValue;
    }
    else
      this.RegistrationDate.Text = UsersTable.RegistrationDate.Format(UsersTable.RegistrationDate.DefaultValue);
    if (DataSource.RoleSpecified)
    {
      string formattedValue = this.DataSource.Format(UsersTable.Role);
      this.Role.Text = formattedValue;
    }
    else
      this.Role.Text = UsersTable.Role.Format(UsersTable.Role.DefaultValue);
    if (DataSource.UserName0Specified)
    {
      string formattedValue = this.DataSource.Format(UsersTable.UserName0);
      // Column UserName0 is shown in the UserName1 text box. GetUIData parses it back the same
      // way.
      this.UserName1.Text = formattedValue;
    }
    else
      this.UserName1.Text = UsersTable.UserName0.Format(UsersTable.UserName0.DefaultValue);

    // Retrieve the record id and store it in the ViewState.
    this.IsNewRecord = true;
    if (DataSource.IsCreated)
    {
      this.IsNewRecord = false;
      // The key is stored as XML in ViewState, and Delete and LoadData rebuild it from there. Rows
      // never saved keep IsNewRecord true and carry no id.
      this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
    }
  }

  public virtual void SaveData()
  {
    // 1. Load the existing record from the database. Since we save the entire record, this ensures 
    // that fields that are not displayed also properly initialized.
    this.LoadData();

    // The checksum is a means to account for concurrent updates. 
    // Inform the user that the record has changed since they started to edit the record that they are trying to update.
    if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value)
      throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "testing"
                ));

    // 2. Validate the data.  (Override in UsersTableControlRow to add custom validation.)
    this.Validate();

    // 3. Set the values in the record with data from UI controls. (Override in UsersTableControlRow to set additional fields.)
    this.GetUIData();


    // 4. Check that all of the field values are valid. (Override in UsersTableControlRow for more validation.)
    // The validation is performed in the data tier class files.
    // Dependant columns are also checked at that time as well.

    // 5. Save the record to the database.

    // The record will only be saved if some of the fields are dirty. You can force a save 
    // using the Save( true ) overload.
    if (this.DataSource.IsAnyValueChanged)
    {
      // Saved only when a field changed. Either way, the row and parent table are flagged so
      // PreRender rebinds them.
      this.DataSource.Save();
      ((UsersTableControl)(MiscUtils.GetParentControlObject(this, "UsersTableControl"))).DataChanged = true;
      ((UsersTableControl)(MiscUtils.GetParentControlObject(this, "UsersTableControl"))).ResetData = true;
    }
    
    // These flags are set even when nothing was saved, so PreRender reloads and rebinds this row.
    this.DataChanged = true;
    this.ResetData = true;
      // Cleared so that the rebind in PreRender takes the checksum of the row just saved.
      // Otherwise the next save would compare against the old value.
      CheckSum = "";
  }

  public virtual void GetUIData()
  {
    this.DataSource.Parse(this.EmailAddress.Text, UsersTable.EmailAddress);
    this.DataSource.Parse(this.FirstName.Text, UsersTable.FirstName);
    this.DataSource.Parse(this.LastName.Text, UsersTable.LastName);
    // A TextBox in Password mode does not send its text back to the browser, so a blank entry
    // means "leave unchanged". A value equal to the stored formatted value is not parsed again
    // either.
    if (!(Password.TextMode == TextBoxMode.Password && Password.Text.Trim() == ""))
    {
      if(this.Password.Text.Trim() != DataSource.Format(UsersTable.Password))
        this.DataSource.Parse(this.Password.Text, UsersTable.Password);
    }
    this.DataSource.Parse(this.RegistrationDate.Text, UsersTable.RegistrationDate);
    this.DataSource.Parse(this.Role.Text, UsersTable.Role);
    this.DataSource.Parse(this.UserName1.Text, UsersTable.UserName0);
  }

  public virtual WhereClause CreateWhereClause()
  {
  
    return null;
  }

  /// <summary>
  /// Empty hook. SaveData calls it after reloading and before copying UI values into the record.
  /// </summary>
  public virtual void Validate()
  {
    
  }

  public virtual void Delete()
  {
    // A new record has no database row and no stored id to delete.
    if (this.IsNewRecord)
        return;

    KeyValue pk = KeyValue.XmlToKey(RecordUniqueId);
    BaseUsersTable.DeleteRecord(pk);
    
    ((UsersTableControl)(MiscUtils.GetParentControlObject(this, "UsersTableControl"))).DataChanged = true;
    ((UsersTableControl)(MiscUtils.GetParentControlObject(this, "UsersTableControl"))).ResetData = true;
  }
  
  private void Control_PreRender(object sender, System.EventArgs e)
  {
    try
    {
      // The transaction is always ended in finally, even when the reload throws and an alert is
      // shown instead.
      DbUtils.StartTransaction();
      // Determine if the record data has been changed in the database and
      // update the controls if needed.
      if (!Page.ErrorOnPage && (Page.IsPageRefresh || this.DataChanged || this.ResetData))
      {
        LoadData();
        DataBind();
      }
    }
    catch(Exception ex)
    {
      Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  }

  protected override void LoadViewState(object savedState)
  {
    base.LoadViewState(savedState);
    // IsNewRecord is stored as the bool's string form ("True"/"False") and parsed back. An empty
    // or missing entry keeps the default of true.
    string isNewRecord = (string)ViewState["IsNewRecord"];
    if (isNewRecord != null && isNewRecord.Length > 0)
      this.IsNewRecord = Boolean.Parse(isNewRecord);
    string orginalPage = (string)ViewState["CheckSum"];
    // An empty stored checksum is not restored and CheckSum stays null. SaveData then skips the
    // concurrency check.
    if (orginalPage != null && orginalPage.Length > 0)
      this.CheckSum = orginalPage;
  }

  protected override object SaveViewState()
  {
    // The checksum must survive postbacks because the edit and the save happen in different
    // requests.
    ViewState["IsNewRecord"] = IsNewRecord.ToString();
    ViewState["CheckSum"] = CheckSum;
    return base.SaveViewState();
  }
  
  public virtual void UsersRowDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try
    {
      DbUtils.StartTransaction();
      // make sure the user isn't refreshing the page..
      if (!this.Page.IsPageRefresh)
      {
          UsersTableControl parentControl = (UsersTableControl)(MiscUtils.GetParentControlObject(this, "UsersTableControl"));
          // delete the row
          if (parentControl != null)
          {
            // A row with no database record has nothing to delete and is only hidden. Existing
            // rows are queued on the parent table rather than deleted here.
            if (!this.IsNewRecord)
              parentControl.AddToDeletedRecordIds((UsersTableControlRow)this);
            this.Visible = false;
          }
        
        
      }
    
    
      Page.CommitTransaction(sender);
      
    }
    catch(Exception ex)
    {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;
    
      Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }

  }
  
  public virtual void UsersRowEditButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    // {PK} is filled with the row's key. The row's ModifyRedirectUrl runs first, then the page's.
    string url = "../Users/EditUsersPage.aspx?Users={PK}";
    
    bool formValidated = true;
    string javascriptArgument = null;

    try
    {
      DbUtils.StartTransaction();
      
      url = ModifyRedirectUrl(url, "", false);
      url = Page.ModifyRedirectUrl(url, "", false);

      Page.CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      Page.RollBackTransaction(sender);
      formValidated = false;
      Page.ErrorOnPage = true;
    
      Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }

    
    if (formValidated)
    {
      // The ShouldSaveValuesToSession property of the Page's controls will be set here.
      Page.ShouldSaveControlsToSession = true;
      // Kept outside the try block. Response.Redirect(url) ends the response by aborting the
      // thread, and the catch would otherwise report that as an error.
      Page.Response.Redirect(url);
    }
    else if (javascriptArgument != null && !formValidated)
    {
      // The ShouldSaveValuesToSession property of the Page's controls will be set here.
      Page.ShouldSaveControlsToSession = true;
      Page.CloseWindow(true);
    }
  }
  
  public virtual void UsersRowViewButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    string url = "../Users/ShowUsersPage.aspx?Users={PK}";
    
    bool formValidated = true;
    string javascriptArgument = null;

    try
    {
      DbUtils.StartTransaction();
      
      url = ModifyRedirectUrl(url, "", false);
      url = Page.ModifyRedirectUrl(url, "", false);

      Page.CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      Page.RollBackTransaction(sender);
      formValidated = false;
      Page.ErrorOnPage = true;
    
      Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }

    
    if (formValidated)
    {
      // The ShouldSaveValuesToSession property of the Page's controls will be set here.
      Page.ShouldSaveControlsToSession = true;
      Page.Response.Redirect(url);
    }
    else if (javascriptArgument != null && !formValidated)
    {
      // The ShouldSaveValuesToSession property of the Page's controls will be set here.
      Page.ShouldSaveControlsToSession = true;
      Page.CloseWindow(true);
    }
  }
  
  /// <summary>
  /// Determines if the control hierarchy should be recreated.
  /// </summary>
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
  /// Determines whether data binding results in data changes.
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

  /// <summary>
  /// Forces the Load Event to re-load data.
  /// </summary>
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
  /// Stores the current record's ID
  /// </summary>
  public string RecordUniqueId {
    get {
      return (string)this.ViewState["BaseUsersTableControlRow_Rec"];
    }
    set {
      this.ViewState["BaseUsersTableControlRow_Rec"] = value;
    }
  }

  
  /// <summary>
  /// Holds the Users DataSource.
  /// </summary>
  /// <remarks>
  /// BaseUsersTableControlRow.DataSource is not used by data classes web controls, 
  /// however it can be used for accessing typed values from code written in the .aspx page.
  /// </remarks>
  public UsersRecord DataSource {
    get {
      return this._DataSource;
    }
    set {
      this._DataSource = value;
    }
  }
  private UsersRecord _DataSource = null;        

  
  public virtual string CheckSum {
    get {
      return this._checkSum;
    }
    set {
      this._checkSum = value;
    }
  }
  private string _checkSum;

  /// <summary>
  /// Stores the total number of record summaries for the control.
  /// </summary>
  public virtual int TotalPages {
    get {
      return _TotalPages;
    }
    set {
      _TotalPages = value;
    }
  }
  private int _TotalPages = 1;

  /// <summary>
  /// Stores the index of the summary records.
  /// </summary>
  public virtual int PageIndex {
    get {
      return _PageIndex;
    }
    set {
      _PageIndex = value;
    }
  }
  private int _PageIndex = 0;

  /// <summary>
  /// Stores weather we should show the last page
  /// </summary>
  public virtual bool DisplayLastPage {
    get {
      return _DisplayLastPage;
    }
    set {
      _DisplayLastPage = value;
    }
  }
  private bool _DisplayLastPage = false;

  #region "Properties"


  /// <summary>
  /// Each access searches the child controls again. The result is not cached.
  /// </summary>
  public TextBox EmailAddress {
    get {
      return (TextBox)(MiscUtils.FindControlRecursively(this, "EmailAddress"));
    }
  }

  public TextBox FirstName {
    get {
      return (TextBox)(MiscUtils.FindControlRecursively(this, "FirstName"));
    }
  }

  public TextBox LastName {
    get {
      return (TextBox)(MiscUtils.FindControlRecursively(this, "LastName"));
    }
  }

  public TextBox Password {
    get {
      return (TextBox)(MiscUtils.FindControlRecursively(this, "Password"));
    }
  }

  public TextBox RegistrationDate {
    get {
      return (TextBox)(MiscUtils.FindControlRecursively(this, "RegistrationDate"));
    }
  }

  public TextBox Role {
    get {
      return (TextBox)(MiscUtils.FindControlRecursively(this, "Role"));
    }
  }

  public TextBox UserName1 {
    get {
      return (TextBox)(MiscUtils.FindControlRecursively(this, "UserName1"));
    }
  }

  public CheckBox UsersRecordRowSelection {
    get {
      return (CheckBox)(MiscUtils.FindControlRecursively(this, "UsersRecordRowSelection"));
    }
  }

  public ImageButton UsersRowDeleteButton {
    get {
      return (ImageButton)(MiscUtils.FindControlRecursively(this, "UsersRowDeleteButton"));
    }
  }


  public ImageButton UsersRowEditButton {
    get {
      return (ImageButton)(MiscUtils.FindControlRecursively(this, "UsersRowEditButton"));
    }
  }


  public ImageButton UsersRowViewButton {
    get {
      return (ImageButton)(MiscUtils.FindControlRecursively(this, "UsersRowViewButton"));
    }
  }


  #endregion

    #region "Helper Properties"
    
  public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
      {
        UsersRecord rec = null;
      
    {
      try
      {
        rec = this.GetRecord();
      }
      catch (Exception)
      {
      }
    }
    // A failed record lookup is ignored unless the URL has a placeholder that needs record data.
    if (rec == null && url.IndexOf("{") >= 0)
      // Localization.
      throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "testing"));
        
    return ModifyRedirectUrl(url, arg, rec, bEncrypt);
  }
  
  /// <summary>
  /// Uses the bound record if there is one, otherwise reloads it by the stored id. With neither, it
  /// throws.
  /// </summary>
  public UsersRecord GetRecord()
  {
    
    if (this.DataSource != null)
      return this.DataSource;
      
    if (this.RecordUniqueId != null)
      return BaseUsersTable.GetRecord(this.RecordUniqueId, true);
    
    // Localization.
    throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "testing"));
  }
  
  /// <summary>
  /// Hides Control.Page to give the typed page used for resources, transactions and redirects.
  /// </summary>
  public new BaseApplicationPage Page {
    get {
      return ((BaseApplicationPage)base.Page);
    }
  }

#endregion
}
  
}
