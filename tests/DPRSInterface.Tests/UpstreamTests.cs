/*
 * Tests the upstream link, with App.Upstream as the listener the application connects to. They
 * check the login line, the extra login command added after the link drops and is reopened, and
 * how packets are routed between upstream and clients.
 */
using System.Net;
using Xunit;

[Collection("App")]
public class UpstreamTests
{
    private static readonly string Login = "user KD0ABC-1D pass 19108 vers DPRSInterface " + javAPRSSrvrCore.versionString;

    [Fact]
    public void LinkLogsInAndIsOpenedAgainWithItsLoginCommandAfterItDrops()
    {
        App.Start();
        Assert.Equal(Login, App.UpstreamLogin);
        int port = ((IPEndPoint)App.Upstream.LocalEndpoint).Port;
        // The extra command is keyed by host and listener port and removed in finally, so other
        // tests see the plain login.
        javAPRSSrvrCore.@params.put("loginCommand;127.0.0.1;" + port, "filter r/33/-97/100");
        try
        {
            // Closing the current link makes the application reconnect; the new socket is accepted
            // with a 15-second timeout and becomes the line later tests use.
            App.UpstreamLine.Dispose();
            App.Upstream.Server.ReceiveTimeout = 15000;
            App.ReplaceUpstreamLine(new Line(App.Upstream.AcceptSocket()));
            Assert.Equal(Login + " filter r/33/-97/100", App.UpstreamLine.Read(5000));
        }
        finally
        {
            javAPRSSrvrCore.@params.remove("loginCommand;127.0.0.1;" + port);
        }
    }

    [Fact]
    public void PacketFromUpstreamReachesClientsAndDoesNotGoBackUp()
    {
        using (Line client = App.Connect("noEchoPorts"))
        {
            string p = CoreTests.NewPacket("UPSTR-2");
            App.UpstreamLine.Send(p + "\r\n");
            Assert.Equal(p, client.ReadUntil(p));
            // A 700 ms wait with no match shows the packet was not sent back upstream.
            Assert.Null(App.UpstreamLine.ReadUntil(p, 700));
        }
    }

    [Fact]
    public void VerifiedClientsPacketGoesUp()
    {
        using (Line client = App.Connect("noEchoPorts"))
        {
            // The login carries a passcode, so the client's packets are accepted for forwarding
            // upstream.
            client.Send("user N0CALL pass 13023 vers test 1.0\r\n");
            string p = CoreTests.NewPacket();
            client.Send(p + "\r\n");
            Assert.Equal(p, App.UpstreamLine.ReadUntil(p));
        }
    }
}
