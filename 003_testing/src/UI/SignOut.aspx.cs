/*
 * Backs the sign-out page. The first request records the remember-name and remember-password
 * cookie flags into a SignInState, logs the user out through CurrentSecurity and binds the page. A
 * PreRender handler added on each Load enables Forget Sign-In only when one of those flags is set,
 * and resets a true auto-login cookie to False. Forget Sign-In blanks the stored user name and
 * password cookies and sets both flags and cookies to false. OK passes ../Default.aspx through
 * ModifyRedirectUrl inside a transaction and redirects to the result.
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
public class SignOut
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
  protected System.Web.UI.WebControls.Label SignOutMessage;
  protected ThemeButton ForgetSignInButton;
  protected ThemeButton OKButton;
  protected Footer PageFooter;
  protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
  protected System.Web.UI.HtmlControls.HtmlForm Form1;
  protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;

  #endregion

  public SignOut()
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
  /// Wired during Init so the Click handlers are attached before postback events are raised.
  /// </summary>
  protected virtual void Page_InitializeEventHandlers(object sender, EventArgs e)
  {
    this.ForgetSignInButton.Button.Click += new System.EventHandler(this.ForgetSignInButton_Click);
    this.OKButton.Button.Click += new EventHandler(this.OKButton_Click);
  }


  /// <summary>
  /// Declared new, hiding any base Page_Load; authorization runs on every request, postbacks
  /// included.
  /// </summary>
  protected virtual new void Page_Load(object sender, EventArgs e)
  {
      this.Authorize(this.GetAuthorizedRoles());
      // Attached on every Load, so the button state is recomputed on each request, after any click
      // handler has run.
      this.PreRender += new EventHandler(this.SignOut_PreRender);
      if (!this.IsPostBack)          
      {
        this.ValidationSummary1.HeaderText = this.GetResourceValue("ValidationSummaryHeaderText", "testing");
        // The remember flags are read from cookies into SignInState before CurrentSecurity.Logout
        // is called.
        this.StateInit();
        this.CurrentSecurity.Logout(this);
        this.LoadData();
      }      
      else
      {
        // Only a ChildWindowPostBack rebinds here. Sign-out itself runs only on the first request,
        // not on postbacks.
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

  /// <summary>
  /// Forget Sign-In is enabled when either remember flag is set. For example, IsUNToRemember true
  /// and IsPassToRemember false enables it.
  /// </summary>
  public void SignOut_PreRender(object sender, EventArgs e)
  {
    SignInState signInState = new SignInState();
    this.ForgetSignInButton.Button.Enabled = signInState.IsUNToRemember || signInState.IsPassToRemember;
    string autoLogin = NetUtils.GetCookie(NetUtils.CookieAutoLogin());
    // The comparison ignores case, so a cookie of "TRUE" or "True" is rewritten to "False". A null
    // or empty cookie is left untouched.
    if (!string.IsNullOrEmpty(autoLogin) && autoLogin.ToLower() == "true")
    {
      NetUtils.SetCookie(NetUtils.CookieAutoLogin(), "False");
    }
  }

  /// <summary>
  /// Each flag is true only for a non-null cookie equal to "true" in any case. A missing cookie
  /// short-circuits to false before ToLower, and "yes" also gives false.
  /// </summary>
  private void StateInit()
  {
    SignInState signInState = new SignInState();
    string rememberName = NetUtils.GetCookie(NetUtils.CookieRememberName());
    signInState.IsUNToRemember = rememberName != null && rememberName.ToLower() == "true";
    string rememberPassword = NetUtils.GetCookie(NetUtils.CookieRememberPassword());
    signInState.IsPassToRemember = rememberPassword != null && rememberPassword.ToLower() == "true";
  }

  #endregion

  #region "Event Handler Wappers"
  public void ForgetSignInButton_Click(object sender, EventArgs args)
  {
    this.ForgetSignInButton_Click_Base(sender, args);
  }
  public void OKButton_Click(object sender, EventArgs args)
  {
    this.OKButton_Click_Base(sender, args);
  }
  #endregion

  #region "Button Click Handlers"

  /// <summary>
  /// Clears both stored credential cookies and both remember flags. It also writes "False" to both
  /// remember cookies, which StateInit's test reads as false on a later visit.
  /// </summary>
  public void ForgetSignInButton_Click_Base(object sender, EventArgs args)
  {
    SignInState signInState = new SignInState();
    NetUtils.SetCookie(NetUtils.CookieUserName(), "");
    NetUtils.SetCookie(NetUtils.CookiePassword(), "");
    signInState.IsUNToRemember = false;
    signInState.IsPassToRemember = false;
    NetUtils.SetCookie(NetUtils.CookieRememberName(), bool.FalseString);
    NetUtils.SetCookie(NetUtils.CookieRememberPassword(), bool.FalseString);
  }

  /// <summary>
  /// url starts at ../Default.aspx and is replaced by whatever ModifyRedirectUrl returns inside the
  /// transaction.
  /// </summary>
  public void OKButton_Click_Base(object sender, EventArgs args)
  {
    string url = "../Default.aspx";
    bool shouldRedirect = true;
    try
    {
      DbUtils.StartTransaction();
      url = this.ModifyRedirectUrl(url, "", false);
      this.CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      // On failure the transaction is rolled back, the redirect is cancelled and the message is
      // shown as an alert. EndTransaction still runs in finally.
      this.RollBackTransaction(sender);
      shouldRedirect = false;
      this.ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
    // Response.Redirect is called after the try block, so the exception it raises to end the
    // request is not caught by the handler above.
    if (shouldRedirect)
    {
      this.Response.Redirect(url);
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
            // Authorization is checked before the field is read, and the text is HTML-encoded so
            // it shows as literal text.
            AuthorizePageMethod();
            string content = NetUtils.EncodeStringForHtmlDisplay(MiscUtils.GetFieldData(tableName, recordID, columnName));
            // The result order is title, content, persist, width, height, scroll bar. Height 300
            // and width 400 give result[3] = 400 and result[4] = 300.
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
            // The query values are attribute-encoded rather than URL-encoded. A record ID "a&b"
            // becomes "a&amp;b", while a space stays a space.
            string content = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.HtmlAttributeEncode(tableName) + "&Field=" + HttpUtility.HtmlAttributeEncode(columnName) + "&Record=" + HttpUtility.HtmlAttributeEncode(recordID) + "\"/>";
            object[] result = { title, content, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar };
            return result;
        }

#endregion    

  
}
  
}
