/*
 * Runs as a thread that writes the reply on a status connection. It waits for setHTTP to say
 * whether the request was valid and whether it was a GET. It then sends a 404, the favicon, an
 * HTML page or plain status text, flushes, and tells the paired HTMLRead it is done. If no request
 * is reported in time, it writes raw status text without any HTTP header. Static helpers build
 * HTML and text tables from semicolon-separated key;value strings, pad or center text, escape text
 * for HTML, format millisecond durations and strip the leading slash from address text. The nested
 * HTTPHeader builds the status line and header fields, with dates from one shared GMT formatter.
 */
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

        /// <summary>
        /// Set by the first setHTTP call and never cleared; isHTTPGet waits on it.
        /// </summary>
        private bool isHTTP;

        /// <summary>
        /// When false, run writes only the header, with no body.
        /// </summary>
        private bool isGET;

        private SpclPrintStream ps;

        private readonly HTMLRead hr;

		/// <summary>
		/// Written as the border attribute of every table from makeHTMLTable.
		/// </summary>
		[JavaFlags(8)]
        public static int borderWidth;

		/// <summary>
		/// Sent as the Refresh field on HTML replies, and only when above zero.
		/// </summary>
		[JavaFlags(8)]
        public static int HTMLRefresh;

		[JavaFlags(8)]
        public static string userDefinedLink;

		/// <summary>
		/// When false, run answers with a 404 whatever else was asked.
		/// </summary>
		private bool isOK;

        [JavaFlags(64)]
        public volatile bool isFavicon;

        private static sbyte[] favicon;

        private static Date favmodified;

		[JavaFlags(8)]
        public static string callPostfix;

        /// <summary>
        /// The background colors are written straight after '#' in bgColor attributes, so they hold
        /// hex digits without the '#'.
        /// </summary>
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

        /// <summary>
        /// One formatter serves every writer thread, so httpDate locks it before use.
        /// </summary>
        private static readonly SimpleDateFormat datef;

		private static readonly TimeZone gmtTZ;

        [JavaFlags(32), MethodImpl(MethodImplOptions.Synchronized)]
		public void setHTTP(bool bisOK, bool bisGET)
		{
			// Only the first call counts, so the values cannot change after run has read them.
			// notifyAll wakes a thread blocked in isHTTPGet.
			if (!isHTTP)
			{
				isOK = bisOK;
				isGET = bisGET;
				isHTTP = true;
				ObjectImpl.notifyAll(this);
			}
		}

        [JavaFlags(32), MethodImpl(MethodImplOptions.Synchronized)]
		public bool isHTTPGet()
		{
			// It waits once, for at most 5000 ms, and returns false if setHTTP has not been called
			// by then.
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
			// setDone lets the reader close the socket once the 404 is flushed.
			this.hr.setDone();
		}

        public override void run()
        {
            // With no output stream it returns at once and does not call setDone.
            if (this.ps == null)
            {
                return;
            }
            if (isHTTPGet())
            {
                // The checks go in order: a bad request, then the favicon, then an HTML or text
                // reply.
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
                    // The HTML header carries HTMLRefresh as its refresh time. The page body is
                    // written only for a GET.
                    this.ps.println(new HTTPHeader(this, "text/html", HTMLRefresh));
                    if (this.isGET)
                    {
                        ServerStatus.htmlStatus(this.ps);
                    }
                }
                else
                {
                    // A refresh time of 0 leaves out the Refresh field for plain text.
                    this.ps.println(new HTTPHeader(this, "text/plain", 0));
                    // The connection summary is written only when printStatus returns false.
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
            // Every path that writes ends with a flush and then setDone, so the reader closes only
            // after the output has gone out.
            this.ps.flush();
            this.hr.setDone();
        }

        [JavaFlags(24)]
        public static string makeHTMLRow(string[] entries, string entryType, int index)
        {
            string openTag = StringImpl.concat("<", entryType);
            string result;
            if (StringImpl.length(entries[index]) == 0)
            {
                if (StringImpl.length(entries[index + 1]) == 0)
                {
                    result = StringImpl.concat(StringImpl.concat(StringImpl.concat(StringImpl.concat(StringImpl.concat(openTag, " colspan=2 bgColor=#"), headerBkgColor), ">&nbsp;</"), entryType), ">");
                }
                else
                {
                    result = StringImpl.concat(StringImpl.concat(StringImpl.concat(StringImpl.concat(StringImpl.concat(openTag, " colspan=2 align=middle>"), entries[index + 1]), "</"), entryType), ">");
                }
            }
            else if (StringImpl.length(entries[index + 1]) == 0)
            {
                result = StringImpl.concat(StringImpl.concat(StringImpl.concat(StringImpl.concat(StringImpl.concat(openTag, " colspan=2 align=middle>"), entries[index]), "</"), entryType), ">");
            }
            else
            {
                result = StringImpl.concat(StringImpl.concat(StringImpl.concat(StringImpl.concat(StringImpl.concat(StringImpl.concat(StringImpl.concat(StringImpl.concat(StringImpl.concat(StringImpl.concat(StringImpl.concat(openTag, " align=left>"), entries[index]), "</"), entryType), "><"), entryType), ">"), entries[index + 1]), "</"), entryType), ">");
            }
            return result;
        }

        [JavaFlags(24)]
        public static void makeHTMLTable(SpclPrintStream os, string tableTitle, string tableEntries)
        {
            // Each ';'-separated token is one cell, and consecutive tokens pair up as key and
            // value.
            StringTokenizer stringTokenizer = new StringTokenizer(tableEntries, ";");
            int tokenCount = stringTokenizer.countTokens();
            string[] cells;
            // Two slots go in front for the title and its empty partner. An odd count gets one
            // more empty slot to finish the last pair. For example, "a;b;c" gives 3 tokens and 6
            // slots: title, "", a, b, c, "".
            if (tokenCount % 2 == 1)
            {
                if ((tokenCount + 3) < 0)
                {
                    throw new NegativeArraySizeException();
                }
                cells = new string[tokenCount + 3];
                cells[tokenCount + 2] = "";
            }
            else
            {
                if ((tokenCount + 2) < 0)
                {
                    throw new NegativeArraySizeException();
                }
                cells = new string[tokenCount + 2];
            }
            cells[0] = tableTitle;
            cells[1] = "";
            int next = 2;
            while (stringTokenizer.hasMoreTokens())
            {
                // Tokens are trimmed, and only © is escaped here. Other HTML characters pass
                // through as written.
                cells[next] = toCopyHTML(StringImpl.trim(stringTokenizer.nextToken()));
                next++;
            }
            os.println("<P>");
            os.println(new StringBuffer().append("<TABLE bgColor=#").append(tableBkgColor).append(" border=").append(borderWidth).append(">").ToString());
            os.println("  <TBODY>");
            // Slots 0 and 1 always form the title row, and since slot 1 is empty the title spans
            // both columns.
            os.print(StringImpl.concat(StringImpl.concat(StringImpl.concat("  <TR align=middle bgColor=#", titleBkgColor), ">"), makeHTMLRow(cells, "TH", 0)));
            os.println("</TR>");
            // With no tokens the array has only 2 slots, so the table is just the title row.
            if (cells.Length > 2)
            {
                // The first key/value pair becomes a header row on the header color, and the data
                // rows begin at slot 4.
                os.print(StringImpl.concat(StringImpl.concat(StringImpl.concat("  <TR align=middle bgColor=#", headerBkgColor), ">"), makeHTMLRow(cells, "TH", 2)));
                os.println("</TR>");
                int row;
                for (row = 4; row < cells.Length; row += 2)
                {
                    os.print("<TR align=right>");
                    os.print(makeHTMLRow(cells, "TD", row));
                    os.println("</TR>");
                }
            }
            os.println("</TBODY></TABLE></P>");
        }

        [JavaFlags(24)]
        public static void makeTextTable(SpclPrintStream os, string tableTitle, string tableEntries)
        {
            StringTokenizer stringTokenizer = new StringTokenizer(tableEntries, ";");
            int tokenCount = stringTokenizer.countTokens();
            string[] cells;
            // An odd token count gets a trailing empty value so every key has a partner.
            if (tokenCount % 2 == 1)
            {
                if ((tokenCount + 1) < 0)
                {
                    throw new NegativeArraySizeException();
                }
                cells = new string[tokenCount + 1];
                cells[tokenCount] = "";
            }
            else
            {
                if (tokenCount < 0)
                {
                    throw new NegativeArraySizeException();
                }
                cells = new string[tokenCount];
            }
            int next = 0;
            while (stringTokenizer.hasMoreTokens())
            {
                cells[next] = StringImpl.trim(stringTokenizer.nextToken());
                next++;
            }
            int keyWidth = 0;
            int valueWidth = 0;
            // Keys sit at even indices and values at odd ones, and each column is sized to its
            // longest entry.
            for (int i = 0; i < cells.Length; i += 2)
            {
                keyWidth = System.Math.Max(keyWidth, StringImpl.length(cells[i]));
            }
            for (int j = 1; j < cells.Length; j += 2)
            {
                valueWidth = System.Math.Max(valueWidth, StringImpl.length(cells[j]));
            }
            os.println(tableTitle);
            // For example, "Up;5;Down;12" gives widths 4 and 2 and the lines "Up    5" and "Down
            // 12".
            for (int k = 0; k < cells.Length; k += 2)
            {
                os.println(StringImpl.concat(StringImpl.concat(leftJustify(cells[k], keyWidth), " "), rightJustify(cells[k + 1], valueWidth)));
            }
        }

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
                char[] spaces = new char[length - StringImpl.length(text)];
                for (int i = 0; i < spaces.Length; i++)
                {
                    spaces[i] = ' ';
                }
                result = StringImpl.concat(StringImpl.createString(spaces), text);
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
                char[] spaces = new char[length - StringImpl.length(text)];
                for (int i = 0; i < spaces.Length; i++)
                {
                    spaces[i] = ' ';
                }
                result = StringImpl.concat(text, StringImpl.createString(spaces));
            }
            return result;
        }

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
                char[] spaces = new char[(length - StringImpl.length(text)) / 2];
                for (int i = 0; i < spaces.Length; i++)
                {
                    spaces[i] = ' ';
                }
                string padding = StringImpl.createString(spaces);
                if ((length - StringImpl.length(text)) % 2 == 0)
                {
                    result = StringImpl.concat(StringImpl.concat(padding, text), padding);
                }
                else
                {
                    result = StringImpl.concat(StringImpl.concat(StringImpl.concat(padding, text), padding), StringImpl.createString(new char[]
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
            // With no © in the text, the input string itself is returned.
            int firstCopy = StringImpl.indexOf(disptext, '©');
            string result;
            if (firstCopy < 0)
            {
                result = disptext;
            }
            else
            {
                nsStringBuffer buffer = new nsStringBuffer(disptext);
                // Each © becomes "&copy;". The index skips the 5 inserted characters so they are
                // not rescanned.
                for (int i = firstCopy; i < buffer.length(); i++)
                {
                    if (buffer.charAt(i) == '©')
                    {
                        buffer.setCharAt(i, '&');
                        buffer.insert(i + 1, "copy;");
                        i += 5;
                    }
                }
                result = buffer.ToString();
            }
            return result;
        }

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
                nsStringBuffer buffer = new nsStringBuffer(disptext);
                // Records whether the character before i was a space. The first space of a run is
                // left as it is until a second one follows.
                bool afterSpace = false;
                for (int i = 0; i < buffer.length(); i++)
                {
                    // Any character other than a space ends the run, so only consecutive spaces
                    // count.
                    if (afterSpace && buffer.charAt(i) != ' ')
                    {
                        afterSpace = false;
                    }
                    switch (buffer.charAt(i))
                    {
                        case ' ':
                            {
                                if (afterSpace)
                                {
                                    // On the second space of a run, both spaces are replaced with
                                    // "&nbsp;&nbsp;". Later spaces in the same run become one
                                    // "&nbsp;" each.
                                    if (buffer.charAt(i - 1) == ' ')
                                    {
                                        buffer.setCharAt(i - 1, '&');
                                        buffer.setCharAt(i, 'n');
                                        buffer.insert(i + 1, "bsp;&nbsp;");
                                        i += 10;
                                    }
                                    else
                                    {
                                        buffer.setCharAt(i, '&');
                                        buffer.insert(i + 1, "nbsp;");
                                        i += 5;
                                    }
                                }
                                else
                                {
                                    afterSpace = true;
                                }
                                break;
                            }
                        // Hyphens become a numeric character reference. Like every replacement
                        // here, i skips the inserted characters so they are not scanned again.
                        case '-':
                            {
                                buffer.setCharAt(i, '&');
                                buffer.insert(i + 1, "#8209;");
                                i += 6;
                                break;
                            }
                        default:
                            {
                                // The nested switches work as one chain of cases for &, <, >, "
                                // and ©.
                                switch (buffer.charAt(i))
                                {
                                    case '&':
                                        {
                                            buffer.setCharAt(i, '&');
                                            buffer.insert(i + 1, "amp;");
                                            i += 4;
                                            break;
                                        }
                                    case '<':
                                        {
                                            buffer.setCharAt(i, '&');
                                            buffer.insert(i + 1, "lt;");
                                            i += 3;
                                            break;
                                        }
                                    default:
                                        {
                                            switch (buffer.charAt(i))
                                            {
                                                case '>':
                                                    {
                                                        buffer.setCharAt(i, '&');
                                                        buffer.insert(i + 1, "gt;");
                                                        i += 3;
                                                        break;
                                                    }
                                                case '"':
                                                    {
                                                        buffer.setCharAt(i, '&');
                                                        buffer.insert(i + 1, "quot;");
                                                        i += 5;
                                                        break;
                                                    }
                                                default:
                                                    {
                                                        if (buffer.charAt(i) == '©')
                                                        {
                                                            buffer.setCharAt(i, '&');
                                                            buffer.insert(i + 1, "copy;");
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
                if (buffer.charAt(buffer.length() - 1) == ' ')
                {
                    buffer.setCharAt(buffer.length() - 1, '&');
                    buffer.append("nbsp;");
                }
                result = buffer.ToString();
            }
            return result;
        }

        [JavaFlags(8)]
        public static string GetDHMS(long mstime)
        {
            DecimalFormat twoDigits = new DecimalFormat("00");
            DecimalFormat threeDigits = new DecimalFormat("000");
            long part = mstime % 1000L;
            mstime /= 1000L;
            string text = StringImpl.concat(StringImpl.concat(".", threeDigits.format(part)), "s");
            part = mstime % 60L;
            mstime /= 60L;
            text = StringImpl.concat(twoDigits.format(part), text);
            string result;
            if (mstime == 0L)
            {
                result = text;
            }
            else
            {
                part = mstime % 60L;
                mstime /= 60L;
                text = StringImpl.concat(StringImpl.concat(twoDigits.format(part), "m"), text);
                if (mstime == 0L)
                {
                    result = text;
                }
                else
                {
                    part = mstime % 24L;
                    mstime /= 24L;
                    text = StringImpl.concat(StringImpl.concat(twoDigits.format(part), "h"), text);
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
			return base.MemberwiseClone();
		}

        [JavaFlags(34), InnerAttribute]
		private class HTTPHeader
		{
            private readonly nsStringBuffer header;

            private readonly Date hdrDate;

            [JavaFlags(32770), EditorBrowsable(EditorBrowsableState.Never)]
			private HTMLWrite outerWriter;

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
				if (StringImpl.equals(locale.getCountry(), ""))
				{
					addField("Content-Language", locale.getLanguage());
				}
				else
				{
					addField("Content-Language", StringImpl.concat(StringImpl.concat(locale.getLanguage(), "-"), locale.getCountry()));
				}
				string dateText = httpDate(hdrDate);
				addField("Expires", dateText);
				addField("Last-Modified", dateText);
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
				header.append("HTTP/1.1 ").append(resultCode).append(" ").append(resultMessage).append("\r\n");
				addField("Date", httpDate(hdrDate));
				// Connection: close tells the client that the reply ends the connection.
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
				// A date later than the header's creation time is clamped to it, so no field shows
				// a time after the header's Date.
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
				return header.ToString();
			}

			private string httpDate()
			{
                return httpDate(new Date());
			}

            [JavaFlags(0)]
            public virtual string httpDate(Date indate)
            {
                // datef is static and shared, so the time zone is set on each use before
                // formatting, one writer thread at a time.
                lock (datef)
                {
                    datef.setTimeZone(gmtTZ);
                    return datef.format(indate);
                }
            }

            [JavaFlags(4227077), JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
            public virtual object MemberwiseClone()
            {
                ObjectImpl.clone(this);
                return base.MemberwiseClone();
            }
        }
	}
}
