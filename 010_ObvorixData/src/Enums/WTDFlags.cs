/*
 * Bit flags stored in a long; EnableToolbar is bit 0, value 1.
 */
using System;

namespace Obvorix.Data.Enums
{
    [Flags]
    public enum WTDFlags : long
    {
        None = 0,
        EnableToolbar = 1 << 0,
    }
}
