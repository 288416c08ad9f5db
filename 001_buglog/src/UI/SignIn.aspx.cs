using System;
using System.Web.UI.WebControls;
using BaseClasses;
using BaseClasses.Utils;

namespace buglog.UI
{
  /// <summary>
  /// The sign-in page (Security/SignIn.aspx, the SignInPageUrl of the site): user name and
  /// password are checked against the Users table; roles come from the Roles table. The user name
  /// and the password can be remembered in cookies (the choices SignOut's "Forget sign-in" clears).
  /// After sign-in the user goes to ReturnUrl, else to the site's start page.
  /// </summary>
  public class SignIn : BaseApplicationPage, System.Web.SessionState.IRequiresSessionState
  {
    protected TextBox UserName;
    protected TextBox Password;
    protected CheckBox RememberUserName;
    protected CheckBox RememberPassword;
    protected ThemeButton SignInButton;
    protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;

    public SignIn()
    {
      this.Init += new EventHandler(this.Page_InitializeEventHandlers);
      this.Load += new EventHandler(this.Page_Load);
    }

    protected virtual void Page_InitializeEventHandlers(object sender, EventArgs e)
    {
      this.SignInButton.Button.Click += new EventHandler(this.SignInButton_Click);
    }

    /// <summary>
    /// On the first load, the remembered user name and password (if any) fill the form.
    /// </summary>
    protected virtual void Page_Load(object sender, EventArgs e)
    {
      if (this.IsPostBack)
      {
        return;
      }
      this.ValidationSummary1.HeaderText = this.GetResourceValue("ValidationSummaryHeaderText", "buglog");
      SignInState s = new SignInState();
      s.IsUNToRemember = IsTrue(NetUtils.GetCookie(NetUtils.CookieRememberName()));
      s.IsPassToRemember = IsTrue(NetUtils.GetCookie(NetUtils.CookieRememberPassword()));
      this.RememberUserName.Checked = s.IsUNToRemember;
      this.RememberPassword.Checked = s.IsPassToRemember;
      if (s.IsUNToRemember)
      {
        this.UserName.Text = NetUtils.GetCookie(NetUtils.CookieUserName());
      }
      if (s.IsPassToRemember)
      {
        this.Password.Attributes["value"] = NetUtils.GetCookie(NetUtils.CookiePassword());
      }
    }

    public virtual void SignInButton_Click(object sender, EventArgs args)
    {
      string errorMessage;
      bool success = false;
      try
      {
        DbUtils.StartTransaction();
        success = this.CurrentSecurity.Login(this.UserName.Text, this.Password.Text, out errorMessage);
        this.CommitTransaction(sender);
      }
      catch (Exception ex)
      {
        this.RollBackTransaction(sender);
        errorMessage = ex.Message;
      }
      finally
      {
        DbUtils.EndTransaction();
      }
      if (!success)
      {
        this.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", errorMessage);
        return;
      }

      SignInState s = new SignInState();
      s.IsUNToRemember = this.RememberUserName.Checked;
      s.IsPassToRemember = this.RememberPassword.Checked;
      NetUtils.SetCookie(NetUtils.CookieRememberName(), s.IsUNToRemember.ToString());
      NetUtils.SetCookie(NetUtils.CookieRememberPassword(), s.IsPassToRemember.ToString());
      NetUtils.SetCookie(NetUtils.CookieUserName(), s.IsUNToRemember ? this.UserName.Text : "");
      NetUtils.SetCookie(NetUtils.CookiePassword(), s.IsPassToRemember ? this.Password.Text : "");

      // Only a local address is followed, so the sign-in page cannot send users elsewhere.
      string returnUrl = this.Request.QueryString["ReturnUrl"];
      if (returnUrl == null || !returnUrl.StartsWith("/") || returnUrl.StartsWith("//"))
      {
        returnUrl = "../Default.aspx";
      }
      this.Response.Redirect(returnUrl);
    }

    private static bool IsTrue(string value)
    {
      return value != null && value.ToLower() == "true";
    }
  }
}
