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
    /// Numeric kind code; position reports whose second character is '!' and "$ULTW"-style reports
    /// count as 0, like unknown kinds.
    /// </summary>
    public virtual int getType() {
        // Throws on an empty string; the "$" case also needs at least three characters.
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
    /// Letter form of the same classification, where position-style reports with '!' second become
    /// weather 'W'.
    /// </summary>
    public virtual char getType2() {
        switch (data[0]) {
        case '!':
        case '/':
        case '=':
        case '@':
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
            // Only a '#' or '*' report exactly 14 characters long is treated as weather.
            return data.Length == 14 ? 'W' : ' ';
        default:
            return ' ';
        }
    }
    /// <summary>
    /// Haversine great-circle distance in kilometres on a 6371 km sphere; one degree of latitude
    /// gives about 111.2.
    /// </summary>
    private double CalcDistance(double lat1, double lon1, double lat2, double lon2) {
        lat1 = lat1 * 3.141592653589793 / 180d;
        lon1 = lon1 * 3.141592653589793 / 180d;
        lat2 = lat2 * 3.141592653589793 / 180d;
        lon2 = lon2 * 3.141592653589793 / 180d;
        // 1 - cos(2x) over 2 equals sin squared of x, the haversine of the half-angle difference.
        double latHav = (1d - java.lang.Math.cos(2d * ((lat1 - lat2) / 2d))) / 2d;
        double lonHav = (1d - java.lang.Math.cos(2d * ((lon1 - lon2) / 2d))) / 2d;
        double angle = latHav + java.lang.Math.cos(lat1) * java.lang.Math.cos(lat2) * lonHav;
        angle = 2d * java.lang.Math.atan2(java.lang.Math.sqrt(angle), java.lang.Math.sqrt(1d - angle));
        return angle * 6371d;
    }
    /// <summary>
    /// Maps a destination character to a value: '0' gives 0, 'A' gives 17 then 16, 'L' gives 28
    /// then 10, and any value with low nibble 10 has that nibble cleared.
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
    /// Unlike String.Split-free trimming, empty fields are kept: "a,,b" gives three parts and ""
    /// gives one empty part.
    /// </summary>
    private string[] split(string str, char x) {
        java.util.Vector parts = new java.util.Vector();
        string current = "";
        for (int i = 0; i < str.Length; i++) {
            if (str[i] == x) {
                parts.addElement(current);
                current = "";
            } else {
                current = current + str[i];
            }
        }
        parts.addElement(current);
        string[] result = new string[parts.size()];
        for (int i = 0; i < result.Length; i++) {
            result[i] = (string)parts.elementAt(i);
        }
        return result;
    }
    private bool isDigit(char tchar) {
        return tchar >= '0' && tchar <= '9';
    }
}
