namespace Obvorix.Driver.Data.Api
{
    using System;

    //Enum DriverFunction
    //This specifies what functionality the driver will provide.
    public enum DriverFunction
    {
        GetDriverLog = 0,
        HealthCheck = 1,
        AreExamsAvailable = 2,
        StartExam = 3,
        GetResults = 4,
        CleanupExam = 5,
        CleanupLog = 6,
        GetActivityLog = 7,
        Close = 8,
        GetResultBinFile = 9,
        Continue = 10
    }
}
