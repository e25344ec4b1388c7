/*
 * Drives the C1 calculator and error log windows through the App helpers, reading private controls
 * by field name and touching them only inside UI-thread callbacks. Calculator tests type into
 * boxes and move the focus away so validation runs, then read the generated callsign and messages.
 * The log test prints a unique line to the Java error stream and checks that the log window shows
 * it.
 */
using System;
using System.Windows.Forms;
using Xunit;

[Collection("App")]
public class CalculatorTests
{
    [Fact]
    public void C1MessageForCallsignSymbolOverlayAndText()
    {
        GPSMsgCalc calc = App.Open<GPSMsgCalc>("c1CalculatorToolStripMenuItem");
        string[] seen = null;
        App.OnUi(() =>
        {
            ListView symbols = App.Field<ListView>(calc, "SymbolView");
            Type(calc, "MyCallTextBox", "KD0ABC 1");
            Type(calc, "GPSTextBox", "TEST");
            // Read before the symbol selection changes the message.
            string primary = Text(calc, "C1MessageBox");
            symbols.Items[symbols.Groups[0].Items.Count].Selected = true;
            Type(calc, "OverlayTextBox1", "x");
            seen = new[] { symbols.Groups[0].Items.Count + "," + symbols.Groups[1].Items.Count, Text(calc, "APRSCallBox"), primary, Text(calc, "C1MessageBox") };
            calc.Close();
        });
        // The checksum is the XOR of "KD0ABC 1," and the message before the '*'.
        Assert.Equal(new[] { "94,94", "KD0ABC-1", "BB  TEST*54", "OBX TEST*21" }, seen);
    }

    [Theory]
    [InlineData("GPSTextBox", "TEST_", "Invalid Message", "You must use only these characters")]
    [InlineData("MyCallTextBox", "KD 0ABC1", "Invalid D-STAR Callsign", "Callsigns may not contain embedded spaces")]
    public void ARejectedEntryShowsItsBoxAndKeepsTheFocus(string box, string text, string caption, string message)
    {
        GPSMsgCalc calc = App.Open<GPSMsgCalc>("c1CalculatorToolStripMenuItem");
        // ValidateChildren, not a focus move: under Xvfb, X's late focus events make where the focus
        // lands after the box racy. False is e.Cancel, which keeps the focus in the field.
        bool? valid = null;
        // Posted with BeginInvoke so this thread stays free to close the message box that
        // validation shows while ValidateChildren waits on it.
        App.Form.BeginInvoke((Action)(() => { Control c = App.Field<Control>(calc, box); c.Focus(); c.Text = text; valid = calc.ValidateChildren(); }));
        Assert.StartsWith(message, ConfigureTests.CloseMessageBox(caption));
        // valid is set only after the message box is closed.
        ConfigureTests.Until(() => valid != null);
        string shown = null;
        App.OnUi(() => { shown = Text(calc, "APRSCallBox") + Text(calc, "C1MessageBox"); calc.Dispose(); });
        Assert.False(valid);
        // The rejected text must not reach the callsign or message boxes.
        Assert.DoesNotContain(text, shown);
    }

    [Fact]
    public void ErrorLogShowsWhatWasPrintedToErr()
    {
        // The Guid keeps earlier error output from satisfying the assertion.
        string line = "error log test " + Guid.NewGuid();
        java.lang.System.err.println(line);
        LogForm log = App.Open<LogForm>("errorLogToolStripMenuItem");
        string text = null;
        App.OnUi(() => { text = App.Field<TextBox>(log, "LogTextBox").Text; log.Close(); });
        // Waits until the log is hidden so a later Open can't find it.
        ConfigureTests.Gone(log);
        Assert.Contains(line, text);
    }

    /// <summary>Types into the box and moves the focus on, which validates it.</summary>
    static void Type(GPSMsgCalc calc, string box, string text)
    {
        Control c = App.Field<Control>(calc, box);
        c.Focus();
        c.Text = text;
        // Moving the focus to another control triggers the box's validation.
        App.Field<Control>(calc, "SymbolView").Focus();
    }

    static string Text(GPSMsgCalc calc, string box) => App.Field<TextBox>(calc, box).Text;
}
