using System;
using java.lang;
using com.ms.vjsharp.lang;

namespace com.jalvivex.nsutil
{
    /// <summary>
    /// Byte constants of the APRS-IS line protocol.
    /// </summary>
    public sealed class Consts
    {
        public const sbyte CR = 13;
        public const sbyte LF = 10;
    }

    /// <summary>
    /// Defaults of the server's tunable settings; the parameters of the same names override them.
    /// </summary>
    public sealed class DefaultConfig
    {
        public const int DefaultOSBufferSize = 8192;
        /// <summary>Milliseconds a message is held for its addressee's position.</summary>
        public const int defaultMsgHoldTime = 1800000;
        public const bool DefaultUseHistoryQueue = true;
        public const sbyte DefaultMulticastTTL = 1;
        /// <summary>Milliseconds within which a repeat of a packet is a duplicate.</summary>
        public const int DefaultDupeTime = 30000;
        /// <summary>Milliseconds a station's last position stays in the history.</summary>
        public const int DefaultHistoryTime = 1800000;
        /// <summary>Milliseconds of silence after which a keepalive comment is sent.</summary>
        public const int DefaultKeepAliveTime = 20000;
        /// <summary>Queued lines past which a slow connection's packets are dropped.</summary>
        public const int DefaultMaxQueueDepth = 1000;
        /// <summary>Milliseconds between attempts to open the upstream link.</summary>
        public const int DefaultReconnectTime = 5000;
    }

    /// <summary>
    /// An unsynchronized string buffer with the StringBuffer calls the code uses.
    /// </summary>
    public sealed class nsStringBuffer
    {
        private readonly System.Text.StringBuilder sb;

        public nsStringBuffer() { sb = new System.Text.StringBuilder(); }

        public nsStringBuffer(String str) { sb = new System.Text.StringBuilder(str); }

        public nsStringBuffer append(String str) { sb.Append(str); return this; }

        public nsStringBuffer append(char c) { sb.Append(c); return this; }

        public nsStringBuffer append(int i) { sb.Append(i); return this; }

        public nsStringBuffer insert(int offset, String str) { sb.Insert(offset, str); return this; }

        public int length() { return sb.Length; }

        public void setLength(int newLength) { sb.Length = newLength; }

        public char charAt(int index) { return sb[index]; }

        public void setCharAt(int index, char c) { sb[index] = c; }

        public override String ToString() { return sb.ToString(); }
    }

    /// <summary>
    /// A first-in first-out queue whose pull waits for an entry. Once cleared it takes nothing more
    /// and every pull returns null.
    /// </summary>
    public sealed class BlockingQueue
    {
        private readonly java.util.Vector queue = new java.util.Vector();
        private bool cleared = false;

        public void add(object o)
        {
            lock (this)
            {
                if (cleared) return;
                queue.addElement(o);
                ObjectImpl.notifyAll(this);
            }
        }

        public object pull()
        {
            return pull(0);
        }

        /// <summary>
        /// Waits at most timeout milliseconds (0: no limit); null on timeout or when cleared.
        /// </summary>
        public object pull(long timeout)
        {
            lock (this)
            {
                if (queue.size() == 0 && !cleared)
                {
                    ObjectImpl.wait(this, timeout);
                }
                if (cleared || queue.size() == 0) return null;
                object o = queue.elementAt(0);
                queue.removeElementAt(0);
                return o;
            }
        }

        public int size()
        {
            lock (this) return queue.size();
        }

        public bool isCleared()
        {
            lock (this) return cleared;
        }

        public void clear()
        {
            lock (this)
            {
                cleared = true;
                queue.removeAllElements();
                ObjectImpl.notifyAll(this);
            }
        }
    }
}
