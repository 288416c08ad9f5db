/*
 * Serves a search-and-edit page for user records, where the page authorizes each request and
 * drives loading while the embedded UsersRecordControl does the record work. On the first request
 * Page_Load calls LoadData, which opens a DbUtils transaction, loads the record control, binds the
 * page and closes the transaction. A postback whose event target is ChildWindowPostBack repeats
 * that load and bind. Static page methods let client script fetch one field's HTML-encoded text,
 * an image tag for a stored field, or completions for the search box, each returning plain arrays
 * without touching page state.
 */
#region "Imports"

using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using BaseClasses.Web.UI.WebControls;

using testing;
using testing.Business;
using testing.Data;
using testing.UI.Controls.SearchEditUsersPage;

#endregion

namespace testing.UI
{
public class SearchEditUsersPage
        : BaseApplicationPage, System.Web.SessionState.IRequiresSessionState
{
    

  #region "Controls"

  /// <summary>
  /// ASP.NET fills each of these fields with the markup control of the same ID, so renaming a field
  /// means renaming the control ID in the markup too.
  /// </summary>
  protected System.Web.UI.WebControls.Literal PageTitle;
  protected System.Web.UI.HtmlControls.HtmlHead Head1;
  protected BaseClasses.Web.UI.WebControls.ScrollCoordinates ScrollCoordinates;
  protected BaseClasses.Web.UI.WebControls.BasePageSettings PageSettings;
  protected System.Web.UI.ScriptManager scriptManager1;
  protected Header PageHeader;
  protected Menu MenuV;
  protected System.Web.UI.UpdateProgress UsersRecordControlUpdateProgress;
  protected System.Web.UI.WebControls.Literal UsersTitle;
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
  protected System.Web.UI.WebControls.ListBox UserNameFilter;
  protected System.Web.UI.WebControls.ImageButton UsersNewButton;
  protected System.Web.UI.WebControls.ImageButton UsersCopyButton;
  protected System.Web.UI.WebControls.ImageButton UsersDeleteButton;
  protected System.Web.UI.WebControls.ImageButton UsersSaveButton;
  protected System.Web.UI.WebControls.ImageButton UsersRefreshButton;
  protected System.Web.UI.WebControls.ImageButton UsersResetButton;
  protected PaginationShort UsersPagination;
  protected System.Web.UI.WebControls.Literal RegistrationDateLabel1;
  protected System.Web.UI.WebControls.TextBox RegistrationDate;
  protected CalendarExtendarClass RegistrationDateCalendarExtender;
  protected Sample.Web.UI.Compatibility.RequiredFieldValidator RegistrationDateRequiredFieldValidator;
  protected BaseClasses.Web.UI.WebControls.TextBoxMaxLengthValidator RegistrationDateTextBoxMaxLengthValidator;
  protected System.Web.UI.WebControls.Literal UserNameLabel1;
  protected System.Web.UI.WebControls.TextBox UserName1;
  protected Sample.Web.UI.Compatibility.RequiredFieldValidator UserName1RequiredFieldValidator;
  protected BaseClasses.Web.UI.WebControls.TextBoxMaxLengthValidator UserName1TextBoxMaxLengthValidator;
  protected System.Web.UI.WebControls.Literal PasswordLabel;
  protected System.Web.UI.WebControls.TextBox Password;
  protected Sample.Web.UI.Compatibility.RequiredFieldValidator PasswordRequiredFieldValidator;
  protected BaseClasses.Web.UI.WebControls.TextBoxMaxLengthValidator PasswordTextBoxMaxLengthValidator;
  protected System.Web.UI.WebControls.Literal FirstNameLabel;
  protected System.Web.UI.WebControls.TextBox FirstName;
  protected Sample.Web.UI.Compatibility.RequiredFieldValidator FirstNameRequiredFieldValidator;
  protected BaseClasses.Web.UI.WebControls.TextBoxMaxLengthValidator FirstNameTextBoxMaxLengthValidator;
  protected System.Web.UI.WebControls.Literal LastNameLabel;
  protected System.Web.UI.WebControls.TextBox LastName;
  protected Sample.Web.UI.Compatibility.RequiredFieldValidator LastNameRequiredFieldValidator;
  protected BaseClasses.Web.UI.WebControls.TextBoxMaxLengthValidator LastNameTextBoxMaxLengthValidator;
  protected System.Web.UI.WebControls.Literal EmailAddressLabel;
  protected System.Web.UI.WebControls.TextBox EmailAddress;
  protected Sample.Web.UI.Compatibility.RequiredFieldValidator EmailAddressRequiredFieldValidator;
  protected BaseClasses.Web.UI.WebControls.TextBoxMaxLengthValidator EmailAddressTextBoxMaxLengthValidator;
  protected System.Web.UI.WebControls.Literal RoleLabel;
  protected System.Web.UI.WebControls.DropDownList Role;
  protected Sample.Web.UI.Compatibility.RequiredFieldValidator RoleRequiredFieldValidator;
  protected System.Web.UI.WebControls.Panel UsersRecordControlPanel;
  protected testing.UI.Controls.SearchEditUsersPage.UsersRecordControl UsersRecordControl;
  protected System.Web.UI.UpdatePanel UsersRecordControlUpdatePanel;
  protected Footer PageFooter;
  protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
  protected System.Web.UI.HtmlControls.HtmlForm Form1;
  protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;

  #endregion

  /// <summary>
  /// Handlers are attached in the constructor so they are in place before the page life cycle
  /// raises Init and Load.
  /// </summary>
  public SearchEditUsersPage()
  {
    this.Initialize();
  }

  private void Initialize()
  {
    this.Init += new EventHandler(this.Page_InitializeEventHandlers);
    this.Load += new EventHandler(this.Page_Load);
  }

  #region "Event Handlers"


  /// <summary>
  /// Runs during Init, before postback events fire; this page attaches no handlers of its own here.
  /// </summary>
  protected virtual void Page_InitializeEventHandlers(object sender, EventArgs e)
  {
  }


  /// <summary>
  /// Declared new, so it hides rather than overrides any base Page_Load; Initialize binds the Load
  /// event to this method. Authorization runs on every request before any data work.
  /// </summary>
  protected virtual new void Page_Load(object sender, EventArgs e)
  {
      this.Authorize(this.GetAuthorizedRoles());
      if (!this.IsPostBack)
      {
        this.ValidationSummary1.HeaderText = this.GetResourceValue("ValidationSummaryHeaderText", "testing");
        this.LoadData();
      }      
      else
      {
        // __EVENTTARGET is the ASP.NET postback field naming the event source. Only the exact
        // value ChildWindowPostBack reloads the record control here; other postbacks skip this
        // reload.
        if (Request["__EVENTTARGET"] == "ChildWindowPostBack")
        {
          try 
          {
            // The load and bind share one transaction. EndTransaction in finally closes it even
            // when loading throws, and the exception text is shown as a script alert instead of
            // failing the request.
            DbUtils.StartTransaction();
            this.UsersRecordControl.LoadData();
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

  /// <summary>
  /// Replaces the base pre-render handler; the only call made here is RegisterClientScript.
  /// </summary>
  protected override void BasePage_PreRender(object sender, EventArgs e)
  {
    base.RegisterClientScript();
  }

  #endregion


  #region "Helper Properties"

  /// <summary>
  /// The cast throws InvalidCastException if the context profile is of another type.
  /// </summary>
  protected System.Web.Profile.DefaultProfile Profile
  {
    get
    {
      return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
    }
  }

  protected ASP.global_asax ApplicationInstance
  {
    get
    {
      return ((ASP.global_asax)(this.Context.ApplicationInstance));
    }
  }

  #endregion

  #region "Helper Functions"

        /// <summary>
        /// Page_Load calls this only on the first request, so the IsPostBack guards in
        /// LoadData_Base always pass from there. A caller on a postback gets no load and no
        /// transaction.
        /// </summary>
        public void LoadData()
        {
            this.LoadData_Base();
        }

        public void LoadData_Base()
        {
            try
            {
                if (!this.IsPostBack)
                {
                    DbUtils.StartTransaction();
                    this.UsersRecordControl.LoadData();
                    this.DataBind();
                }
            }
            catch (Exception ex)
            {
                MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
            }
            finally
            {
                // Uses the same guard as the try block, so EndTransaction runs only when the
                // first-request branch was entered.
                if (!this.IsPostBack)
                {
                    DbUtils.EndTransaction();
                }
            }
        }

        /// <summary>
        /// Static page method that client script can call. It has no page instance, so it relies on
        /// its arguments and static helpers only.
        /// </summary>
        [System.Web.Services.WebMethod()]
        public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, 
                string title, bool persist, int popupWindowHeight, int popupWindowWidth,  bool popupWindowScrollBar)
        {
            return GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
        }

        public static object[] GetRecordFieldValue_Base(string tableName, string recordID, string columnName, 
                string title, bool persist, int popupWindowHeight, int popupWindowWidth,  bool popupWindowScrollBar)
        {
            // Authorization is checked before any data is read. The field text is HTML-encoded so
            // markup stored in the field displays as literal text in the popup.
            AuthorizePageMethod();
            string content = NetUtils.EncodeStringForHtmlDisplay(MiscUtils.GetFieldData(tableName, recordID, columnName));
            // Width comes before height in the result even though the parameters list height
            // first. For example, height 300 and width 400 give result[3] = 400 and result[4] =
            // 300.
            object[] result = { title, content, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar };
            return result;
        }

        [System.Web.Services.WebMethod()]
        public static object[] GetImage(string tableName, string recordID, string columnName, 
                string title, bool persist, int popupWindowHeight, int popupWindowWidth,  bool popupWindowScrollBar)
        {
            return GetImage_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
        }

        public static object[] GetImage_Base(string tableName, string recordID, string columnName, 
                string title, bool persist, int popupWindowHeight, int popupWindowWidth,  bool popupWindowScrollBar)
        {
            // Builds markup only and reads no data; the browser fetches the image through
            // ExportFieldValue.aspx. Each query value is URL-encoded, so a record ID "a b" becomes
            // Record=a+b.
            string content = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.UrlEncode(tableName) + "&Field=" + HttpUtility.UrlEncode(columnName) + "&Record=" + HttpUtility.UrlEncode(recordID) + "\"/>";
            object[] result = { title, content, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar };
            return result;
        }

        [System.Web.Services.WebMethod()]
        public static string[] GetAutoCompletionList_UsersSearchArea(string prefixText, int count)
        {
            return GetAutoCompletionList_UsersSearchArea_Base(prefixText, count);
        }

        public static string[] GetAutoCompletionList_UsersSearchArea_Base(string prefixText, int count)
        {
            // A static method has no page instance, so a fresh UsersRecordControl is created just
            // to run its completion lookup. prefixText and count are passed through unchanged.
            AuthorizePageMethod();
            testing.UI.Controls.SearchEditUsersPage.UsersRecordControl recordControl = new testing.UI.Controls.SearchEditUsersPage.UsersRecordControl();
            return recordControl.GetAutoCompletionList_UsersSearchArea(prefixText, count);
        }


#endregion    

  
}
  
}
