// Replaces the J# class library (vjslib): java.io, built on System.IO streams; bytes map to chars one to one.
using System;
using System.Text;

namespace java.io
{
    public class IOException : java.lang.Exception
    {
        public IOException(string message) : base(message) { }
    }

    public class InterruptedIOException : IOException
    {
        public InterruptedIOException(string message) : base(message) { }
    }

    public abstract class InputStream
    {
        /// <summary>Reads up to len bytes; -1 at the end.</summary>
        public abstract int read(sbyte[] b, int off, int len);
    }

    public abstract class OutputStream
    {
        public abstract void write(int b);
        public virtual void write(sbyte[] b) => write(b, 0, b.Length);

        public abstract void write(sbyte[] b, int off, int len);

        /// <summary>Java's base stream buffers nothing.</summary>
        public virtual void flush() { }
    }

    /// <summary>A java.io stream over a .NET stream (console or socket).</summary>
    internal sealed class StreamInput : InputStream
    {
        private readonly System.IO.Stream s;

        internal StreamInput(System.IO.Stream s) { this.s = s; }

        public override int read(sbyte[] b, int off, int len)
        {
            if (len == 0) return 0;
            try
            {
                int n = s.Read((byte[])(object)b, off, len);
                return n == 0 ? -1 : n;
            }
            catch (Exception e) { throw java.net.SocketException.wrap(e); }
        }
    }

    internal sealed class StreamOutput : OutputStream
    {
        private readonly System.IO.Stream s;

        internal StreamOutput(System.IO.Stream s) { this.s = s; }

        public override void write(int b)
        {
            try { s.WriteByte((byte)b); }
            catch (Exception e) { throw java.net.SocketException.wrap(e); }
        }

        public override void write(sbyte[] b, int off, int len)
        {
            try { s.Write((byte[])(object)b, off, len); }
            catch (Exception e) { throw java.net.SocketException.wrap(e); }
        }

        public override void flush()
        {
            try { s.Flush(); }
            catch (Exception e) { throw java.net.SocketException.wrap(e); }
        }
    }

    /// <summary>
    /// Writes each char as one byte (its low 8 bits); println ends lines with "\r\n". Like Java's,
    /// it never throws: an IOException is dropped.
    /// </summary>
    public class PrintStream : OutputStream
    {
        private readonly OutputStream @out;

        public PrintStream(OutputStream @out) { this.@out = @out; }

        public override void write(int b)
        {
            lock (this)
            {
                // Java's PrintStream also records such a failure in an error flag that checkError
                // reports; this stub has no flag, so a dropped write leaves no trace.
                try { @out.write(b); }
                catch (IOException) { }
            }
        }

        public override void write(sbyte[] b, int off, int len)
        {
            lock (this)
            {
                try { @out.write(b, off, len); }
                catch (IOException) { }
            }
        }

        public override void flush()
        {
            lock (this)
            {
                try { @out.flush(); }
                catch (IOException) { }
            }
        }

        public virtual void print(string s)
        {
            s = s ?? "null";
            var b = new sbyte[s.Length];
            // Each char is cut to its low 8 bits, so one past 255 comes out as that byte. Java's
            // print encodes with the platform charset instead.
            com.ms.vjsharp.lang.StringImpl.getBytes(s, 0, s.Length, b, 0);
            write(b, 0, b.Length);
        }

        /// <summary>
        /// This always ends the line with "\r\n", whereas Java's println uses the platform's line
        /// separator.
        /// </summary>
        public virtual void println(string s) => print((s ?? "null") + "\r\n");
    }

    public abstract class Reader
    {
        /// <summary>Reads up to len chars; -1 at the end.</summary>
        public abstract int read(char[] cbuf, int off, int len);
    }

    /// <summary>Decodes bytes one to one into chars (ISO-8859-1).</summary>
    public class InputStreamReader : Reader
    {
        private readonly InputStream @in;

        public InputStreamReader(InputStream @in) { this.@in = @in; }

        public override int read(char[] cbuf, int off, int len)
        {
            var b = new sbyte[len];
            int n = @in.read(b, 0, len);
            for (int i = 0; i < n; i++) cbuf[off + i] = (char)(b[i] & 0xFF);
            return n;
        }
    }

    public class BufferedReader : Reader
    {
        private readonly Reader @in;
        private readonly char[] buf = new char[8192];
        private int pos, end;
        private bool skipLF;

        public BufferedReader(Reader @in) { this.@in = @in; }

        private bool fill()
        {
            if (pos < end) return true;
            int n = @in.read(buf, 0, buf.Length);
            if (n <= 0) return false;
            pos = 0;
            end = n;
            return true;
        }

        /// <summary>
        /// Unlike Java's, this read ignores skipLF. After readLine stops at a '\r', the '\n' that
        /// follows is returned here instead of being skipped.
        /// </summary>
        public override int read(char[] cbuf, int off, int len)
        {
            if (!fill()) return -1;
            int n = Math.Min(len, end - pos);
            Array.Copy(buf, pos, cbuf, off, n);
            pos += n;
            return n;
        }

        /// <summary>A line ended by "\n", "\r" or "\r\n", without its ending; null at the end.</summary>
        public virtual string readLine()
        {
            StringBuilder sb = null;
            while (fill())
            {
                if (skipLF)
                {
                    skipLF = false;
                    if (buf[pos] == '\n')
                    {
                        pos++;
                        continue;
                    }
                }
                int i = pos;
                while (i < end && buf[i] != '\n' && buf[i] != '\r') i++;
                (sb = sb ?? new StringBuilder()).Append(buf, pos, i - pos);
                pos = i;
                if (i < end)
                {
                    skipLF = buf[i] == '\r';
                    pos++;
                    return sb.ToString();
                }
            }
            return sb?.ToString();
        }
    }
}
