/*
 * Exercises buglog's refusals through the shared sites fixture: validators that stop a post in the
 * browser, concurrency checks when two sessions save the same bug, a missing URL key, an anonymous
 * request to an add page and its page method, and a wrong password. Tests that create records give
 * them a Tag() so runs never collide, then use the read-only Scalar to confirm in the database
 * that nothing refused was written. Chrome runs the pages' script; Browser posts forms without it.
 */
using System;
using Xunit;
using static Tests.Jobs.Buglog.Buglog;
using static Tests.Jobs.Sites;

namespace Tests.Jobs.Buglog
{
    /// <summary>The rules and error paths the buglog jobs rest on.</summary>
    [Collection("sites")]
    public class Rules
    {
        readonly Sites sites;
        /// <summary>
        /// xUnit injects the one Sites instance of the "sites" collection, so all these tests share
        /// a single start of the sites.
        /// </summary>
        public Rules(Sites sites) { this.sites = sites; }

        [Fact]
        public void AddBug_RequiredFieldEmptyAndTextTooLong_RefusedInTheBrowser()
        {
            string tag = Tag();
            using (var c = Chrome.Open(sites, "buglog/BugsTrace/AddBugsTracePage.aspx", SignIn))
            {
                // Priority is left unchosen and the description is the tag plus 2000 x's, over the
                // limit; Mark before the click lets Posted tell whether the page reloaded.
                c.Choose("Status1", "Open").Type("BugDescription1", tag + new string('x', 2000)).Mark().Click("SaveButton$_Button");
                Assert.False(c.Posted());
                Assert.Contains("Priority is required.", c.Text);
                Assert.Contains("Bug Description is too long (at most 2000 characters).", c.Text);
                // SQLite joins the strings with ||, so this counts any bug whose description
                // starts with the tag.
                Assert.Equal(0L, Scalar("buglog", "SELECT COUNT(*) FROM BugsTrace WHERE BugDescription LIKE @p0 || '%'", tag));
            }
        }

        [Fact]
        public void OneAtATime_RequiredFieldEmptied_NotPosted()
        {
            string tag = Tag();
            // A fresh user, assigned only this bug, makes the Assigned To filter show just this
            // record.
            long u = sites.NewUser(tag), id = sites.NewBug("req " + tag, u);
            using (var c = Chrome.Open(sites, "buglog/BugsTrace/SelectEditBugsTracePage.aspx", SignIn))
            {
                c.Choose("AssignedToFilter1", u.ToString()).Click("BugsTraceFilterButton1$_Button");
                // Data2 is emptied to trip its required validator; Note1 is typed only to prove
                // below that it never reaches the database.
                c.Type("Data2", "").Type("Note1", "req " + tag).Mark().Click("BugsTraceSaveButton1");
                Assert.False(c.Posted());
                // The refusal must come from the validator text, not from an alert or confirm.
                Assert.Empty(c.Dialogs);
                Assert.Contains("Data is required.", c.Text);
                // The note is still NULL, which comes back as DBNull.
                Assert.Equal(DBNull.Value, Scalar("buglog", "SELECT Note FROM BugsTrace WHERE BugID = @p0", id));
            }
        }

        [Fact]
        public void EditBug_StaleRecord_Refused()
        {
            string tag = Tag();
            long id = sites.NewBug("stale " + tag);
            // Both sessions load the bug before either saves, so the second save works from a
            // stale copy.
            var first = sites.Open("buglog/bugsTrace/EditBugsTracePage.aspx?BugsTrace=" + id, SignIn);
            var second = sites.Open("buglog/bugsTrace/EditBugsTracePage.aspx?BugsTrace=" + id, SignIn);
            first.Post(Set("Note1", "first"), "SaveButton$_Button");
            second.Post(Set("Note1", "second"), "SaveButton$_Button");
            Assert.Contains("changed by another user", second.Html);
            Assert.Equal("first", Scalar("buglog", "SELECT Note FROM BugsTrace WHERE BugID = @p0", id));
        }

        [Fact]
        public void OneAtATime_StaleRecord_Refused()
        {
            string tag = Tag();
            long u = sites.NewUser(tag), id = sites.NewBug("stale " + tag, u);
            // Both grid edit pages get the same two-session check.
            foreach (var page in new[] { "SelectEditBugsTracePage.aspx", "SearchEditBugsTracePage.aspx" })
            {
                var first = sites.Open("buglog/BugsTrace/" + page, SignIn).Link("BugsTraceFilterButton1$_Button", Set("AssignedToFilter1", u));
                var second = sites.Open("buglog/BugsTrace/" + page, SignIn).Link("BugsTraceFilterButton1$_Button", Set("AssignedToFilter1", u));
                // Click posts the image button with Note1 set in the same post.
                first.Click("BugsTraceSaveButton1", Set("Note1", "first " + page));
                second.Click("BugsTraceSaveButton1", Set("Note1", "second " + page));
                Assert.Contains("changed by another user", second.Html);
                Assert.Equal("first " + page, Scalar("buglog", "SELECT Note FROM BugsTrace WHERE BugID = @p0", id));
            }
        }

        [Fact]
        public void EditBug_WithoutKey_ReportsMissingParameter()
        {
            Assert.Contains("The URL parameter BugsTrace is missing.", sites.Open("buglog/bugsTrace/EditBugsTracePage.aspx", SignIn).Html);
        }

        [Fact]
        public void AddBug_Anonymous_SentToSignIn()
        {
            var b = sites.Open("buglog/BugsTrace/AddBugsTracePage.aspx");
            Assert.Contains("Security/SignIn.aspx?ReturnUrl=", b.Url);
            // The page method is called with no sign-in; it must refuse rather than return the
            // field's value.
            var field = b.PageMethod("GetRecordFieldValue", "{\"tableName\":\"buglog.Business.UsersTable, App_Code\",\"recordID\":\"1\",\"columnName\":\"UserName\",\"title\":\"T\",\"persist\":false,\"popupWindowHeight\":200,\"popupWindowWidth\":300,\"popupWindowScrollBar\":true}", "../BugsTrace/AddBugsTracePage.aspx");
            Assert.Contains("You are not authorized to view this page.", field);
            Assert.DoesNotContain("\"admin\"", field);
        }

        [Fact]
        public void SignIn_WrongPassword_Refused()
        {
            var b = sites.NewBrowser().SignIn(SignIn, "admin", "wrong");
            Assert.Contains("The user name or password is incorrect.", b.Html);
            // The failed sign-in leaves no session, so the add page still redirects to sign-in.
            Assert.Contains("Security/SignIn.aspx", b.Get("buglog/BugsTrace/AddBugsTracePage.aspx").Url);
        }
    }
}
