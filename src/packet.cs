using System;
using com.jalvivex.nsutil;

/// <summary>
/// One line taken into the server, parsed: a TNC2 packet "SRC>DEST,PATH:payload", or a comment
/// line starting with '#', which is not valid.
/// </summary>
public sealed class packet
{
    public readonly lineIn inputLine;
    /// <summary>The line trimmed and ended by CR LF, as it is sent on.</summary>
    public readonly sbyte[] cleanedPacket;
    public readonly long rcvdTime;
    public readonly String line;
    public readonly String fromCall = "";
    public readonly String toCall = "";
    public readonly String path = "";
    public readonly String payload = "";
    /// <summary>Addressee of a message, trimmed; empty when the packet is no message.</summary>
    public readonly String msgTo = "";
    public readonly bool isMsg;
    public readonly bool isPosit;
    private readonly bool valid;

    public packet(lineIn lineIn)
    {
        inputLine = lineIn;
        rcvdTime = lineIn.rcvdTime;
        line = javAPRSSrvrCore.getASCIIString(lineIn.rcvdLine).Trim();
        cleanedPacket = javAPRSSrvrCore.getASCIIBytes(line + "\r\n");
        int gt = line.IndexOf('>');
        int colon = line.IndexOf(':');
        if (line.Length == 0 || line[0] == '#' || gt <= 0 || colon < gt || colon == line.Length - 1)
            return;
        fromCall = line.Substring(0, gt);
        String header = line.Substring(gt + 1, colon - gt - 1);
        int comma = header.IndexOf(',');
        toCall = comma < 0 ? header : header.Substring(0, comma);
        path = comma < 0 ? "" : header.Substring(comma + 1);
        payload = line.Substring(colon + 1);
        valid = toCall.Length > 0;
        // A message is ":ADDRESSEE:text" with the addressee padded to nine characters.
        isMsg = payload.Length >= 11 && payload[0] == ':' && payload[10] == ':';
        if (isMsg)
            msgTo = payload.Substring(1, 9).Trim();
        isPosit = !isMsg && new APRSPacket(payload).getType2() == 'P';
    }

    public bool isValid()
    {
        return valid;
    }

    /// <summary>
    /// What makes two packets the same for the duplicate check: source, destination and payload,
    /// whatever path they took.
    /// </summary>
    public String getDupeKey()
    {
        return valid ? fromCall + ">" + toCall + ":" + payload : line;
    }
}
