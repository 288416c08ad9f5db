using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Tests.Jobs.Buglog.Buglog;

namespace Tests.Jobs.Buglog
{
    /// <summary>The bug jobs of issue 9, driven over HTTP as a user does them.</summary>
    [Collection("sites")]
    public class BugJobs
    {
        readonly Sites sites;
        public BugJobs(Sites sites) { this.sites = sites; }

        [Fact]
        public void List_SearchesByBugIdWithAutoComplete()
        {
            string tag = Tag();
            long id = sites.NewBug("search " + tag);
            var b = sites.Open("BugsTrace/ShowBugsTraceTablePage.aspx").Link("BugsTraceSearchButton$_Button", Set("BugsTraceSearchArea", id));
            Assert.Contains("search " + tag, b.Html);
            var count = Scalar("SELECT COUNT(*) FROM BugsTrace WHERE CAST(BugID AS TEXT) LIKE '%' || @p0 || '%'", id.ToString());
            Assert.Contains("BugsTraceTotalItems1\">" + count + "<", b.Html);
            Assert.Contains("\"" + id + "\"", sites.PageMethod("BugsTrace/ShowBugsTraceTablePage.aspx", "GetAutoCompletionList_BugsTraceSearchArea", "{\"prefixText\":\"" + id + "\",\"count\":10}"));
        }

        [Fact]
        public void List_FiltersByAssigneePriorityStatusRefreshesAndResets()
        {
            string tag = Tag();
            long u = sites.NewUser(tag);
            sites.NewBug("high " + tag, u, "High", "Open");
            sites.NewBug("low " + tag, u, "Low", "Fixed");
            var b = sites.BugList(u).Post(Set("PriorityFilter", "Low"), "PriorityFilter");
            Assert.Contains("low " + tag, b.Html);
            Assert.DoesNotContain("high " + tag, b.Html);
            b.Post(Set("StatusFilter", "Open"), "StatusFilter");
            Assert.DoesNotContain("low " + tag, b.Html);
            sites.NewBug("later " + tag, u, "Low", "Open");
            Assert.Contains("later " + tag, b.Click("BugsTraceRefreshButton1").Html);
            Assert.Equal("--ANY--", b.Click("BugsTraceResetButton1").Fields["PriorityFilter"]);
            Assert.Equal("--ANY--", b.Fields["AssignedToFilter1"]);
        }

        [Fact]
        public void List_SortsByHeaderAndPages()
        {
            string tag = Tag();
            long u = sites.NewUser(tag);
            sites.NewBug("first " + tag, u);
            sites.NewBug("second " + tag, u);
            var b = sites.BugList(u).Link("BugsTracePagination1$_PageSizeButton", Set("BugsTracePagination1$_PageSize", "1"));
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
            b.Click(b.Row("view " + tag) + "BugsTraceRowViewButton1");
            Assert.Contains("ShowBugsTracePage.aspx?BugsTrace=" + id, b.Url);
            Assert.Contains("view " + tag, b.Text());
            Assert.Contains("L" + tag, b.Text());
        }

        [Fact]
        public void AddBug_AndCopyOne()
        {
            string tag = Tag();
            long u = sites.NewUser(tag), id = sites.NewBug("add " + tag, u, "Critical", "Open");
            Assert.Equal("Critical|Open|1", Scalar("SELECT Priority || '|' || Status || '|' || UserId FROM BugsTrace WHERE BugID = @p0", id));
            var b = sites.BugList(u);
            Assert.Contains("AddBugsTracePage.aspx", sites.BugList(u).Click("BugsTraceNewButton1").Url);
            b.Click(b.Row("add " + tag) + "BugsTraceRowCopyButton1");
            Assert.Equal("add " + tag, b.Fields[b.Resolve("BugDescription1")]);
            b.Post(Set("BugDescription1", "copy " + tag), "SaveButton$_Button");
            Assert.Equal("Critical|" + u, Scalar("SELECT Priority || '|' || AssignedTo FROM BugsTrace WHERE BugDescription = @p0", "copy " + tag));
        }

        [Fact]
        public void EditBug_FromRow()
        {
            string tag = Tag();
            long u = sites.NewUser(tag), id = sites.NewBug("edit " + tag, u);
            var b = sites.BugList(u);
            b.Click(b.Row("edit " + tag) + "BugsTraceRowEditButton1");
            Assert.Contains("EditBugsTracePage.aspx?BugsTrace=" + id, b.Url);
            b.Post(Set("Note1", "note " + tag, "Status1", "Fixed"), "SaveButton$_Button");
            Assert.Equal("note " + tag + "|Fixed", Scalar("SELECT Note || '|' || Status FROM BugsTrace WHERE BugID = @p0", id));
        }

        [Fact]
        public void DeleteBugs_SelectedAndOneRow()
        {
            string tag = Tag();
            long u = sites.NewUser(tag), a = sites.NewBug("dela " + tag, u), c = sites.NewBug("delc " + tag, u);
            var b = sites.BugList(u);
            b.Click("BugsTraceDeleteButton1", Set(b.Row("dela " + tag) + "BugsTraceRecordRowSelection1", "on"));
            Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM BugsTrace WHERE BugID = @p0", a));
            Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM BugsTrace WHERE BugID = @p0", c));
            b.Click(b.Row("delc " + tag) + "BugsTraceRowDeleteButton1");
            Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM BugsTrace WHERE BugID = @p0", c));
        }

        [Fact]
        public void DeleteBug_OnOneAtATimePage()
        {
            string tag = Tag();
            long u = sites.NewUser(tag), id = sites.NewBug("del1 " + tag, u);
            var b = sites.Open("BugsTrace/SelectEditBugsTracePage.aspx", true).Link("BugsTraceFilterButton1$_Button", Set("AssignedToFilter1", u));
            Assert.Contains("confirm(", Regex.Match(b.Html, "<input type=\"image\" name=\"BugsTraceDeleteButton1\"[^>]*>").Value);
            b.Click("BugsTraceDeleteButton1");
            Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM BugsTrace WHERE BugID = @p0", id));
        }

        [Fact]
        public void GridEdit_AddsEditsAndSavesAll()
        {
            string tag = Tag();
            long u = sites.NewUser(tag), id = sites.NewBug("grid " + tag, u);
            var b = sites.Open("BugsTrace/EditBugsTraceTablePage.aspx", true).Post(Set("AssignedToFilter1", u), "AssignedToFilter1").Click("BugsTraceAddButton1");
            string added = b.Fields.Keys.First(k => k.EndsWith("$BugDescription1") && b.Fields[k] == "").Replace("BugDescription1", "");
            b.Click("BugsTraceSaveButton1", Set(added + "Data2", Today, added + "Priority1", "Low", added + "Status1", "Open", added + "AssignedTo1", u,
                added + "UserId2", 1, added + "BugDescription1", "gridnew " + tag, b.Row("grid " + tag) + "Note1", "gridnote " + tag));
            Assert.Equal("Low|" + u, Scalar("SELECT Priority || '|' || AssignedTo FROM BugsTrace WHERE BugDescription = @p0", "gridnew " + tag));
            Assert.Equal("gridnote " + tag, Scalar("SELECT Note FROM BugsTrace WHERE BugID = @p0", id));
        }

        [Fact]
        public void GridEdit_DeleteWaitsForSave()
        {
            string tag = Tag();
            long u = sites.NewUser(tag), id = sites.NewBug("griddel " + tag, u);
            var b = sites.Open("BugsTrace/EditBugsTraceTablePage.aspx", true).Post(Set("AssignedToFilter1", u), "AssignedToFilter1");
            b.Click("BugsTraceDeleteButton1", Set(b.Row("griddel " + tag) + "BugsTraceRecordRowSelection1", "on"));
            Assert.DoesNotContain("griddel " + tag, b.Html);
            Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM BugsTrace WHERE BugID = @p0", id));
            b.Click("BugsTraceSaveButton1");
            Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM BugsTrace WHERE BugID = @p0", id));
        }

        [Fact]
        public void SelectEdit_FiltersAndSavesOneAtATime()
        {
            string tag = Tag();
            long u = sites.NewUser(tag), id = sites.NewBug("sel " + tag, u);
            var b = sites.Open("BugsTrace/SelectEditBugsTracePage.aspx", true).Link("BugsTraceFilterButton1$_Button", Set("AssignedToFilter1", u));
            Assert.Equal("sel " + tag, b.Fields["BugDescription1"]);
            b.Click("BugsTraceSaveButton1", Set("Note1", "selnote " + tag));
            Assert.Equal("selnote " + tag, Scalar("SELECT Note FROM BugsTrace WHERE BugID = @p0", id));
        }

        [Fact]
        public void SearchEdit_ShowsNothingUntilSearchedThenSaves()
        {
            string tag = Tag();
            long u = sites.NewUser(tag), id = sites.NewBug("srch " + tag, u);
            var b = sites.Open("BugsTrace/SearchEditBugsTracePage.aspx", true);
            Assert.False(b.Fields.ContainsKey("BugDescription1"));
            b.Link("BugsTraceFilterButton1$_Button", Set("AssignedToFilter1", u));
            Assert.Equal("srch " + tag, b.Fields["BugDescription1"]);
            b.Click("BugsTraceSaveButton1", Set("Note1", "srchnote " + tag));
            Assert.Equal("srchnote " + tag, Scalar("SELECT Note FROM BugsTrace WHERE BugID = @p0", id));
        }

        [Fact]
        public void Export_FilteredListToCsvAndExcel()
        {
            string tag = Tag();
            long u = sites.NewUser(tag);
            sites.NewBug("exp " + tag, u);
            var csv = sites.BugList(u).Click("BugsTraceExportButton1").Html.Trim().Split('\n');
            Assert.Equal(2, csv.Length);
            Assert.Contains("exp " + tag, csv[1]);
            Assert.Contains("L" + tag, csv[1]);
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
            var pdf = sites.BugList(u).Click("BugsTracePDFButton1").Html;
            Assert.StartsWith("%PDF", pdf);
            Assert.Contains("rep " + tag, pdf);
            var doc = sites.BugList(u).Click("BugsTraceWordButton1").Html;
            Assert.StartsWith("{\\rtf", doc);
            Assert.Contains("rep " + tag, doc);
        }

        [Fact]
        public void Import_BugsFromCsv()
        {
            string tag = Tag();
            var list = sites.Open("BugsTrace/ShowBugsTraceTablePage.aspx").Click("BugsTraceImportButton1");
            var page = sites.NewBrowser().Get("buglog/" + Regex.Match(list.Html, "window.open\\('\\.\\./([^']*)'").Groups[1].Value);
            sites.Upload(page, "InputFile", "Data,Priority,Status,Bug Description,User\r\n12/01/2026,Low,Closed,imp " + tag + ",1\r\n", "ImportButton$_Button");
            Assert.Equal("Low|Closed|1", Scalar("SELECT Priority || '|' || Status || '|' || UserId FROM BugsTrace WHERE BugDescription = @p0", "imp " + tag));
        }

        [Fact]
        public void WebReport_ListsBugs()
        {
            string tag = Tag();
            sites.NewBug("web " + tag, date: "01/01/2000");
            Assert.Contains("web " + tag, sites.Open("BugsTrace/BugsTraceWebReport.aspx").Text());
        }

        [Fact]
        public void LongField_ShownInPopupAndByExportFieldValue()
        {
            string tag = Tag(), text = tag + new string('x', 150);
            long u = sites.NewUser(tag), id = sites.NewBug(text, u);
            var list = sites.BugList(u);
            Assert.DoesNotContain(text, list.Html);
            Assert.Contains("GetRecordFieldValue(\\\"buglog.Business.BugsTraceTable, App_Code\\\",\\\"" + id + "\\\"", list.Html);
            string args = "{\"tableName\":\"buglog.Business.BugsTraceTable, App_Code\",\"recordID\":\"" + id + "\",\"columnName\":\"BugDescription\",\"title\":\"T\",\"persist\":false,\"popupWindowHeight\":200,\"popupWindowWidth\":300,\"popupWindowScrollBar\":true}";
            Assert.Contains(text, sites.PageMethod("BugsTrace/ShowBugsTraceTablePage.aspx", "GetRecordFieldValue", args));
            var img = Regex.Match(sites.PageMethod("BugsTrace/ShowBugsTraceTablePage.aspx", "GetImage", args), "\\.\\./(Shared/ExportFieldValue\\.aspx[^\\\\\"]*)").Groups[1].Value;
            var field = sites.NewBrowser().Get("buglog/" + img);
            Assert.Equal(System.Net.HttpStatusCode.OK, field.Status);
            Assert.Contains(text, field.Html);
        }

        [Fact]
        public void AddUserPopup_FillsBugFormDropDown()
        {
            string tag = Tag();
            var bug = sites.Open("BugsTrace/AddBugsTracePage.aspx", true);
            var url = Regex.Match(bug.Html, "window.open\\(&#39;\\.\\./(Users/AddUsersPage\\.aspx\\?Target=[^&]*&amp;DFKA=LastName)").Groups[1].Value;
            var popup = sites.NewBrowser().Get("buglog/" + url.Replace("&amp;", "&"));
            popup.Post(Set("UserName1", tag, "Password", "pw", "FirstName", "F", "LastName", "L" + tag, "Role", "Tester", "TesterEMail", tag + "@test"), "SaveButton$_Button");
            var id = Scalar("SELECT UserId FROM Users WHERE UserName = @p0", tag);
            Assert.Contains("new Option('L" + tag + "', v, true, true)", popup.Html);
            Assert.Contains("var v = '" + id + "'", popup.Html);
            bug.Post(null, "ChildWindowPostBack");
            Assert.Contains("<option value=\"" + id + "\">L" + tag + "</option>", bug.Html);
        }
    }
}
