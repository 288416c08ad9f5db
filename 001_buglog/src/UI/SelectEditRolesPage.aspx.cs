/*
 * On the first request, authorizes the user, sets the validation summary header from the buglog
 * resources, loads the roles record control and binds the page inside one database transaction.
 * Any loading error shows as a script alert instead of failing the request.
 */
using System;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

namespace buglog.UI
{
  /// <summary>
  /// Browse and edit the roles one at a time (Roles/SelectEditRolesPage.aspx).
  /// </summary>
  public class SelectEditRolesPage : BaseApplicationPage, System.Web.SessionState.IRequiresSessionState
  {
    protected buglog.UI.Controls.SelectEditRolesPage.RolesRecordControl RolesRecordControl;
    protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;

    public SelectEditRolesPage()
    {
      this.Load += new EventHandler(this.Page_Load);
    }

    protected virtual void Page_Load(object sender, EventArgs e)
    {
      // Authorization runs on every request, postbacks included, before anything loads.
      this.Authorize(this.GetAuthorizedRoles());
      if (!this.IsPostBack)
      {
        this.ValidationSummary1.HeaderText = this.GetResourceValue("ValidationSummaryHeaderText", "buglog");
        try
        {
          DbUtils.StartTransaction();
          this.RolesRecordControl.LoadData();
          // Binding follows LoadData so it sees the loaded record.
          this.DataBind();
        }
        catch (Exception ex)
        {
          MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
        }
        finally
        {
          // Ends the transaction whether loading succeeded or failed.
          DbUtils.EndTransaction();
        }
      }
    }
  }
}
