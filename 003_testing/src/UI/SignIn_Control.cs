using System;
using System.Web.UI.WebControls;

using BaseClasses.Utils;

namespace testing.UI
{
	// Code behind file for the SignIn_Control.ascx user control: the sign-in form (user name,
	// password, "remember my user name", "remember my password") that the SignIn page holds.
	public class SignIn_Control : BaseApplicationUserControl
	{
		public SignIn_Control()
		{
			this.Load += new EventHandler(this.Page_Load);
		}

		public TextBox UserName {
			get { return (TextBox)MiscUtils.FindControlRecursively(this, "_UserName"); }
		}

		public TextBox Password {
			get { return (TextBox)MiscUtils.FindControlRecursively(this, "_Password"); }
		}

		public CheckBox RememberUserName {
			get { return (CheckBox)MiscUtils.FindControlRecursively(this, "_RememberUserName"); }
		}

		public CheckBox RememberPassword {
			get { return (CheckBox)MiscUtils.FindControlRecursively(this, "_RememberPassword"); }
		}

		/// <summary>
		/// On first display: keeps the remember-me cookies as they are (Cancel restores them) and
		/// fills in the remembered user name and password.
		/// </summary>
		protected virtual void Page_Load(object sender, EventArgs e)
		{
			if (this.IsPostBack) {
				return;
			}
			SignInState signInState = new SignInState();
			signInState.IsCancelled = false;
			signInState.OriginalUserName = NetUtils.GetCookie(NetUtils.CookieUserName());
			signInState.OriginalPassword = NetUtils.GetCookie(NetUtils.CookiePassword());
			signInState.OriginalRememberUser = NetUtils.GetCookie(NetUtils.CookieRememberName());
			signInState.OriginalRememberPassword = NetUtils.GetCookie(NetUtils.CookieRememberPassword());
			signInState.IsUNToRemember = signInState.OriginalRememberUser != null && signInState.OriginalRememberUser.ToLower() == "true";
			signInState.IsPassToRemember = signInState.OriginalRememberPassword != null && signInState.OriginalRememberPassword.ToLower() == "true";

			this.RememberUserName.Checked = signInState.IsUNToRemember;
			this.RememberPassword.Checked = signInState.IsPassToRemember;
			if (signInState.IsUNToRemember) {
				this.UserName.Text = signInState.OriginalUserName;
			}
			if (signInState.IsPassToRemember) {
				this.Password.Attributes["value"] = signInState.OriginalPassword;
			}
		}

		/// <summary>
		/// Signs the user in with the entered name and password, stores or clears the
		/// remember-me cookies, then goes to redirectUrl, else to the page named by the
		/// ReturnUrl parameter (a path on this site, set when a page sent the user to sign in), else back to the previous page. Throws with the message to show.
		/// </summary>
		public void Login(string redirectUrl)
		{
			string userName = this.UserName.Text.Trim();
			string password = this.Password.Text;
			if (userName.Length == 0) {
				throw new Exception(this.GetResourceValue("Err:EnterUserName", "testing"));
			}
			if (password.Length == 0) {
				throw new Exception(this.GetResourceValue("Err:EnterPassword", "testing"));
			}
			BaseApplicationPage page = (BaseApplicationPage)this.Page;
			string errorMessage;
			if (!page.CurrentSecurity.Login(userName, password, out errorMessage)) {
				throw new Exception(this.GetResourceValue("Err:InvalidLoginInfo", "testing"));
			}

			SignInState signInState = new SignInState();
			signInState.IsUNToRemember = this.RememberUserName.Checked;
			signInState.IsPassToRemember = this.RememberPassword.Checked;
			NetUtils.SetCookie(NetUtils.CookieRememberName(), this.RememberUserName.Checked.ToString());
			NetUtils.SetCookie(NetUtils.CookieRememberPassword(), this.RememberPassword.Checked.ToString());
			NetUtils.SetCookie(NetUtils.CookieUserName(), this.RememberUserName.Checked ? userName : "");
			NetUtils.SetCookie(NetUtils.CookiePassword(), this.RememberPassword.Checked ? password : "");

			if (redirectUrl == null || redirectUrl.Length == 0) {
				// Only a path on this site is followed, so the link cannot lead elsewhere.
				redirectUrl = this.Request.QueryString["ReturnUrl"];
				if (redirectUrl != null && (!redirectUrl.StartsWith("/") || redirectUrl.StartsWith("//"))) {
					redirectUrl = null;
				}
			}
			if (redirectUrl != null && redirectUrl.Length > 0) {
				this.Response.Redirect(redirectUrl);
			}
			page.RedirectBack();
		}
	}
}
