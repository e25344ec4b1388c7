using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test class shares the program; once all have run, its registry key goes.
/// </summary>
[CollectionDefinition("App")]
public sealed class AppCollection : ICollectionFixture<AppCollection>, IDisposable
{
    public void Dispose()
    {
        // Mono writes changed keys out a little later unless flushed; flushed first, none comes back.
        foreach (string name in new[] { Form1.RegistryRoot, Form1.RegistryRoot + @"\User" })
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(name, true))
                if (key != null) key.Flush();
        Registry.CurrentUser.DeleteSubKeyTree(Form1.RegistryRoot, false);
    }
}

/// <summary>
/// The program as one test run shares it: started once through Program.Main on its own UI
/// thread, with its settings under a registry key of the run's own, every port on a free
/// loopback port, and listeners of the tests' own for the radio and the upstream server.
/// </summary>
public static class App
{
    public static readonly Dictionary<string, int> Ports = new Dictionary<string, int>();
    public static readonly TcpListener Radio = Listen();
    public static readonly TcpListener Upstream = Listen();
    public static Form1 Form;
    /// <summary>The first line the program sent up its link.</summary>
    public static string UpstreamLogin;
    /// <summary>The IGate's beacon at start, as the radio and the upstream server got it.</summary>
    public static string RadioBeacon, UpstreamBeacon;
    private static Line radioLine, upstreamLine;
    private static bool started;

    static App()
    {
        Form1.RegistryRoot = @"Software\DPRSInterface.Tests." + System.Diagnostics.Process.GetCurrentProcess().Id;
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Form1.RegistryRoot))
        {
            key.SetValue("SerialPortName", "TCP");
            key.SetValue("WinSerialSettings", ((IPEndPoint)Radio.LocalEndpoint).Port + ",8,1,n");
            key.SetValue("IGateCall", "KD0ABC-1");
            key.SetValue("userCall", "KD0ABC-1D");
            key.SetValue("Validation", "19108");
            key.SetValue("upstreamHubs", "127.0.0.1:" + ((IPEndPoint)Upstream.LocalEndpoint).Port);
            key.SetValue("IGateLat", "40.2");
            key.SetValue("IGateLon", "-81.4");
        }
        using (RegistryKey user = Registry.CurrentUser.CreateSubKey(Form1.RegistryRoot + @"\User"))
            user.SetValue("UseChecksum", "false");
        Thread ui = new Thread(() => Program.Main(new string[0]));
        ui.SetApartmentState(ApartmentState.STA);
        ui.IsBackground = true;
        ui.Start();
        for (int i = 0; i < 200 && (Program.runningform == null || !Program.runningform.IsHandleCreated); i++)
            Thread.Sleep(50);
        Form = Program.runningform;
    }

    /// <summary>Eight hex digits no test has used before, to tell its lines from others.</summary>
    public static string Tag()
    {
        return Guid.NewGuid().ToString("N").Substring(0, 8);
    }

    public static int FreePort()
    {
        TcpListener l = Listen();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    private static TcpListener Listen()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        return l;
    }

    /// <summary>
    /// File > Start, once, with every port kind the tests use put on a free loopback port first.
    /// </summary>
    public static void Start()
    {
        lock (Ports)
        {
            if (started) return;
            started = true;
            foreach (string name in new[] { "SerialToTCPPorts", "noEchoPorts", "clientOnlyPorts", "statusPorts", "echoPorts",
                "historyPorts", "hubPorts", "localHubPorts", "msgOnlyPorts", "IGatePorts", "localOnlyPorts", "readOnlyPorts",
                "filteredHistoryPorts", "logPorts", "errorLogPorts", "dupeLogPorts", "loopLogPorts", "callLogPorts", "connLogPorts", "UDPPorts" })
            {
                Ports[name] = FreePort();
                javAPRSSrvrCore.@params.put(name, (name == "statusPorts" ? "" : "127.0.0.1:") + Ports[name]);
            }
            javAPRSSrvrCore.@params.put("hubsList", "127.0.0.1");
            javAPRSSrvrCore.@params.put("logList", "127.0.0.1");
            javAPRSSrvrCore.@params.put("UDPAllowed", "127.0.0.1");
            Click("startToolStripMenuItem");
            Radio.Server.ReceiveTimeout = 10000;
            radioLine = new Line(Radio.AcceptSocket());
            upstreamLine = new Line(Upstream.AcceptSocket());
            UpstreamLogin = upstreamLine.Read(5000);
            RadioBeacon = radioLine.ReadUntil("$$CRC", 12000);
            UpstreamBeacon = upstreamLine.ReadUntil(":!", 3000);
        }
    }

    public static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    /// <summary>Runs the action on the window's UI thread.</summary>
    public static void OnUi(Action action)
    {
        Form.Invoke(action);
    }

    public static void Click(string menuItem)
    {
        OnUi(() => Field<ToolStripMenuItem>(Form, menuItem).PerformClick());
    }

    /// <summary>
    /// Clicks a menu item that opens a window, modal or not, and gives that window once shown.
    /// </summary>
    public static T Open<T>(string menuItem) where T : Form
    {
        Form.BeginInvoke((Action)(() => Field<ToolStripMenuItem>(Form, menuItem).PerformClick()));
        for (int i = 0; i < 100; i++)
        {
            T shown = null;
            OnUi(() => { foreach (Form f in Application.OpenForms) if (f is T && f.Visible) shown = (T)f; });
            if (shown != null) return shown;
            Thread.Sleep(50);
        }
        throw new TimeoutException(typeof(T).Name + " did not open");
    }

    /// <summary>The radio's side of the serial link, as the program opened it.</summary>
    public static Line RadioLine { get { Start(); return radioLine; } }

    /// <summary>The upstream server's side of the program's link.</summary>
    public static Line UpstreamLine { get { Start(); return upstreamLine; } }

    public static void ReplaceUpstreamLine(Line line)
    {
        upstreamLine = line;
    }

    /// <summary>
    /// A client of the port, once the server has taken it in and sent its banner.
    /// </summary>
    public static Line Connect(string portName)
    {
        Start();
        TcpClient c = new TcpClient();
        c.Connect(IPAddress.Loopback, Ports[portName]);
        Line line = new Line(c.Client);
        Assert.StartsWith("# " + javAPRSSrvrCore.versionString, line.Read());
        return line;
    }
}

/// <summary>
/// A test's own end of a TCP link: lines written as ASCII, read with a bounded wait.
/// </summary>
public sealed class Line : IDisposable
{
    public readonly Socket Socket;
    private readonly StringBuilder pending = new StringBuilder();

    public Line(Socket socket)
    {
        Socket = socket;
        Socket.ReceiveTimeout = 3000;
    }

    public void Send(string text)
    {
        Socket.Send(Encoding.GetEncoding(28591).GetBytes(text));
    }

    /// <summary>The next line ended by CR or LF, without it; null when none comes in time.</summary>
    public string Read(int timeoutMs = 3000)
    {
        DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
        byte[] buf = new byte[4096];
        while (true)
        {
            string text = pending.ToString();
            int eol = text.IndexOfAny(new[] { '\r', '\n' });
            if (eol >= 0)
            {
                int next = eol + 1;
                while (next < text.Length && (text[next] == '\r' || text[next] == '\n')) next++;
                pending.Remove(0, next);
                if (eol > 0) return text.Substring(0, eol);
                continue;
            }
            if (!Receive(end, buf)) return null;
        }
    }

    /// <summary>Everything received up to and including the text, as sent; null when it does not come in time.</summary>
    public string ReadTo(string text, int timeoutMs = 3000)
    {
        DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
        byte[] buf = new byte[4096];
        int at;
        while ((at = pending.ToString().IndexOf(text, StringComparison.Ordinal)) < 0)
            if (!Receive(end, buf)) return null;
        string raw = pending.ToString(0, at + text.Length);
        pending.Remove(0, raw.Length);
        return raw;
    }

    private bool Receive(DateTime end, byte[] buf)
    {
        int left = (int)(end - DateTime.Now).TotalMilliseconds;
        if (left <= 0) return false;
        Socket.ReceiveTimeout = left;
        try
        {
            int n = Socket.Receive(buf);
            if (n <= 0) return false;
            pending.Append(Encoding.GetEncoding(28591).GetString(buf, 0, n));
            return true;
        }
        catch (SocketException)
        {
            return false;
        }
    }

    /// <summary>The first line that contains the text, skipping others; null when none comes.</summary>
    public string ReadUntil(string contains, int timeoutMs = 3000)
    {
        DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
        string line;
        while ((line = Read(Math.Max(1, (int)(end - DateTime.Now).TotalMilliseconds))) != null)
        {
            if (line.Contains(contains)) return line;
        }
        return null;
    }

    public void Dispose()
    {
        Socket.Close();
    }
}
