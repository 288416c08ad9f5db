// Stand-in for the outside library's AjaxControlToolkit.TabContainer and TabPanel (002's test case page
// holds its related bugs table in a tab). Without client script there is no tab switching: the
// container renders every visible panel in turn, each under its header text. Panels take their content
// as plain child controls.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    [ParseChildren(false), PersistChildren(true)]
    public class TabContainer : WebControl
    {
        public TabContainer() : base(HtmlTextWriterTag.Div)
        {
        }
    }

    [ParseChildren(false), PersistChildren(true)]
    public class TabPanel : WebControl
    {
        public TabPanel() : base(HtmlTextWriterTag.Div)
        {
        }

        public string HeaderText { get; set; }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.H3);
            writer.WriteEncodedText(HeaderText ?? "");
            writer.RenderEndTag();
            base.RenderContents(writer);
        }
    }
}
