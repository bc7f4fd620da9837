/*
 * Logging detail settings, declared from Standard (0) to Verbose (2).
 */
namespace TorraVex.DataModel
{
    public enum LoggingLevels
    {
        Standard,
        High,
        Verbose
    }
}
