using System.Web;

namespace testing
{
    /// <summary>
    /// State of the sign-in form kept in the user's session, so that every new SignInState of
    /// the same visit sees the same values: whether the user name and password are to be
    /// remembered in cookies, whether sign-in was cancelled, and the remember-me cookie values
    /// as they were when the sign-in page was opened (restored on Cancel).
    /// </summary>
    public class SignInState
    {
        private const string KEY = "SignInState_";

        private static object Get(string name)
        {
            return HttpContext.Current.Session[KEY + name];
        }

        private static void Set(string name, object value)
        {
            HttpContext.Current.Session[KEY + name] = value;
        }

        public bool IsUNToRemember
        {
            get { return Get("IsUNToRemember") is bool && (bool)Get("IsUNToRemember"); }
            set { Set("IsUNToRemember", value); }
        }

        public bool IsPassToRemember
        {
            get { return Get("IsPassToRemember") is bool && (bool)Get("IsPassToRemember"); }
            set { Set("IsPassToRemember", value); }
        }

        public bool IsCancelled
        {
            get { return Get("IsCancelled") is bool && (bool)Get("IsCancelled"); }
            set { Set("IsCancelled", value); }
        }

        public string OriginalUserName
        {
            get { return (string)Get("OriginalUserName"); }
            set { Set("OriginalUserName", value); }
        }

        public string OriginalPassword
        {
            get { return (string)Get("OriginalPassword"); }
            set { Set("OriginalPassword", value); }
        }

        public string OriginalRememberUser
        {
            get { return (string)Get("OriginalRememberUser"); }
            set { Set("OriginalRememberUser", value); }
        }

        public string OriginalRememberPassword
        {
            get { return (string)Get("OriginalRememberPassword"); }
            set { Set("OriginalRememberPassword", value); }
        }
    }
}
