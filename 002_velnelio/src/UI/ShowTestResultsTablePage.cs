/*
 * Lists test results. Page_Load authorizes the user. On the first request it sets the validation
 * header and loads the table control within a database transaction. A postback whose __EVENTTARGET
 * is ChildWindowPostBack reloads and rebinds the table. Two static web methods let client script
 * fetch a field value or an image tag for popups, each delegating to a _Base method.
 * IRequiresSessionState gives the handler read/write session access.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.Services;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

namespace velnelio.UI
{
/// <summary>
/// List of the test results.
/// </summary>
public class ShowTestResultsTablePage : BaseApplicationPage, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.WebControls.Literal PageTitle;
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected BaseClasses.Web.UI.WebControls.ScrollCoordinates ScrollCoordinates;
    protected BaseClasses.Web.UI.WebControls.BasePageSettings PageSettings;
    protected System.Web.UI.ScriptManager scriptManager1;
    protected Header PageHeader;
    protected Menu MenuV;
    protected velnelio.UI.Controls.ShowTestResultsTablePage.TestResultsTableControl TestResultsTableControl;
    protected System.Web.UI.UpdatePanel TestResultsTableControlUpdatePanel;
    protected Footer PageFooter;
    protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;

    /// <summary>
    /// Construction only attaches the Init and Load handlers; no data is touched until Page_Load.
    /// </summary>
    public ShowTestResultsTablePage()
    {
        this.Initialize();
    }

    public void LoadData()
    {
        this.LoadData_Base();
    }

    /// <summary>
    /// Page method exposed to client script; the work happens in GetRecordFieldValue_Base.
    /// </summary>
    [WebMethod]
    public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        return GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }

    [WebMethod]
    public static object[] GetImage(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        return GetImage_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }

    /// <summary>
    /// Calls only RegisterClientScript, without chaining to base.BasePage_PreRender.
    /// </summary>
    protected override void BasePage_PreRender(object sender, EventArgs e)
    {
        base.RegisterClientScript();
    }

    private void Initialize()
    {
        this.Init += new EventHandler(Page_InitializeEventHandlers);
        this.Load += new EventHandler(Page_Load);
    }

    /// <summary>
    /// Virtual and empty, so a subclass can attach handlers during Init; nothing is wired here.
    /// </summary>
    protected virtual void Page_InitializeEventHandlers(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Authorize runs before anything else on every request. After the first load the method
    /// returns, so the refresh branch below runs only on postbacks.
    /// </summary>
    protected virtual void Page_Load(object sender, EventArgs e)
    {
        this.Authorize(this.GetAuthorizedRoles());

        if (!this.IsPostBack)
        {
            this.ValidationSummary1.HeaderText = GetResourceValue("ValidationSummaryHeaderText", "velnelio");
            this.LoadData();
            return;
        }

        // A reload happens only when the event target equals ChildWindowPostBack; other postbacks
        // skip loading here.
        if (this.Request["__EVENTTARGET"] == "ChildWindowPostBack")
        {
            try
            {
                // The finally block always ends this transaction, even when loading throws, and
                // the error is shown as a script alert.
                DbUtils.StartTransaction();
                this.TestResultsTableControl.LoadData();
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

    /// <summary>
    /// AuthorizePageMethod is called before the field is read. The array places width before
    /// height: height 300 and width 500 give {title, content, persist, 500, 300,
    /// popupWindowScrollBar}.
    /// </summary>
    public static object[] GetRecordFieldValue_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        AuthorizePageMethod();
        string content = NetUtils.EncodeStringForHtmlDisplay(MiscUtils.GetFieldData(tableName, recordID, columnName));
        return new object[] { title, content, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar };
    }

    /// <summary>
    /// Builds an IMG tag pointing at ExportFieldValue.aspx. Each query value is URL-encoded
    /// separately while the separating ampersands stay literal, so a table name "a b" becomes
    /// Table=a+b.
    /// </summary>
    public static object[] GetImage_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        string content = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.UrlEncode(tableName) + "&Field=" + HttpUtility.UrlEncode(columnName) + "&Record=" + HttpUtility.UrlEncode(recordID) + "\"/>";
        return new object[] { title, content, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar };
    }

    public void LoadData_Base()
    {
        try
        {
            // Both transaction calls are guarded by !IsPostBack, which is fixed for the request,
            // so they pair. On a postback nothing happens, and a failure becomes an alert under
            // Page_Load_Error_Message.
            if (!this.IsPostBack)
            {
                DbUtils.StartTransaction();
                this.TestResultsTableControl.LoadData();
                this.DataBind();
            }
        }
        catch (Exception ex)
        {
            MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
        }
        finally
        {
            if (!this.IsPostBack)
            {
                DbUtils.EndTransaction();
            }
        }
    }
}

}
