using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Tests.Jobs.Testing
{
    /// <summary>The steps the 003_testing job tests repeat: sign in, click, make a user or a bug, read the database.</summary>
    static class Site
    {
        /// <summary>A short unique value that sorts before all earlier ones (user drop-downs list only the first 100 names).</summary>
        public static string Tag()
        {
            long n = 604661759L - (long)(DateTime.UtcNow - new DateTime(2026, 1, 1)).TotalSeconds;
            string tag = "";
            for (int i = 0; i < 6; i++, n /= 36) tag = "0123456789abcdefghijklmnopqrstuvwxyz"[(int)(n % 36)] + tag;
            return tag + Guid.NewGuid().ToString("N").Substring(0, 4);
        }

        public static Dictionary<string, string> Set(params object[] pairs)
        {
            var set = new Dictionary<string, string>();
            for (int i = 0; i < pairs.Length; i += 2) set[(string)pairs[i]] = pairs[i + 1].ToString();
            return set;
        }

        /// <summary>A new browser on a testing page, signed in as <paramref name="user"/> (password = user name, as the seeded admin
        /// and the tests' users have; "" = not signed in).</summary>
        public static Browser Open(this Sites sites, string page, string user = "admin")
        {
            var b = sites.NewBrowser();
            if (user != "") b.SignIn(user, user);
            return b.Get("testing/" + page);
        }

        /// <summary>A new Chrome window signed in as admin by typing on the sign-in page, then on the testing page <paramref name="page"/>.</summary>
        public static Chrome InChrome(this Sites sites, string page)
        {
            var c = Chrome.Open(sites, "testing/Security/SignIn.aspx");
            c.Type("_UserName", "admin").Type("_Password", "admin").Click("OKButton$_Button");
            return c.Go("testing/" + page);
        }

        /// <summary>Types each value into its text box, or chooses it (by text or value) in its list.</summary>
        public static Chrome Fill(this Chrome c, IDictionary<string, string> set)
        {
            foreach (var kv in set)
            {
                var tag = Task.Run(() => c.Page.EvaluateFunctionAsync<string>("s => document.querySelector(s).tagName", Chrome.Selector(kv.Key))).Result;
                if (tag == "SELECT") c.Choose(kv.Key, kv.Value); else c.Type(kv.Key, kv.Value);
            }
            return c;
        }

        public static Browser SignIn(this Browser b, string user, string password, bool remember = false)
        {
            var set = Set("_UserName", user, "_Password", password);
            if (remember) set["_RememberUserName"] = "on";
            return b.Get("testing/Security/SignIn.aspx").Post(set, "OKButton$_Button");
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

        /// <summary>Clicks a link button (ThemeButtons are "X$_Button"), after setting the fields in <paramref name="set"/>.</summary>
        public static Browser Link(this Browser b, string id, IDictionary<string, string> set = null)
        {
            var target = Regex.Match(b.Html, "__doPostBack\\(&#39;((?:[^&]*\\$)?" + Regex.Escape(id) + ")&#39;").Groups[1].Value;
            return b.Post(set, target == "" ? id : target);
        }

        /// <summary>The page's text, without tags, scripts and drop-down lists (their options name every record).</summary>
        public static string Text(this Browser b)
        {
            var t = Regex.Replace(b.Html, "<script.*?</script>|<select.*?</select>|<[^>]+>", " ", RegexOptions.Singleline);
            return WebUtility.HtmlDecode(Regex.Replace(t, "\\s+", " "));
        }

        /// <summary>The alert the page raises (the code's error messages), or "".</summary>
        public static string Alert(this Browser b)
        {
            return Regex.Match(b.Html, "alert\\('((?:[^'\\\\]|\\\\.)*)'\\)").Groups[1].Value;
        }

        /// <summary>Adds a user on AddUsersPage (signed in as admin); returns its UserID.</summary>
        public static long NewUser(this Sites sites, string tag)
        {
            sites.Open("Users/AddUsersPage.aspx").Link("SaveButton$_Button", Set("UserName1", tag, "Password", tag, "FirstName", "F",
                "LastName", tag, "EmailAddress", tag + "@test", "Role", "Administrator"));
            return (long)Scalar("SELECT UserID FROM Users WHERE UserName = @p0", tag);
        }

        /// <summary>Adds a bug on AddBugsSummaryPage (signed in as admin); returns its BugId.</summary>
        public static long NewBug(this Sites sites, string description, int priority = 1, int status = 1)
        {
            sites.Open("BugsSummary/AddBugsSummaryPage.aspx").Link("SaveButton$_Button",
                Set("PriorityID", priority, "StatusID", status, "Description", description));
            return (long)Scalar("SELECT BugId FROM BugsSummary WHERE Description = @p0", description);
        }

        /// <summary>The first value of a query on the site's database (opened read-only), parameters @p0, @p1, …</summary>
        public static object Scalar(string sql, params object[] args)
        {
            return Sites.Scalar("003_testing", "testing", sql, args);
        }

        /// <summary>Posts the page's form with its image button <paramref name="id"/> and returns the raw response (a download).</summary>
        public static HttpResponseMessage Download(this Browser b, string id)
        {
            var name = Regex.Match(b.Html, "<input type=\"image\" name=\"((?:[^\"]*\\$)?" + Regex.Escape(id) + ")\"").Groups[1].Value;
            var fields = new Dictionary<string, string>(b.Fields);
            fields["__EVENTTARGET"] = "";
            fields[name + ".x"] = fields[name + ".y"] = "1";
            var body = string.Join("&", fields.Select(kv => WebUtility.UrlEncode(kv.Key) + "=" + WebUtility.UrlEncode(kv.Value)));
            return b.Client.PostAsync(b.Url, new StringContent(body, Encoding.UTF8, "application/x-www-form-urlencoded")).Result;
        }

        /// <summary>Posts the page's form changed by <paramref name="set"/>, with <paramref name="file"/> in <paramref name="fileField"/>
        /// and the link button <paramref name="target"/>; returns the response body.</summary>
        public static string Upload(this Browser b, IDictionary<string, string> set, string fileField, byte[] file, string target)
        {
            return b.PostWithFile(fileField, "upload", file, set, target).Html;
        }

        /// <summary>GETs <paramref name="url"/> (relative to the page) with the browser's cookies; returns the bytes.</summary>
        public static byte[] Bytes(this Browser b, string url)
        {
            return b.Client.GetAsync(new Uri(new Uri(b.Url), WebUtility.HtmlDecode(url))).Result.Content.ReadAsByteArrayAsync().Result;
        }

        /// <summary>Calls a web method of the browser's current page as the page's script does (JSON POST); returns the response body.</summary>
        public static string PageMethod(this Browser b, string method, string json)
        {
            var url = new Uri(b.Url).GetLeftPart(UriPartial.Path) + "/" + method;
            return b.Client.PostAsync(url, new StringContent(json, Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result;
        }

    }
}
