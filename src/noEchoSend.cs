using System;

using java.lang;
using java.net;

#pragma warning disable 108

/*
  * Send class that prevents packets from being sent to their source
  */

sealed public class noEchoSend : APRSSocketWrite
{

 public noEchoSend(Socket socketIn)
   : base(socketIn)
 {
 }

 public override sbyte[] SendPacket(packet outPacket)
 {
  sbyte[] outBytes;

  // Server-made packets have no source to echo to and always pass.
  if(outPacket.inputLine.rcvSocket == null)
	outBytes = outPacket.cleanedPacket;
  else if(this.Equals(outPacket.inputLine.rcvSocket.APRSOutSocket))
	outBytes = null;
  else
	outBytes = outPacket.cleanedPacket;

  return(outBytes);
 }
}
