using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PuppeteerSharp;
using Xunit;

namespace Tests.Jobs
{
    /// <summary>
    /// A user's window in Debian's headless Chromium (driven by PuppeteerSharp), on the sites that <see cref="Sites"/> started:
    /// it types, chooses and clicks as a user does, runs the pages' script, answers each alert and confirm with OK and keeps
    /// the page's script errors, which <see cref="Dispose"/> fails on. Each <see cref="Open"/> is a new browser context, so
    /// its own cookies and session. Controls are named by their id as the code gives it ("SaveButton$_Button",
    /// "UserName1"): the element whose client id is that, or ends with "_" and that ('$' read as '_'), or, in a repeated
    /// row (Mono ends those ids with the row's index), whose name ends with "$" and that, or whose id ends with "_" and that and "_0".
    /// </summary>
    public sealed class Chrome : IDisposable
    {
        static IBrowser _browser;
        static readonly object Gate = new object();

        readonly string _baseUrl;
        readonly IBrowserContext _context;
        readonly bool _ownsContext;
        int _navigations;
        public readonly IPage Page;
        /// <summary>The page's uncaught script errors, in order.</summary>
        public readonly List<string> Errors = new List<string>();
        /// <summary>The texts of the alerts and confirms the page raised, in order.</summary>
        public readonly List<string> Dialogs = new List<string>();

        Chrome(string baseUrl, IBrowserContext context, IPage page, bool ownsContext)
        {
            _baseUrl = baseUrl;
            _context = context;
            _ownsContext = ownsContext;
            Page = page;
            Page.DefaultTimeout = 120000;
            Page.DefaultNavigationTimeout = 120000;
            Page.PageError += (s, e) => { lock (Errors) Errors.Add(e.Message); };
            Page.Dialog += (s, e) => { lock (Dialogs) Dialogs.Add(e.Dialog.Message); e.Dialog.Accept(); };
            Page.Request += (s, e) => { if (e.Request.IsNavigationRequest && e.Request.Frame == Page.MainFrame) Interlocked.Increment(ref _navigations); };
        }

        /// <summary>A new user's window on <paramref name="url"/> (relative to the sites' base, e.g. "buglog/Users/AddUsersPage.aspx"),
        /// first signed in as the seeded admin, typed into <paramref name="signIn"/>, when given.</summary>
        public static Chrome Open(Sites sites, string url, SignInForm signIn = null)
        {
            var context = Run(() => Browser().CreateBrowserContextAsync());
            var chrome = new Chrome(sites.BaseUrl, context, Run(() => context.NewPageAsync()), true);
            if (signIn != null) chrome.Go(signIn.Url).Type(signIn.UserName, "admin").Type(signIn.Password, "admin").Click(signIn.Button);
            return url == null ? chrome : chrome.Go(url);
        }

        static IBrowser Browser()
        {
            lock (Gate)
            {
                if (_browser == null)
                    _browser = Run(() => Puppeteer.LaunchAsync(new LaunchOptions
                    {
                        ExecutablePath = "/usr/bin/chromium",
                        Headless = true,
                        Args = new[] { "--no-sandbox", "--disable-gpu", "--disable-quic", "--no-first-run", "--disable-background-networking", "--disable-component-update", "--disable-sync" },
                    }));
                return _browser;
            }
        }

        /// <summary>Closes the browser that the job tests shared (the sites' fixture calls it when the tests end).</summary>
        public static void CloseAll()
        {
            lock (Gate)
            {
                if (_browser != null) Run(() => _browser.CloseAsync());
                _browser = null;
            }
        }

        /// <summary>Runs PuppeteerSharp off the test's synchronisation context and waits for it.</summary>
        static T Run<T>(Func<Task<T>> step) { return Task.Run(step).GetAwaiter().GetResult(); }
        static void Run(Func<Task> step) { Task.Run(step).GetAwaiter().GetResult(); }

        public Chrome Go(string url)
        {
            Run(() => Page.GoToAsync(new Uri(new Uri(_baseUrl), url).ToString()));
            return this;
        }

        public string Url { get { return Page.Url; } }
        /// <summary>The text the page shows.</summary>
        public string Text { get { return Run(() => Page.EvaluateExpressionAsync<string>("document.body.innerText")); } }
        public string Html { get { return Run(() => Page.GetContentAsync()); } }

        /// <summary>The CSS selector of the control with id (or id ending in "_" + id, or in a repeated row name ending in "$" + id
        /// or id ending in "_" + id + "_0") <paramref name="id"/>.</summary>
        public static string Selector(string id)
        {
            string client = id.Replace('$', '_');
            return "[id='" + client + "'],[id$='_" + client + "'],[name$='$" + id + "'],[id$='_" + client + "_0']";
        }

        /// <summary>The control's current value (text box or drop-down).</summary>
        public string Value(string id) { return Run(() => Page.QuerySelectorAsync(Selector(id)).ContinueWith(t => t.Result.EvaluateFunctionAsync<string>("e => e.value")).Unwrap()); }

        /// <summary>The texts of a drop-down's options and which one is selected ("*" before it).</summary>
        public string[] Options(string id)
        {
            return Run(() => Page.EvaluateFunctionAsync<string[]>("s => Array.from(document.querySelector(s).options).map(o => (o.selected ? '*' : '') + o.text)", Selector(id)));
        }

        /// <summary>Clears the text box and types <paramref name="text"/> into it, key by key, then leaves it (Tab).</summary>
        public Chrome Type(string id, string text)
        {
            return Act(async () =>
            {
                var box = await Page.QuerySelectorAsync(Selector(id));
                if (box == null) throw new ArgumentException("no control " + id + " on " + Page.Url);
                await box.ClickAsync(new PuppeteerSharp.Input.ClickOptions { Count = 3 });
                await box.EvaluateFunctionAsync("e => e.select()");
                await Page.Keyboard.PressAsync("Backspace");
                if (text != "") await Page.Keyboard.TypeAsync(text);
                await Page.Keyboard.PressAsync("Tab");
            });
        }

        /// <summary>Chooses the option whose text (or else value) is <paramref name="option"/> in a drop-down, as a user does;
        /// waits for the post-back a drop-down that posts on change makes.</summary>
        public Chrome Choose(string id, string option)
        {
            var value = Run(() => Page.EvaluateFunctionAsync<string>(
                "(s, t) => { const o = Array.from(document.querySelector(s).options); const m = o.find(x => x.text.trim() == t) || o.find(x => x.value == t); return m ? m.value : null; }",
                Selector(id), option));
            if (value == null) throw new ArgumentException("no option " + option + " in " + id + ": " + string.Join(", ", Options(id)));
            return Act(() => Page.SelectAsync(Selector(id), value));
        }

        /// <summary>Clicks the control (button, image, link, check box); waits for the page it posts to, if it posts.</summary>
        public Chrome Click(string id)
        {
            return Act(async () =>
            {
                var element = await Page.QuerySelectorAsync(Selector(id));
                if (element == null) throw new ArgumentException("no control " + id + " on " + Page.Url);
                await element.ClickAsync();
            });
        }

        /// <summary>Clicks the control and returns the window it opens (a popup), which shares this user's cookies.</summary>
        public Chrome Popup(string id)
        {
            var opened = new TaskCompletionSource<IPage>();
            EventHandler<PopupEventArgs> handler = (s, e) => opened.TrySetResult(e.PopupPage);
            Page.Popup += handler;
            try
            {
                Click(id);
                if (!opened.Task.Wait(30000)) throw new TimeoutException("no window opened from " + id);
            }
            finally { Page.Popup -= handler; }
            var popup = new Chrome(_baseUrl, _context, opened.Task.Result, false);
            Run(() => popup.Page.WaitForFunctionAsync("() => document.readyState == 'complete'"));
            return popup;
        }

        /// <summary>Types <paramref name="text"/> into the list's search box of <paramref name="table"/> and clicks Search.</summary>
        public Chrome Search(string table, string text)
        {
            return Type(table + "SearchArea", text).Click(table + "SearchButton$_Button");
        }

        /// <summary>Types each value into its text box, or chooses it (by text or value) in its list.</summary>
        public Chrome Fill(IDictionary<string, string> set)
        {
            foreach (var kv in set)
            {
                if (Run(() => Page.EvaluateFunctionAsync<string>("s => document.querySelector(s).tagName", Selector(kv.Key))) == "SELECT") Choose(kv.Key, kv.Value);
                else Type(kv.Key, kv.Value);
            }
            return this;
        }

        /// <summary>Chooses a file for a file input, as a user does in the file dialog.</summary>
        public Chrome Attach(string id, string path)
        {
            Run(() => Page.QuerySelectorAsync(Selector(id)).ContinueWith(t => t.Result.UploadFileAsync(path)).Unwrap());
            return this;
        }

        /// <summary>The client id of the control <paramref name="id"/> in the table row that shows <paramref name="text"/> (as text or in a box).</summary>
        public string InRow(string text, string id)
        {
            var found = Run(() => Page.EvaluateFunctionAsync<string>("(t, s) => { for (const tr of document.querySelectorAll('tr')) { if (tr.querySelector('tr')) continue;"
                + " if (!tr.innerText.includes(t) && !Array.from(tr.querySelectorAll('input')).some(i => i.value == t)) continue;"
                + " const e = tr.querySelector(s); if (e) return e.id; } return null; }", text, Selector(id)));
            if (found == null) throw new Exception("no row shows " + text + " with " + id);
            return found;
        }

        /// <summary>The name prefix ("...Repeater$ctlNN$") of the first row whose box <paramref name="box"/> is empty (a row just added to a grid).</summary>
        public string EmptyRow(string box)
        {
            var name = Run(() => Page.EvaluateFunctionAsync<string>("s => { const e = Array.from(document.querySelectorAll(s)).find(x => x.value == ''); return e ? e.name : null; }", "[name$='$" + box + "']"));
            if (name == null) throw new Exception("no empty " + box);
            return name.Substring(0, name.Length - box.Length);
        }

        /// <summary>Types into the box <paramref name="id"/> of the row named <paramref name="row"/> (see <see cref="EmptyRow"/>).</summary>
        public Chrome TypeIn(string row, string id, string text) { return Type(Cell(row, id), text); }

        /// <summary>Chooses in the drop-down <paramref name="id"/> of the row named <paramref name="row"/>.</summary>
        public Chrome ChooseIn(string row, string id, string option) { return Choose(Cell(row, id), option); }

        string Cell(string row, string id) { return Run(() => Page.EvaluateFunctionAsync<string>("n => document.getElementsByName(n)[0].id", row + id)); }

        /// <summary>Marks the page shown now; <see cref="Posted"/> then tells whether the browser has loaded another page since.</summary>
        public Chrome Mark() { Run(() => Page.EvaluateExpressionAsync("window.unposted = true")); return this; }

        public bool Posted() { return !Run(() => Page.EvaluateExpressionAsync<bool>("window.unposted === true")); }

        /// <summary>Waits until the window shows a page whose address holds <paramref name="url"/> (a click that redirects).</summary>
        public Chrome Arrive(string url)
        {
            Run(() => Page.WaitForFunctionAsync("u => location.href.includes(u) && document.readyState == 'complete'", new WaitForFunctionOptions(), url));
            return this;
        }

        /// <summary>Waits (up to a minute) until a popup has closed itself (its script posts the opener back first); tells whether it has.</summary>
        public bool Closed()
        {
            SpinWait.SpinUntil(() => Page.IsClosed, 60000);
            return Page.IsClosed;
        }

        /// <summary>Waits until the page (after a popup of it posted it back, say) has loaded again.</summary>
        public Chrome Settle()
        {
            Thread.Sleep(500);
            Run(() => Page.WaitForFunctionAsync("() => document.readyState == 'complete'"));
            return this;
        }

        /// <summary>Does <paramref name="step"/>; when it starts a navigation of the page (a post-back) within a moment, waits for
        /// the new page, and while an UpdatePanel's partial post-back runs, waits for it to end.</summary>
        Chrome Act(Func<Task> step)
        {
            int before = Volatile.Read(ref _navigations);
            var navigated = Page.WaitForNavigationAsync(new NavigationOptions { Timeout = 120000 });
            navigated.ContinueWith(t => t.Exception, TaskContinuationOptions.OnlyOnFaulted);
            Run(step);
            var until = DateTime.UtcNow.AddMilliseconds(1500);
            while (!Page.IsClosed)
            {
                if (Volatile.Read(ref _navigations) != before)
                {
                    try { Run(() => navigated); } catch (Exception) when (Page.IsClosed) { }
                    break;
                }
                if (InPartialPostBack()) until = DateTime.UtcNow.AddMilliseconds(500);
                else if (DateTime.UtcNow > until) break;
                Thread.Sleep(50);
            }
            return this;
        }

        bool InPartialPostBack()
        {
            try
            {
                return Run(() => Page.EvaluateExpressionAsync<bool>(
                    "!!(window.Sys && Sys.WebForms && Sys.WebForms.PageRequestManager && Sys.WebForms.PageRequestManager.getInstance().get_isInAsyncPostBack())"));
            }
            catch (Exception) { return false; }
        }

        /// <summary>Fails when the page raised a script error; closes the window (and its browser context).</summary>
        public void Dispose()
        {
            try
            {
                Assert.True(Errors.Count == 0, "script errors: " + string.Join(" | ", Errors));
            }
            finally
            {
                if (_ownsContext) Run(() => _context.CloseAsync());
                else if (!Page.IsClosed) try { Run(() => Page.CloseAsync()); } catch (Exception) when (Page.IsClosed) { }
            }
        }
    }
}
