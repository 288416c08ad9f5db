/*
 * Assigns a user a role by saving one record through RolesRecordControl, and runs every load and
 * save inside a DbUtils transaction begun and ended in the same request. The constructor hooks
 * Init, which wires the Save and Cancel buttons, and Load, which authorizes the user. Load then
 * fills the form on the first request, or reloads it after a child-window postback. Save commits
 * the record and then either goes back or, in popup mode signalled by the Target query value,
 * returns the new key to the opener and closes the window.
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
// Web Page: AddRolesPage (Roles/AddRolesPage.aspx): gives a user a role (or copies the assignment in the Roles parameter).
public class AddRolesPage
        : BaseApplicationPage, IRequiresSessionState
{
    /// <summary>
    /// The role form: LoadData populates it, SaveData persists it, and its DataSource is the record
    /// read back after the commit.
    /// </summary>
    protected testing.UI.Controls.AddRolesPage.RolesRecordControl RolesRecordControl;
    protected ThemeButton SaveButton;
    protected ThemeButton CancelButton;
    protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;

    public AddRolesPage()
    {
        this.Init += new EventHandler(this.Page_InitializeEventHandlers);
        this.Load += new EventHandler(this.Page_Load);
    }

    protected virtual void Page_InitializeEventHandlers(object sender, EventArgs e)
    {
        // Wiring at Init means the handlers exist before ASP.NET dispatches postback events, which
        // happens after Load.
        this.SaveButton.Button.Click += new EventHandler(this.SaveButton_Click);
        this.CancelButton.Button.Click += new EventHandler(this.CancelButton_Click);
    }

    protected virtual void Page_Load(object sender, EventArgs e)
    {
        // Verify that the current user has access to this page
        this.Authorize(this.GetAuthorizedRoles());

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
                // A separate transaction is needed here because LoadData only works when
                // IsPostBack is false, so it would do nothing on this postback.
                DbUtils.StartTransaction();
                this.RolesRecordControl.LoadData();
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

    public void LoadData()
    {
        try
        {
            // The same IsPostBack check guards both the start and the end, keeping them paired; a
            // postback call is a no-op.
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
        string content = NetUtils.EncodeStringForHtmlDisplay(MiscUtils.GetFieldData(tableName, recordID, columnName));
        // The field text is HTML-encoded for literal display. The result lists width before
        // height, opposite to the parameter order, so the client reads index 3 as width.
        return new object[] {title, content, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
    }

    [System.Web.Services.WebMethod()]
    public static object[] GetImage(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        // Each query value is URL-encoded so reserved characters such as & cannot break the
        // ExportFieldValue link.
        string content = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.UrlEncode(tableName) + "&Field=" + HttpUtility.UrlEncode(columnName) + "&Record=" + HttpUtility.UrlEncode(recordID) + "\"/>";
        return new object[] {title, content, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
    }

    // Saves the record, then goes back; in a popup (Target) the new value is handed to the
    // opener's dropdown (DFKA names the column whose value it shows) and the window closes.
    public virtual void SaveButton_Click(object sender, EventArgs args)
    {
        bool shouldRedirect = true;
        string target = null;
        try
        {
            DbUtils.StartTransaction();
            // On a detected page refresh, SaveData is skipped while the commit and popup handling
            // still proceed.
            if (!this.IsPageRefresh)
            {
                this.RolesRecordControl.SaveData();
            }
            this.CommitTransaction(sender);

            // Target is read only after the commit, so a rolled-back save never reaches the
            // opener.
            target = this.Request.QueryString["Target"];
            if (target != null)
            {
                shouldRedirect = false;
                if (this.RolesRecordControl.DataSource != null)
                {
                    // cVal is the saved RoleID. pVal equals it unless DFKA names a column of this
                    // table: for example, a RoleID of "3" with no DFKA gives "3" and "3". An
                    // unmatched DFKA leaves col null and pVal unchanged.
                    string cVal = this.RolesRecordControl.DataSource.GetValue(RolesTable.RoleID).ToString();
                    string pVal = cVal;
                    string key = this.Request.QueryString["DFKA"];
                    BaseColumn col = key == null ? null : ((BaseTable)this.RolesRecordControl.DataSource.TableAccess).TableDefinition.ColumnList.GetByAnyName(key);
                    if (col != null)
                    {
                        pVal = this.RolesRecordControl.DataSource.GetValue(col).ToString();
                    }
                    MiscUtils.RegisterAddButtonScript(this, target, cVal, pVal);
                }
            }
        }
        catch (Exception ex)
        {
            // Any exception rolls back and clears both shouldRedirect and target. The page then
            // stays open and re-renders with ErrorOnPage set and the message shown as an alert.
            this.RollBackTransaction(sender);
            shouldRedirect = false;
            target = null;
            this.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            DbUtils.EndTransaction();
        }

        // This runs after finally, so the transaction is closed before navigation. The session
        // flag lets each control's Unload handler store its state.
        if (shouldRedirect)
        {
            this.ShouldSaveControlsToSession = true;
            this.RedirectBack();
        }
        else if (target != null)
        {
            this.ShouldSaveControlsToSession = true;
            this.CloseWindow(true);
        }
    }

    // Leaves without saving: back to the previous page, or closes the popup.
    public virtual void CancelButton_Click(object sender, EventArgs args)
    {
        this.ShouldSaveControlsToSession = true;
        // Only the presence of Target matters: with it the popup closes, and without it the
        // browser returns to the previous page.
        if (this.Request.QueryString["Target"] != null)
        {
            this.CloseWindow(true);
        }
        else
        {
            this.RedirectBack();
        }
    }
}

}
