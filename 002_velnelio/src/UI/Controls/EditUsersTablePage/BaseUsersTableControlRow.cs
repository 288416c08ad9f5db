namespace velnelio.UI.Controls.EditUsersTablePage
{
  #region Using Directives

  using System;
  using System.Web.UI;
  using System.Web;
  using System.Web.Security;
  using System.Globalization;
  using System.Web.UI.HtmlControls;
  using System.Web.UI.WebControls;
  using BaseClasses;
  using BaseClasses.Web.UI;
  using BaseClasses.Web.UI.WebControls;
  using BaseClasses.Data;
  using BaseClasses.Utils;

  using velnelio.Business;
      

  #endregion

  /// <summary>
  /// Provides a base implementation for the Users record.
  /// </summary>
  /// <remarks>
  /// This is the base class for the <see cref="UsersTableControlRow"/> class.
  /// The <see cref="UsersTableControlRow"/> class is just an empty class that
  /// inherits from <see cref="BaseUsersTableControlRow"/>.
  /// <para>
  /// The <see cref="BaseUsersTableControlRow"/> class
  /// defines Web controls and properties for
  /// <see cref="UsersTableControlRow"/>. Do not modify this class as any changes
  /// made to it will be lost next time the class is regenerated. Add all customization
  /// in the inherited class 'UsersTableControlRow'.
  /// </para>
  /// <para>
  /// <b>Caution:</b>
  /// Do not delete or rename existing web controls in this class. That can
  /// cause the System to malfunction.
  /// </para>
  /// <para>
  /// You can safely add new controls to this class; however, it is preferable
  /// to add them in the inherited class because any new controls added here
  /// will be lost when the System regenerates this class.
  /// </para>
  /// </remarks>
  /// 
  /// 
  public class BaseUsersTableControlRow : BaseApplicationRecordControl
  {
        
        //  To customize, override this method in UsersTableControlRow.
    public BaseUsersTableControlRow()
    {
      // Control_Init wires the button clicks. It must run at Init so the postback click events
      // find their handlers.
      this.Init += new EventHandler(Control_Init);
      this.Load += new System.EventHandler(this.Control_Load);
      this.PreRender += new EventHandler(this.Control_PreRender);
    }

        // To customize, override this method in UsersTableControlRow.
    protected virtual void Control_Init(object sender, System.EventArgs e)
    {
      
      // Register the event handlers.
      
      this.UsersRowViewButton.Click += new ImageClickEventHandler(this.UsersRowViewButton_Click);
      this.UsersRowEditButton.Click += new ImageClickEventHandler(this.UsersRowEditButton_Click);
      this.UsersRowDeleteButton.Click += new ImageClickEventHandler(this.UsersRowDeleteButton_Click);
      
    }

        // Read data from database. To customize, override this method in UsersTableControlRow.
    protected virtual void Control_Load(object sender, System.EventArgs e)
    {
      // Show confirmation message on Click
      this.UsersRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + ((BasePage)this.Page).GetResourceValue("DeleteRecordConfirm", "velnelio") + "'));");
    }

        // To customize, override this method in UsersTableControlRow.
    public virtual void LoadData()
    {
      if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
      {
        this.DataSource = UsersTable.GetRecord(this.RecordUniqueId, true);
        return ;
      }
      
      // With no stored key the row binds to a blank record, which DataBind then marks as new.
      this.DataSource = new UsersRecord();
          
    }

        // Populate the UI controls.
    public override void DataBind()
    {
      base.DataBind();

      // Stop here if the DataSource does not have a value
      if (this.DataSource == null) return ;

      // Call CheckSumValue.Value to force a roundtrip to the database
      if (this.DataSource.GetCheckSumValue() != null)
      {
        // Only an empty CheckSum is filled, so the value saved in ViewState on the first bind
        // survives rebinds on postback. SaveData compares that original value against a fresh
        // read.
        if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
          this.CheckSum = this.DataSource.GetCheckSumValue().Value;
      }
      // Single quotes are stripped from the culture's short date pattern so it cannot end the
      // script string early. The result is lowercased. For example, "M/d/yyyy" becomes "m/d/yyyy".
      this.RegistrationDate.Attributes.Add("onfocus", "toggleEnableDisableDateFormatter(this, '"
          + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower()
          + "');");
      this.RegistrationDate.Attributes.Add("onblur", "presubmitDateValidation(this, '"
          + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower()
          + "');");

      if (this.DataSource.RegistrationDateSpecified)
      {
        string formattedValue = this.DataSource.Format(Business.UsersTable.RegistrationDate);
        this.RegistrationDate.Text = formattedValue;
      }
      else
        this.RegistrationDate.Text = Business.UsersTable.RegistrationDate.Format(Business.UsersTable.RegistrationDate.DefaultValue);
      if (this.DataSource.UserName0Specified)
      {
        string formattedValue = this.DataSource.Format(Business.UsersTable.UserName0);
        this.UserName1.Text = formattedValue;
      }
      else
        this.UserName1.Text = Business.UsersTable.UserName0.Format(Business.UsersTable.UserName0.DefaultValue);
      if (this.DataSource.PasswordSpecified)
      {
        string formattedValue = this.DataSource.Format(Business.UsersTable.Password);
        this.Password.Text = formattedValue;
      }
      else
        this.Password.Text = Business.UsersTable.Password.Format(Business.UsersTable.Password.DefaultValue);
      if (this.DataSource.FirstNameSpecified)
      {
        string formattedValue = this.DataSource.Format(Business.UsersTable.FirstName);
        this.FirstName.Text = formattedValue;
      }
      else
        this.FirstName.Text = Business.UsersTable.FirstName.Format(Business.UsersTable.FirstName.DefaultValue);
      if (this.DataSource.LastNameSpecified)
      {
        string formattedValue = this.DataSource.Format(Business.UsersTable.LastName);
        this.LastName.Text = formattedValue;
      }
      else
        this.LastName.Text = Business.UsersTable.LastName.Format(Business.UsersTable.LastName.DefaultValue);
      if (this.DataSource.EmailAddressSpecified)
      {
        string formattedValue = this.DataSource.Format(Business.UsersTable.EmailAddress);
        this.EmailAddress.Text = formattedValue;
      }
      else
        this.EmailAddress.Text = Business.UsersTable.EmailAddress.Format(Business.UsersTable.EmailAddress.DefaultValue);
      if (this.DataSource.RoleSpecified)
      {
        string formattedValue = this.DataSource.Format(Business.UsersTable.Role);
        this.Role.Text = formattedValue;
      }
      else
        this.Role.Text = Business.UsersTable.Role.Format(Business.UsersTable.Role.DefaultValue);
      if (this.DataSource.TaskIDSpecified)
      {
        string formattedValue = this.DataSource.Format(Business.UsersTable.TaskID);
        this.TaskID.Text = formattedValue;
      }
      else
        this.TaskID.Text = Business.UsersTable.TaskID.Format(Business.UsersTable.TaskID.DefaultValue);
      // A row counts as new unless its record exists in the database. Only then is its key kept in
      // ViewState for LoadData and Delete on later postbacks.
      this.IsNewRecord = true;
      if (this.DataSource.IsCreated)
      {
        this.IsNewRecord = false;
        // Load the Primary Key value in a ViewState variable.
        this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
        }
      }
  
      /// <summary>
      /// Saves the control with current data.
      /// </summary>
      /// <remarks>
      /// <p>
      /// To set fields in the current record, do any one of the following:
      /// <list type="number">
      ///    <item>
      ///         This method loads data into the DataSource and then calls
      ///         <see cref="GetUIData"/> method to set field values to UI controls.
      ///    </item>
      ///    <item>
      ///         Override the <see cref="GetUIData"/> method in UsersTableControlRow class and set 
      ///         field values directly to the controls. 
      ///     </item>
      /// </list>
      /// </p>
      /// <p>
      /// Once the fields are set, this method calls the Save() method of the Record.
      /// The Save() will perform validation and then call 
      /// <see cref="Validate()" /> method to perform validation.
      /// </p>
      /// <p>
      /// To perform custom validation, override the <see cref="Validate" /> method in
      /// UsersTableControlRow.
      /// </p>
      /// </remarks>
      public virtual void SaveData()
      {
        // The record is reloaded from the database before the checksum test, so the comparison is
        // against the current stored row, not the copy this control last displayed.
        this.LoadData();
        // Check if the record was modified by some other user
        if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value)
          throw new Exception(((BasePage)this.Page).GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));

        // Validate runs before GetUIData, so an override sees the raw control text, not the parsed
        // record values.
        this.Validate();
        this.GetUIData();
        if (this.DataSource.IsAnyValueChanged)
        {
          // Save happens only when parsing changed some value. The parent table is flagged so it
          // reloads and rebinds.
          this.DataSource.Save();
          ((UsersTableControl)MiscUtils.GetParentControlObject(this, "UsersTableControl")).DataChanged = true;
          ((UsersTableControl)MiscUtils.GetParentControlObject(this, "UsersTableControl")).ResetData = true;
        }
        // The row flags are set even when nothing changed, so PreRender always reloads and rebinds
        // this row after a save.
        this.DataChanged = true;
        this.ResetData = true;
        // Clearing CheckSum lets the rebind in PreRender capture the checksum of the row as just
        // saved. Otherwise the next save would compare against the old value and fail.
        this.CheckSum = "";
      }

      // Update data Source
      public virtual void GetUIData()
      { 
                
        this.DataSource.Parse(this.RegistrationDate.Text, Business.UsersTable.RegistrationDate);
    
        this.DataSource.Parse(this.UserName1.Text, Business.UsersTable.UserName0);
    
        // A blank box in password mode leaves the stored password unchanged, because browsers do
        // not post a password field's value back. The value is parsed only when the trimmed text
        // differs from the current formatted value.
        if (!(this.Password.TextMode == TextBoxMode.Password && this.Password.Text.Trim() == ""))
        { 
          string currentPassword = this.DataSource.Format(Business.UsersTable.Password);
          if (this.Password.Text.Trim() != currentPassword)
          {
            this.DataSource.Parse(this.Password.Text, Business.UsersTable.Password);
          }
        }
      
        this.DataSource.Parse(this.FirstName.Text, Business.UsersTable.FirstName);
    
        this.DataSource.Parse(this.LastName.Text, Business.UsersTable.LastName);
    
        this.DataSource.Parse(this.EmailAddress.Text, Business.UsersTable.EmailAddress);
    
        this.DataSource.Parse(this.Role.Text, Business.UsersTable.Role);
    
        this.DataSource.Parse(this.TaskID.Text, Business.UsersTable.TaskID);
      
      }
    
      // To customize, override this method in UsersTableControlRow.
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
        // A new record has no stored row and no RecordUniqueId, so there is nothing to delete.
        if (this.IsNewRecord) return;
          
        // RecordUniqueId is the key XML written by DataBind once the record exists.
        KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
        UsersTable.DeleteRecord(pk);
        ((UsersTableControl)(MiscUtils.GetParentControlObject(this, "UsersTableControl"))).DataChanged = true;
        ((UsersTableControl)(MiscUtils.GetParentControlObject(this, "UsersTableControl"))).ResetData = true;
      }

      private void Control_PreRender(object sender, System.EventArgs e)
      {
        try
        {
        
          DbUtils.StartTransaction();

          // After an error the controls are not rebound, so the values the user entered stay on
          // screen instead of being replaced from the database.
          if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || 
                                             this.DataChanged || 
                                             this.ResetData))
          {
            this.LoadData();
            this.DataBind();
          }
        }
        catch (Exception ex)
        {
          // Any failure while loading or binding is shown as a browser alert and does not reach
          // the page.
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
        string isNewRecord = (string)ViewState["IsNewRecord"];
        if (isNewRecord != null && isNewRecord.Length > 0)
          this.IsNewRecord = Boolean.Parse(isNewRecord);
        String checkSum = (String)ViewState["CheckSum"];
        
        // An empty checksum is not restored, so CheckSum stays null and SaveData skips the
        // concurrency test for this request.
        if (checkSum != null && checkSum.Length > 0)
          this.CheckSum = checkSum;
      }

      protected override object SaveViewState()
      {
        // IsNewRecord is stored as "True" or "False", which Boolean.Parse reads back in
        // LoadViewState.
        ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
        ViewState["CheckSum"] = this.CheckSum;
        
        return (base.SaveViewState());
      }

      // Event handler for Button/LinkButton/ImageButton Button
      public virtual void UsersRowViewButton_Click(object sender, ImageClickEventArgs args)
      {

        string url = "../Users/ShowUsersPage.aspx?Users={PK}";
        bool __shouldProcessRedirectUrl = true;
        try
        {
          DbUtils.StartTransaction();
          
          // The row replaces the {PK} placeholder with this record's key, then the page applies
          // its own substitutions.
          url = this.ModifyRedirectUrl(url, "", false);
          url = this.Page.ModifyRedirectUrl(url, "", false);

          this.Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {        
          this.Page.RollBackTransaction(sender);
          __shouldProcessRedirectUrl = false;
          this.Page.ErrorOnPage = true;

          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
          DbUtils.EndTransaction();
        }
      
        // The redirect sits outside the try block. Response.Redirect ends the response by throwing
        // ThreadAbortException, which the catch would otherwise take as a failure and roll back.
        if (__shouldProcessRedirectUrl)
        {
          this.Page.ShouldSaveControlsToSession = true;
          this.Page.Response.Redirect(url);
        }
    
      }
    
      // Event handler for Button/LinkButton/ImageButton Button
      public virtual void UsersRowEditButton_Click(object sender, ImageClickEventArgs args)
      {

        string url = "../Users/EditUsersPage.aspx?Users={PK}";
        bool __shouldProcessRedirectUrl = true;
        try
        {
          DbUtils.StartTransaction();
          
          url = this.ModifyRedirectUrl(url, "", false);
          url = this.Page.ModifyRedirectUrl(url, "", false);

          this.Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {        
          this.Page.RollBackTransaction(sender);
          __shouldProcessRedirectUrl = false;
          this.Page.ErrorOnPage = true;

          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
          DbUtils.EndTransaction();
        }
      
        if (__shouldProcessRedirectUrl)
        {
          this.Page.ShouldSaveControlsToSession = true;
          this.Page.Response.Redirect(url);
        }
    
      }
    
      // Event handler for Button/LinkButton/ImageButton Button
      public virtual void UsersRowDeleteButton_Click(object sender, ImageClickEventArgs args)
      {
        try
        {
          DbUtils.StartTransaction();
          
          // On a page refresh the request is a resubmission, so the row is not queued for deletion
          // a second time.
          if (!this.Page.IsPageRefresh)
          {
            
            UsersTableControl parentCtl = (UsersTableControl)MiscUtils.GetParentControlObject(this, "UsersTableControl");
            if (parentCtl != null)
            {
              // The database row is not deleted here. Saved rows are only recorded on the parent,
              // and new rows have no key, so they are just hidden. If the parent is not found,
              // nothing happens.
              if (!this.IsNewRecord)
                parentCtl.AddToDeletedRecordIds((UsersTableControlRow)this);
              this.Visible = false;
            }
          }

          this.Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {
          this.Page.RollBackTransaction(sender);
          this.Page.ErrorOnPage = true;
          
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
          DbUtils.EndTransaction();
        }
        
      }
    
      // Properties

      
      public virtual bool IsNewRecord {
        get {
          return this._IsNewRecord;
        }
        set {
          this._IsNewRecord = value;
        }
      }
      /// <summary>
      /// A row is treated as new until DataBind or LoadViewState says otherwise.
      /// </summary>
      private bool _IsNewRecord = true;
      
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

      public String RecordUniqueId
      {
        get {
          // The key lives in ViewState, so it survives postbacks. DataSource is a plain field and
          // is null at the start of each request until LoadData or a setter fills it.
          return (string)this.ViewState["BaseUsersTableControlRow_Rec"];
        }
        set {
          this.ViewState["BaseUsersTableControlRow_Rec"] = value;
        }
      }
      
      public UsersRecord DataSource
      {
        get {
          return (UsersRecord)this._DataSource;
        }
        set {
          this._DataSource = value;
        }
      }
      private UsersRecord _DataSource = null;

      
      public virtual string CheckSum
      {
        get {
          return this._checkSum;
        }
        set {
          this._checkSum = value;
        }
      }
      private string _checkSum = null;
      
      public virtual int TotalPages
      {
        get {
          return this._TotalPages ;
        }
        set {
          this._TotalPages = value;
        }
      }
      private int _TotalPages = 0;

      public virtual int PageIndex
      {
        get {
          return this._PageIndex ;
        }
        set {
          this._PageIndex = value;
        }
      }
      private int _PageIndex = 0 ;
      
      public virtual bool DisplayLastPage
      {
        get {
          return this._DisplayLastPage ;
        }
        set {
          this._DisplayLastPage = value;
        }
      }
      private bool _DisplayLastPage = true;
      // 
      // Web controls

      
      // Controls that allow setting of validation messages from
      // code-behind logic.

      
      public System.Web.UI.WebControls.ImageButton UsersRowViewButton
      {
        get {
          // The control is found by ID on every access, so the ID in the markup must match this
          // string exactly.
          return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "UsersRowViewButton");
        }
      }

      public System.Web.UI.WebControls.ImageButton UsersRowEditButton
      {
        get {
          return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "UsersRowEditButton");
        }
      }

      public System.Web.UI.WebControls.ImageButton UsersRowDeleteButton
      {
        get {
          return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "UsersRowDeleteButton");
        }
      }

      public System.Web.UI.WebControls.CheckBox UsersRecordRowSelection
      {
        get {
          return (System.Web.UI.WebControls.CheckBox)MiscUtils.FindControlRecursively(this, "UsersRecordRowSelection");
        }
      }

      public System.Web.UI.WebControls.TextBox RegistrationDate
      {
        get {
          return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "RegistrationDate");
        }
      }

      public System.Web.UI.WebControls.TextBox UserName1
      {
        get {
          return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "UserName1");
        }
      }

      public System.Web.UI.WebControls.TextBox Password
      {
        get {
          return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "Password");
        }
      }

      public System.Web.UI.WebControls.TextBox FirstName
      {
        get {
          return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "FirstName");
        }
      }

      public System.Web.UI.WebControls.TextBox LastName
      {
        get {
          return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "LastName");
        }
      }

      public System.Web.UI.WebControls.TextBox EmailAddress
      {
        get {
          return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "EmailAddress");
        }
      }

      public System.Web.UI.WebControls.TextBox Role
      {
        get {
          return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "Role");
        }
      }

      public System.Web.UI.WebControls.TextBox TaskID
      {
        get {
          return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "TaskID");
        }
      }
    
        
      public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
      {
        UsersRecord rec = null;
        
        try
        {
          // A failure to get the record is ignored here. It only matters below, when the URL holds
          // placeholders that need a record.
          rec = this.GetRecord();
        }
        catch (Exception)
        {
        }
        
        if (rec == null && url.IndexOf("{") >= 0)
          // If there is no record and the url contains {}, then do not do Bind.
          // The Bind would lead to an error. No record could mean that there are no records in the table
          // so we will not replace the URL parameters.
          throw new Exception(this.Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));

        // A URL without "{" passes through even when rec is null.
        return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
      }

      
      public UsersRecord GetRecord() {
        
        // The in-memory record is preferred. The database is read by key only when no DataSource
        // is set, and with neither available the call throws.
        if (this.DataSource != null) 
          return this.DataSource;
              
        if (this.RecordUniqueId != null)
          return UsersTable.GetRecord(this.RecordUniqueId, true);
                
        throw new Exception(this.Page.GetResourceValue("Err:RetrieveRec", "velnelio"));
      }
      
      public BaseApplicationPage Page
      {
        // Hides the base Page with a cast, so the page-level members used above need no cast at
        // each call.
        get { return ((BaseApplicationPage)base.Page); }
      }
  }

  
}
