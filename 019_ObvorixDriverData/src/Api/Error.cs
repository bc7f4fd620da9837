/*
 * Records a driver failure with its exception, related log text, a message and creation time.
 */
namespace Obvorix.Driver.Data.Api
{
    using System;

    public class Error
    {
        public Exception Exception { get; set; }

        public string Log { get; set; }

        public string Message { get; set; }

        public DateTime TimeCreated { get; set; }
    }
}
