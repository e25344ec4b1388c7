/*
 * A msgOnlySend whose msgQueue and positQueue are nulled after construction.
 */
using System.Windows.Forms;

public class readOnlySend
 : msgOnlySend
{
	public readOnlySend(java.net.Socket socketIn)
  : base(socketIn)
	{
		msgQueue = null;
		positQueue = null;
	}
}
