using System.Linq;
using Xunit;
using static Tests.Jobs.Velnelio.Steps;

namespace Tests.Jobs.Velnelio
{
    // Issues 12 and 13: the same jobs on the task, test-case, test-result, user, priority-level and status pages:
    // add, list/report, view, edit, grid-edit, search (or browse) then edit. Each record is made through its add page.
    [Collection("sites")]
    public class RecordJobTests
    {
        readonly Sites _sites;

        public RecordJobTests(Sites sites) { _sites = sites; }

        [Theory]
        [InlineData("Task", "TaskDscription")]
        [InlineData("TestCases", "TestCaseName")]
        [InlineData("TestResults", "TestResult")]
        [InlineData("Users", "UserName")]
        [InlineData("PriorityLevel", "PriorityLevel")]
        [InlineData("Status", "Status")]
        public void AddSavesTheRecord(string table, string column)
        {
            string tag = Uid("a");
            Assert.Equal(tag, Col(table, column, Add(_sites, table, tag)));
        }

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
            string tag = Uid("l");
            Add(_sites, table, tag);
            Assert.Contains(tag, (search ? _sites.Search(page, table, tag) : _sites.Open(page).LastPage()).Text());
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
            string tag = Uid("v");
            string id = Add(_sites, table, tag);
            Assert.Contains(tag, _sites.Open(page + "?" + table + "=" + id).Text());
        }

        [Theory]
        [InlineData("Task/EditTaskPage.aspx", "Task", "TaskDscription", "TaskDscription")]
        [InlineData("TestCases/EditTestCasesPage.aspx", "TestCases", "Requirements", "Requirements")]
        [InlineData("TestResults/EditTestResultsPage.aspx", "TestResults", "TestResult", "TestResult")]
        [InlineData("Users/EditUsersPage.aspx", "Users", "LastName", "LastName")]
        [InlineData("PriorityLevel/EditPriorityLevelPage.aspx", "PriorityLevel", "PriorityLevel", "PriorityLevel")]
        public void EditSavesTheChange(string page, string table, string field, string column)
        {
            string id = Add(_sites, table, Uid("e")), value = Uid("x");
            _sites.Open(page + "?" + table + "=" + id).Click(Save, field, value);
            Assert.Equal(value, Col(table, column, id));
        }

        [Theory]
        [InlineData("Task/EditTaskTablePage.aspx", "Task", "TaskDscription", true)]
        [InlineData("TestCases/EditTestCasesTablePage.aspx", "TestCases", "Requirements", true)]
        [InlineData("TestResults/EditTestResultsTablePage.aspx", "TestResults", "TestResult", false)]
        [InlineData("Users/EditUsersTablePage.aspx", "Users", "LastName", false)]
        [InlineData("Status/EditStatusTablePage.aspx", "Status", "Status", false)]
        public void GridEditSavesARowChange(string page, string table, string field, bool search)
        {
            string tag = Uid("g"), value = Uid("x");
            string id = Add(_sites, table, tag);
            var b = search ? _sites.Search(page, table, tag) : _sites.Open(page).LastPage();
            string row = b.Fields.Keys.FirstOrDefault(k => b.Fields[k] == tag);
            Assert.True(row != null, "the grid does not show the record");
            b.Click(table + "SaveButton", row.Substring(0, row.LastIndexOf('$') + 1) + field, value);
            Assert.Equal(value, Col(table, field, id));
        }

        [Theory]
        [InlineData("Task/SearchEditTaskPage.aspx", "Task", "TaskDscription", "ExpectedEndDate")]
        [InlineData("Task/SelectEditTaskPage.aspx", "Task", "TaskDscription", "ExpectedEndDate")]
        [InlineData("TestCases/SearchEditTestCasesPage.aspx", "TestCases", "TestCaseName", "Requirements")]
        [InlineData("TestCases/SelectEditTestCasesPage.aspx", "TestCases", "TestCaseName", "Requirements")]
        [InlineData("Users/SearchEditUsersPage.aspx", "Users", "UserName1", "LastName")]
        [InlineData("Users/SelectEditUsersPage.aspx", "Users", "UserName1", "LastName")]
        public void SearchThenEditOneAtATime(string page, string table, string shows, string field)
        {
            string tag = Uid("s");
            string id = Add(_sites, table, tag);
            var b = _sites.Search(page, table, tag);
            Assert.Equal(tag, b.Fields.ContainsKey(shows) ? b.Fields[shows] : null);
            string value = field == "ExpectedEndDate" ? "05/06/2027" : Uid("x");
            b.Click(table + "SaveButton", field, value);
            Assert.Equal(field == "ExpectedEndDate" ? "2027-05-06 00:00:00" : value, Col(table, field, id));
        }

        [Theory]
        [InlineData("TestResults/SearchEditTestResultsPage.aspx", "TestResults", "TestResult")]
        [InlineData("TestResults/SelectEditTestResultsPage.aspx", "TestResults", "TestResult")]
        [InlineData("PriorityLevel/SelectEditPriorityLevelPage.aspx", "PriorityLevel", "PriorityLevel")]
        public void BrowseToTheRecordThenEdit(string page, string table, string field)
        {
            string tag = Uid("b"), value = Uid("x");
            string id = Add(_sites, table, tag);
            var b = _sites.Open(page + "?" + table + "=" + id);
            Assert.Equal(tag, b.Fields.ContainsKey(field) ? b.Fields[field] : null);
            b.Click(table + "SaveButton", field, value);
            Assert.Equal(value, Col(table, field, id));
        }
    }
}
