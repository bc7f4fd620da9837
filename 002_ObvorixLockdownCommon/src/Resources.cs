using System.Reflection;
using System.Resources;

namespace Obvorix.Lockdown.Common
{
    /// <summary>
    /// Manages resources for the lockdown application.
    /// </summary>
    internal class Resources
    {
        // the resource instance
        private static ResourceManager _instance = null;

        // explicitly stop initialization.
        private Resources() { }

        /// <summary>
        /// Returns the original resource manager.
        /// </summary>
        public static ResourceManager GetResourceManager()
        {
            // The manager is created on first use. This is not synchronized. Keys ignore case, as
            // the status names SUCCESS and Success (one value) give keys that differ only by case.
            return _instance ?? (_instance = new ResourceManager("Obvorix.Lockdown.Common.CPExamResources", Assembly.GetExecutingAssembly()) { IgnoreCase = true });
        }

        /// <summary>
        /// Gets the ENU version resource.
        /// </summary>
        /// <param name="resourceName"></param>
        /// <returns></returns>
        public static string GetString(string resourceName)
        {
            // Requests with no language code fall back to the base, English resources.
            return GetString(resourceName, "ENU");
        }

        // full list of culture codes to verify the code name.
        private static readonly string[] _cultureCodes = { "AR-SA", "CS-CZ", "DA-DK", "DE-DE", "EL-GR", "ES-ES", "ES-MX", "FR-FR", "IT-IT", "JA-JP", "KO-KR",
                                                        "MS-MY", "NL-NL", "NN-NO", "PT-BR", "PT-PT", "RU-RU", "SV-SE", "TH-TH", "TR-TR", "ZH-CN", "ZH-TW"
                                                    };

        // full list for language codes the culture codes maps to in the same order.
        private static readonly string[] _languageCodes = { "ARA", "CSY", "DAN", "DEU", "ELL", "ESM", "ESM", "FRA", "ITA", "JPN", "KOR",
                                                        "MAY", "NLD", "NOR", "PTB", "PTG", "RUS", "SVE", "THA", "TRK", "CHS", "CHT"
                                                    };

        /// <summary>
        /// Gets the localized version resource based on culture name
        /// </summary>
        /// <param name="resourceName"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        public static string GetString(string resourceName, string code)
        {
            var localizedValue = "";

            // Null, empty or "ENU" in any letter case reads the base resource name with no suffix.
            if (string.IsNullOrEmpty(code) || code.ToUpper() == "ENU")
            {
                localizedValue = GetResourceManager().GetString(resourceName);
            }
            else
            {
                int cultureIndex = -1;
                string localizedCode = code.ToUpper();

                // The two code arrays are parallel and must stay the same length and order. ES-ES
                // and ES-MX both map to ESM.
                var length = _cultureCodes.Length;

                // A code without a hyphen is used directly as a language code, so "deu" becomes
                // "DEU". An unknown culture code becomes empty and falls back to English.
                if (localizedCode.Contains("-"))
                {
                    for (int i = 0; i < length; i++)
                    {
                        if (localizedCode.Equals(_cultureCodes[i]))
                        {
                            cultureIndex = i;
                            break;
                        }
                    }
                    localizedCode = cultureIndex == -1 ? "" : _languageCodes[cultureIndex];
                }

                if (!string.IsNullOrEmpty(localizedCode))
                {
                    // For example, "User.RequestFailed" with DE-DE becomes
                    // "User.RequestFailed.DEU".
                    string localizedResourceName = resourceName + "." + localizedCode;
                    localizedValue = GetResourceManager().GetString(localizedResourceName);
                }

                // if the localized value is empty then get default ENU
                if (string.IsNullOrEmpty(localizedValue))
                {
                    // A missing or empty localized entry falls back to the base English resource.
                    localizedValue = GetResourceManager().GetString(resourceName);
                }
            }
            return localizedValue;
        }
    }
}
