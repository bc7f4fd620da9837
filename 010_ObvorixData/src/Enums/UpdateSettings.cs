namespace Obvorix.Data.Enums
{
    /// <summary>
    /// How often updates run, as reported to remote logging.
    /// </summary>
    public enum UpdateSettings
    {
        Manual,
        Daily,
        Weekly
    }
}
