namespace Common.Metrics
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Management;
    using Obvorix.Common;
    using Microsoft.Win32;

    /// <summary>
    /// Class that provides Microsoft Office validation methods
    /// </summary>
    public static class OfficeValidation
    {
        /// <summary>
        /// Validates compatiblity with Microsoft Office products.
        /// </summary>
        /// <returns>Returns an OfficeInformation object when Office data is found, otherwise an OfficeCompatibility object with a warning message.</returns>
        public static dynamic CheckOfficeCompatibility()
        {
            // Office registry path to be used to check for any information needed for validation.
            string officeRegistryPath = "SOFTWARE\\Microsoft\\Office\\ClickToRun\\Configuration";

            // A Click-to-Run update channel must exist before anything else is read; without it
            // the fallback object is returned.
            string channel = GetUpdateChannel(officeRegistryPath);
            if (!string.IsNullOrWhiteSpace(channel))
            {
                // Word's executable version stands for the Office build; no Word file also means
                // the fallback.
                FileVersionInfo fileVersion = GetWordVersion(officeRegistryPath);
                if (fileVersion != null)
                {
                    int buildPart = fileVersion.ProductBuildPart;
                    int privatePart = fileVersion.ProductPrivatePart;

                    // Callers get one of two unrelated types from this method and must check which
                    // one came back.
                    return new OfficeInformation()
                    {
                        Build = fileVersion.FileVersion,
                        UpdateChannel = channel,
                        ProductBuildPart = buildPart,
                        ProductPrivatePart = privatePart,
                        UpdateEnabled = GetUpdatesEnabled(officeRegistryPath),
                        Bitness = Is64Bit(),
                        SharedLicensing = GetLicensing(officeRegistryPath),
                        DeviceBasedLicensing = GetDSBLicensing(officeRegistryPath),
                        OfficeMgmtCOM = GetOfficeMgmt(officeRegistryPath),
                        OfficeInstallationData = GetOfficeData()
                    };
                }
            }
            // When nothing is found the result still reports 2016 compatibility and not 2019.
            return new OfficeCompatibility()
            {
                Office2019Compatible = false,
                Office2016Compatible = true,
                CompatibilityWarningMessage = "Failed to retrieve Office Data"
            };
        }

        /// <summary>
        /// Checks whether Office updates are enabled
        /// </summary>
        /// <param name="registryPath">The registry path to check</param>
        /// <returns>true if the UpdatesEnabled value is "True"</returns>
        private static bool GetUpdatesEnabled(string registryPath)
        {
            string updatesEnabled = RegistryUtilities.GetRegistryKeyValue(registryPath, "UpdatesEnabled", false);
            if (!string.IsNullOrEmpty(updatesEnabled))
            {
                // Only the exact strings "True" and "False" are recognised, case-sensitively;
                // anything else counts as disabled.
                if (updatesEnabled.Equals("False"))
                {
                    return false;
                }
                else if (updatesEnabled.Equals("True"))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the shared computer licensing value from the Office registry
        /// </summary>
        /// <param name="registryPath">The registry path to check</param>
        /// <returns>The SharedComputerLicensing value</returns>
        private static string GetLicensing(string registryPath)
        {
            string licensing = RegistryUtilities.GetRegistryKeyValue(registryPath, "SharedComputerLicensing", false);
            // Licensing may not exist on the ClickToRun Configuration, but instead at Licensing.
            if (string.IsNullOrEmpty(licensing))
            {
                // The fallback key is read only when the first lookup gives null or empty.
                licensing = RegistryUtilities.GetRegistryKeyValue("SOFTWARE\\Microsoft\\Office\\16.0\\Common\\Licensing", "SharedComputerLicensing", false);
            }
            return licensing;
        }

        /// <summary>
        /// Gets the device based licensing value from the Office registry
        /// </summary>
        /// <param name="registryPath">The registry path to check</param>
        /// <returns>The DeviceBasedLicensing value, or "0" when not set</returns>
        private static string GetDSBLicensing(string registryPath)
        {
            string licensing = RegistryUtilities.GetRegistryKeyValue(registryPath, "O365ProPlusRetail.DeviceBasedLicensing", false);
            // A missing value is normalised to "0" so the field is never empty.
            return String.IsNullOrEmpty(licensing) ? "0" : licensing;
        }

        /// <summary>
        /// Gets the value for OfficeMgmtCOM from the Office registry
        /// </summary>
        /// <param name="registryPath">The registry path to check</param>
        /// <returns>string value pulled from Office registry</returns>
        private static string GetOfficeMgmt(string registryPath)
        {
            string mgmtCOM = RegistryUtilities.GetRegistryKeyValue(registryPath, "OfficeMgmtCOM", false);
            // OfficeMgmt may not exist on the ClickToRun Configuration, but instead at OfficeUpdate.
            if (string.IsNullOrEmpty(mgmtCOM))
            {
                // Policy location is checked second, so the Click-to-Run value wins when both
                // exist.
                mgmtCOM = RegistryUtilities.GetRegistryKeyValue("SOFTWARE\\Policies\\Microsoft\\Office\\16.0\\Common\\OfficeUpdate", "OfficeMgmtCOM", false);
            }
            return mgmtCOM;
        }

        /// <summary>
        /// Check if Outlook is 32-bit or 64-bit
        /// </summary>
        /// <returns>"32-bit", "64-bit" or an empty string</returns>
        private static string Is64Bit()
        {
            // Despite the name, this returns a label string, not a boolean, and is based on
            // Outlook's registry entry.
            string bitness = RegistryUtilities.GetRegistryKeyValue("SOFTWARE\\Microsoft\\Office\\16.0\\Outlook", "Bitness", false);
            if (string.IsNullOrEmpty(bitness))
            {
                // Check the Wow6432 for bitness
                bitness = RegistryUtilities.GetRegistryKeyValue("SOFTWARE\\Wow6432Node\\Microsoft\\Office\\16.0\\Outlook", "Bitness", false);
            }
            // Unrecognised values such as other architectures also fall through to an empty
            // string.
            if (string.IsNullOrEmpty(bitness))
            {
                return string.Empty;
            }
            else if (bitness == "x86")
            {
                return "32-bit";
            }
            else if (bitness == "x64")
            {
                return "64-bit";
            }

            return string.Empty;
        }

        /// <summary>
        /// Each WMI property missing on a product becomes an empty string rather than null.
        /// </summary>
        private static List<OfficeData> GetOfficeData()
        {
            List<OfficeData> officeData = new List<OfficeData>();
            var products = fetchOfficeInfo();
            foreach (ManagementObject product in products)
            {
                officeData.Add(new OfficeData()
                {
                    ApplicationID = product["ApplicationID"] != null ? product["ApplicationID"].ToString() : "",
                    Description = product["Description"] != null ? product["Description"].ToString() : "",
                    ID = product["ID"] != null ? product["ID"].ToString() : "",
                    LicenseFamily = product["LicenseFamily"] != null ? product["LicenseFamily"].ToString() : "",
                    LicenseStatus = product["LicenseStatus"] != null ? product["LicenseStatus"].ToString() : "",
                    LicenseStatusReason = product["LicenseStatusReason"] != null ? product["LicenseStatusReason"].ToString() : "",
                    Name = product["Name"] != null ? product["Name"].ToString() : "",
                    ProductKeyChannel = product["ProductKeyChannel"] != null ? product["ProductKeyChannel"].ToString() : ""
                });
            }
            return officeData;
        }

        private static ManagementObjectCollection fetchOfficeInfo()
        {
            // The first query keeps only products with a partial product key installed; the second
            // drops that filter and is used when the first finds nothing.
            string query = @"SELECT ApplicationID, ID, ProductKeyChannel, LicenseFamily, Name, Description, LicenseStatus, LicenseStatusReason FROM SoftwareLicensingProduct WHERE ApplicationID ='0ff1ce15-a989-479d-af46-f275c6370663' AND PartialProductKey <> NULL";
            string query2 = @"SELECT ApplicationID, ID, ProductKeyChannel, LicenseFamily, Name, Description, LicenseStatus, LicenseStatusReason FROM SoftwareLicensingProduct WHERE ApplicationID ='0ff1ce15-a989-479d-af46-f275c6370663' ";

            ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);
            // Get() runs the WMI query each time it is called, so this check and the return below
            // query again.
            if (searcher.Get() == null || searcher.Get().Count == 0)
            {
                searcher = new ManagementObjectSearcher(query2);
            }
            return searcher.Get();
        }

        /// <summary>
        /// Gets the Office update channel from the registry
        /// </summary>
        /// <param name="registryPath">The registry path to check</param>
        /// <returns>Update Channel</returns>
        private static string GetUpdateChannel(string registryPath)
        {
            return RegistryUtilities.GetRegistryKeyValue(registryPath, "CDNBaseUrl", false);
        }

        /// <summary>
        /// Gets the Office product version last installed off the MACHINE
        /// If Office is running as a user instance, bridator version will not be reported.
        /// </summary>
        /// <returns>The LastProduct value from the Common\ProductVersion registry key.</returns>
        public static string GetMsiProductVersion()
        {
            return RegistryUtilities.GetRegistryKeyValue("SOFTWARE\\Microsoft\\Office\\16.0\\Common\\ProductVersion", "LastProduct", false);
        }

        /// <summary>
        /// Gets the version information of the installed Word executable
        /// </summary>
        /// <param name="registryPath">The registry path to check</param>
        /// <returns>The Word file version, or null if Word is not found</returns>
        private static FileVersionInfo GetWordVersion(string registryPath)
        {
            string filePath = RegistryUtilities.GetRegistryKeyValue(registryPath, "InstallationPath", false);
            if (!string.IsNullOrWhiteSpace(filePath))
            {
                // Word is expected under root\Office16 beneath the install path; other layouts
                // give null.
                filePath += "\\root\\Office16\\winword.exe";
                if (File.Exists(filePath))
                {
                    return FileVersionInfo.GetVersionInfo(filePath);
                }
            }

            return null;
        }
    }
}
