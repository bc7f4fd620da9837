/*
 * Runs Compass against a separate process of local servers in two ways. RunCompass starts
 * Compass.exe as a child mono process with a scratch registry and home. The other tests use its
 * classes in this process: the WebFrm window is driven by a WinForms timer, and its routes are
 * served by a NancyHost with Compass's Bootstrapper (CompassHost) and called over HTTP (Call).
 * SettingsIn comes first in each test and points the saved portal and API addresses at the server
 * process. Pump keeps this thread's message queue moving while a test waits. Folders made through
 * NewDir are deleted on Dispose.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using CefSharp;
using Nancy.Hosting.Self;
using Newtonsoft.Json.Linq;
using Obvorix.BusinessLogic;
using Obvorix.Common;
using Obvorix.Compass;
using Obvorix.Compass.Forms;
using Obvorix.Data.Enums;
using Obvorix.Tests.UI;
using Xunit;
using static Obvorix.Common.ObvorixTestCenterFrameworkDefines;

namespace Obvorix.Tests.Compass
{
    /// <summary>
    /// Compass (011) against the server stand-ins: Compass.exe as the README starts it, then its window
    /// and its routes through its own classes in this process.
    /// </summary>
    public class CompassTests : IDisposable
    {
        /// <summary>
        /// The folder the tests run from, where Compass.exe, its Views and its Logs folder are
        /// looked for.
        /// </summary>
        private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        private readonly List<string> _dirs = new List<string>();

        private string NewDir()
        {
            // Each folder is recorded so that Dispose deletes it recursively after the test,
            // whether the test passed or failed.
            _dirs.Add(UiTest.NewTempDir());
            return _dirs.Last();
        }

        public void Dispose() => _dirs.ForEach(dir => Directory.Delete(dir, true));

        /// <summary>Settings saved in the console folder as the README's layout writes them.</summary>
        private static TELBEZOApplicationSettings SettingsIn(string console, ServersProcess servers)
        {
            // The settings object is one process-wide instance, so each test points it at its own
            // console folder before changing it.
            var settings = TELBEZOApplicationSettings.Instance;
            settings.InitializeTELBEZOApplicationSettings(console);
            var configuration = settings.TELBEZOConfigurationManager;
            configuration.SystemConfiguration.ObvorixServerType = (int)ObvorixServerTypes.Production;
            // Production is the server type, and its ServerUrls entry gets the server process's
            // portal address as ConsoleAPIUrl and its sak address as APIUrl.
            configuration.ServerUrls["Production"] = new Dictionary<string, string> { ["ConsoleAPIUrl"] = servers.Url("portal"), ["APIUrl"] = servers.Url("sak") };
            configuration.UpdateCurrentTestCenter(new Obvorix.Data.TELBEZORole("Loopback Test Center", "90012606", "LTC01") { RoleID = 23 });
            // Saving puts the settings in the console folder, where a Compass.exe that RunCompass
            // starts in that folder loads them.
            settings.SaveConfigurationSettings();
            TELBEZOApplicationSettings.ConfigureConsoleAPI();
            return settings;
        }

        /// <summary>
        /// Polls done every 20 ms and runs Application.DoEvents between checks so that windows,
        /// timers and browsers on this thread keep working. After 30 s the assertion fails and
        /// names the caller's line, taken through CallerLineNumber.
        /// </summary>
        private static void Pump(Func<bool> done, [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
        {
            for (var watch = Stopwatch.StartNew(); !done(); Thread.Sleep(20))
            {
                Assert.True(watch.ElapsedMilliseconds < 30000, "timed out at line " + line);
                Application.DoEvents();
            }
        }

        private static void SetRegistry(string registry, string key, string name, string value)
        {
            // Writes one string value the way Mono's file-based registry lays keys out: a
            // lower-cased folder per key path under LocalMachine, holding a values.xml. The file
            // is written whole, so a second value for the same key replaces the first.
            var dir = Path.Combine(registry, "LocalMachine", key.ToLowerInvariant().Replace('\\', '/'));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "values.xml"), $"<values><value name=\"{name}\" type=\"string\">{value}</value></values>");
        }

        /// <summary>
        /// Compass.exe with a scratch registry and home, as the README's layout sets them up; runs
        /// <paramref name="running"/> while it runs, then ends it; gives its standard error.
        /// </summary>
        private static string RunCompass(string console, ServersProcess servers, string arguments = "", Action<Process> running = null)
        {
            var scratch = Path.GetDirectoryName(console);
            var registry = Path.Combine(scratch, "registry");
            // The uninstall key's InstallLocation names the console folder, and the ObvorixNow Url
            // names the update server with a trailing slash.
            SetRegistry(registry, RegistryUtilities.ConsoleUninstallKey, "InstallLocation", console);
            SetRegistry(registry, @"SOFTWARE\Obvorix\ObvorixNow", "Url", servers.Url("update") + "/");
            var start = new ProcessStartInfo("mono", $"\"{Path.Combine(Bin, "Compass.exe")}\" {arguments}")
            {
                UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true, WorkingDirectory = console
            };
            // MONO_REGISTRY_PATH sends the child's registry to the scratch folder written above,
            // HOME keeps its per-user files there too, and MONO_IOMAP lets Windows-style paths
            // resolve without regard to case or separators.
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = registry;
            start.EnvironmentVariables["HOME"] = Path.Combine(scratch, "home");
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var process = Process.Start(start))
            {
                // Standard output is drained as it comes so the child never blocks on a full pipe,
                // and standard error is read whole in the background to be returned.
                process.BeginOutputReadLine();
                var error = process.StandardError.ReadToEndAsync();
                try
                {
                    running?.Invoke(process);
                }
                finally
                {
                    // With no running action the child gets 60 s to end by itself; with one the
                    // wait is 0, so a child still running after the action is killed at once.
                    // error.Result then waits for the stream to close, which it does once the
                    // process is gone.
                    if (!process.WaitForExit(running == null ? 60000 : 0))
                    {
                        process.Kill();
                    }
                }
                return error.Result;
            }
        }

        private string NewConsole()
        {
            var console = Path.Combine(NewDir(), "console");
            Directory.CreateDirectory(console);
            return console;
        }

        [Fact]
        public void StartLoadsTheSettingsOpensTheWindowAndAnswersItsRoutesWhileItRuns()
        {
            using (var servers = new ServersProcess())
            {
                var console = NewConsole();
                SettingsIn(console, servers);
                // The running Compass names its address for the pre-loader (HKCU ConsoleUrl).
                var user = Path.Combine(Path.GetDirectoryName(console), "home", ".mono", "registry", "CurrentUser", "software", "obvorix", "console", "values.xml");
                // The running Compass writes its address into the CurrentUser registry under the
                // scratch HOME's .mono folder; this pattern picks the first localhost address out
                // of that file.
                var address = new Regex("http://localhost:\\d+/");
                string version = null;

                var error = RunCompass(console, servers, running: compass =>
                {
                    // xwininfo lists the X server's windows, and a window titled Compass shows
                    // that the form is up, which the process state alone cannot tell.
                    bool WindowOpen()
                    {
                        using (var windows = Process.Start(new ProcessStartInfo("xwininfo", "-root -tree") { UseShellExecute = false, RedirectStandardOutput = true }))
                        {
                            return windows.StandardOutput.ReadToEnd().Contains("\"Compass\"");
                        }
                    }
                    // Waits for the window or for an early exit; the extra second lets Compass run
                    // on past its window before the check that it has not exited.
                    Pump(() => compass.HasExited || WindowOpen());
                    Thread.Sleep(1000);
                    Assert.False(compass.HasExited);
                    // The version route is called on the address the child wrote, and the child is
                    // checked again afterwards, so the answer came from the live process.
                    version = Call(new Uri(address.Match(File.ReadAllText(user)).Value), "console/versioninfo").Body;
                    Assert.False(compass.HasExited);
                });

                // When no version came back, the child's standard error becomes the failure
                // message.
                Assert.True(version != null, error);
                // Compass.exe comes from this test's own folder, so its CommonVersion must equal
                // what ConfigManager gives in this process.
                Assert.Equal(ConfigManager.GetVersionInfo()["CommonVersion"], (string)JObject.Parse(version)["CommonVersion"]);
                // log4net puts Logs\Compass.log beside the exe.
                var log = File.ReadAllText(Path.Combine(Bin, "Logs", "Compass.log"));
                Assert.Contains("Loading Application Settings from " + console, log);
                Assert.Contains("Console Uri set to http://localhost:", log);
            }
        }

        [Fact]
        public void WindowOpensOnThePortalZoomsWithItsKeysAndEndsOnTheCloseAndHelpAddresses()
        {
            using (var servers = new ServersProcess())
            {
                SettingsIn(NewConsole(), servers);
                // Framework events are recorded by type through the global event; finally removes
                // the handler, so later tests do not add to this list.
                var events = new List<TELBEZOFrameworkEventType>();
                TELBEZOFrameworkEventDelegate record = (type, data) => events.Add(type);
                TELBEZOFrameworkGlobalEvent += record;
                try
                {
                    // Startup.StartBrowser as Main calls it, with the script run in the window's loop; the
                    // window must then close within 30 seconds (a failing script closes it).
                    var ran = false;
                    Exception failure = null;
                    // The checks run on a WinForms timer so they execute inside the window loop
                    // that StartBrowser runs on this thread.
                    var script = new System.Windows.Forms.Timer { Interval = 200 };
                    script.Tick += (sender, e) =>
                    {
                        var window = WebFrm.Instance;
                        var browser = window.ChromeBrowser;
                        script.Stop();
                        try
                        {
                            // ran is set on the first tick, so a second tick, restarted below with
                            // a 30 s interval, means Help did not close the window, and it fails
                            // here.
                            Assert.False(ran, "the window stayed open");
                            ran = true;
                            Assert.Equal(servers.Url("portal") + "/CPWeb", window.Link);
                            // The window fills the primary screen's working area.
                            Assert.Equal(Screen.PrimaryScreen.WorkingArea.Size, window.Size);
                            // Each finished load gives the page its secure-browser marker.
                            Pump(() => browser.Address == window.Link && browser.ExecutedScripts.Contains("window.external = { IsSecureBrowser: true };"));

                            // The zoom steps from where the window set it (0, once per process).
                            void Key(Keys key) => browser.KeyboardHandler.OnKeyEvent(browser, browser, KeyType.KeyUp, (int)key, 0, CefEventFlags.ControlDown, false);
                            // The starting level is read from the keyboard handler's field instead
                            // of being assumed.
                            var zoom = ((KeyboardHandler)browser.KeyboardHandler)._zoomLevel;
                            // Ctrl with plus raises the zoom by 0.5; Subtract and OemMinus each
                            // lower it by 0.5, so from a start of 0 the level goes 0.5, then 0,
                            // then -0.5, which is zoom - 0.5.
                            Key(Keys.Oemplus);
                            Assert.Equal(zoom + 0.5, browser.GetZoomLevelAsync().Result);
                            Key(Keys.Subtract);
                            Key(Keys.OemMinus);
                            Assert.Equal(zoom - 0.5, browser.GetZoomLevelAsync().Result);
                            Assert.Contains($"displayZoom('{zoom - 0.5}')", browser.ExecutedScripts);
                            // Ctrl+0 resets to 0 whatever the starting level was.
                            Key(Keys.D0);
                            Assert.Equal(0, browser.GetZoomLevelAsync().Result);

                            // Settings is only recorded as the current page; Help asks for the help content and closes.
                            browser.Load(window.Link + "/Settings");
                            // Waits until the settings record the Settings page and runs one more
                            // message pass; the window still being open shows that Settings did
                            // not close it.
                            Pump(() => TELBEZOApplicationSettings.Instance.CurrentBrowserUrl == window.Link + "/Settings");
                            Application.DoEvents();
                            Assert.False(window.IsDisposed);
                            browser.Load(window.Link + "/Help");
                            // If Help has not closed the window within 30 s, the next tick fails
                            // on ran.
                            script.Interval = 30000;
                            script.Start();
                        }
                        catch (Exception exception)
                        {
                            // A failed check is kept and the window closed, which ends
                            // StartBrowser's loop, so the failure is asserted after the call
                            // returns instead of hanging the test.
                            failure = exception;
                            window.Close();
                        }
                    };
                    script.Start();
                    // Blocks in the window's message loop until the window closes, with the
                    // timer's ticks running inside it.
                    Startup.StartBrowser();
                    script.Dispose();
                    Assert.True(ran);
                    Assert.Null(failure);
                    // Only the Help page raised an event, once, as LaunchHTMLHelpContent.
                    Assert.Equal(TELBEZOFrameworkEventType.LaunchHTMLHelpContent, Assert.Single(events));

                    // The window's own loop has ended with Compass (Application.Exit): a window shown again closes on Close.
                    var again = new WebFrm { Link = servers.Url("portal") + "/CPWeb" };
                    // This window runs on Pump's message passes; loading its Close address
                    // disposes it, and the event count stays at one, so Close raises no help
                    // event.
                    again.Show();
                    Pump(() => again.ChromeBrowser.Address == again.Link);
                    again.ChromeBrowser.Load(again.Link + "/Close");
                    Pump(() => again.IsDisposed);
                    Assert.Single(events);
                }
                finally
                {
                    TELBEZOFrameworkGlobalEvent -= record;
                    // A splash left open by startup is closed so it does not reach the next test.
                    global::Splash.Splash.CloseSplashScreen();
                }
            }
        }

        /// <summary>Compass's routes on a host with its bootstrapper, as its ServerHost serves them in Compass.exe.</summary>
        private static NancyHost CompassHost(out Uri baseUri)
        {
            // A free port keeps hosts of different tests apart; with RewriteLocalhost false Nancy
            // listens on localhost as given instead of on every host name.
            baseUri = new Uri($"http://localhost:{ServersProcess.FreePort()}/");
            var host = new NancyHost(new Obvorix.Compass.Bootstrapper(), new HostConfiguration { RewriteLocalhost = false }, baseUri);
            host.Start();
            return host;
        }

        /// <summary>
        /// Gives status, body and headers for any answer. An error status throws a WebException
        /// whose Response is read like any other answer, so only failures with no response at all,
        /// such as a refused connection, propagate.
        /// </summary>
        private static (HttpStatusCode Status, string Body, WebHeaderCollection Headers) Call(Uri baseUri, string route, string post = null)
        {
            var request = (HttpWebRequest)WebRequest.Create(new Uri(baseUri, route));
            // A non-null post, even an empty one, makes the request a POST with that text as its
            // body; null leaves it a GET.
            if (post != null)
            {
                request.Method = "POST";
                using (var writer = new StreamWriter(request.GetRequestStream()))
                {
                    writer.Write(post);
                }
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                response = (HttpWebResponse)e.Response;
            }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                return (response.StatusCode, reader.ReadToEnd(), response.Headers);
            }
        }

        [Fact]
        public void RoutesAnswerOverHttpWithWhatTheirCodeComputes()
        {
            using (var servers = new ServersProcess())
            using (var layout = new ConsoleLayout())
            using (new DriverPlayer())
            {
                var settings = SettingsIn(layout.Root, servers);
                // These credentials are what validateadminpassword compares against below.
                settings.TELBEZOConfigurationManager.ConsoleAdmin = new ConsoleAdminCreds { UserName = "admin", Password = "Admin#1" };
                // Reset so that the program lists below come from this test's layout.
                ProgramManager.Reset();
                Directory.CreateDirectory(Path.Combine(layout.Root, "Views"));
                // The Index view is copied into the layout's Views folder; the Index route below
                // answers with its raw text.
                File.Copy(Path.Combine(Bin, "Views", "Index.cshtml"), Path.Combine(layout.Root, "Views", "Index.cshtml"));
                using (CompassHost(out var baseUri))
                {
                    var version = Call(baseUri, "console/versioninfo");
                    Assert.Equal(ConfigManager.GetVersionInfo()["CommonVersion"], (string)JObject.Parse(version.Body)["CommonVersion"]);
                    // The bootstrapper's headers go on every answer.
                    Assert.Equal("*", version.Headers["Access-Control-Allow-Origin"]);
                    Assert.Equal("deny", version.Headers["X-Frame-Options"]);

                    // Mono has no service manager: the bootstrapper answers the error with a generic
                    // message and keeps the error's own text in the log.
                    var status = Call(baseUri, "console/ServiceStatus");
                    Assert.Equal(HttpStatusCode.InternalServerError, status.Status);
                    Assert.Equal("Internal Server Error", status.Body);
                    Assert.Equal("*", status.Headers["Access-Control-Allow-Origin"]);

                    var programs = JArray.Parse(Call(baseUri, "Console/UI/AvailableExams").Body);
                    Assert.Equal("Office Specialist", (string)programs.Single()["Name"]);
                    // A LAN console's update list drops the exams not installed without taking them from the shared program list.
                    settings.TELBEZOConfigurationManager.LANConfiguration.LANType = LanType.Client;
                    // Counts installed products across every program and suite, taken before and
                    // after the LAN client's call.
                    int Products() => ProgramManager.Instance.ExamMapper.Programs.SelectMany(p => p.Suites).Sum(s => s.InstalledProducts.Count);
                    // 3 before and 3 after: the client's empty answer does not come from emptying
                    // the shared list.
                    Assert.Equal(3, Products());
                    Assert.Equal("[]", Call(baseUri, "Console/Update/UI/AvailableExams").Body);
                    Assert.Equal(3, Products());
                    settings.TELBEZOConfigurationManager.LANConfiguration.LANType = LanType.StandAlone;
                    // Back on stand-alone, the installed list gives the three products in this
                    // order.
                    var installed = JArray.Parse(Call(baseUri, "V10/installedExamList").Body);
                    Assert.Equal(new[] { "Excel 2019 Core", "Word 2016 Core", "Word Practice Test" }, installed.Select(p => (string)p["description"]).ToArray());
                    // The empty body makes this a POST.
                    var available = JObject.Parse(Call(baseUri, "V10/availableExamList", "").Body);
                    Assert.Empty(available["programs"]);
                    Assert.Equal(0, (int)available["hiddenMOSExams"]);
                    Assert.Equal(LocalizationManager.localStrings.General_Login, (string)JObject.Parse(Call(baseUri, "Console/UI/Localizations").Body)["general_Login"]);
                    Assert.Contains("<title>@ViewBag.Title</title>", Call(baseUri, "Console/UI/Index").Body);

                    var results = NewDir();
                    // WriteJson writes the results into ResultsDirectory, named by CandidateExamID
                    // (7001 gives 7001.cuf), and answers with the ExamResults it received.
                    var written = Call(baseUri, "console/WriteJson", "{\"ExamResults\":{\"ExamResultData\":{\"EssentialData\":{\"CandidateExamID\":7001}},\"ExamResultFiles\":[]},\"ResultsDirectory\":\"" + results + "\"}");
                    Assert.Equal(7001, (int)JObject.Parse(written.Body)["ExamResultData"]["EssentialData"]["CandidateExamID"]);
                    Assert.True(File.Exists(Path.Combine(results, "7001.cuf")));

                    // lantype 0 is accepted with no address given, and lantype 2 with an ip that
                    // does not parse is refused.
                    Assert.Equal("true", Call(baseUri, "console/verifylan", "{\"lantype\":0}").Body);
                    Assert.Equal("false", Call(baseUri, "console/verifylan", "{\"lantype\":2,\"ip\":\"not an address\",\"port\":50000}").Body);
                    // The body is the bare password, not JSON, and it must match the admin
                    // password set above.
                    Assert.Equal("false", Call(baseUri, "console/validateadminpassword", "wrong").Body);
                    Assert.Equal("true", Call(baseUri, "console/validateadminpassword", "Admin#1").Body);
                }
            }
        }

        [Fact]
        public void LaunchBeldezoStartsBeldezoFromTheConsoleFolderAndCompassEndsWithIt()
        {
            var console = NewConsole();
            var beldezo = Path.Combine(console, "beldezo", "beldezo.exe");
            Directory.CreateDirectory(Path.GetDirectoryName(beldezo));
            // Runs a second, as a browser does: Compass subscribes to Exited only after EnableRaisingEvents.
            File.WriteAllText(beldezo, "#!/bin/sh\necho \"$@\" > \"$0.ran\"\nsleep 1\n");
            Process.Start("chmod", $"+x \"{beldezo}\"").WaitForExit();
            using (new BusinessLogic.BusinessLogicTests.ConsoleAt(console))
            using (var servers = new ServersProcess())
            {
                SettingsIn(console, servers);
                // Compass's end is seen through FormClosed or IsDisposed, and either one counts.
                var window = new WebFrm { Link = servers.Url("portal") + "/CPWeb" };
                var closed = false;
                window.FormClosed += (sender, e) => closed = true;
                window.Show();
                using (CompassHost(out var baseUri))
                {
                    try
                    {
                        // The call runs on a task while Pump keeps this thread's messages moving,
                        // since the window the route acts on lives on this thread.
                        var launch = System.Threading.Tasks.Task.Run(() => Call(baseUri, "Console/UI/LaunchBELDEZO", "{\"token\":\"sso-1\"}"));
                        Pump(() => launch.IsCompleted);
                        Assert.Equal(HttpStatusCode.OK, launch.Result.Status);
                        // The POST body is saved unchanged as the SSO file.
                        Assert.Equal("{\"token\":\"sso-1\"}", File.ReadAllText(InputOutputOperations.CompassSsoFile));
                        Assert.False(window.Visible);
                        // beldezo ran, without a start address; its end ends Compass's window.
                        Pump(() => File.Exists(beldezo + ".ran") && (closed || window.IsDisposed));
                        // An empty line means beldezo was given no arguments.
                        Assert.Equal("", File.ReadAllText(beldezo + ".ran").Trim());
                        // The handler goes on to Application.Exit from beldezo's exit thread: let it end here.
                        var settle = Stopwatch.StartNew();
                        // The condition depends only on time, so messages go on being handled for
                        // 1.5 s while the exit handler finishes.
                        Pump(() => settle.ElapsedMilliseconds > 1500);
                    }
                    finally
                    {
                        // The SSO file is removed even when a check failed, so its content does
                        // not carry into another test.
                        File.Delete(InputOutputOperations.CompassSsoFile);
                        window.Dispose();
                    }
                }
            }
        }

        [Fact]
        public void LaunchLocalDriverRunsTheExamOnItsDriverAndShowsItsResult()
        {
            using (var servers = new ServersProcess())
            using (var layout = new ConsoleLayout())
            using (var driver = new DriverPlayer { Results = new { TimeInvolved = 1200, NumTestStarts = 1 } })
            {
                SettingsIn(layout.Root, servers);
                ProgramManager.Reset();
                var window = new WebFrm { Link = servers.Url("portal") + "/CPWeb" };
                window.Navigate();
                using (CompassHost(out var baseUri))
                {
                    try
                    {
                        // Reads the portal's examVersions list through its GET /_stub route and
                        // sends the first entry back as SelectedExam.
                        var exam = JArray.Parse(new WebClient().DownloadString(servers.Url("portal") + "/_stub/examVersions"))[0];
                        // 90012606 is the test center that SettingsIn sets; 7101 and 2001 are
                        // checked below as the uploaded exam and the window's candidate.
                        var request = new JObject
                        {
                            ["CandidateExamLaunch"] = new JObject
                            {
                                ["CandidateExam"] = new JArray(new JObject { ["CandidateExamID"] = 7101, ["CandidateID"] = 2001, ["TestingCenterID"] = 90012606, ["ExamVersionID"] = 5001, ["ExamFormID"] = 50010 })
                            },
                            ["SelectedExam"] = exam,
                            ["AcaCompOptIn"] = false
                        };
                        var launch = Call(baseUri, "Console/UI/LaunchLocalDriver", request.ToString());

                        // The route answers with an empty body, so its effects are checked
                        // instead: the driver got StartExam, the portal got an upload, and the
                        // window holds the candidate and the driver.
                        Assert.Equal("", launch.Body);
                        Assert.Contains(DriverFunction.StartExam, driver.Runs);
                        // The last entry of the uploads list is the newest; its Result is itself
                        // JSON text, so it is parsed a second time.
                        var uploaded = JObject.Parse((string)JArray.Parse(new WebClient().DownloadString(servers.Url("portal") + "/_stub/uploads")).Last["Result"]);
                        Assert.Equal(7101, (long)uploaded["EssentialData"]["CandidateExamID"]);
                        Assert.Equal(2001, window.CandidateId);
                        Assert.Equal("Obvorix.Driver.BusinessLogic.exe", window.DriverName);
                    }
                    finally
                    {
                        // The splash and the window are closed even on failure so they do not
                        // reach the next test.
                        global::Splash.Splash.CloseSplashScreen();
                        window.Dispose();
                    }
                }
            }
        }

        [Fact]
        public void XtremeRunStopsAtTheMachineIdAndItsStatusStepsReachTheHub()
        {
            using (var servers = new ServersProcess())
            {
                var console = NewConsole();
                SettingsIn(console, servers);

                // SignalRClient.Connect asks WMI for the machine's UUID first, which Mono does not have.
                var error = RunCompass(console, servers, $"HubUrl={servers.Url("hub")}/ HubName=ExamHub");
                Assert.True(error.Contains("System.NotImplementedException") && error.Contains("SignalRClient.Connect"), error);
                // The hub records every invocation it gets, and an empty record means the child
                // made none before it failed.
                Assert.Empty(JArray.Parse(new WebClient().DownloadString(servers.Url("hub") + "/_stub/hub/calls")));

                // Past that step, on a connection made as Connect makes it, the run's status steps reach the hub.
                var client = TELBEZOApplicationSettings.Instance.SignalRClient = new SignalRClient();
                var hub = new Microsoft.AspNet.SignalR.Client.HubConnection(servers.Url("hub") + "/");
                // The private hub and connection fields are filled and SetEndpoints invoked by
                // reflection; Start then runs negotiate and connect against the hub, which takes
                // ExamHub as the hub name from connectionData.
                typeof(SignalRClient).GetField("hub", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(client, hub);
                typeof(SignalRClient).GetField("connection", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(client, hub.CreateHubProxy("ExamHub"));
                typeof(SignalRClient).GetMethod("SetEndpoints", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(client, null);
                hub.Start().Wait();
                try
                {
                    client.Initializing();
                    client.AwaitRegID();
                    // The hub broadcasts RegistrationID with 880001 to every open connection, and
                    // the loop waits up to 10 s for the client to record it.
                    new WebClient().UploadString(servers.Url("hub") + "/_stub/send/RegistrationID", "[\"880001\"]");
                    for (var watch = Stopwatch.StartNew(); client.RegistrationID == null && watch.ElapsedMilliseconds < 10000;)
                    {
                        Thread.Sleep(50);
                    }
                    Assert.Equal("880001", client.RegistrationID);
                    client.Register();
                    // Dev is a platform the hub may ask for, not a sign that none came.
                    new WebClient().UploadString(servers.Url("hub") + "/_stub/send/Platform", "[\"dev\"]");
                    var awaited = Stopwatch.StartNew();
                    // Dev comes back from AwaitPlatform, in under 9 s.
                    Assert.Equal(ObvorixServerTypes.Dev, client.AwaitPlatform());
                    Assert.True(awaited.Elapsed < TimeSpan.FromSeconds(9), awaited.Elapsed.ToString());
                    client.AllUploadsDone();

                    // Takes the first argument of every Status call the hub recorded. Repeats and
                    // their order can vary, so the codes are compared distinct and sorted.
                    var statuses = JArray.Parse(new WebClient().DownloadString(servers.Url("hub") + "/_stub/hub/calls"))
                        .Where(call => (string)call["Method"] == "Status").Select(call => (int)call["Args"][0]).ToArray();
                    // Initializing is the client's first state, taken as acknowledged, so 101 may overtake 100 (and be sent again).
                    Assert.Equal(new[] { 100, 101, 102, 106, 109 }, statuses.Distinct().OrderBy(status => status));
                    // The hub acknowledges each Status with ReceiveStatusAck of the same code, and
                    // the last one it acknowledged is AllClientUploadsComplete.
                    Assert.Equal(SignalRClientStatusCodes.AllClientUploadsComplete, client.LastStatusServerReceived);
                }
                finally
                {
                    hub.Stop();
                    TELBEZOApplicationSettings.Instance.SignalRClient = null;
                }
            }
        }

        [Fact]
        public void MetricsStopAtTheRemoteRegistryUnderMonoAndOfficeVersionsComeFromTheRegistry()
        {
            var dir = NewDir() + "/";
            // Under Mono GatherMetrics fails with NotImplementedException, and it has written
            // nothing into the folder by then.
            Assert.Throws<NotImplementedException>(() => new ClientMetrics.ClientMetrics().GatherMetrics("90012606", dir));
            Assert.Empty(Directory.GetFiles(dir));

            // The next step, the Office versions: Word 2016 is installed, Outlook's key gives the bitness.
            const string office = @"SOFTWARE\Microsoft\Office\16.0";
            // The key is absent at first, so the values below are all this test's own; finally
            // deletes the whole 16.0 tree.
            Assert.Null(Microsoft.Win32.Registry.LocalMachine.OpenSubKey(office));
            try
            {
                using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(office + @"\Word\InstallRoot"))
                {
                    key.SetValue("Path", dir);
                }
                using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(office + @"\Outlook"))
                {
                    key.SetValue("Bitness", "x64");
                }
                // MosMetrics is created by name from the ClientMetrics assembly and
                // GetOfficeVersion invoked by reflection.
                var mos = Activator.CreateInstance(typeof(ClientMetrics.ClientMetrics).Assembly.GetType("ClientMetrics.MosMetrics"));
                var versions = (List<Obvorix.Common.Metrics.ClientMetricsOffice>)mos.GetType().GetMethod("GetOfficeVersion").Invoke(mos, null);
                var word = Assert.Single(versions);
                // Only Word has an InstallRoot, so there is a single entry: version 16.0 named
                // Office 2016, with bitness 64 from Outlook's x64.
                Assert.Equal(("Word", "16.0", "Office 2016", 64), (word.Product, word.Version, word.Name, word.Bitness));
            }
            finally
            {
                Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(office, false);
            }
        }
    }
}
