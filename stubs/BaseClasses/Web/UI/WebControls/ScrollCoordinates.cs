// Stand-in for the runtime library's BaseClasses.Web.UI.WebControls.ScrollCoordinates: a markup control
// that keeps the page's scroll position across post-backs (ASP.NET's MaintainScrollPositionOnPostBack).
using System;
using System.Web.UI;

namespace BaseClasses.Web.UI.WebControls
{
    public class ScrollCoordinates : Control
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.Page.MaintainScrollPositionOnPostBack = true;
        }
    }
}
