using System;

/// <summary>
/// The IGate, named by the IGateAdjunct parameter: gates between the radio and APRS-IS.
/// </summary>
public interface IGateInterface
{
    /// <summary>Starts the IGate from the server's parameters.</summary>
    void init(java.util.Properties config);

    /// <summary>Gates with the radio through this connection to its link, and starts the beacon.</summary>
    void setRadio(TNCSerialInterface radio);
}
