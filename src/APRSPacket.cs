/// <summary>
/// Classifies one APRS payload string by its first character and extracts a latitude and longitude
/// from it, so a report can be checked against a range filter. process is the entry point: it tags
/// the payload with getType2's letter and, through parsePosit, calls parseUncompressed or
/// parseMicE, which write into the shared pos object. Only when that parse succeeds are pos's
/// values copied into the report. isInRange then measures the great-circle distance from that
/// report to a filter point.
/// </summary>
public class APRSPacket {
    private string data;
    private Posit pos;
    public APRSPacket(string data) {
        pos = new Posit();
        this.data = data;
    }
    public virtual string getPacket() {
        return data;
    }
    /// <summary>
    /// Numeric counterpart of getType2 for the same leading characters, except that '#' and '*'
    /// fall to 0. The position identifiers give 0 when the second character is '!', and "$UL" gives
    /// 0 rather than 3. Needs a non-empty payload, two characters for the position identifiers and
    /// three for '$'.
    /// </summary>
    public virtual int getType() {
        switch (data[0]) {
        case '!':
        case '/':
        case '=':
        case '@':
            return data[1] != '!' ? 1 : 0;
        case '\'':
        case '`':
            return 2;
        case '$':
            if (string.Equals(data.Substring(1, 2), "UL", System.StringComparison.OrdinalIgnoreCase)) {
                return 0;
            }
            return 3;
        case ':':
            return 4;
        case ')':
            return 5;
        case ';':
            return 6;
        case '<':
            return 7;
        case '>':
            return 8;
        case '?':
            return 9;
        case 'T':
            return 10;
        case '_':
            return 11;
        case '{':
            return 12;
        case '}':
            return 13;
        default:
            return 0;
        }
    }
    /// <summary>
    /// Letter for the report kind, or ' ' when none applies. '#' or '*' count as weather ('W') only
    /// when the whole payload is exactly 14 characters long.
    /// </summary>
    public virtual char getType2() {
        switch (data[0]) {
        case '!':
        case '/':
        case '=':
        case '@':
            // A second '!' marks the payload as weather rather than a position.
            return data[1] != '!' ? 'P' : 'W';
        case '\'':
        case '`':
            return 'P';
        case '$':
            if (string.Equals(data.Substring(1, 2), "UL", System.StringComparison.OrdinalIgnoreCase)) {
                return 'W';
            }
            return 'P';
        case ':':
            return 'M';
        case ')':
            return 'I';
        case ';':
            return 'O';
        case '<':
            return 'C';
        case '>':
            return 'S';
        case '?':
            return 'Q';
        case 'T':
            return 'T';
        case '_':
            return 'W';
        case '{':
            return 'U';
        case '}':
            return '3';
        case '#':
        case '*':
            return data.Length == 14 ? 'W' : ' ';
        default:
            return ' ';
        }
    }
    /// <summary>
    /// Fills pos from an uncompressed report ('!' or '=', or '/' and '@' after a 7-character
    /// timestamp) or from a Mic-E one, whose latitude is in the destination call dest; false
    /// when the payload holds neither.
    /// </summary>
    public virtual bool parsePosit(string dest) {
        switch (data[0]) {
        case '!':
        case '=':
            return parseUncompressed(1);
        case '/':
        case '@':
            return parseUncompressed(8);
        case '\'':
        case '`':
            // The destination call loses everything from its first '-' onward before its six
            // characters are decoded; a call with no '-' is used whole.
            return parseMicE(split(dest, '-')[0]);
        default:
            return false;
        }
    }
    /// <summary>
    /// The report as a filter judges it: calls, type letter and position (999 when it has none).
    /// </summary>
    public virtual Processed process(string fromCall, string toCall) {
        Processed report = new Processed();
        report.fromCall = fromCall;
        report.toCall = toCall;
        report.data = data;
        report.type = getType2();
        // pos keeps the last values parsed, so its fields are copied only when this payload
        // parsed; otherwise lat and lon stay as Processed sets them.
        if (parsePosit(toCall)) {
            report.lat = pos.lat;
            report.lon = pos.lon;
        }
        return report;
    }
    /// <summary>
    /// The "lat/lon/km" of an r/ filter term: true when the report lies within km of that point;
    /// false when it has no position or the term is malformed.
    /// </summary>
    public virtual bool isInRange(Processed report, string range) {
        string[] parts = split(range, '/');
        if (report.lat == 999 || parts.Length != 3) {
            return false;
        }
        try {
            // Example: a report at 0,0 with range "0/1/200" lies 111.19 km away (one degree on a
            // 6371 km sphere), so the result is true. A non-numeric part throws and gives false.
            return CalcDistance(report.lat, report.lon, java.lang.Double.parseDouble(parts[0]), java.lang.Double.parseDouble(parts[1])) <= java.lang.Double.parseDouble(parts[2]);
        } catch (java.lang.NumberFormatException) {
            return false;
        }
    }
    /// <summary>
    /// "DDMM.hhN", symbol table, "DDDMM.hhW", symbol code, from index at.
    /// </summary>
    private bool parseUncompressed(int at) {
        // 19 characters are needed: 8 for latitude with hemisphere, 1 for the symbol table, 9 for
        // longitude with hemisphere and 1 for the symbol code. isNumber checks the digit fields
        // first so parseDouble below cannot fail on them; the symbol characters are not checked.
        if (data.Length < at + 19 || !isNumber(data.Substring(at, 7), 4) || !isNumber(data.Substring(at + 9, 8), 5)) {
            return false;
        }
        char ns = data[at + 7];
        char ew = data[at + 17];
        if ((ns != 'N' && ns != 'S') || (ew != 'E' && ew != 'W')) {
            return false;
        }
        // Example: "4903.50N/07201.75W-" at index 1 gives 49 + 3.50/60 = 49.0583 and 72 + 1.75/60
        // = 72.0292, then -72.0292 for W.
        double lat = java.lang.Double.parseDouble(data.Substring(at, 2)) + java.lang.Double.parseDouble(data.Substring(at + 2, 5)) / 60d;
        double lon = java.lang.Double.parseDouble(data.Substring(at + 9, 3)) + java.lang.Double.parseDouble(data.Substring(at + 12, 5)) / 60d;
        pos.lat = (float)(ns == 'S' ? -lat : lat);
        pos.lon = (float)(ew == 'W' ? -lon : lon);
        return true;
    }
    /// <summary>
    /// Mic-E: latitude digits in the six destination characters, whose fourth, fifth and sixth
    /// also say north, longitude plus 100 and west; longitude in payload characters 1 to 3.
    /// </summary>
    private bool parseMicE(string dest) {
        if (dest.Length != 6 || data.Length < 9) {
            return false;
        }
        int[] d = new int[6];
        for (int i = 0; i < 6; i++) {
            d[i] = cnvtDest(dest[i]);
            // cnvtDest puts the digit in the low four bits and a class in the high four: 0 for a
            // digit or 'L', 1 for 'A' to 'K', 2 for 'P' to 'Z'. Anything else fails here; for
            // example 'M' decodes to 0x1D.
            if (d[i] < 0 || (d[i] & 15) > 9 || d[i] >> 4 > 2) {
                return false;
            }
        }
        // Degrees come from d[0..1], minutes from d[2..3] and hundredths of minutes from d[4..5].
        // "334P12" gives 33 + (40 + 12/100)/60 = 33.6687, north because 'P' in place four has
        // class 2.
        double lat = (d[0] & 15) * 10 + (d[1] & 15) + ((d[2] & 15) * 10 + (d[3] & 15) + ((d[4] & 15) * 10 + (d[5] & 15)) / 100d) / 60d;
        // Each longitude byte is stored with an offset of 28, and d[4] of class 2 adds 100
        // degrees. 180-189 map to 100-109 and 190-199 to 0-9; for example 'v' (118) with the
        // offset set gives 190, then 0.
        int lonDeg = data[1] - 28 + (d[4] >> 4 == 2 ? 100 : 0);
        if (lonDeg >= 180 && lonDeg <= 189) {
            lonDeg -= 80;
        } else if (lonDeg >= 190 && lonDeg <= 199) {
            lonDeg -= 190;
        }
        // Minutes of 60 or more wrap down by 60, so 60 and 0 both mean 0.
        int lonMin = data[2] - 28;
        if (lonMin >= 60) {
            lonMin -= 60;
        }
        int lonHund = data[3] - 28;
        // Bytes below 28 give negative values and are rejected here too.
        if (lonDeg < 0 || lonDeg > 179 || lonMin < 0 || lonMin > 59 || lonHund < 0 || lonHund > 99) {
            return false;
        }
        double lon = lonDeg + (lonMin + lonHund / 100d) / 60d;
        pos.lat = (float)(d[3] >> 4 == 2 ? lat : -lat);
        pos.lon = (float)(d[5] >> 4 == 2 ? -lon : lon);
        return true;
    }
    /// <summary>
    /// Digits only, but for a '.' at index dot.
    /// </summary>
    private bool isNumber(string str, int dot) {
        // An empty string passes; both callers pass fixed-length substrings.
        for (int i = 0; i < str.Length; i++) {
            if (i == dot ? str[i] != '.' : !isDigit(str[i])) {
                return false;
            }
        }
        return true;
    }
    private double CalcDistance(double lat1, double lon1, double lat2, double lon2) {
        lat1 = lat1 * java.lang.Math.PI / 180d;
        lon1 = lon1 * java.lang.Math.PI / 180d;
        lat2 = lat2 * java.lang.Math.PI / 180d;
        lon2 = lon2 * java.lang.Math.PI / 180d;
        // 2*(Δ/2) is Δ, so each term is the haversine (1 - cos Δ)/2 of the difference in radians.
        double latHav = (1d - java.lang.Math.cos(2d * ((lat1 - lat2) / 2d))) / 2d;
        double lonHav = (1d - java.lang.Math.cos(2d * ((lon1 - lon2) / 2d))) / 2d;
        double angle = latHav + java.lang.Math.cos(lat1) * java.lang.Math.cos(lat2) * lonHav;
        angle = 2d * java.lang.Math.atan2(java.lang.Math.sqrt(angle), java.lang.Math.sqrt(1d - angle));
        // Central angle times an earth radius of 6371 km, so the result is in kilometres.
        return angle * 6371d;
    }
    /// <summary>
    /// Example: 'S' (83) minus 48 is 35, 0x23, which is digit 3 in class 2. 'A' to 'K' shift down
    /// one to 0x10-0x1A and 'L' becomes 10. A low nibble of 10 ('K', 'L', 'Z') is cleared to digit
    /// 0 in the same class.
    /// </summary>
    private int cnvtDest(int inchar) {
        int value = inchar - 48;
        if (value == 28) {
            value = 10;
        }
        if (value > 16 && value <= 27) {
            value--;
        }
        if ((value & 15) == 10) {
            value &= 240;
        }
        return value;
    }
    /// <summary>
    /// Splits at every separator and keeps empty fields: "a,,b" gives three parts and "" gives
    /// one empty part.
    /// </summary>
    private string[] split(string str, char separator) {
        java.util.Vector parts = new java.util.Vector();
        string current = "";
        for (int i = 0; i < str.Length; i++) {
            if (str[i] == separator) {
                parts.addElement(current);
                current = "";
            } else {
                current = current + str[i];
            }
        }
        // The last field is added after the loop, so a trailing separator yields an empty final
        // part.
        parts.addElement(current);
        string[] result = new string[parts.size()];
        for (int i = 0; i < result.Length; i++) {
            result[i] = (string)parts.elementAt(i);
        }
        return result;
    }
    /// <summary>
    /// ASCII digits only.
    /// </summary>
    private bool isDigit(char tchar) {
        return tchar >= '0' && tchar <= '9';
    }
}
