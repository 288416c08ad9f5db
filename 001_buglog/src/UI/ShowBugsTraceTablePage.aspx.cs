/*
 * Drives a page that lists bugsTrace records through a repeater-based table control, with a search
 * box, filter drop-downs, pagination, column header link buttons and action buttons. Page_Load
 * authorizes the user, then on the first request loads and binds the table control inside a
 * transaction; a child-window postback reloads it the same way. Static page methods serve client
 * script: field values and image tags for popups, and suggestions for the search box. The
 * suggestions come from a freshly built table control, because a static method has no page
 * instance.
 */
namespace buglog.UI {
  using System;
  using System.Web;
  using System.Web.Security;
  using System.Web.SessionState;
  using System.Web.UI;
  using System.Web.UI.HtmlControls;
  using System.Web.UI.WebControls;
  using System.Web.UI.WebControls.WebParts;
  using System.Xml.Serialization;
  using BaseClasses;
  using BaseClasses.Web.UI.WebControls;
  using BaseClasses.Data;
  using BaseClasses.Utils;
  using buglog.Business;
  using ListControl=System.Web.UI.WebControls.ListControl;
  using GridView=System.Web.UI.WebControls.GridView;
  /// <summary>
  /// Contains the presentation logic for the ShowBugsTraceTablePage page.
  /// Page is used for displaying a table of all bugsTrace records.
  /// </summary>
  public class ShowBugsTraceTablePage : BaseApplicationPage {
    protected System.Web.UI.WebControls.Literal PageTitle;
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected BaseClasses.Web.UI.WebControls.ScrollCoordinates ScrollCoordinates;
    protected BaseClasses.Web.UI.WebControls.BasePageSettings PageSettings;
    protected System.Web.UI.ScriptManager scriptManager1;
    protected Header PageHeader;
    protected Menu MenuV;
    protected System.Web.UI.UpdateProgress BugsTraceTableControl1UpdateProgress;
    protected System.Web.UI.WebControls.Literal BugsTraceTitle1;
    protected System.Web.UI.WebControls.Label BugsTraceTotalItems1;
    protected System.Web.UI.WebControls.TextBox BugsTraceSearchArea;
    protected AjaxControlToolkit.AutoCompleteExtender BugsTraceSearchAreaAutoCompleteExtender;
    protected ThemeButton BugsTraceSearchButton;
    protected System.Web.UI.WebControls.Literal PriorityLabel;
    protected System.Web.UI.WebControls.DropDownList PriorityFilter;
    protected System.Web.UI.WebControls.Literal StatusLabel;
    protected System.Web.UI.WebControls.DropDownList StatusFilter;
    protected System.Web.UI.WebControls.Literal AssignedToLabel3;
    protected System.Web.UI.WebControls.DropDownList AssignedToFilter1;
    protected System.Web.UI.WebControls.ImageButton BugsTraceNewButton1;
    protected System.Web.UI.WebControls.ImageButton BugsTraceEditButton1;
    protected System.Web.UI.WebControls.ImageButton BugsTraceCopyButton1;
    protected System.Web.UI.WebControls.ImageButton BugsTraceDeleteButton1;
    protected System.Web.UI.WebControls.ImageButton BugsTracePDFButton1;
    protected System.Web.UI.WebControls.ImageButton BugsTraceWordButton1;
    protected System.Web.UI.WebControls.ImageButton BugsTraceExportExcelButton1;
    protected System.Web.UI.WebControls.ImageButton BugsTraceExportButton1;
    protected System.Web.UI.WebControls.ImageButton BugsTraceImportButton1;
    protected System.Web.UI.WebControls.ImageButton BugsTraceRefreshButton1;
    protected System.Web.UI.WebControls.ImageButton BugsTraceResetButton1;
    protected Pagination BugsTracePagination1;
    protected System.Web.UI.WebControls.CheckBox BugsTraceToggleAll1;
    protected System.Web.UI.WebControls.LinkButton BugIDLabel;
    protected System.Web.UI.WebControls.LinkButton DataLabel1;
    protected System.Web.UI.WebControls.LinkButton PriorityLabel1;
    protected System.Web.UI.WebControls.LinkButton StatusLabel1;
    protected System.Web.UI.WebControls.LinkButton AssignedToLabel2;
    protected System.Web.UI.WebControls.LinkButton FixedByLabel2;
    protected System.Web.UI.WebControls.LinkButton BugDescriptionLabel1;
    protected System.Web.UI.WebControls.LinkButton EnviromentLabel1;
    protected System.Web.UI.WebControls.LinkButton StepsToReproduceLabel1;
    protected System.Web.UI.WebControls.LinkButton NoteLabel1;
    protected System.Web.UI.WebControls.LinkButton UserIDLabel1;
    protected System.Web.UI.WebControls.Repeater BugsTraceTableControl1Repeater;
    /// <summary>
    /// The table control owns the record list; LoadData, the child-window reload and the search
    /// suggestions all go through this type.
    /// </summary>
    protected buglog.UI.Controls.ShowBugsTraceTablePage.BugsTraceTableControl1 BugsTraceTableControl1;
    protected System.Web.UI.UpdatePanel BugsTraceTableControl1UpdatePanel;
    protected Footer PageFooter;
    protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;

    /// <summary>
    /// Handlers are wired in the constructor so they are attached before Init is raised.
    /// </summary>
    public ShowBugsTraceTablePage() {
      this.Initialize();
    }

    // To customize, override this method in ShowBugsTraceTablePage.aspx.cs.
    public void LoadData() {
      // Delegates to LoadData_Base, which does nothing on a postback.
      this.LoadData_Base();
    } // LoadData

    /// <summary>
    /// Static page method; all arguments go unchanged to GetRecordFieldValue_Base.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static object[] GetRecordFieldValue(string tableName
                         , string recordID
                         , string columnName
                         , string title
                         , bool   persist
                         , int    popupWindowHeight
                         , int    popupWindowWidth
                         , bool   popupWindowScrollBar) {
      return GetRecordFieldValue_Base(tableName
                        , recordID
                        , columnName
                        , title
                        , persist
                        , popupWindowHeight
                        , popupWindowWidth
                        , popupWindowScrollBar);
    }

    /// <summary>
    /// Static page method for image columns; all arguments go unchanged to GetImage_Base.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static object[] GetImage(string tableName
                         , string recordID
                         , string columnName
                         , string title
                         , bool   persist
                         , int    popupWindowHeight
                         , int    popupWindowWidth
                         , bool   popupWindowScrollBar) {
      return GetImage_Base(tableName
                        , recordID
                        , columnName
                        , title
                        , persist
                        , popupWindowHeight
                        , popupWindowWidth
                        , popupWindowScrollBar);
    }

    /// <summary>
    /// Overrides the base pre-render handler so that at pre-render only the base class's
    /// RegisterClientScript runs.
    /// </summary>
    protected override void BasePage_PreRender(object sender, EventArgs e) {
        base.RegisterClientScript();
    }

    /// <summary>
    /// Static page method for search-box suggestions; prefixText and count pass unchanged to the
    /// _Base method.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static string[] GetAutoCompletionList_BugsTraceSearchArea(string prefixText, int count) {
      return GetAutoCompletionList_BugsTraceSearchArea_Base(prefixText, count);
    }

    #region Web Form Designer generated code
    /// <summary>
    /// This method is required for Web Forms Designer support.
    /// It must contain the required application logic when using the 
    /// visual designer for page design, layout and control modification.
    /// </summary>
    private void Initialize() {
      // Page_InitializeEventHandlers runs at Init and Page_Load at Load, on every request.
      this.Init += new EventHandler(this.Page_InitializeEventHandlers);
      this.Load += new EventHandler(this.Page_Load);
    }

    /// <summary>
    /// Initialize the event handlers.
    /// </summary>
    protected virtual void Page_InitializeEventHandlers(object sender, EventArgs e) {
    } // Init

    /// <summary>
    /// This method is executed when the page is loaded.
    /// </summary>
    protected virtual void Page_Load(object sender, EventArgs e) {
      // The role check runs before either branch loads any records.
      this.Authorize(this.GetAuthorizedRoles());
      if (! this.IsPostBack) {
        // Set header text of each control.
        this.ValidationSummary1.HeaderText = this.GetResourceValue("ValidationSummaryHeaderText", "buglog");
        this.LoadData();
      } else {
        // Only a ChildWindowPostBack target reloads the table; other postbacks, such as paging or
        // filtering, leave it to the table control's own handling.
        if (this.Request["__EVENTTARGET"] == "ChildWindowPostBack") {
          try {
            // EndTransaction is in finally so it runs even if loading throws; the error becomes a
            // script alert.
            DbUtils.StartTransaction();
            this.BugsTraceTableControl1.LoadData();
            this.DataBind();
          } catch (Exception ex) {
            MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
          } finally {
            DbUtils.EndTransaction();
          }
        }
      }
    } // Page_Load
    #endregion
    /// <summary>
    /// Checks access, reads the column value for one record and HTML-encodes it. Width comes before
    /// height in the array: height 300 and width 500 give {title, value, persist, 500, 300,
    /// scrollbar}.
    /// </summary>
    public static object[] GetRecordFieldValue_Base(string tableName
                         , string recordID
                         , string columnName
                         , string title
                         , bool   persist
                         , int    popupWindowHeight
                         , int    popupWindowWidth
                         , bool   popupWindowScrollBar) {
      string result = null;
              AuthorizePageMethod();
              result = NetUtils.EncodeStringForHtmlDisplay(MiscUtils.GetFieldData(tableName, recordID, columnName));
              return new object[] {title, result, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
    } // GetRecordFieldValue
    
    /// <summary>
    /// Builds an image tag for the shared export page with URL-encoded query values; a table name
    /// written with a space, such as bugs Trace, is sent as bugs+Trace.
    /// </summary>
    public static object[] GetImage_Base(string tableName
                         , string recordID
                         , string columnName
                         , string title
                         , bool   persist
                         , int    popupWindowHeight
                         , int    popupWindowWidth
                         , bool   popupWindowScrollBar) {
      string result = null;
              result = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + System.Web.HttpUtility.UrlEncode(tableName) + "&Field=" + System.Web.HttpUtility.UrlEncode(columnName) + "&Record=" + System.Web.HttpUtility.UrlEncode(recordID) + "\"/>";
              return new object[] {title, result, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
    } // GetImage
    
    /// <summary>
    /// Checks access, then builds a new table control only to call its suggestion method. That
    /// control is a new instance, not the one on the user's page, and the typed prefix and count
    /// are passed through as given.
    /// </summary>
    public static string[] GetAutoCompletionList_BugsTraceSearchArea_Base(string prefixText, int count) {
      AuthorizePageMethod();
      buglog.UI.Controls.ShowBugsTraceTablePage.BugsTraceTableControl1 ctl = new buglog.UI.Controls.ShowBugsTraceTablePage.BugsTraceTableControl1();
      return ctl.GetAutoCompletionList_BugsTraceSearchArea(prefixText, count);
    } // GetAutoCompletionList_BugsTraceSearchArea
    
    /// <summary>
    /// Loads only on the first request. The second IsPostBack test in finally keeps EndTransaction
    /// paired with StartTransaction.
    /// </summary>
    public void LoadData_Base() {
      try {
        if (this.IsPostBack == false) {
          DbUtils.StartTransaction();
          this.BugsTraceTableControl1.LoadData();
          this.DataBind();
        }
      } catch (Exception ex) {
        // A load failure is shown as a script alert keyed Page_Load_Error_Message, and the page
        // renders without its rows.
        MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
      } finally {
        if (this.IsPostBack == false) {
          DbUtils.EndTransaction();
        }
      }
    } // LoadData
  } // class ShowBugsTraceTablePage
} // namespace buglog.UI
