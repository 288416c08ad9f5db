/*
 * Shows one role assignment read-only, with an OK and an Edit button. Every load first checks the
 * user's roles. The record control is then filled and data-bound on first display, and again on a
 * postback whose event target is "ChildWindowPostBack". Two static web methods give popup content
 * for a field's text or for an image. OK leaves the page, and Edit opens the edit page for the
 * same record. Each DbUtils.StartTransaction call is matched by an EndTransaction in a finally
 * block, so a failed load still closes the transaction.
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
// Web Page: ShowRolesPage (Roles/ShowRolesPage.aspx): shows the user-role assignment named by the Roles parameter.
public class ShowRolesPage
        : BaseApplicationPage, IRequiresSessionState
{
    /// <summary>
    /// Holds and displays the role record; both the first-load path and the child-window reload
    /// fill the page through its LoadData followed by a page-wide DataBind.
    /// </summary>
    protected testing.UI.Controls.ShowRolesPage.RolesRecordControl RolesRecordControl;
    protected ThemeButton OKButton;
    protected ThemeButton EditButton;
    protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;

    /// <summary>
    /// The constructor only subscribes to Init and Load, because the button fields are not yet
    /// assigned while it runs; their Click handlers are attached in the Init handler instead.
    /// </summary>
    public ShowRolesPage()
    {
        this.Init += new EventHandler(this.Page_InitializeEventHandlers);
        this.Load += new EventHandler(this.Page_Load);
    }

    protected virtual void Page_InitializeEventHandlers(object sender, EventArgs e)
    {
        // Attaching in Init means the handlers are in place before ASP.NET raises postback click
        // events, which comes after Load.
        this.OKButton.Button.Click += new EventHandler(this.OKButton_Click);
        this.EditButton.Button.Click += new EventHandler(this.EditButton_Click);
    }

    protected virtual void Page_Load(object sender, EventArgs e)
    {
        // Verify that the current user has access to this page
        this.Authorize(this.GetAuthorizedRoles());

        // The full load happens on first display only; an ordinary postback, such as a button
        // click, does no data access here.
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
                // DataBind runs inside the same transaction as the load, so any data the bindings
                // read comes through the open transaction.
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
            // This method is public, and on a postback it does nothing at all: no transaction is
            // started and no data is loaded.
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
            // This repeats the postback check so EndTransaction runs only when the matching
            // StartTransaction above ran.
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
        // The raw field value is passed through NetUtils.EncodeStringForHtmlDisplay before it is
        // returned as popup content.
        string content = NetUtils.EncodeStringForHtmlDisplay(MiscUtils.GetFieldData(tableName, recordID, columnName));
        // Callers read the array by position: title, content, persist, then width before height
        // (the reverse of the parameter order), then the scroll-bar flag.
        return new object[] {title, content, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
    }

    [System.Web.Services.WebMethod()]
    public static object[] GetImage(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        // Each query value is URL-encoded, so table "Roles", column "Photo" and record "5" give
        // src ../Shared/ExportFieldValue.aspx?Table=Roles&Field=Photo&Record=5, and a space in a
        // value becomes "+".
        string content = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.UrlEncode(tableName) + "&Field=" + HttpUtility.UrlEncode(columnName) + "&Record=" + HttpUtility.UrlEncode(recordID) + "\"/>";
        return new object[] {title, content, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
    }

    // Back to the previous page, or closes the popup.
    public virtual void OKButton_Click(object sender, EventArgs args)
    {
        this.ShouldSaveControlsToSession = true;
        if (this.Request.QueryString["Target"] != null)
        {
            this.CloseWindow(true);
        }
        else
        {
            this.RedirectBack();
        }
    }

    // Goes to the edit page of the shown record.
    public virtual void EditButton_Click(object sender, EventArgs args)
    {
        // Whatever ModifyRedirectUrl returns replaces this template, and the redirect only uses
        // that result if the call and the commit both succeed.
        string url = "../Roles/EditRolesPage.aspx?Roles={PK}";
        bool success = true;
        try
        {
            DbUtils.StartTransaction();
            url = this.ModifyRedirectUrl(url, "", false);
            this.CommitTransaction(sender);
        }
        catch (Exception ex)
        {
            this.RollBackTransaction(sender);
            success = false;
            this.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            DbUtils.EndTransaction();
        }
        // Response.Redirect ends the response by throwing ThreadAbortException, so it is called
        // after the try block to keep the catch from reporting that as an error.
        if (success)
        {
            this.ShouldSaveControlsToSession = true;
            this.Response.Redirect(url);
        }
    }
}

}
