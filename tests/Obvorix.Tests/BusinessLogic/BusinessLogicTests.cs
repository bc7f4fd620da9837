using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Nancy.Hosting.Self;
using Obvorix.BusinessLogic;
using Obvorix.Common;
using Obvorix.Data;
using Xunit;

namespace Obvorix.Tests.BusinessLogic
{
    /// <summary>
    /// The console's business logic through its singletons (one test at a time: they share them).
    /// </summary>
    public class BusinessLogicTests
    {
        private static string NewTempDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "obvorix-bl-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// The stand-in's Nancy host on a free loopback port, with the modules of the loaded assemblies.
        /// </summary>
        private static NancyHost StartHost(out Uri baseUri)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            baseUri = new Uri($"http://localhost:{((IPEndPoint)probe.LocalEndpoint).Port}/");
            probe.Stop();
            var host = new NancyHost(new HostConfiguration { RewriteLocalhost = false }, baseUri);
            host.Start();
            return host;
        }

        [Fact]
        public void ApplicationSettingsSaveAndLoadTheConfigurationAndTakeANewerUpdate()
        {
            var baseDir = NewTempDir();
            var settings = TELBEZOApplicationSettings.Instance;
            settings.InitializeTELBEZOApplicationSettings(baseDir);
            var dataDir = Path.Combine(baseDir, "Data");
            Assert.True(File.Exists(Path.Combine(dataDir, ObvorixTestCenterFrameworkDefines.TELBEZOFramework_ConfigFile)));

            settings.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode = "FRA";
            settings.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOConfigVersion = "1.2";
            Assert.True(settings.SaveConfigurationSettings().Succeeded);
            settings.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode = "DEU";

            // A newer update beside the configuration brings its servers and keeps this machine's language.
            var update = new ConfigManager { ServerUrls = { ["Production"] = new Dictionary<string, string> { ["ConsoleAPIUrl"] = "http://127.0.0.1:8780" } } };
            update.SystemConfiguration.TELBEZOConfigVersion = "1.10";
            IonicZipUtilities.WriteDataToZip(Path.Combine(dataDir, "TELBEZOConfigUpdate.enc"), null,
                TELBEZOApplicationSettings._TELBEZOConfigurationKey.ConvertToUnsecureString(), update.Serialize(), true);

            Assert.True(settings.LoadConfigurationSettings().Succeeded);
            var loaded = settings.TELBEZOConfigurationManager;
            Assert.Equal("FRA", loaded.SystemConfiguration.TELBEZOLanguageCode);
            Assert.Equal("1.10", loaded.SystemConfiguration.TELBEZOConfigVersion);
            Assert.Equal(baseDir, loaded.SystemConfiguration.TELBEZOBaseDirectory);
            Assert.True(TELBEZOApplicationSettings.ConfigureConsoleAPI());
            Assert.Equal("http://127.0.0.1:8780", Obvorix.Common.Web.Services.ConsoleAPI.Server);
        }

        [Fact]
        public void SignalRModuleAnswersOverHttp()
        {
            TELBEZOApplicationSettings.Instance.SignalRClient = new SignalRClient();
            using (StartHost(out var baseUri))
            using (var web = new WebClient())
            {
                Assert.Equal("UploadPass: False", web.UploadString(new Uri(baseUri, "SignalR/FailUpload"), ""));
                Assert.False(TELBEZOApplicationSettings.Instance.SignalRClient.UploadPass);
                Assert.Equal("UploadPass: True", web.UploadString(new Uri(baseUri, "SignalR/FailUpload"), ""));
                // Not connected to a hub: the request to pass on is dropped and the route still answers.
                web.UploadString(new Uri(baseUri, "SignalR/Pause"), "");
            }
        }
    }
}
