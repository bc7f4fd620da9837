using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Obvorix.Driver.BusinessLogic;
using Obvorix.Driver.Common;
using Obvorix.Driver.Data.Api;
using Obvorix.SecureBrowser;
using Xunit;

namespace Obvorix.Tests.Driver
{
    /// <summary>
    /// An exam on the sample in Data/Driver/ExamContent, run in this process by
    /// ExamProcessor.StartExam with its secure browser form, in QA mode (the lockdown service cannot
    /// be reached under Mono, see the README), with the test in the page's place and then the console's.
    /// </summary>
    public class ExamRunTests
    {
        private static string Call(string method, string route, string body = null)
        {
            var request = WebRequest.Create(WebServer.WebUri + route);
            request.Method = method;
            body = body ?? (method == "POST" ? "" : null);
            if (body != null)
            {
                var bytes = Encoding.UTF8.GetBytes(body);
                using (var stream = request.GetRequestStream()) stream.Write(bytes, 0, bytes.Length);
            }
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }

        private static JObject Json(string method, string route, string body = null) => JObject.Parse(Call(method, route, body));

        private static string State(int rawScore, string answer, string comment = null) =>
            new JObject { ["ResponseData"] = new JArray(new JObject { ["RawScore"] = rawScore, ["LessonStatus"] = "completed" }), ["RestoreState"] = answer, ["userComments"] = comment }.ToString();

        [Fact]
        public void ExamServesItemsRecordsAnswersAndReportsResultsToTheConsole()
        {
            Assert.Equal(0, FakeConsole.Run("bash", $"\"{Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "https-cert.sh")}\""));
            var start = new ExamStartData
            {
                ExamID = "SAMPLE",
                ExamContentPath = Path.Combine(TestPaths.DataDir, "Driver", "ExamContent"),
                ExamFormName = "Form_A",
                CandidateExamID = 42,
                IV = Encoding.ASCII.GetBytes("ObvorixSampleIV!"),
                IsAutomated = true,
                QAMode = true
            };
            // StartExam loads ..\..\SecureBrowser25\SecureBrowser.dll from the driver as loaded (the
            // runner may shadow-copy it); Mono gives it the browser already loaded here.
            var browserDir = Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(typeof(ExamProcessor).Assembly.Location), "..", "..", "SecureBrowser25")).FullName;
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SecureBrowser.dll"), Path.Combine(browserDir, "SecureBrowser.dll"), true);
            var processor = new ExamProcessor(start);
            var exam = new Thread(processor.StartExam);
            exam.Start();
            Thread browserThread = null;
            try
            {
                LockdownBrowserFormCef form = null;
                for (int i = 0; i < 300 && form == null; i++)
                {
                    Thread.Sleep(100);
                    form = UI.UiTest.OpenForms<LockdownBrowserFormCef>().FirstOrDefault(f => f.Visible);
                }
                Assert.NotNull(form);
                // The browser thread's loop outlives the form (Application.Run without a form), and Mono's
                // ExitThread posts its quit to another thread when the loop has no form: the thread is aborted
                // once the exam is over, so its loop does not share the X connection with later tests.
                form.Invoke(new MethodInvoker(() => browserThread = Thread.CurrentThread));

                // The tutorial page, and the tutorial and item content through FileHandler, which
                // decrypts .js and .xml files.
                Assert.Contains("Tutorial", Call("GET", "Tutorial/"));
                Assert.Contains("Answer each question", Call("GET", "Tutorials/Sample/index.html"));
                Assert.Contains("function item()", Call("GET", "SCO/ExamContent/SAMPLE/item.js"));
                Assert.Contains("<questestinterop", Call("GET", "SCO/ExamContent/SAMPLE/Assessment.xml"));
                Assert.Contains("driver.start()", Call("GET", "StartExam/"));

                var item = Json("GET", "Home/LoadFirstItem");
                Assert.Equal(1, (int)item["CurrentItemId"]);
                Assert.EndsWith("SCO/ExamContent/SAMPLE/item-1.html", (string)item["Url"]);
                Assert.Contains("What is 2 + 2?", Call("GET", new Uri((string)item["Url"]).PathAndQuery.TrimStart('/')));

                item = Json("POST", "Home/NextItem?timeRemaining=590", State(100, "B"));
                Assert.Equal(2, (int)item["CurrentItemId"]);
                Assert.True((bool)item["IsMenuReached"]);
                Call("POST", "Home/MarkItemForReview");
                item = Json("POST", "Home/PreviousItem?timeRemaining=580", State(0, "A", "too easy"));
                Assert.Equal(1, (int)item["CurrentItemId"]);
                Assert.Contains("\"B\"", (string)item["State"]);
                item = Json("POST", "Home/ReturnToQuestion?itemId=2&timeRemaining=575");
                Assert.Equal("too easy", (string)item["Comment"]);
                Call("POST", "Home/ItemComment", "needs a picture");
                var menu = Json("POST", "Home/LoadItems?timeRemaining=570", "");
                Assert.Equal(new[] { 1, 1 }, menu["Item"].Select(i => (int)i["Attempts"]));
                Assert.True((bool)Json("GET", "Home/EndExam?timeRemaining=560")["EndExam"]);
                Assert.Contains("ended", Call("GET", "End?timeRemaining=560"));
                Call("GET", "Close");
                Assert.True(exam.Join(20000));
                Assert.True(form.IsDisposed);

                var result = processor.GetResult();
                Assert.Equal(40, result.TimeInvolved);
                Assert.Equal(new[] { 1.0, 0.0 }, result.Items.Select(i => i.ScoringPoints[0].RawScore));
                Assert.Equal(new[] { "B", "A" }, result.Items.Select(i => i.ScoringPoints[0].CandidateResponse));
                Assert.Equal(new[] { false, true }, result.Items.Select(i => i.MarkedForReview));
                Assert.Equal("needs a picture", result.Items[1].Comments);

                // The console then asks for the activity log, the result file and the results, and
                // closes the driver, which deletes the exam's log; saves run on their own threads, so
                // they are let finish first. A second run cleans the exam up.
                Thread.Sleep(500);
                var log = Logger.LogFileNameForCandidateExamId(42);
                Assert.True(File.Exists(log));
                using (var console = new FakeConsole(new Dictionary<string, (string, object)>
                {
                    ["init"] = ("GetActivityLog", 42),
                    ["CurrentExam/ActivityLog"] = ("GetResultBinFile", 42),
                    ["CurrentExam/ResultBinFile"] = ("GetResults", new { CandidateExamID = 42 }),
                    ["CurrentExam/Results"] = ("Close", null)
                }))
                using (var cleanup = new FakeConsole(new Dictionary<string, (string, object)> { ["init"] = ("CleanupExam", 42) }))
                {
                    new ConsoleApiClient(console.Url);
                    Assert.False(File.Exists(log));
                    new ConsoleApiClient(cleanup.Url);

                    var activity = JObject.Parse((string)console.Posts["CurrentExam/ActivityLog"]["ResultObj"]);
                    Assert.Equal("needs a picture", (string)activity["Items"][1]["Comments"]);
                    Assert.Equal("", (string)console.Posts["CurrentExam/ResultBinFile"]["ResultObj"]);
                    var results = console.Posts["CurrentExam/Results"]["ResultObj"];
                    Assert.Equal(42, (int)results["CandidateExamID"]);
                    Assert.Equal(1.0, (double)results["Items"][0]["ScoringPoints"][0]["RawScore"]);
                    Assert.True((bool)cleanup.Posts["CurrentExam/CleanUp"]["ResultObj"]["examInProgressDeleted"]);
                    Assert.False(Directory.Exists(Path.Combine(Utilities.AppDataDir, "42")));
                }
            }
            finally
            {
                ExamProcessor.ChromeFinishedEvent.Set();
                exam.Join();
                browserThread?.Abort();
                browserThread?.Join();
                Directory.Delete(browserDir, true);
            }
        }
    }
}
