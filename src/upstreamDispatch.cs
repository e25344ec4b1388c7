using System;

/// <summary>
/// Hands the packets that may go upstream to the outbound links: those of the server itself and of
/// verified sources that are not local-only. The links' senders drop what came down a link.
/// </summary>
public sealed class upstreamDispatch
{
    private readonly socketList outList;

    public upstreamDispatch(socketList outListIn)
    {
        outList = outListIn;
    }

    public void dispatch(packet outPacket)
    {
        APRSSocket src = outPacket.inputLine.rcvSocket;
        if (src != null && (!src.isVerified || (src.parent != null && src.parent.isLocalOnly)))
            return;
        outList.sendPacket(outPacket);
    }
}
