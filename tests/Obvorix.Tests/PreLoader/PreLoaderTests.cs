/*
 * Runs the pre-loader against a throwaway console folder, throwaway registry values and a local
 * update service, then checks which native programs it starts. The constructor saves the two HKLM
 * values, builds the two programs from C source, points the registry at the temp folder and at
 * port 8781, and waits until the service answers. Dispose stops the static watchers, kills every
 * process still running, restores the registry and deletes the files. Each program logs one line
 * per start, which Started reads. Trigger rewrites a watched file until beldezo.exe has logged a
 * start.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CompassPreLoader;
using Microsoft.Win32;
using Obvorix.Common;
using QuavoRix;
using Xunit;

namespace Obvorix.Tests.PreLoader
{
    /// <summary>
    /// Lays out what the pre-loader looks for: the console folder (HKLM Uninstall\Console 8) with
    /// beldezo_uat\beldezo.exe, Compass.exe beside Obvorix.Common.dll, the update service (stubs/Servers)
    /// named by HKLM ObvorixNow\Url. Compass.exe and beldezo.exe are native stand-ins (Data/PreLoader/StandIn.c),
    /// which Mono names by their file as the pre-loader's process look-ups expect; each writes its
    /// arguments to its own path + ".log".
    /// </summary>
    public sealed class PreLoaderTests : IDisposable
    {
        /// <summary>
        /// A new folder per test instance, so each test's beldezo.exe and its log start empty.
        /// </summary>
        private readonly string _console = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "preloader-" + Guid.NewGuid().ToString("N"))).FullName;
        /// <summary>
        /// Compass.exe is built into the test output folder next to the assembly holding
        /// ReflectionUtilities, and Dispose deletes it and its log.
        /// </summary>
        private readonly string _compass = Path.Combine(Path.GetDirectoryName(typeof(ReflectionUtilities).Assembly.Location), "Compass.exe");
        private readonly string _beldezo;
        private readonly Process _servers;
        /// <summary>
        /// Every process launched through Start, so that Dispose can kill the ones still running.
        /// </summary>
        private readonly System.Collections.Generic.List<Process> _started = new System.Collections.Generic.List<Process>();
        /// <summary>
        /// The values as found before the test, or null when absent; Set turns a null back into a
        /// deleted value.
        /// </summary>
        private readonly object _oldConsole = Get(RegistryUtilities.ConsoleUninstallKey, "InstallLocation"), _oldUpdate = Get(RegistryUtilities.UpdateServiceKey, "Url");

        public PreLoaderTests()
        {
            _beldezo = Path.Combine(Directory.CreateDirectory(Path.Combine(_console, "beldezo_uat")).FullName, "beldezo.exe");
            StandIn(_compass);
            StandIn(_beldezo);
            Set(RegistryUtilities.ConsoleUninstallKey, "InstallLocation", _console);
            Set(RegistryUtilities.UpdateServiceKey, "Url", "http://127.0.0.1:8781/");
            _servers = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Servers.exe") + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            // A refused connection makes Stub return null, so the wait goes on polling until the
            // service is up and its stub route reads false.
            Wait(() => Stub("update/isProd") == "false", "the update service");
        }

        public void Dispose()
        {
            // The watchers are static and would go on starting beldezo for later tests' files.
            foreach (string watcher in new[] { "_beldezoFileWatcher", "_beldezoExamLaunchWatcher" })
            {
                ((FileSystemWatcher)typeof(BeldezoLoader).GetField(watcher, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))?.Dispose();
            }
            // The service is stopped before the registry is put back, and processes from Start are
            // killed only if they have not exited.
            if (!_servers.HasExited) _servers.Kill();
            _started.Where(p => !p.HasExited).ToList().ForEach(p => p.Kill());
            Set(RegistryUtilities.ConsoleUninstallKey, "InstallLocation", _oldConsole);
            Set(RegistryUtilities.UpdateServiceKey, "Url", _oldUpdate);
            // File.Delete does nothing for a missing file, so tests that never wrote these trigger
            // files still clean up without error.
            File.Delete(InputOutputOperations.CompassSsoFile);
            File.Delete(InputOutputOperations.CompassExamLaunchFile);
            File.Delete(_compass);
            File.Delete(_compass + ".log");
            // Removes beldezo.exe, its log and anything else built into the folder.
            Directory.Delete(_console, true);
        }

        /// <summary>
        /// Null when either the key or the value is missing.
        /// </summary>
        private static object Get(string key, string name) => Registry.LocalMachine.OpenSubKey(key)?.GetValue(name);

        private static void Set(string key, string name, object value)
        {
            using (RegistryKey opened = Registry.LocalMachine.CreateSubKey(key))
            {
                // A null deletes the value, and false keeps a value that is already missing from
                // throwing.
                if (value == null) opened.DeleteValue(name, false);
                else opened.SetValue(name, value);
            }
        }

        private static void StandIn(string path)
        {
            // Compiles the C source with the system cc into a native program at path; a nonzero
            // exit fails the test.
            Process cc = Process.Start(new ProcessStartInfo("cc", $"-o \"{path}\" \"{Path.Combine(TestPaths.DataDir, "PreLoader", "StandIn.c")}\"") { UseShellExecute = false });
            cc.WaitForExit();
            Assert.Equal(0, cc.ExitCode);
        }

        private static string Stub(string path)
        {
            // Reads a value from the service's _stub route with its JSON quotes trimmed; an
            // unreachable service gives null instead of throwing.
            try { return new WebClient().DownloadString("http://127.0.0.1:8781/_stub/" + path).Trim('"'); }
            catch (WebException) { return null; }
        }

        private static void Wait(Func<bool> done, string what)
        {
            // Up to 600 checks 100 ms apart, about a minute; the final check alone decides the
            // assertion.
            for (int i = 0; i < 600 && !done(); i++) Thread.Sleep(100);
            Assert.True(done(), "waited for " + what);
        }

        /// <summary>
        /// Writes the file the pre-loader watches until beldezo starts: a write made before the
        /// new watcher is in place goes unseen.
        /// </summary>
        private void Trigger(string file, string content)
        {
            // Up to 30 writes, each followed by up to 2 s of polling (20 × 100 ms) for beldezo's
            // log to gain a line.
            for (int i = 0; i < 30 && Started(_beldezo).Length == 0; i++)
            {
                File.WriteAllText(file, content);
                for (int j = 0; j < 20 && Started(_beldezo).Length == 0; j++) Thread.Sleep(100);
            }
            Assert.True(Started(_beldezo).Length > 0, "waited for beldezo.exe");
        }

        /// <summary>
        /// Each line is the arguments of one start of that program; an empty array when it has
        /// never run.
        /// </summary>
        private static string[] Started(string standIn) => File.Exists(standIn + ".log") ? File.ReadAllLines(standIn + ".log") : new string[0];

        private Process Start(string file, string args = "")
        {
            var start = new ProcessStartInfo(file, args) { UseShellExecute = false };
            // MONO_IOMAP=all makes Mono's file lookups ignore differences in case and path
            // separators.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            _started.Add(Process.Start(start));
            return _started.Last();
        }

        private Process RunPreLoader(string args) => Start("mono", $"\"{Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CompassPreLoader.exe")}\" {args}");

        [Fact]
        public void FirstLaunchAppliesTheTestCentreStartsCompassOnceAndWatchesForTheSsoFile()
        {
            // Calls Program's private CompassCenterSetup with a /TestCenterID argument, then reads
            // back the customer ID the service was sent.
            typeof(BeldezoLoader).Assembly.GetType("CompassPreLoader.Program").GetMethod("CompassCenterSetup", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { new[] { "/TestCenterID=90012607" } });
            Assert.Equal("90012607", Stub("update/settings/testCenter/customerID"));

            // As Program runs it when started as administrator (root under Mono).
            var form = new QuavoRixFrm(true);
            // Runs the form's message loop until the form closes itself, after which Compass.exe
            // must have started exactly once.
            Application.Run(form);
            Assert.True(form.IsDisposed);
            Wait(() => Started(_compass).Length == 1, "Compass.exe");

            new BeldezoLoader();
            Trigger(InputOutputOperations.CompassSsoFile, "{}");
            // An empty first line means the SSO file starts beldezo with no arguments.
            Assert.Equal("", Started(_beldezo)[0]);
            // Gives a late second start of Compass.exe a second to reach its log before the single
            // start is checked.
            Thread.Sleep(1000);
            Assert.Single(Started(_compass));
        }

        [Fact]
        public void TheExamLaunchFileStartsBeldezoWithItsUrlAndBeldezoExitingEndsCompass()
        {
            Process compass = Start(_compass);
            new BeldezoLoader();
            // The launchUrl holds quotes and an ampersand, so the check covers their reaching
            // beldezo's arguments unchanged.
            Trigger(InputOutputOperations.CompassExamLaunchFile, "{\"launchUrl\": \"http://127.0.0.1:8000/exam?id=7&name=\\\"A B\\\"\"}");
            // beldezo.exe reads this as /url followed by the URL (021 Program).
            Assert.Equal("/urlhttp://127.0.0.1:8000/exam?id=7&name=\"A B\"", Started(_beldezo)[0]);
            // The Compass.exe started here must exit within a minute of beldezo exiting.
            Assert.True(compass.WaitForExit(60000));
        }

        [Fact]
        public void RestartClosesTheRunningCompass()
        {
            Process compass = Start(_compass);
            Wait(() => Started(_compass).Length == 1, "Compass.exe");
            RunPreLoader("/Restart");
            Assert.True(compass.WaitForExit(60000));
        }

        [Fact]
        public void Launch2LeavesTheFirstLaunchPreLoaderRunningWhereAFirstLaunchClosesIt()
        {
            // Built under the pre-loader's own name, so the runs below see it as an earlier
            // pre-loader that is still running.
            string earlier = Path.Combine(_console, "CompassPreLoader.exe");
            StandIn(earlier);
            Process waiting = Start(earlier);
            // /LAUNCH2 must finish within a minute without ending it, while a run with no
            // arguments must then end it.
            Assert.True(RunPreLoader("/LAUNCH2").WaitForExit(60000));
            Assert.False(waiting.HasExited);
            RunPreLoader("");
            Assert.True(waiting.WaitForExit(60000));
        }
    }
}
