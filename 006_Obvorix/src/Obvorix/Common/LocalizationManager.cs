using Obvorix.Data;
using Obvorix.Data.Enums;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Obvorix.Common.Windows;
using Directory = System.IO.Directory;

namespace Obvorix.Common
{
    public class LocalizationManager
    {
        /// <summary>
        /// Contains all localized strings
        /// </summary>
        public static LocalizedStrings localStrings { get; private set; } = new LocalizedStrings();
        public List<Font> MyFonts { get; set; }

        public Languages LanguageCode { get; set; } = Languages.ENGLISH_UNITED_STATES;

        public PrivateFontCollection MyInternalFonts { get; set; }

        public const string HardCodedCriticalErrorMessage =
            "A critical error has occurred ({0}).  Please contact Obvorix Technical Support for assistance.";

        /// <summary>
        /// Public marker string; nothing in this file checks for it.
        /// </summary>
        public const string DoNotLocalizePrefix = "@dnt_loc";

        /// <summary>
        /// You can ignore a language returned through the GetLanguageList function by adding 
        /// it to this collection.
        /// </summary>
        public static List<Languages> IgnoreLanguages =
            new List<Languages>
            {
                Languages.MAORIMALAY_NZ,
                Languages.ZULU,
                Languages.CZECH,
                Languages.DANISH,
                Languages.EN_C_EN,
                Languages.FINNISH,
                Languages.POR_P_PT,
                Languages.ICELANDIC
            };

        #region Localization

        public LocalizationManager()
        {
        }

        private System.Security.SecureString _StringsPassword { get; set; }

        public LocalizationManager(string localizedFile, string languageCode, System.Security.SecureString StringsPassword)
        {
            SwitchLanguage(localizedFile, languageCode, StringsPassword);
        }

        /// <summary>
        /// A null password keeps the one stored by an earlier call.
        /// </summary>
        public LocalizedStrings SwitchLanguage(string localizedFile, string languageCode, System.Security.SecureString StringsPassword = null)
        {
            if (StringsPassword != null)
            {
                _StringsPassword = StringsPassword;
            }

            // If the valid file is null, do not alter machine state
            // No changes will happen
            if (LoadLocalizedStringFile(localizedFile) != null)
            {
                // Attempt to parse the language code we were given
                if (Enum.TryParse(languageCode, out Languages parsedLang))
                {
                    // If it was successful, then we have the current language chosen
                    this.LanguageCode = parsedLang;
                }
            }

            // May return NULL if localizedFile is NULL and there was
            // no overlapping prior version
            return localStrings;
        }

        /// <summary>
        /// Any name or number Enum.TryParse accepts counts as supported, even one outside the
        /// defined values.
        /// </summary>
        public static bool IsSupportedLanguage(string languageCode)
        {
            return Enum.TryParse(languageCode, out Languages parsedLang);
        }
 
        protected LocalizedStrings LoadLocalizedStringFile(string fileName)
        {

            // Requires a password from this or an earlier call; with none stored, the null field
            // makes this line throw.
            var MS = IonicZipUtilities.ReadFileFromZip(fileName, null, _StringsPassword.ConvertToUnsecureString());
            if (MS != null)
            { 
                var jsonStr = MS.ConvertMemoryStreamToJSON();
                // Empty or unreadable content leaves the earlier strings in place, so the prior
                // language keeps being returned.
                if (!string.IsNullOrEmpty(jsonStr))
                {
                    localStrings = LocalizedStrings.CreateLocalizedStrings(jsonStr);
                }
            }

            // May return NULL if encrypted filename does not exist
            // and it was passed in as NULL
            return localStrings;
        }

        /// <summary>
        /// Return a nice display-friendly text version of the language enum passed in.
        /// </summary>
        /// <param name="language">The language enumeration for which you want the text</param>
        /// <returns>Returns the text version of the language</returns>
        public static string GetLanguageTextFromLanguageCode(Languages language)
        {
            // Every enum value not listed here, and any undefined value, is shown as "Unknown".
            switch (language)
            {
                case Languages.AMHARIC: return "Amharic";
                case Languages.ARABIC: return "Arabic";
                case Languages.AZERBAIJANI: return "Azerbaijani";
                case Languages.BAHASA_INDONESIA: return "Bahasa Indonesia";
                case Languages.BAHASA_MALAYSIA: return "Bahasa Malaysia";
                case Languages.BULGARIAN: return "Bulgarian";
                case Languages.CHINESE_SIMPLIFIED: return "Chinese Simplified";
                case Languages.CHINESE_TRADITIONAL: return "Chinese Traditional";
                case Languages.CZECH: return "Czech";
                case Languages.DANISH: return "Danish";
                case Languages.DUTCH: return "Dutch";
                case Languages.EN_C_EN: return "English (Canada)";
                case Languages.ENGLISH_UNITED_STATES: return "English";
                case Languages.FILIPINO: return "Filipino";
                case Languages.FINNISH: return "Finnish";
                case Languages.FRENCH: return "French";
                case Languages.GERMAN: return "German";
                case Languages.GREEK: return "Greek";
                case Languages.HEBREW: return "Hebrew";
                case Languages.HINDI: return "Hindi";
                case Languages.HUNGARIAN: return "Hungarian";
                case Languages.ITALIAN: return "Italian";
                case Languages.JAPANESE: return "Japanese";
                case Languages.KOREAN: return "Korean";
                case Languages.NORWEGIAN: return "Norwegian";
                case Languages.POLISH: return "Polish";
                case Languages.POR_BRASIL: return "Portuguese (Brazil)";
                case Languages.POR_P_PT: return "Portuguese (National)";
                case Languages.ROMANIAN: return "Romanian";
                case Languages.RUSSIAN: return "Russian";
                case Languages.SPANISH_OTHER: return "Spanish (Latin America)";
                case Languages.SPANISH_MEXICO: return "Spanish (Neutral)";
                case Languages.SWAHILI: return "Swahili";
                case Languages.SWEDISH: return "Swedish";
                case Languages.THAI: return "Thai";
                case Languages.TURKISH: return "Turkish";
                case Languages.UKRAINIAN: return "Ukrainian";
                case Languages.URDU: return "Urdu";
                case Languages.VIETNAMESE: return "Vietnamese";
                case Languages.ICELANDIC: return "Icelandic";
                case Languages.ZULU: return "Zulu";
                default: return "Unknown";
            }
        }

        public static Languages GetCurrentCultureLanguageCode()
        {
            // The culture name is lowercased, so "en-US" matches "en-us"; an invariant culture
            // gives "" and falls to English.
            string fullCultureName = CultureInfo.CurrentCulture.Name.ToLower();
            switch (fullCultureName)
            {
                case "am":
                case "am-et":
                    return Languages.AMHARIC;

                case "ar":
                case "ar-bh":
                case "ar-qa":
                case "ar-sa":
                case "ar-tn":
                case "ar-ma":
                case "ar-dz":
                case "ar-ly":
                case "ar-eg":
                case "ar-iq":
                case "ar-om":
                case "ar-ye":
                case "ar-sy":
                case "ar-jo":
                case "ar-lb":
                case "ar-kw":
                case "ar-ae":
                    return Languages.ARABIC;

                case "az":
                case "az-cyrl":
                case "az-latn":
                    return Languages.AZERBAIJANI;

                // Only the full tag is matched for some languages, so a neutral "bg", "he", "id"
                // or "ms" falls back to English.
                case "bg-bg":
                    return Languages.BULGARIAN;

                //Special case to check for simplified chinese, must first check here
                case "zh":
                    return Languages.CHINESE_SIMPLIFIED;
                
                // Chinese full region names
                case "zh-chs":
                case "zh-hans":
                case "zh-cn":
                case "zh-sg":
                    return Languages.CHINESE_SIMPLIFIED;

                //Special cases to check for traditional chinese, must first check here
                case "zh-cht":
                case "zh-hant":
                    return Languages.CHINESE_TRADITIONAL;

                case "zh-tw":
                case "zh-mo":
                case "zh-hk":
                    return Languages.CHINESE_TRADITIONAL;

                case "cs":
                case "cs-cz":
                    return Languages.CZECH;

                case "da":
                case "da-dk":
                    return Languages.DANISH;

                case "de":
                case "de-de":
                case "de-at":
                case "de-lu":
                case "de-ch":
                case "de-li":
                    return Languages.GERMAN;

                case "el":
                case "el-gr":
                    return Languages.GREEK;

                case "enc":
                    return Languages.EN_C_EN;

                case "en":
                case "en-us":
                    return Languages.ENGLISH_UNITED_STATES;

                // Mexican Spanish maps to SPANISH_OTHER, not SPANISH_MEXICO, like the other
                // Spanish tags.
                case "es-mx":
                case "es-us":
                case "es-es":
                case "es":
                case "es-gt":
                case "es-pa":
                case "es-cr":
                case "es-do":
                case "es-ve":
                case "es-co":
                case "es-pe":
                case "es-ar":
                case "es-ec":
                case "es-cl":
                case "es-uy":
                case "es-py":
                case "es-bo":
                case "es-sv":
                case "es-hn":
                case "es-ni":
                case "es-pr":
                    return Languages.SPANISH_OTHER;

                case "fil":
                case "fil-ph":
                    return Languages.FILIPINO;

                case "fi":
                case "fi-fi":
                    return Languages.FINNISH;

                case "fr":
                case "fr-fr":
                case "fr-ca":
                case "fr-ch":
                case "fr-be":
                case "fr-lu":
                case "fr-mc":
                    return Languages.FRENCH;

                case "he-il":
                    return Languages.HEBREW;
                
                case "hi":
                case "hi-in":
                    return Languages.HINDI;

                case "hu":
                case "hu-hu":
                    return Languages.HUNGARIAN;

                case "id-id":
                    return Languages.BAHASA_INDONESIA;

                case "it":
                case "it-it":
                case "it-ch":
                    return Languages.ITALIAN;

                case "ja":
                case "ja-jp":
                    return Languages.JAPANESE;

                case "ko":
                case "ko-kr":
                    return Languages.KOREAN;

                case "ms-my":
                    return Languages.BAHASA_MALAYSIA;

                case "nl":
                case "nl-nl":
                case "nl-be":
                    return Languages.DUTCH;

                case "no":
                case "nb":
                case "nn":
                case "nb-no":
                case "nn-no":
                    return Languages.NORWEGIAN;

                case "pl":
                case "pl-pl":
                    return Languages.POLISH;

                // Neutral "pt" maps to Brazilian Portuguese; only "pt-pt" gives the national
                // variant.
                case "pt":
                case "pt-br":
                    return Languages.POR_BRASIL;

                case "pt-pt":
                    return Languages.POR_P_PT;

                case "ru":
                case "ru-ru":
                    return Languages.RUSSIAN;

                case "sv":
                case "sv-se":
                case "sv-fi":
                    return Languages.SWEDISH;

                case "sw":
                case "sw-ke":
                    return Languages.SWAHILI;

                case "th":
                case "th-th":
                    return Languages.THAI;

                case "tr":
                case "tr-tr":
                    return Languages.TURKISH;

                case "ur":
                case "ur-pk":
                    return Languages.URDU;

                case "vi":
                case "vi-vn":
                    return Languages.VIETNAMESE;

                case "zul":
                    return Languages.ZULU;
                // Any culture not listed, including other English regions such as en-gb, maps to
                // US English.
                default:
                    return Languages.ENGLISH_UNITED_STATES;
            }
        }

        /// <summary>
        /// The current language will be the first entry in the list, if it's supported, otherwise English will be first.
        /// The list is built dynamically and will always represent a list based on the currently installed application version
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, object> GetLanguageList()
        {
            var langList = new Dictionary<string, object>();
            var appName = Assembly.GetEntryAssembly().GetName().Name;
            var filePath = "";
            // An entry assembly whose name contains "Installer" reads languages beside bridator own
            // folder, not the installed console.
            if (appName.Contains("Installer"))
            {
                filePath = ReflectionUtilities.GetCurrentExecutingDirectory();
            }
            else
            {
                filePath = RegistryUtilities.ConsoleUninstallLocation;
            }
            // Get from local data directory
            filePath = Path.Combine(filePath, "Data");
            var startFilePattern = "TELBEZOStrings_";
            // Retrieves ALL resource languages
            var languageList = Directory.GetFiles(filePath, $"{startFilePattern}*.enc");

            foreach (var lang in languageList)
            {
                // Use a string manipulation to get the 3-character language code from the filename
                var index = lang.IndexOf(startFilePattern, StringComparison.Ordinal);

                if (index >= 0)
                {
                    // Takes the three characters after the prefix, e.g. "TELBEZOStrings_FRA.enc" gives
                    // "FRA"; a shorter name makes Substring throw.
                    var tmpCode = lang.Substring(index + startFilePattern.Length, 3);
                    var desc = String.Empty;

                    // Attempt to parse the language code into a valid language enumeration
                    if (Enum.TryParse(tmpCode, out Languages parsedLang))
                    {
                        // If it worked, then get the text version of that language enum
                        desc = GetLanguageTextFromLanguageCode(parsedLang);

                        // Ignore any languages the user asks us to ignore
                        if (IgnoreLanguages.Contains(parsedLang))
                        {
                            continue;
                        }
                    }

                    // The display text is the key, so two files that map to the same language keep
                    // only the first.
                    if (desc.Length > 0 && !langList.ContainsKey(desc))
                    {
                        langList.Add(desc, tmpCode);
                    }
                }
            }
            // Keys are display names and values the three-letter codes; order follows the file
            // listing.
            return langList;
        }

        // Get Language encoding for advertisement inspection
        public static Encoding GetCurrentEncoding()
        {
            // Uses the current culture's ANSI code page, e.g. 1252 for en-US.
            return Encoding.GetEncoding(CultureInfo.CurrentCulture.TextInfo.ANSICodePage);
        }

        public static bool IsLanguageSupported(string consoleLang)
        {
            var windowsLang = GetCurrentCultureLanguageCode().ToString();
            // Matches the enum name from the current culture against the console code, e.g. "FRA"
            // against "FRA".
            return windowsLang == consoleLang || IsHybridLanguage(consoleLang, windowsLang);
        }

        // hybrid languages are languages where we have 2 languages for 1 culture
        // i.e. ar and fr for ARA culture
        // if no exact match, we will check these lists.
        private static bool IsHybridLanguage(string consoleLang, string windowsLang)
        {
            // ARA is also accepted on English or French systems, and IND on English systems.
            switch (consoleLang)
            {
                case "ARA":
                    return string.Equals(windowsLang, "ENU",
                               StringComparison.InvariantCultureIgnoreCase) ||
                           string.Equals(windowsLang, "FRA",
                               StringComparison.InvariantCultureIgnoreCase);
                case "IND":
                    return string.Equals(windowsLang, "ENU",
                        StringComparison.InvariantCultureIgnoreCase);
            }
            return false;      
        }

        public static CultureInfo GetCultureInfo(string threeLetterCulture)
        {
            // BUGFIX: .net 4.0 three letter iso language name (ms) is Malay while MSL is used to represent Bahasa Malaysia
            // The following ISO three-letter code is not available and not supported
            // https://msdn.microsoft.com/library/hh456392.aspx
            if (threeLetterCulture.Equals("MSL", StringComparison.InvariantCultureIgnoreCase))
            {
                return new CultureInfo("ms-MY");
            }

            // Windows three-letter names are tried first, then ISO ones; tags of 3 to 5 characters
            // pick a specific culture like "fr-FR".
            var ci = CultureInfo.GetCultures(CultureTypes.AllCultures).FirstOrDefault(
                l => String.Equals(l.ThreeLetterWindowsLanguageName, threeLetterCulture, StringComparison.InvariantCultureIgnoreCase)
                     && l.IetfLanguageTag.Length > 2 && l.IetfLanguageTag.Length < 6)
                     ?? CultureInfo.GetCultures(CultureTypes.AllCultures).FirstOrDefault(
                         l => String.Equals(l.ThreeLetterISOLanguageName, threeLetterCulture, StringComparison.InvariantCultureIgnoreCase)
                              && l.IetfLanguageTag.Length > 2 && l.IetfLanguageTag.Length < 6);
            if (ci == null)
            {
                // No culture matched, so US English is used rather than returning null.
                ci = new CultureInfo("en-us");
            }
            return ci;
        }

        public virtual bool IsFontCreated(string fontName)
        {
            if (MyFonts != null)
            {
                // Managed fonts match by name ignoring case, but private families below must match
                // exactly.
                if (MyFonts.Any(curFont => curFont.Name.EqualsIgnoreCase(fontName)))
                {
                    return true;
                }
            }
            if (MyInternalFonts?.Families?.FirstOrDefault(o => o.Name == fontName) != null)
            {
                return true;
            }
            return false;
        }

        public virtual string GetDefaultFontName()
        {
            string defaultFont = WindowsControlUtilities.GetLocalizationFriendFontFamily().Name;
            string override_f = GetFontNameOverride(defaultFont);
            // An empty override keeps the default family; the base override is never empty, so it
            // always wins here.
            if (!string.IsNullOrEmpty(override_f))
            {
                return override_f;
            }
            return defaultFont;
        }

        public void AddMemoryFont(IntPtr memory, int length)
        {
            if (MyInternalFonts == null)
            {
                // Created on first use so fonts added from memory accumulate in one collection.
                MyInternalFonts = new PrivateFontCollection();
            }
            // The memory must stay valid for as long as the collection uses the font.
            MyInternalFonts.AddMemoryFont(memory, length);
        }

        /// <summary>
        /// Mainly used on the PartnerPortal, which needs to use a custom font/size for Chinese and Japanese
        /// in order to fit on the page properly.
        /// </summary>
        /// <param name="requestedName"></param>
        /// <returns></returns>
        protected virtual string GetFontNameOverride(string requestedName)
        {
            // Always returns this name whatever is requested; subclasses may return another or
            // empty to keep the default.
            return "Segoe UI Semilight";
        }

        ~LocalizationManager()
        {
            // Only the managed fonts are disposed here; the private font collection is left alone.
            if (MyFonts != null)
            {
                MyFonts.ForEach(x => x.Dispose());
                MyFonts.Clear();
                MyFonts = null;
            }
        }

        #endregion
    }
}
