/*
 * Drives the running server through its TCP and UDP ports, using App.Connect and Line to open
 * connections and to read until an expected line appears or a timeout passes. NewPacket gives
 * every sent packet text that no earlier test used, so a ReadUntil on that text can't match
 * leftover traffic, and the server's duplicate check can't drop it. LoggedIn sends the login line
 * and waits for the logresp, so packets sent afterwards reach a client that is already logged in.
 * All tests share one server through the "App" collection and clean up any shared state they
 * change, such as the exclude list.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

[Collection("App")]
public class CoreTests
{
    /// <summary>
    /// Counter shared by NewPacket and the history test; each use takes a fresh value, so packets
    /// and callsigns stay distinct for the whole run.
    /// </summary>
    private static int serial;

    /// <summary>A packet no test has sent before.</summary>
    public static string NewPacket(string from = "N0CALL-5")
    {
        // For example, the third call gives "N0CALL-5>APRS,TCPIP*:>status <tag> 3".
        return from + ">APRS,TCPIP*:>status " + App.Tag() + " " + (++serial);
    }

    /// <summary>
    /// The default passcode 13023 is the one the login test shows being answered as verified for
    /// N0CALL.
    /// </summary>
    private static Line LoggedIn(string port, string call = "N0CALL", string pass = "13023")
    {
        Line c = App.Connect(port);
        c.Send("user " + call + " pass " + pass + " vers test 1.0\r\n");
        // A missing logresp fails the test here, before any packet is sent on an unconfirmed
        // connection.
        Assert.NotNull(c.ReadUntil("# logresp"));
        return c;
    }

    [Fact]
    public void LoginIsAnsweredVerifiedOnlyForTheCallsignsPasscode()
    {
        using (Line c = App.Connect("noEchoPorts"))
        using (Line d = App.Connect("echoPorts"))
        using (Line e = App.Connect("historyPorts"))
        {
            c.Send("user N0CALL pass 13023 vers test 1.0\r\n");
            // Only the matching passcode is verified; the server names itself KD0ABC-1D in every
            // answer.
            Assert.Equal("# logresp N0CALL verified, server KD0ABC-1D", c.ReadUntil("# logresp"));
            d.Send("user N0CALL-7 pass 13024 vers test 1.0\r\n");
            // The passcode 13023 that verified N0CALL is off by one here, and the login is
            // answered unverified.
            Assert.Equal("# logresp N0CALL-7 unverified, server KD0ABC-1D", d.ReadUntil("# logresp"));
            e.Send("user KD0ABC vers test 1.0\r\n");
            // With no pass field, the callsign is unverified even though it is the server's own.
            Assert.Equal("# logresp KD0ABC unverified, server KD0ABC-1D", e.ReadUntil("# logresp"));
        }
    }

    [Fact]
    public void NoEchoAndEchoPortsPassPacketsOnAndOnlyEchoReturnsTheSendersOwn()
    {
        using (Line noEcho = LoggedIn("noEchoPorts"))
        using (Line echo = LoggedIn("echoPorts", "N0CALL-2"))
        {
            string fromNoEcho = NewPacket(), fromEcho = NewPacket();
            noEcho.Send(fromNoEcho + "\r\n");
            Assert.Equal(fromNoEcho, echo.ReadUntil(fromNoEcho));
            echo.Send(fromEcho + "\r\n");
            Assert.Equal(fromEcho, echo.ReadUntil(fromEcho));
            Assert.Equal(fromEcho, noEcho.ReadUntil(fromEcho));
            // The no-echo sender must not get its own packet back; the 500 ms wait bounds how long
            // the test looks for it.
            Assert.Null(noEcho.ReadUntil(fromNoEcho, 500));
        }
    }

    [Fact]
    public void RepeatWithinTheDupeTimeGoesToTheDupeLogInstead()
    {
        using (Line sender = LoggedIn("noEchoPorts"))
        using (Line listener = LoggedIn("echoPorts", "N0CALL-3"))
        using (Line dupeLog = App.Connect("dupeLogPorts"))
        {
            string p = NewPacket();
            sender.Send(p + "\r\n");
            Assert.NotNull(listener.ReadUntil(p));
            // The same packet with a different path still counts as a repeat.
            sender.Send(p.Replace("TCPIP*", "WIDE1-1") + "\r\n");
            // Reads for the text after the first ':', so the changed path doesn't hide a delivered
            // copy.
            Assert.Null(listener.ReadUntil(p.Substring(p.IndexOf(':')), 700));
            // Each dupe-log line starts with a bracketed prefix holding two address:port pairs, a
            // number and the login callsign, and then the raw repeated line.
            Assert.Matches(@"^\[127\.0\.0\.1:\d+:127\.0\.0\.1:\d+:\d+:N0CALL\]" + System.Text.RegularExpressions.Regex.Escape(p.Replace("TCPIP*", "WIDE1-1")) + "$", dupeLog.ReadUntil(p.Substring(p.IndexOf(':'))));
        }
    }

    [Fact]
    public void UnverifiedClientMaySendWhileLoginIsNotRequired()
    {
        // This connection never sends a login line.
        using (Line anonymous = App.Connect("noEchoPorts"))
        using (Line listener = LoggedIn("echoPorts", "N0CALL-4"))
        {
            string p = NewPacket("N0CALL-9");
            anonymous.Send(p + "\r\n");
            Assert.Equal(p, listener.ReadUntil(p));
        }
    }

    [Fact]
    public void CallerOnTheExcludeListIsRefused()
    {
        java.net.InetAddress loopback = java.net.InetAddress.getByName("127.0.0.1");
        // Refuses all loopback callers, so it must be undone in the finally block or later tests
        // could not connect.
        acceptSocket.excludeList.put(loopback, "");
        try
        {
            using (TcpClient c = new TcpClient("127.0.0.1", App.Ports["noEchoPorts"]))
                Assert.Null(new Line(c.Client).Read(1000));
        }
        finally
        {
            acceptSocket.excludeList.remove(loopback);
        }
    }

    [Fact]
    public void HistoryPortSendsEachStationsLastPositionFirst()
    {
        // A unique callsign, so the history holds no older position for this station.
        string call = "HIST" + (++serial);
        using (Line sender = LoggedIn("noEchoPorts"))
        using (Line listener = LoggedIn("echoPorts", "N0CALL-6"))
        {
            sender.Send(call + ">APRS,TCPIP*:!4012.34N/08123.45W>first\r\n");
            sender.Send(call + ">APRS,TCPIP*:!4012.35N/08123.45W>last\r\n");
            // Waiting for the second position makes sure the server has stored it before the
            // history port is opened.
            Assert.NotNull(listener.ReadUntil(call + ">APRS,TCPIP*:!4012.35N"));
        }
        using (Line history = App.Connect("historyPorts"))
        {
            // The first line for this station is its latest position, not the earlier "first" one.
            Assert.Equal(call + ">APRS,TCPIP*:!4012.35N/08123.45W>last", history.ReadUntil(call + ">"));
            string live = NewPacket();
            using (Line sender = LoggedIn("noEchoPorts"))
                sender.Send(live + "\r\n");
            // After the history, the port goes on carrying live traffic.
            Assert.Equal(live, history.ReadUntil(live));
        }
    }

    [Fact]
    public void HubPortPassesOnlyPacketsThatCameFromInboundConnections()
    {
        using (Line hub = App.Connect("hubPorts"))
        using (Line localHub = App.Connect("localHubPorts"))
        using (Line sender = LoggedIn("noEchoPorts"))
        {
            string p = NewPacket();
            sender.Send(p + "\r\n");
            Assert.Equal(p, hub.ReadUntil(p));
            Assert.Equal(p, localHub.ReadUntil(p));
            string down = NewPacket("UPSTR-1");
            // A packet that arrives on the upstream link must not be sent on to hub connections.
            App.UpstreamLine.Send(down + "\r\n");
            Assert.Null(hub.ReadUntil(down, 700));
        }
    }

    [Fact]
    public void LogPortsCarryTheLinesOfTheirOwnLists()
    {
        using (Line log = App.Connect("logPorts"))
        using (Line errors = App.Connect("errorLogPorts"))
        using (Line calls = App.Connect("callLogPorts"))
        using (Line conns = App.Connect("connLogPorts"))
        {
            // This connection is kept outside a using block so it can be closed at 367, which
            // makes "# Disconnected" appear on the connection log.
            Line sender = LoggedIn("noEchoPorts", "N0CALL-8", "13023");
            Assert.EndsWith(":N0CALL-8]user N0CALL-8 pass 13023 vers test 1.0", calls.ReadUntil("user N0CALL-8"));
            Assert.NotNull(conns.ReadUntil("# Connected"));
            string p = NewPacket();
            // Two lines in one send; the second is not a packet and is expected on the error log.
            sender.Send(p + "\r\nnot a packet\r\n");
            Assert.EndsWith(":N0CALL-8]" + p, log.ReadUntil(p));
            Assert.EndsWith(":N0CALL-8]not a packet", errors.ReadUntil("not a packet"));
            sender.Dispose();
            Assert.NotNull(conns.ReadUntil("# Disconnected"));
        }
    }

    [Fact]
    public void DatagramFromAnAllowedAddressEntersTheServer()
    {
        using (Line listener = LoggedIn("echoPorts", "N0CALL-11"))
        using (UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
        {
            string p = NewPacket();
            byte[] data = Encoding.ASCII.GetBytes(p + "\r\n");
            udp.Send(data, data.Length, new IPEndPoint(IPAddress.Loopback, App.Ports["UDPPorts"]));
            Assert.Equal(p, listener.ReadUntil(p));
        }
    }

    [Fact]
    public void ByteCountersFollowTheTraffic()
    {
        using (Line sender = LoggedIn("noEchoPorts"))
        {
            // The baselines are taken after the sender's login, so its login bytes are not
            // counted.
            long tcpIn = javAPRSSrvrCore.theApp.getTCPBytesIn(), tcpOut = javAPRSSrvrCore.theApp.getTCPBytesOut();
            string p = NewPacket();
            using (Line listener = LoggedIn("echoPorts", "N0CALL-12"))
            {
                sender.Send(p + "\r\n");
                listener.ReadUntil(p);
            }
            // The check uses >= because the listener's login and any other traffic also add to the
            // counts; the + 2 is the CR LF. For example, a 40-character packet must raise both
            // counters by at least 42.
            Assert.True(javAPRSSrvrCore.theApp.getTCPBytesIn() >= tcpIn + p.Length + 2);
            Assert.True(javAPRSSrvrCore.theApp.getTCPBytesOut() >= tcpOut + p.Length + 2);
        }
    }
}
