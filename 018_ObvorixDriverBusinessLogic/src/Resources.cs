/*
 * Supplies localized UI strings from JSON dictionaries in the LanguageResources folder under the
 * root directory. The map is built once, on the first property read. English from en-US.json, or
 * embedded English text when that file is missing, forms the base, and the current UI culture's
 * file overwrites matching keys. Each property indexes the map by a fixed key, so a key absent
 * from every loaded source throws KeyNotFoundException.
 */
using Obvorix.Driver.Common;
using Obvorix.Driver.BusinessLogic.Properties;
using log4net;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Obvorix.Driver.BusinessLogic
{
    /// <summary>
    /// Parses a resource file based on a JSON literal dictionary to get easy localization without a bunch of overhead. 
    /// </summary>
    public class Resources
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(Resources));
        /// <summary>
        /// This is null until the first property read. It stays null if loading the English base
        /// throws, so the next read tries again.
        /// </summary>
        private static Dictionary<string, string> _resourceMap;
        private const string defaultExt = ".json";

        private static string ResourceDirectory => Path.Combine(Utilities.RootDir, "LanguageResources");
        private static Dictionary<string, string> ResourceMap
        {
            get
            {
                if (_resourceMap == null)
                {
                    // set the language resource based on the current environment.
                    // JP-JP for Japan, everything else is English. 
                    var name = CultureInfo.CurrentUICulture.Name;
                    // For a culture named ja-JP this gives ja-JP.json; the invariant culture,
                    // whose name is empty, gives en-US.json.
                    var resourceFileName = string.IsNullOrEmpty(name) ? "en-US" + defaultExt : name + defaultExt;
                    resourceFileName = Path.Combine(ResourceDirectory, resourceFileName);

                    if (!File.Exists(resourceFileName))
                    {
                        // This fallback runs when the culture's own file is missing: a name
                        // starting with j in either case picks jp-JP.json, and every other name
                        // picks en-US.json. For fr-FR with no fr-FR.json the result is en-US.json,
                        // which equals the default path, so no overlay happens.
                        resourceFileName = Path.Combine(ResourceDirectory, name.StartsWith("j", System.StringComparison.InvariantCultureIgnoreCase) ? "jp-JP.json" : "en-US.json");
                    }

                    try
                    {
                        var defaultFile = Path.Combine(ResourceDirectory, "en-US.json");
                        // English is loaded first so that keys missing from the culture file still
                        // resolve to English text.
                        _resourceMap = ReadJsonFile(defaultFile);

                        if (string.Compare(resourceFileName, defaultFile) != 0)
                        {
                            var resourceDict = ReadJsonFile(resourceFileName);

                            if(resourceDict != null)
                            {
                                foreach (var kvp in resourceDict)
                                {
                                    // Culture values replace English ones key by key, and keys
                                    // found only in the culture file are added.
                                    _resourceMap[kvp.Key] = kvp.Value;
                                }
                            }

                        }

                        
                    }
                    catch (System.Exception ex)
                    {
                        // Errors are logged and swallowed. The map keeps whatever was loaded
                        // before the failure, which may be only the English base.
                        Log.Info($"Unable to parse res file {resourceFileName} due to exception {ex.Message} :\r\n{ex}");
                    }

                    
                }
                return _resourceMap;
            }
        }

        /// <summary>
        /// Reads a language resource file from the file system, falling back to the
        /// embedded English localizations when the file is not found.
        /// </summary>
        /// <param name="fileName">The language resource file name</param>
        /// <returns>The parsed language resource, or null when there is no content</returns>
        private static Dictionary<string, string> ReadJsonFile(string fileName)
        {
            string localizationsJson = "";
            if (!File.Exists(fileName))
            {
                // A missing file yields the embedded English text, so a missing jp-JP.json lays
                // English over English instead of failing.
                localizationsJson = Properties.Resources.EnglishLocalizations;
            }
            else
            {
                localizationsJson = System.IO.File.ReadAllText(fileName);
            }

            if (string.IsNullOrEmpty(localizationsJson))
            {
                // Empty content returns null. The caller skips the overlay for a null result, but
                // a null English base leaves the map null.
                return null;
            }

            // Malformed JSON throws here, and the exception lands in the catch block of
            // ResourceMap.
            return JsonConvert.DeserializeObject<Dictionary<string, string>>(localizationsJson);
        }


        /// <summary>
        /// Every read goes through ResourceMap, so the first read triggers loading and later reads
        /// use the cached map. The culture is the UI culture of the thread that made that first
        /// read.
        /// </summary>
        public static string ErrorMessageLine1 => ResourceMap["ErrorMessageLine1"];
        public static string ErrorMessageLine2 => ResourceMap["ErrorMessageLine2"];
        public static string ErrorMessageTitle => ResourceMap["ErrorMessageTitle"];

        public static string LegendMarkForReview => ResourceMap["LegendMarkForReview"];
        public static string LegendNotAnswered => ResourceMap["LegendNotAnswered"];
        public static string LegendAnswered => ResourceMap["LegendAnswered"];
        public static string LegendIncomplete => ResourceMap["LegendIncomplete"];
        public static string LegendMarkForComment => ResourceMap["LegendMarkForComment"];

        public static string MarkForReview => ResourceMap["MarkForReview"];
        public static string MenuButton => ResourceMap["MenuButton"];
        public static string NextButton => ResourceMap["NextButton"];
        public static string OkLabel => ResourceMap["OkLabel"];
        public static string PreviousButton => ResourceMap["PreviousButton"];
        public static string Question => ResourceMap["Question"];

        public static string ReviewExitButton => ResourceMap["ReviewExitButton"];
        public static string ReviewCommentButton => ResourceMap["ReviewCommentButton"];
        public static string ReviewLink => ResourceMap["ReviewLink"];
        /// <summary>
        /// This reads the "Question" key, so it returns the same text as Question.
        /// </summary>
        public static string ReviewNumber => ResourceMap["Question"];
        public static string ReviewPage => ResourceMap["ReviewPage"];
        public static string ReviewReturnQuestionLabel => ResourceMap["ReviewReturnQuestionLabel"];
        public static string ReviewStatus => ResourceMap["ReviewStatus"];

        public static string TimerExpiredMessage => ResourceMap["TimerExpiredMessage"];
        public static string TimerExpiredTitle => ResourceMap["TimerExpiredTitle"];

        public static string ItemCommentTitle => ResourceMap["ItemCommentTitle"];
        public static string ItemCommentMessage => ResourceMap["ItemCommentMessage"];
        public static string CommentLater => ResourceMap["CommentLater"];

        public static string ItemRatingMessage => ResourceMap["ItemRatingMessage"];
        public static string Rating1Label => ResourceMap["Rating1Label"];
        public static string Rating2Label => ResourceMap["Rating2Label"];
        public static string Rating3Label => ResourceMap["Rating3Label"];
        public static string Rating4Label => ResourceMap["Rating4Label"];
        public static string Rating5Label => ResourceMap["Rating5Label"];
        public static string Rating6Label => ResourceMap["Rating6Label"];
        public static string Rating7Label => ResourceMap["Rating7Label"];
        public static string RatingQuestion => ResourceMap["RatingQuestion"];

        // ADA
        public static string NavigationADAQuestionID => ResourceMap["NavigationADAQuestionID"];
        public static string NavigationADATimer => ResourceMap["NavigationADATimer"];
        
    }
}
