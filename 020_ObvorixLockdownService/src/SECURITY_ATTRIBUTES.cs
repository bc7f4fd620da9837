/*
 * Mirrors the Win32 SECURITY_ATTRIBUTES layout for native interop calls.
 */
using System;

namespace Obvorix.Lockdown.Service
{
    public struct SECURITY_ATTRIBUTES
    {
        /// <summary>
        /// Native callers expect this to hold the struct's size in bytes.
        /// </summary>
        public Int32 nLength;
        public IntPtr   lpSecurityDescriptor;
        public Int32 bInheritHandle;
    }
}
