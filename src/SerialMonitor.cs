using System;

 public class SerialMonitor: java.lang.Thread
{ 
private java.net.Socket serport; 
private java.io.OutputStream os; 
private volatile bool useChecksum; 
private readonly Form1 mainform; 
private com.jalvivex.nsutil.nsStringBuffer inline; 
private readonly String userCall; 

/// <summary>
/// Connects to the telnet serial port ("address:port"), trying for two seconds while its listener
/// starts. call is IGateCall, "CALL-ID" or "CALL": the radio's callsign field is the callsign
/// padded with spaces, the D-STAR ID in the 8th place.
/// </summary>
public SerialMonitor(Form1 form, String hostPort, String call, bool useChecksumIn): base(javAPRSSrvrCore.daemonGroup, "Serial Monitor")
        {
            mainform = form;
            useChecksum = useChecksumIn;
            inline = new com.jalvivex.nsutil.nsStringBuffer();
            int dash = call.IndexOf('-');
            userCall = dash < 0 ? call.PadRight(8) : (call.Substring(0, dash).PadRight(7) + call.Substring(dash + 1)).PadRight(8);
            int colon = hostPort.LastIndexOf(':');
            String host = colon > 0 ? hostPort.Substring(0, colon) : "127.0.0.1";
            int port = java.lang.Integer.parseInt(hostPort.Substring(colon + 1));
            for (int tries = 1; serport == null; tries++)
            {
                try
                {
                    serport = new java.net.Socket(host, port);
                }
                catch (System.Exception)
                {
                    if (tries == 20) throw;
                    java.lang.Thread.sleep(100);
                }
            }
            os = serport.getOutputStream();
            this.start();
        }

/// <summary>
/// Shows each line from the port (in checksum mode only one whose checksum holds); RX is lit
/// while a line comes in.
/// </summary>
public override void run()
        {
            try
            {
                java.io.InputStream ins = serport.getInputStream();
                sbyte[] buf = new sbyte[1024];
                int len;
                while ((len = ins.read(buf, 0, buf.Length)) > 0)
                {
                    for (int i = 0; i < len; i++)
                    {
                        char c = (char)(buf[i] & 0xFF);
                        if (c != '\r' && c != '\n')
                        {
                            if (inline.length() == 0)
                                mainform.UpdateRXStatus(java.lang.Boolean.TRUE);
                            inline.append(c);
                        }
                        else if (inline.length() > 0)
                        {
                            String line = inline.ToString();
                            inline.setLength(0);
                            mainform.UpdateRXStatus(java.lang.Boolean.FALSE);
                            if (!useChecksum || checksumHolds(line))
                                mainform.UpdateRcvdBox(line);
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                java.lang.System.err.println(new java.util.Date().toGMTString() + " Serial Monitor: " + e.Message);
            }
            mainform.UpdateRXStatus(java.lang.Boolean.FALSE);
        }

/// <summary>
/// Direct: the text and CR. Checksum mode: the callsign field, ',', the text, '*' and the XOR of
/// the characters before it in hex, then CR.
/// </summary>
public virtual void write(String msg)
        {
            String line = msg;
            if (useChecksum)
            {
                line = userCall + "," + msg;
                line = line + "*" + xor(line, 0, line.Length).ToString("X");
            }
            try
            {
                os.write(javAPRSSrvrCore.getASCIIBytes(line + "\r"));
                os.flush();
            }
            catch (System.Exception e)
            {
                java.lang.System.err.println(new java.util.Date().toGMTString() + " Serial Monitor: " + e.Message);
            }
        }

/// <summary>
/// The hex after the last '*' is the XOR of the characters before it (after the '$' of an NMEA
/// sentence).
/// </summary>
internal static bool checksumHolds(String line)
        {
            int star = line.LastIndexOf('*');
            int sum;
            return star >= 0 && Int32.TryParse(line.Substring(star + 1).Trim(), System.Globalization.NumberStyles.AllowHexSpecifier, null, out sum)
                && sum == xor(line, line[0] == '$' ? 1 : 0, star);
        }

private static int xor(String text, int from, int to)
        {
            int sum = 0;
            for (int i = from; i < to; i++)
                sum ^= text[i];
            return sum;
        }

/// <summary>
/// Turning checksums on empties the line buffer, so a line started before the switch is not checked
/// as a whole.
/// </summary>
public virtual void setUseChecksum(bool useChecksum)
        {
            this.useChecksum = useChecksum;
            if (useChecksum)
			{
				inline.setLength(0);
			}
        }
 
}
