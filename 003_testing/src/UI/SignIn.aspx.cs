/*
 * Backs a sign-in dialog page: Init wires the OK and Cancel buttons, Load authorizes and binds,
 * and the credential work lives in SignIn_Control.Login. OK calls Login and turns any exception
 * into a script alert. Cancel writes the four sign-in cookies back from the Original values held
 * by a SignInState and marks that state cancelled. It then redirects back unless the query string
 * carries a Target. The static page methods return field text or an image tag for client-side
 * popups.
 */
#region "Imports"

using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using BaseClasses.Web.UI.WebControls;

using testing;
using testing.Business;
using testing.Data;

#endregion

namespace testing.UI
{
public class SignIn
        : BaseApplicationPage, System.Web.SessionState.IRequiresSessionState
{
    

  #region "Controls"

  protected System.Web.UI.HtmlControls.HtmlHead Head1;
  protected BaseClasses.Web.UI.WebControls.ScrollCoordinates ScrollCoordinates;
  protected BaseClasses.Web.UI.WebControls.BasePageSettings PageSettings;
  protected System.Web.UI.ScriptManager scriptManager1;
  protected Header PageHeader;
  protected Menu MenuV;
  protected System.Web.UI.WebControls.Literal DialogTitle;
  protected SignIn_Control SignInControl;
  protected ThemeButton OKButton;
  protected ThemeButton CancelButton;
  protected Footer PageFooter;
  protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
  protected System.Web.UI.HtmlControls.HtmlForm Form1;
  protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;

  #endregion

  public SignIn()
  {
    this.Initialize();
  }

  private void Initialize()
  {
    this.Init += new EventHandler(this.Page_InitializeEventHandlers);
    this.Load += new EventHandler(this.Page_Load);
  }

  #region "Event Handlers"


  /// <summary>
  /// Wired during Init so the inner Button Click handlers exist before ASP.NET raises postback
  /// events, which happens after Load.
  /// </summary>
  protected virtual void Page_InitializeEventHandlers(object sender, EventArgs e)
  {
    this.CancelButton.Button.Click += new EventHandler(this.CancelButton_Click);
    this.OKButton.Button.Click += new EventHandler(this.OKButton_Click);
  }


  /// <summary>
  /// Declared new, hiding any base Page_Load. Authorization runs first on every request.
  /// </summary>
  protected virtual new void Page_Load(object sender, EventArgs e)
  {
      this.Authorize(this.GetAuthorizedRoles());
      if (!this.IsPostBack)
      {
        this.ValidationSummary1.HeaderText = this.GetResourceValue("ValidationSummaryHeaderText", "testing");
        this.LoadData();
      }      
      else
      {
        // This page has no record control, so a ChildWindowPostBack only rebinds inside a
        // transaction.
        if (Request["__EVENTTARGET"] == "ChildWindowPostBack")
        {
          try 
          {
            DbUtils.StartTransaction();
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
    }

  #endregion

  #region "Event Handler Wappers"
  public void CancelButton_Click(object sender, EventArgs args)
  {
    this.CancelButton_Click_Base(sender, args);
  }
  public void OKButton_Click(object sender, EventArgs args)
  {
    this.OKButton_Click_Base(sender, args);
  }
  #endregion

  #region "Button Click Handlers"

  /// <summary>
  /// shouldRedirect starts true and is cleared either by a Target query value or by any exception,
  /// so RedirectBack runs only on a clean cancel without Target.
  /// </summary>
  public void CancelButton_Click_Base(object sender, EventArgs args)
  {
    bool shouldRedirect = true;
    string target = null;
    try
    {
      SignInState signInState = new SignInState();
      // Restores the remember-name, remember-password, user name and password cookies to the
      // Original values kept in SignInState.
      NetUtils.SetCookie(NetUtils.CookieRememberName(), signInState.OriginalRememberUser);
      NetUtils.SetCookie(NetUtils.CookieRememberPassword(), signInState.OriginalRememberPassword);
      NetUtils.SetCookie(NetUtils.CookieUserName(), signInState.OriginalUserName);
      NetUtils.SetCookie(NetUtils.CookiePassword(), signInState.OriginalPassword);
      signInState.IsCancelled = true;
      target = this.Page.Request.QueryString["Target"];
      // For example, SignIn.aspx?Target=x stays on the page, while SignIn.aspx with no Target goes
      // through RedirectBack.
      if (target != null)
      {
        shouldRedirect = false;
      }
    }
    catch (Exception ex)
    {
      shouldRedirect = false;
      this.ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    // The redirect sits after the try block, so its outcome is not handled by the catch above.
    if (shouldRedirect)
    {
      this.RedirectBack();
    }
  }

  /// <summary>
  /// Any exception from Login sets ErrorOnPage and is shown as an alert. No redirect happens in
  /// this handler, so navigation after a successful sign-in is up to Login.
  /// </summary>
  public void OKButton_Click_Base(object sender, EventArgs args)
  {
    try
    {
      this.SignInControl.Login("");
    }
    catch (Exception ex)
    {
      this.ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
  }

  #endregion


  #region "Helper Properties"

  protected System.Web.Profile.DefaultProfile Profile
  {
    get
    {
      return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
    }
  }

  protected ASP.global_asax ApplicationInstance
  {
    get
    {
      return ((ASP.global_asax)(this.Context.ApplicationInstance));
    }
  }

  #endregion

  #region "Helper Functions"

        public void LoadData()
        {
            this.LoadData_Base();
        }

        /// <summary>
        /// Only binds; this page has no data control to load. The finally guard matches the try
        /// guard, so EndTransaction pairs with the first-request branch.
        /// </summary>
        public void LoadData_Base()
        {
            try
            {
                if (!this.IsPostBack)
                {
                    DbUtils.StartTransaction();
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
        public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, 
                string title, bool persist, int popupWindowHeight, int popupWindowWidth,  bool popupWindowScrollBar)
        {
            return GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
        }

        public static object[] GetRecordFieldValue_Base(string tableName, string recordID, string columnName, 
                string title, bool persist, int popupWindowHeight, int popupWindowWidth,  bool popupWindowScrollBar)
        {
            // Authorization is checked before the field is read, and the text is HTML-encoded for
            // display.
            AuthorizePageMethod();
            string content = NetUtils.EncodeStringForHtmlDisplay(MiscUtils.GetFieldData(tableName, recordID, columnName));
            // The result order is title, content, persist, width, height, scroll bar; width
            // precedes height despite the parameter order.
            object[] result = { title, content, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar };
            return result;
        }

        [System.Web.Services.WebMethod()]
        public static object[] GetImage(string tableName, string recordID, string columnName, 
                string title, bool persist, int popupWindowHeight, int popupWindowWidth,  bool popupWindowScrollBar)
        {
            return GetImage_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
        }

        public static object[] GetImage_Base(string tableName, string recordID, string columnName, 
                string title, bool persist, int popupWindowHeight, int popupWindowWidth,  bool popupWindowScrollBar)
        {
            // Returns markup only; the query values are URL-encoded, so a table name "a b" becomes
            // Table=a+b.
            string content = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.UrlEncode(tableName) + "&Field=" + HttpUtility.UrlEncode(columnName) + "&Record=" + HttpUtility.UrlEncode(recordID) + "\"/>";
            object[] result = { title, content, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar };
            return result;
        }



#endregion    

  
}
  
}
