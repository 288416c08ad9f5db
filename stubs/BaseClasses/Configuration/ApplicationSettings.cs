// Stand-in for the runtime library's BaseClasses.Configuration.ApplicationSettings: the site's settings,
// read once per application from the Web.config <appSettings> (keys: AuthenticationType, SignInPageUrl,
// SignedOutPageUrl, UserIdentityTable, UrlEncryptionKey). Page URLs may be given app-relative ("~/...")
// and are returned absolute ("/testing/...") as the header's sign-in/out links expect.
using System.Collections.Specialized;
using System.Configuration;
using System.Web;

namespace BaseClasses.Configuration
{
    public class ApplicationSettings
    {
        private static ApplicationSettings _current;

        public static ApplicationSettings Current
        {
            get
            {
                if (_current == null)
                {
                    _current = new ApplicationSettings(ConfigurationManager.AppSettings);
                }
                return _current;
            }
        }

        public ApplicationSettings(NameValueCollection appSettings)
        {
            this.AuthenticationType = appSettings["AuthenticationType"];
            if (string.IsNullOrEmpty(this.AuthenticationType))
            {
                this.AuthenticationType = "None";
            }
            this.SignInPageUrl = ToAbsolute(appSettings["SignInPageUrl"]);
            this.SignedOutPageUrl = ToAbsolute(appSettings["SignedOutPageUrl"]);
            this.UserIdentityTable = appSettings["UserIdentityTable"];
            this.UrlEncryptionKey = appSettings["UrlEncryptionKey"];
        }

        // Application root with a trailing slash, e.g. "/testing/".
        public string AppRootPath
        {
            get
            {
                string root = HttpRuntime.AppDomainAppVirtualPath;
                if (string.IsNullOrEmpty(root))
                {
                    root = "/";
                }
                return root.EndsWith("/") ? root : root + "/";
            }
        }

        // "None" when the site has no sign-in.
        public string AuthenticationType { get; set; }

        public string SignInPageUrl { get; set; }

        public string SignedOutPageUrl { get; set; }

        // Type name of the site's IUserIdentityTable, e.g. "testing.Business.UsersTable, App_Code".
        public string UserIdentityTable { get; set; }

        // Key of the URL-parameter encryption; empty = derived from the machine and application.
        public string UrlEncryptionKey { get; set; }

        private string ToAbsolute(string url)
        {
            if (string.IsNullOrEmpty(url) || !url.StartsWith("~/"))
            {
                return url;
            }
            return this.AppRootPath + url.Substring(2);
        }
    }
}
