// Stand-in for the runtime library's BaseClasses.Web.UI.WebControls.TextBoxMaxLengthValidator: declared in
// markup next to a TextBox; the value is valid when its text is no longer than MaxLength (or, when
// MaxLength is 0, the text box's own MaxLength; 0 there too means no limit).
using System.Web.UI.WebControls;

namespace BaseClasses.Web.UI.WebControls
{
    public class TextBoxMaxLengthValidator : BaseValidator
    {
        public int MaxLength
        {
            get { object o = this.ViewState["MaxLength"]; return o == null ? 0 : (int)o; }
            set { this.ViewState["MaxLength"] = value; }
        }

        protected override bool EvaluateIsValid()
        {
            string text = this.GetControlValidationValue(this.ControlToValidate);
            int max = this.MaxLength;
            if (max <= 0)
            {
                TextBox box = this.NamingContainer.FindControl(this.ControlToValidate) as TextBox;
                max = box == null ? 0 : box.MaxLength;
            }
            return max <= 0 || text == null || text.Length <= max;
        }
    }
}
