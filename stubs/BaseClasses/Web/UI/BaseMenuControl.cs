// Stand-in for the runtime library's BaseClasses.Web.UI.BaseMenuControl: base user control of the site's
// menu controls (003 BaseApplicationMenuControl), which bring their own helpers.
using System.Web.UI;

namespace BaseClasses.Web.UI
{
    public class BaseMenuControl : UserControl
    {
    }
}
