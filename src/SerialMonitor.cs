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
