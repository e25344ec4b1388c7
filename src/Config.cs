/*
 * A modal Windows Forms dialog that edits a shared java.util.Properties set for the serial-port
 * and server link. The constructor builds the controls and lists the machine's serial ports plus a
 * "TCP" entry. save() copies every control's value into @params under fixed keys. Event handlers
 * keep inputs consistent: choosing client-sent positions disables the position fields, and the
 * server and filter fields unlock only when the validation code matches the callsign.
 */
using System;
using System.Collections.Generic;
using com.ms.vjsharp.lang;
using System.ComponentModel;


using System.Drawing;
using System.Windows.Forms;











public partial class Config : Form
{
    private System.Windows.Forms.Button OKBtn;
    private System.Windows.Forms.Button CancelBtn;
    private System.Windows.Forms.ComboBox PortBox;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.CheckBox AutoStartCB;
    private System.Windows.Forms.Label label7;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ComboBox SpeedBox;
    private System.Windows.Forms.Label label11;
    private System.Windows.Forms.MaskedTextBox CallsignBox;
    private System.Windows.Forms.Label label12;
    private System.Windows.Forms.MaskedTextBox IDBox;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.TextBox ServerBox;
    private System.Windows.Forms.TextBox FilterBox;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.Label label10;
    private System.Windows.Forms.MaskedTextBox ValidationBox;
    private System.Windows.Forms.Panel IGatePanel;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.CheckBox ClientID;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.TextBox CommentBox;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.MaskedTextBox LonBox;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.MaskedTextBox LatBox;
    private System.Windows.Forms.ToolTip toolTip1;
    private System.Windows.Forms.CheckBox xonxoffcb;

    /// <summary>
    /// The property set that save() writes into. It must be assigned before save() is called.
    /// </summary>
    public java.util.Properties @params;

	public Config()
	{
		InitializeComponent();
		// The box is sorted, so "TCP" lands among the port names alphabetically rather than at the
		// end.
		PortBox.Items.AddRange(System.IO.Ports.SerialPort.GetPortNames());
		PortBox.Items.Add("TCP");
	}
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	private void InitializeComponent()
	{
        this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Config));
        this.OKBtn = new System.Windows.Forms.Button();
        this.CancelBtn = new System.Windows.Forms.Button();
        this.PortBox = new System.Windows.Forms.ComboBox();
        this.label1 = new System.Windows.Forms.Label();
        this.AutoStartCB = new System.Windows.Forms.CheckBox();
        this.IDBox = new System.Windows.Forms.MaskedTextBox();
        this.label7 = new System.Windows.Forms.Label();
        this.label12 = new System.Windows.Forms.Label();
        this.CallsignBox = new System.Windows.Forms.MaskedTextBox();
        this.SpeedBox = new System.Windows.Forms.ComboBox();
        this.label11 = new System.Windows.Forms.Label();
        this.label8 = new System.Windows.Forms.Label();
        this.ServerBox = new System.Windows.Forms.TextBox();
        this.FilterBox = new System.Windows.Forms.TextBox();
        this.label9 = new System.Windows.Forms.Label();
        this.label10 = new System.Windows.Forms.Label();
        this.ValidationBox = new System.Windows.Forms.MaskedTextBox();
        this.IGatePanel = new System.Windows.Forms.Panel();
        this.panel1 = new System.Windows.Forms.Panel();
        this.ClientID = new System.Windows.Forms.CheckBox();
        this.label6 = new System.Windows.Forms.Label();
        this.CommentBox = new System.Windows.Forms.TextBox();
        this.label5 = new System.Windows.Forms.Label();
        this.label4 = new System.Windows.Forms.Label();
        this.label3 = new System.Windows.Forms.Label();
        this.LonBox = new System.Windows.Forms.MaskedTextBox();
        this.label2 = new System.Windows.Forms.Label();
        this.LatBox = new System.Windows.Forms.MaskedTextBox();
        this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
        this.xonxoffcb = new System.Windows.Forms.CheckBox();
        this.IGatePanel.SuspendLayout();
        this.panel1.SuspendLayout();
        this.SuspendLayout();
        // 
        // OKBtn
        // 
        this.OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.OKBtn.Location = new System.Drawing.Point(72, 346);
        this.OKBtn.Name = "OKBtn";
        this.OKBtn.Size = new System.Drawing.Size(75, 23);
        this.OKBtn.TabIndex = 9;
        this.OKBtn.Text = "OK";
        this.OKBtn.UseVisualStyleBackColor = true;
        // 
        // CancelBtn
        // 
        this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.CancelBtn.Location = new System.Drawing.Point(153, 346);
        this.CancelBtn.Name = "CancelBtn";
        this.CancelBtn.Size = new System.Drawing.Size(75, 23);
        this.CancelBtn.TabIndex = 10;
        this.CancelBtn.Text = "Cancel";
        this.CancelBtn.UseVisualStyleBackColor = true;
        // 
        // PortBox
        // 
        this.PortBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.PortBox.FormattingEnabled = true;
        this.PortBox.Location = new System.Drawing.Point(8, 80);
        this.PortBox.Name = "PortBox";
        this.PortBox.Size = new System.Drawing.Size(121, 21);
        this.PortBox.Sorted = true;
        this.PortBox.TabIndex = 5;
        this.toolTip1.SetToolTip(this.PortBox, "Comm port of the data connection to the radio");
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(39, 63);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(58, 13);
        this.label1.TabIndex = 12;
        this.label1.Text = "Comm Port";
        // 
        // AutoStartCB
        // 
        this.AutoStartCB.AutoSize = true;
        this.AutoStartCB.Location = new System.Drawing.Point(8, 34);
        this.AutoStartCB.Name = "AutoStartCB";
        this.AutoStartCB.Size = new System.Drawing.Size(70, 17);
        this.AutoStartCB.TabIndex = 3;
        this.AutoStartCB.Text = "AutoStart";
        this.toolTip1.SetToolTip(this.AutoStartCB, "Connect to serial port and server at program startup");
        this.AutoStartCB.UseVisualStyleBackColor = true;
        // 
        // IDBox
        // 
        this.IDBox.AsciiOnly = true;
        this.IDBox.HidePromptOnLeave = true;
        this.IDBox.Location = new System.Drawing.Point(234, 6);
        this.IDBox.Mask = ">A";
        this.IDBox.Name = "IDBox";
        this.IDBox.Size = new System.Drawing.Size(14, 20);
        this.IDBox.TabIndex = 2;
        this.IDBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.toolTip1.SetToolTip(this.IDBox, "Enter the eighth character of the radio callsign");
        // 
        // label7
        // 
        this.label7.AutoSize = true;
        this.label7.Location = new System.Drawing.Point(167, 9);
        this.label7.Name = "label7";
        this.label7.Size = new System.Drawing.Size(61, 13);
        this.label7.TabIndex = 11;
        this.label7.Text = "D-STAR ID";
        // 
        // label12
        // 
        this.label12.AutoSize = true;
        this.label12.Location = new System.Drawing.Point(12, 9);
        this.label12.Name = "label12";
        this.label12.Size = new System.Drawing.Size(68, 13);
        this.label12.TabIndex = 0;
        this.label12.Text = "Your Callsign";
        // 
        // CallsignBox
        // 
        this.CallsignBox.AsciiOnly = true;
        this.CallsignBox.HidePromptOnLeave = true;
        this.CallsignBox.Location = new System.Drawing.Point(86, 6);
        this.CallsignBox.Mask = ">AAAAAAA";
        this.CallsignBox.Name = "CallsignBox";
        this.CallsignBox.Size = new System.Drawing.Size(71, 20);
        this.CallsignBox.TabIndex = 1;
        this.CallsignBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.toolTip1.SetToolTip(this.CallsignBox, "Enter the first 7 characters of the radio callsign");
        // 
        // SpeedBox
        // 
        this.SpeedBox.FormattingEnabled = true;
        this.SpeedBox.Items.AddRange(new object[] {
            "38400",
            "19200",
            "9600",
            "4800"});
        this.SpeedBox.Location = new System.Drawing.Point(163, 80);
        this.SpeedBox.Name = "SpeedBox";
        this.SpeedBox.Size = new System.Drawing.Size(122, 21);
        this.SpeedBox.TabIndex = 6;
        this.toolTip1.SetToolTip(this.SpeedBox, "Serial port speed\r\n38400 - ID-91AD\r\n19200 - ID-1\r\n9600, 4800 - All other VHF and U" +
        "HF D-STAR radios");
        // 
        // label11
        // 
        this.label11.AutoSize = true;
        this.label11.Location = new System.Drawing.Point(167, 63);
        this.label11.Name = "label11";
        this.label11.Size = new System.Drawing.Size(108, 13);
        this.label11.TabIndex = 13;
        this.label11.Text = "Port Speed/TCP Port";
        // 
        // label8
        // 
        this.label8.AutoSize = true;
        this.label8.Location = new System.Drawing.Point(4, 11);
        this.label8.Name = "label8";
        this.label8.Size = new System.Drawing.Size(115, 13);
        this.label8.TabIndex = 13;
        this.label8.Text = "Server Validation Code";
        // 
        // ServerBox
        // 
        this.ServerBox.Location = new System.Drawing.Point(106, 34);
        this.ServerBox.Name = "ServerBox";
        this.ServerBox.Size = new System.Drawing.Size(174, 20);
        this.ServerBox.TabIndex = 2;
        this.toolTip1.SetToolTip(this.ServerBox, "APRS-IS server address\r\ne.g.: rotate.aprs.net:14580");
        this.ServerBox.WordWrap = false;
        // 
        // FilterBox
        // 
        this.FilterBox.Location = new System.Drawing.Point(106, 61);
        this.FilterBox.Name = "FilterBox";
        this.FilterBox.Size = new System.Drawing.Size(174, 20);
        this.FilterBox.TabIndex = 3;
        this.toolTip1.SetToolTip(this.FilterBox, resources.GetString("FilterBox.ToolTip"));
        this.FilterBox.WordWrap = false;
        // 
        // label9
        // 
        this.label9.AutoSize = true;
        this.label9.Location = new System.Drawing.Point(3, 37);
        this.label9.Name = "label9";
        this.label9.Size = new System.Drawing.Size(89, 13);
        this.label9.TabIndex = 16;
        this.label9.Text = "Server (addr:port)";
        // 
        // label10
        // 
        this.label10.AutoSize = true;
        this.label10.Location = new System.Drawing.Point(3, 64);
        this.label10.Name = "label10";
        this.label10.Size = new System.Drawing.Size(83, 13);
        this.label10.TabIndex = 17;
        this.label10.Text = "Login Command";
        // 
        // ValidationBox
        // 
        this.ValidationBox.BeepOnError = true;
        this.ValidationBox.HidePromptOnLeave = true;
        this.ValidationBox.Location = new System.Drawing.Point(125, 8);
        this.ValidationBox.Mask = "99990";
        this.ValidationBox.Name = "ValidationBox";
        this.ValidationBox.Size = new System.Drawing.Size(57, 20);
        this.ValidationBox.TabIndex = 1;
        this.ValidationBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.toolTip1.SetToolTip(this.ValidationBox, "APRS-IS validation code\r\nContact validation@callsign-desk.example with\r\nyour callsign, name, QTH\r\n" +
        "to receive this value");
        this.ValidationBox.TextChanged += new System.EventHandler(this.ValidationBox_TextChanged);
        // 
        // IGatePanel
        // 
        this.IGatePanel.Controls.Add(this.ValidationBox);
        this.IGatePanel.Controls.Add(this.label10);
        this.IGatePanel.Controls.Add(this.label9);
        this.IGatePanel.Controls.Add(this.FilterBox);
        this.IGatePanel.Controls.Add(this.ServerBox);
        this.IGatePanel.Controls.Add(this.label8);
        this.IGatePanel.Location = new System.Drawing.Point(4, 230);
        this.IGatePanel.Name = "IGatePanel";
        this.IGatePanel.Size = new System.Drawing.Size(287, 92);
        this.IGatePanel.TabIndex = 8;
        // 
        // panel1
        // 
        this.panel1.Controls.Add(this.ClientID);
        this.panel1.Controls.Add(this.label6);
        this.panel1.Controls.Add(this.CommentBox);
        this.panel1.Controls.Add(this.label5);
        this.panel1.Controls.Add(this.label4);
        this.panel1.Controls.Add(this.label3);
        this.panel1.Controls.Add(this.LonBox);
        this.panel1.Controls.Add(this.label2);
        this.panel1.Controls.Add(this.LatBox);
        this.panel1.Location = new System.Drawing.Point(4, 107);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(287, 117);
        this.panel1.TabIndex = 7;
        // 
        // ClientID
        // 
        this.ClientID.AutoSize = true;
        this.ClientID.Location = new System.Drawing.Point(2, 10);
        this.ClientID.Name = "ClientID";
        this.ClientID.Size = new System.Drawing.Size(84, 17);
        this.ClientID.TabIndex = 1;
        this.ClientID.Text = "Let Client ID";
        this.toolTip1.SetToolTip(this.ClientID, "APRS client with same callsign as\r\nURCALL-ID where URCALL is what\r\nyou put in th" +
        "e Your Callsign field and\r\nID is what you put in D-STAR ID sends\r\nperiodic posit" +
        "s");
        this.ClientID.UseVisualStyleBackColor = true;
        this.ClientID.CheckedChanged += new System.EventHandler(this.ClientID_CheckedChanged);
        // 
        // label6
        // 
        this.label6.AutoSize = true;
        this.label6.Location = new System.Drawing.Point(2, 89);
        this.label6.Name = "label6";
        this.label6.Size = new System.Drawing.Size(77, 13);
        this.label6.TabIndex = 36;
        this.label6.Text = "Posit Comment";
        // 
        // CommentBox
        // 
        this.CommentBox.Location = new System.Drawing.Point(85, 86);
        this.CommentBox.MaxLength = 20;
        this.CommentBox.Name = "CommentBox";
        this.CommentBox.Size = new System.Drawing.Size(126, 20);
        this.CommentBox.TabIndex = 4;
        this.toolTip1.SetToolTip(this.CommentBox, "Text to append to the APRS posit");
        this.CommentBox.WordWrap = false;
        // 
        // label5
        // 
        this.label5.AutoSize = true;
        this.label5.Location = new System.Drawing.Point(217, 62);
        this.label5.Name = "label5";
        this.label5.Size = new System.Drawing.Size(68, 13);
        this.label5.TabIndex = 34;
        this.label5.Text = "(W negative)";
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Location = new System.Drawing.Point(217, 36);
        this.label4.Name = "label4";
        this.label4.Size = new System.Drawing.Size(64, 13);
        this.label4.TabIndex = 31;
        this.label4.Text = "(S negative)";
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Location = new System.Drawing.Point(3, 62);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(73, 13);
        this.label3.TabIndex = 30;
        this.label3.Text = "Lon (ddd.ddd)";
        // 
        // LonBox
        // 
        this.LonBox.AllowPromptAsInput = false;
        this.LonBox.BeepOnError = true;
        this.LonBox.HidePromptOnLeave = true;
        this.LonBox.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
        this.LonBox.Location = new System.Drawing.Point(85, 59);
        this.LonBox.Mask = "###0.099999";
        this.LonBox.Name = "LonBox";
        this.LonBox.Size = new System.Drawing.Size(126, 20);
        this.LonBox.TabIndex = 3;
        this.LonBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.toolTip1.SetToolTip(this.LonBox, "Longitude in decimal degrees\r\n(West is negative)");
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new System.Drawing.Point(2, 36);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(64, 13);
        this.label2.TabIndex = 29;
        this.label2.Text = "Lat (dd.ddd)";
        // 
        // LatBox
        // 
        this.LatBox.AllowPromptAsInput = false;
        this.LatBox.BeepOnError = true;
        this.LatBox.HidePromptOnLeave = true;
        this.LatBox.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
        this.LatBox.Location = new System.Drawing.Point(85, 33);
        this.LatBox.Mask = "##0.099999";
        this.LatBox.Name = "LatBox";
        this.LatBox.Size = new System.Drawing.Size(126, 20);
        this.LatBox.TabIndex = 2;
        this.LatBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.toolTip1.SetToolTip(this.LatBox, "Latitude in decimal degrees\r\n(South is negative)");
        // 
        // xonxoffcb
        // 
        this.xonxoffcb.AutoSize = true;
        this.xonxoffcb.Location = new System.Drawing.Point(163, 34);
        this.xonxoffcb.Name = "xonxoffcb";
        this.xonxoffcb.Size = new System.Drawing.Size(105, 17);
        this.xonxoffcb.TabIndex = 4;
        this.xonxoffcb.Text = "Enable Xon/Xoff";
        this.toolTip1.SetToolTip(this.xonxoffcb, "Enable only if transmitting with a\r\nsmall buffer (handheld). Can\r\ncause transmit" +
        " lockups if used\r\nwhile receiving high bit errors.");
        this.xonxoffcb.UseVisualStyleBackColor = true;
        // 
        // Config
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(298, 381);
        this.Controls.Add(this.xonxoffcb);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.label12);
        this.Controls.Add(this.IDBox);
        this.Controls.Add(this.label11);
        this.Controls.Add(this.CallsignBox);
        this.Controls.Add(this.SpeedBox);
        this.Controls.Add(this.IGatePanel);
        this.Controls.Add(this.AutoStartCB);
        this.Controls.Add(this.label7);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.PortBox);
        this.Controls.Add(this.CancelBtn);
        this.Controls.Add(this.OKBtn);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "Config";
        this.ShowInTaskbar = false;
        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Configuration";
        this.Load += new System.EventHandler(this.Config_Load);
        this.IGatePanel.ResumeLayout(false);
        this.IGatePanel.PerformLayout();
        this.panel1.ResumeLayout(false);
        this.panel1.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();

	}
	public virtual void save()
	{
		// If no port was picked, SelectedItem is null.
		@params.put("SerialPortName", PortBox.SelectedItem);
		// Speed text plus fixed framing, e.g. "9600" becomes "9600,8,1,n".
		@params.put("WinSerialSettings", new java.lang.StringBuffer().append(SpeedBox.Text).append(",8,1,n").ToString());
		if (xonxoffcb.Checked)
		{
			@params.put("WinSerialFlowCtrl", "xonxoff");
		}
		else
		{
			@params.put("WinSerialFlowCtrl", "none");
		}
		string boxText = CallsignBox.Text.Trim();
		@params.put("Validation", ValidationBox.Text.Trim());
		// With callsign "AB1CD" and ID "B": IGateCall "AB1CD-B", userCall "AB1CD-BD". With an
		// empty ID: IGateCall "AB1CD", userCall "AB1CD-DS".
		if (IDBox.Text.Trim().Length > 0)
		{
			@params.put("IGateCall", new java.lang.StringBuffer().append(boxText).append('-').append(IDBox.Text).ToString());
			@params.put("userCall", new java.lang.StringBuffer().append(boxText).append('-').append(IDBox.Text).append('D').ToString());
		}
		else
		{
			@params.put("IGateCall", boxText);
			@params.put("userCall", new java.lang.StringBuffer().append(boxText).append("-DS").ToString());
		}
		boxText = LatBox.Text.Trim();
		// The masked text keeps its literal decimal point, so an untouched box yields "." (length
		// 1), which is stored as an empty latitude.
		if (boxText.Length <= 1)
		{
			@params.put("IGateLat", "");
		}
		else
		{
			try
			{
				// Text is parsed as a decimal and then re-rendered through Java's Double
				// formatting. Any parse failure reports the text and stores an empty value.
				@params.put("IGateLat", java.lang.Double.toString(decimal.ToDouble(decimal.Parse(boxText))));
			}
			catch (System.Exception)
			{
				MessageBox.Show(new java.lang.StringBuffer().append("Invalid Latitude: ").append(boxText).ToString(), "Invalid Number", MessageBoxButtons.OK, MessageBoxIcon.Error);
				@params.put("IGateLat", "");
			}
		}
		boxText = LonBox.Text.Trim();
		if (boxText.Length <= 1)
		{
			@params.put("IGateLon", "");
		}
		else
		{
			try
			{
				@params.put("IGateLon", java.lang.Double.toString(decimal.ToDouble(decimal.Parse(boxText))));
			}
			catch (System.Exception)
			{
				MessageBox.Show(new java.lang.StringBuffer().append("Invalid Longitude: ").append(boxText).ToString(), "Invalid Number", MessageBoxButtons.OK, MessageBoxIcon.Error);
				@params.put("IGateLon", "");
			}
		}
		@params.put("IGatePositCmt", CommentBox.Text.Trim());
		// When a separate client sends positions, an interval of "0" is stored; otherwise it is
		// "20".
		if (ClientID.Checked)
		{
			@params.put("IGatePositInterval", "0");
		}
		else
		{
			@params.put("IGatePositInterval", "20");
		}
		@params.put("AutoStart", (new java.lang.Boolean(AutoStartCB.Checked)).ToString());
		@params.put("upstreamHubs", ServerBox.Text.Trim());
		@params.put("FilterString", FilterBox.Text.Trim());
	}
	private void ClientID_CheckedChanged(object sender, EventArgs e)
	{
		// These fields only feed positions this program would send, so they are locked while the
		// client sends them.
		LatBox.Enabled = !ClientID.Checked;
		LonBox.Enabled = !ClientID.Checked;
		CommentBox.Enabled = !ClientID.Checked;
	}
	private void ValidationBox_TextChanged(object sender, EventArgs e)
	{
		string tempStr = ValidationBox.Text.Trim();
		if (tempStr.Length == 0)
		{
			// An empty code becomes -1, which cannot match, so the server fields stay disabled.
			tempStr = "-1";
		}
		// The server and filter fields are enabled only when the code equals the value computed
		// from the trimmed callsign.
		bool tempBool = APRSSocket.getPassword(CallsignBox.Text.Trim()) == java.lang.Integer.parseInt(tempStr) ? true : false;
		ServerBox.Enabled = tempBool;
		FilterBox.Enabled = tempBool;
	}
	[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
	[com.ms.vjsharp.cor.JavaFlags(4227077)]
	public new virtual object MemberwiseClone()
	{
		// The runtime clone check runs before the shallow copy. The attribute declares that it may
		// raise CloneNotSupportedException.
		ObjectImpl.clone(this);
		return base.MemberwiseClone();
	}
}
