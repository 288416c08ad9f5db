/*
 * Loads one role record into RolesRecordControl on the first request and saves it when Save is
 * clicked. Button handlers are attached at Init, ahead of the postback events raised after Load.
 * Load authorizes every request but reads data only on the first, so postbacks do not reload the
 * control from the database. Save wraps the control's SaveData in a transaction and redirects back
 * only if nothing threw; Cancel redirects back at once. Two static web methods give pop-ups a
 * field value or an image tag.
 */
using System;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using buglog.Business;

namespace buglog.UI
{
  /// <summary>
  /// Page that edits the role ?Roles= names, or adds one without it (Roles/EditRolesPage.aspx).
  /// Save stores the record and goes back; Cancel goes back.
  /// </summary>
  public class EditRolesPage : BaseApplicationPage, System.Web.SessionState.IRequiresSessionState
  {
    protected buglog.UI.Controls.EditRolesPage.RolesRecordControl RolesRecordControl;
    protected ThemeButton SaveButton;
    protected ThemeButton CancelButton;
    protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;

    public EditRolesPage()
    {
      this.Init += new EventHandler(this.Page_InitializeEventHandlers);
      this.Load += new EventHandler(this.Page_Load);
    }

    protected virtual void Page_InitializeEventHandlers(object sender, EventArgs e)
    {
      this.SaveButton.Button.Click += new EventHandler(this.SaveButton_Click);
      this.CancelButton.Button.Click += new EventHandler(this.CancelButton_Click);
    }

    protected virtual void Page_Load(object sender, EventArgs e)
    {
      this.Authorize(this.GetAuthorizedRoles());
      if (!this.IsPostBack)
      {
        this.ValidationSummary1.HeaderText = this.GetResourceValue("ValidationSummaryHeaderText", "buglog");
        this.LoadData();
      }
    }

    [System.Web.Services.WebMethod()]
    public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
      // The caller is authorized before the field is read. The value is then HTML-encoded so text
      // stored in the record shows as plain text in the pop-up.
      AuthorizePageMethod();
      string plainValue = NetUtils.EncodeStringForHtmlDisplay(MiscUtils.GetFieldData(tableName, recordID, columnName));
      return new object[] {title, plainValue, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
    }

    [System.Web.Services.WebMethod()]
    public static object[] GetImage(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
      string imageTag = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + System.Web.HttpUtility.UrlEncode(tableName) + "&Field=" + System.Web.HttpUtility.UrlEncode(columnName) + "&Record=" + System.Web.HttpUtility.UrlEncode(recordID) + "\"/>";
      return new object[] {title, imageTag, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
    }

    public void LoadData()
    {
      try
      {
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

    public virtual void CancelButton_Click(object sender, EventArgs args)
    {
      this.ShouldSaveControlsToSession = true;
      this.RedirectBack();
    }

    public virtual void SaveButton_Click(object sender, EventArgs args)
    {
      bool success = true;
      try
      {
        // The transaction is started before the save so that CommitTransaction or
        // RollBackTransaction covers the whole write. EndTransaction in the finally block then
        // closes it on either path.
        DbUtils.StartTransaction();
        if (!this.IsPageRefresh)
        {
          this.RolesRecordControl.SaveData();
        }
        this.CommitTransaction(sender);
      }
      catch (Exception ex)
      {
        // Rolling back and setting ErrorOnPage leaves the user on this page with the alert.
        // Setting success to false skips the redirect below.
        this.RollBackTransaction(sender);
        success = false;
        this.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }
      if (success)
      {
        this.ShouldSaveControlsToSession = true;
        this.RedirectBack();
      }
    }
  }
}
