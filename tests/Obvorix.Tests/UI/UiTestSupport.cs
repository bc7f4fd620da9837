using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using System.Threading;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Obvorix.BusinessLogic;
using Obvorix.Common;
using Obvorix.Common.Web.Services;
using Obvorix.Data;
using Obvorix.Data.Enums;
using Obvorix.Drivers;
using Obvorix.Tests.BusinessLogic;

namespace Obvorix.Tests.UI
{
    /// <summary>
    /// The server stand-ins (stubs/Servers) as a child process on free loopback ports, with the data of
    /// servers.json after the test's changes.
    /// </summary>
    internal sealed class ServersProcess : IDisposable
    {
        private readonly Process _process;
        public readonly JObject Data;

        public ServersProcess(Action<JObject> change = null)
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            Data = JObject.Parse(File.ReadAllText(Path.Combine(bin, "servers.json")));
            foreach (var port in ((JObject)Data["ports"]).Properties())
            {
                port.Value = FreePort();
            }
            OfficeExams(Data);
            change?.Invoke(Data);
            string file = Path.Combine(UiTest.NewTempDir(), "servers.json");
            File.WriteAllText(file, Data.ToString());
            _process = Process.Start(new ProcessStartInfo("mono", $"\"{Path.Combine(bin, "Servers.exe")}\" \"{file}\"") { UseShellExecute = false, RedirectStandardOutput = true });
            _process.BeginOutputReadLine();
            for (var watch = Stopwatch.StartNew(); ; Thread.Sleep(100))
            {
                try
                {
                    using (new TcpClient("127.0.0.1", (int)Data["ports"]["portal"]))
                    {
                        return;
                    }
                }
                catch (SocketException) when (watch.ElapsedMilliseconds < 30000)
                {
                }
            }
        }

        public string Url(string server) => $"http://127.0.0.1:{Data["ports"][server]}";

        /// <summary>
        /// The centre's exams: program 1 with the suites Office 2016 (Word, Word Practice) and Office
        /// 2019 (Excel), each with its content folder under Exams, Word's application (ConsoleLayout)
        /// and the exam driver under Drivers/Office. Paths use '/': Mono maps '\\' for file opens only.
        /// </summary>
        private static void OfficeExams(JObject data)
        {
            JObject Exam(int id, string suite, string name, string description, string folder) => new JObject
            {
                ["ExamVersionID"] = id, ["ExamVersionDesc"] = description, ["DisplayName"] = name, ["ProgramID"] = 1,
                ["ProgramName"] = "Office Specialist", ["ProductVersionDesc"] = suite, ["ProductVersionName"] = "MOS2010",
                ["ExamLevelID"] = 2, ["ExamEngineID"] = 7, ["DeliveryMethodID"] = 1, ["ExamEngineFileName"] = "Obvorix.Driver.BusinessLogic.exe",
                ["ExamEngineFilePath"] = "Drivers/Office", ["ExamFilePath"] = "Exams/" + folder, ["ExamFileName"] = folder, ["ExamFileRunFrom"] = folder,
                ["ApplicationProcessName"] = "WINWORD", ["ExamAppData"] = $"[{{\"type\":\"2016\",\"regData\":[{{\"path\":\"{ConsoleLayout.OfficeKey.Replace("\\", "\\\\")}\",\"subkey\":\"Path\"}}]}}]",
                ["ExamFormID"] = id * 10, ["ExamFormDesc"] = "Form A",
                ["ExamForms"] = new JArray(new JObject { ["ExamFormID"] = id * 10, ["ExamFormDesc"] = "Form A", ["MaxAllowedInvolvedTime"] = 3000 })
            };
            data["examVersions"] = new JArray(Exam(5001, "Office 2016", "Word", "Word 2016 Core", "Word2016"),
                Exam(5002, "Office 2019", "Excel", "Excel 2019 Core", "Excel2019"), Exam(5003, "Office 2016", "Word Practice", "Word Practice Test", "WordPractice"));
            data["testCenters"][0]["ExamVersionIDs"] = new JArray(5001, 5002, 5003);
        }

        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Dispose()
        {
            _process.Kill();
            _process.WaitForExit();
        }
    }

    /// <summary>
    /// Answers every framework message box that opens on this thread with Answer and keeps its text.
    /// </summary>
    internal sealed class MessageBoxAnswerer : IDisposable
    {
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer { Interval = 100 };
        public readonly List<string> Messages = new List<string>();
        public DialogResult Answer = DialogResult.OK;

        public MessageBoxAnswerer()
        {
            _timer.Tick += (sender, e) =>
            {
                foreach (var box in UiTest.OpenForms<EllaRen.UI.MessageBox>().Where(box => box.Visible && box.Modal).ToList())
                {
                    Messages.Add(box.MessageText);
                    box.DialogResult = Answer;
                }
            };
            _timer.Start();
        }

        public void Dispose() => _timer.Dispose();
    }

    internal static class UiTest
    {
        public static readonly List<Exception> ThreadExceptions = new List<Exception>();

        static UiTest()
        {
            // As the console's Program does: a failing event handler is reported, the form goes on.
            Application.ThreadException += (sender, e) => ThreadExceptions.Add(e.Exception);
        }

        /// <summary>
        /// The open forms of type T for a timer's tick. The splash screen's own thread may open or
        /// close a form while the list is read: the tick then sees none and the next one reads again.
        /// </summary>
        public static List<T> OpenForms<T>()
        {
            try
            {
                return Application.OpenForms.OfType<T>().ToList();
            }
            catch (InvalidOperationException)
            {
                return new List<T>();
            }
        }

        public static string NewTempDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "obvorix-ui-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Fresh settings in a new folder, pointed at the portal stand-in, at the loopback test centre.
        /// </summary>
        public static TELBEZOApplicationSettings Settings(ServersProcess servers)
        {
            var settings = TELBEZOApplicationSettings.Instance;
            settings.InitializeTELBEZOApplicationSettings(NewTempDir());
            var configuration = settings.TELBEZOConfigurationManager;
            configuration.SystemConfiguration.ObvorixServerType = (int)ObvorixTestCenterFrameworkDefines.ObvorixServerTypes.Production;
            configuration.ServerUrls["Production"] = new Dictionary<string, string> { ["ConsoleAPIUrl"] = servers?.Url("portal") };
            configuration.UpdateCurrentTestCenter(new TELBEZORole("Loopback Test Center", "90012606", "LTC01") { RoleID = 23 });
            TELBEZOApplicationSettings.ConfigureConsoleAPI();
            settings.AuthenticatedUser = null;
            if (servers != null)
            {
                ProgramManager.Reset();
            }
            return settings;
        }

        /// <summary>
        /// The user as the portal signs them in (LoginFrm's way).
        /// </summary>
        public static User SignIn(string username, string password)
        {
            var credentials = new ProtectedCredentials(username, password);
            var user = JsonConvert.DeserializeObject<User>(ConsoleAPI.Authenticate(credentials, "ENU").Data.ToString());
            user.UserCredentials = credentials;
            return user;
        }

        /// <summary>
        /// A field of the object, declared in its class or a base class.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); ; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
            }
        }

        /// <summary>
        /// Clicks the control as the mouse does.
        /// </summary>
        public static void Click(Control control) =>
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });

        public static ToolStripItem MenuItem(Control dropDown, object value) =>
            Field<ContextMenuStrip>(dropDown, "_menu").Items.Cast<ToolStripItem>().First(item => Equals(item.Tag, value));
    }

    /// <summary>
    /// The console's folder (HKLM install location) with the exams' content folders, Word's
    /// application where its registry entry points, the exam driver and Windows' VBScript, which
    /// the diagnostics look for in the system folder (Mono's is "", the working folder).
    /// </summary>
    internal sealed class ConsoleLayout : IDisposable
    {
        public const string OfficeKey = @"SOFTWARE\Obvorix\UITests\Office";
        public readonly string Root = UiTest.NewTempDir();
        private readonly string _workingFolder = Environment.CurrentDirectory;
        private readonly BusinessLogicTests.ConsoleAt _console;

        public ConsoleLayout()
        {
            _console = new BusinessLogicTests.ConsoleAt(Root);
            foreach (var folder in new[] { "Exams/Word2016", "Exams/Excel2019", "Exams/WordPractice", "Office", "Drivers/Office" })
            {
                Directory.CreateDirectory(Path.Combine(Root, folder));
            }
            File.WriteAllText(Path.Combine(Root, "Office", "WINWORD.exe"), "");
            using (var key = Registry.LocalMachine.CreateSubKey(OfficeKey))
            {
                key.SetValue("Path", Path.Combine(Root, "Office"));
            }
            // The driver program runs until DriverPlayer ends it.
            var driver = Path.Combine(Root, "Drivers", "Office", "Obvorix.Driver.BusinessLogic.exe");
            File.WriteAllText(driver, "#!/bin/sh\nwhile [ ! -e \"$0.end\" ]; do sleep 0.1; done\nrm -f \"$0.end\"\n");
            Process.Start("chmod", $"+x \"{driver}\"").WaitForExit();
            File.WriteAllText(Path.Combine(Root, "vbscript.dll"), "");
            Environment.CurrentDirectory = Root;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = _workingFolder;
            Registry.LocalMachine.DeleteSubKeyTree(OfficeKey, false);
            _console.Dispose();
        }
    }

    /// <summary>
    /// Plays the exam driver against the console's DriverModule (ServerHost) each time the console
    /// starts it: an availability run hears that every exam is available, an exam run gets its
    /// start data and hands back Results; then the program ends.
    /// </summary>
    internal sealed class DriverPlayer : IDisposable
    {
        private readonly Thread _thread;
        private volatile bool _stop;
        public object Results;
        public readonly List<DriverFunction> Runs = new List<DriverFunction>();

        public DriverPlayer()
        {
            ServerHost.Instance.Start();
            _thread = new Thread(Play) { IsBackground = true };
            _thread.Start();
        }

        private void Play()
        {
            Process last = null;
            while (!_stop)
            {
                foreach (HostDriver host in ApiServerHost.Drivers.OfType<HostDriver>().ToList())
                {
                    var process = host.DriverProcess;
                    if (process == null || process == last || process.HasExited)
                    {
                        continue;
                    }
                    last = process;
                    lock (Runs)
                    {
                        Runs.Add(host.NextCommand);
                    }
                    if (host.NextCommand == DriverFunction.AreExamsAvailable)
                    {
                        Post(host, "ExamsAvailable", host.ExamsAvailable.Exams.Keys.ToDictionary(exam => exam, exam => true));
                    }
                    else
                    {
                        Post(host, "Init", null);
                        Post(host, "CurrentExam/Results", Results);
                    }
                    File.WriteAllText(Path.Combine(host.DriverPath, host.DriverName) + ".end", "");
                }
                Thread.Sleep(50);
            }
        }

        private static void Post(HostDriver host, string route, object result)
        {
            using (var web = new WebClient())
            {
                web.UploadString(new Uri(ServerHost.ConsoleUri, $"v1/Driver/{host.DriverName}/{route}"), JsonConvert.SerializeObject(new { ResultObj = result, CompletedSuccessfully = true }));
            }
        }

        public void Dispose()
        {
            _stop = true;
            _thread.Join();
            ServerHost.Instance.Dispose();
        }
    }
}
