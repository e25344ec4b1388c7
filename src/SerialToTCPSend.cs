using System;

 /// <summary>
 /// Thread that writes what the radio sends to a TCP client's socket; when the radio link or the
 /// client ends, the socket is closed.
 /// </summary>
 public class SerialToTCPSend: java.lang.Thread
{
private readonly TNCSerialInterface tsi; 
private java.io.OutputStream socketOut = null; 
private readonly java.net.Socket sock;

public SerialToTCPSend(TNCSerialInterface tsiIn, java.net.Socket sockIn, String name): base(javAPRSSrvrCore.connGroup, name)
        {
        tsi = tsiIn;
        sock = sockIn;
        socketOut = sockIn.getOutputStream();
        this.start();
        }

public override void run()
        {
        try
            {
            sbyte[] data;
            while ((data = tsi.read()) != null)
                {
                socketOut.write(data, 0, data.Length);
                socketOut.flush();
                }
            }
        catch (System.Exception)
            {
            // The client has gone; its reader ends the radio connection too.
            }
        tsi.close();
        try { sock.close(); } catch (System.Exception) { }
        }
}
