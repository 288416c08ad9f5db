// Stand-in for the runtime library's BaseClasses.Data.DateParser: parses user-entered date text.
using System;
using System.Globalization;

namespace BaseClasses.Data
{
    public static class DateParser
    {
        // Text in the given format (current culture), else any date form of the current culture.
        public static DateTime ParseDate(string text, string format)
        {
            DateTime dt;
            if (DateTime.TryParseExact(text, format, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out dt))
            {
                return dt;
            }
            return DateTime.Parse(text, CultureInfo.CurrentCulture);
        }
    }
}
