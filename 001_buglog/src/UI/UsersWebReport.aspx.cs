/*
 * Shows the users table control as a report: every request is authorized, and only the first load
 * fills the table in a transaction and binds the page. A static page method returns one
 * HTML-encoded field value to the client.
 */
using System;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

namespace buglog.UI
{
  /// <summary>
  /// The printable report of all users (Users/UsersWebReport.aspx), by last name.
  /// </summary>
  public class UsersWebReport : BaseApplicationPage, System.Web.SessionState.IRequiresSessionState
  {
    protected buglog.UI.Controls.UsersWebReport.UsersTableControl UsersTableControl;
    protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;

    public UsersWebReport()
    {
      this.Load += new EventHandler(this.Page_Load);
    }

    protected virtual void Page_Load(object sender, EventArgs e)
    {
      this.Authorize(this.GetAuthorizedRoles());
      if (!this.IsPostBack)
      {
        this.ValidationSummary1.HeaderText = this.GetResourceValue("ValidationSummaryHeaderText", "buglog");
        try
        {
          DbUtils.StartTransaction();
          this.UsersTableControl.LoadData();
          this.DataBind();
        }
        catch (Exception ex)
        {
          // A failed load shows as a browser alert instead of an error page, and DataBind is
          // skipped.
          MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
        }
        finally
        {
          // Runs even when loading throws, so the transaction is always ended.
          DbUtils.EndTransaction();
        }
      }
    }

    [System.Web.Services.WebMethod()]
    public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
      AuthorizePageMethod();
      string plainValue = NetUtils.EncodeStringForHtmlDisplay(MiscUtils.GetFieldData(tableName, recordID, columnName));
      // Width comes before height here, the reverse of the parameter order, so the client must
      // read the array by these positions.
      return new object[] {title, plainValue, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
    }
  }
}
