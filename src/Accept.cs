/*
 * Listeners, one class per service, each start a thread when constructed and decide for every
 * incoming connection which writer, if any, serves it. Most TCP classes extend acceptSocket: they
 * pass a second argument from javAPRSSrvrCore to its constructor, add a suffix to the thread name,
 * set allowReceive and call start() last. In isConnectValid they return null or a new writer for
 * the socket. Public ports refuse peers found in excludeList, hub ports admit only peers in
 * hubsList or hubConnOk, and log ports admit only peers in logList. port1315Accept reads UDP
 * datagrams itself, and the console and status classes are bare threads that parse their address
 * and start.
 */
using System;
using System.Resources;
using System.Collections;
using WB8ELKDPRSInterface;

public sealed class port10151Accept : acceptSocket
{
    /// <summary>
    /// The base gets the port string and javAPRSSrvrCore.sl; the name suffix and allowReceive are
    /// set before start() launches the thread.
    /// </summary>
    public port10151Accept(String portStr): base(portStr, javAPRSSrvrCore.sl)
    {
        setName(getName() + " history port");
        allowReceive = false;
        start();
    }

    public override APRSSocketWrite isConnectValid(java.net.Socket newSocket)
    {
        // This is a deny-list check: a peer in excludeList gets null, so no writer, and any other
        // address, including one never seen before, gets a historySend on this socket.
        return  acceptSocket.excludeList.containsKey(newSocket.getInetAddress()) ? null : new historySend(newSocket);
    }
}




public sealed class port10152Accept: acceptSocket
{
    public port10152Accept(String portStr): base(portStr, javAPRSSrvrCore.sl)
    {
        setName(getName() + " no-echo port");
        // Unlike the history port, this one sets allowReceive to true, as do the msg-only,
        // client-only, IGate, echo and local-only ports.
        allowReceive = true;
        start();
    }

    public override APRSSocketWrite isConnectValid(java.net.Socket newSocket)
    {
        // The exclude check is the same as on the history port; only the writer type, noEchoSend,
        // differs.
        return  acceptSocket.excludeList.containsKey(newSocket.getInetAddress()) ? null : new noEchoSend(newSocket);
    }
}




public sealed class port10153Accept: acceptSocket
{
    public port10153Accept(String portStr): base(portStr, javAPRSSrvrCore.sl)
    {
        setName(getName() + " read-only port");
        allowReceive = false;
        start();
    }

    public override APRSSocketWrite isConnectValid(java.net.Socket newSocket)
    {
        return acceptSocket.excludeList.containsKey(newSocket.getInetAddress()) ? null : new readOnlySend(newSocket);
    }
}




public sealed class port10154Accept: acceptSocket
{
    public port10154Accept(String portStr): base(portStr, javAPRSSrvrCore.sl)
    {
        setName(getName() + " filtered history port");
        allowReceive = false;
        start();
    }

    public override APRSSocketWrite isConnectValid(java.net.Socket newSocket)
    {
        return acceptSocket.excludeList.containsKey(newSocket.getInetAddress()) ? null : new filteredHistorySend(newSocket);
    }
}




public class port1313Accept: acceptSocket
{
    /// <summary>
    /// This table is shared by every hub listener, including port1313LclAccept, and an address
    /// placed in it is admitted alongside those in acceptSocket.hubsList.
    /// </summary>
    public static readonly java.util.Hashtable hubConnOk = new java.util.Hashtable();

    public port1313Accept(String portStr): base(portStr, javAPRSSrvrCore.sl)
    {
        setName(getName() + " hub port");
        allowReceive = false;
        start();
    }

    public override APRSSocketWrite isConnectValid(java.net.Socket newSocket)
    {
        // This is an allow-list, the reverse of the public ports: only a peer that passes
        // isOnHubList gets a hubSend, and every other address gets null.
        return  isOnHubList(newSocket.getInetAddress()) ? new hubSend(newSocket) : null;
    }

    public bool isOnHubList(java.net.InetAddress connector)
    {
        // A null address is refused before any lookup, because containsKey on a
        // java.util.Hashtable throws on a null key; otherwise either table admits the address.
        return connector != null && (acceptSocket.hubsList.containsKey(connector) || hubConnOk.containsKey(connector));
    }
}




public sealed class port1313LclAccept: port1313Accept
{
    /// <summary>
    /// The hub constructor does the base setup, sets allowReceive to false and calls start(); this
    /// constructor only extends the name.
    /// </summary>
    public port1313LclAccept(String portStr): base(portStr)
    {
        setName(getName() + " + local-only data");
    }

    public override APRSSocketWrite isConnectValid(java.net.Socket newSocket)
    {
        // Admission is the same inherited isOnHubList check, but the writer is a localHubSend.
        return  isOnHubList(newSocket.getInetAddress()) ? new localHubSend(newSocket) : null;
    }
}




public sealed class port1314Accept: acceptSocket
{
    public port1314Accept(String portStr): base(portStr, javAPRSSrvrCore.sl)
    {
        setName(getName() + " msg-only port");
        allowReceive = true;
        start();
    }

    public override APRSSocketWrite isConnectValid(java.net.Socket newSocket)
    {
        return acceptSocket.excludeList.containsKey(newSocket.getInetAddress()) ? null : new msgOnlySend(newSocket);
    }
}




public sealed class port1314BAccept: acceptSocket
{
    public port1314BAccept(String portStr): base(portStr, javAPRSSrvrCore.sl)
    {
        // Each client-only listener gets its own singleConnect and singleLogin tables, assigned
        // before start(); the IGate port does the same.
        singleConnect = new java.util.Hashtable();
        singleLogin = new java.util.Hashtable();
        setName(getName() + " client-only port");
        allowReceive = true;
        start();
    }

    public override APRSSocketWrite isConnectValid(java.net.Socket newSocket)
    {
        return acceptSocket.excludeList.containsKey(newSocket.getInetAddress()) ? null : new clientOnlySend(newSocket);
    }
}




public sealed class port1314CAccept: acceptSocket
{
    public port1314CAccept(String portStr): base(portStr, javAPRSSrvrCore.sl)
    {
        singleConnect = new java.util.Hashtable();
        singleLogin = new java.util.Hashtable();
        setName(getName() + " IGate port");
        allowReceive = true;
        start();
    }

    public override APRSSocketWrite isConnectValid(java.net.Socket newSocket)
    {
        // portLocalAccept hands out this same IGateSend writer type.
        return acceptSocket.excludeList.containsKey(newSocket.getInetAddress()) ? null : new IGateSend(newSocket);
    }
}




public sealed class port1315Accept: APRSSocket
{
    /// <summary>
    /// This is a shared allow list of sender addresses: a datagram from one of them is accepted
    /// without a login line.
    /// </summary>
    public static readonly java.util.Hashtable UDPAllowed = new java.util.Hashtable();
    public readonly java.net.InetAddress localAddr;
    public readonly int localPort;

    private readonly String portName;
    /// <summary>
    /// One packet object wraps the inherited buffer and is reused for every datagram received.
    /// </summary>
    private readonly java.net.DatagramPacket dp;

    public port1315Accept(String portStr): base(portStr)
    {
        dp = new java.net.DatagramPacket(buffer, buffer.Length);
        portName = portStr;
        // For "h:1315", colon is 1, so localAddr comes from "h" and localPort is 1315. For "1315",
        // colon is -1 and Substring(0) is the whole string. A leading colon, as in ":1315", fails
        // colon > 0 and is treated as having no host.
        int colon = portStr.LastIndexOf(':');
        if (colon > 0)
        {
            localAddr = acceptSocket.getInetAddr(portStr.Substring(0, colon));
            localPort = java.lang.Integer.parseInt(portStr.Substring(colon + 1));
        }
        else
        {
            // With no host part localAddr is null, so the DatagramSocket bound in run() listens on
            // the wildcard address.
            localAddr = null;
            localPort = java.lang.Integer.parseInt(portStr.Substring(colon + 1));
        }

        setName("Listening on " + portStr + " UDP port");
        start();
    }

    /// <summary>
    /// Each datagram from an allowed address, or whose first line is a verified login, carries
    /// packet lines into the server.
    /// </summary>
    public override void run()
    {
        java.net.DatagramSocket ds;
        try
        {
            // Binding happens on the new thread, not in the constructor; if it fails, the error is
            // printed and the thread ends while the object stays built.
            ds = new java.net.DatagramSocket(localPort, localAddr);
        }
        catch (Exception e)
        {
            java.lang.System.err.println(getName() + ": " + e.Message);
            return;
        }
        while (true)
        {
            // receive shrinks the packet length to the datagram it got, so the length is reset to
            // the full buffer each time; without this, a longer datagram would be cut to the size
            // of an earlier, shorter one.
            dp.setLength(buffer.Length);
            ds.receive(dp);
            if (javAPRSSrvrCore.theApp != null)
                javAPRSSrvrCore.theApp.incUDPBytesIn(dp.getLength());
            // The whole buffer is decoded and then cut to this datagram's length, which drops
            // stale bytes left over from earlier datagrams. Splitting on both CR and LF leaves an
            // empty piece for each CRLF, and the loop skips those.
            String[] lines = javAPRSSrvrCore.getASCIIString(buffer, 0).Substring(0, dp.getLength()).Split('\r', '\n');
            // allowed is recomputed for each datagram, so a login in one datagram does not carry
            // over to the next one from the same sender.
            bool allowed = UDPAllowed.containsKey(dp.getAddress());
            for (int i = 0; i < lines.Length; i++)
            {
                String line = lines[i].Trim();
                if (line.Length == 0)
                    continue;
                // A user line is checked only while the datagram is not yet allowed. Once it is
                // allowed, a later user line falls to the else branch and is queued like any data
                // line. Lines before a login are dropped, and lines starting with '#' are never
                // queued.
                if (!allowed && line.StartsWith("user ", StringComparison.OrdinalIgnoreCase))
                {
                    String[] words = line.Split(' ');
                    // For "user CALL pass N", words[1] is CALL and words[3] is N, which must equal
                    // getPassword("CALL") written in decimal. A line with fewer than four words,
                    // or with doubled spaces that shift the words, leaves allowed false.
                    allowed = words.Length > 3 && words[3] == java.lang.Integer.toString(getPassword(words[1]));
                }
                else if (allowed && line[0] != '#')
                    inputQueue.add(new lineIn(this, javAPRSSrvrCore.getASCIIBytes(line), dp.getAddress(), dp.getPort()));
            }
        }
    }
}




public sealed class port14500Accept: java.lang.Thread
{
    private readonly java.net.InetAddress localAddr;
    private readonly int localPort;

    /// <summary>
    /// The thread joins acceptGroup and takes its name from the base constructor; the address
    /// parsing matches port1315Accept's.
    /// </summary>
    public port14500Accept(String portStr): base(javAPRSSrvrCore.acceptGroup, "Listening on " + portStr + " console port")
    {
        int colon = portStr.LastIndexOf(':');
        localAddr = (colon > 0) ? acceptSocket.getInetAddr(portStr.Substring(0, colon)) : null;
        localPort = java.lang.Integer.parseInt(portStr.Substring(colon + 1));
        start();
    }

    /// <summary>
    /// This prints only a timestamped header line to standard error, naming the port and, when one
    /// was given, the bound address; no exception detail is printed here.
    /// </summary>
    public void printException()
    {
        if (localAddr == null)
        {
            java.lang.System.err.println(new java.util.Date().toGMTString() + " Accept Exception on port " + localPort + ":");
        }
        else
        {
            java.lang.System.err.println(new java.util.Date().toGMTString() + " Accept Exception on port " + localAddr + ":" + localPort + ":");
        }
    }
}




public sealed partial class port14501Accept: java.lang.Thread
{
    private readonly java.net.InetAddress localAddr;
    private readonly int localPort;
    private readonly bool isHTML;

    public static readonly java.net.InetAddress invalidAddr = java.net.InetAddress.getByName("0.0.0.0");

    public port14501Accept(String portStr, bool isHTMLin) : base(javAPRSSrvrCore.acceptGroup, "Listening on " + portStr + " status port") 
    {
        isHTML = isHTMLin;
        int colon = portStr.LastIndexOf(':');
        localAddr = (colon > 0) ? acceptSocket.getInetAddr(portStr.Substring(0, colon)) : null;
        localPort = java.lang.Integer.parseInt(portStr.Substring(colon + 1));
        start();
    }

    public void printException()
    {
        if (localAddr == null)
        {
            java.lang.System.err.println(new java.util.Date().toGMTString() + " Accept Exception on port " + localPort + ":");
        }
        else
        {
            java.lang.System.err.println(new java.util.Date().toGMTString() + " Accept Exception on port " + localAddr + ":" + localPort + ":");
        }
    }

    public static bool isInvalidAddress(java.net.InetAddress localAddress)
    {
        // Calling Equals on invalidAddr means a null argument returns false instead of throwing.
        return invalidAddr.Equals(localAddress);
    }
}




public sealed class port14502Accept: acceptSocket
{
    /// <summary>
    /// Each log listener passes its own source from javAPRSSrvrCore instead of sl, but all six
    /// check the peer against acceptSocket.logList.
    /// </summary>
    public port14502Accept(String portStr): base(portStr, javAPRSSrvrCore.logList)
    {
        setName(getName() + " log port");
        allowReceive = false;
        start();
    }

    public override APRSSocketWrite isConnectValid(java.net.Socket newSocket)
    {
        // This is an allow-list: only addresses in logList get a writer. The error, call and
        // connection log ports use this same logSend type.
        return  acceptSocket.logList.containsKey(newSocket.getInetAddress()) ? new logSend(newSocket) : null;
    }
}




public sealed class port14503Accept: acceptSocket
{
    public port14503Accept(String portStr): base(portStr, javAPRSSrvrCore.errList)
    {
        setName(getName() + " error log port");
        allowReceive = false;
        start();
    }

    public override APRSSocketWrite isConnectValid(java.net.Socket newSocket)
    {
        return acceptSocket.logList.containsKey(newSocket.getInetAddress()) ? new logSend(newSocket) : null;
    }
}




public sealed class port14504Accept: acceptSocket
{
    public port14504Accept(String portStr): base(portStr, javAPRSSrvrCore.dupeList)
    {
        setName(getName() + " dupe log port");
        allowReceive = false;
        start();
    }

    public override APRSSocketWrite isConnectValid(java.net.Socket newSocket)
    {
        // Among the log ports, only the dupe log port uses dupeSend.
        return acceptSocket.logList.containsKey(newSocket.getInetAddress()) ? new dupeSend(newSocket) : null;
    }
}




public sealed class port14505Accept: acceptSocket
{
    public port14505Accept(String portStr): base(portStr, javAPRSSrvrCore.loopList)
    {
        setName(getName() + " looped packet log port");
        allowReceive = false;
        start();
    }

    public override APRSSocketWrite isConnectValid(java.net.Socket newSocket)
    {
        // loopSend is used only by the looped packet log port.
        return acceptSocket.logList.containsKey(newSocket.getInetAddress()) ? new loopSend(newSocket) : null;
    }
}




public sealed class port14506Accept: acceptSocket
{
    public port14506Accept(String portStr): base(portStr, javAPRSSrvrCore.callLogList)
    {
        setName(getName() + " call log port");
        allowReceive = false;
        start();
    }

    public override APRSSocketWrite isConnectValid(java.net.Socket newSocket)
    {
        return acceptSocket.logList.containsKey(newSocket.getInetAddress()) ? new logSend(newSocket) : null;
    }
}




public sealed class port14507Accept: acceptSocket
{
    public port14507Accept(String portStr): base(portStr, javAPRSSrvrCore.connLogList)
    {
        setName(getName() + " connection log port");
        allowReceive = false;
        start();
    }

    public override APRSSocketWrite isConnectValid(java.net.Socket newSocket)
    {
        return acceptSocket.logList.containsKey(newSocket.getInetAddress()) ? new logSend(newSocket) : null;
    }
}




public sealed class port2023Accept: acceptSocket
{
    public port2023Accept(String portStr): base(portStr, javAPRSSrvrCore.sl)
    {
        setName(getName() + " echo port");
        // This port pairs allowReceive set to true with an echoSend writer.
        allowReceive = true;
        start();
    }

    public override APRSSocketWrite isConnectValid(java.net.Socket newSocket)
    {
        return acceptSocket.excludeList.containsKey(newSocket.getInetAddress()) ? null : new echoSend(newSocket);
    }
}




public sealed class portLocalAccept: acceptSocket
{
    public portLocalAccept(String portStr): base(portStr, javAPRSSrvrCore.sl)
    {
        setName(getName() + " local-only port");
        allowReceive = true;
        // Among these listeners, only this one sets isLocalOnly, before start(). Its writer is
        // IGateSend, like the IGate port's, but it creates no singleConnect or singleLogin tables
        // of its own.
        isLocalOnly = true;
        start();
    }

    public override APRSSocketWrite isConnectValid(java.net.Socket newSocket)
    {
        return acceptSocket.excludeList.containsKey(newSocket.getInetAddress()) ? null : new IGateSend(newSocket);
    }
}
