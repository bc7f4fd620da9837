using System;

namespace Obvorix.Lockdown.API
{
    /// <summary>
    /// What LockDesktop blocks. The LO_ names group the single options the way the browser switches
    /// them off.
    /// </summary>
    [Flags]
    public enum LockdownOptions
    {
        BLK_RIGHTCLICK = 0x1,
        BLK_ADDITIONALSCREENS = 0x2,
        BLK_TASKBAR = 0x4,
        MIN_LANGUAGEBAR = 0x8,
        BLK_AUTORUN = 0x10,
        BLK_CHANGEPASSWORD = 0x20,
        BLK_LANGUAGEBARHELP = 0x40,
        BLK_LOCKWORKSTATION = 0x80,
        BLK_LOGOFF = 0x100,
        BLK_SCREENSAVER = 0x200,
        BLK_SCRIPTDEBUGGER = 0x400,
        BLK_SWITCHUSER = 0x800,
        BLK_TASKMGR = 0x1000,
        // not read by LockDesktop: the browser clears it.
        LO_LockOtherApps = 0x2000,
        LOCK_ALL = 0x3FFF,

        // the entries of the Ctrl+Alt+Delete screen.
        LO_CtrlAltDeleteAndTaskManager = BLK_TASKMGR | BLK_LOCKWORKSTATION | BLK_CHANGEPASSWORD | BLK_LOGOFF | BLK_SWITCHUSER,
        LO_LockDesktop = BLK_ADDITIONALSCREENS
    }
}
