/*
 * Stages a driver run can be in, from UnStarted through Uploaded.
 */
namespace TorraVex.DataModel
{
    public enum DriverState
    {
        UnStarted,
        Started,
        Paused,
        Completed,
        Errored,
        Uploaded
    }
}
