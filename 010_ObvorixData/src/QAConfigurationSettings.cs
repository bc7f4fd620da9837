/*
 * Groups QA switches for driver modes, confirming updates, editing custom data and the manifest
 * choice, with a QA update server and its interval, all as plain settable properties.
 */
namespace Obvorix.Data
{
    public sealed class QAConfigurationSettings
    {
        public bool DriverQAFlagEnabled { get; set; }
        public bool DriverQAModeEnabled { get; set; }
        public bool DriverSequentialModeEnabled { get; set; }
        public bool DriverLockdownModeEnabled { get; set; }
        public bool ConfirmSoftwareUpdatesBeforePerforming { get; set; }
        public bool AllowEditingCustomData { get; set; }
        public bool UseNewManifest { get; set; }
        public double QAUpdateInterval { get; set; }
        public string QAUpdateServer { get; set; }
        public bool QAUpdate { get; set; }
    }
}
