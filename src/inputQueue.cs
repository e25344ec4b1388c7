using System;
using com.jalvivex.nsutil;
using WB8ELKDPRSInterface;

/// <summary>
/// The server's one input: every line taken in is logged, checked and, when it is a new valid
/// packet, handed to every connection and upstream.
/// </summary>
public sealed class inputQueue : java.lang.Thread
{
    /// <summary>The last position of each station within the history time.</summary>
    public static readonly historyQueue historyCheck = new historyQueue();
    public static readonly dupeCheck dupes = new dupeCheck();
    private static readonly BlockingQueue lines = new BlockingQueue();
    private readonly upstreamDispatch upstream;

    public inputQueue(upstreamDispatch upstreamIn) : base(javAPRSSrvrCore.daemonGroup, "Input Queue")
    {
        upstream = upstreamIn;
        setDaemon(true);
        start();
    }

    public static void add(lineIn line)
    {
        line.rcvdTime = java.lang.System.currentTimeMillis();
        lines.add(line);
    }

    /// <summary>
    /// A line the server makes itself about a connection, for its logs.
    /// </summary>
    public static packet serverPacket(APRSSocket source, String text)
    {
        lineIn line = new lineIn(source, javAPRSSrvrCore.getASCIIBytes(text));
        line.rcvdTime = java.lang.System.currentTimeMillis();
        return new packet(line);
    }

    public override void run()
    {
        while (true)
        {
            lineIn line = (lineIn)lines.pull();
            try
            {
                process(new packet(line));
            }
            catch (System.Exception e)
            {
                java.lang.System.err.println(new java.util.Date().toGMTString() + " Input Queue: " + e);
            }
        }
    }

    private void process(packet inPacket)
    {
        javAPRSSrvrCore.logList.sendPacket(inPacket);
        if (!inPacket.isValid())
        {
            javAPRSSrvrCore.errList.sendPacket(inPacket);
            return;
        }
        if (isLooped(inPacket))
        {
            javAPRSSrvrCore.loopList.sendPacket(inPacket);
            return;
        }
        if (dupes.getDupe(inPacket) != null)
        {
            javAPRSSrvrCore.dupeList.sendPacket(inPacket);
            return;
        }
        if (inPacket.isPosit)
            historyCheck.getDupe(inPacket);
        javAPRSSrvrCore.sl.sendPacket(inPacket);
        if (upstream != null)
            upstream.dispatch(inPacket);
    }

    /// <summary>
    /// A packet whose path already holds this server's call has been here before.
    /// </summary>
    private static bool isLooped(packet inPacket)
    {
        foreach (String hop in inPacket.path.Split(','))
        {
            if (hop.TrimEnd('*').Equals(javAPRSSrvrCore.userCall, StringComparison.OrdinalIgnoreCase))
                return true;
        }
        return false;
    }
}
