/*
 * Shows one test result record in a record control whose text box is guarded by a maximum-length
 * validator. The record is loaded from the database inside a transaction on the first request. The
 * constructor calls Initialize, which hooks Page_Load. Page_Load checks roles, sets the validation
 * summary header and calls LoadData, which delegates to LoadData_Base. A postback whose event
 * target is ChildWindowPostBack reloads the record control and rebinds the page instead. Two
 * static page methods serve client script with an encoded field value or an image tag. Errors in
 * either load path are shown as a script alert.
 */
#region "Imports"

using System;
using System.Web;
using System.Web.UI;
using System.Web.Profile;
using System.ComponentModel;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Security;
using ASP;
using Microsoft.VisualBasic;
using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Client;
using BaseClasses.Data;
using BaseClasses.Web.UI;
using BaseClasses.Web.UI.WebControls;
using velnelio;
using velnelio.UI.Controls.SearchEditTestResultsPage;
using Sample.Web.UI.Compatibility;
using velnelio.Business;
using velnelio.Data;

#endregion

#region "Page Class"

namespace velnelio.UI

{
  #region "Section 1: Class Declaration"

  
  ///<summary>
  /// Represent the SearchEditTestResultsPage page.
  /// </summary>
  public class SearchEditTestResultsPage: BaseApplicationPage
  {
 
    #region "Section 2: Auto-Generated Web Form Designer Declarations"
    
    #region "Global Declarations"
      
      
        
    /// 
    /// Control PageTitle.
    /// 
      protected global::System.Web.UI.WebControls.Literal PageTitle;
      
      
      /// 
      /// Control Head1.
      /// 
      protected System.Web.UI.HtmlControls.HtmlHead Head1;
      
      
      /// 
      /// Control ScrollCoordinates.
      /// 
      protected global::BaseClasses.Web.UI.WebControls.ScrollCoordinates ScrollCoordinates;
      
      
      /// 
      /// Control PageSettings.
      /// 
      protected global::BaseClasses.Web.UI.WebControls.BasePageSettings PageSettings;
      
      
      /// 
      /// Control scriptManager1.
      /// 
      protected global::System.Web.UI.ScriptManager scriptManager1;
      
      
      /// 
      /// Control PageHeader.
      /// 
      protected global::velnelio.UI.Header PageHeader;
      
      
      /// 
      /// Control MenuV.
      /// 
      protected global::velnelio.UI.Menu MenuV;
      
      
      /// 
      /// Control TestResultsRecordControlUpdateProgress.
      /// 
      protected global::System.Web.UI.UpdateProgress TestResultsRecordControlUpdateProgress;
      
      
      /// 
      /// Control TestResultsTitle.
      /// 
      protected global::System.Web.UI.WebControls.Literal TestResultsTitle;
      
      
      /// 
      /// Control TestResultLabel1.
      /// 
      protected global::System.Web.UI.WebControls.Literal TestResultLabel1;
      
      
      /// 
      /// Control TestResult.
      /// 
      protected global::System.Web.UI.WebControls.TextBox TestResult;
      
      
      /// 
      /// Control TestResultTextBoxMaxLengthValidator.
      /// 
      protected global::BaseClasses.Web.UI.WebControls.TextBoxMaxLengthValidator TestResultTextBoxMaxLengthValidator;
      
      
      /// 
      /// Control TestResultsRecordControlPanel.
      /// 
      protected global::System.Web.UI.WebControls.Panel TestResultsRecordControlPanel;
      
      
      /// 
      /// Control TestResultsRecordControl.
      /// 
      protected global::velnelio.UI.Controls.SearchEditTestResultsPage.TestResultsRecordControl TestResultsRecordControl;
      
      
      /// 
      /// Control TestResultsRecordControlUpdatePanel.
      /// 
      protected global::System.Web.UI.UpdatePanel TestResultsRecordControlUpdatePanel;
      
      
      /// 
      /// Control PageFooter.
      /// 
      protected global::velnelio.UI.Footer PageFooter;
      
      
      /// 
      /// Control ValidationSummary1.
      /// 
      protected global::Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
      
      
      /// 
      /// Control Form1.
      /// 
      protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
      
      
      /// 
      /// Control Body1.
      /// 
      protected global::System.Web.UI.HtmlControls.HtmlGenericControl Body1;
      
  
      /// <summary>
      /// Casts the request's profile to DefaultProfile; any other profile type makes the cast throw
      /// InvalidCastException.
      /// </summary>
      protected DefaultProfile Profile
      {
          get
          {
              return ((DefaultProfile)(this.Context.Profile));
          }
      }
      
      /// <summary>
      /// Casts Context.ApplicationInstance to this application's global_asax class.
      /// </summary>
      protected global_asax ApplicationInstance
      {
          get
          {
              return ((global_asax)(this.Context.ApplicationInstance));
          }
      }
      
    #endregion

    #endregion

    #region "Class Constructor"

    /// <summary>
    /// Wiring handlers here puts them in place before the lifecycle raises Init and Load.
    /// </summary>
    public SearchEditTestResultsPage()
    {
      Initialize();
    }
      
    #endregion
  
    #region "Page_Load Event"
    
    protected virtual void Page_Load(object sender, System.EventArgs e)
    {
      // Kept ahead of both branches so the role check precedes every database access in this
      // method.
      Authorize(this.GetAuthorizedRoles());
      
      // First request: set the header and load. Postback: reload only when a child window asks for
      // it.
      if (!this.IsPostBack)
      {
        // Initialize validation summary resources for client script
        ((System.Web.UI.WebControls.ValidationSummary) this.ValidationSummary1).HeaderText = this.GetResourceValue("ValidationSummaryHeaderText", "velnelio");
        // The only first-request load; LoadData_Base itself skips all work on postbacks.
        LoadData();
        
      }
      else
      {
        // ASP.NET stores the ID of the control that raised the postback in the __EVENTTARGET form
        // field; ChildWindowPostBack is a literal name, not a control on this page.
        string eventSourceId = this.Request["__EVENTTARGET"];
        if (eventSourceId == "ChildWindowPostBack")
        {
          try
          {
            // The finally block always ends this transaction, after both a successful reload and a
            // failed one.
            DbUtils.StartTransaction();
            
            // Refresh the dataset on all the controls on this page with any
            // changes that might have happened in another window
            this.TestResultsRecordControl.LoadData();
            // The record control loads before DataBind so that binding sees the refreshed data.
            this.DataBind();
          }
          catch (Exception ex)
          {
            // ex.Message is shown to the user as a JavaScript alert, and the request carries on
            // rendering.
            MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
          }
          finally
          {
            DbUtils.EndTransaction();
          }
        }
      }
    }

    #endregion

    #region "Page_InitializeEventHandlers Event"
    
    protected virtual void Page_InitializeEventHandlers(object sender, EventArgs e)
    {}

    #endregion

    #region "Methods Called by ClientScript"
    /// <summary>
    /// WebMethod turns this public static method into an ASP.NET AJAX page method callable from
    /// client script; it only forwards to the _Base version.
    /// </summary>
    [System.Web.Services.WebMethod()]
    public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
      return GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }
    /// <summary>
    /// Image-field page method; forwards to GetImage_Base.
    /// </summary>
    [System.Web.Services.WebMethod()]
    public static object[] GetImage(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
      return GetImage_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }
    #endregion

    #region "BasePage_PreRender Event"
    
    protected override void BasePage_PreRender(object sender, System.EventArgs e)
    {

      // This call to the base control's method registers it for client script.
      // Do not remove this call or the control will not work correctly.
      base.RegisterClientScript();
    }

    #endregion

    #region "Getting a dataset based on search criteria"
  
    
    public void LoadData()
    {
      LoadData_Base();
    }
    #endregion
  
    #region "Methods exposed to markup"
    #endregion


    #region "Utility Functions"

    #region "GetRecordFieldValue"

    /// <summary>
    /// Static page methods skip the page lifecycle and so Page_Load's Authorize, hence the explicit
    /// AuthorizePageMethod call before the record's column value is read and HTML-encoded.
    /// </summary>
    public static object[] GetRecordFieldValue_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
      AuthorizePageMethod();
      string value = NetUtils.EncodeStringForHtmlDisplay(MiscUtils.GetFieldData(tableName, recordID,columnName));
      // Order matters to readers of the array: index 3 holds the width and index 4 the height,
      // swapped relative to the parameters.
      return new object[] {title, value, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
    }
    #endregion
    #region "GetImage"

    /// <summary>
    /// Returns markup only; the image bytes come later, when the browser requests the export page.
    /// </summary>
    public static object[] GetImage_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
      // For table T, column Photo and record 7 this yields
      // ../Shared/ExportFieldValue.aspx?Table=T&Field=Photo&Record=7.
      string url = "../Shared/" + "ExportFieldValue.aspx?Table=" + tableName + "&Field=" + columnName + "&Record=" + recordID;
      // Attribute-encoding rewrites each & as &amp; so the URL is valid inside the quoted src
      // value.
      string value = "<IMG src =\"" + HttpUtility.HtmlAttributeEncode(url) + "\"" + "/>";
      // Slot 1 carries the IMG markup instead of a field value; the other slots match
      // GetRecordFieldValue_Base.
      return new object[] {title, value, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
    }
    #endregion

    ///<summary>
    /// This function retrieves data from the database and loads it into the user interface.
    /// </summary>
    public void LoadData_Base()
    {
      // StartTransaction and EndTransaction are each guarded by the same IsPostBack test, so they
      // run as a pair on a first request and neither runs on a postback.
      try
      {
        // Open the connection
        if (!IsPostBack)
        {
          DbUtils.StartTransaction();
          
          // Loads the record control's data; the page-wide DataBind that follows binds it and all
          // other controls.
          this.TestResultsRecordControl.LoadData();
        this.DataBind();
        }
      }
      catch (Exception ex)
      {
        // The failure surfaces as a browser alert; the finally block still closes the transaction.
        MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
      }
      finally
      {
        if (!IsPostBack)
          DbUtils.EndTransaction();
      }
    }

    #endregion

    #region "Private Methods"
    /// <summary>
    /// Init is hooked to Page_InitializeEventHandlers, which is empty on this page, and Load to
    /// Page_Load.
    /// </summary>
    private void Initialize()
    {
      // To ensure that this function is always called irrespective of
      // whether any event is generated or not, it is always added as
      // a handler to the Init event.
      this.Init += new System.EventHandler(this.Page_InitializeEventHandlers);
      // Page_Load is virtual, so a subclass override receives the Load event through this
      // subscription.
      this.Load += new System.EventHandler(this.Page_Load);
    }

    #endregion
  }
  #endregion

}
#endregion
