using System;
using System.Resources;

 public partial class SerialToTCPPort: java.lang.Thread
{
/// <summary>
/// The serial class passed to openPorts, shared by every port it opens.
/// </summary>
private static java.lang.Class serialclass; 
private readonly java.util.Vector invAddresses; 

private static readonly java.net.InetAddress invalidAddr = java.net.InetAddress.getByName("0.0.0.0"); 
private readonly java.net.InetAddress localAddr; 
private readonly int localPort; 

 /// <summary>
 /// Opens one listener for each semicolon-separated entry in SerialToTCPPorts; an empty value opens
 /// none.
 /// </summary>
 public static void  openPorts(java.lang.Class serial, java.util.Properties config)
        {
            serialclass = serial;
            String slpList = getListParam(config, "SerialToTCPPorts");
            if (slpList.Length > 0)
            {
                java.util.StringTokenizer tok = new java.util.StringTokenizer(slpList, ";");
                while (tok.hasMoreTokens())
                    new SerialToTCPPort(tok.nextToken());
            }
        }

 private SerialToTCPPort(String portStr): base("Listening on " + portStr)
			{
            invAddresses = new java.util.Vector();
            // A port entry is "port" or "address:port", split on the last colon.
            int colon = portStr.LastIndexOf(':');
            localAddr = (colon > 0) ? getInetAddr(portStr.Substring(0, colon)) : null;
            localPort = java.lang.Integer.parseInt(portStr.Substring(colon + 1));
            this.start();
        }

 /// <summary>
 /// Uses the socket's own local address, then the configured one, then the local host address.
 /// </summary>
 private static java.net.InetAddress getLocalAddress(java.net.Socket sock, java.net.InetAddress localAddr)
        {
            java.net.InetAddress tmpAddr = sock.getLocalAddress();
            java.net.InetAddress lAddr = (tmpAddr == null) ? localAddr != null ? localAddr : java.net.InetAddress.getLocalHost() : tmpAddr;
            return lAddr;
        }

 /// <summary>
 /// True only for the wildcard address 0.0.0.0.
 /// </summary>
 private static bool isInvalidAddress(java.net.InetAddress localAddress)
        {
            return invalidAddr.Equals(localAddress);
        }
 
}





 public class SerialToTCPRcv: java.lang.Thread
{
	private readonly  TNCSerialInterface tsi; 
	private java.io.InputStream socketIn = null;
	
}
