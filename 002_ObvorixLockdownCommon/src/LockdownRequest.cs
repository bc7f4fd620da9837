using System;
using System.Collections.Generic;

namespace Obvorix.Lockdown.Common
{
    /// <summary>
    /// A lock or unlock request: the predefined registry items the service blocks, the programs it
    /// stops and the further registry items it applies for the user.
    /// </summary>
    [Serializable]
    internal class LockdownRequest : ServiceRequest
    {
        // Keys blocked whatever the modifiers, and keys with modifiers ("Control+Escape"), by their
        // System.Windows.Forms.Keys names.
        public static readonly string[] DefaultKeysToBlock = { "LWin", "RWin", "LMenu", "RMenu", "Apps", "PrintScreen" };
        public static readonly string[] DefaultKeySequencesToBlock = { "Control+Escape", "Control+Shift+Escape", "Alt+Tab", "Alt+F4" };

        public bool BlockAutoRun { get; set; }
        public bool BlockChangePswd { get; set; }
        public bool BlockLanguageBarHelp { get; set; }
        public bool BlockLockWS { get; set; }
        public bool BlockLogOff { get; set; }
        public bool BlockScreenSaver { get; set; }
        public bool BlockScriptDebugger { get; set; }
        public bool BlockSwitchUser { get; set; }
        public bool BlockTaskMgr { get; set; }

        // process names (with or without ".exe") the service ends on lockdown.
        public List<string> ExecutablesToStop { get; set; }

        public List<RegistryActionItem> RegistryActionItems { get; set; }

        public LockdownRequest()
        {
            ExecutablesToStop = new List<string>();
            RegistryActionItems = new List<RegistryActionItem>();
        }
    }
}
