using System;

using java.io;
using java.lang;
using java.net;

#pragma warning disable 108


 /*
  * Multicast port. Creates the multicast writer that handles
  * the writes; the port thread itself does nothing.
  */

sealed public class multicastPort : APRSSocket
{

 public multicastPort(String initString,socketList slIn)
   : base("Multicast Port Thread for " + initString)
 {
   userLogin = "Multicast";

   APRSOutSocket = new multicastWrite(initString,this,slIn);

   start();
 }

 /// <summary>
 /// Empty because all work is done by the multicastWrite output.
 /// </summary>
 public override void run()
 {			// overrides Thread to do nothing
 }
}
