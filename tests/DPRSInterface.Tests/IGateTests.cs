/*
 * Feeds lines in the radio's formats through App.RadioLine and checks what the server sends to
 * App.UpstreamLine, to clients and back to the radio. The radio formats are $$CRC-prefixed lines
 * built by Crc, and NMEA sentences with XOR checksums, each followed by a text line built by Xor.
 * Gated is the text that gating puts in place of the ':' that ends the path.
 */
using System;
using Xunit;

[Collection("App")]
public class IGateTests
{
    /// <summary>
    /// For example, "KD0RF-2&gt;API282,DSTAR*:&gt;good" is expected upstream as
    /// "KD0RF-2&gt;API282,DSTAR*,qAR,KD0ABC-1:&gt;good".
    /// </summary>
    private const string Gated = ",qAR,KD0ABC-1:";

    /// <summary>The line with its $$CRC prefix: CRC-16 (reflected 0x8408, from 0xFFFF, complemented) of the line and CR.</summary>
    private static string Crc(string line)
    {
        int crc = 0xFFFF;
        foreach (char c in line + "\r")
        {
            // Folds each character into the low byte; the loop below then shifts out eight bits.
            crc ^= c;
            for (int i = 0; i < 8; i++)
                crc = (crc & 1) != 0 ? (crc >> 1) ^ 0x8408 : crc >> 1;
        }
        // The final register is complemented and written as four uppercase hex digits; the first
        // assertion of the gating test pins one known result, 3834.
        return "$$CRC" + (crc ^ 0xFFFF).ToString("X4") + "," + line;
    }

    /// <summary>The text, '*' and the XOR of its characters from the given one.</summary>
    private static string Xor(string text, int from)
    {
        int sum = 0;
        // A start index of 1 leaves the leading '$' of an NMEA sentence out of the sum; the text
        // lines use 0.
        for (int i = from; i < text.Length; i++) sum ^= text[i];
        return text + "*" + sum.ToString("X2");
    }

    [Fact]
    public void GoodGpsALineIsGatedWithQarAndABadCrcIsNot()
    {
        Assert.Equal("$$CRC3834,KD0ABC-1>API282,DSTAR*:!4012.34N/08123.45W>test", Crc("KD0ABC-1>API282,DSTAR*:!4012.34N/08123.45W>test"));
        using (Line client = App.Connect("noEchoPorts"))
        {
            // The bad line carries a CRC computed over ">bad" but is then sent as ">BAD", so its
            // CRC no longer matches.
            string tag = App.Tag(), bad = Crc("KD0RF-1>API282,DSTAR*:>bad " + tag).Replace(">bad", ">BAD"), good = "KD0RF-2>API282,DSTAR*:>good " + tag;
            App.RadioLine.Send(bad + "\r" + Crc(good) + "\r");
            string expected = good.Replace(":", Gated);
            // The first upstream line with the tag must be the good one, so the bad one was
            // dropped.
            Assert.Equal(expected, App.UpstreamLine.ReadUntil(tag));
            Assert.Equal(expected, client.ReadUntil(tag));
        }
    }

    [Fact]
    public void GpsModeReportIsGatedWithItsFixAndSymbol()
    {
        string tag = App.Tag();
        // Three fixes, each followed by its text line: an RMC with status A, a GGA, and an RMC
        // with status V that has no fix.
        App.RadioLine.Send(Xor("$GPRMC,123519,A,4807.038,N,01131.000,E,022.4,084.4,230394,003.1,W", 1) + "\r"
            + Xor("KD0GPS 7,BB  rmc" + tag, 0) + "\r"
            + Xor("$GPGGA,123519,4012.5,N,08123.456,W,1,08,0.9,545.4,M,46.9,M,,", 1) + "\r"
            + Xor("KD0GPS  ,DSK gga" + tag, 0) + "\r"
            + Xor("$GPRMC,123519,V,4807.038,N,01131.000,E,022.4,084.4,230394,003.1,W", 1) + "\r"
            + Xor("KD0GPS 8,BB  nofix" + tag, 0) + "\r");
        // Minutes are cut to two decimals (4807.038 becomes 4807.03), and the "7" after the
        // callsign becomes the SSID -7.
        Assert.Equal("KD0GPS-7>APJS3E,DSTAR*" + Gated + "!4807.03N/01131.00E!rmc" + tag, App.UpstreamLine.ReadUntil("rmc" + tag));
        // 08123.456 becomes 08123.45; a text line with no SSID gives the bare callsign.
        Assert.Equal("KD0GPS>APJS3E,DSTAR*" + Gated + "!4012.50NK08123.45W[gga" + tag, App.UpstreamLine.ReadUntil(tag));
        // The report after the V-status RMC sends nothing within 700 ms.
        Assert.Null(App.UpstreamLine.ReadUntil(tag, 700));
    }

    [Fact]
    public void MessageToAStationHeardOnRfGoesToTheRadioInThirdPartyForm()
    {
        string tag = App.Tag(), call = "KD0HRD-4";
        // Hearing this station on the radio makes it a known local station; the upstream read
        // confirms the line was handled.
        App.RadioLine.Send(Crc(call + ">API282,DSTAR*:>heard " + tag) + "\r");
        Assert.NotNull(App.UpstreamLine.ReadUntil(tag));
        // The addressee is padded to nine characters, as the message field needs.
        string msg = ":" + call.PadRight(9) + ":hi " + tag + "{1";
        App.UpstreamLine.Send("N0MSG>APRS,TCPIP*::KD0NONE-1:no " + tag + "{2\r\nN0MSG>APRS,TCPIP*:" + msg + "\r\n");
        // Only the message to the heard station comes out; it is wrapped as a "}" third-party
        // packet whose path ends in the server's call with '*', and it carries a CRC prefix.
        Assert.Equal(Crc("KD0ABC-1>APJS3E:}N0MSG>APRS,TCPIP,KD0ABC-1*:" + msg), App.RadioLine.ReadUntil(tag));
    }

    [Fact]
    public void BeaconAtStartGoesUpAndToTheRadio()
    {
        App.Start();
        // The upstream beacon carries a TCPIP* path; the radio copy has no path and gets the CRC
        // prefix.
        Assert.Equal("KD0ABC-1>APJS3E,TCPIP*:!4012.00ND08124.00W&", App.UpstreamBeacon);
        Assert.Equal(Crc("KD0ABC-1>APJS3E:!4012.00ND08124.00W&"), App.RadioBeacon);
    }
}
