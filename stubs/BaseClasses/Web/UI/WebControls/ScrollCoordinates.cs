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
            // Mono's scroll script wraps the form's submit check and drops its answer, so a form whose validators
            // fail would post all the same: once the page has loaded, the wrapper hands the answer on.
            this.Page.ClientScript.RegisterStartupScript(typeof(ScrollCoordinates), "KeepSubmitCheck",
                "window.addEventListener('load', function () { theForm.onsubmit = function () { return window.WebForm_SaveScrollPositionOnSubmit(); }; });", true);
        }
    }
}
