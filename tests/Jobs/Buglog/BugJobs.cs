/*
 * Drives the buglog bug pages end to end. Each test makes its own user and bugs through Buglog's
 * NewUser and NewBug, marked with the string from Tag(). It then works a page over HTTP with a
 * Browser (b), or in Chromium with Chrome (c) where the page's own script must run. Results are
 * checked both in the returned HTML or text and in the buglog database through Scalar. Browser and
 * Chrome calls chain and act on the page the previous step left. Most lists are narrowed with
 * BugList to bugs assigned to the test's own user, so only those rows are in what is checked.
 */
using System.Text;
using System.Text.RegularExpressions;
using Xunit;
using static Tests.Jobs.Buglog.Buglog;
using static Tests.Jobs.Sites;

namespace Tests.Jobs.Buglog
{
    /// <summary>The bug jobs, driven as a user does them: in Chromium where the page's script takes part, else over HTTP.</summary>
    [Collection("sites")]
    public class BugJobs
    {
        /// <summary>
        /// The shared fixture of the xUnit "sites" collection, handed in by xUnit. Every test
        /// reaches pages and the database through it and through Buglog's extension methods on it.
        /// </summary>
        readonly Sites sites;
        public BugJobs(Sites sites) { this.sites = sites; }

        [Fact]
        public void List_SearchesByBugIdWithAutoComplete()
        {
            string tag = Tag();
            long id = sites.NewBug("search " + tag);
            // Search posts the id into the BugsTrace search area, and the new bug's description
            // must be among the rows found.
            var b = sites.Open("buglog/BugsTrace/ShowBugsTraceTablePage.aspx").Search("BugsTrace", id.ToString());
            Assert.Contains("search " + tag, b.Html);
            // The search matches BugID as text containing the typed number, so the expected total
            // is counted with the same LIKE rather than taken as 1. For example, searching 12 also
            // finds bugs 112 and 120.
            var count = Scalar("buglog", "SELECT COUNT(*) FROM BugsTrace WHERE CAST(BugID AS TEXT) LIKE '%' || @p0 || '%'", id.ToString());
            Assert.Contains("BugsTraceTotalItems1\">" + count + "<", b.Html);
            // The auto-complete page method answers with a JSON list, in which the id appears as a
            // quoted string.
            Assert.Contains("\"" + id + "\"", sites.Open("buglog/BugsTrace/ShowBugsTraceTablePage.aspx").PageMethod("GetAutoCompletionList_BugsTraceSearchArea", "{\"prefixText\":\"" + id + "\",\"count\":10}"));
        }

        [Fact]
        public void List_FiltersByAssigneePriorityStatusRefreshesAndResets()
        {
            string tag = Tag();
            long u = sites.NewUser(tag);
            sites.NewBug("high " + tag, u, "High", "Open");
            sites.NewBug("low " + tag, u, "Low", "Fixed");
            // Only the priority filter is set here, so the Low bug stays and the High one goes.
            var b = sites.BugList(u).Post(Set("PriorityFilter", "Low"), "PriorityFilter");
            Assert.Contains("low " + tag, b.Html);
            Assert.DoesNotContain("high " + tag, b.Html);
            // Filters add up: with Low still chosen, Open drops the Low bug, which NewBug saved as
            // Fixed. That leaves no bug of this test on the page.
            b.Post(Set("StatusFilter", "Open"), "StatusFilter");
            Assert.DoesNotContain("low " + tag, b.Html);
            // This bug is added after the list was loaded, and the refresh button must bring it in
            // under the current Low and Open filters.
            sites.NewBug("later " + tag, u, "Low", "Open");
            Assert.Contains("later " + tag, b.Click("BugsTraceRefreshButton1").Html);
            // Reset puts the filters back to --ANY--, the priority and the assignee among them.
            // b.Fields reads the page that Reset left.
            Assert.Equal("--ANY--", b.Click("BugsTraceResetButton1").Fields["PriorityFilter"]);
            Assert.Equal("--ANY--", b.Fields["AssignedToFilter1"]);
        }

        [Fact]
        public void List_FilterChoiceNarrowsAtOnce()
        {
            string tag = Tag();
            long u = sites.NewUser(tag);
            sites.NewBug("high " + tag, u, "High");
            sites.NewBug("low " + tag, u, "Low");
            // In Chromium, choosing Low in the list narrows the rows with no button pressed.
            using (var c = Chrome.Open(sites, "buglog/BugsTrace/ShowBugsTraceTablePage.aspx").BugList(u).Choose("PriorityFilter", "Low"))
            {
                Assert.Contains("low " + tag, c.Text);
                Assert.DoesNotContain("high " + tag, c.Text);
            }
        }

        [Fact]
        public void List_SortsByHeaderAndPages()
        {
            string tag = Tag();
            long u = sites.NewUser(tag);
            sites.NewBug("first " + tag, u);
            sites.NewBug("second " + tag, u);
            // Link sets the page size box to 1 and follows its button, leaving one row per page. b
            // is updated in place, as the later b.Html reads show.
            var b = sites.BugList(u).Link("BugsTracePagination1$_PageSizeButton", Set("BugsTracePagination1$_PageSize", "1"));
            // The first click on the BugID header shows first, the bug with the lower BugID,
            // alone. The second click turns the order and shows second, and Next page then brings
            // back first.
            Assert.Contains("first " + tag, b.Link("BugIDLabel").Html);
            Assert.DoesNotContain("second " + tag, b.Html);
            Assert.Contains("second " + tag, b.Link("BugIDLabel").Html);
            Assert.Contains("first " + tag, b.Click("BugsTracePagination1$_NextPage").Html);
        }

        [Fact]
        public void ViewBug_FromRow()
        {
            string tag = Tag();
            long u = sites.NewUser(tag), id = sites.NewBug("view " + tag, u);
            var b = sites.BugList(u);
            // Row gives the naming prefix of the row holding the text. The name of that row's view
            // button is added to it.
            b.Click(b.Row("view " + tag) + "BugsTraceRowViewButton1");
            // The view page opens on this bug's id. L plus the tag is the last name NewUser gives
            // the assignee.
            Assert.Contains("ShowBugsTracePage.aspx?BugsTrace=" + id, b.Url);
            Assert.Contains("view " + tag, b.Text());
            Assert.Contains("L" + tag, b.Text());
        }

        [Fact]
        public void AddBug_AndCopyOne()
        {
            string tag = Tag();
            long u = sites.NewUser(tag);
            // SignIn is passed so the window is signed in before the add page is used.
            using (var c = Chrome.Open(sites, "buglog/BugsTrace/AddBugsTracePage.aspx", SignIn))
            {
                c.Type("Data2", "12/01/2026").Choose("Priority1", "Critical").Choose("Status1", "Open").Choose("AssignedTo1", "L" + tag)
                    .Type("BugDescription1", "add " + tag).Click("SaveButton$_Button");
                // The date typed as 12/01/2026 (MM/dd/yyyy) is kept as 2026-12-01 at the start of
                // Data, which substr(Data, 1, 10) cuts out. The assignee is chosen by its shown
                // last name but stored as the user's id. UserId is not on the form and is expected
                // as 1.
                Assert.Equal("2026-12-01|Critical|Open|" + u + "|1", Scalar("buglog", "SELECT substr(Data, 1, 10) || '|' || Priority || '|' || Status || '|' || AssignedTo || '|' || UserId FROM BugsTrace WHERE BugDescription = @p0", "add " + tag));
                // The row's copy button leads to the add page, filled from the copied bug, so its
                // description box holds the old text.
                c.BugList(u).Click(c.InRow("add " + tag, "BugsTraceRowCopyButton1")).Arrive("AddBugsTracePage.aspx");
                Assert.Equal("add " + tag, c.Value("BugDescription1"));
                c.Type("BugDescription1", "copy " + tag).Click("SaveButton$_Button");
                // Only the description was retyped, so the priority and assignee come from the
                // copy.
                Assert.Equal("Critical|" + u, Scalar("buglog", "SELECT Priority || '|' || AssignedTo FROM BugsTrace WHERE BugDescription = @p0", "copy " + tag));
            }
        }

        [Fact]
        public void EditBug_FromRow()
        {
            string tag = Tag();
            long u = sites.NewUser(tag), id = sites.NewBug("edit " + tag, u);
            using (var c = Chrome.Open(sites, "buglog/BugsTrace/ShowBugsTraceTablePage.aspx", SignIn))
            {
                // The row's edit button leads to the edit page, whose URL carries this bug's id.
                c.BugList(u).Click(c.InRow("edit " + tag, "BugsTraceRowEditButton1")).Arrive("EditBugsTracePage.aspx?BugsTrace=" + id);
                c.Type("Note1", "note " + tag).Choose("Status1", "Fixed").Click("SaveButton$_Button");
                Assert.Equal("note " + tag + "|Fixed", Scalar("buglog", "SELECT Note || '|' || Status FROM BugsTrace WHERE BugID = @p0", id));
            }
        }

        [Fact]
        public void DeleteBugs_SelectedAndOneRow()
        {
            string tag = Tag();
            long u = sites.NewUser(tag), a = sites.NewBug("dela " + tag, u), b = sites.NewBug("delb " + tag, u);
            using (var c = Chrome.Open(sites, "buglog/BugsTrace/ShowBugsTraceTablePage.aspx", SignIn))
            {
                // Ticking the row's selection box and pressing the list's delete button raises one
                // dialog. It removes only the ticked bug a, and b stays.
                c.BugList(u).Click(c.InRow("dela " + tag, "BugsTraceRecordRowSelection1")).Click("BugsTraceDeleteButton1");
                Assert.Single(c.Dialogs);
                Assert.Equal(0L, Scalar("buglog", "SELECT COUNT(*) FROM BugsTrace WHERE BugID = @p0", a));
                Assert.Equal(1L, Scalar("buglog", "SELECT COUNT(*) FROM BugsTrace WHERE BugID = @p0", b));
                // The row's own delete button raises a second dialog and removes b.
                c.Click(c.InRow("delb " + tag, "BugsTraceRowDeleteButton1"));
                Assert.Equal(2, c.Dialogs.Count);
                Assert.Equal(0L, Scalar("buglog", "SELECT COUNT(*) FROM BugsTrace WHERE BugID = @p0", b));
            }
        }

        [Fact]
        public void DeleteBug_OnOneAtATimePage()
        {
            string tag = Tag();
            long u = sites.NewUser(tag), id = sites.NewBug("del1 " + tag, u);
            using (var c = Chrome.Open(sites, "buglog/BugsTrace/SelectEditBugsTracePage.aspx", SignIn))
            {
                // On this page choosing the assignee is followed by the filter button, and delete
                // then acts on the record the page shows.
                c.Choose("AssignedToFilter1", u.ToString()).Click("BugsTraceFilterButton1$_Button").Click("BugsTraceDeleteButton1");
                Assert.Single(c.Dialogs);
                Assert.Equal(0L, Scalar("buglog", "SELECT COUNT(*) FROM BugsTrace WHERE BugID = @p0", id));
            }
        }

        [Fact]
        public void GridEdit_AddsEditsAndSavesAll()
        {
            string tag = Tag();
            long u = sites.NewUser(tag), id = sites.NewBug("grid " + tag, u);
            using (var c = Chrome.Open(sites, "buglog/BugsTrace/EditBugsTraceTablePage.aspx", SignIn))
            {
                // The add button puts a new row in the grid. EmptyRow names it by its empty
                // BugDescription1 box, and TypeIn and ChooseIn then fill boxes in that row only.
                c.Choose("AssignedToFilter1", u.ToString()).Click("BugsTraceAddButton1");
                string added = c.EmptyRow("BugDescription1");
                c.TypeIn(added, "Data2", Today).ChooseIn(added, "Priority1", "Low").ChooseIn(added, "Status1", "Open").ChooseIn(added, "AssignedTo1", "L" + tag)
                    .ChooseIn(added, "UserId2", "1").TypeIn(added, "BugDescription1", "gridnew " + tag).Type(c.InRow("grid " + tag, "Note1"), "gridnote " + tag)
                    .Click("BugsTraceSaveButton1");
                // One click on the save button writes both the new row and the note typed into the
                // existing row.
                Assert.Equal("Low|" + u, Scalar("buglog", "SELECT Priority || '|' || AssignedTo FROM BugsTrace WHERE BugDescription = @p0", "gridnew " + tag));
                Assert.Equal("gridnote " + tag, Scalar("buglog", "SELECT Note FROM BugsTrace WHERE BugID = @p0", id));
            }
        }

        [Fact]
        public void GridEdit_DeleteWaitsForSave()
        {
            string tag = Tag();
            long u = sites.NewUser(tag), id = sites.NewBug("griddel " + tag, u);
            using (var c = Chrome.Open(sites, "buglog/BugsTrace/EditBugsTraceTablePage.aspx", SignIn))
            {
                // Delete on this grid takes the row off the page after one dialog, but the
                // database row stays until save.
                c.Choose("AssignedToFilter1", u.ToString()).Click(c.InRow("griddel " + tag, "BugsTraceRecordRowSelection1")).Click("BugsTraceDeleteButton1");
                Assert.Single(c.Dialogs);
                Assert.DoesNotContain("griddel " + tag, c.Html);
                Assert.Equal(1L, Scalar("buglog", "SELECT COUNT(*) FROM BugsTrace WHERE BugID = @p0", id));
                // Only the save button carries the pending delete to the database.
                c.Click("BugsTraceSaveButton1");
                Assert.Equal(0L, Scalar("buglog", "SELECT COUNT(*) FROM BugsTrace WHERE BugID = @p0", id));
            }
        }

        [Fact]
        public void SelectEdit_FiltersAndSavesOneAtATime()
        {
            string tag = Tag();
            long u = sites.NewUser(tag), id = sites.NewBug("sel " + tag, u);
            using (var c = Chrome.Open(sites, "buglog/BugsTrace/SelectEditBugsTracePage.aspx", SignIn))
            {
                c.Choose("AssignedToFilter1", u.ToString()).Click("BugsTraceFilterButton1$_Button");
                Assert.Equal("sel " + tag, c.Value("BugDescription1"));
                c.Type("Note1", "selnote " + tag).Click("BugsTraceSaveButton1");
                Assert.Equal("selnote " + tag, Scalar("buglog", "SELECT Note FROM BugsTrace WHERE BugID = @p0", id));
            }
        }

        [Fact]
        public void SearchEdit_ShowsNothingUntilSearchedThenSaves()
        {
            string tag = Tag();
            long u = sites.NewUser(tag), id = sites.NewBug("srch " + tag, u);
            using (var c = Chrome.Open(sites, "buglog/BugsTrace/SearchEditBugsTracePage.aspx", SignIn))
            {
                // Before a search no record form is on the page, so the description box's id is
                // absent from the HTML.
                Assert.DoesNotContain("BugDescription1", c.Html);
                c.Choose("AssignedToFilter1", u.ToString()).Click("BugsTraceFilterButton1$_Button");
                Assert.Equal("srch " + tag, c.Value("BugDescription1"));
                c.Type("Note1", "srchnote " + tag).Click("BugsTraceSaveButton1");
                Assert.Equal("srchnote " + tag, Scalar("buglog", "SELECT Note FROM BugsTrace WHERE BugID = @p0", id));
            }
        }

        [Fact]
        public void Export_FilteredListToCsvAndExcel()
        {
            string tag = Tag();
            long u = sites.NewUser(tag);
            sites.NewBug("exp " + tag, u);
            // The CSV export is read as text. After Trim it holds a header line and the one bug of
            // this user, so two lines.
            var csv = sites.BugList(u).Click("BugsTraceExportButton1").Html.Trim().Split('\n');
            Assert.Equal(2, csv.Length);
            Assert.Contains("exp " + tag, csv[1]);
            Assert.Contains("L" + tag, csv[1]);
            // The Excel export is an XML spreadsheet, hence the Workbook element.
            var xls = sites.BugList(u).Click("BugsTraceExportExcelButton1").Html;
            Assert.Contains("<Workbook", xls);
            Assert.Contains("exp " + tag, xls);
        }

        [Fact]
        public void Report_PdfAndWord()
        {
            string tag = Tag();
            long u = sites.NewUser(tag);
            sites.NewBug("rep " + tag, u);
            // The PDF button answers with the document read as text, which starts with %PDF.
            var pdf = sites.BugList(u).Click("BugsTracePDFButton1").Html;
            Assert.StartsWith("%PDF", pdf);
            Assert.Contains("rep " + tag, pdf);
            // The Word button answers with WordReport's RTF, which starts with {\rtf and carries
            // the description as text.
            var doc = sites.BugList(u).Click("BugsTraceWordButton1").Html;
            Assert.StartsWith("{\\rtf", doc);
            Assert.Contains("rep " + tag, doc);
        }

        [Fact]
        public void Import_BugsFromCsv()
        {
            string tag = Tag();
            // The import button answers with script that opens the import page by a path relative
            // to the list's folder. The regex takes that path out of window.open('../...'), and
            // the page is opened under buglog/.
            var list = sites.Open("buglog/BugsTrace/ShowBugsTraceTablePage.aspx").Click("BugsTraceImportButton1");
            var page = sites.Open("buglog/" + Regex.Match(list.Html, "window.open\\('\\.\\./([^']*)'").Groups[1].Value);
            // One CSV row follows a header of the column titles. The bug is expected stored with
            // Low, Closed and UserId 1.
            page.PostWithFile("InputFile", "import.csv", Encoding.UTF8.GetBytes("Data,Priority,Status,Bug Description,User\r\n12/01/2026,Low,Closed,imp " + tag + ",1\r\n"), null, "ImportButton$_Button");
            Assert.Equal("Low|Closed|1", Scalar("buglog", "SELECT Priority || '|' || Status || '|' || UserId FROM BugsTrace WHERE BugDescription = @p0", "imp " + tag));
        }

        [Fact]
        public void WebReport_ListsBugs()
        {
            string tag = Tag();
            // The bug has no assignee, so NewBug posts --PLEASE_SELECT--. It is dated 01/01/2000
            // through NewBug's date argument.
            sites.NewBug("web " + tag, date: "01/01/2000");
            Assert.Contains("web " + tag, sites.Open("buglog/BugsTrace/BugsTraceWebReport.aspx").Text());
        }

        [Fact]
        public void LongField_ShownInPopupAndByExportFieldValue()
        {
            // The description is the tag plus 150 x's, and the list HTML must not hold it whole.
            string tag = Tag(), text = tag + new string('x', 150);
            long u = sites.NewUser(tag), id = sites.NewBug(text, u);
            var list = sites.BugList(u);
            Assert.DoesNotContain(text, list.Html);
            // The row carries a GetRecordFieldValue call with the table's type name and the record
            // id, escaped inside a script string.
            Assert.Contains("GetRecordFieldValue(\\\"buglog.Business.BugsTraceTable, App_Code\\\",\\\"" + id + "\\\"", list.Html);
            // The same arguments serve two page methods: GetRecordFieldValue returns the whole
            // text, and GetImage returns markup linking to Shared/ExportFieldValue.aspx.
            string args = "{\"tableName\":\"buglog.Business.BugsTraceTable, App_Code\",\"recordID\":\"" + id + "\",\"columnName\":\"BugDescription\",\"title\":\"T\",\"persist\":false,\"popupWindowHeight\":200,\"popupWindowWidth\":300,\"popupWindowScrollBar\":true}";
            Assert.Contains(text, sites.Open("buglog/BugsTrace/ShowBugsTraceTablePage.aspx").PageMethod("GetRecordFieldValue", args));
            // The link is cut at the first backslash or quote, because it sits in an escaped
            // string of the JSON answer.
            var img = Regex.Match(sites.Open("buglog/BugsTrace/ShowBugsTraceTablePage.aspx").PageMethod("GetImage", args), "\\.\\./(Shared/ExportFieldValue\\.aspx[^\\\\\"]*)").Groups[1].Value;
            // The linked page must answer OK and hold the whole text.
            var field = sites.Open("buglog/" + img);
            Assert.Equal(System.Net.HttpStatusCode.OK, field.Status);
            Assert.Contains(text, field.Html);
        }

        [Fact]
        public void AddUserPopup_SelectsNewUserAndKeepsTheForm()
        {
            string tag = Tag();
            using (var c = Chrome.Open(sites, "buglog/BugsTrace/AddBugsTracePage.aspx", SignIn))
            {
                c.Type("Data2", "11/03/2026").Choose("Priority1", "Low").Choose("Status1", "Open").Type("BugDescription1", "pop " + tag);
                // The add-record link beside the assignee list opens a pop-up with the add-user
                // form, and saving there closes it.
                using (var popup = c.Popup("AssignedTo1AddRecordLink"))
                    popup.Type("UserName1", tag).Type("Password", "pw").Type("FirstName", "F").Type("LastName", "L" + tag).Choose("Role", "Tester")
                        .Type("TesterEMail", tag + "@test").Click("SaveButton$_Button").Closed();
                // Back in the main window, the new user is among the assignee choices, shown as *
                // before its last name. The boxes filled before the pop-up still hold their
                // values.
                c.Settle();
                Assert.Contains("*L" + tag, c.Options("AssignedTo1"));
                Assert.Equal("pop " + tag + "|11/03/2026|Low", c.Value("BugDescription1") + "|" + c.Value("Data2") + "|" + c.Value("Priority1"));
                c.Click("SaveButton$_Button");
                // The saved bug's AssignedTo is the id of the user the pop-up made.
                Assert.Equal("2026-11-03|Low|" + Scalar("buglog", "SELECT UserId FROM Users WHERE UserName = @p0", tag), Scalar("buglog", "SELECT substr(Data, 1, 10) || '|' || Priority || '|' || AssignedTo FROM BugsTrace WHERE BugDescription = @p0", "pop " + tag));
            }
        }
    }
}
