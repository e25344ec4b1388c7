using System;

/// <summary>
/// Text output to a status connection: one byte per character, lines ended by CR LF whatever the
/// platform, and every byte counted in the server's TCP output total.
/// </summary>
public class SpclPrintStream
{
    private readonly java.io.OutputStream os;

    public SpclPrintStream(java.io.OutputStream osIn)
    {
        os = osIn;
    }

    public virtual void print(object obj)
    {
        sbyte[] outBytes = javAPRSSrvrCore.getASCIIBytes(obj == null ? "null" : obj.ToString());
        os.write(outBytes, 0, outBytes.Length);
        if (javAPRSSrvrCore.theApp != null)
            javAPRSSrvrCore.theApp.incTCPBytesOut(outBytes.Length);
    }

    public virtual void println(object obj)
    {
        print((obj == null ? "null" : obj.ToString()) + "\r\n");
    }

    public virtual void println()
    {
        print("\r\n");
    }

    public virtual void flush()
    {
        os.flush();
    }
}
