/*
 * Edits one task record as a row inside a TaskTableControl grid, binding the record's two dates,
 * description and assigned user to text boxes and a user drop-down. Between postbacks the row
 * keeps only its record key, its new-record flag and a checksum in view state; the TaskRecord
 * itself is reloaded from the database in PreRender whenever the page is refreshed or the
 * DataChanged or ResetData flag is set. SaveData reloads the stored record, rejects the save if
 * its checksum no longer matches the one captured at bind time, then parses the inputs into the
 * record and saves it. The row delete button hides the row and hands its key to the parent grid,
 * while View and Edit redirect to other pages with the row's key substituted into a {PK}
 * placeholder.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Globalization;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using Utils = BaseClasses.Utils;
using velnelio.UI;
using velnelio.Business;

namespace velnelio.UI.Controls.EditTaskTablePage
{
#region "BaseTaskTableControlRow Class"


/// <summary>
/// Row logic lives here so that the empty TaskTableControlRow subclass below can override any
/// virtual member.
/// </summary>
public class BaseTaskTableControlRow : BaseApplicationRecordControl
{
        /// <summary>
        /// Lifecycle handlers are attached in the constructor so they are in place before the
        /// framework raises Init.
        /// </summary>
        public BaseTaskTableControlRow()
  {
    this.Init += new EventHandler(Control_Init);
    this.Load += new EventHandler(Control_Load);
    this.PreRender += new EventHandler(Control_PreRender);
  }

        protected virtual void Control_Init(object sender, System.EventArgs e)
  {
    this.TaskRowViewButton.Click += new ImageClickEventHandler(this.TaskRowViewButton_Click);

    this.TaskRowEditButton.Click += new ImageClickEventHandler(this.TaskRowEditButton_Click);

    this.TaskRowDeleteButton.Click += new ImageClickEventHandler(this.TaskRowDeleteButton_Click);
    {
      // The RedirectUrl attribute gets the drop-down's UniqueID as Target and UserName as DFKA;
      // onClick then opens that URL in a 900x700 window and returns false, which stops the
      // browser's own postback for the click.
      AttributeCollection attrs = this.UserId1AddRecordLink.Attributes;
      attrs["RedirectUrl"] += "?Target=" + this.UserId1.UniqueID + "&DFKA=UserName";
      this.UserId1AddRecordLink.Attributes["onClick"] = "window.open('" + this.UserId1AddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
    }
    this.UserId1AddRecordLink.Click += new ImageClickEventHandler(this.UserId1AddRecordLink_Click);
    this.UserId1.SelectedIndexChanged += new EventHandler(this.UserId1_SelectedIndexChanged);
    
  }

        protected virtual void Control_Load(object sender, System.EventArgs e)
  {
    // When the user cancels the confirm dialog, the handler returns false, no postback happens and
    // TaskRowDeleteButton_Click never runs.
    this.TaskRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + (Page.GetResourceValue("DeleteRecordConfirm", "velnelio")) + "'));");
  }
  
  /// <summary>
  /// Starts as true and is recomputed on every DataBind from DataSource.IsCreated; it is also
  /// stored in view state so postbacks that skip binding keep it.
  /// </summary>
  public bool _IsNewRecord = true;
  public virtual bool IsNewRecord {
    get {
      return this._IsNewRecord;
    }
    set {
      this._IsNewRecord = value;
    }
  }
  
  /// <summary>
  /// Setting either this or ResetData makes PreRender reload and rebind the row.
  /// </summary>
  public bool _DataChanged = false;
  public virtual bool DataChanged {
    get {
      return this._DataChanged;
    }
    set {
      this._DataChanged = value;
    }
  }

  public bool _ResetData = false;
  public virtual bool ResetData {
    get {
      return _ResetData;
    }
    set {
      _ResetData = value;
    }
  }

  /// <summary>
  /// Holds the record key as produced by GetID().ToXmlString(); null or empty means the row has no
  /// stored record yet.
  /// </summary>
  public string RecordUniqueId {
    get {
      return (string)this.ViewState["BaseTaskTableControlRow_Rec"];
    }
    set {
      this.ViewState["BaseTaskTableControlRow_Rec"] = value;
    }
  }
  
  /// <summary>
  /// Not kept in view state, so it is null on a postback until LoadData runs or the parent assigns
  /// it.
  /// </summary>
  private TaskRecord _DataSource;
  public TaskRecord DataSource {
    get {
      return this._DataSource;
    }
    set {
      this._DataSource = value;
    }
  }

  private void Control_PreRender(object sender, System.EventArgs e)
  {
    try
    {
      DbUtils.StartTransaction();
      // Rebinding is skipped when the page has an error, so the values the user typed stay on
      // screen instead of being overwritten from the database.
      if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
        this.LoadData();
        this.DataBind();
      }
    }
    catch(Exception ex)
    {
      // Any failure during load or bind is shown as a client-side alert rather than failing the
      // page; the finally block still ends the transaction.
      Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE",ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  }

  /// <summary>
  /// A stored key yields the database record; otherwise a fresh, unsaved TaskRecord is created,
  /// which DataBind treats as new.
  /// </summary>
  public virtual void LoadData()
  {
    if ((this.RecordUniqueId != null) && (this.RecordUniqueId.Length > 0))
    {

      DataSource = BaseTaskTable.GetRecord(this.RecordUniqueId, true);
      return;
    }

    this.DataSource = new TaskRecord();

  }

  public override void DataBind()
  {
    base.DataBind();

    // Make sure that the DataSource is initialized.
    if (this.DataSource == null) {
      return;
    }

    // Set runtime properties associated with the control
    if (this.DataSource.GetCheckSumValue() != null) {
      // The checksum is captured only while empty, so the value from the first bind survives later
      // rebinds and SaveData can compare it with the current stored row.
      if ((this.CheckSum == null) || (this.CheckSum.Trim().Length == 0)) {
        this.CheckSum = this.DataSource.GetCheckSumValue().Value;
      }
    }

    // The culture's short date pattern is passed to the client scripts with single quotes removed,
    // since it sits inside a single-quoted JavaScript string, and lower-cased; for example
    // "M/d/yyyy" becomes "m/d/yyyy".
    this.StartedDate.Attributes.Add("onfocus", "toggleEnableDisableDateFormatter(this, '" + CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + "');");
    this.StartedDate.Attributes.Add("onblur", "presubmitDateValidation(this, '" + CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + "');");
    if (this.DataSource.StartedDateSpecified) {
      string formattedValue = this.DataSource.Format(BaseTaskTable.StartedDate);
      this.StartedDate.Text = formattedValue;
    }
    else {
      // A field that is not specified on the record shows the column's default value, formatted
      // the same way as a stored value.
      this.StartedDate.Text = BaseTaskTable.StartedDate.Format(BaseTaskTable.StartedDate.DefaultValue);
    }
    if (this.DataSource.TaskDscriptionSpecified) {
      string formattedValue = this.DataSource.Format(BaseTaskTable.TaskDscription);
      this.TaskDscription.Text = formattedValue;
    }
    else {
      this.TaskDscription.Text = BaseTaskTable.TaskDscription.Format(BaseTaskTable.TaskDscription.DefaultValue);
    }

    this.ExpectedEndDate.Attributes.Add("onfocus", "toggleEnableDisableDateFormatter(this, '" + CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + "');");
    this.ExpectedEndDate.Attributes.Add("onblur", "presubmitDateValidation(this, '" + CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + "');");
    if (this.DataSource.ExpectedEndDateSpecified) {
      string formattedValue = this.DataSource.Format(BaseTaskTable.ExpectedEndDate);
      this.ExpectedEndDate.Text = formattedValue;
    }
    else {
      this.ExpectedEndDate.Text = BaseTaskTable.ExpectedEndDate.Format(BaseTaskTable.ExpectedEndDate.DefaultValue);
    }
    
    // The user list shows at most 100 users; an existing record with no user gets no preselected
    // entry, while a new record preselects the column default.
    if (this.DataSource.UserId0Specified) {
      this.PopulateUserId1DropDownList(this.DataSource.UserId0.ToString(), 100);
    } else {
      if (! this.DataSource.IsCreated) {
        this.PopulateUserId1DropDownList(BaseTaskTable.UserId0.DefaultValue, 100);
      } else {
        this.PopulateUserId1DropDownList(null, 100);
      }
    }
    
    this.IsNewRecord = true;
    if ((this.DataSource.IsCreated)) {
      this.IsNewRecord = false;
      // Only created records get a key, so RecordUniqueId stays empty for an unsaved row.
      this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
    }  
  }

  public virtual void SaveData()
  {
    // Reloading first makes the checksum comparison below run against the row as it is stored now,
    // not as it was when the page was rendered.
    this.LoadData();

    // Check if the record has been updated in the database
    if (this.DataSource.GetCheckSumValue() != null &&
      this.CheckSum != null &&
      CheckSum != this.DataSource.GetCheckSumValue().Value) {
      // For example, if the checksum captured at bind was A and another user's save changed the
      // stored value to B, the save stops here; a null checksum on either side skips the check.
      throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
    }
  
    this.Validate();
    this.GetUIData();
    if (this.DataSource.IsAnyValueChanged) {
      // Save runs only when parsing changed some value, but the flags and checksum below are reset
      // in every case.
      this.DataSource.Save();
      ((TaskTableControl)MiscUtils.GetParentControlObject(this, "TaskTableControl")).DataChanged = true;
      ((TaskTableControl)MiscUtils.GetParentControlObject(this, "TaskTableControl")).ResetData = true;
    }
    this.DataChanged = true;
    this.ResetData = true;
    // Clearing the checksum lets the next DataBind capture the checksum of the newly saved row.
    this.CheckSum = String.Empty;
  }

  public virtual void GetUIData()
  {
    this.DataSource.Parse(StartedDate.Text, BaseTaskTable.StartedDate);
    this.DataSource.Parse(TaskDscription.Text, BaseTaskTable.TaskDscription);
    this.DataSource.Parse(ExpectedEndDate.Text, BaseTaskTable.ExpectedEndDate);
    // The user is read from the posted request value rather than the control's SelectedValue.
    this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.UserId1), BaseTaskTable.UserId0);
  }
  
  public virtual WhereClause CreateWhereClause()
  {
    return null;
  }

  /// <summary>
  /// Hook with no checks here; because it runs before GetUIData, an override that throws stops the
  /// save before the record is touched.
  /// </summary>
  public virtual void Validate()
  {
  }

  public virtual void Delete()
  {  
    // A new row has no key and nothing stored, so there is nothing to delete.
    if (this.IsNewRecord) return;
    KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
    // Deletes immediately using the key rebuilt from its XML form, then flags the parent grid to
    // reload.
    BaseTaskTable.DeleteRecord(pk);
    ((TaskTableControl)MiscUtils.GetParentControlObject(this, "TaskTableControl")).DataChanged = true;
    ((TaskTableControl)MiscUtils.GetParentControlObject(this, "TaskTableControl")).ResetData = true;
  }
  
  /// <summary>
  /// Prefers the record already loaded; otherwise it fetches by key, and it throws when neither is
  /// available.
  /// </summary>
  public TaskRecord GetRecord()
  {

    if (DataSource != null) {
      return DataSource;
    }
    if (this.RecordUniqueId != null) {
      return BaseTaskTable.GetRecord(this.RecordUniqueId, true);
    }
    throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "velnelio"));
  }
  
  public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
  {
    TaskRecord rec = null;
    try
    {
      rec = this.GetRecord();
    }
    catch {}
    // A "{" means the URL has a placeholder such as {PK} that needs values from the record, so a
    // null record cannot be used.
    if ((rec == null) && (url.IndexOf("{") >= 0)) {
      // The record cannot be found, you may be trying to redirect to
      // the details view or edit record page, in which the primary key
      // is in the query string, but the record has a user access filter
      // and the user is trying to access a record he/she does not own
      throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));
    }

    return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);

  }
  
  public BaseApplicationPage Page {
    get {
      // The cast throws InvalidCastException if the row is hosted on a page not derived from
      // BaseApplicationPage.
      return ((BaseApplicationPage)base.Page);
    }
  }

  /// <summary>
  /// Each access to these control properties searches the row's control tree again; store the
  /// result in a local when it is used many times.
  /// </summary>
  public ImageButton TaskRowViewButton {
    get {
      return ((ImageButton)(MiscUtils.FindControlRecursively(this, "TaskRowViewButton")));
    }
  }

  public ImageButton TaskRowEditButton {
    get {
      return ((ImageButton)(MiscUtils.FindControlRecursively(this, "TaskRowEditButton")));
    }
  }

  public ImageButton TaskRowDeleteButton {
    get {
      return ((ImageButton)(MiscUtils.FindControlRecursively(this, "TaskRowDeleteButton")));
    }
  }

  public CheckBox TaskRecordRowSelection {
    get {
      return ((CheckBox)(MiscUtils.FindControlRecursively(this, "TaskRecordRowSelection")));
    }
  }
  
  public TextBox StartedDate {
    get {
      return ((TextBox)(MiscUtils.FindControlRecursively(this, "StartedDate")));
    }
  }
  
  public TextBox TaskDscription {
    get {
      return ((TextBox)(MiscUtils.FindControlRecursively(this, "TaskDscription")));
    }
  }
  
  public TextBox ExpectedEndDate {
    get {
      return ((TextBox)(MiscUtils.FindControlRecursively(this, "ExpectedEndDate")));
    }
  }
  
  public DropDownList UserId1 {
    get {
      return ((DropDownList)(MiscUtils.FindControlRecursively(this, "UserId1")));
    }
  }

  public ImageButton UserId1AddRecordLink {
    get {
      return ((ImageButton)(MiscUtils.FindControlRecursively(this, "UserId1AddRecordLink")));
    }
  }
  /// <summary>
  /// An empty clause places no filter on the users; only maxItems limits the list.
  /// </summary>
  public virtual WhereClause CreateWhereClause_UserId1DropDownList()
  {
    WhereClause wc;
    wc = new WhereClause();
    return wc;
  }
  protected virtual void PopulateUserId1DropDownList(string selectedValue, int maxItems)
  {

    // Setup the WHERE clause.
    WhereClause wc = this.CreateWhereClause_UserId1DropDownList();

    // Users are sorted by name ascending and read from offset 0, so only the first maxItems names
    // appear.
    OrderBy orderBy = new OrderBy(false, true);
    orderBy.Add(velnelio.Business.BaseUsersTable.UserName0, OrderByItem.OrderDir.Asc);

    this.UserId1.Items.Clear();
    foreach (UsersRecord itemValue in velnelio.Business.BaseUsersTable.GetRecords(wc,orderBy, 0, maxItems)) {
      // Create the item and add to the list.
      string cvalue = null;
      string fvalue = null;
      // A user whose id is not specified becomes an item with null text and value.
      if (itemValue.UserId0Specified) {
        cvalue = itemValue.UserId0.ToString();
        fvalue =  itemValue.Format(velnelio.Business.BaseUsersTable.UserName0);
      }

      ListItem item = new ListItem(fvalue, cvalue);
      this.UserId1.Items.Add(item);
    }

    // Setup the selected item.
    if (selectedValue != null &&
        selectedValue.Length > 0 &&
        !MiscUtils.SetSelectedValue(this.UserId1, selectedValue) &&
        !MiscUtils.SetSelectedValue(this.UserId1, BaseTaskTable.UserId0.Format(selectedValue))) {
      // The selected value is tried raw, then formatted; if neither matches, for example a user
      // who sorts after the first 100, it is inserted at the top as the selected item.
      string fvalue = BaseTaskTable.UserId0.Format(selectedValue);
      ListItem item = new ListItem(fvalue, selectedValue);
      item.Selected = true;
      this.UserId1.Items.Insert(0, item);
    }
    // The "please select" entry is always inserted last at index 0, so it sits above any inserted
    // selection item.
    this.UserId1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));

  }
  
    
  public virtual void TaskRowViewButton_Click(object sender, ImageClickEventArgs args)
  {
    // ModifyRedirectUrl replaces {PK} with this row's record key, and the page-level call applies
    // any further page changes.
    string url = "../Task/ShowTaskPage.aspx?Task={PK}";
    bool actionPerformedSuccessfully = true;
    
    string clientScript = null;
    
    try
    {
      DbUtils.StartTransaction();

      url = this.ModifyRedirectUrl(url, "", false);
      url = this.Page.ModifyRedirectUrl(url, "", false);

      // Commit and rollback are passed the sender, so the page decides what they do for this
      // button.
      this.Page.CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      this.Page.RollBackTransaction(sender);
      actionPerformedSuccessfully = false;
      this.Page.ErrorOnPage = true;
      
      Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
    if (actionPerformedSuccessfully)
    {
      this.Page.ShouldSaveControlsToSession = true;
      // Response.Redirect ends the request by aborting the thread; calling it after the finally
      // block keeps that abort out of the catch that would treat it as an error.
      this.Page.Response.Redirect(url);
    }
    else
    {
      if (clientScript != null && !actionPerformedSuccessfully)
      {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
      }
    }
  }

  public virtual void TaskRowEditButton_Click(object sender, ImageClickEventArgs args)
  {
    // Same flow as the View button, but it redirects to the edit page for this row's record.
    string url = "../Task/EditTaskPage.aspx?Task={PK}";
    bool actionPerformedSuccessfully = true;
    
    string clientScript = null;
    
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
      actionPerformedSuccessfully = false;
      this.Page.ErrorOnPage = true;
      
      Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
    if (actionPerformedSuccessfully)
    {
      this.Page.ShouldSaveControlsToSession = true;
      this.Page.Response.Redirect(url);
    }
    else
    {
      if (clientScript != null && !actionPerformedSuccessfully)
      {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
      }
    }
  }

  public virtual void TaskRowDeleteButton_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
      DbUtils.StartTransaction();

      // Skipped on a page refresh so that repeating a posted delete does not queue the row again.
      if (!this.Page.IsPageRefresh) {
        TaskTableControl parentControl = (TaskTableControl) MiscUtils.GetParentControlObject(this, "TaskTableControl");
        if (parentControl != null) {
          if (!this.IsNewRecord) {
            // Only rows with a stored record are queued; the cast requires the row's runtime type
            // to be TaskTableControlRow.
            parentControl.AddToDeletedRecordIds((TaskTableControlRow)this);
          }

          // Setting the Visiblity to false will cause the row to not be saved.
          this.Visible = false;
        }
      }

      this.Page.CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      this.Page.RollBackTransaction(sender);
      this.Page.ErrorOnPage=true;
      
      Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
    
  }
  
  public virtual void UserId1AddRecordLink_Click(object sender, ImageClickEventArgs args)
  {
    // The URL has no placeholder, so this redirect does not depend on the row having a record.
    string url = "../Users/AddUsersPage.aspx";
    bool actionPerformedSuccessfully = true;
    
    string clientScript = null;
    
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
      actionPerformedSuccessfully = false;
      this.Page.ErrorOnPage = true;
      
      Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
    if (actionPerformedSuccessfully)
    {
      this.Page.ShouldSaveControlsToSession = true;
      this.Page.Response.Redirect(url);
    }
    else
    {
      if (clientScript != null && !actionPerformedSuccessfully)
      {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
      }
    }
  }

    protected virtual void UserId1_SelectedIndexChanged(object sender, EventArgs args)
  {

        // Setup the selected item.
    string selectedValue = MiscUtils.GetValueSelectedPageRequest( this.UserId1 );
    if (selectedValue != null &&
        selectedValue.Length > 0 &&
        !MiscUtils.SetSelectedValue(this.UserId1, selectedValue) &&
        !MiscUtils.SetSelectedValue(this.UserId1, BaseTaskTable.UserId0.Format(selectedValue))) {
      string fvalue = BaseTaskTable.UserId0.Format(selectedValue);
      ListItem item = new ListItem(fvalue, selectedValue);
      item.Selected = true;
      this.UserId1.Items.Insert(0, item);
    }
  
  }
  
  
  // Load view state function

  protected override void LoadViewState(object savedState)
  {
    base.LoadViewState(savedState);
    string isNewRecord = (string)this.ViewState["IsNewRecord"];
    // Empty or missing entries leave the defaults, IsNewRecord true and CheckSum empty; the stored
    // text is "True" or "False" from bool.ToString.
    if ((isNewRecord != null) && (isNewRecord.Length > 0))
    {
      this.IsNewRecord = Boolean.Parse(isNewRecord);
    }

    // Load check sum value
    string chksm = (string)this.ViewState["CheckSum"];
    if ((chksm != null) && (chksm.Length > 0))
    {
      this.CheckSum = chksm;
    }
  }

  // Save view state

  protected override object SaveViewState()
  {
    // Written before base.SaveViewState so that both values are included in the state it returns.
    this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();

    // Save check sum value
    this.ViewState["CheckSum"] = this.CheckSum;
    return base.SaveViewState();
  }
  /// <summary>
  /// TotalPages, PageIndex and DisplayLastPage are plain fields not kept in view state, so they
  /// revert to their defaults on every request.
  /// </summary>
  protected int _TotalPages = 0;
  public virtual int TotalPages {
    get {
      return _TotalPages;
    }
    set {
      _TotalPages = value;
    }
  }
  protected int _PageIndex = 0;
  public virtual int PageIndex {
    get {
      return _PageIndex;
    }
    set {
      _PageIndex = value;
    }
  }
  protected bool _DisplayLastPage = false;
  
  public virtual bool DisplayLastPage {
    get { 
      return _DisplayLastPage;
    }
    set {
      _DisplayLastPage = value;
    }
  }

  /// <summary>
  /// Holds the checksum captured at bind time; SaveViewState carries it across postbacks and
  /// SaveData compares it with the stored row.
  /// </summary>
  private string _checkSum = "";
  
  public virtual string CheckSum {
    get {
      return _checkSum;
    }
    set {
      _checkSum = value;
    }
  
  }
}
  
#endregion
  
  
#region "TaskTableControlRow Class"


/// <summary>
/// Type used for the rows at runtime; the delete handler casts to it, so overrides of the base
/// members belong here.
/// </summary>
public class TaskTableControlRow : BaseTaskTableControlRow
{
}
  
    
#endregion

}
