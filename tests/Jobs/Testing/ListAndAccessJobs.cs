/*
 * Four xUnit tests run against the testing site through the shared Sites fixture from the "sites"
 * collection. Each tags its records with a fresh Tag() value so they can be found again by search
 * or SQL. Records are added through add pages while signed in with SignIn. Two tests then reopen a
 * page as the user just made, whose user name and password are both the tag.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;
using static Tests.Jobs.Sites;
using static Tests.Jobs.Testing.Site;

namespace Tests.Jobs.Testing
{
    /// <summary>The Status import of its own export, partial-text select-edit search, the refusal page, the header greeting.</summary>
    [Collection("sites")]
    public class ListAndAccessJobs
    {
        readonly Sites sites;
        public ListAndAccessJobs(Sites sites) { this.sites = sites; }

        [Fact]
        public void StatusImport_TakesBackTheStatusExport()
        {
            string tag = Tag();
            // Random.Next excludes its upper bound, so StatusID falls in 1000 to int.MaxValue - 1.
            sites.Open("testing/Status/AddStatusPage.aspx", SignIn).Link("SaveButton$_Button", Set("StatusID", new Random().Next(1000, int.MaxValue), "Status", tag));
            var b = sites.Open("testing/Status/ShowStatusTablePage.aspx", SignIn).Search("Status", tag);
            var csv = b.Download("StatusExportButton").Content.ReadAsByteArrayAsync().Result;
            b.Click("StatusImportButton");
            // The popup URL is "../path", relative to a page under testing/Status/, so it resolves
            // to testing/path.
            b.Get("testing/" + Regex.Match(b.Html, "window.open\\('\\.\\./([^']*)'").Groups[1].Value);
            b.PostWithFile("InputFile", "upload", csv, null, "ImportButton$_Button");
            // One row comes from the add and one from importing the export, so the COUNT(*)
            // returns 2 as a long.
            Assert.Equal(2L, Scalar("testing", "SELECT COUNT(*) FROM Status WHERE Status = @p0", tag));
        }

        [Fact]
        public void SelectEditSearch_FindsPartOfTheDescription()
        {
            string tag = Tag();
            sites.NewBug("before " + tag + " after");
            var b = sites.Open("testing/BugsSummary/SelectEditBugsSummaryPage.aspx", SignIn).Search("BugsSummary", tag);
            // Resolve maps the short field name to the form's full posted field name.
            Assert.Equal("before " + tag + " after", b.Fields[b.Resolve("Description")]);
        }

        [Fact]
        public void PageNeedsARole_Answers403WithTheMessage()
        {
            string tag = Tag();
            long id = sites.NewUser(tag);
            var b = sites.Open("testing/Users/ShowUsersTablePage.aspx", SignIn, tag);
            Assert.Equal(HttpStatusCode.Forbidden, b.Status);
            Assert.Equal("You are not authorized to view this page.", b.Html.Trim());
            // the page's methods (served without the page's load): its search suggestions and field popup refuse the same user
            Assert.DoesNotContain(tag + "@test", b.PageMethod("GetAutoCompletionList_UsersSearchArea", "{\"prefixText\":\"" + tag + "\",\"count\":10}"));
            // The arguments name the Users table type and the new user's record id, so the call
            // asks for that user's EmailAddress.
            string args = "{\"tableName\":\"testing.Business.UsersTable, App_Code\",\"recordID\":\"" + id + "\",\"columnName\":\"EmailAddress\",\"title\":\"T\",\"persist\":false,\"popupWindowHeight\":200,\"popupWindowWidth\":300,\"popupWindowScrollBar\":true}";
            Assert.DoesNotContain(tag + "@test", b.PageMethod("GetRecordFieldValue", args));
            // The same call, signed in with the default SignIn credentials, does return the
            // address.
            Assert.Contains(tag + "@test", sites.Open("testing/Users/ShowUsersTablePage.aspx", SignIn).PageMethod("GetRecordFieldValue", args));
        }

        [Fact]
        public void Header_GreetsTheSignedInUserByName()
        {
            string tag = Tag();
            sites.NewUser(tag);
            Assert.Contains("Hello, " + tag + " |", sites.Open("testing/BugsSummary/ShowBugsSummaryTablePage.aspx", SignIn, tag).Text());
        }
    }
}
