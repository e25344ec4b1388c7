/*
 * Tests the status service on the "statusPorts" TCP port and the Server Status window. Request
 * connects, optionally sends a request, then reads until the server closes the connection. GET /
 * must give an HTML page listing version, ports and logged-in clients; HEAD gives the header only,
 * another path gives 404, and a connection that sends nothing gets a plain-text status. The window
 * test checks that the same plain-text lines fill the window's list.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Xunit;

[Collection("App")]
public class StatusTests
{
    /// <summary>
    /// Sends the request (none when null) to the status port and gives all it answers until it
    /// closes.
    /// </summary>
    private static string Request(string request)
    {
        App.Start();
        using (TcpClient c = new TcpClient())
        {
            c.Connect(IPAddress.Loopback, App.Ports["statusPorts"]);
            // A ten-second receive timeout makes a server that never closes fail the test with a
            // socket error instead of hanging it.
            c.Client.ReceiveTimeout = 10000;
            if (request != null)
                c.Client.Send(Encoding.ASCII.GetBytes(request));
            StringBuilder answer = new StringBuilder();
            byte[] buf = new byte[4096];
            int n;
            // Receive returns 0 once the server closes the connection, which ends the loop.
            while ((n = c.Client.Receive(buf)) > 0)
                answer.Append(Encoding.GetEncoding(28591).GetString(buf, 0, n));
            return answer.ToString();
        }
    }

    [Fact]
    public void PageShowsHeadersPortTableAndAConnectedClient()
    {
        using (Line client = App.Connect("noEchoPorts"))
        {
            client.Send("user N0STAT pass -1 vers test 1.0\r\n");
            // Waiting for the login reply makes sure the server has recorded the client before the
            // page is requested.
            Assert.NotNull(client.ReadUntil("# logresp"));
            string page = Request("GET / HTTP/1.1\r\nHost: localhost\r\n\r\n");
            Assert.StartsWith("HTTP/1.1 200 OK\r\n", page);
            Assert.Contains("\r\nContent-Type: text/html\r\n", page);
            Assert.Contains("\r\nRefresh: " + WB8ELKDPRSInterface.HTMLWrite.HTMLRefresh + "\r\n", page);
            Assert.Contains("<TD>" + javAPRSSrvrCore.versionString + "</TD>", page);
            Assert.Contains("Full Client Port", page);
            // The client's row shows its callsign, address and its own local port, which is the
            // remote port as the server sees it.
            Assert.Contains("<TD>N0STAT</TD><TD>127.0.0.1</TD><TD>" + ((IPEndPoint)client.Socket.LocalEndPoint).Port + "</TD>", page);
        }
    }

    [Fact]
    public void HeadGetsTheHeaderAloneAndAnotherPath404()
    {
        string head = Request("HEAD / HTTP/1.1\r\n\r\n");
        Assert.StartsWith("HTTP/1.1 200 OK\r\n", head);
        // A header-only answer ends with the blank line that closes the headers, with no body
        // after it.
        Assert.EndsWith("\r\n\r\n", head);
        Assert.DoesNotContain("<HTML>", head);
        Assert.StartsWith("HTTP/1.1 404 Not Found\r\n", Request("GET /nothing HTTP/1.1\r\n\r\n"));
    }

    [Fact]
    public void SilentConnectionGetsThePlainTextStatus()
    {
        string[] lines = Request(null).Split(new[] { "\r\n" }, System.StringSplitOptions.None);
        Assert.Equal("Server Status", lines[0]);
        Assert.Matches("^Server +" + javAPRSSrvrCore.userCall + "$", lines[1]);
        Assert.Contains(lines, l => l.StartsWith("Full Client Port"));
        Assert.Contains(lines, l => l.StartsWith("Connections: "));
    }

    [Fact]
    public void ServerStatusWindowShowsTheStatusText()
    {
        App.Start();
        SrvrStatus window = App.Open<SrvrStatus>("serverStatusToolStripMenuItem");
        string[] lines = null;
        // The list is read and the window closed on the UI thread, since its controls belong to
        // that thread.
        App.OnUi(() => { lines = window.StatusList.Items.Cast<string>().ToArray(); window.Close(); });
        Assert.Equal("Server Status", lines[0]);
        Assert.Contains(lines, l => l.StartsWith("Version") && l.EndsWith(javAPRSSrvrCore.versionString));
        Assert.Contains(lines, l => l.StartsWith("Full Client Port"));
        Assert.Contains(lines, l => l.StartsWith("Connections: "));
    }
}
