/*
 * Bit flags for input kinds, one bit each, with Disabled as zero.
 */
using System;

[Flags]
public enum InputTypes
{
    Disabled = 0,
    Interact = 1 << 0,
    Move = 1 << 1,
    Run = 1 << 2,
    Jump = 1 << 3,
    Attack = 1 << 4,
    Secondary = 1 << 5,
    Reload = 1 << 6,
    SetWeapon = 1 << 7,
    Use = 1 << 8,

    /// <summary>
    /// -1 sets every bit, so Enabled includes all flags, whether declared or not.
    /// </summary>
    Enabled = -1,
    /// <summary>
    /// Move | Run | Jump is 2 | 4 | 8 = 14, so this is ~14 = -15: every bit except those three.
    /// </summary>
    Movement = ~(Move | Run | Jump),
}
