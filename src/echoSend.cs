using System;
using java.net;

/// <summary>
/// Send class that passes every packet, the client's own too.
/// </summary>
public sealed class echoSend : APRSSocketWrite
{
    public echoSend(Socket socketIn) : base(socketIn)
    {
    }

    public override sbyte[] SendPacket(packet outPacket)
    {
        return (outPacket.cleanedPacket);
    }
}
