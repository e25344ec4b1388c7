// Replaces the J# class library (vjslib): java.net, built on System.Net and System.Net.Sockets.
using System;
using System.Net;
using System.Net.Sockets;
using NetSocket = System.Net.Sockets.Socket;

namespace java.net
{
    public class SocketException : java.io.IOException
    {
        public SocketException(string message) : base(message) { }

        /// <summary>The java.net or java.io exception for a .NET socket or stream error.</summary>
        internal static Exception wrap(Exception e)
        {
            var se = e as System.Net.Sockets.SocketException ?? e.InnerException as System.Net.Sockets.SocketException;
            if (se != null)
            {
                switch (se.SocketErrorCode)
                {
                    case SocketError.TimedOut:
                    case SocketError.WouldBlock: return new SocketTimeoutException("Read timed out");
                    case SocketError.ConnectionRefused: return new ConnectException("Connection refused");
                    case SocketError.AddressAlreadyInUse: return new BindException("Address already in use");
                    default: return new SocketException(se.Message);
                }
            }
            if (e is ObjectDisposedException) return new SocketException("Socket is closed");
            if (e is System.IO.IOException) return new java.io.IOException(e.Message);
            return e;
        }

        internal static void run(Action a)
        {
            try { a(); }
            catch (Exception e) { throw wrap(e); }
        }
    }

    public class ConnectException : SocketException
    {
        public ConnectException(string message) : base(message) { }
    }

    public class BindException : SocketException
    {
        public BindException(string message) : base(message) { }
    }

    public class SocketTimeoutException : java.io.InterruptedIOException
    {
        public SocketTimeoutException(string message) : base(message) { }
    }

    public class UnknownHostException : java.io.IOException
    {
        public UnknownHostException(string message) : base(message) { }
    }

    /// <summary>Equal by address, so it can key a Hashtable; ToString gives Java's "host/1.2.3.4".</summary>
    public sealed class InetAddress
    {
        internal readonly IPAddress ip;
        private string host;

        internal InetAddress(IPAddress ip, string host)
        {
            this.ip = ip.IsIPv4MappedToIPv6 ? ip.MapToIPv4() : ip;
            this.host = host;
        }

        /// <summary>A literal address, or the first IPv4 (else first) address the name resolves to.</summary>
        public static InetAddress getByName(string host)
        {
            if (string.IsNullOrEmpty(host)) return new InetAddress(IPAddress.Loopback, "localhost");
            if (IPAddress.TryParse(host, out IPAddress literal)) return new InetAddress(literal, null);
            IPAddress[] all;
            try { all = Dns.GetHostAddresses(host); }
            catch (Exception e) { throw new UnknownHostException(host + ": " + e.Message); }
            if (all.Length == 0) throw new UnknownHostException(host);
            return new InetAddress(Array.Find(all, a => a.AddressFamily == AddressFamily.InterNetwork) ?? all[0], host);
        }

        public static InetAddress getLocalHost()
        {
            string name = Dns.GetHostName();
            InetAddress a = getByName(name);
            a.host = name;
            return a;
        }

        public string getHostAddress() => ip.ToString();

        public override string ToString() => host + "/" + getHostAddress();
        public override bool Equals(object o) => o is InetAddress a && a.ip.Equals(ip);
        public override int GetHashCode() => ip.GetHashCode();
    }

    public class Socket
    {
        private readonly NetSocket sock;
        private readonly InetAddress remote, local;
        private readonly int port, localPort;
        private NetworkStream stream;
        private java.io.InputStream input;
        private java.io.OutputStream output;
        private volatile bool closed;

        public Socket(string host, int port) : this(InetAddress.getByName(host), port) { }
        public Socket(InetAddress address, int port) : this(connect(address, port), address) { }

        internal Socket(NetSocket sock, InetAddress remote)
        {
            this.sock = sock;
            var r = (IPEndPoint)sock.RemoteEndPoint;
            var l = (IPEndPoint)sock.LocalEndPoint;
            this.remote = remote ?? new InetAddress(r.Address, null);
            port = r.Port;
            local = new InetAddress(l.Address, null);
            localPort = l.Port;
        }

        private static NetSocket connect(InetAddress address, int port)
        {
            var s = new NetSocket(address.ip.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                s.Connect(address.ip, port);
                return s;
            }
            catch (Exception e)
            {
                s.Close();
                throw wrapConnect(e);
            }
        }

        private static Exception wrapConnect(Exception e)
        {
            Exception j = SocketException.wrap(e);
            return j is SocketTimeoutException ? new ConnectException("Connection timed out") : j;
        }

        private NetworkStream net()
        {
            if (closed) throw new SocketException("Socket is closed");
            try { return stream ?? (stream = new NetworkStream(sock, true)); }
            catch (Exception e) { throw SocketException.wrap(e); }
        }

        /// <summary>
        /// A stream already made is handed back even after close(), unlike Java, which throws
        /// SocketException "Socket is closed" once the socket is closed.
        /// </summary>
        public virtual java.io.InputStream getInputStream() { lock (this) return input ?? (input = new java.io.StreamInput(net())); }
        public virtual java.io.OutputStream getOutputStream() { lock (this) return output ?? (output = new java.io.StreamOutput(net())); }

        public virtual InetAddress getInetAddress() => remote;
        public virtual int getPort() => port;
        public virtual InetAddress getLocalAddress() => local;
        public virtual int getLocalPort() => localPort;

        /// <summary>Shuts the connection down first so reads blocked in other threads end.</summary>
        public virtual void close()
        {
            lock (this)
            {
                if (closed) return;
                closed = true;
            }
            try { sock.Shutdown(SocketShutdown.Both); }
            catch (Exception) { }
            sock.Close();
        }
    }

    public class ServerSocket
    {
        private readonly NetSocket listener;

        /// <summary>A null bindAddr listens on every local address.</summary>
        public ServerSocket(int port, int backlog, InetAddress bindAddr)
        {
            IPAddress ip = bindAddr == null ? IPAddress.Any : bindAddr.ip;
            listener = new NetSocket(ip.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                listener.Bind(new IPEndPoint(ip, port));
                listener.Listen(backlog > 0 ? backlog : 50);
            }
            catch (Exception e)
            {
                listener.Close();
                throw SocketException.wrap(e);
            }
        }

        public virtual Socket accept()
        {
            try { return new Socket(listener.Accept(), null); }
            catch (Exception e) { throw SocketException.wrap(e); }
        }
    }

    public class DatagramSocket
    {
        internal readonly NetSocket sock;
        private readonly InetAddress local;
        private readonly int localPort;

        public DatagramSocket(int port, InetAddress laddr) : this(port, laddr, false) { }

        /// <summary>A null laddr binds every local address; reuse sets SO_REUSEADDR first.</summary>
        internal DatagramSocket(int port, InetAddress laddr, bool reuse)
        {
            IPAddress ip = laddr == null ? IPAddress.Any : laddr.ip;
            sock = new NetSocket(ip.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
            try
            {
                if (reuse) sock.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                sock.Bind(new IPEndPoint(ip, port));
                var l = (IPEndPoint)sock.LocalEndPoint;
                local = new InetAddress(l.Address, null);
                localPort = l.Port;
            }
            catch (Exception e)
            {
                sock.Close();
                throw SocketException.wrap(e);
            }
        }

        public virtual void send(DatagramPacket p)
            => SocketException.run(() => sock.SendTo((byte[])(object)p.getData(), 0, p.getLength(), SocketFlags.None, new IPEndPoint(p.getAddress().ip, p.getPort())));

        /// <summary>Fills p up to its buffer length; a longer datagram is cut short, as in Java.</summary>
        public virtual void receive(DatagramPacket p)
        {
            EndPoint from = new IPEndPoint(sock.AddressFamily == AddressFamily.InterNetworkV6 ? IPAddress.IPv6Any : IPAddress.Any, 0);
            int n;
            try { n = sock.ReceiveFrom((byte[])(object)p.getData(), 0, p.bufLength, SocketFlags.None, ref from); }
            catch (System.Net.Sockets.SocketException e) when (e.SocketErrorCode == SocketError.MessageSize) { n = p.bufLength; }
            catch (Exception e) { throw SocketException.wrap(e); }
            p.received(n, (IPEndPoint)from);
        }

        public virtual InetAddress getLocalAddress() => local;
        public virtual int getLocalPort() => localPort;
    }

    public class MulticastSocket : DatagramSocket
    {
        public MulticastSocket() : this(0) { }
        public MulticastSocket(int port) : base(port, null, true) { }

        /// <summary>
        /// This stub has no range check and passes any value on to the socket option; Java throws
        /// IllegalArgumentException for a TTL outside 0 to 255.
        /// </summary>
        public virtual void setTimeToLive(int ttl)
            => SocketException.run(() => sock.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastTimeToLive, ttl));

        /// <summary>The byte is taken unsigned, 0 to 255.</summary>
        public virtual void setTTL(sbyte ttl) => setTimeToLive(ttl & 0xFF);
    }

    public sealed class DatagramPacket
    {
        private readonly sbyte[] buf;
        private int length;
        internal int bufLength;
        private InetAddress address;
        private int port = -1;

        /// <summary>
        /// Any length is taken and also stored as the receive limit, unlike Java, which throws
        /// IllegalArgumentException when length is negative or longer than buf.
        /// </summary>
        public DatagramPacket(sbyte[] buf, int length) { this.buf = buf; this.length = bufLength = length; }

        public DatagramPacket(sbyte[] buf, int length, InetAddress address, int port) : this(buf, length)
        {
            this.address = address;
            this.port = port;
        }

        internal void received(int n, IPEndPoint from)
        {
            length = n;
            address = new InetAddress(from.Address, null);
            port = from.Port;
        }

        public sbyte[] getData() => buf;
        public int getLength() => length;
        /// <summary>Also the most the next receive takes.</summary>
        public void setLength(int length) => this.length = bufLength = length;
        public InetAddress getAddress() => address;
        public int getPort() => port;
    }
}
