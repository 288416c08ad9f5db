// Stand-in for the runtime library's BaseClasses.Utils.NetUtils: HTML display encoding, the sign-in
// "remember me" cookies (names and get/set, scoped to the site's path) and sending report bytes as a
// download.
using System;
using System.IO;
using System.Web;

namespace BaseClasses.Utils
{
    public class NetUtils
    {
        public static string CookieAutoLogin()
        {
            return "AutoLogin";
        }

        public static string CookiePassword()
        {
            return "Password";
        }

        public static string CookieRememberName()
        {
            return "RememberName";
        }

        public static string CookieRememberPassword()
        {
            return "RememberPassword";
        }

        public static string CookieUserName()
        {
            return "UserName";
        }

        // HTML-encodes text for display; line breaks become <br/>.
        public static string EncodeStringForHtmlDisplay(string s)
        {
            if (s == null)
            {
                return "";
            }
            return HttpUtility.HtmlEncode(s).Replace("\r\n", "<br/>").Replace("\n", "<br/>");
        }

        public static string EncodeStringForHtmlDisplay(object o)
        {
            return EncodeStringForHtmlDisplay(o == null ? null : o.ToString());
        }

        // Value of the cookie of the current request (or one set during it), null if none.
        public static string GetCookie(string name)
        {
            HttpContext context = HttpContext.Current;
            HttpCookie cookie = Array.IndexOf(context.Response.Cookies.AllKeys, name) >= 0
                ? context.Response.Cookies[name]
                : context.Request.Cookies[name];
            return cookie == null ? null : HttpUtility.UrlDecode(cookie.Value);
        }

        // Sets a persistent (one year) cookie for the site; a null value deletes it.
        public static void SetCookie(string name, string value)
        {
            HttpContext context = HttpContext.Current;
            HttpCookie cookie = new HttpCookie(name, value == null ? "" : HttpUtility.UrlEncode(value));
            cookie.Path = context.Request.ApplicationPath;
            cookie.HttpOnly = true;
            cookie.Expires = value == null ? DateTime.Now.AddDays(-1) : DateTime.Now.AddYears(1);
            context.Response.Cookies.Set(cookie);
        }

        // Sends data[offset..] as a file download named fileName; endResponse ends the response with it.
        public static void WriteResponseBinaryAttachment(HttpResponse response, string fileName, byte[] data, int offset, bool endResponse)
        {
            response.Clear();
            response.ContentType = ContentTypeOf(fileName);
            response.AddHeader("Content-Disposition", "attachment; filename=\"" + fileName.Replace("\"", "") + "\"");
            response.OutputStream.Write(data, offset, data.Length - offset);
            if (endResponse)
            {
                // Nothing else (the page's own HTML) may follow the file.
                response.Flush();
                response.SuppressContent = true;
                HttpContext.Current.ApplicationInstance.CompleteRequest();
            }
        }

        private static string ContentTypeOf(string fileName)
        {
            switch (Path.GetExtension(fileName).ToLowerInvariant())
            {
                case ".pdf":
                    return "application/pdf";
                case ".doc":
                    return "application/msword";
                case ".csv":
                    return "text/csv";
                case ".xls":
                    return "application/vnd.ms-excel";
                default:
                    return "application/octet-stream";
            }
        }
    }
}
