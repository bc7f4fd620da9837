using System.Collections.Generic;
using System.Windows.Forms;

namespace Obvorix.UI.Controls
{
    /// <summary>
    /// Raises KeyDown for the hooked keys pressed in any window of this application, before the
    /// focused control gets them (a browser control keeps its keys to itself). A handled key goes no
    /// further. The hook works from hook() to unhook().
    /// </summary>
    public class GlobalKeyboardHook : IMessageFilter
    {
        private const int WM_KEYDOWN = 0x100;
        private const int WM_SYSKEYDOWN = 0x104;

        public List<Keys> HookedKeys { get; } = new List<Keys>();

        public event KeyEventHandler KeyDown;

        public void hook()
        {
            Application.AddMessageFilter(this);
        }

        public void unhook()
        {
            Application.RemoveMessageFilter(this);
        }

        public bool PreFilterMessage(ref Message m)
        {
            Keys key = (Keys)(long)m.WParam & Keys.KeyCode;
            if ((m.Msg != WM_KEYDOWN && m.Msg != WM_SYSKEYDOWN) || !HookedKeys.Contains(key))
            {
                return false;
            }
            KeyEventArgs args = new KeyEventArgs(key | Control.ModifierKeys);
            KeyDown?.Invoke(this, args);
            return args.Handled;
        }
    }
}
