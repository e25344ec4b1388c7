using System;

/// <summary>
/// One connection to the radio's serial data link, made by the TNC module that TNCModule names.
/// The link is one for the program; a connection made while it is open reads everything the radio
/// sends from then on, and writes to the radio.
/// </summary>
public interface TNCSerialInterface
{
    /// <summary>Opens the radio link from the parameters unless it is open; false when it can't be opened.</summary>
    bool open(java.util.Properties config);

    /// <summary>True while the radio link is open.</summary>
    bool isOpen();

    /// <summary>The next bytes from the radio, waiting for them; null once the link or this connection is closed.</summary>
    sbyte[] read();

    /// <summary>Sends the bytes to the radio; nothing when the link is closed.</summary>
    void write(sbyte[] data);

    /// <summary>Ends this connection; the link stays open for the others.</summary>
    void close();
}
