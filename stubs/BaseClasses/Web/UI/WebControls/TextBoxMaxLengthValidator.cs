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
            if (!this.RenderUplevel) return;
            const string script = "function TextBoxMaxLengthValidatorIsValid(val, args) { var max = parseInt(val.maxlength, 10); args.IsValid = !(max > 0) || args.Value.length <= max; }";
            if (ScriptManager.GetCurrent(this.Page) != null)
                ScriptManager.RegisterClientScriptBlock(this, typeof(TextBoxMaxLengthValidator), "IsValid", script, true);
            else
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(TextBoxMaxLengthValidator), "IsValid", script, true);
        }

        // The page's validation script runs its custom-validator check, which calls the function above
        // (through the ScriptManager, where there is one, so that an UpdatePanel's partial post-back keeps it).
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            if (!this.RenderUplevel) return;
            this.Expando("evaluationfunction", "CustomValidatorEvaluateIsValid");
            this.Expando("clientvalidationfunction", "TextBoxMaxLengthValidatorIsValid");
            this.Expando("maxlength", this.Limit().ToString(CultureInfo.InvariantCulture));
        }

        void Expando(string name, string value)
        {
            if (ScriptManager.GetCurrent(this.Page) != null)
                ScriptManager.RegisterExpandoAttribute(this, this.ClientID, name, value, false);
            else
                this.Page.ClientScript.RegisterExpandoAttribute(this.ClientID, name, value);
        }
    }
}
