// Replaces the J# class library (vjslib): java.lang, built on System, System.Threading and System.Reflection.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Text;
using ST = System.Threading;

namespace java.lang
{
    public class ThreadGroup
    {
        private volatile bool daemon;

        /// <summary>
        /// The name is dropped and the group starts non-daemon, while Java's new group takes the
        /// daemon flag of the current thread's group.
        /// </summary>
        public ThreadGroup(string name) { }
        public virtual bool isDaemon() => daemon;
        /// <summary>Threads made in a daemon group are background threads.</summary>
        public virtual void setDaemon(bool on) => daemon = on;
    }

    public class Thread
    {
        [ThreadStatic] private static Thread current;
        private static int count;
        private readonly ST.Thread thread;
        private readonly ThreadGroup group;
        private volatile string name;
        private volatile bool daemon;

        public Thread(string name) : this(null, name) { }

        /// <summary>Group and daemon state default to those of the creating thread, as in Java.</summary>
        public Thread(ThreadGroup group, string name)
        {
            Thread parent = currentThread();
            this.group = group ?? parent.group;
            this.name = name ?? "Thread-" + (ST.Interlocked.Increment(ref count) - 1);
            // A daemon group also makes the thread a background thread. In Java a group's daemon
            // flag plays no part in this, and a new thread takes its daemon status from its
            // creating thread alone.
            daemon = parent.daemon || (this.group != null && this.group.isDaemon());
            thread = new ST.Thread(body) { IsBackground = daemon };
        }

        private Thread(ST.Thread running)
        {
            thread = running;
            name = running.Name ?? "main";
            daemon = running.IsBackground;
        }

        private void body()
        {
            current = this;
            try
            {
                run();
            }
            catch (global::System.Exception e) when (!(e is ST.ThreadAbortException))
            {
                lock (System.err)
                {
                    System.err.print("Exception in thread \"" + name + "\" ");
                    Exception.trace(e);
                }
            }
        }

        /// <summary>Java's Thread without a target does nothing; subclasses override it.</summary>
        public virtual void run() { }
        /// <summary>
        /// Starting the same thread twice throws .NET's ThreadStateException here, not Java's
        /// IllegalThreadStateException.
        /// </summary>
        public virtual void start() => thread.Start();
        public virtual string getName() => name;
        public virtual void setName(string name) => this.name = name;
        /// <summary>
        /// This also changes a thread that is already running, where Java throws
        /// IllegalThreadStateException once the thread is alive.
        /// </summary>
        public virtual void setDaemon(bool on) => thread.IsBackground = daemon = on;

        public virtual void join()
        {
            try { thread.Join(); }
            catch (ST.ThreadInterruptedException) { throw new InterruptedException(); }
        }

        public static Thread currentThread() => current ?? (current = new Thread(ST.Thread.CurrentThread));
        public static void yield() => ST.Thread.Yield();

        public static void sleep(long millis)
        {
            // A negative value behaves unlike Java, which throws IllegalArgumentException. Here -1
            // sleeps forever and anything lower throws .NET's ArgumentOutOfRangeException.
            try { ST.Thread.Sleep((int)global::System.Math.Min(millis, int.MaxValue)); }
            catch (ST.ThreadInterruptedException) { throw new InterruptedException(); }
        }

        public new virtual object MemberwiseClone() => base.MemberwiseClone();
    }

    public static class System
    {
        public static java.io.PrintStream @out = new java.io.PrintStream(new java.io.StreamOutput(Console.OpenStandardOutput()));
        public static java.io.PrintStream err = new java.io.PrintStream(new java.io.StreamOutput(Console.OpenStandardError()));

        public static void setOut(java.io.PrintStream o) => @out = o;
        public static void setErr(java.io.PrintStream e) => err = e;
        public static long currentTimeMillis() => (DateTime.UtcNow.Ticks - 621355968000000000L) / TimeSpan.TicksPerMillisecond;

        public static void arraycopy(object src, int srcPos, object dest, int destPos, int length)
            => Array.Copy((Array)src, srcPos, (Array)dest, destPos, length);

        public static void exit(int status)
        {
            @out.flush();
            err.flush();
            Environment.Exit(status);
        }
    }

    public sealed class Integer
    {
        /// <summary>Optional sign and decimal digits only, as in Java.</summary>
        public static int parseInt(string s)
        {
            if (int.TryParse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out int v)) return v;
            throw new NumberFormatException("For input string: \"" + s + "\"");
        }

        public static string toString(int i) => i.ToString(CultureInfo.InvariantCulture);
        public static string toHexString(int i) => ((uint)i).ToString("x");
    }

    public sealed class Boolean
    {
        public static readonly Boolean TRUE = new Boolean(true), FALSE = new Boolean(false);
        private readonly bool value;

        public Boolean(bool value) { this.value = value; }
        public bool booleanValue() => value;
        public static Boolean valueOf(bool b) => b ? TRUE : FALSE;
        public static Boolean valueOf(string s) => valueOf(string.Equals(s, "true", StringComparison.OrdinalIgnoreCase));
        public override string ToString() => value ? "true" : "false";
    }

    public static class Double
    {
        /// <summary>Java's form: shortest digits, "33.0", "0.001", "1.0E7", "1.5E-5".</summary>
        public static string toString(double d)
        {
            if (double.IsNaN(d)) return "NaN";
            if (double.IsInfinity(d)) return d > 0 ? "Infinity" : "-Infinity";
            if (d == 0) return 1 / d < 0 ? "-0.0" : "0.0";
            double a = global::System.Math.Abs(d);
            string r = a.ToString("R", CultureInfo.InvariantCulture);
            int exp = 0, e = r.IndexOf('E');
            if (e >= 0)
            {
                exp = int.Parse(r.Substring(e + 1), CultureInfo.InvariantCulture);
                r = r.Substring(0, e);
            }
            int dot = r.IndexOf('.');
            string digits = dot < 0 ? r : r.Remove(dot, 1);
            int point = (dot < 0 ? r.Length : dot) + exp;   // value = 0.digits * 10^point
            int lead = 0;
            while (digits[lead] == '0') lead++;
            digits = digits.Substring(lead).TrimEnd('0');
            point -= lead;
            string s;
            if (a >= 1e-3 && a < 1e7)
                s = point <= 0 ? "0." + new string('0', -point) + digits
                  : point >= digits.Length ? digits + new string('0', point - digits.Length) + ".0"
                  : digits.Substring(0, point) + "." + digits.Substring(point);
            else
                s = digits.Substring(0, 1) + "." + (digits.Length > 1 ? digits.Substring(1) : "0") + "E" + (point - 1);
            return d < 0 ? "-" + s : s;
        }

        public static double parseDouble(string s)
        {
            // The TrimEnd removes every trailing suffix letter, so "1dd" parses, and null gives
            // NumberFormatException. Java rejects the first and throws NullPointerException for
            // the second.
            string t = s?.Trim().TrimEnd('d', 'D', 'f', 'F');
            if (double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out double v)) return v;
            throw new NumberFormatException("For input string: \"" + s + "\"");
        }
    }

    public static class Math
    {
        public const double PI = global::System.Math.PI;
        public static int min(int a, int b) => global::System.Math.Min(a, b);
        public static double cos(double a) => global::System.Math.Cos(a);
        public static double atan2(double y, double x) => global::System.Math.Atan2(y, x);
        public static double sqrt(double a) => global::System.Math.Sqrt(a);
    }

    public sealed class StringBuffer
    {
        private readonly StringBuilder sb;

        public StringBuffer() { sb = new StringBuilder(); }
        public StringBuffer append(string s) { sb.Append(s ?? "null"); return this; }
        public StringBuffer append(char c) { sb.Append(c); return this; }
        public StringBuffer append(int i) => append(Integer.toString(i));
        public StringBuffer append(long l) => append(l.ToString(CultureInfo.InvariantCulture));
        public override string ToString() => sb.ToString();
    }

    public sealed class Class
    {
        private readonly Type type;

        internal Class(Type type) { this.type = type; }

        /// <summary>
        /// Looks in the calling and entry assemblies, then all loaded ones: first by full name
        /// ('$' for nested classes), then by the simple name after the last '.'.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Class forName(string className)
        {
            var assemblies = new List<Assembly> { Assembly.GetCallingAssembly() };
            if (Assembly.GetEntryAssembly() != null) assemblies.Add(Assembly.GetEntryAssembly());
            assemblies.AddRange(AppDomain.CurrentDomain.GetAssemblies());
            string name = className.Replace('$', '+');
            foreach (Assembly a in assemblies)
            {
                Type t = a.GetType(name, false);
                if (t != null) return new Class(t);
            }
            // Java's forName has no such fallback and accepts only the fully qualified name.
            string simple = name.Substring(name.LastIndexOf('.') + 1);
            foreach (Assembly a in assemblies)
            {
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                    if (t != null && t.Name == simple) return new Class(t);
            }
            throw new ClassNotFoundException(className);
        }

        public object newInstance()
        {
            // A class whose parameterless constructor is not public gives InstantiationException
            // here, where Java throws IllegalAccessException.
            try { return Activator.CreateInstance(type); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            catch (MissingMethodException) { throw new InstantiationException(type.FullName); }
        }
    }

    /// <summary>Marks classes whose instances ObjectImpl.clone may copy.</summary>
    public interface Cloneable { }

    public class Exception : global::System.Exception
    {
        private readonly string message;

        public Exception() { }
        public Exception(string message) : base(message) { this.message = message; }
        public virtual void printStackTrace() => trace(this);
        public override string ToString() => message == null ? GetType().FullName : GetType().FullName + ": " + message;

        /// <summary>Prints Java's form of a stack trace to System.err.</summary>
        internal static void trace(global::System.Exception e)
        {
            lock (System.err)
            {
                System.err.println(e is Exception ? e.ToString() : e.GetType().FullName + ": " + e.Message);
                foreach (string line in (e.StackTrace ?? "").Split('\n'))
                    if (line.Trim().Length > 0) System.err.println("\t" + line.Trim());
            }
        }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException(string message) : base(message) { }
    }

    public class NumberFormatException : IllegalArgumentException
    {
        public NumberFormatException(string message) : base(message) { }
    }

    public class NegativeArraySizeException : RuntimeException
    {
        public NegativeArraySizeException() { }
    }

    public class InterruptedException : Exception
    {
        public InterruptedException() { }
    }

    public class CloneNotSupportedException : Exception
    {
        public CloneNotSupportedException(string message) : base(message) { }
    }

    public class ClassNotFoundException : Exception
    {
        public ClassNotFoundException(string message) : base(message) { }
    }

    public class InstantiationException : Exception
    {
        public InstantiationException(string message) : base(message) { }
    }
}
