/*
 * Holds a user name and password, both null until assigned.
 */
namespace Obvorix.Common
{
    public class ConsoleAdminCreds
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
