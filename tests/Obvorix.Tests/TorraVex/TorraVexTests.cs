/*
 * These tests start TorraVex.exe as a separate mono process over a temporary Compass folder and
 * check what it leaves behind. NewCompass makes the folder with its Data subfolder, and Driver
 * builds a driver folder with a working log for an exam. Track writes a JSON track file that
 * points at a driver folder and is dated a given number of days back. RunTorraVex writes the
 * install locations into a scratch registry next to the Compass folder, runs the process, and
 * returns its log. The assertions then look at Results\Upload, the working folder, the track files
 * and that log.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Newtonsoft.Json;
using Xunit;

namespace Obvorix.Tests.TorraVex
{
    /// <summary>
    /// TorraVex.exe runs as the README starts it: under Mono, with its registry values in a scratch
    /// registry (MONO_REGISTRY_PATH) and the driver stand-in as WTD.Driver.exe in the exam's driver folder.
    /// </summary>
    public class TorraVexTests
    {
        /// <summary>
        /// The test output folder, which holds TorraVex.exe, the driver executable and
        /// Newtonsoft.Json.dll to copy from.
        /// </summary>
        private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        private const string Uninstall = @"software\microsoft\windows\currentversion\uninstall\";

        private static string NewCompass()
        {
            var compass = Path.Combine(Path.GetTempPath(), "torravex-" + Guid.NewGuid().ToString("N"), "Compass");
            Directory.CreateDirectory(Path.Combine(compass, "Data"));
            return compass;
        }

        /// <summary>A driver folder holding driverFile as WTD.Driver.exe and a working file for exam id.</summary>
        private static string Driver(string compass, string folder, string driverFile, string id)
        {
            var dir = Path.Combine(compass, folder);
            Directory.CreateDirectory(Path.Combine(dir, "working"));
            // Whatever file is passed is copied as WTD.Driver.exe; the obsolete-driver test passes
            // Newtonsoft.Json.dll here.
            File.Copy(Path.Combine(Bin, driverFile), Path.Combine(dir, "WTD.Driver.exe"));
            File.Copy(Path.Combine(Bin, "Newtonsoft.Json.dll"), Path.Combine(dir, "Newtonsoft.Json.dll"), true);
            // Its content, "activity of id", is what the upload's ActivityLog file is later
            // compared with.
            File.WriteAllText(Path.Combine(dir, "working", id + ".log"), "activity of " + id);
            return dir;
        }

        private static string Track(string compass, string id, string driverDir, int daysOld)
        {
            var file = Path.Combine(compass, "Data", id + ".track");
            // ExamStartDate is daysOld days before now. The tests use 8 days for files that are
            // processed and 2 for one that stays, so TorraVex's age limit lies between them.
            File.WriteAllText(file, JsonConvert.SerializeObject(new
            {
                CandidateID = "2001", CandidateExamID = id, ExamStartDate = DateTime.Now.AddDays(-daysOld), PathToWTD = driverDir, StoreDirectory = file,
                ExamStartData = new { CandidateExamID = long.Parse(id), CandidateID = "2001", ExamVersionID = 5001, ExamFormID = 7, ExternalProgramID = 12, CenterID = 90012606, Language = "ENU" }
            }));
            return file;
        }

        private static void SetRegistry(string registry, string key, string name, string value)
        {
            // Each registry key becomes a folder under LocalMachine, with backslashes turned into
            // path separators, and its values are kept in values.xml.
            var dir = Path.Combine(registry, "LocalMachine", key.Replace('\\', '/'));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "values.xml"), $"<values><value name=\"{name}\" type=\"string\">{value}</value></values>");
        }

        /// <summary>Runs TorraVex.exe for the console folder and gives its log.</summary>
        private static string RunTorraVex(string compass)
        {
            var registry = Path.Combine(Path.GetDirectoryName(compass), "registry");
            // TorraVex finds the Compass folder through the "console 8" entry and its own install
            // folder through the "compasslocal" entry.
            SetRegistry(registry, Uninstall + "console 8", "InstallLocation", compass);
            SetRegistry(registry, Uninstall + "compasslocal", "InstallLocation", Bin);
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, "TorraVex.exe") + "\"") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = registry;
            // MONO_IOMAP=all has Mono ignore case and backslash differences in the paths TorraVex
            // uses.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var process = Process.Start(start))
            {
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                // After 60 seconds the process is killed, and the log is read anyway.
                if (!process.WaitForExit(60000))
                {
                    process.Kill();
                }
            }
            return File.ReadAllText(Path.Combine(compass, "Logs", "TorraVex.log"));
        }

        [Fact]
        public void OldTrackFileRunsItsDriverAndStoresTheResultsForUpload()
        {
            var compass = NewCompass();
            var wtd = Driver(compass, "WTD", "WTD.Driver.exe", "880001");
            // A results .json for the exam, which 880004's test leaves out to get the
            // missing-results path.
            File.WriteAllText(Path.Combine(wtd, "working", "880001.json"), "{\"CandidateExamID\":880001,\"TimeInvolved\":1200,\"NumTestStarts\":1}");
            File.WriteAllText(Path.Combine(wtd, "working", "880001.zip"), "bin");
            var track = Track(compass, "880001", wtd, 8);
            var upload = Directory.CreateDirectory(Path.Combine(compass, "Results", "Upload")).FullName;
            File.WriteAllText(Path.Combine(upload, "880001Results_Bin.zip"), "from an earlier run");

            var log = RunTorraVex(compass);

            Assert.Equal("activity of 880001", File.ReadAllText(Path.Combine(upload, "880001ActivityLog.log")));
            Assert.Equal("bin", File.ReadAllText(Path.Combine(upload, "880001Results_Bin.zip")));
            Assert.Contains("GetDriverLog for exam 880001", File.ReadAllText(Path.Combine(upload, "880001Driver.log")));
            Assert.Empty(Directory.GetFiles(Path.Combine(wtd, "working")));
            Assert.False(File.Exists(track));
            // The upload that follows first asks Windows' service manager about the update service
            // (UpdateServiceHandler), which Mono does not implement.
            Assert.Contains("Preparing NOINCO files for upload", log);
        }

        [Fact]
        public void TooNewTrackFileStaysAndOneWithAnObsoleteDriverIsRemoved()
        {
            var compass = NewCompass();
            // Two days old, so TorraVex leaves it in place.
            var recent = Track(compass, "880002", Driver(compass, "WTD", "WTD.Driver.exe", "880002"), 2);
            // Eight days old, but its WTD.Driver.exe is not a driver, so the track file is removed
            // as obsolete.
            var obsolete = Track(compass, "880003", Driver(compass, "OldWTD", "Newtonsoft.Json.dll", "880003"), 8);

            var log = RunTorraVex(compass);

            Assert.True(File.Exists(recent));
            Assert.False(File.Exists(obsolete));
            Assert.Contains("Obsolete driver found", log);
            Assert.Contains("***TORRAVEX Finished", log);
        }

        [Fact]
        public void TrackFileWithoutItsDriverIsSkippedAndTheNextOneIsProcessed()
        {
            // Files in Data are listed before those in its subfolders, so the one without a driver comes first.
            var compass = NewCompass();
            // The driver path points at a folder that is never created.
            Track(compass, "880005", Path.Combine(compass, "Missing"), 8);
            var later = Directory.CreateDirectory(Path.Combine(compass, "Data", "later")).FullName;
            // The processed track file is moved to a subfolder of Data so that it is listed after
            // the one without a driver.
            File.Move(Track(compass, "880006", Driver(compass, "WTD", "WTD.Driver.exe", "880006"), 8), Path.Combine(later, "880006.track"));

            var log = RunTorraVex(compass);

            Assert.Contains("Starting results process for file 880006", log);
            Assert.Equal("activity of 880006", File.ReadAllText(Path.Combine(compass, "Results", "Upload", "880006ActivityLog.log")));
            Assert.Contains("***TORRAVEX Finished", log);
        }

        [Fact]
        public void AnActivityLogThatCannotBeWrittenIsNotTakenAndTheDriverCleansUpItsLog()
        {
            var compass = NewCompass();
            Track(compass, "880007", Driver(compass, "WTD", "WTD.Driver.exe", "880007"), 8);
            // A folder with the activity log's name keeps the file from being written there.
            Directory.CreateDirectory(Path.Combine(compass, "Results", "Upload", "880007ActivityLog.log"));

            var log = RunTorraVex(compass);

            Assert.Contains("Next Function: CleanupLog", log);
            Assert.DoesNotContain("Next Function: GetResultBinFile", log);
            Assert.Contains("***TORRAVEX Finished", log);
        }

        [Fact]
        public void EachRouteAnswersTheNextStepAndTheDriversErrorsAreLogged()
        {
            var compass = NewCompass();
            var wtd = Driver(compass, "WTD", "WTD.Driver.exe", "880004");
            var track = Track(compass, "880004", wtd, 8);
            var taken = new TcpListener(IPAddress.Loopback, 3581);
            try { taken.Start(); } catch (SocketException) { } // whoever holds it, TorraVex must take another port

            string log;
            // The listener is stopped even if the run throws.
            try { log = RunTorraVex(compass); } finally { taken.Stop(); }

            var upload = Path.Combine(compass, "Results", "Upload");
            var steps = File.ReadAllText(Path.Combine(upload, "880004Driver.log"));
            Assert.DoesNotContain("localhost:3581/", steps);
            // The driver is called in this order: results, activity log, result bin file, driver
            // log.
            Assert.Matches("GetResults for exam 880004\\s+GetActivityLog for exam 880004\\s+GetResultBinFile for exam 880004\\s+GetDriverLog for exam 880004", steps);
            // No .json was written for 880004, so the driver reports the missing results in its
            // error log.
            Assert.Contains("No .json file for exam 880004", File.ReadAllText(Path.Combine(upload, "880004ErrorLog.log")));
            Assert.Contains("BRIDATOR Driver did not calculate the results No .json file", log);
            Assert.Contains("Calling GetResults resulted in null ExamResultData", log);
            Assert.Contains("***TORRAVEX Finished", log);
            Assert.False(File.Exists(track));
        }
    }
}
