// Stand-in for the runtime library's BaseClasses.Web.UI.Register: only a `using` alias target (001).
namespace BaseClasses.Web.UI
{
    public class Register
    {
    }
}
