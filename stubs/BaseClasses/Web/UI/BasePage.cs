// Stand-in for the runtime library's BaseClasses.Web.UI.BasePage: base of the sites' BaseApplicationPage.
// It gives the pages: authorisation (roles from the page's BasePageSettings control, see Authorize, and of the
// pages' static web methods, see AuthorizePageMethod), the signed-in user (CurrentSecurity, SystemUtils), global
// resource look-up, URL placeholder filling from a record and URL-parameter encryption, commit/roll back of the
// request's DbUtils transaction, going back or closing a popup, F5-refresh detection and the client script of the
// generated "more"/image popups.
using System;
using System.Collections.Generic;
using System.Resources;
using System.Text;
using System.Web;
using System.Web.Compilation;
using System.Web.SessionState;
using System.Web.UI;
using BaseClasses.Configuration;
using BaseClasses.Data;
using BaseClasses.Utils;
using BaseClasses.Web.UI.WebControls;

namespace BaseClasses.Web.UI
{
    public class BasePage : Page
    {
        private const string PreviousUrlKey = "BasePage_PreviousUrl";
        private const string TicketKey = "BasePage_Ticket";

        private SecurityControls _currentSecurity;
        private SystemUtils _systemUtils;

        public BasePage()
        {
            this.PreRender += new EventHandler(this.BasePage_PreRender);
        }

        public SecurityControls CurrentSecurity
        {
            get
            {
                if (_currentSecurity == null)
                {
                    _currentSecurity = new SecurityControls();
                }
                return _currentSecurity;
            }
        }

        public SystemUtils SystemUtils
        {
            get
            {
                if (_systemUtils == null)
                {
                    _systemUtils = new SystemUtils();
                }
                return _systemUtils;
            }
        }

        // Set by the pages when an error was reported to the user.
        public bool ErrorOnPage { get; set; }

        // Set before leaving the page so the record/table controls save their state to session on Unload.
        public bool ShouldSaveControlsToSession { get; set; }

        // True when this post-back repeats an earlier one (the browser re-posted it, e.g. on F5).
        public bool IsPageRefresh { get; private set; }

        protected virtual void BasePage_PreRender(object sender, EventArgs e)
        {
            this.RegisterClientScript();
        }

        protected override void OnLoad(EventArgs e)
        {
            if (!this.IsPostBack && this.Request.UrlReferrer != null && this.Request.UrlReferrer.AbsolutePath != this.Request.Url.AbsolutePath)
            {
                this.ViewState[PreviousUrlKey] = this.Request.UrlReferrer.ToString();
            }
            // Each rendering carries a new ticket in its view state; a post-back uses it up, so a post-back
            // whose ticket was used already is a repeat.
            HttpSessionState session = this.Context.Session;
            string posted = (string)this.ViewState[TicketKey];
            if (this.IsPostBack && session != null && posted != null)
            {
                List<string> used = session[TicketKey] as List<string>;
                if (used == null)
                {
                    used = new List<string>();
                    session[TicketKey] = used;
                }
                this.IsPageRefresh = used.Contains(posted);
                if (!this.IsPageRefresh)
                {
                    used.Add(posted);
                    if (used.Count > 200)
                    {
                        used.RemoveAt(0);
                    }
                }
            }
            base.OnLoad(e);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (this.Context.Session != null)
            {
                this.ViewState[TicketKey] = Guid.NewGuid().ToString("N");
            }
        }

        #region Resources

        // The site's global resource (App_GlobalResources/<appName>.resx) of this key; the key itself when
        // there is none.
        public string GetResourceValue(string key, string appName)
        {
            object value = null;
            try
            {
                value = HttpContext.GetGlobalResourceObject(appName, key);
            }
            catch (MissingManifestResourceException)
            {
            }
            return value == null ? key : value.ToString();
        }

        #endregion

        #region Authorisation

        // Roles allowed to open the page: the AuthorizedRoles of the page's BasePageSettings control
        // (';'-separated); null when it names none (everybody).
        public virtual string[] GetAuthorizedRoles()
        {
            BasePageSettings settings = FindPageSettings(this);
            string roles = settings == null ? null : settings.AuthorizedRoles;
            if (string.IsNullOrEmpty(roles))
            {
                return null;
            }
            List<string> list = new List<string>();
            foreach (string role in roles.Split(';'))
            {
                if (role.Trim().Length > 0)
                {
                    list.Add(role.Trim());
                }
            }
            return list.ToArray();
        }

        // Lets the request through when roles is empty or the user holds one of them. Otherwise a user who
        // is not signed in is sent to the sign-in page (with ReturnUrl) when the site has one; anyone else
        // is refused with 403.
        public void Authorize(string[] roles)
        {
            if (roles == null || roles.Length == 0 || SecurityControls.IsUserInRole(this.Context, roles))
            {
                return;
            }
            string signInUrl = ApplicationSettings.Current.SignInPageUrl;
            if (!this.CurrentSecurity.IsSignedIn && !string.IsNullOrEmpty(signInUrl))
            {
                this.Response.Redirect(signInUrl + (signInUrl.IndexOf('?') < 0 ? "?" : "&") + "ReturnUrl=" + HttpUtility.UrlEncode(this.Request.RawUrl), true);
                return;
            }
            this.Response.Clear();
            this.Response.StatusCode = 403;
            this.Response.Write("You are not authorized to view this page.");
            this.Response.End();
        }

        // Page methods (the pages' static web methods) are served without Page_Load and its Authorize: this
        // refuses such a call unless the user may open the page that it is addressed to.
        public static void AuthorizePageMethod()
        {
            HttpContext context = HttpContext.Current;
            BasePage page = (BasePage)BuildManager.CreateInstanceFromVirtualPath(context.Request.FilePath, typeof(BasePage));
            page.FrameworkInitialize();
            string[] roles = page.GetAuthorizedRoles();
            if (roles != null && roles.Length > 0 && !SecurityControls.IsUserInRole(context, roles))
            {
                throw new HttpException(403, "You are not authorized to view this page.");
            }
        }

        private static BasePageSettings FindPageSettings(Control ctl)
        {
            foreach (Control child in ctl.Controls)
            {
                BasePageSettings found = child as BasePageSettings ?? FindPageSettings(child);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        #endregion

        #region Redirect URLs

        // Fills the positional placeholders "{0}", "{1}"… with the names listed in redirectArgument
        // ("Grid:ID,Name" → "{Grid:ID}", "{Name}"). The site's page class fills the named ones from its
        // record and table controls.
        public virtual string ModifyRedirectUrl(string redirectUrl, string redirectArgument, bool bEncrypt)
        {
            return this.ModifyRedirectUrl(redirectUrl, redirectArgument, null, bEncrypt);
        }

        // Fills the URL placeholders that rec can answer, each value URL-encoded (and encrypted first when
        // bEncrypt): {PK} = its key, {FV:Column} or {Column} = a field value, {FK:FK_Name} = the value of the
        // column of that foreign key; a leading control ID ({RecordControl:PK}) and NoUrlEncode: are allowed.
        // Placeholders it cannot answer stay as they are.
        public string ModifyRedirectUrl(string redirectUrl, string redirectArgument, IRecord rec, bool bEncrypt)
        {
            if (string.IsNullOrEmpty(redirectUrl))
            {
                return "";
            }
            string url = redirectUrl;
            if (!string.IsNullOrEmpty(redirectArgument))
            {
                string[] args = redirectArgument.Split(',');
                for (int i = 0; i < args.Length; i++)
                {
                    url = url.Replace("{" + i + "}", "{" + args[i] + "}");
                }
            }
            BaseRecord record = rec as BaseRecord;
            if (record == null)
            {
                return url;
            }
            StringBuilder result = new StringBuilder();
            int pos = 0;
            while (pos < url.Length)
            {
                int open = url.IndexOf('{', pos);
                int close = open < 0 ? -1 : url.IndexOf('}', open);
                if (close < 0)
                {
                    result.Append(url.Substring(pos));
                    break;
                }
                result.Append(url, pos, open - pos);
                string expression = url.Substring(open + 1, close - open - 1);
                bool noUrlEncode;
                string value = EvaluateExpression(record, expression, out noUrlEncode);
                if (value == null)
                {
                    result.Append('{').Append(expression).Append('}');
                }
                else
                {
                    if (bEncrypt)
                    {
                        value = this.Encrypt(value);
                    }
                    result.Append(noUrlEncode ? value : HttpUtility.UrlEncode(value));
                }
                pos = close + 1;
            }
            return result.ToString();
        }

        private static string EvaluateExpression(BaseRecord record, string expression, out bool noUrlEncode)
        {
            List<string> parts = new List<string>(expression.Split(':'));
            noUrlEncode = parts.Count > 1 && string.Equals(parts[0], "NoUrlEncode", StringComparison.OrdinalIgnoreCase);
            if (noUrlEncode)
            {
                parts.RemoveAt(0);
            }
            if (parts.Count > 1 && !BaseRecord.IsKnownExpressionPrefix(parts[0]))
            {
                parts.RemoveAt(0);
            }
            string prefix = parts[0].ToUpperInvariant();
            ColumnList columns = record.TableAccess.TableDefinition.ColumnList;
            if (prefix == "PK")
            {
                IPrimaryKeyRecord pkRecord = record as IPrimaryKeyRecord;
                KeyValue key = pkRecord == null ? null : pkRecord.GetID();
                if (key == null)
                {
                    return null;
                }
                BaseColumn keyColumn = parts.Count > 1 ? columns.GetByAnyName(parts[1]) : null;
                return keyColumn == null ? key.ToString() : key.GetColumnValue(keyColumn).ToString();
            }
            BaseColumn col = null;
            if (prefix == "FV" && parts.Count > 1)
            {
                col = columns.GetByAnyName(parts[1]);
            }
            else if (prefix == "FK" && parts.Count > 1)
            {
                foreach (BaseColumn c in columns)
                {
                    if (c.ForeignKeyName == parts[1])
                    {
                        col = c;
                    }
                }
            }
            else if (parts.Count == 1)
            {
                col = columns.GetByAnyName(parts[0]);
            }
            return col == null ? null : record.GetValue(col).ToString();
        }

        #endregion

        #region URL parameter encryption

        // Encrypts a value for a URL (see UrlCrypto).
        public string Encrypt(string value)
        {
            return UrlCrypto.Encrypt(value);
        }

        public string Decrypt(string value)
        {
            return UrlCrypto.Decrypt(value);
        }

        // The URL with each query-string value encrypted (read back with Decrypt(Request.QueryString[name])).
        public string EncryptUrlParameter(string url)
        {
            int q = url.IndexOf('?');
            if (q < 0)
            {
                return url;
            }
            string[] pairs = url.Substring(q + 1).Split('&');
            for (int i = 0; i < pairs.Length; i++)
            {
                int eq = pairs[i].IndexOf('=');
                if (eq >= 0)
                {
                    pairs[i] = pairs[i].Substring(0, eq + 1) + this.Encrypt(HttpUtility.UrlDecode(pairs[i].Substring(eq + 1)));
                }
            }
            return url.Substring(0, q + 1) + string.Join("&", pairs);
        }

        #endregion

        #region Transactions and navigation

        // Commits the work done since DbUtils.StartTransaction.
        public new void CommitTransaction(object sender)
        {
            DbUtils.CommitTransaction();
        }

        public void RollBackTransaction(object sender)
        {
            DbUtils.RollBackTransaction();
        }

        // Back to the page this one was opened from (the site's root when unknown).
        public void RedirectBack()
        {
            this.Response.Redirect(this.PreviousUrl, true);
        }

        // Closes this popup, first posting the opener back ("ChildWindowPostBack") when refreshOpener; a page
        // that is not a popup goes back instead.
        public void CloseWindow(bool refreshOpener)
        {
            string script = "if (window.opener && !window.opener.closed) {" +
                (refreshOpener ? " if (window.opener.__doPostBack) { window.opener.__doPostBack('ChildWindowPostBack', ''); }" : "") +
                " window.close(); } else { window.location.href = '" + HttpUtility.JavaScriptStringEncode(this.PreviousUrl) + "'; }";
            MiscUtils.RegisterStartupScript(this, "CloseWindow", script);
        }

        private string PreviousUrl
        {
            get
            {
                string url = (string)this.ViewState[PreviousUrlKey];
                return string.IsNullOrEmpty(url) ? ApplicationSettings.Current.AppRootPath : url;
            }
        }

        // A control inside an UpdatePanel that must post the whole page (exports, reports).
        public void RegisterPostBackTrigger(Control trigger, Control updatePanel)
        {
            ScriptManager manager = ScriptManager.GetCurrent(this);
            if (manager != null)
            {
                manager.RegisterPostBackControl(trigger);
            }
        }

        public Control FindControlRecursively(string id)
        {
            return MiscUtils.FindControlRecursively(this, id);
        }

        // Foreign-key display values are read per record when formatted; nothing to fetch ahead.
        public void PregetDfkaRecords(BaseColumn column, BaseRecord[] records)
        {
        }

        #endregion

        #region Client script

        // Script behind the generated field/image popups (SaveMousePosition, delayRolloverPopup,
        // detailRolloverPopupClose, PopupDisplayWindowCallBackWith20; the result array is
        // [title, html, persist, width, height, scrollbars]) and the date boxes.
        public void RegisterClientScript()
        {
            const string script =
                "var gPersist = false, gMouseX = 0, gMouseY = 0, gPopupTimer = null;\n" +
                "function SaveMousePosition(e) { e = e || window.event; gMouseX = e.pageX || e.clientX; gMouseY = e.pageY || e.clientY; }\n" +
                "function delayRolloverPopup(code, ms) { clearTimeout(gPopupTimer); gPopupTimer = setTimeout(code, ms); }\n" +
                "function detailRolloverPopupClose() { clearTimeout(gPopupTimer); var d = document.getElementById('detailRolloverPopup');" +
                " if (d && !gPersist) { d.style.display = 'none'; } }\n" +
                "function PopupDisplayWindowCallBackWith20(r) { var d = document.getElementById('detailRolloverPopup');" +
                " if (!d) { d = document.createElement('div'); d.id = 'detailRolloverPopup';" +
                " d.style.cssText = 'position:absolute;z-index:1000;background:#fff;border:1px solid #888;padding:4px;';" +
                " d.onclick = function () { gPersist = false; d.style.display = 'none'; }; document.body.appendChild(d); }" +
                " d.innerHTML = ''; var t = document.createElement('b'); t.appendChild(document.createTextNode(r[0])); d.appendChild(t);" +
                " var c = document.createElement('div'); c.innerHTML = r[1]; d.appendChild(c);" +
                " d.style.width = r[3] + 'px'; d.style.maxHeight = r[4] + 'px'; d.style.overflow = r[5] ? 'auto' : 'hidden';" +
                " d.style.left = (gMouseX + 20) + 'px'; d.style.top = (gMouseY + 20) + 'px'; d.style.display = 'block'; }\n" +
                // The date boxes' handlers: on leaving, the text must be a date of the format passed in (e.g. "m/d/yyyy").
                "function toggleEnableDisableDateFormatter(box, format) { box.title = format; }\n" +
                "function presubmitDateValidation(box, format) { var text = box.value.replace(/^\\s+|\\s+$/g, ''); if (text == '') return true;" +
                " var order = format.match(/[dmy]+/g) || [], parts = text.match(/\\d+/g) || [], v = {};" +
                " for (var i = 0; i < order.length; i++) v[order[i].charAt(0)] = parseInt(parts[i], 10);" +
                " var y = v.y < 100 ? 2000 + v.y : v.y, date = new Date(y, v.m - 1, v.d);" +
                " if (parts.length >= order.length && date.getFullYear() == y && date.getMonth() == v.m - 1 && date.getDate() == v.d) return true;" +
                " alert(\"'\" + text + \"' is not a date (\" + format + \").\"); return false; }\n";
            this.ClientScript.RegisterClientScriptBlock(typeof(BasePage), "BasePageScript", script, true);
            // Mono's page script: a validating image button posts back from its click and then submits the form as well
            // (past a failed check, or aborting its own partial post-back), so the form's own submit is dropped in the
            // moment after a post-back or a failed check; a script that a partial post-back loads and that does not
            // report itself loaded is taken as loaded.
            const string startup =
                "(function () { var posted = false, invalid = false;\n" +
                " function reset() { setTimeout(function () { posted = invalid = false; }, 0); }\n" +
                " document.addEventListener('click', function () { var v = window.Page_ClientValidate, p = window.__doPostBack;\n" +
                "  if (v && !v.kept) { window.Page_ClientValidate = function () { var r = v.apply(this, arguments); if (!r) { invalid = true; reset(); } return r; }; window.Page_ClientValidate.kept = true; }\n" +
                "  if (p && !p.kept) { window.__doPostBack = function () { posted = true; reset(); return p.apply(this, arguments); }; window.__doPostBack.kept = true; } }, true);\n" +
                " document.addEventListener('submit', function (e) { if (posted || invalid) { e.preventDefault(); e.stopPropagation(); } }, true);\n" +
                " if (window.Sys && Sys._ScriptLoader) { var h = Sys._ScriptLoader.prototype._scriptLoadedHandler;\n" +
                "  Sys._ScriptLoader.prototype._scriptLoadedHandler = function (element, loaded) { if (!this._currentTask) return;" +
                " if (loaded && !this._currentTask._notified) this._currentTask._notified = 1; h.call(this, element, loaded); };\n" +
                "  var l = Sys._ScriptLoader.getInstance(); l._scriptLoadedDelegate = Function.createDelegate(l, Sys._ScriptLoader.prototype._scriptLoadedHandler); } })();\n";
            this.ClientScript.RegisterStartupScript(typeof(BasePage), "BasePageStartup", startup, true);
        }

        #endregion
    }
}
