using System;
using com.jalvivex.nsutil;

/// <summary>
/// The reading side of one connection: takes its lines, answers a login, and hands its packets
/// into the server. Its sender (APRSOutSocket) is the writing side.
/// </summary>
public class APRSSocket : java.lang.Thread
{
    /// <summary>When false, a client that has not logged in may send packets too.</summary>
    public static volatile bool loginRequired = true;

    public APRSSocketWrite APRSOutSocket;
    public String userLogin = "";
    public bool isInboundConnection = true;
    public volatile bool isVerified = false;
    public readonly acceptSocket parent;
    public readonly long connectTime = java.lang.System.currentTimeMillis();
    protected readonly sbyte[] buffer;
    private readonly java.net.Socket socket;

    public APRSSocket(String name) : base(javAPRSSrvrCore.connGroup, name)
    {
        buffer = new sbyte[LineInputStream.OSBufferSize];
    }

    /// <summary>
    /// Joins a connection's socket, its port and its sender, and starts both sides.
    /// </summary>
    public APRSSocket(acceptSocket parentIn, java.net.Socket socketIn, APRSSocketWrite writer)
        : this("Connection from " + socketIn.getInetAddress().getHostAddress() + ":" + socketIn.getPort())
    {
        parent = parentIn;
        socket = socketIn;
        APRSOutSocket = writer;
        writer.rcvSocket = this;
        isInboundConnection = !(parentIn is outboundSocket);
        isVerified = parentIn.isVerified;
        if (!loginRequired || !isInboundConnection)
            writer.isLoggedIn = true;
        parentIn.sl.add(this);
        writer.start();
        start();
    }

    /// <summary>
    /// Passcode of a callsign: its SSID dropped and upper case, hashed two characters at a time
    /// from 0x73E2, low 15 bits kept.
    /// </summary>
    public static int getPassword(String callsign)
    {
        String call = callsign.Trim().ToUpper();
        int dash = call.IndexOf('-');
        if (dash >= 0)
            call = call.Substring(0, dash);
        int hash = 0x73E2;
        for (int i = 0; i < call.Length; i += 2)
        {
            hash ^= call[i] << 8;
            if (i + 1 < call.Length)
                hash ^= call[i + 1];
        }
        return hash & 0x7FFF;
    }

    public override void run()
    {
        javAPRSSrvrCore.connLogList.sendPacket(inputQueue.serverPacket(this, "# Connected"));
        try
        {
            LineInputStream lis = new LineInputStream(socket.getInputStream(), buffer.Length);
            String line;
            while ((line = lis.readLine()) != null)
            {
                if (line.Length > 0)
                    processLine(line);
            }
        }
        catch (System.Exception)
        {
            // A reset or closed socket ends the connection like an orderly close.
        }
        APRSOutSocket.sendData(null);
        parent.removeConnect(this);
        javAPRSSrvrCore.connLogList.sendPacket(inputQueue.serverPacket(this, "# Disconnected"));
    }

    private void processLine(String line)
    {
        if (line[0] == '#')
        {
            if (line.StartsWith("#filter", StringComparison.OrdinalIgnoreCase) && javAPRSSrvrCore.sai != null)
                javAPRSSrvrCore.sai.setFilter(APRSOutSocket, line.Substring(7).Trim());
            return;
        }
        if (userLogin.Length == 0 && isInboundConnection && line.StartsWith("user ", StringComparison.OrdinalIgnoreCase))
        {
            login(line);
            return;
        }
        if (parent.allowReceive && (isVerified || !loginRequired || !isInboundConnection))
            inputQueue.add(new lineIn(this, javAPRSSrvrCore.getASCIIBytes(line)));
    }

    /// <summary>
    /// "user CALL pass CODE vers NAME VERSION [filter ...]": verified when CODE is the passcode of
    /// CALL. Answered with a logresp line; a login already in use on a single-login port is
    /// refused.
    /// </summary>
    private void login(String line)
    {
        String[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        String call = words.Length > 1 ? words[1] : "";
        bool verified = false;
        for (int i = 2; i < words.Length - 1; i++)
        {
            if (words[i].Equals("pass", StringComparison.OrdinalIgnoreCase))
            {
                int code;
                verified = Int32.TryParse(words[i + 1], out code) && code == getPassword(call);
                break;
            }
        }
        if (parent.singleLogin != null && acceptSocket.testSingles)
        {
            lock (parent.singleLogin)
            {
                if (parent.singleLogin.containsKey(call))
                {
                    APRSOutSocket.sendData(null);
                    return;
                }
                parent.singleLogin.put(call, this);
            }
        }
        userLogin = call;
        isVerified = isVerified || verified;
        javAPRSSrvrCore.callLogList.sendPacket(inputQueue.serverPacket(this, line));
        APRSOutSocket.sendBytes(javAPRSSrvrCore.getASCIIBytes("# logresp " + call + (verified ? " verified" : " unverified") + ", server " + javAPRSSrvrCore.userCall + "\r\n"));
        String filter = (String)parent.predefinedFilters.get("filter");
        int at = line.IndexOf(" filter ", StringComparison.OrdinalIgnoreCase);
        if (at >= 0)
            filter = line.Substring(at + 8).Trim();
        if (filter != null && javAPRSSrvrCore.sai != null)
            javAPRSSrvrCore.sai.setFilter(APRSOutSocket, filter);
        APRSOutSocket.isLoggedIn = true;
    }
}
