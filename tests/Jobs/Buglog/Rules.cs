using Xunit;
using static Tests.Jobs.Buglog.Buglog;

namespace Tests.Jobs.Buglog
{
    /// <summary>The rules and error paths the buglog jobs rest on.</summary>
    [Collection("sites")]
    public class Rules
    {
        readonly Sites sites;
        public Rules(Sites sites) { this.sites = sites; }

        [Fact]
        public void AddBug_RequiredFieldsEmpty_RefusedAndReported()
        {
            string tag = Tag();
            var b = sites.Open("BugsTrace/AddBugsTracePage.aspx", true).Post(Set("BugDescription1", "req " + tag), "SaveButton$_Button");
            Assert.Contains("Priority is required.", b.Text());
            Assert.Contains("Status is required.", b.Text());
            Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM BugsTrace WHERE BugDescription = @p0", "req " + tag));
        }

        [Fact]
        public void AddUser_EmptyAndTooLongFields_Refused()
        {
            string tag = Tag();
            var b = sites.Open("Users/AddUsersPage.aspx").Post(Set("UserName1", tag + new string('x', 20), "Password", "p", "FirstName", "F",
                "LastName", "", "Role", "Tester", "TesterEMail", "e@test"), "SaveButton$_Button");
            Assert.Contains("Last Name is required.", b.Text());
            Assert.Contains("User Name is too long", b.Text());
            Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM Users WHERE UserName LIKE @p0 || '%'", tag));
        }

        [Fact]
        public void EditBug_StaleRecord_Refused()
        {
            string tag = Tag();
            long id = sites.NewBug("stale " + tag);
            var first = sites.Open("bugsTrace/EditBugsTracePage.aspx?BugsTrace=" + id, true);
            var second = sites.Open("bugsTrace/EditBugsTracePage.aspx?BugsTrace=" + id, true);
            first.Post(Set("Note1", "first"), "SaveButton$_Button");
            second.Post(Set("Note1", "second"), "SaveButton$_Button");
            Assert.Contains("changed by another user", second.Html);
            Assert.Equal("first", Scalar("SELECT Note FROM BugsTrace WHERE BugID = @p0", id));
        }

        [Fact]
        public void EditBug_WithoutKey_ReportsMissingParameter()
        {
            Assert.Contains("The URL parameter BugsTrace is missing.", sites.Open("bugsTrace/EditBugsTracePage.aspx", true).Html);
        }

        [Fact]
        public void AddBug_Anonymous_SentToSignIn()
        {
            Assert.Contains("Security/SignIn.aspx?ReturnUrl=", sites.Open("BugsTrace/AddBugsTracePage.aspx").Url);
        }

        [Fact]
        public void SignIn_WrongPassword_Refused()
        {
            var b = sites.NewBrowser().SignIn("admin", "wrong");
            Assert.Contains("The user name or password is incorrect.", b.Html);
            Assert.Contains("Security/SignIn.aspx", b.Get("buglog/BugsTrace/AddBugsTracePage.aspx").Url);
        }
    }
}
