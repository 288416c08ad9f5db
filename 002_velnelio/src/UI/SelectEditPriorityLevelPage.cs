/*
 * Code-behind for a page that shows one priority-level record in a record control inside a panel,
 * with a required-field validator and a max-length validator on the text box. The constructor
 * hooks Init and Load, and Init wires no handlers. Page_Load authorizes the user. On the first
 * request it sets the validation header and loads the record inside a DbUtils transaction. On a
 * "ChildWindowPostBack" postback it reloads the record control. PreRender is overridden to
 * register only the base client script. Two static page methods build six-element arrays for a
 * field-text or image pop-up.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Web.UI.WebControls;
using velnelio.Business;
using velnelio.Data;
using velnelio.UI.Controls;
using BaseClasses.Utils;

namespace velnelio.UI
{
#region SelectEditPriorityLevelPage
/// <summary>
/// Represents the Select Edit Priority Level page.
/// </summary>
public class SelectEditPriorityLevelPage
    : BaseApplicationPage, System.Web.SessionState.IRequiresSessionState
{
        /// <summary>
        /// Protected control fields whose names match control IDs in the markup, so ASP.NET binds
        /// them to those controls when the page is built.
        /// </summary>
        protected System.Web.UI.WebControls.Literal PageTitle;
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected BaseClasses.Web.UI.WebControls.ScrollCoordinates ScrollCoordinates;
        protected BaseClasses.Web.UI.WebControls.BasePageSettings PageSettings;
        protected System.Web.UI.ScriptManager scriptManager1;
        protected Header PageHeader;
        protected Menu MenuV;
        protected System.Web.UI.UpdateProgress PriorityLevelRecordControlUpdateProgress;
        protected System.Web.UI.WebControls.Literal PriorityLevelTitle;
        protected System.Web.UI.WebControls.Literal PriorityLevelLabel1;
        protected System.Web.UI.WebControls.TextBox PriorityLevel;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator PriorityLevelRequiredFieldValidator;
        protected BaseClasses.Web.UI.WebControls.TextBoxMaxLengthValidator PriorityLevelTextBoxMaxLengthValidator;
        protected System.Web.UI.WebControls.Panel PriorityLevelRecordControlPanel;
        /// <summary>
        /// Record control that loads the priority-level record on the first request and again after
        /// a child-window postback.
        /// </summary>
        protected velnelio.UI.Controls.SelectEditPriorityLevelPage.PriorityLevelRecordControl PriorityLevelRecordControl;
        protected System.Web.UI.UpdatePanel PriorityLevelRecordControlUpdatePanel;
        protected Footer PageFooter;
        protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;

        /// <summary>
        /// Initialize
        /// </summary>
        public SelectEditPriorityLevelPage()
    {
      // Hooks are added in the constructor so they are in place before the page raises Init and
      // Load.
      this.Initialize();
    }

    /// <summary>
    /// Load Data for the Select Edit Priority Level page.
    /// </summary>
    public void LoadData() {
        // LoadData_Base does nothing on postbacks, so only the first request loads here.
        this.LoadData_Base();
    }
    
#region Web Methods
    /// <summary>
    /// Page method that client script can call directly. The array is built by
    /// GetRecordFieldValue_Base.
    /// </summary>
    [System.Web.Services.WebMethod()]
    public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        return GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }

#endregion

#region Web Methods
    /// <summary>
    /// Page method returning an img tag for a pop-up, built by GetImage_Base.
    /// </summary>
    [System.Web.Services.WebMethod()]
    public static object[] GetImage(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        return GetImage_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }

#endregion
  
    /// <summary>
    /// Replaces the base PreRender handler. The body calls only base.RegisterClientScript, not
    /// base.BasePage_PreRender.
    /// </summary>
    protected override void BasePage_PreRender(Object sender, EventArgs e)
    {
      base.RegisterClientScript();
    }

  private void Initialize()
  {
    // Init is raised before Load, so anything added in Page_InitializeEventHandlers is ready
    // before postback events fire.
    this.Init += new System.EventHandler(Page_InitializeEventHandlers);
    this.Load += new System.EventHandler(Page_Load);
  }

  // To customize, override this method in SelectEditPriorityLevelPage.cs.
  protected virtual void Page_InitializeEventHandlers(object sender, EventArgs e) {

  }

  // To customize, override this method in SelectEditPriorityLevelPage.cs.
  protected virtual void Page_Load(object sender, EventArgs e) 
  {
    // Authorize the user / Restrict access to the page.
    Authorize(this.GetAuthorizedRoles());

    if (!Page.IsPostBack) {
      // The header text comes from the resource key "ValidationSummaryHeaderText" in the
      // "velnelio" resource set, and is set only on the first request.
      this.ValidationSummary1.HeaderText = this.GetResourceValue("ValidationSummaryHeaderText", "velnelio");
      this.LoadData();    
    } 

    // Execute code configured to run after a Child Window pop-up has posted back.
    else if (this.Request["__EVENTTARGET"] == "ChildWindowPostBack") {
        
        // Reloads the record after a child pop-up posts back. Errors become a JavaScript alert,
        // and EndTransaction in finally closes the transaction either way.
        try {
            DbUtils.StartTransaction();

          this.PriorityLevelRecordControl.LoadData();
          this.DataBind();
          
        } 
        catch (Exception ex) {
            BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
        }
        finally {
            DbUtils.EndTransaction();
        }
    }
  }

  /// <summary>
  /// Authorizes the call, reads one column of one record, HTML-encodes it, and returns { title,
  /// value, persist, width, height, scrollbar }. Width comes before height, the reverse of the
  /// parameter order: height 300 and width 500 give { ..., 500, 300, scrollbar }.
  /// </summary>
  public static object[] GetRecordFieldValue_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
  {
      AuthorizePageMethod();
      string value = NetUtils.EncodeStringForHtmlDisplay(MiscUtils.GetFieldData(tableName, recordID, columnName));
      object[] result = { title, value, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
      return result;
  }

  public static object[] GetImage_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
  {
      // No database read here. The img tag points at the shared export page, with table, field and
      // record URL-encoded into its query string, so a space becomes "+".
      string imageUrl = @"<IMG src =""../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.UrlEncode(tableName) + "&Field=" + HttpUtility.UrlEncode(columnName) + "&Record=" + HttpUtility.UrlEncode(recordID) + @"""/>";
      object[] result = { title, imageUrl, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar };
      return result;
  }

  /// <summary>
  /// Loads only on the first request. StartTransaction and EndTransaction share the same IsPostBack
  /// check, so they always pair. Errors become an alert and the page still renders.
  /// </summary>
  public void LoadData_Base() 
  {
    try {
      if (!this.IsPostBack) {
        DbUtils.StartTransaction();
        this.PriorityLevelRecordControl.LoadData();
        this.DataBind();
      }
    } catch (Exception ex) {
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
    } finally {
      if (!this.IsPostBack) {
        DbUtils.EndTransaction();
      }
    }
  }

  /// <summary>
  /// Gets the page's strongly-typed Profile object.
  /// </summary>
  protected new System.Web.Profile.DefaultProfile Profile
  {
    get
    {
     // Explicit cast of the context profile; if the profile is of another type, reading this
     // throws InvalidCastException.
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
      // Explicit cast of the running application instance to the site's global_asax type.
      return (ASP.global_asax)this.Context.ApplicationInstance;
    }
  }
}
#endregion // SelectEditPriorityLevelPage class

} // velnelio.UI
