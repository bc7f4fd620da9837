using System;

namespace Obvorix.Drivers {
    /// <summary>
    /// Implemented by a class that can be used to configure a DriverWrapper.
    /// </summary>
    public interface IDriverWrapperManager {
        /// <summary>
        /// Get the tag identifier desired in the configuration xml file.
        /// </summary>
        /// <returns>String of the tag.</returns>
        String GetNodeTagIdentifier();

        /// <summary>
        /// Get the xml configuration file name.
        /// </summary>
        /// <returns>String of the file name.</returns>
        String GetNodeFilename();
    }
}
