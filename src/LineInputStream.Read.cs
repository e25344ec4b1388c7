using System;

sealed public partial class LineInputStream
{
    /// <summary>
    /// Reads what is there, at most len bytes, into the buffer at offset, and moves the end of data
    /// past it; -1 at the end of the stream. The bytes count in the server's TCP input total.
    /// </summary>
    private int readBuffer(int offset, int len)
    {
        int rdLen = ins.read(buffer, offset, len);
        if (rdLen < 0)
            return (-1);
        eodPtr = offset + rdLen;
        if (javAPRSSrvrCore.theApp != null)
            javAPRSSrvrCore.theApp.incTCPBytesIn(rdLen);
        return (rdLen);
    }
}
