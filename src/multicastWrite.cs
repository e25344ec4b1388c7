using java.io;
using java.lang;
using java.net;

#pragma warning disable 108

/*
  * Class to implement multicast output writes. This class
  * is similar in action to UDP writes.
  */

sealed public class multicastWrite : APRSSocketWrite
{
 /// <summary>
 /// Multicast TTL
 /// </summary>
 public static volatile sbyte ttl = DefaultConfig.DefaultMulticastTTL;

 private MulticastSocket msocket;

 private sbyte curttl;

 private readonly socketList sl;

 private readonly multicastPort mp;


 public override sbyte[] SendPacket(packet outPacket)
 {
  sbyte[] outPayload = outPacket.cleanedPacket;

  return(outPayload);
 }

 public override void sendData(packet packetOut)
 {
   lock(outputQueue)
   {
	if(outputQueue.isCleared())
		return;

	// A null packet is the signal to close the output.
	if(packetOut == null)
	{
		ClearConnection();
		return;
	}

	if(packetOut.inputLine.rcvdLine.Length == 0)
		return;

	// Lines starting with '#' are comments and are not multicast.
	if(packetOut.cleanedPacket[0] == (sbyte) '#')
		return;

	outputQueue.add(packetOut);
   }
 }
}
