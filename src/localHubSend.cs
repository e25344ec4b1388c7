using java.lang;
using java.net;
using WB8ELKDPRSInterface;

#pragma warning disable 108

/*
  * Hub send class that also passes packets the hub would drop
  * when they came in on an IGate connection
  */

sealed public class localHubSend : hubSend
{

 public localHubSend(Socket socketIn)
   : base(socketIn)
 {
 }

 /// <summary>
 /// Where the hub would drop a packet, it is still sent in cleaned form if it arrived on an IGate
 /// connection.
 /// </summary>
 public override sbyte[] SendPacket(packet outPacket)
 {
   sbyte[] outBytes = base.SendPacket(outPacket);

   if(outBytes == null && outPacket.inputLine.rcvSocket.APRSOutSocket is IGateSend)
	return(outPacket.cleanedPacket);
   return(outBytes);
 }
}
