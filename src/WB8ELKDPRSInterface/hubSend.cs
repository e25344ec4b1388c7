/*
 * Socket writer that forwards a packet's cleaned bytes only when the packet has no receive socket
 * or arrived on an inbound connection. For any other packet it returns null. The second
 * constructor also stores the given bytes as verifyStr.
 */
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using java.io;
using java.lang;
using java.net;

namespace WB8ELKDPRSInterface
{
    [JavaFlags(32)]
    public class hubSend : APRSSocketWrite
    {
        [JavaFlags(0)]
        public hubSend(Socket socketIn):base(socketIn)
		{
		}

        [JavaFlags(0)]
        public hubSend(Socket socketIn, sbyte[] verifyIn):base(socketIn)
		{
			verifyStr = verifyIn;
		}

        [JavaFlags(4)]
		public override sbyte[] SendPacket(packet outPacket)
		{
			sbyte[] result;
            if (outPacket.inputLine.rcvSocket == null || outPacket.inputLine.rcvSocket.isInboundConnection)
            {
                result = outPacket.cleanedPacket;
            }
            else
            {
                result = null;
            }
            return result;
		}
	}
}
