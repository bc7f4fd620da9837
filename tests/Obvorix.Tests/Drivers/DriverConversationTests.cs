/*
 * Drives the console's driver endpoints over HTTP against a running ServerHost. Each test instance
 * adds a HostDriver to ApiServerHost.Drivers with a random name, temp folders and start data for
 * candidate exam 42, then starts the server. Dispose stops the server, kills a driver process that
 * is still running and deletes the temp tree. Some tests write a shell script as the driver
 * program, start it through SaveStartDriver and then post the driver's replies to routes under
 * v1/Driver/{name}. Others post without starting any process. The NextDriverFunction header of
 * each reply names the step the console wants next, and the staged files are read back from the
 * upload folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Obvorix.Common;
using Obvorix.Data;
using Obvorix.Data.Drivers;
using Obvorix.Data.Enums;
using Obvorix.Drivers;
using Xunit;
using static Obvorix.Common.ObvorixTestCenterFrameworkDefines;

namespace Obvorix.Tests.Drivers
{
    /// <summary>
    /// The console side of the driver protocol over 006's ServerHost on the Nancy stand-in:
    /// ApiServerHost starts a driver program with the console's URI, either a script that only
    /// waits while the test posts to DriverModule as the driver does, or the driver itself (018).
    /// </summary>
    public class DriverConversationTests : IDisposable
    {
        /// <summary>
        /// A unique temp root per instance, so repeated or parallel runs do not share files.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "obvorix-drivers-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The same DriverName is the file name of the driver program and the route segment that
        /// ApiServerHost uses to find this host.
        /// </summary>
        private readonly HostDriver _host;

        public DriverConversationTests()
        {
            // Compass/Drivers holds the program, and Compass/Data is where the exam's track file
            // appears after Init.
            var driverPath = Path.Combine(_root, "Compass", "Drivers");
            Directory.CreateDirectory(driverPath);
            Directory.CreateDirectory(Path.Combine(_root, "Compass", "Data"));
            _host = new HostDriver
            {
                DriverName = "driver" + Guid.NewGuid().ToString("N"),
                DriverPath = driverPath,
                UploadDirectory = Path.Combine(_root, "Upload"),
                StartExamData = new ExamStartData { CandidateExamID = 42, CandidateID = "2001" },
                RunProcess = true
            };
            // The list is static, so the random DriverName keeps hosts added by other instances
            // apart.
            ApiServerHost.Drivers.Add(_host);
            ServerHost.Instance.Start();
        }

        public void Dispose()
        {
            ServerHost.Instance.Dispose();
            // HasExited == false holds only for a started process that is still running; a null
            // DriverProcess gives null, so nothing is killed.
            if (_host.DriverProcess?.HasExited == false)
            {
                _host.DriverProcess.Kill();
            }
            Directory.Delete(_root, true);
        }

        /// <summary>The driver program: waits, and never calls the console itself.</summary>
        private void WriteDriver(string script)
        {
            var file = Path.Combine(_host.DriverPath, _host.DriverName);
            // The sh shebang and chmod +x make the file runnable, so these tests need a Unix-like
            // system with sh and chmod.
            File.WriteAllText(file, "#!/bin/sh\n" + script + "\n");
            Process.Start("chmod", $"+x \"{file}\"").WaitForExit();
        }

        /// <summary>Queues the step and starts the driver; returns once the program runs.</summary>
        private Task Start(DriverFunction? step)
        {
            // SaveStartDriver waits for the whole driver run, so it runs on a pool thread and the
            // caller gets its task to wait on.
            var run = Task.Run(() => ApiServerHost.SaveStartDriver(_host, step));
            var watch = Stopwatch.StartNew();
            // Polls every 50 ms for up to 20 s until the console has set DriverProcess, so the
            // later posts meet a running program.
            while (_host.DriverProcess == null && watch.ElapsedMilliseconds < 20000)
            {
                Thread.Sleep(50);
            }
            Assert.NotNull(_host.DriverProcess);
            return run;
        }

        private (string Next, JToken Body) Call(string method, string route, object request = null)
        {
            // Routes are resolved against ServerHost.ConsoleUri under v1/Driver/{DriverName}/.
            var web = (HttpWebRequest)WebRequest.Create(new Uri(ServerHost.ConsoleUri, $"v1/Driver/{_host.DriverName}/{route}"));
            web.Method = method;
            // A POST always sends a body with its ContentLength, an empty one when there is no
            // request; a GET sends one only when a request object is given.
            if (request != null || method == "POST")
            {
                var bytes = Encoding.UTF8.GetBytes(request == null ? "" : JsonConvert.SerializeObject(request));
                web.ContentLength = bytes.Length;
                using (var stream = web.GetRequestStream())
                {
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
            using (var response = (HttpWebResponse)web.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                var body = reader.ReadToEnd();
                // An empty body becomes null, so callers can use Assert.Null on replies that have
                // no content.
                return (response.Headers["NextDriverFunction"], body == "" ? null : JToken.Parse(body));
            }
        }

        /// <summary>
        /// Shapes a successful driver reply: the result as ResultObj plus CompletedSuccessfully set
        /// to true.
        /// </summary>
        private (string Next, JToken Body) Post(string route, object result = null) =>
            Call("POST", route, new { ResultObj = result, CompletedSuccessfully = true });

        private string Uploaded(string name) => File.ReadAllText(Path.Combine(_host.UploadDirectory, name));

        [Fact]
        public void ExamRunsFromStartDataToCleanupAndLeavesItsFilesForUpload()
        {
            // exec makes sleep replace the shell, so the process that Dispose kills is the one
            // still running.
            WriteDriver("exec sleep 60");
            var run = Start(DriverFunction.StartAnExam);

            // Init answers StartExam with the start data as its body and writes 42.track under
            // Compass/Data.
            var init = Post("Init");
            Assert.Equal("StartExam", init.Next);
            Assert.Equal(42, (int)init.Body["CandidateExamID"]);
            var track = Path.Combine(_root, "Compass", "Data", "42.track");
            Assert.True(File.Exists(track));

            // The results end the console's wait; the exam's wait is the long one.
            Assert.Equal("GetActivityLog", Post("CurrentExam/Results", new { Score = 700 }).Next);
            // Posting the results ends SaveStartDriver's wait, so the run finishes without
            // TimedOut and with ResultData taken from the posted Score.
            Assert.True(run.Wait(10000));
            Assert.False(_host.TimedOut);
            Assert.Equal(700, (int)((dynamic)_host.ResultData).Score);

            // Each later reply asks for the next file: bin file, driver log, then the cleanup.
            Assert.Equal("GetResultBinFile", Post("CurrentExam/ActivityLog", "activity").Next);
            var bin = Path.Combine(_root, "results.zip");
            File.WriteAllText(bin, "zip");
            Assert.Equal("GetDriverLog", Post("CurrentExam/ResultBinFile", bin).Next);
            var log = Post("DriverLog", "driver log");
            Assert.Equal("CleanupExam", log.Next);
            // The DriverLog reply carries the candidate exam id 42 for CleanupExam, and the track
            // file is already gone.
            Assert.Equal(42, (int)log.Body);
            Assert.False(File.Exists(track));
            Assert.Equal("READY_FOR_TASLIST", Post("CurrentExam/CleanUp").Next);

            // Staged names put the candidate exam id 42 in front of ActivityLog.log,
            // Results_Bin.zip and Driver.log.
            Assert.Equal("activity", Uploaded("42ActivityLog.log"));
            Assert.Equal("zip", Uploaded("42Results_Bin.zip"));
            Assert.Equal("driver log", Uploaded("42Driver.log"));
            // ExamFiles lists the two logs but not the bin zip.
            Assert.Equal(new[] { "42ActivityLog.log", "42Driver.log" }, _host.ExamFiles);
            Assert.True(_host.FilesReady && _host.IsErrorLogCleaned);
        }

        [Fact]
        public void FailedResultsOrFilesTakeTheDriverLogAndCloseWithoutCleaningUpTheExam()
        {
            _host.NextCommand = DriverFunction.READY_FOR_TASLIST;
            // A failed reply carries ErrorObj; the console records it in DriverErrors, writes it
            // to 42ErrorLog.log, leaves ResultData null and asks for the driver log instead of the
            // activity log.
            var failed = Call("POST", "CurrentExam/Results", new { ErrorObj = "engine crashed", CompletedSuccessfully = false });
            Assert.Equal("GetDriverLog", failed.Next);
            Assert.Contains(_host.DriverErrors, e => e.Message == "engine crashed");
            Assert.Contains("engine crashed", Uploaded("42ErrorLog.log"));
            Assert.Null(_host.ResultData);

            // After the failure, the driver log leads to Close rather than CleanupExam.
            Assert.Equal("Close", Post("DriverLog", "driver log").Next);
            Assert.True(_host.FilesReady);

            // With no upload folder the bin file cannot be staged, and the driver is let go.
            _host.UploadDirectory = null;
            // The results.zip path here was never written, and the reply is still Close.
            Assert.Equal("Close", Post("CurrentExam/ResultBinFile", Path.Combine(_root, "results.zip")).Next);
        }

        [Fact]
        public void ResultsWithoutABodyAndAnActivityLogWithoutExamDataAreAnswered()
        {
            // Results sent with no body are answered and leave the exam not ready for cleanup.
            _host.IsReadyForCleanup = true;
            // No body at all, not even CompletedSuccessfully, still gets GetActivityLog and clears
            // IsReadyForCleanup.
            Assert.Equal("GetActivityLog", Call("POST", "CurrentExam/Results").Next);
            Assert.False(_host.IsReadyForCleanup);

            // An activity log sent while no exam data is held is still staged for upload.
            _host.StartExamData = null;
            Assert.Equal("Close", Post("CurrentExam/ActivityLog", "activity").Next);
            // Without exam data there is no id prefix, so the file is a plain ActivityLog.log.
            Assert.Equal("activity", Uploaded("ActivityLog.log"));
        }

        [Fact]
        public void WithoutExamDataTheBinFileAndDriverLogAreTakenAndTheLogInProgressCountsAsUploaded()
        {
            // With no exam data, the bin file marks the log in progress uploaded and the driver log is still taken.
            _host.StartExamData = null;
            // A log in the ExamInProcess state, whose UploadSuccessful is set once the bin file
            // arrives.
            var inProgress = new Log { LogId = Path.Combine("logs", "7", "run.log"), State = DriverState.ExamInProcess };
            _host.LogIds = new List<Log> { inProgress };
            var bin = Path.Combine(_root, "results.zip");
            File.WriteAllText(bin, "zip");
            Assert.Equal("Close", Post("CurrentExam/ResultBinFile", bin).Next);
            Assert.True(inProgress.UploadSuccessful);
            Assert.Equal("zip", Uploaded("Results_Bin.zip"));
            Assert.Equal("Close", Post("DriverLog", "driver log").Next);
            Assert.Equal("driver log", Uploaded("Driver.log"));
        }

        [Fact]
        public void OnlyAnAvailabilityRunGoesOnWhenTheDriverEndsWithoutInit()
        {
            var started = new List<DriverFunction>();
            // Records NextCommand each time the global framework event reports that the driver
            // timer started; it is unsubscribed in finally so later tests do not feed it.
            TELBEZOFrameworkEventDelegate handler = (type, data) =>
            {
                if (type == TELBEZOFrameworkEventType.DriverTimerStarted) started.Add(_host.NextCommand);
            };
            // The program exits after one second and never calls Init.
            WriteDriver("sleep 1");
            TELBEZOFrameworkGlobalEvent += handler;
            try
            {
                _host.NextCommand = DriverFunction.AreExamsAvailable;
                // The first run has no queued step and NextCommand AreExamsAvailable, the second
                // queues StartExam; only the first starts the driver timer, so started holds
                // exactly one entry.
                Assert.True(Start(null).Wait(20000));
                Assert.True(Start(DriverFunction.StartExam).Wait(20000));
            }
            finally
            {
                TELBEZOFrameworkGlobalEvent -= handler;
            }
            Assert.Equal(DriverFunction.AreExamsAvailable, Assert.Single(started));
        }

        [Fact]
        public void TheDriverProgramReportsWhichExamsItCanRunAndClosesWhenTold()
        {
            var root = Path.Combine(_root, "Console");
            // Four ".." steps up from the test's base directory reach the sibling project's
            // layout.sh, which builds a console tree under root that contains Drivers/Obvorix.
            var layout = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "018_ObvorixDriverBusinessLogic", "layout.sh");
            Process.Start("bash", $"\"{Path.GetFullPath(layout)}\" \"{root}\"").WaitForExit();
            _host.DriverPath = Path.Combine(root, "Drivers", "Obvorix");
            _host.DriverName = "Obvorix.Driver.BusinessLogic.exe";
            // Seeded with the opposite answers, so the assertions show that the driver program
            // overwrote both.
            _host.ExamsAvailable.Exams["SAMPLE"] = false;
            _host.ExamsAvailable.Exams["NOPE"] = true;

            Assert.True(Start(DriverFunction.AreExamsAvailable).Wait(60000));
            Assert.True(_host.DriverProcess.HasExited);
            Assert.True(_host.ExamsAvailable.Exams["SAMPLE"]);
            Assert.False(_host.ExamsAvailable.Exams["NOPE"]);
        }

        [Fact]
        public void PingCarriesPauseAndResumeFromTheConsoleAndTheDriversOwnReportsAreAcknowledged()
        {
            _host.NextCommand = DriverFunction.READY_FOR_TASLIST;
            // With nothing pending, Ping returns NextCommand.
            Assert.Equal("READY_FOR_TASLIST", Call("GET", "Ping").Next);

            // A pause from the console returns no body; the next Ping carries Pause with exam id
            // 42, and a resume's seconds come back on the following Ping as Resume with 60, after
            // which Ping falls back to NextCommand.
            Assert.Null(Call("POST", "PauseExam", new { }).Body);
            var pause = Call("GET", "Ping");
            Assert.Equal("Pause", pause.Next);
            Assert.Equal(42, (int)pause.Body);

            Post("ResumeExam", new { TimeinSeconds = 60 });
            var resume = Call("GET", "Ping");
            Assert.Equal("Resume", resume.Next);
            Assert.Equal(60, (int)resume.Body);
            Assert.Equal("READY_FOR_TASLIST", Call("GET", "Ping").Next);

            // The driver's own Pause and Resume are acknowledged, and a HealthCheck reply is
            // answered Close and sets IsHealthCheckCompleted and IsRunnable.
            Assert.Equal("Paused", Post("Pause").Next);
            Assert.Equal("READY_FOR_TASLIST", Post("Resume").Next);
            Assert.Equal("Close", Post("HealthCheck", new { IsRunnable = true }).Next);
            Assert.True(_host.IsHealthCheckCompleted && _host.IsRunnable);
        }
    }
}
