// Replaces the J# class library (vjslib): java.util, built on System.Collections.Generic and System.Globalization.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace java.util
{
    public interface Enumeration
    {
        bool hasMoreElements();
        object nextElement();
    }

    /// <summary>Enumerates a snapshot taken when it is made.</summary>
    internal sealed class ArrayEnumeration : Enumeration
    {
        private readonly object[] items;
        private int next;

        internal ArrayEnumeration(object[] items) { this.items = items; }
        public bool hasMoreElements() => next < items.Length;
        public object nextElement() => next < items.Length ? items[next++] : throw new NoSuchElementException();
    }

    public class NoSuchElementException : java.lang.RuntimeException
    {
        public NoSuchElementException() { }
    }

    /// <summary>Synchronized on itself like Java's; null keys and values are refused.</summary>
    public class Hashtable
    {
        private readonly Dictionary<object, object> map = new Dictionary<object, object>();

        public virtual object put(object key, object value)
        {
            if (key == null || value == null) throw new NullReferenceException();
            lock (this)
            {
                map.TryGetValue(key, out object old);
                map[key] = value;
                return old;
            }
        }

        /// <summary>
        /// A null key throws ArgumentNullException from Dictionary here, where Java's Hashtable
        /// throws NullPointerException.
        /// </summary>
        public virtual object get(object key) { lock (this) return map.TryGetValue(key, out object v) ? v : null; }

        public virtual object remove(object key)
        {
            lock (this)
            {
                if (map.TryGetValue(key, out object old)) map.Remove(key);
                return old;
            }
        }

        public virtual bool containsKey(object key) { lock (this) return map.ContainsKey(key); }
        public virtual void clear() { lock (this) map.Clear(); }

        public virtual Enumeration keys()
        {
            lock (this)
            {
                var a = new object[map.Count];
                map.Keys.CopyTo(a, 0);
                return new ArrayEnumeration(a);
            }
        }
    }

    public class Properties : Hashtable
    {
        /// <summary>Null when missing or not a string, as in Java.</summary>
        public virtual string getProperty(string key) => get(key) as string;
        public virtual string getProperty(string key, string defaultValue) => getProperty(key) ?? defaultValue;
    }

    /// <summary>Synchronized on itself like Java's.</summary>
    public class Vector
    {
        private readonly List<object> list = new List<object>();

        public virtual void addElement(object o) { lock (this) list.Add(o); }
        /// <summary>
        /// An index out of range throws ArgumentOutOfRangeException from List, not Java's
        /// ArrayIndexOutOfBoundsException.
        /// </summary>
        public virtual object elementAt(int index) { lock (this) return list[index]; }
        public virtual bool removeElement(object o) { lock (this) return list.Remove(o); }
        public virtual void removeElementAt(int index) { lock (this) list.RemoveAt(index); }
        public virtual void removeAllElements() { lock (this) list.Clear(); }
        public virtual int size() { lock (this) return list.Count; }
        public virtual void copyInto(object[] anArray) { lock (this) list.CopyTo(anArray); }
    }

    public class StringTokenizer
    {
        private readonly string str, delims;
        private int pos;

        public StringTokenizer(string str, string delim) { this.str = str; delims = delim; }

        private int skipDelims(int p) { while (p < str.Length && delims.IndexOf(str[p]) >= 0) p++; return p; }
        private int scanToken(int p) { while (p < str.Length && delims.IndexOf(str[p]) < 0) p++; return p; }

        public virtual bool hasMoreTokens() => skipDelims(pos) < str.Length;

        public virtual string nextToken()
        {
            int start = skipDelims(pos);
            if (start >= str.Length) throw new NoSuchElementException();
            pos = scanToken(start);
            return str.Substring(start, pos - start);
        }

        public virtual int countTokens()
        {
            int n = 0;
            for (int p = skipDelims(pos); p < str.Length; p = skipDelims(scanToken(p))) n++;
            return n;
        }
    }

    public class Date
    {
        private readonly long time;

        public Date() : this(java.lang.System.currentTimeMillis()) { }
        public Date(long date) { time = date; }
        public virtual long getTime() => time;

        /// <summary>Like "5 Aug 2026 12:00:00 GMT".</summary>
        public virtual string toGMTString()
        {
            var f = new java.text.SimpleDateFormat("d MMM yyyy HH:mm:ss 'GMT'");
            f.setTimeZone(TimeZone.getTimeZone("GMT"));
            return f.format(this);
        }
    }

    public class TimeZone
    {
        internal readonly TimeZoneInfo info;

        private TimeZone(TimeZoneInfo info) { this.info = info; }

        /// <summary>"GMT", "UTC" or a system zone id; an unknown id gives GMT, as in Java.</summary>
        public static TimeZone getTimeZone(string id)
        {
            if (id == "GMT" || id == "UTC") return new TimeZone(TimeZoneInfo.Utc);
            // A custom id such as "GMT+05:00" is not a system zone id, so it falls back to UTC
            // here, while Java builds a zone with that offset.
            try { return new TimeZone(TimeZoneInfo.FindSystemTimeZoneById(id)); }
            catch (Exception) { return new TimeZone(TimeZoneInfo.Utc); }
        }
    }

    public sealed class Locale
    {
        private readonly string language, country;

        private Locale(string language, string country) { this.language = language; this.country = country; }

        /// <summary>From the current culture; the invariant culture counts as "en".</summary>
        public static Locale getDefault()
        {
            CultureInfo c = CultureInfo.CurrentCulture;
            int dash = c.Name.LastIndexOf('-');
            return new Locale(c.Name.Length == 0 ? "en" : c.TwoLetterISOLanguageName,
                c.IsNeutralCulture || dash < 0 ? "" : c.Name.Substring(dash + 1));
        }

        public string getLanguage() => language;
        public string getCountry() => country;
    }
}
