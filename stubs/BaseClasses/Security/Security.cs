// Stand-in for the runtime library's BaseClasses.Security.RoleInfo, PermissionSet and AuthenticationModule:
// the callers only name them as `using` alias targets (001); sign-in and roles live in
// BaseClasses.Utils.SecurityControls and BasePage.Authorize.
namespace BaseClasses.Security
{
    public class RoleInfo
    {
    }

    public class PermissionSet
    {
    }

    public class AuthenticationModule
    {
    }
}
