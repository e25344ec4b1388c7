/*
 * Builds log lines: each packet's raw received bytes are prefixed with a bracketed header saying
 * where and when the packet arrived, and terminated with CR LF. The constructor marks the writer
 * logged in and turns keepalives off. Subclasses reuse getHeader for their own formats.
 */
using System;

using java.io;
using java.lang;
using com.jalvivex.nsutil;
using java.net;
using java.util;
using com.ms.vjsharp.lang;

#pragma warning disable 108

/*
  * Send class that logs all packets from/to all sources.
  * Packets are prefaced with the local and remote IP and port,
  * the receive time and the source login.
  * IGATE and SERVER packets are tagged specifically
  */

public class logSend : APRSSocketWrite
{

 public logSend(Socket socketIn)
   : base(socketIn)
 {
	isLoggedIn = true;
	keepAliveOK = false;
 }

 public virtual sbyte[] getHeader(packet outPacket)
 {
  String from;

  if(outPacket.inputLine.UDPAddr != null)
  {
	if(((port1315Accept) outPacket.inputLine.rcvSocket).localAddr == null)
	  from = "[0.0.0.0" + ":" + 
		((port1315Accept) outPacket.inputLine.rcvSocket).localPort + ":" +
		outPacket.inputLine.UDPAddr.getHostAddress() + ":" +
		outPacket.inputLine.UDPPort + ":" +
		outPacket.inputLine.rcvdTime + ":UDP Port]";
	else
	    from = "[" +
		((port1315Accept) outPacket.inputLine.rcvSocket).localAddr.getHostAddress() + ":" +
		((port1315Accept) outPacket.inputLine.rcvSocket).localPort + ":" +
		outPacket.inputLine.UDPAddr.getHostAddress() + ":" +
		outPacket.inputLine.UDPPort + ":" +
		outPacket.inputLine.rcvdTime + ":UDP Port]";
  }
  else if(outPacket.inputLine.rcvSocket == null)
	from = "[SRV:SRV:SRV:SRV:" + outPacket.inputLine.rcvdTime + ":" + javAPRSSrvrCore.userCall + "]";
  else if(outPacket.inputLine.rcvSocket is IGateAdjunctSocket)
	from = "[IGT:IGT:IGT:IGT:" + outPacket.inputLine.rcvdTime + ":" + 
			outPacket.inputLine.rcvSocket.userLogin + "]";
  else
    from = "[" +
	outPacket.inputLine.rcvSocket.APRSOutSocket.localAddr.getHostAddress() + ":" +
	outPacket.inputLine.rcvSocket.APRSOutSocket.localPort + ":" +
	outPacket.inputLine.rcvSocket.APRSOutSocket.rmtAddr.getHostAddress() + ":" +
	outPacket.inputLine.rcvSocket.APRSOutSocket.rmtPort + ":" +
	outPacket.inputLine.rcvdTime + ":" +
	outPacket.inputLine.rcvSocket.userLogin + "]";

  return(StringImpl.getBytes(from));
 }

 public override sbyte[] SendPacket(packet outPacket)
 {
  sbyte[] logFrom = getHeader(outPacket);
  // Header plus raw line plus two bytes for CR LF; a 20-byte header and a 30-byte line give 52
  // bytes.
  sbyte[] outbytes = new sbyte[logFrom.Length + outPacket.inputLine.rcvdLine.Length + 2];

  java.lang.System.arraycopy(logFrom,0,outbytes,0,logFrom.Length);
  java.lang.System.arraycopy(outPacket.inputLine.rcvdLine,0,outbytes,logFrom.Length,outPacket.inputLine.rcvdLine.Length);
  outbytes[outbytes.Length - 2] = Consts.CR;
  outbytes[outbytes.Length - 1] = Consts.LF;

  return(outbytes);
 }
}
