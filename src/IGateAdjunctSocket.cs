using System;
using com.jalvivex.nsutil;

/// <summary>
/// The IGate as a connection of the server: the source of the packets it gates from the radio
/// (its thread reads the radio's lines), and, in the server's list, the receiver of every packet,
/// which its sender gates to the radio when the IGate says so.
/// </summary>
public class IGateAdjunctSocket : APRSSocket
{
    private readonly IGateAdjunct igate;

    public IGateAdjunctSocket(IGateAdjunct igateIn, String call) : base("IGate " + call)
    {
        igate = igateIn;
        userLogin = call;
        isVerified = true;
        APRSOutSocket = new RFWrite(igateIn);
        APRSOutSocket.rcvSocket = this;
        APRSOutSocket.isLoggedIn = true;
        APRSOutSocket.keepAliveOK = false;
        APRSOutSocket.start();
    }

    /// <summary>
    /// Hands each line from the radio to the IGate until the radio connection ends.
    /// </summary>
    public override void run()
    {
        nsStringBuffer line = new nsStringBuffer();
        sbyte[] data;
        while ((data = igate.radio.read()) != null)
        {
            foreach (sbyte b in data)
            {
                char c = (char)(b & 0xFF);
                if (c != '\r' && c != '\n')
                    line.append(c);
                else if (line.length() > 0)
                {
                    try
                    {
                        igate.fromRF(line.ToString());
                    }
                    catch (System.Exception e)
                    {
                        java.lang.System.err.println(new java.util.Date().toGMTString() + " IGate: " + e.Message);
                    }
                    line.setLength(0);
                }
            }
        }
    }

    /// <summary>
    /// The sender without a socket: what the IGate makes of a packet goes to the radio.
    /// </summary>
    private sealed class RFWrite : APRSSocketWrite
    {
        private readonly IGateAdjunct igate;

        public RFWrite(IGateAdjunct igateIn) : base("IGate to RF")
        {
            igate = igateIn;
        }

        public override sbyte[] SendPacket(packet outPacket)
        {
            return igate.toRF(outPacket);
        }

        public override void write(sbyte[] outBytes)
        {
            if (igate.radio != null)
                igate.radio.write(outBytes);
        }
    }
}
