/*
 * Checks sign-in, sign-out, the remembered user name, menu navigation and page access over HTTP.
 * It uses fresh browsers from NewBrowser or signed-in ones from sites.Open with the testing SignIn
 * form.
 */
using Xunit;
using static Tests.Jobs.Sites;
using static Tests.Jobs.Testing.Site;

namespace Tests.Jobs.Testing
{
    /// <summary>Sign-in, sign-out, the menu and the role rules, driven over HTTP.</summary>
    [Collection("sites")]
    public class SignInJobs
    {
        readonly Sites sites;
        public SignInJobs(Sites sites) { this.sites = sites; }

        [Fact]
        public void SignIn_OpensTheBugListAndGreetsTheUser()
        {
            var b = sites.NewBrowser().SignIn(SignIn, "admin", "admin");
            Assert.Contains("ShowBugsSummaryTablePage.aspx", b.Url);
            // The user status label must contain admin as a whole word.
            Assert.Matches("id=\"PageHeader__UserStatusLbl\">[^<]*\\badmin\\b", b.Html);
        }

        [Fact]
        public void SignIn_WrongPasswordIsRefusedAndSaid()
        {
            var b = sites.NewBrowser().SignIn(SignIn, "admin", "wrong");
            Assert.Contains("Login failed", b.Alert());
            // After the refused sign-in, a protected page still sends the browser to SignIn.aspx.
            Assert.Contains("SignIn.aspx", b.Get("testing/Status/ShowStatusTablePage.aspx").Url);
        }

        [Fact]
        public void SignOut_SignsOutAndRememberMeKeepsTheNameUntilForgetMe()
        {
            // The last argument ticks the remember box. After sign-out, the sign-in form therefore
            // comes back with admin filled in until ForgetSignInButton clears it.
            var b = sites.NewBrowser().SignIn(SignIn, "admin", "admin", true);
            b.Get("testing/Security/SignOut.aspx");
            Assert.Contains("SignIn.aspx", b.Get("testing/Status/ShowStatusTablePage.aspx").Url);
            Assert.Equal("admin", b.Get("testing/Security/SignIn.aspx").Fields[b.Resolve("_UserName")]);
            b.Get("testing/Security/SignOut.aspx").Link("ForgetSignInButton$_Button");
            Assert.Equal("", b.Get("testing/Security/SignIn.aspx").Fields[b.Resolve("_UserName")]);
        }

        [Fact]
        public void Menu_ItemOpensItsPageAndIsHighlightedThere()
        {
            var b = sites.Open("testing/Status/StatusWebReport.aspx", SignIn).Link("MenuV$_PriorityLevelMenuItem$_Button");
            Assert.EndsWith("/testing/PriorityLevel/ShowPriorityLevelTablePage.aspx", b.Url);
            // On the target page the menu shows the item under its Hilited name.
            Assert.Contains("MenuV$_PriorityLevelMenuItemHilited$_Button", b.Html);
        }

        [Fact]
        public void PageNeedsSignIn_RefusesAnAnonymousUser()
        {
            var b = sites.Open("testing/BugsSummary/ShowBugsSummaryTablePage.aspx");
            // On failure the message gives the status, URL and text of where the request ended.
            Assert.True(b.Url.Contains("SignIn.aspx"), b.Status + " " + b.Url + " " + b.Text());
        }

        [Fact]
        public void PageNeedsARole_RefusesAUserWithoutItUntilTheRoleIsGiven()
        {
            string tag = Tag();
            long id = sites.NewUser(tag);
            // Opens the page as the new user, whom NewUser gave the tag as user name and password
            // and who has no role yet.
            var b = sites.Open("testing/Users/ShowUsersTablePage.aspx", SignIn, tag);
            Assert.Contains("You are not authorized to view this page.", b.Html);
            Assert.DoesNotContain("UsersSearchArea", b.Html);
            // Giving the user the Administrator role through AddRolesPage must let the same page
            // show the user list, searchable by tag.
            sites.Open("testing/Roles/AddRolesPage.aspx", SignIn).Link("SaveButton$_Button", Set("UserId1", id, "Role", "Administrator"));
            b = sites.Open("testing/Users/ShowUsersTablePage.aspx", SignIn, tag).Search("Users", tag);
            Assert.Contains(tag + "@test", b.Text());
        }
    }
}
