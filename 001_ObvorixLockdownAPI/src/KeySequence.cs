using System;
using System.Windows.Forms;

namespace Obvorix.Lockdown.API
{
    /// <summary>
    /// A key with modifier keys, written with Keys names as "Control+Shift+Escape", and what pressing
    /// it does. "Control+Shift+F10=ReleaseLockdown" names the action; without one the keys are only
    /// blocked.
    /// </summary>
    public class KeySequence
    {
        public enum Actions
        {
            Block,
            ReleaseLockdown,
            Die
        }

        public Keys Keys { get; private set; }

        public Actions Action { get; private set; }

        public string Value { get; private set; }

        public KeySequence(string value)
        {
            Value = value;
            string[] parts = value.Split('=');
            Keys = ParseKeys(parts[0]);
            Action = parts.Length > 1 ? (Actions)Enum.Parse(typeof(Actions), parts[1].Trim(), true) : Actions.Block;
        }

        public static Keys ParseKeys(string keys)
        {
            Keys result = Keys.None;
            foreach (string key in keys.Split('+'))
            {
                result |= (Keys)Enum.Parse(typeof(Keys), key.Trim(), true);
            }
            return result;
        }
    }
}
