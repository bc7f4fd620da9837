using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace Obvorix.Lockdown.Common
{
    /// <summary>
    /// The kernel32 imports with which the client opens the service's named pipe.
    /// </summary>
    internal class WinAPI
    {
        public const uint FILE_FLAG_OVERLAPPED = 0x40000000;

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern SafeFileHandle CreateFile(string fileName,
            [MarshalAs(UnmanagedType.U4)] FileAccess desiredAccess, [MarshalAs(UnmanagedType.U4)] FileShare shareMode,
            IntPtr securityAttributes, [MarshalAs(UnmanagedType.U4)] FileMode creationDisposition,
            uint flagsAndAttributes, IntPtr templateFile);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool FlushFileBuffers(SafeFileHandle handle);
    }
}
