/*
 * Reads the server's settings from @params into static fields of other classes, loads the optional
 * adjunct modules by class name, wires the upstream dispatcher into a new input queue, and then
 * opens every listener and link that the port parameters list. The queue is built before any port
 * opens, and the upstream links come last. The helpers below turn a parameter into a trimmed
 * string, a number, a set of ports or a module instance. encryptPassword is separate from
 * start-up.
 */
using System;
using java.util;
using com.ms.vjsharp.lang;
using com.jalvivex.nsutil;
using WB8ELKDPRSInterface;

sealed public partial class javAPRSSrvrCore
{
    /// <summary>
    /// Starts the server from @params: its settings, address tables, adjuncts, every port that a
    /// parameter lists, and the upstream links.
    /// </summary>
    public javAPRSSrvrCore()
    {
        theApp = this;
        userCall = @params.getProperty("userCall", "N0CALL").Trim();
        AdminInfo = getListParam("AdminInfo");
        // Boolean.valueOf is true only for "true" in any case, so an unset parameter gives false.
        isBackground = java.lang.Boolean.valueOf(getListParam("isBackground")).booleanValue();
        // Login stays required unless the value is exactly "false"; the comparison is
        // case-sensitive, so "FALSE" keeps it on.
        APRSSocket.loginRequired = !getListParam("loginRequired").Equals("false");
        msgOnlySend.msgHoldTime = getIntParam("msgHoldTime", DefaultConfig.defaultMsgHoldTime);
        msgOnlySend.useHistoryQueue = !getListParam("useHistoryQueue").Equals("false");
        inputQueue.dupes.cacheTime = getIntParam("dupeTime", DefaultConfig.DefaultDupeTime);
        inputQueue.historyCheck.cacheTime = getIntParam("historyTime", DefaultConfig.DefaultHistoryTime);
        multicastWrite.ttl = (sbyte)getIntParam("multicastTTL", DefaultConfig.DefaultMulticastTTL);
        HTMLWrite.portTable = getListParam("portTable");
        HTMLWrite.HTMLRefresh = getIntParam("HTMLRefresh", 60);
        initLookupList(acceptSocket.hubsList, "hubsList");
        initLookupList(acceptSocket.excludeList, "excludeList");
        initLookupList(acceptSocket.logList, "logList");
        initLookupList(port1315Accept.UDPAllowed, "UDPAllowed");
        sai = (ServerAdjunctInterface)newModule("ServerAdjunct");
        // The dispatcher must exist first, because the input queue's constructor stores it and
        // starts its thread at once.
        upstream = new upstreamDispatch(outList);
        new inputQueue(upstream);
        igate = (IGateInterface)newModule("IGateAdjunct");
        // init runs only when IGateAdjunct named a class; otherwise newModule gave null.
        if (igate != null)
            igate.init(@params);
        // Each lambda gets one trimmed entry of the list and builds that port; the object is not
        // kept here.
        openPorts("noEchoPorts", s => new port10152Accept(s));
        openPorts("historyPorts", s => new port10151Accept(s));
        openPorts("readOnlyPorts", s => new port10153Accept(s));
        openPorts("filteredHistoryPorts", s => new port10154Accept(s));
        openPorts("hubPorts", s => new port1313Accept(s));
        openPorts("localHubPorts", s => new port1313LclAccept(s));
        openPorts("msgOnlyPorts", s => new port1314Accept(s));
        openPorts("clientOnlyPorts", s => new port1314BAccept(s));
        openPorts("IGatePorts", s => new port1314CAccept(s));
        openPorts("localOnlyPorts", s => new portLocalAccept(s));
        openPorts("echoPorts", s => new port2023Accept(s));
        openPorts("UDPPorts", s => new port1315Accept(s));
        openPorts("statusPorts", s => new port14501Accept(s, true));
        openPorts("logPorts", s => new port14502Accept(s));
        openPorts("errorLogPorts", s => new port14503Accept(s));
        openPorts("dupeLogPorts", s => new port14504Accept(s));
        openPorts("loopLogPorts", s => new port14505Accept(s));
        openPorts("callLogPorts", s => new port14506Accept(s));
        openPorts("connLogPorts", s => new port14507Accept(s));
        openPorts("multicastPorts", s => new multicastPort(s, sl));
        // Each entry is "host:port", split at its last ':' by outboundSocket.
        openPorts("upstreamHubs", s => new outboundSocket(s));
    }

    /// <summary>
    /// The trimmed value of a parameter, empty when it is not set.
    /// </summary>
    public static String getListParam(String paramName)
    {
        return @params.getProperty(paramName, "").Trim();
    }

    private static int getIntParam(String paramName, int defaultValue)
    {
        String value = getListParam(paramName);
        // An empty or unset value gives the default, so an unset msgHoldTime gives 1800000. Text
        // that is not a number makes parseInt throw, and nothing here catches that.
        return value.Length == 0 ? defaultValue : java.lang.Integer.parseInt(value);
    }

    /// <summary>
    /// Opens one port for each ';'-separated entry of the parameter; an entry that fails is
    /// reported and the others still open.
    /// </summary>
    private static void openPorts(String paramName, Func<String, object> open)
    {
        // StringTokenizer skips empty tokens, so "a;;b" opens two ports.
        StringTokenizer st = new StringTokenizer(getListParam(paramName), ";");
        while (st.hasMoreTokens())
        {
            String entry = st.nextToken().Trim();
            try
            {
                open(entry);
            }
            catch (System.Exception e)
            {
                // Catching per entry means one bad entry does not stop the rest of the list.
                java.lang.System.err.println(new Date().toGMTString() + " Cannot open " + paramName + " " + entry + ": " + e.Message);
            }
        }
    }

    /// <summary>
    /// An instance of the class that the parameter names, null when it names none.
    /// </summary>
    private static object newModule(String paramName)
    {
        String className = getListParam(paramName);
        // Class.forName throws when the class is not found, and that exception is not caught here.
        return className.Length == 0 ? null : java.lang.Class.forName(className).newInstance();
    }

    /// <summary>
    /// The stored form of a console password: the hex SHA-1 of its text; empty for none.
    /// </summary>
    public static String encryptPassword(String clearTextPwd)
    {
        if (clearTextPwd == null || clearTextPwd.Length == 0)
            return "";
        // BitConverter gives uppercase pairs like "AB-CD"; removing the dashes leaves 40 hex
        // digits.
        using (System.Security.Cryptography.SHA1 sha = System.Security.Cryptography.SHA1.Create())
            return BitConverter.ToString(sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(clearTextPwd))).Replace("-", "");
    }
}
