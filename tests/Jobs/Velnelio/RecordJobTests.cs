/*
 * Runs list, report and view checks on the pages of the other tables. Each case adds a record with
 * Steps.Add, which saves it through that table's add page and reads its id back, then checks that
 * the page shows the record's tag.
 */
using Xunit;
using static Tests.Jobs.Sites;
using static Tests.Jobs.Velnelio.Steps;

namespace Tests.Jobs.Velnelio
{
    // The same jobs on the task, test-case, test-result, user, priority-level and status pages:
    // list/report and view. Each record is made through its add page (saving, editing and deleting forms are
    // tried in the browser on the bug pages, BugJobTests).
    [Collection("sites")]
    public class RecordJobTests
    {
        readonly Sites _sites;

        public RecordJobTests(Sites sites) { _sites = sites; }

        [Theory]
        [InlineData("Task/ShowTaskTablePage.aspx", "Task", true)]
        [InlineData("Task/TaskWebReport.aspx", "Task", false)]
        [InlineData("TestCases/ShowTestCasesTablePage.aspx", "TestCases", true)]
        [InlineData("TestCases/TestCasesWebReport.aspx", "TestCases", false)]
        [InlineData("TestResults/ShowTestResultsTablePage.aspx", "TestResults", false)]
        [InlineData("TestResults/TestResultsWebReport.aspx", "TestResults", false)]
        [InlineData("Users/ShowUsersTablePage.aspx", "Users", false)]
        [InlineData("Users/UsersWebReport.aspx", "Users", false)]
        [InlineData("PriorityLevel/ShowPriorityLevelTablePage.aspx", "PriorityLevel", false)]
        [InlineData("PriorityLevel/PriorityLevelWebReport.aspx", "PriorityLevel", false)]
        [InlineData("Status/ShowStatusTablePage.aspx", "Status", false)]
        public void ListOrReportShowsTheRecord(string page, string table, bool search)
        {
            string tag = Tag("l");
            Add(_sites, table, tag);
            // Tables whose list has a search box are searched for the tag; the others go to the
            // last page, where LastPage expects new records to be listed.
            Assert.Contains(tag, (search ? _sites.Open("velnelio/" + page).Search(table, tag) : _sites.Open("velnelio/" + page).LastPage()).Text());
        }

        [Theory]
        [InlineData("Task/ShowTaskPage.aspx", "Task")]
        [InlineData("TestCases/ShowTestCasesPage.aspx", "TestCases")]
        [InlineData("TestResults/ShowTestResultsPage.aspx", "TestResults")]
        [InlineData("Users/ShowUsersPage.aspx", "Users")]
        [InlineData("PriorityLevel/ShowPriorityLevelPage.aspx", "PriorityLevel")]
        [InlineData("Status/ShowStatusPage.aspx", "Status")]
        public void ViewShowsTheRecord(string page, string table)
        {
            string tag = Tag("v");
            string id = Add(_sites, table, tag);
            // The view page takes the record's id in a query argument named after its table.
            Assert.Contains(tag, _sites.Open("velnelio/" + page + "?" + table + "=" + id).Text());
        }
    }
}
