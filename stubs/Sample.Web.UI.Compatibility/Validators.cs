// Stand-in for the outside library Sample.Web.UI.Compatibility: its RequiredFieldValidator and
// ValidationSummary, declared on the pages and record controls (callers set HeaderText only). They are
// the framework's own validators, which already work inside the UpdatePanels these pages use.
namespace Sample.Web.UI.Compatibility
{
    public class RequiredFieldValidator : System.Web.UI.WebControls.RequiredFieldValidator
    {
    }

    public class ValidationSummary : System.Web.UI.WebControls.ValidationSummary
    {
    }
}
