/*
 * Detects installed Office versions for each product from the registry and tags each one with a
 * bitness. GetOfficeVersion first collects one entry per product and version whose InstallRoot key
 * yields a Path. It then sets Bitness on each entry from the Outlook key of that version. Both
 * lookups try the native Office key first and the Wow6432Node key second.
 */
using log4net;
using System;
using System.Collections.Generic;
using Obvorix.Common;
using Obvorix.Common.Metrics;

namespace ClientMetrics
{
    internal class MosMetrics
    {
        /// <summary>
        /// Maps a registry version key to a display name. Only these nine keys are probed, so no
        /// other version number is ever reported.
        /// </summary>
        private Dictionary<string, string> OfficeVersions;
        private List<string> OfficeProducts;

        public MosMetrics()
        {
            OfficeVersions = new Dictionary<string, string>
            {
                {"7.0", "Office 97"},
                {"8.0", "Office 98"},
                {"9.0", "Office 2000"},
                {"10.0", "Office XP"},
                {"11.0", "Office 2003"},
                {"12.0", "Office 2007"},
                {"14.0", "Office 2010"},
                {"15.0", "Office 2013"},
                {"16.0", "Office 2016"}
            };

            OfficeProducts = new List<string>
            {
                "Excel",
                "Word",
                "Outlook",
                "PowerPoint",
                "Access"
            };
        }

        public List<ClientMetricsOffice> GetOfficeVersion()
        {
            List<ClientMetricsOffice> VersionNumbers = GetOfficeVersionNumber();

            foreach (var version in VersionNumbers)
            {
                // On a 32-bit OS, Bitness is set to 32 without reading the registry.
                if (!Environment.Is64BitOperatingSystem)
                {
                    version.Bitness = 32;
                }
                else
                {
                    var is64 = IsOffice64Bit(@"SOFTWARE\Microsoft\Office\", version.Version);
                    if (!is64.HasValue)
                    {
                        is64 = IsOffice64Bit(@"SOFTWARE\Wow6432Node\Microsoft\Office\", version.Version);
                    }

                    // A value of x64 gives 64 and x86 gives 32. A missing or other value under
                    // both prefixes gives 0. The Outlook key is read for every product, so Word
                    // 16.0 takes whatever bitness Outlook 16.0 records.
                    if (is64.HasValue && is64.Value)
                    {
                        version.Bitness = 64;
                    }
                    else if (is64.HasValue && !is64.Value)
                    {
                        version.Bitness = 32;
                    }
                    else
                    {
                        version.Bitness = 0;
                    }
                }
            }

            return VersionNumbers;
        }

        private List<ClientMetricsOffice> GetOfficeVersionNumber()
        {
            List<ClientMetricsOffice> OfficeVersion = new List<ClientMetricsOffice>();
            List<ClientMetricsOffice> tmpVersion = null;

            foreach (string product in OfficeProducts)
            {
                tmpVersion = GetOfficeVersionNumber(@"SOFTWARE\Microsoft\Office\", product);

                // The Wow6432Node fallback runs only when the native key found nothing for this
                // product and the OS is 64-bit. A product found natively is therefore never added
                // again from the 32-bit view.
                if (tmpVersion.Count == 0 && Environment.Is64BitOperatingSystem)
                {
                    tmpVersion = GetOfficeVersionNumber(@"SOFTWARE\Wow6432Node\Microsoft\Office\", product);
                }
                if (tmpVersion.Count > 0)
                {
                    OfficeVersion.AddRange(tmpVersion);
                }
            }
            return OfficeVersion;
        }

        private List<ClientMetricsOffice> GetOfficeVersionNumber(string RegistryPrefix, string officeProduct)
        {
            List<ClientMetricsOffice> VersionNumbers = new List<ClientMetricsOffice>();
            foreach (KeyValuePair<string, string> version in OfficeVersions)
            {
                // Builds a key such as SOFTWARE\Microsoft\Office\16.0\Excel\InstallRoot. A
                // non-null Path value counts as installed, so Excel with both 15.0 and 16.0 keys
                // yields two entries.
                string value = RegistryUtilities.GetRegistryKeyValue(RegistryPrefix + $"{version.Key}\\{officeProduct}\\InstallRoot", "Path", false);
                if (value != null)
                {
                    VersionNumbers.Add(new ClientMetricsOffice { Product = officeProduct, Version = version.Key, Name = version.Value });
                }
            }

            return VersionNumbers;
        }

        private bool? IsOffice64Bit(string RegistryPrefix, string OfficeVersionNo)
        {
            // Null means the value was missing or was neither x86 nor x64, which lets the caller
            // try the other prefix.
            bool? is64Value = null;
            string is64 = RegistryUtilities.GetRegistryKeyValue(RegistryPrefix + OfficeVersionNo + "\\Outlook", "Bitness", false);

            if (is64 == "x86")
            {
                is64Value = false;
            }
            else if (is64 == "x64")
            {
                is64Value = true;
            }

            return is64Value;
        }
    }
}
