using java.lang;
using java.net;

#pragma warning disable 108

/*
  * Log send class that logs valid packets in their cleaned form
  * and all other packets as received.
  */

sealed public class loopSend : logSend
{

 public loopSend(Socket socketIn)
   : base(socketIn)
 {
 }

 public override sbyte[] SendPacket(packet outPacket)
 {
  sbyte[] outBytes;

  // Valid packets are logged cleaned, which already carries its own line end; invalid ones fall
  // back to raw logging.
  if(outPacket.isValid())
  {
	sbyte[] logFrom = getHeader(outPacket);
	outBytes = new sbyte[logFrom.Length + outPacket.cleanedPacket.Length];

	java.lang.System.arraycopy(logFrom,0,outBytes,0,logFrom.Length);
	java.lang.System.arraycopy(outPacket.cleanedPacket,0,outBytes,logFrom.Length,outPacket.cleanedPacket.Length);
  }
  else
   outBytes = base.SendPacket(outPacket);

 return(outBytes);
 }
}
