using System;

/// <summary>
/// The connections that one kind of output goes to; sendPacket hands a packet to each one's
/// sender.
/// </summary>
public sealed class socketList
{
    private readonly java.util.Vector sockets = new java.util.Vector();

    public void add(APRSSocket asIn)
    {
        sockets.addElement(asIn);
    }

    public void remove(APRSSocket asIn)
    {
        sockets.removeElement(asIn);
    }

    public APRSSocket[] getSockets()
    {
        lock (sockets)
        {
            APRSSocket[] list = new APRSSocket[sockets.size()];
            sockets.copyInto(list);
            return list;
        }
    }

    public void sendPacket(packet outPacket)
    {
        foreach (APRSSocket s in getSockets())
        {
            if (s.APRSOutSocket != null)
                s.APRSOutSocket.sendData(outPacket);
        }
    }
}
