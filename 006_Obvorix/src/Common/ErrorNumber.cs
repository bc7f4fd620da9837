namespace Common
{
    /// <summary>
    /// Error codes shown to the user after a message, as "[Error code N]".
    /// </summary>
    public enum ErrorNumber
    {
        InstalledApplicationsException = 20001,
        Number20002 = 20002,
        Number20003 = 20003,
        Number20004 = 20004
    }
}
