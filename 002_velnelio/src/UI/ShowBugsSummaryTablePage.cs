/*
 * Serves a paged listing of bug summary records with search, user and priority filters, and
 * import/export buttons; the listing is produced by BugsSummaryTableControl. On load the page
 * authorizes the user, then fills the table control inside a database transaction on the first
 * request or after a child window posts back. Other postbacks are left to the controls. Three
 * static web methods serve client script: a field value, an image tag, and an autocomplete list.
 * PreRender only registers client scripts.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Utils;

using velnelio.Business;
using Utils = BaseClasses.Utils;
using velnelio.UI;
using velnelio.UI.Controls.ShowBugsSummaryTablePage;

namespace velnelio.UI
{
public class ShowBugsSummaryTablePage
        : BaseApplicationPage
{
        
#region Web Form Designer generated code

    protected System.Web.UI.WebControls.Literal PageTitle;
    
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    
    protected BaseClasses.Web.UI.WebControls.ScrollCoordinates ScrollCoordinates;
    
    protected BaseClasses.Web.UI.WebControls.BasePageSettings PageSettings;
    
    protected System.Web.UI.ScriptManager scriptManager1;
    
    protected Header PageHeader;
    
    protected Menu MenuV;
    
    protected System.Web.UI.UpdateProgress BugsSummaryTableControlUpdateProgress;
    
    protected System.Web.UI.WebControls.Literal BugsSummaryTitle;
    
    /// <summary>
    /// Label for the total item count of the listing.
    /// </summary>
    protected System.Web.UI.WebControls.Label BugsSummaryTotalItems;
    
    protected System.Web.UI.WebControls.TextBox BugsSummarySearchArea;
    
    protected AjaxControlToolkit.AutoCompleteExtender BugsSummarySearchAreaAutoCompleteExtender;
    
    protected ThemeButton BugsSummarySearchButton;
    
    protected System.Web.UI.WebControls.Literal userIDLabel;
    
    protected System.Web.UI.WebControls.DropDownList userIDFilter;
    
    protected System.Web.UI.WebControls.Literal PriorityIDLabel;
    
    protected System.Web.UI.WebControls.DropDownList PriorityIDFilter;
    
    protected System.Web.UI.WebControls.ImageButton BugsSummaryNewButton;
    
    protected System.Web.UI.WebControls.ImageButton BugsSummaryEditButton;
    
    protected System.Web.UI.WebControls.ImageButton BugsSummaryCopyButton;
    
    protected System.Web.UI.WebControls.ImageButton BugsSummaryDeleteButton;
    
    protected System.Web.UI.WebControls.ImageButton BugsSummaryPDFButton;
    
    protected System.Web.UI.WebControls.ImageButton BugsSummaryWordButton;
    
    protected System.Web.UI.WebControls.ImageButton BugsSummaryExportExcelButton;
    
    protected System.Web.UI.WebControls.ImageButton BugsSummaryExportButton;
    
    protected System.Web.UI.WebControls.ImageButton BugsSummaryImportButton;
    
    protected System.Web.UI.WebControls.ImageButton BugsSummaryRefreshButton;
    
    protected System.Web.UI.WebControls.ImageButton BugsSummaryResetButton;
    
    protected Pagination BugsSummaryPagination;
    
    protected System.Web.UI.WebControls.CheckBox BugsSummaryToggleAll;
    
    protected System.Web.UI.WebControls.LinkButton DateLabel;
    
    protected System.Web.UI.WebControls.LinkButton TaskIDLabel;
    
    protected System.Web.UI.WebControls.LinkButton TestCaseIDLabel;
    
    protected System.Web.UI.WebControls.LinkButton userIDLabel1;
    
    protected System.Web.UI.WebControls.LinkButton PriorityIDLabel1;
    
    protected System.Web.UI.WebControls.LinkButton StatusIDLabel;
    
    protected System.Web.UI.WebControls.LinkButton AssignedLabel;
    
    protected System.Web.UI.WebControls.LinkButton FixedByLabel;
    
    protected System.Web.UI.WebControls.LinkButton DescriptionLabel;
    
    protected System.Web.UI.WebControls.LinkButton EnvironmentLabel;
    
    protected System.Web.UI.WebControls.LinkButton StepsToReproduceLabel;
    
    protected System.Web.UI.WebControls.Literal NoteLabel;
    
    protected System.Web.UI.WebControls.Literal ImageAttachmentLabel;
    
    /// <summary>
    /// Repeater that renders the rows of the bug summary table.
    /// </summary>
    protected System.Web.UI.WebControls.Repeater BugsSummaryTableControlRepeater;

    /// <summary>
    /// The table control the page loads on the first request and on child-window postbacks; it also
    /// supplies the autocomplete list.
    /// </summary>
    protected velnelio.UI.Controls.ShowBugsSummaryTablePage.BugsSummaryTableControl BugsSummaryTableControl;
    
    protected System.Web.UI.UpdatePanel BugsSummaryTableControlUpdatePanel;
    
    protected Footer PageFooter;
    
    protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
    
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
    
    protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;
    
    
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }
#endregion

    public ShowBugsSummaryTablePage()
    {
        this.Initialize();
    }

    // LoadData for all Panels on the Page.
    
    public void LoadData()
    {
        LoadData_Base();
    }

    [WebMethod()]
    public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)   
    {
        return GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }
    [WebMethod()]
    public static object[] GetImage(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar) 
    {
        return GetImage_Base( tableName,  recordID,  columnName,  title,  persist,  popupWindowHeight,  popupWindowWidth,  popupWindowScrollBar);
    }

    /// <summary>
    /// Static page method for search-box suggestions; it delegates to the _Base version, which
    /// builds its own table control.
    /// </summary>
    [WebMethod()]
    public static string[] GetAutoCompletionList_BugsSummarySearchArea(string prefixText, int count)
    {
        return GetAutoCompletionList_BugsSummarySearchArea_Base(prefixText, count);
    }

  /// <summary>
  /// Overrides the base page's PreRender handler without calling the base version, so only
  /// RegisterClientScript runs here.
  /// </summary>
  protected override void BasePage_PreRender(object sender, EventArgs e)
  {
      // Register Client Scripts
    this.RegisterClientScript();

  }

#region "Utility Functions"

  private void Initialize()
  {
  
    
        // Page_InitializeEventHandlers is attached to Init and Page_Load to Load, in that order of
        // lifecycle.
        this.Init += new EventHandler(this.Page_InitializeEventHandlers);
    //  Register the event handler.
    
        this.Load += new EventHandler(this.Page_Load);
    //  Register the event handler.
    

  }

  /// <summary>
  /// Attaches no handlers; unlike the edit page, no buttons are wired at page level here.
  /// </summary>
  protected virtual void Page_InitializeEventHandlers(Object sender, EventArgs e)
  {
        
            
        
  }

  /// <summary>
  /// Authorization runs on every request before any data is loaded.
  /// </summary>
  protected virtual void Page_Load(Object sender, EventArgs e)
  {
    
        //  Authorize
        this.Authorize(this.GetAuthorizedRoles());
        
        
        if (!this.IsPostBack)
        {
        
                this.ValidationSummary1.HeaderText = GetResourceValue("ValidationSummaryHeaderText", "velnelio");
                this.LoadData();
                   // Page (not the controls on it) is being redisplayed for the first time.
                   // set the initial values here. 
        
                
        }
        else
        {
        
                // LoadData_Base does nothing on postbacks, so a child-window postback reloads the
                // table control directly here.
                if (this.Request["__EVENTTARGET"] == "ChildWindowPostBack")
                {
                            // a child window has closed.
                            // refresh all controls to reload data from the database
                            // where necessary.
                                
                            try
                            {
                                // EndTransaction in finally pairs with this call even if loading
                                // throws. Errors become a script alert carrying the exception
                                // message.
                                DbUtils.StartTransaction();
                                
        
              this.BugsSummaryTableControl.LoadData();
              this.DataBind();
              
                            }
                            catch (Exception ex)
                            {
                                Utils.MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
                            }
                            finally
                            {
                                DbUtils.EndTransaction();
                            }
                }
                else
                {
                            //  The page is posting back due to an event in a control.
                            //  Don't do anything here.
                }
                
        }
  }

#endregion

#region "Page_Load Functions"

    
    /// <summary>
    /// Checks AuthorizePageMethod, then reads and HTML-encodes one field. The returned order is
    /// title, value, persist, width, height, scrollbar, so height 300 and width 500 give index 3 =
    /// 500 and index 4 = 300.
    /// </summary>
    public static object[] GetRecordFieldValue_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        
        AuthorizePageMethod();
        String displayValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(BaseClasses.Utils.MiscUtils.GetFieldData(tableName, recordID, columnName));
        
        Object[] retVal = new Object[] {title, displayValue, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};

        return retVal;     
    }
    
    /// <summary>
    /// Builds an img tag whose src carries the URL-encoded table, field and record. The image
    /// itself is fetched later by the browser, and the array has the same six-element layout.
    /// </summary>
    public static object[] GetImage_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        
        String displayValue = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.UrlEncode(tableName) + "&Field=" + HttpUtility.UrlEncode(columnName) + "&Record=" + HttpUtility.UrlEncode(recordID) + "\"/>";
        
        Object[] retVal = new Object[] {title, displayValue, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};

        return retVal;     
    }

    /// <summary>
    /// Being static, this method has no page instance. It therefore authorizes the call, creates a
    /// fresh BugsSummaryTableControl and asks it for up to the requested suggestions for the
    /// prefix.
    /// </summary>
    public static string[] GetAutoCompletionList_BugsSummarySearchArea_Base(string prefixText, int count)
    {
        
        AuthorizePageMethod();
        BugsSummaryTableControl ctl = new BugsSummaryTableControl();
        return ctl.GetAutoCompletionList_BugsSummarySearchArea(prefixText, count);

    }

    /// <summary>
    /// Does nothing on a postback. StartTransaction and EndTransaction share the !IsPostBack test
    /// so they always pair, and load errors surface as a script alert.
    /// </summary>
    public void LoadData_Base()
    {
    
        try
        {
            if (!this.IsPostBack)
            {
                DbUtils.StartTransaction();
                
        
              this.BugsSummaryTableControl.LoadData();
              this.DataBind();
              
            }
            
        }
        catch (Exception ex)
        {
            Utils.MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
        }
        finally
        {
            if (!this.IsPostBack)
            {
                DbUtils.EndTransaction();
            }
        }
    }

#endregion

}

}
