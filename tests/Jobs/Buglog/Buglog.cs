using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;

namespace Tests.Jobs.Buglog
{
    /// <summary>The steps the buglog job tests repeat: sign in, click, find a row, make a user or a bug, read the database.</summary>
    static class Buglog
    {
        public static string Tag() { return "t" + Guid.NewGuid().ToString("N").Substring(0, 8); }

        public static string Today { get { return DateTime.Today.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture); } }

        public static Dictionary<string, string> Set(params object[] pairs)
        {
            var set = new Dictionary<string, string>();
            for (int i = 0; i < pairs.Length; i += 2) set[(string)pairs[i]] = pairs[i + 1].ToString();
            return set;
        }

        /// <summary>The bug list (signed in as admin) filtered to the bugs assigned to <paramref name="userId"/>.</summary>
        public static Browser BugList(this Sites sites, long userId)
        {
            return sites.Open("BugsTrace/ShowBugsTraceTablePage.aspx", true).Post(Set("AssignedToFilter1", userId), "AssignedToFilter1");
        }

        /// <summary>A new browser on a buglog page, signed in as the seeded admin when asked.</summary>
        public static Browser Open(this Sites sites, string page, bool signIn = false)
        {
            var b = sites.NewBrowser();
            if (signIn) b.SignIn("admin", "admin");
            return b.Get("buglog/" + page);
        }

        public static Browser SignIn(this Browser b, string user, string password, bool remember = false)
        {
            b.Get("buglog/Security/SignIn.aspx");
            var set = Set("UserName", user, "Password", password);
            if (remember) set["RememberUserName"] = "on";
            return b.Post(set, "SignInButton$_Button");
        }

        /// <summary>Clicks an image button (its name ends with <paramref name="id"/>), after setting the fields in <paramref name="set"/>.</summary>
        public static Browser Click(this Browser b, string id, IDictionary<string, string> set = null)
        {
            var name = Regex.Match(b.Html, "<input type=\"image\" name=\"((?:[^\"]*\\$)?" + Regex.Escape(id) + ")\"").Groups[1].Value;
            var all = set == null ? new Dictionary<string, string>() : new Dictionary<string, string>(set);
            all[name + ".x"] = "1";
            all[name + ".y"] = "1";
            return b.Post(all);
        }

        /// <summary>Clicks a link button (ThemeButtons are link buttons "X$_Button"), after setting the fields in <paramref name="set"/>.</summary>
        public static Browser Link(this Browser b, string id, IDictionary<string, string> set = null)
        {
            var target = Regex.Match(b.Html, "__doPostBack\\(&#39;((?:[^&]*\\$)?" + Regex.Escape(id) + ")&#39;").Groups[1].Value;
            return b.Post(set, target == "" ? id : target);
        }

        /// <summary>The naming-container prefix ("...Repeater$ctlNN$") of the table row that shows <paramref name="text"/>.</summary>
        public static string Row(this Browser b, string text)
        {
            for (int i = b.Html.IndexOf(text); i >= 0; i = b.Html.IndexOf(text, i + 1))
            {
                int start = b.Html.LastIndexOf("<tr", i), end = b.Html.IndexOf("</tr>", i);
                if (start < 0 || end < 0) continue;
                var m = Regex.Match(b.Html.Substring(start, end - start), "name=\"([^\"]*\\$ctl\\d+\\$)");
                if (m.Success) return m.Groups[1].Value;
            }
            throw new Exception("no row shows " + text);
        }

        /// <summary>The page's text, without tags and scripts.</summary>
        public static string Text(this Browser b)
        {
            var t = Regex.Replace(b.Html, "<script.*?</script>|<[^>]+>", " ", RegexOptions.Singleline);
            return WebUtility.HtmlDecode(Regex.Replace(t, "\\s+", " "));
        }

        /// <summary>Adds a user on AddUsersPage; returns its UserId.</summary>
        public static long NewUser(this Sites sites, string userName)
        {
            sites.Open("Users/AddUsersPage.aspx").Post(Set("UserName1", userName, "Password", "pw" + userName, "FirstName", "F" + userName,
                "LastName", "L" + userName, "Role", "Tester", "TesterEMail", userName + "@test"), "SaveButton$_Button");
            return (long)Scalar("SELECT UserId FROM Users WHERE UserName = @p0", userName);
        }

        /// <summary>Adds a bug on AddBugsTracePage (signed in as admin); returns its BugID.</summary>
        public static long NewBug(this Sites sites, string description, object assignedTo = null, string priority = "High", string status = "Open", string date = null)
        {
            var b = sites.Open("BugsTrace/AddBugsTracePage.aspx", true);
            b.Post(Set("Priority1", priority, "Status1", status, "AssignedTo1", assignedTo ?? "--PLEASE_SELECT--",
                "BugDescription1", description, "Data2", date ?? b.Fields["Data2"]), "SaveButton$_Button");
            return (long)Scalar("SELECT BugID FROM BugsTrace WHERE BugDescription = @p0", description);
        }

        /// <summary>The first value of a query on the site's database (opened read-only), parameters @p0, @p1, …</summary>
        public static object Scalar(string sql, params object[] args)
        {
            return Sites.Scalar("001_buglog", "buglog", sql, args);
        }

        /// <summary>Calls a page's web method as the page's script does (JSON POST); returns the response body.</summary>
        public static string PageMethod(this Sites sites, string page, string method, string json)
        {
            return sites.PageMethod("buglog/" + page + "/" + method, json);
        }

        /// <summary>Posts the page's form with a file in <paramref name="fileField"/> and the link button <paramref name="target"/>; returns the response body.</summary>
        public static string Upload(this Sites sites, Browser b, string fileField, string content, string target)
        {
            return b.PostWithFile(fileField, "import.csv", Encoding.UTF8.GetBytes(content), null, target).Html;
        }
    }
}
