using System.Runtime.CompilerServices;
using java.io;
using java.lang;
using java.net;
using java.util;

namespace WB8ELKDPRSInterface
{
    public sealed partial class HTMLRead
    {
        public HTMLRead(Socket sIn, bool isHTMLin) : base(javAPRSSrvrCore.statusGroup, "Status connection from " + sIn.getInetAddress().getHostAddress() + ":" + sIn.getPort())
        {
            s = sIn;
            isHTML = isHTMLin;
            isopen = true;
            start();
        }

        /// <summary>
        /// Reads the request line and the header lines after it, then tells the writer what to
        /// send: "GET /" the status, HEAD the header alone, "/favicon.ico" the icon, other paths
        /// 404. Nothing here within 5 seconds makes the writer send the plain status.
        /// </summary>
        public override void run()
        {
            hwd = new HTMLWatchDog(this);
            HTMLWrite hw = new HTMLWrite(this);
            try
            {
                ins = new BufferedReader(new InputStreamReader(s.getInputStream()));
                string line = ins.readLine();
                if (line == null)
                    return;
                StringTokenizer st = new StringTokenizer(line, " ");
                string method = st.hasMoreTokens() ? st.nextToken() : "";
                string path = st.hasMoreTokens() ? st.nextToken() : "";
                // A version after the path means header lines follow, up to a blank line.
                if (st.hasMoreTokens())
                {
                    string hdr;
                    while ((hdr = ins.readLine()) != null && hdr.Length > 0)
                    {
                    }
                }
                if (method.Equals("GET") || method.Equals("HEAD"))
                {
                    hw.isFavicon = path.Equals("/favicon.ico");
                    hw.setHTTP(hw.isFavicon || path.Equals("/"), method.Equals("GET"));
                }
            }
            catch (System.Exception)
            {
                // The socket was closed by the writer or the watchdog.
            }
        }

        /// <summary>
        /// Closes the socket and releases the watchdog; a second call does no harm.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void closeSocket()
        {
            isopen = false;
            try
            {
                s.close();
            }
            catch (System.Exception)
            {
            }
            if (hwd != null)
                hwd.setIsDone();
        }
    }
}
