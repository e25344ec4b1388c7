/*
 * A daemon thread that lets one thread wait, with a timeout, for a signal that console input was
 * read. reset() records a read and wakes waiters. waitOnRead() consumes that flag, waiting up to
 * consoleTO if it is not yet set. killWait() wakes waiters without setting the flag, so a pending
 * waitOnRead() returns false.
 */
using System;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.cor;
using java.io;
















[com.ms.vjsharp.cor.JavaFlags(48)]
public sealed class ConsoleWatchdog : java.lang.Thread
{
    [com.ms.vjsharp.cor.JavaFlags(0x48)]	
    public static volatile int consoleTO;
	private readonly java.io.InputStream instream;
	private bool readOccurred;
	
	[com.ms.vjsharp.cor.JavaFlags(0)]
	public ConsoleWatchdog(java.io.InputStream instreamIn) : base(javAPRSSrvrCore.daemonGroup, "Console Watchdog")
	{
		readOccurred = false;
		setDaemon(true);
		instream = instreamIn;
		// The thread starts inside the constructor, after the fields are assigned.
		start();
	}
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	[com.ms.vjsharp.cor.JavaFlags(32)]
	public void  reset()
	{
		readOccurred = true;
		ObjectImpl.notifyAll(this);
	}
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	[com.ms.vjsharp.cor.JavaFlags(32)]
	public bool waitOnRead()
	{
		// If a read was already flagged, it skips the wait. After any wake-up (notify, timeout or
		// interrupt), the flag alone decides the result.
		if (!readOccurred)
		{
			try
			{
				ObjectImpl.wait(this, consoleTO);
			}
			catch (java.lang.InterruptedException e)
			{
				e.printStackTrace();
			}
		}
		if (readOccurred)
		{
			// Clearing the flag makes each reset() count for exactly one successful waitOnRead().
			readOccurred = false;
			return true;
		}
		return false;
	}
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	[com.ms.vjsharp.cor.JavaFlags(32)]
	public void  killWait()
	{
		ObjectImpl.notifyAll(this);
	}
	[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
	[com.ms.vjsharp.cor.JavaFlags(4227077)]
	public override object MemberwiseClone()
	{
		ObjectImpl.clone(this);
		return base.MemberwiseClone();
	}
}
