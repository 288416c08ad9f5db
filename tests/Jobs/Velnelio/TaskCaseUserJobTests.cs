/*
 * Covers the jobs that only some pages have, using Sites and the Steps helpers as the bug tests
 * do. Records are made through add pages, pages are opened and posted, and results are read from
 * the page or from the database with Scalar. Every import goes the same way: the import button,
 * then the popup URL found in the page, then a posted CSV file. The popup-add tests use Chrome to
 * check that a record saved in an "Add" popup comes back into the opener's list while typed fields
 * keep their values. The menu test reads the site's Web.sitemap from disk and checks each URL both
 * against the menu and against the server.
 */
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;
using static Tests.Jobs.Sites;
using static Tests.Jobs.Velnelio.Steps;

namespace Tests.Jobs.Velnelio
{
    // The jobs that only some pages have: the task list's date filter, exports and import,
    // the test-case import, "Add" popup and bugs tab, the roles add page's user popup, the roles list and view
    // (on the seeded Admin role) and the site-map menu.
    [Collection("sites")]
    public class TaskCaseUserJobTests
    {
        readonly Sites _sites;

        public TaskCaseUserJobTests(Sites sites) { _sites = sites; }

        [Fact]
        public void TaskListFiltersByStartedDateRange()
        {
            string tag = Tag("tf");
            // The old task is saved directly with a start date before the filter's from-date,
            // while Add gives the new task a later start date.
            _sites.SaveForm("Task/AddTaskPage.aspx", Set("StartedDate", "01/10/2020", "TaskDscription", tag + "-old", "UserId1", "1"));
            Add(_sites, "Task", tag + "-new");
            // Searching for the tag with a from-date between the two start dates must keep only
            // -new.
            var b = _sites.Open("velnelio/Task/ShowTaskTablePage.aspx").Link("TaskFilterButton$_Button", Set("TaskSearchArea", tag, "StartedDateFromFilter", "01/01/2025"));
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
            string tag = Tag("tx");
            Add(_sites, "Task", tag);
            // The list is searched first so that the output holds the new task.
            var b = _sites.Open("velnelio/Task/ShowTaskTablePage.aspx").Search("Task", tag).Click(button);
            Assert.Contains(format, b.Html);
            Assert.Contains(tag, b.Html);
        }

        [Theory]
        [InlineData("Task/ShowTaskTablePage.aspx", "Task", "Started Date,Task Dscription,Expected End Date,User\r\n01/03/2026,{0},,admin\r\n", "TaskDscription")]
        [InlineData("TestCases/ShowTestCasesTablePage.aspx", "TestCases", "Task,Test Case Name,Requirements,Prerequisite,Repr Steps,Expected Result,Test Result,User\r\n{1},{0},,,,,{2},admin\r\n", "TestCaseName")]
        public void ImportAddsTheRecordsOfACsvFile(string page, string table, string csv, string column)
        {
            // Each CSV is formatted with the tag as {0}, the Lookup task id as {1} and the Lookup
            // test-result name as {2}; the task CSV uses only {0}.
            string tag = Tag("im");
            _sites.Open("velnelio/" + page).Click(table + "ImportButton").FollowPopup("SelectFileToImport.aspx")
                .PostWithFile("InputFile", "import.csv", Encoding.UTF8.GetBytes(string.Format(csv, tag, Lookup(_sites, "Task"), Lookup(_sites, "TestResults", true))), null, "ImportButton$_Button");
            // The row is found by its imported name; select 1 only tests that the row exists.
            Assert.NotNull(Scalar("velnelio", "select 1 from [" + table + "] where [" + column + "]=@p0", tag));
        }

        [Fact]
        public void ImportKeepsAnApostropheInAQuotedField()
        {
            // The tag ends in an apostrophe and is quoted in the CSV, and the stored row must keep
            // the apostrophe.
            string tag = Tag("ia") + "'s";
            _sites.Open("velnelio/Task/ShowTaskTablePage.aspx").Click("TaskImportButton").FollowPopup("SelectFileToImport.aspx")
                .PostWithFile("InputFile", "import.csv", Encoding.UTF8.GetBytes("Started Date,Task Dscription,Expected End Date,User\r\n01/03/2026,\"" + tag + "\",,admin\r\n"), null, "ImportButton$_Button");
            Assert.NotNull(Scalar("velnelio", "select 1 from Task where TaskDscription=@p0", tag));
        }

        [Fact]
        public void RecordAddedInItsPopupIsChosenAndTheAddFormKeepsWhatWasTyped()
        {
            string tag = Tag("tp"), result = Tag("tr"), task = Lookup(_sites, "Task");
            using (var c = Chrome.Open(_sites, "velnelio/TestCases/AddTestCasesPage.aspx"))
            {
                // The fields are filled before the popup opens so the test can check that they
                // outlast it.
                c.Choose("taskID", task).Type("TestCaseName", tag).Type("Requirements", "req-" + tag).Choose("UserId1", "admin");
                using (var popup = c.Popup("TestResultAddRecordLink"))
                {
                    popup.Type("TestResult", result).Click(Save);
                    Assert.True(popup.Closed(), "the popup did not close: " + string.Join(" | ", popup.Dialogs));
                }
                c.Settle();
                // The new test result must be listed with "*", and the typed values and the chosen
                // task must still be in place.
                Assert.Contains("*" + result, c.Options("TestResult"));
                Assert.Equal(tag, c.Value("TestCaseName"));
                Assert.Equal("req-" + tag, c.Value("Requirements"));
                Assert.Equal(task, c.Value("taskID"));
                c.Click(Save);
            }
            // The saved test case must point at the new test result's id.
            Assert.Equal(Scalar("velnelio", "select TestResultID from TestResults where TestResult=@p0", result), Scalar("velnelio", "select TestResult from TestCases where TestCaseName=@p0", tag));
            Assert.Equal("req-" + tag, Scalar("velnelio", "select Requirements from TestCases where TestCaseName=@p0", tag));

            // The "Add" popup beside User on the roles add page must keep the typed Role.
            string role = Tag("ro"), user = Tag("Us");
            // Role is typed before the user popup opens, and it must still be there afterwards.
            using (var c = Chrome.Open(_sites, "velnelio/Roles/AddRolesPage.aspx").Type("Role", role))
            {
                using (var popup = c.Popup("UserId1AddRecordLink"))
                {
                    // The popup is filled with the same user fields that Steps.AddUser posts.
                    popup.Fill(Set("RegistrationDate", "02/03/2026", "UserName1", user, "Password", "pw", "FirstName", "F" + user, "LastName", "L" + user,
                        "EmailAddress", user + "@x.org", "Role", "Admin")).Click(Save);
                    Assert.True(popup.Closed(), "the popup did not close: " + string.Join(" | ", popup.Dialogs));
                }
                c.Settle();
                Assert.Equal(role, c.Value("Role"));
                Assert.Contains("*" + user, c.Options("UserId1"));
                c.Click(Save);
            }
            // The join on UserID must show that the saved role's user is the one added in the
            // popup.
            Assert.Equal(user, Scalar("velnelio", "select u.UserName from Roles r join Users u on u.UserID=r.UserID where r.Role=@p0", role));
        }

        [Fact]
        public void TestCaseShowsItsBugsInItsTab()
        {
            string tag = Tag("tb");
            string caseId = Add(_sites, "TestCases", tag);
            // This bug's test case is the new one, so the bug must appear on that test case's tab.
            var form = BugForm(_sites, tag + "-bug");
            form["TestCaseID"] = caseId;
            _sites.SaveForm("BugsSummary/AddBugsSummaryPage.aspx", form);
            // The select-edit page, searched for the tag, shows that test case in its fields and
            // its bugs in the page.
            var b = _sites.Open("velnelio/TestCases/SelectEditTestCasesPage.aspx").Search("TestCases", tag);
            Assert.Equal(tag, b.Fields["TestCaseName"]);
            Assert.Contains(tag + "-bug", b.Html);
        }

        [Theory]
        [InlineData("SearchEditTestCasesPage.aspx")]
        [InlineData("SelectEditTestCasesPage.aspx")]
        public void TestCaseEditIsSavedWhenGoingToATypedPage(string page)
        {
            string tag = Tag("tg");
            string id = Add(_sites, "TestCases", tag);
            // Posting the page-size button with changed Requirements and current page 1 must save
            // the change before moving.
            _sites.Open("velnelio/TestCases/" + page).Search("TestCases", tag)
                .Link("TestCasesPagination$_PageSizeButton", Set("Requirements", "req-" + tag, "TestCasesPagination$_CurrentPage", "1"));
            Assert.Equal("req-" + tag, Col("TestCases", "Requirements", id));
        }

        [Theory]
        [InlineData("SearchEditTestCasesPage.aspx")]
        [InlineData("EditTestCasesTablePage.aspx")]
        [InlineData("SelectEditTestCasesPage.aspx")]
        public void TestCaseSearchSuggestsANameWithPlusSigns(string page)
        {
            // The name begins with plus signs, and the suggestion answer must hold it whole, in
            // quotes.
            string name = "C++ " + Tag("ta");
            Add(_sites, "TestCases", name);
            Assert.Contains("\"" + name + "\"", _sites.Open("velnelio/TestCases/" + page).PageMethod("GetAutoCompletionList_TestCasesSearchArea", "{\"prefixText\":\"" + name + "\",\"count\":10}"));
        }

        [Fact]
        public void UserViewAndReportHideThePassword()
        {
            string user = Tag("pu"), password = Tag("pp");
            _sites.SaveForm("Users/AddUsersPage.aspx", Set("RegistrationDate", "02/03/2026", "UserName1", user, "Password", password,
                "FirstName", "F" + user, "LastName", "L" + user, "EmailAddress", user + "@x.org", "Role", "Admin"));
            // The report's last page is read because the new user is expected there.
            var report = _sites.Open("velnelio/Users/UsersWebReport.aspx").LastPage();
            Assert.Contains(user, report.Html);
            Assert.DoesNotContain(password, report.Html);
            // The user's view page, opened by the id looked up by name, must not show the password
            // either.
            Assert.DoesNotContain(password, _sites.Open("velnelio/Users/ShowUsersPage.aspx?Users=" + Scalar("velnelio", "select UserID from Users where UserName=@p0", user)).Html);
        }

        // Roles: the list and view show the seeded Admin role (RoleID 1).

        [Theory]
        [InlineData("Roles/ShowRolesTablePage.aspx")]
        [InlineData("Roles/ShowRolesPage.aspx?Roles=1")]
        public void RolesListAndViewShowTheRole(string page)
        {
            // "Admin" must appear followed by whitespace, with lower-case "admin" further on in
            // the text.
            Assert.Matches("Admin\\s.*admin", _sites.Open("velnelio/" + page).Text());
        }

        [Fact]
        public void MenuListsTheSiteMapAndEachItemOpensItsPage()
        {
            var b = _sites.Open("velnelio/BugsSummary/ShowBugsSummaryTablePage.aspx");
            // These are the sitemap's url attributes with "~/" replaced by /velnelio/; nodes
            // without a url are skipped.
            var urls = XDocument.Load(System.IO.Path.Combine(Sites.Root, "002_velnelio/site/Web.sitemap")).Descendants()
                .Select(n => (string)n.Attribute("url")).Where(u => u != null).Select(u => u.Replace("~/", "/velnelio/")).ToList();
            Assert.NotEmpty(urls);
            foreach (string url in urls)
            {
                // Each URL must be linked from the bug list page's menu.
                Assert.Contains("href=\"" + url + "\"", b.Html);
                var page = _sites.NewBrowser().Get(url.TrimStart('/'));
                // Opened in a new browser, each page must answer with status 200 and with no error
                // text in its HTML.
                Assert.True((int)page.Status == 200 && !Regex.IsMatch(page.Html, "Server Error|Exception"), url + " did not open");
            }
        }
    }
}
