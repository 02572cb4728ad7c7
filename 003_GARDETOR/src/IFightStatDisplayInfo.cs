/*
 * Exposes a FightStatDisplayMode and raises Changed, with plain EventHandler arguments.
 */
using System;

public interface IFightStatDisplayInfo
{
	event EventHandler Changed;

	FightStatDisplayMode DisplayMode { get; }
}
