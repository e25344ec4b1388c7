using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using WB8ELKDPRSInterface;

/// <summary>
/// Tools > Server Status: the status port's text, one line per list entry, refilled every few
/// seconds while the window is open.
/// </summary>
public class SrvrStatus : Form
{
    internal ListBox StatusList;
    private Timer RefreshTimer;
    private System.ComponentModel.IContainer components = new System.ComponentModel.Container();

    public SrvrStatus()
    {
        StatusList = new ListBox();
        StatusList.Dock = DockStyle.Fill;
        StatusList.Font = new Font(FontFamily.GenericMonospace, 9F);
        StatusList.HorizontalScrollbar = true;
        StatusList.IntegralHeight = false;
        Controls.Add(StatusList);
        ClientSize = new Size(560, 400);
        Text = "Server Status";
        StartPosition = FormStartPosition.CenterParent;
        RefreshTimer = new Timer(components);
        RefreshTimer.Interval = 5000;
        RefreshTimer.Tick += delegate { fill(); };
        Load += delegate { fill(); RefreshTimer.Start(); };
    }

    /// <summary>
    /// Refills the list with the status, keeping the scroll position.
    /// </summary>
    internal void fill()
    {
        TextOut text = new TextOut();
        if (!ServerStatus.printStatus(text))
            ServerStatus.printConnectionStatus(text);
        int top = StatusList.TopIndex;
        StatusList.BeginUpdate();
        StatusList.Items.Clear();
        StatusList.Items.AddRange(text.sb.ToString().TrimEnd().Split(new string[] { "\r\n" }, StringSplitOptions.None));
        StatusList.TopIndex = Math.Min(top, StatusList.Items.Count - 1);
        StatusList.EndUpdate();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
            components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Collects the text instead of writing it, so nothing counts as TCP output.
    /// </summary>
    private sealed class TextOut : SpclPrintStream
    {
        public readonly StringBuilder sb = new StringBuilder();

        public TextOut() : base(null)
        {
        }

        public override void print(object obj)
        {
            sb.Append(obj);
        }
    }
}
