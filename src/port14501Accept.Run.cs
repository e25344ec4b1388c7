using System;
using WB8ELKDPRSInterface;

public sealed partial class port14501Accept
{
    /// <summary>
    /// Listens on the status port; each caller gets its own reader, which answers and closes.
    /// </summary>
    public override void run()
    {
        java.net.ServerSocket listener;
        try
        {
            listener = new java.net.ServerSocket(localPort, acceptSocket.connectBacklog, localAddr);
        }
        catch (System.Exception e)
        {
            printException();
            java.lang.System.err.println(e.Message);
            return;
        }
        while (true)
        {
            try
            {
                new HTMLRead(listener.accept(), isHTML);
            }
            catch (System.Exception e)
            {
                printException();
                java.lang.System.err.println(e.Message);
            }
        }
    }
}
