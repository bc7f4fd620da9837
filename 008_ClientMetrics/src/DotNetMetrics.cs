using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace ClientMetrics
{
    internal class DotNetMetrics
    {
        public List<string> GetDotNetVersions()
        {
            // Sorting is ordinal-by-culture on the display strings, so "v4" entries land after
            // "v3.5" but this is text order, not numeric.
            List<string> dotNetVers = GetDotNetVersion1Through4();
            dotNetVers.Sort();

            string latestDotNet = Get45AndGreaterVersions();
            if (!string.IsNullOrEmpty(latestDotNet))
            {
                dotNetVers.Add(latestDotNet);
            }

            return dotNetVers;
        }

        /// <summary>
        /// Reads the versioned subkeys of the .NET Framework setup key. Since .NET framework version 4.5 all version
        /// installations come with a "Release" version in the subkey, which is read separately
        /// </summary>
        private List<string> GetDotNetVersion1Through4()
        {
            List<string> dotNetVers = new List<string>();

            // Opens the registry key for the .NET Framework entry.
            using (RegistryKey registry = RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, "")
                .OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\"))
            {
                // Only subkeys starting with "v" are version keys; others under NDP are skipped.
                foreach (string versionKeyName in registry.GetSubKeyNames())
                {
                    string curBaseVer = "";
                    if (versionKeyName.StartsWith("v"))
                    {
                        RegistryKey versionKey = registry.OpenSubKey(versionKeyName);
                        string version = (string) versionKey.GetValue("Version", "");
                        string sp = versionKey.GetValue("SP", "").ToString();
                        string dotNetInstalled = versionKey.GetValue("Install", "").ToString();

                        // A missing Install value gives "name version"; Install = 1 with a service
                        // pack adds " SP" and the number; Install = 1 without SP leaves curBaseVer
                        // empty.
                        if (dotNetInstalled == "")
                        {
                            curBaseVer = versionKeyName + " " + version;
                        }
                        else if (sp != "" && dotNetInstalled == "1")
                        {
                            curBaseVer =  versionKeyName + " " + version + " SP" + sp;
                        }

                        // A key with bridator own Version is a single entry; a key without one, such as
                        // v4, holds bridator versions in child keys like Client and Full.
                        if (version != "")
                        {
                            dotNetVers.Add(curBaseVer);
                        }
                        else
                        {
                            // Each child entry is prefixed again with curBaseVer, which may be
                            // empty, giving a leading space.
                            GetDotNetVersionSubKeyInfo(versionKey, versionKeyName, curBaseVer, sp).ForEach(x => { dotNetVers.Add(curBaseVer + " " + x);});
                        }
                    }
                }
            }

            return dotNetVers;
        }

        /// <summary>
        /// If registry subkey of .Net framework is returned there may be minor, sub version information within. This function
        /// checks for that information and returns a list of versions
        /// </summary>
        private List<string> GetDotNetVersionSubKeyInfo(RegistryKey versionKey, string versionKeyName, string BaseDotNetVer, string sp)
        {
            List<string> versions = new List<string>();

            foreach (string subKeyName in versionKey.GetSubKeyNames())
            {
                RegistryKey subKey = versionKey.OpenSubKey(subKeyName);
                string subVers = (string) subKey.GetValue("Version", "");

                if (subVers != "")
                {
                    // A child with bridator own Version takes bridator own SP, otherwise the parent key's SP
                    // carries over.
                    sp = subKey.GetValue("SP", "").ToString();
                }
                string subInstall = subKey.GetValue("Install", "").ToString();

                // With no Install value the parent key name is used instead of the child name,
                // unlike the two branches below.
                if (subInstall == "")
                {
                    versions.Add(versionKeyName + " " + subVers);
                }
                else if (sp != "" && subInstall == "1")
                {
                    versions.Add(subKeyName + " " + subVers + " SP " + sp);
                }
                else if (subInstall == "1")
                {
                    versions.Add(subKeyName + " " + subVers);
                }
            }

            return versions;
        }

        /// <summary>
        /// This function comes from: https://msdn.microsoft.com/en-us/library/hh925568.aspx
        /// </summary>
        private string Get45AndGreaterVersions()
        {
            // Reads through the 32-bit registry view, unlike the version 1 to 4 lookup, which
            // opens the default view.
            using (RegistryKey ndpKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\"))
            {
                // A missing Release value converts to 0, which falls through every check below and
                // yields an empty string.
                int releaseKey = Convert.ToInt32(ndpKey.GetValue("Release"));


                return CheckFor45DotVersion(releaseKey);
            }
        }

        /// <summary>
        /// Checking the version using >= will enable forward compatibility,
        /// however you should always compile your code on newer versions of
        /// the framework to ensure your app works the same. Can also get the release numbers at: https://msdn.microsoft.com/en-us/library/hh925568(v=vs.110).aspx
        /// </summary>
        private string CheckFor45DotVersion(int releaseKey)
        {
            // Checks must stay in descending order, since each uses >= and the first match wins;
            // for example 394802 skips 394806 and returns the Anniversary Update text.
            if (releaseKey >= 394806)
            {
                return "4.6.2 or later installed on Windows. (NOT Windows 10 Anniversary Update)";
            }

            if (releaseKey >= 394802)
            {
                return "4.6.2 installed on Windows 10 Anniversary Update";
            }

            if (releaseKey >= 394271)
            {
                return "4.6.1 installed on Windows. (NOT Windows 10)";
            }

            if (releaseKey >= 394254)
            {
                return "4.6.1 installed on Windows 10";
            }

            if (releaseKey >= 393297)
            {
                return "4.6 installed on Windows. (NOT Windows 10)";
            }

            if (releaseKey >= 393295)
            {
                return "4.6 installed with Windows 10";
            }

            if (releaseKey >= 379893)
            {
                return "4.5.2 or later";
            }

            if (releaseKey >= 378758)
            {
                return "4.5.1 installed on Windows 8, Windows 7 SP1, or Windows Vista SP2";
            }

            if (releaseKey >= 378675)
            {
                return "4.5.1 installed with Windows 8.1";
            }

            if (releaseKey >= 378389)
            {
                return "4.5";
            }

            return "";
        }
    }
}
