namespace Obvorix.Lockdown.API.UIEvent
{
    /// <summary>
    /// Whether a hooked key went down or up.
    /// </summary>
    public enum KeyBoardEventType
    {
        KEY_DOWN,
        KEY_UP
    }

    /// <summary>
    /// Whether the blocked right mouse button went down or up.
    /// </summary>
    public enum MouseRightClickEventType
    {
        CLICK_DOWN,
        CLICK_UP
    }
}
