/*
 * Serves a page that lists users through a table control and answers client-side page-method
 * calls. The constructor attaches the Init and Load handlers. On the first request the page sets
 * the validation header and loads and binds the table inside a database transaction. On a postback
 * whose event target is "ChildWindowPostBack" it reloads the table the same way. Static web
 * methods return popup field values, image markup and autocomplete suggestions, each delegating to
 * a matching _Base helper, and load errors are reported to the browser as a JavaScript alert.
 */
using System;
using BaseClasses.Data;
using System.Web;
using BaseClasses;
using BaseClasses.Specialized;
using BaseClasses.Utils;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Web.UI.WebControls;
using Sample.Web.UI;

namespace testing.UI
{
public class ShowUsersTablePage : BaseApplicationPage, System.Web.SessionState.IRequiresSessionState
{
      #region Section 1: Variables, Properties and Defaults

      protected System.Web.UI.WebControls.Literal PageTitle;
      protected System.Web.UI.HtmlControls.HtmlHead Head1;
      protected BaseClasses.Web.UI.WebControls.ScrollCoordinates ScrollCoordinates;
      protected BaseClasses.Web.UI.WebControls.BasePageSettings PageSettings;
      protected System.Web.UI.ScriptManager scriptManager1;
      protected Header PageHeader;
      protected Menu MenuV;
      protected System.Web.UI.UpdateProgress UsersTableControlUpdateProgress;
      protected System.Web.UI.WebControls.Literal UsersTitle;
      protected System.Web.UI.WebControls.Label UsersTotalItems;
      protected System.Web.UI.WebControls.TextBox UsersSearchArea;
      protected AjaxControlToolkit.AutoCompleteExtender UsersSearchAreaAutoCompleteExtender;
      protected ThemeButton UsersSearchButton;
      protected ThemeButton UsersFilterButton;
      protected System.Web.UI.WebControls.Literal RegistrationDateLabel;
      protected System.Web.UI.WebControls.TextBox RegistrationDateFromFilter;
      protected CalendarExtendarClass RegistrationDateFromFilterCalenderExtender;
      protected System.Web.UI.WebControls.Label RegistrationDateRangeFilterText;
      protected System.Web.UI.WebControls.TextBox RegistrationDateToFilter;
      protected CalendarExtendarClass RegistrationDateToFilterCalenderExtender;
      protected System.Web.UI.WebControls.Literal UserNameLabel;
      protected System.Web.UI.WebControls.DropDownList UserNameFilter;
      protected System.Web.UI.WebControls.ImageButton UsersNewButton;
      protected System.Web.UI.WebControls.ImageButton UsersEditButton;
      protected System.Web.UI.WebControls.ImageButton UsersCopyButton;
      protected System.Web.UI.WebControls.ImageButton UsersDeleteButton;
      protected System.Web.UI.WebControls.ImageButton UsersPDFButton;
      protected System.Web.UI.WebControls.ImageButton UsersWordButton;
      protected System.Web.UI.WebControls.ImageButton UsersExportExcelButton;
      protected System.Web.UI.WebControls.ImageButton UsersExportButton;
      protected System.Web.UI.WebControls.ImageButton UsersImportButton;
      protected System.Web.UI.WebControls.ImageButton UsersRefreshButton;
      protected System.Web.UI.WebControls.ImageButton UsersResetButton;
      protected Pagination UsersPagination;
      protected System.Web.UI.WebControls.CheckBox UsersToggleAll;
      protected System.Web.UI.WebControls.LinkButton RegistrationDateLabel1;
      protected System.Web.UI.WebControls.LinkButton UserNameLabel1;
      protected System.Web.UI.WebControls.Literal PasswordLabel;
      protected System.Web.UI.WebControls.LinkButton FirstNameLabel;
      protected System.Web.UI.WebControls.LinkButton LastNameLabel;
      protected System.Web.UI.WebControls.LinkButton EmailAddressLabel;
      protected System.Web.UI.WebControls.LinkButton RoleLabel;
      protected System.Web.UI.WebControls.Repeater UsersTableControlRepeater;
      protected testing.UI.Controls.ShowUsersTablePage.UsersTableControl UsersTableControl;
      protected System.Web.UI.UpdatePanel UsersTableControlUpdatePanel;
      protected Footer PageFooter;
      protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
      protected System.Web.UI.HtmlControls.HtmlForm Form1;
      protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;
    
/// <summary>
/// Handlers are attached here, in the constructor, so they are in place before the page lifecycle
/// raises Init and Load.
/// </summary>
public ShowUsersTablePage() {
        Initialize();
    }

    #region Protired Properties Region
    
    protected System.Web.Profile.DefaultProfile Profile { get { return this.Context.Profile as System.Web.Profile.DefaultProfile; } }
    protected ASP.global_asax ApplicationInstance { get { return this.Context.ApplicationInstance as ASP.global_asax; } }
    #endregion

      
#endregion

      

      
#region "Events"

      #region WebControl Events Region

/// <summary>
/// Page_Load runs only because of this subscription, so removing it would leave the page without
/// any data loading.
/// </summary>
private void Initialize() {
        this.Init += new System.EventHandler(Page_InitializeEventHandlers);
        this.Load += new System.EventHandler(Page_Load);
}
      
/// <summary>
/// This is an empty hook that runs on Init; derived pages can override it to attach extra handlers.
/// </summary>
protected virtual void Page_InitializeEventHandlers(object sender, System.EventArgs e) {
      
}
      
/// <summary>
/// Authorize runs first on every request, first load and postback alike, before any data is read.
/// </summary>
protected virtual void Page_Load(object sender, System.EventArgs e) {
        Authorize(GetAuthorizedRoles());
      
        // On the first request the header text comes from the "testing" resources and the table is
        // loaded through LoadData.
        if (!this.IsPostBack) {
          this.ValidationSummary1.HeaderText = this.GetResourceValue("ValidationSummaryHeaderText", "testing");
          LoadData();
        } else {
          // Only a postback whose __EVENTTARGET equals "ChildWindowPostBack" reloads the table
          // here; any other postback does nothing in this method.
          if(Request["__EVENTTARGET"] == "ChildWindowPostBack") {
            try 
            {
                // The transaction is opened before loading, and the finally block ends it even
                // when loading or binding throws, so an error becomes an alert and not a failed
                // page.
                DbUtils.StartTransaction();
                this.UsersTableControl.LoadData();
                
                // Binding comes after the control has loaded its data, so the bound controls show
                // the refreshed records.
                this.DataBind();
                
              } 
            catch (Exception ex)  
            { MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message); } 
            finally {  
              DbUtils.EndTransaction(); }
          }
        }
      }
      #endregion
      #region Methods
      
      /// <summary>
      /// This is the public entry point for loading; the work is done in LoadData_Base.
      /// </summary>
      public void LoadData() {
        this.LoadData_Base();
      }
      
      
      /// <summary>
      /// As a static WebMethod this can be called from client script without a page instance, so it
      /// reaches no page state and passes its arguments straight through.
      /// </summary>
      [System.Web.Services.WebMethod()]
      public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar) {
        return GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
      }
      
      [System.Web.Services.WebMethod()]
      public static object[] GetImage(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar) {
        return GetImage_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
      }
      
      /// <summary>
      /// This returns suggestions for the search box, matching prefixText and limited by count as
      /// the helper decides.
      /// </summary>
      [System.Web.Services.WebMethod()]
      public static string[] GetAutoCompletionList_UsersSearchArea(string prefixText, int count) {
        return GetAutoCompletionList_UsersSearchArea_Base(prefixText, count);
      }
      #region AbstractMethods
      
      /// <summary>
      /// Client script registration happens at PreRender, after load and postback handling have
      /// finished.
      /// </summary>
      protected override void BasePage_PreRender(object sender, System.EventArgs e) {
        base.RegisterClientScript();
      }
      #endregion
      #region "Helper Functions"
      
      
        // Single-Record
        public static object[] GetRecordFieldValue_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar) { 
          // The page-method authorization runs before any field data is fetched, and the value is
          // HTML-encoded so stored markup is shown as text and not rendered.
          AuthorizePageMethod();
          string displayValue = NetUtils.EncodeStringForHtmlDisplay(MiscUtils.GetFieldData(tableName, recordID, columnName));
          // In the returned array width comes before height, although the parameters list height
          // first, so the client reads index 3 as width and index 4 as height.
          object[] fieldValue = new object[] { title, displayValue, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar };
          return fieldValue;
        }
        
        public static object[] GetImage_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar) { 
          // This only builds an IMG tag; the browser fetches the image in a separate request to
          // ExportFieldValue.aspx, with table, field and record each URL-encoded so values such as
          // "a&b" do not split the query string.
          string displayValue = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.UrlEncode(tableName) + "&Field=" + HttpUtility.UrlEncode(columnName) + "&Record=" + HttpUtility.UrlEncode(recordID) + "\"/>";
          object[] fieldValue = new object[] { title, displayValue, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar };
          return fieldValue;
        }

      // Custom Autocompletion
      public static string[] GetAutoCompletionList_UsersSearchArea_Base(string prefixText, int count) { 
        AuthorizePageMethod();
        // A static method has no page, so a fresh control instance is created just to run its
        // autocompletion logic.
        testing.UI.Controls.ShowUsersTablePage.UsersTableControl ctl=new testing.UI.Controls.ShowUsersTablePage.UsersTableControl();
        return ctl.GetAutoCompletionList_UsersSearchArea(  prefixText,  count);
      }

      /// <summary>
      /// The work runs only on the first request, and the finally block repeats the IsPostBack test
      /// so EndTransaction is called only when StartTransaction was; on a postback neither call
      /// happens.
      /// </summary>
      public void LoadData_Base() {
        try {
          if (!this.IsPostBack) {
            DbUtils.StartTransaction();
            this.UsersTableControl.LoadData();
            
            this.DataBind();
            
          }
        }
        catch (Exception ex) { MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message); } finally { if (!this.IsPostBack) DbUtils.EndTransaction(); }
      }
      #endregion
    #endregion

      
#endregion

    
}
}
