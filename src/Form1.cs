/*
 * Main window of a D-PRS interface that sits between a serial radio link and an APRS server core.
 * The constructor fills the core's shared Properties with fixed settings for the serial RF
 * interface, then layers on values the user saved in the registry. It also routes Java standard
 * output and error into an in-memory ErrorLog. The Configure dialog edits those same properties
 * and writes them back to the registry. Text from SendBox and QueryBox goes to the radio through
 * the SerialMonitor in sm, and nothing is sent while sm is null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Windows.Forms;

using com.jalvivex.nsutil;
using java;
using java.util;
using java.lang;

using Microsoft.Win32;


public partial class Form1 : Form
{
    public Form1()
    {
        InitializeComponent();
        // allow accessing windows from other threads
        CheckForIllegalCrossThreadCalls = false;
        // Every put below lands in the Properties object obtained from javAPRSSrvrCore.@params, so
        // these settings reach the server core.
        @params = javAPRSSrvrCore.@params;

        // Update the command line arguments specific for the serial RF interface

        @params.put("isBackground", "true");
        @params.put("utilityTimer", "0");
        // IGate provides necessary logic for sending responses to RF
        @params.put("ServerAdjunct", "ServerAdjunct");
        @params.put("IGateAdjunct", "IGateAdjunct");
        // DPRSInterface needs to gate to RF
        @params.put("IGateGateToRF", "true");
        // Use DSTARInterface to send and receive AX.25 custom frames to and from the radio
        @params.put("TNCModule", "DSTARInterface");

        // Make sure no messages are heard from the radio on this port
        // Since this is an attachment to a client need a "dummy" client port
        @params.put("clientOnlyPorts", "127.0.0.1:14552");
        // Make sure no messages are sent to the radio on this port
        @params.put("noEchoPorts", "127.0.0.1:14551");
        @params.put("loginRequired", "false");
        // Start listening on Telnet port
        @params.put("SerialToTCPPorts", "127.0.0.1:14550");
        @params.put("IGateSymbol", "D&");
        @params.put("IGateStatusInterval", "0");
        @params.put("TNCSpeed", "700");
        @params.put("useHistoryQueue", "false");
        @params.put("statusPorts", "14501");
        // The table is a semicolon-separated list of name;port pairs. It names the same three
        // ports set above: 14551 (noEcho), 14552 (clientOnly) and 14550 (SerialToTCP).
        @params.put("portTable", "Full Client Port;14551;" +
          "Filtered Client Port;14552;" +
          "Telnet Serial Port;14550");

        // capture standard output and error in the error log
        errlog = new ErrorLog(this);
        // Error and output share one ErrorLog, so both streams are interleaved in a single buffer
        // that the Error Log menu shows.
        java.lang.System.setErr(new java.io.PrintStream(errlog));
        java.lang.System.setOut(new java.io.PrintStream(errlog));

        // get the parameters saved in the registry
        RegistryKey DSTARIFKey = GetRegParamsKey(false);

        // If null, no saved values exist in registry
        if (DSTARIFKey == null)  return;

        // The GetValue defaults apply only when the key exists but a value is missing. If the key
        // is absent, the early return leaves only the fixed settings above and also skips reading
        // UseChecksum.
        @params.put("WinSerialSettings", DSTARIFKey.GetValue("WinSerialSettings", "9600,8,1,n"));
        @params.put("WinSerialFlowCtrl", DSTARIFKey.GetValue("WinSerialFlowCtrl", "none"));
        @params.put("SerialPortName", DSTARIFKey.GetValue("SerialPortName", ""));
        @params.put("IGatePositInterval", DSTARIFKey.GetValue("IGatePositInterval", "0"));
        // only copy non null lat and lon
        string lat = DSTARIFKey.GetValue("IGateLat", "") as string;
        // The 'as string' cast gives null for a non-string value, so IsNullOrEmpty skips both null
        // and empty, and an existing IGateLat is never overwritten with nothing.
        if (!(string.IsNullOrEmpty(lat)))
           @params.put("IGateLat", lat);
        string lon = DSTARIFKey.GetValue("IGateLon", "") as string;
        if (!(string.IsNullOrEmpty(lon)))
            @params.put("IGateLon", lon);
        @params.put("IGatePositCmt", DSTARIFKey.GetValue("IGatePositCmt", ""));
        @params.put("upstreamHubs", DSTARIFKey.GetValue("upstreamHubs", ""));
        string hub = @params.getProperty("upstreamHubs");
        @params.put("FilterString", DSTARIFKey.GetValue("FilterString", ""));
        string fs = @params.getProperty("FilterString");
        // A login command entry is built only when both a hub and a filter exist. The hub's colon
        // becomes a semicolon, so "host:14580" yields the key "loginCommand;host;14580" with the
        // filter as its value.
        if (hub.Length > 0 && fs.Length > 0)
            @params.put("loginCommand;" + hub.Replace(':', ';'), fs);
        @params.put("userCall", DSTARIFKey.GetValue("userCall", ""));

        @params.put("IGateCall", DSTARIFKey.GetValue("IGateCall", ""));
        @params.put("Validation", DSTARIFKey.GetValue("Validation", ""));
        @params.put("AutoStart", DSTARIFKey.GetValue("AutoStart", "false"));

        DSTARIFKey.Close();

        // get the parameters for chat. query port that are user oriented
        DSTARIFKey = GetUserRegParamsKey(false);

        // If null, no saved values exist in registry
        if (DSTARIFKey == null)  return;

        // for 3.14.5.9, added UseChecksum for user controlled chat mode with checksum
        checksumMode = java.lang.Boolean.valueOf((string)DSTARIFKey.GetValue("UseChecksum","true")).booleanValue();
        // The Direct menu item shows the inverse of checksum mode. The default "true" gives
        // checksumMode true and an unchecked item.
        checkedToolStripMenuItem.Checked = !checksumMode;

        DSTARIFKey.Close();
    }

    void configureToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
    {
        Config form = new Config();      // Don't local form.Dispose() - prevents listbox refill
        // The dialog gets this form's Properties object, so form.save() writes straight into the
        // settings the core uses.
        form.@params = @params;
        // show the dialog
        if (form.ShowDialog().Equals(DialogResult.OK))
        {
            form.save();    // put the values into the properties @params

            // move the new properties into the Registry
            RegistryKey DSTARIFKey = GetRegParamsKey(true);
            // If null, no values can be saved in registry
            if (DSTARIFKey == null)  return;

            // Only the user-editable keys are stored. The loginCommand entry is not saved; the
            // constructor rebuilds it from upstreamHubs and FilterString on the next start.
            DSTARIFKey.SetValue("WinSerialSettings", @params.getProperty("WinSerialSettings"));
            DSTARIFKey.SetValue("WinSerialFlowCtrl", @params.getProperty("WinSerialFlowCtrl"));
            DSTARIFKey.SetValue("SerialPortName", @params.getProperty("SerialPortName"));
            DSTARIFKey.SetValue("IGateLat", @params.getProperty("IGateLat"));
            DSTARIFKey.SetValue("IGateLon", @params.getProperty("IGateLon"));
            DSTARIFKey.SetValue("IGatePositCmt", @params.getProperty("IGatePositCmt"));
            DSTARIFKey.SetValue("upstreamHubs", @params.getProperty("upstreamHubs"));
            DSTARIFKey.SetValue("FilterString", @params.getProperty("FilterString"));
            DSTARIFKey.SetValue("userCall", @params.getProperty("userCall"));
            DSTARIFKey.SetValue("IGateCall", @params.getProperty("IGateCall"));
            DSTARIFKey.SetValue("Validation", @params.getProperty("Validation"));
            DSTARIFKey.SetValue("AutoStart", @params.getProperty("AutoStart"));
            DSTARIFKey.SetValue("IGatePositInterval", @params.getProperty("IGatePositInterval"));
            DSTARIFKey.Close();
        }
    }

    void exitToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
    {
        // java.lang.System.exit ends the whole process, including threads started on the Java
        // side, rather than only closing this window.
        java.lang.System.exit(0);
    }

    void errorLogToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
    {
        LogForm form = new LogForm();      // Don't local form.Dispose() - prevents listbox refill
        // The log form gets a snapshot of at most the last 30000 bytes taken now, so output
        // written after it opens is not shown.
        form.errlog = errlog.getLog();
        // show the dialog
        form.ShowDialog();
    }

    void c1CalculatorToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
    {
        GPSMsgCalc form = new GPSMsgCalc();
        // Show is non-modal, unlike the other dialogs, so the calculator can stay open beside the
        // main window.
        form.Show();
    }

    void SendBtn_Click(System.Object sender, System.EventArgs e)
    {
        string msg = this.SendBox.Text;
        // The box is cleared before the sm check, so typed text is discarded when no serial
        // monitor exists.
        this.SendBox.Text = "";
        this.SendBox.Focus();
        if(sm == null)  return;
        // The TX indicator is turned on only for the duration of the write call.
        UpdateTXStatus(java.lang.Boolean.TRUE);
        sm.write(msg);
        UpdateTXStatus(java.lang.Boolean.FALSE);
    }

    void Form1_FormClosed(System.Object sender, System.Windows.Forms.FormClosedEventArgs e)
    {
        // Only a user-initiated close ends the process; other close reasons leave it running.
        if (e.CloseReason.Equals(CloseReason.UserClosing))
            java.lang.System.exit(0);
    }

	void aboutToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
	{
		About f = new About();
		f.ShowDialog();
	}

    void checkedToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
    {
        // With CheckOnClick set, Checked has already been flipped when Click fires. Direct checked
        // therefore means checksum mode off.
        checksumMode = !checkedToolStripMenuItem.Checked;
        RegistryKey DSTARIFKey = GetUserRegParamsKey(true);
        if (DSTARIFKey != null)
        {
            // The string "true" or "false" is stored, and the constructor parses it back with
            // Boolean.valueOf.
            DSTARIFKey.SetValue("UseChecksum", new java.lang.Boolean(checksumMode).ToString());
            DSTARIFKey.Close();
        }
        // Without a serial monitor only the flag and the registry value change; the query controls
        // keep their current state.
        if(sm != null)
        {
            sm.setUseChecksum(checksumMode);
            // Queries are allowed only in Direct mode, so the query box and button follow the
            // inverse of checksum mode.
            QueryBox.Enabled = !checksumMode;
            QueryBtn.Enabled = !checksumMode;
        }
    }

    void QueryBtn_Click(System.Object sender, System.EventArgs e)
    {
        string msg = this.QueryBox.Text;
        this.QueryBox.Text = "";
        this.QueryBox.Focus();
        if(sm == null)  return;
        UpdateTXStatus(java.lang.Boolean.TRUE);
        // The query is wrapped on its own line, so "ABC" is sent as "\r\n?D*ABC?".
        sm.write("\r\n?D*" + msg + "?");
        UpdateTXStatus(java.lang.Boolean.FALSE);
    }

     void SendBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
    {
      // Enter sends the text, and marking the key handled keeps the text box from processing the
      // carriage return itself.
      if (e.KeyChar == '\r')
      {
        SendBtn_Click(sender, e);
        e.Handled = true;
      }
      else e.Handled = false;

    }

    void QueryBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
    {
      if (e.KeyChar == '\r')
      {
        QueryBtn_Click(sender, e);
        e.Handled = true;
      }
      else e.Handled = false;

    }

    void serverStatusToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
    {
        // The menu item is created disabled and the status window opens only after isStarted is
        // set, so it cannot appear before the server runs.
        if (isStarted)
        {
            SrvrStatus ss = new SrvrStatus();  // Don't local form.Dispose() - prevents listbox refill
            ss.Show();
        }
    }



    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null)) this.components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// The send and query controls are created disabled, and the four status labels are both
    /// disabled and hidden. The SendBox tooltip describes the two modes that the Direct menu item
    /// switches between.
    /// </summary>
    void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
        this.menuStrip1 = new System.Windows.Forms.MenuStrip();
        this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.startToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.configureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.checkedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.errorLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.c1CalculatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.serverStatusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.RcvdBox = new System.Windows.Forms.TextBox();
        this.SendBox = new System.Windows.Forms.TextBox();
        this.SendBtn = new System.Windows.Forms.Button();
        this.statusStrip1 = new System.Windows.Forms.StatusStrip();
        this.PortOpenStatus = new System.Windows.Forms.ToolStripStatusLabel();
        this.ServerStatus = new System.Windows.Forms.ToolStripStatusLabel();
        this.RXStatus = new System.Windows.Forms.ToolStripStatusLabel();
        this.TXStatus = new System.Windows.Forms.ToolStripStatusLabel();
        this.QueryBtn = new System.Windows.Forms.Button();
        this.QueryBox = new System.Windows.Forms.TextBox();
        this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
        this.menuStrip1.SuspendLayout();
        this.statusStrip1.SuspendLayout();
        this.SuspendLayout();
        // 
        // menuStrip1
        // 
        this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
        this.menuStrip1.Location = new System.Drawing.Point(0, 0);
        this.menuStrip1.Name = "menuStrip1";
        this.menuStrip1.Size = new System.Drawing.Size(292, 24);
        this.menuStrip1.TabIndex = 0;
        this.menuStrip1.Text = "menuStrip1";
        // 
        // fileToolStripMenuItem
        // 
        this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.startToolStripMenuItem,
            this.configureToolStripMenuItem,
            this.exitToolStripMenuItem});
        this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
        this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
        this.fileToolStripMenuItem.Text = "&File";
        // 
        // startToolStripMenuItem
        // 
        this.startToolStripMenuItem.Name = "startToolStripMenuItem";
        this.startToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
        this.startToolStripMenuItem.Text = "&Start";
        this.startToolStripMenuItem.Click += new System.EventHandler(this.startToolStripMenuItem_Click);
        // 
        // configureToolStripMenuItem
        // 
        this.configureToolStripMenuItem.Name = "configureToolStripMenuItem";
        this.configureToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
        this.configureToolStripMenuItem.Text = "&Configure";
        this.configureToolStripMenuItem.Click += new System.EventHandler(this.configureToolStripMenuItem_Click);
        // 
        // exitToolStripMenuItem
        // 
        this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
        this.exitToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
        this.exitToolStripMenuItem.Text = "E&xit";
        this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
        // 
        // viewToolStripMenuItem
        // 
        this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.checkedToolStripMenuItem});
        this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
        this.viewToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
        this.viewToolStripMenuItem.Text = "&View";
        // 
        // checkedToolStripMenuItem
        // 
        this.checkedToolStripMenuItem.CheckOnClick = true;
        this.checkedToolStripMenuItem.Name = "checkedToolStripMenuItem";
        this.checkedToolStripMenuItem.Size = new System.Drawing.Size(105, 22);
        this.checkedToolStripMenuItem.Text = "&Direct";
        this.checkedToolStripMenuItem.Click += new System.EventHandler(this.checkedToolStripMenuItem_Click);
        // 
        // toolsToolStripMenuItem
        // 
        this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.errorLogToolStripMenuItem,
            this.c1CalculatorToolStripMenuItem,
            this.serverStatusToolStripMenuItem});
        this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
        this.toolsToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
        this.toolsToolStripMenuItem.Text = "&Tools";
        // 
        // errorLogToolStripMenuItem
        // 
        this.errorLogToolStripMenuItem.Name = "errorLogToolStripMenuItem";
        this.errorLogToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
        this.errorLogToolStripMenuItem.Text = "Error &Log";
        this.errorLogToolStripMenuItem.Click += new System.EventHandler(this.errorLogToolStripMenuItem_Click);
        // 
        // c1CalculatorToolStripMenuItem
        // 
        this.c1CalculatorToolStripMenuItem.Name = "c1CalculatorToolStripMenuItem";
        this.c1CalculatorToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
        this.c1CalculatorToolStripMenuItem.Text = "&C1 Calculator";
        this.c1CalculatorToolStripMenuItem.Click += new System.EventHandler(this.c1CalculatorToolStripMenuItem_Click);
        // 
        // serverStatusToolStripMenuItem
        // 
        this.serverStatusToolStripMenuItem.Enabled = false;
        this.serverStatusToolStripMenuItem.Name = "serverStatusToolStripMenuItem";
        this.serverStatusToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
        this.serverStatusToolStripMenuItem.Text = "Server &Status";
        this.serverStatusToolStripMenuItem.Click += new System.EventHandler(this.serverStatusToolStripMenuItem_Click);
        // 
        // helpToolStripMenuItem
        // 
        this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
        this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
        this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
        this.helpToolStripMenuItem.Text = "&Help";
        // 
        // aboutToolStripMenuItem
        // 
        this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
        this.aboutToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
        this.aboutToolStripMenuItem.Text = "&About";
        this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
        // 
        // RcvdBox
        // 
        this.RcvdBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        this.RcvdBox.Location = new System.Drawing.Point(0, 27);
        this.RcvdBox.Multiline = true;
        this.RcvdBox.Name = "RcvdBox";
        this.RcvdBox.ReadOnly = true;
        this.RcvdBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
        this.RcvdBox.Size = new System.Drawing.Size(292, 204);
        this.RcvdBox.TabIndex = 3;
        this.RcvdBox.TabStop = false;
        this.RcvdBox.WordWrap = false;
        // 
        // SendBox
        // 
        this.SendBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.SendBox.Enabled = false;
        this.SendBox.Location = new System.Drawing.Point(81, 239);
        this.SendBox.Name = "SendBox";
        this.SendBox.Size = new System.Drawing.Size(211, 20);
        this.SendBox.TabIndex = 1;
        this.toolTip1.SetToolTip(this.SendBox, "If View Direct, this is sent directly to the serial port.\r\nIf View is not Direct, this inserts the radio callsign and\r\nID before the text and appends a checksum making\r\nthis a chat mode.");
        this.SendBox.WordWrap = false;
        this.SendBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SendBox_KeyPress);
        // 
        // SendBtn
        // 
        this.SendBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.SendBtn.Enabled = false;
        this.SendBtn.Location = new System.Drawing.Point(0, 237);
        this.SendBtn.Name = "SendBtn";
        this.SendBtn.Size = new System.Drawing.Size(75, 23);
        this.SendBtn.TabIndex = 2;
        this.SendBtn.TabStop = false;
        this.SendBtn.Text = "Send";
        this.SendBtn.UseVisualStyleBackColor = true;
        this.SendBtn.Click += new System.EventHandler(this.SendBtn_Click);
        // 
        // statusStrip1
        // 
        this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PortOpenStatus,
            this.ServerStatus,
            this.RXStatus,
            this.TXStatus});
        this.statusStrip1.Location = new System.Drawing.Point(0, 292);
        this.statusStrip1.Name = "statusStrip1";
        this.statusStrip1.Size = new System.Drawing.Size(292, 22);
        this.statusStrip1.TabIndex = 4;
        // 
        // PortOpenStatus
        // 
        this.PortOpenStatus.Enabled = false;
        this.PortOpenStatus.Name = "PortOpenStatus";
        this.PortOpenStatus.Size = new System.Drawing.Size(35, 17);
        this.PortOpenStatus.Text = "Serial";
        this.PortOpenStatus.Visible = false;
        // 
        // ServerStatus
        // 
        this.ServerStatus.Enabled = false;
        this.ServerStatus.Name = "ServerStatus";
        this.ServerStatus.Size = new System.Drawing.Size(39, 17);
        this.ServerStatus.Text = "Server";
        this.ServerStatus.Visible = false;
        // 
        // RXStatus
        // 
        this.RXStatus.Enabled = false;
        this.RXStatus.Name = "RXStatus";
        this.RXStatus.Size = new System.Drawing.Size(21, 17);
        this.RXStatus.Text = "RX";
        this.RXStatus.Visible = false;
        // 
        // TXStatus
        // 
        this.TXStatus.Enabled = false;
        this.TXStatus.Name = "TXStatus";
        this.TXStatus.Size = new System.Drawing.Size(21, 17);
        this.TXStatus.Text = "TX";
        this.TXStatus.Visible = false;
        // 
        // QueryBtn
        // 
        this.QueryBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.QueryBtn.Enabled = false;
        this.QueryBtn.Location = new System.Drawing.Point(0, 266);
        this.QueryBtn.Name = "QueryBtn";
        this.QueryBtn.Size = new System.Drawing.Size(75, 23);
        this.QueryBtn.TabIndex = 5;
        this.QueryBtn.TabStop = false;
        this.QueryBtn.Text = "Query";
        this.QueryBtn.UseVisualStyleBackColor = true;
        this.QueryBtn.Click += new System.EventHandler(this.QueryBtn_Click);
        // 
        // QueryBox
        // 
        this.QueryBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.QueryBox.Enabled = false;
        this.QueryBox.Location = new System.Drawing.Point(81, 268);
        this.QueryBox.Name = "QueryBox";
        this.QueryBox.Size = new System.Drawing.Size(211, 20);
        this.QueryBox.TabIndex = 6;
        this.toolTip1.SetToolTip(this.QueryBox, "This wraps the text in ?D* and ? on a line\r\nto send a query to DStarQuery");
        this.QueryBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.QueryBox_KeyPress);
        // 
        // Form1
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(292, 314);
        this.Controls.Add(this.QueryBox);
        this.Controls.Add(this.QueryBtn);
        this.Controls.Add(this.statusStrip1);
        this.Controls.Add(this.SendBtn);
        this.Controls.Add(this.SendBox);
        this.Controls.Add(this.RcvdBox);
        this.Controls.Add(this.menuStrip1);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MainMenuStrip = this.menuStrip1;
        this.Name = "Form1";
        this.Text = "D-PRS Interface";
        this.Load += new System.EventHandler(this.Form1_Load);
        this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
        this.menuStrip1.ResumeLayout(false);
        this.menuStrip1.PerformLayout();
        this.statusStrip1.ResumeLayout(false);
        this.statusStrip1.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    /// <summary>
    /// Java OutputStream that collects bytes in a MemoryStream. Every access to ms is under
    /// lock(ms), because several threads write here while getLog reads.
    /// </summary>
    class ErrorLog : java.io.OutputStream
    {
        public virtual string getLog()
        {
            byte[] msArray;
            lock (ms) msArray = ms.ToArray();
            // For a 45000-byte buffer, count is 30000 and offset is 15000, so bytes 15000 through
            // 44999 are copied.
            int count = java.lang.Math.min(30000, msArray.Length);
            int offset = msArray.Length - count;
            sbyte[] buf = new sbyte[count];
            int bufCtr = 0, msCtr = offset;
            while (bufCtr < count)
            {
                buf[bufCtr] = (sbyte)msArray[msCtr];
                bufCtr += 1;
                msCtr += 1;
            }
            return com.ms.vjsharp.lang.StringImpl.createString(buf);
        }

        public override void write(sbyte[] b)
        {
            // Delegates to the ranged overload, so both array writes share the same trimming.
            write(b, 0, b.Length);
        }

        public override void write(sbyte[] buffer, int offset, int count)
        {
            // The signed Java bytes are copied into a byte array, since MemoryStream.Write takes
            // byte[].
            byte[] buf = new byte[count];
            int bufCtr = 0, ctr = offset;
            while (bufCtr < count)
            {
                buf[bufCtr] = (byte)buffer[ctr];
                bufCtr += 1;
                ctr += 1;
            }
            try {
                // Standard output and error write here from many threads. Only the last 30000
                // bytes are ever shown, so once twice that is held the older output is let go.
                lock (ms)
                {
                    ms.Write(buf, 0, count);
                    // At 60010 bytes, for example, the stream is reset and refilled with its last
                    // 30000 bytes, which are exactly what getLog can return.
                    if (ms.Length > 60000)
                    {
                        byte[] last = ms.ToArray();
                        ms.SetLength(0);
                        ms.Write(last, last.Length - 30000, 30000);
                    }
                }
            }
            catch (System.Exception e) {
                // Failures are rethrown as java.io.IOException, the exception type the Java
                // OutputStream contract uses.
                throw new java.io.IOException(e.Message);
            }
        }

        public override void write(int b)
        {
            try {
                // Only the low 8 bits of the int are kept. This single-byte path appends without
                // the length check used by the array write.
                lock (ms) ms.WriteByte((byte)b);
            }
            catch (System.Exception e) {
                throw new java.io.IOException(e.Message);
            }
        }

        public ErrorLog(Form1 enclosing)
        {
            enclosingForm = enclosing;
            ms = new System.IO.MemoryStream();
        }

        System.IO.MemoryStream ms;
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)] Form1 enclosingForm;
    }

    private delegate void UpdateRcvdBoxEventHandler(string msg);
    private delegate void UpdateTXStatusEventHandler(java.lang.Boolean enabled);
    private delegate void UpdateRXStatusEventHandler(java.lang.Boolean enabled);

    private ToolStripMenuItem helpToolStripMenuItem;
    private ToolStripMenuItem aboutToolStripMenuItem;
    private ToolStripMenuItem viewToolStripMenuItem;
    private ToolStripMenuItem checkedToolStripMenuItem;
    private Button QueryBtn;
    private TextBox QueryBox;
    private ToolTip toolTip1;
    private readonly ErrorLog errlog;
    private bool isStarted = false;
    private ToolStripStatusLabel RXStatus;
    private ToolStripStatusLabel TXStatus;
    /// <summary>
    /// sm stays null until a serial monitor is assigned, and the send, query and checksum handlers
    /// all test it first.
    /// </summary>
    private SerialMonitor sm = null;
    /// <summary>
    /// checksumMode starts true, matching the registry default, and is the inverse of the Direct
    /// menu check.
    /// </summary>
    private bool checksumMode = true;
    private ToolStripMenuItem serverStatusToolStripMenuItem;
    private readonly Properties @params;
    private MenuStrip menuStrip1;
    private ToolStripMenuItem fileToolStripMenuItem;
    private ToolStripMenuItem startToolStripMenuItem;
    private ToolStripMenuItem configureToolStripMenuItem;
    private ToolStripMenuItem exitToolStripMenuItem;
    private TextBox RcvdBox;
    private TextBox SendBox;
    private Button SendBtn;
    private System.ComponentModel.IContainer components;
    private StatusStrip statusStrip1;
    private ToolStripMenuItem toolsToolStripMenuItem;
    private ToolStripMenuItem errorLogToolStripMenuItem;
    private ToolStripMenuItem c1CalculatorToolStripMenuItem;
    private ToolStripStatusLabel PortOpenStatus;
    private ToolStripStatusLabel ServerStatus;
}
