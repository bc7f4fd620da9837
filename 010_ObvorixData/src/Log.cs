using Obvorix.Data.Drivers;
using System.Globalization;
using System.IO;

namespace Obvorix.Data
{
    /// <summary>
    /// Pairs a log path with bridator driver state and whether bridator upload succeeded.
    /// </summary>
    public class Log
    {
        public string LogId { get; set; }

        public DriverState State { get; set; }

        public bool UploadSuccessful { get; set; }

        /// <summary>
        /// The client ID comes from the name of the folder holding the log, e.g. a LogId of
        /// logs\42\run.log gives 42. A non-numeric folder name gives 0. LogId must have a parent
        /// folder.
        /// </summary>
        public int ClientId
        {
            get
            {
                var clientId = 0;
                int.TryParse(new DirectoryInfo(LogId).Parent.Name, NumberStyles.Any, CultureInfo.InvariantCulture, out clientId);
                return clientId;
            }
        }
    }
}
