/*
 * Serves a page that lists bugs summary records in a table, with search, date-range and drop-down
 * filters and buttons for editing, copying, deleting, exporting and importing, and hands row
 * loading to the BugsSummaryTableControl declared in the markup. The constructor attaches
 * Page_Load, which checks roles first. On the first request it loads the table control in a
 * database transaction and data-binds the page; on a postback it reloads only when a child window
 * posted back. Static web methods give client script an HTML-encoded field value, an image tag for
 * a field, and search-box completions, each through a matching _Base method.
 */
namespace testing.UI {
  #region Section 1: Using Directives

  using System;
  using System.Web;
  using System.Web.SessionState;
  using System.Web.Security;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.Web.UI.HtmlControls;
  using AjaxControlToolkit;
  using BaseClasses;
  using BaseClasses.Web.UI.WebControls;
  using BaseClasses.Utils;
  using BaseClasses.Data;
  using BaseClasses.Security;

  using Sample.Web.UI.Compatibility;
  using testing.Business;
  using testing.Data;
  using testing.UI.Controls;

  #endregion

  /// <summary>
  /// Represents the ShowBugsSummaryTable page.
  /// </summary>
  /// <remarks>
  /// <para>The page mark-up is defined in the file named ShowBugsSummaryTablePage.aspx.</para>
  /// <para>The logic for the page is written in the file
  ///  named ShowBugsSummaryTablePage.aspx.cs.</para>
  /// </remarks>
  
  public class ShowBugsSummaryTablePage : BaseApplicationPage, IRequiresSessionState
  {
  #region Declarations
    /// <summary>
    /// Each protected field is filled from the markup control with the same ID, so a field and its
    /// control must be renamed together.
    /// </summary>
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
    /// Label for the total item count shown beside the table title.
    /// </summary>
    protected System.Web.UI.WebControls.Label BugsSummaryTotalItems;
    protected System.Web.UI.WebControls.TextBox BugsSummarySearchArea;
    protected AjaxControlToolkit.AutoCompleteExtender BugsSummarySearchAreaAutoCompleteExtender;
    protected ThemeButton BugsSummarySearchButton;
    protected ThemeButton BugsSummaryFilterButton;
    protected System.Web.UI.WebControls.Literal DateLabel1;
    /// <summary>
    /// DateFromFilter and DateToFilter, each with its own calendar extender, bound the date range
    /// filter; DateRangeFilterText sits between them.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox DateFromFilter;
    protected CalendarExtendarClass DateFromFilterCalenderExtender;
    protected System.Web.UI.WebControls.Label DateRangeFilterText;
    protected System.Web.UI.WebControls.TextBox DateToFilter;
    protected CalendarExtendarClass DateToFilterCalenderExtender;
    protected System.Web.UI.WebControls.Literal userIDLabel;
    protected System.Web.UI.WebControls.DropDownList userIDFilter;
    protected System.Web.UI.WebControls.Literal PriorityIDLabel;
    protected System.Web.UI.WebControls.DropDownList PriorityIDFilter;
    protected System.Web.UI.WebControls.Literal StatusIDLabel1;
    protected System.Web.UI.WebControls.DropDownList StatusIDFilter;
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
    /// <summary>
    /// Header check box for toggling every row in the table.
    /// </summary>
    protected System.Web.UI.WebControls.CheckBox BugsSummaryToggleAll;
    /// <summary>
    /// Column headers are LinkButtons, which raise a postback when clicked; the Note and
    /// ImageAttachment headers are plain Literals.
    /// </summary>
    protected System.Web.UI.WebControls.LinkButton BugIdLabel;
    protected System.Web.UI.WebControls.LinkButton DateLabel;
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
    /// Repeater that renders one row per record of the table control.
    /// </summary>
    protected System.Web.UI.WebControls.Repeater BugsSummaryTableControlRepeater;
    /// <summary>
    /// Table control that holds the listed records; both load paths call its LoadData before the
    /// page-wide DataBind.
    /// </summary>
    protected testing.UI.Controls.ShowBugsSummaryTablePage.BugsSummaryTableControl BugsSummaryTableControl;
    protected System.Web.UI.UpdatePanel BugsSummaryTableControlUpdatePanel;
    protected Footer PageFooter;
    protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;
  #endregion

    public ShowBugsSummaryTablePage(): base()
    {
      // Only registers lifecycle handlers; the table is not loaded until the Load event.
      this.Initialize();
    }

    /// <summary>
    /// This event occurs to load data from the data-source or in case of postback - the current state from the web-server.
    /// </summary>
    public void LoadData()
    {
      // LoadData_Base loads nothing when IsPostBack is true, so this loads the table only on a
      // first request.
      this.LoadData_Base();
    }

  #region Web Methods
    /// <summary>
    /// Page method for client script; with no page instance available, it forwards to the static
    /// _Base method.
    /// </summary>
    [System.Web.Services.WebMethod()]
    static public object[] GetRecordFieldValue(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
      return GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }

    [System.Web.Services.WebMethod()]
    static public object[] GetImage(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
      return GetImage_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }
   
    /// <summary>
    /// Passes the typed prefix and the requested entry count unchanged to the _Base method.
    /// </summary>
    [System.Web.Services.WebMethod()]
    static public string[] GetAutoCompletionList_BugsSummarySearchArea(string prefixText, int count)
    {
      return GetAutoCompletionList_BugsSummarySearchArea_Base(prefixText, count);
    }
    #endregion

    #region Event Handlers
    
    protected override void BasePage_PreRender(object sender, System.EventArgs e)
    {
      // Client script is registered in pre-render on every request.
      this.RegisterClientScript();
    }

    private void Initialize()
    {
      this.Init += new EventHandler(Page_InitializeEventHandlers);
      // Handlers are attached before the lifecycle begins, so Init and Load fire for every
      // request, postbacks included.
      this.Load += new EventHandler(Page_Load);
    }

    /// <summary>
    /// Empty Init hook that a derived page can override to attach control event handlers.
    /// </summary>
    protected virtual void Page_InitializeEventHandlers(object sender, EventArgs e)
    {
    }

    protected virtual void Page_Load(object sender, System.EventArgs e)
    {
      // Authorization comes before any data access on both first requests and postbacks.
      this.Authorize((string[])GetAuthorizedRoles());
      if (!this.IsPostBack)
      {
        this.ValidationSummary1.HeaderText = GetResourceValue("ValidationSummaryHeaderText", "testing");
        this.LoadData();
      }
      else
      {
        // This code block is called only in case of postback.
        if (Request["__EVENTTARGET"] == "ChildWindowPostBack")
        {
          // This code block is called only if the postback was initiated by a child window of this page.

          //Refresh Page
          try
          {
            // The refresh gets its own transaction, which the finally block ends even when loading
            // or binding throws.
            DbUtils.StartTransaction();
            this.BugsSummaryTableControl.LoadData();
            this.DataBind();
          }
          catch(Exception ex)
          {
            // The exception message reaches the user as a script alert, and the request still
            // completes.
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

    #region Events
    /// <summary>
    /// Returns the HTML-encoded value of the given field of the given record, together with the
    /// settings of the popup window that displays it.
    /// </summary>
    public static object[] GetRecordFieldValue_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
      // Page methods skip Page_Load, so the method checks authorization itself before reading
      // data.
      AuthorizePageMethod();
      string value = NetUtils.EncodeStringForHtmlDisplay(MiscUtils.GetFieldData(tableName, recordID, columnName));
      // Height and width swap places in the result: height 300 and width 500 give { title, value,
      // persist, 500, 300, scrollBar }.
      return new object[] { title, value, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
    }

    /// <summary>
    /// Returns an image tag that shows the given field of the given record, together with the
    /// settings of the popup window that displays it.
    /// </summary>
    public static object[] GetImage_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
      // Table, field and record are URL-encoded into the query, so a record ID such as "a b"
      // becomes "a+b"; the returned tag makes the browser request the image from the shared export
      // page.
      String value = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.UrlEncode(tableName) + "&Field=" + HttpUtility.UrlEncode(columnName) + "&Record=" + HttpUtility.UrlEncode(recordID) + "\"/>";
      return new object[] { title, value, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar };
    }

    public static string[] GetAutoCompletionList_BugsSummarySearchArea_Base(string prefixText, int count)
    {
      AuthorizePageMethod();
      testing.UI.Controls.ShowBugsSummaryTablePage.BugsSummaryTableControl c;
      // A new table control, outside any control tree, supplies the completions, since a static
      // method has no page to take one from.
      c = new testing.UI.Controls.ShowBugsSummaryTablePage.BugsSummaryTableControl();
      return c.GetAutoCompletionList_BugsSummarySearchArea(prefixText, count);
    }
   #endregion

  #region Methods
    
    /// <summary>
    /// On a postback neither IsPostBack test passes, so no data is loaded and no transaction is
    /// opened or closed.
    /// </summary>
    public void LoadData_Base()
    {
      // Try/Catch block is necessary for transaction support, and wraps all database operations on this page.
      try
      {
        if (!IsPostBack) {
          // The matching IsPostBack test in the finally block ends the transaction only on the
          // requests that started it.
          DbUtils.StartTransaction();
        
          this.BugsSummaryTableControl.LoadData();
          this.DataBind();
        }
      }
      catch(Exception ex)
      {
        // Uses the same alert key as the child-window reload, Page_Load_Error_Message.
        MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
      }
      finally
      {
        if (!IsPostBack)
          DbUtils.EndTransaction();
      }
    }
  #endregion
}
}
