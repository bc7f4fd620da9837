using Obvorix.Lockdown.Common.Model;

namespace Obvorix.Lockdown.API
{
    /// <summary>
    /// The lockdown credentials under the name the programs that lock the desktop use
    /// (Authorization.GetToken).
    /// </summary>
    public class Authorization : Credentials
    {
    }
}
