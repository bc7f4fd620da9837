/*
 * Drives the browser form through reflection and runs beldezo.exe as a separate process. Browser
 * builds a form and swaps its private security configuration for one whose log is a list the test
 * owns. Press calls the protected OnKeyDown and reports whether the key was swallowed, and the
 * quit-code test calls the private LogViolation directly. The last test copies the build output to
 * a temp folder, rewrites params.dat to point at a LoopbackServer, and starts the exe under mono.
 * It then checks the configuration request and the plug-in's HELO reply.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Beldezo = BELDEZO.SBrowser;
using BRIDATOR.SecurityConfiguration;
using Xunit;

namespace Obvorix.Tests.Bridator
{
    [Collection("Bridator")]
    public class BeldezoTests
    {
        /// <summary>
        /// If the field is renamed, GetField returns null and GetValue throws
        /// NullReferenceException.
        /// </summary>
        private static object Field(Beldezo browser, string name) => typeof(Beldezo).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(browser);

        /// <summary>
        /// Replacing the private _secureConfiguration lets each test choose the security state and
        /// capture what is logged.
        /// </summary>
        private static Beldezo Browser(SecureConfiguration secure)
        {
            var browser = new Beldezo("http://127.0.0.1:8000/exam");
            typeof(Beldezo).GetField("_secureConfiguration", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(browser, secure);
            return browser;
        }

        /// <summary>
        /// The arguments follow the order of the query in SecureConfigurationTests' expected GET:
        /// agent, program 7, environment, IP, institution 3, candidate 5. log.Add collects every
        /// logged line, and the URL's port 1 on loopback is the configuration address.
        /// </summary>
        private static SecureConfiguration Secure(List<string> log) => new SecureConfiguration("http://127.0.0.1:1/GetConfiguration.aspx", "AGENT", 7, "uat", "127.0.0.1", 3, 5, log.Add, null, "en", false);

        /// <summary>
        /// The browser is a Control, so Control's protected OnKeyDown is invoked through
        /// reflection. SuppressKeyPress true means the browser swallowed the key.
        /// </summary>
        private static bool Press(Beldezo browser, Keys keys)
        {
            var e = new KeyEventArgs(keys);
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(browser, new object[] { e });
            return e.SuppressKeyPress;
        }

        [Fact]
        public void TheExitKeysCloseTheBrowserThroughCloseBrowserAndAltF4IsSwallowed()
        {
            var secure = Secure(new List<string>());
            // With ClearCacheAfter set and security enabled, the exit key below can be seen
            // turning security off.
            secure.Configuration.ClearCacheAfter = true;
            secure.EnableSecurity(1);
            Beldezo browser = Browser(secure);

            // Alt+F4 is swallowed, but _closeBrowser stays false, so the browser does not close
            // this way.
            Assert.True(Press(browser, Keys.Alt | Keys.F4));
            Assert.False((bool)Field(browser, "_closeBrowser"));
            Assert.True(Press(browser, Keys.Control | Keys.Shift | Keys.Q));
            Assert.True((bool)Field(browser, "_closeBrowser"));
            Assert.False(secure.IsSecurityEnabled());

            // A fresh browser with security never enabled: Ctrl+Alt+F10 is passed on, while
            // Ctrl+Shift+Alt+F10 is swallowed and closes.
            browser = Browser(Secure(new List<string>()));
            Assert.False(Press(browser, Keys.Control | Keys.Alt | Keys.F10));
            Assert.True(Press(browser, Keys.Control | Keys.Shift | Keys.Alt | Keys.F10));
            Assert.True((bool)Field(browser, "_closeBrowser"));
        }

        [Fact]
        public void EachQuitCodeIsLoggedWithItsList()
        {
            var log = new List<string>();
            Beldezo browser = Browser(Secure(log));
            MethodInfo logViolation = typeof(Beldezo).GetMethod("LogViolation", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (var list in new[] { SecureConfiguration.ErrorList.Exitlist, SecureConfiguration.ErrorList.Blacklist, SecureConfiguration.ErrorList.Unpaused })
            {
                // Each call logs one line. The expected order is Exitlist as code 5, Blacklist as
                // code 4 and Unpaused as code 6 "Not on whitelist", following the array order.
                logViolation.Invoke(browser, new object[] { list, 0 });
            }
            Assert.Equal(new[] { "Quit Code 5 - Exitlist", "Quit Code 4 - Blacklist", "Quit Code 6 - Not on whitelist" }, log);
        }

        [Fact]
        public void StartedAsCompassStartsItTheBrowserDownloadsItsConfigurationAndStaysOpenWithThePluginsSocket()
        {
            using (var server = new LoopbackServer())
            {
                server.Configuration = "{\"StartUpURL\":\"http://127.0.0.1/exam\",\"DomainWhitelist\":[\"127.0.0.1\"],\"AllowNonAdmin\":true}";
                // A fresh folder holding a copy of the test output, so the exe, its assemblies and
                // params.dat sit together.
                string layout = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "beldezo-" + Guid.NewGuid().ToString("N"))).FullName;
                foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
                {
                    File.Copy(file, Path.Combine(layout, Path.GetFileName(file)));
                }
                // The plug-in goes under Plugins in the copy, where the exe loads it from.
                File.Move(Path.Combine(layout, "BRIDATOR.Plugin.dll"), Path.Combine(Directory.CreateDirectory(Path.Combine(layout, "Plugins")).FullName, "BRIDATOR.Plugin.dll"));
                // Plain text replacement: the configuration URL becomes the loopback server's and
                // InitialSecurity 0 becomes 1. If a searched string is absent, that part of the
                // file stays as it was.
                File.WriteAllText(Path.Combine(layout, "params.dat"), File.ReadAllText(Path.Combine(layout, "params.dat"))
                    .Replace("http://127.0.0.1:8000/GetConfiguration.aspx", server.BaseURL).Replace("<InitialSecurity>0", "<InitialSecurity>1"));
                var start = new ProcessStartInfo("mono", "\"" + Path.Combine(layout, "beldezo.exe") + "\" /url\"http://127.0.0.1:8000/exam\"") { UseShellExecute = false, WorkingDirectory = layout };
                // MONO_IOMAP=all makes Mono tolerate backslashes and differing case in file paths.
                start.EnvironmentVariables["MONO_IOMAP"] = "all";
                using (Process beldezo = Process.Start(start))
                {
                    try
                    {
                        // Waits up to 60 s for the request. Its query values (ProgramId 1,
                        // production, IDs 1) come from params.dat, not from this test.
                        Assert.Equal("GET /GetConfiguration.aspx?AgentIdentifier=BELDEZO&ProgramId=1&Environment=production&IPAddress=127.0.0.1&InstitutionID=1&CandidateID=1&Language=en&Enc=1", server.WaitFor("GET /GetConfiguration.aspx", 60));
                        // Past its first load (the WebBrowser has no engine under Mono) it stays open, and its plug-in
                        // (not one this process holds: ProgramID 1 is params.dat's) answers the Adobe application.
                        Assert.False(beldezo.WaitForExit(5000));
                        using (var adobe = new WebSocketSharp.WebSocket("ws://127.0.0.1:8433/"))
                        {
                            var helo = new System.Collections.Concurrent.BlockingCollection<string>();
                            adobe.OnMessage += (sender, e) => helo.Add(e.Data);
                            adobe.Connect();
                            adobe.Send("HELO");
                            string answer;
                            Assert.True(helo.TryTake(out answer, 10000));
                            // The reply carries ProgramID 1 from params.dat.
                            Assert.Contains("{\"name\":\"ProgramID\",\"value\":\"1\"}", answer);
                        }
                    }
                    finally
                    {
                        // Kill, then wait for exit, so the process frees port 8433 before the next
                        // test's plug-in tries to bind it.
                        if (!beldezo.HasExited)
                        {
                            beldezo.Kill();
                        }
                        beldezo.WaitForExit();
                    }
                }
                Directory.Delete(layout, true);
            }
        }
    }
}
