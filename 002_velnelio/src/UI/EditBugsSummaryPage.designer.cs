namespace velnelio.UI
{
/// <summary>
/// The controls of the EditBugsSummaryPage view (edit one bug) that its code-behind uses.
/// </summary>
public partial class EditBugsSummaryPage
{
        protected System.Web.UI.WebControls.Literal PageTitle;
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected BaseClasses.Web.UI.WebControls.ScrollCoordinates ScrollCoordinates;
        protected BaseClasses.Web.UI.WebControls.BasePageSettings PageSettings;
        protected System.Web.UI.ScriptManager scriptManager1;
        protected Header PageHeader;
        protected Menu MenuV;
        protected velnelio.UI.Controls.EditBugsSummaryPage.BugsSummaryRecordControl BugsSummaryRecordControl;
        protected System.Web.UI.UpdatePanel BugsSummaryRecordControlUpdatePanel;
        protected ThemeButton SaveButton;
        protected ThemeButton CancelButton;
        protected Footer PageFooter;
        protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;
}

}
