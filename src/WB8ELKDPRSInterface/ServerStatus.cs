using System;
using System.Collections.Generic;

namespace WB8ELKDPRSInterface
{
    /// <summary>
    /// The server's status: version, call, uptime, byte counters, the port table and each
    /// connection, as an HTML page or as text.
    /// </summary>
    public static class ServerStatus
    {
        private static readonly string[] connHeader = { "Port", "Login", "Address", "Remote Port", "Connected", "Bytes Out" };

        /// <summary>
        /// Name;value pairs for makeHTMLTable and makeTextTable. startTime is on the DateTime
        /// clock, so the uptime is too.
        /// </summary>
        private static string serverTable()
        {
            javAPRSSrvrCore app = javAPRSSrvrCore.theApp;
            long uptime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond - javAPRSSrvrCore.startTime;
            return "Server;" + javAPRSSrvrCore.userCall + ";Version;" + javAPRSSrvrCore.versionString
                + ";Uptime;" + HTMLWrite.GetDHMS(uptime)
                + ";TCP bytes in;" + app.getTCPBytesIn() + ";TCP bytes out;" + app.getTCPBytesOut()
                + ";UDP bytes in;" + app.getUDPBytesIn() + ";UDP bytes out;" + app.getUDPBytesOut();
        }

        private static string portTable()
        {
            return "Port;Number;" + HTMLWrite.portTable;
        }

        /// <summary>
        /// One row per client connection and upstream link, in the order of connHeader.
        /// </summary>
        private static List<string[]> connections()
        {
            List<string[]> rows = new List<string[]>();
            long now = java.lang.System.currentTimeMillis();
            foreach (socketList list in new socketList[] { javAPRSSrvrCore.sl, javAPRSSrvrCore.outList })
            {
                foreach (APRSSocket conn in list.getSockets())
                {
                    APRSSocketWrite w = conn.APRSOutSocket;
                    // Sources without a socket (IGate, UDP) have no address to show.
                    if (w != null && w.rmtAddr != null)
                        rows.Add(new string[] { w.localPort.ToString(), conn.userLogin, HTMLWrite.cleanIPAddr(w.rmtAddr),
                            w.rmtPort.ToString(), HTMLWrite.GetDHMS(now - conn.connectTime), w.bytesOut.ToString() });
                }
            }
            return rows;
        }

        public static void htmlStatus(SpclPrintStream ps)
        {
            ps.println("<HTML><HEAD><TITLE>" + HTMLWrite.toHTML(javAPRSSrvrCore.userCall) + " Server Status</TITLE></HEAD>");
            ps.println("<BODY bgColor=#" + HTMLWrite.bkgdColor + ">");
            HTMLWrite.makeHTMLTable(ps, "Server Status", serverTable());
            HTMLWrite.makeHTMLTable(ps, "Ports", portTable());
            List<string[]> rows = connections();
            rows.Insert(0, connHeader);
            ps.println("<P><TABLE bgColor=#" + HTMLWrite.tableBkgColor + " border=" + HTMLWrite.borderWidth + "><TBODY>");
            ps.println("<TR align=middle bgColor=#" + HTMLWrite.titleBkgColor + "><TH colspan=" + connHeader.Length + ">Connections: " + (rows.Count - 1) + "</TH></TR>");
            for (int i = 0; i < rows.Count; i++)
            {
                string cell = i == 0 ? "TH" : "TD";
                ps.print(i == 0 ? "<TR align=middle bgColor=#" + HTMLWrite.headerBkgColor + ">" : "<TR align=right>");
                foreach (string field in rows[i])
                    ps.print("<" + cell + ">" + HTMLWrite.toHTML(field) + "</" + cell + ">");
                ps.println("</TR>");
            }
            ps.println("</TBODY></TABLE></P>");
            ps.println("</BODY></HTML>");
        }

        /// <summary>
        /// The server and port tables as text; true when the output failed, so the caller skips
        /// the connections.
        /// </summary>
        public static bool printStatus(SpclPrintStream ps)
        {
            try
            {
                HTMLWrite.makeTextTable(ps, "Server Status", serverTable());
                ps.println();
                HTMLWrite.makeTextTable(ps, "Ports", portTable());
                ps.println();
                return false;
            }
            catch (Exception)
            {
                return true;
            }
        }

        /// <summary>
        /// Each connection's port, login and remote address and port.
        /// </summary>
        public static void printConnectionSummary(SpclPrintStream ps)
        {
            printConnections(ps, 4);
        }

        /// <summary>
        /// Each connection in full, with its time connected and bytes sent.
        /// </summary>
        public static void printConnectionStatus(SpclPrintStream ps)
        {
            printConnections(ps, connHeader.Length);
        }

        /// <summary>
        /// The first columns of connHeader as a text table, left-justified.
        /// </summary>
        private static void printConnections(SpclPrintStream ps, int columns)
        {
            List<string[]> rows = connections();
            ps.println("Connections: " + rows.Count);
            rows.Insert(0, connHeader);
            int[] width = new int[columns];
            foreach (string[] row in rows)
                for (int c = 0; c < columns; c++)
                    width[c] = Math.Max(width[c], row[c].Length);
            foreach (string[] row in rows)
            {
                string line = "";
                for (int c = 0; c < columns; c++)
                    line += HTMLWrite.leftJustify(row[c], width[c] + 2);
                ps.println(line.TrimEnd());
            }
        }
    }
}
