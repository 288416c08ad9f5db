/*
 * Hosts a Status record control inside an update panel, together with the search, filter, paging
 * and record buttons declared below. The constructor hooks Init and Load. Page_Load authorizes the
 * user, then on the first request sets the validation header and runs LoadData, which goes through
 * LoadData_Base to StatusRecordControl.LoadData and DataBind inside a DbUtils transaction. On a
 * postback the data is reloaded only when the event target is "ChildWindowPostBack". Static web
 * methods serve client script with autocompletion through a new StatusRecordControl, a field value
 * as encoded HTML, and an image tag that points at the shared export page.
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
public class SelectEditStatusPage
        : BaseApplicationPage
{

#region Section 1: Place your customizations here.

    
        
        















#endregion  //Section 1




#region Methods

    /// <summary>
    /// Page_Load calls this on the first request. The work is done in LoadData_Base, which skips
    /// loading on postbacks.
    /// </summary>
    public void LoadData()
    {
        // LoadData_Base() calls LoadData() for the page's record control.
        LoadData_Base();
    }

    
   

    
           

   
        
        
    /// <summary>
    /// Static page method that client script can call. It returns up to count suggestions for
    /// prefixText and passes both values to the _Base version unchanged.
    /// </summary>
    [WebMethod()]
    public static string[] GetAutoCompletionList_StatusSearchArea(string prefixText, int count)
    {
        return GetAutoCompletionList_StatusSearchArea_Base(prefixText, count);
    }
        
    

    


#region View Methods

    
        
        
    /// <summary>
    /// Returns the array built by GetRecordFieldValue_Base. The client receives width before
    /// height, which is the reverse of the parameter order.
    /// </summary>
    [WebMethod()]
    public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, string title, 
        bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        return GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }
        
        
    /// <summary>
    /// Takes the same parameters and returns the same layout as GetRecordFieldValue, but the second
    /// element is an IMG tag rather than field text.
    /// </summary>
    [WebMethod()]
    public static object[] GetImage(string tableName, string recordID, string columnName, string title, 
        bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        return GetImage_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }
        
    
    
        
#endregion



#endregion  // Methods


#region Utility Functions
    
     

    /// <summary>
    /// The 'as' cast yields null instead of throwing when the current profile is not a
    /// DefaultProfile.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return this.Context.Profile as System.Web.Profile.DefaultProfile;
        }
    }

    /// <summary>
    /// This is a direct cast, so it throws InvalidCastException if the application instance is of
    /// another type.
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
    /// ASP.NET assigns these fields from the markup controls that have matching IDs. A field
    /// renamed here but not in the markup stays null.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected BaseClasses.Web.UI.WebControls.ScrollCoordinates ScrollCoordinates;
    protected BaseClasses.Web.UI.WebControls.BasePageSettings PageSettings;
    protected System.Web.UI.ScriptManager scriptManager1;
    protected Header PageHeader;
    protected Menu MenuV;
    protected System.Web.UI.UpdateProgress StatusRecordControlUpdateProgress;
    protected System.Web.UI.WebControls.Literal StatusTitle;
    protected System.Web.UI.WebControls.TextBox StatusSearchArea;
    protected AjaxControlToolkit.AutoCompleteExtender StatusSearchAreaAutoCompleteExtender;
    protected ThemeButton StatusSearchButton;
    protected ThemeButton StatusFilterButton;
    protected System.Web.UI.WebControls.Literal StatusIDLabel;
    protected System.Web.UI.WebControls.TextBox StatusIDFromFilter;
    protected System.Web.UI.WebControls.Label StatusIDRangeFilterText;
    protected System.Web.UI.WebControls.TextBox StatusIDToFilter;
    protected System.Web.UI.WebControls.Literal StatusLabel;
    protected System.Web.UI.WebControls.ListBox StatusFilter;
    protected System.Web.UI.WebControls.ImageButton StatusNewButton;
    protected System.Web.UI.WebControls.ImageButton StatusCopyButton;
    protected System.Web.UI.WebControls.ImageButton StatusDeleteButton;
    protected System.Web.UI.WebControls.ImageButton StatusSaveButton;
    protected System.Web.UI.WebControls.ImageButton StatusRefreshButton;
    protected System.Web.UI.WebControls.ImageButton StatusResetButton;
    protected PaginationShort StatusPagination;
    protected System.Web.UI.WebControls.Literal StatusIDLabel1;
    protected System.Web.UI.WebControls.TextBox StatusID;
    protected Sample.Web.UI.Compatibility.RequiredFieldValidator StatusIDRequiredFieldValidator;
    protected BaseClasses.Web.UI.WebControls.TextBoxMaxLengthValidator StatusIDTextBoxMaxLengthValidator;
    protected System.Web.UI.WebControls.Literal StatusLabel1;
    protected System.Web.UI.WebControls.TextBox Status;
    protected Sample.Web.UI.Compatibility.RequiredFieldValidator StatusRequiredFieldValidator;
    protected BaseClasses.Web.UI.WebControls.TextBoxMaxLengthValidator StatusTextBoxMaxLengthValidator;
    protected System.Web.UI.WebControls.Panel StatusRecordControlPanel;
    /// <summary>
    /// Both load paths in this class read and bind their data through this control.
    /// </summary>
    protected testing.UI.Controls.SelectEditStatusPage.StatusRecordControl StatusRecordControl;
    protected System.Web.UI.UpdatePanel StatusRecordControlUpdatePanel;
    protected Footer PageFooter;
    protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;
    
    /// <summary>
    /// Subscribing in the constructor attaches the handlers before the page raises Init and Load.
    /// </summary>
    public SelectEditStatusPage() 
    {
        Initialize();
    }

    private void Initialize()
    {
        this.Init += new System.EventHandler(Page_InitializeEventHandlers);
        this.Load += new System.EventHandler(Page_Load);             
    }

    /// <summary>
    /// Runs on Init and is empty here. It is virtual, so a derived page can attach control events
    /// before Load.
    /// </summary>
    protected virtual void Page_InitializeEventHandlers(System.Object sender, System.EventArgs e)
    {
        
    }

   
#endregion

    
    /// <summary>
    /// Overrides the base PreRender handling with a single call that registers the page's client
    /// script.
    /// </summary>
    protected override void BasePage_PreRender(object sender, System.EventArgs e)
    {
        base.RegisterClientScript();
    }

#region Base Methods     
   
/// <summary>
/// Authorization is checked before any data is loaded. Postbacks other than the child-window case
/// load nothing in this method.
/// </summary>
protected virtual void Page_Load(object sender, System.EventArgs e)
    {
        // Verify that the current user has access to this page
        Authorize(this.GetAuthorizedRoles());

        // On the first request, the validation summary header is set from the "testing" resources
        // and then the data is loaded.
        if (!this.IsPostBack)
        {
            ValidationSummary1.HeaderText = this.GetResourceValue("ValidationSummaryHeaderText", "testing") ;
            
            
            this.LoadData();
        }
        else
        {
            // Only a postback whose __EVENTTARGET form value equals "ChildWindowPostBack" reloads
            // the record control here. Any other postback passes through without loading.
            if (this.Request["__EVENTTARGET"] == "ChildWindowPostBack")
            {
                try
                {
                    // The transaction opens before loading and is ended in finally, so it closes
                    // even when LoadData or DataBind throws.
                    DbUtils.StartTransaction();
                    this.StatusRecordControl.LoadData();
                    this.DataBind();
                }
                catch (Exception ex)
                {
                    // The error is shown as a script alert instead of being rethrown, so the
                    // request continues and the page still renders.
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
/// Checks page-method authorization, then reads one column of one record, selected by table name
/// and record ID.
/// </summary>
public static object[] GetRecordFieldValue_Base(string tableName, string recordID, string columnName, string title, 
        bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
                    
        AuthorizePageMethod();
        // The raw field text is encoded for HTML display before it is returned as markup.
        string HTML = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(BaseClasses.Utils.MiscUtils.GetFieldData(tableName, recordID, columnName));        
        // The result order is title, HTML, persist, width, height, scroll bar. For example, height
        // 300 and width 500 arrive as [..., 500, 300, ...].
        return new object[]{title, HTML, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
   
        
    }

    
   
                
    
  
/// <summary>
/// Builds markup only. The browser fetches the image bytes later from ExportFieldValue.aspx.
/// </summary>
public static object[] GetImage_Base(string tableName, string recordID, string columnName, string title, 
        bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        
        // Each query value is URL-encoded. A record ID such as "a&b" becomes "a%26b" and so cannot
        // split into an extra parameter.
        string HTML = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.UrlEncode(tableName) + "&Field=" + HttpUtility.UrlEncode(columnName) + "&Record=" + HttpUtility.UrlEncode(recordID) + "\"/>";
        return new object[]{title, HTML, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
   
        
    }

    
   
                
    
   
                        
    
  
/// <summary>
/// A static method has no page instance, so each call creates a new StatusRecordControl to compute
/// the suggestions. Page-method authorization is checked first.
/// </summary>
public static string[] GetAutoCompletionList_StatusSearchArea_Base(string prefixText, int count)
    {
        
            AuthorizePageMethod();
            testing.UI.Controls.SelectEditStatusPage.StatusRecordControl ctl = new testing.UI.Controls.SelectEditStatusPage.StatusRecordControl();
            return ctl.GetAutoCompletionList_StatusSearchArea(prefixText, count);
    }

    
   
  
/// <summary>
/// Loads only on the first request. On a postback both the try body and the finally block skip
/// their work, so no transaction is started or ended.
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
      // A load failure becomes a script alert keyed "Page_Load_Error_Message", and the exception
      // does not propagate.
      Utils.MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
    }
    finally
    {
      // Uses the same IsPostBack test as the try body, so EndTransaction runs only when
      // StartTransaction did.
      if (!this.IsPostBack)
      {
        DbUtils.EndTransaction();
      }
    }
  }
    

    
   
         
    #endregion  // Base Methods
    #endregion  // Section 2


}




}
