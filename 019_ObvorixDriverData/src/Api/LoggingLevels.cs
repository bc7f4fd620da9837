namespace Obvorix.Driver.Data.Api
{
    using System;

    //Enum LoggingLevels
    //This specifies how detailed the LOGS of the driver should be.
    public enum LoggingLevels
    {
        //Normal - Driver is in normal mode when logging levels are set to Standard.
        Standard = 0,
        //Verbose - Driver is in verbose mode for logging levels set to Verbose.
        Verbose = 2,
        //High - Driver is in high mode for logging levels set to High.
        High = 1
    }
}
