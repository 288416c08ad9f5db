// Stand-in for the runtime library's BaseClasses.Utils.SecurityControls: sign-in, sign-out and role
// checks of the current user. The user signs in against the site's own Users table (the
// IUserIdentityTable named by the appSettings key UserIdentityTable); the signed-in user's id, name and
// roles are kept in the ASP.NET session. "NOT_ANONYMOUS" stands for every signed-in user.
using System;
using System.Collections;
using System.Reflection;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using BaseClasses.Configuration;
using BaseClasses.Data;

namespace BaseClasses.Utils
{
    public class SecurityControls
    {
        private const string NotAnonymousRole = "NOT_ANONYMOUS";

        private const string UserIdKey = "BaseClasses.Security.UserId";
        private const string UserNameKey = "BaseClasses.Security.UserName";
        private const string UserRolesKey = "BaseClasses.Security.UserRoles";

        // True when the current user may see something restricted to the given roles: a signed-in user
        // for "NOT_ANONYMOUS", everybody for "*", otherwise a user holding one of the roles.
        public static bool IsUserInRole(HttpContext context, IList roles)
        {
            HttpSessionState session = context == null ? null : context.Session;
            string userId = session == null ? null : (string)session[UserIdKey];
            string[] userRoles = session == null ? null : (string[])session[UserRolesKey];
            foreach (object o in roles)
            {
                string role = o == null ? "" : o.ToString().Trim();
                if (role == "*")
                {
                    return true;
                }
                if (userId == null)
                {
                    continue;
                }
                if (role == NotAnonymousRole)
                {
                    return true;
                }
                if (userRoles != null)
                {
                    foreach (string userRole in userRoles)
                    {
                        if (string.Equals(role, userRole, StringComparison.OrdinalIgnoreCase))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private HttpSessionState Session
        {
            get { return HttpContext.Current == null ? null : HttpContext.Current.Session; }
        }

        public bool IsSignedIn
        {
            get { return this.GetUserID() != null; }
        }

        // Id of the signed-in user, or null.
        public string GetUserID()
        {
            return this.Session == null ? null : (string)this.Session[UserIdKey];
        }

        // Name of the signed-in user, or "" when nobody is signed in.
        public string GetUserStatus()
        {
            string name = this.Session == null ? null : (string)this.Session[UserNameKey];
            return name == null ? "" : name;
        }

        // Checks the user name and password against the site's Users table; on success the user (with
        // the roles of the site's role table) is signed in. On failure errorMessage says why.
        public bool Login(string userName, string password, out string errorMessage)
        {
            errorMessage = null;
            if (string.IsNullOrEmpty(userName))
            {
                errorMessage = "Enter your user name.";
                return false;
            }
            if (password == null)
            {
                password = "";
            }
            IUserIdentityTable table = GetUserIdentityTable();
            int totalRows = 0;
            ArrayList records = table.GetRecordList(userName, password, null, null, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE, ref totalRows);
            foreach (IUserIdentityRecord rec in records)
            {
                if (rec.GetUserName() == userName && rec.GetUserPassword() == password)
                {
                    HttpSessionState session = this.Session;
                    session[UserIdKey] = rec.GetUserId();
                    session[UserNameKey] = rec.GetUserName();
                    string[] roles = rec.GetUserRoles();
                    session[UserRolesKey] = roles == null ? new string[0] : roles;
                    return true;
                }
            }
            errorMessage = "The user name or password is incorrect.";
            return false;
        }

        public void Logout(Page page)
        {
            HttpSessionState session = this.Session;
            if (session != null)
            {
                session.Remove(UserIdKey);
                session.Remove(UserNameKey);
                session.Remove(UserRolesKey);
            }
        }

        // The IUserIdentityTable named by the UserIdentityTable setting (its static Instance).
        private static IUserIdentityTable GetUserIdentityTable()
        {
            string typeName = ApplicationSettings.Current.UserIdentityTable;
            if (string.IsNullOrEmpty(typeName))
            {
                throw new InvalidOperationException("No user table: the appSettings key UserIdentityTable is not set.");
            }
            Type type = TypeNames.Resolve(typeName);
            if (type == null)
            {
                throw new InvalidOperationException("User table type not found: " + typeName);
            }
            FieldInfo instance = type.GetField("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            object table = instance != null ? instance.GetValue(null) : Activator.CreateInstance(type, true);
            return (IUserIdentityTable)table;
        }
    }
}
