/*
 * Runs as a daemon thread that closes an HTMLRead's socket once the writer reports it has
 * finished, or after 30 seconds if it never does. The constructor starts the thread itself, so
 * creating the object arms the timeout. The writer calls setIsDone, which wakes waitOnDone, and
 * run then calls hr.closeSocket.
 */
using System.Runtime.CompilerServices;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using java.lang;

namespace WB8ELKDPRSInterface
{
    [JavaFlags(48)]
    public sealed class HTMLWatchDog : Thread
    {
        private bool writeIsDone;

        private readonly HTMLRead hr;

        [JavaFlags(0)]
        public HTMLWatchDog(HTMLRead hrIn) : base(javAPRSSrvrCore.statusGroup, StringImpl.concat(hrIn.getName(), " Watch Dog"))
		{
			writeIsDone = false;
			// A daemon thread does not keep the process alive while it sits in its wait.
			setDaemon(true);
			hr = hrIn;
			// start is the last step, after hr is assigned, so run never sees a null reader.
			start();
		}


        [JavaFlags(32), MethodImpl(MethodImplOptions.Synchronized)]
        public void setIsDone()
        {
            writeIsDone = true;
            ObjectImpl.notifyAll(this);
        }

        [JavaFlags(32), MethodImpl(MethodImplOptions.Synchronized)]
        public void waitOnDone()
        {
            // There is a single timed wait, not a loop: a notify, the 30000 ms timeout or an
            // interrupt all end it, and run closes the socket in every case.
            if (!writeIsDone)
            {
                try
                {
                    ObjectImpl.wait(this, 30000L);
                }
                catch (InterruptedException ex)
                {
                    ex.printStackTrace();
                }
            }
        }

        public override void run()
        {
            waitOnDone();
            hr.closeSocket();
        }

        [JavaFlags(4227077), JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public override object MemberwiseClone()
        {
            ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
	}
}
