using java.io;
using java.lang;
using com.jalvivex.nsutil;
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

 private readonly InetAddress group;

 private readonly int groupPort;

 /// <summary>
 /// initString is "group:port"; the port joins slIn so that every packet reaches this output.
 /// </summary>
 public multicastWrite(string initString, multicastPort mpIn, socketList slIn)
   : base("Multicast Writer for " + initString)
 {
	mp = mpIn;
	sl = slIn;
	int colon = initString.LastIndexOf(':');
	group = InetAddress.getByName(initString.Substring(0, colon));
	groupPort = Integer.parseInt(initString.Substring(colon + 1));
	msocket = new MulticastSocket();
	keepAliveOK = false;
	isLoggedIn = true;
	rcvSocket = mp;
	sl.add(mp);
	start();
 }

 /// <summary>
 /// Each packet goes out as one datagram to the group, with the TTL in force at the time.
 /// </summary>
 public override void write(sbyte[] outBytes)
 {
	if (curttl != ttl)
	{
		curttl = ttl;
		msocket.setTTL(curttl);
	}
	msocket.send(new DatagramPacket(outBytes, outBytes.Length, group, groupPort));
	if (javAPRSSrvrCore.theApp != null)
		javAPRSSrvrCore.theApp.incUDPBytesOut(outBytes.Length);
 }


 public override sbyte[] SendPacket(packet outPacket)
 {
  return(outPacket.cleanedPacket);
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
