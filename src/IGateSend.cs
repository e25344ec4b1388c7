using System;
using java.net;

/// <summary>
/// Client-only send class for an IGate client: also messages addressed to the stations whose
/// packets this client has sent in.
/// </summary>
public sealed class IGateSend : clientOnlySend
{
    private readonly java.util.Hashtable heard = new java.util.Hashtable();

    public IGateSend(Socket socketIn) : base(socketIn)
    {
    }

    public override sbyte[] SendPacket(packet outPacket)
    {
        if (outPacket.inputLine.rcvSocket != null && this.Equals(outPacket.inputLine.rcvSocket.APRSOutSocket))
            heard.put(outPacket.fromCall.ToUpper(), "");
        return (base.SendPacket(outPacket));
    }

    public override bool isForClient(packet outPacket)
    {
        return (base.isForClient(outPacket) || heard.containsKey(outPacket.msgTo.ToUpper()));
    }
}
