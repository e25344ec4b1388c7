/*
 * Runs as a thread on the reading side of one client connection, holding its socket, its watchdog
 * and flags for whether the socket is open and whether an HTML reply is wanted. setDone closes the
 * socket while it is marked open, and getLocalAddress finds a local address for a socket.
 */
using System.Runtime.CompilerServices;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using java.io;
using java.lang;
using java.net;

namespace WB8ELKDPRSInterface
{
    [JavaFlags(48)]
    public sealed partial class HTMLRead : Thread
    {
        [JavaFlags(16)]
        public readonly Socket s;

        private BufferedReader ins;

		[JavaFlags(0)]
        public HTMLWatchDog hwd;

		private bool isopen;

		[JavaFlags(64)]
        public volatile bool isHTML;

        [JavaFlags(32), MethodImpl(MethodImplOptions.Synchronized)]
		public void setDone()
		{
			// Synchronized on this object, and closeSocket is reached only while isopen is set, so
			// a call after the socket is closed does nothing here.
			if (isopen)
			{
				closeSocket();
			}
		}

        [JavaFlags(24), JavaThrownExceptions("1;java/lang/Exception;")]
		public static InetAddress getLocalAddress(Socket sock, InetAddress localAddr)
		{
			InetAddress inetAddress = sock.getLocalAddress();
			InetAddress result;
			// The fallbacks apply only when the socket reports no local address: first the
			// caller's address, then the host's own address.
			if (inetAddress == null)
			{
				if (localAddr == null)
				{
					result = InetAddress.getLocalHost();
				}
				else
				{
					result = localAddr;
				}
			}
			else
			{
				result = inetAddress;
			}
			return result;
		}

        [JavaFlags(4227077), JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public override object MemberwiseClone()
        {
            ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
	}
}
