using System;

public partial class SerialToTCPPort
{
    /// <summary>
    /// The trimmed value of a parameter, empty when it is not set.
    /// </summary>
    private static String getListParam(java.util.Properties config, String paramName)
    {
        return config.getProperty(paramName, "").Trim();
    }

    /// <summary>
    /// Listens on the port; each caller gets its own connection to the radio link, a new instance of
    /// the serial class, with one thread for each direction.
    /// </summary>
    public override void run()
    {
        // No address, or the wildcard address, listens on every address.
        acceptSocket.listen(localPort, isInvalidAddress(localAddr) ? null : localAddr, sock =>
        {
            String name = getLocalAddress(sock, localAddr).getHostAddress() + ":" + localPort + " - "
                + sock.getInetAddress().getHostAddress() + ":" + sock.getPort();
            TNCSerialInterface tsi = (TNCSerialInterface)serialclass.newInstance();
            new SerialToTCPRcv(tsi, sock, "Serial from " + name);
            new SerialToTCPSend(tsi, sock, "Serial to " + name);
        }, () => java.lang.System.err.println(new java.util.Date().toGMTString() + " " + getName() + ":"));
    }
}
