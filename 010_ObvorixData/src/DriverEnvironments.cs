/*
 * Lists the driver's host environments; Production is the same value as TestCenterDesktop (0).
 */
namespace Obvorix.Data
{
    public enum DriverEnvironments
    {
        TestCenterDesktop,
        WebServer,
        TerminalServices,
        Production = TestCenterDesktop
    }
}
