/*
 * Handles the add-user page, which works like the add-bug page with one difference. When the query
 * string has a Target, the page is treated as a pop-up. After a committed save, it registers a
 * script that hands the opener's drop-down the new user's key and display text, then closes
 * instead of going back. Load authorises on every request, loads in a transaction on the first
 * request, and reloads the record control when a child pop-up posts back. Every database step runs
 * between StartTransaction and EndTransaction, and errors become browser alerts.
 */
using System;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using buglog.Business;

namespace buglog.UI
{
  /// <summary>
  /// Page that adds a user (Users/AddUsersPage.aspx), or a copy of the one ?Users= names.
  /// Save stores the record and goes back; opened as a pop-up from a drop-down's add link
  /// (?Target=&lt;drop-down&gt;&amp;DFKA=&lt;display column&gt;) it hands the new key and text to the
  /// opener's drop-down and closes. Cancel goes back (or closes the pop-up).
  /// </summary>
  public class AddUsersPage : BaseApplicationPage, System.Web.SessionState.IRequiresSessionState
  {
    protected buglog.UI.Controls.AddUsersPage.UsersRecordControl UsersRecordControl;
    protected ThemeButton SaveButton;
    protected ThemeButton CancelButton;
    protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;

    public AddUsersPage()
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
      // Runs before any data is loaded, on first requests and postbacks alike.
      this.Authorize(this.GetAuthorizedRoles());
      if (!this.IsPostBack)
      {
        this.ValidationSummary1.HeaderText = this.GetResourceValue("ValidationSummaryHeaderText", "buglog");
        this.LoadData();
      }
      else if (this.Request["__EVENTTARGET"] == "ChildWindowPostBack")
      {
        // A pop-up opened from this page (quick add of a user) closed: reload the lists.
        try
        {
          DbUtils.StartTransaction();
          // Unlike the add-bug page, no typed input is carried over; the control is simply
          // reloaded and rebound.
          this.UsersRecordControl.LoadData();
          this.DataBind();
        }
        catch (Exception ex)
        {
          MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
        }
        finally
        {
          // In finally, so the transaction is closed even when reloading throws.
          DbUtils.EndTransaction();
        }
      }
    }

    [System.Web.Services.WebMethod()]
    public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
      // The value is HTML-encoded. The array order is title, value, persist, width, height, scroll
      // bar, with width before height unlike the parameters.
      AuthorizePageMethod();
      string plainValue = NetUtils.EncodeStringForHtmlDisplay(MiscUtils.GetFieldData(tableName, recordID, columnName));
      return new object[] {title, plainValue, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
    }

    [System.Web.Services.WebMethod()]
    public static object[] GetImage(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
      // Table, field and record are each URL-encoded into the ExportFieldValue.aspx query string.
      string imageTag = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + System.Web.HttpUtility.UrlEncode(tableName) + "&Field=" + System.Web.HttpUtility.UrlEncode(columnName) + "&Record=" + System.Web.HttpUtility.UrlEncode(recordID) + "\"/>";
      return new object[] {title, imageTag, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
    }

    public void LoadData()
    {
      try
      {
        DbUtils.StartTransaction();
        this.UsersRecordControl.LoadData();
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
      // A Target in the query string marks the page as a pop-up, so it is closed rather than
      // navigated back.
      if (this.Request.QueryString["Target"] != null)
      {
        this.CloseWindow(true);
      }
      else
      {
        this.RedirectBack();
      }
    }

    public virtual void SaveButton_Click(object sender, EventArgs args)
    {
      bool success = true;
      // Read before the try, so the same value decides both the script below and the
      // close-or-redirect choice after finally.
      string target = this.Request.QueryString["Target"];
      try
      {
        DbUtils.StartTransaction();
        // On a page refresh SaveData is skipped, so the user is not stored twice, but the commit
        // still runs.
        if (!this.IsPageRefresh)
        {
          this.UsersRecordControl.SaveData();
        }
        this.CommitTransaction(sender);
        // Checked after CommitTransaction, so the opener is only handed a committed record. With
        // no record in the control, no script is registered.
        if (target != null && this.UsersRecordControl.DataSource != null)
        {
          // The opener's drop-down gets the new key, shown by the DFKA column (the key itself
          // when DFKA names no column).
          UsersRecord rec = this.UsersRecordControl.DataSource;
          string key = rec.UserId0.ToString();
          BaseColumn displayColumn = rec.TableAccess.TableDefinition.ColumnList.GetByAnyName(this.Request.QueryString["DFKA"]);
          // Example: for key 42 and a DFKA naming a column whose value is "Ann", the opener's
          // drop-down gets value 42 shown as "Ann".
          string text = displayColumn == null ? key : rec.GetValue(displayColumn).ToString();
          MiscUtils.RegisterAddButtonScript(this, target, key, text);
        }
      }
      catch (Exception ex)
      {
        this.RollBackTransaction(sender);
        success = false;
        // ErrorOnPage and the false success keep the pop-up open and skip the drop-down update's
        // close.
        this.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }

      // On failure the page stays as it is, showing the alert and the user's input.
      if (!success)
      {
        return;
      }
      // Set before leaving, so the page's controls save their state to session on Unload.
      this.ShouldSaveControlsToSession = true;
      if (target != null)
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
