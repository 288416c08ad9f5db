// Stand-in for the runtime library's BaseClasses.Web.UI.WebControls.TextBoxMaxLengthValidator: declared in
// markup next to a TextBox; the value is valid when its text is no longer than MaxLength (or, when
// MaxLength is 0, the text box's own MaxLength; 0 there too means no limit). In the browser it checks the
// same length before the form posts.
using System;
using System.Globalization;
using System.Web.UI;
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

        int Limit()
        {
            if (this.MaxLength > 0) return this.MaxLength;
            TextBox box = this.NamingContainer.FindControl(this.ControlToValidate) as TextBox;
            return box == null ? 0 : box.MaxLength;
        }

        protected override bool EvaluateIsValid()
        {
            string text = this.GetControlValidationValue(this.ControlToValidate);
            int max = this.Limit();
            return max <= 0 || text == null || text.Length <= max;
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (this.RenderUplevel)
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(TextBoxMaxLengthValidator), "IsValid",
                    "function TextBoxMaxLengthValidatorIsValid(val, args) { var max = parseInt(val.maxlength, 10); args.IsValid = !(max > 0) || args.Value.length <= max; }", true);
        }

        // The page's validation script runs its custom-validator check, which calls the function above.
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            if (!this.RenderUplevel) return;
            this.Page.ClientScript.RegisterExpandoAttribute(this.ClientID, "evaluationfunction", "CustomValidatorEvaluateIsValid");
            this.Page.ClientScript.RegisterExpandoAttribute(this.ClientID, "clientvalidationfunction", "TextBoxMaxLengthValidatorIsValid");
            this.Page.ClientScript.RegisterExpandoAttribute(this.ClientID, "maxlength", this.Limit().ToString(CultureInfo.InvariantCulture));
        }
    }
}
