using System;
using System.IO.Ports;
using com.jalvivex.nsutil;

/// <summary>
/// The TNC module of a D-STAR radio's serial data port. The radio link (SerialPortName, or TCP to
/// this machine) is one for the program; each instance is a connection to it, joined to the link
/// when made while the link is open.
/// </summary>
public class DSTARInterface : TNCSerialInterface
{
    private static readonly java.util.Vector connections = new java.util.Vector();
    private static readonly object writeLock = new object();
    private static volatile System.IO.Stream link = null;
    private static IDisposable device = null;
    /// <summary>TNCSpeed: characters per second the radio takes; writes are paced to it (0: not paced).</summary>
    private static int speed = 0;
    private readonly BlockingQueue received = new BlockingQueue();

    public DSTARInterface()
    {
        lock (connections)
        {
            if (link != null)
                connections.addElement(this);
            else
                received.clear();
        }
    }

    public bool open(java.util.Properties config)
    {
        lock (connections)
        {
            if (link != null)
                return true;
            String name = config.getProperty("SerialPortName", "").Trim();
            String[] settings = config.getProperty("WinSerialSettings", "9600,8,1,n").Split(',');
            String tncSpeed = config.getProperty("TNCSpeed", "0").Trim();
            speed = tncSpeed.Length == 0 ? 0 : java.lang.Integer.parseInt(tncSpeed);
            try
            {
                if (name.Equals("TCP"))
                {
                    // The speed field holds the TCP port of a radio on this machine.
                    System.Net.Sockets.TcpClient client = new System.Net.Sockets.TcpClient("127.0.0.1", java.lang.Integer.parseInt(settings[0].Trim()));
                    client.NoDelay = true;
                    device = client;
                    link = client.GetStream();
                }
                else
                {
                    // "speed,databits,stopbits,parity"; the parity letter's place in "noems" is its Parity value.
                    SerialPort port = new SerialPort(name, java.lang.Integer.parseInt(settings[0].Trim()),
                        (Parity)Math.Max(0, "noems".IndexOf(Char.ToLower(settings[3].Trim()[0]))),
                        java.lang.Integer.parseInt(settings[1].Trim()),
                        settings[2].Trim().Equals("2") ? StopBits.Two : settings[2].Trim().Equals("1.5") ? StopBits.OnePointFive : StopBits.One);
                    port.Handshake = config.getProperty("WinSerialFlowCtrl", "none").Equals("xonxoff") ? Handshake.XOnXOff : Handshake.None;
                    port.Open();
                    device = port;
                    link = port.BaseStream;
                }
            }
            catch (System.Exception e)
            {
                java.lang.System.err.println(new java.util.Date().toGMTString() + " Cannot open the radio on " + name + ": " + e.Message);
                return false;
            }
            new LinkReader(link).start();
            return true;
        }
    }

    public bool isOpen()
    {
        return link != null;
    }

    public sbyte[] read()
    {
        return (sbyte[])received.pull();
    }

    /// <summary>
    /// Writes go out in pieces of a tenth of a second's worth at TNCSpeed, each followed by its
    /// time, so that a handheld's small buffer is not overrun.
    /// </summary>
    public void write(sbyte[] data)
    {
        lock (writeLock)
        {
            System.IO.Stream os = link;
            if (os == null)
                return;
            byte[] bytes = new byte[data.Length];
            Buffer.BlockCopy(data, 0, bytes, 0, data.Length);
            int piece = speed > 0 ? Math.Max(1, speed / 10) : bytes.Length;
            try
            {
                for (int at = 0; at < bytes.Length; at += piece)
                {
                    int len = Math.Min(piece, bytes.Length - at);
                    os.Write(bytes, at, len);
                    os.Flush();
                    if (speed > 0)
                        java.lang.Thread.sleep(len * 1000L / speed);
                }
            }
            catch (System.Exception e)
            {
                java.lang.System.err.println(new java.util.Date().toGMTString() + " Radio write: " + e.Message);
            }
        }
    }

    public void close()
    {
        lock (connections)
            connections.removeElement(this);
        received.clear();
    }

    /// <summary>
    /// Hands what the radio sends to every connection (dropped for one that has too much waiting)
    /// until the link ends, then closes the link and its connections.
    /// </summary>
    private sealed class LinkReader : java.lang.Thread
    {
        private readonly System.IO.Stream ins;

        public LinkReader(System.IO.Stream insIn) : base(javAPRSSrvrCore.daemonGroup, "Radio link reader")
        {
            ins = insIn;
        }

        public override void run()
        {
            byte[] buf = new byte[1024];
            try
            {
                int len;
                while ((len = ins.Read(buf, 0, buf.Length)) > 0)
                {
                    sbyte[] data = new sbyte[len];
                    Buffer.BlockCopy(buf, 0, data, 0, len);
                    lock (connections)
                    {
                        for (int i = 0; i < connections.size(); i++)
                        {
                            DSTARInterface conn = (DSTARInterface)connections.elementAt(i);
                            if (conn.received.size() < DefaultConfig.DefaultMaxQueueDepth)
                                conn.received.add(data);
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                java.lang.System.err.println(new java.util.Date().toGMTString() + " Radio read: " + e.Message);
            }
            lock (connections)
            {
                java.lang.System.err.println(new java.util.Date().toGMTString() + " Radio link closed");
                link = null;
                device.Dispose();
                for (int i = 0; i < connections.size(); i++)
                    ((DSTARInterface)connections.elementAt(i)).received.clear();
                connections.removeAllElements();
            }
        }
    }
}
