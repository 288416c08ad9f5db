/*
 * Drives the bug-summary pages end to end and checks the results in the returned pages or directly
 * in the database. Each test gets a fresh tag from Tag(), creates its bugs through Site.NewBug or
 * the page under test, and finds them again by that tag. It searches for the tag in the page text
 * or with Scalar queries on BugsSummary. Chrome sessions close at the end of their using blocks
 * before the database is read, while browser objects from sites.Open are kept and posted to across
 * steps.
 */
using System.Text;
using System.Text.RegularExpressions;
using Xunit;
using static Tests.Jobs.Sites;
using static Tests.Jobs.Testing.Site;

namespace Tests.Jobs.Testing
{
    /// <summary>The bug-summary jobs, driven as a user does them: the form saves and the delete in Chrome, the rest over HTTP.</summary>
    [Collection("sites")]
    public class BugJobs
    {
        /// <summary>
        /// Shared fixture from the "sites" collection; every test opens pages and creates records
        /// through it.
        /// </summary>
        readonly Sites sites;
        public BugJobs(Sites sites) { this.sites = sites; }

        /// <summary>
        /// Opens the bug table page signed in and searches it for the tag; several tests start from
        /// this list.
        /// </summary>
        Browser List(string tag) { return sites.Open("testing/BugsSummary/ShowBugsSummaryTablePage.aspx", SignIn).Search("BugsSummary", tag); }

        /// <summary>
        /// Counts bugs whose Description equals the text exactly; Scalar returns object, so the
        /// cast expects a 64-bit count.
        /// </summary>
        static long Count(string description) { return (long)Scalar("testing", "SELECT COUNT(*) FROM BugsSummary WHERE Description = @p0", description); }

        [Fact]
        public void Submit_SavesTheBugAsTheSignedInUser()
        {
            string tag = Tag();
            using (var c = Chrome.Open(sites, "testing/BugsSummary/AddBugsSummaryPage.aspx", SignIn))
                c.Type("Date1", "05/02/2026").Choose("PriorityID", "Low").Choose("StatusID", "Fixed").Type("Description", tag).Click("SaveButton$_Button");
            // The query joins userID, PriorityID and StatusID with '|', so "1|3|2" means user 1,
            // priority 3 (Low, as the list and view tests use it) and status 2 (Fixed, as the edit
            // test expects).
            Assert.Equal("1|3|2", Scalar("testing", "SELECT userID || '|' || PriorityID || '|' || StatusID FROM BugsSummary WHERE Description = @p0", tag));
        }

        [Fact]
        public void List_SearchesAndFilters()
        {
            string tag = Tag();
            // Priority 3 is Low and 1 is High; the filter below posts 3 and so must keep only the
            // low bug.
            sites.NewBug(tag + " low", 3);
            sites.NewBug(tag + " high", 1);
            var b = List(tag);
            Assert.Contains(tag + " low", b.Text());
            Assert.Contains(tag + " high", b.Text());
            // Link posts the filter button with PriorityIDFilter set, and the same browser object
            // is read again afterwards.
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
            // With a page size of 1, the first header click shows the first bug. The second click
            // reverses the order to show the second bug, and the next page then holds the first
            // again. The test relies on the later bug having the higher BugId.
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
            // NewBug returns the BugId, which goes straight into the BugsSummary query parameter
            // of the view page.
            var text = sites.Open("testing/BugsSummary/ShowBugsSummaryPage.aspx?BugsSummary=" + sites.NewBug(tag, 3), SignIn).Text();
            Assert.Contains(tag, text);
            Assert.Contains("Low", text);
        }

        [Fact]
        public void Edit_SavesTheChange()
        {
            string tag = Tag();
            long id = sites.NewBug(tag);
            using (var c = Chrome.Open(sites, "testing/BugsSummary/EditBugsSummaryPage.aspx?BugsSummary=" + id, SignIn))
                c.Type("Description", tag + " edited").Choose("StatusID", "Fixed").Click("SaveButton$_Button");
            // Matching both the id and the new description proves the same row changed; StatusID 2
            // is what choosing Fixed saves.
            Assert.Equal(2L, Scalar("testing", "SELECT StatusID FROM BugsSummary WHERE BugId = @p0 AND Description = @p1", id, tag + " edited"));
        }

        [Fact]
        public void Copy_AddsASecondBugLikeTheFirst()
        {
            string tag = Tag();
            sites.NewBug(tag, 3);
            // The copy button opens a form filled from the row; Resolve maps the short control
            // name to the posted field name.
            var b = List(tag).Click("BugsSummaryRowCopyButton");
            Assert.Equal(tag, b.Fields[b.Resolve("Description")]);
            b.Link("SaveButton$_Button");
            // Two rows with the tag and priority 3 mean the copy kept the priority as well as the
            // description.
            Assert.Equal(2L, Scalar("testing", "SELECT COUNT(*) FROM BugsSummary WHERE Description = @p0 AND PriorityID = 3", tag));
        }

        [Fact]
        public void Delete_AsksAndRemovesTheBug()
        {
            string tag = Tag();
            sites.NewBug(tag);
            using (var c = Chrome.Open(sites, "testing/BugsSummary/ShowBugsSummaryTablePage.aspx", SignIn))
            {
                c.Search("BugsSummary", tag).Click("BugsSummaryRowDeleteButton");
                // Dialogs lists every browser dialog seen; exactly this one confirm text must
                // appear, and the row must be gone afterwards.
                Assert.Equal(new[] { "Are you sure you want to delete this record?" }, c.Dialogs);
            }
            Assert.Equal(0L, Count(tag));
        }

        [Theory, InlineData("SearchEdit"), InlineData("SelectEdit")]
        public void OneAtATime_SavesTheFoundBug(string page)
        {
            string tag = Tag();
            long id = sites.NewBug(tag);
            using (var c = Chrome.Open(sites, "testing/BugsSummary/" + page + "BugsSummaryPage.aspx", SignIn))
            {
                c.Search("BugsSummary", tag).Type("Description", tag + " saved").Click("BugsSummarySaveButton");
                // No dialog means the save raised no error alert.
                Assert.Empty(c.Dialogs);
            }
            // The edited text must sit on the original BugId, so the save updated the row rather
            // than inserting one.
            Assert.Equal(id, Scalar("testing", "SELECT BugId FROM BugsSummary WHERE Description = @p0", tag + " saved"));
        }

        [Theory, InlineData("SearchEdit"), InlineData("SelectEdit")]
        public void OneAtATime_SavesTheShownBugAfterAnEarlierOneIsDeleted(string page)
        {
            string tag = Tag();
            sites.NewBug(tag + " a");
            long second = sites.NewBug(tag + " b");
            sites.NewBug(tag + " c");
            // The search finds a, b and c; the next page shows b, as the following assert checks.
            var b = sites.Open("testing/BugsSummary/" + page + "BugsSummaryPage.aspx", SignIn).Search("BugsSummary", tag).Click("BugsSummaryPagination$_NextPage");
            Assert.Equal(tag + " b", b.Fields[b.Resolve("Description")]);
            // A second browser deletes a through the list, so b moves from the second position to
            // the first. The save below must still reach b by its key, not by where it now stands.
            List(tag + " a").Click("BugsSummaryRowDeleteButton");
            b.Click("BugsSummarySaveButton", Set("Description", tag + " b saved"));
            Assert.Equal(second, Scalar("testing", "SELECT BugId FROM BugsSummary WHERE Description = @p0", tag + " b saved"));
        }

        [Theory, InlineData("SearchEdit"), InlineData("SelectEdit")]
        public void OneAtATime_GoingToATypedPageSavesTheShownBugFirst(string page)
        {
            string tag = Tag();
            long first = sites.NewBug(tag + " a");
            sites.NewBug(tag + " b");
            // Posting a typed current page of 2 through the page-size button also carries an
            // edited description for the shown bug a. That edit must be saved before the page
            // changes.
            sites.Open("testing/BugsSummary/" + page + "BugsSummaryPage.aspx", SignIn).Search("BugsSummary", tag)
                .Link("BugsSummaryPagination$_PageSizeButton", Set("Description", tag + " a saved", "BugsSummaryPagination$_CurrentPage", "2"));
            Assert.Equal(first, Scalar("testing", "SELECT BugId FROM BugsSummary WHERE Description = @p0", tag + " a saved"));
        }

        [Fact]
        public void SelectEditTypeAhead_SuggestsABugStartingWithCPlusPlus()
        {
            // The plus signs in the prefix check that the typed text reaches the lookup and
            // matches as written.
            string typed = "C++ " + Tag();
            sites.NewBug(typed + " build fails");
            Assert.Contains(typed + " build fails", sites.Open("testing/BugsSummary/SelectEditBugsSummaryPage.aspx", SignIn).PageMethod("GetAutoCompletionList_BugsSummarySearchArea",
                "{\"prefixText\":\"" + typed + "\",\"count\":10}"));
        }

        /// <summary>
        /// Each export button is paired with the media type its download must carry.
        /// </summary>
        [Theory, InlineData("BugsSummaryExportButton", "text/csv"), InlineData("BugsSummaryExportExcelButton", "application/vnd.ms-excel"),
            InlineData("BugsSummaryPDFButton", "application/pdf"), InlineData("BugsSummaryWordButton", "application/msword")]
        public void Export_DownloadsTheFoundBugs(string button, string type)
        {
            string tag = Tag();
            sites.NewBug(tag);
            var r = List(tag).Download(button);
            Assert.Equal(type, r.Content.Headers.ContentType.MediaType);
            // The body is read synchronously and decoded as UTF-8 text; the tag must appear in it.
            Assert.Contains(tag, Encoding.UTF8.GetString(r.Content.ReadAsByteArrayAsync().Result));
        }

        [Fact]
        public void Import_AddsTheBugsOfACsvFile()
        {
            string tag = Tag();
            var b = List(tag).Click("BugsSummaryImportButton");
            // The import button answers with a script calling window.open('../…'). The regex takes
            // the path after ../, and the browser loads it below testing/.
            b.Get("testing/" + Regex.Match(b.Html, "window.open\\('\\.\\./([^']*)'").Groups[1].Value);
            // One header row and one data row give user, priority and status by their shown names.
            // The row must store the same ids as the form test above.
            var csv = "Date,User,Priority,Status,Description\r\n05/02/2026,Administrator,Low,Fixed," + tag + "\r\n";
            // Uploads the bytes as InputFile with the file name upload and no extra fields, then
            // presses the import button.
            b.PostWithFile("InputFile", "upload", Encoding.UTF8.GetBytes(csv), null, "ImportButton$_Button");
            Assert.Equal("1|3|2", Scalar("testing", "SELECT userID || '|' || PriorityID || '|' || StatusID FROM BugsSummary WHERE Description = @p0", tag));
        }

        [Fact]
        public void WebReport_FiltersAndExports()
        {
            string tag = Tag();
            long id = sites.NewBug(tag);
            sites.NewBug(tag + " other");
            // A BugId range from id to id leaves only that bug, so the other one must vanish from
            // the page and from each export.
            var b = sites.Open("testing/BugsSummary/BugsSummaryWebReport.aspx", SignIn).Link("BugsSummaryFilterButton$_Button", Set("BugIdFromFilter", id, "BugIdToFilter", id));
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
            // Target names the opener field and DFKA the column shown for it; saving should answer
            // with a script that hands the new user back.
            var b = sites.Open("testing/Users/AddUsersPage.aspx?Target=UserId1&DFKA=LastName", SignIn).Link("SaveButton$_Button",
                Set("UserName1", tag, "Password", tag, "FirstName", "F", "LastName", tag, "EmailAddress", tag + "@test", "Role", "Administrator"));
            var id = Scalar("testing", "SELECT UserID FROM Users WHERE UserName = @p0", tag);
            // Expects getElementById('UserId1') followed by the quoted new UserID and then the
            // quoted tag, which is the user's LastName.
            Assert.Matches("getElementById\\('UserId1'\\).*'" + id + "'.*'" + tag + "'", b.Html);
        }

        [Fact]
        public void LargeListSelector_PickFillsTheFieldItWasOpenedFor()
        {
            string tag = Tag();
            long id = sites.NewUser(tag);
            using (var c = Chrome.Open(sites, "testing/BugsSummary/AddBugsSummaryPage.aspx", SignIn))
            {
                // The picker popup is searched for the tag and its item link is picked; disposing
                // the popup returns to the add form.
                using (var picker = c.Popup("AssignedFvLlsHyperLink"))
                    picker.Type("SearchText", tag).Click("SearchButton$_Button").Click("ItemLink");
                // The picked user must now be an option of Assigned, shown as "*" followed by the
                // tag.
                Assert.Contains("*" + tag, c.Options("Assigned"));
                c.Type("Date1", "05/02/2026").Choose("PriorityID", "Low").Choose("StatusID", "Open").Type("Description", tag).Click("SaveButton$_Button");
            }
            Assert.Equal(id, Scalar("testing", "SELECT Assigned FROM BugsSummary WHERE Description = @p0", tag));
        }

        [Fact]
        public void ImageAttachment_IsSavedAndShownThroughExportFieldValue()
        {
            string tag = Tag();
            // The bytes start with the GIF89a signature so they pass as an image, and they end
            // with the tag.
            var image = Encoding.ASCII.GetBytes("GIF89a" + tag);
            // A single multipart post attaches the file and sends the other required fields along
            // with the save button.
            sites.Open("testing/BugsSummary/AddBugsSummaryPage.aspx", SignIn).PostWithFile("ImageAttachment", "upload", image, Set("PriorityID", 1, "StatusID", 1, "Description", tag), "SaveButton$_Button");
            var b = sites.Open("testing/BugsSummary/ShowBugsSummaryPage.aspx?BugsSummary=" + Scalar("testing", "SELECT BugId FROM BugsSummary WHERE Description = @p0", tag), SignIn);
            // The two alternatives cover id before or after src. Only one group matches, so
            // joining groups 1 and 2 yields the src.
            var src = Regex.Match(b.Html, "<img[^>]*id=\"ImageAttachment\"[^>]*src=\"([^\"]*)\"|<img[^>]*src=\"([^\"]*)\"[^>]*id=\"ImageAttachment\"");
            Assert.Contains("ExportFieldValue.aspx", src.Value);
            Assert.Equal(image, b.Bytes(src.Groups[1].Value + src.Groups[2].Value));
        }

        [Fact]
        public void LongField_IsCutInTheReportAndShownWholeInItsPopup()
        {
            // The description is the tag, 120 x's, " end" and the tag again; the report must cut
            // it before the trailing part.
            string tag = Tag(), description = tag + new string('x', 120) + " end" + tag;
            long id = sites.NewBug(description);
            var b = sites.Open("testing/BugsSummary/BugsSummaryWebReport.aspx", SignIn).Link("BugsSummaryFilterButton$_Button", Set("BugIdFromFilter", id, "BugIdToFilter", id));
            Assert.DoesNotContain("end" + tag, b.Text());
            // The page embeds a GetRecordFieldValue call for this record, with its quotes
            // backslash-escaped inside a script string.
            Assert.Contains("GetRecordFieldValue(\\\"testing.Business.BugsSummaryTable, App_Code\\\",\\\"" + id + "\\\", \\\"Description\\\"", b.Html);
            // Calling that page method directly with the same arguments must return the whole
            // description.
            Assert.Contains(description, b.PageMethod("GetRecordFieldValue", "{\"tableName\":\"testing.Business.BugsSummaryTable, App_Code\",\"recordID\":\"" + id +
                "\",\"columnName\":\"Description\",\"title\":\"Description\",\"persist\":false,\"popupWindowHeight\":200,\"popupWindowWidth\":300,\"popupWindowScrollBar\":true}"));
        }

        [Fact]
        public void RequiredFieldLeftEmpty_IsRefusedAndReported()
        {
            string tag = Tag();
            // An empty Date1 is posted over HTTP, so the refusal comes from the server and not
            // from browser script.
            var b = sites.Open("testing/BugsSummary/AddBugsSummaryPage.aspx", SignIn).Link("SaveButton$_Button", Set("Date1", "", "PriorityID", 1, "StatusID", 1, "Description", tag));
            Assert.Contains("Date is required.", b.Text());
            Assert.Equal(0L, Count(tag));
        }

        [Fact]
        public void EmptyOrTooLongField_IsRefusedAndReportedInTheBrowser()
        {
            // tooLong exceeds the 25-character limit whenever the tag has more than five
            // characters; a 10-character tag gives 30.
            string tag = Tag(), tooLong = tag + new string('x', 20);
            using (var c = Chrome.Open(sites, "testing/PriorityLevel/AddPriorityLevelPage.aspx", SignIn))
            {
                Assert.Contains("Priority Level is required.", c.Type("PriorityLevel", "").Click("SaveButton$_Button").Text);
                Assert.Contains("Priority Level is too long (at most 25 characters).", c.Type("PriorityLevel", tooLong).Click("SaveButton$_Button").Text);
            }
            // No row with the long value proves neither attempt stored it.
            Assert.Null(Scalar("testing", "SELECT PriorityID FROM PriorityLevel WHERE PriorityLevel = @p0", tooLong));
        }

        [Fact]
        public void StaleRecord_IsRefused()
        {
            string tag = Tag();
            long id = sites.NewBug(tag);
            // Both browsers load the same record before either saves; the second one saves first,
            // which leaves the first stale.
            var first = sites.Open("testing/BugsSummary/EditBugsSummaryPage.aspx?BugsSummary=" + id, SignIn);
            sites.Open("testing/BugsSummary/EditBugsSummaryPage.aspx?BugsSummary=" + id, SignIn).Link("SaveButton$_Button", Set("Description", tag + " second"));
            // The stale save must be refused with an alert, and the second save's text must stay
            // in exactly one row.
            Assert.Contains("updated by another user", first.Link("SaveButton$_Button", Set("Description", tag + " first")).Alert());
            Assert.Equal(1L, Count(tag + " second"));
        }
    }
}
