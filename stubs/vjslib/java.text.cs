// Replaces the J# class library (vjslib): java.text, built on System.Globalization and TimeZoneInfo.
using System;
using System.Globalization;
using System.Text;

namespace java.text
{
    /// <summary>Formats with US English names; the zone defaults to the local one.</summary>
    public class SimpleDateFormat
    {
        private readonly string pattern;
        private java.util.TimeZone zone;

        public SimpleDateFormat(string pattern) { this.pattern = pattern; }
        public virtual void setTimeZone(java.util.TimeZone zone) => this.zone = zone;

        public virtual string format(java.util.Date date)
        {
            TimeZoneInfo tz = zone == null ? TimeZoneInfo.Local : zone.info;
            DateTime utc = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(date.getTime());
            DateTime t = TimeZoneInfo.ConvertTimeFromUtc(utc, tz);
            DateTimeFormatInfo names = DateTimeFormatInfo.InvariantInfo;
            var sb = new StringBuilder();
            for (int i = 0; i < pattern.Length;)
            {
                char c = pattern[i];
                if (c == '\'')
                {
                    // Quoted text ends at the next quote here, while Java keeps a doubled quote
                    // inside it as one quote and throws on an unclosed quote.
                    int end = pattern.IndexOf('\'', i + 1);
                    if (end < 0) end = pattern.Length;
                    sb.Append(end == i + 1 ? "'" : pattern.Substring(i + 1, end - i - 1));
                    i = end + 1;
                    continue;
                }
                int n = 1;
                while (i + n < pattern.Length && pattern[i + n] == c) n++;
                i += n;
                switch (c)
                {
                    case 'y': sb.Append(n == 2 ? pad(t.Year % 100, 2) : pad(t.Year, n)); break;
                    case 'M': sb.Append(n >= 4 ? names.GetMonthName(t.Month) : n == 3 ? names.GetAbbreviatedMonthName(t.Month) : pad(t.Month, n)); break;
                    case 'E': sb.Append(n >= 4 ? names.GetDayName(t.DayOfWeek) : names.GetAbbreviatedDayName(t.DayOfWeek)); break;
                    case 'd': sb.Append(pad(t.Day, n)); break;
                    case 'H': sb.Append(pad(t.Hour, n)); break;
                    case 'm': sb.Append(pad(t.Minute, n)); break;
                    case 's': sb.Append(pad(t.Second, n)); break;
                    // Letters this stub does not handle, such as a or S, are copied as they stand;
                    // Java formats them, or throws for a letter that is no pattern letter.
                    default: sb.Append(c, n); break;
                }
            }
            return sb.ToString();
        }

        private static string pad(int v, int width) => v.ToString(CultureInfo.InvariantCulture).PadLeft(width, '0');
    }

    /// <summary>Java's pattern syntax for whole numbers ("00", "#,##0").</summary>
    public class DecimalFormat
    {
        private readonly string pattern;

        public DecimalFormat(string pattern) { this.pattern = pattern; }

        public virtual string format(long number) => orZero(number.ToString(pattern, CultureInfo.InvariantCulture));

        private static string orZero(string s) => s.Length == 0 ? "0" : s;
    }
}
