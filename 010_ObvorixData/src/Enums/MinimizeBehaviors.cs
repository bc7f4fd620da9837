/*
 * Minimize behaviors; MinimizeAndShowInTaskBar is the same value as SendToTaskbar.
 */
namespace Obvorix.Data.Enums
{
    public enum MinimizeBehaviors
    {
        SendToTaskbar,
        SendToSystemTray,
        MinimizeAndShowInTaskBar = SendToTaskbar
    }
}
