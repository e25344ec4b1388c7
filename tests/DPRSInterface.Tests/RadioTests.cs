/*
 * Tests drive the running application's main form and a simulated radio line (App.RadioLine) to
 * check how text moves between the form, telnet serial clients and the radio in both View > Direct
 * and checksum modes. InMode puts the Direct menu item into the wanted state around a test body
 * and restores it afterwards. Press fills a box and clicks its button on the UI thread, Box polls
 * the received box, and Sent reads what reached the radio. In checksum mode a line carries "*" and
 * the uppercase hex XOR of its characters, computed here by Xor.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[Collection("App")]
public class RadioTests
{
    /// <summary>Runs the body with View > Direct set as asked, then sets it back.</summary>
    private static void InMode(bool direct, Action body)
    {
        App.Start();
        // A lambda, so every call reads the menu item's current Checked state rather than a copy
        // taken once.
        Func<bool> isDirect = () => App.Field<ToolStripMenuItem>(App.Form, "checkedToolStripMenuItem").Checked;
        bool was = isDirect();
        try
        {
            // Clicking the item toggles it, so it is clicked only when the current mode differs
            // from the one asked for.
            if (isDirect() != direct) App.Click("checkedToolStripMenuItem");
            body();
        }
        finally
        {
            // Restored in finally, so a failing body still leaves the mode as it found it for the
            // next test.
            if (isDirect() != was) App.Click("checkedToolStripMenuItem");
        }
    }

    private static void Press(string box, string button, string text)
    {
        App.OnUi(() => { App.Field<TextBox>(App.Form, box).Text = text; App.Field<Button>(App.Form, button).PerformClick(); });
    }

    /// <summary>The received box once it shows the text, or after three seconds.</summary>
    private static string Box(string text)
    {
        string box = null;
        // Up to 30 reads spaced 100 ms apart, about three seconds; if the text never shows, the
        // last read is still returned and the caller's assertion fails on it.
        for (int i = 0; i < 30 && (box == null || !box.Contains(text)); i++, Thread.Sleep(100))
            App.OnUi(() => box = App.Field<TextBox>(App.Form, "RcvdBox").Text);
        return box;
    }

    /// <summary>What went to the radio up to the CR after the text, after a CR of its own.</summary>
    private static string Sent(string text)
    {
        // The leading CR lets callers assert on "\r" + line + "\r" even when the wanted line is
        // the first thing read from the radio.
        return "\r" + App.RadioLine.ReadTo(text) + App.RadioLine.ReadTo("\r");
    }

    [Fact]
    public void StartLightsSerialAndEnablesSendQueryAndServerStatusOnce()
    {
        InMode(true, () =>
        {
            // Starting must keep the same server core instance rather than create a new one.
            object server = javAPRSSrvrCore.theApp;
            App.Click("startToolStripMenuItem");
            Assert.Same(server, javAPRSSrvrCore.theApp);
            App.OnUi(() =>
            {
                Assert.True(App.Field<ToolStripItem>(App.Form, "PortOpenStatus").Enabled);
                foreach (string c in new[] { "SendBox", "SendBtn", "QueryBox", "QueryBtn" })
                    Assert.True(App.Field<Control>(App.Form, c).Enabled, c);
                Assert.True(App.Field<ToolStripMenuItem>(App.Form, "serverStatusToolStripMenuItem").Enabled);
            });
        });
    }

    [Fact]
    public void TelnetSerialClientAndMonitorGetTheRadiosLinesAndClientWritesReachTheRadio()
    {
        InMode(true, () =>
        {
            using (TcpClient c = new TcpClient())
            {
                c.Connect(IPAddress.Loopback, App.Ports["SerialToTCPPorts"]);
                Line client = new Line(c.Client);
                // Tags keep each test's text unique, so reads cannot match leftovers from earlier
                // tests.
                string up = "to radio " + App.Tag(), down = "from radio " + App.Tag();
                client.Send(up + "\r");
                Assert.EndsWith("\r" + up + "\r", Sent(up));
                App.RadioLine.Send(down + "\r");
                Assert.Equal(down, client.ReadUntil(down));
                Assert.Contains(down, Box(down));
            }
        });
    }

    [Fact]
    public void SendGoesOutAsTypedInDirectAndAsAChatLineInChecksumMode()
    {
        string direct = "direct " + App.Tag(), chat = "chat " + App.Tag();
        // Only the press happens inside InMode; the sent line stays queued on the radio line and
        // is read after the mode is restored.
        InMode(true, () => Press("SendBox", "SendBtn", direct));
        Assert.EndsWith("\r" + direct + "\r", Sent(direct));
        InMode(false, () => Press("SendBox", "SendBtn", chat));
        // In checksum mode the typed text is sent after this fixed prefix, and the checksum covers
        // prefix plus text.
        string line = "KD0ABC 1," + chat;
        // ToString("X") gives uppercase hex with no padding, so for "AB" the XOR 0x41 ^ 0x42 = 3
        // is written "*3", not "*03".
        Assert.EndsWith("\r" + line + "*" + Xor(line).ToString("X") + "\r", Sent(chat));
    }

    [Fact]
    public void QuerySendsItsTextWrapped()
    {
        string q = App.Tag();
        InMode(true, () => Press("QueryBox", "QueryBtn", q));
        // A query goes out as CR LF, "?D*", the text, "?" and a CR.
        Assert.EndsWith("\r\r\n?D*" + q + "?\r", Sent(q));
    }

    [Fact]
    public void ChecksumModeShowsOnlyLinesWhoseChecksumHolds()
    {
        InMode(false, () =>
        {
            string good = "KD0XYZ 5,good " + App.Tag(), bad = "KD0XYZ 5,bad " + App.Tag();
            // XOR with 1 flips the lowest bit, so the bad line's checksum never matches; the bad
            // line is sent first, so the good line showing means the bad one was already handled.
            App.RadioLine.Send(bad + "*" + (Xor(bad) ^ 1).ToString("X") + "\r" + good + "*" + Xor(good).ToString("X") + "\r");
            string box = Box(good);
            Assert.Contains(good, box);
            Assert.DoesNotContain(bad, box);
            // The query button stays disabled in checksum mode.
            App.OnUi(() => Assert.False(App.Field<Button>(App.Form, "QueryBtn").Enabled));
        });
    }

    /// <summary>
    /// XORs every character code together, so an empty string gives 0 and the result never exceeds
    /// 0xFFFF.
    /// </summary>
    private static int Xor(string text)
    {
        int sum = 0;
        foreach (char ch in text) sum ^= ch;
        return sum;
    }
}
