/*
 * Bit flags on a long; each option owns one bit, combined by OR.
 */
using System;

namespace TorraVex.DataModel
{
    [Flags]
    public enum WTDFlags : long
    {
        None = 0,
        EnableToolbar = 1 << 0,
        SecondTestOption = 1 << 1,
        ThirdTestOption = 1 << 2
    }
}
