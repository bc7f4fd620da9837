/*
 * Logging detail levels, from Standard (0) through Verbose (2).
 */
namespace Obvorix.Data
{
    public enum LoggingLevels
    {
        Standard,
        High,
        Verbose
    }
}
