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
    /// Called by the server adjunct once the filter is set: the history is queued after what is
    /// waiting (the logresp line), to go out through the filter.
    /// </summary>
    public void sendHistory()
    {
        foreach (packet old in inputQueue.historyCheck.getHistory())
            outputQueue.add(old);
    }

    public override sbyte[] SendPacket(packet outPacket)
    {
        return (doFilter(outPacket));
    }
}
