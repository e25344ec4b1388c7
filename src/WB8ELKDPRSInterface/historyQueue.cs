/*
 * Keeps the latest packet from each sender callsign on top of dupeCheck's map and ordered list, so
 * recent history can be read back. Every member locks this object. Members that purge or remove
 * first set curPacketTime, to the clock or to a new packet's receive time, before calling the
 * inherited purgeQueue or removeFromOrdered.
 */
using System.Runtime.CompilerServices;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using java.io;
using java.lang;
using java.net;
using java.util;

namespace WB8ELKDPRSInterface
{
    [JavaFlags(32)]
    public class historyQueue : dupeCheck
    {
        [JavaFlags(0)]
		public historyQueue():base()
		{
		}


        [JavaFlags(48)]
        [MethodImpl(MethodImplOptions.Synchronized)]
        public packet[] getHistory()
        {
            // Purging against the current clock drops stale packets before the list is copied.
            curPacketTime = java.lang.System.currentTimeMillis();
            purgeQueue();
            packet[] p;
            int count = orderedPackets.size();
            if (count < 0)
            {
                throw new NegativeArraySizeException();
            }
            p = new packet[count];
            // Copies the packets in list order into a new array, so the caller can use the result
            // without holding the lock.
            orderedPackets.copyInto(p);
            return p;
        }

        [JavaFlags(48)]
        [MethodImpl(MethodImplOptions.Synchronized)]
        public packet getPacket(string callsign)
        {
            packet packet = (packet)dupePackets.get(callsign);
            packet result;
            // The age is measured in milliseconds against cacheTime. An older packet is reported
            // as null even though it may still be stored.
            if (packet != null && java.lang.System.currentTimeMillis() - packet.rcvdTime <= this.cacheTime)
            {
                result = packet;
            }
            else
            {
                result = null;
            }
            return result;
        }

        [JavaFlags(48)]
        [MethodImpl(MethodImplOptions.Synchronized)]
        public packet remove(string callsign)
        {
            // Removes the entry from both the map and the ordered list, and only when the callsign
            // was present.
            packet packet = (packet)dupePackets.remove(callsign);
            if (packet != null)
            {
                curPacketTime = java.lang.System.currentTimeMillis();
                removeFromOrdered(packet);
            }
            return packet;
        }

        [JavaFlags(36)]
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override void removeFromQueue(packet oldpacket)
        {
            // Drops only the map entry keyed by the packet's sender. The ordered list is left as
            // it is.
            dupePackets.remove(oldpacket.fromCall);
        }

        [JavaFlags(32)]
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override packet getDupe(packet newPacket)
        {
            // The purge is measured from the new packet's receive time, not the clock. The packet
            // is then stored under its sender callsign.
            curPacketTime = newPacket.rcvdTime;
            purgeQueue();
            return putDupe(newPacket.fromCall, newPacket);
        }
	}
}
