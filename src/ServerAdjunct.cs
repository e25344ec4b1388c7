using System;

/// <summary>
/// The server adjunct that the ServerAdjunct parameter names: keeps each connection's filter
/// terms and passes a packet when any term does. "r/lat/lon/km" passes reports positioned within
/// km of the point, "t/letters" the listed types (APRSPacket.getType2 in lower case); other terms
/// pass nothing.
/// </summary>
public class ServerAdjunct : ServerAdjunctInterface
{
    /// <summary>Filter terms by connection sender.</summary>
    private readonly java.util.Hashtable filters = new java.util.Hashtable();

    public void setFilter(APRSSocketWrite connection, String filter)
    {
        // The filters of closed connections go.
        java.util.Enumeration e = filters.keys();
        while (e.hasMoreElements())
        {
            APRSSocketWrite old = (APRSSocketWrite)e.nextElement();
            if (old.outputQueue.isCleared())
                filters.remove(old);
        }
        filters.put(connection, filter.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        if (connection is filteredHistorySend)
            ((filteredHistorySend)connection).sendHistory();
    }

    public bool passFilter(APRSSocketWrite connection, packet outPacket)
    {
        String[] terms = (String[])filters.get(connection);
        if (terms == null)
            return false;
        APRSPacket aprs = new APRSPacket(outPacket.payload);
        Processed report = aprs.process(outPacket.fromCall, outPacket.toCall);
        foreach (String term in terms)
        {
            if (term.StartsWith("r/") && aprs.isInRange(report, term.Substring(2)))
                return true;
            if (term.StartsWith("t/") && term.IndexOf(Char.ToLower(report.type), 2) >= 0)
                return true;
        }
        return false;
    }
}
