using System;
using System.Runtime.CompilerServices;
using com.jalvivex.nsutil;

public abstract partial class acceptSocket
{
    static acceptSocket()
    {
        hubsList = new java.util.Hashtable();
        excludeList = new java.util.Hashtable();
        logList = new java.util.Hashtable();
        connectBacklog = 50;
        testSingles = true;
        invalidAddr = java.net.InetAddress.getByName("0.0.0.0");
        connectString = javAPRSSrvrCore.versionLineCrLf;
        portFull = javAPRSSrvrCore.getASCIIBytes("# Port full\r\n");
    }

    /// <summary>
    /// The address of a host name or numeric address; null when it can't be resolved.
    /// </summary>
    public static java.net.InetAddress getInetAddr(String hostName)
    {
        try
        {
            return java.net.InetAddress.getByName(hostName.Trim());
        }
        catch (System.Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// The filter that the parameter "filter;PORT" gives every connection of this port at login.
    /// </summary>
    private void setCommands()
    {
        String filter = javAPRSSrvrCore.getListParam("filter;" + localPort);
        if (filter.Length > 0)
            predefinedFilters.put("filter", filter);
    }

    public override void run()
    {
        listen(localPort, localAddr, addConnect, printException);
    }

    /// <summary>
    /// Listens on the port, on every address when addr is null, and hands each caller to handle.
    /// A failure is told by report and its message; only one to open the port ends the listening.
    /// </summary>
    public static void listen(int port, java.net.InetAddress addr, Action<java.net.Socket> handle, Action report)
    {
        java.net.ServerSocket listener;
        try
        {
            listener = new java.net.ServerSocket(port, connectBacklog, addr);
        }
        catch (System.Exception e)
        {
            report();
            java.lang.System.err.println(e.Message);
            return;
        }
        while (true)
        {
            try
            {
                handle(listener.accept());
            }
            catch (System.Exception e)
            {
                report();
                java.lang.System.err.println(e.Message);
            }
        }
    }

    /// <summary>
    /// Admits a caller that isConnectValid gives a sender, one per address on a single-connection
    /// port; the banner goes out first.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    private void addConnect(java.net.Socket newSocket)
    {
        java.net.InetAddress rmt = newSocket.getInetAddress();
        APRSSocketWrite writer = null;
        if (!(testSingles && singleConnect != null && singleConnect.containsKey(rmt)))
            writer = isConnectValid(newSocket);
        if (writer == null)
        {
            newSocket.close();
            return;
        }
        if (singleConnect != null)
            singleConnect.put(rmt, "");
        curConns++;
        writer.sendBytes(connectString);
        new APRSSocket(this, newSocket, writer);
    }

    private sealed partial class UDPReader
    {
        /// <summary>
        /// Lines in a datagram from the address of one of this port's connections enter the
        /// server as that connection's lines.
        /// </summary>
        public override void run()
        {
            while (true)
            {
                try
                {
                    localdp.setLength(receiveBuf.Length);
                    ds.receive(localdp);
                    if (javAPRSSrvrCore.theApp != null)
                        javAPRSSrvrCore.theApp.incUDPBytesIn(localdp.getLength());
                    foreach (APRSSocket conn in parent.sl.getSockets())
                    {
                        if (conn.APRSOutSocket != null && localdp.getAddress().Equals(conn.APRSOutSocket.rmtAddr))
                        {
                            String text = com.ms.vjsharp.lang.StringImpl.createString(receiveBuf, 0, 0, localdp.getLength());
                            foreach (String line in text.Split('\r', '\n'))
                                if (line.Trim().Length > 0)
                                    inputQueue.add(new lineIn(conn, javAPRSSrvrCore.getASCIIBytes(line.Trim())));
                            break;
                        }
                    }
                }
                catch (System.Exception e)
                {
                    java.lang.System.err.println(getName() + ": " + e.Message);
                    return;
                }
            }
        }
    }

    public sealed partial class UDPWriter
    {
        public UDPWriter(acceptSocket parentIn, int port, java.net.InetAddress addr) : base(javAPRSSrvrCore.udpGroup, "UDPWriter - " + addr + ":" + port)
        {
            parent = parentIn;
            outqueue = new BlockingQueue();
            try
            {
                ds = new java.net.DatagramSocket(port, addr);
                start();
            }
            catch (System.Exception e)
            {
                java.lang.System.err.println(getName() + ": " + e.Message);
                ds = null;
            }
        }

        public override void run()
        {
            java.net.DatagramPacket dp;
            while ((dp = getPacket()) != null)
            {
                try
                {
                    ds.send(dp);
                    if (javAPRSSrvrCore.theApp != null)
                        javAPRSSrvrCore.theApp.incUDPBytesOut(dp.getLength());
                }
                catch (System.Exception e)
                {
                    java.lang.System.err.println(getName() + ": " + e.Message);
                }
            }
        }
    }
}
