/*
 * Code-behind for a page that displays one role record, with OK and Edit buttons. The constructor
 * attaches Page_Load. Init attaches the click handlers, and Page_Load authorizes the request and
 * loads the record control inside a transaction on the first request or after a
 * ChildWindowPostBack. Edit runs ModifyRedirectUrl and CommitTransaction inside a transaction,
 * then redirects to the role edit page. OK redirects back, or closes the window when the query
 * string names a Target. Errors in any step appear as a script alert.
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

  
public class ShowRolesPage : BaseApplicationPage, IRequiresSessionState {

    /// <summary>
    /// ASP.NET sets each protected field from the markup control with the matching ID.
    /// </summary>
    protected System.Web.UI.WebControls.Literal PageTitle;
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected BaseClasses.Web.UI.WebControls.ScrollCoordinates ScrollCoordinates;
    protected BaseClasses.Web.UI.WebControls.BasePageSettings PageSettings;
    protected System.Web.UI.ScriptManager scriptManager1;
    protected Header PageHeader;
    protected Menu MenuV;
    protected System.Web.UI.UpdateProgress RolesRecordControlUpdateProgress;
    protected System.Web.UI.WebControls.Literal RolesTitle;
    protected System.Web.UI.WebControls.ImageButton RolesDialogEditButton;
    protected System.Web.UI.WebControls.Literal UserIDLabel;
    protected System.Web.UI.WebControls.LinkButton UserId1;
    protected System.Web.UI.WebControls.Literal RoleLabel;
    protected System.Web.UI.WebControls.Literal Role;
    protected buglog.UI.Controls.ShowRolesPage.RolesRecordControl RolesRecordControl;
    protected System.Web.UI.UpdatePanel RolesRecordControlUpdatePanel;
    protected ThemeButton OKButton;
    protected ThemeButton EditButton;
    protected Footer PageFooter;
    protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;
  
  #region Methods

      /// <summary>
      /// Wiring Init and Load here makes both handlers run for the first lifecycle pass.
      /// </summary>
      public ShowRolesPage() { this.Initialize(); }

    public void LoadData() {
      LoadData_Base();
    }

    /// <summary>
    /// Static WebMethod callable from client script; it runs without a page instance or Page_Load.
    /// </summary>
    [System.Web.Services.WebMethod()]
    public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar) {
      return GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }

    [System.Web.Services.WebMethod()]
    public static object[] GetImage(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar) {
      return GetImage_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }

    public void OKButton_Click(object sender, System.EventArgs args) {
      OKButton_Click_Base(sender, args);
    }

    public void EditButton_Click(object sender, System.EventArgs args) {
      EditButton_Click_Base(sender, args);
    }

    private void Initialize() {
      this.Init += new EventHandler(Page_InitializeEventHandlers);
      this.Load += new EventHandler(Page_Load);
    }

    protected virtual void Page_InitializeEventHandlers(object sender, System.EventArgs e)
    {
      // ThemeButton exposes its inner Button; attaching Click at Init lets the postback raise
      // these handlers after Load.
      this.EditButton.Button.Click += new System.EventHandler(this.EditButton_Click);
      this.OKButton.Button.Click += new System.EventHandler(this.OKButton_Click);
    }
    
    /// <summary>
    /// Authorize precedes both branches, so the reload after a ChildWindowPostBack is also gated by
    /// GetAuthorizedRoles.
    /// </summary>
    protected virtual void Page_Load(object sender, System.EventArgs e) {
      this.Authorize(this.GetAuthorizedRoles());
      if (!IsPostBack) {
        ((Sample.Web.UI.Compatibility.ValidationSummary)ValidationSummary1).HeaderText = GetResourceValue("ValidationSummaryHeaderText", "buglog");
        this.LoadData();
      } else if (Request["__EVENTTARGET"] == "ChildWindowPostBack") {
        try {
          DbUtils.StartTransaction();
          RolesRecordControl.LoadData();
          this.DataBind();
        } catch (Exception ex) {
          MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
        } finally {
          DbUtils.EndTransaction();
        }
      }
    }

    protected System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; } }
    protected ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)this.Context.ApplicationInstance; } }
  
  #endregion
  
  #region Base Class Specific Code
  
    /// <summary>
    /// AuthorizePageMethod runs before MiscUtils.GetFieldData, since Page_Load does not run for a
    /// static call. Slot 3 is width and slot 4 is height.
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
    /// Returns an IMG tag pointing at ExportFieldValue.aspx rather than data. The three query
    /// values are HtmlAttributeEncode'd, and the six slots match GetRecordFieldValue_Base.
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
    /// Does nothing on a postback; EndTransaction is guarded by the same IsPostBack test so it
    /// pairs with StartTransaction.
    /// </summary>
    public void LoadData_Base() {
      try {
        if (!IsPostBack) {
          DbUtils.StartTransaction();

          RolesRecordControl.LoadData();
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
  
    public void EditButton_Click_Base(object sender, System.EventArgs args) {
      // The {PK} token is left in the URL as written and handed to ModifyRedirectUrl below.
      string url = "../Roles/EditRolesPage.aspx?Roles={PK}";
      bool keepProcessing = true;
      try {
        DbUtils.StartTransaction();
        
        url = ModifyRedirectUrl(url, "", false);
        CommitTransaction(sender);
      } catch (Exception ex) {
        // A failure in ModifyRedirectUrl or the commit rolls back, marks the page in error and
        // cancels the redirect.
        RollBackTransaction(sender);
        keepProcessing = false;
        this.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      } finally {
        DbUtils.EndTransaction();
      }

      // The redirect sits outside the try, so the end of the response it triggers by default is
      // not caught above and shown as an error.
      if (keepProcessing) {
        this.ShouldSaveControlsToSession = true;
        this.Response.Redirect(url);
      }
    }
    
    /// <summary>
    /// With ?Target=x, toTest is "x", keepProcessing turns false and the window is closed. With no
    /// Target, keepProcessing stays true and RedirectBack runs. If reading the query string throws,
    /// toTest stays null and neither branch runs, leaving only the alert.
    /// </summary>
    public void OKButton_Click_Base(object sender, System.EventArgs args) {
      bool keepProcessing = true;
      String toTest = null;
      try {
        toTest = this.Page.Request.QueryString["Target"];
        if (toTest != null) {
          keepProcessing = false;
        }
      } catch (Exception ex) {
        keepProcessing = false;
        this.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      if (keepProcessing) {
        this.ShouldSaveControlsToSession = true;
        this.RedirectBack();
      } else if (toTest != null && !keepProcessing) {
        this.ShouldSaveControlsToSession = true;
        this.CloseWindow(true);
      }
    }
    
    #region Section 2: Do not modify this section.
    
    #endregion
    
  #endregion

}
  

}
