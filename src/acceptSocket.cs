public abstract partial class acceptSocket : java.lang.Thread {
    public static readonly java.util.Hashtable hubsList;
    public static readonly java.util.Hashtable excludeList;
    public static readonly java.util.Hashtable logList;
    public static int connectBacklog;
    /// <summary>
    /// Compared by isInvalidAddress, which calls Equals on it, so it must be non-null before that
    /// is called.
    /// </summary>
    public static readonly java.net.InetAddress invalidAddr;
    private static readonly sbyte[] connectString;
    public static readonly sbyte[] portFull;
    public bool allowReceive;
    public bool isVerified;
    public bool isLocalOnly;
    public readonly socketList sl;
    public readonly java.net.InetAddress localAddr;
    public readonly int localPort;
    public static volatile bool testSingles;
    /// <summary>
    /// removeConnect cleans up both tables, one keyed by remote address and one by user login. It
    /// tests only singleConnect before using singleLogin, so the two must be set or left null
    /// together.
    /// </summary>
    public java.util.Hashtable singleConnect;
    public java.util.Hashtable singleLogin;
    /// <summary>
    /// Open connections on this listener; removeConnect lowers it under the instance lock.
    /// </summary>
    private int curConns;
    public readonly java.util.Properties predefinedFilters;
    public static volatile bool countInvalidAddrs;
    private java.net.InetAddress invalidAddress;
    private long InvalidAddrsCount;
    /// <summary>
    /// Null unless the port string asked for UDP and the UDPWriter got a socket; the UDPReader
    /// shares that socket.
    /// </summary>
    public readonly acceptSocket.UDPWriter outds;
    /// <summary>
    /// True only for an upper-case "U" suffix, while UDP itself is enabled by either case.
    /// </summary>
    public volatile bool UDPMandatory;
    public abstract APRSSocketWrite isConnectValid(java.net.Socket newSocket);
    /// <summary>
    /// The port string is an optional local address, a colon, the port, and an optional "U"/"u"
    /// suffix. For example, "host:14580U" uses host and port 14580 with UDP mandatory, while
    /// "14580u" leaves localAddr null and makes UDP optional.
    /// </summary>
    public acceptSocket(string portStr, socketList slIn) : base(javAPRSSrvrCore.acceptGroup, "Listening on " + portStr) {
        isVerified = false;
        isLocalOnly = false;
        singleConnect = null;
        singleLogin = null;
        curConns = 0;
        predefinedFilters = new java.util.Properties();
        invalidAddress = null;
        InvalidAddrsCount = 0L;
        UDPMandatory = false;
        sl = slIn;
        bool useUdp = portStr.ToUpper().EndsWith("U", System.StringComparison.Ordinal);
        UDPMandatory = portStr.EndsWith("U", System.StringComparison.Ordinal);
        if (useUdp) {
            portStr = portStr.Substring(0, portStr.Length - 1);
        }
        // LastIndexOf keeps any earlier colons in the address part, and a leading colon (index 0)
        // also gives a null address. A non-numeric port makes parseInt throw out of the
        // constructor.
        int colonPos = portStr.LastIndexOf(':');
        if (colonPos > 0) {
            localAddr = getInetAddr(portStr.Substring(0, colonPos));
        } else {
            localAddr = null;
        }
        localPort = java.lang.Integer.parseInt(portStr.Substring(colonPos + 1));
        if (useUdp) {
            acceptSocket.UDPWriter writer = new acceptSocket.UDPWriter(this, localPort, localAddr);
            // A null ds means the datagram socket could not be opened; then no reader is started
            // and outds stays null.
            if (writer.ds == null) {
                outds = null;
            } else {
                outds = writer;
                new acceptSocket.UDPReader(this, outds.ds);
            }
        } else {
            outds = null;
        }
        // Runs last, after every field above is set.
        setCommands();
    }
    /// <summary>
    /// Placeholder listener for outbound connections: port -1, no address, no UDP and no
    /// setCommands.
    /// </summary>
    public acceptSocket(socketList slIn) : base(javAPRSSrvrCore.acceptGroup, "Outbound Dummy Port Accept Thread") {
        isVerified = false;
        isLocalOnly = false;
        singleConnect = null;
        singleLogin = null;
        curConns = 0;
        predefinedFilters = new java.util.Properties();
        invalidAddress = null;
        InvalidAddrsCount = 0L;
        UDPMandatory = false;
        sl = slIn;
        localPort = -1;
        localAddr = null;
        outds = null;
    }
    /// <summary>
    /// When the socket reports no local address, falls back to localAddr and then to the host's own
    /// address.
    /// </summary>
    public static java.net.InetAddress getLocalAddress(java.net.Socket sock, java.net.InetAddress localAddr) {
        java.net.InetAddress address = sock.getLocalAddress();
        if (address == null) {
            if (localAddr == null) {
                address = java.net.InetAddress.getLocalHost();
            } else {
                address = localAddr;
            }
        }
        return address;
    }
    public static bool isInvalidAddress(java.net.InetAddress localAddress) {
        return invalidAddr.Equals(localAddress);
    }
    /// <summary>
    /// Writes to standard error only a timestamped heading that names the port, and the address if
    /// one is bound.
    /// </summary>
    public void printException() {
        if (localAddr == null) {
            java.lang.System.err.println(new java.util.Date().toGMTString() + " Accept Exception on port " + localPort + ":");
        } else {
            java.lang.System.err.println(new java.util.Date().toGMTString() + " Accept Exception on port " + localAddr + ":" + localPort + ":");
        }
    }
    /// <summary>
    /// Synchronized on this listener so curConns and the two tables change together. Outbound
    /// sockets skip the single-connection clean-up here.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void removeConnect(APRSSocket asIn) {
        sl.remove(asIn);
        curConns--;
        if (!(this is outboundSocket) && singleConnect != null) {
            singleConnect.remove(asIn.APRSOutSocket.rmtAddr);
            singleLogin.remove(asIn.userLogin);
        }
    }
    private sealed partial class UDPReader : java.lang.Thread {
        private readonly java.net.DatagramSocket ds;
        private readonly sbyte[] receiveBuf;
        private readonly java.net.DatagramPacket localdp;
        private acceptSocket parent;
        public UDPReader(acceptSocket parent, java.net.DatagramSocket ds) : base(javAPRSSrvrCore.udpGroup, "UDPReader - " + ds.getLocalAddress() + ":" + ds.getLocalPort()) {
            this.parent = parent;
            // One 512-byte buffer backs the single reusable DatagramPacket, so each datagram is
            // read into at most 512 bytes.
            receiveBuf = new sbyte[512];
            localdp = new java.net.DatagramPacket(receiveBuf, receiveBuf.Length);
            this.ds = ds;
            // The thread starts itself as the last step of construction, once every field is set;
            // the creating constructor keeps no reference to it.
            start();
        }
    }
    public sealed partial class UDPWriter : java.lang.Thread {
        public readonly java.net.DatagramSocket ds;
        private readonly com.jalvivex.nsutil.BlockingQueue outqueue;
        private acceptSocket parent;
        public void sendPacket(sbyte[] outpack, java.net.InetAddress IP, int port) {
            // The last two bytes are left off what is sent, and arrays of two bytes or fewer are
            // dropped. For example, a 10-byte array is queued as an 8-byte datagram to IP:port.
            if (outpack.Length > 2) {
                outqueue.add(new java.net.DatagramPacket(outpack, outpack.Length - 2, IP, port));
            }
        }
        /// <summary>
        /// Takes the next packet off outqueue, cast back from the queue's object type.
        /// </summary>
        private java.net.DatagramPacket getPacket() {
            return (java.net.DatagramPacket)outqueue.pull();
        }
    }
}
