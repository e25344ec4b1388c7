 /// <summary>
 /// Thread that writes to the socket output stream; the stream stays null until it is set.
 /// </summary>
 public class SerialToTCPSend: java.lang.Thread
{
private readonly TNCSerialInterface tsi; 
private java.io.OutputStream socketOut = null; 
 
}
