/*
 * Drives BrowserHelper's two parts without a page engine. The first test raises WebBrowser's
 * navigating event by reflection and reads back whether the helper refused the address, checking
 * the domain whitelist, the URL blacklist and the violations reported through OnInvalidDomain. The
 * second reaches the helper's private script router by reflection and calls its routes directly.
 * It checks the values the router keeps, files stored under a public folder, the blacklist written
 * into the SecureConfiguration and the log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BRIDATOR.BrowsersInterface;
using BRIDATOR.SecurityConfiguration;
using Xunit;

namespace Obvorix.Tests.Bridator
{
    [Collection("Bridator")]
    public class BrowserHelperTests
    {
        // Mono's WebBrowser has no engine and raises no navigation itself, so the test raises it.
        private static bool Navigate(BrowserHelper helper, string url)
        {
            // Cancel starts false; OnNavigating is protected, so it is invoked by reflection, and
            // it raises Navigating to whatever handlers LaunchBrowser attached, so Cancel as they
            // leave it is the verdict.
            var e = new WebBrowserNavigatingEventArgs(new Uri(url), "");
            typeof(WebBrowser).GetMethod("OnNavigating", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(helper._webBrowser, new object[] { e });
            return e.Cancel;
        }

        [Fact]
        public void ADomainOffTheWhitelistOrOnTheBlacklistIsRefusedWithItsViolation()
        {
            var violations = new List<string>();
            var helper = new BrowserHelper("http://127.0.0.1:1/GetConfiguration.aspx")
            {
                DomainWhitelist = new[] { "127.0.0.1", "blocked.example" },
                URLBlackList = "blocked.example|ads.example",
                OnInvalidDomain = (lParam, domain) => violations.Add(lParam + " " + domain)
            };
            helper.LaunchBrowser(new Form(), null, null);

            // The allowed host reports no violation, so the list below holds only the three
            // refused addresses.
            Assert.False(Navigate(helper, "http://127.0.0.1:8000/exam"));
            Assert.True(Navigate(helper, "http://other.example/"));
            Assert.True(Navigate(helper, "http://27.0.0.1/"));
            Assert.True(Navigate(helper, "http://blocked.example/page"));
            // Each violation comes as lParam then domain, in the order navigated: 0 for the two
            // hosts off the whitelist, 1 for the host on the blacklist.
            Assert.Equal(new[] { "0 other.example", "0 27.0.0.1", "1 blocked.example" }, violations);
        }

        [Fact]
        public void TheScriptRoutesAnswer()
        {
            string publicFolder = LoopbackServer.NewPublicFolder();
            var secure = new SecureConfiguration("http://127.0.0.1:1/GetConfiguration.aspx", "AGENT", 7, "uat", "127.0.0.1", 3, 5, null, null, "en", false);
            var helper = new BrowserHelper("http://127.0.0.1:1/GetConfiguration.aspx") { ISecurityConfiguration = secure, SBVersion = "2.1.0.0", Logpath = publicFolder + Path.DirectorySeparatorChar };
            helper.GetPlugins();
            helper.LaunchBrowser(new Form(), null, null);
            dynamic router = typeof(BrowserHelper).GetField("_dynamicPluginRouter", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(helper);

            // Setting a key again replaces its value, and an empty value followed by a real one
            // ends with the real one.
            router.SetValue("section", "2");
            router.SetValue("section", "3");
            Assert.Equal("3", router.GetValue("section"));
            router.SetValue("note", "");
            router.SetValue("note", "seen");
            Assert.Equal("seen", router.GetValue("note"));
            Assert.True(router.Store("answers.txt", "B,C"));
            // A name that climbs out of the store folder with .. is refused with false, while a
            // plain file name is stored.
            Assert.False(router.Store(Path.Combine("..", "outside.txt"), "B,C"));
            Assert.Equal("B,C", router.Retrieve("answers.txt"));
            // Stored files land in a BRIDATOR folder under the public folder.
            Assert.Equal("B,C", File.ReadAllText(Path.Combine(publicFolder, "BRIDATOR", "answers.txt")));
            Assert.Equal("2.1.0.0", router.GetSecureBrowserVersion());
            // The blacklist is written through to the SecureConfiguration given as
            // ISecurityConfiguration.
            router.ConfigureBlacklist("notepad.exe");
            Assert.Equal("notepad.exe", secure.Configuration.BlackList);
            router.GoToDefaultURL();
            Assert.Contains("GoToDefaultURL", File.ReadAllText(Path.Combine(publicFolder, "log.log")));
        }
    }
}
