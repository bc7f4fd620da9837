/*
 * Runs the driver executable as a separate Mono process and checks what it does. LayOut builds a
 * fresh install tree with the repository's layout script, RunDriver starts the exe with the given
 * arguments, and Remove deletes the tree. The first test passes a FakeConsole's URL, scripts a
 * command sequence and inspects the posts the driver makes. The second passes no arguments and
 * inspects the driver's log instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Obvorix.Tests.Driver
{
    /// <summary>
    /// The driver exe laid out as the console installs it (018 layout.sh), run under Mono.
    /// </summary>
    public class CommandLoopTests
    {
        private static string LayOut()
        {
            var root = Path.Combine(Path.GetTempPath(), "driver-" + Guid.NewGuid().ToString("N"));
            // Four levels up from the test output folder is taken as the repository root, where
            // the driver project's layout.sh is found.
            var repo = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
            Assert.Equal(0, FakeConsole.Run("bash", $"\"{repo}/018_ObvorixDriverBusinessLogic/layout.sh\" \"{root}\""));
            // The script lays out a whole install under root, and the driver's own folder is
            // Drivers/Obvorix inside it.
            return Path.Combine(root, "Drivers", "Obvorix");
        }

        /// <summary>
        /// Two levels up from Drivers/Obvorix is the scratch root made by LayOut, so the whole
        /// laid-out tree is deleted.
        /// </summary>
        private static void Remove(string driverDir) => Directory.Delete(Path.Combine(driverDir, "..", ".."), true);

        private static int RunDriver(string driverDir, string arguments) =>
            FakeConsole.Run("mono", $"\"{Path.Combine(driverDir, "Obvorix.Driver.BusinessLogic.exe")}\" {arguments}");

        [Fact]
        public void LoopAnswersHealthCheckAndExamsAvailableAndStopsOnClose()
        {
            var driverDir = LayOut();
            using (var console = new FakeConsole(new Dictionary<string, (string, object)>
            {
                // Each key is an endpoint the driver posts to, and each value is the command and
                // input the console answers with. The empty key is the endpoint the driver posts
                // to when it asks for its next command.
                ["init"] = ("HealthCheck", null),
                ["HealthCheck"] = ("AreExamsAvailable", new { Exams = new[] { "SAMPLE", "NOPE" } }),
                ["ExamsAvailable"] = ("Continue", null),
                [""] = ("Close", null)
            }))
            {
                Assert.Equal(0, RunDriver(driverDir, console.Url));

                Assert.True((bool)console.Posts["init"]["CompletedSuccessfully"]);
                // Under Mono the health check's ServiceController call throws, and the error is
                // what the driver reports.
                Assert.True(console.Posts.ContainsKey("HealthCheck"));
                var available = console.Posts["ExamsAvailable"]["ResultObj"];
                Assert.True((bool)available["SAMPLE"]);
                Assert.False((bool)available["NOPE"]);
                // Continue asks the console for its next command, which is Close.
                Assert.True(console.Posts.ContainsKey(""));
            }
            Remove(driverDir);
        }

        [Fact]
        public void WithoutArgumentsTheDriverLogsAndExits()
        {
            var driverDir = LayOut();

            Assert.Equal(0, RunDriver(driverDir, ""));

            var log = File.ReadAllText(Path.Combine(driverDir, "App_Data", "Driver.log"));
            Assert.Contains("Console server running", log);
            Assert.DoesNotContain("DnR version", log);
            Remove(driverDir);
        }
    }
}
