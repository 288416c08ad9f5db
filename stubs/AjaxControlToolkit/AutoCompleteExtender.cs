// Stand-in for the outside library's AjaxControlToolkit.AutoCompleteExtender: the pages declare one per
// search box (configured in markup, pointing at the page's static GetAutoCompletionList_* web method).
// Here it only carries those settings and renders nothing, so the search box stays a plain text box
// and the page works without any client script.
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class AutoCompleteExtender : Control
    {
        public string TargetControlID { get; set; }

        public string ServiceMethod { get; set; }

        public string ServicePath { get; set; }

        public int MinimumPrefixLength { get; set; }

        public int CompletionInterval { get; set; }

        public int CompletionSetCount { get; set; }
    }
}
