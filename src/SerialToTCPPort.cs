/*
 * Listener threads, one for each configured "[host:]port" entry, plus a per-connection reader
 * thread that copies a TCP client's bytes into a TNCSerialInterface. openPorts stores the class it
 * is given and builds one listener for each ';'-separated token. Each constructor parses its
 * address the same way as the accept classes and starts its own thread. SerialToTCPRcv closes the
 * interface and then the socket when its read loop ends.
 */
using System;
using System.Resources;

 public partial class SerialToTCPPort: java.lang.Thread
{
private static java.lang.Class serialclass; 
private readonly java.util.Vector invAddresses; 

private static readonly java.net.InetAddress invalidAddr = java.net.InetAddress.getByName("0.0.0.0"); 
private readonly java.net.InetAddress localAddr; 
private readonly int localPort; 

 public static void  openPorts(java.lang.Class serial, java.util.Properties config)
        {
            // serialclass is static, so a later call replaces the class for every listener.
            serialclass = serial;
            String portList = getListParam(config, "SerialToTCPPorts");
            if (portList.Length > 0)
            {
                java.util.StringTokenizer tok = new java.util.StringTokenizer(portList, ";");
                while (tok.hasMoreTokens())
                    new SerialToTCPPort(tok.nextToken());
            }
        }

 private SerialToTCPPort(String portStr): base("Listening on " + portStr)
			{
            invAddresses = new java.util.Vector();
            int colon = portStr.LastIndexOf(':');
            localAddr = (colon > 0) ? acceptSocket.getInetAddr(portStr.Substring(0, colon)) : null;
            localPort = java.lang.Integer.parseInt(portStr.Substring(colon + 1));
            this.start();
        }

 private static java.net.InetAddress getLocalAddress(java.net.Socket sock, java.net.InetAddress localAddr)
        {
            java.net.InetAddress sockAddr = sock.getLocalAddress();
            // The socket's own local address is preferred; if it is null, this falls back to the
            // configured localAddr and then to the local host.
            return (sockAddr == null) ? localAddr != null ? localAddr : java.net.InetAddress.getLocalHost() : sockAddr;
        }

 private static bool isInvalidAddress(java.net.InetAddress localAddress)
        {
            return invalidAddr.Equals(localAddress);
        }
 
}





 /// <summary>
 /// Thread that passes what a TCP client writes to the radio; when the client leaves, its
 /// connection to the radio ends.
 /// </summary>
 public class SerialToTCPRcv: java.lang.Thread
{
	private readonly  TNCSerialInterface tsi; 
	private java.io.InputStream socketIn = null;
	private readonly java.net.Socket sock;

	public SerialToTCPRcv(TNCSerialInterface tsiIn, java.net.Socket sockIn, String name): base(javAPRSSrvrCore.connGroup, name)
		{
		tsi = tsiIn;
		sock = sockIn;
		socketIn = sockIn.getInputStream();
		this.start();
		}

	public override void run()
		{
		sbyte[] buf = new sbyte[1024];
		try
			{
			int len;
			while ((len = socketIn.read(buf, 0, buf.Length)) > 0)
				{
				// Only the len bytes actually read are copied, so tsi.write gets an array of
				// exactly that size.
				sbyte[] data = new sbyte[len];
				java.lang.System.arraycopy(buf, 0, data, 0, len);
				tsi.write(data);
				}
			}
		catch (System.Exception)
			{
			// A reset or closed socket ends the client like an orderly close.
			}
		tsi.close();
		try { sock.close(); } catch (System.Exception) { }
		}
}
