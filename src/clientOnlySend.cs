using System;
using java.net;

/// <summary>
/// Message-only send class for one client: only messages addressed to its login, with their
/// senders' positions, and what its filter passes.
/// </summary>
public class clientOnlySend : msgOnlySend
{
    public clientOnlySend(Socket socketIn) : base(socketIn)
    {
    }

    public override sbyte[] SendPacket(packet outPacket)
    {
        APRSSocket src = outPacket.inputLine.rcvSocket;
        // The client's own messages go to the base, which drops them.
        if (outPacket.isMsg && !isForClient(outPacket) && (src == null || src.APRSOutSocket != this))
            return (doFilter(outPacket));
        return (base.SendPacket(outPacket));
    }

    /// <summary>
    /// True when the message is addressed to this client's login.
    /// </summary>
    public virtual bool isForClient(packet outPacket)
    {
        return (rcvSocket != null && outPacket.msgTo.Equals(rcvSocket.userLogin, StringComparison.OrdinalIgnoreCase));
    }
}
