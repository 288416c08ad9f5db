namespace velnelio.UI
{
/// <summary>
/// The controls of the EditBugsSummaryTablePage view (edit the bugs in a grid) that its code-behind uses.
/// </summary>
public partial class EditBugsSummaryTablePage
{
        protected System.Web.UI.WebControls.Literal PageTitle;
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected BaseClasses.Web.UI.WebControls.ScrollCoordinates ScrollCoordinates;
        protected BaseClasses.Web.UI.WebControls.BasePageSettings PageSettings;
        protected System.Web.UI.ScriptManager scriptManager1;
        protected Header PageHeader;
        protected Menu MenuV;
        protected velnelio.UI.Controls.EditBugsSummaryTablePage.BugsSummaryTableControl BugsSummaryTableControl;
        protected System.Web.UI.UpdatePanel BugsSummaryTableControlUpdatePanel;
        protected Footer PageFooter;
        protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;
}

}
