/*
 * Holds the server's process-wide state: version text, parameter sets, socket lists, thread
 * groups, the filtered port list and per-instance traffic counters. The static constructor builds
 * the CR LF terminated version line, the shared Properties object, the initial encrypted password,
 * every socketList and the daemon thread groups, so all of these exist before any other member is
 * touched. Helper methods fill lookup tables from semicolon-separated parameters, compare a
 * password against the stored encrypted one, and convert between strings and sbyte arrays.
 */
using System;

using java.io;
using java.lang;
using com.jalvivex.nsutil;
using java.net;
using java.text;
using java.util;
using System.Runtime.CompilerServices;
using com.ms.vjsharp.lang;

#pragma warning disable 108

sealed public partial class javAPRSSrvrCore
{

    private upstreamDispatch upstream = null;

    public static javAPRSSrvrCore theApp = null;

    public const String versionString = "3.14b06";

    public const String copyrightString = "Copyright © 2009 - Sam Sample";

    public const String unproto = "APJS3E";

    public static readonly String versionComment = "# " + versionString + " APRS © 2006 - Sam Sample javAPRSSrvr " + versionString + " http://www.aprs-relay.example";

    /// <summary>
    /// The version comment's bytes followed by CR and LF, built in the static constructor so it can
    /// be written as a ready-made line.
    /// </summary>
    public static readonly sbyte[] versionLineCrLf;

    public static readonly Properties defaultParams;

    /// <summary>
    /// Starts as the very same Properties object as defaultParams, not a copy.
    /// </summary>
    public static readonly Properties @params;

    public static String configFile = null;

    public static volatile bool isInCommandMode = false;

    /// <summary>
    /// When true, LineInputStream.getLine calls Thread.yield after each read that still has no line
    /// terminator.
    /// </summary>
    public static bool yieldThreads = true;

    /// <summary>
    /// Milliseconds counted from DateTime's tick origin rather than the Unix epoch, taken when the
    /// class is initialised.
    /// </summary>
    public static readonly long startTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;

    private long TCPBytesIn = 0;

    private long TCPBytesOut = 0;

    private long UDPBytesIn = 0;

    private long UDPBytesOut = 0;

    /// <summary>
    /// The counters are longs, so the getters are synchronized as well as the increments; each call
    /// locks on this instance.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void incTCPBytesIn(int incAmt)
    {
        TCPBytesIn += incAmt;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public long getTCPBytesIn()
    {
        return TCPBytesIn;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void incTCPBytesOut(int incAmt)
    {
        TCPBytesOut += incAmt;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public long getTCPBytesOut()
    {
        return TCPBytesOut;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void incUDPBytesIn(int incAmt)
    {
        UDPBytesIn += incAmt;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public long getUDPBytesIn()
    {
        return UDPBytesIn;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void incUDPBytesOut(int incAmt)
    {
        UDPBytesOut += incAmt;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public long getUDPBytesOut()
    {
        return UDPBytesOut;
    }

    public static String userCall;

    public static String AdminInfo;

    public static string encryptedPwd;

    public static bool isBackground = false;

    public static readonly socketList sl;

    public static readonly socketList logList;

    public static readonly socketList errList;

    public static readonly socketList dupeList;

    public static readonly socketList loopList;

    public static readonly socketList outList;

    public static readonly socketList callLogList;

    public static readonly socketList connLogList;

    public static readonly socketList TNCLogList;

    public static StoSUDP stosport = null;

    public static ServerAdjunctInterface sai = null;

    public static readonly Vector filteredPorts;

    public static IGateInterface igate = null;

    public static IGateAdjunctSocket iSocket = null;

    public static readonly java.lang.ThreadGroup daemonGroup;

    public static readonly java.lang.ThreadGroup outboundGroup;

    public static readonly java.lang.ThreadGroup acceptGroup;

    public static readonly java.lang.ThreadGroup statusGroup;

    public static readonly java.lang.ThreadGroup connGroup;

    public static readonly java.lang.ThreadGroup udpGroup;



    /// <summary>
    /// Clears the table, then adds one key per semicolon-separated token of the parameter. Each
    /// token is resolved and then resolved again from its numeric host address; if that second
    /// lookup yields a different non-null address, the second one is stored. Tokens that do not
    /// resolve are skipped, and the empty-string value makes the table act as a set.
    /// </summary>
    private static void initLookupList(Hashtable lookupList, String lookupParam)
    {
        lock (lookupList)
        {
            lookupList.clear();
            StringTokenizer st = new StringTokenizer(getListParam(lookupParam), ";");
            while (st.hasMoreTokens())
            {
                InetAddress newAddr = acceptSocket.getInetAddr(st.nextToken());
                if (newAddr != null)
                {
                    InetAddress tAddr = acceptSocket.getInetAddr(newAddr.getHostAddress());
                    if ((tAddr != null) && !newAddr.Equals(tAddr))
                    {
                        newAddr = tAddr;
                    }
                    lookupList.put(newAddr, "");
                }
            }
        }
    }

    /// <summary>
    /// Same as initLookupList but stores the raw tokens, so "a;b;a" leaves two keys.
    /// </summary>
    private static void initLookupText(Hashtable lookupList, String lookupParam)
    {
        lock (lookupList)
        {
            lookupList.clear();
            StringTokenizer st = new StringTokenizer(getListParam(lookupParam), ";");
            while (st.hasMoreTokens())
            {
                lookupList.put(st.nextToken(), "");
            }
        }
    }

    /// <summary>
    /// The mandatory entries are added after the parameter's tokens, so they are present even when
    /// the parameter leaves them out.
    /// </summary>
    private static void initLookupText(Hashtable lookupList, String lookupParam, String mandatories)
    {
        lock (lookupList)
        {
            lookupList.clear();
            StringTokenizer st = new StringTokenizer(getListParam(lookupParam), ";");
            while (st.hasMoreTokens())
            {
                lookupList.put(st.nextToken(), "");
            }
            st = new StringTokenizer(mandatories, ";");
            while (st.hasMoreTokens())
            {
                lookupList.put(st.nextToken(), "");
            }
        }
    }

    /// <summary>
    /// When no password is stored and none is given, this succeeds without encrypting; otherwise it
    /// compares the stored value with the encryption of the given text.
    /// </summary>
    private static bool isPassword(String clearTextPwd)
    {
        if ((StringImpl.length(javAPRSSrvrCore.encryptedPwd) == 0) && (StringImpl.length(clearTextPwd) == 0))
        {
            return (true);
        }
        else
        {
            return (StringImpl.equals(javAPRSSrvrCore.encryptedPwd, javAPRSSrvrCore.encryptPassword(clearTextPwd)));
        }
    }

    /// <summary>
    /// The array is as long as the string, so each char yields exactly one byte; an empty string
    /// returns an empty array without the copy call.
    /// </summary>
    public static sbyte[] getASCIIBytes(String inString)
    {
        sbyte[] outBytes = new sbyte[inString.Length];
        if (outBytes.Length > 0)
        {
            StringImpl.getBytes(inString, 0, outBytes.Length, outBytes, 0);
        }
        return (outBytes);
    }

    public static String getASCIIString(sbyte[] inbytes)
    {
        return (StringImpl.createString(inbytes, 0));
    }

    /// <summary>
    /// Converts from startPoint to the end with a zero high byte; with 10 bytes and startPoint 3,
    /// the result has 7 chars.
    /// </summary>
    public static String getASCIIString(sbyte[] inbytes, int startPoint)
    {
        return (StringImpl.createString(inbytes, 0, startPoint, inbytes.Length - startPoint));
    }

    public object MemberwiseClone()
    {
        ObjectImpl.clone(this);
        return (base.MemberwiseClone());
    }

    public override String ToString()
    {
        return (ObjectImpl.jloToString(this));
    }

    static javAPRSSrvrCore()
    {
        // A TTL of 0 disables address caching, so each lookup, including the double lookup in
        // initLookupList, queries name resolution afresh.
        java.security.Security.setProperty("networkaddress.cache.ttl", "0");
        // Two extra bytes: for an N-char comment, CR goes at index N and LF at N+1.
        sbyte[] versionBytes = new sbyte[javAPRSSrvrCore.versionComment.Length + 2];
        StringImpl.getBytes(javAPRSSrvrCore.versionComment, 0, javAPRSSrvrCore.versionComment.Length, versionBytes, 0);
        versionBytes[versionBytes.Length - 2] = Consts.CR;
        versionBytes[versionBytes.Length - 1] = Consts.LF;
        versionLineCrLf = versionBytes;
        @params = defaultParams = new Properties();
        encryptedPwd = encryptPassword(null);
        sl = new socketList();
        logList = new socketList();
        errList = new socketList();
        dupeList = new socketList();
        loopList = new socketList();
        outList = new socketList();
        callLogList = new socketList();
        connLogList = new socketList();
        TNCLogList = new socketList();
        filteredPorts = new Vector();
        // Every group is marked daemon, so threads in them do not keep the process alive.
        daemonGroup = new java.lang.ThreadGroup("Daemon Threads");
        daemonGroup.setDaemon(true);
        outboundGroup = new java.lang.ThreadGroup("Outbound Connection Threads");
        outboundGroup.setDaemon(true);
        acceptGroup = new java.lang.ThreadGroup("Inbound Connection Threads");
        acceptGroup.setDaemon(true);
        statusGroup = new java.lang.ThreadGroup("Status Port Threads");
        statusGroup.setDaemon(true);
        connGroup = new java.lang.ThreadGroup("Custom Connection Threads");
        connGroup.setDaemon(true);
        udpGroup = new java.lang.ThreadGroup("UDP Port Threads");
        udpGroup.setDaemon(true);
    }
}
