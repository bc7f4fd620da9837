/*
 * Declares the entry points of the native BRIDATORLauncher.dll that the driver calls, with the
 * return codes LaunchExam compares against and the Off and On values passed to SetTestSecurity.
 * The entry points are resolved from the DLL on first call, so a missing DLL fails at that call.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Obvorix.Drivers
{
    public sealed partial class BRIDATORDriverWrapperManager
    {
        /// <summary>
        /// Defines the wrapper interface for using the BRIDATORLauncher Module with .Net code.
        /// </summary>
        /// 
        private class BRIDATORLauncherWrapper
        {
            //Definitions of the Return values from the BRIDATOR External API
            public const int BRIDATOR_COMPLETED = 2;
            /// <summary>
            /// In LaunchExam only 2 counts as success; 0, 1, 3 and 4 each get their own message.
            /// </summary>
            public const int BRIDATOR_ERROR = 3;
            public const int BRIDATOR_IN_PROGRESS = 1;
            public const int BRIDATOR_NO_ITEM_PRESENTED = 0;
            public const int BRIDATOR_QUIT_WITHOUT_RESULT = 4;


            // Enumerations:
            public enum TestSecurity
            {
                Off = 0,
                On = 1
            }

   
            // Declarations:
            [DllImport("BRIDATORLauncher.dll", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Unicode)]
            [SuppressUnmanagedCodeSecurity]
            public static extern int LaunchTest([MarshalAs(UnmanagedType.AnsiBStr)] string UniqueExamId);

            /// <summary>
            /// The mode is passed as a plain int, 0 for Off and 1 for On.
            /// </summary>
            [DllImport("BRIDATORLauncher.dll", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
            [SuppressUnmanagedCodeSecurity]
            public static extern int SetTestSecurity(int lngSecured);

            [DllImport("BRIDATORLauncher.dll", CharSet = CharSet.Auto)]
            public static extern ulong GetWTSSessionId();

            /// <summary>
            /// The bool return uses default marshalling, a four-byte Win32 BOOL.
            /// </summary>
            [DllImport("BRIDATORLauncher.dll", CharSet = CharSet.Auto)]
            public static extern bool IsTerminalServicesEnabled();
        }
    }
}
///////////////////////////////////  END OF FILE  ///////////////////////////////////
