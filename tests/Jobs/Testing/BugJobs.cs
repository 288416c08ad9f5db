using System;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;
using static Tests.Jobs.Testing.Site;

namespace Tests.Jobs.Testing
{
    /// <summary>The bug-summary jobs of issue 14, driven over HTTP as a user does them.</summary>
    [Collection("sites")]
    public class BugJobs
    {
        readonly Sites sites;
        public BugJobs(Sites sites) { this.sites = sites; }

        Browser List(string tag) { return sites.Open("BugsSummary/ShowBugsSummaryTablePage.aspx").Link("BugsSummarySearchButton$_Button", Set("BugsSummarySearchArea", tag)); }

        static long Count(string description) { return (long)Scalar("SELECT COUNT(*) FROM BugsSummary WHERE Description = @p0", description); }

        [Fact]
        public void Submit_SavesTheBugAsTheSignedInUser()
        {
            string tag = Tag();
            long id = sites.NewBug(tag, 3, 2);
            Assert.Equal("1|3|2", Scalar("SELECT userID || '|' || PriorityID || '|' || StatusID FROM BugsSummary WHERE BugId = @p0", id));
        }

        [Fact]
        public void List_SearchesAndFilters()
        {
            string tag = Tag();
            sites.NewBug(tag + " low", 3);
            sites.NewBug(tag + " high", 1);
            var b = List(tag);
            Assert.Contains(tag + " low", b.Text());
            Assert.Contains(tag + " high", b.Text());
            b.Link("BugsSummaryFilterButton$_Button", Set("PriorityIDFilter", 3));
            Assert.Contains(tag + " low", b.Text());
            Assert.DoesNotContain(tag + " high", b.Text());
        }

        [Fact]
        public void List_SortsByHeaderAndPages()
        {
            string tag = Tag();
            sites.NewBug(tag + " first");
            sites.NewBug(tag + " second");
            var b = List(tag).Link("BugsSummaryPagination$_PageSizeButton", Set("BugsSummaryPagination$_PageSize", "1"));
            Assert.Contains(tag + " first", b.Link("BugIdLabel").Text());
            Assert.DoesNotContain(tag + " second", b.Text());
            Assert.Contains(tag + " second", b.Link("BugIdLabel").Text());
            Assert.Contains(tag + " first", b.Click("BugsSummaryPagination$_NextPage").Text());
        }

        [Fact]
        public void View_ShowsTheBugWithItsPriority()
        {
            string tag = Tag();
            var text = sites.Open("BugsSummary/ShowBugsSummaryPage.aspx?BugsSummary=" + sites.NewBug(tag, 3)).Text();
            Assert.Contains(tag, text);
            Assert.Contains("Low", text);
        }

        [Fact]
        public void Edit_SavesTheChange()
        {
            string tag = Tag();
            long id = sites.NewBug(tag);
            sites.Open("BugsSummary/EditBugsSummaryPage.aspx?BugsSummary=" + id).Link("SaveButton$_Button", Set("Description", tag + " edited", "StatusID", 2));
            Assert.Equal(2L, Scalar("SELECT StatusID FROM BugsSummary WHERE BugId = @p0 AND Description = @p1", id, tag + " edited"));
        }

        [Fact]
        public void Copy_AddsASecondBugLikeTheFirst()
        {
            string tag = Tag();
            sites.NewBug(tag, 3);
            var b = List(tag).Click("BugsSummaryRowCopyButton");
            Assert.Equal(tag, b.Fields[b.Resolve("Description")]);
            b.Link("SaveButton$_Button");
            Assert.Equal(2L, Scalar("SELECT COUNT(*) FROM BugsSummary WHERE Description = @p0 AND PriorityID = 3", tag));
        }

        [Fact]
        public void Delete_RemovesTheBug()
        {
            string tag = Tag();
            sites.NewBug(tag);
            List(tag).Click("BugsSummaryRowDeleteButton");
            Assert.Equal(0L, Count(tag));
        }

        [Theory, InlineData("SearchEdit"), InlineData("SelectEdit")]
        public void OneAtATime_SavesTheFoundBug(string page)
        {
            string tag = Tag();
            long id = sites.NewBug(tag);
            var b = sites.Open("BugsSummary/" + page + "BugsSummaryPage.aspx").Link("BugsSummarySearchButton$_Button", Set("BugsSummarySearchArea", tag));
            Assert.Equal("", b.Click("BugsSummarySaveButton", Set("Description", tag + " saved")).Alert());
            Assert.Equal(id, Scalar("SELECT BugId FROM BugsSummary WHERE Description = @p0", tag + " saved"));
        }

        [Theory, InlineData("BugsSummaryExportButton", "text/csv"), InlineData("BugsSummaryExportExcelButton", "application/vnd.ms-excel"),
            InlineData("BugsSummaryPDFButton", "application/pdf"), InlineData("BugsSummaryWordButton", "application/msword")]
        public void Export_DownloadsTheFoundBugs(string button, string type)
        {
            string tag = Tag();
            sites.NewBug(tag);
            var r = List(tag).Download(button);
            Assert.Equal(type, r.Content.Headers.ContentType.MediaType);
            Assert.Contains(tag, Encoding.UTF8.GetString(r.Content.ReadAsByteArrayAsync().Result));
        }

        [Fact]
        public void Import_AddsTheBugsOfACsvFile()
        {
            string tag = Tag();
            var b = List(tag).Click("BugsSummaryImportButton");
            b.Get("testing/" + Regex.Match(b.Html, "window.open\\('\\.\\./([^']*)'").Groups[1].Value);
            var csv = "Date,User,Priority,Status,Description\r\n05/02/2026,Administrator,Low,Fixed," + tag + "\r\n";
            b.Upload(Set(), "InputFile", Encoding.UTF8.GetBytes(csv), "ImportButton$_Button");
            Assert.Equal("1|3|2", Scalar("SELECT userID || '|' || PriorityID || '|' || StatusID FROM BugsSummary WHERE Description = @p0", tag));
        }

        [Fact]
        public void WebReport_FiltersAndExports()
        {
            string tag = Tag();
            long id = sites.NewBug(tag);
            sites.NewBug(tag + " other");
            var b = sites.Open("BugsSummary/BugsSummaryWebReport.aspx").Link("BugsSummaryFilterButton$_Button", Set("BugIdFromFilter", id, "BugIdToFilter", id));
            Assert.Contains(tag, b.Text());
            Assert.DoesNotContain(tag + " other", b.Text());
            foreach (var button in new[] { "BugsSummaryExportButton", "BugsSummaryExportExcelButton", "BugsSummaryPDFButton" })
            {
                var file = b.Download(button).Content.ReadAsStringAsync().Result;
                Assert.Contains(tag, file);
                Assert.DoesNotContain(tag + " other", file);
            }
        }

        [Fact]
        public void AddUserPopup_SavesTheUserAndHandsItToTheOpenerList()
        {
            string tag = Tag();
            var b = sites.Open("Users/AddUsersPage.aspx?Target=UserId1&DFKA=LastName").Link("SaveButton$_Button",
                Set("UserName1", tag, "Password", tag, "FirstName", "F", "LastName", tag, "EmailAddress", tag + "@test", "Role", "Administrator"));
            var id = Scalar("SELECT UserID FROM Users WHERE UserName = @p0", tag);
            Assert.Matches("getElementById\\('UserId1'\\).*'" + id + "'.*'" + tag + "'", b.Html);
        }

        [Fact]
        public void LargeListSelector_FindsAValueAndHandsItToTheOpener()
        {
            string tag = Tag();
            long id = sites.NewUser(tag);
            var b = sites.Open("Shared/LargeListSelector.aspx?Table=Users&Field=UserID&DisplayField=LastName&Target=Assigned")
                .Link("SearchButton$_Button", Set("SearchText", tag));
            Assert.Matches("getElementById\\(&#39;Assigned&#39;\\); if \\(d\\) \\{ d.value = &#39;" + id + "&#39;; \\}[^>]*>" + tag + "<", b.Html);
        }

        [Fact]
        public void ImageAttachment_IsSavedAndShownThroughExportFieldValue()
        {
            string tag = Tag();
            var image = Encoding.ASCII.GetBytes("GIF89a" + tag);
            sites.Open("BugsSummary/AddBugsSummaryPage.aspx").Upload(Set("PriorityID", 1, "StatusID", 1, "Description", tag), "ImageAttachment", image, "SaveButton$_Button");
            var b = sites.Open("BugsSummary/ShowBugsSummaryPage.aspx?BugsSummary=" + Scalar("SELECT BugId FROM BugsSummary WHERE Description = @p0", tag));
            var src = Regex.Match(b.Html, "<img[^>]*id=\"ImageAttachment\"[^>]*src=\"([^\"]*)\"|<img[^>]*src=\"([^\"]*)\"[^>]*id=\"ImageAttachment\"");
            Assert.Contains("ExportFieldValue.aspx", src.Value);
            Assert.Equal(image, b.Bytes(src.Groups[1].Value + src.Groups[2].Value));
        }

        [Fact]
        public void LongField_IsCutInTheReportAndShownWholeInItsPopup()
        {
            string tag = Tag(), description = tag + new string('x', 120) + " end" + tag;
            long id = sites.NewBug(description);
            var b = sites.Open("BugsSummary/BugsSummaryWebReport.aspx").Link("BugsSummaryFilterButton$_Button", Set("BugIdFromFilter", id, "BugIdToFilter", id));
            Assert.DoesNotContain("end" + tag, b.Text());
            Assert.Contains("GetRecordFieldValue(\\\"testing.Business.BugsSummaryTable, App_Code\\\",\\\"" + id + "\\\", \\\"Description\\\"", b.Html);
            Assert.Contains(description, b.PageMethod("GetRecordFieldValue", "{\"tableName\":\"testing.Business.BugsSummaryTable, App_Code\",\"recordID\":\"" + id +
                "\",\"columnName\":\"Description\",\"title\":\"Description\",\"persist\":false,\"popupWindowHeight\":200,\"popupWindowWidth\":300,\"popupWindowScrollBar\":true}"));
        }

        [Theory, InlineData("BugsSummary/AddBugsSummaryPage.aspx", "Date1", "Date is required.", "BugsSummary", "Date"),
            InlineData("PriorityLevel/AddPriorityLevelPage.aspx", "PriorityLevel", "Priority Level is required.", "PriorityLevel", "PriorityLevel")]
        public void RequiredFieldLeftEmpty_IsRefusedAndReported(string page, string field, string message, string table, string column)
        {
            string empty = "SELECT COUNT(*) FROM " + table + " WHERE " + column + " IS NULL OR " + column + " = ''";
            object before = Scalar(empty);
            var b = sites.Open(page).Link("SaveButton$_Button", Set(field, "", "PriorityID", 1, "StatusID", 1));
            Assert.Contains(message, b.Text());
            Assert.Equal(before, Scalar(empty));
        }

        [Fact]
        public void StaleRecord_IsRefused()
        {
            string tag = Tag();
            long id = sites.NewBug(tag);
            var first = sites.Open("BugsSummary/EditBugsSummaryPage.aspx?BugsSummary=" + id);
            sites.Open("BugsSummary/EditBugsSummaryPage.aspx?BugsSummary=" + id).Link("SaveButton$_Button", Set("Description", tag + " second"));
            Assert.Contains("updated by another user", first.Link("SaveButton$_Button", Set("Description", tag + " first")).Alert());
            Assert.Equal(1L, Count(tag + " second"));
        }
    }
}
