using System;

using java.io;
using java.lang;
using com.jalvivex.nsutil;
using com.ms.vjsharp.lang;

#pragma warning disable 108

/*
  * handles the input stream from a host, splits packets on
  * CR/LF boundaries and converts between the sbyte[] and
  * String types used by the rest of the platform
  */

sealed public partial class LineInputStream
{

 private readonly java.io.InputStream ins;

 /// <summary>
 /// The OS buffer size.
 /// </summary>
 public static volatile int OSBufferSize = DefaultConfig.DefaultOSBufferSize;

 /// <summary>
 /// bolPtr is the first byte of the pending line, or -1 when none is known; eodPtr is one past the
 /// last valid byte.
 /// </summary>
 private readonly sbyte[] buffer;
 private int eodPtr = 0;
 private int bolPtr = -1;

 private readonly int bufferSize;

 /// <summary>
 /// Returned for a blank read: one zero byte, not an empty array.
 /// </summary>
 private static readonly sbyte[] zbyte = { 0 };

 public LineInputStream(java.io.InputStream insIn, int bufferSizeIn)
 {
	ins = insIn;
	bufferSize = bufferSizeIn;
	buffer = new sbyte[bufferSize];
 }

 public String readLine()
 {
   sbyte[] line = getLine();
   // Null means end of stream; the text is trimmed of surrounding whitespace.
   return(line == null ? null : StringImpl.trim(StringImpl.createString(line)));
 }

 private sbyte[] getLine()
 {
  int eolPtr = -1;
  if(bolPtr >= 0)
	eolPtr = findEOL(bolPtr+1);

  while(eolPtr < 0)
  {
	// Buffer full: slide the pending line to the front to make room, e.g. bolPtr 100 and eodPtr
	// 512 move 412 bytes to index 0.
	if(eodPtr == buffer.Length)
	  if(bolPtr > 0)
	  {
		eodPtr = eodPtr - bolPtr;
		java.lang.System.arraycopy(buffer,bolPtr,buffer,0,eodPtr);
		bolPtr = 0;
	  }
	  else
	  {
		// The outputBuf is full and doesn't have CR or LF
		// This is probably spam or junk. Lets hand it off
		// as is rather than actually process it

		sbyte[] outputBuf = (sbyte[]) buffer.Clone();

		while(eolPtr < 0)
		{
		  int len = readBuffer(0,buffer.Length);
		  if(len < 0)
			return(null);

		  eolPtr = findEOL(0);

		  if(eolPtr < 0 && javAPRSSrvrCore.yieldThreads)
			Thread.yield();
		}
		
		bolPtr = findBOL(eolPtr+1);
		
		return(outputBuf);
	  }

	int at = eodPtr;
	int rdLen = readBuffer(eodPtr,buffer.Length-eodPtr);

	if(rdLen < 0)
	  return(null);

	if(bolPtr < 0)
	{
	  // findBOL skips leading CR and LF; if only terminators were read it resets eodPtr and a
	  // blank line is reported.
	  bolPtr = findBOL(0);

	  if(bolPtr >= 0)
		at = bolPtr + 1;
	  else
		return(zbyte);			// blank line
	}

	if(bolPtr >= 0)
	  eolPtr = findEOL(at);

	if(eolPtr < 0 && javAPRSSrvrCore.yieldThreads) 
		Thread.yield();
  }

  // The line excludes its terminator; the next start is found past any further CR or LF.
  sbyte[] retBuf = new sbyte[eolPtr - bolPtr];

  java.lang.System.arraycopy(buffer,bolPtr,retBuf,0,eolPtr-bolPtr);

  bolPtr = findBOL(eolPtr+1);
 
   return(retBuf);
 }

 private int findBOL(int startPt)
 {
  for(int i = startPt;i < eodPtr;i++)
	switch(buffer[i])
	{
	  case Consts.CR:
	  case Consts.LF:
		continue;
	  default:
		return(i);
	}

  // Nothing but terminators remained, so the buffer is treated as empty.
  eodPtr = 0;
  return(-1);
 }

 private int findEOL(int startPt)
 { 
  for(int i = startPt;i < eodPtr;i++)
    switch(buffer[i])
	{
	  case Consts.CR:
	  case Consts.LF:
		return(i);
	}  

  return(-1);
 }

public object MemberwiseClone()
{
    ObjectImpl.clone(this);
    return (base.MemberwiseClone());
}

public override String ToString()
{
    return (ObjectImpl.jloToString(this));
}
}
