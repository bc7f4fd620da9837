using Nancy;

namespace Obvorix.Common
{
    using System;
    using System.IO;

    using log4net;

    /// <seealso cref="Nancy.IRootPathProvider" />
    /// <seealso cref="Nancy.IHideObjectMembers" />
    public class CustomRootPathProvider : IRootPathProvider
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(CustomRootPathProvider));

        /// <summary>
        /// Gets the path to the current root.
        /// </summary>
        /// <returns>Path as a string</returns>
        public string GetRootPath()
        {
            // Returns the install location itself, since taking the parent of "<location>\Views"
            // removes the "Views" part.
            try
            {
                //We might not have a plain-old-windows-install, so let's use the
                //uninstall directory.  
                return Path.GetDirectoryName(
                    Path.Combine(RegistryUtilities.ConsoleUninstallLocation, "Views"));
            }
            catch (Exception ex)
            {
                Log.Info(
                    @"Unable to determine the location of the Views directory. Console Administration functions may not be supported in the current state. Try installing to a different directory.",
                    ex);
                // On any failure the working directory becomes the root, so views are looked up
                // relative to wherever the process was started.
                return Environment.CurrentDirectory;
            }
        }
    }
}
