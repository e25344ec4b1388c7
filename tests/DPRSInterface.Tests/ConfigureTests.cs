using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[Collection("App")]
public class ConfigureTests
{
    static readonly string Code = APRSSocket.getPassword("KD0XYZ").ToString();
    // Dialog control, what is typed (check boxes: True/False), parameter, what OK stores.
    static readonly string[] Entries = {
        "CallsignBox", "KD0XYZ", "IGateCall", "KD0XYZ-9", "IDBox", "9", "userCall", "KD0XYZ-9D",
        "PortBox", "TCP", "SerialPortName", "TCP", "SpeedBox", "14560", "WinSerialSettings", "14560,8,1,n",
        "xonxoffcb", "True", "WinSerialFlowCtrl", "xonxoff", "LatBox", " 12.5", "IGateLat", "12.5",
        "LonBox", " -98.25", "IGateLon", "-98.25", "CommentBox", "Home", "IGatePositCmt", "Home",
        "ClientID", "False", "IGatePositInterval", "20", "AutoStartCB", "True", "AutoStart", "true",
        "ValidationBox", Code, "Validation", Code, "ServerBox", "127.0.0.1:1", "upstreamHubs", "127.0.0.1:1",
        "FilterBox", "r/12/-98/50", "FilterString", "r/12/-98/50" };

    [Fact]
    public void ConfigureOkStoresTheSettingsAndTheNextLaunchShowsThem()
    {
        Restoring(() =>
        {
            Config cfg = App.Open<Config>("configureToolStripMenuItem");
            App.OnUi(() =>
            {
                for (int i = 0; i < Entries.Length; i += 4)
                {
                    Control c = App.Field<Control>(cfg, Entries[i]);
                    if (c is CheckBox b) b.Checked = bool.Parse(Entries[i + 1]); else c.Text = Entries[i + 1];
                }
                App.Field<Button>(cfg, "OKBtn").PerformClick();
            });
            OkDone();
            for (int i = 0; i < Entries.Length; i += 4)
            {
                Assert.Equal(Entries[i + 3], Param(Entries[i + 2]));
                Assert.Equal(Entries[i + 3], Saved(Entries[i + 2]));
                javAPRSSrvrCore.@params.put(Entries[i + 2], "x");
            }
            Relaunch(f => f.Text);
            for (int i = 0; i < Entries.Length; i += 4) Assert.Equal(Entries[i + 3], Param(Entries[i + 2]));
            cfg = App.Open<Config>("configureToolStripMenuItem");
            var shown = new List<string>();
            App.OnUi(() =>
            {
                for (int i = 0; i < Entries.Length; i += 4)
                {
                    Control c = App.Field<Control>(cfg, Entries[i]);
                    shown.Add(c is CheckBox b ? b.Checked.ToString() : c.Text);
                }
                App.Field<Button>(cfg, "CancelBtn").PerformClick();
            });
            Gone(cfg);
            Assert.Equal(Entries.Where((e, i) => i % 4 == 1), shown);
        });
    }

    [Fact]
    public void ServerAndLoginCommandFollowTheValidationCode()
    {
        Restoring(() =>
        {
            Config cfg = App.Open<Config>("configureToolStripMenuItem");
            var seen = new List<string>();
            App.OnUi(() =>
            {
                foreach (string code in new[] { null, "19109", "", "19108", "" })
                {
                    if (code != null) App.Field<Control>(cfg, "ValidationBox").Text = code;
                    seen.Add(App.Field<TextBox>(cfg, "ServerBox").Enabled + "," + App.Field<TextBox>(cfg, "FilterBox").Enabled);
                }
                App.Field<Button>(cfg, "CancelBtn").PerformClick();
            });
            Gone(cfg);
            // Opened with KD0ABC's code, then a wrong, an empty, the right and an empty code; Cancel keeps the old one.
            Assert.Equal(new[] { "True,True", "False,False", "False,False", "True,True", "False,False" }, seen);
            Assert.Equal("19108", Param("Validation"));
            Assert.Equal("19108", Saved("Validation"));
        });
    }

    [Fact]
    public void ABadLatitudeShowsItsBoxAndIsStoredEmpty()
    {
        Restoring(() =>
        {
            Config cfg = App.Open<Config>("configureToolStripMenuItem");
            App.OnUi(() =>
            {
                App.Field<Control>(cfg, "LatBox").Text = "--1.5";
                App.Field<Button>(cfg, "OKBtn").PerformClick();
            });
            Assert.Equal("Invalid Latitude: --1.5", CloseMessageBox("Invalid Number"));
            OkDone();
            Assert.Equal("", Param("IGateLat"));
            Assert.Equal("", Saved("IGateLat"));
            Assert.Equal("-81.4", Saved("IGateLon"));
        });
    }

    [Fact]
    public void DirectIsKeptForTheNextLaunch()
    {
        Restoring(() =>
        {
            // The first launch, with nothing saved, sends with the checksum and leaves Direct unchecked.
            Registry.CurrentUser.DeleteSubKeyTree(Form1.RegistryRoot, false);
            Assert.Equal("False,True", Relaunch(f => Direct(f).Checked + "," + App.Field<bool>(f, "checksumMode")));
            // Each launch clicks View > Direct; the next launch shows the check mark it left.
            bool was = false;
            for (int i = 0; i < 2; i++)
            {
                bool now = Relaunch(f => { Direct(f).PerformClick(); return Direct(f).Checked; });
                Assert.Equal(!was, now);
                Assert.Equal(now ? "false" : "true", Saved(@"User\UseChecksum"));
                Assert.Equal(now, Relaunch(f => Direct(f).Checked));
                was = now;
            }
        });
    }

    static ToolStripMenuItem Direct(Form1 f) => App.Field<ToolStripMenuItem>(f, "checkedToolStripMenuItem");

    static string Param(string name) => javAPRSSrvrCore.@params.getProperty(name);

    /// <summary>A new Form1 as at the next launch, disposed (closing it would end the process) and
    /// the console it took over given back.</summary>
    static T Relaunch<T>(Func<Form1, T> look)
    {
        java.io.PrintStream err = java.lang.System.err, @out = java.lang.System.@out;
        T seen = default(T);
        App.OnUi(() =>
        {
            Form1 f = new Form1();
            try { seen = look(f); }
            finally { f.Dispose(); java.lang.System.setErr(err); java.lang.System.setOut(@out); }
        });
        return seen;
    }

    /// <summary>A saved setting ("User\name" for the user key). Keys stay open only briefly: closing
    /// one handle of a key makes Mono's registry drop the others.</summary>
    static object Saved(string name)
    {
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Form1.RegistryRoot + (name.StartsWith(@"User\") ? @"\User" : "")))
            return key.GetValue(name.Substring(name.IndexOf('\\') + 1));
    }

    /// <summary>Runs the test, then puts back every parameter and registry value (settings and user key).</summary>
    static void Restoring(Action test)
    {
        Assert.NotNull(App.Form); // the run's own registry key first
        java.util.Properties p = javAPRSSrvrCore.@params;
        var saved = new Dictionary<object, object>();
        for (java.util.Enumeration e = p.keys(); e.hasMoreElements();) { object k = e.nextElement(); saved[k] = p.get(k); }
        string[] keys = { Form1.RegistryRoot, Form1.RegistryRoot + @"\User" };
        var values = keys.Select(name =>
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(name))
                return key?.GetValueNames().ToDictionary(n => n, n => key.GetValue(n));
        }).ToArray();
        try { test(); }
        finally
        {
            for (java.util.Enumeration e = p.keys(); e.hasMoreElements();) { object k = e.nextElement(); if (!saved.ContainsKey(k)) p.remove(k); }
            foreach (var kv in saved) p.put(kv.Key, kv.Value);
            for (int i = keys.Length - 1; i >= 0; i--)
            {
                if (values[i] == null) { Registry.CurrentUser.DeleteSubKeyTree(keys[i], false); continue; }
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keys[i]))
                {
                    foreach (string n in key.GetValueNames().Where(n => !values[i].ContainsKey(n))) key.DeleteValue(n);
                    foreach (var kv in values[i]) key.SetValue(kv.Key, kv.Value);
                }
            }
        }
    }

    /// <summary>Closes the message box with the caption once shown (Mono's own window); gives its text.</summary>
    internal static string CloseMessageBox(string caption)
    {
        Form box = null;
        Until(() => { App.OnUi(() => box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == caption)); return box != null; });
        string text = App.Field<string>(box, "msgbox_text");
        App.OnUi(box.Close);
        Gone(box);
        return text;
    }

    /// <summary>Waits until a closed window is hidden, so the next Open can't find it.</summary>
    internal static void Gone(Form form)
    {
        Until(() => { bool shown = true; App.OnUi(() => shown = form.Visible && !form.IsDisposed); return !shown; });
    }

    /// <summary>Waits until OK has saved its last value, which the run's key lacks before. A barrier
    /// call on the UI proves nothing: Mono runs invoked calls inside a closing dialog's loop.</summary>
    static void OkDone() => Until(() => Saved("IGatePositInterval") != null);

    internal static void Until(Func<bool> done)
    {
        for (int i = 0; i < 100 && !done(); i++) Thread.Sleep(50);
        Assert.True(done(), "timed out");
    }
}
