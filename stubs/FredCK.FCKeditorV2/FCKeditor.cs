// Stand-in for the outside library's FredCK.FCKeditorV2.FCKeditor, the rich-text field of 002/003's
// Clob columns (notes, steps to reproduce). Record controls set and read Value and set DefaultLanguage.
// Here it is a multi-line text box: Value is its text, rendered in a textarea and posted back with the
// form (TextBox's own post-back handling); DefaultLanguage is kept but changes nothing.
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FredCK.FCKeditorV2
{
    public class FCKeditor : TextBox
    {
        public FCKeditor()
        {
            TextMode = TextBoxMode.MultiLine;
        }

        public string Value
        {
            get
            {
                return Text;
            }
            set
            {
                Text = value;
            }
        }

        public string DefaultLanguage { get; set; }

        /// <summary>
        /// Renders the textarea through a writer that does not indent: Mono's indenting writer puts the
        /// page's indentation in front of the text, which would then post back as part of Value.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            StringWriter text = new StringWriter();
            base.Render(new HtmlTextWriter(text, string.Empty));
            writer.Write(text.ToString());
        }
    }
}
