/*
 * Socket writer that sends every packet's cleaned bytes without any filtering, with checkDepth
 * turned off and historyDone cleared when it is built.
 */
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using java.io;
using java.lang;
using java.net;

namespace WB8ELKDPRSInterface
{
    [JavaFlags(48)]
    public sealed class historySend : APRSSocketWrite
    {
        [JavaFlags(0)]
		public historySend(Socket socketIn):base(socketIn)
		{
			checkDepth = false;
			historyDone = false;
		}


        [JavaFlags(4)]
		public override sbyte[] SendPacket(packet outPacket)
		{
			return outPacket.cleanedPacket;
		}
	}
}
