/*
 * Runs a page that pairs status search and filter controls (search box, ID range, list box, short
 * pagination) with an editor for a single status record; loading goes through StatusRecordControl.
 * The constructor hooks Init and Load. Load authorizes the user, then on the first request loads
 * the record control inside a database transaction and binds the page, and a ChildWindowPostBack
 * postback reloads and rebinds it. Client script is registered in PreRender. Static page methods
 * give client script field values, image markup and search-box autocompletion.
 */
#region "Imports"

using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Web.Security;
using BaseClasses;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Utils;
using BaseClasses.Data.SqlProvider;


using testing.UI.Controls.SearchEditStatusPage;
using testing.UI;

#endregion

namespace testing.UI
{
#region "Class SearchEditStatusPage"

public class SearchEditStatusPage
        :
            BaseApplicationPage, IRequiresSessionState
{
        /// <summary>
        /// ASP.NET fills these control fields from the markup by matching control IDs; Page_Load
        /// and LoadData_Base use StatusRecordControl and ValidationSummary1.
        /// </summary>
        protected System.Web.UI.WebControls.Literal PageTitle;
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
        protected StatusRecordControl StatusRecordControl;
        protected System.Web.UI.UpdatePanel StatusRecordControlUpdatePanel;
        protected Footer PageFooter;
        protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;
        #region "Section 1: Place your customizations here."
        
//end of page level declarations

        #endregion
        #region "Properties"
protected System.Web.Profile.DefaultProfile Profile
{
    get
    {
        // The explicit cast throws InvalidCastException if the request's profile object is not a
        // DefaultProfile.
        return (System.Web.Profile.DefaultProfile)this.Context.Profile;
    }
}

protected ASP.global_asax ApplicationInstance
{
    get
    {
        // Gives the application object typed as the compiled Global.asax class; the cast fails if
        // the running application is of another type.
        return (ASP.global_asax)this.Context.ApplicationInstance;
    }
}
#endregion
        #region "Constructor"
public SearchEditStatusPage()
{
            // Handlers are attached here, before the lifecycle starts, so Init and Load fire into
            // them for this request.
            this.Initialize();
}
#endregion
        #region "Methods"
    public void LoadData()
    {
        // LoadData_Base acts only on a first, non-postback request.
        this.LoadData_Base();
    }
/// <summary>
/// Static page method; the returned array holds title, HTML-encoded value, persist flag, width,
/// height and scroll-bar flag, with width placed before height.
/// </summary>
[System.Web.Services.WebMethod()]                 
public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
{
        return GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
}
                
/// <summary>
/// Same six-element layout as GetRecordFieldValue, with an IMG tag in place of the field text.
/// </summary>
[System.Web.Services.WebMethod()]                 
public static object[] GetImage(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
{
        return GetImage_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
}


/// <summary>
/// Called by the search box's autocomplete extender with the typed prefix and the largest number of
/// suggestions to return.
/// </summary>
[System.Web.Services.WebMethod()]
public static string[] GetAutoCompletionList_StatusSearchArea(string prefixText, int count)
{
              return GetAutoCompletionList_StatusSearchArea_Base(prefixText, count);
       }






/// <summary>
/// This override replaces the base PreRender handler, and registering the page's client script is
/// its only work.
/// </summary>
protected override void BasePage_PreRender(object sender, System.EventArgs e)
{
       this.RegisterClientScript();
}

  
#endregion


#region "Utility Methods"


        #region "Event Handlers"
private void Initialize()
        {
            this.Init += new System.EventHandler(this.Page_InitializeEventHandlers);

            this.Load += new System.EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Empty because this page attaches no button handlers at Init; as a virtual method it can
        /// be overridden by a derived page.
        /// </summary>
        protected virtual void Page_InitializeEventHandlers(object sender, System.EventArgs e)
        {
        }
        protected virtual void Page_Load(object sender, System.EventArgs e)
        {
            // Authorization runs on every request, postbacks included, before any data is loaded.
            Authorize(this.GetAuthorizedRoles());
            
            // First request: set the localized validation summary header, load data and stop
            // before the postback check.
            if (!this.IsPostBack)
            {
                this.ValidationSummary1.HeaderText = GetResourceValue("ValidationSummaryHeaderText", "testing");
            
                this.LoadData();
                return;
            }
            // Only a ChildWindowPostBack postback reloads the record control and rebinds the page.
            if (Request["__EVENTTARGET"]== "ChildWindowPostBack")
            {
                try
                {
                    BaseClasses.Utils.DbUtils.StartTransaction();
              StatusRecordControl.LoadData();
              this.DataBind();
                }
                catch (System.Exception ex)
                {
                    // Failures become a JavaScript alert, and the finally block ends the
                    // transaction either way.
                    BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
                }
                finally
                {
                    BaseClasses.Utils.DbUtils.EndTransaction();
                }

            }
        }
 #endregion

public static object[] GetRecordFieldValue_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
{
           // A static page method skips Page_Load's Authorize, so access is checked here before
           // reading data.
           AuthorizePageMethod();
           // Reads one column of one record named by the caller and HTML-encodes it for display.
           string columnValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(BaseClasses.Utils.MiscUtils.GetFieldData(tableName, recordID, columnName));

            return new object[] {title, columnValue, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
}

public static object[] GetImage_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
{
           // Query values are escaped with UrlEncode; for example a record value of 1&2 becomes
           // 1%262, so it stays one parameter.
           string columnValue = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.UrlEncode(tableName) + "&Field=" + HttpUtility.UrlEncode(columnName) + "&Record=" + HttpUtility.UrlEncode(recordID) + "\"/>";

            return new object[] {title, columnValue, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
}

public static string[] GetAutoCompletionList_StatusSearchArea_Base(string prefixText, int count)
{
       AuthorizePageMethod();
       // A static method has no page instance, so a new StatusRecordControl is built just to
       // produce the suggestions; on this page the record control, not a table control, supplies
       // them.
       testing.UI.Controls.SearchEditStatusPage.StatusRecordControl ctl = new testing.UI.Controls.SearchEditStatusPage.StatusRecordControl();
       return ctl.GetAutoCompletionList_StatusSearchArea(prefixText, count);
}


/// <summary>
/// The finally block repeats the IsPostBack test so that EndTransaction pairs only with a
/// StartTransaction that ran; on a postback nothing happens.
/// </summary>
public void LoadData_Base()
{
       try
       {
              if (!this.IsPostBack)
              {
                     BaseClasses.Utils.DbUtils.StartTransaction();
              StatusRecordControl.LoadData();
              this.DataBind();
              }

       }
       catch (System.Exception ex)
       {
              BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
       }
       finally
       {
              if (!this.IsPostBack)
              {
                     BaseClasses.Utils.DbUtils.EndTransaction();
              }
       }
}

#endregion
}

#endregion

}
