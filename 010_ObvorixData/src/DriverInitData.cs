using Microsoft.Win32;
using Newtonsoft.Json;
using Obvorix.Data.Enums;

namespace Obvorix.Data
{
    /// <summary>
    /// Information passed to an IDriver on Initialize
    /// </summary>
    public class DriverInitData
    {
        /// <summary>
        /// Demo error mode starts off. HostCallback stays null until the caller sets it.
        /// </summary>
        public DriverInitData()
        {
            DemoErrorMode = false;
        }

        /// <summary>
        /// This should be the driver that is calling the initialize function.
        /// This is being set so that the driver can contact the Host.
        /// </summary>
        public IHostDriver HostCallback { get; set; }

        /// <summary>
        /// Starts false unless a caller sets it.
        /// </summary>
        public bool DemoErrorMode { get; set; }
    }
}
