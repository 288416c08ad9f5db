// Stand-in for the outside library's AjaxControlToolkit.CalendarExtender (the date pickers of the
// views' date filters and fields). It only carries its markup settings and renders nothing: the
// date stays a plain text box typed in the format the page parses, with no client script needed.
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class CalendarExtender : Control
    {
        public string TargetControlID { get; set; }

        public string PopupButtonID { get; set; }

        public string Format { get; set; }
    }
}
