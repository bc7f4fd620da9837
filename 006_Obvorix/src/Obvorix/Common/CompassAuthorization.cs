/*
 * Holds a user name and password, each starting as an empty string.
 */
namespace Obvorix.Common
{
    public class CompassAuthorization
    {
	    public string UserName { get; set; } = string.Empty;
	    public string Password { get; set; } = string.Empty;

    }
}
