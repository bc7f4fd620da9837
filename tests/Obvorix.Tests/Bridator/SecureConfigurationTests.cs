/*
 * Exercises SecureConfiguration against a LoopbackServer and on its own. The first test has it
 * download the configuration and language texts for the program id set last. The second posts a
 * violation and checks both the recorded POST and the log line, then repeats it against a port
 * where no server was started, where the failure is only logged. The third checks how the exit
 * list, the blacklist and safe processes decide about process names.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using BRIDATOR.SecurityConfiguration;
using Xunit;

namespace Obvorix.Tests.Bridator
{
    [Collection("Bridator")]
    public class SecureConfigurationTests
    {
        [Fact]
        public void StartSecurityDownloadsTheConfigurationAndTextsOfTheCurrentProgram()
        {
            using (var server = new LoopbackServer())
            {
                server.Configuration = "{\"StartUpURL\":\"http://127.0.0.1/exam\",\"DomainWhitelist\":[\"127.0.0.1\"],\"AllowNonAdmin\":true,\"Properties\":{\"IAABackupPurgeDays\":\"3\"}}";
                server.Messages = "{\"LinkNotAvailable\":\"Not during the test\"}";
                bool textsCompleted = false;
                // The callback records that the language texts have been delivered.
                var secure = new SecureConfiguration(server.LaunchURL, "AGENT", 7, "uat", "127.0.0.1", 3, 5, null, null, "en", true) { GetMessagesCompletedCallback = () => textsCompleted = true };
                // Set before StartSecurity, so the request carries ProgramId=9 instead of the 7 in
                // LaunchURL, as the expected GET shows.
                secure.SetProgramID(9);

                secure.StartSecurity(true, IntPtr.Zero);

                Assert.Equal("GET /GetConfiguration.aspx?AgentIdentifier=AGENT&ProgramId=9&Environment=uat&IPAddress=127.0.0.1&InstitutionID=3&CandidateID=5&Language=en&Enc=1", server.WaitFor("GET /GetConfiguration.aspx"));
                Assert.Equal("http://127.0.0.1/exam", secure.GetStartURL());
                Assert.Equal(new[] { "127.0.0.1" }, secure.Configuration.DomainWhitelist);
                // Properties keep their values as the strings sent in the JSON.
                Assert.Equal("3", secure.Configuration.Properties["IAABackupPurgeDays"]);
                Assert.Equal("Not during the test", secure.GetLanguageText("LinkNotAvailable"));
                Assert.True(textsCompleted);
            }
        }

        [Fact]
        public void AViolationIsLoggedAndPostedToTheServerEvenWhenTheServerIsAway()
        {
            var log = new List<string>();
            using (var server = new LoopbackServer())
            {
                var secure = new SecureConfiguration(server.LaunchURL, "AGENT", 7, "uat", "127.0.0.1", 3, 5, log.Add, null, "en", false);
                // The result id shows up as ResultId=11 at the end of the posted body.
                secure.SetResultId(11);
                secure.PostErrorToServer("blocked.example", SecureConfiguration.ErrorType.logMessage, SecureConfiguration.BrowserState.startedTest, SecureConfiguration.ErrorList.ForbiddenURL);

                // The POST goes to ErrorURL.aspx with the launch query. Its form body repeats the
                // arguments by name.
                Assert.Equal("POST /ErrorURL.aspx?AgentIdentifier=AGENT&ProgramId=7&Environment=uat&IPAddress=127.0.0.1&InstitutionID=3&CandidateID=5&Language=en&Enc=1 Process=blocked.example&ErrorType=logMessage&BrowserState=startedTest&ErrorList=ForbiddenURL&ResultId=11", server.WaitFor("POST"));
                // The log line reads "type list: process (state)".
                Assert.Equal("logMessage ForbiddenURL: blocked.example (startedTest)", log[0]);
            }
            // Port 1 on loopback, where this test starts no server.
            var away = new SecureConfiguration("http://127.0.0.1:1/GetConfiguration.aspx", "AGENT", 7, "uat", "127.0.0.1", 3, 5, log.Add, null, "en", false);
            away.PostErrorToServer("CTRL+ALT+DEL", SecureConfiguration.ErrorType.logOnly, SecureConfiguration.BrowserState.startedTest, SecureConfiguration.ErrorList.CannotRuleOut);
            // The call does not throw. The failure becomes the last log line.
            Assert.StartsWith("PostErrorToServer failed", log[log.Count - 1]);
        }

        [Fact]
        public void TheExitListAndBlacklistDecideTheProcessesAndSafeOnesAreLeft()
        {
            var secure = new SecureConfiguration("http://127.0.0.1:1/GetConfiguration.aspx", "AGENT", 7, "uat", "127.0.0.1", 3, 5, null, null, "en", false);
            Process self = Process.GetCurrentProcess();
            // The pipe-separated list names Teams.exe and this test process, so a listed process
            // is surely running.
            secure.ConfigureSecurity("", "Teams.exe|" + self.ProcessName + ".exe", "", true, false);
            secure.Configuration.ExitList = "TeamViewer.exe";

            // "teamviewer" matches "TeamViewer.exe", so matching ignores case and the .exe suffix.
            // An exit-listed name is not reported as blacklisted.
            Assert.True(secure.IsProcessExitlisted(100, "teamviewer"));
            Assert.False(secure.IsProcessBlacklisted(100, "teamviewer"));
            Assert.True(secure.IsProcessBlacklisted(200, "Teams"));
            Assert.True(secure.IsBlacklistProcessRunning());
            // Exempts the process by id and name, so it stops counting as blacklisted.
            secure.AddSafeProcess(self.Id, self.ProcessName);
            Assert.False(secure.IsProcessBlacklisted(self.Id, self.ProcessName));
        }
    }
}
