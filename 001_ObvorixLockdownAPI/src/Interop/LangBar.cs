using System;
using System.Runtime.InteropServices;

namespace Obvorix.Lockdown.API.Interop
{
    /// <summary>
    /// The language bar's display flags (TF_SFT_*).
    /// </summary>
    [Flags]
    public enum TS_SFT_Constants : uint
    {
        SHOWNORMAL = 0x1,
        DESKBAND = 0x800
    }

    /// <summary>
    /// The text services framework's language bar manager (msctf).
    /// </summary>
    [ComImport, Guid("87955690-E627-11D2-8DDB-00105A2799B5"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITfLangBarMgr
    {
        void AdviseEventSink(IntPtr sink, IntPtr hwnd, uint flags, out uint cookie);
        void UnadviseEventSink(uint cookie);
        void GetThreadMarshalInterface(uint threadId, uint type, ref Guid riid, out IntPtr unknown);
        void GetThreadLangBarItemMgr(uint threadId, out IntPtr itemMgr, out uint threadIdOut);
        void GetInputProcessorProfiles(uint threadId, out IntPtr profiles, out uint threadIdOut);
        void RestoreLastFocus(out uint threadId, bool prev);
        void SetModalInput(IntPtr sink, uint threadId, uint flags);
        void ShowFloating(TS_SFT_Constants flags);
        uint GetShowFloatingStatus();
    }

    public static class TfLangBarMgr
    {
        private static readonly Guid CLSID_TF_LangBarMgr = new Guid("EBB08C45-6C4A-4FDC-AE53-4EB8C4C7DB8E");

        /// <summary>
        /// The language bar manager, or null where there is none.
        /// </summary>
        public static ITfLangBarMgr GetLangBarMgr()
        {
            Type type = Type.GetTypeFromCLSID(CLSID_TF_LangBarMgr);
            return type == null ? null : Activator.CreateInstance(type) as ITfLangBarMgr;
        }

        public static bool AreFlagsActive(uint status, TS_SFT_Constants flags)
        {
            return (status & (uint)flags) == (uint)flags;
        }

        public static void ChangeDisplayFlag(TS_SFT_Constants flags)
        {
            ITfLangBarMgr manager = GetLangBarMgr();
            if (manager != null)
            {
                manager.ShowFloating(flags);
            }
        }
    }
}
