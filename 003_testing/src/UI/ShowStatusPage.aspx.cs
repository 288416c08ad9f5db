/*
 * Shows one Status record read-only through a record control, with Edit and OK buttons. At Init,
 * Page_InitializeEventHandlers attaches the click events of both buttons' inner Button. Page_Load
 * authorizes the user, then on the first request loads and binds StatusRecordControl inside a
 * DbUtils transaction, and it reloads the same way on a "ChildWindowPostBack" postback. Edit
 * passes the edit-page URL through ModifyRedirectUrl inside a transaction and then redirects. OK
 * either redirects back or, when the query string carries Target, closes the window. Static web
 * methods return a field value as encoded HTML or an image tag for client popups.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.Common;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using Utils = BaseClasses.Utils;

using testing.Business;
using testing.Data;

using Sample.Web.UI.Compatibility;

namespace testing.UI
{
public class ShowStatusPage
        : BaseApplicationPage
{

#region Section 1: Place your customizations here.

    
        
        















#endregion  //Section 1




#region Methods

    /// <summary>
    /// Page_Load calls this on the first request. LoadData_Base does the loading and ignores
    /// postbacks.
    /// </summary>
    public void LoadData()
    {
        // LoadData_Base() calls LoadData() for the page's record control.
        LoadData_Base();
    }

    
   

    
           

   
    

#region View Methods

    
        
        
    /// <summary>
    /// Static page method for client script. The reply is title, HTML, persist, width, height,
    /// scroll bar, so width and height come back in the reverse of their parameter order.
    /// </summary>
    [WebMethod()]
    public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, string title, 
        bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        return GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }
        
        
    /// <summary>
    /// Works like GetRecordFieldValue but returns an IMG tag that points at the shared export page.
    /// </summary>
    [WebMethod()]
    public static object[] GetImage(string tableName, string recordID, string columnName, string title, 
        bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        return GetImage_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }
        
    
    
        
#endregion















// event handler for ButtonControl
public void OKButton_Click(object sender, EventArgs args)
{
    // Attached to OKButton's inner Button at Init. All of the logic is in OKButton_Click_Base.
    OKButton_Click_Base(sender, args);
}

// event handler for ButtonControl
public void EditButton_Click(object sender, EventArgs args)
{
    // Attached to EditButton's inner Button at Init. All of the logic is in EditButton_Click_Base.
    EditButton_Click_Base(sender, args);
}












#endregion  // Methods


#region Utility Functions
    
     

    /// <summary>
    /// Returns null when the context profile is not a DefaultProfile, because 'as' does not throw.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return this.Context.Profile as System.Web.Profile.DefaultProfile;
        }
    }

    /// <summary>
    /// Throws InvalidCastException if the application instance is of another type.
    /// </summary>
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)(this.Context.ApplicationInstance);
        }
    }
       
#endregion







#region Section 2: Do not modify this section
    
    
    
    
#region Web Form Designer generated code

    // Web Form Designer generated code

    protected System.Web.UI.WebControls.Literal PageTitle;
    /// <summary>
    /// ASP.NET fills these fields from the markup controls that have the same IDs. Renaming one
    /// here without changing the markup leaves it null.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected BaseClasses.Web.UI.WebControls.ScrollCoordinates ScrollCoordinates;
    protected BaseClasses.Web.UI.WebControls.BasePageSettings PageSettings;
    protected System.Web.UI.ScriptManager scriptManager1;
    protected Header PageHeader;
    protected Menu MenuV;
    protected System.Web.UI.UpdateProgress StatusRecordControlUpdateProgress;
    protected System.Web.UI.WebControls.Literal StatusTitle;
    protected System.Web.UI.WebControls.ImageButton StatusDialogEditButton;
    protected System.Web.UI.WebControls.Literal StatusIDLabel;
    protected System.Web.UI.WebControls.Literal StatusID;
    protected System.Web.UI.WebControls.Literal StatusLabel;
    protected System.Web.UI.WebControls.Literal Status;
    /// <summary>
    /// The record control that both LoadData_Base and the child-window reload bind.
    /// </summary>
    protected testing.UI.Controls.ShowStatusPage.StatusRecordControl StatusRecordControl;
    protected System.Web.UI.UpdatePanel StatusRecordControlUpdatePanel;
    /// <summary>
    /// Clicks on these ThemeButtons are subscribed through their Button property in
    /// Page_InitializeEventHandlers.
    /// </summary>
    protected ThemeButton OKButton;
    protected ThemeButton EditButton;
    protected Footer PageFooter;
    protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;
    
    /// <summary>
    /// Subscribing in the constructor attaches the Init and Load handlers before the page raises
    /// those events.
    /// </summary>
    public ShowStatusPage() 
    {
        Initialize();
    }

    private void Initialize()
    {
        this.Init += new System.EventHandler(Page_InitializeEventHandlers);
        this.Load += new System.EventHandler(Page_Load);             
    }

    /// <summary>
    /// Runs on Init, when the markup controls already exist, so the buttons' inner Button events
    /// can be wired here. The method is virtual so a derived page can change the wiring.
    /// </summary>
    protected virtual void Page_InitializeEventHandlers(System.Object sender, System.EventArgs e)
    {
        // Setup the event handlers
        EditButton.Button.Click += new System.EventHandler(this.EditButton_Click);
        OKButton.Button.Click += new System.EventHandler(this.OKButton_Click);
    }

   
#endregion

    
#region Base Methods     
   
/// <summary>
/// Authorization is checked before anything is loaded. The record is loaded on the first request
/// and reloaded only for the child-window postback.
/// </summary>
protected virtual void Page_Load(object sender, System.EventArgs e)
    {
        // Verify that the current user has access to this page
        Authorize(this.GetAuthorizedRoles());

        if (!this.IsPostBack)
        {
            // The validation summary header comes from the "testing" resources and is set only
            // once, on the first request.
            ValidationSummary1.HeaderText = this.GetResourceValue("ValidationSummaryHeaderText", "testing") ;
            
            
            this.LoadData();
        }
        else
        {
            // Only the "ChildWindowPostBack" event target triggers a reload. Button postbacks skip
            // this branch and go to their click handlers.
            if (this.Request["__EVENTTARGET"] == "ChildWindowPostBack")
            {
                try
                {
                    // The transaction starts before loading and is ended in finally, whether or
                    // not loading throws.
                    DbUtils.StartTransaction();
                    this.StatusRecordControl.LoadData();
                    this.DataBind();
                }
                catch (Exception ex)
                {
                    // Failures become a script alert instead of an exception, so the page still
                    // renders.
                    Utils.MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
                }
                finally
                {
                    DbUtils.EndTransaction();
                }
            }
        }
    }
   

   
  
/// <summary>
/// Checks page-method authorization, then fetches one column of one record and HTML-encodes it for
/// display.
/// </summary>
public static object[] GetRecordFieldValue_Base(string tableName, string recordID, string columnName, string title, 
        bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
                    
        AuthorizePageMethod();
        string HTML = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(BaseClasses.Utils.MiscUtils.GetFieldData(tableName, recordID, columnName));        
        // Width is placed before height. For example, height 300 and width 500 are returned as
        // [title, HTML, persist, 500, 300, scrollbar].
        return new object[]{title, HTML, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
   
        
    }

    
   
                
    
  
public static object[] GetImage_Base(string tableName, string recordID, string columnName, string title, 
        bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        
        // Each query value is URL-encoded, so a record ID containing '&' or a space cannot break
        // the query string. The browser fetches the image afterwards.
        string HTML = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.UrlEncode(tableName) + "&Field=" + HttpUtility.UrlEncode(columnName) + "&Record=" + HttpUtility.UrlEncode(recordID) + "\"/>";
        return new object[]{title, HTML, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
   
        
    }

    
   
                
    
   
  
/// <summary>
/// Loads only on the first request. On a postback both the try body and the finally block skip
/// their work, so no transaction is opened or closed.
/// </summary>
public void LoadData_Base()
  {
    try
    {
      if (!this.IsPostBack)
      {
        DbUtils.StartTransaction();

        this.StatusRecordControl.LoadData();
        this.DataBind();
      }
    }
    catch (Exception ex)
    {
      Utils.MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
    }
    finally
    {
      // Matches the IsPostBack test in the try body, so EndTransaction pairs with
      // StartTransaction.
      if (!this.IsPostBack)
      {
        DbUtils.EndTransaction();
      }
    }
  }
    

    /// <summary>
    /// Builds the edit-page URL and redirects only if the steps inside the try block succeed.
    /// </summary>
    public void EditButton_Click_Base(object sender, System.EventArgs args)   
    {
        // The {PK} token remains in this string until it is passed through ModifyRedirectUrl
        // below.
        string RedirectUrl = "../Status/EditStatusPage.aspx?Status={PK}";
	
        // ValidationFlag stays true unless the try block throws.
        bool ValidationFlag = true;
        string TargetAttribute = null;
        string CloseWindowArgument = TargetAttribute;
        try
        {
            // The URL is modified inside a transaction. The transaction is committed on success,
            // rolled back on failure, and ended in finally either way.
            DbUtils.StartTransaction();

        RedirectUrl = ModifyRedirectUrl(RedirectUrl, "", false);


            CommitTransaction(sender);
        }
        catch (Exception ex)
        {
            RollBackTransaction(sender);
            ValidationFlag = false;
            // On failure ErrorOnPage is set and ex.Message is shown as an alert. No redirect
            // follows, so the user stays on this page.
            this.ErrorOnPage = true;
            Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            DbUtils.EndTransaction();
        }
        if (ValidationFlag)
        {
            this.ShouldSaveControlsToSession = true;
            // Response.Redirect ends the response, so nothing after it runs on this path.
            this.Response.Redirect(RedirectUrl);
        }
        else if (CloseWindowArgument != null  && !ValidationFlag)
        {
            this.ShouldSaveControlsToSession = true;
            CloseWindow(true);
        }
    }
    
   
  
/// <summary>
/// For example, a request with ?Target=x ends in CloseWindow(true), while one with no Target ends
/// in RedirectBack().
/// </summary>
public void OKButton_Click_Base(object sender, System.EventArgs args)   
    {
        
        //Without a 'Target' in the query string the button navigates back;
        //with one, the window is closed.
        
        bool ValidationFlag = true;
        string TargetAttribute = null;
        string CloseWindowArgument = TargetAttribute;
        try
        {
            // QueryString returns null when Target is absent. Any value that is present routes to
            // the close-window branch.
            CloseWindowArgument = this.Page.Request.QueryString["Target"];
            if (CloseWindowArgument != null)
            {
                // Clearing the flag here is not an error. It is what sends control to the
                // close-window branch below.
                ValidationFlag = false;
            }
            
        }
        catch (Exception ex)
        {
            // A failure while reading the request sets ErrorOnPage, shows an alert, and skips the
            // redirect back.
            ValidationFlag = false;
            this.ErrorOnPage = true;
            Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        if (ValidationFlag)
        {
            // ShouldSaveControlsToSession is set before either exit: RedirectBack here, or
            // CloseWindow below.
            this.ShouldSaveControlsToSession = true;
            this.RedirectBack();
        }
        else if (CloseWindowArgument != null  && !ValidationFlag)
        {
            this.ShouldSaveControlsToSession = true;
            CloseWindow(true);
        }
        
    }
    
   
         
    #endregion  // Base Methods
    #endregion  // Section 2
}




}
