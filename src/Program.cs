/*
 * Runs the Windows Forms main window, keeping it in runningform, then calls the vjsharp runtime
 * cleanup once the message loop returns.
 */
using System;
using System.Windows.Forms;

public class Program
{
    public static Form1 runningform;
    [STAThread]
    public static void Main(String[] args)
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(runningform = new Form1());
        com.ms.vjsharp.util.Utilities.cleanupAfterMainReturns();
    }
}
