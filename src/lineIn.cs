using System;

using java.lang;
using java.net;
using com.ms.vjsharp.lang;

#pragma warning disable 108

 /*
  * Container for the data received by the server. It holds
  * the line as received and does not pass it through any parsing.
  */

sealed public class lineIn
{
/// <summary>
/// The source this data comes from
/// </summary>
 public readonly APRSSocket rcvSocket;
/// <summary>
/// The data from the source as received 
/// </summary>
 public readonly sbyte[] rcvdLine;
/// <summary>
/// When the line was available in the server.
/// </summary>
 public long rcvdTime;
/// <summary>
/// if the data overflowed a buffer anywhere
/// </summary>
 public bool bufferOverflow = false;
/// <summary>
/// if there is an APRSPASS string on a line
/// </summary>
 public String fromPassUnverified = null;
/// <summary>
/// If it is a UDP packet, this is the source of that packet
/// </summary>
 public InetAddress UDPAddr = null;
/// <summary>
/// if it is a UDP packet, this is the source port
/// </summary>
 public int UDPPort;

 /// <summary>
 /// The byte array is kept as given, not copied; callers must not reuse it.
 /// </summary>
 public lineIn(APRSSocket asIn, sbyte[] dataIn)
 {
	rcvSocket = asIn;
	rcvdLine = dataIn;
 }

/// <summary>
/// UDP port line in constructor.
/// </summary>
 public lineIn(APRSSocket asIn, sbyte[] dataIn, InetAddress udp, int port)
   : this(asIn,dataIn)
 {
	// Only UDP lines set these; logSend tests UDPAddr to decide whether the source socket is a UDP
	// port.
	UDPAddr = udp;
	UDPPort = port;
 }

public object MemberwiseClone()
{
    ObjectImpl.clone(this);
    return (base.MemberwiseClone());
}

public override String ToString()
{
    return (ObjectImpl.jloToString(this));
}
}
