using System.ComponentModel;
using System.Runtime.CompilerServices;
using com.jalvivex.nsutil;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using java.io;
using java.lang;
using java.net;
using java.text;
using java.util;

namespace WB8ELKDPRSInterface
{
    [JavaFlags(48)]
    public sealed partial class HTMLWrite : Thread
    {
        [JavaFlags(8)]
        public static string portTable;

        [JavaFlags(8)]
        public static sbyte[] portTableFile;

        private bool isHTTP;

        private bool isGET;

        private SpclPrintStream ps;

        private readonly HTMLRead hr;

		[JavaFlags(8)]
        public static int borderWidth;

		[JavaFlags(8)]
        public static int HTMLRefresh;

		[JavaFlags(8)]
        public static string userDefinedLink;

		private bool isOK;

        [JavaFlags(64)]
        public volatile bool isFavicon;

        private static sbyte[] favicon;

        private static Date favmodified;

		[JavaFlags(8)]
        public static string callPostfix;

        [JavaFlags(8)]
        public static string bkgdColor;

        [JavaFlags(8)]
        public static string tableBkgColor;

        [JavaFlags(8)]
        public static string titleBkgColor;

        [JavaFlags(8)]
        public static string headerBkgColor;

        [JavaFlags(8)]
        public static string HTMLTop;

        [JavaFlags(8)]
        public static string HTMLBottom;

        private static readonly SimpleDateFormat datef;

		private static readonly TimeZone gmtTZ;

        /// <summary>
        /// Only the first call counts. Later calls cannot change the request kind once the writer
        /// may have read it.
        /// </summary>
        [JavaFlags(32), MethodImpl(MethodImplOptions.Synchronized)]
		public void setHTTP(bool bisOK, bool bisGET)
		{
			if (!isHTTP)
			{
				isOK = bisOK;
				isGET = bisGET;
				isHTTP = true;
				ObjectImpl.notifyAll(this);
			}
		}

        /// <summary>
        /// Waits up to 5 seconds for the reader to classify the request. False means no HTTP
        /// request line came, and the raw status is sent instead.
        /// </summary>
        [JavaFlags(32), MethodImpl(MethodImplOptions.Synchronized)]
		public bool isHTTPGet()
		{
			if (!isHTTP)
			{
				try
				{
					ObjectImpl.wait(this, 5000L);
				}
				catch (InterruptedException ex)
				{
					ex.printStackTrace();
				}
			}
			return isHTTP;
		}

		private void Send404()
		{
			this.ps.println(new HTTPHeader(this, 404, "Not Found"));
			this.ps.flush();
			this.hr.setDone();
		}

        public override void run()
        {
            if (this.ps == null)
            {
                return;
            }
            // HTTP requests get a header first. A HEAD request, where isGET is false, gets the
            // header only.
            if (isHTTPGet())
            {
                if (!isOK)
                {
                    Send404();
                    return;
                }
                if (this.isFavicon)
                {
                    SendFavicon();
                    return;
                }
                if (this.hr.isHTML)
                {
                    this.ps.println(new HTTPHeader(this, "text/html", HTMLRefresh));
                    if (this.isGET)
                    {
                        ServerStatus.htmlStatus(this.ps);
                    }
                }
                else
                {
                    this.ps.println(new HTTPHeader(this, "text/plain", 0));
                    if (this.isGET && !ServerStatus.printStatus(this.ps))
                    {
                        ServerStatus.printConnectionSummary(this.ps);
                    }
                }
            }
            else if (!ServerStatus.printStatus(this.ps))
            {
                ServerStatus.printConnectionStatus(this.ps);
            }
            this.ps.flush();
            // Always signals done, so the reader side closes the socket.
            this.hr.setDone();
        }

        /// <summary>
        /// Formats the cell pair at index and index+1. If one side is empty, the other spans both
        /// columns, and if both are empty, a blank header-coloured cell is made. Example: {"A",""}
        /// gives a single cell spanning two columns containing A.
        /// </summary>
        [JavaFlags(24)]
        public static string makeHTMLRow(string[] entries, string entryType, int index)
        {
            string text = StringImpl.concat("<", entryType);
            string result;
            if (StringImpl.length(entries[index]) == 0)
            {
                if (StringImpl.length(entries[index + 1]) == 0)
                {
                    result = StringImpl.concat(StringImpl.concat(StringImpl.concat(StringImpl.concat(StringImpl.concat(text, " colspan=2 bgColor=#"), headerBkgColor), ">&nbsp;</"), entryType), ">");
                }
                else
                {
                    result = StringImpl.concat(StringImpl.concat(StringImpl.concat(StringImpl.concat(StringImpl.concat(text, " colspan=2 align=middle>"), entries[index + 1]), "</"), entryType), ">");
                }
            }
            else if (StringImpl.length(entries[index + 1]) == 0)
            {
                result = StringImpl.concat(StringImpl.concat(StringImpl.concat(StringImpl.concat(StringImpl.concat(text, " colspan=2 align=middle>"), entries[index]), "</"), entryType), ">");
            }
            else
            {
                result = StringImpl.concat(StringImpl.concat(StringImpl.concat(StringImpl.concat(StringImpl.concat(StringImpl.concat(StringImpl.concat(StringImpl.concat(StringImpl.concat(StringImpl.concat(StringImpl.concat(text, " align=left>"), entries[index]), "</"), entryType), "><"), entryType), ">"), entries[index + 1]), "</"), entryType), ">");
            }
            return result;
        }

        [JavaFlags(24)]
        public static void makeHTMLTable(SpclPrintStream os, string tableTitle, string tableEntries)
        {
            StringTokenizer stringTokenizer = new StringTokenizer(tableEntries, ";");
            int num = stringTokenizer.countTokens();
            string[] array;
            // Slots 0 and 1 hold the title row. An odd token count gets one extra empty slot so
            // every row has a pair. Example: 3 tokens give an array of 6.
            if (num % 2 == 1)
            {
                if ((num + 3) < 0)
                {
                    throw new NegativeArraySizeException();
                }
                array = new string[num + 3];
                array[num + 2] = "";
            }
            else
            {
                if ((num + 2) < 0)
                {
                    throw new NegativeArraySizeException();
                }
                array = new string[num + 2];
            }
            array[0] = tableTitle;
            array[1] = "";
            int num2 = 2;
            while (stringTokenizer.hasMoreTokens())
            {
                // Only © is escaped here, so other markup in the entries passes through as raw
                // HTML.
                array[num2] = toCopyHTML(StringImpl.trim(stringTokenizer.nextToken()));
                num2++;
            }
            os.println("<P>");
            os.println(new StringBuffer().append("<TABLE bgColor=#").append(tableBkgColor).append(" border=").append(borderWidth).append(">").ToString());
            os.println("  <TBODY>");
            os.print(StringImpl.concat(StringImpl.concat(StringImpl.concat("  <TR align=middle bgColor=#", titleBkgColor), ">"), makeHTMLRow(array, "TH", 0)));
            os.println("</TR>");
            // With entries, the first pair is shown as a header row and the rest as data rows.
            if (array.Length > 2)
            {
                os.print(StringImpl.concat(StringImpl.concat(StringImpl.concat("  <TR align=middle bgColor=#", headerBkgColor), ">"), makeHTMLRow(array, "TH", 2)));
                os.println("</TR>");
                int num3;
                for (num3 = 4; num3 < array.Length; num3 += 2)
                {
                    os.print("<TR align=right>");
                    os.print(makeHTMLRow(array, "TD", num3));
                    os.println("</TR>");
                }
            }
            os.println("</TBODY></TABLE></P>");
        }

        [JavaFlags(24)]
        public static void makeTextTable(SpclPrintStream os, string tableTitle, string tableEntries)
        {
            StringTokenizer stringTokenizer = new StringTokenizer(tableEntries, ";");
            int num = stringTokenizer.countTokens();
            string[] array;
            // An odd count is padded with an empty value, so the k+1 lookup below stays in range.
            if (num % 2 == 1)
            {
                if ((num + 1) < 0)
                {
                    throw new NegativeArraySizeException();
                }
                array = new string[num + 1];
                array[num] = "";
            }
            else
            {
                if (num < 0)
                {
                    throw new NegativeArraySizeException();
                }
                array = new string[num];
            }
            int num2 = 0;
            while (stringTokenizer.hasMoreTokens())
            {
                array[num2] = StringImpl.trim(stringTokenizer.nextToken());
                num2++;
            }
            int num3 = 0;
            int num4 = 0;
            // Keys at even indexes and values at odd indexes are sized separately, giving two
            // aligned columns.
            for (int i = 0; i < array.Length; i += 2)
            {
                num3 = System.Math.Max(num3, StringImpl.length(array[i]));
            }
            for (int j = 1; j < array.Length; j += 2)
            {
                num4 = System.Math.Max(num4, StringImpl.length(array[j]));
            }
            os.println(tableTitle);
            for (int k = 0; k < array.Length; k += 2)
            {
                os.println(StringImpl.concat(StringImpl.concat(leftJustify(array[k], num3), " "), rightJustify(array[k + 1], num4)));
            }
        }

        /// <summary>
        /// Pads on the left to length. Longer text is returned uncut.
        /// </summary>
        [JavaFlags(8)]
        public static string rightJustify(string text, int length)
        {
            string result;
            if (StringImpl.length(text) >= length)
            {
                result = text;
            }
            else
            {
                if (length - StringImpl.length(text) < 0)
                {
                    throw new NegativeArraySizeException();
                }
                char[] array = new char[length - StringImpl.length(text)];
                for (int i = 0; i < array.Length; i++)
                {
                    array[i] = ' ';
                }
                string text2 = StringImpl.createString(array);
                result = StringImpl.concat(text2, text);
            }
            return result;
        }

        [JavaFlags(8)]
        public static string leftJustify(string text, int length)
        {
            string result;
            if (StringImpl.length(text) >= length)
            {
                result = text;
            }
            else
            {
                if (length - StringImpl.length(text) < 0)
                {
                    throw new NegativeArraySizeException();
                }
                char[] array = new char[length - StringImpl.length(text)];
                for (int i = 0; i < array.Length; i++)
                {
                    array[i] = ' ';
                }
                string text2 = StringImpl.createString(array);
                result = StringImpl.concat(text, text2);
            }
            return result;
        }

        /// <summary>
        /// The extra space for an odd padding goes on the right. Example: "ab" centred to 5 gives "
        /// ab  ".
        /// </summary>
        [JavaFlags(8)]
        public static string center(string text, int length)
        {
            string result;
            if (StringImpl.length(text) >= length)
            {
                result = text;
            }
            else if (StringImpl.length(text) + 1 == length)
            {
                result = StringImpl.concat(text, StringImpl.createString(new char[]
                {
                    ' '
                }));
            }
            else
            {
                if ((length - StringImpl.length(text)) / 2 < 0)
                {
                    throw new NegativeArraySizeException();
                }
                char[] array = new char[(length - StringImpl.length(text)) / 2];
                for (int i = 0; i < array.Length; i++)
                {
                    array[i] = ' ';
                }
                string text2 = StringImpl.createString(array);
                if ((length - StringImpl.length(text)) % 2 == 0)
                {
                    result = StringImpl.concat(StringImpl.concat(text2, text), text2);
                }
                else
                {
                    result = StringImpl.concat(StringImpl.concat(StringImpl.concat(text2, text), text2), StringImpl.createString(new char[]
                    {
                        ' '
                    }));
                }
            }
            return result;
        }

        [JavaFlags(8)]
        public static string toCopyHTML(string disptext)
        {
            int num = StringImpl.indexOf(disptext, '©');
            string result;
            if (num < 0)
            {
                result = disptext;
            }
            else
            {
                nsStringBuffer nsStringBuffer = new nsStringBuffer(disptext);
                // Each © becomes "&copy;". The index skips the 5 inserted characters so they are
                // not rescanned.
                for (int i = num; i < nsStringBuffer.length(); i++)
                {
                    if (nsStringBuffer.charAt(i) == '©')
                    {
                        nsStringBuffer.setCharAt(i, '&');
                        nsStringBuffer.insert(i + 1, "copy;");
                        i += 5;
                    }
                }
                result = nsStringBuffer.ToString();
            }
            return result;
        }

        /// <summary>
        /// Escapes text for HTML. Runs of spaces become non-breaking spaces, but a lone space
        /// between words stays breakable. Empty text or a single space becomes "&amp;nbsp;".
        /// </summary>
        [JavaFlags(8)]
        public static string toHTML(string disptext)
        {
            string result;
            if (StringImpl.length(disptext) == 0 || StringImpl.equals(disptext, " "))
            {
                result = "&nbsp;";
            }
            else
            {
                nsStringBuffer nsStringBuffer = new nsStringBuffer(disptext);
                bool flag = false;
                for (int i = 0; i < nsStringBuffer.length(); i++)
                {
                    if (flag && nsStringBuffer.charAt(i) != ' ')
                    {
                        flag = false;
                    }
                    switch (nsStringBuffer.charAt(i))
                    {
                        case ' ':
                            {
                                if (flag)
                                {
                                    // On the second space of a run, both spaces are replaced with
                                    // "&nbsp;&nbsp;". Later spaces in the same run become one
                                    // "&nbsp;" each.
                                    if (nsStringBuffer.charAt(i - 1) == ' ')
                                    {
                                        nsStringBuffer.setCharAt(i - 1, '&');
                                        nsStringBuffer.setCharAt(i, 'n');
                                        nsStringBuffer.insert(i + 1, "bsp;&nbsp;");
                                        i += 10;
                                    }
                                    else
                                    {
                                        nsStringBuffer.setCharAt(i, '&');
                                        nsStringBuffer.insert(i + 1, "nbsp;");
                                        i += 5;
                                    }
                                }
                                else
                                {
                                    flag = true;
                                }
                                break;
                            }
                        case '-':
                            {
                                // A hyphen becomes a non-breaking hyphen, so values are not split
                                // across lines.
                                nsStringBuffer.setCharAt(i, '&');
                                nsStringBuffer.insert(i + 1, "#8209;");
                                i += 6;
                                break;
                            }
                        default:
                            {
                                switch (nsStringBuffer.charAt(i))
                                {
                                    case '&':
                                        {
                                            nsStringBuffer.setCharAt(i, '&');
                                            nsStringBuffer.insert(i + 1, "amp;");
                                            i += 4;
                                            break;
                                        }
                                    case '<':
                                        {
                                            nsStringBuffer.setCharAt(i, '&');
                                            nsStringBuffer.insert(i + 1, "lt;");
                                            i += 3;
                                            break;
                                        }
                                    default:
                                        {
                                            switch (nsStringBuffer.charAt(i))
                                            {
                                                case '>':
                                                    {
                                                        nsStringBuffer.setCharAt(i, '&');
                                                        nsStringBuffer.insert(i + 1, "gt;");
                                                        i += 3;
                                                        break;
                                                    }
                                                case '"':
                                                    {
                                                        nsStringBuffer.setCharAt(i, '&');
                                                        nsStringBuffer.insert(i + 1, "quot;");
                                                        i += 5;
                                                        break;
                                                    }
                                                default:
                                                    {
                                                        if (nsStringBuffer.charAt(i) == '©')
                                                        {
                                                            nsStringBuffer.setCharAt(i, '&');
                                                            nsStringBuffer.insert(i + 1, "copy;");
                                                            i += 5;
                                                        }
                                                        break;
                                                    }
                                            }
                                            break;
                                        }
                                }
                                break;
                            }
                    }
                }
                // A trailing single space is still a plain space here, so it is turned into
                // "&nbsp;" to keep it from being collapsed.
                if (nsStringBuffer.charAt(nsStringBuffer.length() - 1) == ' ')
                {
                    nsStringBuffer.setCharAt(nsStringBuffer.length() - 1, '&');
                    nsStringBuffer.append("nbsp;");
                }
                result = nsStringBuffer.ToString();
            }
            return result;
        }

        /// <summary>
        /// Formats milliseconds, leaving out leading zero units. Example: 3723004 gives
        /// "01h02m03.004s".
        /// </summary>
        [JavaFlags(8)]
        public static string GetDHMS(long mstime)
        {
            DecimalFormat decimalFormat = new DecimalFormat("00");
            DecimalFormat decimalFormat2 = new DecimalFormat("000");
            long num = mstime % 1000L;
            mstime /= 1000L;
            string text = StringImpl.concat(StringImpl.concat(".", decimalFormat2.format(num)), "s");
            num = mstime % 60L;
            mstime /= 60L;
            text = StringImpl.concat(decimalFormat.format(num), text);
            string result;
            if (mstime == 0L)
            {
                result = text;
            }
            else
            {
                num = mstime % 60L;
                mstime /= 60L;
                text = StringImpl.concat(StringImpl.concat(decimalFormat.format(num), "m"), text);
                if (mstime == 0L)
                {
                    result = text;
                }
                else
                {
                    num = mstime % 24L;
                    mstime /= 24L;
                    text = StringImpl.concat(StringImpl.concat(decimalFormat.format(num), "h"), text);
                    if (mstime == 0L)
                    {
                        result = text;
                    }
                    else
                    {
                        text = new StringBuffer().append(mstime).append("d").append(text).ToString();
                        result = text;
                    }
                }
            }
            return result;
        }

        [JavaFlags(8)]
        public static string cleanIPAddr(InetAddress rawIP)
        {
            string result;
            if (rawIP == null)
            {
                result = "";
            }
            else
            {
                result = cleanIPString(rawIP.ToString());
            }
            return result;
        }

        /// <summary>
        /// Strips the leading '/' of InetAddress.toString(). An input of length 0 or 1 gives an
        /// empty string.
        /// </summary>
        [JavaFlags(8)]
        public static string cleanIPString(string strIP)
        {
            string result;
            if (StringImpl.length(strIP) <= 1)
            {
                result = "";
            }
            else if (StringImpl.charAt(strIP, 0) == '/')
            {
                result = StringImpl.substring(strIP, 1);
            }
            else
            {
                result = strIP;
            }
            return result;
        }

        [JavaFlags(4227077), JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public override object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			object result = base.MemberwiseClone();
			return result;
		}

        [JavaFlags(34), InnerAttribute]
		private class HTTPHeader
		{
            private readonly nsStringBuffer header;

            private readonly Date hdrDate;

            [JavaFlags(32770), EditorBrowsable(EditorBrowsableState.Never)]
			private HTMLWrite outerWriter;

            /// <summary>
            /// Builds a 200 header. A Refresh field is sent only when refreshTime is positive.
            /// </summary>
            [JavaFlags(0)]
			public HTTPHeader(HTMLWrite writer, string textType, int refreshTime):this(writer, 200, "OK")
			{
				outerWriter = writer;
                if (writer==null)
                {
                    ObjectImpl.getClass(writer);
                }
				addField("Content-Type", textType);
				Locale locale = Locale.getDefault();
				// Gives "en" when the locale has no country, and "en-US" otherwise.
				if (StringImpl.equals(locale.getCountry(), ""))
				{
					addField("Content-Language", locale.getLanguage());
				}
				else
				{
					addField("Content-Language", StringImpl.concat(StringImpl.concat(locale.getLanguage(), "-"), locale.getCountry()));
				}
				string f = httpDate(hdrDate);
				// Expires equals the Date value, so clients treat the page as stale at once.
				addField("Expires", f);
				addField("Last-Modified", f);
				addField("Cache-Control", "no-cache");
				if (refreshTime > 0)
				{
					addField("Refresh", refreshTime);
				}
			}

			[JavaFlags(0)]
			public HTTPHeader(HTMLWrite writer, int resultCode, string resultMessage)
			{
				outerWriter = writer;
                if (writer==null)
                {
                    ObjectImpl.getClass(writer);
                }
				header = new nsStringBuffer();
				hdrDate = new Date();
				// Status line, then Date and Connection: close. Callers add more fields, and
				// println supplies the ending blank line.
				header.append("HTTP/1.1 ").append(resultCode).append(" ").append(resultMessage).append("\r\n");
				addField("Date", httpDate(hdrDate));
				addField("Connection", "close");
			}

            [JavaFlags(0)]
			public virtual void addField(string fieldName, string fieldParam)
			{
				header.append(fieldName).append(": ").append(fieldParam).append("\r\n");
			}

			[JavaFlags(0)]
			public virtual void addField(string fieldName, int fieldParam)
			{
				header.append(fieldName).append(": ").append(fieldParam).append("\r\n");
			}

			[JavaFlags(0)]
            public virtual void addField(string fieldName, Date fieldParam)
			{
				// Dates later than the header date are clamped to it, so no header date lies in
				// the future.
				if (fieldParam.getTime() <= hdrDate.getTime())
				{
					header.append(fieldName).append(": ").append(httpDate(fieldParam)).append("\r\n");
				}
				else
				{
					header.append(fieldName).append(": ").append(httpDate(hdrDate)).append("\r\n");
				}
			}

			public override string ToString()
			{
				string result = header.ToString();
				return result;
			}

			private string httpDate()
			{
                string result = httpDate(new Date());
				return result;
			}

            [JavaFlags(0)]
            public virtual string httpDate(Date indate)
            {
                // datef is static and shared, so the time zone is set on each use before
                // formatting, one writer thread at a time.
                lock (datef)
                {
                    datef.setTimeZone(gmtTZ);
                    string result = datef.format(indate);
                    return result;
                }
            }

            [JavaFlags(4227077), JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
            public virtual object MemberwiseClone()
            {
                ObjectImpl.clone(this);
                object result = base.MemberwiseClone();
                return result;
            }
        }
	}
}
