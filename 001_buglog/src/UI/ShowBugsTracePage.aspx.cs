/*
 * Drives a read-only view of one bugsTrace record: the record control fills display literals, and
 * OK and Edit buttons take the user away from the page. Page_Load authorizes the user, then loads
 * and binds the record control inside a transaction on the first request, and reloads it on a
 * child-window postback. The Edit button redirects to the edit page for the record. The OK button
 * goes back, or closes the window when the page was opened with a Target query value. Two static
 * page methods answer popup requests for field values and image tags.
 */
namespace buglog.UI {
  using System;
  using System.Web;
  using System.Web.Security;
  using System.Web.SessionState;
  using System.Web.UI;
  using System.Web.UI.HtmlControls;
  using System.Web.UI.WebControls;
  using System.Web.UI.WebControls.WebParts;
  using System.Xml.Serialization;
  using BaseClasses;
  using BaseClasses.Web.UI.WebControls;
  using BaseClasses.Data;
  using BaseClasses.Utils;
  using buglog.Business;
  using ListControl=System.Web.UI.WebControls.ListControl;
  using GridView=System.Web.UI.WebControls.GridView;
  /// <summary>
  /// Contains the presentation logic for the ShowBugsTracePage page.
  /// Page is used for displaying one bugsTrace record.
  /// </summary>
  public class ShowBugsTracePage : BaseApplicationPage {
    protected System.Web.UI.WebControls.Literal PageTitle;
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected BaseClasses.Web.UI.WebControls.ScrollCoordinates ScrollCoordinates;
    protected BaseClasses.Web.UI.WebControls.BasePageSettings PageSettings;
    protected System.Web.UI.ScriptManager scriptManager1;
    protected Header PageHeader;
    protected Menu MenuV;
    protected System.Web.UI.UpdateProgress BugsTraceRecordControl1UpdateProgress;
    protected System.Web.UI.WebControls.Literal BugsTraceTitle1;
    protected System.Web.UI.WebControls.ImageButton BugsTraceDialogEditButton1;
    protected System.Web.UI.WebControls.Literal DataLabel1;
    protected System.Web.UI.WebControls.Literal Data2;
    protected System.Web.UI.WebControls.Literal PriorityLabel1;
    protected System.Web.UI.WebControls.Literal Priority1;
    protected System.Web.UI.WebControls.Literal StatusLabel1;
    protected System.Web.UI.WebControls.Literal Status1;
    protected System.Web.UI.WebControls.Literal AssignedToLabel1;
    protected System.Web.UI.WebControls.Literal AssignedTo1;
    protected System.Web.UI.WebControls.Literal FixedByLabel1;
    protected System.Web.UI.WebControls.Literal FixedBy1;
    protected System.Web.UI.WebControls.Literal BugDescriptionLabel1;
    protected System.Web.UI.WebControls.Literal BugDescription1;
    protected System.Web.UI.WebControls.Literal EnviromentLabel1;
    protected System.Web.UI.WebControls.Literal Enviroment1;
    protected System.Web.UI.WebControls.Literal StepsToReproduceLabel1;
    protected System.Web.UI.WebControls.Literal StepsToReproduce1;
    protected System.Web.UI.WebControls.Literal NoteLabel1;
    protected System.Web.UI.WebControls.Literal Note1;
    protected System.Web.UI.WebControls.Literal UserIDLabel1;
    protected System.Web.UI.WebControls.Literal UserId2;
    protected buglog.UI.Controls.ShowBugsTracePage.BugsTraceRecordControl1 BugsTraceRecordControl1;
    protected System.Web.UI.UpdatePanel BugsTraceRecordControl1UpdatePanel;
    /// <summary>
    /// ThemeButton wraps an inner Button; the click handlers for OK and Edit are attached to that
    /// inner Button, not to the ThemeButton itself.
    /// </summary>
    protected ThemeButton OKButton;
    protected ThemeButton EditButton;
    protected Footer PageFooter;
    protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;

    /// <summary>
    /// Only Init and Load are wired here; the button click handlers are attached later, inside the
    /// Init handler.
    /// </summary>
    public ShowBugsTracePage() {
      this.Initialize();
    }

    // To customize, override this method in ShowBugsTracePage.aspx.cs.
    public void LoadData() {
      // Delegates to LoadData_Base, which loads nothing unless this is the first request.
      this.LoadData_Base();
    } // LoadData

    /// <summary>
    /// Static page method for client script; it passes all arguments unchanged to
    /// GetRecordFieldValue_Base and returns its array.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static object[] GetRecordFieldValue(string tableName
                         , string recordID
                         , string columnName
                         , string title
                         , bool   persist
                         , int    popupWindowHeight
                         , int    popupWindowWidth
                         , bool   popupWindowScrollBar) {
      return GetRecordFieldValue_Base(tableName
                        , recordID
                        , columnName
                        , title
                        , persist
                        , popupWindowHeight
                        , popupWindowWidth
                        , popupWindowScrollBar);
    }

    /// <summary>
    /// Static page method for image columns, delegating unchanged to GetImage_Base.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static object[] GetImage(string tableName
                         , string recordID
                         , string columnName
                         , string title
                         , bool   persist
                         , int    popupWindowHeight
                         , int    popupWindowWidth
                         , bool   popupWindowScrollBar) {
      return GetImage_Base(tableName
                        , recordID
                        , columnName
                        , title
                        , persist
                        , popupWindowHeight
                        , popupWindowWidth
                        , popupWindowScrollBar);
    }

    /// <summary>
    /// Attached to the OK button's inner Button at Init; the behaviour is in OKButton_Click_Base.
    /// </summary>
    public void OKButton_Click(object sender, EventArgs args) {
      this.OKButton_Click_Base(sender, args);
    }

    /// <summary>
    /// Attached to the Edit button's inner Button at Init; the behaviour is in
    /// EditButton_Click_Base.
    /// </summary>
    public void EditButton_Click(object sender, EventArgs args) {
      this.EditButton_Click_Base(sender, args);
    }

    #region Web Form Designer generated code
    /// <summary>
    /// This method is required for Web Forms Designer support.
    /// It must contain the required application logic when using the 
    /// visual designer for page design, layout and control modification.
    /// </summary>
    private void Initialize() {
      // Init is raised before Load, so the button handlers are in place before Page_Load runs.
      this.Init += new EventHandler(this.Page_InitializeEventHandlers);
      this.Load += new EventHandler(this.Page_Load);
    }

    /// <summary>
    /// Initialize the event handlers.
    /// </summary>
    protected virtual void Page_InitializeEventHandlers(object sender, EventArgs e) {
      // Attaching at Init is needed because postback events such as Click are raised after Load; a
      // handler attached after that point would not receive the click from the current postback.
      this.EditButton.Button.Click += new EventHandler(EditButton_Click);
      this.OKButton.Button.Click += new EventHandler(OKButton_Click);
    } // Init

    /// <summary>
    /// This method is executed when the page is loaded.
    /// </summary>
    protected virtual void Page_Load(object sender, EventArgs e) {
      // The role check runs before any record is loaded on either branch.
      this.Authorize(this.GetAuthorizedRoles());
      if (! this.IsPostBack) {
        // Set header text of each control.
        this.ValidationSummary1.HeaderText = this.GetResourceValue("ValidationSummaryHeaderText", "buglog");
        this.LoadData();
      } else {
        // Only a postback whose __EVENTTARGET is ChildWindowPostBack reloads the record; button
        // postbacks skip this block.
        if (this.Request["__EVENTTARGET"] == "ChildWindowPostBack") {
          try {
            // The transaction is ended in finally whether the load succeeds or throws, and a
            // failure is reported as a script alert.
            DbUtils.StartTransaction();
            this.BugsTraceRecordControl1.LoadData();
            this.DataBind();
          } catch (Exception ex) {
            MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
          } finally {
            DbUtils.EndTransaction();
          }
        }
      }
    } // Page_Load
    #endregion
    /// <summary>
    /// Checks access to the page method, then returns the HTML-encoded column value with the popup
    /// settings. Width comes before height in the array: height 400, width 600 and scroll bar true
    /// give {title, value, persist, 600, 400, true}.
    /// </summary>
    public static object[] GetRecordFieldValue_Base(string tableName
                         , string recordID
                         , string columnName
                         , string title
                         , bool   persist
                         , int    popupWindowHeight
                         , int    popupWindowWidth
                         , bool   popupWindowScrollBar) {
      string result = null;
              AuthorizePageMethod();
              result = NetUtils.EncodeStringForHtmlDisplay(MiscUtils.GetFieldData(tableName, recordID, columnName));
              return new object[] {title, result, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
    } // GetRecordFieldValue
    
    /// <summary>
    /// Returns an image tag pointing at the shared export page. Each query value is URL-encoded, so
    /// a record ID such as A&amp;B becomes A%26B and cannot split into an extra parameter.
    /// </summary>
    public static object[] GetImage_Base(string tableName
                         , string recordID
                         , string columnName
                         , string title
                         , bool   persist
                         , int    popupWindowHeight
                         , int    popupWindowWidth
                         , bool   popupWindowScrollBar) {
      string result = null;
              result = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + System.Web.HttpUtility.UrlEncode(tableName) + "&Field=" + System.Web.HttpUtility.UrlEncode(columnName) + "&Record=" + System.Web.HttpUtility.UrlEncode(recordID) + "\"/>";
              return new object[] {title, result, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
    } // GetImage
    
    /// <summary>
    /// Loads only on the first request. The same IsPostBack test in finally pairs EndTransaction
    /// with the StartTransaction call above.
    /// </summary>
    public void LoadData_Base() {
      try {
        if (this.IsPostBack == false) {
          DbUtils.StartTransaction();
          this.BugsTraceRecordControl1.LoadData();
          this.DataBind();
        }
      } catch (Exception ex) {
        MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
      } finally {
        if (this.IsPostBack == false) {
          DbUtils.EndTransaction();
        }
      }
    } // LoadData
    
    /// <summary>
    /// Sends the user to the edit page for this record. The URL template, with its {PK}
    /// placeholder, goes through ModifyRedirectUrl inside a transaction that is committed before
    /// the redirect.
    /// </summary>
    public void EditButton_Click_Base(object sender, EventArgs args) {
      string destinationUrl = "../bugsTrace/EditBugsTracePage.aspx?BugsTrace={PK}";
      bool shouldRedirect = true;
      string errorMessage = null;
      string targetWindowFromPage = null; // see if the page is opened within modal-popup window (from querystring target=window)
      try {
        try {
          DbUtils.StartTransaction();
          // If ModifyRedirectUrl or the commit throws, the transaction is rolled back, the
          // redirect is dropped, ErrorOnPage is set and the message is shown as an alert.
          destinationUrl = ModifyRedirectUrl(destinationUrl, "", false);
          CommitTransaction(sender);
        } catch (Exception ex) {
          RollBackTransaction(sender);
          shouldRedirect = false;
          this.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      } finally {
        // EndTransaction sits in the outer finally, so it runs after either the commit or the
        // rollback.
        DbUtils.EndTransaction();
      }
      // The redirect comes after the transaction has ended and outside the try. Response.Redirect
      // ends the response by aborting the thread, and that abort is therefore not caught as a
      // button error.
      if (shouldRedirect)  {
        // Controls are flagged to be saved to session before the page is left.
        this.ShouldSaveControlsToSession = true;
        this.Response.Redirect(destinationUrl);
      } else {
        if (targetWindowFromPage != null) {
          this.ShouldSaveControlsToSession = true;
          this.CloseWindow(true);
        }
      }
    } // EditButton_Click
    
    /// <summary>
    /// Leaves the page. With no Target in the query string it calls RedirectBack; with a Target
    /// value present it calls CloseWindow(true) instead, for a page shown in a popup window.
    /// </summary>
    public void OKButton_Click_Base(object sender, EventArgs args) {
      bool shouldRedirect = true;
      string errorMessage = null;
      string targetWindowFromPage = null; // see if the page is opened within modal-popup window (from querystring target=window)
      try {
        // Only whether Target is present is tested here; its value is not inspected.
        targetWindowFromPage = this.Page.Request.QueryString["Target"];
        // Add auto close masterpage case
        if (targetWindowFromPage != null) {
          shouldRedirect = false;
        }
      } catch (Exception ex) {
        // If reading the query string throws, the user stays on the page with an alert.
        // targetWindowFromPage is then still null, so the window is not closed either.
        shouldRedirect = false;
        this.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      if (shouldRedirect)  {
        this.ShouldSaveControlsToSession = true;
        this.RedirectBack();
      } else {
        if (targetWindowFromPage != null) {
          this.ShouldSaveControlsToSession = true;
          this.CloseWindow(true);
        }
      }
    } // OKButton_Click
  } // class ShowBugsTracePage
} // namespace buglog.UI
