/*
 * Bundles a log name, a file name and a DriverState value.
 */
using System;
using Obvorix.Driver.Data.Api;

namespace Obvorix.Driver.ApiWrapper
{
    public class LogInfo
    {
        public String LogName { get; set; }
        public DriverState DriverState { get; set; }
        public String FileName { get; set; }
    }
}
