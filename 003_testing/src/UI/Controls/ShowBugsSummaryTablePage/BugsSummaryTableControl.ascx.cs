namespace testing.UI.Controls.ShowBugsSummaryTablePage
{
    #region Section 1: Place your customizations here

    /// <summary>
    /// Adds nothing; all loading and binding behavior comes from BaseBugsSummaryTableControl.
    /// </summary>
    public class BugsSummaryTableControl : BaseBugsSummaryTableControl
    {
        // The BaseBugsSummaryTableControl implements the LoadData, DataBind and other
        // methods to load and display the data in a table control.

        // This is the page where the user can customize the classes!
    }

    #endregion

}
