/*
 * Checks the shared library one fact at a time: the self-hosted server answering on its v1 route,
 * the language manager loading encrypted zipped string files and caching fonts, the exam track
 * file kept beside a driver path, operation results and the JSON helpers, and the zipped
 * configuration's round trip and merge. The last fact checks the global framework event and a few
 * enum spellings. Several of these touch process-wide state: the server singleton, the shared
 * localized strings and the static global event. Each fact that changes such state restores it in
 * a finally block, so a failed assertion does not carry over to the next fact.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Obvorix.Common;
using Obvorix.Common.Web.Services;
using Obvorix.Data;
using Obvorix.Data.Enums;
using Xunit;
using static Obvorix.Common.ObvorixTestCenterFrameworkDefines;
using FileTrack = global::Common.FileTrack;

namespace Obvorix.Tests.Common
{
    public class CommonTests
    {
        /// <summary>
        /// Each call makes a new folder with a GUID in its name, so facts never write into each
        /// other's files. The folders are left in the temp path afterwards.
        /// </summary>
        private static string NewTempDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "obvorix-common-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void ServerHostAnswersHelloOnV1()
        {
            // ServerHost.Instance is a singleton shared by the process, so it is disposed in
            // finally even when an assertion fails; the next fact that starts it then begins from
            // a stopped host.
            ServerHost.Instance.Start();
            try
            {
                Assert.True(ServerHost.Instance.IsRunning);
                Assert.Equal("localhost", ServerHost.ConsoleUri.Host);
                using (var web = new WebClient())
                {
                    // ConsoleUri combined with the relative "v1/" resolves to the v1 route under
                    // the console's base address, and the body must equal NANCY_MESSAGE exactly.
                    Assert.Equal(ServerHost.NANCY_MESSAGE, web.DownloadString(new Uri(ServerHost.ConsoleUri, "v1/")));
                }
            }
            finally
            {
                ServerHost.Instance.Dispose();
            }
        }

        [Fact]
        public void LocalizationManagerSwitchesToTheLanguageFileAndGivesFonts()
        {
            var dir = NewTempDir();
            var key = "test-key".ConvertToSecureString();
            var french = Path.Combine(dir, "TELBEZOStrings_FRA.enc");
            // The French file is an encrypted zip written with the same key that SwitchLanguage
            // gets below. Its JSON holds only AboutDialog_Title, so that is the one string
            // checked.
            IonicZipUtilities.WriteDataToZip(french, null, key.ConvertToUnsecureString(), "{\"AboutDialog_Title\":\"A propos\"}", true);

            var manager = new LocalizationManager();
            // A new manager starts in English with the built-in strings; this is the baseline that
            // the finally block puts back.
            Assert.Equal(Languages.ENU, manager.LanguageCode);
            Assert.Equal("About Console 8", LocalizationManager.localStrings.AboutDialog_Title);
            try
            {
                // The key passed here is the one the file was zipped with; the later switches are
                // called without it.
                manager.SwitchLanguage(french, "FRA", key);
                Assert.Equal(Languages.FRA, manager.LanguageCode);
                Assert.Equal("A propos", LocalizationManager.localStrings.AboutDialog_Title);
                Assert.Equal("French", LocalizationManager.GetLanguageTextFromLanguageCode(manager.LanguageCode));

                // A file that does not exist keeps both the strings and the language.
                manager.SwitchLanguage(Path.Combine(dir, "TELBEZOStrings_DEU.enc"), "DEU");
                Assert.Equal(Languages.DEU, manager.LanguageCode);
                Assert.Equal("A propos", LocalizationManager.localStrings.AboutDialog_Title);
            }
            finally
            {
                // The strings are shared by the process: an empty file brings the built-in English back.
                var english = Path.Combine(dir, "TELBEZOStrings_ENU.enc");
                IonicZipUtilities.WriteDataToZip(english, null, key.ConvertToUnsecureString(), "{}", true);
                manager.SwitchLanguage(english, "ENU");
            }
            // This is checked after finally, so a broken restore fails here before any of the font
            // checks run.
            Assert.Equal("About Console 8", LocalizationManager.localStrings.AboutDialog_Title);

            // GetFont caches its fonts. The same family, style and size give back the same
            // instance, and a different style or size gives a new one; the fonts are in pixel
            // units.
            var font = manager.GetFont(null, FontStyle.Bold, 0);
            Assert.True(font.Bold);
            Assert.Equal(GraphicsUnit.Pixel, font.Unit);
            Assert.Same(font, manager.GetFont(null, FontStyle.Bold, 0));
            Assert.NotSame(font, manager.GetFont(null, FontStyle.Regular, 10));
        }

        [Fact]
        public void FileTrackKeepsTheExamInItsTrackFileAndUploadsAfterSevenDays()
        {
            // The driver path sits under Compass\WTD, and the track file is expected in
            // Compass\Data next to that folder, so Data has to exist before Init runs.
            var compass = Path.Combine(NewTempDir(), "Compass");
            Directory.CreateDirectory(Path.Combine(compass, "Data"));
            var driver = Path.Combine(compass, "WTD", "WTD.Driver.exe");
            var log = log4net.LogManager.GetLogger(typeof(CommonTests));

            // The track file takes its name from the last argument (77.track). A start date of now
            // is under seven days old, so ShouldUpload is false.
            var track = FileTrack.Init(new ExamStartData { CandidateExamID = 77 }, driver, "12", "77", log);
            var file = Path.Combine(compass, "Data", "77.track");
            Assert.True(File.Exists(file));
            Assert.False(track.ShouldUpload());

            // The start date is serialized the same way the file stores it, so Replace finds the
            // exact text. The new value is seven days and one minute back, which puts it just past
            // the seven-day mark.
            File.WriteAllText(file, File.ReadAllText(file).Replace(
                Newtonsoft.Json.JsonConvert.SerializeObject(track.ExamStartDate), Newtonsoft.Json.JsonConvert.SerializeObject(DateTime.Now.AddDays(-7).AddMinutes(-1))));
            // Null exam data and a different candidate ID are passed on purpose. The values read
            // back ("12", exam 77) show that an existing file wins over the arguments.
            var reread = FileTrack.Init(null, driver, "other", "77", log);
            Assert.Equal("12", reread.CandidateID);
            Assert.Equal(77, reread.ExamStartData.CandidateExamID);
            Assert.True(reread.ShouldUpload());

            reread.DeleteStateFile(log);
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void OperationResultAndJsonMethodsCarryValuesAndFailures()
        {
            var failed = OperationResult.CreateFailedResult(new InvalidOperationException("boom"));
            Assert.True(failed.IsNullOrFailed());
            Assert.True(OperationResult.IsResultNullOrFailed(null));
            // With a type given, a successful result still counts as failed when its value has
            // another type: 5 passes as int, the string "5" does not.
            Assert.False(OperationResult.CreateSuccessResult(5).IsNullOrFailed(typeof(int)));
            Assert.True(OperationResult.CreateSuccessResult("5").IsNullOrFailed(typeof(int)));
            // Worked case: "(A.B)x (y)" becomes "x (y)". Only the leading parenthesised prefix is
            // dropped; the later parentheses stay.
            Assert.Equal("x (y)", OperationResult.CreateSuccessResult("(A.B)x (y)").GetResultValue(false));

            var json = JSONMethods.SerializeObject(new TELBEZORole("Centre", "42", "OBV42"));
            var role = (TELBEZORole)JSONMethods.DeserializeObject(typeof(TELBEZORole), json);
            Assert.Equal("Centre (OBV42)", role.ToString());
            // Empty JSON gives null rather than an exception.
            Assert.Null(JSONMethods.DeserializeObject(typeof(TELBEZORole), ""));
            // The stream holds UTF-16 bytes with a leading BOM. The conversion must decode them
            // and drop the BOM to get back the exact serialized text.
            Assert.Equal(json, new MemoryStream(Encoding.Unicode.GetBytes("\uFEFF" + json)).ConvertMemoryStreamToJSON());
        }

        [Fact]
        public void ConfigManagerSavesAndLoadsItsZippedConfiguration()
        {
            var dir = NewTempDir();
            var config = new ConfigManager(dir, dir);
            Assert.True(config.UpdateLanguage("FRA").Succeeded);
            // A language code the manager does not know is refused with a failed result.
            Assert.True(config.UpdateLanguage("XYZ").Failed);
            config.UpdateObvorixServerType(ObvorixServerTypes.SANDBOX);
            config.UpdateCurrentTestCenter(new TELBEZORole("Centre", "42", "OBV42"));
            config.ServerUrls["Sandbox"] = new System.Collections.Generic.Dictionary<string, string> { ["ConsoleAPIUrl"] = "http://127.0.0.1:8780/portal" };
            config.ProxyConfiguration.ProxyCredentials = new ProtectedCredentials("proxyuser", "secret");
            Assert.True(config.SaveConfigurationSettings(dir, config).Succeeded);

            var zip = Path.Combine(dir, TELBEZOFramework_ConfigFile);
            // Opening the saved file with a wrong password throws, which shows that the
            // configuration zip is encrypted.
            Assert.Throws<Ionic.Zip.BadPasswordException>(() => IonicZipUtilities.ReadFileFromZip(zip, null, "wrong"));

            var loaded = ConfigManager.LoadConfigurationSettings(dir, dir);
            Assert.Equal((int)Languages.FRA, loaded.GetLanguage());
            // The strings file path is built from the saved language: the folder plus
            // TELBEZOStrings_FRA.enc.
            Assert.Equal(Path.Combine(dir, "TELBEZOStrings_FRA.enc"), loaded.GetMasterStringsFile());
            Assert.Equal("42", loaded.CurrentTestCenter.CustomerID);
            Assert.Equal("secret", loaded.GetProxyCredentials().Password);
            // With no server type given, the saved type (set as SANDBOX) selects the "Sandbox"
            // entry.
            Assert.Equal("http://127.0.0.1:8780/portal", loaded.GetServerUrl("ConsoleAPIUrl"));
            Assert.Equal("127.0.0.1:8780", loaded.GetObvorixServerBaseURL("ConsoleAPIUrl", ObvorixServerTypes.Sandbox));
            // No "Production" entry was stored, so the lookup gives null instead of falling back
            // to another type.
            Assert.Null(loaded.GetServerUrl("ConsoleAPIUrl", ObvorixServerTypes.Production));

            // A newer default keeps its URLs and takes this machine's settings from the old file.
            var newer = new ConfigManager { ServerUrls = { ["Production"] = new System.Collections.Generic.Dictionary<string, string> { ["APIUrl"] = "http://127.0.0.1:8784" } } };
            // Only the class's own key opens the zip; the stream it returns is the old
            // configuration handed to the merge.
            using (var old = IonicZipUtilities.ReadFileFromZip(zip, null, ConfigManager._TELBEZOConfigurationKey.ConvertToUnsecureString()))
            {
                // The merge takes this machine's language and centre from the old file and keeps
                // the newer default's Production URL. It also marks the result as updated from an
                // old configuration.
                var merged = new ConfigManager().ReadAndUpdateFromOldConfig(newer, old);
                Assert.Equal("FRA", merged.SystemConfiguration.TELBEZOLanguageCode);
                Assert.Equal("OBV42", merged.CurrentTestCenter.ObvorixID);
                Assert.True(merged.SystemConfiguration.UpdatedFromOldConfig);
                Assert.Equal("http://127.0.0.1:8784", merged.GetServerUrl("APIUrl", ObvorixServerTypes.Production));
            }
        }

        [Fact]
        public void GlobalEventNamesThatMeanOneEventReachTheSameHandler()
        {
            TELBEZOFrameworkEventType? seen = null;
            TELBEZOFrameworkEventDelegate handler = (type, data) => seen = type;
            TELBEZOFrameworkGlobalEvent += handler;
            try
            {
                // The handler stores the type it was called with; raising SettingsVisible must
                // reach it as ShowSettings.
                RaiseTELBEZOFrameworkGlobalEvent(TELBEZOFrameworkEventType.SettingsVisible);
                Assert.Equal(TELBEZOFrameworkEventType.ShowSettings, seen);
                RaiseTELBEZOFrameworkGlobalEvent(TELBEZOFrameworkEventType.LeaveObvorixPathway);
                Assert.Equal(TELBEZOFrameworkEventType.LogoutRelogin, seen);
            }
            finally
            {
                // The event is static, so the handler is removed even after a failed assertion;
                // otherwise it would fire in later facts.
                TELBEZOFrameworkGlobalEvent -= handler;
            }
            Assert.Equal(PathwayModes.ConfigTest, PathwayModes.ConfigurationTest);
            // Enum.TryParse without ignoreCase is case-sensitive, so "PRODUCTION" only parses to a
            // value equal to Production if a member with that spelling exists.
            Assert.True(Enum.TryParse("PRODUCTION", out ObvorixServerTypes platform) && platform == ObvorixServerTypes.Production);
        }
    }
}
