/*
 * Serves the single-record roles page. Each request first checks the caller's roles. On the first
 * request one record control loads its data and the page binds inside a database transaction; a
 * ChildWindowPostBack repeats that. Failures become a browser alert carrying the exception
 * message. Static page methods serve client script: a field value encoded for HTML, an image tag
 * that points at the shared export page, and completions for the roles search box.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using testing.Business;

namespace testing.UI
{
// Web Page: SelectEditRolesPage (Roles/SelectEditRolesPage.aspx): browses the user-role assignments one at a time and edits them.
public class SelectEditRolesPage
        : BaseApplicationPage, IRequiresSessionState
{
    /// <summary>
    /// Record control loaded on the first request and reloaded after a ChildWindowPostBack.
    /// </summary>
    protected testing.UI.Controls.SelectEditRolesPage.RolesRecordControl RolesRecordControl;
    protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;

    public SelectEditRolesPage()
    {
        this.Init += new EventHandler(this.Page_InitializeEventHandlers);
        this.Load += new EventHandler(this.Page_Load);
    }

    protected virtual void Page_InitializeEventHandlers(object sender, EventArgs e)
    {
    }

    protected virtual void Page_Load(object sender, EventArgs e)
    {
        // Verify that the current user has access to this page
        this.Authorize(this.GetAuthorizedRoles());

        // A first request sets the validation summary header from the 'testing' resources and then
        // loads. Postbacks whose event target is not ChildWindowPostBack are left to other
        // handlers.
        if (!this.IsPostBack)
        {
            this.ValidationSummary1.HeaderText = this.GetResourceValue("ValidationSummaryHeaderText", "testing");
            this.LoadData();
        }
        else if (this.Request["__EVENTTARGET"] == "ChildWindowPostBack")
        {
            // A popup this page opened has changed data: reload it.
            try
            {
                DbUtils.StartTransaction();
                this.RolesRecordControl.LoadData();
                this.DataBind();
            }
            catch (Exception ex)
            {
                // The exception is not rethrown. Its message is registered as a script alert, and
                // the finally block closes the transaction.
                MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }
    }

    public void LoadData()
    {
        try
        {
            // LoadData works only on a first request. The finally block repeats the test so
            // EndTransaction runs only when StartTransaction did.
            if (!this.IsPostBack)
            {
                DbUtils.StartTransaction();
                this.RolesRecordControl.LoadData();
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

    [System.Web.Services.WebMethod()]
    public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        AuthorizePageMethod();
        // HTML-encoding keeps stored text from being rendered as markup in the popup.
        string content = NetUtils.EncodeStringForHtmlDisplay(MiscUtils.GetFieldData(tableName, recordID, columnName));
        // Width comes before height here, the reverse of the parameter order.
        return new object[] {title, content, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
    }

    [System.Web.Services.WebMethod()]
    public static object[] GetImage(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        // Example: table Roles, column Icon and record 5 produce src
        // ../Shared/ExportFieldValue.aspx?Table=Roles&Field=Icon&Record=5, with every part
        // URL-encoded.
        string content = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.UrlEncode(tableName) + "&Field=" + HttpUtility.UrlEncode(columnName) + "&Record=" + HttpUtility.UrlEncode(recordID) + "\"/>";
        return new object[] {title, content, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
    }

    [System.Web.Services.WebMethod()]
    public static string[] GetAutoCompletionList_RolesSearchArea(string prefixText, int count)
    {
        AuthorizePageMethod();
        // Static methods cannot reach the page's RolesRecordControl field, so a new control is
        // built only to call its completion lookup with the prefix and count.
        testing.UI.Controls.SelectEditRolesPage.RolesRecordControl ctl = new testing.UI.Controls.SelectEditRolesPage.RolesRecordControl();
        return ctl.GetAutoCompletionList_RolesSearchArea(prefixText, count);
    }
}

}
