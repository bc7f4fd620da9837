/*
 * Pairs a log identifier with the driver state it records.
 */
namespace TorraVex.DataModel
{
    public class InitLogData
    {
        public string LogID { get; set; }
        public DriverState State { get; set; }
    }
}
