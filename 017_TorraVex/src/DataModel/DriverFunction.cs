/*
 * Lists the driver commands; GetHostDriver sets GetResults as a host driver's next command.
 */
namespace TorraVex.DataModel
{
    public enum DriverFunction
    {
        GetDriverLog,
        HealthCheck,
        AreExamsAvailable,
        StartExam,
        GetResults,
        CleanupExam,
        CleanupLog,
        GetActivityLog,
        Close,
        GetResultBinFile,
        Continue
    }
}
