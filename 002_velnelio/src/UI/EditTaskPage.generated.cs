/*
 * Runs a single-record edit page for a task. A first request authorizes the user, then loads and
 * binds TaskRecordControl inside a transaction. A child-window postback reloads the control in its
 * own transaction. Save and Cancel handlers are attached at Init. Save stores the control's data,
 * commits and, when a Target is given, registers an add-button script with the saved ID and title.
 * Cancel only navigates. Each then redirects back, or closes its window when Target is in the
 * query string. Static web methods return a field value or image markup to client script.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Web.UI.WebControls;
using velnelio.Business;
using velnelio.UI.Controls;
using BaseClasses.Utils;

namespace velnelio.UI
{
#region EditTaskPage
public partial class EditTaskPage : System.Web.SessionState.IRequiresSessionState
{
  protected System.Web.UI.WebControls.Literal PageTitle;
  protected System.Web.UI.HtmlControls.HtmlHead Head1;
  protected BaseClasses.Web.UI.WebControls.ScrollCoordinates ScrollCoordinates;
  protected BaseClasses.Web.UI.WebControls.BasePageSettings PageSettings;
  protected System.Web.UI.ScriptManager scriptManager1;
  protected Header PageHeader;
  protected Menu MenuV;
  protected System.Web.UI.UpdateProgress TaskRecordControlUpdateProgress;
  /// <summary>
  /// The task edit control. The page loads it, saves it, and reads TaskID and column values from
  /// its DataSource.
  /// </summary>
  protected velnelio.UI.Controls.EditTaskPage.TaskRecordControl TaskRecordControl;
  protected System.Web.UI.UpdatePanel TaskRecordControlUpdatePanel;
  protected ThemeButton SaveButton;
  protected ThemeButton CancelButton;
  protected Footer PageFooter;
  protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
  protected System.Web.UI.HtmlControls.HtmlForm Form1;
  protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;

  /// <summary>
  /// Gets the page's strongly-typed Profile object.
  /// </summary>
  protected new System.Web.Profile.DefaultProfile Profile
  {
    get
    {
     // The cast to DefaultProfile throws InvalidCastException if the context's profile is a
     // different type.
     return (System.Web.Profile.DefaultProfile)this.Context.Profile;
    }
  }

  /// <summary>
  /// Gets the page's strongly-typed ApplicationInstance object.
  /// </summary>
  protected new ASP.global_asax ApplicationInstance
  {
    get
    {
      // A direct cast of the running application object, which throws if the object is not
      // ASP.global_asax.
      return (ASP.global_asax)this.Context.ApplicationInstance;
    }
  }

      /// <summary>
        /// Initialize
        /// </summary>
        public EditTaskPage()
    {
      // Handlers are attached during construction so they exist before Init and Load are raised.
      this.Initialize();
    }

    /// <summary>
    /// Load Data for the Edit Task page.
    /// </summary>
    public void LoadData() {
        this.LoadData_Base();
    }
    
#region Web Methods
    [System.Web.Services.WebMethod()]
    public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        // Static WebMethod: client script can call it without a postback or a page instance.
        return GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }

#endregion

#region Web Methods
    [System.Web.Services.WebMethod()]
    public static object[] GetImage(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        return GetImage_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }

#endregion
  
    /// <summary>
    /// Event handler for SaveButton.Click
    /// </summary>
    public void SaveButton_Click(object sender, System.EventArgs args) {
        this.SaveButton_Click_Base(sender, args);
    }
    
    /// <summary>
    /// Event handler for CancelButton.Click
    /// </summary>
    public void CancelButton_Click(object sender, System.EventArgs args) {
        this.CancelButton_Click_Base(sender, args);
    }

  private void Initialize()
  {
    // Button handlers are attached in the Init handler, which runs before postback events are
    // raised, so a click finds its handler in place.
    this.Init += new System.EventHandler(Page_InitializeEventHandlers);
    this.Load += new System.EventHandler(Page_Load);
  }

  // To customize, override this method in EditTaskPage.cs.
  protected virtual void Page_InitializeEventHandlers(object sender, EventArgs e) {
        // Handlers hook the inner Button of each ThemeButton.
        CancelButton.Button.Click += new System.EventHandler(CancelButton_Click);
        SaveButton.Button.Click += new System.EventHandler(SaveButton_Click);

  }

  // To customize, override this method in EditTaskPage.cs.
  protected virtual void Page_Load(object sender, EventArgs e) 
  {
    // Authorize the user / Restrict access to the page.
    Authorize(this.GetAuthorizedRoles());

    // Data is loaded only on the first request. Ordinary postbacks keep the user's posted values
    // instead of reloading from the database.
    if (!Page.IsPostBack) {
      this.ValidationSummary1.HeaderText = this.GetResourceValue("ValidationSummaryHeaderText", "velnelio");
      this.LoadData();    
    } 

    // Execute code configured to run after a Child Window pop-up has posted back.
    else if (this.Request["__EVENTTARGET"] == "ChildWindowPostBack") {
        
        try {
            // A separate transaction is needed here because LoadData_Base skips postbacks. The
            // finally block ends it whether or not loading succeeds.
            DbUtils.StartTransaction();

          this.TaskRecordControl.LoadData();
          this.DataBind();
          
        } 
        catch (Exception ex) {
            // A failure becomes a client-side alert instead of an error page.
            BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
        }
        finally {
            DbUtils.EndTransaction();
        }
    }
  }

  public static object[] GetRecordFieldValue_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
  {
      // Checks authorization first, since a static page method runs outside the normal Page_Load
      // check.
      AuthorizePageMethod();
      // The field content is encoded for HTML display before it is returned.
      string value = NetUtils.EncodeStringForHtmlDisplay(MiscUtils.GetFieldData(tableName, recordID, columnName));
      // The positions matter to the caller: width comes before height, the reverse of the
      // parameters. For example, height 200 and width 400 give index 3 = 400 and index 4 = 200.
      object[] result = { title, value, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
      return result;
  }

  public static object[] GetImage_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
  {
      // Returns an IMG tag whose src is ExportFieldValue.aspx, with table, field and record each
      // URL-encoded so they stay single query values.
      string imageUrl = @"<IMG src =""../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.UrlEncode(tableName) + "&Field=" + HttpUtility.UrlEncode(columnName) + "&Record=" + HttpUtility.UrlEncode(recordID) + @"""/>";
      object[] result = { title, imageUrl, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar };
      return result;
  }

  public void LoadData_Base() 
  {
    try {
      // The same !IsPostBack test guards both the start and the end of the transaction, keeping
      // them paired. Postbacks do nothing here.
      if (!this.IsPostBack) {
        DbUtils.StartTransaction();
        this.TaskRecordControl.LoadData();
        
        this.DataBind();
      }
    } catch (Exception ex) {
      // Load errors are shown as an alert keyed Page_Load_Error_Message.
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
    } finally {
      if (!this.IsPostBack) {
        DbUtils.EndTransaction();
      }
    }
  }

  public void CancelButton_Click_Base(object sender, System.EventArgs args)
  {
    // Without a Target the page redirects back.
    bool shouldRedirect = true;
    
    string target = null;
    try {
      // For example, "?Target=x" sets target to "x" and clears shouldRedirect, so the window is
      // closed below instead.
      target = Page.Request.QueryString["Target"];
      if (target != null) {
            shouldRedirect = false;
        }
    }
    catch (Exception ex){
      // An exception here leaves target null and shouldRedirect false. No navigation follows, and
      // the alert is shown.
      shouldRedirect = false;
      ErrorOnPage = true;
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
  }
    
    if (shouldRedirect)
    {
      // ShouldSaveControlsToSession is set on both exit paths before leaving.
      ShouldSaveControlsToSession = true;
      this.RedirectBack();
    } 
    else if (target != null) {
        if (!shouldRedirect) {
          ShouldSaveControlsToSession = true;
          CloseWindow(true);
        }
    }
  }
  
  public void SaveButton_Click_Base(object sender, System.EventArgs args)
  {
    // Navigation will occur by default
    bool shouldRedirect = true;
  
    string target = null;
    
    try {
      // The save and the commit run in one transaction, which finally always ends.
      DbUtils.StartTransaction();

        // A page refresh skips SaveData, but the commit and the navigation still run.
        if(!this.IsPageRefresh)
        {
          this.TaskRecordControl.SaveData();
        }
        // Committing before reading Target means the data is stored before any script is
        // registered or the window closes.
        this.CommitTransaction(sender);
        
        target = Page.Request.QueryString["Target"];
        if (target != null)
        {
          string selectedRecordID = null;
          string selectedRecordTitle = selectedRecordID;
          
          // DFKA gives the column name used for the returned title. GetByAnyName looks it up in
          // the task table's columns.
          string dataValueField = Page.Request.QueryString["DFKA"];
          if (this.TaskRecordControl != null && this.TaskRecordControl.DataSource != null)
          {
            // The selected ID is the saved record's TaskID as a string.
            selectedRecordID = this.TaskRecordControl.DataSource.TaskID.ToString();

            selectedRecordTitle = this.TaskRecordControl.DataSource.GetValue(this.TaskRecordControl.DataSource.TableAccess.TableDefinition.ColumnList.GetByAnyName(dataValueField)).ToString();
            if (selectedRecordTitle == null) { 
              selectedRecordTitle = selectedRecordID; 
            } 
            // Registers the add-button script with the target, ID and title.
            BaseClasses.Utils.MiscUtils.RegisterAddButtonScript(this, target, selectedRecordID, selectedRecordTitle);
          }
          // When a Target is present the page closes instead of redirecting, even if no script was
          // registered.
          shouldRedirect = false;
 
        }
    }
    catch (Exception ex) {
      // On any exception the transaction is rolled back, ErrorOnPage is set, the redirect is
      // cancelled and the message is shown as an alert.
      this.RollBackTransaction(sender);
      shouldRedirect = false;
      this.ErrorOnPage = true;

      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally {
      DbUtils.EndTransaction();
    }
    
    // Navigation runs only after EndTransaction in the finally block.
    if (shouldRedirect)
    {
        ShouldSaveControlsToSession = true;
      this.RedirectBack();
    } else if (target != null) {
      if (!shouldRedirect) {
          ShouldSaveControlsToSession = true;
        CloseWindow(true);
      }
    }  
  }
}
#endregion // EditTaskPage class

} // velnelio.UI
