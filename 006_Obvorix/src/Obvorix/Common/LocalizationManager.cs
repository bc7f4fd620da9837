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

        public Languages LanguageCode { get; set; } = Languages.ENU;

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
                Languages.MRI,
                Languages.ZUL,
                Languages.CSY,
                Languages.DAN,
                Languages.ENC,
                Languages.FIN,
                Languages.PTG,
                Languages.ISL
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
                case Languages.AMH: return "Amharic";
                case Languages.ARA: return "Arabic";
                case Languages.AZE: return "Azerbaijani";
                case Languages.IND: return "Bahasa Indonesia";
                case Languages.MSL: return "Bahasa Malaysia";
                case Languages.BGR: return "Bulgarian";
                case Languages.CHS: return "Chinese Simplified";
                case Languages.CHT: return "Chinese Traditional";
                case Languages.CSY: return "Czech";
                case Languages.DAN: return "Danish";
                case Languages.NLD: return "Dutch";
                case Languages.ENC: return "English (Canada)";
                case Languages.ENU: return "English";
                case Languages.FPO: return "Filipino";
                case Languages.FIN: return "Finnish";
                case Languages.FRA: return "French";
                case Languages.DEU: return "German";
                case Languages.ELL: return "Greek";
                case Languages.HEB: return "Hebrew";
                case Languages.HIN: return "Hindi";
                case Languages.HUN: return "Hungarian";
                case Languages.ITA: return "Italian";
                case Languages.JPN: return "Japanese";
                case Languages.KOR: return "Korean";
                case Languages.NOR: return "Norwegian";
                case Languages.PLK: return "Polish";
                case Languages.PTB: return "Portuguese (Brazil)";
                case Languages.PTG: return "Portuguese (National)";
                case Languages.ROM: return "Romanian";
                case Languages.RUS: return "Russian";
                case Languages.ESM: return "Spanish (Latin America)";
                case Languages.ESX: return "Spanish (Neutral)";
                case Languages.SWK: return "Swahili";
                case Languages.SVE: return "Swedish";
                case Languages.THA: return "Thai";
                case Languages.TRK: return "Turkish";
                case Languages.UKR: return "Ukrainian";
                case Languages.URD: return "Urdu";
                case Languages.VIE: return "Vietnamese";
                case Languages.ISL: return "Icelandic";
                case Languages.ZUL: return "Zulu";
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
                    return Languages.AMH;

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
                    return Languages.ARA;

                case "az":
                case "az-cyrl":
                case "az-latn":
                    return Languages.AZE;

                // Only the full tag is matched for some languages, so a neutral "bg", "he", "id"
                // or "ms" falls back to English.
                case "bg-bg":
                    return Languages.BGR;

                //Special case to check for simplified chinese, must first check here
                case "zh":
                    return Languages.CHS;
                
                // Chinese full region names
                case "zh-chs":
                case "zh-hans":
                case "zh-cn":
                case "zh-sg":
                    return Languages.CHS;

                //Special cases to check for traditional chinese, must first check here
                case "zh-cht":
                case "zh-hant":
                    return Languages.CHT;

                case "zh-tw":
                case "zh-mo":
                case "zh-hk":
                    return Languages.CHT;

                case "cs":
                case "cs-cz":
                    return Languages.CSY;

                case "da":
                case "da-dk":
                    return Languages.DAN;

                case "de":
                case "de-de":
                case "de-at":
                case "de-lu":
                case "de-ch":
                case "de-li":
                    return Languages.DEU;

                case "el":
                case "el-gr":
                    return Languages.ELL;

                case "enc":
                    return Languages.ENC;

                case "en":
                case "en-us":
                    return Languages.ENU;

                // Mexican Spanish maps to ESM (Latin America), not ESX, like the other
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
                    return Languages.ESM;

                case "fil":
                case "fil-ph":
                    return Languages.FPO;

                case "fi":
                case "fi-fi":
                    return Languages.FIN;

                case "fr":
                case "fr-fr":
                case "fr-ca":
                case "fr-ch":
                case "fr-be":
                case "fr-lu":
                case "fr-mc":
                    return Languages.FRA;

                case "he-il":
                    return Languages.HEB;
                
                case "hi":
                case "hi-in":
                    return Languages.HIN;

                case "hu":
                case "hu-hu":
                    return Languages.HUN;

                case "id-id":
                    return Languages.IND;

                case "it":
                case "it-it":
                case "it-ch":
                    return Languages.ITA;

                case "ja":
                case "ja-jp":
                    return Languages.JPN;

                case "ko":
                case "ko-kr":
                    return Languages.KOR;

                case "ms-my":
                    return Languages.MSL;

                case "nl":
                case "nl-nl":
                case "nl-be":
                    return Languages.NLD;

                case "no":
                case "nb":
                case "nn":
                case "nb-no":
                case "nn-no":
                    return Languages.NOR;

                case "pl":
                case "pl-pl":
                    return Languages.PLK;

                // Neutral "pt" maps to Brazilian Portuguese; only "pt-pt" gives the national
                // variant.
                case "pt":
                case "pt-br":
                    return Languages.PTB;

                case "pt-pt":
                    return Languages.PTG;

                case "ru":
                case "ru-ru":
                    return Languages.RUS;

                case "sv":
                case "sv-se":
                case "sv-fi":
                    return Languages.SVE;

                case "sw":
                case "sw-ke":
                    return Languages.SWK;

                case "th":
                case "th-th":
                    return Languages.THA;

                case "tr":
                case "tr-tr":
                    return Languages.TRK;

                case "ur":
                case "ur-pk":
                    return Languages.URD;

                case "vi":
                case "vi-vn":
                    return Languages.VIE;

                case "zul":
                    return Languages.ZUL;
                // Any culture not listed, including other English regions such as en-gb, maps to
                // US English.
                default:
                    return Languages.ENU;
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

        /// <summary>
        /// A font of the family (the default one when none is named) at the size (the default pixel
        /// size when 0), kept in MyFonts and handed out again for the same request.
        /// </summary>
        public virtual Font GetFont(string fontName, FontStyle style, float size)
        {
            fontName = string.IsNullOrEmpty(fontName) ? GetDefaultFontName() : fontName;
            var unit = size == 0 ? GraphicsUnit.Pixel : GraphicsUnit.Point;
            size = size == 0 ? WindowsControlUtilities.GetLocalizationFriendlyFontSize() : size;
            MyFonts = MyFonts ?? new List<Font>();
            var font = MyFonts.FirstOrDefault(f => f.OriginalFontName == fontName && f.Style == style && f.Size == size && f.Unit == unit);
            if (font == null)
            {
                font = new Font(fontName, size, style, unit);
                MyFonts.Add(font);
            }
            return font;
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
