/*
 * Shows one test-case record through TestCasesRecordControl and loads it inside a database
 * transaction. The load runs on the first request, and again when a child or popup window posts
 * back with the event target "ChildWindowPostBack". Each public method and web method forwards to
 * a matching _Base helper, which holds the logic. The constructor hooks up Init and Load: Init
 * attaches the button click handlers, and Load authorizes the user before loading anything. Two
 * static page methods return popup data as object arrays, and the Edit and OK buttons either
 * redirect or close the window.
 */
#region Using directives

using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.Web.Services;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Utils;

using velnelio;
using velnelio.Business;
using velnelio.Data;

using velnelio.UI;
using velnelio.UI.Controls.ShowTestCasesPage;

#endregion

namespace velnelio.UI
{
// Code behind class for the Showtestcases_page web page.

public class ShowTestCasesPage : BaseApplicationPage, System.Web.SessionState.IRequiresSessionState
{

  #region Protected Properties

  protected System.Web.UI.WebControls.Literal PageTitle;
  protected System.Web.UI.HtmlControls.HtmlHead Head1;
  protected BaseClasses.Web.UI.WebControls.ScrollCoordinates ScrollCoordinates;
  protected BaseClasses.Web.UI.WebControls.BasePageSettings PageSettings;
  protected System.Web.UI.ScriptManager scriptManager1;
  protected Header PageHeader;
  protected Menu MenuV;
  protected System.Web.UI.UpdateProgress TestCasesRecordControlUpdateProgress;
  protected System.Web.UI.WebControls.Literal TestCasesTitle;
  protected System.Web.UI.WebControls.ImageButton TestCasesDialogEditButton;
  protected System.Web.UI.WebControls.Literal taskIDLabel;
  protected System.Web.UI.WebControls.LinkButton taskID;
  protected System.Web.UI.WebControls.Literal TestCaseNameLabel;
  protected System.Web.UI.WebControls.Literal TestCaseName;
  protected System.Web.UI.WebControls.Literal RequirementsLabel;
  protected System.Web.UI.WebControls.Literal Requirements;
  protected System.Web.UI.WebControls.Literal PrerequisiteLabel;
  protected System.Web.UI.WebControls.Literal Prerequisite;
  protected System.Web.UI.WebControls.Literal ReprStepsLabel;
  protected System.Web.UI.WebControls.Literal ReprSteps;
  protected System.Web.UI.WebControls.Literal ExpectedResultLabel;
  protected System.Web.UI.WebControls.Literal ExpectedResult;
  protected System.Web.UI.WebControls.Literal TestResultLabel;
  protected System.Web.UI.WebControls.LinkButton TestResult;
  protected System.Web.UI.WebControls.Literal userIDLabel;
  protected System.Web.UI.WebControls.LinkButton UserId1;
  protected velnelio.UI.Controls.ShowTestCasesPage.TestCasesRecordControl TestCasesRecordControl;
  protected System.Web.UI.UpdatePanel TestCasesRecordControlUpdatePanel;
  protected ThemeButton OKButton;
  protected ThemeButton EditButton;
  protected velnelio.UI.Footer PageFooter;
  protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
  protected System.Web.UI.HtmlControls.HtmlForm Form1;
  protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;

  #endregion

  #region Public Properties
  
  /// <summary>
  /// Casts the current request's profile to DefaultProfile, so any other profile type throws an
  /// InvalidCastException here.
  /// </summary>
  protected DefaultProfile Profile
  {
    get
    {
      return ((DefaultProfile)HttpContext.Current.Profile);
    }
  }
    
  protected ASP.global_asax ApplicationInstance
  {
    get
    {
      return (ASP.global_asax)HttpContext.Current.ApplicationInstance;
    }
  }
  
  #endregion
  
  /// <summary>
  /// Hooks the Init and Load handlers from the constructor, so they are in place before the page
  /// lifecycle raises those events.
  /// </summary>
  public ShowTestCasesPage()
  {
    Initialize();
  }

  #region Public Methods

  public void LoadData()
  {
    this.LoadData_Base();
  }

  /// <summary>
  /// Static page method that client script can call without a page instance; the work is done in
  /// GetRecordFieldValue_Base.
  /// </summary>
  [System.Web.Services.WebMethod ()]
  public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, string title, bool persist, System.Int32 popupWindowHeight,System.Int32 popupWindowWidth, bool popupWindowScrollBar)
  {
    return GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight,popupWindowWidth, popupWindowScrollBar);
  }

  [System.Web.Services.WebMethod()]
  public static object[] GetImage(string tableName, string recordID, string columnName, string title, bool persist, System.Int32 popupWindowHeight,System.Int32 popupWindowWidth, bool popupWindowScrollBar)
  {
    return GetImage_Base(tableName, recordID, columnName, title, persist, popupWindowHeight,popupWindowWidth, popupWindowScrollBar);
  }

  public void OKButton_Click(object sender, System.EventArgs args)
  {
    this.OKButton_Click_Base(sender, args);
  }

  public void EditButton_Click(object sender, System.EventArgs args)
  {
    this.EditButton_Click_Base(sender, args);
  }

  #endregion

  #region Event Handlers

  private void Initialize()
  {
    // Setup the Page event handlers
    this.Init += new System.EventHandler(this.Page_InitializeEventHandlers);
    this.Load += new System.EventHandler(this.Page_Load);
  }
  
  /// <summary>
  /// Runs on every request, postbacks included, which ASP.NET needs in order to raise the click
  /// events; each ThemeButton exposes an inner Button, and the handler goes on that.
  /// </summary>
  protected virtual void Page_InitializeEventHandlers(object sender, System.EventArgs e)
  {
    // Setup the event handlers for each of the buttons on the page.
    this.EditButton.Button.Click += new System.EventHandler(this.EditButton_Click);
    this.OKButton.Button.Click += new System.EventHandler(this.OKButton_Click);
  }
  
  /// <summary>
  /// Authorize runs before any data is loaded, so a user without a permitted role never reaches the
  /// load below.
  /// </summary>
  protected virtual void Page_Load(object sender, System.EventArgs e)
  {
    // Authorize the user to view this page
    Authorize(this.GetAuthorizedRoles());
  
    // Only the first request sets the summary header and loads data; an ordinary postback loads
    // nothing in this handler.
    if (! IsPostBack)
    {
      // Setup the validation summary object
      ValidationSummary1.HeaderText = GetResourceValue("ValidationSummaryHeaderText", "velnelio");

      // Load data for each record and table UI control.
      // Ordering is important because child controls
      // get data from their parent UI controls.
    
      this.LoadData();
    }
    else
    {
      // Reload the data in the event of a
      // postback generated by a child/popup page
      
      if (Request["__EVENTTARGET"] == "ChildWindowPostBack")
      {
        // The finally block always closes the transaction opened here, even when the load fails;
        // the error is shown as a script alert and is not rethrown.
        try
        {
          BaseClasses.Utils.DbUtils.StartTransaction();
          this.TestCasesRecordControl.LoadData();
          this.DataBind();
        }
        catch (Exception ex)
        {
          BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
        }
        finally
        {
          BaseClasses.Utils.DbUtils.EndTransaction();
        }
      }
    }
  }

  #endregion
  
  #region "Helper Methods"

  /// <summary>
  /// Checks authorization, then HTML-encodes the field data; the returned array is title, value,
  /// persist, width, height, scrollbar, so width comes before height even though the parameters
  /// list height first.
  /// </summary>
  public static object[] GetRecordFieldValue_Base(string tableName, string recordID, string columnName, string title, bool persist, System.Int32 popupWindowHeight,System.Int32 popupWindowWidth, bool popupWindowScrollBar)
  {
      AuthorizePageMethod();
      string value = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(BaseClasses.Utils.MiscUtils.GetFieldData(tableName, recordID, columnName));
      return new object[] {title, value, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
  }

  /// <summary>
  /// Builds an IMG tag that points at ExportFieldValue.aspx and URL-encodes each query value, so a
  /// table name "Test Cases" becomes Table=Test+Cases; the returned array has the same layout as
  /// GetRecordFieldValue_Base.
  /// </summary>
  public static object[] GetImage_Base(string tableName, string recordID, string columnName, string title, bool persist, System.Int32 popupWindowHeight,System.Int32 popupWindowWidth, bool popupWindowScrollBar)
  {
      string value = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.UrlEncode(tableName) + "&Field=" + HttpUtility.UrlEncode(columnName) +"&Record=" + HttpUtility.UrlEncode(recordID) +"\"/>";         
      return new object[] {title, value, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
  }

  /// <summary>
  /// Both the start and the end of the transaction check IsPostBack, so EndTransaction runs only
  /// when a transaction was started; called on a postback, this method does nothing.
  /// </summary>
  public void LoadData_Base()
  {
    try
    {
      if (! IsPostBack)
      {
        BaseClasses.Utils.DbUtils.StartTransaction();
      
        this.TestCasesRecordControl.LoadData();
        this.DataBind();
      }
    }
    catch (Exception ex)
    {
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
    }
    finally
    {
        if (! IsPostBack)
        {
          BaseClasses.Utils.DbUtils.EndTransaction();
        }
    }
  }

  public void EditButton_Click_Base(object sender, System.EventArgs args)
  {
    // The URL keeps a {PK} token and passes through ModifyRedirectUrl before it is used.
    string url = "../TestCases/EditTestCasesPage.aspx?TestCases={PK}";
    bool shouldRedirect = true;
    string errorMessage = null;
    
    string target = errorMessage;

    try
    {
      // The transaction is committed inside the try; any exception rolls it back, cancels the
      // redirect and flags ErrorOnPage.
      BaseClasses.Utils.DbUtils.StartTransaction();
      
    url = this.ModifyRedirectUrl(url, "", false);
    CommitTransaction(sender);
      }
    catch (Exception ex)
    {
      RollBackTransaction(sender);
      shouldRedirect = false;
      this.ErrorOnPage = true;
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      BaseClasses.Utils.DbUtils.EndTransaction();
    }

    if(shouldRedirect)
    {
      // Controls are saved to the session before leaving; Response.Redirect sits outside the try,
      // so the exception it raises to end the response is not caught as a button error.
      ShouldSaveControlsToSession = true;
      Response.Redirect(url);
    }
    else
      {
      if (target != null)
      {
        ShouldSaveControlsToSession = true;
        CloseWindow(true);
      }
    }
  }

  public void OKButton_Click_Base(object sender, System.EventArgs args)
  {

    bool shouldRedirect = true;
    string errorMessage = null;
    string target = errorMessage;
          
    try
    {
      // A Target query value makes the page act as a popup, so ?Target=x leads to
      // CloseWindow(true); with no Target the code goes to RedirectBack.
      target = this.Page.Request.QueryString["Target"];
      if(target != null)
      {
        shouldRedirect = false;
      }
    }
    catch (Exception ex)
    {
      // Any failure reading the query string stops the redirect and shows the message as a script
      // alert.
      shouldRedirect = false;
      this.ErrorOnPage = true;
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }

    if(shouldRedirect)
    {
      ShouldSaveControlsToSession = true;
      RedirectBack();
    }
    else
    {
      if (target != null)
      {
        ShouldSaveControlsToSession = true;
        CloseWindow(true);
      }
    }
  }

  #endregion
  
}
  
} // end of namespace velnelio.UI
