using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;
using static Tests.Jobs.Sites;

namespace Tests.Jobs.Velnelio
{
    /// <summary>Velnelio's own: its Save button, its pages (a form saved, a list's last page, an
    /// import popup) and its records (made through the site's own add pages, read back from its database).</summary>
    public static class Steps
    {
        public const string Save = "SaveButton$_Button";
        static readonly Dictionary<string, string> Made = new Dictionary<string, string>();

        /// <summary>Goes to the last page of the page's list when it has a pager (new records are listed last).</summary>
        public static Browser LastPage(this Browser b)
        {
            var last = Regex.Match(b.Html, "name=\"(\\w*Pagination\\$_LastPage)\"(?![^>]*aspNetDisabled)");
            return last.Success ? b.Click(last.Groups[1].Value) : b;
        }

        /// <summary>Follows the URL the page opens in a popup (window.open) whose URL contains part.</summary>
        public static Browser FollowPopup(this Browser b, string part)
        {
            var m = Regex.Match(System.Net.WebUtility.HtmlDecode(b.Html), "window\\.open\\('([^']*" + Regex.Escape(part) + "[^']*)'");
            Assert.True(m.Success, "no popup to " + part + " on " + b.Url);
            return b.Get(new Uri(new Uri(b.Url), m.Groups[1].Value).ToString());
        }

        /// <summary>Fills an add/edit form, saves it and returns the page it lands on.</summary>
        public static Browser SaveForm(this Sites sites, string page, IDictionary<string, string> set)
        {
            return sites.Open("velnelio/" + page).Link(Save, set);
        }

        /// <summary>Id (or main text) of one record of the table, made once per run through its add page, for the
        /// forms that need one.</summary>
        public static string Lookup(Sites sites, string table, bool name = false)
        {
            lock (Made)
            {
                if (!Made.ContainsKey(table))
                {
                    string tag = Tag(table.Substring(0, 2));
                    Made[table] = Add(sites, table, tag);
                    Made[table + "Name"] = tag;
                }
                return Made[name ? table + "Name" : table];
            }
        }

        static string Need(string sql, string value)
        {
            object id = Scalar("velnelio", sql, value);
            Assert.True(id != null, "could not add '" + value + "' through its add page (" + sql + ")");
            return id.ToString();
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

        /// <summary>A column of a record, as text ("" when none).</summary>
        public static string Col(string table, string column, string id)
        {
            return Convert.ToString(Scalar("velnelio", "select [" + column + "] from [" + table + "] where " + Pk(table) + "=@p0", id), CultureInfo.InvariantCulture);
        }

        /// <summary>Adds a record whose main text is tag through the table's add page; returns its id.</summary>
        public static string Add(Sites sites, string table, string tag)
        {
            switch (table)
            {
                case "Task":
                    sites.SaveForm("Task/AddTaskPage.aspx", Set("StartedDate", "01/02/2026", "TaskDscription", tag, "UserId1", "1"));
                    return Need("select TaskID from Task where TaskDscription=@p0", tag);
                case "TestCases":
                    sites.SaveForm("TestCases/AddTestCasesPage.aspx", Set("taskID", Lookup(sites, "Task"), "TestCaseName", tag, "TestResult", Lookup(sites, "TestResults"), "UserId1", "1"));
                    return Need("select TestCaseID from TestCases where TestCaseName=@p0", tag);
                case "TestResults":
                    sites.SaveForm("TestResults/AddTestResultsPage.aspx", Set("TestResult", tag));
                    return Need("select TestResultID from TestResults where TestResult=@p0", tag);
                case "Users":
                    return AddUser(sites, tag);
                case "PriorityLevel":
                    sites.SaveForm("PriorityLevel/AddPriorityLevelPage.aspx", Set("PriorityLevel", tag));
                    return Need("select PriorityID from PriorityLevel where PriorityLevel=@p0", tag);
                case "Status":
                    sites.SaveForm("Status/AddStatusPage.aspx", Set("Status", tag));
                    return Need("select StatusID from Status where Status=@p0", tag);
                default:
                    return AddBug(sites, tag);
            }
        }

        /// <summary>Adds a user through AddUsersPage; returns its id.</summary>
        public static string AddUser(Sites sites, string name)
        {
            sites.SaveForm("Users/AddUsersPage.aspx", Set("RegistrationDate", "02/03/2026", "UserName1", name, "Password", "pw",
                "FirstName", "F" + name, "LastName", "L" + name, "EmailAddress", name + "@x.org", "Role", "Admin"));
            return Need("select UserID from Users where UserName=@p0", name);
        }

        /// <summary>The fields of a complete bug form, with the given description, user and date.</summary>
        public static Dictionary<string, string> BugForm(Sites sites, string description, string user = "1", string date = "03/04/2026")
        {
            return Set("Date1", date, "UserId1", user, "PriorityID", Lookup(sites, "PriorityLevel"), "StatusID", Lookup(sites, "Status"), "Assigned", "1",
                "FixedBy", "1", "TaskID", Lookup(sites, "Task"), "TestCaseID", Lookup(sites, "TestCases"), "Description", description);
        }

        /// <summary>Adds a bug through AddBugsSummaryPage; returns its id.</summary>
        public static string AddBug(Sites sites, string description, string user = "1")
        {
            sites.SaveForm("BugsSummary/AddBugsSummaryPage.aspx", BugForm(sites, description, user));
            return Need("select BugId from BugsSummary where Description=@p0", description);
        }
    }
}
