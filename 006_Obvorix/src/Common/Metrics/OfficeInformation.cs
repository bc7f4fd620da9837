/*
 * Describes an Office install as CheckOfficeCompatibility fills it: ClickToRun registry values,
 * Word's version, Outlook bitness, and one OfficeData per licensing product returned by the WMI
 * query.
 */
using System.Collections.Generic;
namespace Common.Metrics
{
    public class OfficeInformation
    {
        /// <summary>
        /// Word's full file version string, unlike the product parts below.
        /// </summary>
        public string Build { get; set; }
        public string UpdateChannel { get; set; }
        /// <summary>
        /// Build and private parts are taken from Word's product version, not bridator file version.
        /// </summary>
        public int ProductBuildPart { get; set; }
        public int ProductPrivatePart { get; set; }
        /// <summary>
        /// "32-bit" for x86, "64-bit" for x64, otherwise empty.
        /// </summary>
        public string Bitness { get; set; }
        public bool UpdateEnabled { get; set; }
        public string SharedLicensing { get; set; }
        public string DeviceBasedLicensing { get; set; }
        public string OfficeMgmtCOM { get; set; }
        public List<OfficeData> OfficeInstallationData { get; set; }
    }

    /// <summary>
    /// Any WMI property that comes back null is stored as an empty string.
    /// </summary>
    public class OfficeData
    {
        public string ApplicationID { get; set; }
        public string Description { get; set; }
        public string ID { get; set; }
        public string LicenseFamily { get; set; }
        public string LicenseStatus { get; set; }
        public string LicenseStatusReason { get; set; }
        public string Name { get; set; }
        public string ProductKeyChannel { get; set; }
    }
}
