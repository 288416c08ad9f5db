/*
 * Shows one priority level record and offers two buttons. Edit redirects to the edit page for the
 * same record, and OK returns to the previous page or closes the window when a Target is given.
 * The constructor hooks Page_InitializeEventHandlers, which attaches the button click handlers,
 * and Page_Load, which authorizes and loads the record. Each public handler forwards to a _Base
 * method. Database work, whether loading the record or building the redirect URL, runs between
 * DbUtils.StartTransaction and DbUtils.EndTransaction. Two static page methods serve popup content
 * to client script.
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
using velnelio.UI.Controls.ShowPriorityLevelPage;
using Sample.Web.UI.Compatibility;
using velnelio.Business;
using velnelio.Data;

#endregion

#region "Page Class"

namespace velnelio.UI

{
  #region "Section 1: Class Declaration"

  
  ///<summary>
  /// Represent the ShowPriorityLevelPage page.
  /// </summary>
  public class ShowPriorityLevelPage: BaseApplicationPage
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
      /// Control PriorityLevelRecordControlUpdateProgress.
      /// 
      protected global::System.Web.UI.UpdateProgress PriorityLevelRecordControlUpdateProgress;
      
      
      /// 
      /// Control PriorityLevelTitle.
      /// 
      protected global::System.Web.UI.WebControls.Literal PriorityLevelTitle;
      
      
      /// 
      /// Control PriorityLevelDialogEditButton.
      /// 
      protected global::System.Web.UI.WebControls.ImageButton PriorityLevelDialogEditButton;
      
      
      /// 
      /// Control PriorityLevelLabel.
      /// 
      protected global::System.Web.UI.WebControls.Literal PriorityLevelLabel;
      
      
      /// 
      /// Control PriorityLevel.
      /// 
      protected global::System.Web.UI.WebControls.Literal PriorityLevel;
      
      
      /// 
      /// Control PriorityLevelRecordControl.
      /// 
      protected global::velnelio.UI.Controls.ShowPriorityLevelPage.PriorityLevelRecordControl PriorityLevelRecordControl;
      
      
      /// 
      /// Control PriorityLevelRecordControlUpdatePanel.
      /// 
      protected global::System.Web.UI.UpdatePanel PriorityLevelRecordControlUpdatePanel;
      
      
      /// 
      /// Control OKButton.
      /// 
      protected global::velnelio.UI.ThemeButton OKButton;
      
      
      /// 
      /// Control EditButton.
      /// 
      protected global::velnelio.UI.ThemeButton EditButton;
      
      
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
      /// Hides the base Profile with one typed as DefaultProfile, cast from the current context's
      /// profile.
      /// </summary>
      protected new DefaultProfile Profile
      {
          get
          {
              return ((DefaultProfile)(this.Context.Profile));
              
          }
      }
      
      /// <summary>
      /// Gives typed access to the running application object as global_asax, cast from the
      /// context.
      /// </summary>
      protected new global_asax ApplicationInstance
      {
          get
          {
              return ((global_asax)(this.Context.ApplicationInstance));
          }
      }
      
    #endregion

    #endregion

    #region "Class Constructor"

    public ShowPriorityLevelPage()
    {
      // Wires the Init and Load handlers before the page life cycle begins.
      Initialize();
    }
      
    #endregion
  
    #region "Page_Load Event"
    
    protected virtual void Page_Load(object sender, System.EventArgs e)
    {
      // Runs on every request, ahead of both the first-load path and the postback path.
      Authorize(this.GetAuthorizedRoles());
      
      if (!this.IsPostBack)
      {
        // Initialize validation summary resources for client script
        ((System.Web.UI.WebControls.ValidationSummary) this.ValidationSummary1).HeaderText = this.GetResourceValue("ValidationSummaryHeaderText", "velnelio");
        LoadData();
        
      }
      else
      {
        // Holds the id of the control or event that caused the postback. ChildWindowPostBack is
        // the only value acted on here.
        string eventSourceId = this.Request["__EVENTTARGET"];
        if (eventSourceId == "ChildWindowPostBack")
        {
          try
          {
            DbUtils.StartTransaction();
            
            // Refresh the dataset on all the controls on this page with any
            // changes that might have happened in another window
            this.PriorityLevelRecordControl.LoadData();
            // Rebinding after the reload pushes the fresh data into the page's bound expressions.
            this.DataBind();
          }
          catch (Exception ex)
          {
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
    {
      // Click handlers go on the inner Button of each ThemeButton. Without these lines, clicking
      // the buttons would not reach EditButton_Click or OKButton_Click.
      this.EditButton.Button.Click += new System.EventHandler(this.EditButton_Click);
      this.OKButton.Button.Click += new System.EventHandler(this.OKButton_Click);
    }

    #endregion

    #region "Methods Called by ClientScript"
    [System.Web.Services.WebMethod()]
    public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
      return GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }
    [System.Web.Services.WebMethod()]
    public static object[] GetImage(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
      return GetImage_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }
    #endregion

    #region "Getting a dataset based on search criteria"
  
    
    /// <summary>
    /// Public entry that forwards to LoadData_Base, where the loading logic lives.
    /// </summary>
    public void LoadData()
    {
      LoadData_Base();
    }
    public void OKButton_Click(object sender, System.EventArgs args)
    {
      OKButton_Click_Base(sender, args);
    }
    public void EditButton_Click(object sender, System.EventArgs args)
    {
      EditButton_Click_Base(sender, args);
    }
    #endregion
  
    #region "Methods exposed to markup"
    #endregion


    #region "Utility Functions"

    #region "GetRecordFieldValue"

    public static object[] GetRecordFieldValue_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
      // Page method authorization is checked before any field data is read.
      AuthorizePageMethod();
      // The field value is HTML-encoded so it is shown as text when the client places it in the
      // popup.
      string value = NetUtils.EncodeStringForHtmlDisplay(MiscUtils.GetFieldData(tableName, recordID,columnName));
      // Order matters to the client: title, value, persist, width, height, scroll bar. Width comes
      // before height even though the parameters list height first.
      return new object[] {title, value, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
    }
    #endregion
    #region "GetImage"

    public static object[] GetImage_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
      // The query values are joined without URL-encoding, and the whole URL is then HTML-attribute
      // encoded. For Table=T, Field=F, Record=1, each & in ?Table=T&Field=F&Record=1 is written as
      // &amp; inside src.
      string url = "../Shared/" + "ExportFieldValue.aspx?Table=" + tableName + "&Field=" + columnName + "&Record=" + recordID;
      string value = "<IMG src =\"" + HttpUtility.HtmlAttributeEncode(url) + "\"" + "/>";
      return new object[] {title, value, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
    }
    #endregion

    ///<summary>
    /// This function retrieves data from the database and loads it into the user interface.
    /// </summary>
    public void LoadData_Base()
    {
      try
      {
        // Open the connection
        if (!IsPostBack)
        {
          DbUtils.StartTransaction();
          
          this.PriorityLevelRecordControl.LoadData();
        this.DataBind();
        }
      }
      catch (Exception ex)
      {
        // Errors surface as a client alert and the page still renders.
        MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
      }
      finally
      {
        if (!IsPostBack)
          DbUtils.EndTransaction();
      }
    }
      
    #region "Event handling methods"
    ///<summary>
    /// This event handler performs following functions: Saves data, Navigates to a new page, If the PassDataOnURL property is set to true, then it also passes the record using the RowState object of navigation.
    /// </summary>
    public void EditButton_Click_Base(object sender, System.EventArgs args)
    {
      // Starts true; only the catch block clears it.
      bool shouldRedirect = true;
      // The template carries a {PK} token and is passed through ModifyRedirectUrl before use.
      string redirectUrl = "../PriorityLevel/EditPriorityLevelPage.aspx?PriorityLevel={PK}";

      string target = null; 

      try
      { 
        DbUtils.StartTransaction();
        // The URL is built inside a transaction. If this throws, the catch rolls back, cancels the
        // redirect and marks ErrorOnPage.
        redirectUrl = this.ModifyRedirectUrl(redirectUrl, "", false);
        CommitTransaction(sender);
      }
      catch (Exception ex)
      {
        RollBackTransaction(sender);
        shouldRedirect = false;
        this.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message); 
      }
      finally
      {
        // Ends the transaction on success and on failure alike.
        DbUtils.EndTransaction();
      }

      // The redirect comes after finally, so the transaction is ended first. This also keeps the
      // thread abort that Response.Redirect raises from being caught as a failure by the catch
      // above.
      if(shouldRedirect)
      {
        // Set just before leaving the page, on either exit path.
        ShouldSaveControlsToSession = true;
          this.Response.Redirect(redirectUrl);
      }
      else if(target != null)
      {
        ShouldSaveControlsToSession = true;
          this.CloseWindow(true);
      }
    }

    ///<summary>
    ///  This event handler performs following functions: Navigates to a new page, If the PassDataOnURL property is set to true, then it also passes the record using the RowState object of navigation.
    /// </summary>
    public void OKButton_Click_Base(object sender, System.EventArgs args)
    {
      bool shouldRedirect = true;
      string target = null; 

      try
      { 
        // A Target query value switches the button from navigating back to closing the window. For
        // example, ?Target=x gives target x, clears shouldRedirect and takes the CloseWindow
        // branch.
        target = this.Page.Request.QueryString["Target"];
    
        if(target != null)
        {
          shouldRedirect = false;
        }
      }
      catch (Exception ex)
      {
        // The only call that can throw is the query string read, so target is still null here and
        // neither branch below runs. The page re-renders with the alert.
        shouldRedirect = false;
        this.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message); 
      }
      if(shouldRedirect)
      {
        ShouldSaveControlsToSession = true;
        // With no Target and no error, the button navigates through RedirectBack.
        this.RedirectBack();
      }
      else if(target != null)
      {
        ShouldSaveControlsToSession = true;
          // Reached only when a Target was given and no error occurred.
          this.CloseWindow(true);
      }
    }
    #endregion
  

    #endregion

    #region "Private Methods"
    private void Initialize()
    {
      // To ensure that this function is always called irrespective of
      // whether any event is generated or not, it is always added as
      // a handler to the Init event. For details see
      // http://www.devx.com/vb2themax/Tip/19216
      this.Init += new System.EventHandler(this.Page_InitializeEventHandlers);
      this.Load += new System.EventHandler(this.Page_Load);
    }

    #endregion
    
  }
  #endregion

}
#endregion
