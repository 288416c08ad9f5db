/*
 * A web-form row control that shows one test-results record inside an editable table and carries
 * it across postbacks. LoadData fetches the record named by the view-state key RecordUniqueId, or
 * makes a fresh record when there is none. DataBind copies the TestResult field into a text box
 * and captures a checksum. SaveData reloads the record, compares checksums, parses the text box
 * back and saves. PreRender reloads and rebinds when the page was refreshed or a flag marks the
 * data as changed, and the row buttons either queue the row for deletion in its parent table or
 * redirect to the record's edit or view page.
 */
#region "Imports"

using System;
using System.ComponentModel;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using velnelio;
using velnelio.Business;
using velnelio.Data;

#endregion

namespace velnelio.UI.Controls.EditTestResultsTablePage
{
#region "Class BaseTestResultsTableControlRow"

/// <summary>
/// IsNewRecord and CheckSum survive postbacks through SaveViewState and LoadViewState, and
/// RecordUniqueId lives in ViewState directly, but DataSource is held only in a field, so it must
/// be rebuilt by LoadData on each request before use.
/// </summary>
public class BaseTestResultsTableControlRow : BaseApplicationRecordControl
{
        //Page Events:
        //DataBinding



#region "Constructor"

  public BaseTestResultsTableControlRow()
  {
    // Init wires the button handlers before postback events are raised, Load adds the client-side
    // confirm, and PreRender runs after any click handler has set its flags.
    this.Init += new EventHandler(Control_Init);
    this.Load += new EventHandler(Control_Load);
    this.PreRender += new EventHandler(Control_PreRender);
  }

#endregion

#region "Event Handlers"

  /// <summary>
  /// Attaching here, during Init, lets the click events raised later in the postback reach these
  /// handlers.
  /// </summary>
  protected virtual void Control_Init(object sender, System.EventArgs e)
  {
    // Wire up the click handlers of the row buttons
    this.TestResultsRowDeleteButton.Click += 
        new System.Web.UI.ImageClickEventHandler(this.TestResultsRowDeleteButton_Click);
    this.TestResultsRowEditButton.Click += 
        new System.Web.UI.ImageClickEventHandler(this.TestResultsRowEditButton_Click);
    this.TestResultsRowViewButton.Click += 
        new System.Web.UI.ImageClickEventHandler(this.TestResultsRowViewButton_Click);
  }

  /// <summary>
  /// Returning false from the browser confirm cancels the image button's submit, so no postback and
  /// no delete happen when the user declines.
  /// </summary>
  protected virtual void Control_Load(System.Object sender, System.EventArgs e)
  {
    // Show confirmation message on Click
    this.TestResultsRowDeleteButton.Attributes.Add("onClick", 
        "return (confirm('" + Page.GetResourceValue("DeleteRecordConfirm", "velnelio") + "'));");
  }

  /// <summary>
  /// A null or empty id gives a new unsaved record, so a following DataBind leaves IsNewRecord true
  /// and stores no key.
  /// </summary>
  public virtual void LoadData() {
    if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0) {
      this.DataSource = BaseTestResultsTable.GetRecord(this.RecordUniqueId, true);
      return;
    }
    this.DataSource = new TestResultsRecord();
  }

  public override void DataBind() {
    base.DataBind();

    // Make sure that the DataSource is initialized.
    if (this.DataSource == null) {
      return;
    }

    if (this.DataSource.GetCheckSumValue() != null) {
      // The checksum is taken only when none is held, so the value from the first bind, restored
      // from view state on later postbacks, stays the baseline that SaveData compares against.
      if (this.CheckSum == null || this.CheckSum.Trim().Length == 0) {
        this.CheckSum = this.DataSource.GetCheckSumValue().Value;
      }
    }

      // A field with no value shows the column's formatted default instead of a blank.
      if (this.DataSource.TestResultSpecified) {
        
        string formattedValue = this.DataSource.Format(BaseTestResultsTable.TestResult);
        this.TestResult.Text = formattedValue;
      }
      else{
        this.TestResult.Text = BaseTestResultsTable.TestResult.Format(BaseTestResultsTable.TestResult.DefaultValue);
      }
      // For a created record its key is kept as an XML string so later requests can refetch it
      // through LoadData or GetRecord.
      this.IsNewRecord = true;
      if (this.DataSource.IsCreated) {
        this.IsNewRecord = false;
          this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
      }

  }

  /// <summary>
  /// Order matters: reload current data, check for concurrent edits, validate, read the UI, then
  /// save. Example: the row bound with checksum A, another user saves so the stored checksum
  /// becomes B; A differs from B, so a localized error is thrown before any input is read. A null
  /// CheckSum skips the check.
  /// </summary>
  public virtual void SaveData()
  {
    this.LoadData();

    if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value) {
		throw new Exception(this.Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
	}

    this.Validate();
    this.GetUIData();
    // The record is saved and the parent table flagged only when a value really changed.
    if(this.DataSource.IsAnyValueChanged) {

      this.DataSource.Save();
      ((TestResultsTableControl)MiscUtils.GetParentControlObject(this, "TestResultsTableControl")).DataChanged = true;
      ((TestResultsTableControl)MiscUtils.GetParentControlObject(this, "TestResultsTableControl")).ResetData = true;
    }
    
    // These flags make PreRender reload and rebind, and clearing CheckSum lets that DataBind
    // capture the checksum of the newly saved record.
    this.DataChanged = true;
    this.ResetData = true;
    this.CheckSum = "";
  }

  public virtual void GetUIData()
  {
      this.DataSource.Parse(this.TestResult.Text, BaseTestResultsTable.TestResult);
  }

  public virtual WhereClause CreateWhereClause()
  {
    return null;
  }

  public virtual void Validate()
  {
  }

  /// <summary>
  /// A new record has no stored key and nothing in the database, so it is skipped; otherwise the
  /// key is rebuilt from its XML form and the parent table is flagged to reload.
  /// </summary>
  public virtual void Delete()
  {
    if (this.IsNewRecord) {
      return;
    }
    KeyValue pkValue = KeyValue.XmlToKey(this.RecordUniqueId);

    velnelio.Business.BaseTestResultsTable.DeleteRecord(pkValue);

      ((TestResultsTableControl)MiscUtils.GetParentControlObject(this, "TestResultsTableControl")).DataChanged = true;
      ((TestResultsTableControl)MiscUtils.GetParentControlObject(this, "TestResultsTableControl")).ResetData = true;
  }

  /// <summary>
  /// The reload runs inside a transaction that the finally block always ends, including on the
  /// early return. When the page has an error the row is not rebound, so the user's input stays on
  /// screen; exceptions become a JavaScript alert.
  /// </summary>
  private void Control_PreRender(System.Object sender, System.EventArgs e)
  {
    try {
      DbUtils.StartTransaction();

      if (this.Page.ErrorOnPage) {
        return;
      }

      // Reloading here, after click handlers have run, makes the row show the stored data rather
      // than stale input.
      if (Page.IsPageRefresh || this.DataChanged || this.ResetData) {

        // This re-loads the data in the DataSource, in case it
        // was changed.
        this.LoadData();
        this.DataBind();
      }

    }
    catch(Exception ex) {
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally {
      DbUtils.EndTransaction();
    }
  }

#endregion

#region "Properties"

    /// <summary>
    /// Starts true and turns false only when DataBind sees a created record.
    /// </summary>
    private bool _IsNewRecord = true;
  public virtual bool IsNewRecord {
    get {
      return this._IsNewRecord;
    }
    set {
      this._IsNewRecord = value;
    }
  }

    private bool _DataChanged = false;
  public virtual bool DataChanged {
    get {
      return this._DataChanged;
    }
    set {
      this._DataChanged = value;
    }
  }

    private bool _ResetData = false;
  public virtual bool ResetData {
    get {
      return this._ResetData;
    }
    set {
      this._ResetData = value;
    }
  }

  /// <summary>
  /// Stored straight in ViewState, so it survives postbacks without help from SaveViewState.
  /// </summary>
  public string RecordUniqueId {
    get {
      return (string)this.ViewState["BaseTestResultsTableControlRow_Rec"];
    }
    set {
      this.ViewState["BaseTestResultsTableControlRow_Rec"] = value;
    }
  }

  /// <summary>
  /// An empty or missing stored value leaves the property at its field default; a CheckSum saved as
  /// the empty string after SaveData is therefore not applied.
  /// </summary>
  protected override void LoadViewState(object savedState) {
    base.LoadViewState(savedState);
    string isNewRecord = (string)this.ViewState["IsNewRecord"];
    if (isNewRecord != null && isNewRecord.Length > 0) {
      this.IsNewRecord  = Boolean.Parse(isNewRecord);
    }
    string detailRecKeyCollection = (string)this.ViewState["CheckSum"];
    if (detailRecKeyCollection != null && detailRecKeyCollection.Length > 0) {
      this.CheckSum = detailRecKeyCollection;
    }
  }

  /// <summary>
  /// Written before base.SaveViewState is called so that both values are part of the saved state.
  /// </summary>
  protected override object SaveViewState() {
    this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
    this.ViewState["CheckSum"] = this.CheckSum;
    return base.SaveViewState();
  }


    private velnelio.Business.TestResultsRecord _DataSource = null;
  public velnelio.Business.TestResultsRecord DataSource {
    get {
      return this._DataSource;
    }
    set {
      this._DataSource = value;
    }
  }

    private string _checkSum = null;
  public virtual string CheckSum {
    get {
      return this._checkSum;
    }
    set {
      this._checkSum = value;
    }
  }
  public virtual int TotalPages {
    get {
      return this._TotalPages;
    }
    set {
      this._TotalPages = value;
    }
  }
    private int _TotalPages = 1;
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

    #region "Helper Properties"
    
  /// <summary>
  /// Each helper searches the control tree by ID on every access rather than caching the control.
  /// </summary>
  public System.Web.UI.WebControls.TextBox TestResult {
    get {
      return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "TestResult");
    }
  }

  public System.Web.UI.WebControls.CheckBox TestResultsRecordRowSelection {
    get {
      return (CheckBox)MiscUtils.FindControlRecursively(this, "TestResultsRecordRowSelection");
    }
  }

  public System.Web.UI.WebControls.ImageButton TestResultsRowDeleteButton {
    get {
      return (ImageButton)MiscUtils.FindControlRecursively(this, "TestResultsRowDeleteButton");
    }
  }

  public System.Web.UI.WebControls.ImageButton TestResultsRowEditButton {
    get {
      return (ImageButton)MiscUtils.FindControlRecursively(this, "TestResultsRowEditButton");
    }
  }

  public System.Web.UI.WebControls.ImageButton TestResultsRowViewButton {
    get {
      return (ImageButton)MiscUtils.FindControlRecursively(this, "TestResultsRowViewButton");
    }
  }

    #endregion

    #region "Methods"

    /// <summary>
    /// Failures fetching the record are swallowed; a missing record is an error only when the URL
    /// has a placeholder to fill. Example: the edit URL contains "{PK}", so with no record a
    /// localized error is thrown, while a URL without "{" is passed on with a null record.
    /// </summary>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt) {
      TestResultsRecord rec = null;
      try {
        
        rec = this.GetRecord();
      }
      catch (Exception) { }
      
      if (rec == null && url.IndexOf("{") >= 0) {
        // Localization.
        throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));
      }

      return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
    }

    /// <summary>
    /// Prefers the loaded DataSource, falls back to fetching by RecordUniqueId, and throws a
    /// localized error when neither exists.
    /// </summary>
    public TestResultsRecord GetRecord() {

      if (this.DataSource != null) {
        return this.DataSource;
      }

      if (this.RecordUniqueId != null) {
        return BaseTestResultsTable.GetRecord(this.RecordUniqueId, true);
      }

      //Localization.
      throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "velnelio"));
    }

    /// <summary>
    /// Hides the base Page with a typed view, so page helpers such as resources and transactions
    /// are reachable.
    /// </summary>
    public new BaseApplicationPage Page {
      get {
        return ((BaseApplicationPage)base.Page);
      }
    }

      /// <summary>
      /// Nothing is deleted here: a saved row's id is handed to the parent table and the row is
      /// hidden, while a new row is only hidden. The IsPageRefresh check keeps a browser refresh
      /// from repeating this, and on error ErrorOnPage makes PreRender skip rebinding.
      /// </summary>
      public virtual void TestResultsRowDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
      {
        try {
          DbUtils.StartTransaction();

          if (!Page.IsPageRefresh) {
                    TestResultsTableControl parentRecordControl = 
                        (TestResultsTableControl)MiscUtils.GetParentControlObject(this, "TestResultsTableControl");
                    if (parentRecordControl != null) {
                        if (!this.IsNewRecord) {
                            parentRecordControl.AddToDeletedRecordIds((TestResultsTableControlRow)this);
                        }
                        this.Visible = false; 
                    }
          }
          Page.CommitTransaction(sender);
        }
        catch(Exception ex)
        {
          Page.RollBackTransaction(sender);
          Page.ErrorOnPage = true;

          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally {
          DbUtils.EndTransaction();
        }
      }

      /// <summary>
      /// The "{PK}" placeholder is filled first by this row, then by the page. The redirect happens
      /// only after the finally block has ended the transaction, and ShouldSaveControlsToSession is
      /// set just before it.
      /// </summary>
      public virtual void TestResultsRowEditButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
      {
        // Get the edit page for this record and
        // display it in this same window.
        
        String url = "../TestResults/EditTestResultsPage.aspx?TestResults={PK}";
        bool okayToRedirect = true;
        string vseid = null;

            string parmValues = "";

        try {
          DbUtils.StartTransaction();

          url = this.ModifyRedirectUrl(url, parmValues, false);
          url = Page.ModifyRedirectUrl(url, parmValues, false);

            Page.CommitTransaction(sender);
        
        }
        catch(Exception ex)
        {
          Page.RollBackTransaction(sender);
          okayToRedirect = false;

          Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally {
          DbUtils.EndTransaction();
        }

        if (okayToRedirect == true) {
          Page.ShouldSaveControlsToSession = true;
          this.Page.Response.Redirect(url);
        }
        else {
          if (vseid != null && okayToRedirect == false) {

            Page.ShouldSaveControlsToSession = true;
            Page.CloseWindow(true);
          }
        }
      }

      /// <summary>
      /// Works like the edit handler but targets the record's view page.
      /// </summary>
      public virtual void TestResultsRowViewButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
      {
        // Get the view page for this record and
        // display it in this same window.
        
        String url = "../TestResults/ShowTestResultsPage.aspx?TestResults={PK}";
        bool okayToRedirect = true;
        string vseid = null;

            string parmValues = "";

        try {
          DbUtils.StartTransaction();

          url = this.ModifyRedirectUrl(url, parmValues, false);
          url = Page.ModifyRedirectUrl(url, parmValues, false);

            Page.CommitTransaction(sender);
        
        }
        catch(Exception ex)
        {
          Page.RollBackTransaction(sender);
          okayToRedirect = false;

          Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally {
          DbUtils.EndTransaction();
        }

        if (okayToRedirect == true) {
          Page.ShouldSaveControlsToSession = true;
          this.Page.Response.Redirect(url);
        }
        else {
          if (vseid != null && okayToRedirect == false) {

            Page.ShouldSaveControlsToSession = true;
            Page.CloseWindow(true);
          }
        }
      }
    #endregion
    }

#endregion

  
// Row control for the TestResultsTableControl on the EditTestResultsTablePage page.
public class TestResultsTableControlRow : BaseTestResultsTableControlRow
{
        /// <summary>
        /// All behavior comes from the base row class.
        /// </summary>
        public TestResultsTableControlRow()
        {
        }
}

}
