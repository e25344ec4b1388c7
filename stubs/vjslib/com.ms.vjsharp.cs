// Replaces the J# class library (vjslib): the com.ms.vjsharp runtime helpers, built on System.Threading and System.Reflection.
using System;
using System.Reflection;
using System.Threading;

namespace com.ms.vjsharp.lang
{
    /// <summary>java.lang.String methods as statics; bytes map to chars one to one (ISO-8859-1).</summary>
    public static class StringImpl
    {
        private static readonly char[] controls = new char[33];

        static StringImpl()
        {
            for (int i = 0; i <= ' '; i++) controls[i] = (char)i;
        }

        public static int length(string s) => s.Length;
        public static bool equals(string s, object o) => s.Equals(o);
        public static string concat(string s, string str) => string.Concat(s, str);
        /// <summary>Drops chars up to ' ' at both ends, as in Java.</summary>
        public static string trim(string s) => s.Trim(controls);
        public static char charAt(string s, int index) => s[index];
        public static int indexOf(string s, int ch) => s.IndexOf((char)ch);
        public static string substring(string s, int beginIndex) => s.Substring(beginIndex);

        /// <summary>ISO-8859-1: a char past 255 becomes '?'.</summary>
        public static sbyte[] getBytes(string s)
        {
            var b = new sbyte[s.Length];
            for (int i = 0; i < b.Length; i++) b[i] = s[i] > 0xFF ? (sbyte)'?' : (sbyte)s[i];
            return b;
        }

        /// <summary>Java's getBytes(srcBegin, srcEnd, dst, dstBegin): the low 8 bits of each char.</summary>
        public static void getBytes(string s, int srcBegin, int srcEnd, sbyte[] dst, int dstBegin)
        {
            for (int i = srcBegin; i < srcEnd; i++) dst[dstBegin++] = (sbyte)s[i];
        }

        public static string createString(sbyte[] ascii) => createString(ascii, 0, 0, ascii.Length);
        public static string createString(sbyte[] ascii, int hibyte) => createString(ascii, hibyte, 0, ascii.Length);

        /// <summary>Each char is hibyte's low 8 bits over one byte.</summary>
        public static string createString(sbyte[] ascii, int hibyte, int offset, int count)
        {
            var c = new char[count];
            int hi = (hibyte & 0xFF) << 8;
            for (int i = 0; i < count; i++) c[i] = (char)(hi | (ascii[offset + i] & 0xFF));
            return new string(c);
        }

        public static string createString(char[] value) => new string(value);
    }

    /// <summary>java.lang.Object methods as statics, on the object's monitor.</summary>
    public static class ObjectImpl
    {
        private static readonly MethodInfo shallowCopy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>Must be called holding o's lock; 0 waits for ever.</summary>
        public static void wait(object o, long timeout)
        {
            try
            {
                if (timeout == 0) Monitor.Wait(o);
                else Monitor.Wait(o, (int)Math.Min(timeout, int.MaxValue));
            }
            catch (ThreadInterruptedException) { throw new java.lang.InterruptedException(); }
        }

        public static void notifyAll(object o) => Monitor.PulseAll(o);

        /// <summary>Java's Object.clone: a shallow copy, for java.lang.Cloneable objects only.</summary>
        public static object clone(object o)
            => o is java.lang.Cloneable ? shallowCopy.Invoke(o, null) : throw new java.lang.CloneNotSupportedException(o.GetType().FullName);

        public static java.lang.Class getClass(object o) => new java.lang.Class(o.GetType());
        public static string jloToString(object o) => o.GetType().FullName + "@" + java.lang.Integer.toHexString(o.GetHashCode());
    }
}

namespace com.ms.vjsharp.cor
{
    /// <summary>The Java access flags of a J# member.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class JavaFlagsAttribute : Attribute
    {
        public JavaFlagsAttribute(int flags) { }
    }

    /// <summary>The Java throws clause of a J# member.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class JavaThrownExceptionsAttribute : Attribute
    {
        public JavaThrownExceptionsAttribute(string exceptions) { }
    }

    /// <summary>Marks a J# inner (non-static nested) class.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class InnerAttribute : Attribute { }
}

namespace com.ms.vjsharp.util
{
    public static class Utilities
    {
        /// <summary>Ends the process, and with it every Java thread, once the program's main has returned.</summary>
        public static void cleanupAfterMainReturns() => java.lang.System.exit(0);
    }
}
