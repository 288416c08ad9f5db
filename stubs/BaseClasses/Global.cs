// Stand-in for the runtime library's BaseClasses.Global: the HttpApplication that a site's Global.asax
// class derives from (003's testing.Global). The sites need nothing from it beyond HttpApplication.
using System.Web;

namespace BaseClasses
{
    public class Global : HttpApplication
    {
    }
}
