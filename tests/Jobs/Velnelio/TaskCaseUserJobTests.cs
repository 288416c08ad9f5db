using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;
using static Tests.Jobs.Velnelio.Steps;

namespace Tests.Jobs.Velnelio
{
    // Issues 12 and 13: the jobs that only some pages have: the task list's date filter, exports and import,
    // the test-case import and bugs tab, the roles pages (on the seeded Admin role) and the site-map menu.
    [Collection("sites")]
    public class TaskCaseUserJobTests
    {
        readonly Sites _sites;

        public TaskCaseUserJobTests(Sites sites) { _sites = sites; }

        [Fact]
        public void TaskListFiltersByStartedDateRange()
        {
            string tag = Uid("tf");
            _sites.SaveForm("Task/AddTaskPage.aspx", "StartedDate", "01/10/2020", "TaskDscription", tag + "-old", "UserId1", "1");
            Add(_sites, "Task", tag + "-new");
            var b = _sites.Open("Task/ShowTaskTablePage.aspx").Click("TaskFilterButton$_Button", "TaskSearchArea", tag, "StartedDateFromFilter", "01/01/2025");
            Assert.Contains(tag + "-new", b.Text());
            Assert.DoesNotContain(tag + "-old", b.Text());
        }

        [Theory]
        [InlineData("TaskExportButton", "Task Dscription")]
        [InlineData("TaskExportExcelButton", "Workbook")]
        [InlineData("TaskPDFButton", "%PDF")]
        [InlineData("TaskWordButton", "{\\rtf")]
        public void TaskListExportsAndReportsHoldTheListedTasks(string button, string format)
        {
            string tag = Uid("tx");
            Add(_sites, "Task", tag);
            var b = _sites.Search("Task/ShowTaskTablePage.aspx", "Task", tag).Click(button);
            Assert.Contains(format, b.Html);
            Assert.Contains(tag, b.Html);
        }

        [Theory]
        [InlineData("Task/ShowTaskTablePage.aspx", "Task", "Started Date,Task Dscription,Expected End Date,User\r\n01/03/2026,{0},,admin\r\n", "TaskDscription")]
        [InlineData("TestCases/ShowTestCasesTablePage.aspx", "TestCases", "Task,Test Case Name,Requirements,Prerequisite,Repr Steps,Expected Result,Test Result,User\r\n{1},{0},,,,,{2},admin\r\n", "TestCaseName")]
        public void ImportAddsTheRecordsOfACsvFile(string page, string table, string csv, string column)
        {
            string tag = Uid("im");
            var b = _sites.Open(page).Click(table + "ImportButton").FollowPopup("SelectFileToImport.aspx");
            b.PostFile("ImportButton$_Button", "InputFile", "import.csv", Encoding.UTF8.GetBytes(string.Format(csv, tag, Lookup(_sites, "Task"), Lookup(_sites, "TestResults", true))));
            Assert.NotNull(Db("select 1 from [" + table + "] where [" + column + "]=@p0", tag));
        }

        [Fact]
        public void TestCaseShowsItsBugsInItsTab()
        {
            string tag = Uid("tb");
            string caseId = Add(_sites, "TestCases", tag);
            var form = BugForm(_sites, tag + "-bug");
            form[15] = caseId;
            _sites.SaveForm("BugsSummary/AddBugsSummaryPage.aspx", form);
            var b = _sites.Search("TestCases/SelectEditTestCasesPage.aspx", "TestCases", tag);
            Assert.Equal(tag, b.Fields["TestCaseName"]);
            Assert.Contains(tag + "-bug", b.Html);
        }

        // Roles: there is no add page for roles, so these use the seeded Admin role (RoleID 1) and put back what they change.

        [Theory]
        [InlineData("Roles/ShowRolesTablePage.aspx")]
        [InlineData("Roles/ShowRolesPage.aspx?Roles=1")]
        public void RolesListAndViewShowTheRole(string page)
        {
            Assert.Matches("Admin\\s.*admin", _sites.Open(page).Text());
        }

        [Theory]
        [InlineData("Roles/EditRolesPage.aspx?Roles=1", "SaveButton$_Button", "UserId1")]
        [InlineData("Roles/EditRolesTablePage.aspx", "RolesSaveButton", "ctl00$UserId1")]
        [InlineData("Roles/SearchEditRolesPage.aspx?Roles=1", "RolesSaveButton", "UserId1")]
        [InlineData("Roles/SelectEditRolesPage.aspx?Roles=1", "RolesSaveButton", "UserId1")]
        public void RolesEditSavesTheRolesUser(string page, string save, string field)
        {
            string user = Lookup(_sites, "Users");
            try
            {
                _sites.Open(page).Click(save, field, user);
                Assert.Equal(user, Col("Roles", "UserID", "1"));
            }
            finally
            {
                _sites.Open("Roles/EditRolesPage.aspx?Roles=1").Click(Save, "UserId1", "1");
            }
        }

        [Fact]
        public void MenuListsTheSiteMapAndEachItemOpensItsPage()
        {
            var b = _sites.Open("BugsSummary/ShowBugsSummaryTablePage.aspx");
            var urls = XDocument.Load(System.IO.Path.Combine(Sites.Root, "002_velnelio/site/Web.sitemap")).Descendants()
                .Select(n => (string)n.Attribute("url")).Where(u => u != null).Select(u => u.Replace("~/", "/velnelio/")).ToList();
            Assert.NotEmpty(urls);
            foreach (string url in urls)
            {
                Assert.Contains("href=\"" + url + "\"", b.Html);
                var page = _sites.NewBrowser().Get(url.TrimStart('/'));
                Assert.True((int)page.Status == 200 && !Regex.IsMatch(page.Html, "Server Error|Exception"), url + " did not open");
            }
        }
    }
}
