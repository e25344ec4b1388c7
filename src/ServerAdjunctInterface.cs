using System;

/// <summary>
/// The server adjunct, named by the ServerAdjunct parameter: keeps each connection's filter and
/// judges packets by it.
/// </summary>
public interface ServerAdjunctInterface
{
    /// <summary>Sets the connection's filter from the terms of a login or #filter line.</summary>
    void setFilter(APRSSocketWrite connection, String filter);

    /// <summary>True when the connection's filter passes the packet.</summary>
    bool passFilter(APRSSocketWrite connection, packet outPacket);
}
