using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Win32;
using Nancy.Hosting.Self;
using Newtonsoft.Json;
using Obvorix.BusinessLogic;
using Obvorix.Common;
using Obvorix.Common.Web.Services;
using Obvorix.Data;
using Obvorix.Data.ExamResults;
using Xunit;

namespace Obvorix.Tests.BusinessLogic
{
    /// <summary>
    /// The console's business logic through its singletons.
    /// </summary>
    public class BusinessLogicTests
    {
        private static string NewTempDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "obvorix-bl-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// The stand-in's Nancy host on a free loopback port, with the modules of the loaded assemblies.
        /// </summary>
        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private static NancyHost StartHost(out Uri baseUri)
        {
            baseUri = new Uri($"http://localhost:{FreePort()}/");
            var host = new NancyHost(new HostConfiguration { RewriteLocalhost = false }, baseUri);
            host.Start();
            return host;
        }

        [Fact]
        public void ApplicationSettingsSaveAndLoadTheConfigurationAndTakeANewerUpdate()
        {
            var baseDir = NewTempDir();
            var settings = TELBEZOApplicationSettings.Instance;
            settings.InitializeTELBEZOApplicationSettings(baseDir);
            var dataDir = Path.Combine(baseDir, "Data");
            Assert.True(File.Exists(Path.Combine(dataDir, ObvorixTestCenterFrameworkDefines.TELBEZOFramework_ConfigFile)));

            settings.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode = "FRA";
            settings.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOConfigVersion = "1.2";
            Assert.True(settings.SaveConfigurationSettings().Succeeded);
            settings.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode = "DEU";

            // A newer update beside the configuration brings its servers and keeps this machine's language.
            var update = new ConfigManager { ServerUrls = { ["Production"] = new Dictionary<string, string> { ["ConsoleAPIUrl"] = "http://127.0.0.1:8780" } } };
            update.SystemConfiguration.TELBEZOConfigVersion = "1.10";
            IonicZipUtilities.WriteDataToZip(Path.Combine(dataDir, "TELBEZOConfigUpdate.enc"), null,
                TELBEZOApplicationSettings._TELBEZOConfigurationKey.ConvertToUnsecureString(), update.Serialize(), true);

            Assert.True(settings.LoadConfigurationSettings().Succeeded);
            var loaded = settings.TELBEZOConfigurationManager;
            Assert.Equal("FRA", loaded.SystemConfiguration.TELBEZOLanguageCode);
            Assert.Equal("1.10", loaded.SystemConfiguration.TELBEZOConfigVersion);
            Assert.Equal(baseDir, loaded.SystemConfiguration.TELBEZOBaseDirectory);
            Assert.True(TELBEZOApplicationSettings.ConfigureConsoleAPI());
            Assert.Equal("http://127.0.0.1:8780", ConsoleAPI.Server);
        }

        [Fact]
        public void SignalRModuleAnswersOverHttp()
        {
            TELBEZOApplicationSettings.Instance.SignalRClient = new SignalRClient();
            using (StartHost(out var baseUri))
            using (var web = new WebClient())
            {
                Assert.Equal("UploadPass: False", web.UploadString(new Uri(baseUri, "SignalR/FailUpload"), ""));
                Assert.False(TELBEZOApplicationSettings.Instance.SignalRClient.UploadPass);
                Assert.Equal("UploadPass: True", web.UploadString(new Uri(baseUri, "SignalR/FailUpload"), ""));
                // Not connected to a hub: the request to pass on is dropped and the route still answers.
                web.UploadString(new Uri(baseUri, "SignalR/Pause"), "");
            }
        }

        /// <summary>
        /// Points the console's install location (HKLM) at the folder until disposed.
        /// </summary>
        private sealed class ConsoleAt : IDisposable
        {
            private readonly RegistryKey _key = Registry.LocalMachine.CreateSubKey(RegistryUtilities.ConsoleUninstallKey);
            private readonly object _old;

            public ConsoleAt(string folder)
            {
                _old = _key.GetValue(RegistryUtilities.InstallLocationValue);
                _key.SetValue(RegistryUtilities.InstallLocationValue, folder);
            }

            public void Dispose()
            {
                if (_old == null)
                {
                    _key.DeleteValue(RegistryUtilities.InstallLocationValue, false);
                }
                else
                {
                    _key.SetValue(RegistryUtilities.InstallLocationValue, _old);
                }
                _key.Dispose();
            }
        }

        /// <summary>
        /// A portal on a free loopback port that answers every request with the reply and keeps the
        /// requests' paths and bodies.
        /// </summary>
        private sealed class Portal : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();
            public string Server { get; } = "http://127.0.0.1:" + FreePort();
            public List<string> Requests { get; } = new List<string>();

            public Portal(string reply)
            {
                _listener.Prefixes.Add(Server + "/");
                _listener.Start();
                Task.Run(() =>
                {
                    while (_listener.IsListening)
                    {
                        try
                        {
                            var context = _listener.GetContext();
                            lock (Requests)
                            {
                                Requests.Add(context.Request.Url.AbsolutePath + " " + new StreamReader(context.Request.InputStream).ReadToEnd());
                            }
                            var bytes = Encoding.UTF8.GetBytes(reply);
                            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                            context.Response.Close();
                        }
                        catch (Exception) when (!_listener.IsListening)
                        {
                        }
                    }
                });
            }

            public void Dispose() => _listener.Close();
        }

        [Fact]
        public void ProgramManagerBuildsTheInstalledProgramTreeAndFiltersPracticeAndCertify()
        {
            var console = NewTempDir();
            foreach (var exam in new[] { "Word2016", "WordPractice", "IC3" })
            {
                Directory.CreateDirectory(Path.Combine(console, "Exams", exam));
            }
            using (new ConsoleAt(console))
            using (var portal = new Portal(File.ReadAllText(Path.Combine(TestPaths.DataDir, "BusinessLogic", "examsForTestCenter.json"))))
            {
                TELBEZOApplicationSettings.Instance.InitializeTELBEZOApplicationSettings(console);
                TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.CurrentTestCenter = new TELBEZORole { CustomerID = "90012606" };
                ConsoleAPI.Server = portal.Server;
                ConsoleAPI.Authorization = new ServiceAuthorization { UserName = "console", Password = "pw" };

                ProgramManager.Reset();
                var manager = ProgramManager.Instance;
                manager.UpdateProgramFromManifest();

                Assert.StartsWith("/services/console/GetExamsForTestCenter ", portal.Requests.Last());
                Assert.Contains("90012606", portal.Requests.Last());
                Assert.Equal(4, manager.ExamVersions.Count);
                // The MOS 2010 exam's folder is missing, so its program is left out of the tree.
                Assert.Equal(new[] { "Office Specialist", "IC3" }, manager.Programs.Select(p => p.Name));
                Assert.Equal(new[] { "Word", "Word Practice" }, manager.Programs[0].Suites.Single().InstalledProducts.Select(p => p.ShortName));
                Assert.Equal(new[] { "Office Specialist" }, manager.PracticePrograms.Select(p => p.Name));
                Assert.Equal(new[] { "Office Specialist", "IC3" }, manager.CertifyPrograms.Select(p => p.Name));
                Assert.Equal(1, manager.Programs[1].Suites[0].InstalledProducts[0].DisplayOrder);
            }
        }

        [Fact]
        public void ConsoleModuleCountsTheOfflineResultsItWrites()
        {
            TELBEZOApplicationSettings.Instance.InitializeTELBEZOApplicationSettings(NewTempDir());
            var upload = TELBEZOApplicationSettings.Instance.TELBEZOExamResultUploadDirectory;
            var results = new DriverExamResultData { ExamResultData = new ExamResultData { EssentialData = new EssentialScoringData { CandidateExamID = 7001 } } };
            using (StartHost(out var baseUri))
            using (var web = new WebClient())
            {
                Assert.Equal("false", web.DownloadString(new Uri(baseUri, "console")));
                Assert.Equal("0", web.DownloadString(new Uri(baseUri, "console/OfflineResultCount")));
                web.UploadString(new Uri(baseUri, "console/WriteJson"), JsonConvert.SerializeObject(new { ExamResults = results, ResultsDirectory = upload }));
                Assert.True(File.Exists(Path.Combine(upload, "7001.cuf")));
                Assert.Equal("1", web.DownloadString(new Uri(baseUri, "console/OfflineResultCount")));
            }
        }
    
        [Fact]
        public void ExamManagerPutsEveryProductOnItsDriverAndReadsTheDriversAnswer()
        {
            var console = NewTempDir();
            Directory.CreateDirectory(Path.Combine(console, "Drivers", "Quiz"));
            File.WriteAllText(Path.Combine(console, "Drivers", "Quiz", "Quiz.Driver.exe"), "");
            using (new ConsoleAt(console))
            {
                TELBEZOApplicationSettings.Instance.InitializeTELBEZOApplicationSettings(console);
                var host = DriverManager.Instance.AddDriver(9, "Drivers\\Quiz", "Quiz.Driver.exe", "Exams\\Quiz");
                var products = new[] { "first.json", "second.json" }
                    .Select(file => new Obvorix.Data.Exams.Product { EngineID = 9, EngineFilePath = "Drivers\\Quiz", ExamFileRunFrom = file }).ToList();

                TELBEZOExamManager.AddExamsToDrivers(products);
                Assert.Equal(new[] { "first.json", "second.json" }, host.ExamsAvailable.Exams.Keys);
                Assert.False(TELBEZOExamManager.Instance.IsExamAvailable(products[0]));
                host.ExamsAvailable.Exams["second.json"] = true;
                Assert.True(TELBEZOExamManager.Instance.IsExamAvailable(products[1]));
                DriverManager.Instance.Drivers.Remove(host);
            }
        }
    
        [Fact]
        public void ExamManagerRunsTheExamInItsDriverAndUploadsTheResult()
        {
            var console = NewTempDir();
            var driverFile = Path.Combine(console, "Drivers", "Quiz", "quiz-driver");
            Directory.CreateDirectory(Path.GetDirectoryName(driverFile));
            File.WriteAllText(driverFile, "#!/bin/sh\nexec sleep 60\n");
            System.Diagnostics.Process.Start("chmod", $"+x \"{driverFile}\"").WaitForExit();
            var registration = new Obvorix.Data.CandidateExam.CompassRegistration
            {
                CandidateExam = new List<Obvorix.Data.CandidateExam.CompassCandidateExam> { new Obvorix.Data.CandidateExam.CompassCandidateExam { CandidateExamID = 7001, CandidateID = 2001, TestingCenterID = 90012606, ExamFormID = 51 } },
                ExamVersion = new List<Obvorix.Data.Exams.ExamVersion> { new Obvorix.Data.Exams.ExamVersion { ExamVersionID = 5001, ProgramID = 1, ExamEngineID = 7, ExamForms = new List<ExamForm> { new ExamForm { ExamFormID = 51, ExamFormFileName = "word.json" } } } }
            };
            using (new ConsoleAt(console))
            using (var portal = new Portal("{\"StatusInfo\":{\"ErrorCode\":0},\"Data\":{\"ExamResponse\":{\"EncResultID\":\"R7001\",\"PassFail\":\"PASS\"}}}"))
            {
                TELBEZOApplicationSettings.Instance.InitializeTELBEZOApplicationSettings(console);
                TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.CurrentTestCenter = new TELBEZORole { CustomerID = "90012606", CustomerName = "Loopback" };
                ConsoleAPI.Server = portal.Server;
                ConsoleAPI.Authorization = new ServiceAuthorization { UserName = "console", Password = "pw" };
                var host = DriverManager.Instance.AddDriver(7, "Drivers\\Quiz", "quiz-driver", "Exams\\Quiz");
                ServerHost.Instance.Start();
                try
                {
                    var launch = Task.Run(() => TELBEZOExamManager.Instance.LaunchExam(registration, host, true, null));
                    Func<string, object, (string Next, string Body)> post = (route, result) =>
                    {
                        using (var web = new WebClient())
                        {
                            var body = web.UploadString(new Uri(ServerHost.ConsoleUri, "v1/Driver/quiz-driver/" + route), JsonConvert.SerializeObject(new { ResultObj = result, CompletedSuccessfully = true }));
                            return (web.ResponseHeaders["NextDriverFunction"], body);
                        }
                    };
                    while (host.DriverProcess == null && !launch.IsCompleted)
                    {
                        System.Threading.Thread.Sleep(50);
                    }

                    var init = post("Init", null);
                    Assert.Equal("StartExam", init.Next);
                    Assert.Contains("\"CandidateExamID\":7001", init.Body);
                    post("CurrentExam/Results", new { TimeInvolved = 1200, NumTestStarts = 1 });
                    post("CurrentExam/ActivityLog", "activity");
                    host.DriverProcess.Kill();

                    var response = launch.Result;
                    Assert.Equal(portal.Server + "/Candidate/ScoreReport.aspx?ResultID=R7001", response.ResultUrl);
                    var upload = portal.Requests.Single(r => r.StartsWith("/services/console/UploadExam "));
                    Assert.Contains("\\\"CandidateExamID\\\":7001", upload);
                    Assert.Contains("\\\"TimeInvolved\\\":1200", upload);
                    Assert.Contains("\\\"EnrollInCompetition\\\":true", upload);
                    Assert.Contains(portal.Requests, r => r.StartsWith("/services/console/UploadFile ") && r.Contains("7001ActivityLog.log"));
                }
                finally
                {
                    ServerHost.Instance.Dispose();
                    DriverManager.Instance.Drivers.Remove(host);
                }
            }
        }
    }
}
