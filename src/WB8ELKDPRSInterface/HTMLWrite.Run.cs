/*
 * Sets up the shared formatting values and a PNG copy of the program's icon once, when the class
 * is first used. It then builds a writer for each status connection and answers a favicon request:
 * the header with type, length and modification time, the body only for GET, and then the reader
 * is told the response is done.
 */
using java.lang;
using java.text;
using java.util;

namespace WB8ELKDPRSInterface
{
    public sealed partial class HTMLWrite
    {
        static HTMLWrite()
        {
            datef = new SimpleDateFormat("EEE, dd MMM yyyy HH:mm:ss 'GMT'");
            gmtTZ = java.util.TimeZone.getTimeZone("GMT");
            bkgdColor = "FFFFFF";
            tableBkgColor = "F0F0F0";
            titleBkgColor = "C0C0FF";
            headerBkgColor = "E0E0FF";
            borderWidth = 1;
            // The program's icon, sent as PNG.
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                DPRSInterface.Properties.Resources.favicon1.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                // MemoryStream gives a byte array; casting through System.Array lets the runtime
                // treat the same bytes as sbyte[].
                favicon = (sbyte[])(System.Array)ms.ToArray();
            }
            // The icon's Last-Modified is the time the class was loaded, when the PNG is made.
            favmodified = new Date();
        }

        /// <summary>
        /// The writing side of a status connection; it starts at once and first waits for the
        /// reader to classify the request.
        /// </summary>
        public HTMLWrite(HTMLRead hrIn) : base(javAPRSSrvrCore.statusGroup, hrIn.getName() + " Writer")
        {
            hr = hrIn;
            try
            {
                // If the stream can't be had, ps stays null and the error is only logged.
                ps = new SpclPrintStream(hrIn.s.getOutputStream());
            }
            catch (System.Exception e)
            {
                java.lang.System.err.println(getName() + ": " + e.Message);
            }
            start();
        }

        private void SendFavicon()
        {
            HTTPHeader header = new HTTPHeader(this, 200, "OK");
            header.addField("Content-Type", "image/png");
            header.addField("Content-Length", favicon.Length);
            header.addField("Last-Modified", favmodified);
            ps.println(header);
            if (isGET)
            {
                // The PNG bytes go out through the text stream, one byte per character, and count
                // as TCP output.
                ps.print(javAPRSSrvrCore.getASCIIString(favicon));
            }
            ps.flush();
            hr.setDone();
        }
    }
}
