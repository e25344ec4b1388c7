using System;
using com.jalvivex.nsutil;
using WB8ELKDPRSInterface;

/// <summary>
/// The link to an upstream APRS-IS server ("host:port"): logs in as this server and keeps the
/// link open, opening it again after a pause when it drops.
/// </summary>
public sealed class outboundSocket : acceptSocket
{
    public readonly String hostPort;
    /// <summary>True while the link is up.</summary>
    public static volatile bool isConnected = false;
    private readonly String host;
    private readonly int port;

    public outboundSocket(String hostPortIn) : base(javAPRSSrvrCore.outList)
    {
        hostPort = hostPortIn;
        int colon = hostPortIn.LastIndexOf(':');
        host = hostPortIn.Substring(0, colon);
        port = java.lang.Integer.parseInt(hostPortIn.Substring(colon + 1));
        setName("Outbound link to " + hostPortIn);
        allowReceive = true;
        isVerified = true;
        start();
    }

    /// <summary>
    /// "user CALL pass CODE vers NAME VERSION", then the login command stored for this host and
    /// port, if any.
    /// </summary>
    public String getLoginLine()
    {
        String login = "user " + javAPRSSrvrCore.userCall + " pass " + javAPRSSrvrCore.@params.getProperty("Validation", "-1")
            + " vers DPRSInterface " + javAPRSSrvrCore.versionString;
        String command = javAPRSSrvrCore.@params.getProperty("loginCommand;" + host + ";" + port, "").Trim();
        return command.Length > 0 ? login + " " + command : login;
    }

    public override APRSSocketWrite isConnectValid(java.net.Socket newSocket)
    {
        return new hubSend(newSocket, javAPRSSrvrCore.getASCIIBytes(getLoginLine() + "\r\n"));
    }

    public override void run()
    {
        while (true)
        {
            try
            {
                java.net.Socket link = new java.net.Socket(host, port);
                APRSSocket reader = new APRSSocket(this, link, isConnectValid(link));
                reader.userLogin = hostPort;
                isConnected = true;
                reader.join();
            }
            catch (System.Exception e)
            {
                java.lang.System.err.println(new java.util.Date().toGMTString() + " Upstream " + hostPort + ": " + e.Message);
            }
            isConnected = false;
            java.lang.Thread.sleep(DefaultConfig.DefaultReconnectTime);
        }
    }
}
