using System;

/// <summary>
/// Server-to-server UDP link; no parameter of this program opens one, so
/// javAPRSSrvrCore.stosport stays null.
/// </summary>
public sealed class StoSUDP
{
}
