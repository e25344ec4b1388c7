using System;
using java.net;

/// <summary>
/// Send class that sends the history its filter passes, then what its filter passes.
/// </summary>
public sealed class filteredHistorySend : APRSSocketWrite
{
    public filteredHistorySend(Socket socketIn) : base(socketIn)
    {
        checkDepth = false;
    }

    /// <summary>
    /// Called by the server adjunct once the filter is set: the history goes out next, through it.
    /// </summary>
    public void sendHistory()
    {
        historyDone = false;
        sendBytes(new sbyte[0]);
    }

    public override sbyte[] SendPacket(packet outPacket)
    {
        return (doFilter(outPacket));
    }
}
