using java.io;
using java.lang;
using java.net;
using java.util;

#pragma warning disable 108

/*
  * Send class that transmits no packets. A null packet
  * clears the connection.
  */

sealed public class nonVerifiedSend : APRSSocketWrite
{

 /// <summary>
 /// Output for an unverified login: it stays logged in so it can be closed by a null packet, but
 /// receives nothing.
 /// </summary>
 public nonVerifiedSend(Socket socketIn, sbyte[] verifyIn)
   : base(socketIn)
 {
  verifyStr = verifyIn;
  isLoggedIn = true;
 }

 public override void sendData(packet packetOut)
 {
   lock(outputQueue)
   {
	if(outputQueue.isCleared()) return;

	if(packetOut == null)
	  ClearConnection();
   }
 }

 public override sbyte[] SendPacket(packet outPacket)
 {
   // Null keeps this output from forwarding anything.
   return(null);		// don't cascade
 }
}
