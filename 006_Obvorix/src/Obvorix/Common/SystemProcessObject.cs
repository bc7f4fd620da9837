using System;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading;
using log4net;

namespace Obvorix.Common
{
    /// <summary>
    /// Describes one target to stop, either a Windows service by service name or every process with
    /// a given name.
    /// </summary>
    public class SystemProcessObject
    {
        #region Data
 
        // Name of process
        public string ProcessName { get; set; }
        // Process friendly name
        public string ProcessFriendlyName { get; set; }
        // If the process is a service or not
        public bool IsService { get; set; }

        #endregion

        #region Methods and Functions
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Name">Name of the process</param>
        /// <param name="FriendlyName">Friendly name of the service</param>
        /// <param name="IsAService">true if this is a service, false if it is a process</param>
        public SystemProcessObject(string Name, string FriendlyName, bool IsAService)
        {
            this.ProcessName = Name;
            this.ProcessFriendlyName = FriendlyName;
            this.IsService = IsAService;
        }
        /// <summary>
        /// Empty Constructor
        /// </summary>
        public SystemProcessObject()
        {

        }

        /// <summary>
        /// Terminates the service or process
        /// </summary>
        /// <returns>True if successfully, else false</returns>
        public bool Terminate()
        {
             // Any exception from the service controller or from Kill ends up as false; otherwise
             // the result is true.
             try
             {
                if (this.IsService)
                {
                    // The controller is created from the service name, not the display name held
                    // in ProcessFriendlyName.
                    ServiceController tSC = new ServiceController(ProcessName);

                    // If this particular service is running then terminate, else do nothing (because it is not running anyway)
                    if ((tSC != null) && (tSC.Status == ServiceControllerStatus.Running))
                    {

                        // Attempt to terminate the process 10 times
                        for (int x = 0; x < 10; x++)
                        {
                            // Send Stop command to stop the process
                            tSC.Stop();

                            // Sleep for a bit time
                            System.Threading.Thread.Sleep(new TimeSpan(0, 0, 1));

                            // Status is cached by ServiceController until Refresh, so without this
                            // the check below would always see Running.
                            tSC.Refresh();

                            // Check if it really did terminate
                            if (tSC.Status != ServiceControllerStatus.Running)
                            {
                                 // Yes it did then break out of this attempt loop and move on
                                break; 
                            }
                        }
                
                    }
                    // Returns true even when the service is still running after all ten one-second
                    // attempts.
                    return true;
                }
                else
                {
                    // Get a list of the processes by ProcessName
                    Process[] tempProcs =  Process.GetProcessesByName(this.ProcessName);

                    // It will return null or emtpy if this process is not running,, if so do nothing !
                    if ((tempProcs != null) && (tempProcs.Length > 0))
                    {
                        // Multiple processes may be running, loop through each
                        foreach (Process Item in tempProcs)
                        {
                            // Attempt to terminate the process 10 times
                            for (int x = 0; x < 10; x++)
                            {
                                // Send the kill command to stop execution
                                Item.Kill();

                                // Sleep for a bit of time
                                System.Threading.Thread.Sleep(new TimeSpan(0, 0, 1));

                                // Check if it really did terminate
                                if (Item.HasExited)
                                {
                                    // The process completed, so no need to spam the widnows API
                                    break;
                                }

                            }
                        }

                        // True is returned whether or not each process exited within bridator ten
                        // one-second attempts.
                        return true;
                    }
                    // Reached when no process with this name is running, which counts as success.
                    return true;
                }

             }
             catch (Exception)
             {
                 return false;
             }
        }

        #endregion
    }
}
