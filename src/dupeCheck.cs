using System;
using System.Runtime.CompilerServices;

/// <summary>
/// Packets seen within the last cacheTime milliseconds, by key and in arrival order. getDupe
/// gives the earlier packet when the new one repeats it within that time, null when it is new.
/// </summary>
public class dupeCheck
{
    public readonly java.util.Hashtable dupePackets = new java.util.Hashtable();
    public readonly java.util.Vector orderedPackets = new java.util.Vector();
    public long cacheTime = com.jalvivex.nsutil.DefaultConfig.DefaultDupeTime;
    /// <summary>The time that purgeQueue measures ages from.</summary>
    public long curPacketTime;

    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual packet getDupe(packet newPacket)
    {
        curPacketTime = newPacket.rcvdTime;
        purgeQueue();
        packet old = (packet)dupePackets.get(newPacket.getDupeKey());
        return old != null ? old : putDupe(newPacket.getDupeKey(), newPacket);
    }

    /// <summary>
    /// Stores the packet under the key in place of an earlier one, which is returned.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public packet putDupe(String key, packet newPacket)
    {
        packet old = (packet)dupePackets.put(key, newPacket);
        if (old != null)
            removeFromOrdered(old);
        orderedPackets.addElement(newPacket);
        return old;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void removeFromOrdered(packet oldPacket)
    {
        orderedPackets.removeElement(oldPacket);
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual void removeFromQueue(packet oldpacket)
    {
        dupePackets.remove(oldpacket.getDupeKey());
    }

    /// <summary>
    /// Drops the packets older than cacheTime, oldest first.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void purgeQueue()
    {
        while (orderedPackets.size() > 0)
        {
            packet oldest = (packet)orderedPackets.elementAt(0);
            if (curPacketTime - oldest.rcvdTime <= cacheTime)
                return;
            orderedPackets.removeElementAt(0);
            removeFromQueue(oldest);
        }
    }
}
