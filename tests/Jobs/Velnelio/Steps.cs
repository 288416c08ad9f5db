using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests.Jobs.Velnelio
{
    /// <summary>The steps the velnelio job tests repeat: open a page, fill and post its form, make a record through
    /// the site's own pages, read the site's database (read-only).</summary>
    public static class Steps
    {
        public const string Save = "SaveButton$_Button";
        static readonly Dictionary<string, string> Made = new Dictionary<string, string>();

        public static string Uid(string prefix) { return prefix + Guid.NewGuid().ToString("N").Substring(0, 8); }

        public static Browser Open(this Sites sites, string page) { return sites.NewBrowser().Get("velnelio/" + page); }

        /// <summary>Posts the form back with the given "id", "value" pairs set and the link/image button target.</summary>
        public static Browser Click(this Browser b, string target, params string[] pairs)
        {
            var set = new Dictionary<string, string>();
            for (int i = 0; i < pairs.Length; i += 2) set[pairs[i]] = pairs[i + 1];
            return b.Post(set, target);
        }

        /// <summary>Opens a page with a search box, searches for text.</summary>
        public static Browser Search(this Sites sites, string page, string table, string text)
        {
            return sites.Open(page).Click(table + "SearchButton$_Button", table + "SearchArea", text);
        }

        /// <summary>Goes to the last page of the page's list when it has a pager (new records are listed last).</summary>
        public static Browser LastPage(this Browser b)
        {
            var last = Regex.Match(b.Html, "name=\"(\\w*Pagination\\$_LastPage)\"(?![^>]*aspNetDisabled)");
            return last.Success ? b.Click(last.Groups[1].Value) : b;
        }

        /// <summary>The page's text as the user reads it (tags and scripts dropped).</summary>
        public static string Text(this Browser b)
        {
            string html = Regex.Replace(b.Html, "<(script|style)[^>]*>.*?</\\1>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            return Regex.Replace(Regex.Replace(html, "<[^>]+>", " "), "\\s+", " ");
        }

        /// <summary>Follows the URL the page opens in a popup (window.open) whose URL contains part.</summary>
        public static Browser FollowPopup(this Browser b, string part)
        {
            var m = Regex.Match(System.Net.WebUtility.HtmlDecode(b.Html), "window\\.open\\('([^']*" + Regex.Escape(part) + "[^']*)'");
            Assert.True(m.Success, "no popup to " + part + " on " + b.Url);
            return b.Get(new Uri(new Uri(b.Url), m.Groups[1].Value).ToString());
        }

        /// <summary>First column of the first row, as text (null when no row).</summary>
        public static string Db(string sql, params object[] args)
        {
            object v = Sites.Scalar("002_velnelio", "velnelio", sql, args);
            if (v == null || v is DBNull) return null;
            if (v is DateTime) return ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss");
            return v is byte[] ? Convert.ToBase64String((byte[])v) : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>Fills an add/edit form, saves it and returns the page it lands on.</summary>
        public static Browser SaveForm(this Sites sites, string page, params string[] pairs)
        {
            return sites.Open(page).Click(Save, pairs);
        }

        /// <summary>Id (or main text) of one record of the table, made once per run through its add page, for the
        /// forms that need one.</summary>
        public static string Lookup(Sites sites, string table, bool name = false)
        {
            lock (Made)
            {
                if (!Made.ContainsKey(table))
                {
                    string tag = Uid(table.Substring(0, 2));
                    Made[table] = Add(sites, table, tag);
                    Made[table + "Name"] = tag;
                }
                return Made[name ? table + "Name" : table];
            }
        }

        static string Need(string sql, string value)
        {
            string id = Db(sql, value);
            Assert.True(id != null, "could not add '" + value + "' through its add page (" + sql + ")");
            return id;
        }

        /// <summary>Key column of each table.</summary>
        public static string Pk(string table)
        {
            switch (table)
            {
                case "Task": return "TaskID";
                case "TestCases": return "TestCaseID";
                case "TestResults": return "TestResultID";
                case "Users": return "UserID";
                case "PriorityLevel": return "PriorityID";
                case "Status": return "StatusID";
                case "Roles": return "RoleID";
                default: return "BugId";
            }
        }

        /// <summary>A column of a record, as text.</summary>
        public static string Col(string table, string column, string id)
        {
            return Db("select [" + column + "] from [" + table + "] where " + Pk(table) + "=@p0", id);
        }

        /// <summary>Adds a record whose main text is tag through the table's add page; returns its id.</summary>
        public static string Add(Sites sites, string table, string tag)
        {
            switch (table)
            {
                case "Task":
                    sites.SaveForm("Task/AddTaskPage.aspx", "StartedDate", "01/02/2026", "TaskDscription", tag, "UserId1", "1");
                    return Need("select TaskID from Task where TaskDscription=@p0", tag);
                case "TestCases":
                    sites.SaveForm("TestCases/AddTestCasesPage.aspx", "taskID", Lookup(sites, "Task"), "TestCaseName", tag, "TestResult", Lookup(sites, "TestResults"), "UserId1", "1");
                    return Need("select TestCaseID from TestCases where TestCaseName=@p0", tag);
                case "TestResults":
                    sites.SaveForm("TestResults/AddTestResultsPage.aspx", "TestResult", tag);
                    return Need("select TestResultID from TestResults where TestResult=@p0", tag);
                case "Users":
                    return AddUser(sites, tag);
                case "PriorityLevel":
                    sites.SaveForm("PriorityLevel/AddPriorityLevelPage.aspx", "PriorityLevel", tag);
                    return Need("select PriorityID from PriorityLevel where PriorityLevel=@p0", tag);
                case "Status":
                    sites.SaveForm("Status/AddStatusPage.aspx", "Status", tag);
                    return Need("select StatusID from Status where Status=@p0", tag);
                default:
                    return AddBug(sites, tag);
            }
        }

        /// <summary>Adds a user through AddUsersPage; returns its id.</summary>
        public static string AddUser(Sites sites, string name)
        {
            sites.SaveForm("Users/AddUsersPage.aspx", "RegistrationDate", "02/03/2026", "UserName1", name, "Password", "pw",
                "FirstName", "F" + name, "LastName", "L" + name, "EmailAddress", name + "@x.org", "Role", "Admin");
            return Need("select UserID from Users where UserName=@p0", name);
        }

        /// <summary>The fields of a complete bug form, with the given description, user and date.</summary>
        public static string[] BugForm(Sites sites, string description, string user = "1", string date = "03/04/2026")
        {
            return new[] { "Date1", date, "UserId1", user, "PriorityID", Lookup(sites, "PriorityLevel"), "StatusID", Lookup(sites, "Status"), "Assigned", "1",
                "FixedBy", "1", "TaskID", Lookup(sites, "Task"), "TestCaseID", Lookup(sites, "TestCases"), "Description", description };
        }

        /// <summary>Adds a bug through AddBugsSummaryPage; returns its id.</summary>
        public static string AddBug(Sites sites, string description, string user = "1")
        {
            sites.SaveForm("BugsSummary/AddBugsSummaryPage.aspx", BugForm(sites, description, user));
            return Need("select BugId from BugsSummary where Description=@p0", description);
        }

        /// <summary>Calls a page's web method as the page's script does (JSON in, JSON out).</summary>
        public static string PageMethod(Sites sites, string page, string method, string json)
        {
            return sites.PageMethod("velnelio/" + page + "/" + method, json);
        }

        /// <summary>A new user's Chromium window on a velnelio page.</summary>
        public static Chrome InChrome(this Sites sites, string page) { return Chrome.Open(sites, "velnelio/" + page); }

        /// <summary>Types text into the list's search box and clicks Search.</summary>
        public static Chrome Search(this Chrome c, string table, string text)
        {
            return c.Type(table + "SearchArea", text).Click(table + "SearchButton$_Button");
        }

        /// <summary>The client id of the first control whose name ends with "$" + id: Mono gives the controls of a
        /// list's rows ids ending in "_0" as well, which <see cref="Chrome.Selector"/> does not match.</summary>
        public static string Row(this Chrome c, string id)
        {
            return c.Page.EvaluateFunctionAsync<string>("n => { const e = document.querySelector(\"[name$='$\" + n + \"']\"); return e ? e.id : n; }", id).GetAwaiter().GetResult();
        }

        /// <summary>Clicks Save in an "Add" popup and waits until the popup has closed itself (its script posts the
        /// opener back first); closing it from here while it closes itself can hang the browser connection.</summary>
        public static void SaveAndClose(this Chrome popup)
        {
            popup.Click(Save);
            var until = DateTime.UtcNow.AddSeconds(60);
            while (!popup.Page.IsClosed && DateTime.UtcNow < until) System.Threading.Thread.Sleep(100);
            Assert.True(popup.Page.IsClosed, "the popup did not close: " + string.Join(" | ", popup.Dialogs));
        }

        /// <summary>Marks the page loaded now; <see cref="Reloaded"/> then tells whether another page (a post) replaced it.</summary>
        public static Chrome Mark(this Chrome c)
        {
            c.Page.EvaluateExpressionAsync("window.unposted = true").GetAwaiter().GetResult();
            return c;
        }

        public static bool Reloaded(this Chrome c)
        {
            return !c.Page.EvaluateExpressionAsync<bool>("window.unposted === true").GetAwaiter().GetResult();
        }

        /// <summary>Chooses a file for a file input, as a user does in the file dialog.</summary>
        public static Chrome Attach(this Chrome c, string id, string path)
        {
            c.Page.QuerySelectorAsync(Chrome.Selector(id)).GetAwaiter().GetResult().UploadFileAsync(path).GetAwaiter().GetResult();
            return c;
        }

        /// <summary>Posts the form as multipart/form-data with a file, as a browser does for a file input.</summary>
        public static Browser PostFile(this Browser b, string target, string fileField, string fileName, byte[] data, params string[] pairs)
        {
            var set = new Dictionary<string, string>();
            for (int i = 0; i < pairs.Length; i += 2) set[pairs[i]] = pairs[i + 1];
            return b.PostWithFile(fileField, fileName, data, set, target);
        }
    }
}
