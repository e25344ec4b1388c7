/*
 * Plain record of one parsed packet's fields. The constructor empties every string except data,
 * which stays null, gives digi an empty array and sets lat and lon to 999.
 */
using System;

public class Processed
{
	public String fromCall,toCall, spclCall, entry;
	public int packetType;
	public String[] digi;
	public float lat,lon;
	public String symb;
	public char type;
	public String qConstruct;
	public bool isNWS;
	public String data;
	
	public Processed()
	{
        fromCall = "";
        toCall = "";
        spclCall = "";
        entry = "";
        digi = new String[0];
        lat = 999;
        lon = 999;
        symb = "";
        qConstruct = "";
        isNWS = false;
    }
}
