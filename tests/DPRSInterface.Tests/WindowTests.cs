/*
 * Checks the main window's title and top-level menu texts, and that Help > About shows the program
 * name and version. Controls are read, and the About dialog closed, on the UI thread.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

[Collection("App")]
public class WindowTests
{
    [Fact]
    public void MainWindowOpensWithItsMenus()
    {
        string title = null;
        string[] menus = null;
        App.OnUi(() =>
        {
            title = App.Form.Text;
            menus = App.Form.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray();
        });
        Assert.Equal("D-PRS Interface", title);
        // Menu texts keep their "&" markers, which set the keyboard mnemonics.
        Assert.Equal(new[] { "&File", "&View", "&Tools", "&Help" }, menus);
    }

    [Fact]
    public void HelpAboutShowsTheVersion()
    {
        About about = App.Open<About>("aboutToolStripMenuItem");
        string text = null;
        App.OnUi(() => { text = App.Field<TextBox>(about, "AboutBox").Text; about.Close(); });
        Assert.Contains("D-PRS Interface", text);
        Assert.EndsWith("Version: 3.14.5.9", text);
    }
}
