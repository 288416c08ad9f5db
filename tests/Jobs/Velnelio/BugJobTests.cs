/*
 * Drives the BugsSummary pages of the velnelio site through Sites, the shared fixture of the
 * "sites" collection. Most tests add bugs with Steps.AddBug, each with a description built from
 * Tag, then open a page, act on it and check either the page text or the saved row read back with
 * Scalar. Chrome is used where the test depends on what happens in the browser, such as filters
 * that post on change, confirmation dialogs, popups and checks made before a post, and a using
 * block disposes it. The lookup records a bug form needs come from Steps.Lookup, which makes each
 * one once and shares it across tests. Tests therefore compare against the names and ids Lookup
 * returns rather than against fixed values.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Tests.Jobs.Sites;
using static Tests.Jobs.Velnelio.Steps;

namespace Tests.Jobs.Velnelio
{
    // The bug-summary jobs of 002_velnelio, as a user does them in a browser.
    [Collection("sites")]
    public class BugJobTests
    {
        /// <summary>
        /// The list page's path under the site; Find and several tests put "velnelio/" in front of
        /// it.
        /// </summary>
        const string List = "BugsSummary/ShowBugsSummaryTablePage.aspx";
        readonly Sites _sites;

        public BugJobTests(Sites sites) { _sites = sites; }

        /// <summary>
        /// Opens the bug list and searches for description, so the page lists the bugs matching it;
        /// most tests start from here.
        /// </summary>
        Browser Find(string description) { return _sites.Open("velnelio/" + List).Search("BugsSummary", description); }

        [Fact]
        public void StartPageOpensTheBugList()
        {
            // A request to the site root must end on the bug list, and the page it lands on must
            // hold the list's row repeater.
            var b = _sites.NewBrowser().Get("velnelio/");
            Assert.EndsWith("BugsSummary/ShowBugsSummaryTablePage.aspx", b.Url);
            Assert.Contains("BugsSummaryTableControlRepeater", b.Html);
        }

        [Fact]
        public void ListSearchFindsTheBugAndResetShowsAllAgain()
        {
            // There are two bugs with different tags: searching for one must hide the other, and
            // after reset the other must be listed again.
            string tag = Tag("ls"), other = Tag("lo");
            AddBug(_sites, tag);
            AddBug(_sites, other);
            var b = Find(tag);
            Assert.Contains(tag, b.Text());
            Assert.DoesNotContain(other, b.Text());
            b.Click("BugsSummaryResetButton");
            Assert.Equal("", b.Fields["BugsSummarySearchArea"]);
            // The page size is raised to 1000 before reading, so the other bug is still listed
            // when the table holds more bugs than one default page shows.
            Assert.Contains(other, b.Link("BugsSummaryPagination$_PageSizeButton", Set("BugsSummaryPagination$_PageSize", "1000")).Text());
        }

        [Fact]
        public void SearchBoxSuggestsMatchingBugs()
        {
            string tag = Tag("ac");
            AddBug(_sites, tag + " crash");
            // Auto-completion is a page method posted as JSON with prefixText and count; its
            // answer must contain the tag sent as the prefix.
            Assert.Contains(tag, _sites.Open("velnelio/" + List).PageMethod("GetAutoCompletionList_BugsSummarySearchArea", "{\"prefixText\":\"" + tag + "\",\"count\":10}"));
        }

        [Fact]
        public void ChoosingAUserInTheFilterNarrowsTheListAtOnce()
        {
            string tag = Tag("lf");
            // This bug's user is the shared Lookup user, while the next bug keeps AddBug's default
            // user "1", which the test calls "-admin".
            AddBug(_sites, tag + "-mine", Lookup(_sites, "Users"));
            AddBug(_sites, tag + "-admin");
            using (var c = Chrome.Open(_sites, "velnelio/" + List).Search("BugsSummary", tag))
            {
                Assert.Contains(tag + "-admin", c.Text);
                // The text is read right after Choose with no button click, so choosing the Lookup
                // user's name must narrow the list by itself.
                c.Choose("userIDFilter", Lookup(_sites, "Users", true));
                Assert.Contains(tag + "-mine", c.Text);
                Assert.DoesNotContain(tag + "-admin", c.Text);
            }
        }

        [Fact]
        public void ListSortsByAColumnBothWays()
        {
            string tag = Tag("so");
            // b is added before a, so the ascending check cannot pass just because the rows keep
            // the order they were added in.
            AddBug(_sites, tag + "-b");
            AddBug(_sites, tag + "-a");
            // The first click on the Description header sorts ascending, putting -a before -b.
            var b = Find(tag).Link("DescriptionLabel");
            Assert.True(b.Text().IndexOf(tag + "-a") < b.Text().IndexOf(tag + "-b"));
            // A second click on the same header reverses the order.
            b.Link("DescriptionLabel");
            Assert.True(b.Text().IndexOf(tag + "-b") < b.Text().IndexOf(tag + "-a"));
        }

        [Fact]
        public void ListPagesThroughTheBugs()
        {
            string tag = Tag("pg");
            AddBug(_sites, tag + "-1");
            AddBug(_sites, tag + "-2");
            // With a page size of 1 there is one bug per page: -1 was added first and is expected
            // on the first page, and -2 on the next.
            var b = Find(tag).Link("BugsSummaryPagination$_PageSizeButton", Set("BugsSummaryPagination$_PageSize", "1"));
            Assert.Contains(tag + "-1", b.Text());
            Assert.DoesNotContain(tag + "-2", b.Text());
            b.Click("BugsSummaryPagination$_NextPage");
            Assert.Contains(tag + "-2", b.Text());
            Assert.DoesNotContain(tag + "-1", b.Text());
        }

        [Fact]
        public void ViewShowsTheBugWithItsValues()
        {
            string tag = Tag("vw");
            // AddBug returns the id read back from the database, and the view page's URL must
            // carry it.
            string id = AddBug(_sites, tag);
            var b = Find(tag).Click("BugsSummaryRowViewButton");
            Assert.Contains("ShowBugsSummaryPage.aspx?BugsSummary=" + id, b.Url);
            Assert.Contains(tag, b.Text());
            // The view shows the names of the Lookup priority level and status, which BugForm set
            // by their ids.
            Assert.Contains(Lookup(_sites, "PriorityLevel", true), b.Text());
            Assert.Contains(Lookup(_sites, "Status", true), b.Text());
        }

        [Theory]
        [InlineData("UserId1", "Users")]
        [InlineData("PriorityID", "PriorityLevel")]
        [InlineData("StatusID", "Status")]
        public void ViewLinksOpenTheLinkedRecord(string link, string table)
        {
            // The user is the Lookup user, so every linked record here (user, priority and status)
            // is one Lookup made and can be recognised by its name.
            string id = AddBug(_sites, Tag("vl"), Lookup(_sites, "Users"));
            var b = _sites.Open("velnelio/BugsSummary/ShowBugsSummaryPage.aspx?BugsSummary=" + id).Link(link);
            // Each link must open a page other than the bug's own view, with status 200, and that
            // page must show the linked record's name.
            Assert.Equal(200, (int)b.Status);
            Assert.DoesNotContain("ShowBugsSummaryPage", b.Url);
            Assert.Contains(Lookup(_sites, table, true), b.Text());
        }

        [Fact]
        public void AddSavesTheBugWithItsImageAndRichNote()
        {
            // GetTempFileName creates the file; the bytes written next are uploaded as the image.
            string tag = Tag("ad"), image = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllBytes(image, new byte[] { 137, 80, 78, 71, 1, 2 });
            // NewBug returns a filled form; the note, which has markup in it, and the image are
            // added before saving.
            using (var c = NewBug(tag))
                c.Type("Note", "<b>rich</b> " + tag).Attach("ImageAttachment", image).Click(Save);
            // The note must be stored with its markup exactly as typed, and the image bytes must
            // be stored unchanged.
            Assert.Equal("<b>rich</b> " + tag, Scalar("velnelio", "select Note from BugsSummary where Description=@p0", tag));
            Assert.Equal(new byte[] { 137, 80, 78, 71, 1, 2 }, (byte[])Scalar("velnelio", "select ImageAttachment from BugsSummary where Description=@p0", tag));
            // The priority chosen by name in the browser must be stored as the Lookup priority's
            // id; ?. lets a missing row compare as null instead of throwing.
            Assert.Equal(Lookup(_sites, "PriorityLevel"), Scalar("velnelio", "select PriorityID from BugsSummary where Description=@p0", tag)?.ToString());
        }

        /// <summary>Opens the bug form and fills it as a user does: date, the lists and the description.</summary>
        Chrome NewBug(string description)
        {
            BugForm(_sites, description); // makes the records the lists offer before the form opens
            var c = Chrome.Open(_sites, "velnelio/BugsSummary/AddBugsSummaryPage.aspx");
            // If any step of filling fails, the browser is disposed before the exception goes on,
            // because the caller's using block only receives the Chrome once it is returned.
            try
            {
                // The user lists are chosen by the name "admin", and priority, status and test
                // case by their Lookup names; TaskID is passed the Lookup task id.
                return c.Type("Date1", "03/04/2026").Choose("UserId1", "admin").Choose("PriorityID", Lookup(_sites, "PriorityLevel", true))
                    .Choose("StatusID", Lookup(_sites, "Status", true)).Choose("Assigned", "admin").Choose("FixedBy", "admin")
                    .Choose("TaskID", Lookup(_sites, "Task")).Choose("TestCaseID", Lookup(_sites, "TestCases", true)).Type("Description", description);
            }
            catch (Exception) { c.Dispose(); throw; }
        }

        [Fact]
        public void CopyAddsANewBugWithTheSameValues()
        {
            string tag = Tag("cp");
            AddBug(_sites, tag);
            // Copy opens the add page already filled from the bug.
            var b = Find(tag).Click("BugsSummaryRowCopyButton");
            Assert.Contains("AddBugsSummaryPage.aspx", b.Url);
            Assert.Equal(tag, b.Fields["Description"]);
            b.Link(Save);
            // Saving the copy adds a second row with the same description; 2L is a long so that it
            // equals the boxed count.
            Assert.Equal(2L, Scalar("velnelio", "select count(*) from BugsSummary where Description=@p0", tag));
        }

        [Fact]
        public void EditSavesTheChange()
        {
            string tag = Tag("ed");
            AddBug(_sites, tag);
            using (var c = Chrome.Open(_sites, "velnelio/" + List).Search("BugsSummary", tag))
            {
                // The row's edit button opens the edit page for that bug.
                c.Click("BugsSummaryRowEditButton");
                Assert.Contains("EditBugsSummaryPage.aspx", c.Url);
                c.Type("Environment", "env-" + tag).Click(Save);
            }
            Assert.Equal("env-" + tag, Scalar("velnelio", "select Environment from BugsSummary where Description=@p0", tag));
        }

        [Fact]
        public void EditInPopupModeSavesAndFillsTheOpener()
        {
            string tag = Tag("ep");
            string id = AddBug(_sites, tag);
            // Target and DFKA open the edit page in popup mode. After saving, the page returned
            // holds script that hands the opener the id and an option showing the description.
            var b = _sites.Open("velnelio/BugsSummary/EditBugsSummaryPage.aspx?BugsSummary=" + id + "&Target=BugsSummaryID&DFKA=Description")
                .Link(Save, Set("Environment", "pop-" + tag));
            Assert.Equal("pop-" + tag, Scalar("velnelio", "select Environment from BugsSummary where BugId=@p0", id));
            Assert.Contains("var v = '" + id + "'", b.Html);
            Assert.Contains("new Option('" + tag + "'", b.Html);
        }

        [Fact]
        public void GridEditSavesARowChange()
        {
            string tag = Tag("ge");
            AddBug(_sites, tag);
            // On the grid edit page, the search leaves the tag's row; its Environment box is typed
            // into before the grid's save button is clicked.
            using (var c = Chrome.Open(_sites, "velnelio/BugsSummary/EditBugsSummaryTablePage.aspx").Search("BugsSummary", tag))
                c.Type("Environment", "grid-" + tag).Click("BugsSummarySaveButton");
            Assert.Equal("grid-" + tag, Scalar("velnelio", "select Environment from BugsSummary where Description=@p0", tag));
        }

        [Fact]
        public void SearchThenEditOneAtATimeWithTheUserFilter()
        {
            string tag = Tag("se");
            AddBug(_sites, tag + "-admin");
            AddBug(_sites, tag + "-mine", Lookup(_sites, "Users"));
            using (var c = Chrome.Open(_sites, "velnelio/BugsSummary/SelectEditBugsSummaryPage.aspx").Search("BugsSummary", tag))
            {
                // On this page the filter needs its button. Afterwards only the -mine bug is left,
                // and its values fill the form's fields.
                c.Choose("userIDFilter", Lookup(_sites, "Users", true)).Click("BugsSummaryFilterButton$_Button");
                Assert.Equal(tag + "-mine", c.Value("Description"));
                c.Type("Environment", "one-" + tag).Click("BugsSummarySaveButton");
            }
            // Only the -mine bug may get the new environment.
            Assert.Equal("one-" + tag, Scalar("velnelio", "select Environment from BugsSummary where Description=@p0", tag + "-mine"));
        }

        [Theory]
        [InlineData(List)]
        [InlineData("BugsSummary/SelectEditBugsSummaryPage.aspx")]
        public void SearchBoxSuggestsABugTypedWithAPlusSign(string page)
        {
            string tag = Tag("cp");
            AddBug(_sites, tag + " C++ build");
            // Both the list and the select-edit page serve suggestions, and each must return the
            // whole description for a prefix that ends in "C++".
            Assert.Contains(tag + " C++ build", _sites.Open("velnelio/" + page).PageMethod("GetAutoCompletionList_BugsSummarySearchArea", "{\"prefixText\":\"" + tag + " C++\",\"count\":10}"));
        }

        [Theory]
        [InlineData("SearchEditBugsSummaryPage.aspx")]
        [InlineData("SelectEditBugsSummaryPage.aspx")]
        public void GoingToAPageSavesTheShownBugFirst(string page)
        {
            string tag = Tag("gp");
            AddBug(_sites, tag + "-1");
            AddBug(_sites, tag + "-2");
            var b = _sites.Open("velnelio/BugsSummary/" + page).Search("BugsSummary", tag);
            // Resolve gives the posted name of the Description field; whichever of the two bugs is
            // shown is the one whose change must be saved.
            string shown = b.Fields[b.Resolve("Description")];
            // Posting the page-size button with a new environment and current page 2 moves to
            // another page, and the typed environment must first be saved to the bug that was
            // shown.
            b.Link("BugsSummaryPagination$_PageSizeButton", Set("Environment", "go-" + tag, "BugsSummaryPagination$_CurrentPage", "2"));
            Assert.Equal("go-" + tag, Scalar("velnelio", "select Environment from BugsSummary where Description=@p0", shown));
        }

        [Fact]
        public void DeleteSelectedRowsOneRowAndTheCurrentRecordAfterConfirming()
        {
            string tag = Tag("dl");
            AddBug(_sites, tag + "-sel");
            AddBug(_sites, tag + "-row");
            AddBug(_sites, tag + "-cur");
            // There are three bugs, one for each way of deleting: selected rows, a row's own
            // delete button, and the current record on the select-edit page.
            using (var c = Chrome.Open(_sites, "velnelio/" + List).Search("BugsSummary", tag + "-sel"))
            {
                c.Click("BugsSummaryRecordRowSelection").Click("BugsSummaryDeleteButton");
                // The selected bug is gone from the database as soon as the delete is confirmed.
                Assert.Null(Scalar("velnelio", "select BugId from BugsSummary where Description=@p0", tag + "-sel"));
                c.Search("BugsSummary", tag + "-row");
                c.Click("BugsSummaryRowDeleteButton");
                Assert.Null(Scalar("velnelio", "select BugId from BugsSummary where Description=@p0", tag + "-row"));
                // Each of the two deletes asked for confirmation exactly once.
                Assert.Equal(2, c.Dialogs.Count(d => d.Contains("Are you sure")));
            }
            using (var c = Chrome.Open(_sites, "velnelio/BugsSummary/SelectEditBugsSummaryPage.aspx").Search("BugsSummary", tag + "-cur"))
            {
                c.Click("BugsSummaryDeleteButton");
                Assert.Contains(c.Dialogs, d => d.Contains("Are you sure"));
            }
            // The current record is checked after the browser is disposed and must be gone too.
            Assert.Null(Scalar("velnelio", "select BugId from BugsSummary where Description=@p0", tag + "-cur"));
        }

        [Theory]
        [InlineData("BugsSummaryExportButton", "Steps To Reproduce")]
        [InlineData("BugsSummaryPDFButton", "%PDF")]
        [InlineData("BugsSummaryWordButton", "{\\rtf")]
        public void ExportAndReportsHoldTheListedBugs(string button, string format)
        {
            string tag = Tag("ex");
            AddBug(_sites, tag);
            var b = Find(tag).Click(button);
            // Each output must hold both its format's marker and the bug: a column heading for the
            // export, and the PDF and RTF headers for the two reports.
            Assert.Contains(format, b.Html);
            Assert.Contains(tag, b.Html);
        }

        [Fact]
        public void ExcelExportShowsNamesInLinkedColumns()
        {
            string tag = Tag("xl");
            AddBug(_sites, tag);
            // The Excel export is XML text; a leading byte order mark is trimmed so that Parse
            // starts at the XML.
            var book = System.Xml.Linq.XDocument.Parse(Find(tag).Click("BugsSummaryExportExcelButton").Html.TrimStart('\uFEFF'));
            // Each Row element becomes the list of its cells' text, and the first row holds the
            // headings.
            var rows = book.Descendants().Where(e => e.Name.LocalName == "Row").Select(r => r.Elements().Select(cell => cell.Value).ToList()).ToList();
            var row = rows.Single(r => r.Contains(tag));
            // The Priority column, found by its heading, must hold the priority's name rather than
            // its id.
            Assert.Equal(Lookup(_sites, "PriorityLevel", true), row[rows[0].IndexOf("Priority")]);
        }

        [Fact]
        public void ImportAddsTheBugsOfACsvFile()
        {
            string tag = Tag("im");
            // The file has one heading line and one bug line, with CRLF line ends. Environment,
            // Steps To Reproduce and Note are left empty. Lists are given by name, except Task,
            // which is given its Lookup id.
            string csv = "Date,User,Priority,Status,Assigned,Fixed By,Description,Environment,Steps To Reproduce,Note,Task,Test Case\r\n"
                + "03/05/2026,admin," + Lookup(_sites, "PriorityLevel", true) + "," + Lookup(_sites, "Status", true) + ",admin,admin," + tag + ",,,,"
                + Lookup(_sites, "Task") + "," + Lookup(_sites, "TestCases", true) + "\r\n";
            // The import button's page opens a popup from script. FollowPopup fetches that popup's
            // URL, and the file is posted there with the import button.
            _sites.Open("velnelio/" + List).Click("BugsSummaryImportButton").FollowPopup("SelectFileToImport.aspx")
                .PostWithFile("InputFile", "bugs.csv", System.Text.Encoding.UTF8.GetBytes(csv), null, "ImportButton$_Button");
            // The imported priority name must be stored as the Lookup priority's id.
            Assert.Equal(Lookup(_sites, "PriorityLevel"), Scalar("velnelio", "select PriorityID from BugsSummary where Description=@p0", tag)?.ToString());
        }

        [Fact]
        public void WebReportListsTheBugs()
        {
            string tag = Tag("wr");
            AddBug(_sites, tag);
            Assert.Contains(tag, _sites.Open("velnelio/BugsSummary/BugsSummaryWebReport.aspx").Text());
        }

        [Fact]
        public void PriorityAddedInItsPopupIsChosenAndTheFormKeepsWhatWasTyped()
        {
            string tag = Tag("pp"), name = Tag("pn");
            // The environment is typed before the popup opens, so the test can check that adding a
            // priority leaves the typed values in place.
            using (var c = NewBug(tag).Type("Environment", "env-" + tag))
            {
                using (var popup = c.Popup("PriorityIDAddRecordLink"))
                {
                    popup.Type("PriorityLevel", name).Click(Save);
                    // Saving in the popup must close it; the message carries the popup's dialogs
                    // to show why it stayed open.
                    Assert.True(popup.Closed(), "the popup did not close: " + string.Join(" | ", popup.Dialogs));
                }
                c.Settle();
                // The new priority must be listed with "*" before its name, and so must the status
                // chosen before the popup.
                Assert.Contains("*" + name, c.Options("PriorityID"));
                Assert.Contains("*" + Lookup(_sites, "Status", true), c.Options("StatusID"));
                Assert.Equal("03/04/2026", c.Value("Date1"));
                Assert.Equal("env-" + tag, c.Value("Environment"));
                c.Click(Save);
            }
            // The saved bug must hold the new priority's id, found by its name, together with the
            // Lookup status.
            Assert.Equal(Scalar("velnelio", "select PriorityID from PriorityLevel where PriorityLevel=@p0", name), Scalar("velnelio", "select PriorityID from BugsSummary where Description=@p0", tag));
            Assert.Equal(Lookup(_sites, "Status"), Scalar("velnelio", "select StatusID from BugsSummary where Description=@p0", tag)?.ToString());
        }

        [Fact]
        public void ImageAndLongNoteOpenInTheirPopups()
        {
            // The note is longer than 300 characters and is read back whole through the page
            // method below.
            string tag = Tag("ig"), note = tag + new string('n', 300);
            // These are BugForm's fields with the note added; the image is posted as a file on the
            // add page.
            var form = BugForm(_sites, tag);
            form["Note"] = note;
            _sites.Open("velnelio/BugsSummary/AddBugsSummaryPage.aspx").PostWithFile("ImageAttachment", "a.png", new byte[] { 137, 80, 78, 71, 9, 9 }, form, Save);
            var b = Find(tag);
            // The list links the image through Shared/ExportFieldValue.aspx, and the URL inside
            // the quotes is taken from the HTML.
            var src = Regex.Match(b.Html, "\"([^\"]*Shared/ExportFieldValue\\.aspx\\?[^\"]*)\"");
            Assert.True(src.Success, "no link to the image");
            var id = Scalar("velnelio", "select BugId from BugsSummary where Description=@p0", tag);
            // GetRecordFieldValue is given the bug table, the bug's id and the Note column, and
            // must return the whole note.
            Assert.Contains(note, _sites.Open("velnelio/" + List).PageMethod("GetRecordFieldValue", "{\"tableName\":\"velnelio.Business.BugsSummaryTable, App_Code\",\"recordID\":\"" + id
                + "\",\"columnName\":\"Note\",\"title\":\"Note\",\"persist\":false,\"popupWindowHeight\":200,\"popupWindowWidth\":300,\"popupWindowScrollBar\":true}"));
            // The linked URL must return the uploaded bytes unchanged.
            Assert.Equal(new byte[] { 137, 80, 78, 71, 9, 9 }, b.Bytes(src.Groups[1].Value));
        }

        // Rules the bug forms rest on.

        [Fact]
        public void RequiredFieldLeftEmptyIsRefusedAndReported()
        {
            string tag = Tag("rq");
            // The date is cleared after NewBug fills it; Save must then leave the browser on the
            // add page with a dialog that mentions the date.
            using (var c = NewBug(tag).Type("Date1", "").Click(Save))
            {
                Assert.Contains("AddBugsSummaryPage.aspx", c.Url);
                Assert.Contains(c.Dialogs, d => Regex.IsMatch(d, "(?i)date"));
            }
            Assert.Null(Scalar("velnelio", "select BugId from BugsSummary where Description=@p0", tag));
        }

        [Fact]
        public void EmptyOrOverLongValueIsRefusedBeforeThePagePosts()
        {
            string tag = Tag("ol");
            // The test case to be edited is made through its own add page.
            string id = Add(_sites, "TestCases", tag);
            using (var c = Chrome.Open(_sites, "velnelio/TestCases/EditTestCasesPage.aspx?TestCases=" + id).Mark())
            {
                // Choosing "Please Select" leaves the task empty.
                c.Choose("taskID", "Please Select").Click(Save);
                Assert.Contains("Task is required.", c.Text);
                // With a task chosen again, 40 characters go over the 25-character limit the
                // message states.
                c.Choose("taskID", Lookup(_sites, "Task")).Type("TestCaseName", new string('x', 40)).Click(Save);
                Assert.Contains("Test Case Name is too long (at most 25 characters).", c.Text);
                // Neither refused save may have posted the page, so both messages come from checks
                // made in the browser.
                Assert.False(c.Posted(), "the page posted");
            }
            // The stored name is still the tag given on the add page.
            Assert.Equal(tag, Col("TestCases", "TestCaseName", id));
        }

        [Fact]
        public void DateThatIsNoDateIsRefusedAndReported()
        {
            string tag = Tag("dt");
            // The date has 31 as both day and month, which is no date in either order.
            var b = _sites.SaveForm("BugsSummary/AddBugsSummaryPage.aspx", BugForm(_sites, tag, date: "31/31/2026"));
            Assert.Null(Scalar("velnelio", "select BugId from BugsSummary where Description=@p0", tag));
            Assert.Contains("is not a valid date", b.Html);
        }

        [Fact]
        public void StaleRecordIsRefused()
        {
            string tag = Tag("st");
            string id = AddBug(_sites, tag);
            // The first edit page is opened before the second one saves, so it still holds the
            // record as it was.
            var first = _sites.Open("velnelio/BugsSummary/EditBugsSummaryPage.aspx?BugsSummary=" + id);
            _sites.Open("velnelio/BugsSummary/EditBugsSummaryPage.aspx?BugsSummary=" + id).Link(Save, Set("Environment", "second"));
            // The save from the older page must be refused: the second value stays, and the page
            // reports that another user changed the record.
            first.Link(Save, Set("Environment", "first"));
            Assert.Equal("second", Scalar("velnelio", "select Environment from BugsSummary where BugId=@p0", id));
            Assert.Contains("changed by another user", first.Html);
        }

        [Theory]
        [InlineData("SearchEditBugsSummaryPage.aspx")]
        [InlineData("SelectEditBugsSummaryPage.aspx")]
        public void StaleRecordIsRefusedWhereBugsAreEditedOneAtATime(string page)
        {
            string tag = Tag("so");
            string id = AddBug(_sites, tag);
            // The first search page is loaded before the second one saves, so its save must be
            // refused in the same way.
            var first = _sites.Open("velnelio/BugsSummary/" + page).Search("BugsSummary", tag);
            _sites.Open("velnelio/BugsSummary/" + page).Search("BugsSummary", tag).Click("BugsSummarySaveButton", Set("Environment", "second"));
            first.Click("BugsSummarySaveButton", Set("Environment", "first"));
            Assert.Equal("second", Scalar("velnelio", "select Environment from BugsSummary where BugId=@p0", id));
            Assert.Contains("changed by another user", first.Html);
        }

        [Fact]
        public void MissingRecordIsReported()
        {
            var b = _sites.Open("velnelio/BugsSummary/ShowBugsSummaryPage.aspx?BugsSummary=987654321");
            // Either of the two messages counts as reporting the missing record.
            Assert.Matches("could not be retrieved|No record was retrieved", b.Html);
        }
    }
}
