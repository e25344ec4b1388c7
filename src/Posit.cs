/*
 * Plain holder for a position's latitude, longitude, symbol and type.
 */
using System;

public class Posit
{
	public float lat,lon;
	public String symb;
	public char type;
	
    public Posit()
	{
        symb = "";
    }
}
