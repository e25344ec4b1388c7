using System;
using java.lang;
using com.jalvivex.nsutil;
using java.net;
using WB8ELKDPRSInterface;

#pragma warning disable 108

/*
  * Send class that passes messages, together with the sender's
  * cached position when available, and positions of stations
  * that recently sent messages.
  */
public class msgOnlySend : APRSSocketWrite
{
  public historyQueue msgQueue;
  public historyQueue positQueue;

/// <summary>
/// How long to hold messages.
/// </summary>
  public static volatile int msgHoldTime = DefaultConfig.defaultMsgHoldTime;
  public static volatile bool useHistoryQueue = DefaultConfig.DefaultUseHistoryQueue;

/// <summary>
/// The server adjunct interface used to link to extensions
/// </summary>
 public ServerAdjunctInterface sai;

 public msgOnlySend(Socket socketIn)
   : base(socketIn)
 {
	msgQueue = new historyQueue();
	positQueue = new historyQueue();
	sai = javAPRSSrvrCore.sai;
 }

 /// <summary>
 /// Dropping the queues makes SendPacket return null for everything after close.
 /// </summary>
 public override void closeConnection()
 {
	msgQueue = null;
	positQueue = null;
 }

 public override sbyte[] SendPacket(packet outPacket)
 {
  if(msgQueue == null)
	return(null);

  // If no one sent it don't mess with it
  if(outPacket.inputLine.rcvSocket == null)
    return(outPacket.cleanedPacket);

  // If this is an upstreamed packet, we must not process those
  if(this.Equals(outPacket.inputLine.rcvSocket.APRSOutSocket))
	return(null);

  if(outPacket.isMsg)
	return(processMsgPacket(outPacket));

  if(outPacket.isPosit)
  {
	// A position is passed only when its station has a message pending; that message entry is
	// consumed.
	if(msgQueue.remove(outPacket.fromCall) != null)
	{
	  // cache this one
	  if(useHistoryQueue)
	  {
		positQueue.cacheTime = inputQueue.historyCheck.cacheTime;
		positQueue.getDupe(outPacket);
  	  }
	  return(outPacket.cleanedPacket);
	}
  }

  return(this.doFilter(outPacket));
 }

 private sbyte[] processMsgPacket(packet outPacket)
 {
  sbyte[] outBytes;

  outBytes = outPacket.cleanedPacket;
  msgQueue.cacheTime = msgHoldTime;
  // New message: the sender's cached position goes before and after it, unless already sent or it
  // came from this connection.
  if(msgQueue.getDupe(outPacket) == null)
  {
	if(useHistoryQueue)
	{
	  packet cachedPos = inputQueue.historyCheck.getPacket(outPacket.fromCall);
	  if(cachedPos != null)
	  {
		positQueue.cacheTime = inputQueue.historyCheck.cacheTime;
		if(!cachedPos.Equals(positQueue.getDupe(cachedPos)))
		{
		  if(cachedPos.inputLine.rcvSocket == null || !this.Equals(cachedPos.inputLine.rcvSocket.APRSOutSocket))
		  {
				// Length is position + message + position, e.g. 40 + 60 + 40 = 140 bytes.
				outBytes = new sbyte[outPacket.cleanedPacket.Length+cachedPos.cleanedPacket.Length+cachedPos.cleanedPacket.Length];

				java.lang.System.arraycopy(cachedPos.cleanedPacket,0,outBytes,0,cachedPos.cleanedPacket.Length);
				java.lang.System.arraycopy(outPacket.cleanedPacket,0,outBytes,cachedPos.cleanedPacket.Length,outPacket.cleanedPacket.Length);
				java.lang.System.arraycopy(cachedPos.cleanedPacket,0,outBytes,cachedPos.cleanedPacket.Length+outPacket.cleanedPacket.Length,cachedPos.cleanedPacket.Length);
		  }
		}
	  }
	}
  }

  return(outBytes);
 }
}
