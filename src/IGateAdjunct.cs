using System;
using com.jalvivex.nsutil;

/// <summary>
/// The IGate (IGateAdjunct): gates the radio's GPS-A and GPS-mode reports to APRS-IS, messages
/// for stations heard on RF to the radio, and beacons its own position. Its thread is the beacon.
/// </summary>
public class IGateAdjunct : java.lang.Thread, IGateInterface
{
    /// <summary>The connection to the radio link; null until Start hands it over.</summary>
    internal volatile TNCSerialInterface radio = null;
    private IGateAdjunctSocket socket;
    private String call;
    private bool gateToRF;
    private String beaconText = null;
    private int positInterval;
    /// <summary>Call heard on RF (upper case) -> time last heard.</summary>
    private readonly java.util.Hashtable heard = new java.util.Hashtable();
    /// <summary>The last valid GPS fix, "DDMM.hhN" and "DDDMM.hhW"; null when none is waiting.</summary>
    private String fixLat = null, fixLon = null;

    public IGateAdjunct() : base(javAPRSSrvrCore.daemonGroup, "IGate Beacon")
    {
    }

    public void init(java.util.Properties config)
    {
        call = config.getProperty("IGateCall", "").Trim();
        gateToRF = config.getProperty("IGateGateToRF", "false").Trim().Equals("true");
        String interval = config.getProperty("IGatePositInterval", "0").Trim();
        positInterval = interval.Length == 0 ? 0 : java.lang.Integer.parseInt(interval);
        String lat = config.getProperty("IGateLat", "").Trim();
        String lon = config.getProperty("IGateLon", "").Trim();
        String symbol = config.getProperty("IGateSymbol", "/&").Trim();
        if (lat.Length > 0 && lon.Length > 0)
            beaconText = "!" + aprsPos(java.lang.Double.parseDouble(lat), 2, 'N', 'S') + symbol[0]
                + aprsPos(java.lang.Double.parseDouble(lon), 3, 'E', 'W') + symbol[1] + config.getProperty("IGatePositCmt", "").Trim();
        socket = new IGateAdjunctSocket(this, call);
        javAPRSSrvrCore.iSocket = socket;
        javAPRSSrvrCore.sl.add(socket);
    }

    public void setRadio(TNCSerialInterface radioIn)
    {
        radio = radioIn;
        socket.start();
        if (beaconText != null)
            start();
    }

    /// <summary>
    /// Decimal degrees as "DDMM.hhN" (width 2) or "DDDMM.hhW" (width 3), to the hundredth of a minute.
    /// </summary>
    private static String aprsPos(double deg, int width, char pos, char neg)
    {
        long hundredths = (long)Math.Round(Math.Abs(deg) * 6000);
        return (hundredths / 6000).ToString().PadLeft(width, '0') + (hundredths % 6000 / 100).ToString("00") + "."
            + (hundredths % 100).ToString("00") + (deg < 0 ? neg : pos);
    }

    /// <summary>
    /// The beacon, to APRS-IS and to the radio, at start (once the upstream link is up, waiting at
    /// most ten seconds) and every IGatePositInterval minutes.
    /// </summary>
    public override void run()
    {
        for (int i = 0; i < 50 && !outboundSocket.isConnected && javAPRSSrvrCore.getListParam("upstreamHubs").Length > 0; i++)
            java.lang.Thread.sleep(200);
        while (true)
        {
            inputQueue.add(new lineIn(socket, javAPRSSrvrCore.getASCIIBytes(call + ">" + javAPRSSrvrCore.unproto + ",TCPIP*:" + beaconText)));
            radio.write(rfBytes(call + ">" + javAPRSSrvrCore.unproto + ":" + beaconText));
            if (positInterval <= 0)
                return;
            java.lang.Thread.sleep(positInterval * 60000L);
        }
    }

    /// <summary>
    /// One line from the radio: a GPS-A line whose CRC holds is gated; an NMEA sentence with a valid
    /// fix is kept for the identification line that follows it, which, its checksum holding, is
    /// gated as a position report.
    /// </summary>
    internal void fromRF(String line)
    {
        if (line.StartsWith("$$CRC"))
        {
            int comma = line.IndexOf(',');
            int crc;
            if (comma == 9 && Int32.TryParse(line.Substring(5, 4), System.Globalization.NumberStyles.AllowHexSpecifier, null, out crc)
                && crc == crc16(line.Substring(10) + "\r"))
                gate(line.Substring(10));
        }
        else if (line.StartsWith("$GPRMC") || line.StartsWith("$GPGGA"))
        {
            String[] fields = line.Split(',');
            fixLat = fixLon = null;
            if (!SerialMonitor.checksumHolds(line) || fields.Length < 7)
                return;
            int at = line.StartsWith("$GPRMC") ? 3 : 2;
            if (line.StartsWith("$GPRMC") ? fields[2].Equals("A") : (fields[6].Length > 0 && fields[6] != "0"))
            {
                fixLat = nmeaPos(fields[at], 4) + fields[at + 1];
                fixLon = nmeaPos(fields[at + 2], 5) + fields[at + 3];
            }
        }
        else if (line.Length > 12 && line[8] == ',' && line[0] != '$' && fixLat != null)
        {
            String id = line.TrimEnd();
            int star = id.LastIndexOf('*');
            String lat = fixLat, lon = fixLon;
            fixLat = fixLon = null;
            if (star < 13 || !SerialMonitor.checksumHolds(id))
                return;
            String station = id.Substring(0, 7).Trim() + (id[7] == ' ' ? "" : "-" + id[7]);
            String msg = id.Substring(9, star - 9);
            char table = '/';
            char symbol = symbolOf(msg, GPSMsgCalc.PrimarySymbolsSet);
            if (symbol == 0)
            {
                symbol = symbolOf(msg, GPSMsgCalc.SecondarySymbolsSet);
                table = msg[2] == ' ' ? '\\' : msg[2];
            }
            if (symbol != 0)
                gate(station + ">" + javAPRSSrvrCore.unproto + ",DSTAR*:!" + lat + table + lon + symbol + msg.Substring(4).Trim());
        }
    }

    /// <summary>
    /// "SRC>DEST,PATH:payload" goes into the server as "SRC>DEST,PATH,qAR,IGATECALL:payload" from the
    /// IGate's socket; SRC is heard on RF from now.
    /// </summary>
    private void gate(String tnc2)
    {
        int gt = tnc2.IndexOf('>');
        int colon = tnc2.IndexOf(':');
        if (gt <= 0 || colon < gt)
            return;
        heard.put(tnc2.Substring(0, gt).ToUpper(), java.lang.System.currentTimeMillis());
        inputQueue.add(new lineIn(socket, javAPRSSrvrCore.getASCIIBytes(tnc2.Substring(0, colon) + ",qAR," + call + tnc2.Substring(colon))));
    }

    /// <summary>
    /// A message for a station heard on RF within the history time, not from RF itself, goes to the
    /// radio in third-party format from the IGate's call; null for everything else.
    /// </summary>
    internal sbyte[] toRF(packet outPacket)
    {
        if (!gateToRF || !outPacket.isMsg || outPacket.inputLine.rcvSocket == socket)
            return null;
        object when = heard.get(outPacket.msgTo.ToUpper());
        if (when == null || java.lang.System.currentTimeMillis() - (long)when > DefaultConfig.DefaultHistoryTime)
            return null;
        return rfBytes(call + ">" + javAPRSSrvrCore.unproto + ":}" + outPacket.fromCall + ">" + outPacket.toCall
            + ",TCPIP," + call + "*:" + outPacket.payload);
    }

    /// <summary>
    /// A line for the radio: "$$CRC" + the CRC of the line and CR in hex + "," + the line + CR.
    /// </summary>
    private static sbyte[] rfBytes(String line)
    {
        return javAPRSSrvrCore.getASCIIBytes("$$CRC" + crc16(line + "\r").ToString("X4") + "," + line + "\r");
    }

    /// <summary>
    /// CRC-16, reflected polynomial 0x8408, started at 0xFFFF, complemented.
    /// </summary>
    private static int crc16(String text)
    {
        int crc = 0xFFFF;
        foreach (char c in text)
        {
            crc ^= c & 0xFF;
            for (int i = 0; i < 8; i++)
                crc = (crc & 1) != 0 ? (crc >> 1) ^ 0x8408 : crc >> 1;
        }
        return crc ^ 0xFFFF;
    }

    /// <summary>
    /// NMEA "ddmm.mmmm" (degree digits width - 2) as "ddmm.mm".
    /// </summary>
    private static String nmeaPos(String value, int width)
    {
        int dot = value.IndexOf('.');
        String whole = dot < 0 ? value : value.Substring(0, dot);
        String frac = dot < 0 ? "" : value.Substring(dot + 1);
        return whole.PadLeft(width, '0') + "." + (frac + "00").Substring(0, 2);
    }

    /// <summary>
    /// The APRS symbol of the message's two-letter code in one of the calculator's tables, whose
    /// entries are in symbol order from '!'; 0 when it has none.
    /// </summary>
    private static char symbolOf(String msg, String[] symbols)
    {
        int i = Array.FindIndex(symbols, entry => entry.StartsWith(msg.Substring(0, 2) + ","));
        return i < 0 ? (char)0 : (char)('!' + i);
    }
}
