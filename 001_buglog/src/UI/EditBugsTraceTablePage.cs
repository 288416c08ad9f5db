/*
 * Code-behind for a page that lists bug-trace records in a table control, with filter drop-downs,
 * paging and row buttons. The constructor hooks Page_Load. Page_Load checks roles on every request
 * and loads data inside a database transaction on the first request. On a postback whose event
 * target is ChildWindowPostBack, it reloads only the table control and rebinds. Load errors reach
 * the browser as a script alert rather than failing the request, and two static web methods return
 * field text or an image tag for a popup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BaseClasses;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;

using Sample.Web.UI.Compatibility;

using buglog;

namespace buglog.UI
{
#region Section 1: Place your customizations here.




#endregion

  
public class EditBugsTraceTablePage : BaseApplicationPage, IRequiresSessionState {

    /// <summary>
    /// Each protected control field is set by ASP.NET from the server control with the same ID in
    /// the page markup, so renaming one means changing the markup too.
    /// </summary>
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
    protected System.Web.UI.WebControls.Literal AssignedToLabel3;
    protected System.Web.UI.WebControls.DropDownList AssignedToFilter1;
    protected System.Web.UI.WebControls.Literal FixedByLabel3;
    protected System.Web.UI.WebControls.DropDownList FixedByFilter1;
    protected System.Web.UI.WebControls.ImageButton BugsTraceAddButton1;
    protected System.Web.UI.WebControls.ImageButton BugsTraceEditButton1;
    protected System.Web.UI.WebControls.ImageButton BugsTraceDeleteButton1;
    protected System.Web.UI.WebControls.ImageButton BugsTraceSaveButton1;
    protected System.Web.UI.WebControls.ImageButton BugsTraceRefreshButton1;
    protected System.Web.UI.WebControls.ImageButton BugsTraceResetButton1;
    protected Pagination BugsTracePagination1;
    protected System.Web.UI.WebControls.CheckBox BugsTraceToggleAll1;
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
    protected buglog.UI.Controls.EditBugsTraceTablePage.BugsTraceTableControl1 BugsTraceTableControl1;
    protected System.Web.UI.UpdatePanel BugsTraceTableControl1UpdatePanel;
    protected Footer PageFooter;
    protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;
  
  #region Methods

      /// <summary>
      /// Handlers are wired in the constructor so they are attached before the page lifecycle
      /// raises Init and Load.
      /// </summary>
      public EditBugsTraceTablePage() { this.Initialize(); }

    /// <summary>
    /// Delegates to LoadData_Base, which does nothing on a postback.
    /// </summary>
    public void LoadData() {
      LoadData_Base();
    }

    /// <summary>
    /// Static and marked WebMethod, so client script can call it without a page instance; it cannot
    /// reach the page's controls or Page_Load.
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
    /// Replaces the base PreRender handler, so only RegisterClientScript runs here.
    /// </summary>
    protected override void BasePage_PreRender(object sender, System.EventArgs e) {
      base.RegisterClientScript();
    }
    
    private void Initialize() {
      this.Init += new EventHandler(Page_InitializeEventHandlers);
      this.Load += new EventHandler(Page_Load);
    }
    
    /// <summary>
    /// Empty and virtual on this page; it runs at Init, where control events can be attached before
    /// postback events fire.
    /// </summary>
    protected virtual void Page_InitializeEventHandlers(object sender, System.EventArgs e)
    {
    }

    /// <summary>
    /// Authorize runs before either branch, so the ChildWindowPostBack reload is also limited to
    /// GetAuthorizedRoles. A postback with any other event target loads nothing here.
    /// </summary>
    protected virtual void Page_Load(object sender, System.EventArgs e) {
      this.Authorize(this.GetAuthorizedRoles());
      if (!IsPostBack) {
        ((Sample.Web.UI.Compatibility.ValidationSummary)ValidationSummary1).HeaderText = GetResourceValue("ValidationSummaryHeaderText", "buglog");
        this.LoadData();
      } else if (Request["__EVENTTARGET"] == "ChildWindowPostBack") {
        try {
          DbUtils.StartTransaction();
          BugsTraceTableControl1.LoadData();
          this.DataBind();
        } catch (Exception ex) {
          MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
        } finally {
          DbUtils.EndTransaction();
        }
      }
    }

    /// <summary>
    /// Casts Context.Profile and the application instance to typed versions; a mismatched runtime
    /// type throws InvalidCastException.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; } }
    protected ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)this.Context.ApplicationInstance; } }
  
  #endregion
  
  #region Base Class Specific Code
  
    /// <summary>
    /// Runs AuthorizePageMethod before reading, since a static page method skips Page_Load. Slots
    /// are 0 title, 1 value, 2 persist, 3 width, 4 height, 5 scroll bar. Width comes before height,
    /// the reverse of the parameter order.
    /// </summary>
    public static object[] GetRecordFieldValue_Base(String tableName, String recordID, String columnName, String title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar) {
      object[] results = new object[6];
      AuthorizePageMethod();
      string value = NetUtils.EncodeStringForHtmlDisplay(MiscUtils.GetFieldData(tableName, recordID, columnName));
      results[0] = title;
      results[1] = value;
      results[2] = persist;
      results[3] = popupWindowWidth;
      results[4] = popupWindowHeight;
      results[5] = popupWindowScrollBar;
      return results;
    }
    
    /// <summary>
    /// Reads no data itself: it returns an IMG tag whose URL the browser then requests. For table
    /// T, column C and record 5, the value is &lt;IMG src
    /// ="../Shared/ExportFieldValue.aspx?Table=T&amp;Field=C&amp;Record=5"/&gt;.
    /// </summary>
    public static object[] GetImage_Base(String tableName, String recordID, String columnName, String title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar) {
      object[] results = new object[6];
      string value = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.HtmlAttributeEncode(tableName) + "&Field=" + HttpUtility.HtmlAttributeEncode(columnName) + "&Record=" + HttpUtility.HtmlAttributeEncode(recordID) + "\"/>";
      results[0] = title;
      results[1] = value;
      results[2] = persist;
      results[3] = popupWindowWidth;
      results[4] = popupWindowHeight;
      results[5] = popupWindowScrollBar;
      return results;
    }
    
    /// <summary>
    /// The IsPostBack test is repeated in finally so EndTransaction pairs only with
    /// StartTransaction. A load error becomes a script alert and the transaction is still ended.
    /// </summary>
    public void LoadData_Base() {
      try {
        if (!IsPostBack) {
          DbUtils.StartTransaction();

          BugsTraceTableControl1.LoadData();
          this.DataBind();
        }

      } catch (Exception ex) {
        MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
      } finally {
        if (!IsPostBack) {
          DbUtils.EndTransaction();
        }
      }
    }
  
    #region Section 2: Do not modify this section.
    
    #endregion
    
  #endregion

}
  

}
