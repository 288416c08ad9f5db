using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Tests.Jobs
{
    /// <summary>
    /// Starts the three sites with the README's own start command on a free port, once for all job tests,
    /// and stops them (SIGTERM, so the start script stops what it started) when the tests end.
    /// </summary>
    public sealed class Sites : IDisposable
    {
        public static readonly string Root = FindRoot();
        public readonly string BaseUrl;
        readonly Process _start;

        public Sites()
        {
            int port = FreePort();
            BaseUrl = "http://127.0.0.1:" + port + "/";
            var info = new ProcessStartInfo("bash", "start") { WorkingDirectory = Root, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            info.EnvironmentVariables["PORT"] = port.ToString();
            info.EnvironmentVariables["FCGI_PORT"] = FreePort().ToString();
            _start = Process.Start(info);
            _start.OutputDataReceived += (s, e) => { };
            _start.ErrorDataReceived += (s, e) => { };
            _start.BeginOutputReadLine();
            _start.BeginErrorReadLine();
            var deadline = DateTime.UtcNow.AddMinutes(4);
            using (var probe = new HttpClient { Timeout = TimeSpan.FromSeconds(60) })
            {
                while (true)
                {
                    if (_start.HasExited) throw new InvalidOperationException("./start ended with " + _start.ExitCode);
                    try
                    {
                        // nginx answers 502 until Mono's FastCGI server is up: wait for a page of each site.
                        if (new[] { "buglog/", "velnelio/", "testing/" }.All(site => { using (var r = probe.GetAsync(BaseUrl + site).Result) return r.StatusCode != HttpStatusCode.BadGateway; })) break;
                        Thread.Sleep(1000);
                    }
                    catch (Exception) when (DateTime.UtcNow < deadline) { Thread.Sleep(1000); }
                }
            }
        }

        public Browser NewBrowser() { return new Browser(BaseUrl); }

        /// <summary>A new user's browser on <paramref name="url"/> (e.g. "buglog/Users/AddUsersPage.aspx"), first signed in on
        /// <paramref name="signIn"/> as <paramref name="user"/> (password the same, as the seeded admin has) when given.</summary>
        public Browser Open(string url, SignInForm signIn = null, string user = "admin")
        {
            var b = NewBrowser();
            if (signIn != null) b.SignIn(signIn, user, user);
            return b.Get(url);
        }

        /// <summary>A short unique value after <paramref name="prefix"/>, sorting before all earlier ones (user drop-downs list only the first 100 names).</summary>
        public static string Tag(string prefix = "")
        {
            long n = 604661759L - (long)(DateTime.UtcNow - new DateTime(2026, 1, 1)).TotalSeconds;
            string tag = "";
            for (int i = 0; i < 6; i++, n /= 36) tag = "0123456789abcdefghijklmnopqrstuvwxyz"[(int)(n % 36)] + tag;
            return prefix + tag + Guid.NewGuid().ToString("N").Substring(0, 4);
        }

        /// <summary>A form's fields to set: "id", value, "id", value, ….</summary>
        public static Dictionary<string, string> Set(params object[] pairs)
        {
            var set = new Dictionary<string, string>();
            for (int i = 0; i < pairs.Length; i += 2) set[(string)pairs[i]] = pairs[i + 1].ToString();
            return set;
        }

        /// <summary>The first value of a query on a site's database ("buglog", "velnelio", "testing"), opened read-only; parameters @p0, @p1, ….</summary>
        public static object Scalar(string site, string sql, params object[] args)
        {
            var db = Path.Combine(Directory.GetDirectories(Root, "*_" + site)[0], "site", "App_Data", site + ".db");
            using (var c = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + db + ";Read Only=True"))
            using (var cmd = c.CreateCommand())
            {
                c.Open();
                cmd.CommandText = sql;
                for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i]);
                return cmd.ExecuteScalar();
            }
        }

        public void Dispose()
        {
            Chrome.CloseAll();
            if (_start.HasExited) return;
            Process.Start("kill", "-TERM " + _start.Id).WaitForExit();
            _start.WaitForExit(30000);
        }

        static string FindRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Enterprise.slnx"))) dir = dir.Parent;
            return dir.FullName;
        }

        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }
    }

    [CollectionDefinition("sites")]
    public class SitesCollection : ICollectionFixture<Sites> { }

    /// <summary>A site's sign-in page: its address and the ids of its user-name and password boxes, its "remember me" box and its button.</summary>
    public sealed class SignInForm
    {
        public string Url, UserName, Password, Remember, Button;
    }

    /// <summary>A user's browser without script: keeps cookies, reads a WebForms page's form and posts it back.</summary>
    public sealed class Browser
    {
        readonly HttpClient _http;
        public string Url { get; private set; }
        public string Html { get; private set; }
        public HttpStatusCode Status { get; private set; }
        public Dictionary<string, string> Fields { get; private set; }
        /// <summary>The browser's own client, for downloads and page-method calls that keep its cookies.</summary>
        public HttpClient Client { get { return _http; } }

        public Browser(string baseUrl)
        {
            _http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = true }) { BaseAddress = new Uri(baseUrl), Timeout = TimeSpan.FromMinutes(3) };
        }

        public Browser Get(string url) { return Read(_http.GetAsync(url).Result); }

        /// <summary>Posts the page's form back: the fields as read, changed by <paramref name="set"/>, with a link button's
        /// <paramref name="eventTarget"/> or a submit button's name in <paramref name="button"/>.</summary>
        public Browser Post(IDictionary<string, string> set = null, string eventTarget = null, string button = null)
        {
            return Send(Encoded(FormFields(set, eventTarget, button)));
        }

        // FormUrlEncodedContent refuses a field over 64 KB (a grid page's view state grows past it): encode by hand.
        static StringContent Encoded(Dictionary<string, string> fields)
        {
            var body = string.Join("&", fields.Select(kv => WebUtility.UrlEncode(kv.Key) + "=" + WebUtility.UrlEncode(kv.Value)));
            return new StringContent(body, System.Text.Encoding.UTF8, "application/x-www-form-urlencoded");
        }

        /// <summary>Posts the form back as a browser does with a file chosen in the file input <paramref name="fileField"/>.</summary>
        public Browser PostWithFile(string fileField, string fileName, byte[] data, IDictionary<string, string> set = null, string eventTarget = null, string button = null)
        {
            var form = new MultipartFormDataContent();
            foreach (var kv in FormFields(set, eventTarget, button)) form.Add(new StringContent(kv.Value), "\"" + kv.Key + "\"");
            form.Add(new ByteArrayContent(data), "\"" + Resolve(fileField) + "\"", "\"" + fileName + "\"");
            return Send(form);
        }

        Dictionary<string, string> FormFields(IDictionary<string, string> set, string eventTarget, string button)
        {
            var fields = new Dictionary<string, string>(Fields);
            if (set != null) foreach (var kv in set) fields[Resolve(kv.Key)] = kv.Value;
            fields["__EVENTTARGET"] = eventTarget == null ? "" : Resolve(eventTarget);
            fields["__EVENTARGUMENT"] = "";
            if (button != null) fields[Resolve(button)] = "x";
            return fields;
        }

        Browser Send(HttpContent content)
        {
            var action = Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"", RegexOptions.IgnoreCase).Groups[1].Value;
            var target = new Uri(new Uri(_http.BaseAddress, Url), WebUtility.HtmlDecode(action));
            return Read(_http.PostAsync(target, content).Result);
        }

        /// <summary>The full name of the form field whose name ends with the given control id ($-separated path).</summary>
        public string Resolve(string id)
        {
            if (Fields.ContainsKey(id)) return id;
            foreach (var name in Fields.Keys) if (name.EndsWith("$" + id)) return name;
            foreach (Match m in Regex.Matches(Html, "name=\"([^\"]*\\$" + Regex.Escape(id) + ")\"")) return m.Groups[1].Value;
            return id;
        }

        /// <summary>Signs in on the site's sign-in page, as a user fills it in.</summary>
        public Browser SignIn(SignInForm form, string user, string password, bool remember = false)
        {
            var set = Sites.Set(form.UserName, user, form.Password, password);
            if (remember) set[form.Remember] = "on";
            return Get(form.Url).Post(set, form.Button);
        }

        /// <summary>Clicks an image button (its name ends with <paramref name="id"/>), after setting the fields in <paramref name="set"/>.</summary>
        public Browser Click(string id, IDictionary<string, string> set = null)
        {
            var all = set == null ? new Dictionary<string, string>() : new Dictionary<string, string>(set);
            all[ImageButton(id) + ".x"] = "1";
            all[ImageButton(id) + ".y"] = "1";
            return Post(all);
        }

        string ImageButton(string id)
        {
            var m = Regex.Match(Html, "<input type=\"image\" name=\"((?:[^\"]*\\$)?" + Regex.Escape(id) + ")\"");
            if (!m.Success) throw new ArgumentException("no image button " + id + " on " + Url);
            return m.Groups[1].Value;
        }

        /// <summary>Clicks a link button (ThemeButtons are link buttons "X$_Button"), after setting the fields in <paramref name="set"/>.</summary>
        public Browser Link(string id, IDictionary<string, string> set = null)
        {
            var target = Regex.Match(Html, "__doPostBack\\(&#39;((?:[^&]*\\$)?" + Regex.Escape(id) + ")&#39;").Groups[1].Value;
            return Post(set, target == "" ? id : target);
        }

        /// <summary>Searches the list of <paramref name="table"/> for <paramref name="text"/> (its search box and Search button).</summary>
        public Browser Search(string table, string text)
        {
            return Link(table + "SearchButton$_Button", Sites.Set(table + "SearchArea", text));
        }

        /// <summary>Clicks the image button <paramref name="id"/> and returns the raw response (a download), leaving the page as it is.</summary>
        public HttpResponseMessage Download(string id)
        {
            var fields = FormFields(null, null, null);
            fields[ImageButton(id) + ".x"] = fields[ImageButton(id) + ".y"] = "1";
            return _http.PostAsync(Url, Encoded(fields)).Result;
        }

        /// <summary>GETs <paramref name="url"/> (relative to the page) with the browser's cookies; returns the bytes.</summary>
        public byte[] Bytes(string url)
        {
            return _http.GetAsync(new Uri(new Uri(Url), WebUtility.HtmlDecode(url))).Result.Content.ReadAsByteArrayAsync().Result;
        }

        /// <summary>Calls a web method of the page shown (or of <paramref name="page"/>, relative to it) as the page's script does (JSON POST, with the browser's cookies); returns the response body.</summary>
        public string PageMethod(string method, string json, string page = null)
        {
            var url = new Uri(new Uri(Url), page ?? "").GetLeftPart(UriPartial.Path) + "/" + method;
            return _http.PostAsync(url, new StringContent(json, System.Text.Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result;
        }

        /// <summary>The page's text as the user reads it: no tags, scripts, styles or drop-down lists (their options name every record).</summary>
        public string Text()
        {
            var t = Regex.Replace(Html, "<(script|style|select)[^>]*>.*?</\\1>|<[^>]+>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            return WebUtility.HtmlDecode(Regex.Replace(t, "\\s+", " "));
        }

        /// <summary>The alert the page raises (the code's error messages), or "".</summary>
        public string Alert() { return Regex.Match(Html, "alert\\('((?:[^'\\\\]|\\\\.)*)'\\)").Groups[1].Value; }

        /// <summary>The naming-container prefix ("...Repeater$ctlNN$") of the table row that shows <paramref name="text"/>.</summary>
        public string Row(string text)
        {
            for (int i = Html.IndexOf(text); i >= 0; i = Html.IndexOf(text, i + 1))
            {
                int start = Html.LastIndexOf("<tr", i), end = Html.IndexOf("</tr>", i);
                if (start < 0 || end < 0) continue;
                var m = Regex.Match(Html.Substring(start, end - start), "name=\"([^\"]*\\$ctl\\d+\\$)");
                if (m.Success) return m.Groups[1].Value;
            }
            throw new Exception("no row shows " + text);
        }

        Browser Read(HttpResponseMessage r)
        {
            Status = r.StatusCode;
            Url = r.RequestMessage.RequestUri.ToString();
            Html = r.Content.ReadAsStringAsync().Result;
            Fields = ReadFields(Html);
            return this;
        }

        static Dictionary<string, string> ReadFields(string html)
        {
            var fields = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(html, "<input[^>]*>", RegexOptions.IgnoreCase))
            {
                string tag = m.Value, name = Attr(tag, "name"), type = (Attr(tag, "type") ?? "text").ToLowerInvariant();
                if (name == null || type == "submit" || type == "image" || type == "button" || type == "file") continue;
                if ((type == "checkbox" || type == "radio") && !Regex.IsMatch(tag, "\\schecked(=\"checked\")?[\\s/>]", RegexOptions.IgnoreCase)) continue;
                fields[name] = WebUtility.HtmlDecode(Attr(tag, "value") ?? (type == "checkbox" ? "on" : ""));
            }
            foreach (Match m in Regex.Matches(html, "<textarea[^>]*>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
                if (Attr(m.Value, "name") != null) fields[Attr(m.Value, "name")] = WebUtility.HtmlDecode(m.Groups[1].Value.TrimStart('\r', '\n'));
            foreach (Match m in Regex.Matches(html, "<select[^>]*>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                string name = Attr(m.Value, "name");
                if (name == null) continue;
                var sel = Regex.Match(m.Groups[1].Value, "<option[^>]*selected[^>]*>", RegexOptions.IgnoreCase);
                var first = Regex.Match(m.Groups[1].Value, "<option[^>]*>", RegexOptions.IgnoreCase);
                var opt = sel.Success ? sel : Regex.IsMatch(m.Value, "<select[^>]*\\smultiple", RegexOptions.IgnoreCase) ? sel : first;
                if (opt.Success) fields[name] = WebUtility.HtmlDecode(Attr(opt.Value, "value") ?? "");
            }
            return fields;
        }

        static string Attr(string tag, string name)
        {
            var m = Regex.Match(tag, "\\b" + name + "=\"([^\"]*)\"", RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[1].Value : null;
        }
    }
}
