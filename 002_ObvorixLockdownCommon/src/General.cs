namespace Obvorix.Lockdown.Common
{
    /// <summary>
    /// Names shared by the lockdown service and its clients.
    /// </summary>
    public class General
    {
        // the service's display name, also the name of its folder under Program Files\Obvorix.
        public const string ServiceDisplayName = "Obvorix Lockdown Service";
    }
}
