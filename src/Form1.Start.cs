using System;
using System.Windows.Forms;

public partial class Form1
{
    /// <summary>The program's own connection to the radio link, kept for the Serial light.</summary>
    private TNCSerialInterface radio = null;
    private System.Windows.Forms.Timer statusTimer = null;

    void Form1_Load(System.Object sender, System.EventArgs e)
    {
        // AutoStart starts the server as File > Start does.
        if (@params.getProperty("AutoStart", "false").Equals("true"))
            startToolStripMenuItem_Click(sender, e);
    }

    /// <summary>
    /// Starts the server core once, opens the radio through the TNC module that TNCModule names,
    /// opens the telnet serial port(s) and connects the monitor to the first one.
    /// </summary>
    void startToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
    {
        if (isStarted) return;
        isStarted = true;
        if (javAPRSSrvrCore.theApp == null)
            new javAPRSSrvrCore();
        java.lang.Class tnc = java.lang.Class.forName(javAPRSSrvrCore.getListParam("TNCModule"));
        radio = (TNCSerialInterface)tnc.newInstance();
        // A radio that can't be opened is reported by the module; Serial stays unlit.
        radio.open(@params);
        // The IGate gets its own connection, made now that the link is open.
        if (javAPRSSrvrCore.igate != null)
            javAPRSSrvrCore.igate.setRadio((TNCSerialInterface)tnc.newInstance());
        // Every telnet serial connection is a new instance of the module on the one link.
        SerialToTCPPort.openPorts(tnc, @params);
        String hostPort = new java.util.StringTokenizer(javAPRSSrvrCore.getListParam("SerialToTCPPorts"), ";").nextToken();
        try
        {
            sm = new SerialMonitor(this, hostPort, javAPRSSrvrCore.getListParam("IGateCall"), checksumMode);
        }
        catch (System.Exception ex)
        {
            java.lang.System.err.println(new java.util.Date().toGMTString() + " Serial Monitor: cannot connect to " + hostPort + ": " + ex.Message);
        }
        SendBox.Enabled = SendBtn.Enabled = true;
        QueryBox.Enabled = QueryBtn.Enabled = !checksumMode;
        serverStatusToolStripMenuItem.Enabled = true;
        PortOpenStatus.Visible = ServerStatus.Visible = RXStatus.Visible = TXStatus.Visible = true;
        UpdateLinkStatus(this, EventArgs.Empty);
        statusTimer = new System.Windows.Forms.Timer(components);
        statusTimer.Interval = 1000;
        statusTimer.Tick += new EventHandler(UpdateLinkStatus);
        statusTimer.Start();
    }

    /// <summary>
    /// Serial is lit while the radio link is open, Server while the upstream link is up.
    /// </summary>
    void UpdateLinkStatus(System.Object sender, System.EventArgs e)
    {
        PortOpenStatus.Enabled = radio.isOpen();
        ServerStatus.Enabled = outboundSocket.isConnected;
    }

    /// <summary>
    /// Adds a line to the received box, keeping its last 20000 characters once it passes 30000.
    /// Called from the monitor's thread.
    /// </summary>
    internal void UpdateRcvdBox(string msg)
    {
        if (InvokeRequired)
        {
            BeginInvoke(new UpdateRcvdBoxEventHandler(UpdateRcvdBox), msg);
            return;
        }
        if (RcvdBox.TextLength > 30000)
            RcvdBox.Text = RcvdBox.Text.Substring(RcvdBox.TextLength - 20000);
        RcvdBox.AppendText(msg + "\r\n");
    }

    internal void UpdateRXStatus(java.lang.Boolean enabled)
    {
        if (InvokeRequired)
            BeginInvoke(new UpdateRXStatusEventHandler(UpdateRXStatus), enabled);
        else
            RXStatus.Enabled = enabled.booleanValue();
    }

    void UpdateTXStatus(java.lang.Boolean enabled)
    {
        if (InvokeRequired)
            BeginInvoke(new UpdateTXStatusEventHandler(UpdateTXStatus), enabled);
        else
            TXStatus.Enabled = enabled.booleanValue();
    }
}
