using System;
using WB8ELKDPRSInterface;

public sealed partial class port14501Accept
{
    /// <summary>
    /// Listens on the status port; each caller gets its own reader, which answers and closes.
    /// </summary>
    public override void run()
    {
        acceptSocket.listen(localPort, localAddr, s => new HTMLRead(s, isHTML), printException);
    }
}
