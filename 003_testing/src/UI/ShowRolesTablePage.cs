/*
 * Code-behind for a page that lists Roles records in RolesTableControl, with search, filter,
 * pagination, export and toolbar controls declared as fields. Construction attaches Page_Load to
 * Load and an empty Page_InitializeEventHandlers to Init, so this class attaches no handlers to
 * the toolbar buttons. Page_Load authorizes the user, then loads and binds the table on the first
 * request, or again on a ChildWindowPostBack, inside a DbUtils transaction that a finally block
 * ends and whose errors become an alert. Static page methods return a field value for a popup, an
 * image tag, and search-box suggestions built by a newly created RolesTableControl.
 */
using System;
using System.Data.Common;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;
using AjaxControlToolkit;

using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Web.UI.WebControls;

using testing.UI.Controls.ShowRolesTablePage;

namespace testing.UI
{
public class ShowRolesTablePage
        : BaseApplicationPage, System.Web.SessionState.IRequiresSessionState
{
        /// <summary>
        /// Fields named after markup controls; the page framework fills each from the control with
        /// the same ID, and a field with no matching control stays null.
        /// </summary>
        protected System.Web.UI.WebControls.Literal PageTitle;
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected BaseClasses.Web.UI.WebControls.ScrollCoordinates ScrollCoordinates;
        protected BaseClasses.Web.UI.WebControls.BasePageSettings PageSettings;
        protected System.Web.UI.ScriptManager scriptManager1;
        protected Header PageHeader;
        protected Menu MenuV;
        protected System.Web.UI.UpdateProgress RolesTableControlUpdateProgress;
        protected System.Web.UI.WebControls.Literal RolesTitle;
        protected System.Web.UI.WebControls.Label RolesTotalItems;
        protected System.Web.UI.WebControls.TextBox RolesSearchArea;
        protected AjaxControlToolkit.AutoCompleteExtender RolesSearchAreaAutoCompleteExtender;
        protected ThemeButton RolesSearchButton;
        protected System.Web.UI.WebControls.Literal RoleLabel;
        protected System.Web.UI.WebControls.DropDownList RoleFilter;
        protected System.Web.UI.WebControls.Literal UserIDLabel;
        protected System.Web.UI.WebControls.DropDownList UserIDFilter;
        protected System.Web.UI.WebControls.ImageButton RolesNewButton;
        protected System.Web.UI.WebControls.ImageButton RolesEditButton;
        protected System.Web.UI.WebControls.ImageButton RolesCopyButton;
        protected System.Web.UI.WebControls.ImageButton RolesDeleteButton;
        protected System.Web.UI.WebControls.ImageButton RolesPDFButton;
        protected System.Web.UI.WebControls.ImageButton RolesWordButton;
        protected System.Web.UI.WebControls.ImageButton RolesExportExcelButton;
        protected System.Web.UI.WebControls.ImageButton RolesExportButton;
        protected System.Web.UI.WebControls.ImageButton RolesImportButton;
        protected System.Web.UI.WebControls.ImageButton RolesRefreshButton;
        protected System.Web.UI.WebControls.ImageButton RolesResetButton;
        protected Pagination RolesPagination;
        protected System.Web.UI.WebControls.CheckBox RolesToggleAll;
        protected System.Web.UI.WebControls.LinkButton UserIDLabel1;
        protected System.Web.UI.WebControls.LinkButton RoleLabel1;
        protected System.Web.UI.WebControls.Repeater RolesTableControlRepeater;
        /// <summary>
        /// The table control that both loading paths act on; the autocomplete method uses a
        /// separate, newly created instance.
        /// </summary>
        protected testing.UI.Controls.ShowRolesTablePage.RolesTableControl RolesTableControl;
        protected System.Web.UI.UpdatePanel RolesTableControlUpdatePanel;
        protected Footer PageFooter;
        protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;
        

#region "Helper Properties"

 
  /// <summary>
  /// Casts the request's profile to its typed form; a different runtime type throws
  /// InvalidCastException.
  /// </summary>
  protected System.Web.Profile.DefaultProfile Profile
  {
    get
    {
      return ((System.Web.Profile.DefaultProfile)(base.Context.Profile));
    }
  }
  
  /// <summary>
  /// Same typed cast for the application instance.
  /// </summary>
  protected ASP.global_asax ApplicationInstance
  {
    get
    {
      return ((ASP.global_asax)(base.Context.ApplicationInstance));
    }
  }
#endregion

  
        public ShowRolesTablePage()
        {
            this.Initialize();
        }

        public void LoadData()
        {
            this.LoadData_Base();

        }

        [WebMethod()]
        public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
        {
            return GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);

        }
        [WebMethod()]
        public static object[] GetImage(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
        {
            return GetImage_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);

        }
        /// <summary>
        /// Static, so it has no access to this page's RolesTableControl and only forwards its
        /// arguments.
        /// </summary>
        [WebMethod()]
        public static string[] GetAutoCompletionList_RolesSearchArea(string prefixText, int count)
        {
            return GetAutoCompletionList_RolesSearchArea_Base(prefixText, count);
        }

        /// <summary>
        /// Replaces the base PreRender handler; for this page, PreRender runs only
        /// RegisterClientScript.
        /// </summary>
        protected override void BasePage_PreRender(System.Object sender, System.EventArgs e)
        {
            base.RegisterClientScript();
        }

        private void Initialize()
        {
        
          
            // Setup the event handlers
            this.Init += new EventHandler(this.Page_InitializeEventHandlers);
            this.Load += new EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Intentionally empty here: no button Click handlers are wired by this class.
        /// </summary>
        protected virtual void Page_InitializeEventHandlers(object sender, EventArgs e)
        {
          
        }

        protected virtual void Page_Load(object sender, EventArgs e)
        {
          // Authorization runs before any table data is loaded.
          Authorize(GetAuthorizedRoles());

          if (!this.IsPostBack)
          {
            this.ValidationSummary1.HeaderText = GetResourceValue("ValidationSummaryHeaderText", "testing");

            
          
            this.LoadData();
          
          }
          else
          {
            // Only a postback targeted at ChildWindowPostBack reloads and rebinds the table; other
            // postbacks keep their posted state.
            if (this.Request["__EVENTTARGET"] == "ChildWindowPostBack")
            {
              try
              {
              
                try
                {
                  // The outer finally ends the transaction even if starting it, loading or binding
                  // throws.
                  DbUtils.StartTransaction();
                  

                  this.RolesTableControl.LoadData();
                  this.DataBind();
                }
                catch (Exception ex)
                {
                  MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
                }
              }
              finally
              {
                DbUtils.EndTransaction();
              }
            
            }
          }
        }

        public static object[] GetRecordFieldValue_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
        {

          AuthorizePageMethod();
          // Fetches a single column value for one record and HTML-encodes it.
          string fieldValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(MiscUtils.GetFieldData(tableName, recordID, columnName));
          // Width comes before height here: for height 300 and width 400 the array is { title,
          // value, persist, 400, 300, scrollBar }.
          return new object[] { title, fieldValue, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar };

        }
        public static object[] GetImage_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
        {

          // Only builds an IMG tag; the image bytes come later from ExportFieldValue.aspx, using
          // the encoded query parameters.
          string fieldValue = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.HtmlAttributeEncode(tableName) + "&Field=" + HttpUtility.HtmlAttributeEncode(columnName) + "&Record=" + HttpUtility.HtmlAttributeEncode(recordID) + "\"/>";
          return new object[] { title, fieldValue, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar };

        }
      
        public static string[] GetAutoCompletionList_RolesSearchArea_Base(string prefixText, int count)
        {
            // Authorization is checked before the control is created; prefixText and count are
            // passed through as received.
            AuthorizePageMethod();
            testing.UI.Controls.ShowRolesTablePage.RolesTableControl TheControl = new testing.UI.Controls.ShowRolesTablePage.RolesTableControl();
            return TheControl.GetAutoCompletionList_RolesSearchArea(prefixText, count);
        }
        public void LoadData_Base()
        {

            try
            {
            
              // Does nothing on postback; only the first request starts a transaction and loads
              // the table.
              if (!this.IsPostBack)
              {
                DbUtils.StartTransaction();

                  this.RolesTableControl.LoadData();
                  this.DataBind();
              }
            }
            catch (Exception ex)
            {
                MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
            }
            finally
            {
                // Repeats the IsPostBack test so EndTransaction runs only when the transaction was
                // started above.
                if (!this.IsPostBack)
                {
                  DbUtils.EndTransaction();
                }
                
            }
        }
}

}
