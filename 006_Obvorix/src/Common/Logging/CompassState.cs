namespace Common.Logging
{
    /// <summary>
    /// States of Compass on a cloud VM, sent to the lab manager by number.
    /// </summary>
    public enum CompassState
    {
        LAUNCH_ITD_SUCCEEDED,
        LAUNCH_ITD_FAILED,
        DriverTimeWaited,
        Beldezo
    }
}
