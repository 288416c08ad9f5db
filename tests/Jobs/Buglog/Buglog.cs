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

        /// <summary>The bug list in the window, filtered (chosen in its Assigned To filter) to the bugs assigned to <paramref name="userId"/>.</summary>
        public static Chrome BugList(this Chrome c, long userId)
        {
            return c.Go("buglog/BugsTrace/ShowBugsTraceTablePage.aspx").Choose("AssignedToFilter1", userId.ToString()).Done();
        }

        /// <summary>The users the window's Users page shows after a search for <paramref name="search"/> (typed into its search box).</summary>
        public static Chrome UserList(this Chrome c, string search)
        {
            return c.Type("UsersSearchArea", search).Click("UsersSearchButton$_Button").Done();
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

        /// <summary>A user's Chromium window on a buglog page; first signed in as the seeded admin (typed into the sign-in page) when asked.</summary>
        public static Chrome Browse(this Sites sites, string page, bool signIn = false)
        {
            var c = Chrome.Open(sites, null);
            if (signIn) c.Go("buglog/Security/SignIn.aspx").Type("UserName", "admin").Type("Password", "admin").Click("SignInButton$_Button");
            return c.Go("buglog/" + page);
        }

        static T Eval<T>(Chrome c, string function, params object[] args)
        {
            return System.Threading.Tasks.Task.Run(() => c.Page.EvaluateFunctionAsync<T>(function, args)).GetAwaiter().GetResult();
        }

        /// <summary>The client id of the control <paramref name="id"/> in the table row that shows <paramref name="text"/> (as text or in a box).
        /// Controls in a repeated row are found by name: their client ids end with the row's index.</summary>
        public static string InRow(this Chrome c, string text, string id)
        {
            var found = Eval<string>(c, "(t, s) => { for (const tr of document.querySelectorAll('tr')) { if (tr.querySelector('tr')) continue;"
                + " if (!tr.innerText.includes(t) && !Array.from(tr.querySelectorAll('input')).some(i => i.value == t)) continue;"
                + " const e = tr.querySelector(s); if (e) return e.id; } return null; }", text, Chrome.Selector(id) + ",[name$='$" + id + "']");
            if (found == null) throw new Exception("no row shows " + text + " with " + id);
            return found;
        }

        /// <summary>The name prefix ("...Repeater$ctlNN$") of the first row whose box <paramref name="box"/> is empty (a row just added to a grid).</summary>
        public static string EmptyRow(this Chrome c, string box)
        {
            var name = Eval<string>(c, "s => { const e = Array.from(document.querySelectorAll(s)).find(x => x.value == ''); return e ? e.name : null; }", "[name$='$" + box + "']");
            if (name == null) throw new Exception("no empty " + box);
            return name.Substring(0, name.Length - box.Length);
        }

        /// <summary>Types into the box <paramref name="id"/> of the row named <paramref name="row"/> (see <see cref="EmptyRow"/>).</summary>
        public static Chrome TypeIn(this Chrome c, string row, string id, string text) { return c.Type(Cell(c, row, id), text); }

        /// <summary>Chooses in the drop-down <paramref name="id"/> of the row named <paramref name="row"/>.</summary>
        public static Chrome ChooseIn(this Chrome c, string row, string id, string option) { return c.Choose(Cell(c, row, id), option); }

        static string Cell(Chrome c, string row, string id) { return Eval<string>(c, "n => document.getElementsByName(n)[0].id", row + id); }

        /// <summary>Marks the page shown now; <see cref="Posted"/> then tells whether the browser has loaded another page since.</summary>
        public static Chrome Mark(this Chrome c) { Eval<bool>(c, "() => window.unposted = true"); return c; }

        public static bool Posted(this Chrome c) { return !Eval<bool>(c, "() => window.unposted === true"); }

        /// <summary>Waits until the window shows a page whose address holds <paramref name="url"/> (a click that redirects).</summary>
        public static Chrome Arrive(this Chrome c, string url)
        {
            System.Threading.Tasks.Task.Run(() => c.Page.WaitForFunctionAsync("u => location.href.includes(u) && document.readyState == 'complete'", new PuppeteerSharp.WaitForFunctionOptions(), url)).GetAwaiter().GetResult();
            return c;
        }

        /// <summary>Waits until a popup has closed itself (its Dispose would otherwise race the closing).</summary>
        public static Chrome Closed(this Chrome popup)
        {
            System.Threading.SpinWait.SpinUntil(() => popup.Page.IsClosed, 30000);
            return popup;
        }

        /// <summary>Waits until the page's partial post-back (a control inside an update panel posts only that panel) has come back.</summary>
        public static Chrome Done(this Chrome c)
        {
            System.Threading.Tasks.Task.Run(() => c.Page.WaitForFunctionAsync("() => !(window.Sys && Sys.WebForms && Sys.WebForms.PageRequestManager.getInstance().get_isInAsyncPostBack())")).GetAwaiter().GetResult();
            return c;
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
