using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Tests.Jobs.Buglog.Buglog;

namespace Tests.Jobs.Buglog
{
    /// <summary>The user, role and sign-out jobs of issue 10, driven over HTTP as a user does them.</summary>
    [Collection("sites")]
    public class UserJobs
    {
        readonly Sites sites;
        public UserJobs(Sites sites) { this.sites = sites; }

        Browser UserList(string search)
        {
            return sites.Open("Users/ShowUsersTablePage.aspx", true).Link("UsersSearchButton$_Button", Set("UsersSearchArea", search));
        }

        long NewRole(long userId, string role)
        {
            sites.Open("Roles/ShowRolesTablePage.aspx", true).Click("RolesNewButton").Post(Set("UserId1", userId, "Role", role), "SaveButton$_Button");
            return (long)Scalar("SELECT RolesID FROM Roles WHERE Role = @p0", role);
        }

        [Fact]
        public void UsersList_SearchesWithAutoCompleteSortsAndPages()
        {
            string tag = Tag();
            sites.NewUser(tag + "a");
            sites.NewUser(tag + "b");
            var b = UserList(tag).Link("UsersPagination$_PageSizeButton", Set("UsersPagination$_PageSize", "1"));
            Assert.Contains("UsersTotalItems\">2<", b.Html);
            Assert.Contains(">" + tag + "a<", b.Link("UserNameLabel1").Html);
            Assert.Contains(">" + tag + "b<", b.Link("UserNameLabel1").Html);
            Assert.Contains(">" + tag + "a<", b.Click("UsersPagination$_NextPage").Html);
            Assert.Contains(tag + "a", sites.PageMethod("Users/ShowUsersTablePage.aspx", "GetAutoCompletionList_UsersSearchArea", "{\"prefixText\":\"" + tag + "\",\"count\":10}"));
        }

        [Fact]
        public void UsersList_FiltersByRegistrationDateAndUserName()
        {
            string tag = Tag();
            sites.NewUser(tag);
            var b = sites.Open("Users/ShowUsersTablePage.aspx", true).Link("UsersFilterButton$_Button", Set("DataRegistrationFromFilter", Today, "DataRegistrationToFilter", Today));
            Assert.DoesNotContain("admin@localhost", b.Html);
            b.Post(Set("UserNameFilter", tag), "UserNameFilter");
            Assert.Contains(">" + tag + "<", b.Html);
            Assert.Contains("UsersTotalItems\">1<", b.Html);
        }

        [Fact]
        public void UsersList_ExportsReportsAndImports()
        {
            string tag = Tag();
            sites.NewUser(tag);
            foreach (var button in new[] { "UsersExportButton", "UsersExportExcelButton", "UsersPDFButton", "UsersWordButton" })
                Assert.Contains(tag + "@test", UserList(tag).Click(button).Html);
            var list = UserList(tag).Click("UsersImportButton");
            var page = sites.NewBrowser().Get("buglog/" + Regex.Match(list.Html, "window.open\\('\\.\\./([^']*)'").Groups[1].Value);
            sites.Upload(page, "InputFile", "Data Registration,User Name,Password,First Name,Last Name,Role,Tester E Mail\r\n" + Today + "," + tag + "i,pw,F,L,Tester,i@test\r\n", "ImportButton$_Button");
            Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM Users WHERE UserName = @p0", tag + "i"));
        }

        [Fact]
        public void ViewUser_PasswordMasked()
        {
            string tag = Tag();
            long id = sites.NewUser(tag);
            var b = UserList(tag);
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
            long id = sites.NewUser(tag);
            Assert.Equal("pw" + tag + "|F" + tag + "|Tester", Scalar("SELECT Password || '|' || FirstName || '|' || Role FROM Users WHERE UserId = @p0", id));
            Assert.Contains("AddUsersPage.aspx", UserList(tag).Click("UsersNewButton").Url);
            var b = UserList(tag);
            b.Click(b.Row(tag + "@test") + "UsersRowCopyButton");
            Assert.Equal("F" + tag, b.Fields[b.Resolve("FirstName")]);
            b.Post(Set("UserName1", tag + "c", "Password", "pwc"), "SaveButton$_Button");
            Assert.Equal("F" + tag, Scalar("SELECT FirstName FROM Users WHERE UserName = @p0", tag + "c"));
        }

        [Fact]
        public void EditUser_FromRow()
        {
            string tag = Tag();
            long id = sites.NewUser(tag);
            var b = UserList(tag);
            b.Click(b.Row(tag + "@test") + "UsersRowEditButton");
            Assert.Contains("EditUsersPage.aspx?Users=" + id, b.Url);
            b.Post(Set("FirstName", "E" + tag, "Role", "Developer"), "SaveButton$_Button");
            Assert.Equal("E" + tag + "|Developer", Scalar("SELECT FirstName || '|' || Role FROM Users WHERE UserId = @p0", id));
        }

        [Fact]
        public void DeleteUser_FromRow()
        {
            string tag = Tag();
            long id = sites.NewUser(tag);
            var b = UserList(tag);
            b.Click(b.Row(tag + "@test") + "UsersRowDeleteButton");
            Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM Users WHERE UserId = @p0", id));
        }

        [Fact]
        public void GridEditUsers_AddEditDeleteSaveAll()
        {
            string tag = Tag();
            long kept = sites.NewUser(tag + "k"), gone = sites.NewUser(tag + "g");
            var b = sites.Open("Users/EditUsersTablePage.aspx", true).Link("UsersSearchButton$_Button", Set("UsersSearchArea", tag));
            b.Click("UsersDeleteButton", Set(b.Row(tag + "g") + "UsersRecordRowSelection", "on")).Click("UsersAddButton");
            string added = b.Fields.Keys.First(k => k.EndsWith("$UserName1") && b.Fields[k] == "").Replace("UserName1", "");
            b.Click("UsersSaveButton", Set(added + "DataRegistration", Today, added + "UserName1", tag + "n", added + "Password", "pw", added + "FirstName", "F",
                added + "LastName", "L", added + "Role", "Other", added + "TesterEMail", "n@test", b.Row(tag + "k") + "FirstName", "G" + tag));
            Assert.Equal("Other", Scalar("SELECT Role FROM Users WHERE UserName = @p0", tag + "n"));
            Assert.Equal("G" + tag, Scalar("SELECT FirstName FROM Users WHERE UserId = @p0", kept));
            Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM Users WHERE UserId = @p0", gone));
        }

        [Fact]
        public void SelectEditUsers_SearchesAndSavesOneAtATime()
        {
            string tag = Tag();
            long id = sites.NewUser(tag);
            var b = sites.Open("Users/SelectEditUsersPage.aspx", true).Link("UsersSearchButton$_Button", Set("UsersSearchArea", tag));
            Assert.Equal(tag, b.Fields["UserName1"]);
            b.Click("UsersSaveButton", Set("LastName", "S" + tag));
            Assert.Equal("S" + tag, Scalar("SELECT LastName FROM Users WHERE UserId = @p0", id));
        }

        [Fact]
        public void UsersWebReport_ListsUsers()
        {
            string tag = Tag();
            sites.NewUser(tag);
            Assert.Contains(tag + "@test", sites.Open("Users/UsersWebReport.aspx").Text());
        }

        [Fact]
        public void Roles_AddListViewAndEdit()
        {
            string tag = Tag();
            long u = sites.NewUser(tag), id = NewRole(u, "R" + tag);
            Assert.Equal(u, Scalar("SELECT UserId FROM Roles WHERE RolesID = @p0", id));
            var list = sites.Open("Roles/ShowRolesTablePage.aspx", true).Link("RolesPagination$_PageSizeButton", Set("RolesPagination$_PageSize", "10000"));
            Assert.Contains("R" + tag, list.Text());
            var b = sites.Open("Roles/ShowRolesPage.aspx?Roles=" + id, true);
            Assert.Contains("R" + tag, b.Text());
            Assert.Contains("L" + tag, b.Text());
            b.Link("EditButton$_Button");
            Assert.Contains("EditRolesPage.aspx?Roles=" + id, b.Url);
            b.Post(Set("Role", "E" + tag), "SaveButton$_Button");
            Assert.Equal("E" + tag, Scalar("SELECT Role FROM Roles WHERE RolesID = @p0", id));
        }

        [Fact]
        public void Roles_BrowseAndEditOneAtATime()
        {
            string tag = Tag();
            long id = NewRole(sites.NewUser(tag), "R" + tag);
            var b = sites.Open("Roles/SelectEditRolesPage.aspx", true).Click("RolesPagination$_LastPage");
            Assert.Equal("R" + tag, b.Fields["Role"]);
            b.Click("RolesSaveButton", Set("Role", "B" + tag));
            Assert.Equal("B" + tag, Scalar("SELECT Role FROM Roles WHERE RolesID = @p0", id));
        }

        [Fact]
        public void SignOut_EndsSignInAndForgetsRememberedName()
        {
            var b = sites.NewBrowser().SignIn("admin", "admin", true);
            Assert.Equal("admin", b.Get("buglog/Security/SignIn.aspx").Fields["UserName"]);
            b.Get("buglog/Security/SignOut.aspx");
            Assert.Contains("Security/SignIn.aspx", b.Get("buglog/BugsTrace/AddBugsTracePage.aspx").Url);
            b.Get("buglog/Security/SignOut.aspx").Link("ForgetSignInButton$_Button");
            Assert.Equal("", b.Get("buglog/Security/SignIn.aspx").Fields["UserName"]);
            Assert.Contains("ShowBugsTraceTablePage.aspx", b.Get("buglog/Security/SignOut.aspx").Link("OKButton$_Button").Url);
        }
    }
}
