using System;
using java.net;

/// <summary>
/// Log send class for the dupe log port: each duplicate as received, with the log header.
/// </summary>
public sealed class dupeSend : logSend
{
    public dupeSend(Socket socketIn) : base(socketIn)
    {
    }
}
