/*
 * Checks the ports that send only part of the feed, and the filters clients set, against a running
 * server. Each test logs in on the port under test, sends traffic from a separate verified client
 * through Feed, and then reads with ReadTo until the last fed line. Lines that should be held back
 * are expected to be missing from everything read up to that marker. Connect binds each connection
 * to a chosen loopback address, so ports that take one connection per address can be tested side
 * by side.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

/// <summary>
/// The message-only family of ports and the connection filters of the server adjunct.
/// </summary>
[Collection("App")]
public class MessagePortTests
{
    /// <summary>
    /// Range is a 50 km circle around 40.2, -81.4; Near lies within it, and Far, at 42°00', is
    /// about 200 km north.
    /// </summary>
    private const string Near = "4012.34N/08123.45W", Far = "4200.00N/08123.45W", Range = "r/40.2/-81.4/50";

    /// <summary>A connection from the given loopback address, so single-connection ports tell tests apart.</summary>
    private static Line Connect(string port, string from)
    {
        App.Start();
        Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        // Port 0 lets the system pick the source port; only the source address is fixed.
        s.Bind(new IPEndPoint(IPAddress.Parse(from), 0));
        s.Connect(IPAddress.Loopback, App.Ports[port]);
        return new Line(s);
    }

    private static Line Login(string port, string call, string filter = null, string from = "127.0.0.1")
    {
        Line c = Connect(port, from);
        // The passcode comes from getPassword, so every login here is verified; a filter is
        // appended only when one is given.
        c.Send("user " + call + " pass " + APRSSocket.getPassword(call) + " vers test 1.0" + (filter == null ? "" : " filter " + filter) + "\r\n");
        Assert.NotNull(c.ReadUntil("# logresp " + call));
        // A short pause after the logresp before the test goes on.
        Thread.Sleep(200);
        return c;
    }

    /// <summary>Lines sent in by a verified client of the full-feed port, in order.</summary>
    private static void Feed(params string[] lines)
    {
        // Each call logs in a new verified client and closes it after a 300 ms pause that gives
        // the server time to pass the lines on.
        using (Line f = Login("noEchoPorts", "N0CALL-9"))
        {
            foreach (string line in lines)
                f.Send(line + "\r\n");
            Thread.Sleep(300);
        }
    }

    /// <summary>Lines read up to and including the first that contains the text.</summary>
    private static List<string> ReadTo(Line c, string contains)
    {
        List<string> got = new List<string>();
        string line;
        // Read ending with null stops the loop, and the test fails with every line seen so far.
        while ((line = c.Read()) != null)
        {
            got.Add(line);
            if (line.Contains(contains)) return got;
        }
        Assert.Fail("no line with " + contains + " among " + string.Join(" | ", got));
        // Assert.Fail throws, but the compiler still needs a return on this path.
        return got;
    }

    private static bool Has(List<string> got, string text)
    {
        return got.Exists(l => l.Contains(text));
    }

    [Fact]
    public void MsgOnlyPortSendsMessagesAndThePositionOfAStationWithAMessagePending()
    {
        using (Line c = Login("msgOnlyPorts", "N1MSG"))
        {
            // W1MOA sends a position, then a message, then a second position; only the position
            // sent after the pending message should arrive.
            Feed("W1MOA>APRS,TCPIP*:!" + Near + ">before", "W1MOA>APRS,TCPIP*::N9XYZ    :hello{11",
                "W1MOB>APRS,TCPIP*:>other status", "W1MOA>APRS,TCPIP*:!4012.35N/08123.45W>after");
            List<string> got = ReadTo(c, ">after");
            Assert.True(Has(got, ":N9XYZ    :hello{11"));
            Assert.False(Has(got, ">before") || Has(got, "other status"));
        }
    }

    [Fact]
    public void ClientOnlyPortSendsTheClientsMessagesWithTheSendersPositionOnceEach()
    {
        bool useHistory = msgOnlySend.useHistoryQueue;
        // A static setting shared by the whole server, so the finally block puts the old value
        // back.
        msgOnlySend.useHistoryQueue = true;
        try
        {
            using (Line c = Login("clientOnlyPorts", "N2CLI", from: "127.0.0.2"))
            {
                using (Line again = Connect("clientOnlyPorts", "127.0.0.2"))
                    Assert.Null(again.Read(1000));
                using (Line dup = Connect("clientOnlyPorts", "127.0.0.3"))
                {
                    dup.Send("user N2CLI pass " + APRSSocket.getPassword("N2CLI") + " vers test 1.0\r\n");
                    // The same callsign logging in from another address gets no logresp.
                    Assert.Null(dup.ReadUntil("# logresp", 1000));
                }
                Feed("W2SND>APRS,TCPIP*:!" + Near + ">first pos", "W2SND>APRS,TCPIP*::N2OTHER  :not yours{21",
                    "W2SND>APRS,TCPIP*::N2CLI    :for you{22");
                List<string> got = ReadTo(c, "for you{22");
                // The line just before the message is the sender's position, and it is sent once,
                // ahead of the message.
                Assert.Contains(">first pos", got[got.Count - 2]);
                Assert.False(Has(got, "not yours"));
                Feed("W2SND>APRS,TCPIP*:!4012.36N/08123.45W>next pos");
                // The sender's later position arrives too.
                Assert.NotNull(c.ReadUntil(">next pos"));
            }
        }
        finally
        {
            msgOnlySend.useHistoryQueue = useHistory;
        }
    }

    [Fact]
    public void IGatePortAlsoSendsMessagesForStationsTheClientSentIn()
    {
        using (Line g = Login("IGatePorts", "N3IGT", from: "127.0.0.4"))
        {
            // A gated packet with the client's call in its qAR path marks W3RF as heard by this
            // client.
            g.Send("W3RF>APRS,qAR,N3IGT:>heard on rf\r\n");
            Thread.Sleep(300);
            Feed("W3SND>APRS,TCPIP*::W3NOT    :not heard{31", "W3SND>APRS,TCPIP*::W3RF     :to rf{32",
                "W3SND>APRS,TCPIP*::N3IGT    :to igate{33");
            List<string> got = ReadTo(g, "to igate{33");
            Assert.True(Has(got, ":W3RF     :to rf{32"));
            // The message to an unheard station is held back, and the client's own packet is not
            // echoed to it.
            Assert.False(Has(got, "not heard") || Has(got, "heard on rf"));
        }
    }

    [Fact]
    public void LocalOnlyPortKeepsWhatTheClientSendsOutOfTheUpstreamLink()
    {
        using (Line listener = Login("noEchoPorts", "N4LIS"))
        using (Line l = Login("localOnlyPorts", "N4LOC"))
        {
            l.Send("W4RF>APRS,qAR,N4LOC:>stays local\r\n");
            // Packets from a local-only client still reach other local clients.
            Assert.NotNull(listener.ReadUntil(">stays local"));
            Feed("W4SND>APRS,TCPIP*::W4RF     :to local rf{41", "W4SND>APRS,TCPIP*:>goes upstream 4");
            Assert.NotNull(l.ReadUntil("to local rf{41"));
            // Everything read on the upstream link up to the sentinel must leave out the local
            // client's packet.
            Assert.False(Has(ReadTo(App.UpstreamLine, ">goes upstream 4"), ">stays local"));
        }
    }

    [Fact]
    public void RangeFilterPassesUncompressedAndMicEPositionsInsideOnly()
    {
        using (Line c = Login("msgOnlyPorts", "N5FLT", Range))
        {
            Feed("W5OUT>APRS,TCPIP*:!" + Far + ">far", "W5MEO>420P0P:`m3Il!#>/mic-e far",
                "W5IN>APRS,TCPIP*:=" + Near + "-near", "W5MEI>401R3T-2,WIDE1-1:`m3Il!#>/mic-e near");
            List<string> got = ReadTo(c, "mic-e near");
            Assert.True(Has(got, "-near"));
            Assert.False(Has(got, "far"));
        }
    }

    [Fact]
    public void FilterLineTypeLettersPassTheListedTypesOnly()
    {
        using (Line c = Login("msgOnlyPorts", "N5TYP"))
        {
            // A filter set after login with a #filter line; t/s passes status packets only.
            c.Send("#filter t/s\r\n");
            Thread.Sleep(200);
            Feed("W5OBJ>APRS,TCPIP*:;OBJ5     *111111z" + Near + "-object", "W5STA>APRS,TCPIP*:>typed status");
            Assert.False(Has(ReadTo(c, "typed status"), "object"));
        }
    }

    [Fact]
    public void MalformedFilterTermsAreIgnored()
    {
        // Terms with too few fields, a non-numeric value or an unknown type; t/s is the only
        // well-formed term.
        using (Line c = Login("msgOnlyPorts", "N5BAD", "r/40.2/-81.4 r/north/x/50 q/zz t/s"))
        {
            Feed("W5BIN>APRS,TCPIP*:!" + Near + ">bad near", "W5BST>APRS,TCPIP*:>bad status");
            // A position near the circle's center is still blocked, so the two-field r term did
            // not act as a range.
            Assert.False(Has(ReadTo(c, "bad status"), "bad near"));
        }
    }

    [Fact]
    public void ReadOnlyPortTakesNothingInAndSendsNoPackets()
    {
        using (Line listener = Login("noEchoPorts", "N6LIS"))
        using (Line r = Login("readOnlyPorts", "N6RO"))
        {
            // The read-only client's packet must not reach the listener.
            r.Send("W6RO>APRS,TCPIP*:>from read only\r\n");
            Thread.Sleep(300);
            Feed("W6SND>APRS,TCPIP*::N6RO     :to ro{61", "W6SND>APRS,TCPIP*:>ro sentinel");
            Assert.False(Has(ReadTo(listener, "ro sentinel"), "from read only"));
            // Nothing from the feed, not even the message addressed to N6RO, reaches this client.
            Assert.Null(r.ReadUntil("W6SND", 1000));
        }
    }

    [Fact]
    public void FilteredHistoryPortSendsTheHistoryItsFilterPassesThenLivePackets()
    {
        // The history is filled before the filtered client logs in.
        Feed("W6HIN>APRS,TCPIP*:!" + Near + ">hist near", "W6HOUT>APRS,TCPIP*:!" + Far + ">hist far");
        using (Line h = Login("filteredHistoryPorts", "N6FH", Range))
        {
            Feed("W6LOUT>APRS,TCPIP*:!" + Far + ">live far", "W6LIN>APRS,TCPIP*:!" + Near + ">live near");
            List<string> got = ReadTo(h, "live near");
            Assert.True(Has(got, "hist near"));
            // Both history and live packets are filtered: only the near ones come through.
            Assert.False(Has(got, "far"));
        }
    }
}
