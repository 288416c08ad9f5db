/*
 * Drives buglog's user and role pages and its sign-out as a user does, over HTTP with Browser or
 * in Chromium with Chrome. Each test checks both what the pages show and what the buglog database
 * holds, through Scalar. Users are made with Buglog's NewUser from the Tag() string, and lists are
 * narrowed with the Users search so only those users count. NewUser gives each user the password
 * pw plus its name. Several tests look for that password to check it is hidden on screen but kept
 * in the database through edits.
 */
using System.Text;
using System.Text.RegularExpressions;
using Xunit;
using static Tests.Jobs.Buglog.Buglog;
using static Tests.Jobs.Sites;

namespace Tests.Jobs.Buglog
{
    /// <summary>The user, role and sign-out jobs, driven as a user does them: in Chromium where the page's script takes part, else over HTTP.</summary>
    [Collection("sites")]
    public class UserJobs
    {
        /// <summary>
        /// The shared fixture of the xUnit "sites" collection, handed in by xUnit.
        /// </summary>
        readonly Sites sites;
        public UserJobs(Sites sites) { this.sites = sites; }

        /// <summary>
        /// Returns the user list, signed in, after a search for the text in the Users search area.
        /// </summary>
        Browser UserList(string search)
        {
            return sites.Open("buglog/Users/ShowUsersTablePage.aspx", SignIn).Search("Users", search);
        }

        /// <summary>
        /// Adds a role for the user through the list's New button and the page it leads to. Returns
        /// the RolesID found by the role's name.
        /// </summary>
        long NewRole(long userId, string role)
        {
            sites.Open("buglog/Roles/ShowRolesTablePage.aspx", SignIn).Click("RolesNewButton").Post(Set("UserId1", userId, "Role", role), "SaveButton$_Button");
            return (long)Scalar("buglog", "SELECT RolesID FROM Roles WHERE Role = @p0", role);
        }

        [Fact]
        public void UsersList_SearchesWithAutoCompleteSortsAndPages()
        {
            string tag = Tag();
            sites.NewUser(tag + "a");
            sites.NewUser(tag + "b");
            // Searching the tag finds its two users, so the total is 2. With a page size of 1,
            // each page holds one.
            var b = UserList(tag).Link("UsersPagination$_PageSizeButton", Set("UsersPagination$_PageSize", "1"));
            Assert.Contains("UsersTotalItems\">2<", b.Html);
            // The first click on the user name header shows a first, the second turns the order to
            // show b, and the next page then holds a.
            Assert.Contains(">" + tag + "a<", b.Link("UserNameLabel1").Html);
            Assert.Contains(">" + tag + "b<", b.Link("UserNameLabel1").Html);
            Assert.Contains(">" + tag + "a<", b.Click("UsersPagination$_NextPage").Html);
            Assert.Contains(tag + "a", sites.Open("buglog/Users/ShowUsersTablePage.aspx").PageMethod("GetAutoCompletionList_UsersSearchArea", "{\"prefixText\":\"" + tag + "\",\"count\":10}"));
        }

        [Fact]
        public void UsersList_FiltersByRegistrationDateAndUserName()
        {
            string tag = Tag();
            sites.NewUser(tag);
            // A from and to registration date of today drops the row with admin@localhost.
            var b = sites.Open("buglog/Users/ShowUsersTablePage.aspx", SignIn).Link("UsersFilterButton$_Button", Set("DataRegistrationFromFilter", Today, "DataRegistrationToFilter", Today));
            Assert.DoesNotContain("admin@localhost", b.Html);
            // The user name filter then leaves just this user, for a total of 1.
            b.Post(Set("UserNameFilter", tag), "UserNameFilter");
            Assert.Contains(">" + tag + "<", b.Html);
            Assert.Contains("UsersTotalItems\">1<", b.Html);
        }

        [Fact]
        public void UsersList_ExportsReportsAndImports()
        {
            string tag = Tag();
            sites.NewUser(tag);
            // The CSV, Excel, PDF and Word outputs each must contain the user's email.
            foreach (var button in new[] { "UsersExportButton", "UsersExportExcelButton", "UsersPDFButton", "UsersWordButton" })
                Assert.Contains(tag + "@test", UserList(tag).Click(button).Html);
            var list = UserList(tag).Click("UsersImportButton");
            var page = sites.Open("buglog/" + Regex.Match(list.Html, "window.open\\('\\.\\./([^']*)'").Groups[1].Value);
            // The CSV header uses the column titles, and the one user named tag plus i is expected
            // to come in.
            page.PostWithFile("InputFile", "import.csv", Encoding.UTF8.GetBytes("Data Registration,User Name,Password,First Name,Last Name,Role,Tester E Mail\r\n" + Today + "," + tag + "i,pw,F,L,Tester,i@test\r\n"), null, "ImportButton$_Button");
            Assert.Equal(1L, Scalar("buglog", "SELECT COUNT(*) FROM Users WHERE UserName = @p0", tag + "i"));
        }

        [Fact]
        public void ViewUser_PasswordMasked()
        {
            string tag = Tag();
            long id = sites.NewUser(tag);
            var b = UserList(tag);
            // The password pw plus tag appears on neither the list nor the view page, which shows
            // ******** in its place.
            Assert.DoesNotContain("pw" + tag, b.Html);
            b.Click(b.Row(tag + "@test") + "UsersRowViewButton");
            Assert.Contains("ShowUsersPage.aspx?Users=" + id, b.Url);
            Assert.Contains("L" + tag, b.Text());
            Assert.Contains("********", b.Text());
            Assert.DoesNotContain("pw" + tag, b.Html);
        }

        [Fact]
        public void AddUser_AndCopyOne()
        {
            string tag = Tag();
            using (var c = Chrome.Open(sites, "buglog/Users/AddUsersPage.aspx"))
            {
                c.Type("DataRegistration", "12/01/2026").Type("UserName1", tag).Type("Password", "pw" + tag).Type("FirstName", "F" + tag).Type("LastName", "L" + tag)
                    .Choose("Role", "Tester").Type("TesterEMail", tag + "@test").Click("SaveButton$_Button");
                // The date typed as MM/dd/yyyy comes back as yyyy-MM-dd at the start of
                // DataRegistration. The password reads back as typed.
                Assert.Equal("2026-12-01|pw" + tag + "|F" + tag + "|Tester", Scalar("buglog", "SELECT substr(DataRegistration, 1, 10) || '|' || Password || '|' || FirstName || '|' || Role FROM Users WHERE UserName = @p0", tag));
                c.Go("buglog/Users/ShowUsersTablePage.aspx").Search("Users", tag).Click(c.InRow(tag + "@test", "UsersRowCopyButton")).Arrive("AddUsersPage.aspx");
                Assert.Equal("F" + tag, c.Value("FirstName"));
                // The copy is given its own user name and password, while the first name comes
                // from the copied user.
                c.Type("UserName1", tag + "c").Type("Password", "pwc").Click("SaveButton$_Button");
                Assert.Equal("F" + tag, Scalar("buglog", "SELECT FirstName FROM Users WHERE UserName = @p0", tag + "c"));
            }
        }

        [Fact]
        public void EditUser_FromRow_KeepsPasswordUntyped()
        {
            string tag = Tag();
            long id = sites.NewUser(tag);
            using (var c = Chrome.Open(sites, "buglog/Users/ShowUsersTablePage.aspx").Search("Users", tag))
            {
                c.Click(c.InRow(tag + "@test", "UsersRowEditButton")).Arrive("EditUsersPage.aspx?Users=" + id);
                // The password box is left untouched, and the stored password must stay pw plus
                // tag.
                c.Type("FirstName", "E" + tag).Choose("Role", "Developer").Click("SaveButton$_Button");
                Assert.Equal("E" + tag + "|Developer|pw" + tag, Scalar("buglog", "SELECT FirstName || '|' || Role || '|' || Password FROM Users WHERE UserId = @p0", id));
            }
        }

        [Fact]
        public void DeleteUser_FromRow()
        {
            string tag = Tag();
            long id = sites.NewUser(tag);
            using (var c = Chrome.Open(sites, "buglog/Users/ShowUsersTablePage.aspx").Search("Users", tag))
            {
                c.Click(c.InRow(tag + "@test", "UsersRowDeleteButton"));
                Assert.Single(c.Dialogs);
                Assert.Equal(0L, Scalar("buglog", "SELECT COUNT(*) FROM Users WHERE UserId = @p0", id));
            }
        }

        [Fact]
        public void GridEditUsers_AddEditDeleteSaveAll()
        {
            string tag = Tag();
            long kept = sites.NewUser(tag + "k"), gone = sites.NewUser(tag + "g");
            using (var c = Chrome.Open(sites, "buglog/Users/EditUsersTablePage.aspx").Search("Users", tag))
            {
                // User g is ticked and deleted from the grid, then a row is added. One save writes
                // the deletion, the new user and k's new first name. The delete's dialog is the
                // only one raised.
                c.Click(c.InRow(tag + "g", "UsersRecordRowSelection")).Click("UsersDeleteButton").Click("UsersAddButton");
                string added = c.EmptyRow("UserName1");
                c.TypeIn(added, "DataRegistration", Today).TypeIn(added, "UserName1", tag + "n").TypeIn(added, "Password", "pw").TypeIn(added, "FirstName", "F")
                    .TypeIn(added, "LastName", "L").ChooseIn(added, "Role", "Other").TypeIn(added, "TesterEMail", "n@test").Type(c.InRow(tag + "k", "FirstName"), "G" + tag)
                    .Click("UsersSaveButton");
                Assert.Single(c.Dialogs);
                Assert.Equal("Other", Scalar("buglog", "SELECT Role FROM Users WHERE UserName = @p0", tag + "n"));
                Assert.Equal("G" + tag, Scalar("buglog", "SELECT FirstName FROM Users WHERE UserId = @p0", kept));
                Assert.Equal(0L, Scalar("buglog", "SELECT COUNT(*) FROM Users WHERE UserId = @p0", gone));
            }
        }

        [Fact]
        public void SelectEditUsers_SearchesAndSavesOneAtATime()
        {
            string tag = Tag();
            long id = sites.NewUser(tag);
            using (var c = Chrome.Open(sites, "buglog/Users/SelectEditUsersPage.aspx").Search("Users", tag))
            {
                // The search alone brings up this one user's form.
                Assert.Equal(tag, c.Value("UserName1"));
                c.Type("LastName", "S" + tag).Click("UsersSaveButton");
                // The password, not typed here, must stay pw plus tag.
                Assert.Equal("S" + tag + "|pw" + tag, Scalar("buglog", "SELECT LastName || '|' || Password FROM Users WHERE UserId = @p0", id));
            }
        }

        [Fact]
        public void UsersWebReport_ListsUsers()
        {
            string tag = Tag();
            sites.NewUser(tag);
            var report = sites.Open("buglog/Users/UsersWebReport.aspx").Text();
            Assert.Contains(tag + "@test", report);
            // The web report lists the email but not the password.
            Assert.DoesNotContain("pw" + tag, report);
        }

        [Fact]
        public void Roles_AddListViewAndEdit()
        {
            string tag = Tag();
            long u = sites.NewUser(tag);
            using (var c = Chrome.Open(sites, "buglog/Roles/ShowRolesTablePage.aspx", SignIn))
            {
                // New leads to the edit page with no record, and the role is stored for the chosen
                // user.
                c.Click("RolesNewButton").Arrive("EditRolesPage.aspx").Choose("UserId1", u.ToString()).Type("Role", "R" + tag).Click("SaveButton$_Button");
                long id = (long)Scalar("buglog", "SELECT RolesID FROM Roles WHERE Role = @p0", "R" + tag);
                Assert.Equal(u, Scalar("buglog", "SELECT UserId FROM Roles WHERE RolesID = @p0", id));
                // A page size of 10000 puts every role on one page, so the new role is on it
                // wherever it sorts.
                var list = sites.Open("buglog/Roles/ShowRolesTablePage.aspx", SignIn).Link("RolesPagination$_PageSizeButton", Set("RolesPagination$_PageSize", "10000"));
                Assert.Contains("R" + tag, list.Text());
                c.Go("buglog/Roles/ShowRolesPage.aspx?Roles=" + id);
                Assert.Contains("R" + tag, c.Text);
                Assert.Contains("L" + tag, c.Text);
                c.Click("EditButton$_Button").Arrive("EditRolesPage.aspx?Roles=" + id).Type("Role", "E" + tag).Click("SaveButton$_Button");
                Assert.Equal("E" + tag, Scalar("buglog", "SELECT Role FROM Roles WHERE RolesID = @p0", id));
            }
        }

        [Fact]
        public void Roles_BrowseAndEditOneAtATime()
        {
            string tag = Tag();
            long id = NewRole(sites.NewUser(tag), "R" + tag);
            // The role just added is expected on the last page of the one-at-a-time form.
            using (var c = Chrome.Open(sites, "buglog/Roles/SelectEditRolesPage.aspx").Click("RolesPagination$_LastPage"))
            {
                Assert.Equal("R" + tag, c.Value("Role"));
                c.Type("Role", "B" + tag).Click("RolesSaveButton");
                Assert.Equal("B" + tag, Scalar("buglog", "SELECT Role FROM Roles WHERE RolesID = @p0", id));
            }
        }

        [Fact]
        public void SignOut_EndsSignInAndForgetsRememberedName()
        {
            // Signing in with remember set makes the sign-in page fill UserName with admin.
            var b = sites.NewBrowser().SignIn(SignIn, "admin", "admin", true);
            Assert.Equal("admin", b.Get("buglog/Security/SignIn.aspx").Fields["UserName"]);
            b.Get("buglog/Security/SignOut.aspx");
            // After sign-out, opening the add page lands on the sign-in page.
            Assert.Contains("Security/SignIn.aspx", b.Get("buglog/BugsTrace/AddBugsTracePage.aspx").Url);
            // Forget on the sign-out page clears the remembered name, and OK there then leads to
            // the bug list.
            b.Get("buglog/Security/SignOut.aspx").Link("ForgetSignInButton$_Button");
            Assert.Equal("", b.Get("buglog/Security/SignIn.aspx").Fields["UserName"]);
            Assert.Contains("ShowBugsTraceTablePage.aspx", b.Get("buglog/Security/SignOut.aspx").Link("OKButton$_Button").Url);
        }
    }
}
