using System;
using com.jalvivex.nsutil;

/// <summary>
/// The writing side of one connection: its thread takes what sendData queues and writes what
/// SendPacket makes of each packet. A null from SendPacket sends nothing.
/// </summary>
public abstract class APRSSocketWrite : java.lang.Thread
{
    public readonly BlockingQueue outputQueue = new BlockingQueue();
    public readonly java.net.Socket socket;
    public readonly java.net.InetAddress rmtAddr;
    public readonly int rmtPort;
    public readonly java.net.InetAddress localAddr;
    public readonly int localPort;
    /// <summary>The reading side of this connection.</summary>
    public APRSSocket rcvSocket;
    /// <summary>Packets are queued only once the client has logged in.</summary>
    public volatile bool isLoggedIn = false;
    /// <summary>A keepalive comment goes out after a silence.</summary>
    public bool keepAliveOK = true;
    /// <summary>Written before anything else, e.g. the login line of an outbound link.</summary>
    public sbyte[] verifyStr = null;
    /// <summary>Packets are dropped while too many wait in the queue.</summary>
    public bool checkDepth = true;
    /// <summary>False: the history goes out through SendPacket after the banner, before the live packets.</summary>
    public bool historyDone = true;
    public long bytesOut = 0;
    private readonly java.io.OutputStream os;

    /// <summary>
    /// A sender with no socket of its own, whose write override delivers the bytes.
    /// </summary>
    protected APRSSocketWrite(String name) : base(javAPRSSrvrCore.connGroup, name)
    {
    }

    public APRSSocketWrite(java.net.Socket socketIn) : base(javAPRSSrvrCore.connGroup, "Writer to " + socketIn.getInetAddress().getHostAddress() + ":" + socketIn.getPort())
    {
        socket = socketIn;
        os = socketIn.getOutputStream();
        rmtAddr = socketIn.getInetAddress();
        rmtPort = socketIn.getPort();
        localAddr = socketIn.getLocalAddress();
        localPort = socketIn.getLocalPort();
    }

    public abstract sbyte[] SendPacket(packet outPacket);

    /// <summary>
    /// Queues a packet for this connection; null closes the connection.
    /// </summary>
    public virtual void sendData(packet packetOut)
    {
        lock (outputQueue)
        {
            if (outputQueue.isCleared()) return;
            if (packetOut == null)
            {
                ClearConnection();
                return;
            }
            if (!isLoggedIn || (checkDepth && outputQueue.size() >= DefaultConfig.DefaultMaxQueueDepth))
                return;
            outputQueue.add(packetOut);
        }
    }

    /// <summary>
    /// Queues bytes to be written as they are, logged in or not.
    /// </summary>
    public void sendBytes(sbyte[] outBytes)
    {
        outputQueue.add(outBytes);
    }

    /// <summary>
    /// The filter of this connection, kept by the server adjunct, passes the packet or not.
    /// </summary>
    public sbyte[] doFilter(packet outPacket)
    {
        ServerAdjunctInterface adjunct = javAPRSSrvrCore.sai;
        return (adjunct != null && adjunct.passFilter(this, outPacket)) ? outPacket.cleanedPacket : null;
    }

    public void ClearConnection()
    {
        outputQueue.clear();
        closeConnection();
        try
        {
            if (socket != null) socket.close();
        }
        catch (System.Exception)
        {
        }
    }

    public virtual void closeConnection()
    {
    }

    public virtual void write(sbyte[] outBytes)
    {
        os.write(outBytes, 0, outBytes.Length);
        os.flush();
        bytesOut += outBytes.Length;
        if (javAPRSSrvrCore.theApp != null)
            javAPRSSrvrCore.theApp.incTCPBytesOut(outBytes.Length);
    }

    public override void run()
    {
        try
        {
            if (verifyStr != null)
                write(verifyStr);
            while (true)
            {
                object next = outputQueue.pull(keepAliveOK ? DefaultConfig.DefaultKeepAliveTime : 0);
                if (next == null)
                {
                    if (outputQueue.isCleared()) break;
                    write(javAPRSSrvrCore.versionLineCrLf);
                    continue;
                }
                sbyte[] outBytes = next is packet ? SendPacket((packet)next) : (sbyte[])next;
                if (outBytes != null)
                    write(outBytes);
                if (!historyDone)
                {
                    historyDone = true;
                    foreach (packet old in inputQueue.historyCheck.getHistory())
                    {
                        sbyte[] oldBytes = SendPacket(old);
                        if (oldBytes != null) write(oldBytes);
                    }
                }
            }
        }
        catch (System.Exception)
        {
            // A write to a closed or reset socket ends the connection.
        }
        ClearConnection();
    }
}
